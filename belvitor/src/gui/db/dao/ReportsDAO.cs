/*
 * Builds the process lists for reports. Each method writes HQL over Process, fetches it through
 * BaseDAO.GetDataList with the caller's filters, and narrows the result by worker ids with
 * ProcessesDAO.FilterProcesses. The top-level lists also attach each process's last finished step
 * and its current or next step.
 */
using System;
using System.Collections;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.db.dao {
	
	internal class ReportsDAO {
				
		/// <summary>
		/// Returns valid root processes (prRootID null) ordered by importance, priority and id; an
		/// empty alStatusesID means no status restriction. Steps are attached after worker
		/// filtering, so only the processes that are kept are looked up.
		/// </summary>
		internal static ArrayList GetProcessesData(ArrayList alStatusesID,
				ArrayList alWorkersID, Hashtable htFilters) {
			String sQuery = " from Process "
					+ " where prValid<>0"
					+ " and prRootID is null";
			if (alStatusesID.Count > 0) {
				String strStatusesID = StringUtils.ListToString(alStatusesID);
				sQuery += " and prPsID in (" + strStatusesID + ")";
			}
			ArrayList list = belvitor.db.dao.BaseDAO.GetDataList(sQuery, null, htFilters,
					"prImportance, prPriority, prID");
			list = belvitor.db.dao.ProcessesDAO.FilterProcesses(list, alWorkersID);
			foreach (Process process in list) {
				process.prevStep = belvitor.db.dao.ProcessesDAO
						.GetLastFinishedStep(process);
				process.curOrNextStep = belvitor.db.dao.ProcessesDAO
						.GetCurrentOrNextStep(process, process.prevStep);
			}
			return list;
		}
		
		internal static ArrayList GetFinishedProcessesData(ArrayList alWorkersID,
				Hashtable htFilters) {
			ArrayList ar = new ArrayList();
			String sQuery = " from Process "
					+ " where prValid<>0"
					+ " and (prRootID is null or prRootID=prParentID)"
					+ " and prFinishedOn is not null";
			ArrayList list = belvitor.db.dao.BaseDAO.GetDataList(sQuery, null, htFilters,
					"prImportance, prPriority, prID");
			list = belvitor.db.dao.ProcessesDAO.FilterProcesses(list, alWorkersID);
			foreach (Process process in list) {
				// A finished child is reported as its root, and Contains keeps each root once; two
				// finished steps of the same root add that root a single time.
				belvitor.db.model.Process p = (process.root == null ? process
						: process.root);
				if (!ar.Contains(p)) {
					p.prevStep = belvitor.db.dao.ProcessesDAO
							.GetLastFinishedStep(p);
					p.curOrNextStep = belvitor.db.dao.ProcessesDAO
							.GetCurrentOrNextStep(p, p.prevStep);
					ar.Add(p);
				}
			}
			return ar;
		}
		
		/// <summary>
		/// Returns the finished steps of lPrID in step order, then the unfinished steps after the
		/// highest finished one. Example: finished steps 1 and 2 give lastStep 2, so unfinished
		/// steps 3 and up follow; with none finished, lastStep stays 0.
		/// </summary>
		internal static ArrayList GetFinishedAndUpcomingStepsData(long lPrID,
				ArrayList alWorkersID, Hashtable htFilters) {
			String sQuery = " from Process "
					+ " where prValid<>0"
					+ " and prParentID=?"
					+ " and prFinishedOn is not null";
			ArrayList list = belvitor.db.dao.BaseDAO.GetDataList(sQuery, lPrID, htFilters,
					"prStepNo");
			int lastStep = 0;
			foreach (belvitor.db.model.Process prc in list) {
				if (lastStep < prc.prStepNo) {
					lastStep = prc.prStepNo;
				}
			}
			sQuery = " from Process "
					+ " where prValid<>0"
					+ " and prParentID=?"
					+ " and prStepNo>?"
					+ " and prFinishedOn is null"
					+ " order by prStepNo";
			// This second query has its own order by and does not receive htFilters.
			list.AddRange(belvitor.db.dao.BaseDAO.GetDataList(sQuery, lPrID, lastStep));
			list = belvitor.db.dao.ProcessesDAO.FilterProcesses(list, alWorkersID);
			return list;
		}
		
		/// <summary>
		/// Lists all valid direct steps of lPrID in step order, optionally limited to the given
		/// statuses.
		/// </summary>
		internal static ArrayList GetProcessStepsData(long lPrID,
				ArrayList alStatusesID, ArrayList alWorkersID,
				Hashtable htFilters) {
			String sQuery = " from Process "
					+ " where prValid<>0"
					+ " and prParentID=?";
			if (alStatusesID.Count > 0) {
				String strStatusesID = StringUtils.ListToString(alStatusesID);
				sQuery += " and prPsID in (" + strStatusesID + ")";
			}
			ArrayList list = belvitor.db.dao.BaseDAO.GetDataList(sQuery, lPrID, htFilters,
					"prStepNo");
			list = belvitor.db.dao.ProcessesDAO.FilterProcesses(list, alWorkersID);
			return list;
		}
		
	}

}
