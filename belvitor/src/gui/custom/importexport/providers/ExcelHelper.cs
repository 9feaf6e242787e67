using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using belvitor.gui.tools;
using Excel = Microsoft.Office.Interop.Excel;
using Keys = System.Windows.Forms.Keys;

namespace belvitor.gui.custom.importexport.providers {
	/// <summary>
	/// Excel helper
	/// </summary>
	internal class ExcelHelper {

		/// <summary>
		/// Excel variables for import (columns can be get individually).
		/// </summary>
		private Excel.Application objApp ;
		/// <summary>
		/// Only objApp is ever assigned; mApp is never read or written in this class.
		/// </summary>
		private Excel.Application mApp;
		private Excel.Workbook mBook;
		private Excel.Worksheet mSheet;

		/// <summary>
		/// Culture of the thread before Excel was started.
		/// </summary>
		private System.Globalization.CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;

		/// <summary>
		/// Initialize new Excel application for manipulation with tables.
		/// </summary>
		internal void InitExcelApp()
		{
			// Remember the caller's culture so TermExcelApp can restore it; every Excel call made
			// through this helper then runs under en-US.
			oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
		
			// A failure to create Excel is only logged here; the null check below turns it into
			// one exception for the caller.
			try
			{
				objApp = new Excel.ApplicationClass();
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}
			if (objApp==null)
			{
				throw new Exception("MS Excel cannot be started - probably not installed!");
			}
			mBook = null;
			mSheet = null;
			// Hidden and without prompts, so Open and Close never wait on a dialog.
			objApp.Visible = false;
			objApp.AlertBeforeOverwriting = false;
			objApp.ScreenUpdating = false;
			objApp.DisplayAlerts = false;
			objApp.EnableAnimations = false;
			objApp.Interactive = false;				
		}

		/// <summary>
		/// Release worksheet and workbook if related, then quit , if Excel application is opened.
		/// </summary>
		internal void TermExcelApp()
		{
			// Release the sheet, then the workbook, then the application, children before their
			// owner. Each field is set to null, so a second call only restores the culture.
			object missing = Missing.Value;
			if (mSheet!=null)
			{
				DisposeCOMObject(mSheet);
				mSheet = null;
			}
			if (mBook!=null)
			{
				mBook.Close(false, missing, missing);
				DisposeCOMObject(mBook);
				mBook = null;
			}
			if (objApp!=null)
			{
				objApp.Quit();
				DisposeCOMObject(objApp);
				objApp = null;
			}
			System.Threading.Thread.CurrentThread.CurrentCulture = oldCI;
			// Collect clr - it was impossible to finish Excel process without this.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Dispose COM object.
		/// </summary>
		private void DisposeCOMObject(object comObject)
		{
			// Objects that are not COM wrappers are ignored. The loop keeps releasing while
			// ReleaseComObject reports more than one remaining reference.
			if (!System.Runtime.InteropServices.Marshal.IsComObject(comObject)) return;
			while (System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject) > 1);
		}

		/// <summary>
		/// Get import sample values as string array from specified file.
		/// </summary>
		/// <param name="sFileName">File to test</param>
		/// <param name="iMaxRows">Maximum sample rows to read.</param>
		internal Dictionary<int, string[]> GetSampleRows(string sFileName, int iMaxRows)
		{
			// The key is the zero-based row within the region, and each value holds one string per
			// column. Empty cells become string.Empty.
			Dictionary<int, string[]> d = new Dictionary<int, string[]>();
			
			objApp.DisplayAlerts = false;
			// Open workbook
			object missing = System.Type.Missing;
			// Requires InitExcelApp first. The finally below shuts Excel down whether reading
			// succeeds or fails, so each call needs its own InitExcelApp.
			try
			{
				mBook = objApp.Workbooks.Open(sFileName, missing, missing, missing, 
					missing, missing, missing, missing, missing, missing, missing, 
					missing, missing);
				if (mBook==null)
				{
					throw new Exception("No workbooks found after Excel has opened the file!");
				}
				mBook.Activate();

				// get the sheet as a worksheet
				mSheet = (Excel.Worksheet)mBook.ActiveSheet;
				// Only the block returned by CurrentRegion is sampled.
				Excel.Range xlRange = mSheet.Cells.CurrentRegion;
			
				// get sample rows
				for (int row = 0; row < xlRange.Rows.Count && row < iMaxRows; row++)
				{
					string[] arrColValues = new string[xlRange.Columns.Count];
					for (int col = 0; col < xlRange.Columns.Count; col++)
					{
						// Value of a multi-cell range is a 1-based two-dimensional array, so row
						// 0, col 0 reads element [1,1].
						object obj = ((object[,])xlRange.Cells.Value)[row + 1, col + 1];
						arrColValues[col] = (obj!=null)?obj.ToString():string.Empty;
					}
					d[row] = arrColValues;
				}
			}
			finally
			{
				// finalize
				TermExcelApp();
			}
			return d;
		}

	}
}
