using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.doctracker;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.docproviders
{
	/// <summary>
	/// Base of the document providers: opening a document for editing is common to all of them.
	/// </summary>
	internal abstract class BaseDocProvider : IDocProvider
	{
		public abstract bool IsDocumentOfType(string sDocName);
		public abstract string GetDocProviderName();
		public abstract string GetDocProviderApplication(string sDocName);
		public abstract bool IsDocumentLockedByOpener(string sDocName);
		public abstract string CreateEmptyDoc();
		public abstract void InitApplication(string sDocName);
		public abstract void TermApplication();
		public abstract void PopulateDocumentData(string sDocName, Hashtable htData);
		public abstract string GetDocumentText(string sDocName);
		public abstract void PrintDocument(string sDocName, PrinterSettings settings);
		public abstract List<string> GetExtraProcNames();
		public abstract bool IsSaveDocumentOnDeleteOnly();

		/// <summary>
		/// Opens the document in its editor (the shell opener) and lets the doc tracker
		/// bring it back as a new version when its file is saved.
		/// </summary>
		public void OpenDocument(string sDocName, Document document, ArrayList alDocPages, BaseDS dataSrc, Control owner)
		{
			DocFileData docFileData = TrackedDocList.AddDocFileData(sDocName, document, alDocPages, dataSrc);
			docFileData.docProvider = this;
			DocTracker.StartTracking();
			try
			{
				string sOpener = DocUtils.GetDocShellOpenerApp(sDocName);
				// On Windows, or when no opener is known, the shell opens the file by its
				// association.
				if (WinUtils.IsWindows() || sOpener == null)
					WinUtils.RunShellProcess(sDocName, null);
				else
				{
					// Mono: the desktop's opener (xdg-open) gets the file
					System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sOpener, "\"" + sDocName + "\"");
					psi.UseShellExecute = false;
					System.Diagnostics.Process.Start(psi);
				}
				Globals.LogMessage("Document opened for editing: " + FileUtils.GetFileName(sDocName));
			}
			catch (Exception)
			{
				TrackedDocList.RemoveDocFileData(docFileData);
				throw;
			}
		}
	}
}
