/*
 * Lists the steps of a process. The base data source loads Process records linked to the parent,
 * sorted by step number and then description. GetDataList then attaches the IDs of each step's
 * valid groups and workers, and passes the list through Permissions.FilterByGroupData before
 * returning it.
 */
namespace belvitor.gui.ds.processes
{
    using System;
    using System.Collections;
    using belvitor.db.model;
    using belvitor.db.dao;
    using belvitor.gui.tools;
    using belvitor.gui.security;

    class ProcStepsDS : BaseDS
    {
        internal ProcStepsDS(Process process) : base(typeof(Process), "pr", "parent", process)
        {
            OrderBy = "prStepNo, prProcessDesc";
		}

        public override IList GetDataList(bool bAsView)
        {
            // Loaded as a plain list even when a view is requested, because group and worker IDs
            // have to be attached to the objects first.
            ArrayList alProcesses = (ArrayList)base.GetDataList(false);

            // One string built from all prID values lets groups and workers for every step be
            // fetched with one call each.
            string sProcIDs = StringUtils.ListToString(alProcesses, "prID");

            ArrayList alProcsGroups = ProcessesDAO.GetValidProcessesGroups(sProcIDs);

            for (int i = 0; i < alProcsGroups.Count; i++)
            {
                ProcessToGroup pg = (ProcessToGroup)alProcsGroups[i];

                foreach (Process proc in alProcesses)
                {
                    // A group ID is added only once per process, and the loop stops at the first
                    // process that takes it.
                    if ((proc.prID == pg.pgPrID) && (!proc.prGrID.Contains(pg.pgGrID)))
                    {
                        proc.prGrID.Add(pg.pgGrID);
                        break;
                    }
                }
            }

            ArrayList alProcsWorkers = ProcessesDAO.GetValidProcessesWorkers(sProcIDs);

            for (int i = 0; i < alProcsWorkers.Count; i++)
			{
                ProcessToWorker pw = (ProcessToWorker)alProcsWorkers[i];

                foreach (Process proc in alProcesses)
                {
                    if ((proc.prID == pw.pwPrID) && (!proc.prWrID.Contains(pw.pwCoID)))
                    {
                        proc.prWrID.Add(pw.pwCoID);
                        break;
                    }
                }
            }

            alProcesses = (ArrayList)Permissions.FilterByGroupData(alProcesses, "pr");

            // Without bAsView the filtered objects are returned as they are; otherwise they are
            // wrapped in a view keyed by prID.
            if (!bAsView) return alProcesses;

            return DataListToDataView(dataObjType, "prID", alProcesses);
        }
        
        internal static void CopyProcessElementsToProcStep(Process process, Process procStep)
        {
            // All three copies go from process into procStep, so the step receives the custom
            // data, contacts and linked processes of its source.
            ClipCopyDS.CopyProcessCustomData(process, procStep);
            ClipCopyDS.CopyProcessContacts(process, procStep);
            ClipCopyDS.CopyProcessProcesses(process, procStep);
        }
    }
}
