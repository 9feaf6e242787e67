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

namespace belvitor.gui.workflows
{
	/// <summary>
	/// One workflow with its steps: data, groups, custom data, notes, documents, contacts.
	/// </summary>
	class SingleWorkflowForm : Form, IChildForm
	{
		#region fields
		private Workflow workflow;		// the root workflow
		private Workflow stepToSelect;
		private bool bFilling = false;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.WORKFLOW;
		}

		public long GetObjID()
		{
			return workflow.wfID;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Workflow step = (stepToSelect != null ? stepToSelect : SelectedProcStep);
				stepToSelect = null;
				FillTree();
				SelectedProcStep = (step != null ? step : workflow);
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

		internal SingleWorkflowForm(Workflow w)
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			workflow = LoadWorkflow(ProcessUtils.GetWorkflow(w).wfID);
			stepToSelect = w;
			foreach (ImpDataObj imp in ImportanceUtils.GetImpDataList())
				cmbImportance.Items.Add(imp);
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group);
			Load += delegate { RefreshForm(); };
			FormClosing += delegate { pnlCustomData.formClosing(); };	// an entry form shown saves
		}

		private static Workflow LoadWorkflow(long lWfID)
		{
			Workflow wf = (Workflow)BaseDAO.GetDataByID(typeof(Workflow), lWfID);
			if (wf != null)
				wf.wfGrID = WorkflowsDAO.GetValidWorkflowGroups(wf.wfID);
			return wf;
		}

		#region tree
		private void FillTree()
		{
			treeSteps.BeginUpdate();
			treeSteps.Nodes.Clear();
			workflow = LoadWorkflow(workflow.wfID);
			Hashtable htNodes = new Hashtable();
			TreeNode nodeRoot = new TreeNode(workflow.ToString());
			nodeRoot.Tag = workflow;
			htNodes[workflow.wfID] = nodeRoot;
			treeSteps.Nodes.Add(nodeRoot);
			ArrayList alSteps = WorkflowsDAO.GetWorkSteps(workflow.wfID);
			for (int iPass = 0; iPass < alSteps.Count && alSteps.Count > 0; iPass++)
			{
				for (int i = 0; i < alSteps.Count; i++)
				{
					Workflow step = (Workflow)alSteps[i];
					TreeNode nodeParent = (TreeNode)htNodes[step.parent != null ? step.parent.wfID : workflow.wfID];
					if (nodeParent == null)
						continue;
					TreeNode node = new TreeNode(step.wfStepNo + ". " + step.ToString());
					node.Tag = step;
					htNodes[step.wfID] = node;
					nodeParent.Nodes.Add(node);
					alSteps.RemoveAt(i--);
				}
			}
			treeSteps.ExpandAll();
			treeSteps.EndUpdate();
			Text = LangUtils.GetResString("workflow") + " - " + workflow.ToString();
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, long lWfID)
		{
			foreach (TreeNode node in nodes)
			{
				if (((Workflow)node.Tag).wfID == lWfID)
					return node;
				TreeNode found = FindNode(node.Nodes, lWfID);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The selected workflow or step.
		/// </summary>
		internal Workflow SelectedProcStep
		{
			get { return (treeSteps.SelectedNode != null ? (Workflow)treeSteps.SelectedNode.Tag : null); }
			set
			{
				if (value == null)
					return;
				if (treeSteps.Nodes.Count == 0)
				{
					stepToSelect = value;
					return;
				}
				TreeNode node = FindNode(treeSteps.Nodes, value.wfID);
				if (node == null)
				{
					FillTree();
					node = FindNode(treeSteps.Nodes, value.wfID);
				}
				if (node != null)
				{
					treeSteps.SelectedNode = node;
					ShowStep((Workflow)node.Tag);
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
					ShowStep((Workflow)e.Node.Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region show and save a step
		private void ShowStep(Workflow wf)
		{
			bFilling = true;
			try
			{
				txtDesc.Text = wf.wfWorkflowDesc;
				foreach (ImpDataObj imp in cmbImportance.Items)
					if (imp.impID == wf.wfImportance)
						cmbImportance.SelectedItem = imp;
				numDueDays.Value = (wf.wfDueDays.HasValue ? Math.Max(0, Math.Min(wf.wfDueDays.Value, 9999)) : 0);
				cbPrivate.Checked = wf.wfPrivate;
				cbSensData.Checked = wf.wfSensData;
				cbQuickArch.Checked = wf.wfQuickArch;
				for (int i = 0; i < lstGroups.Items.Count; i++)
					lstGroups.SetItemChecked(i, wf.wfGrID.Contains(((Group)lstGroups.Items[i]).grID));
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
				if (sDesc.Length == 0 || sDesc.Length > 250)
				{
					Globals.ShowMessage(LangUtils.GetResString(sDesc.Length == 0 ? "processDescEmpty" : "processDescTooLong"));
					return;
				}
				wf.wfWorkflowDesc = sDesc;
				ImpDataObj imp = cmbImportance.SelectedItem as ImpDataObj;
				if (imp != null)
					wf.wfImportance = imp.impID;
				wf.wfDueDays = (numDueDays.Value > 0 ? (int?)numDueDays.Value : null);
				wf.wfPrivate = cbPrivate.Checked;
				wf.wfSensData = cbSensData.Checked;
				wf.wfQuickArch = cbQuickArch.Checked;
				TableUtils.SetUserTimestamp(wf, "wfModified", "wfModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(wf);
				RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lstGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			Workflow wf = SelectedProcStep;
			if (bFilling || wf == null)
				return;
			try
			{
				long lGrID = ((Group)lstGroups.Items[e.Index]).grID;
				if (e.NewValue == CheckState.Checked && !wf.wfGrID.Contains(lGrID))
				{
					WorkflowsDS.AddWorkflowGroup(wf.wfID, lGrID, true);
					wf.wfGrID.Add(lGrID);
				}
				else if (e.NewValue != CheckState.Checked && wf.wfGrID.Contains(lGrID))
				{
					WorkflowsDS.DeleteWorkflowGroup(wf.wfID, lGrID, true);
					wf.wfGrID.Remove(lGrID);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region steps and processes
		private void btnAddStep_Click(object sender, EventArgs e)
		{
			try
			{
				InputBoxResult ibr = InputBox.Show(LangUtils.GetResString("processNewPrompt"),
					LangUtils.GetResString("newWorkStep"), string.Empty, null);
				if (ibr.OK && ibr.Text.Trim().Length > 0)
					AddStep(ibr.Text.Trim());
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Adds a step (the last one) under the selected workflow or step.
		/// </summary>
		internal Workflow AddStep(string sDesc)
		{
			Workflow parent = (SelectedProcStep != null ? SelectedProcStep : workflow);
			Workflow step = WorkflowsDS.CreateWorkflow(parent, (sDesc.Length > 250 ? sDesc.Substring(0, 250) : sDesc), true);
			step.wfStepNo = int.MaxValue;
			BaseDAO.SaveData(step);
			WorkflowsDS.RenumWorkflowSteps(parent);
			FillTree();
			SelectedProcStep = step;
			return step;
		}

		private void btnDeleteStep_Click(object sender, EventArgs e)
		{
			Workflow step = SelectedProcStep;
			if (step == null || step.parent == null || !Globals.AskAreYouSure())
				return;
			try
			{
				Workflow parent = LoadWorkflow(step.parent.wfID);
				DeleteDS.DeleteWorkflow(step);
				WorkflowsDS.RenumWorkflowSteps(parent);
				FillTree();
				SelectedProcStep = parent;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnCreateProcess_Click(object sender, EventArgs e)
		{
			try
			{
				string sProcDesc = ProcessesDS.AskProcessDesc(workflow);
				if (sProcDesc == null)
					return;
				Cursor = Cursors.WaitCursor;
				Process process = ProcessesDS.CopyWorkflowToProcess(workflow, workflow.category, sProcDesc, null);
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
		private SplitContainer splMain;
		private TreeView treeSteps;
		private Panel pnlStepButtons;
		private Button btnAddStep, btnDeleteStep, btnCreateProcess, btnSave;
		private TabControl tabs;
		private TabPage tabData, tabCustomData, tabNotes, tabDocuments, tabContacts;
		private Label lblDesc, lblImportance, lblDueDays, lblGroups;
		private TextBox txtDesc;
		private ComboBox cmbImportance;
		private NumericUpDown numDueDays;
		private CheckBox cbPrivate, cbSensData, cbQuickArch;
		private CheckedListBox lstGroups;
		private CustomDataListPanel pnlCustomData;
		private NotesListPanel pnlNotes;
		private DocumentsListPanel pnlDocuments;
		private ContactsTreePanel pnlContacts;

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
			btnAddStep = new Button(); btnDeleteStep = new Button(); btnCreateProcess = new Button(); btnSave = new Button();
			tabs = new TabControl(); tabData = new TabPage("Data"); tabCustomData = new TabPage("Custom data");
			tabNotes = new TabPage("Notes"); tabDocuments = new TabPage("Documents"); tabContacts = new TabPage("Contacts");
			txtDesc = new TextBox(); cmbImportance = new ComboBox(); numDueDays = new NumericUpDown();
			cbPrivate = new CheckBox(); cbSensData = new CheckBox(); cbQuickArch = new CheckBox(); lstGroups = new CheckedListBox();
			pnlCustomData = new CustomDataListPanel(); pnlNotes = new NotesListPanel(); pnlDocuments = new DocumentsListPanel();
			pnlContacts = new ContactsTreePanel();
			SuspendLayout();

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
			btnCreateProcess.Location = new Point(4, 32); btnCreateProcess.Size = new Size(226, 23); btnCreateProcess.Text = "Create process";
			btnCreateProcess.Click += new EventHandler(btnCreateProcess_Click);
			pnlStepButtons.Controls.AddRange(new Control[] { btnAddStep, btnDeleteStep, btnCreateProcess });
			splMain.Panel1.Controls.Add(treeSteps);
			splMain.Panel1.Controls.Add(pnlStepButtons);

			lblDesc = NewLabel("Description:", 8, 12);
			txtDesc.Location = new Point(110, 10); txtDesc.Size = new Size(380, 20); txtDesc.MaxLength = 250;
			lblImportance = NewLabel("Importance:", 8, 40);
			cmbImportance.Location = new Point(110, 38); cmbImportance.Size = new Size(150, 21); cmbImportance.DropDownStyle = ComboBoxStyle.DropDownList;
			lblDueDays = NewLabel("Due in days:", 8, 68);
			numDueDays.Location = new Point(110, 66); numDueDays.Size = new Size(80, 20); numDueDays.Maximum = 9999;
			cbPrivate.Location = new Point(110, 94); cbPrivate.Size = new Size(100, 20); cbPrivate.Text = "Private";
			cbSensData.Location = new Point(210, 94); cbSensData.Size = new Size(100, 20); cbSensData.Text = "Sensitive";
			cbQuickArch.Location = new Point(310, 94); cbQuickArch.Size = new Size(110, 20); cbQuickArch.Text = "Quick archive";
			btnSave.Location = new Point(110, 122); btnSave.Size = new Size(100, 23); btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			lblGroups = NewLabel("Groups:", 8, 156);
			lstGroups.Location = new Point(110, 156); lstGroups.Size = new Size(300, 150); lstGroups.CheckOnClick = true;
			lstGroups.ItemCheck += new ItemCheckEventHandler(lstGroups_ItemCheck);
			tabData.Controls.AddRange(new Control[] { lblDesc, txtDesc, lblImportance, cmbImportance, lblDueDays, numDueDays,
				cbPrivate, cbSensData, cbQuickArch, btnSave, lblGroups, lstGroups });

			pnlCustomData.Dock = DockStyle.Fill; tabCustomData.Controls.Add(pnlCustomData);
			pnlNotes.Dock = DockStyle.Fill; tabNotes.Controls.Add(pnlNotes);
			pnlDocuments.Dock = DockStyle.Fill; tabDocuments.Controls.Add(pnlDocuments);
			pnlContacts.Dock = DockStyle.Fill; tabContacts.Controls.Add(pnlContacts);
			tabs.Dock = DockStyle.Fill;
			tabs.TabPages.AddRange(new TabPage[] { tabData, tabCustomData, tabNotes, tabDocuments, tabContacts });
			splMain.Panel2.Controls.Add(tabs);

			ClientSize = new Size(820, 520);
			Controls.Add(splMain);
			Text = LangUtils.GetResString("workflow");
			ResumeLayout(false);
		}
		#endregion
	}
}
