/*
 * Archive back end: lists its archives, gives a settings panel and a settings string per archive,
 * archives and restores documents, and clears temporary data.
 */
using System.Collections;
using System.Windows.Forms;

using belvitor.db.model;

namespace belvitor.gui.archproviders
{
	public interface IArchProvider
	{
		string GetProviderName();
		ArrayList GetArchivesList();
		Control GetSettingsPanel(string sArchName);
		string GetSettings(string sArchName);
		void ArchiveDocs(string sArchName, IList alDocs);
		void RestoreDocs(DocumentArchive archive, IList alDocs);
		void clearTmpData();
	}
}
