/*
 * Lists the workflows of the category chosen in a tree, filters them by description, and lets the
 * user create, delete, flag, copy, move and drag them, and turn one into a process. Selecting a
 * tree node is the central path: treeCategories_AfterSelect builds a new WorkflowsDS for that
 * category, applies the description filter or only the permanent parent clause depending on
 * bFiltered, loads a DataView, and binds it to bsDataSrc, which feeds the grid. The state shared
 * across handlers is dataSrc (the current data source), nodeClicked (the category node the menus
 * act on) and bFiltered (the last filter mode). Copy, paste and drag-and-drop all pass through the
 * CopyPasteUtils clipboard object: starting a drag or choosing Copy stores it, and the drop and
 * paste handlers read it back. Creating a process from a workflow runs on the BackgroundWorker,
 * which reports progress to the status bar and opens the finished process.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

using belvitor.db.model;
using belvitor.db.dao;

using belvitor.gui.main;
using belvitor.gui.tools;
using belvitor.gui.workflows;
using belvitor.gui.ds;
using belvitor.gui.ds.processes;
using belvitor.gui.categories;
using belvitor.gui.components;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.workflows;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.importexport;
using belvitor.gui.printsend;

namespace belvitor.gui.workflows
{
	/// <summary>
	/// Child form hosted through IChildForm. It reports the WORKFLOWS type and object ID 0 because
	/// it shows a list of workflows rather than a single object.
	/// </summary>
	class WorkflowsForm : System.Windows.Forms.Form, IChildForm
	{
		#region IChildForm interface
        /// <summary>
        /// Data source for the currently selected category. It is replaced on every tree selection,
        /// and the filter buttons, deletion and saving a new workflow all use whichever instance is
        /// current. It stays null until the first selection.
        /// </summary>
        IBaseDS dataSrc;

        // needed to create new processes
        TreeNode nodeClicked;

        // needed for drag & drop
        Object dragObj;
        /// <summary>
        /// Empty means no drag is pending. It is reset on every mouse down, so only a press on a
        /// valid row by a permitted user can arm a drag.
        /// </summary>
        Rectangle dragRect = Rectangle.Empty;

        #region Implementation of IChildForm interface

        public ObjTypes GetObjType()
        {
            return ObjTypes.WORKFLOWS;
        }

        /// <summary>
        /// Always 0, because the form is not tied to one object.
        /// </summary>
        public long GetObjID()
        {
            return 0;
        }

        /// <summary>
        /// Reruns the load routine, which rebuilds the tree and reselects the stored category. That
        /// selection in turn reloads the grid. The paste, move and drop handlers call this after
        /// changing data, so the stored selectedCategory setting decides which category is shown
        /// afterwards.
        /// </summary>
        public void RefreshForm()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ProcessesForm_Load(this, null);
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// No system actions are handled here, so the caller gets false for every action.
        /// </summary>
        public bool ProcessSysAction(SysAction action)
        {
            return false;
        }

        #endregion

        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splPane1;
        private System.Windows.Forms.DataGridView gridProcesses;
		private System.Windows.Forms.Label lblProcessDesc;
		private System.Windows.Forms.TextBox txtProcessDesc;
		private System.Windows.Forms.Button btnNewProcess;
		private System.Windows.Forms.Button btnFilterProcesses;
		private System.Windows.Forms.Button btnShowAll;
		private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox gboxButtons;
        private System.Windows.Forms.GroupBox gboxLookup;
        private System.Windows.Forms.GroupBox gboxFolders;
        private System.Windows.Forms.TreeView treeCategories;
        private ImageList imgListTree;
        private ContextMenuStrip menuCategories;
        private ToolStripMenuItem menuCategoryViewDetails;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuCategorySetPrivate;
        private ToolStripMenuItem menuCategorySetSensData;
        private ToolStripMenuItem menuCategorySetQuickArch;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem menuCategoryAddNew;
        private ToolStripMenuItem menuCategoryDelete;
        private ContextMenuStrip menuProcesses;
        private ToolStripMenuItem menuProcessViewDetails;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem menuProcessSetPrivate;
        private ToolStripMenuItem menuProcessSetSensData;
        private ToolStripMenuItem menuProcessSetQuickArch;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem menuProcessAddNew;
        private ToolStripMenuItem menuProcessDelete;
        private ToolStripMenuItem menuCategoryRename;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menuProcessCreate;
        private System.ComponentModel.BackgroundWorker worker;
        private ToolStripMenuItem menuProcessImportData;
        private ToolStripMenuItem menuProcessExportData;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem menuProcessPrintDocs;
        private ToolStripMenuItem menuProcessSendDocs;
        private CheckBox cbIncludeSubcats;
        private ToolStripMenuItem menuCategoryNewWorkflow;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem menuCategoryCopy;
        private ToolStripMenuItem menucategoryCopyFrom;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem menuCategoryCopyHere;
        private ToolStripMenuItem menuCategoryMoveHere;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem menuProcessCopy;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem menuProcessCopyFrom;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem menuProcessCopyHere;
        private ToolStripMenuItem menuProcessMoveHere;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn wfCategory;
        private DataGridViewImageColumn wfImportance;
        private DataGridViewTextBoxColumn wflowCategoryShortName;
        private DataGridViewLinkColumn wfWorkflowDesc;
        private DataGridViewTextBoxColumn wfDueDays;
        private DataGridViewCheckBoxColumn wfPrivate;
        private DataGridViewCheckBoxColumn wfSensData;
        private DataGridViewCheckBoxColumn wfQuickArch;
        private ToolStripMenuItem menuProcessSearch;
        private ToolStripMenuItem menuCategorySearch;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem menuProcessExportDocs;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their layout and text from resources. Grid columns bind
        /// by DataPropertyName to view columns such as wfID, wfImportance, wfWorkflowDesc and the
        /// three flag columns. Both context menus are filled and wired to their click handlers. The
        /// worker only gets WorkerReportsProgress here; its work, progress and completion handlers
        /// are attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splPane1 = new System.Windows.Forms.SplitContainer();
            this.gboxFolders = new System.Windows.Forms.GroupBox();
            this.cbIncludeSubcats = new System.Windows.Forms.CheckBox();
            this.treeCategories = new System.Windows.Forms.TreeView();
            this.imgListTree = new System.Windows.Forms.ImageList(this.components);
            this.gboxButtons = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNewProcess = new System.Windows.Forms.Button();
            this.gboxLookup = new System.Windows.Forms.GroupBox();
            this.txtProcessDesc = new System.Windows.Forms.TextBox();
            this.btnFilterProcesses = new System.Windows.Forms.Button();
            this.lblProcessDesc = new System.Windows.Forms.Label();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.gridProcesses = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wfCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wfImportance = new System.Windows.Forms.DataGridViewImageColumn();
            this.wflowCategoryShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wfWorkflowDesc = new System.Windows.Forms.DataGridViewLinkColumn();
            this.wfDueDays = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.wfPrivate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.wfSensData = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.wfQuickArch = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.menuProcesses = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuProcessViewDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessSetPrivate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessSetSensData = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessSetQuickArch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessCopyHere = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessMoveHere = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessImportData = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessExportData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProcessPrintDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessSendDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProcessExportDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategories = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCategoryNewWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCategoryViewDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCategoryCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menucategoryCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCategoryCopyHere = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryMoveHere = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategorySearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCategorySetPrivate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategorySetSensData = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategorySetQuickArch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCategoryAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.splPane1.Panel1.SuspendLayout();
            this.splPane1.Panel2.SuspendLayout();
            this.splPane1.SuspendLayout();
            this.gboxFolders.SuspendLayout();
            this.gboxButtons.SuspendLayout();
            this.gboxLookup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProcesses)).BeginInit();
            this.menuProcesses.SuspendLayout();
            this.menuCategories.SuspendLayout();
            this.SuspendLayout();
            // 
            // splPane1
            // 
            resources.ApplyResources(this.splPane1, "splPane1");
            this.splPane1.Name = "splPane1";
            // 
            // splPane1.Panel1
            // 
            this.splPane1.Panel1.Controls.Add(this.gboxFolders);
            this.splPane1.Panel1.Controls.Add(this.gboxButtons);
            this.splPane1.Panel1.Controls.Add(this.gboxLookup);
            // 
            // splPane1.Panel2
            // 
            this.splPane1.Panel2.Controls.Add(this.gridProcesses);
            // 
            // gboxFolders
            // 
            resources.ApplyResources(this.gboxFolders, "gboxFolders");
            this.gboxFolders.Controls.Add(this.cbIncludeSubcats);
            this.gboxFolders.Controls.Add(this.treeCategories);
            this.gboxFolders.Name = "gboxFolders";
            this.gboxFolders.TabStop = false;
            // 
            // cbIncludeSubcats
            // 
            resources.ApplyResources(this.cbIncludeSubcats, "cbIncludeSubcats");
            this.cbIncludeSubcats.Checked = true;
            this.cbIncludeSubcats.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIncludeSubcats.Name = "cbIncludeSubcats";
            this.cbIncludeSubcats.UseVisualStyleBackColor = true;
            this.cbIncludeSubcats.CheckedChanged += new System.EventHandler(this.cbIncludeSubcats_CheckedChanged);
            // 
            // treeCategories
            // 
            this.treeCategories.AllowDrop = true;
            resources.ApplyResources(this.treeCategories, "treeCategories");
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
            // 
            // gboxButtons
            // 
            resources.ApplyResources(this.gboxButtons, "gboxButtons");
            this.gboxButtons.Controls.Add(this.btnDelete);
            this.gboxButtons.Controls.Add(this.btnNewProcess);
            this.gboxButtons.Name = "gboxButtons";
            this.gboxButtons.TabStop = false;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNewProcess
            // 
            resources.ApplyResources(this.btnNewProcess, "btnNewProcess");
            this.btnNewProcess.Name = "btnNewProcess";
            this.btnNewProcess.UseVisualStyleBackColor = true;
            this.btnNewProcess.Click += new System.EventHandler(this.btnNewProcess_Click);
            // 
            // gboxLookup
            // 
            resources.ApplyResources(this.gboxLookup, "gboxLookup");
            this.gboxLookup.Controls.Add(this.txtProcessDesc);
            this.gboxLookup.Controls.Add(this.btnFilterProcesses);
            this.gboxLookup.Controls.Add(this.lblProcessDesc);
            this.gboxLookup.Controls.Add(this.btnShowAll);
            this.gboxLookup.Name = "gboxLookup";
            this.gboxLookup.TabStop = false;
            // 
            // txtProcessDesc
            // 
            resources.ApplyResources(this.txtProcessDesc, "txtProcessDesc");
            this.txtProcessDesc.Name = "txtProcessDesc";
            // 
            // btnFilterProcesses
            // 
            resources.ApplyResources(this.btnFilterProcesses, "btnFilterProcesses");
            this.btnFilterProcesses.Name = "btnFilterProcesses";
            this.btnFilterProcesses.UseVisualStyleBackColor = true;
            this.btnFilterProcesses.Click += new System.EventHandler(this.btnFilterProcesses_Click);
            // 
            // lblProcessDesc
            // 
            resources.ApplyResources(this.lblProcessDesc, "lblProcessDesc");
            this.lblProcessDesc.Name = "lblProcessDesc";
            // 
            // btnShowAll
            // 
            resources.ApplyResources(this.btnShowAll, "btnShowAll");
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // gridProcesses
            // 
            this.gridProcesses.AllowDrop = true;
            this.gridProcesses.AllowUserToAddRows = false;
            this.gridProcesses.AllowUserToDeleteRows = false;
            this.gridProcesses.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AntiqueWhite;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridProcesses.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridProcesses.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.gridProcesses.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.wfCategory,
            this.wfImportance,
            this.wflowCategoryShortName,
            this.wfWorkflowDesc,
            this.wfDueDays,
            this.wfPrivate,
            this.wfSensData,
            this.wfQuickArch});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridProcesses.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.gridProcesses, "gridProcesses");
            this.gridProcesses.MultiSelect = false;
            this.gridProcesses.Name = "gridProcesses";
            this.gridProcesses.ReadOnly = true;
            this.gridProcesses.RowHeadersVisible = false;
            this.gridProcesses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridProcesses.TabStop = false;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "wfID";
            resources.ApplyResources(this.ID, "ID");
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            // 
            // wfCategory
            // 
            this.wfCategory.DataPropertyName = "category";
            resources.ApplyResources(this.wfCategory, "wfCategory");
            this.wfCategory.Name = "wfCategory";
            this.wfCategory.ReadOnly = true;
            // 
            // wfImportance
            // 
            this.wfImportance.DataPropertyName = "wfImportance";
            this.wfImportance.FillWeight = 20F;
            resources.ApplyResources(this.wfImportance, "wfImportance");
            this.wfImportance.Name = "wfImportance";
            this.wfImportance.ReadOnly = true;
            this.wfImportance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // wflowCategoryShortName
            // 
            this.wflowCategoryShortName.DataPropertyName = "wflowCategoryShortName";
            this.wflowCategoryShortName.FillWeight = 80F;
            resources.ApplyResources(this.wflowCategoryShortName, "wflowCategoryShortName");
            this.wflowCategoryShortName.Name = "wflowCategoryShortName";
            this.wflowCategoryShortName.ReadOnly = true;
            // 
            // wfWorkflowDesc
            // 
            this.wfWorkflowDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.wfWorkflowDesc.DataPropertyName = "wfWorkflowDesc";
            this.wfWorkflowDesc.FillWeight = 400F;
            resources.ApplyResources(this.wfWorkflowDesc, "wfWorkflowDesc");
            this.wfWorkflowDesc.Name = "wfWorkflowDesc";
            this.wfWorkflowDesc.ReadOnly = true;
            this.wfWorkflowDesc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // wfDueDays
            // 
            this.wfDueDays.DataPropertyName = "wfDueDays";
            resources.ApplyResources(this.wfDueDays, "wfDueDays");
            this.wfDueDays.Name = "wfDueDays";
            this.wfDueDays.ReadOnly = true;
            // 
            // wfPrivate
            // 
            this.wfPrivate.DataPropertyName = "wfPrivate";
            this.wfPrivate.FalseValue = "false";
            this.wfPrivate.FillWeight = 40F;
            resources.ApplyResources(this.wfPrivate, "wfPrivate");
            this.wfPrivate.IndeterminateValue = "false";
            this.wfPrivate.Name = "wfPrivate";
            this.wfPrivate.ReadOnly = true;
            this.wfPrivate.TrueValue = "true";
            // 
            // wfSensData
            // 
            this.wfSensData.DataPropertyName = "wfSensData";
            this.wfSensData.FalseValue = "false";
            this.wfSensData.FillWeight = 40F;
            resources.ApplyResources(this.wfSensData, "wfSensData");
            this.wfSensData.IndeterminateValue = "false";
            this.wfSensData.Name = "wfSensData";
            this.wfSensData.ReadOnly = true;
            this.wfSensData.TrueValue = "true";
            // 
            // wfQuickArch
            // 
            this.wfQuickArch.DataPropertyName = "wfQuickArch";
            this.wfQuickArch.FalseValue = "false";
            this.wfQuickArch.FillWeight = 40F;
            resources.ApplyResources(this.wfQuickArch, "wfQuickArch");
            this.wfQuickArch.IndeterminateValue = "false";
            this.wfQuickArch.Name = "wfQuickArch";
            this.wfQuickArch.ReadOnly = true;
            this.wfQuickArch.TrueValue = "true";
            // 
            // menuProcesses
            // 
            this.menuProcesses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProcessViewDetails,
            this.toolStripSeparator5,
            this.menuProcessCreate,
            this.toolStripSeparator3,
            this.menuProcessSetPrivate,
            this.menuProcessSetSensData,
            this.menuProcessSetQuickArch,
            this.toolStripSeparator4,
            this.menuProcessAddNew,
            this.toolStripSeparator6,
            this.menuProcessCopy,
            this.menuProcessSearch,
            this.toolStripSeparator11,
            this.menuProcessDelete,
            this.toolStripSeparator13,
            this.menuProcessImportData,
            this.menuProcessExportData,
            this.toolStripSeparator7,
            this.menuProcessPrintDocs,
            this.menuProcessSendDocs,
            this.menuProcessExportDocs});
            this.menuProcesses.Name = "menuProcesses";
            resources.ApplyResources(this.menuProcesses, "menuProcesses");
            // 
            // menuProcessViewDetails
            // 
            this.menuProcessViewDetails.Name = "menuProcessViewDetails";
            resources.ApplyResources(this.menuProcessViewDetails, "menuProcessViewDetails");
            this.menuProcessViewDetails.Click += new System.EventHandler(this.menuProcessViewDetails_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuProcessCreate
            // 
            this.menuProcessCreate.Name = "menuProcessCreate";
            resources.ApplyResources(this.menuProcessCreate, "menuProcessCreate");
            this.menuProcessCreate.Click += new System.EventHandler(this.menuProcessCreate_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuProcessSetPrivate
            // 
            this.menuProcessSetPrivate.Name = "menuProcessSetPrivate";
            resources.ApplyResources(this.menuProcessSetPrivate, "menuProcessSetPrivate");
            this.menuProcessSetPrivate.Click += new System.EventHandler(this.menuProcessSetPrivate_Click);
            // 
            // menuProcessSetSensData
            // 
            this.menuProcessSetSensData.Name = "menuProcessSetSensData";
            resources.ApplyResources(this.menuProcessSetSensData, "menuProcessSetSensData");
            this.menuProcessSetSensData.Click += new System.EventHandler(this.menuProcessSetSensData_Click);
            // 
            // menuProcessSetQuickArch
            // 
            this.menuProcessSetQuickArch.Name = "menuProcessSetQuickArch";
            resources.ApplyResources(this.menuProcessSetQuickArch, "menuProcessSetQuickArch");
            this.menuProcessSetQuickArch.Click += new System.EventHandler(this.menuProcessSetQuickArch_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuProcessAddNew
            // 
            this.menuProcessAddNew.Name = "menuProcessAddNew";
            resources.ApplyResources(this.menuProcessAddNew, "menuProcessAddNew");
            this.menuProcessAddNew.Click += new System.EventHandler(this.menuProcessAddNew_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // menuProcessCopy
            // 
            this.menuProcessCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProcessCopyFrom,
            this.toolStripSeparator12,
            this.menuProcessCopyHere,
            this.menuProcessMoveHere});
            this.menuProcessCopy.Name = "menuProcessCopy";
            resources.ApplyResources(this.menuProcessCopy, "menuProcessCopy");
            // 
            // menuProcessCopyFrom
            // 
            this.menuProcessCopyFrom.Name = "menuProcessCopyFrom";
            resources.ApplyResources(this.menuProcessCopyFrom, "menuProcessCopyFrom");
            this.menuProcessCopyFrom.Click += new System.EventHandler(this.menuProcessCopyFrom_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // menuProcessCopyHere
            // 
            this.menuProcessCopyHere.Name = "menuProcessCopyHere";
            resources.ApplyResources(this.menuProcessCopyHere, "menuProcessCopyHere");
            this.menuProcessCopyHere.Click += new System.EventHandler(this.menuProcessCopyHere_Click);
            // 
            // menuProcessMoveHere
            // 
            this.menuProcessMoveHere.Name = "menuProcessMoveHere";
            resources.ApplyResources(this.menuProcessMoveHere, "menuProcessMoveHere");
            this.menuProcessMoveHere.Click += new System.EventHandler(this.menuProcessMoveHere_Click);
            // 
            // menuProcessSearch
            // 
            this.menuProcessSearch.Name = "menuProcessSearch";
            resources.ApplyResources(this.menuProcessSearch, "menuProcessSearch");
            this.menuProcessSearch.Click += new System.EventHandler(this.menuProcessSearch_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // menuProcessDelete
            // 
            this.menuProcessDelete.Name = "menuProcessDelete";
            resources.ApplyResources(this.menuProcessDelete, "menuProcessDelete");
            this.menuProcessDelete.Click += new System.EventHandler(this.menuProcessDelete_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // menuProcessImportData
            // 
            this.menuProcessImportData.Name = "menuProcessImportData";
            resources.ApplyResources(this.menuProcessImportData, "menuProcessImportData");
            this.menuProcessImportData.Click += new System.EventHandler(this.menuProcessImportData_Click);
            // 
            // menuProcessExportData
            // 
            this.menuProcessExportData.Name = "menuProcessExportData";
            resources.ApplyResources(this.menuProcessExportData, "menuProcessExportData");
            this.menuProcessExportData.Click += new System.EventHandler(this.menuProcessExportData_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // menuProcessPrintDocs
            // 
            this.menuProcessPrintDocs.Name = "menuProcessPrintDocs";
            resources.ApplyResources(this.menuProcessPrintDocs, "menuProcessPrintDocs");
            this.menuProcessPrintDocs.Click += new System.EventHandler(this.menuProcessPrintDocs_Click);
            // 
            // menuProcessSendDocs
            // 
            this.menuProcessSendDocs.Name = "menuProcessSendDocs";
            resources.ApplyResources(this.menuProcessSendDocs, "menuProcessSendDocs");
            this.menuProcessSendDocs.Click += new System.EventHandler(this.menuProcessSendDocs_Click);
            // 
            // menuProcessExportDocs
            // 
            this.menuProcessExportDocs.Name = "menuProcessExportDocs";
            resources.ApplyResources(this.menuProcessExportDocs, "menuProcessExportDocs");
            this.menuProcessExportDocs.Click += new System.EventHandler(this.menuProcessExportDocs_Click);
            // 
            // menuCategories
            // 
            this.menuCategories.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCategoryNewWorkflow,
            this.toolStripSeparator8,
            this.menuCategoryViewDetails,
            this.menuCategoryRename,
            this.toolStripSeparator1,
            this.menuCategoryCopy,
            this.menuCategorySearch,
            this.toolStripSeparator9,
            this.menuCategorySetPrivate,
            this.menuCategorySetSensData,
            this.menuCategorySetQuickArch,
            this.toolStripSeparator2,
            this.menuCategoryAddNew,
            this.menuCategoryDelete});
            this.menuCategories.Name = "menuCategories";
            resources.ApplyResources(this.menuCategories, "menuCategories");
            // 
            // menuCategoryNewWorkflow
            // 
            this.menuCategoryNewWorkflow.Name = "menuCategoryNewWorkflow";
            resources.ApplyResources(this.menuCategoryNewWorkflow, "menuCategoryNewWorkflow");
            this.menuCategoryNewWorkflow.Click += new System.EventHandler(this.menuCategoryNewWorkflow_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // menuCategoryViewDetails
            // 
            this.menuCategoryViewDetails.Name = "menuCategoryViewDetails";
            resources.ApplyResources(this.menuCategoryViewDetails, "menuCategoryViewDetails");
            this.menuCategoryViewDetails.Click += new System.EventHandler(this.menuCategoryViewDetails_Click);
            // 
            // menuCategoryRename
            // 
            this.menuCategoryRename.Name = "menuCategoryRename";
            resources.ApplyResources(this.menuCategoryRename, "menuCategoryRename");
            this.menuCategoryRename.Click += new System.EventHandler(this.menuCategoryRename_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuCategoryCopy
            // 
            this.menuCategoryCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menucategoryCopyFrom,
            this.toolStripSeparator10,
            this.menuCategoryCopyHere,
            this.menuCategoryMoveHere});
            this.menuCategoryCopy.Name = "menuCategoryCopy";
            resources.ApplyResources(this.menuCategoryCopy, "menuCategoryCopy");
            // 
            // menucategoryCopyFrom
            // 
            this.menucategoryCopyFrom.Name = "menucategoryCopyFrom";
            resources.ApplyResources(this.menucategoryCopyFrom, "menucategoryCopyFrom");
            this.menucategoryCopyFrom.Click += new System.EventHandler(this.menucategoryCopyFrom_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // menuCategoryCopyHere
            // 
            this.menuCategoryCopyHere.Name = "menuCategoryCopyHere";
            resources.ApplyResources(this.menuCategoryCopyHere, "menuCategoryCopyHere");
            this.menuCategoryCopyHere.Click += new System.EventHandler(this.menuCategoryCopyHere_Click);
            // 
            // menuCategoryMoveHere
            // 
            this.menuCategoryMoveHere.Name = "menuCategoryMoveHere";
            resources.ApplyResources(this.menuCategoryMoveHere, "menuCategoryMoveHere");
            this.menuCategoryMoveHere.Click += new System.EventHandler(this.menuCategoryMoveHere_Click);
            // 
            // menuCategorySearch
            // 
            this.menuCategorySearch.Name = "menuCategorySearch";
            resources.ApplyResources(this.menuCategorySearch, "menuCategorySearch");
            this.menuCategorySearch.Click += new System.EventHandler(this.menuCategorySearch_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // menuCategorySetPrivate
            // 
            this.menuCategorySetPrivate.Name = "menuCategorySetPrivate";
            resources.ApplyResources(this.menuCategorySetPrivate, "menuCategorySetPrivate");
            this.menuCategorySetPrivate.Click += new System.EventHandler(this.menuCategorySetPrivate_Click);
            // 
            // menuCategorySetSensData
            // 
            this.menuCategorySetSensData.Name = "menuCategorySetSensData";
            resources.ApplyResources(this.menuCategorySetSensData, "menuCategorySetSensData");
            this.menuCategorySetSensData.Click += new System.EventHandler(this.menuCategorySetSensData_Click);
            // 
            // menuCategorySetQuickArch
            // 
            this.menuCategorySetQuickArch.Name = "menuCategorySetQuickArch";
            resources.ApplyResources(this.menuCategorySetQuickArch, "menuCategorySetQuickArch");
            this.menuCategorySetQuickArch.Click += new System.EventHandler(this.menuCategorySetQuickArch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuCategoryAddNew
            // 
            this.menuCategoryAddNew.Name = "menuCategoryAddNew";
            resources.ApplyResources(this.menuCategoryAddNew, "menuCategoryAddNew");
            this.menuCategoryAddNew.Click += new System.EventHandler(this.menuCategoryAddNew_Click);
            // 
            // menuCategoryDelete
            // 
            this.menuCategoryDelete.Name = "menuCategoryDelete";
            resources.ApplyResources(this.menuCategoryDelete, "menuCategoryDelete");
            this.menuCategoryDelete.Click += new System.EventHandler(this.menuCategoryDelete_Click);
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            // 
            // WorkflowsForm
            // 
            this.AcceptButton = this.btnFilterProcesses;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splPane1);
            this.Name = "WorkflowsForm";
            this.splPane1.Panel1.ResumeLayout(false);
            this.splPane1.Panel2.ResumeLayout(false);
            this.splPane1.ResumeLayout(false);
            this.gboxFolders.ResumeLayout(false);
            this.gboxFolders.PerformLayout();
            this.gboxButtons.ResumeLayout(false);
            this.gboxLookup.ResumeLayout(false);
            this.gboxLookup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProcesses)).EndInit();
            this.menuProcesses.ResumeLayout(false);
            this.menuCategories.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Sits between the grid and whichever DataView was loaded last. The handlers only swap its
        /// DataSource, and the grid follows through the binding.
        /// </summary>
        BindingSource bsDataSrc = new BindingSource();

        /// <summary>
        /// True when the last listing used the description filter (initial load, Filter button or
        /// the checkbox), false after Show All. Tree selections reapply the same mode, so a user
        /// who chose Show All keeps unfiltered lists while browsing categories.
        /// </summary>
        bool bFiltered = true;

        /// <summary>
        /// Attaches every runtime handler in code beyond those the designer wires: grid, tree,
        /// menus, drag-and-drop and the worker. It sets the grid to use only designer columns over
        /// bsDataSrc. The new and delete buttons are enabled only for workflow-control users.
        /// </summary>
        internal WorkflowsForm()
		{
			InitializeComponent();
            Icon = ResUtils.GetApplicationIcon();

            // Load fires only on first show; RefreshForm calls the same handler directly to reload
            // later.
            Load += new EventHandler(this.ProcessesForm_Load);
            FormClosing += new FormClosingEventHandler(this.ProcessesForm_FormClosing);

            gridProcesses.CellFormatting += new DataGridViewCellFormattingEventHandler(this.gridProcesses_CellFormatting);
            gridProcesses.DoubleClick += new EventHandler(this.gridProcesses_DoubleClick);
            gridProcesses.CellContentClick += new DataGridViewCellEventHandler(this.gridProcesses_CellContentClick);
            gridProcesses.DataError += new DataGridViewDataErrorEventHandler(gridProcesses_DataError);
            gridProcesses.SelectionChanged += new EventHandler(this.gridProcesses_SelectionChanged);
            gridProcesses.CellMouseClick += new DataGridViewCellMouseEventHandler(this.gridProcesses_CellMouseClick);
            gridProcesses.MouseClick += new MouseEventHandler(this.gridProcesses_MouseClick);

            // drag & drop
            gridProcesses.MouseDown += new MouseEventHandler(gridProcesses_MouseDown);
            gridProcesses.MouseMove += new MouseEventHandler(gridProcesses_MouseMove);
            gridProcesses.DragOver += new DragEventHandler(gridProcesses_DragOver);
            gridProcesses.DragDrop += new DragEventHandler(gridProcesses_DragDrop);

            // Columns come only from the designer; with auto-generation on, the grid would also
            // add a column for every DataView column.
            gridProcesses.AutoGenerateColumns = false;
            gridProcesses.DataSource = bsDataSrc;
            // Mono binds the grid's columns only when its DataSource is set: set it again for each new list
            bsDataSrc.DataSourceChanged += delegate
            {
                // Clearing to null first makes the next assignment a real change, since assigning
                // the same BindingSource again would not be treated as new.
                gridProcesses.DataSource = null;
                gridProcesses.DataSource = bsDataSrc;
            };

            // AfterSelect does all the loading. NodeMouseClick only forces the selection and
            // records nodeClicked, and DoubleClick opens details.
            treeCategories.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeCategories_NodeMouseClick);
            treeCategories.DoubleClick += new EventHandler(this.treeCategories_DoubleClick);
            treeCategories.AfterSelect += new TreeViewEventHandler(this.treeCategories_AfterSelect);

            // drag & drop
            treeCategories.ItemDrag += new ItemDragEventHandler(treeCategories_ItemDrag);
            treeCategories.DragOver += new DragEventHandler(treeCategories_DragOver);
            treeCategories.DragDrop += new DragEventHandler(treeCategories_DragDrop);

            // Both Opening handlers recompute enabled and checked states each time a menu opens.
            // They use current permissions and the clicked node or grid selection, so stale states
            // from an earlier opening never carry over.
            menuCategories.Opening += new System.ComponentModel.CancelEventHandler(this.menuCategories_Opening);

            menuProcesses.Opening += new System.ComponentModel.CancelEventHandler(this.menuProcesses_Opening);

            // DoWork runs the process copy off the UI thread. ProgressChanged and
            // RunWorkerCompleted come back on the UI thread, where the status bar and frames can
            // be touched.
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted +=new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            // Both buttons depend on the same workflow-control permission; the load handler checks
            // it again.
            bool bNewOk = Permissions.IsControlWorkflowUser();
            btnNewProcess.Enabled = bNewOk;
            btnDelete.Enabled = bNewOk;
		}

        /// <summary>
        /// Rebuilds the category tree, then restores the last stored category. Setting SelectedNode
        /// triggers AfterSelect, which fills the grid, so no explicit data load is needed here.
        /// bFiltered is forced back to true, so every load or refresh lists with the description
        /// filter even after Show All.
        /// </summary>
        private void ProcessesForm_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Checked again on every load or refresh, not only at construction.
                btnNewProcess.Enabled = Permissions.IsControlWorkflowUser();
                btnDelete.Enabled = Permissions.IsControlWorkflowUser();

                // the tree
                TreeUtils.BuildCategoriesTree(treeCategories, menuCategories, null);

                // get last selected category
                bFiltered = true;
                // The default is 0 when no category has been stored for this client.
                long lLastCat = ClientSettings.GetClientSettingLong("selectedCategory", 0);
                Category category = CacheDAO.GetValidCategory(lLastCat);
                // When GetValidCategory returns null for the stored ID, the first root node is
                // selected instead. If the tree has no nodes at all, nothing is selected and the
                // grid is not reloaded.
                if (category != null)
                {
                    // select node again (by Tag)
                    treeCategories.SelectedNode = TreeUtils.FindTreeNode(treeCategories.Nodes, category);
                }
                else if (treeCategories.Nodes.Count > 0)
                {
                    // select default
                    treeCategories.SelectedNode = treeCategories.Nodes[0];
                }
			}
			catch (Exception ex)
			{
                Globals.ShowError(ex);
			}
		}

        /// <summary>
        /// Central reload for a category. It remembers the category in client settings and titles
        /// the form with its full name. It then rebuilds dataSrc, applies the filter mode from
        /// bFiltered, and binds a DataView of that category alone or including all descendants when
        /// the checkbox is set. Most other handlers reload the grid by reaching this method,
        /// directly or by changing the selected node.
        /// </summary>
        private void treeCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A null selection, for example once the tree is empty, leaves the grid and dataSrc as
            // they were.
            if (treeCategories.SelectedNode == null)
                return;
            // Keeps nodeClicked in step with keyboard and programmatic selection, so menu actions
            // and new workflows target the category actually shown.
            nodeClicked = treeCategories.SelectedNode;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The node's Tag holds its Category. A null Tag gives the plain title, skips
                // storing the setting, and passes null to WorkflowsDS.
                Category category = (Category)treeCategories.SelectedNode.Tag;
                Text = LangUtils.GetResString("workflowsTitle") + (category != null ? " - " + category.FullName() : "");

                // tree node selection changed - remember this
                if (category != null)
                    belvitor.gui.settings.ClientSettings.SetClientSettingLong("selectedCategory", category.catID);

                // A new data source per selection, so clauses from the previous category never
                // stack. SetFilters or ClearFilters then adds the clauses for this one.
                dataSrc = new WorkflowsDS(category);
                if (bFiltered == true)
                    SetFilters();
                else
                    ClearFilters();

                DataView dvData = null;
                // Subcategories apply only when the box is checked and a real category is
                // selected. GetChildCatIDs supplies the ID list that GetDataList then uses instead
                // of the single category.
                if (cbIncludeSubcats.Checked == true && category != null)
                {
                    ArrayList childIDs = CacheDAO.GetChildCatIDs(category.catID, true);
                    dvData = (DataView)dataSrc.GetDataList(childIDs, true);
                }
                else
                    dvData = (DataView)dataSrc.GetDataList(true);

                // finally bind
                bsDataSrc.DataSource = dvData;

                // The cursor is reset in both the success path and the catch.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        private void ProcessesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the clause list from scratch, so repeated calls never accumulate duplicates.
        /// For example, the text "inv" adds the clause "data.wfWorkflowDesc like ?" with the
        /// parameter "%inv%", matching any description that contains inv. Empty text leaves only
        /// the parent clause.
        /// </summary>
        private void SetFilters()
        {
            // clear all filters first
            //
            dataSrc.ClearAllFilters();

            // permanent filter for no subfolders
            //
            dataSrc.AddFilterClause("data.parent is null", null);

            // process description
            //
            if (txtProcessDesc.Text.Length > 0)
                dataSrc.AddFilterClause("data.wfWorkflowDesc like ?", "%"+txtProcessDesc.Text+"%");
        }

        /// <summary>
        /// Same as SetFilters without the description clause. The parent-is-null clause stays in
        /// both modes.
        /// </summary>
        private void ClearFilters()
        {
            dataSrc.ClearAllFilters();

            // permanent filter for no subfolders
            //
            dataSrc.AddFilterClause("data.parent is null", null);
        }

        /// <summary>
        /// Maps a grid row index to its DataRow through the DataRowView the grid is bound to; every
        /// binding in this form is a DataView. Returns null for the header index -1 or any index
        /// past the last row.
        /// </summary>
        private DataRow getDataRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < gridProcesses.Rows.Count)
                return ((DataRowView)gridProcesses.Rows[rowIndex].DataBoundItem).Row;

            return null;
        }

        /// <summary>
        /// Converts the current row into a Workflow with TableUtils.ToDataObject. Returns null when
        /// there is no current row. Double-click, Copy and Search all rely on this.
        /// </summary>
        private Workflow GetSelectedWorkflow()
        {
            if (gridProcesses.CurrentRow == null)
                return null;

            DataRow row = (gridProcesses.CurrentRow != null ? getDataRow(gridProcesses.CurrentRow.Index) : null);
            if (row == null)
                return null;

            return (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
        }

        /// <summary>
        /// Opens the current workflow in its own object frame. This is also reached from a
        /// link-cell click and from the View Details menu item, which pass their own event
        /// arguments.
        /// </summary>
        private void gridProcesses_DoubleClick(object sender, System.EventArgs e)
        {
            if (gridProcesses.CurrentRow == null)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                Workflow workflow = GetSelectedWorkflow();
                if (workflow == null)
                    return;

                belvitor.gui.main.ObjectFrames.OpenObjectFrame(workflow);

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Only clicks on the description link column open the workflow. The header row (index -1)
        /// and other columns are ignored here.
        /// </summary>
        private void gridProcesses_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // for link column
            if (gridProcesses.Columns[e.ColumnIndex].Name != "wfWorkflowDesc")
                return;

            gridProcesses_DoubleClick(sender, null);
        }

        /// <summary>
        /// Turns the importance value into an image and sets tooltips on the category and
        /// description cells. Other columns are left to the grid's default formatting, because
        /// FormattingApplied stays false for them.
        /// </summary>
        private void gridProcesses_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // first of all check if value is NULL
            if (e.Value == null || e.Value == DBNull.Value)
                return;

            try
            {
                string columnName = gridProcesses.Columns[e.ColumnIndex].Name;
                DataRow row = getDataRow(e.RowIndex);
                // A Workflow is rebuilt from the row for every formatted cell, so this conversion
                // runs per visible cell on each repaint.
                Workflow workflow = (row != null ? (Workflow)TableUtils.ToDataObject(typeof(Workflow), row) : null);

                if (columnName == "wfImportance")
                {
                    // The raw cell value is cast to int and passed to GetImpImageByID as the mask.
                    // The returned image replaces e.Value for display only, and the bound data
                    // keeps the number.
                    int mask = (int)gridProcesses[e.ColumnIndex, e.RowIndex].Value;
                    e.Value = ImportanceUtils.GetImpImageByID(mask);
                    e.FormattingApplied = true;
                }
                else if (columnName == "wflowCategoryShortName")
                {
                    // The tooltip comes from the workflow's category. It is an empty string when
                    // the row or its category is missing.
                    String sTooltip = workflow != null && workflow.category != null ? workflow.category.GetTooltipText() : String.Empty;
                    gridProcesses.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = sTooltip;
                    e.FormattingApplied = true;
                }
                else if (columnName == "wfWorkflowDesc")
                {
                    String sTooltip = workflow != null ? workflow.GetTooltipText() : String.Empty;
                    gridProcesses.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = sTooltip;
                    e.FormattingApplied = true;
                }
            }
            catch (Exception ex)
            {
                // Logged rather than shown, because this handler runs for every painted cell and a
                // message box would pop up repeatedly.
                Globals.LogError(ex);
            }
        }

        /// <summary>
        /// Routes grid binding and formatting errors to the common error dialog and sets Cancel on
        /// the event.
        /// </summary>
        private void gridProcesses_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            Globals.ShowError(e.Exception);
            e.Cancel = true;
        }

        /// <summary>
        /// Reapplies the description filter to the current dataSrc and reloads the selected
        /// category, with descendants when the box is checked. It then sets bFiltered, so later
        /// tree selections keep filtering. The checkbox handler also comes through here. A node
        /// with a null category stops before rebinding.
        /// </summary>
        private void btnFilterProcesses_Click(object sender, System.EventArgs e)
		{
            try
            {
                this.Cursor = Cursors.WaitCursor;

                SetFilters();

                // filter from within selected folder
                Category category = (Category)treeCategories.SelectedNode.Tag;
                if (category == null)
                    return;

                DataView dvData = null;
                if (cbIncludeSubcats.Checked == true)
                {
                    ArrayList childIDs = CacheDAO.GetChildCatIDs(category.catID, true);
                    dvData = (DataView)dataSrc.GetDataList(childIDs, true);
                }
                else
                    dvData = (DataView)dataSrc.GetDataList(true);

                // finally bind
                bsDataSrc.DataSource = dvData;

                // Set only after a successful reload, so a failed filter leaves the previous mode
                // in place.
                bFiltered = true;

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Drops the description clause but keeps the parent clause, reloads exactly as the Filter
        /// button does, and sets bFiltered false so tree selections also list unfiltered. The text
        /// box keeps its content, which applies again on the next Filter click.
        /// </summary>
        private void btnShowAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // clear all filters except from within selected folder
                ClearFilters();

                // filter from within selected folder
                Category category = (Category)treeCategories.SelectedNode.Tag;
                if (category == null)
                    return;

                DataView dvData = null;
                if (cbIncludeSubcats.Checked == true)
                {
                    ArrayList childIDs = CacheDAO.GetChildCatIDs(category.catID, true);
                    dvData = (DataView)dataSrc.GetDataList(childIDs, true);
                }
                else
                    dvData = (DataView)dataSrc.GetDataList(true);

                // finally bind
                bsDataSrc.DataSource = dvData;

                bFiltered = false;

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        private void btnNewProcess_Click(object sender, System.EventArgs e)
        {
            // evoke same method from context menu
            menuNewEnterManually_Click(sender, e);
        }

		/// <summary>
		/// Deletes the selected workflows after confirmation. Rows are collected first; each is
		/// then deleted in the database through dataSrc and removed from the view; finally
		/// AcceptChanges commits the table once. With MultiSelect off, at most one row is selected.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            if (Globals.AskAreYouSure() == false)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                DataView dv = (DataView)bsDataSrc.DataSource;
                // Grid indices map straight into the DataView because the grid shows the view in
                // order. Collecting DataRowViews first avoids enumerating SelectedRows while
                // deletions change it.
                ArrayList alRows = new ArrayList();
                foreach (DataGridViewRow dgRow in gridProcesses.SelectedRows)
                    alRows.Add(dv[dgRow.Index]);
                foreach (DataRowView row in alRows)
                {
                    // The object to delete is fetched again by wfID through BaseDAO rather than
                    // converted from the row.
                    dataSrc.DeleteData(BaseDAO.GetDataByID(typeof(Workflow), (long)row["wfID"]));
                    row.Delete(); // does a remove from DataTable
                }

                // commit all
                dv.Table.AcceptChanges(); // without acceptChanges too long time amounts...

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
		}

        private void gridProcesses_SelectionChanged(object sender, EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;
        }

        /// <summary>
        /// Shared creation path for the button and both Add menus. It opens NewWorkflowDialog for
        /// the selected category, and a non-null DataObj means the dialog produced a workflow. The
        /// workflow is saved first, then its groups are created and elements inherited from the
        /// category. The list is reloaded and the new row selected by wfID through the ID column,
        /// and finally the workflow opens in its frame.
        /// </summary>
        private void menuNewEnterManually_Click(object sender, System.EventArgs e)
        {
            try
            {
                Category cat = (Category)treeCategories.SelectedNode.Tag;

                NewWorkflowDialog dlg = new NewWorkflowDialog(cat);
                dlg.ShowDialog(this);
                Workflow workflow = (Workflow)dlg.DataObj;

                if (workflow != null)
                {
                    // Before any category selection dataSrc is null. The workflow is then neither
                    // saved nor listed here, only opened.
                    if (dataSrc != null)
                    {
                        // save first
                        dataSrc.SaveData(workflow);

                        dlg.CreateWorkflowGroups(workflow);

                        // inherit categories above
                        WorkflowsDS.CopyCategoryElementsToWorkflow(cat, workflow);

                        // refresh treeview list
                        treeCategories_AfterSelect(sender, null);

                        // select freshly inserted row
                        FormUtils.SelectDataGridViewRow(gridProcesses, "ID", workflow.wfID);
                    }

                    // open the new workflow
                    belvitor.gui.main.ObjectFrames.OpenObjectFrame(workflow);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Makes every click, including a right-click, select the node, so the context menu and
        /// grid reflect the clicked category. A click on the node already recorded skips
        /// reselecting, avoiding a second reload. nodeClicked is updated even when selecting
        /// throws.
        /// </summary>
        private void treeCategories_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (nodeClicked != e.Node)
                    treeCategories.SelectedNode = e.Node;
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }

            nodeClicked = e.Node;
        }

        /// <summary>
        /// Double-click opens the clicked category's details, the same as the menu item.
        /// </summary>
        private void treeCategories_DoubleClick(object sender, EventArgs e)
        {
            menuCategoryViewDetails_Click(sender, e);
        }

        /// <summary>
        /// Enables category menu items from three permissions and the clicked node. The private,
        /// sensitive-data and quick-archive toggles also need a parent ID, so they stay disabled on
        /// root categories, where catParentID is null. The paste items additionally need an object
        /// on the copy clipboard.
        /// </summary>
        private void menuCategories_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Before any node is clicked, category is null, and every item that needs one is
                // disabled and unchecked.
                Category category = (nodeClicked != null ? (Category)nodeClicked.Tag : null);
                long? catParentID = (category != null ? category.catParentID : (long?)null);

                bool bControlCategoryUser = Permissions.IsControlCategoryUser();
                bool bEditCategoryUser = Permissions.IsEditCategoryUser();
                bool bControlWorkflowUser = Permissions.IsControlWorkflowUser();

                // enable/disable special folder menu items
                menuCategoryNewWorkflow.Enabled = (bControlWorkflowUser == true && category != null);
                menuCategoryViewDetails.Enabled = (category != null);
                menuCategoryRename.Enabled = (bEditCategoryUser == true && category != null);
                menuCategorySetPrivate.Enabled = (bControlCategoryUser == true && category != null && catParentID.HasValue);
                menuCategorySetSensData.Enabled = (bControlCategoryUser == true && category != null && catParentID.HasValue);
                menuCategorySetQuickArch.Enabled = (bControlCategoryUser == true && category != null && catParentID.HasValue);
                menuCategoryAddNew.Enabled = (bControlCategoryUser == true);
                // allow deleting the root category - tree then will be empty
                menuCategoryDelete.Enabled = (bControlCategoryUser == true && category != null);

                // checks
                menuCategorySetPrivate.Checked = (category != null && category.catPrivate);
                menuCategorySetSensData.Checked = (category != null && category.catSensData);
                menuCategorySetQuickArch.Checked = (category != null && category.catQuickArch);

                // A non-null clipboard object enables Copy Here and Move Here; a null result
                // leaves both disabled.
                object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
                menucategoryCopyFrom.Enabled = (bControlCategoryUser == true && category != null);
                menuCategoryCopyHere.Enabled = (bControlCategoryUser == true && category != null && obj != null);
                menuCategoryMoveHere.Enabled = (bControlCategoryUser == true && category != null && obj != null);

                menuCategorySearch.Enabled = (category != null);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Selects the right-clicked node first. AfterSelect then rebuilds dataSrc for that
        /// category before the dialog opens, so the new workflow is saved against, and listed in,
        /// the category the user clicked.
        /// </summary>
        private void menuCategoryNewWorkflow_Click(object sender, System.EventArgs e)
        {
            try
            {
                treeCategories.SelectedNode = nodeClicked;
                menuNewEnterManually_Click(sender, e);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the clicked node's category in an object frame, as the tree double-click does.
        /// </summary>
        private void menuCategoryViewDetails_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Category category = (Category)nodeClicked.Tag;
                belvitor.gui.main.ObjectFrames.OpenObjectFrame(category);

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// After an OK result, the node text is re-read from the same Category object that was
        /// passed to the dialog, so its ToString value shows the new name. Any other result leaves
        /// the node unchanged.
        /// </summary>
        private void menuCategoryRename_Click(object sender, EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                Category category = (Category)nodeClicked.Tag;
                RenameCategoryDialog form = new RenameCategoryDialog(category);
                if (form.ShowDialog(this) == DialogResult.OK)
                    nodeClicked.Text = category.ToString();
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Rejects empty or whitespace-only text and supplies the categoryNameMandatory message for
        /// the input box.
        /// </summary>
        void inputBox_Validating(object sender, InputBoxValidatingArgs e)
        {
            if (e.Text.Trim().Length == 0)
            {
                e.Cancel = true;
                e.Message = LangUtils.GetResString("categoryNameMandatory");
            }
        }

        /// <summary>
        /// Toggles catPrivate on the clicked category and stores the change through PrivacyDS.
        /// Turning private on forces quick archive on, while turning it off leaves quick archive as
        /// it is. Example: private false and quick archive false become true and true after one
        /// click; a second click gives private false and quick archive still true.
        /// </summary>
        private void menuCategorySetPrivate_Click(object sender, System.EventArgs e)
		{
			if (nodeClicked == null)
				return;

			try
			{
				Category category = (Category)nodeClicked.Tag;

				// toggle
				category.catPrivate = !category.catPrivate;
                if (category.catPrivate == true)
                    category.catQuickArch = true;  // must be true for each free object

                // The PrivacyOp value names the flags the operation concerns, and all three
                // current flag values are passed along with it.
                PrivacyDS.SetPrivacyForCategory(category, PrivacyOp.FLAG_PRIVATE_AND_ARCH, category.catPrivate, category.catSensData, category.catQuickArch);
            }
			catch (Exception ex)
			{
                Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Same pattern as the private toggle, for the sensitive-data flag. Switching it on also
		/// sets quick archive, and switching it off leaves quick archive unchanged.
		/// </summary>
		private void menuCategorySetSensData_Click(object sender, System.EventArgs e)
		{
			if (nodeClicked == null)
				return;

			try
			{
				Category category = (Category)nodeClicked.Tag;

				// toggle
				category.catSensData = !category.catSensData;
                if (category.catSensData == true)
                    category.catQuickArch = true;  // must be true for each free object

                PrivacyDS.SetPrivacyForCategory(category, PrivacyOp.FLAG_SENS_DATA_AND_ARCH, category.catPrivate, category.catSensData, category.catQuickArch);
            }
			catch (Exception ex)
			{
                Globals.ShowError(ex);
			}
		}

        /// <summary>
        /// Toggles only quick archive. No other flag is changed, and the new value is stored with
        /// FLAG_QUICK_ARCH.
        /// </summary>
        private void menuCategorySetQuickArch_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                Category category = (Category)nodeClicked.Tag;

                // toggle
                category.catQuickArch = !category.catQuickArch;

                PrivacyDS.SetPrivacyForCategory(category, PrivacyOp.FLAG_QUICK_ARCH, category.catPrivate, category.catSensData, category.catQuickArch);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Creates a child of the clicked category. A null category from the dialog means nothing
        /// was created. CacheDAO registration must succeed first; a false result raises the
        /// categoryNoMoreAllowed message before anything else happens. Elements are then copied
        /// from the parent, and a new tree node is appended. Selecting that node triggers
        /// AfterSelect, which stores it as the last category and lists its workflows.
        /// </summary>
        private void menuCategoryAddNew_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                Category parent = (Category)nodeClicked.Tag;
                NewCategoryDialog newForm = new NewCategoryDialog(parent);
                newForm.ShowDialog(this);
                Category newCategory = newForm.Category;

                if (newCategory != null)
                {
                    // needed to be done before adding to database
                    if (CacheDAO.AddNewCategory(newCategory) == false)
                        throw new Exception(LangUtils.GetResString("categoryNoMoreAllowed"));

                    // groups and bands get inherited from parent
                    CategoriesDS.CopyParentElementsToCategory(parent, newCategory);

                    // The image keys name entries set on imgListTree in InitializeComponent. The
                    // category menu is attached so right-clicks on the new node behave like on the
                    // others.
                    TreeNode childNode = new TreeNode(newCategory.ToString());
                    childNode.ImageKey = "folder";
                    childNode.SelectedImageKey = "selected1";
                    childNode.Tag = newCategory;
                    childNode.ContextMenuStrip = menuCategories;
                    nodeClicked.Nodes.Add(childNode);

                    // for visible effect
                    if (!nodeClicked.IsExpanded)
                        nodeClicked.Expand();

                    // select and thus refresh
                    treeCategories.SelectedNode = childNode;
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Deletes the clicked category in the database, marks it removed in the cache, removes its
        /// node and clears nodeClicked. When a parent exists it is selected, which reloads the grid
        /// for it.
        /// </summary>
        private void menuCategoryDelete_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null || Globals.AskAreYouSure() == false)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                Category category = (Category)nodeClicked.Tag;

                DeleteDS.DeleteCategory(category);

                // flag this as deleted on cache
                CacheDAO.RemoveCategory(category);

                // select parent and then remove this child
                TreeNode parentNode = nodeClicked.Parent;
                nodeClicked.Remove();
                // Cleared so later category actions cannot target the removed node.
                nodeClicked = null;

                this.Cursor = Cursors.Default;

                if (parentNode != null)
                    treeCategories.SelectedNode = parentNode;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Any button click selects the clicked row and makes that cell current, so menu actions
        /// apply to the row under the pointer. The menu position is the cell's display origin plus
        /// e.Location, which is relative to the cell. For example, a cell at (200,40) clicked at
        /// (15,8) inside it shows the menu at (215,48) in grid coordinates.
        /// </summary>
        private void gridProcesses_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            try
            {
                gridProcesses.Rows[e.RowIndex].Selected = true;
                gridProcesses.CurrentCell = gridProcesses[e.ColumnIndex, e.RowIndex];

                // popup context menu at mouse position
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // Get the bounding rectangle of the cell
                    Point pt = gridProcesses.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true).Location;
                    pt.X += e.Location.X;
                    pt.Y += e.Location.Y;
                    // Show the context menu
                    menuProcesses.Show(gridProcesses, pt);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Shows the process menu at the pointer for right-clicks on the grid control, including
        /// empty space below the last row.
        /// </summary>
        private void gridProcesses_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // popup context menu at mouse position
                if (e.Button == MouseButtons.Right)
                    menuProcesses.Show(gridProcesses, e.Location);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts with everything disabled and unchecked, then enables items by permission. Add and
        /// Copy depend only on workflow-control rights, and the paste items also need a clipboard
        /// object. The row-specific items require exactly one selected row, and the three check
        /// marks come from that row's flag cells.
        /// </summary>
        private void menuProcesses_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                bool bControlWorkflowUser = Permissions.IsControlWorkflowUser();
                bool fProcessWorkflowsUser = Permissions.IsEditWorkflowUser();

                // disable all
                menuProcessViewDetails.Enabled = false;
                menuProcessCreate.Enabled = false;
                menuProcessSetPrivate.Enabled = false;
                menuProcessSetSensData.Enabled = false;
                menuProcessSetQuickArch.Enabled = false;
                menuProcessAddNew.Enabled = bControlWorkflowUser;
                menuProcessDelete.Enabled = false;

                // uncheck all
                menuProcessSetPrivate.Checked = false;
                menuProcessSetSensData.Checked = false;
                menuProcessSetQuickArch.Checked = false;

                menuProcessImportData.Enabled = false;
                menuProcessExportData.Enabled = false;
                menuProcessPrintDocs.Enabled = false;
                menuProcessSendDocs.Enabled = false;
                menuProcessExportDocs.Enabled = false;

                object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
                menuProcessCopyFrom.Enabled = bControlWorkflowUser;
                menuProcessCopyHere.Enabled = (bControlWorkflowUser == true && obj != null);
                menuProcessMoveHere.Enabled = (bControlWorkflowUser == true && obj != null);
                menuProcessSearch.Enabled = (gridProcesses.SelectedRows.Count == 1);

                // if only one has been selected
                if (gridProcesses.SelectedRows.Count == 1)
				{
					menuProcessViewDetails.Enabled = true;
                    // Creating a process needs process-control rights, not workflow rights.
                    menuProcessCreate.Enabled = Permissions.IsControlProcessUser();

                    menuProcessSetPrivate.Enabled = bControlWorkflowUser;
					menuProcessSetSensData.Enabled = bControlWorkflowUser;
					menuProcessSetQuickArch.Enabled = bControlWorkflowUser;
					menuProcessDelete.Enabled = bControlWorkflowUser;

                    // Import, export, print and send use edit-workflow rights.
                    menuProcessImportData.Enabled = fProcessWorkflowsUser;
                    menuProcessExportData.Enabled = fProcessWorkflowsUser;
                    menuProcessPrintDocs.Enabled = fProcessWorkflowsUser;
                    menuProcessSendDocs.Enabled = fProcessWorkflowsUser;
                    menuProcessExportDocs.Enabled = fProcessWorkflowsUser;

					// attention: row collection and cells collection are 2 different things...
					menuProcessSetPrivate.Checked = (bool)gridProcesses.SelectedRows[0].Cells["wfPrivate"].Value;
					menuProcessSetSensData.Checked = (bool)gridProcesses.SelectedRows[0].Cells["wfSensData"].Value;
					menuProcessSetQuickArch.Checked = (bool)gridProcesses.SelectedRows[0].Cells["wfQuickArch"].Value;
				}
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Same as double-clicking the row.
        /// </summary>
        private void menuProcessViewDetails_Click(object sender, System.EventArgs e)
        {
            gridProcesses_DoubleClick(sender, e);
        }

        /// <summary>
        /// Toggles wfPrivate directly in the bound DataRow, so the grid shows the change at once.
        /// When private turns on, wfQuickArch is forced on as well. The change is then stored
        /// through PrivacyDS, using a Workflow rebuilt from the edited row. Rows are handled one at
        /// a time, and a null row ends the loop.
        /// </summary>
        private void menuProcessSetPrivate_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow dgRow in gridProcesses.SelectedRows)
                {
                    DataRow row = getDataRow(dgRow.Index);
                    if (row == null)
                        return;

                    // toggle
                    row.BeginEdit();
                    row["wfPrivate"] = !(bool)row["wfPrivate"];
                    if ((bool)row["wfPrivate"] == true)
                        row["wfQuickArch"] = true;
                    row.EndEdit();

                    // update this process single
                    Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                    PrivacyDS.SetPrivacyForWorkflow(workflow, PrivacyOp.FLAG_PRIVATE_AND_ARCH, workflow.wfPrivate, workflow.wfSensData, workflow.wfQuickArch);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Same as the private toggle, for wfSensData. Turning it on also sets wfQuickArch in the
        /// row before storing.
        /// </summary>
        private void menuProcessSetSensData_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow dgRow in gridProcesses.SelectedRows)
                {
                    DataRow row = getDataRow(dgRow.Index);
                    if (row == null)
                        return;

                    // toggle
                    row.BeginEdit();
                    row["wfSensData"] = !(bool)row["wfSensData"];
                    if ((bool)row["wfSensData"] == true)
                        row["wfQuickArch"] = true;
                    row.EndEdit();

                    // update this process single
                    Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                    PrivacyDS.SetPrivacyForWorkflow(workflow, PrivacyOp.FLAG_SENS_DATA_AND_ARCH, workflow.wfPrivate, workflow.wfSensData, workflow.wfQuickArch);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Only the store call is inside try. If it fails, the cell is flipped back so the grid
        /// matches what is stored, the error is shown, and any remaining selected rows are skipped.
        /// </summary>
        private void menuProcessSetQuickArch_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow dgRow in gridProcesses.SelectedRows)
            {
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                // toggle
                row.BeginEdit();
                row["wfQuickArch"] = !(bool)row["wfQuickArch"];
                row.EndEdit();

                // update this process single
                try
                {
                    Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                    PrivacyDS.SetPrivacyForWorkflow(workflow, PrivacyOp.FLAG_QUICK_ARCH, workflow.wfPrivate, workflow.wfSensData, workflow.wfQuickArch);
                }
                catch (Exception ex)
                {
                    // toggle back
                    row["wfQuickArch"] = !(bool)row["wfQuickArch"];
                    Globals.ShowError(ex);
                    return;
                }
            }
        }

        private void menuProcessAddNew_Click(object sender, System.EventArgs e)
        {
            // evoke same method from context menu
            menuNewEnterManually_Click(sender, e);
        }

        /// <summary>
        /// Uses the same confirmation and deletion as the Delete button.
        /// </summary>
        private void menuProcessDelete_Click(object sender, EventArgs e)
        {
            btnDelete_Click(sender, e);
        }

        /// <summary>
        /// Bundles the category, workflow and description for the background copy, since
        /// RunWorkerAsync takes a single argument object.
        /// </summary>
        private class WorkerData
        {
            internal Category category;
            internal Workflow workflow;
            internal string sProcDesc;
            internal WorkerData(Category category, Workflow workflow, string sProcDesc)
            {
                this.category = category;
                this.workflow = workflow;
                this.sProcDesc = sProcDesc;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It copies the workflow into a new process in the category
        /// with the chosen description, and passes the worker so the copy can report progress. An
        /// exception here reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Category category = ((WorkerData)e.Argument).category;
            Workflow workflow = ((WorkerData)e.Argument).workflow;

            Process process = ProcessesDS.CopyWorkflowToProcess(workflow, category, ((WorkerData)e.Argument).sProcDesc, worker);

            e.Result = process;
        }

        /// <summary>
        /// Raised on the UI thread; it forwards the percentage to the status bar.
        /// </summary>
        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Globals.ShowStatusProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Back on the UI thread, it resets the wait cursor set in menuProcessCreate_Click. It then
        /// shows an error, stops on cancellation, or opens the new process. The early return
        /// matters, because reading e.Result after an error would throw.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;

            if (e.Cancelled == true || e.Error != null)
            {
                if (e.Error != null)
                    Globals.ShowError(e.Error);

                return;
            }

            try
            {
                Process process = (Process)e.Result;
                if (process != null)
                    belvitor.gui.main.ObjectFrames.OpenObjectFrame(process);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Prepares the copy on the UI thread, then hands it to the worker. It refuses to start
        /// while the worker is busy. It reads the selected category and the first selected workflow
        /// row, loads the workflow's valid groups into wfGrID, and asks for the process
        /// description; a null description means the user cancelled.
        /// </summary>
        private void menuProcessCreate_Click(object sender, System.EventArgs e)
        {
            if (treeCategories.SelectedNode == null || gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                // RunWorkerAsync would throw on a busy worker, so a localized message is raised
                // here instead.
                if (worker.IsBusy == true)
                    throw new Exception(LangUtils.GetResString("workerBusy"));

                Category category = (Category)treeCategories.SelectedNode.Tag;
                if (category == null)
                    return;

                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                if (workflow == null)
                    return;
                // Groups are loaded before the background thread starts, so the copy receives them
                // together with the workflow.
                workflow.wfGrID = WorkflowsDAO.GetValidWorkflowGroups(workflow.wfID);
                string sProcDesc = ProcessesDS.AskProcessDesc(workflow);
                if (sProcDesc == null)
                    return;

                // Reset in RunWorkerCompleted, not in this method, since the work continues after
                // this handler returns.
                this.Cursor = Cursors.WaitCursor;

                // do work (async)
                WorkerData data = new WorkerData(category, workflow, sProcDesc);
                worker.RunWorkerAsync(data);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Wraps the first selected workflow in a WorkflowCustomDataDS and opens the import dialog
        /// modally. This local dataSrc shadows the form field, which stays untouched, and the grid
        /// is not reloaded afterwards.
        /// </summary>
        private void menuProcessImportData_Click(object sender, System.EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                IBaseDS dataSrc = new WorkflowCustomDataDS(workflow);

                ImportDataDialog dlg = new ImportDataDialog(dataSrc);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Same as import, with the export dialog over the workflow's custom data.
        /// </summary>
        private void menuProcessExportData_Click(object sender, System.EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);
                IBaseDS dataSrc = new WorkflowCustomDataDS(workflow);

                ExportDataDialog dlg = new ExportDataDialog(dataSrc);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the print dialog for the workflow in the first selected row.
        /// </summary>
        private void menuProcessPrintDocs_Click(object sender, System.EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);

                PrintDocsDialog dlg = new PrintDocsDialog(workflow);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the send dialog for the workflow in the first selected row.
        /// </summary>
        private void menuProcessSendDocs_Click(object sender, System.EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);

                SendDocsDialog dlg = new SendDocsDialog(workflow);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the document export dialog for the workflow in the first selected row.
        /// </summary>
        private void menuProcessExportDocs_Click(object sender, EventArgs e)
        {
            if (gridProcesses.SelectedRows.Count == 0)
                return;

            try
            {
                DataGridViewRow dgRow = gridProcesses.SelectedRows[0];
                DataRow row = getDataRow(dgRow.Index);
                if (row == null)
                    return;

                Workflow workflow = (Workflow)TableUtils.ToDataObject(typeof(Workflow), row);

                ExportDocsDialog dlg = new ExportDocsDialog(workflow);
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Toggling the box reruns the Filter button path. That also switches description filtering
        /// back on, because it sets bFiltered to true.
        /// </summary>
        private void cbIncludeSubcats_CheckedChanged(object sender, EventArgs e)
        {
            btnFilterProcesses_Click(sender, e);
        }

        /// <summary>
        /// Puts the clicked node's Tag, a Category, on the copy clipboard.
        /// </summary>
        private void menucategoryCopyFrom_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                // copy selected object
                object obj = nodeClicked.Tag;
                CopyPasteUtils.CopyObject(obj);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Pastes the clipboard object into the clicked category. A Process becomes a new workflow
        /// through CopyProcessToWorkflow, and a Workflow is copied with ClipCopyDS; any other type
        /// is not pasted, but the refresh still runs. The category is stored as selected before
        /// RefreshForm, so the rebuilt tree shows it.
        /// </summary>
        private void menuCategoryCopyHere_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
                if (obj == null)
                    return;

                Category category = (Category)nodeClicked.Tag;

                if (obj is Process)
                    WorkflowsDS.CopyProcessToWorkflow((Process)obj, category, null);
                else if (obj is Workflow)
                    ClipCopyDS.CopyObject((Workflow)obj, category);

                // select in tree this category
                ClientSettings.SetClientSettingLong("selectedCategory", category.catID);

                // needed to refresh
                RefreshForm();
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Same as Copy Here, except that a Workflow is moved with ClipMoveDS. A Process still goes
        /// through CopyProcessToWorkflow, so it is copied, not moved.
        /// </summary>
        private void menuCategoryMoveHere_Click(object sender, System.EventArgs e)
        {
            if (nodeClicked == null)
                return;

            try
            {
                object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
                if (obj == null)
                    return;

                Category category = (Category)nodeClicked.Tag;

                if (obj is Process)
                    WorkflowsDS.CopyProcessToWorkflow((Process)obj, category, null);
                else if (obj is Workflow)
                    ClipMoveDS.MoveObject((Workflow)obj, category);

                // select in tree this category
                ClientSettings.SetClientSettingLong("selectedCategory", category.catID);

                // needed to refresh
                RefreshForm();
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens a search frame scoped to the clicked category, or with null when no category node
        /// has been clicked.
        /// </summary>
        private void menuCategorySearch_Click(object sender, EventArgs e)
        {
            try
            {
                // pass selected object
                Category category = (nodeClicked != null && nodeClicked.Tag is Category ? (Category)nodeClicked.Tag : null);
                belvitor.gui.main.ObjectFrames.OpenObjectFrame(ObjTypes.SEARCH, category);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Puts the current row's Workflow on the clipboard; with no current row, null is passed.
        /// </summary>
        private void menuProcessCopyFrom_Click(object sender, System.EventArgs e)
        {
            try
            {
                // copy selected object
                object obj = GetSelectedWorkflow();
                CopyPasteUtils.CopyObject(obj);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Pasting from the process menu targets nodeClicked's category, not the grid row.
        /// </summary>
        private void menuProcessCopyHere_Click(object sender, System.EventArgs e)
        {
            menuCategoryCopyHere_Click(sender, e);
        }

        /// <summary>
        /// Moves into nodeClicked's category, exactly as the category menu's Move Here does.
        /// </summary>
        private void menuProcessMoveHere_Click(object sender, System.EventArgs e)
        {
            menuCategoryMoveHere_Click(sender, e);
        }

        /// <summary>
        /// Opens a search frame for the current row's workflow; nothing happens when no row is
        /// current.
        /// </summary>
        private void menuProcessSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // pass selected object
                Workflow workflow = GetSelectedWorkflow();
                if (workflow == null)
                    return;
                belvitor.gui.main.ObjectFrames.OpenObjectFrame(ObjTypes.SEARCH, workflow);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Starting a tree drag puts the node's Tag on the copy clipboard before DoDragDrop,
        /// because DragOver and DragDrop read the clipboard object, not e.Data. Only
        /// category-control users can start one.
        /// </summary>
        private void treeCategories_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                Object obj = ((TreeNode)e.Item).Tag;

                // valid selection, also copy it to clipboard
                bool bControlCategoriesUser = Permissions.IsControlCategoryUser();
                if (obj == null || bControlCategoriesUser == false)
                    return;

                CopyPasteUtils.CopyObject(obj);
                DoDragDrop(obj, DragDropEffects.Copy | DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Chooses the effect from the clipboard object. When Ctrl is held (KeyState bit 8) and
        /// Copy is allowed, the effect is Copy; otherwise it is Move if allowed. For example, with
        /// both effects allowed, dragging with Ctrl copies and without Ctrl moves. With no
        /// clipboard object the drop is refused.
        /// </summary>
        private void treeCategories_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                Object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();

                if (obj != null)
                {
                    if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                        e.Effect = DragDropEffects.Copy;
                    else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                        e.Effect = DragDropEffects.Move;
                }
                else
                    e.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Targets the node that GetNodeAtPosition finds at the drop point (e.X and e.Y are screen
        /// coordinates), and falls back to nodeClicked when none is found. A Copy effect copies;
        /// any other effect moves a Workflow, while a Process is copied either way. The target is
        /// then stored as selected and the form refreshed.
        /// </summary>
        private void treeCategories_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Object obj = CopyPasteUtils.GetClipObjectProcessOrWorkflow();
                if (obj == null)
                    return;

                TreeNode node = TreeUtils.GetNodeAtPosition(treeCategories, e.X, e.Y);
                Category category = (node != null ? (Category)node.Tag : null);

                if (category == null)
                    category = (nodeClicked != null ? (Category)nodeClicked.Tag : null);
                if (category == null)
                    return;

                if (e.Effect == DragDropEffects.Copy)
                {
                    if (obj is Process)
                        WorkflowsDS.CopyProcessToWorkflow((Process)obj, category, null);
                    else if (obj is Workflow)
                        ClipCopyDS.CopyObject((Workflow)obj, category);
                }
                else
                {
                    if (obj is Process)
                        WorkflowsDS.CopyProcessToWorkflow((Process)obj, category, null);
                    else if (obj is Workflow)
                        ClipMoveDS.MoveObject((Workflow)obj, category);
                }

                // select in tree this category
                ClientSettings.SetClientSettingLong("selectedCategory", category.catID);

                // needed to refresh
                RefreshForm();
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// A left press on a row captures that row's Workflow and a DragSize rectangle centered on
        /// the press point; anything else leaves dragRect empty, so no drag starts. Example: with
        /// DragSize 4x4, a press at (100,50) gives a rectangle at (98,48) of size 4x4.
        /// </summary>
        private void gridProcesses_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            dragObj = null;
            dragRect = Rectangle.Empty;

            try
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    DataGridView.HitTestInfo hti = gridProcesses.HitTest(e.X, e.Y);
                    if (hti != null && hti.RowIndex >= 0)
                    {
                        DataRow row = getDataRow(hti.RowIndex);

                        // Only workflow-control users can start dragging from the grid.
                        bool bControlProcessWorkflowsUser = Permissions.IsControlWorkflowUser();
                        if (row == null || bControlProcessWorkflowsUser == false)
                            return;

                        // remember dargged object
                        dragObj = (Object)TableUtils.ToDataObject(typeof(Workflow), row);
                        if (dragObj == null)
                            return;

                        // Remember the point where the mouse down occurred.
                        // The DragSize indicates the size that the mouse can move before a drag event should be started.
                        Size dragSize = SystemInformation.DragSize;

                        // Create a rectangle using the DragSize, with the mouse position being
                        // at the center of the rectangle.
                        dragRect = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Starts the drag once the pointer, with the left button still held, leaves dragRect. With
        /// the example rectangle, x values 98 to 101 stay inside, so moving to (101,50) does
        /// nothing and moving to (103,50) starts the drag. The object goes on the clipboard first
        /// because the drop handlers read it from there.
        /// </summary>
        private void gridProcesses_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left && dragRect != Rectangle.Empty && dragRect.Contains(e.X, e.Y) == false)
                {
                    Object obj = dragObj;

                    CopyPasteUtils.CopyObject(obj);
                    DoDragDrop(obj, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// The grid accepts drags with the same effect rules as the tree.
        /// </summary>
        private void gridProcesses_DragOver(object sender, DragEventArgs e)
        {
            treeCategories_DragOver(sender, e);
        }

        /// <summary>
        /// Drops on the grid use the tree's target choice: the node found at the drop point, or
        /// else nodeClicked's category.
        /// </summary>
        private void gridProcesses_DragDrop(object sender, DragEventArgs e)
        {
            treeCategories_DragDrop(sender, e);
        }
	}
}
