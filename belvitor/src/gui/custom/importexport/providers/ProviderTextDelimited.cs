/*
 * Reads and writes delimited text files for the import/export framework, turning each file row
 * into CustomData rows and back again. InitImportExport must run first, because it stores the data
 * source and the settings hashtable that every later call reads; TermImportExport clears them.
 * ImportData and ExportData both call GetFileHelperEngine, which builds a FileHelpers record class
 * at runtime with one field per configured column (Field0, Field1, ...) and keeps that type in
 * classRecord. Parse and write errors are collected instead of thrown, and GetErrorsList returns
 * those from the latest call.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data; // IDbCommand

using FileHelpers;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;
using belvitor.gui.settings;

namespace belvitor.gui.custom.importexport.providers
{
	/// <summary>
	/// ProviderTextDelimited - implements IImpexProvider interface to import/export 
	/// Folder/Object/Custom data from/to delimited text files.
	/// </summary> 
	internal class ProviderTextDelimited : IImpexProvider
	{
		private IBaseDS dataSrc = null;
		/// <summary>
		/// Column settings are keyed per index (sFieldName0, iFieldType0, sFieldQuote0 and so on)
		/// up to iFieldsNumber, alongside file-wide keys such as sFileName and sFieldDelimiter.
		/// </summary>
		private Hashtable hmSettings = null;
		/// <summary>
		/// Null when the latest import or export recorded no errors.
		/// </summary>
		private ArrayList alErrors = null;

		/// <summary>
		/// Set as a side effect of GetFileHelperEngine; ExportData creates its records from this
		/// type, so that method must have run first.
		/// </summary>
		private Type classRecord;

		public ProviderTextDelimited()
		{ }

		public string GetProviderName()
		{
			return LangUtils.GetResString("impexProviderTextDelimited");
		}

		public string GetProviderShortName()
		{
			return "text_delimited";
		}

		/// <summary>
		/// Leaves the hashtable unchanged; every setting is read with its own default at the point
		/// of use.
		/// </summary>
		public void SetDefaultSettings(Hashtable hmSettings)
		{
		}

		public Form GetSettingsDialog(ImportTypeToCategory data)
		{
			return null;
		}

		public Form GetImportDialog(IBaseDS dataSrc, Hashtable hmSettings, ImportDataSettings data)
		{
			return new  TextDelimitedImportDialog(dataSrc, this, hmSettings, data); 
		}

		public Form GetExportDialog(IBaseDS dataSrc, Hashtable hmSettings, ExportDataSettings data)
		{
			return new  TextDelimitedExportDialog(dataSrc, this, hmSettings, data); 
		}

		/// <summary>
		/// Always reports success; it only keeps the references and does not validate them.
		/// </summary>
		public bool InitImportExport(IBaseDS dataSrc, Hashtable hmSettings)
		{
			this.dataSrc = dataSrc;
			this.hmSettings = hmSettings;

			return true;
		}

		public void TermImportExport()
		{
			dataSrc = null;
			hmSettings = null;
		}

		public ArrayList GetErrorsList()
		{
			return alErrors;
		}

		public ArrayList ImportData(ImportAs importAs, bool bTestImport)
		{
			alErrors = null;

			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");

			// The file name is used once: after removal, the next call shows the file dialog again
			// unless a caller stores a new name.
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");

			// In test mode no dialog is shown, so a file name must already be present in the
			// settings.
			if(!bTestImport)
			{
				// Choose file dialog
				if(sFileName == null || sFileName.Length == 0)
				{
					OpenFileDialog dlgFile = new OpenFileDialog();

					dlgFile.Title = LangUtils.GetResString("chooseImportFileTitle");  
					dlgFile.CheckFileExists = true;
					dlgFile.Filter = "Text Files|*.csv;*.txt|All files (*.*)|*.*";
					dlgFile.FilterIndex = 1;

					if(dlgFile.ShowDialog() != DialogResult.OK)
					{
						// Cancelling is reported as an exception carrying the localized message,
						// so callers must catch it.
						throw new Exception(LangUtils.GetResString("importCancelled"));
					}

					sFileName = dlgFile.FileName;
				}
			}

			FileHelperEngine engine = GetFileHelperEngine();
			engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			// Rows that fail to parse are left out of the returned records and saved in the error
			// manager instead.
			ArrayList alImportRecords = new ArrayList(engine.ReadFile(sFileName));

			if(engine.ErrorManager.HasErrors)
			{
				alErrors = new ArrayList(engine.ErrorManager.Errors);
			}
			else
			{
				alErrors = null;
			}

			// A test import stops here and returns the parsed records without saving anything.
			if(bTestImport)
			{
				// Return list of Custom Data ...
				return alImportRecords;
			}

			int fieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);

			int iDataRows = 0;

			CustomData cdTable = null;

			// SINGLE_DATA_TABLE first saves one table-type parent named after the file without its
			// extension (C:\data\sales.csv gives "sales"). It is saved before any row reads its
			// cdID.
			if(importAs == ImportAs.SINGLE_DATA_TABLE)
			{
				// Add new table ...
				CustomDataType cdt = CacheDAO.GetCustomDataType(BaseDataType.TYPE_DATA_TABLE);

				// If the table type is not in the cache, no table is created and rows are saved
				// with no parent.
				if(cdt != null)
				{
					cdTable = new CustomData();

					cdTable.cdDescr = FileUtils.GetFileNameNoExt(sFileName);
					cdTable.customDataType = cdt;
					cdTable.cdValid = true;

					cdTable.cdAdded = DateTime.Now;
					cdTable.cdAddedBy = Globals.loggedUserID;

					dataSrc.SaveData(cdTable);
				}
			}

			foreach(object obj in alImportRecords)
			{
				CustomData cdList = null;

				// Rows are numbered from 1, and this number becomes both the row's description and
				// the prefix of each of its values.
				iDataRows++;

				// LISTOF_DATA_ROWS makes row lists with no table parent; any other mode saves
				// values directly, without a row list.
				if(importAs == ImportAs.SINGLE_DATA_TABLE || importAs == ImportAs.LISTOF_DATA_ROWS)
				{
					// Add new item list ...
					CustomDataType cdt = CacheDAO.GetCustomDataType(BaseDataType.TYPE_DATA_LIST);

					if(cdt != null)
					{
						cdList = new CustomData();

						cdList.cdDescr = iDataRows.ToString();
						cdList.customDataType = cdt;
						if(cdTable != null)
						{
							cdList.cdParentID = cdTable.cdID;
						}
						cdList.cdValid = true;

						cdList.cdAdded = DateTime.Now;
						cdList.cdAddedBy = Globals.loggedUserID;

						dataSrc.SaveData(cdList);
					}
				}

				// Add new custom data ...
				for(int i = 0; i < fieldsNumber; i++)
				{
					// Each value is named "<row>_<column name>", so the Price column in the third
					// row becomes "3_Price"; ExportData splits this same pattern back apart.
					// Column names default to Field1, Field2, ... (1-based), while record fields
					// are Field0, Field1, ... (0-based).
					string sFieldName = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i.ToString(), "Field" + (i + 1).ToString());
					int iFieldType    = ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i.ToString(), 0);

					object objValue = TableUtils.GetFieldValue(obj, "Field" + i.ToString());

					// A value whose type has no cache entry is skipped without an error.
					CustomDataType cdt = CacheDAO.GetCustomDataType((BaseDataType)iFieldType);

					if(cdt != null)
					{
						CustomData cd = new CustomData();

						cd.cdDescr = iDataRows.ToString() + "_" + sFieldName;
						cd.customDataType = cdt;
						// The parsed object is turned into the stored string using the type's
						// generic type and format.
						cd.cdValue = CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, objValue);;
						if(cdList != null)
						{
							cd.cdParentID = cdList.cdID;
						}
						cd.cdValid = true;

						cd.cdAdded = DateTime.Now;
						cd.cdAddedBy = Globals.loggedUserID;

						dataSrc.SaveData(cd);
					}
				}
			}

			// Both modes return the parsed records; in this mode they have also been saved.
			return alImportRecords;
		}

		public ArrayList ExportData(ImportAs exportAs, bool bTestExport)
		{
			alErrors = null;

			string sFileName = ClientSettings.GetHashSetting(hmSettings, "sFileName", "");

			// As in ImportData, the name is used once and then removed from the settings.
			ClientSettings.RemoveHashSetting(hmSettings, "sFileName");

			if(!bTestExport)
			{
				// Choose file dialog
				if(sFileName == null || sFileName.Length == 0)
				{
					SaveFileDialog dlgFile = new SaveFileDialog();

					dlgFile.Title = LangUtils.GetResString("chooseExportFileTitle");  
					// Only the folder has to exist, because saving creates the file.
					dlgFile.CheckPathExists = true;
					dlgFile.Filter = "Text Files|*.csv;*.txt|All files (*.*)|*.*";
					dlgFile.FilterIndex = 1;

					if(dlgFile.ShowDialog() != DialogResult.OK)
					{
						throw new Exception(LangUtils.GetResString("exportCancelled"));
					}

					sFileName = dlgFile.FileName;
				}
			}

			ArrayList alExportRecords = new ArrayList();

			IList lstData = dataSrc.GetFullDataList();

			FileHelperEngine engine = GetFileHelperEngine();
			engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

			bool bFirstRowContainsNames = ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);

			if(bFirstRowContainsNames)
			{
				// The header is written only when requested and is built from the configured
				// column names.
				engine.HeaderText = GetHeaderLine();
			}

			// Export custom data ...

			int iRowNo = 1;

			bool bAnyValue = true;

			int fieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);

			// Rows run from 1 to the highest row number found in the data. A number with no
			// matching values produces no record, so gaps in the numbering are dropped and not
			// written as blank lines.
			int iMaxRowNo = ImpexDataUtils.GetMaxRowNum(lstData);

			while(iRowNo <= iMaxRowNo)
			{
				// Creates a new instance of the runtime record class with its parameterless
				// constructor; classRecord comes from the GetFileHelperEngine call above.
				object objRecord = classRecord.GetConstructor(new Type[] {}).Invoke(null);

				// The underscore is part of the prefix so that row 1 ("1_") does not also match
				// values of row 12 ("12_...").
				string sPrefix = iRowNo.ToString() + "_"; 

				bAnyValue = false;

				foreach(CustomData cd in lstData)
				{
					if(cd.cdDescr.StartsWith(sPrefix))
					{						
						// For "3_Price" with prefix "3_", this yields "Price".
						string sCdName = cd.cdDescr.Substring(sPrefix.Length);

						for(int i = 0; i < fieldsNumber; i++)
						{
							string sFieldName = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i.ToString(), "Field" + (i + 1).ToString());
							BaseDataType bdt  = (BaseDataType) ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i.ToString(), 0);
							
							// Names are compared ignoring case, and a value whose name matches no
							// configured column is ignored.
							if(sCdName.Equals(sFieldName, StringComparison.InvariantCultureIgnoreCase))
							{
								// Record with positive export ...
								char genTypeChar = CustomDataUtils.GetGenTypeByBaseType(bdt);
								string sFormat = CustomDataUtils.GetFormatByBaseType(bdt);

								// The type and format come from the configured column type, not
								// from the stored value's own CustomDataType.
								object objValue = CustomDataUtils.ParseObject(genTypeChar, sFormat, cd.cdValue);
								TableUtils.SetFieldValue(objRecord, "Field" + i.ToString(), objValue);
								bAnyValue = true;
							}
						}
					}
				}

				if(bAnyValue)
				{
					alExportRecords.Add(objRecord);
				}

				iRowNo++;
			}
			
			// A test export returns the built records without writing a file, and alErrors stays
			// null.
			if(bTestExport)
			{
				// Return list of export records ...
				return alExportRecords;
			}

			// Export ...

			engine.WriteFile(sFileName, alExportRecords.ToArray());
		
			// Records the engine could not write are reported through alErrors instead of an
			// exception.
			if(engine.ErrorManager.HasErrors)
			{
				alErrors = new ArrayList(engine.ErrorManager.Errors);
			}
			else
			{
				alErrors = null;
			}

			return alExportRecords;
		}

		/// <summary>
		/// Returns the first entry whose type maps back to bdt and whose description equals
		/// sDataDescr, ignoring case. A null sDataDescr matches nothing, and the result is null
		/// when there is no match.
		/// </summary>
		private CustomData GetCustomData(ArrayList alCustomData, BaseDataType bdt, string sDataDescr)
		{
			foreach(CustomData custData in alCustomData)
			{
				CustomDataType cdt = custData.customDataType;

				if(CustomDataUtils.GetBaseTypeByGenTypeFormat(cdt.cdtGenType, cdt.cdtFormat) == bdt)
				{
					if(sDataDescr != null && custData.cdDescr.Equals(sDataDescr, StringComparison.InvariantCultureIgnoreCase))
					{
						return custData;
					}
				}
			}

			return null;
		}

		/// <summary>
		///  Returns header line ...
		/// </summary>
		/// <returns></returns>
		private string GetHeaderLine()
		{
			System.Text.StringBuilder sbLine = new System.Text.StringBuilder();

			string sDelimiter = ClientSettings.GetHashSetting(hmSettings, "sFieldDelimiter", ",");

			// The same delimiter mapping as in GetFileHelperEngine, so the header matches the data
			// lines: empty means comma, "s" means space and "t" means tab.
			if(sDelimiter.Length == 0)
			{
				sDelimiter = ",";
			}
			else if(sDelimiter == "s")
			{
				sDelimiter = " ";
			}
			else if(sDelimiter == "t")
			{
				sDelimiter = "\t";
			}

			int fieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);		

			// Names are joined in column order with the delimiter only between them, so Name,
			// Price and Qty with "t" give "Name\tPrice\tQty"; names are not quoted.
			for(int i = 0; i < fieldsNumber; i++)
			{
				string sFieldName = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i.ToString(), "Field" + (i + 1).ToString());

				if(sbLine.Length > 0)
				{
					sbLine.Append(sDelimiter);
				}

				sbLine.Append(sFieldName);
			}
			
			return sbLine.ToString();
		}

		private FileHelperEngine GetFileHelperEngine()
		{
			string sDelimiter = ClientSettings.GetHashSetting(hmSettings, "sFieldDelimiter", ",");

			// Empty falls back to a comma; "s" and "t" are codes for space and tab, and any other
			// string is used as it is.
			if(sDelimiter.Length == 0)
			{
				sDelimiter = ",";
			}
			else if(sDelimiter == "s")
			{
				sDelimiter = " ";
			}
			else if(sDelimiter == "t")
			{
				sDelimiter = "\t";
			}

			FileHelpers.Dynamic.DelimitedClassBuilder builder = new FileHelpers.Dynamic.DelimitedClassBuilder("ImportData", sDelimiter);
			builder.Visibility = FileHelpers.NetVisibility.Public;

			int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
			
			// These counts of lines are skipped at the start and end of the file; empty lines are
			// always ignored.
			int iDataLinesBeg = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesBeg", 0);
			int iDataLinesEnd = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesEnd", 0);

			// Przykladowe wartosci dla Nowego Jorku: daty "MM/dd/yyyy", godz. "h:mm:ss tt", lb. "N2".
			// Uwaga, jesli uzyj "N2" to i tak separator czesci dziesietnej jest wlasciwy dla danego jezyka

			System.Globalization.CultureInfo cultureInfo     = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Globalization.DateTimeFormatInfo dtfInfo  = cultureInfo.DateTimeFormat;
			System.Globalization.NumberFormatInfo nfInfo     = cultureInfo.NumberFormat;
			
			// Defaults come from the current thread culture. Under en-US the date-time default
			// joins "M/d/yyyy", a space and "h:mm tt".
			string sDateFormat     = ClientSettings.GetHashSetting(hmSettings, "sDateFormat", dtfInfo.ShortDatePattern);
			string sTimeFormat     = ClientSettings.GetHashSetting(hmSettings, "sTimeFormat", dtfInfo.ShortTimePattern);
			string sDateTimeFormat = ClientSettings.GetHashSetting(hmSettings, "sDateTimeFormat", sDateFormat + " " + sTimeFormat);
			// Uwaga, tu g³ównym separatorem mo¿e byæ np ',' i robi siê problem z delimiter ... ale w nazwie formatu jest "N2"
			string sNumDecimalSeparator = ClientSettings.GetHashSetting(hmSettings, "sNumDecimalSeparator", nfInfo.NumberDecimalSeparator);

			// Yes and no texts default to the localized values, and the boolean converter reads
			// and writes them.
			string sValueBoolYes = ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
			string sValueBoolNo  = ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

			builder.IgnoreFirstLines = iDataLinesBeg;			
			builder.IgnoreLastLines = iDataLinesEnd;
			builder.IgnoreEmptyLines = true;

			for(int i = 0; i < iFieldsNumber; i++)
			{
				string sFieldName  = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i.ToString(), "Field" + (i + 1).ToString());
				int iFieldType     = ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i.ToString(), 0);
				string sFieldQuote = ClientSettings.GetHashSetting(hmSettings, "sFieldQuote" + i.ToString(), "");
				// The trim mode is read as an integer under the key sFieldTrim plus the index and
				// cast to TrimMode below.
				int fieldTrim      = ClientSettings.GetHashSettingInt(hmSettings, "sFieldTrim" + i.ToString(), (int)TrimMode.None);

				bool bFieldOpt = ClientSettings.GetHashSettingBool(hmSettings, "sFieldOpt" + i.ToString(), false);

				Type fieldType           = null;
				object fieldNullValue    = null;
				ConverterKind fieldKind  = ConverterKind.None;
				string fieldConverterArg1 = String.Empty;
				string fieldConverterArg2 = String.Empty;

				// All numeric kinds become double with 0 for empty fields. Date, date-time and
				// time become DateTime with MinValue for empty fields, and yes/no becomes false.
				// Text has no converter and no empty value.
				switch((BaseDataType)iFieldType)
				{
					case BaseDataType.TYPE_TEXT: 
						fieldType      = typeof(String);
						break;
					case BaseDataType.TYPE_NUMBER:
					case BaseDataType.TYPE_CURRENCY:
					case BaseDataType.TYPE_QUANTITY:
					case BaseDataType.TYPE_PERCENT:
						fieldType      = typeof(double);
						fieldNullValue = (double)0;
						fieldKind      = ConverterKind.Double;
						fieldConverterArg1 = sNumDecimalSeparator; 
						break;
					case BaseDataType.TYPE_DATE: 
						fieldType      = typeof(DateTime);
						fieldNullValue = DateTime.MinValue;
						fieldKind      = ConverterKind.Date; 
						fieldConverterArg1 = sDateFormat; 
						break;
					case BaseDataType.TYPE_DATETIME: 
						fieldType      = typeof(DateTime);
						fieldNullValue = DateTime.MinValue;
						fieldKind      = ConverterKind.Date; 
						fieldConverterArg1 = sDateTimeFormat; 
						break;
					case BaseDataType.TYPE_TIME: 
						fieldType      = typeof(DateTime);
						fieldNullValue = DateTime.MinValue;
						fieldKind      = ConverterKind.Date;
						fieldConverterArg1 = sTimeFormat; 
						break;
					case BaseDataType.TYPE_YES_NO: 
						fieldType      = typeof(Boolean);
						fieldNullValue = false;
						fieldKind      = ConverterKind.Boolean;
						fieldConverterArg1 = sValueBoolYes; 
						fieldConverterArg2 = sValueBoolNo; 
						break;
					case BaseDataType.TYPE_DATA_LIST:
					case BaseDataType.TYPE_DATA_TABLE:
						// List and table types cannot be columns, and unknown types also throw, so
						// one bad column setting stops the whole import or export.
						throw new Exception("Not allowed base data type: " + (BaseDataType)iFieldType);

					default:
						throw new Exception("Unsupported data base type: " + (BaseDataType)iFieldType);
				}

				// Field0, Field1, ... are the names that TableUtils reads and writes in ImportData
				// and ExportData.
				builder.AddField("Field" + i.ToString(), fieldType);
				builder.LastField.Visibility      = FileHelpers.NetVisibility.Public;
				builder.LastField.TrimMode        = (TrimMode)fieldTrim;
				builder.LastField.FieldNullValue  = fieldNullValue;
				builder.LastField.FieldOptional   = bFieldOpt;

				// Only typed columns get a converter; text is passed through as it is.
				if(fieldKind != ConverterKind.None)
				{
					builder.LastField.Converter.Kind  = fieldKind;
					builder.LastField.Converter.Arg1  = fieldConverterArg1;
					builder.LastField.Converter.Arg2  = fieldConverterArg2;
				}

				// Only the first character of the quote setting is used.
				if(sFieldQuote != null && sFieldQuote.Length > 0)
				{
					builder.LastField.FieldQuoted = true;
					builder.LastField.QuoteChar = sFieldQuote[0];
				}
			}

			// This changes the current directory for the whole process, so a relative file name
			// given later to ReadFile or WriteFile resolves against the application folder.
			System.Environment.CurrentDirectory = Application.StartupPath;

			// Stored for ExportData, which creates record instances of this type.
			classRecord = builder.CreateRecordClass();

			FileHelperEngine engine = new FileHelperEngine(classRecord);

			return engine;
		}
	}
}
