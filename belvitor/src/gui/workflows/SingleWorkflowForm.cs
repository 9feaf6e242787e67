/*
 * Shows one workflow and its work steps in the generic steps form, supplying the workflow-specific
 * hooks that form calls. These hooks load a workflow with its valid group IDs, list its steps,
 * give a parent, add or remove a group, create, renumber and delete steps. The constructor loads
 * root from the workflow that ProcessUtils.GetWorkflow gives for the one passed in and remembers
 * the passed one as the step to select. ShowStep fills the data tab and the four panels for a
 * step. Save writes the edited fields of the selected step back, and Create process copies root
 * into a new process.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.main;
using belvitor.gui.processes;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.workflows
{
	/// <summary>
	/// One workflow with its steps: data, groups, custom data, notes, documents, contacts.
	/// </summary>
	class SingleWorkflowForm : StepsForm<Workflow>, IChildForm
	{
		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.WORKFLOW;
		}

		public long GetObjID()
		{
			return root.wfID;
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		internal SingleWorkflowForm(Workflow w)
			: base("workflow", "newWorkStep")
		{
			InitializeComponent();
			// root is read fresh by ID, while stepToSelect keeps the object that was passed in.
			root = LoadStep(ProcessUtils.GetWorkflow(w).wfID);
			stepToSelect = w;
			foreach (ImpDataObj imp in ImportanceUtils.GetImpDataList())
				cmbImportance.Items.Add(imp);
			// The group list is filled once with the logged user's groups; ShowStep only checks or
			// unchecks these, so a step's group outside this list is not shown.
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group);
		}

		#region steps
		protected override Workflow LoadStep(long lWfID)
		{
			// Gives null when no row has that ID, and in that case wfGrID is not loaded.
			Workflow wf = (Workflow)BaseDAO.GetDataByID(typeof(Workflow), lWfID);
			if (wf != null)
				wf.wfGrID = WorkflowsDAO.GetValidWorkflowGroups(wf.wfID);
			return wf;
		}

		protected override ArrayList GetSteps(long lWfID)
		{
			return WorkflowsDAO.GetWorkSteps(lWfID);
		}

		protected override long GetID(Workflow wf)
		{
			return wf.wfID;
		}

		protected override Workflow GetParent(Workflow wf)
		{
			return wf.parent;
		}

		protected override ArrayList GetGroupIDs(Workflow wf)
		{
			return wf.wfGrID;
		}

		protected override void SetGroup(Workflow wf, long lGrID, bool bAdd)
		{
			if (bAdd)
				WorkflowsDS.AddWorkflowGroup(wf.wfID, lGrID, true);
			else
				WorkflowsDS.DeleteWorkflowGroup(wf.wfID, lGrID, true);
		}

		protected override Workflow CreateStep(Workflow parent, string sDesc)
		{
			Workflow step = WorkflowsDS.CreateWorkflow(parent, sDesc, true);
			// The largest int as step number puts the new step after every existing step in number
			// order when it is saved.
			step.wfStepNo = int.MaxValue;
			BaseDAO.SaveData(step);
			return step;
		}

		protected override void RenumSteps(Workflow parent)
		{
			WorkflowsDS.RenumWorkflowSteps(parent);
		}

		protected override void DeleteStep(Workflow step)
		{
			DeleteDS.DeleteWorkflow(step);
		}
		#endregion

		#region show and save a step
		protected override void ShowStep(Workflow wf)
		{
			// bFilling stays true for the whole fill, and finally resets it even when a panel
			// throws.
			bFilling = true;
			try
			{
				txtDesc.Text = wf.wfWorkflowDesc;
				// When no entry matches wfImportance, the previous selection stays.
				foreach (ImpDataObj imp in cmbImportance.Items)
					if (imp.impID == wf.wfImportance)
						cmbImportance.SelectedItem = imp;
				// The value is clamped to 0..9999, the range of numDueDays, because NumericUpDown
				// throws on a value outside it; 12000 becomes 9999, and null becomes 0.
				numDueDays.Value = (wf.wfDueDays.HasValue ? Math.Max(0, Math.Min(wf.wfDueDays.Value, 9999)) : 0);
				cbPrivate.Checked = wf.wfPrivate;
				cbSensData.Checked = wf.wfSensData;
				cbQuickArch.Checked = wf.wfQuickArch;
				for (int i = 0; i < lstGroups.Items.Count; i++)
					lstGroups.SetItemChecked(i, wf.wfGrID.Contains(((Group)lstGroups.Items[i]).grID));
				// Saving is enabled only for users whom Permissions.IsEditWorkflowUser allows.
				btnSave.Enabled = Permissions.IsEditWorkflowUser();

				pnlCustomData.populateGrid(new WorkflowCustomDataDS(wf));
				pnlNotes.populateGrid(new WorkflowNotesDS(wf));
				pnlDocuments.populateGrid(new WorkflowDocumentsDS(wf));
				pnlContacts.populateTree(new WorkflowContactsDS(wf));
			}
			finally
			{
				bFilling = false;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			Workflow wf = SelectedProcStep;
			if (wf == null)
				return;
			try
			{
				string sDesc = txtDesc.Text.Trim();
				// This is the same rule as in NewWorkflowDialog: 1 to 250 characters after
				// trimming, with a message chosen for each case.
				if (sDesc.Length == 0 || sDesc.Length > 250)
				{
					Globals.ShowMessage(LangUtils.GetResString(sDesc.Length == 0 ? "processDescEmpty" : "processDescTooLong"));
					return;
				}
				wf.wfWorkflowDesc = sDesc;
				ImpDataObj imp = cmbImportance.SelectedItem as ImpDataObj;
				if (imp != null)
					wf.wfImportance = imp.impID;
				// As with a new workflow, zero due days is stored as null.
				wf.wfDueDays = (numDueDays.Value > 0 ? (int?)numDueDays.Value : null);
				wf.wfPrivate = cbPrivate.Checked;
				wf.wfSensData = cbSensData.Checked;
				wf.wfQuickArch = cbQuickArch.Checked;
				// The checked groups are not written by this handler; only the fields above and
				// the modification stamp are saved before the form is refreshed.
				TableUtils.SetUserTimestamp(wf, "wfModified", "wfModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(wf);
				RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#endregion

		#region processes
		private void btnCreateProcess_Click(object sender, EventArgs e)
		{
			try
			{
				// A null description means the question was cancelled, so nothing is created.
				string sProcDesc = ProcessesDS.AskProcessDesc(root);
				if (sProcDesc == null)
					return;
				Cursor = Cursors.WaitCursor;
				// The copy always starts from root, not from the selected step; the catch also
				// restores the cursor when the copy throws.
				Process process = ProcessesDS.CopyWorkflowToProcess(root, root.category, sProcDesc, null);
				Cursor = Cursors.Default;
				if (process != null)
					ObjectFrames.OpenObjectFrame(process);
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region designer
		private Button btnCreateProcess;
		private Label lblDueDays, lblGroups;
		private NumericUpDown numDueDays;

		/// <summary>
		/// Only these two controls are created here; the other controls placed below are used
		/// without being created here, so InitStepsComponent must run before they are positioned.
		/// </summary>
		private void InitializeComponent()
		{
			btnCreateProcess = new Button();
			numDueDays = new NumericUpDown();
			SuspendLayout();
			InitStepsComponent();

			btnCreateProcess.Location = new Point(4, 32);
			btnCreateProcess.Size = new Size(226, 23);
			btnCreateProcess.Text = "Create process";
			btnCreateProcess.Click += new EventHandler(btnCreateProcess_Click);
			pnlStepButtons.Controls.Add(btnCreateProcess);

			lblDueDays = NewLabel("Due in days:", 8, 68);
			numDueDays.Location = new Point(110, 66);
			numDueDays.Size = new Size(80, 20);
			numDueDays.Maximum = 9999;
			cbPrivate.Location = new Point(110, 94);
			cbPrivate.Size = new Size(100, 20);
			cbPrivate.Text = "Private";
			cbSensData.Location = new Point(210, 94);
			cbSensData.Size = new Size(100, 20);
			cbSensData.Text = "Sensitive";
			cbQuickArch.Location = new Point(310, 94);
			cbQuickArch.Size = new Size(110, 20);
			cbQuickArch.Text = "Quick archive";
			btnSave.Location = new Point(110, 122);
			btnSave.Size = new Size(100, 23);
			btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			lblGroups = NewLabel("Groups:", 8, 156);
			lstGroups.Location = new Point(110, 156);
			lstGroups.Size = new Size(300, 150);
			tabData.Controls.AddRange(new Control[] { lblDesc, txtDesc, lblImportance, cmbImportance, lblDueDays, numDueDays,
				cbPrivate, cbSensData, cbQuickArch, btnSave, lblGroups, lstGroups });

			tabs.TabPages.AddRange(new TabPage[] { tabData, tabCustomData, tabNotes, tabDocuments, tabContacts });
			ResumeLayout(false);
		}
		#endregion
	}
}
