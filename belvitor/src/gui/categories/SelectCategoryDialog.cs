/*
 * Shows the category tree and returns the category the user confirms. On load it builds the tree
 * and preselects the category stored in the client setting "selectedCategory", falling back to the
 * first root node. The bCancelled flag links the buttons and the SelectedCategory property. The
 * property yields a category only after OK has cleared the flag and a node tagged with a Category
 * is selected.
 */
using System;
using System.Windows.Forms;
using belvitor.gui.tools;
using belvitor.gui.settings;
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.categories
{
	internal class SelectCategoryDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts true, so closing the window any way other than OK leaves SelectedCategory null.
		/// </summary>
		private bool bCancelled = true;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imgListTree;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.GroupBox gboxCategories;
        private System.Windows.Forms.TreeView treeCategories;
        private System.Windows.Forms.TreeNode nodeClickedCats;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "belvitor.db.dao.CacheDAO.GetValidCategory(System.Int64)")]
        internal SelectCategoryDialog()
		{
            InitializeComponent();
			
			this.Icon = belvitor.gui.tools.ResUtils.GetApplicationIcon();

			this.Load += new EventHandler(this.SelectCategoryDialog_Load);
			this.treeCategories.NodeMouseClick +=
				new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeCategories_NodeMouseClick);
		}

		/// <summary>
		/// When GetValidCategory returns null, the first root node is selected if the tree has any.
		/// Errors are shown and the dialog stays open with whatever the tree holds.
		/// </summary>
		private void SelectCategoryDialog_Load(object sender, EventArgs e)
		{
			try
			{	
				TreeUtils.BuildCategoriesTree(treeCategories, null, null);
				
				long categoryID = ClientSettings.GetClientSettingLong("selectedCategory", 0); 
				Category lastSelectedCategory = CacheDAO.GetValidCategory(categoryID);
                if (lastSelectedCategory != null)
                    this.treeCategories.SelectedNode = TreeUtils.FindTreeNode(this.treeCategories.Nodes,
                                                                              lastSelectedCategory);
                       
                else if (this.treeCategories.Nodes.Count > 0)
                    this.treeCategories.SelectedNode = this.treeCategories.Nodes[0];
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void treeCategories_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			nodeClickedCats = e.Node;
		}

        /// <summary>
        /// Selected category can be accessed through this property. 
        /// null will be returned when dialog is cancelled or no category is selected. 
        /// </summary>
        /// <value>Category</value>
        internal Category SelectedCategory
        {
            // A node without a tag, or tagged with a type other than Category, gives null just as
            // cancelling does.
            get
            {
                if (!bCancelled && this.treeCategories.SelectedNode != null && this.treeCategories.SelectedNode.Tag != null && this.treeCategories.SelectedNode.Tag is Category)
                    return (Category)this.treeCategories.SelectedNode.Tag;
                else
                    return null;
            }
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Cleared first because SelectedCategory returns null while bCancelled is true. If
                // no category is selected, the flag is set back and the dialog stays open with an
                // error.
                bCancelled = false;
				if (SelectedCategory == null)
				{
					bCancelled = true;
					Globals.ShowError(LangUtils.GetResString("catSelectionMandatory"));
					return;
				}	
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
                // The designer also gives this button DialogResult.Cancel.
                bCancelled = true;
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Loads the tree icons from the resource stream and names them by index; treeCategories
        /// uses this image list.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCategoryDialog));
            this.imgListTree = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.gboxCategories = new System.Windows.Forms.GroupBox();
            this.treeCategories = new System.Windows.Forms.TreeView();
            this.pnlButtons.SuspendLayout();
            this.gboxCategories.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgListTree
            // 
            this.imgListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTree.ImageStream")));
            this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTree.Images.SetKeyName(0, "imphigh");
            this.imgListTree.Images.SetKeyName(1, "impnormal");
            this.imgListTree.Images.SetKeyName(2, "implow");
            this.imgListTree.Images.SetKeyName(3, "procstep");
            this.imgListTree.Images.SetKeyName(4, "root");
            this.imgListTree.Images.SetKeyName(5, "selected1");
            this.imgListTree.Images.SetKeyName(6, "selected2");
            this.imgListTree.Images.SetKeyName(7, "selected3");
            this.imgListTree.Images.SetKeyName(8, "folder");
            this.imgListTree.Images.SetKeyName(9, "folder_root");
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
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.AccessibleDescription = null;
            this.pnlButtons.AccessibleName = null;
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.BackgroundImage = null;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Font = null;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // gboxCategories
            // 
            this.gboxCategories.AccessibleDescription = null;
            this.gboxCategories.AccessibleName = null;
            resources.ApplyResources(this.gboxCategories, "gboxCategories");
            this.gboxCategories.BackgroundImage = null;
            this.gboxCategories.Controls.Add(this.treeCategories);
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
            // SelectCategoryDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.gboxCategories);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "SelectCategoryDialog";
            this.ShowInTaskbar = false;
            this.pnlButtons.ResumeLayout(false);
            this.gboxCategories.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
