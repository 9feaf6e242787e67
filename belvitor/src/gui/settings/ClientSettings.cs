/*
 * Keeps name/value settings as strings in a static Hashtable. The table is loaded from an XML file
 * in the personal user folder, or from the common folder when only that folder has the file.
 * LoadSettings must finish before SaveSettings writes anything. The Hashtable helpers read values
 * with defaults and parse numbers with the invariant culture. A pair of converters turns any such
 * Hashtable into XML with a root element and one named element per setting, and back again, so the
 * same form serves the provider settings.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

using belvitor.gui.tools;

namespace belvitor.gui.settings
{
	/// <summary>
	/// Settings of this client (this user on this computer), kept in an XML file in the
	/// user folder: the personal folder, or the common folder of all users when the file
	/// stands only there. Values are stored as strings.
	/// The same XML form holds the provider settings (Hashtable) kept in the database.
	/// </summary>
	internal class ClientSettings
	{
		private const string sSettingsFileName = "settings.xml";
		private const string sRootElem = "settings";
		private const string sItemElem = "setting";
		private const string sNameAttr = "name";
		/// <summary>
		/// A fixed invariant format makes dates round-trip whatever the user's culture is.
		/// Milliseconds are dropped.
		/// </summary>
		private const string sDateFormat = "yyyy-MM-dd HH:mm:ss";

		private static Hashtable htSettings = new Hashtable();
		/// <summary>
		/// Stays false if reading or parsing the file throws, so SaveSettings then writes nothing.
		/// </summary>
		private static bool bLoaded = false;
		private static bool bLoadedFromCommonDir = false;

		#region Load & save

		internal static string GetSettingsFile(bool bCommonDir)
		{
			string sDir = bCommonDir ? Globals.GetCommonUserDir() : Globals.GetPersonalUserDir();
			return sDir + Path.DirectorySeparatorChar + sSettingsFileName;
		}

		internal static void LoadSettings()
		{
			// The state is reset first, so a failed load leaves an empty table marked as not
			// loaded.
			bLoaded = false;
			bLoadedFromCommonDir = false;
			htSettings = new Hashtable();

			string sFile = GetSettingsFile(false);
			// The personal file always wins. The common file is used only when the personal one is
			// absent and the common one exists.
			if (!File.Exists(sFile) && File.Exists(GetSettingsFile(true)))
			{
				sFile = GetSettingsFile(true);
				bLoadedFromCommonDir = true;
			}

			if (File.Exists(sFile))
			{
				htSettings = GetProviderSettingsAsHashtable(File.ReadAllText(sFile));
				Globals.LogMessage("Client settings loaded: " + sFile);
			}
			bLoaded = true;
		}

		internal static void SaveSettings()
		{
			// settings that failed to load are never written over
			if (!bLoaded)
			{
				return;
			}

			// Saves back to the folder the settings were loaded from. If the common folder is not
			// writable, the file goes to the personal folder, which the next load then prefers.
			string sFile = GetSettingsFile(bLoadedFromCommonDir);
			if (bLoadedFromCommonDir && !Globals.CheckUserDirAccess(Globals.GetCommonUserDir()))
			{
				sFile = GetSettingsFile(false);
			}
			File.WriteAllText(sFile, GetProviderSettingsAsXml(htSettings));
		}

		/// <summary>The settings came from the common folder of all users.</summary>
		internal static bool IsLoadedFromCommonDir
		{
			get { return bLoadedFromCommonDir; }
		}

		/// <summary>New databases go to the common folder when the settings are shared there.</summary>
		internal static bool IsDatabaseInCommonDir
		{
			// Reads the same flag as IsLoadedFromCommonDir.
			get { return bLoadedFromCommonDir; }
		}

		#endregion

		#region Client settings

		internal static string GetClientSetting(string sName, string sDefValue)
		{
			return GetHashSetting(htSettings, sName, sDefValue);
		}

		internal static void SetClientSetting(string sName, string sValue)
		{
			SetHashSetting(htSettings, sName, sValue);
		}

		internal static int GetClientSettingInt(string sName, int iDefValue)
		{
			return GetHashSettingInt(htSettings, sName, iDefValue);
		}

		internal static void SetClientSettingInt(string sName, int iValue)
		{
			SetHashSettingInt(htSettings, sName, iValue);
		}

		internal static long GetClientSettingLong(string sName, long lDefValue)
		{
			return GetHashSettingLong(htSettings, sName, lDefValue);
		}

		internal static void SetClientSettingLong(string sName, long lValue)
		{
			SetHashSettingLong(htSettings, sName, lValue);
		}

		/// <summary>
		/// Gives the default when the value is missing or does not match sDateFormat. Both return
		/// paths yield a value, so null is not returned.
		/// </summary>
		internal static DateTime? GetClientSettingDate(string sName, DateTime dtDefValue)
		{
			string sValue = GetClientSetting(sName, null);
			DateTime dtValue;
			if (sValue != null && DateTime.TryParseExact(sValue, sDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
			{
				return dtValue;
			}
			return dtDefValue;
		}

		internal static void SetClientSettingDate(string sName, DateTime dtValue)
		{
			SetClientSetting(sName, dtValue.ToString(sDateFormat, CultureInfo.InvariantCulture));
		}

		#endregion

		#region Hashtable settings

		internal static string GetHashSetting(Hashtable ht, string sName, string sDefValue)
		{
			// A null table or a missing key gives the default. A stored value is returned through
			// ToString.
			object oValue = ht != null ? ht[sName] : null;
			return oValue != null ? oValue.ToString() : sDefValue;
		}

		internal static int GetHashSettingInt(Hashtable ht, string sName, int iDefValue)
		{
			int iValue;
			string sValue = GetHashSetting(ht, sName, null);
			// A value that does not parse or overflows int, such as "12a", gives the default.
			return sValue != null && int.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : iDefValue;
		}

		internal static long GetHashSettingLong(Hashtable ht, string sName, long lDefValue)
		{
			long lValue;
			string sValue = GetHashSetting(ht, sName, null);
			return sValue != null && long.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue) ? lValue : lDefValue;
		}

		internal static bool GetHashSettingBool(Hashtable ht, string sName, bool bDefValue)
		{
			bool bValue;
			string sValue = GetHashSetting(ht, sName, null);
			// bool.TryParse ignores case, so it reads back the "True" or "False" that
			// SetHashSettingBool writes.
			return sValue != null && bool.TryParse(sValue, out bValue) ? bValue : bDefValue;
		}

		internal static void SetHashSetting(Hashtable ht, string sName, string sValue)
		{
			// A null value removes the key, so reading it later gives the caller's default.
			if (sValue == null)
				ht.Remove(sName);
			else
				ht[sName] = sValue;
		}

		internal static void SetHashSettingInt(Hashtable ht, string sName, int iValue)
		{
			ht[sName] = iValue.ToString(CultureInfo.InvariantCulture);
		}

		internal static void SetHashSettingLong(Hashtable ht, string sName, long lValue)
		{
			ht[sName] = lValue.ToString(CultureInfo.InvariantCulture);
		}

		internal static void SetHashSettingBool(Hashtable ht, string sName, bool bValue)
		{
			ht[sName] = bValue.ToString();
		}

		internal static void RemoveHashSetting(Hashtable ht, string sName)
		{
			ht.Remove(sName);
		}

		#endregion

		#region Provider settings as XML

		internal static string GetProviderSettingsAsXml(Hashtable ht)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(sRootElem);
			doc.AppendChild(root);
			if (ht != null)
			{
				ArrayList alNames = new ArrayList(ht.Keys);
				// Names are sorted so the file has a stable order. Entries with null values are
				// skipped.
				alNames.Sort();
				foreach (object oName in alNames)
				{
					object oValue = ht[oName];
					if (oValue == null)
						continue;
					XmlElement elem = doc.CreateElement(sItemElem);
					elem.SetAttribute(sNameAttr, oName.ToString());
					elem.InnerText = oValue.ToString();
					root.AppendChild(elem);
				}
			}
			return doc.OuterXml;
		}

		internal static Hashtable GetProviderSettingsAsHashtable(string sXml)
		{
			Hashtable ht = new Hashtable();
			// Empty or whitespace-only input gives an empty table instead of an XML parse error.
			if (sXml == null || sXml.Trim().Length == 0)
			{
				return ht;
			}

			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true; // a space or tab can be a value (delimiters)
			doc.LoadXml(sXml);
			foreach (XmlNode node in doc.DocumentElement.SelectNodes(sItemElem))
			{
				// If a name appears twice, the later element overwrites the earlier one.
				ht[XmlUtils.GetAttribute(node, sNameAttr)] = node.InnerText;
			}
			return ht;
		}

		#endregion
	}
}
