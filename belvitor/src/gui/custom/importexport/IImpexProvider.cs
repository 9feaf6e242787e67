/*
 * Import/export plug-in contract: the provider names itself, fills default settings, supplies
 * settings, import and export dialogs, and has init and term calls alongside ImportData and
 * ExportData. The bool arguments mark a test run, and GetErrorsList returns the reported errors.
 */
using System.Collections;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.ds;

namespace belvitor.gui.custom.importexport
{
	public interface IImpexProvider
	{
		string GetProviderName();
		string GetProviderShortName();
		void SetDefaultSettings(Hashtable hmSettings);
		Form GetSettingsDialog(ImportTypeToCategory data);
		Form GetImportDialog(IBaseDS dataSrc, Hashtable hmSettings, ImportDataSettings data);
		Form GetExportDialog(IBaseDS dataSrc, Hashtable hmSettings, ExportDataSettings data);
		bool InitImportExport(IBaseDS dataSrc, Hashtable hmSettings);
		void TermImportExport();
		ArrayList ImportData(ImportAs importAs, bool bTestImport);
		/// <summary>
		/// Export takes the same ImportAs value to choose its data shape.
		/// </summary>
		ArrayList ExportData(ImportAs exportAs, bool bTestExport);
		ArrayList GetErrorsList();
	}
}
