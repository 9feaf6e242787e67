/*
 * A child window that lists the logged-in user's groups on the left and the document templates of
 * the selected group on the right. Each change of group builds a new GroupTemplatesDS and refills
 * the list. The buttons follow whether that source is editable and whether a template is selected.
 * A new template comes from NewTemplateDialog through CreateTemplate, is marked as a template, and
 * is opened unless it was imported.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.ds.docs;
using belvitor.gui.main;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	/// <summary>
	/// Document templates of the user's groups: list, new template, open, properties, delete.
	/// </summary>
	internal class DocTemplatesFrame : Form, IChildForm
	{
		#region fields
		/// <summary>
		/// Selected only when nothing else is selected; later refreshes keep the current group.
		/// </summary>
		private Group groupToSelect;
		/// <summary>
		/// Rebuilt by every FillTemplates call; null while no group is selected.
		/// </summary>
		private GroupTemplatesDS dataSrc;

		private ListBox lstGroups;
		private Splitter splitter;
		private ListView lvTemplates;
		private ColumnHeader colSubject;
		private ColumnHeader colCategory;
		private ColumnHeader colVersion;
		private Panel pnlButtons;
		private Button btnNew;
		private Button btnOpen;
		private Button btnProperties;
		private Button btnDelete;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.DOC_TEMPLATES;
		}

		public long GetObjID()
		{
			// 0, because the frame is not tied to one object.
			return 0;
		}

		public void RefreshForm()
		{
			try
			{
				// The current selection wins over the group given to the constructor.
				Group groupSel = SelectedGroup != null ? SelectedGroup : groupToSelect;
				lstGroups.Items.Clear();
				foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				{
					lstGroups.Items.Add(group);
					if (groupSel != null && group.grID == groupSel.grID)
						lstGroups.SelectedItem = group;
				}
				// When no group matched, the first one is selected.
				if (lstGroups.SelectedIndex < 0 && lstGroups.Items.Count > 0)
					lstGroups.SelectedIndex = 0;
				// Called here as well, so the list and buttons are updated even when no selection
				// event fired, for example when there are no groups.
				FillTemplates();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			// Only new and delete are handled; every other action returns false.
			switch (action)
			{
				case SysAction.NEW_ITEM:
					btnNew_Click(this, EventArgs.Empty);
					return true;
				case SysAction.DELETE_ITEM:
					btnDelete_Click(this, EventArgs.Empty);
					return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// The templates frame; group (may be null) is the group shown first.
		/// </summary>
		internal DocTemplatesFrame(Group group)
		{
			groupToSelect = group;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			// The lists are filled on Load, not in the constructor.
			Load += delegate { RefreshForm(); };
		}

		private Group SelectedGroup
		{
			get { return lstGroups.SelectedItem as Group; }
		}

		private void FillTemplates()
		{
			lvTemplates.Items.Clear();
			dataSrc = SelectedGroup != null ? new GroupTemplatesDS(SelectedGroup) : null;
			// Without one of the three template permissions no templates are listed, though
			// dataSrc is still set.
			if (dataSrc != null && (Permissions.IsViewTemplateUser() || Permissions.IsEditTemplateUser() || Permissions.IsControlTemplateUser()))
			{
				foreach (Document doc in dataSrc.GetDataList(false))
				{
					ListViewItem item = new ListViewItem(new string[] { doc.docSubject,
						doc.documentCategory != null ? doc.documentCategory.ToString() : string.Empty, doc.docVersion.ToString() });
					item.Tag = doc;
					lvTemplates.Items.Add(item);
				}
			}
			EnableControls();
		}

		private Document SelectedTemplate
		{
			// The list allows one selection, so the first selected item is the template.
			get { return lvTemplates.SelectedItems.Count > 0 ? (Document)lvTemplates.SelectedItems[0].Tag : null; }
		}

		private void EnableControls()
		{
			bool bEditable = dataSrc != null && dataSrc.IsDataEditable();
			btnNew.Enabled = bEditable;
			// New and Delete need an editable source; Open and Properties need only a selected
			// template.
			btnDelete.Enabled = bEditable && SelectedTemplate != null;
			btnOpen.Enabled = SelectedTemplate != null;
			btnProperties.Enabled = SelectedTemplate != null;
		}

		private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				FillTemplates();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lvTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		#region actions
		private void btnNew_Click(object sender, EventArgs e)
		{
			if (SelectedGroup == null)
			{
				Globals.ShowMessage(LangUtils.GetResString("docTemplatesNoGroup"));
				return;
			}
			try
			{
				NewTemplateDialog dlg = new NewTemplateDialog();
				dlg.ShowDialog(this);
				if (dlg.IsCancelled)
					return;
				// Null when the user cancels the file or category dialog, or the action is not one
				// of the four.
				Document doc = CreateTemplate(SelectedGroup, dlg, this);
				if (doc == null)
					return;
				// The refill replaces dataSrc, so the new template is opened with the new source.
				FillTemplates();
				// Imported files are not opened afterwards.
				if (dlg.GetAction() != NEWDOC_ACTION.IMPORT_DOC)
					DocUtils.OpenDocument(doc, dataSrc, this, false, true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Makes the template chosen in the dialog under the group.
		/// </summary>
		private static Document CreateTemplate(Group group, NewTemplateDialog dlg, IWin32Window owner)
		{
			Document doc = null;
			DocumentCategory docCat = dlg.GetDocCategory();
			switch (dlg.GetAction())
			{
				case NEWDOC_ACTION.IMPORT_DOC:
					OpenFileDialog ofd = new OpenFileDialog();
					ofd.Title = LangUtils.GetResString("chooseDocTitle");
					if (ofd.ShowDialog(owner) != DialogResult.OK)
						return null;
					// A null subject lets it come from the file name.
					doc = DocumentsListPanel.ImportDocument(group, ofd.FileName, docCat, false, dlg.IsSubjectFromFilename ? null : dlg.GetDocSubject());
					break;
				case NEWDOC_ACTION.SCAN_DOC:
					doc = DocumentsListPanel.CreateScannedDocument(group, docCat, dlg.GetDocSubject());
					break;
				case NEWDOC_ACTION.USE_CATEGORY_DOC:
					SelectCategoryDocDialog dlgCatDoc = new SelectCategoryDocDialog();
					dlgCatDoc.ShowDialog(owner);
					if (dlgCatDoc.SelectedDocument == null)
						return null;
					doc = DocumentsListPanel.CreateFromDocument(group, dlgCatDoc.SelectedDocument, docCat, dlg.IsSubjectFromDocument ? null : dlg.GetDocSubject());
					break;
				case NEWDOC_ACTION.EMPTY_DOC:
					doc = DocumentsListPanel.CreateEmptyDocument(group, dlg.EmptyDocType, docCat, dlg.GetDocSubject());
					break;
				default:
					return null;
			}
			// Every created document is marked as a template before its flags are set.
			doc.docTemplate = true;
			DocumentsListPanel.SetDocumentFlags(doc, dlg.IsOutgoing, dlg.IsPrivate, dlg.IsSensData, dlg.IsQuickArch, null);
			return doc;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			DocumentsListPanel.OpenDocument(SelectedTemplate, dataSrc, this);
		}

		private void btnProperties_Click(object sender, EventArgs e)
		{
			DocumentsListPanel.ShowDocumentFrame(SelectedTemplate, dataSrc);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			Document doc = SelectedTemplate;
			// Confirmation is asked only when there is a template and a data source.
			if (doc == null || dataSrc == null || !Globals.AskAreYouSure())
				return;
			try
			{
				dataSrc.DeleteData(doc);
				FillTemplates();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Double-clicking the template list runs the same handler as the Open button.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstGroups = new System.Windows.Forms.ListBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.lvTemplates = new System.Windows.Forms.ListView();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.colCategory = new System.Windows.Forms.ColumnHeader();
			this.colVersion = new System.Windows.Forms.ColumnHeader();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnProperties = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			this.lstGroups.Dock = System.Windows.Forms.DockStyle.Left;
			this.lstGroups.Name = "lstGroups";
			this.lstGroups.Size = new System.Drawing.Size(180, 400);
			this.lstGroups.TabIndex = 0;
			this.lstGroups.SelectedIndexChanged += new System.EventHandler(this.lstGroups_SelectedIndexChanged);
			this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter.Name = "splitter";
			this.lvTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSubject, this.colCategory, this.colVersion });
			this.lvTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTemplates.FullRowSelect = true;
			this.lvTemplates.HideSelection = false;
			this.lvTemplates.MultiSelect = false;
			this.lvTemplates.Name = "lvTemplates";
			this.lvTemplates.TabIndex = 1;
			this.lvTemplates.View = System.Windows.Forms.View.Details;
			this.lvTemplates.SelectedIndexChanged += new System.EventHandler(this.lvTemplates_SelectedIndexChanged);
			this.lvTemplates.DoubleClick += new System.EventHandler(this.btnOpen_Click);
			this.colSubject.Text = "Template";
			this.colSubject.Width = 250;
			this.colCategory.Text = "Category";
			this.colCategory.Width = 120;
			this.colVersion.Text = "Version";
			this.colVersion.Width = 60;
			this.pnlButtons.Controls.Add(this.btnNew);
			this.pnlButtons.Controls.Add(this.btnOpen);
			this.pnlButtons.Controls.Add(this.btnProperties);
			this.pnlButtons.Controls.Add(this.btnDelete);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(640, 32);
			this.btnNew.Location = new System.Drawing.Point(3, 4);
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.Text = "New...";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnOpen.Location = new System.Drawing.Point(81, 4);
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.Text = "Open";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			this.btnProperties.Location = new System.Drawing.Point(159, 4);
			this.btnProperties.Size = new System.Drawing.Size(75, 23);
			this.btnProperties.Text = "Properties";
			this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
			this.btnDelete.Location = new System.Drawing.Point(237, 4);
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.ClientSize = new System.Drawing.Size(640, 432);
			this.Controls.Add(this.lvTemplates);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.lstGroups);
			this.Controls.Add(this.pnlButtons);
			this.Name = "DocTemplatesFrame";
			this.Text = "Document templates";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
