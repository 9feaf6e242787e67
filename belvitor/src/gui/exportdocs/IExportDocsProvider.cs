using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using NHibernate;
using System.Resources;

namespace belvitor.gui.exportdocs
{
	/// <summary>
	/// Call StartExporting first, then ExportDocuments, then FinishExporting to release what
	/// StartExporting opened.
	/// </summary>
	public interface IExportDocsProvider
	{
		string GetProviderName();
        string GetProviderShortName();

		/// <summary>
		/// Settings travel as an untyped Hashtable.
		/// </summary>
		void SetDefaultSettings(Hashtable hmSettings, object oCaller);
		UserControl GetSettingsPanel(Hashtable hmSettings);
		
		// Just opens all files/resources needed.
		bool StartExporting(Form frmCaller, Hashtable hmSettings);
		// Just closes all files/resources previously opened.
		void FinishExporting();
		// The export implementation goes in this method.
		void ExportDocuments(List<string> alFolders, List<string> alFileNames);
	}
}
