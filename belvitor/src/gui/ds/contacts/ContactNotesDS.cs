/*
 * Sets up a Note data source for one Contact, linked through ContactNote and its note member.
 */
using belvitor.db.model;

namespace belvitor.gui.ds.contacts
{
    class ContactNotesDS : BaseDS
    {
        internal ContactNotesDS(Contact contact)
            : base(typeof(Note), "nt", "contact", contact)
        {
            //修改关联类型
            SetRelData(typeof(ContactNote), "cn", "note");
        
        }

    }
}
