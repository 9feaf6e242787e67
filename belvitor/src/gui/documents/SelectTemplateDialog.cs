/*
 * Shows the templates available to the logged user's groups in a single-select list and hands the
 * chosen one back to the caller. The list is filled on the form's Load event. OK closes only when
 * a row is selected and clears the canceled flag; Cancel, Escape or the close box leave the flag
 * set. Callers read IsCanceled, then SelectedTemplate.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.security;


namespace belvitor.gui.documents {
	/// <summary>
	/// Dialogo selecc. template del doc a crear
	/// </summary>
	internal class SelectTemplateDialog : Form {
		private System.ComponentModel.IContainer components;

		private GroupBox gboxTemplates;
		private Button btnOk;
		private Button btnCancel;
		private ContextMenuStrip menuDocuments;
		private ToolStripMenuItem menuDocumentOpen;
		private ListView lstTemplates;
		private ColumnHeader docSubject;
		private ColumnHeader docCategory;
		private ColumnHeader docOutbound;
		private ImageList imgListTree;
		
		/// <summary>
		/// Starts true so any close other than OK reads as canceled.
		/// </summary>
		private bool bCanceled = true;		

		internal SelectTemplateDialog() {			
			InitializeComponent();          
			this.Icon = ResUtils.GetApplicationIcon();

			Load += new EventHandler(SelectTemplateDialog_Load);		
			menuDocuments.Opening += new System.ComponentModel.CancelEventHandler(this.menuDocuments_Opening);
		}

		private void SelectTemplateDialog_Load(object sender, System.EventArgs e) {			
			try {
				ArrayList aGroupsID = CacheDAO.GetUserGroups(Globals.loggedUserID);
				// The user's groups become one string built on grID, which selects the templates
				// fetched next.
				string sGroupsID = StringUtils.ListToString(aGroupsID, "grID");

				ArrayList aDocTemplates = DocumentDAO.GetDocTemplates(sGroupsID);
				this.lstTemplates.Items.Clear();
				foreach(Document document in aDocTemplates) {
					// The third column shows "  x" only for outgoing templates; the Document is
					// kept in Tag so selection can return it.
					string[] subitems = new string[]{document.docSubject, document.documentCategory.dcCategory, document.docOutgoing ? "  x" : string.Empty};
					ListViewItem item = new ListViewItem(subitems);
					item.ImageKey = "document";
					item.Tag = document;

					this.lstTemplates.Items.Add(item);
				}
			}
			catch(Exception ex) {
				// The list was cleared first, so after a failure it may be empty or partial.
				Globals.ShowError(ex);
			}
		}

		private void menuDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bCanViewTemplate = Permissions.IsViewTemplateUser();
			// Rechecked on every opening, so the item follows the current selection and
			// permission.
			this.menuDocumentOpen.Enabled = bCanViewTemplate && this.lstTemplates.SelectedItems.Count > 0;
		}

		private void menuDocumentOpen_Click(object sender, System.EventArgs e)
		{
			try {
				Document selDocument = (this.lstTemplates.SelectedItems.Count > 0) ? (Document) this.lstTemplates.SelectedItems[0].Tag : null;
				if (selDocument == null) {
					return;
				}

				DocUtils.OpenDocument(selDocument, null, this, false, true);
			}
			catch(Exception ex) {
				Globals.ShowError(ex);
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e) {
			// With no selection the dialog stays open, also when Enter fires this through
			// AcceptButton.
			if (this.lstTemplates.SelectedItems.Count <= 0) {
				return;
			}

			this.bCanceled = false;
			this.Close();
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e) {
			this.bCanceled = true;
			this.Close();
		}
        
		internal bool IsCanceled {
			get { return this.bCanceled; }
		}

		internal Document SelectedTemplate
		{
			get
			{
				if (this.lstTemplates.SelectedItems.Count == 0) {
					return null;
				}

				// MultiSelect is off, so the first selected item is the only one.
				Document selDocument = (Document) this.lstTemplates.SelectedItems[0].Tag;
				return selDocument;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )		{
			if( disposing ) {
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTemplateDialog));
			this.menuDocuments = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuDocumentOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.gboxTemplates = new System.Windows.Forms.GroupBox();
			this.lstTemplates = new System.Windows.Forms.ListView();
			this.docSubject = new System.Windows.Forms.ColumnHeader();
			this.docCategory = new System.Windows.Forms.ColumnHeader();
			this.docOutbound = new System.Windows.Forms.ColumnHeader();
			this.imgListTree = new System.Windows.Forms.ImageList(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.menuDocuments.SuspendLayout();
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
			this.menuDocuments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
			this.menuDocumentOpen.Click += new System.EventHandler(this.menuDocumentOpen_Click);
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
			this.lstTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docSubject,
            this.docCategory,
            this.docOutbound});
			this.lstTemplates.Font = null;
			this.lstTemplates.FullRowSelect = true;
			this.lstTemplates.LargeImageList = this.imgListTree;
			this.lstTemplates.MultiSelect = false;
			this.lstTemplates.Name = "lstTemplates";
			this.lstTemplates.SmallImageList = this.imgListTree;
			this.lstTemplates.UseCompatibleStateImageBehavior = false;
			this.lstTemplates.View = System.Windows.Forms.View.Details;
			// 
			// docSubject
			// 
			resources.ApplyResources(this.docSubject, "docSubject");
			// 
			// docCategory
			// 
			resources.ApplyResources(this.docCategory, "docCategory");
			// 
			// docOutbound
			// 
			resources.ApplyResources(this.docOutbound, "docOutbound");
			// 
			// imgListTree
			// 
			this.imgListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTree.ImageStream")));
			this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListTree.Images.SetKeyName(0, "selected1");
			this.imgListTree.Images.SetKeyName(1, "selected2");
			this.imgListTree.Images.SetKeyName(2, "selected3");
			this.imgListTree.Images.SetKeyName(3, "document");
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
			// SelectTemplateDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.gboxTemplates);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.Name = "SelectTemplateDialog";
			this.ShowInTaskbar = false;
			this.menuDocuments.ResumeLayout(false);
			this.gboxTemplates.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
