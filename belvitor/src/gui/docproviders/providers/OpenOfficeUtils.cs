/*
 * Reads OpenOffice.org install locations from the Windows registry and adds them to this process's
 * environment variables. FixOo3Idiotisms looks up the URE location, makes sure it ends in \bin,
 * and appends it to PATH if it is not already there. If the OpenOffice install path is also found,
 * it appends that to UNO_PATH the same way. Every registry read goes through a helper that checks
 * the current user's hive first and falls back to the local machine's.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;

using uno;
using uno.util;
using unoidl.com.sun.star.beans;
using unoidl.com.sun.star.bridge;
using unoidl.com.sun.star.document;
using unoidl.com.sun.star.frame;
using unoidl.com.sun.star.lang;
using unoidl.com.sun.star.uno;

using belvitor.db.model;
using belvitor.gui.docproviders;
using belvitor.gui.tools;

namespace belvitor.gui.docproviders.providers
{
	/// <summary>
	/// Summary description for OpenOfficeUtils.
	/// </summary>
	class OpenOfficeUtils
	{
		//Registry entry which points to OpenOffice.org installation path.    
		const string InstallationPathRegistryEntryName = "Software\\OpenOffice.org\\UNO\\InstallPath";
		/// <summary>
		/// Key whose value named by UREInstallationKeyName holds the URE folder.
		/// </summary>
		const string UREInstallationPathRegistryEntryName = "Software\\OpenOffice.org\\Layers\\URE\\1";
		const string UREInstallationKeyName = "UREINSTALLLOCATION";
		const string UnoPathEnvVarName = "UNO_PATH";

		internal static void FixOo3Idiotisms()
		{
			string sOOURELocation = GetKeyValueInCurrentUserAndLocalMachine(UREInstallationPathRegistryEntryName, UREInstallationKeyName);
			if (!string.IsNullOrEmpty(sOOURELocation))
			{
				// The URE binaries are taken from its bin subfolder, so C:\URE becomes C:\URE\bin.
				// A path already ending in \bin, in any letter case, is kept as it is.
				if (!sOOURELocation.EndsWith("\\bin",
						System.StringComparison.InvariantCultureIgnoreCase))
					sOOURELocation = sOOURELocation + @"\bin";

				string sPaths = Environment.GetEnvironmentVariable("PATH");
				// Appends only when the folder is not already a case-insensitive substring of
				// PATH, so repeated calls don't grow it. For example, PATH "C:\Win" becomes
				// "C:\Win;C:\URE\bin;".
				if (sPaths == null || sPaths.Length == 0 ||
					sPaths.IndexOf(sOOURELocation, System.StringComparison.InvariantCultureIgnoreCase) < 0)
				{
					sPaths = (string.IsNullOrEmpty(sPaths) ? "" : sPaths + ";") + sOOURELocation + ";";
					Environment.SetEnvironmentVariable("PATH", sPaths);
				}

				// UNO_PATH is touched only inside this branch, that is, only when the URE location
				// was found too.
				string sOOLocation = GetOOLocation();
				if (!string.IsNullOrEmpty(sOOLocation))
				{
					sPaths = Environment.GetEnvironmentVariable(UnoPathEnvVarName);
					if (sPaths == null || sPaths.Length == 0 ||
						sPaths.IndexOf(sOOLocation, System.StringComparison.InvariantCultureIgnoreCase) < 0)
					{
						sPaths = (string.IsNullOrEmpty(sPaths) ? "" : sPaths + ";") + sOOLocation + ";";
						Environment.SetEnvironmentVariable(UnoPathEnvVarName, sPaths);
					}
				}
			}
		}

		public static string GetOOLocation()
		{
			// An empty value name reads the key's default value.
			return GetKeyValueInCurrentUserAndLocalMachine(InstallationPathRegistryEntryName, "");
		}

		private static string GetKeyValue(RegistryKey startKey, string subKeyName, string valueName)
		{
			string value = null;
			RegistryKey subKey = null;
			try
			{
				subKey = startKey.OpenSubKey(subKeyName);
				if (subKey != null)
				{
					// A missing value gives null. A non-string value makes the cast throw, and the
					// catch then returns null.
					value = (string)subKey.GetValue(valueName);
					subKey.Close();
					subKey = null;
				}
			}
			catch (System.Exception)
			{
				// Any failure yields null, and the subkey is closed if it was opened.
				if (subKey != null)
					subKey.Close();
			}
			return value;
		}

		private static string GetKeyValueInCurrentUserAndLocalMachine(string keyString, string valueName)
		{
			// The current user's entry wins; an empty or missing entry there falls back to
			// HKEY_LOCAL_MACHINE.
			string value = GetKeyValue(Registry.CurrentUser, keyString, valueName);
			if (string.IsNullOrEmpty(value))
				value = GetKeyValue(Registry.LocalMachine, keyString, valueName);
			return value;
		}
	}
}
