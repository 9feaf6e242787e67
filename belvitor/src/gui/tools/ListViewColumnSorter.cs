using System;
using System.Collections;
using System.Windows.Forms;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Sorts list view items by the clicked column; a second click on the same column reverses the order.
	/// Dates and numbers in the column are compared as such.
	/// </summary>
	internal class ListViewColumnSorter : IComparer
	{
		private int iSortColumn = 0;
		private SortOrder sortOrder = SortOrder.None;

		internal int SortColumn
		{
			get { return iSortColumn; }
			set { iSortColumn = value; }
		}

		internal SortOrder Order
		{
			get { return sortOrder; }
			set { sortOrder = value; }
		}

		public int Compare(object x, object y)
		{
			if (sortOrder == SortOrder.None)
				return 0;
			ListViewItem lviX = (ListViewItem)x;
			ListViewItem lviY = (ListViewItem)y;
			// An item with fewer subitems than the sort column compares as empty text.
			string sX = iSortColumn < lviX.SubItems.Count ? lviX.SubItems[iSortColumn].Text : string.Empty;
			string sY = iSortColumn < lviY.SubItems.Count ? lviY.SubItems[iSortColumn].Text : string.Empty;

			int iResult;
			DateTime dtX, dtY;
			decimal dX, dY;
			// Both values must parse as the same kind, or the comparison falls back to text.
			// Numbers are tried before dates, and both parse with the current culture.
			if (decimal.TryParse(sX, out dX) && decimal.TryParse(sY, out dY))
				iResult = dX.CompareTo(dY);
			else if (DateTime.TryParse(sX, out dtX) && DateTime.TryParse(sY, out dtY))
				iResult = dtX.CompareTo(dtY);
			else
				iResult = string.Compare(sX, sY, StringComparison.CurrentCultureIgnoreCase);

			return sortOrder == SortOrder.Ascending ? iResult : -iResult;
		}

		/// <summary>ColumnClick handler of the list view that uses this sorter.</summary>
		internal void HandleColumnClickEvent(object sender, ColumnClickEventArgs e)
		{
			// A repeated click on the same column toggles the order; coming from None it becomes
			// Ascending. Column 0 is the default, so the first click on column 0 counts as a
			// repeat.
			if (e.Column == iSortColumn)
			{
				sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{
				iSortColumn = e.Column;
				sortOrder = SortOrder.Ascending;
			}
			ListView lv = sender as ListView;
			// Sort uses the list view's ListViewItemSorter, which must be this instance for the
			// new column and order to apply.
			if (lv != null)
				lv.Sort();
		}
	}
}
