using System;
using System.Windows.Forms;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Form and control helpers.
	/// </summary>
	internal class FormUtils
	{
		/// <summary>Enables or disables every control inside the container (not the container itself).</summary>
		internal static void EnableAllControls(Control ctrlParent, bool bEnable)
		{
			foreach (Control ctrl in ctrlParent.Controls)
			{
				// These containers stay enabled and only their children change. Any other
				// container type is enabled or disabled as a whole.
				if (ctrl is Panel || ctrl is GroupBox || ctrl is TabControl || ctrl is SplitContainer)
					EnableAllControls(ctrl, bEnable);
				else
					ctrl.Enabled = bEnable;
			}
		}

		/// <summary>Selects and shows the first grid row whose cell in the column holds the value.</summary>
		internal static void SelectDataGridViewRow(DataGridView grid, string sColumn, object oValue)
		{
			if (oValue == null || !grid.Columns.Contains(sColumn))
				return;
			foreach (DataGridViewRow row in grid.Rows)
			{
				object oCell = row.Cells[sColumn].Value;
				// The string fallback matches values of different types, so a long 5 in the cell
				// matches an int 5 or "5".
				if (oCell != null && (oCell.Equals(oValue) || oCell.ToString() == oValue.ToString()))
				{
					grid.ClearSelection();
					row.Selected = true;
					if (row.Visible)
						grid.CurrentCell = row.Cells[sColumn].Visible ? row.Cells[sColumn] : grid.CurrentCell;
					// Scrolls only when the grid is showing rows. FirstDisplayedScrollingRowIndex
					// is -1 otherwise.
					if (row.Visible && grid.FirstDisplayedScrollingRowIndex >= 0)
						grid.FirstDisplayedScrollingRowIndex = row.Index;
					return;
				}
			}
		}
	}
}
