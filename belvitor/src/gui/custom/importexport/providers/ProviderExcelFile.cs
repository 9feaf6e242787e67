namespace belvitor.gui.custom.importexport.providers
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using System.Globalization;
	using System.Collections;

	using FileHelpers;
	using FileHelpers.Dynamic;
	using FileHelpers.DataLink;

	using belvitor.db.dao;
    using belvitor.db.model;

	using belvitor.gui.ds;
	using belvitor.gui.settings;
	using belvitor.gui.tools;

	/// <summary>
	/// Summary description for ProviderExcelFile.
	/// </summary>
	internal class ProviderExcelFile : IImpexProvider
	{
		//Data
		private belvitor.gui.ds.IBaseDS dataSrc;
		private Hashtable hmSettings;
		private ArrayList alErrors;
		/// <summary>
		/// Set only by GetFileHelperEngine. ExportData builds records from it, so the engine must
		/// be created before the export loop.
		/// </summary>
		private Type classRecord;

		//Constructor
		public ProviderExcelFile()
		{ }

		//Public interface

		//---------------------------------------------------------------------
		// Method Name: GetProviderName
		// Instance Of Method: IImpexProvider
		// Abstract: Returns existing provider name.
		// Param: none
		// Return: Returns existing provider name
		//---------------------------------------------------------------------
		public string GetProviderName()
		{
            return belvitor.gui.tools.LangUtils.GetResString("impexProviderExcel");
		}

		//---------------------------------------------------------------------
		// Method Name: GetProviderShortName
		// Instance Of Method: IImpexProvider
		// Abstract: Returns existing provider short name.
		// Param: none
		// Return: existing provider short name
		//---------------------------------------------------------------------
		public string GetProviderShortName()
		{
			return "excel_file";
		}

		//---------------------------------------------------------------------
		// Method Name: SetDefaultSettings
		// Instance Of Method: IImpexProvider
		// Abstract: not used ... nothing on implementation
		// Param: hmSettings: settings table containing settings name and value
		// Return: none
		//---------------------------------------------------------------------
		public void SetDefaultSettings(Hashtable hmSettings)
		{}

		//---------------------------------------------------------------------
		// Method Name: GetSettingsDialog
		// Instance Of Method: IImpexProvider
		// Abstract: Returns provider settings dialog-not used
		// Param: CustomDataType dataType - custom data type 
		// Return: null
		//---------------------------------------------------------------------
		public Form GetSettingsDialog(belvitor.db.model.ImportTypeToCategory data)
		{
			return null;
		}

		//---------------------------------------------------------------------
		// Method Name: GetImportDialog
		// Instance Of Method: IImpexProvider
		// Abstract: Returns provider import dialog.
		// Param: CustomDataType dataType - custom data type ... used by client settings dialog
		// Return: ref to new provider import dialog class (ExcelImportDialog)
		//---------------------------------------------------------------------
		public Form GetImportDialog(IBaseDS dataSrc, Hashtable hmSettings, belvitor.db.model.ImportDataSettings data)
		{
			return new ExcelImportDialog(dataSrc, this, hmSettings, data);
		}

		//---------------------------------------------------------------------
		// Method Name: GetExportDialog
		// Instance Of Method: IImpexProvider
		// Abstract: Returns provider export dialog.
		// Param: CustomDataType dataType - custom data type ... used by client settings dialog
		// Return: ref to new provider export dialog class (ExcelExportDialog)
		//---------------------------------------------------------------------
		public Form GetExportDialog(IBaseDS dataSrc, Hashtable hmSettings,belvitor.db.model.ExportDataSettings data)
		{
			return new ExcelExportDialog(dataSrc, this, hmSettings, data);
		}

		//---------------------------------------------------------------------
		// Method Name: InitImportExport
		// Instance Of Method: IImpexProvider
		// Abstract: Initializes import/export functions for provider
		// Param: 
		//   dataSrc - data source
		//   hmSettings - client settings hashtable
		// Return: none
		//---------------------------------------------------------------------
		public bool InitImportExport(IBaseDS dataSrc, Hashtable hmSettings)
		{
			this.dataSrc = dataSrc;
			this.hmSettings = hmSettings;
			return true;
		}

		//---------------------------------------------------------------------
		// Method Name: TermImportExport
		// Instance Of Method: IImpexProvider
		// Abstract: Terminates import/export functions for provider
		// Param: none
		// Return: none
		//---------------------------------------------------------------------
		public void TermImportExport()
		{
			dataSrc = null;
			hmSettings = null;
		}

		//---------------------------------------------------------------------
		// Method Name: GetErrorsList
		// Instance Of Method: IImpexProvider
		// Abstract: Returns list of errors
		// Param: none
		// Return: 
		//   alErrors - list of errors
		//---------------------------------------------------------------------
		public ArrayList GetErrorsList()
		{
			return alErrors;
		}

		//---------------------------------------------------------------------
		// Method Name: ImportData
		// Instance Of Method: IImpexProvider
		// Abstract: Starts data import process, i.e.
		//   read data from import source and put it to data source.
		// Param: 
		//   bTestImport - true - test (simulate) import; comes from settings dialog
		// Return: if import passed OK returns import result (ArrayList)
		// Throws exception if import terminated with user cancel
		//---------------------------------------------------------------------
        public System.Collections.ArrayList ImportData(ImportAs importAs, bool bTestImport)
		{
			// clean up errors list
			alErrors = null;

			// read source Excel filename
			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");
			// remove it from hashtable
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");

			// The file name setting is read once and then removed, so a later non-test call
			// without a new setting shows the dialog again.
			OpenFileDialog fdlg;

			// detect file if not allready specified
            if (!bTestImport)
            {
                if (sFileName == null || sFileName.Length == 0)
                {
                    // show open file dialog
                    fdlg = new OpenFileDialog();
                    fdlg.Title = LangUtils.GetResString("chooseImportFileTitle");
                    fdlg.CheckFileExists = true;
                    fdlg.Filter = "Excel Files (*.xls)|*.xls|All files (*.*)|*.*";
                    fdlg.FilterIndex = 1;
                    if (fdlg.ShowDialog() != DialogResult.OK)
                    {
                        // cancelled import operation
                        throw new Exception(LangUtils.GetResString("importCancelled"));
                    }
                    sFileName = fdlg.FileName;
                }
            }

			// create and run excel engine
			DataStorage stg = GetFileHelperEngine(sFileName);
			// Rows that fail are collected in the error manager and reading goes on. They are
			// copied into alErrors below.
			stg.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			// get the imported result
			ArrayList alData = new ArrayList(stg.ExtractRecords());

			// get the errors
			if(stg.ErrorManager.HasErrors)
			{
				alErrors = new ArrayList(stg.ErrorManager.Errors);
			}
			else
			{
				alErrors = null;
			}

			// test import?
			if(bTestImport)
			{
				// return imported data w/o modifications
				return alData;
			}

			// get number of fields
            int iFieldsNumber = ClientSettings.GetHashSettingInt(this.hmSettings, "iFieldsNumber", 0);

			// process imported data
			int iSortOrder = 0;
            CustomData cdDataTable = null;

			// The parent table record exists only in this mode. If the table type is not in the
			// cache, rows are saved without a parent.
			if(importAs == ImportAs.SINGLE_DATA_TABLE)
			{
				// create custom data type for imported data
                belvitor.db.model.CustomDataType cdtDataTable = CacheDAO.GetCustomDataType(BaseDataType.TYPE_DATA_TABLE);
				if(cdtDataTable != null)
				{
					// create custom data for imported table
                    cdDataTable = new CustomData();
					cdDataTable.cdDescr = FileUtils.GetFileNameNoExt(sFileName);
					cdDataTable.customDataType = cdtDataTable;
					cdDataTable.cdValid = true;
                    cdDataTable.cdAdded = DateTime.Now;
                    cdDataTable.cdAddedBy = Globals.loggedUserID; 

					// save data
					dataSrc.SaveData(cdDataTable);
				}
			}

			// process imported data
            CustomData cdDataRow;
            CustomData cdDataField;
            belvitor.db.model.CustomDataType cdtDataRow;
            int iFieldIndex;
            string sFieldName;
            int iFieldType;
            object oFieldValue;
            belvitor.db.model.CustomDataType cdtDataField;

            // iSortOrder is 1 for the first record. ExportData starts its filter at 1 as well, so
            // the numbering must stay in step.
            foreach (object objRecord in alData)
			{
				// count sort order
				iSortOrder++;
				
				// init local data
                cdDataRow = null;

				// create custom data list
				if(importAs==ImportAs.SINGLE_DATA_TABLE 
					|| importAs==ImportAs.LISTOF_DATA_ROWS)
				{
                    cdtDataRow = CacheDAO.GetCustomDataType(BaseDataType.TYPE_DATA_LIST);
					if(cdtDataRow!=null)
					{
						// create custom data for imported row
                        cdDataRow = new CustomData();
						cdDataRow.cdDescr = iSortOrder.ToString();
						cdDataRow.customDataType = cdtDataRow;
						if(cdDataTable!=null)
						{
							// This reads cdID after the table's SaveData call above, so that save
							// has to stay first.
							cdDataRow.cdParentID = cdDataTable.cdID;
						}
						cdDataRow.cdValid = true;
                        cdDataRow.cdAdded = DateTime.Now;
                        cdDataRow.cdAddedBy = Globals.loggedUserID;

						// save data
						dataSrc.SaveData(cdDataRow);	
					}				
				}

				// add single record
				for(iFieldIndex = 0; iFieldIndex<iFieldsNumber; iFieldIndex ++)
				{
					// read field setup

					sFieldName = ClientSettings.GetHashSetting(this.hmSettings, 
						"sFieldName"+iFieldIndex, "Field"+(iFieldIndex+1));
					// A missing type setting gives 0. If no cached custom data type exists for the
					// value, the field is not saved.
					iFieldType = ClientSettings.GetHashSettingInt(this.hmSettings, 
						"iFieldType"+iFieldIndex, 0);

					// read imported field value
					oFieldValue = TableUtils.GetFieldValue(objRecord, "Field"+iFieldIndex);

					// save imported field value	
					cdtDataField = CacheDAO.GetCustomDataType((BaseDataType)iFieldType);
					if(cdtDataField!=null)
					{
						// create custom data
                        cdDataField = new CustomData();
						// For example, record 3 with field "Price" gives "3_Price". GetMaxRowNum
						// and ExportData parse this prefix back, so the format must stay as it is.
						cdDataField.cdDescr = iSortOrder+"_"+sFieldName;
						cdDataField.customDataType = cdtDataField;
						cdDataField.cdValue = CustomDataUtils.FormatObject(
							cdtDataField.cdtGenType, cdtDataField.cdtFormat,
							oFieldValue);
						if(cdDataRow!=null)
						{
							cdDataField.cdParentID = cdDataRow.cdID;
						}
						cdDataField.cdValid = true;
                        cdDataField.cdAdded = DateTime.Now;
                        cdDataField.cdAddedBy = Globals.loggedUserID;

						// save data
						dataSrc.SaveData(cdDataField);	
					}				
				}
			}

			return alData;
		}

		//---------------------------------------------------------------------
		// Method Name: ExportData
		// Instance Of Method: IImpexProvider
		// Abstract: Starts data export process, i.e.
		// export data to external source from specified data source 
		// Param: 
		//   bTestImport - true - test (simulate) export; comes from settings dialog
		// Return: if export passed OK returns export result (ArrayList)
		// Throws exception if export terminated with user cancel
		//---------------------------------------------------------------------
        public System.Collections.ArrayList ExportData(ImportAs exportAs, bool bTestExport)
		{
			// clean up errors list
			alErrors = null;

			// read target Excel filename
			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");
			// remove it from hashtable
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");

			SaveFileDialog fdlg;
			// detect file if not allready specified
			if(!bTestExport)
			{
				if(sFileName == null || sFileName.Length==0)
				{
					// show save file dialog
					fdlg = new SaveFileDialog();
					fdlg.Title = LangUtils.GetResString("chooseExportFileTitle");
					fdlg.CheckPathExists = true;
					fdlg.Filter = "Excel Files (*.xls)|*.xls|All files (*.*)|*.*";
					fdlg.FilterIndex = 1;
					if(fdlg.ShowDialog()!=DialogResult.OK)
					{
						// cancelled export operation
						throw new Exception(LangUtils.GetResString("exportCancelled"));
					}
					sFileName = fdlg.FileName;
				}
			}

			// create local data
			ArrayList alData = new ArrayList();
            System.Collections.IList alCustomData = dataSrc.GetFullDataList();

			// create and run excel engine
			DataStorage stg = GetFileHelperEngine(sFileName);
			stg.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			// set header line if needed
			bool bFirstRowContainsNames = ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);
			// The header goes into row 1, which matches StartRow 2 set in GetFileHelperEngine.
			if(bFirstRowContainsNames)
			{
				((ExcelStorage)stg).SetHeaderData(1, GetHeaderLine());
			}

			// export data
			int iSortOrder = 1;
			bool bDataAdded = true;
			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			int iMaxSortOrder = ImpexDataUtils.GetMaxRowNum(alCustomData);
			// Keeps going while the last pass matched or the max row is not yet reached, so gaps
			// in numbering do not end the export. For rows 1, 2 and 5 the passes run 1..6; 3, 4
			// and 6 add nothing. With no data one pass still runs because bDataAdded starts true.
			while(bDataAdded || iSortOrder <= iMaxSortOrder)
			{
				// create new data record
				object objRecord = classRecord.GetConstructor(Type.EmptyTypes).Invoke(null);

				// prepare filter
				string sFilter = iSortOrder+"_";
				bDataAdded = false;

				// fill in data
				string sFieldDescr;
				string sFieldName;
				BaseDataType bdt;
				System.Char genType;
				string format;
				object strVal;

				//walk cutom data to find matching entry
				foreach(belvitor.db.model.CustomData cdData in alCustomData)
				{
					// process needed custom data only
					// i.e. all custom data listed behind sort order
					if(cdData.cdDescr.StartsWith(sFilter))
					{
						sFieldDescr = cdData.cdDescr.Substring(sFilter.Length);

						// process imported field by field
						for(int iFieldIndex = 0; iFieldIndex<iFieldsNumber; iFieldIndex ++)
						{												
							// get field name
							sFieldName = ClientSettings.GetHashSetting(hmSettings, 
								"sFieldName"+iFieldIndex, "Field"+(iFieldIndex+1));
							bdt = (BaseDataType)ClientSettings.GetHashSettingInt(hmSettings, 
								"iFieldType"+iFieldIndex, 0);

							// check if cutom data description match to field name
							if(sFieldDescr.Equals(sFieldName, StringComparison.InvariantCultureIgnoreCase))
							{
								// get custom data type
								genType = CustomDataUtils.GetGenTypeByBaseType(bdt);
								format = CustomDataUtils.GetFormatByBaseType(bdt);

								//update value
								strVal = CustomDataUtils.ParseObject(genType, format, cdData.cdValue);
								// The value is parsed with the type from the current field
								// settings, not with the stored data's own type.
								TableUtils.SetFieldValue(objRecord, "Field"+iFieldIndex, strVal);

								// process next data field!
								bDataAdded = true;
							}
						}
					}						
				}

				// save imported data
				if(bDataAdded)
				{
					alData.Add(objRecord);
				}

				// move to next sort
				iSortOrder++;
			}

			// test export?
			if(bTestExport)
			{
				// return exported data w/o modifications
				return alData;
			}

			// export data
			stg.InsertRecords(alData.ToArray());

			// get the errors
			if(stg.ErrorManager.HasErrors)
			{
				alErrors = new ArrayList(stg.ErrorManager.Errors);
			}
			else
			{
				alErrors = null;
			}

			return alData;
		}

		#region Custom functions

		//---------------------------------------------------------------------
		// Method Name: GetCustomData
		// Instance Of Method: ProviderExcelFile
		// Abstract: return custom data to export
		// Param:
		//   alCustomData - custom data list
		//   bdt - base data type
		//   sDataDescr - data decsription
		// Return: found custom data
		//---------------------------------------------------------------------
        private belvitor.db.model.CustomData GetCustomData(System.Collections.ArrayList alCustomData, 
            BaseDataType bdt, string sDataDescr)
		{

            belvitor.db.model.CustomDataType cdt;
            foreach(belvitor.db.model.CustomData cd in alCustomData)
			{
				// check for needed custom data type
				cdt = cd.customDataType;
				// Returns the first match only. A null description never matches, so the result is
				// then null.
				if(CustomDataUtils.GetBaseTypeByGenTypeFormat(cdt.cdtGenType, cdt.cdtFormat)==bdt)
				{
					// check if needed data present
					if(sDataDescr != null
						&& cd.cdDescr.Equals(sDataDescr, StringComparison.InvariantCultureIgnoreCase))
					{
						// on first match break
						return cd;
					}
				}
			}

			return null;
		}

		//---------------------------------------------------------------------
		// Method Name: GetHeaderLine
		// Instance Of Method: ProviderExcelFile
		// Abstract: return export fileheader line
		// Param: none
		// Return: header data line
		//---------------------------------------------------------------------
		private string[] GetHeaderLine()
		{
			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			// When iFieldsNumber is 0 this gives an empty header.
			string[] oHeader = new string[iFieldsNumber];
			for(int iFieldIndex = 0; iFieldIndex<iFieldsNumber; iFieldIndex ++)
			{
				oHeader[iFieldIndex] = ClientSettings.GetHashSetting(hmSettings, 
					"sFieldName"+iFieldIndex, "Field"+(iFieldIndex+1));
			}
			return oHeader;
		}

		//---------------------------------------------------------------------
		// Method Name: GetFileHelperEngine
		// Instance Of Method: ProviderExcelFile
		// Abstract: creates file helper engine using settings
		// Param: none
		// Return: DataStorage
		//---------------------------------------------------------------------
		private DataStorage GetFileHelperEngine(string sFileName)
		{
			// DelimitedClassBuilder needs a delimiter. The built class is only used through
			// ExcelStorage here.
			string Separator = "|";

			// Create Dynamic runtime assembly
			#region Create Dynamic runtime assembly
			DelimitedClassBuilder cb 
				= new DelimitedClassBuilder("ImportData", Separator);
			cb.Visibility = NetVisibility.Public;

			// get config
			int iFieldsNumber = ClientSettings.GetHashSettingInt(
				hmSettings, "iFieldsNumber", 0);
			bool bFirstRowContainsNames = ClientSettings.GetHashSettingBool(
				hmSettings, "bFirstRowContainsNames",false);
			int iSkipLinesBeg = ClientSettings.GetHashSettingInt(
				hmSettings,"iSkipLinesBeg", 0);
			int iSkipLinesEnd = ClientSettings.GetHashSettingInt(
				hmSettings, "iSkipLinesEnd", 0);

			// get culture info
			CultureInfo currentCultureInfo = Thread.CurrentThread.CurrentCulture;
			DateTimeFormatInfo dateTimeFormatInfo = currentCultureInfo.DateTimeFormat;
			NumberFormatInfo numberFormatInfo = currentCultureInfo.NumberFormat;

			// get current culture settings
			string sShortDatePattern = dateTimeFormatInfo.ShortDatePattern;
			string sShortTimePattern = dateTimeFormatInfo.ShortTimePattern;
			// Under en-US this is "M/d/yyyy h:mm tt".
			string sDateTimePattern = sShortDatePattern+" "+sShortTimePattern;
			string sNumberDecimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string sYesValue = ClientSettings.GetHashSetting(
				hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
			string sNoValue = ClientSettings.GetHashSetting(
				hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

			// set skip lines
			cb.IgnoreFirstLines = iSkipLinesBeg;
			cb.IgnoreLastLines = iSkipLinesEnd;
			cb.IgnoreEmptyLines = true;

			// add fields
			string sFieldName;
			int iFieldType;
			string sFieldQuote;
			int iFieldTrim;
			bool bFieldOpt;

			Type type; 
			object oFieldNull; 
			ConverterKind enumConvertKind; 
			string sConvertArg1;
			string sConvertArg2;

			for(int iFieldIndex = 0; iFieldIndex<iFieldsNumber; iFieldIndex ++)
			{
				// read field parameters
				sFieldName = ClientSettings.GetHashSetting(
					hmSettings, "sFieldName"+iFieldIndex,
					"Field"+(iFieldIndex+1));
				iFieldType = ClientSettings.GetHashSettingInt(
					hmSettings, "iFieldType"+iFieldIndex, 0);
				sFieldQuote = ClientSettings.GetHashSetting(
					hmSettings, "sFieldQuote"+iFieldIndex, "");
				// The key prefix is "sFieldTrim" but it is read as an int and cast to TrimMode.
				iFieldTrim = ClientSettings.GetHashSettingInt(
					hmSettings, "sFieldTrim"+iFieldIndex, 0);
				bFieldOpt = ClientSettings.GetHashSettingBool(
					hmSettings, "sFieldOpt"+iFieldIndex, false);

				// detrmine field parameters
				type = null; 
				oFieldNull = null; 
				enumConvertKind = ConverterKind.None; 
				sConvertArg1 = string.Empty;
				sConvertArg2 = string.Empty;

				switch((BaseDataType)iFieldType)
				{
					case BaseDataType.TYPE_TEXT:
						type = typeof(string);
						break;
					case BaseDataType.TYPE_NUMBER:
					case BaseDataType.TYPE_CURRENCY:
					case BaseDataType.TYPE_QUANTITY:
					case BaseDataType.TYPE_PERCENT:
						type = typeof(double);
						// These null values are used for empty cells: 0, DateTime.MinValue or
						// false. Text stays null.
						oFieldNull = (double)0;
						enumConvertKind = ConverterKind.Double;
						sConvertArg1 = sNumberDecimalSeparator;
						break;
					case BaseDataType.TYPE_DATE:
						type = typeof(DateTime);
						oFieldNull = DateTime.MinValue;
						enumConvertKind = ConverterKind.Date;
						sConvertArg1 = sShortDatePattern;
						break;
					case BaseDataType.TYPE_DATETIME:
						type = typeof(DateTime);
						oFieldNull = DateTime.MinValue;
						enumConvertKind = ConverterKind.Date;
						sConvertArg1 = sDateTimePattern;
						break;
					case BaseDataType.TYPE_TIME:
						type = typeof(DateTime);
						oFieldNull = DateTime.MinValue;
						enumConvertKind = ConverterKind.Date;
						sConvertArg1 = sShortTimePattern;
						break;
					case BaseDataType.TYPE_YES_NO:
						type = typeof(bool);
						oFieldNull = false;
						enumConvertKind = ConverterKind.Boolean;
						sConvertArg1 = sYesValue;
						sConvertArg2 = sNoValue;
						break;
					case BaseDataType.TYPE_DATA_LIST:
					case BaseDataType.TYPE_DATA_TABLE:
						// List and table types cannot be a cell value. Any unsupported type
						// throws, so one bad field setting stops the whole import or export.
						throw new Exception("Not allowed base data type: "+ (BaseDataType)iFieldType);
					default:
						throw new Exception("Unsupported data base type: "+ (BaseDataType)iFieldType);
				}

				// add new field
				cb.AddField("Field"+iFieldIndex, type);
				cb.LastField.Visibility = NetVisibility.Public;
				cb.LastField.TrimMode = (TrimMode)iFieldTrim;
				cb.LastField.FieldNullValue = oFieldNull;
				cb.LastField.FieldOptional = bFieldOpt;
				if(enumConvertKind!=ConverterKind.None)
				{
					cb.LastField.Converter.Kind = enumConvertKind;
					cb.LastField.Converter.Arg1 = sConvertArg1;
					cb.LastField.Converter.Arg2 = sConvertArg2;
				}

				// setup quotes
				if(sFieldQuote!=null && sFieldQuote.Length>0)
				{
					cb.LastField.FieldQuoted = true;
					// Only the first character of the quote setting is used.
					cb.LastField.QuoteChar = sFieldQuote[0];
				}
			}
			#endregion

			// create new custom data assembly
            System.Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;
            this.classRecord = cb.CreateRecordClass();

            // link to excel provider
            ExcelStorage stg = new ExcelStorage(classRecord);
            stg.FileName = sFileName;
			
			// setup header string if needed
			stg.StartRow = bFirstRowContainsNames ? 2:1;

			// return ready storage
			return stg;
		}

		#endregion
	}
}
