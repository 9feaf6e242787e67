/*
 * Manages the documents attached to a process, with ProcessDocument records as the link between
 * them. AddDocument creates and saves a link, and DeleteData removes one and may remove the
 * document as well.
 */
namespace belvitor.gui.ds.processes
{
    using belvitor.db.model;
    using belvitor.db.dao;
    using belvitor.gui.tools;

    class ProcessDocumentsDS : BaseDS
    {
        internal ProcessDocumentsDS(Process process) : base(typeof(Document), "doc", "process", process)
        {
            SetRelData(typeof(ProcessDocument), "pd", "document");
        }
        
        public override void DeleteData(object data)
        {
            base.DeleteData(data);

            // Remove Document as totally DELETED, if nowhere else invoked
            if (!((Document)data).docValid)
            {
                // docValid is read after the base delete, so it reflects whatever that call left
                // on the object; documents that are still valid are kept.
                DeleteDS.DeleteDocument((Document)data);
            }
        }

        internal static ProcessDocument AddDocument(Document data, Process parent)
        {
            ProcessDocument pd = new ProcessDocument();

            pd.process = parent;
            pd.document = data;
            pd.pdValid = true;

            // The added time and user are set by field name, so these strings must match the
            // ProcessDocument members.
            TableUtils.SetUserTimestamp(pd, "pdAdded", "pdAddedBy", Globals.loggedUserID);

            BaseDAO.SaveData(pd);

            return pd;
        }
    }
}
