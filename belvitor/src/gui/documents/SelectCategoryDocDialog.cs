/*
 * Shows a modal picker in which the user walks a category tree and chooses one document, which is
 * returned through SelectedDocument. Selecting a tree node saves its ID as a client setting and
 * fills the process grid through bsDataSrc. The grid's selection, together with the three check
 * boxes, then decides which documents fill the list. treeCategories_AfterSelect raises bOwnAction
 * while it rebinds, so the grid's own SelectionChanged events are ignored, and then calls
 * gridProcesses_SelectionChanged once itself. OK closes only when a list item is selected; Cancel
 * clears the result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.processes;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	internal class SelectCategoryDocDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Result of the dialog: null until btnOk_Click takes it from the selected list item, and
		/// cleared again by btnCancel_Click.
		/// </summary>
		private belvitor.db.model.Document docSelected;
		/// <summary>
		/// True while treeCategories_AfterSelect rebinds the grid; rebinding can raise
		/// SelectionChanged, and without this guard each event would rebuild the document list
		/// against a grid that is still loading.
		/// </summary>
		private bool bOwnAction;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.GroupBox gboxCategories;
		private System.Windows.Forms.TreeView treeCategories;
		private System.Windows.Forms.ImageList imgListTree;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ContextMenuStrip menuDocuments;
		private System.Windows.Forms.ToolStripMenuItem menuDocumentsOpen;
		private System.Windows.Forms.CheckBox cbIncludeSubcats;
		private System.Windows.Forms.CheckBox cbIncludeProcesses;
		private System.Windows.Forms.GroupBox gboxDocuments;
		private System.Windows.Forms.ListView lstDocuments;
		private System.Windows.Forms.ColumnHeader docSubject;
		private System.Windows.Forms.ColumnHeader docCategory;
		private System.Windows.Forms.ColumnHeader docOutgoing;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox gboxProcesses;
		private System.Windows.Forms.DataGridView gridProcesses;
		private System.Windows.Forms.DataGridViewImageColumn prImportance;
		private System.Windows.Forms.DataGridViewTextBoxColumn prProcessDesc;
		private System.Windows.Forms.DataGridViewTextBoxColumn ID;
		private System.Windows.Forms.DataGridViewTextBoxColumn prCategory;
		private System.Windows.Forms.DataGridViewTextBoxColumn psStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn prDueDate;
		/// <summary>
		/// Sits between the grid and the loaded process list, so the list can be swapped by
		/// assigning DataSource; it is created at field initialization so the constructor can bind
		/// it.
		/// </summary>
		private System.Windows.Forms.BindingSource bsDataSrc = new System.Windows.Forms.BindingSource();
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.ColumnHeader docTemplate;
		private System.Windows.Forms.ColumnHeader docParent;
		private System.Windows.Forms.CheckBox cbDocsFromCats;
		internal SelectCategoryDocDialog()
		{
			this.InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new System.EventHandler(SelectCategoryDocDialog_Load);
			this.treeCategories.AfterSelect += 
				new System.Windows.Forms.TreeViewEventHandler(this.treeCategories_AfterSelect);
			this.menuDocuments.Opening += 
				new System.ComponentModel.CancelEventHandler(this.menuDocuments_Opening);
			this.gridProcesses.CellFormatting += 
				new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridProcesses_CellFormatting);
			this.gridProcesses.SelectionChanged += 
				new System.EventHandler(this.gridProcesses_SelectionChanged);
			// With automatic columns off, only the designer columns show, each bound by its
			// DataPropertyName to a field of the loaded rows.
			this.gridProcesses.AutoGenerateColumns = false;
			this.gridProcesses.DataSource = this.bsDataSrc;
		}

		private void SelectCategoryDocDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Reads back the category ID that treeCategories_AfterSelect saves, or 0 when none
				// was saved, and hands the resolved category to BuildCategoriesTree with the tree.
				long categId = ClientSettings.GetClientSettingLong("selectedCategory", 0L);
				Category category = CacheDAO.GetValidCategory(categId);
				TreeUtils.BuildCategoriesTree(this.treeCategories, null, category);
			}
			catch (System.Exception ex)
			{
				// Failures are reported to the user and the dialog stays open.
				Globals.ShowError(ex);
			}
		}

		private void treeCategories_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// AfterSelect is also replayed by the check box handlers, which can run before any
			// node is selected; with no node there is nothing to load.
			if (this.treeCategories.SelectedNode == null)
			{
				return;
			}
			this.bOwnAction = true;
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// Each tree node carries its Category in Tag; a node with a null Tag is not saved
				// as the last category.
				Category selectedCategory = (Category)this.treeCategories.SelectedNode.Tag;
				if (selectedCategory != null)
				{
					ClientSettings.SetClientSettingLong("selectedCategory", selectedCategory.catID);
				}
				IBaseDS categoryDocumentsDS = new CategoryDocumentsDS(selectedCategory);
				if (this.cbIncludeProcesses.Checked)
				{
					IBaseDS processesDS = new ProcessesDS(selectedCategory);
					// Only processes with no parent and whose status state is 1 or 2 are listed;
					// the documents of their steps are reached later through
					// ProcessesDAO.GetProcSteps.
					processesDS.AddFilterClause("data.parent is null", null);
					processesDS.AddFilterClause("data.status.psState in (1, 2)", null);
					if (this.cbIncludeSubcats.Checked)
					{
						long categId = selectedCategory.catID;
						// With subcategories included, the child category IDs from the cache widen
						// the query to those categories as well.
						System.Collections.ArrayList catIds = 
							CacheDAO.GetChildCatIDs(categId, true);
						this.bsDataSrc.DataSource = processesDS.GetDataList(catIds, true);
					}
					else
					{
						this.bsDataSrc.DataSource = processesDS.GetDataList(true);
					}
				}
				else
				{
					// With processes off the grid is emptied, so the document list falls back to
					// category documents only.
					this.bsDataSrc.DataSource = null;
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			catch (System.Exception ex)
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
				Globals.ShowError(ex);
			}
			// The guard is dropped before the explicit call; otherwise SelectionChanged would
			// return at once and the document list would stay stale.
			this.bOwnAction = false;
			this.gridProcesses_SelectionChanged(sender, e);
		}

		private void gridProcesses_CellFormatting(object sender,
			System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			// Null and DBNull cells keep the grid's default display, since the casts below would
			// throw on them.
			if (e.Value == null || e.Value == System.DBNull.Value)
			{
				return;
			}
			try
			{
				string colName = this.gridProcesses.Columns[e.ColumnIndex].Name;
				if (colName == "prImportance")
				{
					// The importance column holds an int ID that ImportanceUtils maps to an image;
					// FormattingApplied stops the grid from converting the value again.
					int nImp = (int)this.gridProcesses[e.ColumnIndex, e.RowIndex].Value;
					e.Value = ImportanceUtils.GetImpImageByID(nImp);
					e.FormattingApplied = true;
				}
				else if (colName == "prStartedOn" || colName == "prFinishedOn" || colName == "prDueDate")
				{
					// Dates are shown with the current culture's short date pattern, which drops
					// the time part.
					e.Value = string.Format("{0:d}", System.Convert.ToDateTime(e.Value));
				}
			}
			catch (System.Exception ex)
			{
				// Formatting errors are only written to the console, and the cell keeps its raw
				// value.
				System.Console.Out.WriteLine(ex.ToString());
			}
		}

		private DataRow getDataRow(int rowIndex)
		{
			// Out-of-range indexes give null instead of throwing.
			if (rowIndex < 0 || 
				rowIndex >= this.gridProcesses.Rows.Count)
			{
				return null;
			}
			// The bound item is cast to DataRowView, so the grid's data source must expose
			// DataRowView rows.
			return ((DataRowView)this.gridProcesses.Rows[rowIndex].DataBoundItem).Row;
		}

		private void gridProcesses_SelectionChanged(object sender, System.EventArgs e)
		{
			if (bOwnAction)
			{
				return;
			}
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				this.lstDocuments.Items.Clear();
				Category catSelected = (Category)this.treeCategories.SelectedNode.Tag;
				ArrayList documents = new ArrayList();
				IBaseDS categoryDocumentsDS = new CategoryDocumentsDS(catSelected);
				// Category documents come first, from the selected category alone or together with
				// its child categories; unchecking cbDocsFromCats leaves only process documents.
				if (this.cbDocsFromCats.Checked)
				{
					if (this.cbIncludeSubcats.Checked)
					{
						long categId = catSelected.catID;
						ArrayList catIds = CacheDAO.GetChildCatIDs(categId, true);
						documents = (ArrayList)categoryDocumentsDS.GetDataList(catIds, false);
					}
					else
					{
						documents = (ArrayList)categoryDocumentsDS.GetDataList(false);
					}
				}
				else
				{
					documents = new ArrayList();
				}
				// Documents of every selected process are appended: its own first, then those of
				// its steps, looked up by the steps' prID values. With no selected row, only
				// category documents remain.
				foreach (System.Windows.Forms.DataGridViewRow rowView in this.gridProcesses.SelectedRows)
				{
					DataRow dr = this.getDataRow(rowView.Index);
					Process aProc = (Process)TableUtils.ToDataObject(typeof(Process), dr);
					IBaseDS documentsDS = new ProcessDocumentsDS(aProc);
					documents.AddRange(documentsDS.GetDataList(false));
					ArrayList procSteps = ProcessesDAO.GetProcSteps(aProc.prID);
					// Skipped for a process without steps, so no query runs with an empty ID list.
					if (procSteps.Count > 0)
					{
						ArrayList procIDs = StringUtils.ListToList(procSteps, "prID");
						documents.AddRange(documentsDS.GetDataList(procIDs, false));
					}
				}
				foreach (belvitor.db.model.Document document in documents)
				{
					// The five cells match lstDocuments' columns in order: subject, category,
					// outgoing and template marks, and the parent from ParentUtils or blank.
					string[] data = new string[5];
					data[0] = document.docSubject;
					data[1] = document.documentCategory.ToString();
					data[2] = (document.docOutgoing) ? "  x" : string.Empty;
					data[3] = (document.docTemplate) ? "  x" : string.Empty;
					object pProc = ParentUtils.GetDocumentParent(document, true);
					data[4] = (pProc != null) ? pProc.ToString() : string.Empty;

					System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem(data);
					// The image key points into imgListTree, which also serves as the list's image
					// list; Tag keeps the Document for OK and Open.
					lvItem.ImageKey = "document";
					lvItem.Tag = document;
					this.lstDocuments.Items.Add(lvItem);
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			catch (System.Exception ex)
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// lstDocuments has MultiSelect off, so item 0 is the only selection; with no selection
			// the dialog stays open.
			this.docSelected = (this.lstDocuments.SelectedItems.Count > 0) ?
				(belvitor.db.model.Document)this.lstDocuments.SelectedItems[0].Tag : null;
			if (this.docSelected == null)
			{
				return;
			}
			// btnOk has no DialogResult of its own, so callers read the outcome from
			// SelectedDocument.
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel also carries DialogResult Cancel, so the dialog result and a null
			// SelectedDocument agree.
			this.docSelected = null;
			this.Close();
		}

		private void menuDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bPermissions = Permissions.IsViewCategoryUser();
			// Open is enabled only for users with category view rights, and only while a document
			// is selected.
			this.menuDocumentsOpen.Enabled = bPermissions && this.lstDocuments.SelectedItems.Count > 0;
		}

		private void menuDocumentsOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				belvitor.db.model.Document document = (this.lstDocuments.SelectedItems.Count > 0) ?
                        (belvitor.db.model.Document)this.lstDocuments.SelectedItems[0].Tag : null;
				if(document == null)
				{
					return;
				}
				// The document opens while this dialog stays open, so the user can inspect it
				// before picking it.
				DocUtils.OpenDocument(document, null, this, false, true);
			}
			catch (System.Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		internal belvitor.db.model.Document SelectedDocument
		{
			get
			{
				return this.docSelected;
			}
		}

		/// <summary>
		/// Replays AfterSelect so the grid reloads with the new flag. The null event args are
		/// harmless, because AfterSelect only forwards them to SelectionChanged, which ignores
		/// them. The designer sets Checked before wiring this handler, so it does not run during
		/// InitializeComponent.
		/// </summary>
		private void cbIncludeSubcats_CheckedChanged(object sender, System.EventArgs e)
		{
			this.treeCategories_AfterSelect(sender, null);
		}

		private void cbIncludeProcesses_CheckedChanged(object sender, System.EventArgs e)
		{
			this.treeCategories_AfterSelect(sender, null);
		}

		private void cbDocsFromCats_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the document list depends on this box, so the grid is not reloaded.
			this.gridProcesses_SelectionChanged(sender, e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer-owned components created in this container, such as
			// imgListTree and menuDocuments.
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCategoryDocDialog));
        	System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        	System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        	this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        	this.gboxCategories = new System.Windows.Forms.GroupBox();
        	this.treeCategories = new System.Windows.Forms.TreeView();
        	this.imgListTree = new System.Windows.Forms.ImageList(this.components);
        	this.cbIncludeSubcats = new System.Windows.Forms.CheckBox();
        	this.cbIncludeProcesses = new System.Windows.Forms.CheckBox();
        	this.cbDocsFromCats = new System.Windows.Forms.CheckBox();
        	this.splitContainer2 = new System.Windows.Forms.SplitContainer();
        	this.gboxDocuments = new System.Windows.Forms.GroupBox();
        	this.lstDocuments = new System.Windows.Forms.ListView();
        	this.docSubject = new System.Windows.Forms.ColumnHeader();
        	this.docCategory = new System.Windows.Forms.ColumnHeader();
        	this.docOutgoing = new System.Windows.Forms.ColumnHeader();
        	this.docTemplate = new System.Windows.Forms.ColumnHeader();
        	this.docParent = new System.Windows.Forms.ColumnHeader();
        	this.menuDocuments = new System.Windows.Forms.ContextMenuStrip(this.components);
        	this.menuDocumentsOpen = new System.Windows.Forms.ToolStripMenuItem();
        	this.splitter1 = new System.Windows.Forms.Splitter();
        	this.gboxProcesses = new System.Windows.Forms.GroupBox();
        	this.gridProcesses = new System.Windows.Forms.DataGridView();
        	this.prImportance = new System.Windows.Forms.DataGridViewImageColumn();
        	this.prProcessDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.prCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.psStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.prDueDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.btnCancel = new System.Windows.Forms.Button();
        	this.btnOk = new System.Windows.Forms.Button();
        	this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        	this.splitContainer1.Panel1.SuspendLayout();
        	this.splitContainer1.Panel2.SuspendLayout();
        	this.splitContainer1.SuspendLayout();
        	this.gboxCategories.SuspendLayout();
        	this.splitContainer2.Panel1.SuspendLayout();
        	this.splitContainer2.Panel2.SuspendLayout();
        	this.splitContainer2.SuspendLayout();
        	this.gboxDocuments.SuspendLayout();
        	this.menuDocuments.SuspendLayout();
        	this.gboxProcesses.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.gridProcesses)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// splitContainer1
        	// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
        	this.splitContainer1.AccessibleDescription = null;
        	this.splitContainer1.AccessibleName = null;
        	this.splitContainer1.BackgroundImage = null;
        	this.splitContainer1.Font = null;
        	this.splitContainer1.Name = "splitContainer1";
        	// 
        	// splitContainer1.Panel1
        	// 
        	resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
        	this.splitContainer1.Panel1.AccessibleDescription = null;
        	this.splitContainer1.Panel1.AccessibleName = null;
        	this.splitContainer1.Panel1.BackgroundImage = null;
        	this.splitContainer1.Panel1.Controls.Add(this.gboxCategories);
        	this.splitContainer1.Panel1.Font = null;
        	// 
        	// splitContainer1.Panel2
        	// 
        	resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
        	this.splitContainer1.Panel2.AccessibleDescription = null;
        	this.splitContainer1.Panel2.AccessibleName = null;
        	this.splitContainer1.Panel2.BackgroundImage = null;
        	this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
        	this.splitContainer1.Panel2.Font = null;
        	// 
        	// gboxCategories
        	// 
			resources.ApplyResources(this.gboxCategories, "gboxCategories");
        	this.gboxCategories.AccessibleDescription = null;
        	this.gboxCategories.AccessibleName = null;
        	this.gboxCategories.BackgroundImage = null;
        	this.gboxCategories.Controls.Add(this.treeCategories);
        	this.gboxCategories.Controls.Add(this.cbIncludeSubcats);
        	this.gboxCategories.Controls.Add(this.cbIncludeProcesses);
        	this.gboxCategories.Controls.Add(this.cbDocsFromCats);
        	this.gboxCategories.Font = null;
        	this.gboxCategories.Name = "gboxCategories";
        	this.gboxCategories.TabStop = false;
        	// 
        	// treeCategories
        	// 
			resources.ApplyResources(this.treeCategories, "treeCategories");
        	this.treeCategories.AccessibleDescription = null;
        	this.treeCategories.AccessibleName = null;
        	this.treeCategories.BackgroundImage = null;
        	this.treeCategories.Font = null;
        	this.treeCategories.ImageList = this.imgListTree;
        	this.treeCategories.Name = "treeCategories";
        	// 
        	// imgListTree
        	// 
        	this.imgListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTree.ImageStream")));
        	this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
        	this.imgListTree.Images.SetKeyName(0, "folder_root");
        	this.imgListTree.Images.SetKeyName(1, "folder");
        	this.imgListTree.Images.SetKeyName(2, "selected1");
        	this.imgListTree.Images.SetKeyName(3, "selected2");
        	this.imgListTree.Images.SetKeyName(4, "selected3");
        	this.imgListTree.Images.SetKeyName(5, "document");
        	// 
        	// cbIncludeSubcats
        	// 
			resources.ApplyResources(this.cbIncludeSubcats, "cbIncludeSubcats");
        	this.cbIncludeSubcats.AccessibleDescription = null;
        	this.cbIncludeSubcats.AccessibleName = null;
        	this.cbIncludeSubcats.BackgroundImage = null;
        	this.cbIncludeSubcats.Checked = true;
        	this.cbIncludeSubcats.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.cbIncludeSubcats.Font = null;
        	this.cbIncludeSubcats.Name = "cbIncludeSubcats";
        	this.cbIncludeSubcats.UseVisualStyleBackColor = true;
        	this.cbIncludeSubcats.CheckedChanged += new System.EventHandler(this.cbIncludeSubcats_CheckedChanged);
        	// 
        	// cbIncludeProcesses
        	// 
			resources.ApplyResources(this.cbIncludeProcesses, "cbIncludeProcesses");
        	this.cbIncludeProcesses.AccessibleDescription = null;
        	this.cbIncludeProcesses.AccessibleName = null;
        	this.cbIncludeProcesses.BackgroundImage = null;
        	this.cbIncludeProcesses.Checked = true;
        	this.cbIncludeProcesses.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.cbIncludeProcesses.Font = null;
        	this.cbIncludeProcesses.Name = "cbIncludeProcesses";
        	this.cbIncludeProcesses.UseVisualStyleBackColor = true;
        	this.cbIncludeProcesses.CheckedChanged += new System.EventHandler(this.cbIncludeProcesses_CheckedChanged);
        	// 
        	// cbDocsFromCats
        	// 
			resources.ApplyResources(this.cbDocsFromCats, "cbDocsFromCats");
        	this.cbDocsFromCats.AccessibleDescription = null;
        	this.cbDocsFromCats.AccessibleName = null;
        	this.cbDocsFromCats.BackgroundImage = null;
        	this.cbDocsFromCats.Checked = true;
        	this.cbDocsFromCats.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.cbDocsFromCats.Font = null;
        	this.cbDocsFromCats.Name = "cbDocsFromCats";
        	this.cbDocsFromCats.UseVisualStyleBackColor = true;
        	this.cbDocsFromCats.CheckedChanged += new System.EventHandler(this.cbDocsFromCats_CheckedChanged);
        	// 
        	// splitContainer2
        	// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
        	this.splitContainer2.AccessibleDescription = null;
        	this.splitContainer2.AccessibleName = null;
        	this.splitContainer2.BackgroundImage = null;
        	this.splitContainer2.Font = null;
        	this.splitContainer2.Name = "splitContainer2";
        	// 
        	// splitContainer2.Panel1
        	// 
        	resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
        	this.splitContainer2.Panel1.AccessibleDescription = null;
        	this.splitContainer2.Panel1.AccessibleName = null;
        	this.splitContainer2.Panel1.BackgroundImage = null;
        	this.splitContainer2.Panel1.Controls.Add(this.gboxDocuments);
        	this.splitContainer2.Panel1.Controls.Add(this.splitter1);
        	this.splitContainer2.Panel1.Controls.Add(this.gboxProcesses);
        	this.splitContainer2.Panel1.Font = null;
        	// 
        	// splitContainer2.Panel2
        	// 
        	resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
        	this.splitContainer2.Panel2.AccessibleDescription = null;
        	this.splitContainer2.Panel2.AccessibleName = null;
        	this.splitContainer2.Panel2.BackgroundImage = null;
        	this.splitContainer2.Panel2.Controls.Add(this.btnCancel);
        	this.splitContainer2.Panel2.Controls.Add(this.btnOk);
        	this.splitContainer2.Panel2.Font = null;
        	// 
        	// gboxDocuments
        	// 
			resources.ApplyResources(this.gboxDocuments, "gboxDocuments");
        	this.gboxDocuments.AccessibleDescription = null;
        	this.gboxDocuments.AccessibleName = null;
        	this.gboxDocuments.BackgroundImage = null;
        	this.gboxDocuments.Controls.Add(this.lstDocuments);
        	this.gboxDocuments.Font = null;
        	this.gboxDocuments.Name = "gboxDocuments";
        	this.gboxDocuments.TabStop = false;
        	// 
        	// lstDocuments
        	// 
			resources.ApplyResources(this.lstDocuments, "lstDocuments");
        	this.lstDocuments.AccessibleDescription = null;
        	this.lstDocuments.AccessibleName = null;
        	this.lstDocuments.BackgroundImage = null;
        	this.lstDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.docSubject,
			this.docCategory,
			this.docOutgoing,
			this.docTemplate,
			this.docParent});
        	this.lstDocuments.ContextMenuStrip = this.menuDocuments;
        	this.lstDocuments.Font = null;
        	this.lstDocuments.FullRowSelect = true;
        	this.lstDocuments.LargeImageList = this.imgListTree;
        	this.lstDocuments.MultiSelect = false;
        	this.lstDocuments.Name = "lstDocuments";
        	this.lstDocuments.SmallImageList = this.imgListTree;
        	this.lstDocuments.UseCompatibleStateImageBehavior = false;
        	this.lstDocuments.View = System.Windows.Forms.View.Details;
        	// 
        	// docSubject
        	// 
			resources.ApplyResources(this.docSubject, "docSubject");
        	// 
        	// docCategory
        	// 
			resources.ApplyResources(this.docCategory, "docCategory");
        	// 
        	// docOutgoing
        	// 
			resources.ApplyResources(this.docOutgoing, "docOutgoing");
        	// 
        	// docTemplate
        	// 
			resources.ApplyResources(this.docTemplate, "docTemplate");
        	// 
        	// docParent
        	// 
			resources.ApplyResources(this.docParent, "docParent");
        	// 
        	// menuDocuments
        	// 
			resources.ApplyResources(this.menuDocuments, "menuDocuments");
        	this.menuDocuments.AccessibleDescription = null;
        	this.menuDocuments.AccessibleName = null;
        	this.menuDocuments.BackgroundImage = null;
        	this.menuDocuments.Font = null;
        	this.menuDocuments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuDocumentsOpen});
        	this.menuDocuments.Name = "menuDocuments";
        	// 
        	// menuDocumentsOpen
        	// 
			resources.ApplyResources(this.menuDocumentsOpen, "menuDocumentsOpen");
        	this.menuDocumentsOpen.AccessibleDescription = null;
        	this.menuDocumentsOpen.AccessibleName = null;
        	this.menuDocumentsOpen.BackgroundImage = null;
        	this.menuDocumentsOpen.Name = "menuDocumentsOpen";
        	this.menuDocumentsOpen.ShortcutKeyDisplayString = null;
        	this.menuDocumentsOpen.Click += new System.EventHandler(this.menuDocumentsOpen_Click);
        	// 
        	// splitter1
        	// 
			resources.ApplyResources(this.splitter1, "splitter1");
        	this.splitter1.AccessibleDescription = null;
        	this.splitter1.AccessibleName = null;
        	this.splitter1.BackgroundImage = null;
        	this.splitter1.Font = null;
        	this.splitter1.Name = "splitter1";
        	this.splitter1.TabStop = false;
        	// 
        	// gboxProcesses
        	// 
			resources.ApplyResources(this.gboxProcesses, "gboxProcesses");
        	this.gboxProcesses.AccessibleDescription = null;
        	this.gboxProcesses.AccessibleName = null;
        	this.gboxProcesses.BackgroundImage = null;
        	this.gboxProcesses.Controls.Add(this.gridProcesses);
        	this.gboxProcesses.Font = null;
        	this.gboxProcesses.Name = "gboxProcesses";
        	this.gboxProcesses.TabStop = false;
        	// 
        	// gridProcesses
        	// 
			resources.ApplyResources(this.gridProcesses, "gridProcesses");
        	this.gridProcesses.AccessibleDescription = null;
        	this.gridProcesses.AccessibleName = null;
        	this.gridProcesses.AllowDrop = true;
        	this.gridProcesses.AllowUserToAddRows = false;
        	this.gridProcesses.AllowUserToDeleteRows = false;
        	this.gridProcesses.AllowUserToResizeRows = false;
        	dataGridViewCellStyle1.BackColor = System.Drawing.Color.AntiqueWhite;
        	this.gridProcesses.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        	this.gridProcesses.BackgroundImage = null;
        	this.gridProcesses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        	this.gridProcesses.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.prImportance,
			this.prProcessDesc,
			this.ID,
			this.prCategory,
			this.psStatus,
			this.prDueDate});
        	dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        	dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        	dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75F);
        	dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        	dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LemonChiffon;
        	dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        	dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        	this.gridProcesses.DefaultCellStyle = dataGridViewCellStyle2;
        	this.gridProcesses.Font = null;
        	this.gridProcesses.Name = "gridProcesses";
        	this.gridProcesses.ReadOnly = true;
        	this.gridProcesses.RowHeadersVisible = false;
        	this.gridProcesses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        	this.gridProcesses.TabStop = false;
        	// 
        	// prImportance
        	// 
			resources.ApplyResources(this.prImportance, "prImportance");
        	this.prImportance.DataPropertyName = "prImportance";
        	this.prImportance.FillWeight = 20F;
        	this.prImportance.Name = "prImportance";
        	this.prImportance.ReadOnly = true;
        	// 
        	// prProcessDesc
        	// 
			resources.ApplyResources(this.prProcessDesc, "prProcessDesc");
        	this.prProcessDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        	this.prProcessDesc.DataPropertyName = "prProcessDesc";
        	this.prProcessDesc.FillWeight = 250F;
        	this.prProcessDesc.Name = "prProcessDesc";
        	this.prProcessDesc.ReadOnly = true;
        	// 
        	// ID
        	// 
			resources.ApplyResources(this.ID, "ID");
        	this.ID.DataPropertyName = "prID";
        	this.ID.Name = "ID";
        	this.ID.ReadOnly = true;
        	// 
        	// prCategory
        	// 
			resources.ApplyResources(this.prCategory, "prCategory");
        	this.prCategory.DataPropertyName = "category";
        	this.prCategory.Name = "prCategory";
        	this.prCategory.ReadOnly = true;
        	// 
        	// psStatus
        	// 
			resources.ApplyResources(this.psStatus, "psStatus");
        	this.psStatus.DataPropertyName = "status";
        	this.psStatus.FillWeight = 80F;
        	this.psStatus.Name = "psStatus";
        	this.psStatus.ReadOnly = true;
        	// 
        	// prDueDate
        	// 
			resources.ApplyResources(this.prDueDate, "prDueDate");
        	this.prDueDate.DataPropertyName = "prDueDate";
        	this.prDueDate.FillWeight = 85F;
        	this.prDueDate.Name = "prDueDate";
        	this.prDueDate.ReadOnly = true;
        	// 
        	// btnCancel
        	// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
        	this.btnCancel.AccessibleDescription = null;
        	this.btnCancel.AccessibleName = null;
        	this.btnCancel.BackgroundImage = null;
        	this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        	this.btnCancel.Font = null;
        	this.btnCancel.Name = "btnCancel";
        	this.btnCancel.UseVisualStyleBackColor = true;
        	this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        	// 
        	// btnOk
        	// 
			resources.ApplyResources(this.btnOk, "btnOk");
        	this.btnOk.AccessibleDescription = null;
        	this.btnOk.AccessibleName = null;
        	this.btnOk.BackgroundImage = null;
        	this.btnOk.Font = null;
        	this.btnOk.Name = "btnOk";
        	this.btnOk.UseVisualStyleBackColor = true;
        	this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        	// 
        	// dataGridViewTextBoxColumn1
        	// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
        	this.dataGridViewTextBoxColumn1.DataPropertyName = "prID";
        	this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
        	// 
        	// dataGridViewTextBoxColumn2
        	// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
        	this.dataGridViewTextBoxColumn2.DataPropertyName = "category";
        	this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
        	// 
        	// dataGridViewTextBoxColumn3
        	// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
        	this.dataGridViewTextBoxColumn3.DataPropertyName = "status";
        	this.dataGridViewTextBoxColumn3.FillWeight = 80F;
        	this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
        	// 
        	// dataGridViewTextBoxColumn4
        	// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
        	this.dataGridViewTextBoxColumn4.DataPropertyName = "prDueDate";
        	this.dataGridViewTextBoxColumn4.FillWeight = 85F;
        	this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
        	// 
        	// SelectCategoryDocDialog
        	// 
        	this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
        	this.AccessibleDescription = null;
        	this.AccessibleName = null;
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackgroundImage = null;
        	this.CancelButton = this.btnCancel;
        	this.Controls.Add(this.splitContainer1);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        	this.Icon = null;
        	this.MaximizeBox = false;
        	this.Name = "SelectCategoryDocDialog";
        	this.ShowInTaskbar = false;
        	this.splitContainer1.Panel1.ResumeLayout(false);
        	this.splitContainer1.Panel2.ResumeLayout(false);
        	this.splitContainer1.ResumeLayout(false);
        	this.gboxCategories.ResumeLayout(false);
        	this.gboxCategories.PerformLayout();
        	this.splitContainer2.Panel1.ResumeLayout(false);
        	this.splitContainer2.Panel2.ResumeLayout(false);
        	this.splitContainer2.ResumeLayout(false);
        	this.gboxDocuments.ResumeLayout(false);
        	this.menuDocuments.ResumeLayout(false);
        	this.gboxProcesses.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.gridProcesses)).EndInit();
        	this.ResumeLayout(false);
		}
		#endregion
	}
}
