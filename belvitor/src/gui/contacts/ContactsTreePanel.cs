/*
 * Lists the contacts linked to one parent object, read from the IBaseDS given to populateTree, and
 * lets the user add, create, edit, remove, copy and paste them. Every add path (pick, new or
 * paste) goes through AddContact. AddContact skips contacts already linked and calls
 * ClipCopyDS.CopyObject with the contact and the data source's parent. RemoveContact chooses a
 * disconnect call by the parent's type. Both then reload the whole tree from the data source. The
 * static tooltip, menu-item and tab-page helpers are also used by ContactsFrame.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.contacts
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Tree of the contacts linked to an object (appointment, category, process, workflow)
	/// </summary>
	internal class ContactsTreePanel : UserControl
	{
		#region event "new document for a contact"
		/// <summary>
		/// Carries the contact for which a new document was asked. The contact is fixed at
		/// construction and read-only.
		/// </summary>
		public class ContactDocRequestedEventArgs : EventArgs
		{
			private Contact contact;

			public ContactDocRequestedEventArgs(Contact contact)
			{
				this.contact = contact;
			}

			public Contact Contact
			{
				get { return contact; }
			}
		}

		public delegate void ContactDocRequestedHandler(object source, ContactDocRequestedEventArgs e);

		/// <summary>
		/// Raised only by the "new document" menu item. That item is enabled only while a handler
		/// is attached.
		/// </summary>
		internal event ContactDocRequestedHandler ContactDocRequested;
		#endregion

		private IContainer components = null;
		/// <summary>
		/// Source of the listed contacts and target of adds and removes. It is null before
		/// populateTree, after populateTree(null) and after formClosing, which disables adding,
		/// removing and pasting.
		/// </summary>
		private IBaseDS dataSrc;
		/// <summary>
		/// Node the menu and double-click handlers act on. It is cleared whenever the tree is
		/// refilled, because the old nodes are discarded.
		/// </summary>
		private TreeNode nodeClicked;
		private string sCurTooltip = string.Empty;

		private TreeView treeContacts;
		private ImageList imgListTree;
		private ToolTip toolTip;
		private ContextMenuStrip menuContacts;
		private ToolStripMenuItem menuContactAdd;
		private ToolStripMenuItem menuContactNew;
		private ToolStripMenuItem menuContactEdit;
		private ToolStripMenuItem menuContactRemove;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem menuContactNewDoc;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem menuContactCopyFrom;
		private ToolStripMenuItem menuContactCopyHere;

		///////////////////////////////////////////////////////////////////////
		public ContactsTreePanel()
		{
			InitializeComponent();

			treeContacts.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeContacts_NodeMouseClick);
			treeContacts.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeContacts_NodeMouseDoubleClick);
			treeContacts.MouseMove += new MouseEventHandler(treeContacts_MouseMove);
			menuContacts.Opening += new CancelEventHandler(menuContacts_Opening);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Shows the contacts of the data source (null clears the tree)
		/// </summary>
		internal void populateTree(IBaseDS ds)
		{
			// The tree is cleared before the null check, so a null source leaves it empty. The
			// list is built without categories and without saving the selection, then fully
			// expanded. Errors are shown, not thrown.
			dataSrc = ds;
			nodeClicked = null;
			try
			{
				treeContacts.Nodes.Clear();
				if (dataSrc == null)
					return;
				ArrayList alContacts = new ArrayList(dataSrc.GetDataList(false));
				TreeUtils.BuildContactsTree(alContacts, treeContacts, treeContacts.ContextMenuStrip, false, false, null);
				treeContacts.ExpandAll();
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		internal void formClosing()
		{
			// After this, a menu opening shows add, new, remove and paste disabled, because
			// dataSrc is null.
			dataSrc = null;
			nodeClicked = null;
		}

		///////////////////////////////////////////////////////////////////////
		private Contact GetClickedContact()
		{
			return (nodeClicked != null && nodeClicked.Tag is Contact) ? (Contact)nodeClicked.Tag : null;
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Links a contact to the object shown (contacts are shared: only the link is new)
		/// </summary>
		internal void AddContact(Contact contact)
		{
			if (contact == null || dataSrc == null)
				return;
			// Duplicates are detected by coID across the current linked list. For example, adding
			// a contact with coID 42 when 42 is already listed returns at this loop and nothing is
			// written.
			foreach (Contact linked in dataSrc.GetDataList(false))
			{
				if (linked.coID == contact.coID)
					return;
			}
			ClipCopyDS.CopyObject(contact, dataSrc.GetParent());
			// Reloading also clears nodeClicked.
			populateTree(dataSrc);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Removes the link of a contact to the object shown (the contact stays)
		/// </summary>
		internal void RemoveContact(Contact contact)
		{
			if (contact == null || dataSrc == null)
				return;
			// Process, Appointment, Category and Workflow parents each have their own DeleteDS
			// call. Any other parent falls back to the data source's DeleteData.
			object oParent = dataSrc.GetParent();
			if (oParent is Process)
				DeleteDS.DisconProcessContact((Process)oParent, contact, true, true);
			else if (oParent is Appointment)
				DeleteDS.DisconAppointContact((Appointment)oParent, contact, true, true);
			else if (oParent is Category)
				DeleteDS.DisconCategoryContact((Category)oParent, contact);
			else if (oParent is Workflow)
				DeleteDS.DisconWorkflowContact((Workflow)oParent, contact);
			else
				dataSrc.DeleteData(contact);
			populateTree(dataSrc);
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Selecting on click makes a right-click target the node under the mouse before
			// Opening reads the selection.
			nodeClicked = e.Node;
			treeContacts.SelectedNode = e.Node;
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			nodeClicked = e.Node;
			// Only contact nodes open the editor on double-click.
			if (GetClickedContact() != null)
				menuContactEdit_Click(sender, e);
		}

		///////////////////////////////////////////////////////////////////////
		private void treeContacts_MouseMove(object sender, MouseEventArgs e)
		{
			sCurTooltip = ShowContactTooltip(treeContacts, toolTip, e.Location, sCurTooltip);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Shows the tooltip text of the contact under the mouse in a contacts tree (when it changes); the text shown
		/// </summary>
		internal static string ShowContactTooltip(TreeView tree, ToolTip toolTip, Point ptMouse, string sCurTooltip)
		{
			// The caller keeps the returned text and passes it back on the next mouse move, so
			// SetToolTip is called only when the text changes. Over no node, or over a non-contact
			// node, the text is empty, which clears the tooltip. Errors are only logged, and the
			// text current at that point is returned.
			try
			{
				string sTooltip = string.Empty;
				TreeNode node = tree.GetNodeAt(ptMouse);
				if (node != null && node.Tag is Contact)
					sTooltip = ((Contact)node.Tag).GetTooltipText().Trim();
				if (sCurTooltip != sTooltip)
				{
					sCurTooltip = sTooltip;
					toolTip.SetToolTip(tree, sTooltip);
				}
			}
			catch (Exception exc)
			{
				Globals.LogError(exc);
			}
			return sCurTooltip;
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContacts_Opening(object sender, CancelEventArgs e)
		{
			// Unlike ContactsFrame, this always overwrites nodeClicked with the selected node.
			// Add, new, remove and paste need an editable source, and new also needs the control
			// permission. Edit and copy need only a contact node.
			nodeClicked = treeContacts.SelectedNode;
			Contact contact = GetClickedContact();
			bool bEditable = dataSrc != null && dataSrc.IsDataEditable();
			menuContactAdd.Enabled = bEditable;
			menuContactNew.Enabled = bEditable && Permissions.IsControlContactUser();
			menuContactEdit.Enabled = contact != null;
			menuContactRemove.Enabled = bEditable && contact != null;
			menuContactNewDoc.Enabled = contact != null && ContactDocRequested != null;
			menuContactCopyFrom.Enabled = contact != null;
			// Paste is offered only when the clipboard object under the contact data format is a
			// Contact.
			menuContactCopyHere.Enabled = bEditable &&
				CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatContact.Name) is Contact;
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactAdd_Click(object sender, EventArgs e)
		{
			try
			{
				SelectContactDialog dlg = new SelectContactDialog();
				dlg.ShowDialog(this);
				// The result goes straight to AddContact, which ignores null and contacts already
				// linked.
				AddContact(dlg.SelectedContact);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactNew_Click(object sender, EventArgs e)
		{
			try
			{
				// The clicked contact is passed to the dialog without a category. A created
				// contact is then linked through AddContact.
				NewContactDialog dlg = new NewContactDialog(GetClickedContact(), null);
				dlg.ShowDialog(this);
				AddContact(dlg.DataObj);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactEdit_Click(object sender, EventArgs e)
		{
			try
			{
				Contact contact = GetClickedContact();
				if (contact == null)
					return;
				EditContactDialog dlg = new EditContactDialog(contact);
				// On OK only the node's text is refreshed; the node is not moved or rebuilt.
				if (dlg.ShowDialog(this) == DialogResult.OK)
					nodeClicked.Text = contact.ToString();
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactRemove_Click(object sender, EventArgs e)
		{
			Contact contact = GetClickedContact();
			// Confirmation is asked before the try block, and only when a contact node is
			// targeted.
			if (contact == null || !Globals.AskAreYouSure())
				return;
			try
			{
				RemoveContact(contact);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactNewDoc_Click(object sender, EventArgs e)
		{
			try
			{
				Contact contact = GetClickedContact();
				// The attached handler creates the document; this only raises the event.
				if (contact != null && ContactDocRequested != null)
					ContactDocRequested(this, new ContactDocRequestedEventArgs(contact));
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactCopyFrom_Click(object sender, EventArgs e)
		{
			try
			{
				// Only contact nodes are copied to the clipboard.
				Contact contact = GetClickedContact();
				if (contact != null)
					CopyPasteUtils.CopyObject(contact);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		private void menuContactCopyHere_Click(object sender, EventArgs e)
		{
			try
			{
				// The `as` cast gives null for a non-contact clipboard object, which AddContact
				// ignores. The duplicate check still applies.
				AddContact(CopyPasteUtils.GetClipObject(CopyPasteUtils.DataFormatContact.Name) as Contact);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			// Disposes the container that owns the image list, tooltip and context menu.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Designer help (also of the contacts and categories frames): a menu item
		/// </summary>
		internal static ToolStripMenuItem NewMenuItem(string sName, string sText, EventHandler onClick)
		{
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Name = sName;
			item.Text = sText;
			// The handler is attached to Click, so callers need no separate wiring for menu
			// clicks.
			item.Click += onClick;
			return item;
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Designer help of the contacts and categories frames: a tab page filled by the panel
		/// </summary>
		internal static TabPage NewTabPage(string sName, string sText, Control pnl)
		{
			TabPage page = new TabPage();
			page.Name = sName;
			page.Text = sText;
			// The panel is docked to fill before it is added, so it takes up the whole tab page.
			pnl.Dock = DockStyle.Fill;
			page.Controls.Add(pnl);
			return page;
		}

		///////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new Container();
			this.treeContacts = new TreeView();
			this.imgListTree = new ImageList(this.components);
			this.toolTip = new ToolTip(this.components);
			this.menuContacts = new ContextMenuStrip(this.components);
			this.menuContactAdd = NewMenuItem("menuContactAdd", "Add existing contact...", new EventHandler(this.menuContactAdd_Click));
			this.menuContactNew = NewMenuItem("menuContactNew", "New contact...", new EventHandler(this.menuContactNew_Click));
			this.menuContactEdit = NewMenuItem("menuContactEdit", "Edit contact...", new EventHandler(this.menuContactEdit_Click));
			this.menuContactRemove = NewMenuItem("menuContactRemove", "Remove from list", new EventHandler(this.menuContactRemove_Click));
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.menuContactNewDoc = NewMenuItem("menuContactNewDoc", "New document for contact...", new EventHandler(this.menuContactNewDoc_Click));
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.menuContactCopyFrom = NewMenuItem("menuContactCopyFrom", "Copy", new EventHandler(this.menuContactCopyFrom_Click));
			this.menuContactCopyHere = NewMenuItem("menuContactCopyHere", "Paste here", new EventHandler(this.menuContactCopyHere_Click));
			this.menuContacts.SuspendLayout();
			this.SuspendLayout();
			// 
			// imgListTree
			// 
			this.imgListTree.ColorDepth = ColorDepth.Depth32Bit;
			this.imgListTree.ImageSize = new Size(16, 16);
			this.imgListTree.TransparentColor = Color.Transparent;
			// 
			// menuContacts
			// 
			this.menuContacts.Items.AddRange(new ToolStripItem[] {
				this.menuContactAdd,
				this.menuContactNew,
				this.menuContactEdit,
				this.menuContactRemove,
				this.toolStripSeparator1,
				this.menuContactNewDoc,
				this.toolStripSeparator2,
				this.menuContactCopyFrom,
				this.menuContactCopyHere});
			this.menuContacts.Name = "menuContacts";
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
			// ContactsTreePanel
			// 
			this.Controls.Add(this.treeContacts);
			this.Name = "ContactsTreePanel";
			this.Size = new Size(250, 200);
			this.menuContacts.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
