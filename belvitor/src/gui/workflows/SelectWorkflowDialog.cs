/*
 * A dialog for picking a workflow template, with a category tree beside a list of templates. On
 * load the tree is built around the category given to the constructor. Each tree selection (or
 * toggle of the subcategory checkbox) reruns the template query for the logged-in user's groups
 * and the chosen categories, then refills the list, keeping each Workflow in its item's Tag. OK
 * closes only when an item is selected. Callers then read IsCanceled and SelectedWorkflow.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.db.dao;

using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.workflows
{
    internal class SelectWorkflowDialog : Form
    {
        /// <summary>
        /// Category the tree is built around; 0 when the constructor received null, and that 0 is
        /// still passed to GetValidCategory.
        /// </summary>
        private long lCatID;
        /// <summary>
        /// Starts true so that closing by the window frame or Escape reads as canceled; only
        /// btnOk_Click sets it false.
        /// </summary>
        private bool bCanceled = true;
        private TreeNode nodeClicked;

        private System.ComponentModel.IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private ContextMenuStrip menuDocuments;
        private ToolStripMenuItem menuDocumentOpen;
        private GroupBox gboxCategories;
        private TreeView treeCategories;
        private ContextMenuStrip menuCategories;
        private ImageList imgListTree;
        private CheckBox cbIncludeSubcats;
        private Splitter splitter1;
        private Panel pnlButtons;
        private Splitter splitter2;
        private GroupBox gboxTemplates;
        private ListView lstTemplates;
        private ColumnHeader wfWorkflowDesc;
        private ColumnHeader wfCategory;
        private ColumnHeader wfDueDays;

        internal SelectWorkflowDialog(Category cat)
        {
            lCatID = (cat != null)? cat.catID: 0;

            InitializeComponent();
            this.Icon = ResUtils.GetApplicationIcon();

            this.Load += new EventHandler(SelectTemplateDialog_Load);
            this.treeCategories.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeCategories_NodeMouseClick);
            this.treeCategories.AfterSelect += new TreeViewEventHandler(treeCategories_AfterSelect);
            this.menuCategories.Opening += new System.ComponentModel.CancelEventHandler(menuCategories_Opening);
            this.menuDocuments.Opening += new System.ComponentModel.CancelEventHandler(menuDocuments_Opening);
        }

        private void SelectTemplateDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure here is shown to the user rather than thrown, so the dialog still
                // opens, with an empty tree.
                TreeUtils.BuildCategoriesTree(this.treeCategories, this.menuCategories, CacheDAO.GetValidCategory(lCatID));
            }
            catch(Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        private void treeCategories_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.nodeClicked = e.Node;
        }

        private void treeCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reads the tree's SelectedNode rather than the event args because
            // cbIncludeSubcats_CheckedChanged calls this with null args.
            if (this.treeCategories.SelectedNode == null) return;

            try
            {
                long catID = ((Category)this.treeCategories.SelectedNode.Tag).catID;
                User loggeduser = CacheDAO.GetUserByID(Globals.loggedUserID);
                lstTemplates.Items.Clear();
                // The list is already cleared, so a user with no groups, or no cached user, is
                // left with an empty list.
                if (loggeduser == null || loggeduser.usGrID.Count == 0) return;

                string usGrIDs = StringUtils.ListToString(loggeduser.usGrID);
                string catIDs = catID.ToString();

                // Checked, the filter becomes the joined IDs from GetChildCatIDs(catID, true)
                // instead of just the selected ID; unchecked with node 7 selected, catIDs is "7".
                if (this.cbIncludeSubcats.Checked)
                {
                    ArrayList childIDs = CacheDAO.GetChildCatIDs(catID, true);
                    catIDs = StringUtils.ListToString(childIDs);
                }

                ArrayList workflows = WorkflowsDAO.GetWorkflowTemplates(usGrIDs, catIDs);

                lstTemplates.Items.Clear();
                foreach(Workflow wf in workflows)
                {
                    string [] s = new string[3];
                    s[0] = wf.wfWorkflowDesc;
                    s[1] = (wf.category != null) ? wf.category.catCategory : "";
                    // A template without due days shows an empty cell rather than a number.
                    s[2] = (wf.wfDueDays.HasValue)? wf.wfDueDays.ToString(): "";

                    ListViewItem lvi = new ListViewItem(s);
                    // Matches the "workflow" key registered in imgListTree, which the list uses
                    // for its icons.
                    lvi.ImageKey = "workflow";
                    lvi.Tag = wf;
                    this.lstTemplates.Items.Add(lvi);
                }
            }
            catch(Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        #region document actions

        private void menuDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // MultiSelect is off, so the Open item acts on the single selected template or stays
            // disabled.
            this.menuDocumentOpen.Enabled = (this.lstTemplates.SelectedItems.Count > 0);
        }

        private void menuDocumentOpen_Click(object sender, EventArgs e)
        {
            try
            {
                Workflow wfTempl = (this.lstTemplates.SelectedItems.Count > 0)?
                                    (Workflow)this.lstTemplates.SelectedItems[0].Tag:
                                    null;

                if (wfTempl == null) return;
                ObjectFrames.OpenObjectFrame(wfTempl);
            }
            catch(Exception ex)
            {
                Globals.ShowError(ex);
            }
        }
        #endregion document actions

        #region category actions

        private void menuCategories_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        #endregion category actions

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK without a selection does nothing and the dialog stays open.
            if (this.lstTemplates.SelectedItems.Count == 0) return;

            bCanceled = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            bCanceled = true;
            Close();
        }

        #region properties

        internal bool IsCanceled
        {
            get { return bCanceled; }
        }

        internal Workflow SelectedWorkflow
        {
            get 
            {
                // Null when nothing is selected. Otherwise each read asks WorkflowsDAO for the
                // template's groups and stores them on the same Workflow held in the item's Tag.
                if (this.lstTemplates.SelectedItems.Count == 0) return null;

                Workflow wfTempl = (Workflow)this.lstTemplates.SelectedItems[0].Tag;
                wfTempl.wfGrID = WorkflowsDAO.GetValidWorkflowGroups(wfTempl.wfID);
                return wfTempl;
            }
        }
        #endregion properties

        private void cbIncludeSubcats_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the list for the current node so it reflects the new checkbox state at
            // once.
            this.treeCategories_AfterSelect(sender, null);
        }

        #region designer

        protected override void Dispose(bool disposing)
        {
            // components owns the two context menus and the image list created in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and docking come from the form's resources; cbIncludeSubcats starts checked,
        /// so subcategories are included by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectWorkflowDialog));
            this.menuDocuments = new ContextMenuStrip(this.components);
            this.menuDocumentOpen = new ToolStripMenuItem();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.gboxCategories = new GroupBox();
            this.treeCategories = new TreeView();
            this.imgListTree = new ImageList(this.components);
            this.cbIncludeSubcats = new CheckBox();
            this.menuCategories = new ContextMenuStrip(this.components);
            this.splitter1 = new Splitter();
            this.pnlButtons = new Panel();
            this.splitter2 = new Splitter();
            this.gboxTemplates = new GroupBox();
            this.lstTemplates = new ListView();
            this.wfWorkflowDesc = new ColumnHeader();
            this.wfCategory = new ColumnHeader();
            this.wfDueDays = new ColumnHeader();
            this.menuDocuments.SuspendLayout();
            this.gboxCategories.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.gboxTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuDocuments
            // 
            this.menuDocuments.AccessibleDescription = null;
            this.menuDocuments.AccessibleName = null;
            resources.ApplyResources(this.menuDocuments, "menuDocuments");
            this.menuDocuments.BackgroundImage = null;
            this.menuDocuments.Font = null;
            this.menuDocuments.Items.AddRange(new ToolStripItem[] {
                this.menuDocumentOpen});
            this.menuDocuments.Name = "menuDocuments";
            // 
            // menuDocumentOpen
            // 
            this.menuDocumentOpen.AccessibleDescription = null;
            this.menuDocumentOpen.AccessibleName = null;
            resources.ApplyResources(this.menuDocumentOpen, "menuDocumentOpen");
            this.menuDocumentOpen.BackgroundImage = null;
            this.menuDocumentOpen.Name = "menuDocumentOpen";
            this.menuDocumentOpen.ShortcutKeyDisplayString = null;
            this.menuDocumentOpen.Click += new EventHandler(this.menuDocumentOpen_Click);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.Font = null;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // gboxCategories
            // 
            this.gboxCategories.AccessibleDescription = null;
            this.gboxCategories.AccessibleName = null;
            resources.ApplyResources(this.gboxCategories, "gboxCategories");
            this.gboxCategories.BackgroundImage = null;
            this.gboxCategories.Controls.Add(this.treeCategories);
            this.gboxCategories.Controls.Add(this.cbIncludeSubcats);
            this.gboxCategories.Font = null;
            this.gboxCategories.Name = "gboxCategories";
            this.gboxCategories.TabStop = false;
            // 
            // treeCategories
            // 
            this.treeCategories.AccessibleDescription = null;
            this.treeCategories.AccessibleName = null;
            resources.ApplyResources(this.treeCategories, "treeCategories");
            this.treeCategories.BackgroundImage = null;
            this.treeCategories.Font = null;
            this.treeCategories.ImageList = this.imgListTree;
            this.treeCategories.Name = "treeCategories";
            // 
            // imgListTree
            // 
            this.imgListTree.ImageStream = (ImageListStreamer)resources.GetObject("imgListTree.ImageStream");
            this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTree.Images.SetKeyName(0, "folder_root");
            this.imgListTree.Images.SetKeyName(1, "folder");
            this.imgListTree.Images.SetKeyName(2, "selected1");
            this.imgListTree.Images.SetKeyName(3, "selected2");
            this.imgListTree.Images.SetKeyName(4, "selected3");
            this.imgListTree.Images.SetKeyName(5, "workflow");
            // 
            // cbIncludeSubcats
            // 
            this.cbIncludeSubcats.AccessibleDescription = null;
            this.cbIncludeSubcats.AccessibleName = null;
            resources.ApplyResources(this.cbIncludeSubcats, "cbIncludeSubcats");
            this.cbIncludeSubcats.BackgroundImage = null;
            this.cbIncludeSubcats.Checked = true;
            this.cbIncludeSubcats.CheckState = CheckState.Checked;
            this.cbIncludeSubcats.Font = null;
            this.cbIncludeSubcats.Name = "cbIncludeSubcats";
            this.cbIncludeSubcats.UseVisualStyleBackColor = true;
            this.cbIncludeSubcats.CheckedChanged += new EventHandler(this.cbIncludeSubcats_CheckedChanged);
            // 
            // menuCategories
            // 
            this.menuCategories.AccessibleDescription = null;
            this.menuCategories.AccessibleName = null;
            resources.ApplyResources(this.menuCategories, "menuCategories");
            this.menuCategories.BackgroundImage = null;
            this.menuCategories.Font = null;
            this.menuCategories.Name = "menuCategories";
            // 
            // splitter1
            // 
            this.splitter1.AccessibleDescription = null;
            this.splitter1.AccessibleName = null;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.BackgroundImage = null;
            this.splitter1.Font = null;
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AccessibleDescription = null;
            this.pnlButtons.AccessibleName = null;
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.BackgroundImage = null;
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Font = null;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // splitter2
            // 
            this.splitter2.AccessibleDescription = null;
            this.splitter2.AccessibleName = null;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.BackgroundImage = null;
            this.splitter2.Font = null;
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // gboxTemplates
            // 
            this.gboxTemplates.AccessibleDescription = null;
            this.gboxTemplates.AccessibleName = null;
            resources.ApplyResources(this.gboxTemplates, "gboxTemplates");
            this.gboxTemplates.BackgroundImage = null;
            this.gboxTemplates.Controls.Add(this.lstTemplates);
            this.gboxTemplates.Font = null;
            this.gboxTemplates.Name = "gboxTemplates";
            this.gboxTemplates.TabStop = false;
            // 
            // lstTemplates
            // 
            this.lstTemplates.AccessibleDescription = null;
            this.lstTemplates.AccessibleName = null;
            resources.ApplyResources(this.lstTemplates, "lstTemplates");
            this.lstTemplates.BackgroundImage = null;
            this.lstTemplates.ContextMenuStrip = this.menuDocuments;
            this.lstTemplates.Columns.AddRange(new ColumnHeader[] {
                this.wfWorkflowDesc,
                this.wfCategory,
                this.wfDueDays});
            this.lstTemplates.Font = null;
            this.lstTemplates.FullRowSelect = true;
            this.lstTemplates.LargeImageList = this.imgListTree;
            this.lstTemplates.MultiSelect = false;
            this.lstTemplates.Name = "lstTemplates";
            this.lstTemplates.SmallImageList = this.imgListTree;
            this.lstTemplates.UseCompatibleStateImageBehavior = false;
            this.lstTemplates.View = View.Details;
            // 
            // wfWorkflowDesc
            // 
            resources.ApplyResources(this.wfWorkflowDesc, "wfWorkflowDesc");
            // 
            // wfCategory
            // 
            resources.ApplyResources(this.wfCategory, "wfCategory");
            // 
            // wfDueDays
            // 
            resources.ApplyResources(this.wfDueDays, "wfDueDays");
            // 
            // SelectWorkflowDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gboxTemplates);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.gboxCategories);
            this.Icon = null;
            this.Name = "SelectWorkflowDialog";
            this.ShowInTaskbar = false;
            this.menuDocuments.ResumeLayout(false);
            this.gboxCategories.ResumeLayout(false);
            this.gboxCategories.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.gboxTemplates.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion designer
    }
}
