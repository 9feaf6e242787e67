// Stand-in for FileHelpers.DataLink.ExcelStorage (the Excel data link of FileHelpers 2, which ran on the Excel COM
// host and is no part of FileHelpers 3.5.1): reads and writes .xls/.xlsx files with NPOI, on the base class that
// FileHelpers 3.5.1 still has (ExcelStorageBase). SetHeaderData is the program's own addition (ProviderExcelFile).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

#pragma warning disable 618 // DataStorage is marked obsolete in FileHelpers 3
namespace FileHelpers.DataLink
{
	public sealed class ExcelStorage : ExcelStorageBase
	{
		#region fields
		private int iHeaderRow = 0;
		private string[] asHeader;
		private ISheet sheet;
		#endregion

		public ExcelStorage(Type recordType) : base(recordType) { }

		/// <summary>Header names written at row iRow (1-based) by InsertRecords.</summary>
		public void SetHeaderData(int iRow, string[] asNames)
		{
			iHeaderRow = iRow;
			asHeader = asNames;
		}

		#region read
		public override object[] ExtractRecords()
		{
			if (string.IsNullOrEmpty(FileName)) throw new ExcelStorageException("You need to specify the file name of the Excel file.");
			if (!File.Exists(FileName)) throw new FileNotFoundException("Excel file not found.", FileName);
			IWorkbook book;
			using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				book = WorkbookFactory.Create(fs, true);
			sheet = string.IsNullOrEmpty(SheetName) ? book.GetSheetAt(book.ActiveSheetIndex) : book.GetSheet(SheetName);
			if (sheet == null) throw new ExcelStorageException("The sheet '" + SheetName + "' was not found in the workbook.");

			ArrayList alRes = new ArrayList();
			int iFields = RecordFieldCount;
			for (int cRow = StartRow; ; cRow++)
			{
				if (ShouldStopOnRow(cRow)) break;
				if (!ShouldReadRowData(cRow)) continue;
				object[] values = new object[iFields];
				string sLine = string.Empty;
				try
				{
					for (int i = 0; i < iFields; i++)
					{
						values[i] = CellValue(cRow, StartColumn + i);
						sLine += (i > 0 ? "|" : string.Empty) + (values[i] != null ? values[i].ToString() : string.Empty);
					}
					alRes.Add(ValuesToRecord(values));
				}
				catch (Exception ex)
				{
					switch (ErrorManager.ErrorMode)
					{
						case ErrorMode.ThrowException: throw;
						case ErrorMode.IgnoreAndContinue: break;
						default:
							AddError(cRow, ex, sLine, RecordType.Name);
							break;
					}
				}
			}
			sheet = null;
			return alRes.ToArray();
		}

		/// <summary>Typed value of a cell (1-based): double, DateTime, bool, string or null.</summary>
		private object CellValue(int iRow, int iCol)
		{
			IRow row = sheet.GetRow(iRow - 1);
			ICell cell = row != null ? row.GetCell(iCol - 1) : null;
			return Microsoft.Office.Interop.Excel.Range.CellValue(cell);
		}

		protected override string CellAsString(object row, object column)
		{
			object o = CellValue((int)row, (int)column);
			return o != null ? o.ToString() : null;
		}
		#endregion

		#region write
		public override void InsertRecords(object[] records)
		{
			if (string.IsNullOrEmpty(FileName)) throw new ExcelStorageException("You need to specify the file name of the Excel file.");
			bool bXlsx = FileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase);
			IWorkbook book = bXlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
			ISheet sh = book.CreateSheet(string.IsNullOrEmpty(SheetName) ? "Sheet1" : SheetName);
			ICellStyle dateStyle = book.CreateCellStyle();
			dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");

			if (asHeader != null && iHeaderRow > 0)
			{
				IRow hr = sh.CreateRow(iHeaderRow - 1);
				for (int i = 0; i < asHeader.Length; i++)
					hr.CreateCell(StartColumn - 1 + i).SetCellValue(asHeader[i] ?? string.Empty);
			}
			int iRow = StartRow - 1;
			foreach (object record in records)
			{
				try
				{
					object[] values = RecordToValues(record);
					IRow row = sh.GetRow(iRow) ?? sh.CreateRow(iRow);
					for (int i = 0; i < values.Length; i++)
					{
						object v = values[i];
						if (v == null) continue;
						ICell cell = row.CreateCell(StartColumn - 1 + i);
						if (v is DateTime)
						{
							cell.SetCellValue((DateTime)v);
							cell.CellStyle = dateStyle;
						}
						else if (v is bool) cell.SetCellValue((bool)v);
						else if (v is string) cell.SetCellValue((string)v);
						else if (v is IConvertible && IsNumber(v)) cell.SetCellValue(Convert.ToDouble(v));
						else cell.SetCellValue(v.ToString());
					}
				}
				catch (Exception ex)
				{
					if (ErrorManager.ErrorMode == ErrorMode.ThrowException) throw;
					if (ErrorManager.ErrorMode == ErrorMode.SaveAndContinue) AddError(iRow + 1, ex, string.Empty, RecordType.Name);
				}
				iRow++;
			}
			if (File.Exists(FileName)) File.Delete(FileName);
			using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
				book.Write(fs, false);
			book.Close();
		}

		private static bool IsNumber(object v)
		{
			return v is double || v is float || v is decimal || v is int || v is long || v is short || v is byte
				|| v is uint || v is ulong || v is ushort || v is sbyte;
		}
		#endregion
	}

	/// <summary>Wrong use of ExcelStorage (no file name, sheet not found).</summary>
	public class ExcelStorageException : BadUsageException
	{
		public ExcelStorageException(string message) : base(message) { }
	}
}
