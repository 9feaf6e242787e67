using System;
using System.Collections;

using System.IO;

using belvitor.db.model;
using belvitor.gui.docproviders;
using belvitor.gui.ds;
using belvitor.gui.events;
using belvitor.gui.tools;

namespace belvitor.gui.doctracker
{
	/// <summary>
	/// The DocTracker: watches the files of TrackedDocList; a saved file comes back as a new
	/// version of its document (check-in), a closed one ends the check-out.
	/// </summary>
	internal class DocTracker
	{
		#region fields
		internal static event DocFileChangedHandler DocFileChanged;
		internal static event DocFileClosedHandler DocFileClosed;
		internal static event DocFileProcessFinishedHandler DocFileProcessFinished;

		// seconds to wait for the editor to show up before a file counts as closed
		internal static int iEditorStartSeconds = 60;
		/// <summary>
		/// A WinForms timer ticks on the UI thread. bChecking still guards against a tick arriving
		/// while a pass is running.
		/// </summary>
		private static System.Windows.Forms.Timer timer = null;
		private static bool bChecking = false;
		#endregion

		#region start / stop
		/// <summary>
		/// Starts polling the tracked files (on the UI thread); does nothing if running.
		/// </summary>
		internal static void StartTracking()
		{
			if (timer != null)
				return;
			timer = new System.Windows.Forms.Timer();
			// Polls every 2000 ms, i.e. every two seconds.
			timer.Interval = 2000;
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
		}

		internal static void StopTracking()
		{
			if (timer == null)
				return;
			timer.Stop();
			timer.Dispose();
			timer = null;
			// Stopping also drops every tracked file from the list.
			TrackedDocList.ClearTrackerList();
		}

		private static void timer_Tick(object sender, EventArgs e)
		{
			// AlreadyRunningException means a pass is already in progress; this tick is dropped
			// without logging.
			try
			{
				if (!TrackedDocList.IsTrackedListEmpty())
					CheckDocFiles();
			}
			catch (AlreadyRunningException)
			{
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}
		}
		#endregion

		#region check
		/// <summary>
		/// One pass over the tracked files.
		/// </summary>
		internal static void CheckDocFiles()
		{
			if (bChecking)
				throw new AlreadyRunningException();
			bChecking = true;
			try
			{
				foreach (DocFileData data in TrackedDocList.GetTrackedDocList())
				{
					try
					{
						// A failure on one file is logged, and the remaining files are still
						// checked.
						CheckDocFile(data);
					}
					catch (Exception ex)
					{
						Globals.LogError("Tracking of " + data.fileName + " failed", ex);
					}
				}
			}
			finally
			{
				// Reset in finally so that one exception does not block every later pass.
				bChecking = false;
			}
		}

		private static void CheckDocFile(DocFileData data)
		{
			if (data.FileDeleted)
				return;
			IDocProvider provider = data.docProvider != null ? data.docProvider : DocProviderFactory.GetDocProviderForFile(data.fileName);
			bool bExists = File.Exists(data.fileName);
			if (bExists)
			{
				DateTime dtWrite = File.GetLastWriteTime(data.fileName);
				// The check is for inequality rather than "later than", so a restored older time
				// also counts as a write.
				if (dtWrite != data.lastWriteTime)
				{
					data.lastWriteTime = dtWrite;
					data.bChanged = true;
					// Providers that save on delete only get a single save once the editor closes,
					// driven by bChanged.
					if (provider == null || !provider.IsSaveDocumentOnDeleteOnly())
						SaveDocFile(data);
				}
			}

			// While the editor is open, the file is left for the next tick. A missing file is
			// handled as closed at once.
			if (bExists && !IsEditorClosed(data, provider))
				return;

			// closed: save a last time and end the check-out
			if (bExists && data.bChanged)
				SaveDocFile(data);
			DocUtils.ClearDocumentCheckOut(data.document);
			if (bExists && !data.document.docHyperlink)
			{
				// the copy in the docs dir (a hyperlink's file is the user's own)
				File.SetAttributes(data.fileName, FileAttributes.Normal);
				File.Delete(data.fileName);
			}
			// Marked before removal and before the events, so anything still holding this entry
			// skips it.
			data.FileDeleted = true;
			TrackedDocList.RemoveDocFileData(data);
			Globals.LogMessage("Document closed: " + FileUtils.GetFileName(data.fileName));
			if (DocFileClosed != null)
				DocFileClosed(null, new DocFileClosedEventArgs(data));
			if (DocFileProcessFinished != null)
				DocFileProcessFinished(null, new DocFileProcessFinishedEventArgs(data));
		}

		private static bool IsEditorClosed(DocFileData data, IDocProvider provider)
		{
			// With no provider there is no process to watch, so the file counts as closed at once.
			if (provider == null)
				return true;
			if (provider.IsDocumentLockedByOpener(data.fileName))
				return false;

			// Copied so that the Add below does not change the provider's list.
			ArrayList alNames = new ArrayList(provider.GetExtraProcNames());
			string sApp = provider.GetDocProviderApplication(data.fileName);
			if (sApp != null && sApp.Length > 0)
				alNames.Add(FileUtils.GetFileNameNoExt(sApp));
			foreach (string sName in alNames)
			{
				// Matches any running process of that name, so one open editor keeps every file of
				// that type tracked.
				if (System.Diagnostics.Process.GetProcessesByName(sName).Length > 0)
				{
					data.bEditorSeen = true;
					return false;
				}
			}
			// Grace period: with the default of 60, a file opened at time t whose editor was never
			// seen counts as closed after t+60 s. Once the editor has been seen, its absence means
			// closed at once.
			return data.bEditorSeen || DateTime.Now.Subtract(data.dtOpened).TotalSeconds > iEditorStartSeconds;
		}

		/// <summary>
		/// Stores the file as the new version of the document (the old pages kept in its history); a process parent
		/// gets the "modified" alert. bGetDocText: the file's text is read for the search.
		/// </summary>
		internal static void SaveNewVersion(Document doc, ArrayList alOldPages, string sFile, bool bGetDocText, object oParent)
		{
			// Each save raises the version by one; for example, version 3 becomes 4.
			doc.docVersion++;
			TableUtils.SetUserTimestamp(doc, "docModified", "docModifiedBy", Globals.loggedUserID);
			DocHistoryDS.CreateDocHistory(doc, alOldPages);
			DocUtils.ModifyDocumentData(doc, null, sFile, null, bGetDocText);
			if (oParent is Process)
				MessageUtils.CreateProcessDocModifiedAlert((Process)oParent, doc);
		}

		/// <summary>
		/// Stores the edited file as the new version of its document (history of the old one kept).
		/// </summary>
		private static void SaveDocFile(DocFileData data)
		{
			Document doc = data.document;
			SaveNewVersion(doc, data.docPages, data.fileName, true, data.dataSrc != null ? data.dataSrc.GetParent() : null);
			// Cleared so the close path does not save the same content a second time.
			data.bChanged = false;
			if (doc.docHasPagesHistory)
			{
				// the saved version is the base of the next one
				data.docPages = new ArrayList();
				// Page 0 of the version just saved, re-read from the database, becomes the history
				// base for the next save.
				data.docPages.Add(belvitor.db.dao.DocumentDAO.GetDocPageData(doc.docID, 0));
			}
			Globals.LogMessage("Document saved as version " + doc.docVersion + ": " + doc.docSubject);
			if (DocFileChanged != null)
				DocFileChanged(null, new DocFileChangedEventArgs(data));
		}
		#endregion
	}
}
