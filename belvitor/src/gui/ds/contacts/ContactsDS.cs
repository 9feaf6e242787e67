using System.Data.SqlClient;

using belvitor.db.model;
using belvitor.gui.ds.contacts;
using belvitor.gui.tools;

namespace belvitor.gui.ds.contacts
{
	/// <summary>
	/// Summary description for ContactsDS.
	/// </summary>
	class ContactsDS : BaseDS
	{
		/// <summary>
		/// Data managing for contacts.
		/// </summary>
		internal ContactsDS()
			: base(typeof(Contact), "co", null, null)
		{
		}

	} // class ContactsDS
} // namespace
