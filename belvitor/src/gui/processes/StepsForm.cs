/*
 * Forms the shared part of the process and workflow forms. The subclass supplies data access
 * through the abstract hooks, and this class builds the tree, keeps the selection and calls
 * ShowStep for the chosen node. Load runs RefreshForm, which reloads root, rebuilds the tree
 * through FillTree and reselects a step by ID. Adding or deleting a step goes through CreateStep
 * or DeleteStep, then RenumSteps, then a refill. A subclass must call InitStepsComponent from its
 * own designer code and set root before Load, since every refill starts from GetID(root).
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.components;
using belvitor.gui.contacts;
using belvitor.gui.customdata;
using belvitor.gui.documents;
using belvitor.gui.notes;
using belvitor.gui.tools;

namespace belvitor.gui.processes
{
	/// <summary>
	/// Base of the process and workflow forms: the tree of the root and its steps (select, add, delete),
	/// the groups of the selected step and its tabs of custom data, notes, documents and contacts.
	/// </summary>
	internal abstract class StepsForm<T> : Form where T : class
	{
		#region fields
		/// <summary>
		/// Replaced by a fresh LoadStep on each FillTree; only its ID carries over.
		/// </summary>
		protected T root;			// the root process or workflow
		/// <summary>
		/// A pending selection, used once by the next RefreshForm. The SelectedProcStep setter also
		/// stores it here while the tree is still empty.
		/// </summary>
		protected T stepToSelect;
		/// <summary>
		/// Set by the subclass while ShowStep fills the controls, so lstGroups_ItemCheck ignores
		/// the checks made there.
		/// </summary>
		protected bool bFilling = false;
		private string sTitleKey, sNewStepKey;
		#endregion

		#region what the process or workflow form gives
		protected abstract T LoadStep(long lID);
		protected abstract ArrayList GetSteps(long lRootID);
		protected abstract long GetID(T step);
		protected abstract T GetParent(T step);
		protected abstract ArrayList GetGroupIDs(T step);
		protected abstract void SetGroup(T step, long lGrID, bool bAdd);
		protected abstract void ShowStep(T step);
		/// <summary>
		/// A new step under parent, saved as the last one.
		/// </summary>
		protected abstract T CreateStep(T parent, string sDesc);
		protected abstract void RenumSteps(T parent);
		protected abstract void DeleteStep(T step);
		/// <summary>
		/// Called after the new step is saved and renumbered, before the tree is refilled. Does
		/// nothing unless overridden.
		/// </summary>
		protected virtual void StepAdded(T step)
		{
		}
		#endregion

		protected StepsForm(string sTitleKey, string sNewStepKey)
		{
			this.sTitleKey = sTitleKey;
			this.sNewStepKey = sNewStepKey;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The pending step wins over the current selection. The current one is read before
				// FillTree clears the nodes, and the setter finds it again by ID in the new tree,
				// so the old object is enough. With neither, the root is selected.
				T step = (stepToSelect != null ? stepToSelect : SelectedProcStep);
				stepToSelect = null;
				FillTree();
				SelectedProcStep = (step != null ? step : root);
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		#region tree
		/// <summary>
		/// The root node and one node per step, under its parent.
		/// </summary>
		private void FillTree()
		{
			treeSteps.BeginUpdate();
			treeSteps.Nodes.Clear();
			root = LoadStep(GetID(root));
			Hashtable htNodes = new Hashtable();
			TreeNode nodeRoot = new TreeNode(root.ToString());
			nodeRoot.Tag = root;
			htNodes[GetID(root)] = nodeRoot;
			treeSteps.Nodes.Add(nodeRoot);
			ArrayList alSteps = GetSteps(GetID(root));
			// Steps may arrive in any order, so a step whose parent node is not placed yet is
			// skipped and retried on a later pass. With n steps at most n passes run, and the loop
			// stops early once all are placed. Steps whose parent never appears stay in alSteps
			// and are left out of the tree.
			int iPasses = alSteps.Count;
			for (int iPass = 0; iPass < iPasses && alSteps.Count > 0; iPass++)
			{
				for (int i = 0; i < alSteps.Count; i++)
				{
					T step = (T)alSteps[i];
					// A step with no parent goes under the root node.
					TreeNode nodeParent = (TreeNode)htNodes[GetParent(step) != null ? GetID(GetParent(step)) : GetID(root)];
					if (nodeParent == null)
						continue;
					TreeNode node = new TreeNode(step.ToString());
					node.Tag = step;
					htNodes[GetID(step)] = node;
					nodeParent.Nodes.Add(node);
					// RemoveAt with i-- keeps the loop from skipping the element that moves into
					// slot i. For example, with [C under B, B under root], pass one skips C and
					// places B, and pass two places C.
					alSteps.RemoveAt(i--);
				}
			}
			treeSteps.ExpandAll();
			treeSteps.EndUpdate();
			Text = LangUtils.GetResString(sTitleKey) + " - " + root.ToString();
		}

		private TreeNode FindNode(TreeNodeCollection nodes, long lID)
		{
			foreach (TreeNode node in nodes)
			{
				// Matching is by ID, not by reference, so objects from an earlier load still find
				// their node. The first match in depth-first order is returned.
				if (GetID((T)node.Tag) == lID)
					return node;
				TreeNode found = FindNode(node.Nodes, lID);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The selected root or step.
		/// </summary>
		internal T SelectedProcStep
		{
			get { return (treeSteps.SelectedNode != null ? (T)treeSteps.SelectedNode.Tag : null); }
			set
			{
				// null is ignored and the current selection stays.
				if (value == null)
					return;
				// Before the first fill, for example before Load, the step is kept and selected by
				// the next RefreshForm.
				if (treeSteps.Nodes.Count == 0)
				{
					stepToSelect = value;
					return;
				}
				TreeNode node = FindNode(treeSteps.Nodes, GetID(value));
				if (node == null)
				{
					// A step not in the tree, such as one just created, triggers one refill. If it
					// is still missing, nothing is selected.
					FillTree();
					node = FindNode(treeSteps.Nodes, GetID(value));
				}
				if (node != null)
				{
					treeSteps.SelectedNode = node;
					// ShowStep is also called directly, so the step is shown whether or not
					// AfterSelect fires for this node.
					ShowStep((T)node.Tag);
				}
			}
		}

		internal int StepNodesCount
		{
			// GetNodeCount(true) counts every node under the root but not the root itself. For
			// example, a root with two steps, one holding a sub-step, gives 3.
			get { return (treeSteps.Nodes.Count > 0 ? treeSteps.Nodes[0].GetNodeCount(true) : 0); }
		}

		private void treeSteps_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (e.Node != null)
					ShowStep((T)e.Node.Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region steps and groups
		private void btnAddStep_Click(object sender, EventArgs e)
		{
			try
			{
				InputBoxResult ibr = InputBox.Show(LangUtils.GetResString("processNewPrompt"),
					LangUtils.GetResString(sNewStepKey), string.Empty, null);
				// Cancel or a blank entry adds nothing; the text is trimmed before use.
				if (ibr.OK && ibr.Text.Trim().Length > 0)
					AddStep(ibr.Text.Trim());
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Adds a step (the last one) under the selected root or step.
		/// </summary>
		internal T AddStep(string sDesc)
		{
			// With nothing selected the step goes under the root. Errors are not caught here;
			// btnAddStep_Click shows them.
			T parent = (SelectedProcStep != null ? SelectedProcStep : root);
			// Cut to 250 characters, the same limit as txtDesc.MaxLength.
			T step = CreateStep(parent, (sDesc.Length > 250 ? sDesc.Substring(0, 250) : sDesc));
			RenumSteps(parent);
			StepAdded(step);
			FillTree();
			SelectedProcStep = step;
			return step;
		}

		private void btnDeleteStep_Click(object sender, EventArgs e)
		{
			T step = SelectedProcStep;
			// The root has no parent and cannot be deleted here. The confirmation is asked before
			// anything changes.
			if (step == null || GetParent(step) == null || !Globals.AskAreYouSure())
				return;
			try
			{
				// The parent is reloaded by ID before the delete, so RenumSteps works on a fresh
				// copy. Afterwards the parent becomes the selection.
				T parent = LoadStep(GetID(GetParent(step)));
				DeleteStep(step);
				RenumSteps(parent);
				FillTree();
				SelectedProcStep = parent;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lstGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			T step = SelectedProcStep;
			if (bFilling || step == null)
				return;
			try
			{
				long lGrID = ((belvitor.db.model.Group)lstGroups.Items[e.Index]).grID;
				ArrayList alGrIDs = GetGroupIDs(step);
				// The in-memory ID list is updated together with the stored group, and only when
				// they differ, so a repeated check does nothing. Any state other than Checked
				// counts as removal.
				if (e.NewValue == CheckState.Checked && !alGrIDs.Contains(lGrID))
				{
					SetGroup(step, lGrID, true);
					alGrIDs.Add(lGrID);
				}
				else if (e.NewValue != CheckState.Checked && alGrIDs.Contains(lGrID))
				{
					SetGroup(step, lGrID, false);
					alGrIDs.Remove(lGrID);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region designer
		protected SplitContainer splMain;
		protected TreeView treeSteps;
		protected Panel pnlStepButtons;
		protected Button btnAddStep, btnDeleteStep, btnSave;
		protected TabControl tabs;
		protected TabPage tabData, tabCustomData, tabNotes, tabDocuments, tabContacts;
		protected Label lblDesc, lblImportance;
		protected TextBox txtDesc;
		protected ComboBox cmbImportance;
		protected CheckBox cbPrivate, cbSensData, cbQuickArch;
		protected CheckedListBox lstGroups;
		protected CustomDataListPanel pnlCustomData;
		protected NotesListPanel pnlNotes;
		protected DocumentsListPanel pnlDocuments;
		protected ContactsTreePanel pnlContacts;

		/// <summary>
		/// Every label gets the same 100 by 20 size; callers resize where needed.
		/// </summary>
		protected static Label NewLabel(string sText, int x, int y)
		{
			Label lbl = new Label();
			lbl.Text = sText;
			lbl.Location = new Point(x, y);
			lbl.Size = new Size(100, 20);
			return lbl;
		}

		/// <summary>
		/// The steps tree with its two buttons (a third is the form's), the description and importance,
		/// the data panels in their tabs; the form places the rest and puts the tabs in order.
		/// </summary>
		protected void InitStepsComponent()
		{
			splMain = new SplitContainer();
			treeSteps = new TreeView();
			pnlStepButtons = new Panel();
			btnAddStep = new Button();
			btnDeleteStep = new Button();
			btnSave = new Button();
			tabs = new TabControl();
			tabData = new TabPage("Data");
			tabCustomData = new TabPage("Custom data");
			tabNotes = new TabPage("Notes");
			tabDocuments = new TabPage("Documents");
			tabContacts = new TabPage("Contacts");
			txtDesc = new TextBox();
			cmbImportance = new ComboBox();
			cbPrivate = new CheckBox();
			cbSensData = new CheckBox();
			cbQuickArch = new CheckBox();
			lstGroups = new CheckedListBox();
			pnlCustomData = new CustomDataListPanel();
			pnlNotes = new NotesListPanel();
			pnlDocuments = new DocumentsListPanel();
			pnlContacts = new ContactsTreePanel();

			splMain.Dock = DockStyle.Fill;
			splMain.Size = new Size(820, 520);
			splMain.FixedPanel = FixedPanel.Panel1;
			// The tree panel keeps its 250-pixel width when the form is resized, and the tabs take
			// the change.
			splMain.SplitterDistance = 250;
			treeSteps.Dock = DockStyle.Fill;
			treeSteps.HideSelection = false;
			treeSteps.AfterSelect += new TreeViewEventHandler(treeSteps_AfterSelect);
			pnlStepButtons.Dock = DockStyle.Bottom;
			pnlStepButtons.Height = 62;
			btnAddStep.Location = new Point(4, 4);
			btnAddStep.Size = new Size(110, 23);
			btnAddStep.Text = "Add step";
			btnAddStep.Click += new EventHandler(btnAddStep_Click);
			btnDeleteStep.Location = new Point(120, 4);
			btnDeleteStep.Size = new Size(110, 23);
			btnDeleteStep.Text = "Delete step";
			btnDeleteStep.Click += new EventHandler(btnDeleteStep_Click);
			pnlStepButtons.Controls.AddRange(new Control[] { btnAddStep, btnDeleteStep });
			splMain.Panel1.Controls.Add(treeSteps);
			// Added after the filling tree, so the bottom panel docks first and the tree takes the
			// space that is left.
			splMain.Panel1.Controls.Add(pnlStepButtons);

			lblDesc = NewLabel("Description:", 8, 12);
			txtDesc.Location = new Point(110, 10);
			txtDesc.Size = new Size(380, 20);
			txtDesc.MaxLength = 250;
			lblImportance = NewLabel("Importance:", 8, 40);
			cmbImportance.Location = new Point(110, 38);
			cmbImportance.Size = new Size(150, 21);
			cmbImportance.DropDownStyle = ComboBoxStyle.DropDownList;
			// lstGroups gets its check behaviour here; the subclass gives it a position and a tab.
			lstGroups.CheckOnClick = true;
			lstGroups.ItemCheck += new ItemCheckEventHandler(lstGroups_ItemCheck);

			pnlCustomData.Dock = DockStyle.Fill;
			tabCustomData.Controls.Add(pnlCustomData);
			pnlNotes.Dock = DockStyle.Fill;
			tabNotes.Controls.Add(pnlNotes);
			pnlDocuments.Dock = DockStyle.Fill;
			tabDocuments.Controls.Add(pnlDocuments);
			pnlContacts.Dock = DockStyle.Fill;
			tabContacts.Controls.Add(pnlContacts);
			tabs.Dock = DockStyle.Fill;
			splMain.Panel2.Controls.Add(tabs);

			ClientSize = new Size(820, 520);
			Controls.Add(splMain);
			Text = LangUtils.GetResString(sTitleKey);
			Icon = ResUtils.GetApplicationIcon();
			// Load runs the first RefreshForm, so the subclass constructor must set root before
			// the form is shown.
			Load += delegate { RefreshForm(); };
			FormClosing += delegate { pnlCustomData.formClosing(); };	// an entry form shown saves
		}
		#endregion
	}
}
