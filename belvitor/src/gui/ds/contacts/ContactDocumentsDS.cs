/*
 * Lists the documents linked to a contact through ContactDocument rows and creates new links,
 * saving each link at once. Deleting goes through the base deletion first, and it also removes the
 * document itself if the document is no longer valid afterwards.
 */
using System.Windows.Forms;


using NHibernate;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.ds.contacts
{
	internal class ContactDocumentsDS : BaseDS
	{
		internal ContactDocumentsDS(Contact contact) : 
			base(typeof(Document), "doc", "contact", contact)
		{
			SetRelData(typeof(ContactDocument), "cd", "document");
		}

		public override void DeleteData(object data)
		{
			base.DeleteData (data);
			if (!((Document)data).docValid)
				DeleteDS.DeleteDocument((Document)data);
		}

		internal static ContactDocument AddDocument(Document data, Contact parent)
		{			
			ContactDocument cd = new ContactDocument();
			cd.contact = parent;
			cd.document = data;
			cd.cdValid = true;
			TableUtils.SetUserTimestamp(cd, "cdAdded", "cdAddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(cd);

			return cd;
		}
	}
}
