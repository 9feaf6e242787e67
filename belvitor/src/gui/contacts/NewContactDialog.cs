using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.contacts
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Dialog to enter a new contact; DataObj is the saved contact (or null)
	/// </summary>
	internal class NewContactDialog : EditContactDialog
	{
		///////////////////////////////////////////////////////////////////////
		/// <param name="selected">contact selected in the tree: a new person joins its company</param>
		/// <param name="cat">contact category selected in the tree (or null for the default one)</param>
		internal NewContactDialog(Contact selected, ContactCategory cat)
			: base(CreateContact(selected, cat))
		{
		}

		///////////////////////////////////////////////////////////////////////
		private static Contact CreateContact(Contact selected, ContactCategory cat)
		{
			// Always starts as a personal contact with coID 0, so the base dialog saves it as new.
			Contact contact = new Contact();
			contact.contactType = CacheDAO.GetPersonalContactType();
			if (selected != null)
			{
				// A selected company or organisation (ctParent) becomes the parent; for a selected
				// person its parent is used, and a person without one gives no parent.
				Contact company = (selected.contactType != null && selected.contactType.ctParent) ? selected : selected.parentContact;
				if (company != null)
				{
					contact.parentContact = company;
					// The company name is copied so the field opens filled in.
					contact.coCompanyName = company.coCompanyName;
				}
			}
			// Falls back to the default category when none is selected in the tree.
			contact.contactCategory = cat != null ? cat : CacheDAO.GetDefaultContactCategory();
			return contact;
		}
	}
}
