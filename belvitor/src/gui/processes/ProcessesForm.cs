/*
 * Shows the top-level processes of the category chosen in a tree in a read-only grid, and offers
 * creating, deleting, copying, moving, privacy flags and document actions on them.
 * treeCategories_AfterSelect is the single reload path. It builds a new ProcessesDS with filter
 * clauses, binds the resulting DataView through bsDataSrc, and stores the category as the last
 * selected one, which the Load handler restores. Nearly every action reruns it afterwards to show
 * the change. Creating a process from a workflow runs on a BackgroundWorker, whose completion
 * handler reloads the list and opens the new process.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.components;
using belvitor.gui.ds;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.importexport;
using belvitor.gui.main;
using belvitor.gui.printsend;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.gui.workflows;

namespace belvitor.gui.processes
{
	/// <summary>
	/// The processes of a category (twin of WorkflowsForm).
	/// </summary>
	class ProcessesForm : Form, IChildForm
	{
		#region fields
		/// <summary>
		/// Data source of the current category, rebuilt on each reload. Delete works through it, so
		/// it must belong to the same reload as the DataView in bsDataSrc.
		/// </summary>
		IBaseDS dataSrc;
		BindingSource bsDataSrc = new BindingSource();
		/// <summary>
		/// Whether the description text filters the list. Filter sets it and Show all clears it,
		/// while the other filters stay in force.
		/// </summary>
		bool bFiltered = true;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.PROCESSES;
		}

		public long GetObjID()
		{
			return 0;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Reruns the whole load: permissions, the rebuilt tree and the restored category,
				// which in turn reloads the grid.
				ProcessesForm_Load(this, null);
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
			// Only new and delete are handled. True is returned even when the handler returns
			// early, for example when no category is selected.
			switch (action)
			{
				case SysAction.NEW_ITEM:
					btnNewProcess_Click(this, EventArgs.Empty);
					return true;
				case SysAction.DELETE_ITEM:
					btnDelete_Click(this, EventArgs.Empty);
					return true;
			}
			return false;
		}
		#endregion

		internal ProcessesForm()
		{
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Load += new EventHandler(ProcessesForm_Load);
			// Only the designer's columns are shown, each bound to the data column of the same
			// name.
			gridProcesses.AutoGenerateColumns = false;
			gridProcesses.DataSource = bsDataSrc;
			// Mono binds the grid's columns only when its DataSource is set: set it again for each new list
			bsDataSrc.DataSourceChanged += delegate
			{
				gridProcesses.DataSource = null;
				gridProcesses.DataSource = bsDataSrc;
			};
			worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
			worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
			worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
		}

		#region load and filter
		private void ProcessesForm_Load(object sender, EventArgs e)
		{
			try
			{
				// The same permission is checked again in the handlers, since the context menu
				// items are not disabled here.
				bool bNewOk = Permissions.IsControlProcessUser();
				btnNewProcess.Enabled = bNewOk;
				btnNewFromWorkflow.Enabled = bNewOk;
				btnDelete.Enabled = bNewOk;

				TreeUtils.BuildCategoriesTree(treeCategories, null, null);

				// 0 is the default when no category was stored. A missing or invalid category
				// falls back to the first root node.
				long lLastCat = ClientSettings.GetClientSettingLong("selectedCategory", 0);
				Category category = CacheDAO.GetValidCategory(lLastCat);
				TreeNode node = (category != null ? TreeUtils.FindTreeNode(treeCategories.Nodes, category) : null);
				if (node == null && treeCategories.Nodes.Count > 0)
					node = treeCategories.Nodes[0];
				// Setting SelectedNode to the node that is already selected raises no AfterSelect,
				// so the reload is called directly, as happens on RefreshForm.
				if (node != null && treeCategories.SelectedNode == node)
					treeCategories_AfterSelect(this, null);
				else
					treeCategories.SelectedNode = node;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private Category SelectedCategory
		{
			// Null when no node is selected or when its Tag is not a Category.
			get { return (treeCategories.SelectedNode != null ? treeCategories.SelectedNode.Tag as Category : null); }
		}

		/// <summary>
		/// Selects the category and shows its processes.
		/// </summary>
		internal void SelectCategory(Category category)
		{
			// The explicit call reloads even when the node was already selected.
			TreeNode node = TreeUtils.FindTreeNode(treeCategories.Nodes, category);
			if (node != null)
			{
				treeCategories.SelectedNode = node;
				treeCategories_AfterSelect(this, null);
			}
		}

		private void treeCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			Category category = SelectedCategory;
			if (category == null)
				return;
			try
			{
				Cursor = Cursors.WaitCursor;
				Text = LangUtils.GetResString("processesTitle") + " - " + category.FullName();
				ClientSettings.SetClientSettingLong("selectedCategory", category.catID);

				// A fresh data source each time, so filters from an earlier selection are not
				// kept.
				dataSrc = new ProcessesDS(category);
				dataSrc.ClearAllFilters();
				// Only processes without a parent are listed.
				dataSrc.AddFilterClause("data.parent is null", null);
				if (bFiltered && txtProcessDesc.Text.Length > 0)
					dataSrc.AddFilterClause("data.prProcessDesc like ?", "%" + txtProcessDesc.Text + "%");
				if (cbActiveOnly.Checked)
					dataSrc.AddFilterClause("data.status.psState<>3", null);

				// With subfolders on, the list spans the child category IDs returned by
				// CacheDAO.GetChildCatIDs for this category.
				if (cbIncludeSubcats.Checked)
					bsDataSrc.DataSource = (DataView)dataSrc.GetDataList(CacheDAO.GetChildCatIDs(category.catID, true), true);
				else
					bsDataSrc.DataSource = (DataView)dataSrc.GetDataList(true);
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		internal int ProcessCount
		{
			// Counts grid rows, so it reflects the filters of the last reload.
			get { return gridProcesses.Rows.Count; }
		}

		private void btnFilterProcesses_Click(object sender, EventArgs e)
		{
			bFiltered = true;
			treeCategories_AfterSelect(sender, null);
		}

		private void btnShowAll_Click(object sender, EventArgs e)
		{
			bFiltered = false;
			treeCategories_AfterSelect(sender, null);
		}
		#endregion

		#region grid
		private Process GetSelectedProcess()
		{
			if (gridProcesses.CurrentRow == null)
				return null;
			// The process is read again by its prID rather than built from the row, so callers get
			// the stored record.
			DataRowView row = gridProcesses.CurrentRow.DataBoundItem as DataRowView;
			return (row != null ? ProcessesDAO.GetProcessByID((long)row.Row["prID"]) : null);
		}

		private void gridProcesses_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				Process process = GetSelectedProcess();
				if (process != null)
					ObjectFrames.OpenObjectFrame(process);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void gridProcesses_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Empty cells and header cells (row index -1) keep their default formatting.
			if (e.Value == null || e.Value == DBNull.Value || e.RowIndex < 0)
				return;
			try
			{
				string sColumn = gridProcesses.Columns[e.ColumnIndex].Name;
				if (sColumn == "prImportance")
				{
					DataRowView row = gridProcesses.Rows[e.RowIndex].DataBoundItem as DataRowView;
					Process process = (row != null ? (Process)TableUtils.ToDataObject(typeof(Process), row.Row) : null);
					// The image depends on the row's process priority. If the row cannot be
					// converted, the raw importance times 100 is used, so 2 becomes 200.
					e.Value = ImportanceUtils.GetImpImageByImportanceAndPriority(process != null ? process.procPriority : (int)e.Value * 100, gridProcesses);
					e.FormattingApplied = true;
				}
				else if (sColumn == "prProcessDesc")
				{
					DataRowView row = gridProcesses.Rows[e.RowIndex].DataBoundItem as DataRowView;
					Process process = (row != null ? (Process)TableUtils.ToDataObject(typeof(Process), row.Row) : null);
					gridProcesses.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = (process != null ? process.GetTooltipText() : string.Empty);
				}
			}
			catch (Exception ex)
			{
				// Errors are logged rather than shown, because this handler runs for every painted
				// cell.
				Globals.LogError(ex);
			}
		}

		private void gridProcesses_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			Globals.LogError(e.Exception);
			// Cancelling stops the grid from raising its own error dialog for a bad value.
			e.Cancel = true;
		}
		#endregion

		#region new, delete
		private void btnNewProcess_Click(object sender, EventArgs e)
		{
			Category category = SelectedCategory;
			// Permission is rechecked because the context menu reaches this handler even when the
			// button is disabled.
			if (category == null || !Permissions.IsControlProcessUser())
				return;
			try
			{
				InputBoxResult ibr = InputBox.Show(LangUtils.GetResString("processNewPrompt"),
					LangUtils.GetResString("processNewTitle"), string.Empty,
					new InputBoxValidatingHandler(inputBox_Validating));
				if (!ibr.OK)
					return;
				Process process = ProcessesDS.CreateProcess(category, ibr.Text.Trim(), true);
				ProcHistoryUtils.SaveProcCreated(process);
				treeCategories_AfterSelect(sender, null);
				// The reload comes first so that the new process's row exists and can be selected.
				FormUtils.SelectDataGridViewRow(gridProcesses, "prID", process.prID);
				ObjectFrames.OpenObjectFrame(process);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private static void inputBox_Validating(object sender, InputBoxValidatingArgs e)
		{
			// Accepted descriptions have 1 to 250 characters after trimming.
			if (e.Text.Trim().Length == 0)
			{
				e.Cancel = true;
				e.Message = LangUtils.GetResString("processDescEmpty");
			}
			else if (e.Text.Trim().Length > 250)
			{
				e.Cancel = true;
				e.Message = LangUtils.GetResString("processDescTooLong");
			}
		}

		/// <summary>
		/// Carries the inputs to the background thread, so DoWork reads no controls.
		/// </summary>
		private class WorkerData
		{
			internal Category category;
			internal Workflow workflow;
			internal string sProcDesc;
		}

		private void btnNewFromWorkflow_Click(object sender, EventArgs e)
		{
			Category category = SelectedCategory;
			if (category == null || !Permissions.IsControlProcessUser())
				return;
			try
			{
				// Only one copy may run at a time, and the exception is shown like any other
				// error.
				if (worker.IsBusy)
					throw new Exception(LangUtils.GetResString("workerBusy"));
				SelectWorkflowDialog dlg = new SelectWorkflowDialog(category);
				dlg.ShowDialog(this);
				if (dlg.IsCanceled || dlg.SelectedWorkflow == null)
					return;
				WorkerData data = new WorkerData();
				data.category = category;
				data.workflow = dlg.SelectedWorkflow;
				data.sProcDesc = ProcessesDS.AskProcessDesc(data.workflow);
				// A null description means the user cancelled.
				if (data.sProcDesc == null)
					return;
				// The cursor is restored in worker_RunWorkerCompleted.
				Cursor = Cursors.WaitCursor;
				worker.RunWorkerAsync(data);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			WorkerData data = (WorkerData)e.Argument;
			// Runs on the worker thread. The worker is passed so the copy can report progress, and
			// the new process becomes the result.
			e.Result = ProcessesDS.CopyWorkflowToProcess(data.workflow, data.category, data.sProcDesc, worker);
		}

		private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			Globals.ShowStatusProgress(e.ProgressPercentage);
		}

		private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Runs after DoWork ends, whether it succeeded or threw; on error nothing is reloaded.
			Cursor = Cursors.Default;
			if (e.Error != null)
			{
				Globals.ShowError(e.Error);
				return;
			}
			treeCategories_AfterSelect(sender, null);
			if (e.Result != null)
				ObjectFrames.OpenObjectFrame(e.Result);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (!Permissions.IsControlProcessUser() || gridProcesses.SelectedRows.Count == 0 || !Globals.AskAreYouSure())
				return;
			try
			{
				Cursor = Cursors.WaitCursor;
				DataView dv = (DataView)bsDataSrc.DataSource;
				// Rows are gathered first because deleting changes the view's indexes. Each grid
				// row index is used as an index into the DataView.
				ArrayList alRows = new ArrayList();
				foreach (DataGridViewRow dgRow in gridProcesses.SelectedRows)
					alRows.Add(dv[dgRow.Index]);
				foreach (DataRowView row in alRows)
				{
					dataSrc.DeleteData(ProcessesDAO.GetProcessByID((long)row["prID"]));
					// The record is deleted through dataSrc, and then the view row is only marked
					// deleted. AcceptChanges below removes those rows from the table.
					row.Delete();
				}
				dv.Table.AcceptChanges();
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void menuMakeWorkflow_Click(object sender, EventArgs e)
		{
			try
			{
				Process process = GetSelectedProcess();
				if (process == null)
					return;
				// The workflow is created in the process's own category.
				Workflow workflow = WorkflowsDS.CopyProcessToWorkflow(process, process.category, null);
				if (workflow != null)
					ObjectFrames.OpenObjectFrame(workflow);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void SetPrivacy(PrivacyOp op)
		{
			try
			{
				Process process = GetSelectedProcess();
				if (process == null)
					return;
				bool bPrivate = process.prPrivate, bSensData = process.prSensData, bQuickArch = process.prQuickArch;
				if (op == PrivacyOp.FLAG_PRIVATE_AND_ARCH)
					bPrivate = !bPrivate;
				else if (op == PrivacyOp.FLAG_SENS_DATA_AND_ARCH)
					bSensData = !bSensData;
				else
					bQuickArch = !bQuickArch;
				// Private or sensitive data forces quick archive on. Toggling Private on a public,
				// unarchived process sets both flags to true. Toggling Quick archive off on a
				// private process leaves it on.
				if (bPrivate || bSensData)
					bQuickArch = true;
				PrivacyDS.SetPrivacyForProcess(process, op, bPrivate, bSensData, bQuickArch);
				treeCategories_AfterSelect(this, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void ShowDialogFor(Form dlg)
		{
			try
			{
				// Only errors from showing the dialog are caught here, because its constructor has
				// already run in the caller.
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuImportData_Click(object sender, EventArgs e)
		{
			Process process = GetSelectedProcess();
			if (process != null)
				ShowDialogFor(new ImportDataDialog(new ProcessCustomDataDS(process)));
		}

		private void menuExportData_Click(object sender, EventArgs e)
		{
			Process process = GetSelectedProcess();
			if (process != null)
				ShowDialogFor(new ExportDataDialog(new ProcessCustomDataDS(process)));
		}

		private void menuDocs_Click(object sender, EventArgs e)
		{
			Process process = GetSelectedProcess();
			if (process == null)
				return;
			string sItem = ((ToolStripItem)sender).Text;
			// The action is chosen by the menu item's text, so the Print and Send items must keep
			// these prefixes; any other text exports.
			if (sItem.StartsWith("Print"))
				ShowDialogFor(new PrintDocsDialog(process));
			else if (sItem.StartsWith("Send"))
				ShowDialogFor(new SendDocsDialog(process));
			else
				ShowDialogFor(new ExportDocsDialog(process));
		}

		private void menuCopy_Click(object sender, EventArgs e)
		{
			Process process = GetSelectedProcess();
			if (process != null)
				CopyPasteUtils.CopyObject(process);
		}

		private void menuPaste_Click(object sender, EventArgs e)
		{
			Category category = SelectedCategory;
			if (category == null)
				return;
			try
			{
				// Copy here and Move here share this handler: only the Move text moves a process,
				// and any other text copies it. A workflow on the clipboard becomes a new process
				// synchronously, without progress reporting.
				object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
				if (obj is Workflow)
					ProcessesDS.CopyWorkflowToProcess((Workflow)obj, category, ProcessesDS.AskProcessDesc((Workflow)obj), null);
				else if (obj is Process && ((ToolStripItem)sender).Text.StartsWith("Move"))
					ClipMoveDS.MoveObject(obj, category);
				else if (obj is Process)
					ClipCopyDS.CopyObject(obj, category);
				treeCategories_AfterSelect(this, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuSearch_Click(object sender, EventArgs e)
		{
			Process process = GetSelectedProcess();
			// The search is scoped to the selected process, or else to the selected category.
			ObjectFrames.OpenObjectFrame(ObjTypes.SEARCH, process != null ? (object)process : SelectedCategory);
		}
		#endregion

		#region designer
		private SplitContainer splPane1;
		private TreeView treeCategories;
		private CheckBox cbIncludeSubcats;
		private Panel pnlTop;
		private Label lblProcessDesc;
		private TextBox txtProcessDesc;
		private Button btnFilterProcesses, btnShowAll, btnNewProcess, btnNewFromWorkflow, btnDelete;
		private CheckBox cbActiveOnly;
		private DataGridView gridProcesses;
		private ContextMenuStrip menuProcesses;
		private System.ComponentModel.BackgroundWorker worker;

		private DataGridViewTextBoxColumn NewColumn(string sName, string sHeader, int iWidth)
		{
			DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
			col.Name = sName;
			// The column name equals DataPropertyName, which lets CellFormatting compare column
			// names with data column names.
			col.DataPropertyName = sName;
			col.HeaderText = sHeader;
			col.Width = iWidth;
			col.ReadOnly = true;
			return col;
		}

		/// <summary>
		/// Check box changes reload at once, while the description text takes effect only through
		/// Filter. Context menu entries reuse the button handlers, and menuDocs_Click and
		/// menuPaste_Click tell their items apart by text.
		/// </summary>
		private void InitializeComponent()
		{
			splPane1 = new SplitContainer();
			treeCategories = new TreeView();
			cbIncludeSubcats = new CheckBox();
			pnlTop = new Panel();
			lblProcessDesc = new Label();
			txtProcessDesc = new TextBox();
			btnFilterProcesses = new Button();
			btnShowAll = new Button();
			btnNewProcess = new Button();
			btnNewFromWorkflow = new Button();
			btnDelete = new Button();
			cbActiveOnly = new CheckBox();
			gridProcesses = new DataGridView();
			menuProcesses = new ContextMenuStrip();
			worker = new System.ComponentModel.BackgroundWorker();
			SuspendLayout();

			splPane1.Dock = DockStyle.Fill;
			splPane1.Size = new Size(900, 550);
			splPane1.FixedPanel = FixedPanel.Panel1;
			splPane1.SplitterDistance = 220;
			treeCategories.Dock = DockStyle.Fill;
			treeCategories.HideSelection = false;
			treeCategories.AfterSelect += new TreeViewEventHandler(treeCategories_AfterSelect);
			cbIncludeSubcats.Dock = DockStyle.Bottom;
			cbIncludeSubcats.Text = "Include subfolders";
			cbIncludeSubcats.CheckedChanged += delegate { treeCategories_AfterSelect(this, null); };
			splPane1.Panel1.Controls.Add(treeCategories);
			splPane1.Panel1.Controls.Add(cbIncludeSubcats);

			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 64;
			lblProcessDesc.Location = new Point(6, 9);
			lblProcessDesc.Size = new Size(80, 20);
			lblProcessDesc.Text = "Description:";
			txtProcessDesc.Location = new Point(90, 6);
			txtProcessDesc.Size = new Size(180, 20);
			btnFilterProcesses.Location = new Point(276, 4);
			btnFilterProcesses.Size = new Size(75, 23);
			btnFilterProcesses.Text = "Filter";
			btnFilterProcesses.Click += new EventHandler(btnFilterProcesses_Click);
			btnShowAll.Location = new Point(356, 4);
			btnShowAll.Size = new Size(75, 23);
			btnShowAll.Text = "Show all";
			btnShowAll.Click += new EventHandler(btnShowAll_Click);
			cbActiveOnly.Location = new Point(440, 6);
			cbActiveOnly.Size = new Size(120, 20);
			cbActiveOnly.Text = "Unfinished only";
			cbActiveOnly.CheckedChanged += delegate { treeCategories_AfterSelect(this, null); };
			btnNewProcess.Location = new Point(6, 34);
			btnNewProcess.Size = new Size(100, 23);
			btnNewProcess.Text = "New";
			btnNewProcess.Click += new EventHandler(btnNewProcess_Click);
			btnNewFromWorkflow.Location = new Point(112, 34);
			btnNewFromWorkflow.Size = new Size(130, 23);
			btnNewFromWorkflow.Text = "New from workflow";
			btnNewFromWorkflow.Click += new EventHandler(btnNewFromWorkflow_Click);
			btnDelete.Location = new Point(248, 34);
			btnDelete.Size = new Size(100, 23);
			btnDelete.Text = "Delete";
			btnDelete.Click += new EventHandler(btnDelete_Click);
			pnlTop.Controls.AddRange(new Control[] { lblProcessDesc, txtProcessDesc, btnFilterProcesses, btnShowAll,
				cbActiveOnly, btnNewProcess, btnNewFromWorkflow, btnDelete });

			menuProcesses.Items.Add("Open", null, new EventHandler(gridProcesses_DoubleClick));
			menuProcesses.Items.Add("New", null, new EventHandler(btnNewProcess_Click));
			menuProcesses.Items.Add("New from workflow", null, new EventHandler(btnNewFromWorkflow_Click));
			menuProcesses.Items.Add("Make workflow", null, new EventHandler(menuMakeWorkflow_Click));
			menuProcesses.Items.Add(new ToolStripSeparator());
			menuProcesses.Items.Add("Private", null, delegate { SetPrivacy(PrivacyOp.FLAG_PRIVATE_AND_ARCH); });
			menuProcesses.Items.Add("Sensitive data", null, delegate { SetPrivacy(PrivacyOp.FLAG_SENS_DATA_AND_ARCH); });
			menuProcesses.Items.Add("Quick archive", null, delegate { SetPrivacy(PrivacyOp.FLAG_QUICK_ARCH); });
			menuProcesses.Items.Add(new ToolStripSeparator());
			menuProcesses.Items.Add("Copy", null, new EventHandler(menuCopy_Click));
			menuProcesses.Items.Add("Copy here", null, new EventHandler(menuPaste_Click));
			menuProcesses.Items.Add("Move here", null, new EventHandler(menuPaste_Click));
			menuProcesses.Items.Add(new ToolStripSeparator());
			menuProcesses.Items.Add("Import data", null, new EventHandler(menuImportData_Click));
			menuProcesses.Items.Add("Export data", null, new EventHandler(menuExportData_Click));
			menuProcesses.Items.Add("Print documents", null, new EventHandler(menuDocs_Click));
			menuProcesses.Items.Add("Send documents", null, new EventHandler(menuDocs_Click));
			menuProcesses.Items.Add("Export documents", null, new EventHandler(menuDocs_Click));
			menuProcesses.Items.Add(new ToolStripSeparator());
			menuProcesses.Items.Add("Search", null, new EventHandler(menuSearch_Click));
			menuProcesses.Items.Add("Delete", null, new EventHandler(btnDelete_Click));

			gridProcesses.Dock = DockStyle.Fill;
			gridProcesses.AllowUserToAddRows = false;
			gridProcesses.AllowUserToDeleteRows = false;
			gridProcesses.ReadOnly = true;
			gridProcesses.RowHeadersVisible = false;
			gridProcesses.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridProcesses.ContextMenuStrip = menuProcesses;
			DataGridViewTextBoxColumn colID = NewColumn("prID", "ID", 50);
			colID.Visible = false;
			DataGridViewImageColumn colImp = new DataGridViewImageColumn();
			colImp.Name = colImp.DataPropertyName = "prImportance";
			colImp.HeaderText = "Importance";
			colImp.Width = 70;
			gridProcesses.Columns.AddRange(new DataGridViewColumn[] { colID,
				colImp, NewColumn("procCategoryShortName", "Folder", 100),
				NewColumn("prProcessDesc", "Process", 220), NewColumn("status", "Status", 90),
				NewColumn("curOrNextStep", "Current step", 150), NewColumn("prDueDate", "Due date", 80),
				NewColumn("procEstTime", "Estimated", 80) });
			gridProcesses.DoubleClick += new EventHandler(gridProcesses_DoubleClick);
			gridProcesses.CellFormatting += new DataGridViewCellFormattingEventHandler(gridProcesses_CellFormatting);
			gridProcesses.DataError += new DataGridViewDataErrorEventHandler(gridProcesses_DataError);
			splPane1.Panel2.Controls.Add(gridProcesses);
			splPane1.Panel2.Controls.Add(pnlTop);

			worker.WorkerReportsProgress = true;
			ClientSize = new Size(900, 550);
			Controls.Add(splPane1);
			Text = LangUtils.GetResString("processesTitle");
			ResumeLayout(false);
		}
		#endregion
	}
}
