/*
 * Supplies the rows of the "All contacts" report: the valid contacts from ContactsDAO, sorted by
 * Contact's own ordering, one seven-column row each.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.reports.providers.contacts
{
	/// <summary>
	/// Report "All contacts": every valid contact the user may see, by name
	/// </summary>
	internal class AllContactsProvider : ReportProvider
	{
		internal AllContactsProvider()
			: base("reportAllContactsName", "contacts", "All contacts", ReportParams.NONE)
		{
		}

		protected override string[] GetColumns()
		{
			return new string[] { "Name", "Company", "Category", "Phone", "Mobile", "E-mail", "City" };
		}

		protected override ArrayList GetData()
		{
			ArrayList alData = ContactsDAO.GetValidContacts();
			// Sort with no comparer uses the contacts' own IComparable ordering.
			alData.Sort();
			return alData;
		}

		protected override object[] GetRow(object data)
		{
			Contact co = (Contact)data;
			// Company stays empty when the contact is itself a company or organisation, and
			// missing values become empty strings through ToText.
			return new object[] { co.ToString().Trim(), co.IsCompanyOrOrg() ? string.Empty : ToText(co.coCompanyName),
				ToText(co.contactCategory), ToText(co.coPhone), ToText(co.coMobile), ToText(co.coEmail), ToText(co.coCity) };
		}
	}
}
