/*
 * Supplies the rows of the "Contacts by category" report. These are the valid contacts, filtered
 * by the checked contact categories and sorted with ContactsByCategoryComparer, five columns each.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.reports.providers.contacts
{
	/// <summary>
	/// Report "Contacts by category": the valid contacts of the chosen contact categories (all when none is chosen),
	/// in the order of ContactsByCategoryComparer
	/// </summary>
	internal class ContactsByCategoryProvider : ReportProvider
	{
		internal ContactsByCategoryProvider()
			: base("reportContactsByCategoryName", "contacts", "Contacts by category", ReportParams.CATEGORIES)
		{
		}

		internal override ArrayList GetCategories()
		{
			// These objects become the checkboxes in the reports window and come back through
			// alCategories.
			return ContactsDAO.GetValidContactCategories();
		}

		protected override string[] GetColumns()
		{
			return new string[] { "Category", "Name", "Company", "Phone", "E-mail" };
		}

		protected override ArrayList GetData()
		{
			ArrayList alData = new ArrayList();
			foreach (Contact co in ContactsDAO.GetValidContacts())
			{
				// With no category checked, every contact is kept, including those without a
				// category. With any checked, uncategorised contacts are dropped and the rest are
				// matched by Equals against the checked items.
				if (alCategories.Count == 0 || (co.contactCategory != null && alCategories.Contains(co.contactCategory)))
					alData.Add(co);
			}
			// The comparer sets the row order the layout groups by category.
			alData.Sort(new ContactsByCategoryComparer());
			return alData;
		}

		protected override object[] GetRow(object data)
		{
			Contact co = (Contact)data;
			return new object[] { ToText(co.contactCategory), co.ToString().Trim(),
				co.IsCompanyOrOrg() ? string.Empty : ToText(co.coCompanyName), ToText(co.coPhone), ToText(co.coEmail) };
		}
	}
}
