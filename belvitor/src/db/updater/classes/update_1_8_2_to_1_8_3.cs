/*
 * Update step that adds one process status for paused processes. It saves a valid ProcessStatus
 * through BaseDAO, with its text from the "procStatusPaused" resource and stamped with the current
 * time and the logged user; the other arguments go unused.
 */
using System;
using System.Windows.Forms;

using NHibernate;
using NHibernate.Criterion;

namespace belvitor.db.updater.classes
{
    class update_1_8_2_to_1_8_3 : IUpdaterClass
    {
		#region IUpdaterClass Members

        public void RunUpdate(ISession session, string sDbName, string sLang, System.Windows.Forms.ProgressBar pbarAction, System.Windows.Forms.Label lblMessage)
		{
            // add paused processes
            model.ProcessStatus psPaused = new model.ProcessStatus();
            psPaused.psStatus = gui.tools.LangUtils.GetResString("procStatusPaused");
            psPaused.psState = (int)dao.ProcStatusState.PAUSED;
            psPaused.psValid = true;
            psPaused.psAdded = DateTime.Now;
            psPaused.psAddedBy = gui.tools.Globals.loggedUserID;
            dao.BaseDAO.SaveData(psPaused);
		}
    }
	#endregion
}
