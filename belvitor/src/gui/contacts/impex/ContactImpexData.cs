/*
 * Carries the few text fields of a contact shown in the import and export lists. IsCompany counts
 * an entry with no first and no last name as a company. ToString and the sort order in CompareTo
 * build on these same fields.
 */
using System;

namespace belvitor.gui.contacts.impex
{
	/// <summary>
	/// One contact of an import or export list (Outlook or BelviTor side).
	/// </summary>
	public class ContactImpexData : IComparable
	{
		private string contactID;
		private string sCompanyName;
		private string sFirstName;
		private string sLastName;
		private string sCategory;
		private string sExtType;
		private string sExtID;

		public string ContactID
		{
			get { return contactID; }
			set { contactID = value; }
		}

		public string CompanyName
		{
			get { return sCompanyName; }
			set { sCompanyName = value; }
		}

		public string FirstName
		{
			get { return sFirstName; }
			set { sFirstName = value; }
		}

		public string LastName
		{
			get { return sLastName; }
			set { sLastName = value; }
		}

		public string Category
		{
			get { return sCategory; }
			set { sCategory = value; }
		}

		public string ExtType
		{
			get { return sExtType; }
			set { sExtType = value; }
		}

		public string ExtID
		{
			get { return sExtID; }
			set { sExtID = value; }
		}

		/// <summary>
		/// A company has neither first nor last name.
		/// </summary>
		public bool IsCompany
		{
			get
			{
				// Whitespace-only names count as empty.
				return (sFirstName == null || sFirstName.Trim().Length == 0) &&
					(sLastName == null || sLastName.Trim().Length == 0);
			}
		}

		#region Overriden method(s)

		public override string ToString()
		{
			if (IsCompany)
				return sCompanyName != null ? sCompanyName : string.Empty;
			// A person shows as first and last name trimmed, plus the company in brackets: "Ann",
			// null, "X" gives "Ann (X)".
			return ((sFirstName != null ? sFirstName : "") + " " + (sLastName != null ? sLastName : "")).Trim()
				+ (sCompanyName != null && sCompanyName.Length > 0 ? " (" + sCompanyName + ")" : "");
		}

		#endregion

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if (obj is ContactImpexData)
			{
				ContactImpexData other = (ContactImpexData)obj;

				// Sorts by first name, then last name, then company, ignoring case; string.Compare
				// puts null before any string.
				int iCmp = string.Compare(FirstName, other.FirstName, StringComparison.CurrentCultureIgnoreCase);
				if (iCmp != 0)
					return iCmp;

				iCmp = string.Compare(LastName, other.LastName, StringComparison.CurrentCultureIgnoreCase);
				if (iCmp != 0)
					return iCmp;

				return string.Compare(CompanyName, other.CompanyName, StringComparison.CurrentCultureIgnoreCase);
			}

			// Objects of any other type compare as equal.
			return 0;
		}

		#endregion
	}
}
