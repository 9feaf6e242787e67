/*
 * Reads and writes named settings kept as SharedSetting rows, each holding a string value and a
 * one-character type code. The Direct pair queries valid rows through BaseDAO and saves through
 * it. The other pair goes through CacheDAO and passes Globals.loggedUserID along with each change.
 * Typed wrappers for int, long and bool convert values to and from strings and use the cached
 * pair, so reading an absent setting also stores its default.
 */
using System;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
namespace belvitor.gui.settings
{
	internal class SharedSettings
	{
		internal static string GetSharedSettingDirect(string sName, string sDefValue)
		{
			// Only rows with a nonzero ssValid match, and a missing row or a null value both yield
			// sDefValue.
			string sHQL = " from SharedSetting where ssValid<>0 and ssSetting=?";
			SharedSetting oSetting = (SharedSetting)BaseDAO.GetSingleData(sHQL, sName);
			if (oSetting == null || oSetting.ssValue == null)
			{
				return sDefValue;
			}
			else
			{
				return oSetting.ssValue;
			}
		}
		internal static void SetSharedSettingDirect(string sName, string sValue, char chType)
		{
			string sHQL = " from SharedSetting where ssValid<>0 and ssSetting=?";
			SharedSetting oSetting = (SharedSetting)BaseDAO.GetSingleData(sHQL, sName);
			// A new row is marked valid and stamped with the add time and user, while an existing
			// row only gets its value changed and keeps its ssType.
			if (oSetting == null)
			{
				oSetting = new SharedSetting();
				oSetting.ssSetting = sName;
				oSetting.ssValue = sValue;
				oSetting.ssType = chType;
				oSetting.ssValid = true;
				oSetting.ssAdded = DateTime.Now;
				oSetting.ssAddedBy = Globals.loggedUserID;
				BaseDAO.SaveData(oSetting);
			}
			else
			{
				// The save is skipped when the value is unchanged, so the modified stamp moves
				// only on a real change.
				if (!string.Equals(oSetting.ssValue, sValue))
				{
					oSetting.ssValue = sValue;
					oSetting.ssModified = DateTime.Now;
					oSetting.ssModifiedBy = Globals.loggedUserID;
					BaseDAO.SaveData(oSetting);
				}
			}
		}
		internal static string GetSharedSetting(string sName, string sDefValue, char chType)
		{
			SharedSetting oSetting = CacheDAO.GetSharedSetting(sName);
			// On a cache miss the default is written back, so later reads find the setting.
			if (oSetting == null)
			{
				SetSharedSetting(sName, sDefValue, chType);
				return sDefValue;
			}
			else
			{
				return oSetting.ssValue;
			}
		}

		internal static void SetSharedSetting(string sName, string sValue, char chType)
		{
			SharedSetting oSetting = CacheDAO.GetSharedSetting(sName);
			if (oSetting == null)
			{
				oSetting = new SharedSetting();
				oSetting.ssSetting = sName;
				oSetting.ssValue = sValue;
				oSetting.ssType = chType;
				CacheDAO.SetSharedSetting(oSetting, Globals.loggedUserID);
			}
			else
			{
				if (!string.Equals(oSetting.ssValue, sValue))
				{
					oSetting.ssValue = sValue;
					CacheDAO.SetSharedSetting(oSetting, Globals.loggedUserID);
				}
			}
		}
		internal static string GetSharedSetting(string sName, string sDefValue)
		{
			// The untyped overloads store the setting with type code 't'.
			return GetSharedSetting(sName, sDefValue, 't');
		}
		internal static void SetSharedSetting(string sName, string sValue)
		{
			SetSharedSetting(sName, sValue, 't');
		}
		internal static int GetSharedSettingInt(string sName, int iDefValue)
		{
			// Example: with iDefValue 5 and no stored setting, "5" is saved with type 'i' and
			// parsed back to 5. A stored value that is not an integer makes int.Parse throw.
			string sValue = iDefValue.ToString();
			string sGetValue = SharedSettings.GetSharedSetting(sName, sValue, 'i');
			return int.Parse(sGetValue);
		}
		internal static void SetSharedSettingInt(string sName, int iValue)
		{
			string sValue = iValue.ToString();
			SharedSettings.SetSharedSetting(sName, sValue, 'i');
		}
		internal static long GetSharedSettingLong(string sName, long lDefValue)
		{
			string sValue = lDefValue.ToString();
			string sGetValue = SharedSettings.GetSharedSetting(sName, sValue, 'l');
			return long.Parse(sGetValue);
		}
		internal static void SetSharedSettingLong(string sName, long lValue)
		{
			string sValue = lValue.ToString();
			SharedSettings.SetSharedSetting(sName, sValue, 'l');
		}
		internal static bool GetSharedSettingBool(string sName, bool bDefValue)
		{
			// The default and the stored value both pass through StringUtils, which sets the text
			// form of a bool.
			string sValue = StringUtils.BoolToString(bDefValue);
			string sGetValue = SharedSettings.GetSharedSetting(sName, sValue, 'b');
			return StringUtils.StringToBool(sGetValue);
		}
		internal static void SetSharedSettingBool(string sName, bool bValue)
		{
			string sValue = StringUtils.BoolToString(bValue);
			SharedSettings.SetSharedSetting(sName, sValue, 'b');
		}
	}
}
