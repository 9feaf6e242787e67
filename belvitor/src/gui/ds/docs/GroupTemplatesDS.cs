/*
 * Lists Document templates attached to one group through DocumentTemplateToGroup link rows.
 * Deleting first runs the base deletion, then also deletes the document itself when its docValid
 * flag is false.
 */
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.db.dao;

namespace belvitor.gui.ds.docs
{
    class GroupTemplatesDS:BaseDS
    {
        internal GroupTemplatesDS(Group group):base(typeof(Document),"doc", "group", group)
        {
            this.SetRelData(typeof(DocumentTemplateToGroup), "dtg", "document");
        }

        public override void DeleteData(object data)
        {
            base.DeleteData(data);
            if (!((Document)data).docValid)
                DeleteDS.DeleteDocument((Document)data);
        }

        /// <summary>
        /// Builds a valid link between the document and the group, records the logged-in user in
        /// dtgAdded/dtgAddedBy, saves it and returns the saved link.
        /// </summary>
        internal static DocumentTemplateToGroup AddDocument(Document data,Group parent)
        {
            DocumentTemplateToGroup linkData = new DocumentTemplateToGroup();
            linkData.group = parent;
            linkData.document = data;
            linkData.dtgValid = true;
            
            TableUtils.SetUserTimestamp(linkData, "dtgAdded", "dtgAddedBy", Globals.loggedUserID);
            BaseDAO.SaveData(linkData);
            return linkData;
        }
    }
}
