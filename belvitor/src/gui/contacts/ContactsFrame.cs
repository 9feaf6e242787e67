/*
 * Shows a tree of all valid contacts next to tabs with the custom data, notes and documents of the
 * selected contact. Selecting a contact node fills the three panels and stores the contact's coID
 * in the client settings. When Load gets no contact to select, it reads that stored ID to restore
 * the last selection. Context-menu handlers and double-click act on nodeClicked, which tree
 * selection, node clicks and ProcessSysAction set beforehand. Editing, detaching and creating a
 * contact re-place a single node with TreeUtils.AddContactToTree, while deleting, importing and
 * toggling categories rebuild the whole tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.contacts.impex;
using belvitor.gui.customdata;
using belvitor.gui.documents;
using belvitor.gui.ds;
using belvitor.gui.ds.contacts;
using belvitor.gui.main;
using belvitor.gui.notes;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.contacts
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Contacts screen: tree of companies and persons (optionally by contact category)
	/// with the custom data, notes and documents of the selected contact
	/// </summary>
	internal class ContactsFrame : Form, IChildForm
	{
		/// <summary>
		/// Contact to select once the form has loaded. When it is null, Load falls back to the
		/// stored "selectedContact" setting. It is cleared when the form closes.
		/// </summary>
		private Contact contactToSelect;
		/// <summary>
		/// Whether the tree is grouped by contact category. It starts false, is flipped by the
		/// menu, and is passed to every tree build, every single-node add and the Outlook dialogs.
		/// </summary>
		private bool showCategories;
		/// <summary>
		/// Node that the menu and double-click handlers work on. It is reset to null after a
		/// delete, so the next menu opening falls back to the selected node.
		/// </summary>
		private TreeNode nodeClicked;
		/// <summary>
		/// Last tooltip text. It is passed to ShowContactTooltip and replaced by its return value,
		/// so the tooltip is set only when the text changes.
		/// </summary>
		private string sCurTooltip = string.Empty;

		private IContainer components = null;
		private SplitContainer splitMain;
		private TreeView treeContacts;
		private ImageList imgListTree;
		private ToolTip toolTip;
		private Label lblContactInfo;
		private TabControl tabData;
		private TabPage tabCustomData;
		private TabPage tabNotes;
		private TabPage tabDocuments;
		private CustomDataListPanel pnlCustomData;
		private NotesListPanel pnlNotes;
		private DocumentsListPanel pnlDocuments;
		private ContextMenuStrip menuContacts;
		private ToolStripMenuItem menuContactShowCategories;
		private ToolStripMenuItem menuContactNew;
		private ToolStripMenuItem menuContactEdit;
		private ToolStripMenuItem menuContactDelete;
		private ToolStripMenuItem menuContactDisconnect;
		private ToolStripMenuItem menuContactCopyFrom;
		private ToolStripMenuItem menuContactImportOutlook;
		private ToolStripMenuItem menuContactExportOutlook;

		#region IChildForm
		public ObjTypes GetObjType()
		{
			return ObjTypes.CONTACTS;
		}

		public long GetObjID()
		{
			// Always 0, because this screen lists all valid contacts rather than one object.
			return 0;
		}

		public void RefreshForm()
		{
			// The cursor is reset on both paths, so a failed rebuild does not leave the wait
			// cursor showing.
			try
			{
				Cursor = Cursors.WaitCursor;
				buildContactsTree(true);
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
			// The action comes from outside the tree, so the selected node becomes the target.
			// NEW_ITEM and DELETE_ITEM return true even when the permission check fails. All other
			// actions return false.
			nodeClicked = treeContacts.SelectedNode;
			switch (action)
			{
				case SysAction.NEW_ITEM:
					if (Permissions.IsControlContactUser())
						menuContactNew_Click(this, EventArgs.Empty);
					return true;
				case SysAction.DELETE_ITEM:
					if (Permissions.IsControlContactUser())
						menuContactDelete_Click(this, EventArgs.Empty);
					return true;
			}
			return false;
		}
		#endregion

		///////////////////////////////////////////////////////////////////////
		internal ContactsFrame(Contact toSelect)
		{
			// Stored here and used only in Load, after the tree exists.
			contactToSelect = toSelect;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = LangUtils.GetResString("contactsTitle");

			// Tree and menu-opening events are wired here. Menu item clicks are wired in
			// InitializeComponent through ContactsTreePanel.NewMenuItem.
			Load += new EventHandler(ContactsFrame_Load);
			FormClosing += new FormClosingEventHandler(ContactsFrame_FormClosing);
			treeContacts.AfterSelect += new TreeViewEventHandler(treeContacts_AfterSelect);
			treeContacts.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeContacts_NodeMouseClick);
			treeContacts.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeContacts_NodeMouseDoubleClick);
			treeContacts.MouseMove += new MouseEventHandler(treeContacts_MouseMove);
			menuContacts.Opening += new CancelEventHandler(menuContacts_Opening);
		}

		///////////////////////////////////////////////////////////////////////
		private void ContactsFrame_Load(object sender, EventArgs e)
		{
			try
			{
				// The tree must be built before selecting, because SelectedContact searches the
				// existing nodes. If the settings lookup (default ID 0) yields null, the setter
				// returns without selecting anything.
				buildContactsTree(false);
				if (contactToSelect == null)
					contactToSelect = (Contact)BaseDAO.GetDataByID(typeof(Contact), ClientSettings.GetClientSettingLong("selectedContact", 0));
				SelectedContact = contactToSelect;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void ContactsFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// If one panel's formClosing throws, the remaining calls and the clearing of
				// contactToSelect are skipped and the error is shown.
				pnlCustomData.formClosing();
				pnlNotes.formClosing();
				pnlDocuments.formClosing();
				contactToSelect = null;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void buildContactsTree(bool saveSelection)
		{
			// The full contact list is read again from ContactsDAO on every build, then handed to
			// TreeUtils with the tree, its menu and the category flag.
			ArrayList alContacts = ContactsDAO.GetValidContacts();
			TreeUtils.BuildContactsTree(alContacts, treeContacts, menuContacts, showCategories, saveSelection, null);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Contact selected in the tree (set: selects its node)
		/// </summary>
		internal Contact SelectedContact
		{
			get
			{
				// Only a node whose Tag is a Contact counts. Category nodes and an empty selection
				// both give null.
				TreeNode node = treeContacts.SelectedNode;
				return (node != null && node.Tag is Contact) ? (Contact)node.Tag : null;
			}
			set
			{
				// Null is ignored. If no node matches, the tree is rebuilt once without saving the
				// selection and searched again. If there is still no match, the selection is left
				// unchanged.
				if (value == null)
					return;
				TreeNode node = TreeUtils.FindTreeNode(treeContacts.Nodes, value);
				if (node == null)
				{
					buildContactsTree(false);
					node = TreeUtils.FindTreeNode(treeContacts.Nodes, value);
				}
				if (node != null)
					treeContacts.SelectedNode = node;
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// This runs for clicks, keyboard moves and programmatic selection alike, so
			// nodeClicked always follows the selected node here.
			nodeClicked = e.Node;
			try
			{
				Cursor = Cursors.WaitCursor;
				Contact contact = SelectedContact;
				if (contact != null)
				{
					// The stored ID is what Load uses to restore this contact the next time the
					// screen opens without a contact.
					ClientSettings.SetClientSettingLong("selectedContact", contact.coID);
					Text = LangUtils.GetResString("contactsTitle") + " - " + contact.ToString();
					lblContactInfo.Text = contact.GetTooltipText();
					// Each panel gets a fresh data source built from the selected contact. In the
					// else branch, null empties all three panels.
					pnlCustomData.populateGrid(new ContactCustomDataDS(contact));
					pnlNotes.populateGrid(new ContactNotesDS(contact));
					pnlDocuments.populateGrid(new ContactDocumentsDS(contact));
				}
				else
				{
					Text = LangUtils.GetResString("contactsTitle");
					lblContactInfo.Text = string.Empty;
					pnlCustomData.populateGrid(null);
					pnlNotes.populateGrid(null);
					pnlDocuments.populateGrid(null);
				}
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			nodeClicked = e.Node;
			// Selecting the clicked node makes a right-click act on the node under the mouse, and
			// it raises AfterSelect, which fills the panels.
			treeContacts.SelectedNode = e.Node;
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			nodeClicked = e.Node;
			// Only contact nodes open the editor; double-clicking a category node does nothing
			// here.
			if (e.Node.Tag is Contact)
				menuContactEdit_Click(sender, e);
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_MouseMove(object sender, MouseEventArgs e)
		{
			sCurTooltip = ContactsTreePanel.ShowContactTooltip(treeContacts, toolTip, e.Location, sCurTooltip);
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContacts_Opening(object sender, CancelEventArgs e)
		{
			// nodeClicked is kept if set, otherwise the selected node is used. New, import and
			// export need the control permission. Edit and copy need only a contact node, and
			// delete needs both. Detach additionally needs a parentContact. For example, a person
			// under a company, with the permission, gets every item enabled, while a contact
			// without a parent gets detach disabled.
			if (nodeClicked == null)
				nodeClicked = treeContacts.SelectedNode;
			bool bControlAllowed = Permissions.IsControlContactUser();
			Contact cont = (nodeClicked != null && nodeClicked.Tag is Contact) ? (Contact)nodeClicked.Tag : null;
			menuContactShowCategories.Checked = showCategories;
			menuContactNew.Enabled = bControlAllowed;
			menuContactEdit.Enabled = cont != null;
			menuContactDelete.Enabled = bControlAllowed && cont != null;
			menuContactDisconnect.Enabled = bControlAllowed && cont != null && cont.parentContact != null;
			menuContactCopyFrom.Enabled = cont != null;
			menuContactImportOutlook.Enabled = bControlAllowed;
			menuContactExportOutlook.Enabled = bControlAllowed;
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactShowCategories_Click(object sender, EventArgs e)
		{
			try
			{
				// The flag is flipped first because the rebuild reads it. The rebuild is called
				// with saveSelection set to true.
				showCategories = !showCategories;
				menuContactShowCategories.Checked = showCategories;
				buildContactsTree(true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactNew_Click(object sender, EventArgs e)
		{
			try
			{
				// The clicked category is passed to the dialog only in category view. If the
				// dialog's DataObj is null, the tree is left unchanged. Otherwise only the new
				// contact's node is added and then selected.
				Contact contSelected = (nodeClicked != null && nodeClicked.Tag is Contact) ? (Contact)nodeClicked.Tag : null;
				ContactCategory cat = (showCategories && nodeClicked != null && nodeClicked.Tag is ContactCategory) ?
					(ContactCategory)nodeClicked.Tag : null;
				NewContactDialog dlg = new NewContactDialog(contSelected, cat);
				dlg.ShowDialog(this);
				if (dlg.DataObj != null)
					treeContacts.SelectedNode = TreeUtils.AddContactToTree(treeContacts, dlg.DataObj, menuContacts, showCategories);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactEdit_Click(object sender, EventArgs e)
		{
			try
			{
				Contact contact = (nodeClicked != null && nodeClicked.Tag is Contact) ? (Contact)nodeClicked.Tag : null;
				if (contact == null)
					return;
				EditContactDialog dlg = new EditContactDialog(contact);
				// Only an OK result re-places the node.
				if (dlg.ShowDialog(this) == DialogResult.OK)
					UpdateContactNode(nodeClicked);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Re-places the node of a changed contact (its company or category may have changed)
		/// </summary>
		internal TreeNode UpdateContactNode(TreeNode node)
		{
			// The node's Tag must be a Contact, or the cast throws. Selecting the new node raises
			// AfterSelect, which points nodeClicked at it and reloads the panels.
			Contact contact = (Contact)node.Tag;
			node.Remove();
			TreeNode nodeNew = TreeUtils.AddContactToTree(treeContacts, contact, menuContacts, showCategories);
			treeContacts.SelectedNode = nodeNew;
			return nodeNew;
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactDelete_Click(object sender, EventArgs e)
		{
			// The confirmation is asked only for a contact node, and outside the try block.
			if (nodeClicked == null || !(nodeClicked.Tag is Contact) || !Globals.AskAreYouSure())
				return;
			try
			{
				DeleteContact(nodeClicked);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Deletes the contact of the node (its persons stay, without company)
		/// </summary>
		internal void DeleteContact(TreeNode node)
		{
			// If DataHelperDAO reports the contact as referenced, a message is shown and nothing
			// is deleted. After a delete, nodeClicked is cleared and the whole tree is rebuilt
			// with saveSelection set to true.
			if (DataHelperDAO.IsContactReferenced(((Contact)node.Tag).coID, true, false))
			{
				Globals.ShowMessage(LangUtils.GetResString("contactInUsage"));
				return;
			}
			DeleteDS.DeleteContact((Contact)node.Tag);
			node.Remove();
			nodeClicked = null;
			buildContactsTree(true);
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactDisconnect_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null || !(nodeClicked.Tag is Contact) || !Globals.AskAreYouSure())
				return;
			try
			{
				// Clears the parent, stamps coModified and coModifiedBy with the logged-in user,
				// saves, and re-places the node at its new position.
				Contact contUpdate = (Contact)nodeClicked.Tag;
				contUpdate.parentContact = null;
				TableUtils.SetUserTimestamp(contUpdate, "coModified", "coModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(contUpdate);
				UpdateContactNode(nodeClicked);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactCopyFrom_Click(object sender, EventArgs e)
		{
			try
			{
				// Only contact nodes are copied; category nodes are ignored.
				if (nodeClicked != null && nodeClicked.Tag is Contact)
					CopyPasteUtils.CopyObject(nodeClicked.Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactImportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				// The first argument is true for import here and false for export below. The tree
				// is rebuilt only after an OK import. The export result is not checked.
				OutlookContactsDialog dlg = new OutlookContactsDialog(true, showCategories);
				if (dlg.ShowDialog(this) == DialogResult.OK)
					buildContactsTree(true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactExportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				new OutlookContactsDialog(false, showCategories).ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			// The image list, tooltip and context menu were created with this container, so they
			// are disposed here with it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		///////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new Container();
			this.splitMain = new SplitContainer();
			this.treeContacts = new TreeView();
			this.imgListTree = new ImageList(this.components);
			this.toolTip = new ToolTip(this.components);
			this.lblContactInfo = new Label();
			this.tabData = new TabControl();
			this.pnlCustomData = new CustomDataListPanel();
			this.pnlNotes = new NotesListPanel();
			this.pnlDocuments = new DocumentsListPanel();
			this.tabCustomData = ContactsTreePanel.NewTabPage("tabCustomData", "Custom data", this.pnlCustomData);
			this.tabNotes = ContactsTreePanel.NewTabPage("tabNotes", "Notes", this.pnlNotes);
			this.tabDocuments = ContactsTreePanel.NewTabPage("tabDocuments", "Documents", this.pnlDocuments);
			this.menuContacts = new ContextMenuStrip(this.components);
			this.menuContactShowCategories = ContactsTreePanel.NewMenuItem("menuContactShowCategories", "Show categories", new EventHandler(this.menuContactShowCategories_Click));
			this.menuContactNew = ContactsTreePanel.NewMenuItem("menuContactNew", "New contact...", new EventHandler(this.menuContactNew_Click));
			this.menuContactEdit = ContactsTreePanel.NewMenuItem("menuContactEdit", "Edit contact...", new EventHandler(this.menuContactEdit_Click));
			this.menuContactDelete = ContactsTreePanel.NewMenuItem("menuContactDelete", "Delete contact", new EventHandler(this.menuContactDelete_Click));
			this.menuContactDisconnect = ContactsTreePanel.NewMenuItem("menuContactDisconnect", "Detach from company", new EventHandler(this.menuContactDisconnect_Click));
			this.menuContactCopyFrom = ContactsTreePanel.NewMenuItem("menuContactCopyFrom", "Copy", new EventHandler(this.menuContactCopyFrom_Click));
			this.menuContactImportOutlook = ContactsTreePanel.NewMenuItem("menuContactImportOutlook", "Import from Outlook", new EventHandler(this.menuContactImportOutlook_Click));
			this.menuContactExportOutlook = ContactsTreePanel.NewMenuItem("menuContactExportOutlook", "Export to Outlook", new EventHandler(this.menuContactExportOutlook_Click));
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			this.tabData.SuspendLayout();
			this.menuContacts.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuContacts
			// 
			this.menuContacts.Items.AddRange(new ToolStripItem[] {
				this.menuContactShowCategories,
				new ToolStripSeparator(),
				this.menuContactNew,
				this.menuContactEdit,
				this.menuContactDelete,
				this.menuContactDisconnect,
				new ToolStripSeparator(),
				this.menuContactCopyFrom,
				new ToolStripSeparator(),
				this.menuContactImportOutlook,
				this.menuContactExportOutlook});
			this.menuContacts.Name = "menuContacts";
			// 
			// imgListTree
			// 
			this.imgListTree.ColorDepth = ColorDepth.Depth32Bit;
			this.imgListTree.ImageSize = new Size(16, 16);
			// 
			// treeContacts
			// 
			this.treeContacts.ContextMenuStrip = this.menuContacts;
			this.treeContacts.Dock = DockStyle.Fill;
			this.treeContacts.HideSelection = false;
			this.treeContacts.ImageList = this.imgListTree;
			this.treeContacts.Name = "treeContacts";
			this.treeContacts.TabIndex = 0;
			// 
			// lblContactInfo
			// 
			this.lblContactInfo.Dock = DockStyle.Top;
			this.lblContactInfo.Name = "lblContactInfo";
			this.lblContactInfo.Padding = new Padding(4);
			this.lblContactInfo.Size = new Size(500, 120);
			// 
			// tabData
			// 
			this.tabData.Controls.Add(this.tabCustomData);
			this.tabData.Controls.Add(this.tabNotes);
			this.tabData.Controls.Add(this.tabDocuments);
			this.tabData.Dock = DockStyle.Fill;
			this.tabData.Name = "tabData";
			this.tabData.SelectedIndex = 0;
			this.tabData.TabIndex = 1;
			// 
			// splitMain
			// 
			this.splitMain.Dock = DockStyle.Fill;
			this.splitMain.Name = "splitMain";
			this.splitMain.Panel1.Controls.Add(this.treeContacts);
			this.splitMain.Panel2.Controls.Add(this.tabData);
			this.splitMain.Panel2.Controls.Add(this.lblContactInfo);
			this.splitMain.Size = new Size(800, 500);
			this.splitMain.SplitterDistance = 280;
			// 
			// ContactsFrame
			// 
			this.ClientSize = new Size(800, 500);
			this.Controls.Add(this.splitMain);
			this.Name = "ContactsFrame";
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.ResumeLayout(false);
			this.tabData.ResumeLayout(false);
			this.menuContacts.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
