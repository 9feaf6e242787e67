/*
 * Sets up a BaseDS over one contact's CustomData, related through ContactCustomData records by
 * customData.
 */
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds.contacts
{
	class ContactCustomDataDS : BaseDS
	{
		internal ContactCustomDataDS(Contact contact) : 
				base(typeof(CustomData), "cd","contact", contact){
			this.SetRelData(typeof(ContactCustomData), "ccd", "customData");
		}		
	}
}
