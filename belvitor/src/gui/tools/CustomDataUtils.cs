using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using belvitor.gui.settings;

namespace belvitor.gui.tools
{
	//================================================================
	//
	// CustomDataUtils
	//
	//================================================================
	internal class CustomDataUtils
	{
		/// <summary>
		/// Turns a stored value into display text according to its generic type character. Null or
		/// empty-text data gives an empty string. List and table values show only a fixed resource
		/// caption. Any exception is swallowed and the plain ToString() text is returned instead.
		/// This covers a bad format string, a non-numeric value under a numeric format, and the
		/// unknown-type exception thrown by the default branch.
		/// </summary>
		internal static string FormatObject(char chGenType, string sFormat, Object oData)
		{
			// A value whose ToString() is empty counts as no value, so a YES_NO value never
			// reaches its branch with empty text.
			if (oData == null || oData.ToString().Length == 0)
			{
				return "";
			}

			try
			{
				switch (chGenType)
				{
					case CDGenTypes.DG_TEXT:
						return oData.ToString();

					case CDGenTypes.DG_NUMBER:
						// The format is spliced into a composite format item, so "C" with 12.5
						// becomes string.Format("{0:C}", 12.5). That gives culture-dependent
						// currency text.
						return sFormat != null ? string.Format("{0:" + sFormat + "}", oData) : oData.ToString();

					case CDGenTypes.DG_DATE:
						return sFormat != null ? string.Format("{0:" + sFormat + "}", oData) : oData.ToString();

					case CDGenTypes.DG_YES_NO:
						string[] asValues = GetYesNoStrings(sFormat);
						string sBool = oData.ToString();
						// Only the text "true", compared ignoring case, maps to the first (yes)
						// string; every other text maps to the second. With format "Ja|Nein", the
						// value true gives "Ja" and false gives "Nein".
						return sBool.Length > 0 ? (sBool.Equals("true", StringComparison.InvariantCultureIgnoreCase) ? asValues[0] : asValues[1]) : "";

					case CDGenTypes.DG_LIST:
						return LangUtils.GetResString("customDataValueDataList");

					case CDGenTypes.DG_TABLE:
						return LangUtils.GetResString("customDataValueDataTable");

					case CDGenTypes.DG_ENUM:
						return oData.ToString();

					default:
						throw new Exception("Invalid data generic type: " + chGenType);
				}
			}

			catch (Exception)
			{
				// nothing to do
			}

			// default
			return oData.ToString();
		}

		/// <summary>
		/// Reverses FormatObject, turning edited text back into a typed value: double for numbers,
		/// the DateUtils result for dates, and bool for yes/no. Text and enum values come back
		/// unchanged, and list and table values come back as null. If parsing throws, the caught
		/// exception makes the method return the input string itself. Callers may therefore receive
		/// a string where a typed value was expected.
		/// </summary>
		internal static Object ParseObject(char chGenType, string sFormat, string sFormattedObj)
		{
			if (sFormattedObj == null)
			{
				return null;
			}

			try
			{
				switch (chGenType)
				{
					case CDGenTypes.DG_TEXT:
						// nothing to parse
						return sFormattedObj;

					case CDGenTypes.DG_NUMBER:
						if (sFormattedObj == null || sFormattedObj.Length == 0)
						{
							return null;
						}
						// The untouched text is kept so the percent check below still sees the
						// sign after it has been stripped for parsing.
						string sFormattedObjOrgSaved = sFormattedObj;

						// remove % prefix and suffix (if any)
						if (sFormattedObj.StartsWith("%"))
						{
							sFormattedObj = sFormattedObjOrgSaved.Substring(1);
						}
						else if (sFormattedObj.EndsWith("%"))
						{
							sFormattedObj = sFormattedObj.Substring(0, sFormattedObj.Length - 1);
						}

						// NumberStyles.Any accepts sign, thousands separators, decimal point,
						// exponent and currency symbol for the current culture. Text it still
						// rejects throws, and the catch returns the raw string.
						double dbl = double.Parse(sFormattedObj, System.Globalization.NumberStyles.Any);
						sFormattedObj = sFormattedObjOrgSaved;

						if (sFormattedObj.StartsWith("%") || sFormattedObj.EndsWith("%"))
						{
							// Percent text is scaled to a fraction: "15%" parses as 15 and is
							// returned as 0.15. This matches the "P" format, which multiplies by
							// 100 on output.
							dbl /= 100;
						}

						return (Object)dbl;

					case CDGenTypes.DG_DATE:
						if (sFormattedObj != null && sFormattedObj.Length > 0)
						{
							return DateUtils.StringToDate(sFormattedObj);
						}
						return sFormattedObj;

					case CDGenTypes.DG_YES_NO:
						string[] asValues = GetYesNoStrings(sFormat);
						if (sFormattedObj != null && sFormattedObj.Length > 0)
						{
							// Only the first character decides the result. It is compared with the
							// first character of the yes string and with a fixed set of letters,
							// all ignoring case. With format "Ano|Ne", the input "ano" gives true
							// and "ne" gives false.
							string sTestVal = sFormattedObj.Substring(0, 1);
							string sYes = asValues[0].Length > 0 ? asValues[0].Substring(0, 1) : string.Empty;
							// "Y" (yes) or "T" (ano) is TRUE, "N" (no) or "N" (ne) is FALSE
							if (sTestVal.Equals(sYes, StringComparison.InvariantCultureIgnoreCase)
								|| sTestVal.Equals("t", StringComparison.InvariantCultureIgnoreCase)
								|| sTestVal.Equals("y", StringComparison.InvariantCultureIgnoreCase)
								|| sTestVal.Equals("д", StringComparison.InvariantCultureIgnoreCase))
							{
								return (Object)true;
							}
							else
							{
								return (Object)false;
							}
						}
						else
						{
							// Empty text is read as false rather than null.
							return (Object)false;
						}

					case CDGenTypes.DG_LIST:
						return null;

					case CDGenTypes.DG_TABLE:
						return null;

					case CDGenTypes.DG_ENUM:
						return sFormattedObj;

					default:
						throw new Exception("Invalid data generic type: " + chGenType);
				}
			}

			catch (Exception)
			{
				// return original form 
				return sFormattedObj;
			}
		}

		/// <summary>
		/// Parses numeric text and adds fIncStep, returning the sum as a float. Empty or whitespace
		/// input counts as "0", so a step of 1 yields 1. Only DG_NUMBER is handled; any other type,
		/// or text that fails to parse, makes the method return the original string.
		/// </summary>
		internal static Object IncrementObject(char chGenType, string sFormat, string sFormattedObj, float fIncStep)
		{
			try
			{
				float flt;
				switch (chGenType)
				{
					case CDGenTypes.DG_NUMBER:
						if (sFormattedObj == null || sFormattedObj.Trim().Length == 0)
						{
							sFormattedObj = "0"; // zero if string is empty
						}
						// Only a trailing percent sign is stripped here. The value "50%" parses as
						// 50, becomes 0.5 below, and with a step of 1 returns 1.5.
						flt = (float)double.Parse(sFormattedObj.EndsWith("%") ? sFormattedObj.Substring(0, sFormattedObj.Length - 1) : sFormattedObj, System.Globalization.NumberStyles.Any);

						// process again percentage value with being saved in raw format
						if (sFormattedObj != null && sFormattedObj.Length > 0 && sFormattedObj.EndsWith("%"))
						{
							flt /= 100;
						}

						flt += fIncStep;
						return flt;

					default:
						throw new Exception("Invalid data generic type: " + chGenType);
				}
			}

			catch (Exception)
			{
				return sFormattedObj;
			}
		}

		/// <summary>
		/// Collapses the detailed base types onto the generic type characters. Several base types
		/// share one generic type. GetFormatByBaseType supplies the format that tells them apart
		/// again.
		/// </summary>
		internal static char GetGenTypeByBaseType(BaseDataType bdt)
		{
			switch (bdt)
			{
				case BaseDataType.TYPE_TEXT:
					return CDGenTypes.DG_TEXT;
				case BaseDataType.TYPE_NUMBER:
				case BaseDataType.TYPE_CURRENCY:
				case BaseDataType.TYPE_QUANTITY:
				case BaseDataType.TYPE_PERCENT:
					return CDGenTypes.DG_NUMBER;
				case BaseDataType.TYPE_DATE:
				case BaseDataType.TYPE_DATETIME:
				case BaseDataType.TYPE_TIME:
					return CDGenTypes.DG_DATE;
				case BaseDataType.TYPE_YES_NO:
					return CDGenTypes.DG_YES_NO;
				case BaseDataType.TYPE_DATA_LIST:
					return CDGenTypes.DG_LIST;
				case BaseDataType.TYPE_DATA_TABLE:
					return CDGenTypes.DG_TABLE;
				case BaseDataType.TYPE_ENUM:
					return CDGenTypes.DG_ENUM;
				default:
					throw new Exception("Invalid data base type: " + bdt);
			}
		}

		/// <summary>
		/// Gives the standard .NET format string that FormatObject applies for each base type. "C"
		/// is currency, "F" is fixed-point, "P" is percent, "d" is short date, "g" is general
		/// date/time and "t" is short time. Null means the value is shown with plain ToString() or,
		/// for yes/no, with the default yes/no strings.
		/// </summary>
		internal static string GetFormatByBaseType(BaseDataType bdt)
		{
			switch (bdt)
			{
				case BaseDataType.TYPE_TEXT:
					return null;
				case BaseDataType.TYPE_NUMBER:
					return null;
				case BaseDataType.TYPE_CURRENCY:
					return "C";
				case BaseDataType.TYPE_QUANTITY:
					return "F";
				case BaseDataType.TYPE_PERCENT:
					return "P";
				case BaseDataType.TYPE_DATE:
					return "d";
				case BaseDataType.TYPE_DATETIME:
					return "g";
				case BaseDataType.TYPE_TIME:
					return "t";
				case BaseDataType.TYPE_YES_NO:
					return null;
				case BaseDataType.TYPE_DATA_LIST:
					return null; // hidden
				case BaseDataType.TYPE_DATA_TABLE:
					return null; // hidden
				case BaseDataType.TYPE_ENUM:
					return null;
				default:
					throw new Exception("Invalid data base type: " + bdt);
			}
		}

		/// <summary>
		/// Returns example input text for each base type. Numeric types share "12" and date types
		/// share "now". Yes/no uses the yes string from sFormat, or the resource default when
		/// sFormat is empty.
		/// </summary>
		internal static string GetSampleDataByBaseType(BaseDataType bdt, string sFormat)
		{
			string[] asValues;
			switch (bdt)
			{
				case BaseDataType.TYPE_TEXT:
					return "abc";
				case BaseDataType.TYPE_NUMBER:
				case BaseDataType.TYPE_CURRENCY:
				case BaseDataType.TYPE_QUANTITY:
				case BaseDataType.TYPE_PERCENT:
					return "12";
				case BaseDataType.TYPE_DATE:
				case BaseDataType.TYPE_DATETIME:
				case BaseDataType.TYPE_TIME:
					return "now";
				case BaseDataType.TYPE_YES_NO:
					asValues = GetYesNoStrings(sFormat);
					return asValues[0];
				case BaseDataType.TYPE_DATA_LIST:
				case BaseDataType.TYPE_DATA_TABLE:
					return string.Empty; // hidden
				case BaseDataType.TYPE_ENUM:
					return string.Empty;
				default:
					throw new Exception("Invalid data base type: " + bdt);
			}
		}

		/// <summary>
		/// Inverse of the two methods above: a generic type plus its format selects the base type
		/// again. For example, DG_NUMBER with "P" gives TYPE_PERCENT. A missing or unrecognised
		/// format falls back to TYPE_NUMBER or TYPE_DATE, and format comparisons are
		/// case-sensitive.
		/// </summary>
		internal static BaseDataType GetBaseTypeByGenTypeFormat(char chGenType, string sFormat)
		{
			switch (chGenType)
			{
				case CDGenTypes.DG_TEXT:
					return BaseDataType.TYPE_TEXT;

				case CDGenTypes.DG_NUMBER:
					if (sFormat == null)
						return BaseDataType.TYPE_NUMBER;
					else if (sFormat.Equals("F"))
						return BaseDataType.TYPE_QUANTITY;
					else if (sFormat.Equals("P"))
						return BaseDataType.TYPE_PERCENT;
					else if (sFormat.Equals("C"))
						return BaseDataType.TYPE_CURRENCY;
					else
						return BaseDataType.TYPE_NUMBER;

				case CDGenTypes.DG_DATE:
					if (sFormat == null)
						return BaseDataType.TYPE_DATE;
					else if (sFormat.Equals("t"))
						return BaseDataType.TYPE_TIME;
					else if (sFormat.Equals("g"))
						return BaseDataType.TYPE_DATETIME;
					else
						return BaseDataType.TYPE_DATE;

				case CDGenTypes.DG_YES_NO:
					return BaseDataType.TYPE_YES_NO;

				case CDGenTypes.DG_LIST:
					return BaseDataType.TYPE_DATA_LIST;

				case CDGenTypes.DG_TABLE:
					return BaseDataType.TYPE_DATA_TABLE;

				case CDGenTypes.DG_ENUM:
					return BaseDataType.TYPE_ENUM;

				default:
					throw new Exception("Invalid data generic type: " + chGenType);
			}
		}

		/// <summary>
		/// Maps a generic type to the CLR type that ParseObject produces for it. Lists and tables
		/// map to Object because they have no parsed value.
		/// </summary>
		internal static Type GetObjectTypeByGenTypeFormat(char chGenType, string sFormat)
		{
			switch (chGenType)
			{
				case CDGenTypes.DG_TEXT:
					return typeof(string);

				case CDGenTypes.DG_NUMBER:
					// Note: bdtNUMBER, bdtQUANTITY, bdtPERCENT, bdtCURRENCY uses same type 
					return typeof(double);

				case CDGenTypes.DG_DATE:
					// Note: bdtDATE, bdtTIME, bdtDATETIME uses same type 
					return typeof(DateTime);

				case CDGenTypes.DG_YES_NO:
					return typeof(bool);

				case CDGenTypes.DG_LIST:
					return typeof(Object);

				case CDGenTypes.DG_TABLE:
					return typeof(Object);

				case CDGenTypes.DG_ENUM:
					return typeof(string);

				default:
					throw new Exception("Invalid data generic type: " + chGenType);
			}
		}

		// string sFormat === "yesValue|noValue"
		internal static string[] GetYesNoStrings(string sFormat)
		{
			// Index 0 always holds the yes text and index 1 the no text. Parts after the second
			// are ignored, and a missing part becomes empty, so "Yes" alone gives ["Yes", ""].
			string[] asValues = new string[2];
			if (sFormat != null && sFormat.Length > 0)
			{
				// get formating values Yes and No
				string[] asParts = sFormat.Split("|".ToCharArray());
				asValues[0] = asParts.Length > 0 ? asParts[0] : string.Empty;
				asValues[1] = asParts.Length > 1 ? asParts[1] : string.Empty;
			}
			else
			{
				// use default GUI values
				asValues[0] = LangUtils.GetResString("customDataValueYes");
				asValues[1] = LangUtils.GetResString("customDataValueNo");
			}
			return asValues;
		}

		// string sFormat ===  "choice1|choice2|..."
		internal static string[] GetEnumChoices(string sFormat)
		{
			// Empty entries survive the split, so "a||b" yields three choices with an empty middle
			// one.
			if (sFormat != null && sFormat.Length > 0)
			{
				// get choice values
				return sFormat.Split("|".ToCharArray());
			}
			else
			{
				// no choices
				return new string[0];
			}
		}

		/// <summary>
		/// Reads column definitions from provider settings XML as flat keys. These are "colCount"
		/// plus "col{i}Name", "col{i}Format", "col{i}Default" and "col{i}Type" for i from 0.
		/// Missing keys take defaults.
		/// </summary>
		internal static List<CustomDataColumn> ConvSettingsToColumns(string sSettingsXml)
		{
			List<CustomDataColumn> alColumns = new List<CustomDataColumn>();
			if (sSettingsXml == null || sSettingsXml.Length == 0)
			{
				// no column provider definition
				return alColumns;
			}
			Hashtable htSettings = ClientSettings.GetProviderSettingsAsHashtable(sSettingsXml);
			int iColCount = ClientSettings.GetHashSettingInt(htSettings, "colCount", 0);
			for (int i = 0; i < iColCount; i++)
			{
				CustomDataColumn cdc = new CustomDataColumn();
				// An unnamed column takes its 1-based position as its name, so column index 0
				// becomes "1".
				cdc.Name = ClientSettings.GetHashSetting(htSettings, "col" + i + "Name", string.Empty + (i + 1));
				cdc.Format = ClientSettings.GetHashSetting(htSettings, "col" + i + "Format", string.Empty);
				cdc.DefValue = ClientSettings.GetHashSetting(htSettings, "col" + i + "Default", string.Empty);
				long lTypeID = ClientSettings.GetHashSettingLong(htSettings, "col" + i + "Type", 0); // number (base selected type)
				belvitor.db.model.CustomDataType cdt = belvitor.db.dao.CacheDAO.GetCustomDataType(lTypeID);
				// An unknown or invalid type id (0 when the key is absent) is replaced with the
				// cache's default custom data type, so every column gets a type object.
				if (cdt == null || !cdt.cdtValid)
				{
					// default
					cdt = belvitor.db.dao.CacheDAO.GetDefaultCustomDataType();
				}
				cdc.DataType = cdt;
				alColumns.Add(cdc);
			}
			return alColumns;
		}

		/// <summary>
		/// Writes columns back into the parsed existing settings, so unrelated keys in sSettingsXml
		/// are kept. Keys for indexes at or above the new count stay in the table.
		/// ConvSettingsToColumns reads only indexes below "colCount".
		/// </summary>
		internal static string ConvColumnsToSettings(List<CustomDataColumn> alColumns, string sSettingsXml)
		{
			if (alColumns == null)
			{
				return string.Empty;
			}

			Hashtable htSettings = ClientSettings.GetProviderSettingsAsHashtable(sSettingsXml);
			int iCount = alColumns.Count;
			ClientSettings.SetHashSettingInt(htSettings, "colCount", iCount);

			for (int i = 0; i < iCount; i++)
			{
				CustomDataColumn cdc = alColumns[i];
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Name", cdc.Name);
				// A column without a data type is stored with id 0, which ConvSettingsToColumns
				// reads back as the default type.
				ClientSettings.SetHashSettingLong(htSettings, "col" + i + "Type", cdc.DataType != null ? cdc.DataType.cdtID : 0);
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Format", cdc.Format);
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Default", cdc.DefValue);
			}

			sSettingsXml = ClientSettings.GetProviderSettingsAsXml(htSettings);
			return sSettingsXml;
		}

		// interface provider definition component
		internal static string ConvColumnsToSettings(ArrayList alData)
		{
			if (alData == null)
			{
				return string.Empty;
			}

			// compose settings xml
			Hashtable htSettings = new Hashtable();
			int iCount = alData.Count;
			ClientSettings.SetHashSettingInt(htSettings, "colCount", iCount);
			for (int i = 0; i < iCount; i++)
			{
				belvitor.db.model.CustomData cd = (belvitor.db.model.CustomData)alData[i];
				string sColName = cd.cdDescr;
				// Everything up to and including the first underscore is dropped, so "expr_Total"
				// becomes "Total". A description without an underscore is kept whole.
				int iIndex = sColName.IndexOf('_'); // remove expr prefix
				if (iIndex >= 0)
				{
					sColName = sColName.Substring(iIndex + 1);
				}
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Name", sColName);
				ClientSettings.SetHashSettingLong(htSettings, "col" + i + "Type", cd.customDataType != null ? cd.customDataType.cdtID : 0);
				// The format comes from the item's type, and the default value is always empty.
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Format", cd.customDataType != null ? cd.customDataType.cdtFormat : string.Empty);
				ClientSettings.SetHashSetting(htSettings, "col" + i + "Default", string.Empty);
			}

			string sSettingsXml = ClientSettings.GetProviderSettingsAsXml(htSettings);
			return sSettingsXml;
		}
	}
}
