/*
 * Orders contact objects by their category text, ignoring case. Contacts with a category come
 * before those without one. The contacts' own CompareTo breaks ties and also decides the order
 * when neither contact has a category.
 */
using System;
using System.Collections;

namespace belvitor.gui.reports.providers.contacts
{
	internal class ContactsByCategoryComparer : IComparer
	{	
		int IComparer.Compare( object x, object y ) {
			belvitor.db.model.Contact contactX = (belvitor.db.model.Contact) x;
			belvitor.db.model.Contact contactY = (belvitor.db.model.Contact) y;

			if(contactX.contactCategory == null && contactY.contactCategory == null)
				return contactX.CompareTo(contactY);

			// For example, a categorized X against an uncategorized Y returns -1, so X sorts
			// first.
			if(contactX.contactCategory != null && contactY.contactCategory == null)
				return -1;
			if(contactX.contactCategory == null && contactY.contactCategory != null)
				return 1;

			int result = new CaseInsensitiveComparer().Compare(contactX.contactCategory.ToString(), contactY.contactCategory.ToString());

			if(result == 0)
				result = contactX.CompareTo( contactY );
			return result;
		}
	}
}
