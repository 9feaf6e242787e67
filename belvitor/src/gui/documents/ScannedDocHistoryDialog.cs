/*
 * Shows the stored page images of one saved version of a scanned document, one page at a time, and
 * lets the user switch to any other saved version of the same document. Selecting a version,
 * including the selection made in the constructor, loads its page count and shows its first page.
 * ShowPage reads a single page on demand and updates the label and buttons. RestoreVersion
 * archives the current pages as a new version, then replaces them with the selected version's
 * pages.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.ds;
using belvitor.gui.ds.docs;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	/// <summary>
	/// The pages of an earlier version of a scanned document; with a data source the version can be restored.
	/// </summary>
	internal class ScannedDocHistoryDialog : Form
	{
		#region fields
		private DocumentHistory docHistory;
		private Hashtable userData;
		private BaseDS dataSrc;
		/// <summary>
		/// This is the zero-based index of the page shown; iPagesNumber is the page count of the
		/// selected version.
		/// </summary>
		private int iPageNo = 0;
		private int iPagesNumber = 0;

		private Panel pnlTop;
		private ComboBox cmbVersion;
		private Button btnPrev;
		private Button btnNext;
		private Label lblPage;
		private Button btnRestore;
		private Button btnClose;
		private Panel pnlPage;
		private PictureBox picPage;
		#endregion

		/// <summary>
		/// dataSrc null: read-only.
		/// </summary>
		internal ScannedDocHistoryDialog(DocumentHistory docHistory, Hashtable userData, BaseDS dataSrc)
		{
			this.docHistory = docHistory;
			this.userData = userData;
			this.dataSrc = dataSrc;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			// Only Visible is set here; ShowPage later changes just Enabled.
			btnRestore.Visible = dataSrc != null && dataSrc.IsDataEditable();
			foreach (DocumentHistory dh in DocHistoryDAO.GetDocHistory(docHistory.dhDocID))
			{
				cmbVersion.Items.Add(dh);
				// The version is matched by dhID because the list holds objects loaded separately
				// from the one passed in.
				if (dh.dhID == docHistory.dhID)
					cmbVersion.SelectedItem = dh;
			}
			// A version not found in the list is appended so it can still be shown.
			if (cmbVersion.SelectedIndex < 0)
			{
				cmbVersion.Items.Add(docHistory);
				cmbVersion.SelectedItem = docHistory;
			}
		}

		private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Restore acts on this field, so it restores whichever version is selected.
				docHistory = (DocumentHistory)cmbVersion.SelectedItem;
				iPagesNumber = DocHistoryDAO.GetDocHistoryPagesNumber(docHistory.dhID);
				ShowPage(0);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void ShowPage(int iPage)
		{
			iPageNo = iPage;
			if (picPage.Image != null)
				picPage.Image.Dispose();
			DocPageHistory dph = iPagesNumber > 0 ? DocHistoryDAO.GetDocPageHistoryData(docHistory.dhID, iPageNo) : null;
			picPage.Image = dph != null ? ScannedDocumentFrame.GetPageImage(dph.dphPageData) : null;
			// For example, the first of 3 pages reads as 1 of 3, and a version without pages reads
			// as 0 of 0.
			lblPage.Text = string.Format(LangUtils.GetResString("lblPageOfPages"), iPagesNumber > 0 ? iPageNo + 1 : 0, iPagesNumber);
			btnPrev.Enabled = iPageNo > 0;
			// With no pages the bound is -1, so Next stays disabled.
			btnNext.Enabled = iPageNo < iPagesNumber - 1;
			btnRestore.Enabled = iPagesNumber > 0;
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			ShowPage(iPageNo - 1);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			ShowPage(iPageNo + 1);
		}

		/// <summary>
		/// The pages of the version shown become the document's pages (a new version).
		/// </summary>
		internal static void RestoreVersion(DocumentHistory docHistory)
		{
			Document doc = (Document)BaseDAO.GetDataByID(typeof(Document), docHistory.dhDocID);
			ArrayList alPagesHist = DocHistoryDAO.GetDocPagesHistory(docHistory.dhID);
			doc.docVersion++;
			TableUtils.SetUserTimestamp(doc, "docModified", "docModifiedBy", Globals.loggedUserID);
			// The current pages are archived as a new history entry before being deleted, so the
			// state before the restore remains a version of its own.
			DocHistoryDS.CreateDocHistory(doc, ScannedDocumentFrame.GetPages(doc.docID));
			BaseDAO.SaveData(doc);
			// All current pages are deleted and rebuilt from the history rows with their page
			// number, settings, names, data and text.
			DocumentDS.DeleteDocPages(doc.docID);
			foreach (DocPageHistory dph in alPagesHist)
				DocumentDS.CreateDocData(doc.docID, dph.dphPageNo, dph.dphSettings, dph.dphPageName, dph.dphExternalName, dph.dphPageData, dph.dphPageText);
		}

		private void btnRestore_Click(object sender, EventArgs e)
		{
			if (!Globals.AskAreYouSure())
				return;
			try
			{
				RestoreVersion(docHistory);
				// OK tells the calling frame that the pages changed and need reloading.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Close carries Cancel and is the CancelButton, so Escape closes without the OK that a
		/// restore sets.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.cmbVersion = new System.Windows.Forms.ComboBox();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.lblPage = new System.Windows.Forms.Label();
			this.btnRestore = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.picPage = new System.Windows.Forms.PictureBox();
			this.pnlTop.SuspendLayout();
			this.pnlPage.SuspendLayout();
			this.SuspendLayout();
			this.pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] { this.cmbVersion, this.btnPrev, this.lblPage, this.btnNext, this.btnRestore, this.btnClose });
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(600, 34);
			this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVersion.Location = new System.Drawing.Point(6, 6);
			this.cmbVersion.Name = "cmbVersion";
			this.cmbVersion.Size = new System.Drawing.Size(180, 21);
			this.cmbVersion.TabIndex = 0;
			this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
			this.btnPrev.Location = new System.Drawing.Point(192, 5);
			this.btnPrev.Size = new System.Drawing.Size(30, 23);
			this.btnPrev.Text = "<";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			this.lblPage.Location = new System.Drawing.Point(226, 10);
			this.lblPage.Size = new System.Drawing.Size(100, 20);
			this.lblPage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnNext.Location = new System.Drawing.Point(330, 5);
			this.btnNext.Size = new System.Drawing.Size(30, 23);
			this.btnNext.Text = ">";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			this.btnRestore.Location = new System.Drawing.Point(380, 5);
			this.btnRestore.Size = new System.Drawing.Size(120, 23);
			this.btnRestore.Text = "Restore this version";
			this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(506, 5);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.pnlPage.AutoScroll = true;
			this.pnlPage.Controls.Add(this.picPage);
			this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPage.Name = "pnlPage";
			this.picPage.Location = new System.Drawing.Point(0, 0);
			this.picPage.Name = "picPage";
			this.picPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(600, 560);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.pnlTop);
			this.Name = "ScannedDocHistoryDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Document history";
			this.pnlTop.ResumeLayout(false);
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
