/*
 * Imports and exports fixed-length text files for a data source, with every detail taken from a
 * shared settings hashtable. InitImportExport stores the source and the settings, and it must run
 * before ImportData or ExportData. Both of those take a file name that is good for one run only,
 * and both build a FileHelpers engine from per-field settings. Building the engine also makes the
 * record type that export creates rows from. Import saves each parsed record as CustomData items
 * described "row_field". Export matches items by that same prefix and writes them back. Engine
 * errors from the last run are available from GetErrorsList.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.settings;
using belvitor.gui.custom.importexport;
using belvitor.gui.ds;
using FileHelpers;
using FileHelpers.Dynamic;

namespace belvitor.gui.custom.importexport.providers
{
	/// <summary>
	/// Summary description for ProviderFixedLength.
	/// </summary>
	internal class ProviderFixedLength : IImpexProvider
	{
		private IBaseDS dataSrc;
		private System.Collections.Hashtable hmSettings;
		/// <summary>
		/// Cleared at the start of every run. It stays null when the engine reported no errors.
		/// </summary>
		private System.Collections.ArrayList alErrors;

		/// <summary>
		/// Record type made by GetFileHelperEngine, with public fields Field0, Field1 and so on.
		/// ExportData creates rows from it, so it only holds a type once an engine has been built.
		/// </summary>
		private Type classRecord;

		public ProviderFixedLength()
		{
			
		}
		
		public string GetProviderName()
		{
			return LangUtils.GetResString("impexProviderTextFixedLen");
		}
		
		public string GetProviderShortName()
		{
			return "text_fixedlen";
		}
			
		public void SetDefaultSettings(System.Collections.Hashtable hmSettings)
		{
		}
		
		public Form GetSettingsDialog(ImportTypeToCategory data)
		{
			return null;
		}
		
		public Form GetImportDialog(IBaseDS dataSrc, Hashtable hmSettings, ImportDataSettings data) 
		{
			return new FixedLengthImportDialog(dataSrc, this, hmSettings, data);
		}
		
		public Form GetExportDialog(IBaseDS dataSrc, Hashtable hmSettings, ExportDataSettings data) 
		{
			return new FixedLengthExportDialog(dataSrc, this, hmSettings, data);
		}
		
		/// <summary>
		/// Only keeps the references and always returns true. Every later import or export reads
		/// these two fields.
		/// </summary>
		public bool InitImportExport(IBaseDS dataSrc, Hashtable hmSettings)
		{
			this.dataSrc = dataSrc;
			this.hmSettings = hmSettings;
					
			return true;
		}
		
		/// <summary>
		/// After this, InitImportExport must run again before the next import or export.
		/// </summary>
		public void TermImportExport()
		{
			dataSrc = null;
			hmSettings = null;
		}
		
		public System.Collections.ArrayList GetErrorsList() 
		{
			return alErrors;
		}
		
		public System.Collections.ArrayList ImportData(ImportAs importAs, bool bTestImport) 
		{
			alErrors = null;

			// The name is removed once read, so the next run without a name set opens the file
			// dialog again. A test run never opens the dialog.
			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");
			if (!bTestImport) 
			{
				if (sFileName == null || sFileName.Length == 0) 
				{
					OpenFileDialog dlgOpen = new OpenFileDialog();
					dlgOpen.Title = LangUtils.GetResString("chooseImportFileTitle");
					dlgOpen.CheckFileExists = true;
					dlgOpen.Filter = "Text Files|*.txt|All files (*.*)|*.*";
					dlgOpen.FilterIndex = 1;

					if (dlgOpen.ShowDialog()!=DialogResult.OK)
					{
						// Cancelling stops the import with an exception that carries a localized
						// message.
						throw(new Exception(LangUtils.GetResString("importCancelled")));
					}
					sFileName = dlgOpen.FileName;
				}
			}

			// Building the engine here also replaces classRecord with the type described by the
			// current settings.
			FileHelperEngine engine = GetFileHelperEngine();
			
			// Lines that fail to parse are recorded and then skipped, so arrRdData holds only the
			// records that parsed.
			engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			System.Collections.ArrayList arrRdData = new System.Collections.ArrayList(engine.ReadFile(sFileName));
	
			if (engine.ErrorManager.HasErrors) 
			{
				alErrors = new System.Collections.ArrayList(engine.ErrorManager.Errors);
			}
			else 
			{
				alErrors = null;
			}

			// A test import only returns the parsed records and saves nothing.
			if (bTestImport)
			{
				return arrRdData;
			}

			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			
			int iImpConter = 0;
						
			CustomData cdRootSingle = null;
			// In single-table mode one root item named after the file (without its extension) is
			// saved first. Every row item takes its cdParentID from that root's cdID. If the table
			// type cannot be found, the rows are saved without a parent.
			if (importAs == ImportAs.SINGLE_DATA_TABLE)
			{
				CustomDataType cdtRoot = belvitor.db.dao.CacheDAO.GetCustomDataType(belvitor.gui.tools.BaseDataType.TYPE_DATA_TABLE);
				if (cdtRoot != null)
				{
					cdRootSingle = new CustomData();
					cdRootSingle.cdDescr = FileUtils.GetFileNameNoExt(sFileName);
					cdRootSingle.customDataType = cdtRoot;
					cdRootSingle.cdValid = true;
					cdRootSingle.cdAdded = DateTime.Now;
					cdRootSingle.cdAddedBy = Globals.loggedUserID;
					
					dataSrc.SaveData(cdRootSingle);
				}
			}
			
			
			foreach (Object rdRow in arrRdData)
			{
				// The counter is 1-based and gives both the row's description and the prefix of
				// each field's description. For example, field "Price" of the third record becomes
				// "3_Price", the same form ExportData parses.
				iImpConter++;

				CustomData cdRootRow = null;
				
				// Row items exist only in table and list modes. In any other mode the field items
				// are saved with no parent.
				if (importAs == ImportAs.SINGLE_DATA_TABLE || importAs == ImportAs.LISTOF_DATA_ROWS)
				{
					CustomDataType cdtRoot = belvitor.db.dao.CacheDAO.GetCustomDataType(belvitor.gui.tools.BaseDataType.TYPE_DATA_LIST);
					if (cdtRoot != null)
					{
						cdRootRow = new CustomData();
						cdRootRow.cdDescr = iImpConter.ToString();
						cdRootRow.customDataType = cdtRoot;
						if (cdRootSingle != null)
						{
							cdRootRow.cdParentID = cdRootSingle.cdID;
						}
						cdRootRow.cdValid = true;
						cdRootRow.cdAdded = DateTime.Now;
						cdRootRow.cdAddedBy = Globals.loggedUserID;
						
						dataSrc.SaveData(cdRootRow);
					}
				}
				
				for (int i=0; i<iFieldsNumber; i++) 
				{
					// Setting keys are indexed from 0, but the default name is numbered from 1.
					// Field 0 is named "Field1" by default, while its record field is "Field0".
					string sFieldDescr = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1));
					int iFieldType = ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i, 0);
					
					Object fValue = TableUtils.GetFieldValue(rdRow, "Field"+i);
					
					CustomDataType cdt = belvitor.db.dao.CacheDAO.GetCustomDataType((belvitor.gui.tools.BaseDataType)iFieldType); 
					// A field whose type is not found in the cache is not saved for this row.
					if (cdt == null)
					{
						continue;
					}
					
					CustomData cdField = new CustomData();
					cdField.cdDescr = iImpConter.ToString() + "_" + sFieldDescr;
					cdField.customDataType = cdt;
					
					// The value is stored as text, formatted by the generic type and format of the
					// field's data type.
					cdField.cdValue = CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, fValue);
					
					if (cdRootRow != null)
					{
						cdField.cdParentID = cdRootRow.cdID;
					}
										
					cdField.cdValid = true;
					cdField.cdAdded = DateTime.Now;
					cdField.cdAddedBy = Globals.loggedUserID;
					dataSrc.SaveData(cdField);
				}
			}
			
			return arrRdData;
		}
		
		public System.Collections.ArrayList ExportData(ImportAs exportAs, bool bTestExport) 
		{
			alErrors = null;
			// The file name works the same way as in ImportData: it is read once, removed, and
			// asked for only when the run is not a test.
			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");
			
			if (!bTestExport) 
			{
				if (sFileName == null || sFileName.Length == 0) 
				{
					SaveFileDialog dlgSave = new SaveFileDialog();
					dlgSave.Title = LangUtils.GetResString("chooseExportFileTitle");
					dlgSave.CheckPathExists = true;
					dlgSave.Filter = "Text Files|*.txt|All files (*.*)|*.*";
					dlgSave.FilterIndex = 1;
					
					if (dlgSave.ShowDialog()!=DialogResult.OK)
					{
						throw(new Exception(LangUtils.GetResString("exportCancelled")));
					}
					
					sFileName = dlgSave.FileName;
				}
			}
			
			System.Collections.ArrayList arrExpData = new System.Collections.ArrayList();
			
			// All items come from the source. Rows are rebuilt only by matching description
			// prefixes.
			System.Collections.IList alData = dataSrc.GetFullDataList();
			
			FileHelperEngine engine = GetFileHelperEngine();
			
			engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			bool bFirstRowContainsNames = ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);
			if (bFirstRowContainsNames) 
			{
				// The header is padded or cut to the same widths as the data columns.
				engine.HeaderText = GetHeaderLine();
			}
				
			// bRowExist starts true so that row 1 is always tried. The loop goes on while the
			// previous row had data or the counter has not passed iMaxRowNum. For example, with a
			// maximum of 5 and row 3 missing, row 3 is skipped and rows 4 and 5 are still read.
			// Past 5, the loop ends at the first row that has no data.
			int iRowNum = 1;
			bool bRowExist = true;
			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			int iMaxRowNum = ImpexDataUtils.GetMaxRowNum(alData);
			while (bRowExist || iRowNum <= iMaxRowNum)
			{
				// Needs the classRecord made by the GetFileHelperEngine call above.
				Object oRow = classRecord.GetConstructor(Type.EmptyTypes).Invoke(null);
				// The trailing underscore stops "1_" from matching items of row 10, such as
				// "10_Price".
				string sRowNum = iRowNum.ToString() + "_";
				
				bRowExist = false;
				foreach (CustomData cdFieldData in alData)
				{
					if (!cdFieldData.cdDescr.StartsWith(sRowNum))
					{
						continue;
					}
					string sFieldDescr = cdFieldData.cdDescr.Substring(sRowNum.Length);
					
					for (int i=0; i<iFieldsNumber; i++) 
					{
						string sFieldName = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1));
						BaseDataType iFieldType = (BaseDataType)ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i, 0);
						
						// Names are compared case-insensitively. Every configured field with a
						// matching name receives the value.
						if (!sFieldDescr.Equals(sFieldName, StringComparison.InvariantCultureIgnoreCase))
						{
							continue;
						}
						
						char cGenType = CustomDataUtils.GetGenTypeByBaseType(iFieldType);
						string sFormat = CustomDataUtils.GetFormatByBaseType(iFieldType);
						
						// The value is parsed with the type and format of the field's setting, not
						// with the item's own CustomDataType.
						Object fValue = CustomDataUtils.ParseObject(cGenType, sFormat, cdFieldData.cdValue);

						TableUtils.SetFieldValue(oRow, "Field"+i, fValue);
						bRowExist = true;
					}
				}
				if (bRowExist)
				{
					arrExpData.Add(oRow);
				}
				iRowNum++;
			}

			// A test export returns the rows that were built and writes no file.
			if (bTestExport)
			{
				return arrExpData;
			}
			
			engine.WriteFile(sFileName, arrExpData.ToArray());
			
			if (engine.ErrorManager.HasErrors) 
			{
				alErrors = new System.Collections.ArrayList(engine.ErrorManager.Errors);
			}
			else 
			{
				alErrors = null;
			}
						
			return arrExpData;
		}
		
		/// <summary>
		/// Returns the first item whose derived base type equals bdt and whose description equals
		/// sDataDescr, ignoring case. It returns null if nothing matches or if sDataDescr is null.
		/// </summary>
		private CustomData GetCustomData(System.Collections.ArrayList alCustomData, BaseDataType bdt, String sDataDescr)
		{
			foreach (CustomData cd in alCustomData)
			{
				CustomDataType cdt = cd.customDataType;
				if (CustomDataUtils.GetBaseTypeByGenTypeFormat(cdt.cdtGenType, cdt.cdtFormat) == bdt
					&& sDataDescr != null && cd.cdDescr.Equals(sDataDescr, StringComparison.InvariantCultureIgnoreCase)) 
				{
					return cd;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Each name is padded with spaces or cut to its field length, and the results are joined
		/// with no separator. With length 4, "Amount" becomes "Amou". With length 8, it becomes
		/// "Amount" followed by two spaces.
		/// </summary>
		private string GetHeaderLine() 
		{
			StringBuilder sbHeader = new StringBuilder();
			
			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			
			for (int i=0; i<iFieldsNumber; i++) 
			{
				string sFieldName = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1)); 
				int iFieldLen = ClientSettings.GetHashSettingInt(hmSettings, "iFieldLen" + i, 10);
				
				StringBuilder sbField = new StringBuilder();
				sbField.Append(sFieldName);
				while (sbField.Length < iFieldLen) 
				{
					sbField.Append(' ');
				}
				if (sbField.Length > iFieldLen) 
				{
					sbField.Remove(iFieldLen, (sbField.Length-iFieldLen));
				}
				sbHeader.Append(sbField.ToString());
			}
			
			return sbHeader.ToString();
		}

		private FileHelperEngine GetFileHelperEngine() 
		{
			// The stored integer is cast straight to FileHelpers' FixedMode.
			int iRecordLenMode = ClientSettings.GetHashSettingInt(hmSettings, "iFixedLenMode", 0);
						
			FixedLengthClassBuilder cbBuilder = new FixedLengthClassBuilder("ImportData", (FileHelpers.FixedMode)iRecordLenMode);
			cbBuilder.Visibility = NetVisibility.Public;
			
			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			int iSkipLinesBeg = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesBeg", 0);
			int iSkipLinesEnd = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesEnd", 0);
			
			CultureInfo curCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			DateTimeFormatInfo dtfInfo = curCulture.DateTimeFormat; 
			NumberFormatInfo nfInfo = curCulture.NumberFormat;
			
			// When a setting is missing, date, time, decimal separator and yes/no texts fall back
			// to the current thread culture and localized resources. The date-time format defaults
			// to the date and time formats joined by a space.
			string sDateFormat = ClientSettings.GetHashSetting(hmSettings, "sDateFormat", dtfInfo.ShortDatePattern); 
			string sTimeFormat = ClientSettings.GetHashSetting(hmSettings, "sTimeFormat", dtfInfo.ShortTimePattern); 
			string sDateTimeFormat = ClientSettings.GetHashSetting(hmSettings, "sDateTimeFormat", sDateFormat + " " + sTimeFormat); 
			
			string sNumDecimalSeparator = ClientSettings.GetHashSetting(hmSettings, "sNumDecimalSeparator",  nfInfo.NumberDecimalSeparator); 
			
			string sValueBoolYes = ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes")); 
			string sValueBoolNo = ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo")); 
						
			cbBuilder.IgnoreFirstLines = iSkipLinesBeg;
			cbBuilder.IgnoreLastLines = iSkipLinesEnd;
			cbBuilder.IgnoreEmptyLines = true;
			
			for (int i=0; i<iFieldsNumber; i++) 
			{
				ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1));
				int iFieldType = ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i, 0);
				// The trim setting is an integer cast to FileHelpers' TrimMode.
				int iFieldTrim = ClientSettings.GetHashSettingInt(hmSettings, "sFieldTrim" + i, 0);
				
				bool bFieldOptional = ClientSettings.GetHashSettingBool(hmSettings, "sFieldOpt" + i, false);
				
				int iFieldLen = ClientSettings.GetHashSettingInt(hmSettings, "iFieldLen" + i, 10);

				Type convertType = null;
				Object objVal = null;
				ConverterKind svKind = ConverterKind.None;
				string sArg1 = String.Empty;
				string sArg2 = String.Empty;
				// Numeric kinds become double with the decimal separator as the converter
				// argument. The three date kinds become DateTime with their own format. Yes/no
				// becomes bool with its two texts. Text keeps no converter and no null value. List
				// and table types, and any unknown type, throw an exception, so one bad field
				// stops the whole engine build.
				switch ((BaseDataType)iFieldType)
				{
					case BaseDataType.TYPE_TEXT:
						convertType = typeof(string);
						break;
					case BaseDataType.TYPE_NUMBER:
					case BaseDataType.TYPE_CURRENCY:
					case BaseDataType.TYPE_QUANTITY:
					case BaseDataType.TYPE_PERCENT:
						convertType = typeof(double);
						objVal = 0.0;
						svKind = ConverterKind.Double;
						sArg1 = sNumDecimalSeparator;
						break;
					case BaseDataType.TYPE_DATE:
						convertType = typeof(DateTime);
						objVal = (DateTime.MinValue);
						svKind = ConverterKind.Date;
						sArg1 = sDateFormat;
						break;
					case BaseDataType.TYPE_DATETIME:
						convertType = typeof(DateTime);
						objVal = (DateTime.MinValue);
						svKind = ConverterKind.Date;
						sArg1 = sDateTimeFormat;
						break;
					case BaseDataType.TYPE_TIME:
						convertType = typeof(DateTime);
						objVal = (DateTime.MinValue);
						svKind = ConverterKind.Date;
						sArg1 = sTimeFormat;
						break;
					case BaseDataType.TYPE_YES_NO:
						convertType = typeof(bool);
						objVal = false;
						svKind = ConverterKind.Boolean;
						sArg1 = sValueBoolYes;
						sArg2 = sValueBoolNo;
						break;
					case BaseDataType.TYPE_DATA_LIST:
					case BaseDataType.TYPE_DATA_TABLE:
						throw(new Exception("Not allowed base data type: " + (BaseDataType)iFieldType));
					default:
						throw(new Exception("Unsupported data base type: " + (BaseDataType)iFieldType));
				}
								
				cbBuilder.AddField("Field" + i, iFieldLen, convertType);
				
				cbBuilder.LastField.Visibility = NetVisibility.Public;
				cbBuilder.LastField.TrimMode = (FileHelpers.TrimMode)iFieldTrim;
				// For the non-text types this is the value FileHelpers gives a field when its text
				// is empty.
				cbBuilder.LastField.FieldNullValue = objVal;

				cbBuilder.LastField.FieldOptional = bFieldOptional;
				if (svKind != ConverterKind.None) 
				{
					cbBuilder.LastField.Converter.Kind = svKind;
					cbBuilder.LastField.Converter.Arg1 = sArg1;
					cbBuilder.LastField.Converter.Arg2 = sArg2;
				}
			}
			
			// Changes the process-wide current directory to the application's startup folder
			// before the record class is generated. The change stays in place afterwards.
			System.Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;
			classRecord = cbBuilder.CreateRecordClass();
			FileHelperEngine engine = new FileHelperEngine(classRecord);
						
			return engine;
		}
	}
}
