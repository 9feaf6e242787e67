/*
 * Shows a scanned document's pages as thumbnails on the left and the selected page at full size on
 * the right, with a toolbar for scanning, importing, exporting, reordering, deleting, OCR, PDF,
 * printing and history. RefreshForm reloads the pages through GetPages and FillPages and keeps the
 * selected position. Import, page moves and deletion call BeginChange first. The first of these
 * calls in a frame archives the current pages as history and increments the document version.
 * Editing buttons stay disabled unless the data source is editable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.ds;
using belvitor.gui.ds.docs;
using belvitor.gui.main;
using belvitor.gui.ocrproviders;
using belvitor.gui.ocrproviders.providers;
using belvitor.gui.tools;
using belvitor.scanner.twainlib;

namespace belvitor.gui.documents
{
	/// <summary>
	/// A scanned document: its pages (images), scanning or importing pages, order, delete,
	/// OCR, save as PDF, print and the page history.
	/// </summary>
	internal class ScannedDocumentFrame : Form, IChildForm
	{
		#region fields
		private Document document;
		private Hashtable userData;
		private BaseDS dataSrc;
		private bool bEditable;
		/// <summary>
		/// BeginChange sets this and nothing resets it, so later edits in the same frame add no
		/// further versions.
		/// </summary>
		private bool bVersionCreated = false;	// one new version per editing session
		/// <summary>
		/// Pages are kept in display order as last loaded by FillPages; index i matches list item i
		/// and thumbnail i.
		/// </summary>
		private ArrayList alPages = new ArrayList();

		private ListView lvPages;
		private ImageList imgThumbs;
		private Splitter splitter;
		private PictureBox picPage;
		private Panel pnlPage;
		private ToolStrip toolStrip;
		private ToolStripButton btnScan;
		private ToolStripButton btnImport;
		private ToolStripButton btnExport;
		private ToolStripButton btnMoveUp;
		private ToolStripButton btnMoveDown;
		private ToolStripButton btnDelete;
		private ToolStripButton btnOcr;
		private ToolStripButton btnPdf;
		private ToolStripButton btnPrint;
		private ToolStripButton btnHistory;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.DOC_SCANNED;
		}

		public long GetObjID()
		{
			return document.docID;
		}

		public void RefreshForm()
		{
			try
			{
				// The selected index is kept across the reload and clamped: with the fifth of five
				// pages selected and one deleted, index 4 becomes 3.
				int iSel = lvPages.SelectedIndices.Count > 0 ? lvPages.SelectedIndices[0] : 0;
				FillPages();
				if (lvPages.Items.Count > 0)
					lvPages.Items[Math.Min(iSel, lvPages.Items.Count - 1)].Selected = true;
				EnableControls();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			if (action == SysAction.PRINT)
			{
				btnPrint_Click(this, EventArgs.Empty);
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// The frame of a scanned document; dataSrc null means read-only.
		/// </summary>
		internal ScannedDocumentFrame(Document document, Hashtable userData, BaseDS dataSrc)
		{
			this.document = document;
			this.userData = userData;
			this.dataSrc = dataSrc;
			// Computed once here; EnableControls uses it to turn editing buttons off in read-only
			// frames.
			this.bEditable = dataSrc != null && dataSrc.IsDataEditable();
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = DocUtils.GetDocumentTypeDescription(null, true, false) + ": " + document.docSubject;
			Load += delegate { RefreshForm(); };
		}

		#region pages
		/// <summary>
		/// The valid pages of the document in page order.
		/// </summary>
		internal static ArrayList GetPages(long lDocID)
		{
			ArrayList alData = DocumentDAO.GetDocPages(lDocID);
			SortedList slPages = new SortedList();
			foreach (DocPage page in alData)
				slPages[(decimal)page.dpgPageNo * 10000000000000000000m + page.dpgID] = page;
			return new ArrayList(slPages.Values);
		}

		private void FillPages()
		{
			lvPages.BeginUpdate();
			lvPages.Items.Clear();
			imgThumbs.Images.Clear();
			picPage.Image = null;
			alPages = GetPages(document.docID);
			for (int i = 0; i < alPages.Count; i++)
			{
				DocPage page = (DocPage)alPages[i];
				// Each thumbnail is a copy scaled to the image list size. An undecodable page gets
				// a blank bitmap so that image index i still belongs to page i.
				using (Image img = GetPageImage(page.dpgPageData))
					imgThumbs.Images.Add(img != null ? (Image)new Bitmap(img, imgThumbs.ImageSize) : new Bitmap(imgThumbs.ImageSize.Width, imgThumbs.ImageSize.Height));
				ListViewItem item = new ListViewItem(string.Format(LangUtils.GetResString("lblPageOfPages"), i + 1, alPages.Count), i);
				item.Tag = page;
				lvPages.Items.Add(item);
			}
			lvPages.EndUpdate();
		}

		internal static Image GetPageImage(byte[] btData)
		{
			if (btData == null)
				return null;
			try
			{
				// GDI+ needs the stream open for the image's lifetime, so a Bitmap copy is
				// returned and the stream can be disposed.
				using (MemoryStream ms = new MemoryStream(btData))
				using (Image img = Image.FromStream(ms))
					return new Bitmap(img);
			}
			catch (Exception ex)
			{
				// Undecodable data is logged and yields null, which callers show as no image or a
				// blank thumbnail.
				Globals.LogError(ex);
				return null;
			}
		}

		private DocPage SelectedPage
		{
			get { return lvPages.SelectedItems.Count > 0 ? (DocPage)lvPages.SelectedItems[0].Tag : null; }
		}

		private void EnableControls()
		{
			bool bSel = SelectedPage != null;
			btnScan.Enabled = bEditable;
			btnImport.Enabled = bEditable;
			btnExport.Enabled = bSel;
			// Moves are bounded by stored page numbers: with 3 pages, page 0 cannot move up and
			// page 2 cannot move down.
			btnMoveUp.Enabled = bEditable && bSel && SelectedPage.dpgPageNo > 0;
			btnMoveDown.Enabled = bEditable && bSel && SelectedPage.dpgPageNo < alPages.Count - 1;
			btnDelete.Enabled = bEditable && bSel;
			// OCR writes page text, so it needs edit rights; PDF and printing only need pages.
			btnOcr.Enabled = bEditable && alPages.Count > 0;
			btnPdf.Enabled = alPages.Count > 0;
			btnPrint.Enabled = alPages.Count > 0;
		}

		private void lvPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			DocPage page = SelectedPage;
			if (picPage.Image != null)
				picPage.Image.Dispose();
			picPage.Image = page != null ? GetPageImage(page.dpgPageData) : null;
			EnableControls();
		}
		#endregion

		#region changes
		/// <summary>
		/// Before the first change: the pages so far become the previous version (history).
		/// </summary>
		private void BeginChange()
		{
			if (bVersionCreated)
				return;
			// The document is reloaded so the version increments from the stored value, and the
			// current pages are archived before it is saved.
			document = (Document)BaseDAO.GetDataByID(typeof(Document), document.docID);
			document.docVersion++;
			TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);
			DocHistoryDS.CreateDocHistory(document, GetPages(document.docID));
			BaseDAO.SaveData(document);
			bVersionCreated = true;
		}

		/// <summary>
		/// Adds image files as the last pages of the document.
		/// </summary>
		internal static void AddImagePages(Document document, string[] asFiles)
		{
			// New pages are numbered on from the current count: with 3 pages, two files become
			// pages 3 and 4.
			int iPageNo = DocumentDAO.GetDocPagesNumber(document.docID);
			foreach (string sFile in asFiles)
			{
				string sSettings;
				// The using block disposes the image before the page is stored, releasing the lock
				// Image.FromFile keeps on the file.
				using (Image img = Image.FromFile(sFile))
					sSettings = "0 " + img.Width + " " + img.Height + " " + (int)img.HorizontalResolution + " " + (int)img.VerticalResolution;
				// The file path is stored as both the page name and the external name.
				DocumentDS.CreateDocData(document.docID, iPageNo++, sSettings, sFile, sFile, false);
			}
		}

		private void btnScan_Click(object sender, EventArgs e)
		{
			// Scanning finishes in TwainUtils_FinishScanning, which shows a message when nothing
			// was scanned and reloads the pages otherwise.
			TwainUtils.Acquire(this, Globals.GetAppDocsDir(), new FinishScanningEventHandler(TwainUtils_FinishScanning));
		}

		private void TwainUtils_FinishScanning(object sender, FinishScanningEventArgs e)
		{
			if (!e.scanned)
				Globals.ShowMessage(LangUtils.GetResString("docNoPages"));
			else
				RefreshForm();
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = LangUtils.GetResString("docScannedImport");
			dlg.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|*.*|*.*";
			dlg.Multiselect = true;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				// Archiving comes first so the history holds the pages as they were before the
				// import.
				BeginChange();
				AddImagePages(document, dlg.FileNames);
				RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			DocPage page = SelectedPage;
			if (page == null)
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = LangUtils.GetResString("docScannedExport");
			// The suggested name is the external name when set, otherwise the page name.
			dlg.FileName = page.dpgExternalName != null ? page.dpgExternalName : page.dpgPageName;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				File.WriteAllBytes(dlg.FileName, page.dpgPageData);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			MovePage(true);
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			MovePage(false);
		}

		private void MovePage(bool bUp)
		{
			DocPage page = SelectedPage;
			if (page == null)
				return;
			try
			{
				BeginChange();
				// The target index is computed from the old page number so the moved page can be
				// reselected. The list is rebuilt only when the move reports success.
				int iNewIndex = page.dpgPageNo + (bUp ? -1 : 1);
				if (bUp ? DocumentDS.MoveDocPageUp(page) : DocumentDS.MoveDocPageDown(page))
				{
					FillPages();
					if (iNewIndex >= 0 && iNewIndex < lvPages.Items.Count)
						lvPages.Items[iNewIndex].Selected = true;
				}
				EnableControls();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DocPage page = SelectedPage;
			if (page == null || !Globals.AskAreYouSure())
				return;
			try
			{
				BeginChange();
				DocumentDS.DeleteDocPage(page, document.docID, page.dpgPageNo);
				// RefreshForm clamps the old selection index to the shortened list.
				RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Recognizes the text of the pages (OCR provider) and stores it with each page.
		/// </summary>
		private void btnOcr_Click(object sender, EventArgs e)
		{
			IOCRProvider ocr = new NoOcrProvider();
			Hashtable hmSettings = new Hashtable();
			ocr.SetDefaultSettings(hmSettings);
			try
			{
				Cursor = Cursors.WaitCursor;
				// Returning here still runs the finally block, so TermOCR is called even when
				// initialization fails.
				if (!ocr.InitOCR(hmSettings))
					return;
				foreach (DocPage page in GetPages(document.docID))
				{
					// The provider takes a file path, so each page's bytes go to a temporary file
					// in the documents folder, which is deleted after recognition.
					string sFile = DocUtils.CopyFileBytesToDocsDir(page.dpgPageData, page.dpgPageName);
					ocr.AppendImage(sFile);
					page.dpgPageText = ocr.GetDocumentText();
					// Pages are saved one at a time, so an exception partway through leaves
					// earlier pages with their new text.
					DocumentDS.ModifyDocPage(page);
					File.Delete(sFile);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				ocr.TermOCR();
				Cursor = Cursors.Default;
			}
		}

		private void btnPdf_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "PDF (*.pdf)|*.pdf";
			dlg.FileName = FileUtils.GetProperFileName(document.docSubject) + ".pdf";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				// The PDF is built from the stored pages of the document ID, not from the list on
				// screen.
				ScannedDocumentPdf.SaveAsPdfDocument(document.docID, dlg.FileName);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
			{
				PrintDocument printDoc = new ScannedDocumentPrint().GetPrintDocument(document);
				PrintDialog dlg = new PrintDialog();
				dlg.Document = printDoc;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					printDoc.Print();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnHistory_Click(object sender, EventArgs e)
		{
			try
			{
				ArrayList alHistory = DocHistoryDAO.GetDocHistory(document.docID);
				if (alHistory.Count == 0)
					return;
				// The dialog opens on the last history entry returned. It gets the data source
				// only when this frame is editable, so restore is offered only then.
				ScannedDocHistoryDialog dlg = new ScannedDocHistoryDialog((DocumentHistory)alHistory[alHistory.Count - 1], userData, bEditable ? dataSrc : null);
				dlg.ShowDialog(this);
				// OK means a version was restored, so the pages are reloaded.
				if (dlg.DialogResult == DialogResult.OK)
					RefreshForm();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// FillPages scales each page to the 64 by 84 thumbnail size set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.btnScan = new System.Windows.Forms.ToolStripButton("Scan");
			this.btnImport = new System.Windows.Forms.ToolStripButton("Import pages");
			this.btnExport = new System.Windows.Forms.ToolStripButton("Export page");
			this.btnMoveUp = new System.Windows.Forms.ToolStripButton("Up");
			this.btnMoveDown = new System.Windows.Forms.ToolStripButton("Down");
			this.btnDelete = new System.Windows.Forms.ToolStripButton("Delete page");
			this.btnOcr = new System.Windows.Forms.ToolStripButton("OCR");
			this.btnPdf = new System.Windows.Forms.ToolStripButton("Save as PDF");
			this.btnPrint = new System.Windows.Forms.ToolStripButton("Print");
			this.btnHistory = new System.Windows.Forms.ToolStripButton("History");
			this.lvPages = new System.Windows.Forms.ListView();
			this.imgThumbs = new System.Windows.Forms.ImageList();
			this.splitter = new System.Windows.Forms.Splitter();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.picPage = new System.Windows.Forms.PictureBox();
			this.pnlPage.SuspendLayout();
			this.SuspendLayout();
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnScan, this.btnImport, this.btnExport,
				this.btnMoveUp, this.btnMoveDown, this.btnDelete, this.btnOcr, this.btnPdf, this.btnPrint, this.btnHistory });
			this.toolStrip.Name = "toolStrip";
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnOcr.Click += new System.EventHandler(this.btnOcr_Click);
			this.btnPdf.Click += new System.EventHandler(this.btnPdf_Click);
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
			this.imgThumbs.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imgThumbs.ImageSize = new System.Drawing.Size(64, 84);
			this.lvPages.Dock = System.Windows.Forms.DockStyle.Left;
			this.lvPages.HideSelection = false;
			this.lvPages.LargeImageList = this.imgThumbs;
			this.lvPages.MultiSelect = false;
			this.lvPages.Name = "lvPages";
			this.lvPages.Size = new System.Drawing.Size(130, 500);
			this.lvPages.TabIndex = 1;
			this.lvPages.SelectedIndexChanged += new System.EventHandler(this.lvPages_SelectedIndexChanged);
			this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter.Name = "splitter";
			this.pnlPage.AutoScroll = true;
			this.pnlPage.Controls.Add(this.picPage);
			this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPage.Name = "pnlPage";
			this.picPage.Location = new System.Drawing.Point(0, 0);
			this.picPage.Name = "picPage";
			this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.ClientSize = new System.Drawing.Size(700, 560);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.lvPages);
			this.Controls.Add(this.toolStrip);
			this.Name = "ScannedDocumentFrame";
			this.Text = "Scanned document";
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
