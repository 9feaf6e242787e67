// Stand-in for Microsoft.Office.Interop.Excel (the COM interop of the Microsoft Excel host, which cannot run here):
// only the members ExcelHelper calls (open a workbook, active sheet, current region of A1 and its values), working
// on the file itself with NPOI. Marshal.ReleaseComObject does not apply to these objects (they are not COM).
using System;
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		bool Visible { get; set; }
		bool AlertBeforeOverwriting { get; set; }
		bool ScreenUpdating { get; set; }
		bool DisplayAlerts { get; set; }
		bool EnableAnimations { get; set; }
		bool Interactive { get; set; }
		Workbooks Workbooks { get; }
		void Quit();
	}

	public class ApplicationClass : Application
	{
		private readonly Workbooks workbooks = new Workbooks();
		public bool Visible { get; set; }
		public bool AlertBeforeOverwriting { get; set; }
		public bool ScreenUpdating { get; set; }
		public bool DisplayAlerts { get; set; }
		public bool EnableAnimations { get; set; }
		public bool Interactive { get; set; }
		public Workbooks Workbooks { get { return workbooks; } }
		public void Quit() { }
	}

	public class Workbooks
	{
		/// <summary>Opens a .xls/.xlsx file (the other arguments of Excel's Open are ignored).</summary>
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
			object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
			object Notify, object Converter, object AddToMru)
		{
			using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				return new Workbook(WorkbookFactory.Create(fs, true));
		}
	}

	public class Workbook
	{
		private IWorkbook book;
		internal Workbook(IWorkbook book) { this.book = book; }
		public void Activate() { }
		public object ActiveSheet { get { return new Worksheet(book.GetSheetAt(book.ActiveSheetIndex)); } }
		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
			if (book != null) book.Close();
			book = null;
		}
	}

	public class Worksheet
	{
		private readonly ISheet sheet;
		internal Worksheet(ISheet sheet) { this.sheet = sheet; }
		/// <summary>All cells of the sheet (only CurrentRegion is read from it).</summary>
		public Range Cells { get { return new Range(sheet, 0, 0, sheet.LastRowNum + 1, 0); } }
	}

	/// <summary>A block of cells: first row/column (0-based) and its size.</summary>
	public class Range
	{
		private readonly ISheet sheet;
		private readonly int iRow0, iCol0, iRows, iCols;
		internal Range(ISheet sheet, int iRow0, int iCol0, int iRows, int iCols)
		{
			this.sheet = sheet;
			this.iRow0 = iRow0;
			this.iCol0 = iCol0;
			this.iRows = iRows;
			this.iCols = iCols;
		}

		/// <summary>The block from A1 down to the first empty row; its width is that of the widest row.</summary>
		public Range CurrentRegion
		{
			get
			{
				int iRowCnt = 0, iColCnt = 0;
				for (int r = 0; r <= sheet.LastRowNum; r++)
				{
					IRow row = sheet.GetRow(r);
					int iLast = LastFilledCell(row);
					if (iLast < 0) break;
					iRowCnt++;
					iColCnt = Math.Max(iColCnt, iLast + 1);
				}
				return new Range(sheet, 0, 0, iRowCnt, iColCnt);
			}
		}

		public Range Rows { get { return this; } }
		public Range Columns { get { return new Range(sheet, iRow0, iCol0, iCols, iRows); } }
		public Range Cells { get { return this; } }
		public int Count { get { return iRows; } }

		/// <summary>Values as a 1-based object[rows, cols] (double, DateTime, bool, string or null).</summary>
		public object Value
		{
			get
			{
				object[,] values = (object[,])Array.CreateInstance(typeof(object), new int[] { iRows, iCols }, new int[] { 1, 1 });
				for (int r = 0; r < iRows; r++)
				{
					IRow row = sheet.GetRow(iRow0 + r);
					for (int c = 0; c < iCols; c++)
						values[r + 1, c + 1] = row != null ? CellValue(row.GetCell(iCol0 + c)) : null;
				}
				return values;
			}
		}

		private static int LastFilledCell(IRow row)
		{
			if (row == null) return -1;
			for (int c = row.LastCellNum - 1; c >= 0; c--)
				if (CellValue(row.GetCell(c)) != null) return c;
			return -1;
		}

		/// <summary>Typed value of a cell: double, DateTime, bool, string or null (also used by ExcelStorage).</summary>
		internal static object CellValue(ICell cell)
		{
			if (cell == null) return null;
			CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
			switch (type)
			{
				case CellType.Numeric:
					if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
					return cell.NumericCellValue;
				case CellType.Boolean: return cell.BooleanCellValue;
				case CellType.String: return cell.StringCellValue.Length == 0 ? null : cell.StringCellValue;
				default: return null;
			}
		}
	}
}
