using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.documents;
using belvitor.gui.ds.docs;
using belvitor.gui.exportdocs;
using belvitor.gui.tools;

namespace belvitor.gui.printsend
{
	/// <summary>
	/// Exports the documents of an object (and of its children, one folder each) with an export provider.
	/// </summary>
	internal class ExportDocsDialog : Form
	{
		private IContainer components = null;
		private object oCaller;
		private Hashtable hmSettings = new Hashtable();
		private UserControl pnlSettings = null;

		private Label lblProvider;
		private ComboBox cmbProvider;
		private Panel pnlProvider;
		private CheckBox cbInclChildren;
		private CheckBox cbOutDocsOnly;
		private Button btnOK;
		private Button btnCancel;

		internal ExportDocsDialog(object oCaller)
		{
			this.oCaller = oCaller;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = Text + ": " + (oCaller != null ? oCaller.ToString() : string.Empty);
			cmbProvider.Items.AddRange(ExportDocsFactory.GetAllExportDocsProviders().ToArray());
			if (cmbProvider.Items.Count > 0)
				cmbProvider.SelectedIndex = 0;
		}

		private void cmbProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				IExportDocsProvider provider = ExportDocsFactory.GetExportDocsProvider((string)cmbProvider.SelectedItem);
				hmSettings = new Hashtable();
				provider.SetDefaultSettings(hmSettings, oCaller);
				pnlProvider.Controls.Clear();
				pnlSettings = provider.GetSettingsPanel(hmSettings);
				if (pnlSettings != null)
				{
					pnlSettings.Dock = DockStyle.Fill;
					pnlProvider.Controls.Add(pnlSettings);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (cmbProvider.SelectedItem == null)
				return;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				IExportDocsProvider provider = ExportDocsFactory.GetExportDocsProvider((string)cmbProvider.SelectedItem);
				if (!ExportDocuments(provider, hmSettings, oCaller, cbInclChildren.Checked, cbOutDocsOnly.Checked, this))
					return;
				Cursor.Current = Cursors.Default;
				Globals.ShowMessage(LangUtils.GetResString("docsExportCompleted"));
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#region export
		/// <summary>
		/// Exports the caller's documents: one folder per object (the caller's children in sub-folders).
		/// </summary>
		internal static bool ExportDocuments(IExportDocsProvider provider, Hashtable hmSettings, object oCaller,
			bool bInclChildren, bool bOutDocsOnly, Form frmCaller)
		{
			ExportDocsData docsData = new ExportDocsData();
			DocumentDS.GetCallerDocuments(oCaller, bInclChildren, bOutDocsOnly, docsData);
			if (!provider.StartExporting(frmCaller, hmSettings))
				return false;
			try
			{
				ExportFolder(provider, docsData, new List<string>());
			}
			finally
			{
				provider.FinishExporting();
			}
			return true;
		}

		private static void ExportFolder(IExportDocsProvider provider, ExportDocsData docsData, List<string> alParentFolders)
		{
			List<string> alFolders = new List<string>(alParentFolders);
			if (docsData.Folder != null && docsData.Folder.Length > 0)
				alFolders.Add(docsData.Folder);
			string sTmpDir = GetTempDir();
			try
			{
				List<string> alFiles = new List<string>();
				foreach (Document doc in docsData.Documents)
				{
					string sFile = GetDocumentFile(doc, sTmpDir);
					if (sFile != null)
						alFiles.Add(sFile);
				}
				provider.ExportDocuments(alFolders, alFiles);
			}
			finally
			{
				Directory.Delete(sTmpDir, true);
			}
			foreach (ExportDocsData subFolder in docsData.SubFolders)
				ExportFolder(provider, subFolder, alFolders);
		}

		/// <summary>
		/// A new empty temporary folder.
		/// </summary>
		internal static string GetTempDir()
		{
			string sDir = Path.Combine(Path.GetTempPath(), "belvitor-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			return sDir;
		}

		/// <summary>
		/// Writes the document's file into sDir (a scanned document as PDF); null for a hyperlink or a document without pages.
		/// </summary>
		internal static string GetDocumentFile(Document doc, string sDir)
		{
			if (doc.docHyperlink)
				return null;
			string sName;
			if (doc.docScanned)
			{
				if (DocumentDAO.GetDocPagesNumber(doc.docID) == 0)
					return null;
				sName = GetFreeFileName(sDir, FileUtils.GetProperFileName(doc.docSubject) + ".pdf");
				ScannedDocumentPdf.SaveAsPdfDocument(doc.docID, sName);
				return sName;
			}
			DocPage docPage = DocumentDAO.GetDocPageData(doc.docID, 0);
			if (docPage == null || docPage.dpgPageData == null)
				return null;
			string sExtName = docPage.dpgExternalName != null && docPage.dpgExternalName.Length > 0 ? docPage.dpgExternalName : docPage.dpgPageName;
			sName = GetFreeFileName(sDir, FileUtils.GetProperFileName(sExtName));
			File.WriteAllBytes(sName, docPage.dpgPageData);
			return sName;
		}

		private static string GetFreeFileName(string sDir, string sName)
		{
			string sFile = Path.Combine(sDir, sName);
			for (int i = 2; File.Exists(sFile); i++)
				sFile = Path.Combine(sDir, Path.GetFileNameWithoutExtension(sName) + " (" + i + ")" + Path.GetExtension(sName));
			return sFile;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblProvider = new System.Windows.Forms.Label();
			this.cmbProvider = new System.Windows.Forms.ComboBox();
			this.pnlProvider = new System.Windows.Forms.Panel();
			this.cbInclChildren = new System.Windows.Forms.CheckBox();
			this.cbOutDocsOnly = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblProvider.Location = new System.Drawing.Point(12, 15);
			this.lblProvider.Size = new System.Drawing.Size(90, 20);
			this.lblProvider.Text = "Export to:";
			this.cmbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProvider.Location = new System.Drawing.Point(108, 12);
			this.cmbProvider.Name = "cmbProvider";
			this.cmbProvider.Size = new System.Drawing.Size(300, 21);
			this.cmbProvider.TabIndex = 0;
			this.cmbProvider.SelectedIndexChanged += new System.EventHandler(this.cmbProvider_SelectedIndexChanged);
			this.pnlProvider.Location = new System.Drawing.Point(12, 42);
			this.pnlProvider.Name = "pnlProvider";
			this.pnlProvider.Size = new System.Drawing.Size(400, 80);
			this.pnlProvider.TabIndex = 1;
			this.cbInclChildren.Checked = true;
			this.cbInclChildren.Location = new System.Drawing.Point(12, 128);
			this.cbInclChildren.Name = "cbInclChildren";
			this.cbInclChildren.Size = new System.Drawing.Size(400, 20);
			this.cbInclChildren.TabIndex = 2;
			this.cbInclChildren.Text = "Include the documents of the sub-items";
			this.cbOutDocsOnly.Location = new System.Drawing.Point(12, 152);
			this.cbOutDocsOnly.Name = "cbOutDocsOnly";
			this.cbOutDocsOnly.Size = new System.Drawing.Size(400, 20);
			this.cbOutDocsOnly.TabIndex = 3;
			this.cbOutDocsOnly.Text = "Outgoing documents only";
			this.btnOK.Location = new System.Drawing.Point(256, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Export";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 219);
			this.Controls.Add(this.lblProvider);
			this.Controls.Add(this.cmbProvider);
			this.Controls.Add(this.pnlProvider);
			this.Controls.Add(this.cbInclChildren);
			this.Controls.Add(this.cbOutDocsOnly);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportDocsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export documents";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
