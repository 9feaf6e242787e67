/*
 * Entry form plug-in contract: names, default settings, a settings dialog for a category link, and
 * init and term calls around use with a data source.
 */
using System.Collections;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.ds;

namespace belvitor.gui.custom.entryforms
{
	public interface IEntryForm
	{
		string GetEntryFormName();
		string GetEntryFormShortName();
		void SetDefaultSettings(Hashtable hmSettings);
		Form GetSettingsDialog(EntryFormToCategory data);
		bool InitEntryForm(IBaseDS dataSrc, Hashtable hmSettings);
		void TermEntryForm();
	}
}
