/*
 * Applies a checked or unchecked mark, a status or a category to a process or workflow, then
 * carries the change down to its children. Children come either from the data layer's direct steps
 * or from the TreeNode children whose Tag holds the model object. Objects with a nonzero ID get a
 * modified time and user and are saved at once; objects with ID 0 change only in memory.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds
{
	internal class ProcessStateDS
	{
		/// <summary>
		/// Marking fills the prChecked pair and clears the prUnchecked pair, and unmarking does the
		/// reverse, so only one pair is ever set. A null status keeps the current status.
		/// </summary>
		private static void SetProcState(Process proc, ProcessStatus stat, bool bMark)
		{
			if(proc == null)
				return;

			if(stat != null)
				proc.status = stat;

			proc.prChecked = (bMark ? (DateTime?)DateTime.Now : null);
			proc.prCheckedBy = (bMark ? (long?)Globals.loggedUserID : null);
			
			proc.prUnchecked = (!bMark ? (DateTime?)DateTime.Now : null);
			proc.prUncheckedBy = (!bMark ? (long?)Globals.loggedUserID : null);

			if(proc.prID != 0)
			{
				proc.prModified = DateTime.Now;
				proc.prModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(proc);
			}
		}

		internal static void SetProcessState(Process process, ProcessStatus status, bool bMarked)
		{
			SetProcState(process, status, bMarked);
			// A process with ID 0 has no stored steps to fetch, so the cascade stops here.
			if(process.prID == 0)
				return;

			ArrayList steps = ProcessesDAO.GetDirectSteps(process.prID);
			foreach(Process step in steps)
				SetProcessState(step, status, bMarked);
			
			steps.Clear();
			steps = null;
		}

		internal static void SetProcessState(TreeNode nodeProc, ProcessStatus status, bool bMarked)
		{
			Process process = (Process)nodeProc.Tag;
			if(process == null)
				return;

			SetProcState(process, status, bMarked);
			// Unlike SetProcessCategory, an unsaved process ends the walk, so its child nodes keep
			// their old state.
			if(process.prID == 0)
				return;

			foreach(TreeNode node in nodeProc.Nodes)
				SetProcessState(node, status, bMarked);
		}

		internal static void SetProcessCategory(TreeNode nodeProc, Category cat)
		{
			Process process = (Process)nodeProc.Tag;
			if(process == null)
				return;

			process.category = cat;
			if(process.prID != 0)
			{
				process.prModified = DateTime.Now;
				process.prModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(process);
			}
			foreach(TreeNode node in nodeProc.Nodes)
				SetProcessCategory(node, cat);
		}

		internal static void SetWorkflowCategory(TreeNode nodeProc, Category cat)
		{
			Workflow workflow = (Workflow)nodeProc.Tag;
			if(workflow == null)
				return;

			workflow.category = cat;
			if(workflow.wfID != 0)
			{
				workflow.wfModified = DateTime.Now;
				workflow.wfModifiedBy = Globals.loggedUserID;
				BaseDAO.SaveData(workflow);
			}
			
			foreach(TreeNode node in nodeProc.Nodes)
				SetWorkflowCategory(node, cat);
		}
	}
}
