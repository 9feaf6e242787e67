/*
 * Loads workflow steps, their group links and workflow templates with HQL through BaseDAO. Both
 * step queries go through FillStepsData, which reads the WorkflowToGroup rows for all returned
 * workflows in one query, drops private or sensitive workflows through Permissions, adds each
 * linked group ID to the matching workflow's wfGrID, and finally filters the list by group data.
 * The template query is filtered for private and sensitive data only, and the link lookups return
 * the raw query results.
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
    internal class WorkflowsDAO
    {
        #region GetWorkSteps
        /// <summary>
        /// All valid steps under the root lWfID, grouped by parent and then ordered by step number.
        /// </summary>
        internal static ArrayList GetWorkSteps(long lWfID)
        {
            string hql = " from Workflow " +
                " where wfValid<>0 and wfRootID=? " +
                " order by wfParentID, wfStepNo ";

            return FillStepsData(BaseDAO.GetDataList(hql, lWfID, null));
        }
        #endregion GetWorkSteps

        #region GetDirectSteps
        /// <summary>
        /// Only the valid steps whose direct parent is lWfID.
        /// </summary>
        internal static ArrayList GetDirectSteps(long lWfID)
        {
            string hql = " from Workflow " +
                " where wfValid<>0 and wfParentID=? " +
                " order by wfStepNo ";

            return FillStepsData(BaseDAO.GetDataList(hql, lWfID, null));
        }
        #endregion GetDirectSteps

        #region FillStepsData
        private static ArrayList FillStepsData(ArrayList list)
        {
            // Add groups to each workflow
            // Just to be fast, we get all records from DB at one shot (single sql-select)
            // Then we map them to the workflows
            string idList = StringUtils.ListToString(list, "wfID");
            // The links are read for every workflow ID before the privacy filter; links of
            // workflows removed by that filter find no match in the loop and are skipped.
            ArrayList alGroupLinks = GetValidWorkflowsGroups(idList);
            list = Permissions.FilterPrivSensData(list, "wf", belvitor.gui.main.ObjTypes.WORKFLOW);
            foreach (WorkflowToGroup wgrp in alGroupLinks)
            {
                foreach (Workflow wf in list)
                {
                    // Only the first workflow with this ID gets the group (the break below ends
                    // the search), and Contains keeps it from being added twice.
                    if (wgrp.wgWfID != wf.wfID)
                        continue;

                    if (!wf.wfGrID.Contains(wgrp.wgGrID))
                        wf.wfGrID.Add(wgrp.wgGrID);
                    break;
                }
            }
            // filter all enclosed groups
            return Permissions.FilterByGroupData(list, "wf");
        }
        #endregion FillStepsData

        #region GetValidWorkflowsGroups
        internal static ArrayList GetValidWorkflowsGroups(string sWfIdList)
        {
            // An empty ID list, such as when no workflow was found, gives an empty list without a
            // query.
            if (sWfIdList == null || sWfIdList.Length == 0)
                return new ArrayList();

            string hql = "from WorkflowToGroup" +
                " where wgValid<>0 and wgWfID in (" + sWfIdList + ")";
            return BaseDAO.GetDataList(hql, null, null);
        }
        #endregion GetValidWorkflowsGroups

        #region GetValidWorkflowGroups
        internal static ArrayList GetValidWorkflowGroups(long lWfID)
        {
            // The select projects wgGrID, so the list holds group IDs rather than WorkflowToGroup
            // objects.
            return BaseDAO.GetDataList(" select wg.wgGrID from WorkflowToGroup wg " +
                " where wg.wgValid<>0 and wg.wgWfID=? ", lWfID, null);
        }
        #endregion GetValidWorkflowGroups

        #region GetWorkflowToGroup
        internal static WorkflowToGroup GetWorkflowToGroup(long lWfID, long lGrID)
        {
            // Returns the valid link between this workflow and this group, or whatever
            // GetSingleData gives when none exists.
            return (WorkflowToGroup) BaseDAO.GetSingleData(" from WorkflowToGroup " +
                " where wgValid<>0 and wgWfID=? and wgGrID=? ", lWfID, lGrID);
        }
        #endregion GetWorkflowToGroup

        #region GetWorkflowTemplates
        /// <summary>
        /// Root workflows of the given categories visible to the given groups.
        /// </summary>
        internal static ArrayList GetWorkflowTemplates(string sUsGrIDs, string sCatIDs)
        {
            // With no group IDs or no category IDs there is nothing to match, so an empty list is
            // returned without a query.
            if (sUsGrIDs == null || sUsGrIDs.Length == 0 || sCatIDs == null || sCatIDs.Length == 0)
                return new ArrayList();

            // %1 and %2 are replaced by the ID lists as given; the "root is null" test keeps only
            // top-level workflows.
            string hql = (" select wf from Workflow wf " +
                " where wf.wfValid<>0 and wf.root is null and wf.category.catID in (%1)" +
                " and wf.wfID in ( select wg.wgWfID from WorkflowToGroup wg where wg.wgValid<>0 and wg.wgGrID in (%2))" +
                " order by wf.wfWorkflowDesc ")
                .Replace("%1", sCatIDs).Replace("%2", sUsGrIDs);

            ArrayList list = BaseDAO.GetDataList(hql, null, null);
            return Permissions.FilterPrivSensData(list, "wf", belvitor.gui.main.ObjTypes.WORKFLOW);
        }
        #endregion GetWorkflowTemplates
    }
}
