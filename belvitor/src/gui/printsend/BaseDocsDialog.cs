using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.documents;
using belvitor.gui.ds.docs;
using belvitor.gui.tools;

namespace belvitor.gui.printsend
{
	/// <summary>
	/// Base of the dialogs that print, send or export the documents of an object (the caller).
	/// </summary>
	internal class BaseDocsDialog : Form
	{
		protected IContainer components = null;
		protected object oCaller;

		protected BaseDocsDialog(object oCaller)
		{
			this.oCaller = oCaller;
			Icon = ResUtils.GetApplicationIcon();
		}

		/// <summary>
		/// Empty when there is no caller, so titles get nothing after the ": " that the dialogs
		/// append.
		/// </summary>
		protected string CallerName
		{
			get { return oCaller != null ? oCaller.ToString() : string.Empty; }
		}

		/// <summary>
		/// Lists the caller's documents, all ticked.
		/// </summary>
		protected void FillDocuments(CheckedListBox lstDocs, bool bInclChildren, bool bOutDocsOnly)
		{
			try
			{
				// Cleared first because this runs again on every option change; without it the
				// list would pile up.
				lstDocs.Items.Clear();
				foreach (Document doc in DocumentDS.GetCallerDocuments(oCaller, bInclChildren, bOutDocsOnly))
					lstDocs.Items.Add(doc, true);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Runs the job with the wait cursor; when it is done (true), shows the message sMsgKey and closes the dialog.
		/// </summary>
		protected void RunAndClose(Func<bool> job, string sMsgKey)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// A job that returns false, such as a provider that declined to start, leaves the
				// dialog open with no message.
				if (!job())
					return;
				Cursor.Current = Cursors.Default;
				Globals.ShowMessage(LangUtils.GetResString(sMsgKey));
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// On an error the dialog stays open so the user can try again.
				Cursor.Current = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		protected void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region document files
		/// <summary>
		/// A new empty temporary folder.
		/// </summary>
		internal static string GetTempDir()
		{
			// The GUID makes each folder unique, so two jobs never share files. Callers delete the
			// folder and its content when they are done.
			string sDir = Path.Combine(Path.GetTempPath(), "belvitor-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sDir);
			return sDir;
		}

		/// <summary>
		/// Writes the documents' files into sDir (see GetDocumentFile), leaving out those without a file.
		/// </summary>
		internal static List<string> GetDocumentFiles(IEnumerable alDocs, string sDir)
		{
			List<string> alFiles = new List<string>();
			foreach (Document doc in alDocs)
			{
				string sFile = GetDocumentFile(doc, sDir);
				if (sFile != null)
					alFiles.Add(sFile);
			}
			return alFiles;
		}

		/// <summary>
		/// Writes the document's file into sDir (a scanned document as PDF); null for a hyperlink or a document without pages.
		/// </summary>
		internal static string GetDocumentFile(Document doc, string sDir)
		{
			// Hyperlinks have no file to write.
			if (doc.docHyperlink)
				return null;
			string sName;
			if (doc.docScanned)
			{
				// Scanned documents are rendered from their pages; with no pages there is nothing
				// to write.
				if (DocumentDAO.GetDocPagesNumber(doc.docID) == 0)
					return null;
				sName = GetFreeFileName(sDir, FileUtils.GetProperFileName(doc.docSubject) + ".pdf");
				ScannedDocumentPdf.SaveAsPdfDocument(doc.docID, sName);
				return sName;
			}
			// Any other document keeps its file as page 0.
			DocPage docPage = DocumentDAO.GetDocPageData(doc.docID, 0);
			if (docPage == null || docPage.dpgPageData == null)
				return null;
			// The external name wins when it is not empty.
			string sExtName = docPage.dpgExternalName != null && docPage.dpgExternalName.Length > 0 ? docPage.dpgExternalName : docPage.dpgPageName;
			sName = GetFreeFileName(sDir, FileUtils.GetProperFileName(sExtName));
			File.WriteAllBytes(sName, docPage.dpgPageData);
			return sName;
		}

		private static string GetFreeFileName(string sDir, string sName)
		{
			string sFile = Path.Combine(sDir, sName);
			// Keeps documents with the same name apart. If "Offer.pdf" exists, "Offer (2).pdf" is
			// tried, then "Offer (3).pdf".
			for (int i = 2; File.Exists(sFile); i++)
				sFile = Path.Combine(sDir, Path.GetFileNameWithoutExtension(sName) + " (" + i + ")" + Path.GetExtension(sName));
			return sFile;
		}
		#endregion
	}
}
