/*
 * Lists the processes returned by ProcessesDAO.GetActiveProcesses in a tree, with one top-level
 * node per category and each step nested under its parent when that parent is also listed. The
 * chosen process is handed back through SelectedProcess. The Load event fills the tree and shows
 * any error. OK, or a double click on a process node, stores that node's Process and closes with
 * DialogResult.OK; Cancel clears it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.processes
{
	/// <summary>
	/// Selects an active (new, started or paused) process or step.
	/// </summary>
	internal class SelectActiveProcessDialog : Form
	{
		private Process selectedProcess = null;

		internal SelectActiveProcessDialog()
		{
			InitializeComponent();
			Load += new EventHandler(SelectActiveProcessDialog_Load);
		}

		/// <summary>
		/// The selected process or step, null if cancelled.
		/// </summary>
		internal Process SelectedProcess
		{
			get { return selectedProcess; }
		}

		#region handlers
		private void SelectActiveProcessDialog_Load(object sender, EventArgs e)
		{
			try
			{
				FillTree();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Category nodes, then processes, then their steps.
		/// </summary>
		internal void FillTree()
		{
			treeProcesses.BeginUpdate();
			treeProcesses.Nodes.Clear();
			Hashtable htNodes = new Hashtable();
			ArrayList alProcs = ProcessesDAO.GetActiveProcesses();
			// Sorting by depth first places a parent before its steps, so the parent's node is
			// already in htNodes when a step looks it up.
			alProcs.Sort(new StepComparer());
			foreach (Process proc in alProcs)
			{
				TreeNode node = new TreeNode(proc.FullName());
				node.Tag = proc;
				htNodes[proc.prID] = node;
				// A step whose parent is not among the listed processes finds no node here and
				// falls back to its category, like a top-level process.
				TreeNode parentNode = (proc.parent != null ? (TreeNode)htNodes[proc.parent.prID] : null);
				if (parentNode == null)
				{
					string sCat = (proc.category != null ? proc.category.ToString() : string.Empty);
					// The "cat" prefix keeps category keys apart from the process IDs stored in
					// the same table. A null category gives the key "cat" and a node with empty
					// text.
					parentNode = (TreeNode)htNodes["cat" + sCat];
					if (parentNode == null)
					{
						parentNode = treeProcesses.Nodes.Add(sCat);
						htNodes["cat" + sCat] = parentNode;
					}
				}
				parentNode.Nodes.Add(node);
			}
			treeProcesses.ExpandAll();
			treeProcesses.EndUpdate();
		}

		// parents before their steps, steps in their order
		private class StepComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				Process p1 = (Process)x, p2 = (Process)y;
				int iDepth = Depth(p1).CompareTo(Depth(p2));
				// Within one depth the order is by prStepNo, so steps of different parents at the
				// same level interleave by number; FillTree relies only on parents coming first.
				return iDepth != 0 ? iDepth : p1.prStepNo.CompareTo(p2.prStepNo);
			}

			private static int Depth(Process p)
			{
				int i = 0;
				for (; p.parent != null; p = p.parent) i++;
				return i;
			}
		}

		/// <summary>
		/// Selects the node of the given process (tests and callers).
		/// </summary>
		internal bool SelectProcess(long lPrID)
		{
			foreach (TreeNode node in FindNodes(treeProcesses.Nodes))
			{
				// Category nodes carry no Process in Tag and are skipped. The first matching node
				// in depth-first order is selected.
				if (node.Tag is Process && ((Process)node.Tag).prID == lPrID)
				{
					treeProcesses.SelectedNode = node;
					return true;
				}
			}
			return false;
		}

		private static ArrayList FindNodes(TreeNodeCollection nodes)
		{
			ArrayList al = new ArrayList();
			foreach (TreeNode node in nodes)
			{
				al.Add(node);
				al.AddRange(FindNodes(node.Nodes));
			}
			return al;
		}

		internal void btnOk_Click(object sender, EventArgs e)
		{
			// A category node can be selected but carries no Process, so it is refused the same
			// way as no selection.
			if (treeProcesses.SelectedNode == null || !(treeProcesses.SelectedNode.Tag is Process))
			{
				Globals.ShowMessage(LangUtils.GetResString("processSelectionMandatory"));
				return;
			}
			selectedProcess = (Process)treeProcesses.SelectedNode.Tag;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			selectedProcess = null;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void treeProcesses_DoubleClick(object sender, EventArgs e)
		{
			if (treeProcesses.SelectedNode != null && treeProcesses.SelectedNode.Tag is Process)
				btnOk_Click(sender, e);
		}
		#endregion

		#region designer
		private TreeView treeProcesses;
		private Panel pnlButtons;
		private Button btnOk, btnCancel;

		private void InitializeComponent()
		{
			treeProcesses = new TreeView();
			pnlButtons = new Panel();
			btnOk = new Button();
			btnCancel = new Button();
			SuspendLayout();
			treeProcesses.Dock = DockStyle.Fill;
			treeProcesses.HideSelection = false;
			treeProcesses.DoubleClick += new EventHandler(treeProcesses_DoubleClick);
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 40;
			btnOk.Location = new Point(230, 8);
			btnOk.Size = new Size(75, 23);
			btnOk.Text = "OK";
			btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel.Location = new Point(311, 8);
			btnCancel.Size = new Size(75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			pnlButtons.Controls.Add(btnOk);
			pnlButtons.Controls.Add(btnCancel);
			ClientSize = new Size(400, 400);
			Controls.Add(treeProcesses);
			Controls.Add(pnlButtons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LangUtils.GetResString("processesActive");
			ResumeLayout(false);
		}
		#endregion
	}
}
