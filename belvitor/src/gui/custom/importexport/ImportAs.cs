/*
 * Data shapes: a list of cells, a list of rows, or a single table.
 */
namespace belvitor.gui.custom.importexport
{
	public enum ImportAs
	{
		LISTOF_DATA_CELLS = 1,
		LISTOF_DATA_ROWS = 2,
		SINGLE_DATA_TABLE = 3
	}
}
