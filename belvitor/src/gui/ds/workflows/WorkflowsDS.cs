/*
 * Serves workflows of a category and copies process templates into new workflow trees, saving each
 * node and its group links. GetDataList merges each workflow's valid group links into wfGrID
 * before permission filtering. CopyProcessToWorkflow creates the root from the process and then
 * recurses through its steps with CopyProcSteps. Each node gets the process's custom data,
 * documents, notes and contacts, and progress is reported only for the root's direct steps. The
 * group, renumbering and creation helpers write WorkflowToGroup and Workflow rows through
 * BaseDAO.SaveData.
 */
using System;
using System.Collections;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.db.dao;
using belvitor.gui.security;
using System.Windows.Forms;
using System.ComponentModel;
using FileHelpers;
using log4net;

namespace belvitor.gui.ds.workflows
{
	internal class WorkflowsDS : BaseDS
	{
		internal WorkflowsDS ( Category category ) : 
			base ( typeof ( Workflow ), "wf", "category", category )
		{}

		public override IList GetDataList ( bool bAsView )
		{
			return GetDataList ( null, bAsView );
		}

		public override IList GetDataList ( ArrayList alParIDs, bool bAsView )
		{
			// The rows are always fetched as a plain list so that they can be cast to Workflow
			// below; conversion to a view happens only at the end.
			ArrayList alData = alParIDs == null ? ( ArrayList) base.GetDataList ( false ):( ArrayList ) base.GetDataList ( alParIDs, false );
			
			string sValidWfIDs = StringUtils.ListToString ( alData, "wfID" );
			// The fetched workflows' IDs, joined into one string, select all of their valid group
			// links in a single query.
			ArrayList alValidWorkflowGroups = WorkflowsDAO.GetValidWorkflowsGroups ( sValidWfIDs );
			
			for ( int i = 0; i < alValidWorkflowGroups.Count; i ++ )
			{
				WorkflowToGroup wtg = ( WorkflowToGroup ) alValidWorkflowGroups[i];
				// Each link row is attached to at most one workflow because of the break, and the
				// Contains check keeps a group ID from being listed twice.
				foreach ( Workflow wf in alData )
					if ( wf.wfID == wtg.wgWfID
						&& ! wf.wfGrID.Contains ( wtg.wgGrID ) )
					{
						wf.wfGrID.Add ( wtg.wgGrID );
						break;
					}
			}

			// Filtering must follow the merge, since it works on the wfGrID lists that were just
			// filled.
			alData = Permissions.FilterByGroupData ( alData, "wf" );

			return bAsView ? ( IList ) DataListToDataView (dataObjType, "wfID", alData ) : alData;
		}

		public override void DeleteData ( object data )
		{
			// Deletion goes entirely through DeleteWorkflow and does not call the base DeleteData.
			DeleteDS.DeleteWorkflow ( (Workflow) data );
		}

		/// <summary>
		/// Creates a workflow from a given process.
		/// </summary>
		private static Workflow CreateWorkflowFromProcess ( Process process, Category category, Workflow root, Workflow parent )
		{
			Workflow workflow = new Workflow ();
			workflow.category = category;
			workflow.root = root;
			workflow.parent = parent;
			workflow.wfWorkflowDesc = process.prProcessDesc;
			workflow.wfImportance = process.prImportance;
			// The estimate is rounded to whole days, so 3.5 becomes 4 and 2.5 becomes 2 under
			// Math.Round's default to-even rule.
			workflow.wfDueDays = (int?) Math.Round ( process.prEstDays );
			workflow.wfNumSteps = process.prNumSteps;
			workflow.wfStepNo = process.prStepNo;
			workflow.wfPrivate = process.prPrivate;
			workflow.wfSensData = process.prSensData;
			workflow.wfQuickArch = process.prQuickArch;
			workflow.wfGrID.AddRange ( process.prGrID );
			workflow.wfEntryFormID = process.prEntryFormID;
			
			workflow.wfValid = true;
			TableUtils.SetUserTimestamp ( workflow, "wfAdded", "wfAddedBy"
				, Globals.loggedUserID );

			BaseDAO.SaveData ( workflow );

			WorkflowToGroup wtg;
			// Group link rows are written only after the workflow itself is saved, one row for
			// each group ID copied from the process.
			foreach ( long grID in workflow.wfGrID )
			{
				wtg = new WorkflowToGroup ();
				wtg.wgWfID = workflow.wfID;
				wtg.wgGrID = grID;
				wtg.wgValid = true;
				TableUtils.SetUserTimestamp ( wtg, "wgAdded", "wgAddedBy"
					, Globals.loggedUserID );

				BaseDAO.SaveData ( wtg );
			}

			return workflow;
		}

		/// <summary>
		/// Copies recursively process steps to workflow steps.
		/// </summary>
		private static void CopyProcSteps ( Process procParent, Category category
			, Workflow workRoot, Workflow workParent, BackgroundWorker worker )
		{
			// Only the direct children of procParent are processed here; deeper levels are reached
			// through the recursive call below.
			ArrayList alDirectSteps = ProcessesDAO.GetDirectSteps ( procParent.prID );
			for ( int i = 0; i < alDirectSteps.Count; i ++ )
			{
				Process stepProcLoop = (Process) alDirectSteps[i];
				// Steps whose parent is missing or is a different process are skipped, so nothing
				// is created for them.
				if ( stepProcLoop.parent != null
					&& stepProcLoop.parent.prID == procParent.prID )
				{
					Workflow workflowStepLoop = CreateWorkflowFromProcess ( stepProcLoop, category
						, workRoot, workParent );
					ClipCopyDS.CopyProcessCustomData ( stepProcLoop, workflowStepLoop );
					ClipCopyDS.CopyProcessDocuments ( stepProcLoop, workflowStepLoop );
					ClipCopyDS.CopyProcessNotes ( stepProcLoop, workflowStepLoop );
					ClipCopyDS.CopyProcessContacts ( stepProcLoop, workflowStepLoop );
					
					// The new step becomes the parent of the next level, while workRoot stays the
					// same top workflow for the whole tree.
					CopyProcSteps ( stepProcLoop, category, workRoot, workflowStepLoop
						, worker );

					// workRoot equals workParent only in the top-level call, so progress is
					// reported only for the root's direct steps. For example, with 4 steps,
					// finishing the second reports 2 * 100 / 4 = 50.
					if ( worker != null && workRoot.Equals ( workParent ) )
					{
						int nProgress = ( i + 1 ) * 100 / alDirectSteps.Count;
						worker.ReportProgress ( nProgress );
					}
				}
			}
		}

		/// <summary>
		/// Makes a workflow from a process with the same data as 
		/// process and with process elements, like notes, customData
		/// and documents.
		/// 
		/// It returns the new workflow created.
		/// </summary>
		internal static Workflow CopyProcessToWorkflow ( Process process, Category category
			, BackgroundWorker worker )
		{
			// A null or invalid process yields null, and nothing is created.
			if ( process == null || ! process.prValid )
				return null;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				//Copy root process
				Workflow workflowNew = CreateWorkflowFromProcess ( process, category, null, null );
				ClipCopyDS.CopyProcessCustomData ( process, workflowNew );
				ClipCopyDS.CopyProcessDocuments ( process, workflowNew );
				ClipCopyDS.CopyProcessNotes ( process, workflowNew );
				ClipCopyDS.CopyProcessContacts ( process, workflowNew );

				//--> Copy steps: this function is recursive
				CopyProcSteps ( process, category, workflowNew, workflowNew, worker );

				return workflowNew;
			}
			finally
			{
				// The default cursor is restored even if copying throws partway through, which can
				// leave some nodes already saved.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies category elements to a workflow.
		/// </summary>
		internal static void CopyCategoryElementsToWorkflow ( Category category, Workflow workflow )
		{
			ClipCopyDS.CopyCategoryCustomData ( category, workflow );
			ClipCopyDS.CopyCategoryContacts( category, workflow );
		}

		/// <summary>
		/// Adds a workflow group.
		/// </summary>
		internal static void AddWorkflowGroup ( long lWfID, long lGrID, bool bCascade )
		{
			WorkflowToGroup wtg = new WorkflowToGroup ();
			wtg.wgWfID = lWfID;
			wtg.wgGrID = lGrID;
			wtg.wgValid = true;

			TableUtils.SetUserTimestamp ( wtg, "wgAdded", "wgAddedBy"
				, Globals.loggedUserID );

			BaseDAO.SaveData ( wtg );
			
			// With cascade, the same group is added to each direct step and then to their steps in
			// turn, covering every descendant.
			if ( bCascade )
			{
				ArrayList alWorkSteps = WorkflowsDAO.GetDirectSteps ( lWfID );
				foreach ( Workflow workflow in alWorkSteps )
					AddWorkflowGroup ( workflow.wfID, lGrID, bCascade );
			}
		}

		/// <summary>
		/// Deletes a workflow group.
		/// </summary>
		internal static void DeleteWorkflowGroup ( long lWfID, long lGrID, bool bCascade )
		{
			WorkflowToGroup wtg = WorkflowsDAO.GetWorkflowToGroup ( lWfID, lGrID );
			// When no link exists, the method returns before the cascade, so descendants of this
			// workflow are not visited either.
			if ( wtg == null )
				return;

			// The link row is kept and marked invalid with a deletion stamp rather than removed.
			wtg.wgValid = false;
			TableUtils.SetUserTimestamp ( wtg, "wgDeleted", "wgDeletedBy"
				, Globals.loggedUserID );
			BaseDAO.SaveData ( wtg );

			if ( bCascade )
			{
				ArrayList alWorkSteps = WorkflowsDAO.GetDirectSteps ( lWfID );
				foreach ( Workflow workflow in alWorkSteps )
					DeleteWorkflowGroup ( workflow.wfID, lGrID, bCascade );
			}
		}

		/// <summary>
		/// Renums workflow steps.
		/// </summary>
		internal static void RenumWorkflowSteps ( Workflow workflow )
		{
			if ( workflow == null )
				return;

			ArrayList alSteps = WorkflowsDAO.GetDirectSteps ( workflow.wfID );
			
			// Steps are numbered from 1 in the order GetDirectSteps returns them, and only rows
			// whose number changes are saved. For example, 1, 3, 4 become 1, 2, 3, and the first
			// row is not saved.
			int nStepCount = 1;
			foreach ( Workflow workflowLoop in alSteps )
			{
				if ( workflowLoop.wfStepNo != nStepCount )
				{
					workflowLoop.wfStepNo = nStepCount;
					BaseDAO.SaveData ( workflowLoop );
				}
				nStepCount ++;
			}

			// A top-level workflow always gets step number 0.
			if ( workflow.parent == null )
				workflow.wfStepNo = 0;

			workflow.wfNumSteps = alSteps.Count;
			BaseDAO.SaveData ( workflow );
		}

		/// <summary>
		/// Creates a workflow.
		/// </summary>
		internal static Workflow CreateWorkflow ( object oParent, string sDescr, bool bSave )
		{
			Workflow workflow = new Workflow ();
			workflow.wfWorkflowDesc = sDescr;
			// Importance defaults to 2 for a workflow created under a category; a sub-workflow
			// takes its parent's value instead.
			workflow.wfImportance = 2;
			
			if ( oParent is Category )
			{
				Category category = ( Category ) oParent;
				workflow.category = category;
				workflow.parent = null;
				workflow.root = null;
				workflow.wfPrivate = category.catPrivate;
				workflow.wfSensData = category.catSensData;
				workflow.wfQuickArch = category.catQuickArch;
				// The new workflow starts with the groups currently valid on its category or
				// parent, and these become its link rows when it is saved.
				workflow.wfGrID = CategoriesDAO.GetValidCategoryGroups ( category.catID );
				workflow.wfEntryFormID = category.catEntryFormID;
			}
			else
			{
				Workflow workflowParent = ( Workflow ) oParent;
				workflow.category = workflowParent.category;
				workflow.parent = workflowParent;
				workflow.root = ProcessUtils.GetWorkflow ( workflowParent );
				workflow.wfImportance = workflowParent.wfImportance;
				workflow.wfPrivate = workflowParent.wfPrivate;
				workflow.wfSensData = workflowParent.wfSensData;
				workflow.wfQuickArch = workflowParent.wfQuickArch;
				workflow.wfGrID = WorkflowsDAO.GetValidWorkflowGroups ( workflowParent.wfID );
				workflow.wfEntryFormID = workflowParent.wfEntryFormID;
			}
			
			workflow.wfValid = true;
			workflow.wfAdded = DateTime.Now;
			workflow.wfAddedBy = Globals.loggedUserID;

			// With bSave false, the workflow is returned unsaved with wfGrID filled, but no link
			// rows are written and no elements are copied.
			if ( bSave )
			{
				BaseDAO.SaveData ( workflow );

				WorkflowToGroup wtg;
				foreach ( Int64 lGrID in workflow.wfGrID )
				{
					wtg = new WorkflowToGroup ();
					wtg.wgWfID = workflow.wfID;
					wtg.wgGrID = lGrID;
					wtg.wgValid = true;
					wtg.wgAdded = DateTime.Now;
					wtg.wgAddedBy = Globals.loggedUserID;

					BaseDAO.SaveData ( wtg );
				}

				// Elements are copied only after the workflow is saved, from the category for
				// top-level workflows or from the parent workflow for steps.
				if ( oParent is Category )
					CopyCategoryElementsToWorkflow ( ( Category ) oParent, workflow );
				else
					WorkStepsDS.CopyWorkflowElementsToWorkStep ( ( Workflow ) oParent, workflow );
			}

			return workflow;
		}
	}
}
