/*
 * Loads processes, their steps, and their links to groups, workers and other processes, mostly
 * through HQL queries passed to BaseDAO. The list readers share one pattern: load process rows,
 * fetch every group link and every worker link for those IDs in one query each, and append the IDs
 * to each process's prGrID and prWrID. Permissions.FilterPrivSensData and then
 * Permissions.FilterByGroupData are applied along the way. Step hierarchies are read through
 * prParentID/prRootID (or parent/root), and single-process readers fill groups and workers with
 * per-ID queries. Only CreateProcessToProcessRelation writes, saving one new ProcessToProcess row.
 */
#region usings
using System;
using System.Collections;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.security;
#endregion

namespace belvitor.db.dao
{
    internal class ProcessesDAO
    {
        #region GetProcessByID
        /// <summary>
        /// Returns null unchanged when no row exists; otherwise it replaces prGrID and prWrID with
        /// lists of the group and worker IDs from valid link rows.
        /// </summary>
        internal static Process GetProcessByID(long lPrID)
        {
            Process proc = (Process) BaseDAO.GetDataByID(typeof(belvitor.db.model.Process), lPrID);
            if (proc == null)
                return proc;
            proc.prGrID = GetValidProcessGroups(lPrID);
            proc.prWrID = GetValidProcessWorkers(lPrID);
            return proc;
        }
        #endregion GetProcessByID

        #region GetProcessesByID
        /// <summary>
        /// A null or empty ID list returns an empty list without querying. The IDs are joined into
        /// a string and spliced straight into the IN clause, and the same string is reused for both
        /// link queries.
        /// </summary>
        internal static ArrayList GetProcessesByID(ArrayList alPrID)
        {
            if (alPrID == null || alPrID.Count == 0)
                return new ArrayList();

            string idList = StringUtils.ListToString(alPrID);
            string hql = " from Process " +
                " where prValid<>0 and prID in (" + idList + ")";

            ArrayList list = BaseDAO.GetDataList(hql, null, null);
            // Add groups and workers to each process
            // Just to be fast, we get all records from DB at one shot (single sql-select)
            // Then we map them to the processes
            ArrayList alGroupLinks = GetValidProcessesGroups(idList);
            // Link rows were fetched for every requested ID, so links whose process is removed
            // here find no match in the loop below and are skipped.
            list = belvitor.gui.security.Permissions
                .FilterPrivSensData(list, "pr", belvitor.gui.main.ObjTypes.PROCESS);
            // Each link is matched against the list by process ID, and the inner loop stops at the
            // first match, so only one Process object per ID is updated. The Contains check keeps
            // a group ID from being added twice when duplicate link rows exist.
            foreach (ProcessToGroup pgrp in alGroupLinks)
            {
                foreach (Process proc in list)
                {
                    if (pgrp.pgPrID != proc.prID)
                        continue;

                    if (proc.prGrID.Contains(pgrp.pgGrID))
                        break;

                    proc.prGrID.Add(pgrp.pgGrID);
                    break;
                }
            }
            // filter all enclosed groups
            list = Permissions.FilterByGroupData(list, "pr");
            // Workers are attached after the group filter, so only processes that survived it get
            // worker IDs.
            ArrayList alWorkerLinks = GetValidProcessesWorkers(idList);
            foreach (ProcessToWorker pworker in alWorkerLinks)
            {
                foreach (Process proc in list)
                {
                    if (pworker.pwPrID != proc.prID)
                        continue;

                    if (proc.prWrID.Contains(pworker.pwCoID))
                        break;

                    proc.prWrID.Add(pworker.pwCoID);
                    break;
                }
            }
            return list;
        }
        #endregion GetProcessesByID

        #region GetProcSteps
        /// <summary>
        /// Returns every valid step whose prRootID is the given ID, ordered by parent and then step
        /// number, with groups and workers attached and the same two permission filters applied as
        /// in GetProcessesByID.
        /// </summary>
        internal static ArrayList GetProcSteps(long iPrID)
        {
            string hql = " from Process " +
                " where prValid<>0 and prRootID=? " +
                " order by prParentID, prStepNo ";

            ArrayList list = BaseDAO.GetDataList(hql, iPrID, null);
            // Add groups and workers to each process
            // Just to be fast, we get all records from DB at one shot (single sql-select)
            // Then we map them to the processes
            string idList = StringUtils.ListToString(list, "prID");
            // An empty ID string makes GetValidProcessesGroups return an empty list without
            // querying, so a process with no steps costs only the first query.
            ArrayList alGroupLinks = GetValidProcessesGroups(idList);
            list = belvitor.gui.security.Permissions
                .FilterPrivSensData(list, "pr", belvitor.gui.main.ObjTypes.PROCESS);
            foreach (ProcessToGroup pgrp in alGroupLinks)
            {
                foreach (Process proc in list)
                {
                    if (pgrp.pgPrID != proc.prID)
                        continue;

                    if (proc.prGrID.Contains(pgrp.pgGrID))
                        break;

                    proc.prGrID.Add(pgrp.pgGrID);
                    break;
                }
            }
            // filter all enclosed groups
            list = Permissions.FilterByGroupData(list, "pr");
            ArrayList alWorkerLinks = GetValidProcessesWorkers(idList);
            foreach (ProcessToWorker pworker in alWorkerLinks)
            {
                foreach (Process proc in list)
                {
                    if (pworker.pwPrID != proc.prID)
                        continue;

                    if (proc.prWrID.Contains(pworker.pwCoID))
                        break;

                    proc.prWrID.Add(pworker.pwCoID);
                    break;
                }
            }
            return list;
        }
        #endregion GetProcSteps

        #region GetDirectSteps
        /// <summary>
        /// Same pipeline as GetProcSteps, but only the immediate children (prParentID matches),
        /// ordered by step number.
        /// </summary>
        internal static ArrayList GetDirectSteps(long iPrID)
        {
            string hql = " from Process " +
                " where prValid<>0 and prParentID=? " +
                " order by prStepNo ";

            ArrayList list = BaseDAO.GetDataList(hql, iPrID, null);
            // Add groups and workers to each process
            // Just to be fast, we get all records from DB at one shot (single sql-select)
            // Then we map them to the processes
            string idList = StringUtils.ListToString(list, "prID");
            ArrayList alGroupLinks = GetValidProcessesGroups(idList);
            list = belvitor.gui.security.Permissions
                .FilterPrivSensData(list, "pr", belvitor.gui.main.ObjTypes.PROCESS);
            foreach (ProcessToGroup pgrp in alGroupLinks)
            {
                foreach (Process proc in list)
                {
                    if (pgrp.pgPrID != proc.prID)
                        continue;

                    if (proc.prGrID.Contains(pgrp.pgGrID))
                        break;

                    proc.prGrID.Add(pgrp.pgGrID);
                    break;
                }
            }
            // filter all enclosed groups
            list = Permissions.FilterByGroupData(list, "pr");
            ArrayList alWorkerLinks = GetValidProcessesWorkers(idList);
            foreach (ProcessToWorker pworker in alWorkerLinks)
            {
                foreach (Process proc in list)
                {
                    if (pworker.pwPrID != proc.prID)
                        continue;

                    if (proc.prWrID.Contains(pworker.pwCoID))
                        break;

                    proc.prWrID.Add(pworker.pwCoID);
                    break;
                }
            }
            return list;
        }
        #endregion GetDirectSteps

        #region FilterProcesses
        /// <summary>
        /// Unlike the readers above, the privacy filter runs first here, so the ID string and both
        /// link queries cover only the processes that passed it. A null or empty alWorkersID leaves
        /// worker filtering out.
        /// </summary>
        internal static ArrayList FilterProcesses(ArrayList alData, ArrayList alWorkersID)
        {
            alData = belvitor.gui.security.Permissions
                .FilterPrivSensData(alData, "pr", belvitor.gui.main.ObjTypes.PROCESS);

            // Add groups and workers to each element of the list
            // Just to be fast, we get all records from DB at one shot (single sql-select)
            // Then we map them to the workers
            string idList = StringUtils.ListToString(alData, "prID");
            ArrayList alGroupLinks = GetValidProcessesGroups(idList);
            foreach (ProcessToGroup pgrp in alGroupLinks)
            {
                foreach (Process proc in alData)
                {
                    if (pgrp.pgPrID != proc.prID)
                        continue;

                    if (proc.prGrID.Contains(pgrp.pgGrID))
                        break;

                    proc.prGrID.Add(pgrp.pgGrID);
                    break;
                }
            }
            // filter all enclosed groups
            alData = Permissions.FilterByGroupData(alData, "pr");

            ArrayList alWorkerLinks = GetValidProcessesWorkers(idList);
            foreach (ProcessToWorker pworker in alWorkerLinks)
            {
                foreach (Process proc in alData)
                {
                    if (pworker.pwPrID != proc.prID)
                        continue;

                    if (proc.prWrID.Contains(pworker.pwCoID))
                        break;

                    proc.prWrID.Add(pworker.pwCoID);
                    break;
                }
            }
            // Changes alData and each process's prWrID in place, which is why its result is not
            // assigned.
            FilterListByWorkers(alData, alWorkersID);

            return alData;
        }

        /// <summary>
        /// For a non-empty filter, each process keeps only worker IDs found in alWorkersID and is
        /// dropped when none remain. Example: filter {5}; a process with workers {3,5} is kept with
        /// {5}, while one with {3} loses 3 and is removed.
        /// </summary>
        private static void FilterListByWorkers(ArrayList alData, ArrayList alWorkersID)
        {
            if (alWorkersID == null || alWorkersID.Count == 0)
                return;
            try
            {
                // Both loops walk backwards so RemoveAt never shifts an element that has not been
                // visited yet.
                for (int i = alData.Count - 1; i >= 0; --i)
                {
                    Process proc = (Process) alData[i];
                    ArrayList alW = proc.prWrID;
                    bool blB = false;

                    for (int j = alW.Count - 1; j >= 0; --j)
                    {
                        // The unboxing cast requires each worker entry to be a boxed long; any
                        // other type throws InvalidCastException, which the catch below rethrows
                        // unchanged.
                        long lWrID = (long) alW[j];
                        if (alWorkersID.Contains(lWrID))
                        {
                            blB = true;
                            continue;
                        }
                        alW.RemoveAt(j);
                    }
                    if (!blB)
                        alData.RemoveAt(i);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion FilterProcesses

        #region GetAllProcStepIDs
        /// <summary>
        /// With bIsRoot, one query returns the IDs of all valid steps under that root, ordered by
        /// parent and step number. Otherwise it walks down from lPrID level by level. In both cases
        /// lPrID itself is not in the result.
        /// </summary>
        internal static ArrayList GetAllProcStepIDs(long lPrID, bool bIsRoot)
        {
            string hql = null;
            if (bIsRoot)
            {
                hql = " select pr.prID from Process pr " +
                    " where pr.prValid<>0 and pr.root.prID=? " +
                    " order by pr.parent.prID, pr.prStepNo ";

                return BaseDAO.GetDataList(hql, lPrID, null);
            }
            else
            {
                ArrayList list = new ArrayList();
                list.Add(lPrID);
                return GetDirectProcStepIDs(list, true);
            }
        }
        #endregion GetAllProcStepIDs

        #region GetDirectProcStepIDs
        /// <summary>
        /// Returns the IDs of valid direct children only, ordered by step number.
        /// </summary>
        internal static ArrayList GetDirectProcStepIDs(long lPrID)
        {
            string hql = " select pr.prID from Process pr " +
                " where pr.prValid<>0 and pr.parent.prID=? " +
                " order by pr.prStepNo ";

            return BaseDAO.GetDataList(hql, lPrID, null);
        }

        /// <summary>
        /// Runs one query per ID, appends the whole level, and when bCascade is set recurses on
        /// that level until a level comes back empty. Example: A has children B and C, and B has D;
        /// input [A] gives [B, C, D], so shallower levels always come before deeper ones.
        /// </summary>
        internal static ArrayList GetDirectProcStepIDs(ArrayList alPrID, bool bCascade)
        {
            ArrayList resultList = new ArrayList();
            if (alPrID == null || alPrID.Count == 0)
                return resultList;

            ArrayList alNew = new ArrayList();
            foreach (long lPrID in alPrID)
                alNew.AddRange(GetDirectProcStepIDs(lPrID));
            if (alNew.Count > 0)
            {
                resultList.AddRange(alNew);
                if (bCascade)
                    resultList.AddRange(GetDirectProcStepIDs(alNew, bCascade));
            }

            return resultList;
        }
        #endregion GetDirectProcStepIDs

        #region GetProcStepsNumber
        /// <summary>
        /// Counts valid direct children; the count comes back as a long and is narrowed to int.
        /// </summary>
        internal static int GetProcStepsNumber(long iPrID)
        {
            string hql = "select count(ps.prID) from Process ps" +
                " where ps.prValid<>0 and ps.parent.prID=?";
            long lResult = (long) BaseDAO.GetSingleData(hql, iPrID, null);
            return (int) lResult;
        }
        #endregion GetProcStepsNumber

        #region GetValidProcessesGroups
        /// <summary>
        /// Returns whole ProcessToGroup rows for a comma-separated ID string that is spliced into
        /// the IN clause. A null or empty string returns an empty list without querying.
        /// </summary>
        internal static ArrayList GetValidProcessesGroups(string sProcIdList)
        {
            if (sProcIdList == null || sProcIdList.Length == 0)
                return new ArrayList();

            string hql = "from ProcessToGroup" +
                " where pgValid<>0 and pgPrID in (" + sProcIdList + ")";
            ArrayList list = BaseDAO.GetDataList(hql, null, null);
            return list;
        }
        #endregion GetValidProcessesGroups

        #region GetValidProcessGroups
        /// <summary>
        /// Selects only the group ID column, so the list holds IDs rather than link rows, matching
        /// what prGrID stores.
        /// </summary>
        internal static ArrayList GetValidProcessGroups(long lPrID)
        {
            return BaseDAO.GetDataList(" select pg.pgGrID from ProcessToGroup pg " +
                " where pg.pgValid<>0 and pg.pgPrID=? ", lPrID, null);
        }
        #endregion GetValidProcessGroups

        #region GetProcessToGroup
        /// <summary>
        /// Looks up the single valid link between one process and one group.
        /// </summary>
        internal static ProcessToGroup GetProcessToGroup(long lPrID, long lGrID)
        {
            return (ProcessToGroup) BaseDAO.GetSingleData(" from ProcessToGroup " +
                " where pgValid<>0 and pgPrID=? and pgGrID=? ", lPrID, lGrID);
        }
        #endregion GetProcessToGroup

        #region GetValidProcessesWorkers
        /// <summary>
        /// Worker counterpart of GetValidProcessesGroups; the worker ID is in pwCoID.
        /// </summary>
        internal static ArrayList GetValidProcessesWorkers(string sProcIdList)
        {
            if (sProcIdList == null || sProcIdList.Length == 0)
                return new ArrayList();

            string hql = "from ProcessToWorker" +
                " where pwValid<>0 and pwPrID in (" + sProcIdList + ")";
            ArrayList list = BaseDAO.GetDataList(hql, null, null);
            return list;
        }
        #endregion GetValidProcessesWorkers

        #region GetValidProcessWorkers
        /// <summary>
        /// Returns worker IDs (pwCoID) only, in the form prWrID stores.
        /// </summary>
        internal static ArrayList GetValidProcessWorkers(long lPrID)
        {
            return BaseDAO.GetDataList(" select pw.pwCoID from ProcessToWorker pw " +
                " where pw.pwValid<>0 and pw.pwPrID=? ", lPrID, null);
        }
        #endregion GetValidProcessWorkers

        #region GetProcessToWorker
        internal static ProcessToWorker GetProcessToWorker(long lPrID, long lWrID)
        {
            return (ProcessToWorker) BaseDAO.GetSingleData(" from ProcessToWorker " +
                " where pwValid<>0 and pwPrID=? and pwCoID=? ", lPrID, lWrID);
        }
        #endregion GetProcessToWorker

        #region GetValidAppointsForProcess
        /// <summary>
        /// The query text comes from DmsDataSQL, with the process ID as its only parameter.
        /// </summary>
        internal static ArrayList GetValidAppointsForProcess(long lPrID)
        {
            return BaseDAO.GetDataList(belvitor.db.sql.DmsDataSQL.sqlGetValidAppointsForProcess, lPrID, null);
        }
        #endregion GetValidAppointsForProcess

        #region GetActiveProcesses
        /// <summary>
        /// Valid processes and steps not finished (new, started, paused), visible to the user.
        /// </summary>
        internal static ArrayList GetActiveProcesses()
        {
            string hql = " select pr from Process pr " +
                " where pr.prValid<>0 and pr.status.psState in (1, 2, 4) " +
                " order by pr.prProcessDesc ";

            // A null worker list makes FilterProcesses skip worker filtering, so only the
            // permission filters and link attachment apply.
            return FilterProcesses(BaseDAO.GetDataList(hql, null, null), null);
        }
        #endregion GetActiveProcesses

        #region GetActiveDueProcessesForWorker
        /// <summary>
        /// Returns valid processes that are not in state 3, are due on or before dueDate, and have
        /// a valid link to the worker. The arguments follow the order of the placeholders: date
        /// first, then worker. No permission filter is applied and prGrID/prWrID are not filled.
        /// </summary>
        internal static ArrayList GetActiveDueProcessesForWorker(long lCoID,
            DateTime dueDate)
        {
            string hql = " select pr from Process pr " +
                " where pr.prValid<>0" +
                " and pr.status.psState<>3" +
                " and pr.prDueDate<=?" +
                " and pr.prID in" +
                " ( select pw.pwPrID" +
                " from ProcessToWorker pw" +
                " where pw.pwValid<>0 and pw.pwCoID=? )";

            return BaseDAO.GetDataList(hql, dueDate, lCoID);
        }
        #endregion GetActiveDueProcessesForWorker

        #region GetActiveDueProcessesForCreator
        /// <summary>
        /// Same due-date and state conditions as the worker query, but matched on the user who
        /// added the process.
        /// </summary>
        internal static ArrayList GetActiveDueProcessesForCreator(long lUsID,
            DateTime dueDate)
        {
            string hql = " select pr from Process pr " +
                " where pr.prValid<>0" +
                " and pr.status.psState<>3" +
                " and pr.prDueDate<=?" +
                " and pr.prAddedBy=? ";

            return BaseDAO.GetDataList(hql, dueDate, lUsID);
        }
        #endregion GetActiveDueProcessesForCreator

        #region GetActiveDueProcessesForUser
        /// <summary>
        /// A null user gives an empty list. Worker matches are included only when the user has a
        /// usCoID, and creator matches are appended unless already present.
        /// </summary>
        internal static ArrayList GetActiveDueProcessesForUser(User user, 
            DateTime dueDate)
        {
            ArrayList list = new ArrayList();
            if (user != null)
            {
                if (user.usCoID != null)
                    list.AddRange(GetActiveDueProcessesForWorker(
                        (long) user.usCoID, dueDate));
                ArrayList alCreatorProcs = GetActiveDueProcessesForCreator(user.usID, dueDate);
                // Duplicate detection relies on Process equality; two separately loaded objects
                // for the same row are only treated as one if that equality compares them that
                // way.
                foreach (Process proc in alCreatorProcs)
                    if (!list.Contains(proc))
                        list.Add(proc);
            }
            // Sorting uses the default comparison of Process, so the order is whatever that
            // comparison defines.
            list.Sort();
            return list;
        }
        #endregion GetActiveDueProcessesForUser

        #region GetValidProcessesCount
        /// <summary>
        /// Counts only valid top-level processes; steps, which have a parent, are left out.
        /// </summary>
        internal static int GetValidProcessesCount()
        {
            string hql = "select count(pr.prID) from Process pr" +
                " where pr.prValid<>0 and pr.parent is null";

            long lCount = (long) BaseDAO.GetSingleData(hql, null, null);
            return (int) lCount;
        }
        #endregion GetValidProcessesCount

        #region GetRelatedProcesses
        /// <summary>
        /// A relation row can hold the process on either side, so both directions are queried and
        /// the opposite end is collected. The combined IDs then go through GetProcessesByID for
        /// filtering and link attachment.
        /// </summary>
        internal static ArrayList GetRelatedProcesses(long lPrID)
        {
            string hql = " select pp.ppPr1ID from ProcessToProcess pp " +
                " where pp.ppValid<>0 and pp.ppPr2ID=? ";

            ArrayList list = BaseDAO.GetDataList(hql, lPrID, null);

            hql = " select pp.ppPr2ID from ProcessToProcess pp " +
                " where pp.ppValid<>0 and pp.ppPr1ID=? ";

            list.AddRange(BaseDAO.GetDataList(hql, lPrID, null));

            return GetProcessesByID(list);
        }
        #endregion GetRelatedProcesses

        #region GetProcessToProcessRelation
        /// <summary>
        /// Matches the pair in either orientation, so (1,2) finds a row stored as (2,1). The long
        /// IDs are concatenated into the query text rather than passed as parameters.
        /// </summary>
        internal static ProcessToProcess GetProcessToProcessRelation(long lPr1ID, long lPr2ID)
        {
            string hql = "" +
                "from ProcessToProcess rel " +
                " where rel.ppValid<>0 " +
                " and ((rel.ppPr1ID=" + lPr1ID + 
                        " and rel.ppPr2ID=" + lPr2ID + ") or" +
                "    (rel.ppPr1ID=" + lPr2ID +
                " and rel.ppPr2ID=" + lPr1ID + "))";

            return (ProcessToProcess) BaseDAO.GetSingleData(hql, null, null);
        }
        #endregion GetProcessToProcessRelation

        #region GetProcessToProcessRelations
        /// <summary>
        /// Returns every valid relation in which the process appears on either side.
        /// </summary>
        internal static ArrayList GetValidProcessToProcessRelations(long lPrID)
        {
            string hql = "" +
                "from ProcessToProcess rel " +
                " where rel.ppValid<>0 " +
                " and (rel.ppPr1ID=" + lPrID +
                " or rel.ppPr2ID=" + lPrID + ")";

            return BaseDAO.GetDataList(hql, null, (object) null);
        }
        /// <summary>
        /// Same as the valid variant, but without the ppValid condition, so rows that are no longer
        /// valid are included.
        /// </summary>
        internal static ArrayList GetAllProcessToProcessRelations(long lPrID)
        {
            string hql = "" +
                "from ProcessToProcess rel " +
                " where (rel.ppPr1ID=" + lPrID +
                " or rel.ppPr2ID=" + lPrID + ")";

            return BaseDAO.GetDataList(hql, null, (object) null);
        }
        #endregion GetProcessToProcessRelations

        #region Relation CRUD
        /// <summary>
        /// Returns false without saving when the two IDs are equal or a valid relation already
        /// exists in either orientation. Otherwise it saves a valid row stamped with the logged-in
        /// user, and returns true.
        /// </summary>
        internal static bool CreateProcessToProcessRelation(long lPr1ID, long lPr2ID)
        {
            // Check it is already saved and that users does not tried to attach
            // the process to itself (it should never happen anyway)
            if (GetProcessToProcessRelation(lPr1ID, lPr2ID) != null || lPr1ID == lPr2ID)
                return false;

            ProcessToProcess ppToSave = new ProcessToProcess();
            ppToSave.ppPr1ID = lPr1ID;
            ppToSave.ppPr2ID = lPr2ID;
            ppToSave.ppValid = true;
            TableUtils.SetUserTimestamp(ppToSave, "ppAdded", "ppAddedBy",
                Globals.loggedUserID);

            BaseDAO.SaveData(ppToSave);
            return true;

        }
        #endregion Relation CRUD

        #region GetCurrentOrNextStep
        /// <summary>
        /// A valid current step is returned as is, without reloading its group or worker IDs.
        /// Otherwise the lowest-numbered valid, unfinished child after the last known step number
        /// is looked up and gets its group and worker IDs loaded. proc must not be null.
        /// </summary>
        internal static Process GetCurrentOrNextStep(
            Process proc,
            Process procLastFinStep)
        {
            if (proc.procStep != null && proc.procStep.prValid)
            {
                return proc.procStep;    // current step still valid
            }
            // Next not done step, order by step number
            string hql = " from Process " +
                " where prValid<>0 and prParentID=? and prStepNo>? " +
                "and (prFinishedOn is null) " +
                "order by prStepNo ";

            // The number comes from the current step even when that step is invalid, then from the
            // last finished step, then 0. Example: an invalid current step number 3 makes the
            // search start after 3, while having neither step searches from after 0.
            int lastStepNo = proc.procStep != null ? proc.procStep.prStepNo :
                procLastFinStep != null ? procLastFinStep.prStepNo : 0;
            Process procNew = (Process) 
                BaseDAO.GetSingleData(hql, proc.prID, lastStepNo);
            if (procNew != null)
            {
                procNew.prGrID = GetValidProcessGroups(procNew.prID);
                procNew.prWrID = GetValidProcessWorkers(procNew.prID);
            }
            return procNew;
        }
        #endregion GetCurrentOrNextStep

        #region GetLastFinishedStep
        /// <summary>
        /// Queries the valid children with a finish time, newest finish first, and fills groups and
        /// workers on the step found.
        /// </summary>
        internal static Process GetLastFinishedStep(
            Process proc)
        {
            string hql = " from Process " +
                " where prValid<>0 and prParentID=? " +
                "and (prFinishedOn is not null) " +
                "order by prFinishedOn desc ";

            Process procNew = (Process) 
                BaseDAO.GetSingleData(hql, proc.prID, null);
            if (procNew != null)
            {
                procNew.prGrID = GetValidProcessGroups(procNew.prID);
                procNew.prWrID = GetValidProcessWorkers(procNew.prID);
            }
            return procNew;
        }
        #endregion GetLastFinishedStep

        #region GetProcessHistory
        /// <summary>
        /// A null process or a zero ID returns an empty list. Without steps, only rows whose phPrID
        /// matches are returned; with steps, rows whose phPrParID matches are included too. Both
        /// are ordered by phID.
        /// </summary>
        internal static ArrayList GetProcessHistory(Process proc, bool bInclSteps)
        {
            if (proc == null || proc.prID == 0)
                return new ArrayList();

            string hql = string.Empty;
            if (!bInclSteps)
            {
                hql = " from ProcessHistory " +
                    " where phValid<>0 and phPrID=? order by phID ";
                return BaseDAO.GetDataList(hql, proc.prID, null);
            }
            hql = " from ProcessHistory " +
                " where phValid<>0 and (phPrParID=? or phPrID=?) order by phID ";
            return BaseDAO.GetDataList(hql, proc.prID, proc.prID);
        }
        #endregion GetProcessHistory
    }
}
