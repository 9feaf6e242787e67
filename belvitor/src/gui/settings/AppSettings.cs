/*
 * Exposes named client settings as static typed properties, each reading or writing one key
 * through ClientSettings with a default used on read. Several string getters fall back to a second
 * key when the first is empty, so a setter writes only the primary key while a later read may
 * still return the other key's value. Dates are read through Value on the stored result, and the
 * startup screen is stored as an int and cast to its enum.
 */
using System;

namespace belvitor.gui.settings {
	internal class AppSettings {
		
		internal static int ProVendorID {
			get { return ClientSettings.GetClientSettingInt("proVendor", 7); }
			set { ClientSettings.SetClientSettingInt( "proVendor", value ); }
		}

		internal static string ProOrderNo {
			get { return ClientSettings.GetClientSetting("proOrderNo", String.Empty); }
			set { ClientSettings.SetClientSetting( "proOrderNo", value ); }
		}

		internal static DateTime ProOrderDate {
			// Today is the default, so an unset order date reads as the current day and changes
			// from one day to the next.
			get { return ClientSettings.GetClientSettingDate("proOrderDate", DateTime.Today ).Value; }
			set { ClientSettings.SetClientSettingDate( "proOrderDate", value ); }
		}

		internal static string ProRegName {
			get {
				string regName = ClientSettings.GetClientSetting("proRegName", String.Empty);
				// Null and empty both count as unset. For example, an empty proRegName with
				// proCompanyName set returns the company name, and the setter never writes
				// proCompanyName.
				if(regName == null || regName.Length == 0)
				   regName = ClientSettings.GetClientSetting("proCompanyName", String.Empty);
				return regName;
			}
			set { ClientSettings.SetClientSetting( "proRegName", value ); }
		}

		internal static string ProRegEmail {
			get {
				string regEmail = ClientSettings.GetClientSetting("proRegEmail", String.Empty);
				if(regEmail == null || regEmail.Length == 0)
					regEmail = ClientSettings.GetClientSetting("feedbackEmail", String.Empty);
				return regEmail;
			}
			set { ClientSettings.SetClientSetting( "proRegEmail", value ); }
		}

		internal static int ProRegQty {
			get { return ClientSettings.GetClientSettingInt("proRegQty", 1); }
			set { ClientSettings.SetClientSettingInt( "proRegQty", value ); }
		}

		internal static int ProRegIdx {
			get { return ClientSettings.GetClientSettingInt("proRegIdx", 1); }
			set { ClientSettings.SetClientSettingInt( "proRegIdx", value ); }
		}

		internal static DateTime ProExpDate {
			// MaxValue as the default means an unset expiry date compares later than any real
			// date.
			get { return ClientSettings.GetClientSettingDate("proExpDate", DateTime.MaxValue ).Value; }
			set { ClientSettings.SetClientSettingDate( "proExpDate", value ); }
		}

		internal static string ProRegHash {
			get { return ClientSettings.GetClientSetting("proRegHash", String.Empty); }
			set { ClientSettings.SetClientSetting( "proRegHash", value ); }
		}

		internal static string ProKeyHash {
			get {
				String keyHash = ClientSettings.GetClientSetting("proKeyHash", String.Empty);
				if(keyHash == null || keyHash.Length == 0)
					keyHash = ClientSettings.GetClientSetting("proReqHash", String.Empty);
				return keyHash;
			}
			set { ClientSettings.SetClientSetting( "proKeyHash", value ); }
		}

		internal static string ProRndData {
			get { return ClientSettings.GetClientSetting("proRndData", String.Empty); }
			set { ClientSettings.SetClientSetting( "proRndData", value ); }
		}

		internal static string HttpProxyUri {
			get { return ClientSettings.GetClientSetting("httpProxyUri", String.Empty); }
			set { ClientSettings.SetClientSetting( "httpProxyUri", value ); }
		}

		internal static string FeedbackName {
			get { return ClientSettings.GetClientSetting("feedbackName", String.Empty); }
			set { ClientSettings.SetClientSetting( "feedbackName", value ); }
		}

		internal static string FeedbackEmail {
			get { return ClientSettings.GetClientSetting("feedbackEmail", String.Empty); }
			set { ClientSettings.SetClientSetting( "feedbackEmail", value ); }
		}

		internal static tools.StartupType StartupScreen {
			// The int is cast without a range check, so a stored number outside the enum's members
			// still yields an enum value.
			get { return (tools.StartupType) ClientSettings.GetClientSettingInt("startupScreen", 1 ); }
			set { ClientSettings.SetClientSettingInt( "startupScreen", (int) value ); }
		}
	}
}
