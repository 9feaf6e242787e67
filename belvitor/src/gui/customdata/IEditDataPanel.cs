/*
 * Panel contract: fill child data for a parent record from a data source, and handle the form
 * closing.
 */
using belvitor.db.model;
using belvitor.gui.ds;

namespace belvitor.gui.customdata
{
	public interface IEditDataPanel
	{
		void PopulateChildData(CustomData dataParent, IBaseDS dataSrc);
		void FormClosing();
	}
}
