using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using belvitor.gui.tools;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Full featured provider – export to the user selected folder.
	/// </summary>
	class ExportToFolderProvider : IExportDocsProvider
	{
		private Hashtable hmSettings = null;

		#region IExportDocsProvider Members

		/// <summary>
		/// Returns the full name of the tool as shown on the UI.
		/// </summary>
		/// <returns>Folder name.</returns>
		public string GetProviderName()
		{
			return LangUtils.GetResString("docsExportFolderName");
		}

		/// <summary>
		/// Returns the unique tool id.
		/// </summary>
		public string GetProviderShortName()
		{
			return "folder";
		}

		public void SetDefaultSettings(Hashtable hmSettings, Object oCaller)
		{
			hmSettings["exportToFolder"] = Globals.GetUserMyDocumentsDir();
		}

		public UserControl GetSettingsPanel(Hashtable hmSettings)
		{
			return new ExportToFolderSettingsPanel(this, hmSettings);
		}

		public bool StartExporting(Form frmCaller, Hashtable hmSettings)
		{
			// ExportDocuments reads the settings kept here, so this must run before it.
			this.hmSettings = hmSettings;

			return true;
		}

		public void FinishExporting() { }

		/// <summary>
		/// Export document to the settings.
		/// </summary>
		/// <param name="alFolders">Folder list.</param>
		/// <param name="alFileNames">Document list.</param>
		public void ExportDocuments(List<string> alFolders, List<string> alFileNames)
		{
			string sFolderName = (string)hmSettings["exportToFolder"];
			// An unset or empty root is rejected before any folder is created.
			if (sFolderName == null || sFolderName.Length == 0)
				throw new Exception(LangUtils.GetResString("docsExportFolderNoRoot"));

			// Each folder becomes a nested level under the root, e.g. root D:\Out with A, B gives
			// D:\Out\A\B.
			foreach (string sFolder in alFolders)
				sFolderName += Path.DirectorySeparatorChar + sFolder;
			
			if (!Directory.Exists(sFolderName))
				Directory.CreateDirectory(sFolderName);

			string sDestFile;
			foreach (string sSourceFile in alFileNames)
			{
				sDestFile = sFolderName + Path.DirectorySeparatorChar + Path.GetFileName(sSourceFile);
				// Existing files are overwritten; sources sharing a file name leave only the last
				// one copied.
				File.Copy(sSourceFile, sDestFile, true);
			}
		}


		#endregion
	}
}
