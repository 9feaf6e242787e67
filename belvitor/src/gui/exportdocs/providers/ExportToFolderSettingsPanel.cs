/*
 * Folder variant of the export path panel: the path is kept under "exportToFolder" and is chosen
 * with a folder browser.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.gui.exportdocs;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Settings of the export to a folder: the root folder ("exportToFolder").
	/// </summary>
	internal class ExportToFolderSettingsPanel : BaseExportSettingsPanel
	{
		internal ExportToFolderSettingsPanel(IExportDocsProvider provider, Hashtable hmSettings)
			: base(provider, hmSettings, "exportToFolder", "Folder:")
		{
			Name = "ExportToFolderSettingsPanel";
		}

		protected override string BrowsePath(string sPath)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			// Opens the browser at the current path and returns null on cancel, so the base keeps
			// the old text.
			dlg.SelectedPath = sPath;
			return dlg.ShowDialog(this) == DialogResult.OK ? dlg.SelectedPath : null;
		}
	}
}
