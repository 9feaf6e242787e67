/*
 * Shows the category tree beside a data panel and tabs for custom data, notes, documents and
 * contacts of the selected category. Selecting a node, by mouse or in code, raises AfterSelect,
 * which saves the choice and refills every panel. Programmatic selection after load, refresh, add
 * and delete reaches the panels through that same handler. The field nodeClicked holds the node
 * that menu commands act on; selection, mouse clicks, system actions and menu opening set it, and
 * deletion clears it. The context menu's Opening handler enables each command from permissions and
 * from whether the node is a sub-category.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.contacts;
using belvitor.gui.customdata;
using belvitor.gui.documents;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.events;
using belvitor.gui.main;
using belvitor.gui.notes;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.categories
{
	/// <summary>
	/// Categories screen: the category tree with the data, groups, custom data,
	/// notes, documents and contacts of the selected category.
	/// </summary>
	internal class CategoriesFrame : Form, IChildForm
	{
		/// <summary>
		/// Category to select when the form loads; if null, Load uses the saved setting instead. It
		/// is cleared on close.
		/// </summary>
		private Category categoryToSelect;
		/// <summary>
		/// Target of the context-menu and system-action commands. It can differ from the selected
		/// node until a click or selection updates it.
		/// </summary>
		private TreeNode nodeClicked;

		private IContainer components = null;
		private SplitContainer splitMain;
		private TreeView treeCategories;
		private ImageList imgListTree;
		private CategoryDataPanel pnlData;
		private TabControl tabData;
		private CustomDataListPanel pnlCustomData;
		private NotesListPanel pnlNotes;
		private DocumentsListPanel pnlDocuments;
		private ContactsTreePanel pnlContacts;
		private ContextMenuStrip menuCategories;
		private ToolStripMenuItem menuCategoryAddNew;
		private ToolStripMenuItem menuCategoryRename;
		private ToolStripMenuItem menuCategoryDelete;
		private ToolStripMenuItem menuCategorySetPrivate;
		private ToolStripMenuItem menuCategorySetSensData;
		private ToolStripMenuItem menuCategorySetQuickArch;

		#region IChildForm
		public ObjTypes GetObjType()
		{
			return ObjTypes.CATEGORIES;
		}

		public long GetObjID()
		{
			// Always returns 0; this screen returns no object id, whichever category is selected.
			return 0;
		}

		public void RefreshForm()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The selection is read before the tree is rebuilt and restored afterwards by
				// looking up the node for the same category.
				Category category = SelectedCategory;
				TreeUtils.BuildCategoriesTree(treeCategories, menuCategories, category);
				SelectedCategory = category;
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				// The cursor is reset here as well, so an error does not leave the wait cursor
				// showing.
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			// Keyboard actions act on the selected node, not on the node of the last menu.
			nodeClicked = treeCategories.SelectedNode;
			switch (action)
			{
				case SysAction.NEW_ITEM:
					if (Permissions.IsControlCategoryUser())
						menuCategoryAddNew_Click(this, EventArgs.Empty);
					// Reports the action as handled even when the user lacks permission and
					// nothing happens.
					return true;
				case SysAction.DELETE_ITEM:
					if (Permissions.IsControlCategoryUser())
						menuCategoryDelete_Click(this, EventArgs.Empty);
					return true;
			}
			// Any other action is left unhandled for the caller.
			return false;
		}
		#endregion

		internal CategoriesFrame(Category toSelect)
		{
			categoryToSelect = toSelect;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = LangUtils.GetResString("categoriesTitle");

			// Handlers are attached after InitializeComponent, because the controls exist only
			// once it has run.
			Load += new EventHandler(CategoriesFrame_Load);
			FormClosing += new FormClosingEventHandler(CategoriesFrame_FormClosing);
			treeCategories.AfterSelect += new TreeViewEventHandler(treeCategories_AfterSelect);
			treeCategories.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeCategories_NodeMouseClick);
			menuCategories.Opening += new CancelEventHandler(menuCategories_Opening);
			pnlData.DataChanged += new DataChangedHandler(pnlData_DataChanged);
			pnlContacts.ContactDocRequested += new ContactsTreePanel.ContactDocRequestedHandler(pnlContacts_ContactDocRequested);
		}

		private void CategoriesFrame_Load(object sender, EventArgs e)
		{
			try
			{
				TreeUtils.BuildCategoriesTree(treeCategories, menuCategories, null);
				// With no category given, the id stored under "selectedCategory" (default 0) is
				// resolved through the cache. If that yields nothing, the first root node is
				// selected, if there is one.
				if (categoryToSelect == null)
					categoryToSelect = CacheDAO.GetValidCategory(ClientSettings.GetClientSettingLong("selectedCategory", 0));
				if (categoryToSelect != null)
					SelectedCategory = categoryToSelect;
				else if (treeCategories.Nodes.Count > 0)
					treeCategories.SelectedNode = treeCategories.Nodes[0];
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void CategoriesFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Each panel gets its closing call; an exception is shown, but the form still
				// closes because e.Cancel is never set.
				pnlData.formCancelling();
				pnlCustomData.formClosing();
				pnlNotes.formClosing();
				pnlDocuments.formClosing();
				pnlContacts.formClosing();
				categoryToSelect = null;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Category selected in the tree (set: selects its node)
		/// </summary>
		internal Category SelectedCategory
		{
			get
			{
				TreeNode node = treeCategories.SelectedNode;
				// Null when nothing is selected or the node's Tag is not a Category.
				return (node != null && node.Tag is Category) ? (Category)node.Tag : null;
			}
			set
			{
				// Null, or a category with no node in the tree, leaves the selection unchanged.
				if (value == null)
					return;
				TreeNode node = TreeUtils.FindTreeNode(treeCategories.Nodes, value);
				if (node != null)
					treeCategories.SelectedNode = node;
			}
		}

		private void treeCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			nodeClicked = e.Node;
			try
			{
				Cursor = Cursors.WaitCursor;
				Category category = SelectedCategory;
				// Title becomes the resource title plus " - " and the category's full name, or the
				// title alone when no category is selected.
				Text = LangUtils.GetResString("categoriesTitle") + (category != null ? " - " + category.FullName() : "");
				if (category != null)
					ClientSettings.SetClientSettingLong("selectedCategory", category.catID);
				// With no category, each panel gets null rather than a data source.
				pnlData.populateGrid(category, null);
				pnlCustomData.populateGrid(category != null ? new CategoryCustomDataDS(category) : null);
				pnlNotes.populateGrid(category != null ? new CategoryNotesDS(category) : null);
				pnlDocuments.populateGrid(category != null ? new CategoryDocumentsDS(category) : null);
				pnlContacts.populateTree(category != null ? new CategoryContactsDS(category) : null);
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void treeCategories_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			nodeClicked = e.Node;
			// Makes the clicked node, for example on a right click, the selected one. Then the
			// panels show the same category the menu acts on. It is only assigned when it differs.
			if (treeCategories.SelectedNode != e.Node)
				treeCategories.SelectedNode = e.Node;
		}

		private void pnlData_DataChanged(object source, DataChangeEventArgs e)
		{
			// Renames the tree node of a category whose data the panel has changed.
			TreeNode node = TreeUtils.FindTreeNode(treeCategories.Nodes, e.dataObj);
			if (node != null)
				node.Text = e.dataObj.ToString();
		}

		private void pnlContacts_ContactDocRequested(object source, ContactsTreePanel.ContactDocRequestedEventArgs e)
		{
			// Index 2 is the Documents tab, the third one added in InitializeComponent (custom
			// data 0, notes 1, documents 2, contacts 3).
			tabData.SelectedIndex = 2;
			pnlDocuments.CreateNewDocument(e.Contact);
		}

		private void menuCategories_Opening(object sender, CancelEventArgs e)
		{
			// When the menu is opened from the keyboard without a click, the selected node is
			// used.
			if (nodeClicked == null)
				nodeClicked = treeCategories.SelectedNode;
			Category category = (nodeClicked != null ? nodeClicked.Tag as Category : null);
			// Only a category with a parent id counts as a sub-category; root categories cannot be
			// deleted or flagged.
			bool bSubCategory = category != null && category.catParentID.HasValue;
			bool bControlCategoryUser = Permissions.IsControlCategoryUser();

			menuCategoryAddNew.Enabled = bControlCategoryUser && category != null;
			menuCategoryRename.Enabled = Permissions.IsEditCategoryUser() && category != null;
			menuCategoryDelete.Enabled = bControlCategoryUser && bSubCategory;
			menuCategorySetPrivate.Enabled = bControlCategoryUser && bSubCategory;
			menuCategorySetSensData.Enabled = bControlCategoryUser && bSubCategory;
			menuCategorySetQuickArch.Enabled = bControlCategoryUser && bSubCategory;
			// Check marks mirror the category's current flags even when the items are disabled.
			menuCategorySetPrivate.Checked = category != null && category.catPrivate;
			menuCategorySetSensData.Checked = category != null && category.catSensData;
			menuCategorySetQuickArch.Checked = category != null && category.catQuickArch;
		}

		private void menuCategoryAddNew_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null)
				return;
			try
			{
				NewCategoryDialog newForm = new NewCategoryDialog((Category)nodeClicked.Tag);
				newForm.ShowDialog(this);
				// Category stays null unless the dialog saved it, so cancelling adds nothing.
				if (newForm.Category != null)
					AddNewCategory(nodeClicked, newForm.Category);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Puts a new (saved) sub-category in the cache and the tree; it inherits the parent's data.
		/// </summary>
		internal TreeNode AddNewCategory(TreeNode parentNode, Category newCategory)
		{
			// The cache check comes before any tree change, so a refusal leaves the tree
			// untouched.
			if (!CacheDAO.AddNewCategory(newCategory))
				throw new Exception(LangUtils.GetResString("categoryNoMoreAllowed"));
			CategoriesDS.CopyParentElementsToCategory((Category)parentNode.Tag, newCategory);

			TreeNode childNode = new TreeNode(newCategory.ToString());
			childNode.ImageKey = "folder";
			childNode.SelectedImageKey = "selected1";
			childNode.Tag = newCategory;
			childNode.ContextMenuStrip = menuCategories;
			parentNode.Nodes.Add(childNode);
			// Selecting the new node raises AfterSelect, which fills the panels with the new
			// category.
			if (!parentNode.IsExpanded)
				parentNode.Expand();
			treeCategories.SelectedNode = childNode;
			return childNode;
		}

		private void menuCategoryRename_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null)
				return;
			try
			{
				Category category = (Category)nodeClicked.Tag;
				RenameCategoryDialog form = new RenameCategoryDialog(category);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					// The data panel is refilled with the selected category, which may not be the
					// renamed one.
					nodeClicked.Text = category.ToString();
					pnlData.populateGrid(SelectedCategory, null);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void menuCategoryDelete_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null || !Globals.AskAreYouSure())
				return;
			try
			{
				Cursor = Cursors.WaitCursor;
				DeleteCategory(nodeClicked);
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Deletes the category of the node with its sub-categories (never the root) and selects its parent.
		/// </summary>
		internal void DeleteCategory(TreeNode node)
		{
			Category category = (Category)node.Tag;
			// Order matters: the database delete comes first, then the cache, then the tree. The
			// parent is read before Remove because a removed node has no Parent.
			DeleteDS.DeleteCategory(category);
			CacheDAO.RemoveCategory(category);
			TreeNode parentNode = node.Parent;
			node.Remove();
			// The node is gone, so menu commands must not keep pointing at it.
			nodeClicked = null;
			if (parentNode != null)
				treeCategories.SelectedNode = parentNode;
		}

		private void menuCategorySetPrivate_Click(object sender, EventArgs e)
		{
			SetPrivacy(PrivacyOp.FLAG_PRIVATE_AND_ARCH);
		}

		private void menuCategorySetSensData_Click(object sender, EventArgs e)
		{
			SetPrivacy(PrivacyOp.FLAG_SENS_DATA_AND_ARCH);
		}

		private void menuCategorySetQuickArch_Click(object sender, EventArgs e)
		{
			SetPrivacy(PrivacyOp.FLAG_QUICK_ARCH);
		}

		private void SetPrivacy(PrivacyOp op)
		{
			if (nodeClicked == null)
				return;
			try
			{
				Category category = (Category)nodeClicked.Tag;
				// toggle; private or sensitive data must also be quick-archived
				if (op == PrivacyOp.FLAG_PRIVATE_AND_ARCH)
					category.catPrivate = !category.catPrivate;
				else if (op == PrivacyOp.FLAG_SENS_DATA_AND_ARCH)
					category.catSensData = !category.catSensData;
				else
					category.catQuickArch = !category.catQuickArch;
				if (category.catPrivate || category.catSensData)
					category.catQuickArch = true;
				PrivacyDS.SetPrivacyForCategory(category, op, category.catPrivate, category.catSensData, category.catQuickArch);
				// The data grid is refreshed only when the changed category is the one on show.
				if (category == SelectedCategory)
					pnlData.populateGrid(category, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the components container, which owns the image list and the context menu.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new Container();
			this.splitMain = new SplitContainer();
			this.treeCategories = new TreeView();
			this.imgListTree = new ImageList(this.components);
			this.pnlData = new CategoryDataPanel();
			this.tabData = new TabControl();
			this.pnlCustomData = new CustomDataListPanel();
			this.pnlNotes = new NotesListPanel();
			this.pnlDocuments = new DocumentsListPanel();
			this.pnlContacts = new ContactsTreePanel();
			this.menuCategories = new ContextMenuStrip(this.components);
			this.menuCategoryAddNew = ContactsTreePanel.NewMenuItem("menuCategoryAddNew", "New sub-category...", new EventHandler(this.menuCategoryAddNew_Click));
			this.menuCategoryRename = ContactsTreePanel.NewMenuItem("menuCategoryRename", "Rename...", new EventHandler(this.menuCategoryRename_Click));
			this.menuCategoryDelete = ContactsTreePanel.NewMenuItem("menuCategoryDelete", "Delete", new EventHandler(this.menuCategoryDelete_Click));
			this.menuCategorySetPrivate = ContactsTreePanel.NewMenuItem("menuCategorySetPrivate", "Private", new EventHandler(this.menuCategorySetPrivate_Click));
			this.menuCategorySetSensData = ContactsTreePanel.NewMenuItem("menuCategorySetSensData", "Sensitive data", new EventHandler(this.menuCategorySetSensData_Click));
			this.menuCategorySetQuickArch = ContactsTreePanel.NewMenuItem("menuCategorySetQuickArch", "Quick archive", new EventHandler(this.menuCategorySetQuickArch_Click));
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			this.tabData.SuspendLayout();
			this.menuCategories.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuCategories
			// 
			this.menuCategories.Items.AddRange(new ToolStripItem[] {
				this.menuCategoryAddNew,
				this.menuCategoryRename,
				this.menuCategoryDelete,
				new ToolStripSeparator(),
				this.menuCategorySetPrivate,
				this.menuCategorySetSensData,
				this.menuCategorySetQuickArch});
			this.menuCategories.Name = "menuCategories";
			// 
			// imgListTree
			// 
			this.imgListTree.ColorDepth = ColorDepth.Depth32Bit;
			this.imgListTree.ImageSize = new Size(16, 16);
			// 
			// treeCategories
			// 
			this.treeCategories.ContextMenuStrip = this.menuCategories;
			this.treeCategories.Dock = DockStyle.Fill;
			this.treeCategories.HideSelection = false;
			this.treeCategories.ImageList = this.imgListTree;
			this.treeCategories.Name = "treeCategories";
			this.treeCategories.TabIndex = 0;
			// 
			// pnlData
			// 
			this.pnlData.Dock = DockStyle.Top;
			this.pnlData.Name = "pnlData";
			this.pnlData.TabIndex = 1;
			// 
			// tabData
			// 
			this.tabData.Controls.Add(ContactsTreePanel.NewTabPage("tabCustomData", "Custom data", this.pnlCustomData));
			this.tabData.Controls.Add(ContactsTreePanel.NewTabPage("tabNotes", "Notes", this.pnlNotes));
			this.tabData.Controls.Add(ContactsTreePanel.NewTabPage("tabDocuments", "Documents", this.pnlDocuments));
			this.tabData.Controls.Add(ContactsTreePanel.NewTabPage("tabContacts", "Contacts", this.pnlContacts));
			this.tabData.Dock = DockStyle.Fill;
			this.tabData.Name = "tabData";
			this.tabData.SelectedIndex = 0;
			this.tabData.TabIndex = 2;
			// 
			// splitMain
			// 
			this.splitMain.Dock = DockStyle.Fill;
			this.splitMain.Name = "splitMain";
			this.splitMain.Panel1.Controls.Add(this.treeCategories);
			this.splitMain.Panel2.Controls.Add(this.tabData);
			this.splitMain.Panel2.Controls.Add(this.pnlData);
			this.splitMain.Size = new Size(800, 560);
			this.splitMain.SplitterDistance = 260;
			// 
			// CategoriesFrame
			// 
			this.ClientSize = new Size(800, 560);
			this.Controls.Add(this.splitMain);
			this.Name = "CategoriesFrame";
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.ResumeLayout(false);
			this.tabData.ResumeLayout(false);
			this.menuCategories.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
