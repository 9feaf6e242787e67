/*
 * Lets the user pick one contact from a tree and hands it to the caller through SelectedContact
 * once the dialog is closed with OK. The tree is filled on Load from ContactsDAO.GetValidContacts
 * through TreeUtils, and rebuilt whenever category grouping is toggled. A context menu on the tree
 * can create, delete, disconnect or copy a contact. Each menu action works on nodeClicked, the
 * node last clicked with any mouse button, not on the tree's selection. bCancelled and
 * contactChosen carry the OK/Cancel outcome from the button handlers to the SelectedContact
 * getter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.security;
using belvitor.gui.ds;

namespace belvitor.gui.contacts
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Dialog to select an existing contact (or none)
	/// </summary>
	internal class SelectContactDialog : Form
	{
		private IContainer components;
		private TreeView treeContacts;
		private Button btnOK;
		private Button btnCancel;
		private ContextMenuStrip menuContacts;
		private ToolStripMenuItem menuContactShowCategories;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem menuContactNew;
		private ToolStripMenuItem menuContactDelete;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuContactDisconnect;
		private ImageList imgListTree;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem menuContactCopy;
		private ToolStripMenuItem menuContactCopyFrom;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem menuContactCopyHere;
		private ToolStripMenuItem menuContactMoveHere;
		private ToolTip toolTip;
		/// <summary>
		/// Passed to TreeUtils on every build and add, so new nodes follow the same layout as the
		/// rest of the tree; toggled only by the Show categories menu item.
		/// </summary>
		private bool showCategories;
		/// <summary>
		/// Stays null until the first node click, so the menu handlers guard against null before
		/// using it.
		/// </summary>
		private TreeNode nodeClicked;

		/// <summary>
		/// Starts true so that closing by the window's close box or Esc (CancelButton) leaves
		/// SelectedContact null.
		/// </summary>
		private bool bCancelled = true;
		/// <summary>
		/// Copy of the selection taken when OK is pressed; the getter prefers it over the tree's
		/// current selection.
		/// </summary>
		private Contact contactChosen = null;
		/// <summary>
		/// Last text given to the tooltip, kept so SetToolTip is only called when the hovered node
		/// changes.
		/// </summary>
		private string sCurTooltip = string.Empty;

		///////////////////////////////////////////////////////////////////////
		internal SelectContactDialog() 
		{
			// InitializeComponent wires the button and menu item Click handlers; the handlers
			// attached below are the rest.
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();

			// Callbacks
			Load += new EventHandler(SelectContactsDialog_Load);
			treeContacts.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeContacts_NodeMouseClick);
			treeContacts.MouseMove += new MouseEventHandler(treeContacts_MouseMove);
			menuContacts.Opening += new CancelEventHandler(menuContacts_Opening);
		}

		///////////////////////////////////////////////////////////////////////
        private void SelectContactsDialog_Load(Object sender, EventArgs e)
		{
			try
			{
				// Without initialised data the tree is left empty rather than querying the
				// database.
				if (!HibernateUtil.IsDataInited())
				{
					return;
				}
				buildContactsTree(false);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
        }
		
		///////////////////////////////////////////////////////////////////////
		private TreeNode addContactToTree(Contact contact)
		{
			// Returns the node created for the contact so callers can select it.
			return TreeUtils.AddContactToTree(treeContacts, contact, menuContacts, showCategories);
		}
		
		///////////////////////////////////////////////////////////////////////
		private void buildContactsTree(bool saveSelection)
		{
			try
			{
				ArrayList rgContacts = ContactsDAO.GetValidContacts();
				// saveSelection is passed through unchanged: false on the first build, true when
				// rebuilding after the category toggle.
				TreeUtils.BuildContactsTree(rgContacts, treeContacts, menuContacts, showCategories, 
					saveSelection, null);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal Contact SelectedContact
		{
			get
			{
				// While bCancelled is true both checks fail and the result is null. Otherwise the
				// stored contactChosen wins; failing that, the selected node counts only if its
				// Tag is a Contact, so a category or root node yields null.
				if ((!bCancelled) && (contactChosen != null))
					return contactChosen;
				if ((!bCancelled) && (treeContacts.SelectedNode != null) && (treeContacts.SelectedNode.Tag != null) &&
					(treeContacts.SelectedNode.Tag is Contact))
				{
					return (Contact) treeContacts.SelectedNode.Tag;
				}
				return null;
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// "OK" button clicked
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) 
		{
			try
			{
				// Cleared before the getter is read, because the getter returns null whenever
				// bCancelled is true.
				bCancelled = false;
				if (SelectedContact == null)
				{
					// Restored so the dialog stays open and still reads as cancelled if it is
					// later closed another way.
					bCancelled = true;
					Globals.ShowError(LangUtils.GetResString("contactSelectionMandatory"));
					return;
				}
				contactChosen = SelectedContact;	// Mono clears the tree's selection as the dialog closes
				Close();
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}	
		
		///////////////////////////////////////////////////////////////////////
		///<summary>
		/// "Cancel" button clicked
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				bCancelled = true;
				Close();
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
        private void treeContacts_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Fires for every mouse button, so a right-click sets the target of the context menu
			// that opens next.
			nodeClicked = e.Node;
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_MouseMove(object sender, MouseEventArgs e) 
		{
			try
			{
				// Show tooltip if hovering a Contact
				string sTooltip = string.Empty;
				TreeNode node = treeContacts.GetNodeAt(e.Location);
				if (node != null && node.Tag != null && node.Tag is Contact)
				{
					Contact contact = (Contact) node.Tag;
					sTooltip = contact.GetTooltipText().Trim();
				}
				// Example: moving within one contact's node gives the same text and skips
				// SetToolTip; moving onto empty space gives an empty string, which replaces the
				// tooltip once.
				if (sCurTooltip != sTooltip)
				{
					sCurTooltip = sTooltip;
					this.toolTip.SetToolTip(treeContacts, sTooltip);
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu "Contacts" opening
		/// </summary>
		private void menuContacts_Opening(object sender, CancelEventArgs e)
		{
			// With no node clicked yet, the items keep whatever Enabled state they already had.
			if (nodeClicked == null)
			{
				return;
			}
			// Permissions
			bool bControlAllowed  = Permissions.IsControlContactUser();
			Permissions.IsEditContactUser();
			// Node information
			Contact cont = (nodeClicked.Tag is Contact) ? (Contact) nodeClicked.Tag : null;
			// Build menu
			menuContactNew.Enabled = bControlAllowed;
			menuContactDelete.Enabled = bControlAllowed && (cont != null);
			// Offered only for a contact that currently has a parent contact.
			menuContactDisconnect.Enabled = bControlAllowed && (cont != null) && (cont.parentContact != null);
			CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatContact.Name);
			menuContactCopyFrom.Enabled = bControlAllowed && (cont != null);
			// Not Implemented
			menuContactCopyHere.Enabled = false;
			menuContactMoveHere.Enabled = false;
		}
		
		///////////////////////////////////////////////////////////////////////
		private void menuContactShowCategories_Click(object sender, EventArgs e)
		{
			try
			{
				showCategories = !showCategories;
				menuContactShowCategories.Checked = showCategories;
				// Rebuilds from the database so every node is laid out for the new showCategories
				// value.
				buildContactsTree(true);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu item "Contacts / New contact" menu item clicked
		/// </summary>
		private void menuContactNew_Click(object sender, EventArgs e)
		{
			try
			{
				Contact contSelected = (nodeClicked.Tag != null && nodeClicked.Tag is Contact) ? 
					(Contact) nodeClicked.Tag : null;
				// A category is passed only in category view and only when a category node was
				// clicked; otherwise the new contact gets neither a parent nor a category from
				// here.
				ContactCategory cat = (showCategories && nodeClicked.Tag != null && nodeClicked.Tag is ContactCategory) ? 
					(ContactCategory) nodeClicked.Tag : null;
				NewContactDialog dlg = new NewContactDialog(contSelected, cat);
				dlg.ShowDialog(this);
				Contact cont = dlg.DataObj;
				// DataObj is read after the modal dialog returns; when it is null nothing is added
				// to the tree.
				if (cont != null)
				{
					TreeNode node = addContactToTree(cont);
					this.treeContacts.SelectedNode = node;
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu item "Contacts / Delete contact" clicked
		/// </summary>
		private void menuContactDelete_Click(Object sender, EventArgs e)
		{
			if (nodeClicked == null ||
				!Globals.AskAreYouSure())
			{
				return;
			}
			try
			{
				Contact contToDelete = (Contact) nodeClicked.Tag;
				// The node is removed only after DeleteContact returns; if it throws, the tree
				// still shows the contact.
				DeleteDS.DeleteContact(contToDelete);
				TreeNode nodeUpdate = nodeClicked;
				nodeUpdate.Remove();
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu item "Contacts / Disconnect contact" clicked
		/// </summary>
		private void menuContactDisconnect_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null ||
				!Globals.AskAreYouSure())
			{
				return;
			}
			try
			{
				Contact contUpdate = (Contact) nodeClicked.Tag;
				// Clears the link to the parent, stamps the modified fields with the logged-in
				// user and saves before touching the tree.
				contUpdate.parentContact = null;
				TableUtils.SetUserTimestamp(contUpdate, "coModified", "coModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(contUpdate);

				// Update tree view
				TreeNode nodeUpdate = nodeClicked;
				// The node is removed and re-added instead of edited so that TreeUtils places it
				// where a contact without a parent belongs.
				nodeUpdate.Remove();
				nodeUpdate = addContactToTree(contUpdate);
				this.treeContacts.SelectedNode = nodeUpdate;
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu item "Copy / Copy from..." clicked
		/// </summary>
		private void menuContactCopyFrom_Click(Object sender, EventArgs e)
		{
			if (nodeClicked == null)
			{
				return;
			}
			try
			{
				object selectedObject = nodeClicked.Tag;
				// Puts the clicked node's Tag on the clipboard through CopyPasteUtils.
				CopyPasteUtils.CopyObject(selectedObject);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Context menu item "Copy / Copy here" clicked
		/// </summary>
		private void menuContactCopyHere_Click(Object sender, EventArgs e)
		{
			if (nodeClicked == null)
			{
				return;
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		private void menuContactMoveHere_Click(object sender, EventArgs e)
		{
			if (nodeClicked == null)
			{
				return;
			}
		}

		///////////////////////////////////////////////////////////////////////
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns the image list, context menu and
			// tooltip.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		///////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectContactDialog));
			this.treeContacts = new TreeView();
			this.imgListTree = new ImageList(this.components);
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.menuContacts = new ContextMenuStrip(this.components);
			this.menuContactShowCategories = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.menuContactNew = new ToolStripMenuItem();
			this.menuContactDelete = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.menuContactDisconnect = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.menuContactCopy = new ToolStripMenuItem();
			this.menuContactCopyFrom = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.menuContactCopyHere = new ToolStripMenuItem();
			this.menuContactMoveHere = new ToolStripMenuItem();
			this.toolTip = new ToolTip(this.components);
			this.menuContacts.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeContacts
			// 
			this.treeContacts.AccessibleDescription = null;
			this.treeContacts.AccessibleName = null;
			resources.ApplyResources(this.treeContacts, "treeContacts");
			this.treeContacts.BackgroundImage = null;
			this.treeContacts.Font = null;
			this.treeContacts.ImageList = this.imgListTree;
			this.treeContacts.Name = "treeContacts";
			this.toolTip.SetToolTip(this.treeContacts, resources.GetString("treeContacts.ToolTip"));
			// 
			// imgListTree
			// 
			this.imgListTree.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListTree.ImageStream")));
			this.imgListTree.TransparentColor = Color.Transparent;
			this.imgListTree.Images.SetKeyName(0, "root");
			this.imgListTree.Images.SetKeyName(1, "company");
			this.imgListTree.Images.SetKeyName(2, "contact");
			this.imgListTree.Images.SetKeyName(3, "category");
			this.imgListTree.Images.SetKeyName(4, "selected1");
			this.imgListTree.Images.SetKeyName(5, "selected2");
			this.imgListTree.Images.SetKeyName(6, "selected3");
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.toolTip.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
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
			this.toolTip.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// menuContacts
			// 
			this.menuContacts.AccessibleDescription = null;
			this.menuContacts.AccessibleName = null;
			resources.ApplyResources(this.menuContacts, "menuContacts");
			this.menuContacts.BackgroundImage = null;
			this.menuContacts.Font = null;
			this.menuContacts.Items.AddRange(new ToolStripItem[] {
				this.menuContactShowCategories,
				this.toolStripSeparator4,
				this.menuContactNew,
				this.menuContactDelete,
				this.toolStripSeparator1,
				this.menuContactDisconnect,
				this.toolStripSeparator2,
				this.menuContactCopy});
			this.menuContacts.Name = "menuContacts";
			this.toolTip.SetToolTip(this.menuContacts, resources.GetString("menuContacts.ToolTip"));
			// 
			// menuContactShowCategories
			// 
			this.menuContactShowCategories.AccessibleDescription = null;
			this.menuContactShowCategories.AccessibleName = null;
			resources.ApplyResources(this.menuContactShowCategories, "menuContactShowCategories");
			this.menuContactShowCategories.BackgroundImage = null;
			this.menuContactShowCategories.Name = "menuContactShowCategories";
			this.menuContactShowCategories.ShortcutKeyDisplayString = null;
			this.menuContactShowCategories.Click += new EventHandler(this.menuContactShowCategories_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.AccessibleDescription = null;
			this.toolStripSeparator4.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// menuContactNew
			// 
			this.menuContactNew.AccessibleDescription = null;
			this.menuContactNew.AccessibleName = null;
			resources.ApplyResources(this.menuContactNew, "menuContactNew");
			this.menuContactNew.BackgroundImage = null;
			this.menuContactNew.Name = "menuContactNew";
			this.menuContactNew.ShortcutKeyDisplayString = null;
			this.menuContactNew.Click += new EventHandler(this.menuContactNew_Click);
			// 
			// menuContactDelete
			// 
			this.menuContactDelete.AccessibleDescription = null;
			this.menuContactDelete.AccessibleName = null;
			resources.ApplyResources(this.menuContactDelete, "menuContactDelete");
			this.menuContactDelete.BackgroundImage = null;
			this.menuContactDelete.Name = "menuContactDelete";
			this.menuContactDelete.ShortcutKeyDisplayString = null;
			this.menuContactDelete.Click += new EventHandler(this.menuContactDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// menuContactDisconnect
			// 
			this.menuContactDisconnect.AccessibleDescription = null;
			this.menuContactDisconnect.AccessibleName = null;
			resources.ApplyResources(this.menuContactDisconnect, "menuContactDisconnect");
			this.menuContactDisconnect.BackgroundImage = null;
			this.menuContactDisconnect.Name = "menuContactDisconnect";
			this.menuContactDisconnect.ShortcutKeyDisplayString = null;
			this.menuContactDisconnect.Click += new EventHandler(this.menuContactDisconnect_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// menuContactCopy
			// 
			this.menuContactCopy.AccessibleDescription = null;
			this.menuContactCopy.AccessibleName = null;
			resources.ApplyResources(this.menuContactCopy, "menuContactCopy");
			this.menuContactCopy.BackgroundImage = null;
			this.menuContactCopy.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuContactCopyFrom,
				this.toolStripSeparator3,
				this.menuContactCopyHere,
				this.menuContactMoveHere});
			this.menuContactCopy.Name = "menuContactCopy";
			this.menuContactCopy.ShortcutKeyDisplayString = null;
			// 
			// menuContactCopyFrom
			// 
			this.menuContactCopyFrom.AccessibleDescription = null;
			this.menuContactCopyFrom.AccessibleName = null;
			resources.ApplyResources(this.menuContactCopyFrom, "menuContactCopyFrom");
			this.menuContactCopyFrom.BackgroundImage = null;
			this.menuContactCopyFrom.Name = "menuContactCopyFrom";
			this.menuContactCopyFrom.ShortcutKeyDisplayString = null;
			this.menuContactCopyFrom.Click += new EventHandler(this.menuContactCopyFrom_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.AccessibleDescription = null;
			this.toolStripSeparator3.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// menuContactCopyHere
			// 
			this.menuContactCopyHere.AccessibleDescription = null;
			this.menuContactCopyHere.AccessibleName = null;
			resources.ApplyResources(this.menuContactCopyHere, "menuContactCopyHere");
			this.menuContactCopyHere.BackgroundImage = null;
			this.menuContactCopyHere.Name = "menuContactCopyHere";
			this.menuContactCopyHere.ShortcutKeyDisplayString = null;
			this.menuContactCopyHere.Click += new EventHandler(this.menuContactCopyHere_Click);
			// 
			// menuContactMoveHere
			// 
			this.menuContactMoveHere.AccessibleDescription = null;
			this.menuContactMoveHere.AccessibleName = null;
			resources.ApplyResources(this.menuContactMoveHere, "menuContactMoveHere");
			this.menuContactMoveHere.BackgroundImage = null;
			this.menuContactMoveHere.Name = "menuContactMoveHere";
			this.menuContactMoveHere.ShortcutKeyDisplayString = null;
			this.menuContactMoveHere.Click += new EventHandler(this.menuContactMoveHere_Click);
			// 
			// SelectContactDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.treeContacts);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.Name = "SelectContactDialog";
			this.ShowInTaskbar = false;
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.menuContacts.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
