using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.docproviders;
using belvitor.gui.doctracker;
using belvitor.gui.ds;
using belvitor.gui.ds.docs;
using belvitor.gui.main;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	/// <summary>
	/// Documents of a parent (category, process, workflow, contact, appointment, template group):
	/// list, new (the NEWDOC_ACTION ways), open, properties, delete, mark, copy and paste, files dropped.
	/// </summary>
	internal class DocumentsListPanel : UserControl
	{
		private IContainer components = null;
		private IBaseDS dataSrc;

		private ListView lvDocs;
		private ColumnHeader colSubject;
		private ColumnHeader colCategory;
		private ColumnHeader colVersion;
		private ColumnHeader colModified;
		private ColumnHeader colCheckedOut;
		private ImageList imgIcons;
		private Panel pnlButtons;
		private Button btnNew;
		private Button btnOpen;
		private Button btnProperties;
		private Button btnDelete;
		private Button btnMark;
		private Button btnCopy;
		private Button btnPaste;
		private Button btnMoveHere;

		public DocumentsListPanel()
		{
			InitializeComponent();
			// DocTracker events are static, so the panel stays subscribed until formClosing or
			// Dispose takes it off.
			DocTracker.DocFileChanged += new belvitor.gui.events.DocFileChangedHandler(DocTracker_DocFileChanged);
			DocTracker.DocFileClosed += new belvitor.gui.events.DocFileClosedHandler(DocTracker_DocFileClosed);
			EnableControls();
		}

		#region populate
		/// <summary>
		/// Shows the documents of the data source (null clears the panel).
		/// </summary>
		internal void populateGrid(IBaseDS ds)
		{
			dataSrc = ds;
			try
			{
				// Items and icons are cleared together, because each item's ImageIndex is a
				// position in imgIcons.
				lvDocs.BeginUpdate();
				lvDocs.Items.Clear();
				imgIcons.Images.Clear();
				if (dataSrc != null)
				{
					foreach (Document doc in dataSrc.GetDataList(false))
						AddDocItem(doc);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				// In finally, so the list is redrawn and the buttons are set even when reading
				// fails.
				lvDocs.EndUpdate();
				EnableControls();
			}
		}

		internal void formClosing()
		{
			// Removing a new delegate of the same method and target takes off the one added in the
			// constructor. Removing it a second time, in formClosing and then in Dispose, does
			// nothing.
			DocTracker.DocFileChanged -= new belvitor.gui.events.DocFileChangedHandler(DocTracker_DocFileChanged);
			DocTracker.DocFileClosed -= new belvitor.gui.events.DocFileClosedHandler(DocTracker_DocFileClosed);
		}

		private void AddDocItem(Document doc)
		{
			// The checked-out column shows a name only while docCheckedOut has a value.
			string sCheckedOut = doc.docCheckedOut.HasValue ? CacheDAO.GetUserName(doc.docCheckedOutBy) : string.Empty;
			// The modified column falls back to the added time for a document that was never
			// modified.
			ListViewItem item = new ListViewItem(new string[] { doc.docSubject,
				doc.documentCategory != null ? doc.documentCategory.ToString() : string.Empty,
				doc.docVersion.ToString(), DateUtils.DateTimeToString(doc.docModified.HasValue ? doc.docModified : doc.docAdded),
				sCheckedOut });
			item.Tag = doc;
			if (doc.docBookmark)
				item.Font = new Font(lvDocs.Font, FontStyle.Bold);
			try
			{
				// Scanned and hyperlink documents have no file to read an icon from.
				string sFileName = doc.docScanned || doc.docHyperlink ? null : DocumentDAO.GetDocFilename(doc.docID);
				Icon icon = DocUtils.GetDocumentIcon(sFileName, false, doc.docScanned, doc.docHyperlink);
				if (icon == null)
					icon = DocUtils.GetDocumentDefaultIcon(false);
				if (icon != null)
				{
					imgIcons.Images.Add(icon);
					// The icon just added is the last one, so each item has its own icon.
					item.ImageIndex = imgIcons.Images.Count - 1;
				}
			}
			catch (Exception ex)
			{
				// An icon failure is only logged; the row is still added.
				Globals.LogError(ex);
			}
			lvDocs.Items.Add(item);
		}

		private Document GetSelectedDocument()
		{
			return lvDocs.SelectedItems.Count > 0 ? (Document)lvDocs.SelectedItems[0].Tag : null;
		}

		private void EnableControls()
		{
			bool bEditable = dataSrc != null && dataSrc.IsDataEditable();
			bool bSelected = lvDocs.SelectedItems.Count > 0;
			btnNew.Enabled = bEditable;
			btnOpen.Enabled = bSelected;
			btnProperties.Enabled = bSelected;
			btnDelete.Enabled = bEditable && bSelected;
			btnMark.Enabled = bSelected;
			btnCopy.Enabled = bSelected;
			btnPaste.Enabled = bEditable;
			btnMoveHere.Enabled = bEditable;
			lvDocs.AllowDrop = bEditable;
		}

		private void DocTracker_DocFileChanged(object source, belvitor.gui.events.DocFileChangedEventArgs e)
		{
			// IsDisposed guards against a call from the static event after the panel is gone.
			if (dataSrc != null && !IsDisposed)
				populateGrid(dataSrc);
		}

		private void DocTracker_DocFileClosed(object source, belvitor.gui.events.DocFileClosedEventArgs e)
		{
			if (dataSrc != null && !IsDisposed)
				populateGrid(dataSrc);
		}
		#endregion

		#region new documents
		/// <summary>
		/// Asks how the new document is made (NewDocumentDialog) and makes it; contact may be null.
		/// </summary>
		internal void CreateNewDocument(Contact contact)
		{
			if (dataSrc == null)
				return;
			try
			{
				NewDocumentDialog dlg = new NewDocumentDialog(dataSrc);
				dlg.ShowDialog(this);
				if (dlg.IsCancelled)
					return;

				object oParent = dataSrc.GetParent();
				DocumentCategory docCat = dlg.GetDocCategory();
				NEWDOC_ACTION action = dlg.GetAction();
				Document doc = null;
				// Imported files and web addresses are not opened after they are created.
				bool bOpen = true;
				switch (action)
				{
					case NEWDOC_ACTION.IMPORT_DOC:
						OpenFileDialog ofd = new OpenFileDialog();
						ofd.Title = LangUtils.GetResString("chooseDocTitle");
						if (ofd.ShowDialog(this) != DialogResult.OK)
							return;
						doc = ImportDocument(oParent, ofd.FileName, docCat, dlg.IsFileLinkOnly, dlg.IsSubjectFromFilename ? null : dlg.GetDocSubject());
						bOpen = false;
						break;
					case NEWDOC_ACTION.SCAN_DOC:
						doc = CreateScannedDocument(oParent, docCat, dlg.GetDocSubject());
						break;
					case NEWDOC_ACTION.USE_TEMPLATE:
						SelectTemplateDialog dlgTempl = new SelectTemplateDialog();
						dlgTempl.ShowDialog(this);
						// When the dialog is cancelled or no template is chosen, nothing is made.
						if (dlgTempl.IsCanceled || dlgTempl.SelectedTemplate == null)
							return;
						doc = CreateFromDocument(oParent, dlgTempl.SelectedTemplate, docCat, dlg.IsSubjectFromTemplate ? null : dlg.GetDocSubject());
						break;
					case NEWDOC_ACTION.USE_CATEGORY_DOC:
						SelectCategoryDocDialog dlgCatDoc = new SelectCategoryDocDialog();
						dlgCatDoc.ShowDialog(this);
						if (dlgCatDoc.SelectedDocument == null)
							return;
						if (dlg.IsDocumentLinkOnly)
						{
							// a shared document: only the relation to this parent
							((BaseDS)dataSrc).AddRelData(dlgCatDoc.SelectedDocument);
							populateGrid(dataSrc);
							// Returns before SetDocumentFlags and the process alert, because no
							// new document was made.
							return;
						}
						doc = CreateFromDocument(oParent, dlgCatDoc.SelectedDocument, docCat, dlg.IsSubjectFromDocument ? null : dlg.GetDocSubject());
						break;
					case NEWDOC_ACTION.USE_HYPERLINK:
						doc = ImportDocument(oParent, dlg.WebAddress, docCat, true, dlg.IsSubjectFromFilename ? null : dlg.GetDocSubject());
						bOpen = false;
						break;
					case NEWDOC_ACTION.EMPTY_DOC:
						doc = CreateEmptyDocument(oParent, dlg.EmptyDocType, docCat, dlg.GetDocSubject());
						break;
					default:
						return;
				}
				// Overrides the privacy flags that NewDocument took from the parent with the ones
				// chosen in the dialog.
				SetDocumentFlags(doc, dlg.IsOutgoing, dlg.IsPrivate, dlg.IsSensData, dlg.IsQuickArch, contact);
				// Only a process parent gets the added alert.
				if (oParent is Process)
					MessageUtils.CreateProcessDocAddedAlert((Process)oParent, doc);
				populateGrid(dataSrc);
				if (bOpen)
					DocUtils.OpenDocument(doc, (BaseDS)dataSrc, this, dlg.IsPopulate, true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// IMPORT_DOC and USE_HYPERLINK: a document from a file (or a link to it / a web address).
		/// The subject is the file's name unless given.
		/// </summary>
		internal static Document ImportDocument(object oParent, string sFileName, DocumentCategory docCat, bool bLinkOnly, string sSubject)
		{
			// A null or blank subject keeps the one made from the file name.
			Document doc = DocumentDS.CreateDocumentFromFile(sFileName, docCat, bLinkOnly, oParent, ParentUtils.GetParentPrefix(oParent));
			SetDocumentSubject(doc, sSubject);
			return doc;
		}

		/// <summary>
		/// SCAN_DOC: an empty scanned document, its pages come from the scanner or image files.
		/// </summary>
		internal static Document CreateScannedDocument(object oParent, DocumentCategory docCat, string sSubject)
		{
			Document doc = NewDocument(oParent, docCat, sSubject);
			doc.docScanned = true;
			AddNewDocument(doc, oParent);
			return doc;
		}

		/// <summary>
		/// USE_TEMPLATE and USE_CATEGORY_DOC: a copy of a document (pages, notes, custom data);
		/// the subject is the source's unless given.
		/// </summary>
		internal static Document CreateFromDocument(object oParent, Document docSource, DocumentCategory docCat, string sSubject)
		{
			// When no category is given, the source's is used; a null or blank subject takes the
			// source's subject.
			Document doc = NewDocument(oParent, docCat != null ? docCat : docSource.documentCategory,
				sSubject != null && sSubject.Trim().Length > 0 ? sSubject : docSource.docSubject);
			doc.docSourceID = docSource.docID;
			doc.docScanned = docSource.docScanned;
			doc.docHyperlink = docSource.docHyperlink;
			// Saved before the source's pages, notes and custom data are copied onto it.
			AddNewDocument(doc, oParent);
			DocumentDS.CopyTemplatePages(docSource.docID, doc);
			DocumentDS.CopyTemplateNotes(docSource.docID, doc);
			DocumentDS.CopyTemplateCustomData(docSource.docID, doc);
			return doc;
		}

		/// <summary>
		/// EMPTY_DOC: a new empty file of the document provider.
		/// </summary>
		internal static Document CreateEmptyDocument(object oParent, string sProviderName, DocumentCategory docCat, string sSubject)
		{
			IDocProvider provider = DocProviderFactory.GetDocProvider(sProviderName);
			string sFileName = provider.CreateEmptyDoc();
			// A provider that makes no file stops here with invalidDocType.
			if (sFileName == null)
				throw new Exception(LangUtils.GetResString("invalidDocType"));
			try
			{
				Document doc = DocumentDS.CreateDocumentFromFile(sFileName, docCat, false, oParent, ParentUtils.GetParentPrefix(oParent));
				SetDocumentSubject(doc, sSubject);
				return doc;
			}
			finally
			{
				// The empty file is deleted on success and on failure, so CreateDocumentFromFile
				// has to be done with it before it returns.
				File.Delete(sFileName);
			}
		}

		private static Document NewDocument(object oParent, DocumentCategory docCat, string sSubject)
		{
			Document doc = new Document();
			doc.docSubject = sSubject;
			doc.documentCategory = docCat;
			doc.docVersion = 1;
			bool bPrivate, bSensData, bQuickArch;
			// Privacy flags come from the parent; callers that use SetDocumentFlags overwrite
			// them.
			ParentUtils.GetParentPrivacyFlags(oParent, out bPrivate, out bSensData, out bQuickArch);
			doc.docPrivate = bPrivate;
			doc.docSensData = bSensData;
			doc.docQuickArch = bQuickArch;
			doc.docHasPagesHistory = SharedSettings.GetSharedSettingBool("docHasPagesHistory", false);
			doc.docValid = true;
			TableUtils.SetUserTimestamp(doc, "docAdded", "docAddedBy", Globals.loggedUserID);
			return doc;
		}

		private static void AddNewDocument(Document doc, object oParent)
		{
			BaseDS ds = (BaseDS)DocumentDS.GetDocumentDataSrc(oParent);
			ds.SaveData(doc);
		}

		private static void SetDocumentSubject(Document doc, string sSubject)
		{
			// A blank or whitespace subject changes and saves nothing. Otherwise it is trimmed, so
			// "  Offer " becomes "Offer".
			if (sSubject == null || sSubject.Trim().Length == 0)
				return;
			doc.docSubject = sSubject.Trim();
			BaseDAO.SaveData(doc);
		}

		/// <summary>
		/// The flags chosen for a new document and its contact.
		/// </summary>
		internal static void SetDocumentFlags(Document doc, bool bOutgoing, bool bPrivate, bool bSensData, bool bQuickArch, Contact contact)
		{
			doc.docOutgoing = bOutgoing;
			doc.docPrivate = bPrivate;
			doc.docSensData = bSensData;
			doc.docQuickArch = bQuickArch;
			if (contact != null)
				doc.contact = contact;
			// Always saves, even when no flag changed.
			BaseDAO.SaveData(doc);
		}
		#endregion

		#region actions
		private void OpenSelectedDocument()
		{
			// The list is read again only when the document was opened.
			if (OpenDocument(GetSelectedDocument(), (BaseDS)dataSrc, this))
				populateGrid(dataSrc);
		}

		/// <summary>
		/// Opens the document (read again) of the data source (also the templates'); false when none or failed (shown).
		/// </summary>
		internal static bool OpenDocument(Document doc, BaseDS ds, Control owner)
		{
			if (doc == null)
				return false;
			try
			{
				// Read again by ID, so the list's copy, which may be stale, is not the one opened.
				doc = (Document)BaseDAO.GetDataByID(typeof(Document), doc.docID);
				DocUtils.OpenDocument(doc, ds, owner, false, true);
				return true;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return false;
			}
		}

		/// <summary>
		/// The document's window (the open one or a new one); also of the templates.
		/// </summary>
		internal static void ShowDocumentFrame(Document doc, IBaseDS ds)
		{
			if (doc == null)
				return;
			try
			{
				// An open window of this document is reused rather than a second one being made.
				Form frm = Globals.mainForm.GetChildForm(ObjTypes.DOCUMENT, doc.docID);
				if (frm == null)
					frm = new DocumentFrame(doc, ds);
				frm.MdiParent = Globals.mainForm;
				frm.Show();
				frm.BringToFront();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			CreateNewDocument(null);
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			OpenSelectedDocument();
		}

		private void lvDocs_DoubleClick(object sender, EventArgs e)
		{
			OpenSelectedDocument();
		}

		private void btnProperties_Click(object sender, EventArgs e)
		{
			ShowDocumentFrame(GetSelectedDocument(), dataSrc);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			Document doc = GetSelectedDocument();
			if (doc == null || !Globals.ShowQuestion(LangUtils.GetResString("areYouSure")))
				return;
			try
			{
				// The parent is read before the delete, so the process alert can still be sent
				// after it.
				object oParent = dataSrc.GetParent();
				dataSrc.DeleteData(doc);
				if (oParent is Process)
					MessageUtils.DeleteProcessDocumentAlert((Process)oParent, doc);
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnMark_Click(object sender, EventArgs e)
		{
			Document doc = GetSelectedDocument();
			if (doc == null)
				return;
			try
			{
				// Toggles the mark; the list is redrawn so the bold font follows.
				doc.docBookmark = !doc.docBookmark;
				BaseDAO.SaveData(doc);
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			CopyPasteUtils.CopyObject(GetSelectedDocument());
			EnableControls();
		}

		private void btnPaste_Click(object sender, EventArgs e)
		{
			try
			{
				// Only a document on the clipboard is taken; new Document() serves only to get the
				// format name.
				object oClip = CopyPasteUtils.GetClipObject(CopyPasteUtils.GetFormatName(new Document()));
				if (oClip == null || dataSrc == null)
					return;
				ClipCopyDS.CopyObject(oClip, dataSrc.GetParent());
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnMoveHere_Click(object sender, EventArgs e)
		{
			try
			{
				object oClip = CopyPasteUtils.GetClipObject(CopyPasteUtils.GetFormatName(new Document()));
				if (oClip == null || dataSrc == null)
					return;
				// Unlike Paste, this moves the object to this parent.
				ClipMoveDS.MoveObject(oClip, dataSrc.GetParent());
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lvDocs_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void lvDocs_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted, and drops happen at all only while AllowDrop is set by
			// EnableControls.
			e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// Files dropped on the list become documents (category from their extension).
		/// </summary>
		private void lvDocs_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				string[] asFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (asFiles == null || dataSrc == null)
					return;
				object oParent = dataSrc.GetParent();
				foreach (string sFile in asFiles)
				{
					// Paths that are not files, such as folders, are skipped.
					if (!File.Exists(sFile))
						continue;
					// a document of the same subject in this parent: on Yes the file is its new version
					ArrayList alDocIDs = new ArrayList();
					// Rebuilt for each file, so a file imported earlier in the same drop can be
					// matched too.
					foreach (Document docListed in dataSrc.GetDataList(false))
						alDocIDs.Add(docListed.docID);
					// Matched by the file's name as subject, among this parent's documents only.
					Document docSame = DocumentDAO.FindDocumentBySubject(FileUtils.GetFileNameForDocs(sFile), alDocIDs);
					if (docSame != null && Globals.ShowQuestion(LangUtils.GetResString("docReplaceOrNot")))
					{
						ArrayList alPages = new ArrayList();
						// Only page 0 is passed as the page data for the new version.
						alPages.Add(DocumentDAO.GetDocPageData(docSame.docID, 0));
						DocTracker.SaveNewVersion(docSame, alPages, sFile, DocProviderFactory.GetDocProviderForFile(sFile) != null, oParent);
						continue;
					}
					// When there is no match, or the answer is No, a new document is made with the
					// category from the client setting docCategory.
					Document doc = ImportDocument(oParent, sFile, CacheDAO.GetDocCategory(ClientSettings.GetClientSetting("docCategory", "")), false, null);
					if (oParent is Process)
						MessageUtils.CreateProcessDocAddedAlert((Process)oParent, doc);
				}
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Takes the panel off the static DocTracker events, which would otherwise keep
				// holding it.
				formClosing();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvDocs = new System.Windows.Forms.ListView();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.colCategory = new System.Windows.Forms.ColumnHeader();
			this.colVersion = new System.Windows.Forms.ColumnHeader();
			this.colModified = new System.Windows.Forms.ColumnHeader();
			this.colCheckedOut = new System.Windows.Forms.ColumnHeader();
			this.imgIcons = new System.Windows.Forms.ImageList(this.components);
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnProperties = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnMark = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnPaste = new System.Windows.Forms.Button();
			this.btnMoveHere = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvDocs
			// 
			this.lvDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSubject, this.colCategory, this.colVersion, this.colModified, this.colCheckedOut });
			this.lvDocs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDocs.FullRowSelect = true;
			this.lvDocs.HideSelection = false;
			this.lvDocs.MultiSelect = false;
			this.lvDocs.Name = "lvDocs";
			this.lvDocs.SmallImageList = this.imgIcons;
			this.lvDocs.TabIndex = 0;
			this.lvDocs.View = System.Windows.Forms.View.Details;
			this.lvDocs.SelectedIndexChanged += new System.EventHandler(this.lvDocs_SelectedIndexChanged);
			this.lvDocs.DoubleClick += new System.EventHandler(this.lvDocs_DoubleClick);
			this.lvDocs.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvDocs_DragEnter);
			this.lvDocs.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvDocs_DragDrop);
			this.colSubject.Text = "Subject";
			this.colSubject.Width = 200;
			this.colCategory.Text = "Category";
			this.colCategory.Width = 100;
			this.colVersion.Text = "Version";
			this.colVersion.Width = 50;
			this.colModified.Text = "Modified";
			this.colModified.Width = 110;
			this.colCheckedOut.Text = "Checked out by";
			this.colCheckedOut.Width = 100;
			this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imgIcons.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnNew);
			this.pnlButtons.Controls.Add(this.btnOpen);
			this.pnlButtons.Controls.Add(this.btnProperties);
			this.pnlButtons.Controls.Add(this.btnDelete);
			this.pnlButtons.Controls.Add(this.btnMark);
			this.pnlButtons.Controls.Add(this.btnCopy);
			this.pnlButtons.Controls.Add(this.btnPaste);
			this.pnlButtons.Controls.Add(this.btnMoveHere);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(560, 32);
			this.pnlButtons.TabIndex = 1;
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
			this.btnMark.Location = new System.Drawing.Point(315, 4);
			this.btnMark.Size = new System.Drawing.Size(75, 23);
			this.btnMark.Text = "Mark";
			this.btnMark.Click += new System.EventHandler(this.btnMark_Click);
			this.btnCopy.Location = new System.Drawing.Point(393, 4);
			this.btnCopy.Size = new System.Drawing.Size(75, 23);
			this.btnCopy.Text = "Copy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			this.btnPaste.Location = new System.Drawing.Point(471, 4);
			this.btnPaste.Size = new System.Drawing.Size(75, 23);
			this.btnPaste.Text = "Paste";
			this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
			this.btnMoveHere.Location = new System.Drawing.Point(549, 4);
			this.btnMoveHere.Size = new System.Drawing.Size(75, 23);
			this.btnMoveHere.Text = "Move here";
			this.btnMoveHere.Click += new System.EventHandler(this.btnMoveHere_Click);
			// 
			// DocumentsListPanel
			// 
			this.Controls.Add(this.lvDocs);
			this.Controls.Add(this.pnlButtons);
			this.Name = "DocumentsListPanel";
			this.Size = new System.Drawing.Size(560, 250);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
