using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.contacts;
using belvitor.gui.customdata;
using belvitor.gui.documents;
using belvitor.gui.components;
using belvitor.gui.ds;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.main;
using belvitor.gui.notes;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.processes
{
	/// <summary>
	/// One process with its steps: data, status, workers, groups, custom data, notes, documents, contacts, history.
	/// </summary>
	class SingleProcessForm : Form, IChildForm
	{
		#region fields
		private Process process;			// the root process
		private Process stepToSelect;
		private bool bFilling = false;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.PROCESS;
		}

		public long GetObjID()
		{
			return process.prID;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Process step = (stepToSelect != null ? stepToSelect : SelectedProcStep);
				stepToSelect = null;
				FillTree();
				SelectedProcStep = (step != null ? step : process);
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		internal SingleProcessForm(Process p)
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Process root = ProcessUtils.GetProcess(p);
			process = ProcessesDAO.GetProcessByID(root.prID);
			if (process == null)
				throw new Exception(LangUtils.GetResString("cannotFindProcess"));
			stepToSelect = p;

			foreach (ImpDataObj imp in ImportanceUtils.GetImpDataList())
				cmbImportance.Items.Add(imp);
			foreach (ProcStatusState state in new ProcStatusState[] { ProcStatusState.NOT_STARTED,
				ProcStatusState.STARTED, ProcStatusState.FINISHED, ProcStatusState.PAUSED })
				cmbStatus.Items.AddRange(CacheDAO.GetProcStatusesList(state).ToArray());
			foreach (User user in MessagesDAO.GetChatUsers())
				if (user.usCoID != null)
					lstWorkers.Items.Add(user);
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group);
			Load += delegate { RefreshForm(); };
			FormClosing += delegate { pnlCustomData.formClosing(); };	// an entry form shown saves
		}

		#region tree
		/// <summary>
		/// The root node and one node per step, under its parent.
		/// </summary>
		private void FillTree()
		{
			treeSteps.BeginUpdate();
			treeSteps.Nodes.Clear();
			process = ProcessesDAO.GetProcessByID(process.prID);
			Hashtable htNodes = new Hashtable();
			TreeNode nodeRoot = new TreeNode(process.ToString());
			nodeRoot.Tag = process;
			htNodes[process.prID] = nodeRoot;
			treeSteps.Nodes.Add(nodeRoot);
			ArrayList alSteps = ProcessesDAO.GetProcSteps(process.prID);
			for (int iPass = 0; iPass < alSteps.Count && alSteps.Count > 0; iPass++)
			{
				for (int i = 0; i < alSteps.Count; i++)
				{
					Process step = (Process)alSteps[i];
					TreeNode nodeParent = (TreeNode)htNodes[step.parent != null ? step.parent.prID : process.prID];
					if (nodeParent == null)
						continue;
					TreeNode node = new TreeNode(step.prStepNo + ". " + step.ToString());
					node.Tag = step;
					htNodes[step.prID] = node;
					nodeParent.Nodes.Add(node);
					alSteps.RemoveAt(i--);
				}
			}
			treeSteps.ExpandAll();
			treeSteps.EndUpdate();
			Text = LangUtils.GetResString("processTitle") + " - " + process.ToString();
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, long lPrID)
		{
			foreach (TreeNode node in nodes)
			{
				if (((Process)node.Tag).prID == lPrID)
					return node;
				TreeNode found = FindNode(node.Nodes, lPrID);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The selected process or step.
		/// </summary>
		internal Process SelectedProcStep
		{
			get { return (treeSteps.SelectedNode != null ? (Process)treeSteps.SelectedNode.Tag : null); }
			set
			{
				if (value == null)
					return;
				if (treeSteps.Nodes.Count == 0)
				{
					stepToSelect = value;
					return;
				}
				TreeNode node = FindNode(treeSteps.Nodes, value.prID);
				if (node == null)
				{
					FillTree();
					node = FindNode(treeSteps.Nodes, value.prID);
				}
				if (node != null)
				{
					treeSteps.SelectedNode = node;
					ShowStep((Process)node.Tag);
				}
			}
		}

		internal int StepNodesCount
		{
			get { return (treeSteps.Nodes.Count > 0 ? treeSteps.Nodes[0].GetNodeCount(true) : 0); }
		}

		private void treeSteps_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (e.Node != null)
					ShowStep((Process)e.Node.Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#endregion

		#region show a step
		private void ShowStep(Process proc)
		{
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
				numEstDays.Value = (decimal)Math.Max(0, Math.Min(proc.prEstDays, 9999));
				cbPrivate.Checked = proc.prPrivate;
				cbSensData.Checked = proc.prSensData;
				cbQuickArch.Checked = proc.prQuickArch;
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
				if (sDesc.Length == 0 || sDesc.Length > 250)
				{
					Globals.ShowMessage(LangUtils.GetResString(sDesc.Length == 0 ? "processDescEmpty" : "processDescTooLong"));
					return;
				}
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
				TableUtils.SetUserTimestamp(proc, "prModified", "prModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(proc);
				ProcHistoryUtils.SaveProcChange(proc, ProcChangeType.PCT_MODIFIED, 0, proc.ToString());
				if (proc.prDueDate.HasValue && proc.prDueDate != dtDueOld)
					foreach (long lCoID in proc.prWrID)
						MessageUtils.CreateProcessDueDateAlert(proc, lCoID);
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
			if (nodeProc == null || status == null)
				return;

			ArrayList alProcs = new ArrayList();
			CollectProcs(nodeProc, alProcs);
			Hashtable htOldStatus = new Hashtable();
			Hashtable htOldMarked = new Hashtable();
			foreach (Process proc in alProcs)
			{
				htOldStatus[proc.prID] = proc.status;
				htOldMarked[proc.prID] = proc.IsChecked;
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

			ProcessStateDS.SetProcessState(nodeProc, status, bMarked);

			foreach (Process proc in alProcs)
			{
				ProcessStatus statusOld = (ProcessStatus)htOldStatus[proc.prID];
				if (statusOld == null || statusOld.psID != status.psID)
				{
					ProcHistoryUtils.SaveProcStatusChange(proc, statusOld);
					MessageUtils.CreateProcessStatusAlert(proc);
					if (status.psState == (int)ProcStatusState.STARTED)
						foreach (long lCoID in proc.prWrID)
							MessageUtils.CreateProcessWorkerAlert(proc, lCoID, true);
				}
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
			alProcs.Add(node.Tag);
			foreach (TreeNode child in node.Nodes)
				CollectProcs(child, alProcs);
		}
		#endregion

		#region steps
		private void btnAddStep_Click(object sender, EventArgs e)
		{
			try
			{
				InputBoxResult ibr = InputBox.Show(LangUtils.GetResString("processNewPrompt"),
					LangUtils.GetResString("newProcStep"), string.Empty, null);
				if (ibr.OK && ibr.Text.Trim().Length > 0)
					AddStep(ibr.Text.Trim());
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Adds a step (the last one) under the selected process or step.
		/// </summary>
		internal Process AddStep(string sDesc)
		{
			Process parent = (SelectedProcStep != null ? SelectedProcStep : process);
			Process step = ProcessesDS.CreateProcess(parent, (sDesc.Length > 250 ? sDesc.Substring(0, 250) : sDesc), true);
			step.prStepNo = int.MaxValue;
			BaseDAO.SaveData(step);
			ProcHistoryUtils.SaveProcCreated(step);
			ProcessesDS.RenumProcessSteps(parent, 0);
			foreach (long lCoID in step.prWrID)
				MessageUtils.CreateProcessWorkerAlert(step, lCoID, true);
			FillTree();
			SelectedProcStep = step;
			return step;
		}

		private void btnDeleteStep_Click(object sender, EventArgs e)
		{
			Process step = SelectedProcStep;
			if (step == null || step.parent == null || !Globals.AskAreYouSure())
				return;
			try
			{
				Process parent = ProcessesDAO.GetProcessByID(step.parent.prID);
				DeleteDS.DeleteProcess(step);
				ProcessesDS.RenumProcessSteps(parent, 0);
				FillTree();
				SelectedProcStep = parent;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnMakeWorkflow_Click(object sender, EventArgs e)
		{
			try
			{
				Workflow workflow = WorkflowsDS.CopyProcessToWorkflow(process, process.category, null);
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
			if (bAssigned == proc.prWrID.Contains(lCoID))
				return;
			if (bAssigned)
			{
				ProcessesDS.AddProcessWorker(proc.prID, lCoID, true);
				proc.prWrID.Add(lCoID);
			}
			else
			{
				ProcessesDS.DeleteProcessWorker(proc.prID, lCoID, true);
				proc.prWrID.Remove(lCoID);
			}
			MessageUtils.CreateProcessWorkerAlert(proc, lCoID, bAssigned);
		}

		private void lstGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			Process proc = SelectedProcStep;
			if (bFilling || proc == null)
				return;
			try
			{
				long lGrID = ((Group)lstGroups.Items[e.Index]).grID;
				if (e.NewValue == CheckState.Checked && !proc.prGrID.Contains(lGrID))
				{
					ProcessesDS.AddProcessGroup(proc.prID, lGrID, true);
					proc.prGrID.Add(lGrID);
				}
				else if (e.NewValue != CheckState.Checked && proc.prGrID.Contains(lGrID))
				{
					ProcessesDS.DeleteProcessGroup(proc.prID, lGrID, true);
					proc.prGrID.Remove(lGrID);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lstRelated_DoubleClick(object sender, EventArgs e)
		{
			ListView lst = (ListView)sender;
			if (lst.SelectedItems.Count > 0)
				ObjectFrames.OpenObjectFrame(lst.SelectedItems[0].Tag);
		}
		#endregion

		#region designer
		private SplitContainer splMain;
		private TreeView treeSteps;
		private Panel pnlStepButtons;
		private Button btnAddStep, btnDeleteStep, btnMakeWorkflow;
		private TabControl tabs;
		private TabPage tabData, tabWorkers, tabCustomData, tabNotes, tabDocuments, tabContacts, tabHistory;
		private Label lblDesc, lblImportance, lblEstDays, lblStatus, lblStartedCap, lblStarted, lblFinishedCap, lblFinished;
		private TextBox txtDesc;
		private ComboBox cmbImportance, cmbStatus;
		private CheckBox cbDueDate, cbPrivate, cbSensData, cbQuickArch, cbMarked;
		private DateTimePicker dtDueDate;
		private NumericUpDown numEstDays;
		private Button btnSave, btnSetStatus;
		private CheckedListBox lstWorkers, lstGroups;
		private Label lblWorkers, lblGroups;
		private CustomDataListPanel pnlCustomData;
		private NotesListPanel pnlNotes;
		private DocumentsListPanel pnlDocuments;
		private ContactsTreePanel pnlContacts;
		private ListView lstHistory, lstRelated, lstAppoints;

		private static Label NewLabel(string sText, int x, int y)
		{
			Label lbl = new Label();
			lbl.Text = sText;
			lbl.Location = new Point(x, y);
			lbl.Size = new Size(100, 20);
			return lbl;
		}

		private void InitializeComponent()
		{
			splMain = new SplitContainer(); treeSteps = new TreeView(); pnlStepButtons = new Panel();
			btnAddStep = new Button(); btnDeleteStep = new Button(); btnMakeWorkflow = new Button();
			tabs = new TabControl(); tabData = new TabPage("Data"); tabWorkers = new TabPage("Workers and groups");
			tabCustomData = new TabPage("Custom data"); tabNotes = new TabPage("Notes"); tabDocuments = new TabPage("Documents");
			tabContacts = new TabPage("Contacts"); tabHistory = new TabPage("History");
			txtDesc = new TextBox(); cmbImportance = new ComboBox(); cmbStatus = new ComboBox();
			cbDueDate = new CheckBox(); cbPrivate = new CheckBox(); cbSensData = new CheckBox(); cbQuickArch = new CheckBox();
			cbMarked = new CheckBox(); dtDueDate = new DateTimePicker(); numEstDays = new NumericUpDown();
			btnSave = new Button(); btnSetStatus = new Button(); lstWorkers = new CheckedListBox(); lstGroups = new CheckedListBox();
			pnlCustomData = new CustomDataListPanel(); pnlNotes = new NotesListPanel(); pnlDocuments = new DocumentsListPanel();
			pnlContacts = new ContactsTreePanel(); lstHistory = new ListView(); lstRelated = new ListView(); lstAppoints = new ListView();
			SuspendLayout();

			// steps tree
			splMain.Dock = DockStyle.Fill;
			splMain.Size = new Size(820, 520);
			splMain.FixedPanel = FixedPanel.Panel1;
			splMain.SplitterDistance = 250;
			treeSteps.Dock = DockStyle.Fill;
			treeSteps.HideSelection = false;
			treeSteps.AfterSelect += new TreeViewEventHandler(treeSteps_AfterSelect);
			pnlStepButtons.Dock = DockStyle.Bottom; pnlStepButtons.Height = 62;
			btnAddStep.Location = new Point(4, 4); btnAddStep.Size = new Size(110, 23); btnAddStep.Text = "Add step";
			btnAddStep.Click += new EventHandler(btnAddStep_Click);
			btnDeleteStep.Location = new Point(120, 4); btnDeleteStep.Size = new Size(110, 23); btnDeleteStep.Text = "Delete step";
			btnDeleteStep.Click += new EventHandler(btnDeleteStep_Click);
			btnMakeWorkflow.Location = new Point(4, 32); btnMakeWorkflow.Size = new Size(226, 23); btnMakeWorkflow.Text = "Make workflow";
			btnMakeWorkflow.Click += new EventHandler(btnMakeWorkflow_Click);
			pnlStepButtons.Controls.AddRange(new Control[] { btnAddStep, btnDeleteStep, btnMakeWorkflow });
			splMain.Panel1.Controls.Add(treeSteps);
			splMain.Panel1.Controls.Add(pnlStepButtons);

			// data and status
			lblDesc = NewLabel("Description:", 8, 12);
			txtDesc.Location = new Point(110, 10); txtDesc.Size = new Size(380, 20); txtDesc.MaxLength = 250;
			lblImportance = NewLabel("Importance:", 8, 40);
			cmbImportance.Location = new Point(110, 38); cmbImportance.Size = new Size(150, 21); cmbImportance.DropDownStyle = ComboBoxStyle.DropDownList;
			cbDueDate.Location = new Point(8, 68); cbDueDate.Size = new Size(100, 20); cbDueDate.Text = "Due date:";
			dtDueDate.Location = new Point(110, 66); dtDueDate.Size = new Size(150, 20); dtDueDate.Format = DateTimePickerFormat.Short;
			lblEstDays = NewLabel("Estimated days:", 8, 96);
			numEstDays.Location = new Point(110, 94); numEstDays.Size = new Size(80, 20); numEstDays.Maximum = 9999; numEstDays.DecimalPlaces = 1;
			cbPrivate.Location = new Point(110, 122); cbPrivate.Size = new Size(100, 20); cbPrivate.Text = "Private";
			cbSensData.Location = new Point(210, 122); cbSensData.Size = new Size(100, 20); cbSensData.Text = "Sensitive";
			cbQuickArch.Location = new Point(310, 122); cbQuickArch.Size = new Size(110, 20); cbQuickArch.Text = "Quick archive";
			btnSave.Location = new Point(110, 150); btnSave.Size = new Size(100, 23); btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			lblStatus = NewLabel("Status:", 8, 196);
			cmbStatus.Location = new Point(110, 194); cmbStatus.Size = new Size(150, 21); cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			cbMarked.Location = new Point(270, 194); cbMarked.Size = new Size(90, 20); cbMarked.Text = "Marked";
			btnSetStatus.Location = new Point(370, 193); btnSetStatus.Size = new Size(120, 23); btnSetStatus.Text = "Set status";
			btnSetStatus.Click += new EventHandler(btnSetStatus_Click);
			lblStartedCap = NewLabel("Started:", 8, 224);
			lblStarted = NewLabel(string.Empty, 110, 224); lblStarted.Size = new Size(380, 20);
			lblFinishedCap = NewLabel("Finished:", 8, 248);
			lblFinished = NewLabel(string.Empty, 110, 248); lblFinished.Size = new Size(380, 20);
			tabData.Controls.AddRange(new Control[] { lblDesc, txtDesc, lblImportance, cmbImportance, cbDueDate, dtDueDate,
				lblEstDays, numEstDays, cbPrivate, cbSensData, cbQuickArch, btnSave, lblStatus, cmbStatus, cbMarked,
				btnSetStatus, lblStartedCap, lblStarted, lblFinishedCap, lblFinished });

			// workers, groups and related processes
			lblWorkers = NewLabel("Workers:", 8, 8);
			lstWorkers.Location = new Point(8, 30); lstWorkers.Size = new Size(240, 200); lstWorkers.CheckOnClick = true;
			lstWorkers.ItemCheck += new ItemCheckEventHandler(lstWorkers_ItemCheck);
			lblGroups = NewLabel("Groups:", 260, 8);
			lstGroups.Location = new Point(260, 30); lstGroups.Size = new Size(240, 200); lstGroups.CheckOnClick = true;
			lstGroups.ItemCheck += new ItemCheckEventHandler(lstGroups_ItemCheck);
			lstRelated.Location = new Point(8, 240); lstRelated.Size = new Size(240, 120);
			lstRelated.View = View.Details; lstRelated.FullRowSelect = true;
			lstRelated.Columns.Add("Related processes", 230);
			lstRelated.DoubleClick += new EventHandler(lstRelated_DoubleClick);
			lstAppoints.Location = new Point(260, 240); lstAppoints.Size = new Size(240, 120);
			lstAppoints.View = View.Details; lstAppoints.FullRowSelect = true;
			lstAppoints.Columns.Add("Appointments", 110); lstAppoints.Columns.Add(string.Empty, 120);
			lstAppoints.DoubleClick += new EventHandler(lstRelated_DoubleClick);
			tabWorkers.Controls.AddRange(new Control[] { lblWorkers, lstWorkers, lblGroups, lstGroups, lstRelated, lstAppoints });

			// panels
			pnlCustomData.Dock = DockStyle.Fill; tabCustomData.Controls.Add(pnlCustomData);
			pnlNotes.Dock = DockStyle.Fill; tabNotes.Controls.Add(pnlNotes);
			pnlDocuments.Dock = DockStyle.Fill; tabDocuments.Controls.Add(pnlDocuments);
			pnlContacts.Dock = DockStyle.Fill; tabContacts.Controls.Add(pnlContacts);
			lstHistory.Dock = DockStyle.Fill; lstHistory.View = View.Details; lstHistory.FullRowSelect = true;
			lstHistory.Columns.Add("Changed", 130); lstHistory.Columns.Add("Change", 100);
			lstHistory.Columns.Add("Description", 250); lstHistory.Columns.Add("By", 100);
			tabHistory.Controls.Add(lstHistory);

			tabs.Dock = DockStyle.Fill;
			tabs.TabPages.AddRange(new TabPage[] { tabData, tabWorkers, tabCustomData, tabNotes, tabDocuments, tabContacts, tabHistory });
			splMain.Panel2.Controls.Add(tabs);

			ClientSize = new Size(820, 520);
			Controls.Add(splMain);
			Text = LangUtils.GetResString("processTitle");
			ResumeLayout(false);
		}
		#endregion
	}
}
