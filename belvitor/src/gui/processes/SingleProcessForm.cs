/*
 * Shows one process and its steps in the tree built by StepsForm, and supplies the hooks that base
 * class calls: loading, listing, creating, renumbering and deleting steps through the process DAO
 * and data-service classes. Selecting a node calls ShowStep, which fills the data, status, worker,
 * group, panel, history, appointment and related lists for that step. The Save, Set status and
 * worker handlers write changes for the selected step, record history and alerts, and call
 * RefreshForm to rebuild the tree and reselect the step. bFilling keeps the check-list handlers
 * quiet while ShowStep sets their items.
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
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.processes
{
	/// <summary>
	/// One process with its steps: data, status, workers, groups, custom data, notes, documents, contacts, history.
	/// </summary>
	class SingleProcessForm : StepsForm<Process>, IChildForm
	{
		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.PROCESS;
		}

		public long GetObjID()
		{
			// root is replaced by a fresh load on every tree fill, but its prID stays the same.
			return root.prID;
		}

		public bool ProcessSysAction(SysAction action)
		{
			// Handles no system action and reports false for every one.
			return false;
		}
		#endregion

		internal SingleProcessForm(Process p)
			: base("processTitle", "newProcStep")
		{
			InitializeComponent();
			// root is reloaded by the ID that ProcessUtils.GetProcess gives for p. p itself goes
			// into stepToSelect, so the first RefreshForm on Load selects that step instead of the
			// root. An unknown ID aborts construction.
			root = ProcessesDAO.GetProcessByID(ProcessUtils.GetProcess(p).prID);
			if (root == null)
				throw new Exception(LangUtils.GetResString("cannotFindProcess"));
			stepToSelect = p;

			foreach (ImpDataObj imp in ImportanceUtils.GetImpDataList())
				cmbImportance.Items.Add(imp);
			foreach (ProcStatusState state in new ProcStatusState[] { ProcStatusState.NOT_STARTED,
				ProcStatusState.STARTED, ProcStatusState.FINISHED, ProcStatusState.PAUSED })
				cmbStatus.Items.AddRange(CacheDAO.GetProcStatusesList(state).ToArray());
			// Only users with a contact ID are listed, because ShowStep and lstWorkers_ItemCheck
			// cast usCoID to long for every listed item.
			foreach (User user in MessagesDAO.GetChatUsers())
				if (user.usCoID != null)
					lstWorkers.Items.Add(user);
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group);
		}

		#region steps
		protected override Process LoadStep(long lPrID)
		{
			return ProcessesDAO.GetProcessByID(lPrID);
		}

		protected override ArrayList GetSteps(long lPrID)
		{
			return ProcessesDAO.GetProcSteps(lPrID);
		}

		protected override long GetID(Process proc)
		{
			return proc.prID;
		}

		protected override Process GetParent(Process proc)
		{
			return proc.parent;
		}

		protected override ArrayList GetGroupIDs(Process proc)
		{
			return proc.prGrID;
		}

		protected override void SetGroup(Process proc, long lGrID, bool bAdd)
		{
			if (bAdd)
				ProcessesDS.AddProcessGroup(proc.prID, lGrID, true);
			else
				ProcessesDS.DeleteProcessGroup(proc.prID, lGrID, true);
		}

		protected override Process CreateStep(Process parent, string sDesc)
		{
			Process step = ProcessesDS.CreateProcess(parent, sDesc, true);
			// The highest possible step number puts the new step after its siblings until AddStep
			// in StepsForm calls RenumSteps for the parent.
			step.prStepNo = int.MaxValue;
			BaseDAO.SaveData(step);
			ProcHistoryUtils.SaveProcCreated(step);
			return step;
		}

		protected override void RenumSteps(Process parent)
		{
			ProcessesDS.RenumProcessSteps(parent, 0);
		}

		protected override void DeleteStep(Process step)
		{
			DeleteDS.DeleteProcess(step);
		}

		protected override void StepAdded(Process step)
		{
			foreach (long lCoID in step.prWrID)
				MessageUtils.CreateProcessWorkerAlert(step, lCoID, true);
		}
		#endregion

		#region show a step
		protected override void ShowStep(Process proc)
		{
			// bFilling stays set while items are checked below, so lstWorkers_ItemCheck and
			// lstGroups_ItemCheck ignore these changes instead of writing them back. The finally
			// block clears it even when a load fails.
			bFilling = true;
			try
			{
				bool bEdit = Permissions.IsEditProcessUser();
				txtDesc.Text = proc.prProcessDesc;
				foreach (ImpDataObj imp in cmbImportance.Items)
					if (imp.impID == proc.prImportance)
						cmbImportance.SelectedItem = imp;
				cbDueDate.Checked = proc.prDueDate.HasValue;
				dtDueDate.Value = (proc.prDueDate.HasValue ? proc.prDueDate.Value : DateTime.Today);
				// Clamped to the 0 to 9999 range of numEstDays, because a Value outside Minimum
				// and Maximum throws. For example, 12000 shows as 9999 and -2 as 0.
				numEstDays.Value = (decimal)Math.Max(0, Math.Min(proc.prEstDays, 9999));
				cbPrivate.Checked = proc.prPrivate;
				cbSensData.Checked = proc.prSensData;
				cbQuickArch.Checked = proc.prQuickArch;
				// Cleared first, so a step with no status, or with a status not in the list, shows
				// an empty combo instead of the previous step's status.
				cmbStatus.SelectedItem = null;
				foreach (ProcessStatus ps in cmbStatus.Items)
					if (proc.status != null && ps.psID == proc.status.psID)
						cmbStatus.SelectedItem = ps;
				cbMarked.Checked = proc.IsChecked;
				lblStarted.Text = (proc.prStartedOn.HasValue ? proc.prStartedOn.Value + " " + proc.StartedBy : string.Empty);
				lblFinished.Text = (proc.prFinishedOn.HasValue ? proc.prFinishedOn.Value + " " + proc.FinishedBy : string.Empty);
				for (int i = 0; i < lstWorkers.Items.Count; i++)
					lstWorkers.SetItemChecked(i, proc.prWrID.Contains((long)((User)lstWorkers.Items[i]).usCoID));
				for (int i = 0; i < lstGroups.Items.Count; i++)
					lstGroups.SetItemChecked(i, proc.prGrID.Contains(((Group)lstGroups.Items[i]).grID));
				// Without edit permission the fields are still filled, but Save and Set status
				// stay disabled.
				btnSave.Enabled = bEdit;
				btnSetStatus.Enabled = bEdit;

				pnlCustomData.populateGrid(new ProcessCustomDataDS(proc));
				pnlNotes.populateGrid(new ProcessNotesDS(proc));
				pnlDocuments.populateGrid(new ProcessDocumentsDS(proc));
				pnlContacts.populateTree(new ProcessContactsDS(proc));

				lstHistory.Items.Clear();
				foreach (ProcessHistory ph in ProcessesDAO.GetProcessHistory(proc, true))
				{
					ListViewItem lvi = new ListViewItem(ph.phChanged.ToString());
					lvi.SubItems.Add(ph.phChangeTypeName);
					lvi.SubItems.Add(ph.phChangeDesc);
					lvi.SubItems.Add(ph.phChangedByUser);
					lstHistory.Items.Add(lvi);
				}
				lstAppoints.Items.Clear();
				foreach (Appointment appoint in ProcessesDAO.GetValidAppointsForProcess(proc.prID))
				{
					ListViewItem lvi = new ListViewItem(appoint.apStartTime.ToString());
					lvi.SubItems.Add(appoint.apSubject);
					lvi.Tag = appoint;
					lstAppoints.Items.Add(lvi);
				}
				lstRelated.Items.Clear();
				foreach (Process rel in ProcessesDAO.GetRelatedProcesses(proc.prID))
				{
					ListViewItem lvi = new ListViewItem(rel.FullName());
					lvi.Tag = rel;
					lstRelated.Items.Add(lvi);
				}
			}
			finally
			{
				bFilling = false;
			}
		}

		internal int HistoryCount
		{
			get { return lstHistory.Items.Count; }
		}
		#endregion

		#region base data
		private void btnSave_Click(object sender, EventArgs e)
		{
			Process proc = SelectedProcStep;
			if (proc == null)
				return;
			try
			{
				string sDesc = txtDesc.Text.Trim();
				// The length checks run before any field of proc changes, so a rejected
				// description leaves the object untouched. The 250 limit matches
				// txtDesc.MaxLength.
				if (sDesc.Length == 0 || sDesc.Length > 250)
				{
					Globals.ShowMessage(LangUtils.GetResString(sDesc.Length == 0 ? "processDescEmpty" : "processDescTooLong"));
					return;
				}
				// Kept so the due-date alert below fires only when a date is set and differs from
				// the old one. Clearing the date sends no alert.
				DateTime? dtDueOld = proc.prDueDate;
				proc.prProcessDesc = sDesc;
				ImpDataObj imp = cmbImportance.SelectedItem as ImpDataObj;
				if (imp != null)
					proc.prImportance = imp.impID;
				proc.prDueDate = (cbDueDate.Checked ? (DateTime?)dtDueDate.Value.Date : null);
				proc.prEstDays = (float)numEstDays.Value;
				if (proc.prPrivate != cbPrivate.Checked || proc.prSensData != cbSensData.Checked || proc.prQuickArch != cbQuickArch.Checked)
				{
					proc.prPrivate = cbPrivate.Checked;
					proc.prSensData = cbSensData.Checked;
					proc.prQuickArch = cbQuickArch.Checked;
				}
				// The order is stamp, save, then history entry. The history text comes from proc
				// after its fields are updated.
				TableUtils.SetUserTimestamp(proc, "prModified", "prModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(proc);
				ProcHistoryUtils.SaveProcChange(proc, ProcChangeType.PCT_MODIFIED, 0, proc.ToString());
				if (proc.prDueDate.HasValue && proc.prDueDate != dtDueOld)
					foreach (long lCoID in proc.prWrID)
						MessageUtils.CreateProcessDueDateAlert(proc, lCoID);
				// With stepToSelect null, RefreshForm keeps the current step selected and shows it
				// again from the rebuilt tree.
				RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region status
		private void btnSetStatus_Click(object sender, EventArgs e)
		{
			try
			{
				SetProcessStatus(cmbStatus.SelectedItem as ProcessStatus, cbMarked.Checked);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Sets the status and mark of the selected process or step and of its steps,
		/// with their start/finish stamps, history and alerts.
		/// </summary>
		internal void SetProcessStatus(ProcessStatus status, bool bMarked)
		{
			TreeNode nodeProc = treeSteps.SelectedNode;
			// Returns without any change when no node is selected or no status is chosen in the
			// combo.
			if (nodeProc == null || status == null)
				return;

			// marking only (status unchanged) leaves the statuses and stamps of the steps as they are
			ProcessStatus statusSel = ((Process)nodeProc.Tag).status;
			// Only the selected node's status decides whether this is a status change. If that
			// node already has the chosen status, the call applies just the mark, and the statuses
			// and stamps of its steps stay as they are.
			bool bStatusChanged = statusSel == null || statusSel.psID != status.psID;
			ArrayList alProcs = new ArrayList();
			// Collects the selected node and all its descendant steps, each parent before its
			// children.
			CollectProcs(nodeProc, alProcs);
			Hashtable htOldStatus = new Hashtable();
			Hashtable htOldMarked = new Hashtable();
			foreach (Process proc in alProcs)
			{
				// The old status and mark of every collected process are saved before
				// SetProcessState is called, for the comparisons in the second loop.
				htOldStatus[proc.prID] = proc.status;
				htOldMarked[proc.prID] = proc.IsChecked;
				if (!bStatusChanged)
					continue;
				// A start stamp is set only when none exists. Any state other than FINISHED clears
				// the finish stamps. For example, a finished step set back to STARTED keeps its
				// start time and loses its finish time.
				if (status.psState == (int)ProcStatusState.STARTED && proc.prStartedOn == null)
				{
					proc.prStartedOn = DateTime.Now;
					proc.prStartedBy = Globals.loggedUserID;
				}
				if (status.psState == (int)ProcStatusState.FINISHED)
				{
					if (proc.prFinishedOn == null)
					{
						proc.prFinishedOn = DateTime.Now;
						proc.prFinishedBy = Globals.loggedUserID;
					}
				}
				else
				{
					proc.prFinishedOn = null;
					proc.prFinishedBy = null;
				}
			}

			// null is passed as the status when only the mark is applied.
			ProcessStateDS.SetProcessState(nodeProc, (bStatusChanged ? status : null), bMarked);

			foreach (Process proc in alProcs)
			{
				ProcessStatus statusOld = (ProcessStatus)htOldStatus[proc.prID];
				// History and alerts go only to processes whose own old status differs, so a step
				// that already had the target status gets none. Entering STARTED also sends a
				// worker alert to each assigned worker.
				if (bStatusChanged && (statusOld == null || statusOld.psID != status.psID))
				{
					ProcHistoryUtils.SaveProcStatusChange(proc, statusOld);
					MessageUtils.CreateProcessStatusAlert(proc);
					if (status.psState == (int)ProcStatusState.STARTED)
						foreach (long lCoID in proc.prWrID)
							MessageUtils.CreateProcessWorkerAlert(proc, lCoID, true);
				}
				// The mark is compared per process, so only those whose old mark differed from
				// bMarked get a history entry and an alert.
				if ((bool)htOldMarked[proc.prID] != bMarked)
				{
					ProcHistoryUtils.SaveProcMarkedChange(proc);
					MessageUtils.CreateProcessMarkedAlert(proc, bMarked);
				}
			}
			RefreshForm();
		}

		private static void CollectProcs(TreeNode node, ArrayList alProcs)
		{
			// Pre-order: the node first, then each child subtree in tree order.
			alProcs.Add(node.Tag);
			foreach (TreeNode child in node.Nodes)
				CollectProcs(child, alProcs);
		}
		#endregion

		#region make workflow
		private void btnMakeWorkflow_Click(object sender, EventArgs e)
		{
			try
			{
				// The workflow is copied from root, with root's category, whichever step is
				// selected. A null result opens nothing.
				Workflow workflow = WorkflowsDS.CopyProcessToWorkflow(root, root.category, null);
				if (workflow != null)
					ObjectFrames.OpenObjectFrame(workflow);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region workers and groups
		private void lstWorkers_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (bFilling || SelectedProcStep == null)
				return;
			if (!Permissions.IsEditProcessUser())
			{
				// ItemCheck runs before the check state changes, so setting NewValue back to
				// CurrentValue cancels the click for users without edit rights.
				e.NewValue = e.CurrentValue;
				return;
			}
			try
			{
				SetWorker((long)((User)lstWorkers.Items[e.Index]).usCoID, e.NewValue == CheckState.Checked);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Assigns or unassigns a worker (contact) of the selected process or step (and its steps), with the alert.
		/// </summary>
		internal void SetWorker(long lCoID, bool bAssigned)
		{
			Process proc = SelectedProcStep;
			// Returns when the list already matches, so a repeated call neither duplicates the
			// worker nor sends an alert. A step must be selected; lstWorkers_ItemCheck checks this
			// before calling.
			if (bAssigned == proc.prWrID.Contains(lCoID))
				return;
			if (bAssigned)
			{
				ProcessesDS.AddProcessWorker(proc.prID, lCoID, true);
				// The in-memory prWrID is updated together with the stored assignment, so ShowStep
				// and later calls see the change without a reload.
				proc.prWrID.Add(lCoID);
			}
			else
			{
				ProcessesDS.DeleteProcessWorker(proc.prID, lCoID, true);
				proc.prWrID.Remove(lCoID);
			}
			MessageUtils.CreateProcessWorkerAlert(proc, lCoID, bAssigned);
		}

		private void lstRelated_DoubleClick(object sender, EventArgs e)
		{
			ListView lst = (ListView)sender;
			if (lst.SelectedItems.Count > 0)
				ObjectFrames.OpenObjectFrame(lst.SelectedItems[0].Tag);
		}
		#endregion

		#region designer
		private Button btnMakeWorkflow;
		private TabPage tabWorkers, tabHistory;
		private Label lblEstDays, lblStatus, lblStartedCap, lblStarted, lblFinishedCap, lblFinished;
		private ComboBox cmbStatus;
		private CheckBox cbDueDate, cbMarked;
		private DateTimePicker dtDueDate;
		private NumericUpDown numEstDays;
		private Button btnSetStatus;
		private CheckedListBox lstWorkers;
		private Label lblWorkers, lblGroups;
		private ListView lstHistory, lstRelated, lstAppoints;

		/// <summary>
		/// InitStepsComponent runs first because it creates the shared controls (tabs, tabData,
		/// btnSave, cbPrivate, lstGroups, pnlStepButtons) that the rest of this method positions.
		/// btnMakeWorkflow goes in the second row of the step button panel, and the final AddRange
		/// fixes the tab order.
		/// </summary>
		private void InitializeComponent()
		{
			btnMakeWorkflow = new Button();
			tabWorkers = new TabPage("Workers and groups");
			tabHistory = new TabPage("History");
			cmbStatus = new ComboBox();
			cbDueDate = new CheckBox();
			cbMarked = new CheckBox();
			dtDueDate = new DateTimePicker();
			numEstDays = new NumericUpDown();
			btnSetStatus = new Button();
			lstWorkers = new CheckedListBox();
			lstHistory = new ListView();
			lstRelated = new ListView();
			lstAppoints = new ListView();
			SuspendLayout();
			InitStepsComponent();

			btnMakeWorkflow.Location = new Point(4, 32);
			btnMakeWorkflow.Size = new Size(226, 23);
			btnMakeWorkflow.Text = "Make workflow";
			btnMakeWorkflow.Click += new EventHandler(btnMakeWorkflow_Click);
			pnlStepButtons.Controls.Add(btnMakeWorkflow);

			// data and status
			cbDueDate.Location = new Point(8, 68);
			cbDueDate.Size = new Size(100, 20);
			cbDueDate.Text = "Due date:";
			dtDueDate.Location = new Point(110, 66);
			dtDueDate.Size = new Size(150, 20);
			dtDueDate.Format = DateTimePickerFormat.Short;
			lblEstDays = NewLabel("Estimated days:", 8, 96);
			numEstDays.Location = new Point(110, 94);
			numEstDays.Size = new Size(80, 20);
			numEstDays.Maximum = 9999;
			numEstDays.DecimalPlaces = 1;
			cbPrivate.Location = new Point(110, 122);
			cbPrivate.Size = new Size(100, 20);
			cbPrivate.Text = "Private";
			cbSensData.Location = new Point(210, 122);
			cbSensData.Size = new Size(100, 20);
			cbSensData.Text = "Sensitive";
			cbQuickArch.Location = new Point(310, 122);
			cbQuickArch.Size = new Size(110, 20);
			cbQuickArch.Text = "Quick archive";
			btnSave.Location = new Point(110, 150);
			btnSave.Size = new Size(100, 23);
			btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			lblStatus = NewLabel("Status:", 8, 196);
			cmbStatus.Location = new Point(110, 194);
			cmbStatus.Size = new Size(150, 21);
			cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMarked.Location = new Point(270, 194);
			cbMarked.Size = new Size(90, 20);
			cbMarked.Text = "Marked";
			btnSetStatus.Location = new Point(370, 193);
			btnSetStatus.Size = new Size(120, 23);
			btnSetStatus.Text = "Set status";
			btnSetStatus.Click += new EventHandler(btnSetStatus_Click);
			lblStartedCap = NewLabel("Started:", 8, 224);
			lblStarted = NewLabel(string.Empty, 110, 224);
			lblStarted.Size = new Size(380, 20);
			lblFinishedCap = NewLabel("Finished:", 8, 248);
			lblFinished = NewLabel(string.Empty, 110, 248);
			lblFinished.Size = new Size(380, 20);
			tabData.Controls.AddRange(new Control[] { lblDesc, txtDesc, lblImportance, cmbImportance, cbDueDate, dtDueDate,
				lblEstDays, numEstDays, cbPrivate, cbSensData, cbQuickArch, btnSave, lblStatus, cmbStatus, cbMarked,
				btnSetStatus, lblStartedCap, lblStarted, lblFinishedCap, lblFinished });

			// workers, groups and related processes
			lblWorkers = NewLabel("Workers:", 8, 8);
			lstWorkers.Location = new Point(8, 30);
			lstWorkers.Size = new Size(240, 200);
			lstWorkers.CheckOnClick = true;
			lstWorkers.ItemCheck += new ItemCheckEventHandler(lstWorkers_ItemCheck);
			lblGroups = NewLabel("Groups:", 260, 8);
			lstGroups.Location = new Point(260, 30);
			lstGroups.Size = new Size(240, 200);
			lstRelated.Location = new Point(8, 240);
			lstRelated.Size = new Size(240, 120);
			lstRelated.View = View.Details;
			lstRelated.FullRowSelect = true;
			lstRelated.Columns.Add("Related processes", 230);
			lstRelated.DoubleClick += new EventHandler(lstRelated_DoubleClick);
			lstAppoints.Location = new Point(260, 240);
			lstAppoints.Size = new Size(240, 120);
			lstAppoints.View = View.Details;
			lstAppoints.FullRowSelect = true;
			lstAppoints.Columns.Add("Appointments", 110);
			lstAppoints.Columns.Add(string.Empty, 120);
			lstAppoints.DoubleClick += new EventHandler(lstRelated_DoubleClick);
			tabWorkers.Controls.AddRange(new Control[] { lblWorkers, lstWorkers, lblGroups, lstGroups, lstRelated, lstAppoints });

			lstHistory.Dock = DockStyle.Fill;
			lstHistory.View = View.Details;
			lstHistory.FullRowSelect = true;
			lstHistory.Columns.Add("Changed", 130);
			lstHistory.Columns.Add("Change", 100);
			lstHistory.Columns.Add("Description", 250);
			lstHistory.Columns.Add("By", 100);
			tabHistory.Controls.Add(lstHistory);

			tabs.TabPages.AddRange(new TabPage[] { tabData, tabWorkers, tabCustomData, tabNotes, tabDocuments, tabContacts, tabHistory });
			ResumeLayout(false);
		}
		#endregion
	}
}
