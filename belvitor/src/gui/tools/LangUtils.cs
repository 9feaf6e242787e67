using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace belvitor.gui.tools
{
	/// <summary>
	/// A utility class for handling language & culture settings and string resources.
	/// </summary>
	internal sealed class LangUtils
	{
		/// <summary>The resource manager object to load the localized strings.</summary>
		private static ResourceManager resMan = null;
		/// <summary>Holds the original language that the application runs in (the main language).</summary>
		private static string originalLang = String.Empty;
		/// <summary>Holds the application culture in which to operate.</summary>
		private static CultureInfo usedAppCulture = null;


		/// <summary>
		/// Retrieves a localized string, determined by its symbolic ID.
		/// </summary>
		/// <param name="sKey">The symbolic ID of a string.</param>
		/// <returns>The localized resource string.</returns>
		internal static string GetResString(string sKey)
		{
			// for convenience: we'll create the ResourceManager in the first call
			// (assuming that the localized resource-assembly is in the same folder) 
			if (resMan == null)
			{
				// Created once and then reused. The base name must match the embedded resource
				// name, or lookups throw MissingManifestResourceException.
				resMan = new ResourceManager("belvitor.gui.Localize", Assembly.GetExecutingAssembly());
			}
			// A culture set explicitly wins over the thread's UI culture. A key missing from every
			// resource set returns null rather than throwing.
			if (usedAppCulture != null)
			{
				// in case the application culture is set, we are using it for the resulting strings
				return resMan.GetString(sKey, usedAppCulture);
			}
			else
			{
				// in case the application culture is not set, we are using the
				// default thread culture to obtain the appropriate language for the support resources
				CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
				// if everything is OK, we'll never get an exception here
				return resMan.GetString(sKey, uiCulture);
			}
		}


		/// <summary>
		/// Retrieves the 2-letter ISO name of the language of the current app's UI culture.
		/// </summary>
		/// <returns>The 2-letter ISO name of the language.</returns>
		internal static string GetTwoLetterLang()
		{
			// Reads the thread's UI culture, so it ignores UsedAppCulture even when that is set.
			return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
		}

		/// <summary>
		/// Retrieves or sets the 2-letter ISO name of the original language that the application runs in.
		/// </summary>
		internal static string OriginalLang
		{
			set
			{
				originalLang = value;
			}
			get
			{
				return originalLang;
			}
		}

		/// <summary>
		/// Retrieves or sets the culture that the application is running in.
		/// </summary>
		public static CultureInfo UsedAppCulture
		{
			get
			{
				// Never returns null. The fallback here is the formatting culture, whereas
				// GetResString falls back to the UI culture.
				if (usedAppCulture == null)
					return Thread.CurrentThread.CurrentCulture;
				else
					return usedAppCulture;
			}
			set
			{
				usedAppCulture = value;
			}
		}

		/// <summary>
		/// Retrieves a culture-specific CultureInfo object from a general one.
		/// </summary>
		/// <param name="culture">Some CultureInfo object that needs to be converted to a specific one.</param>
		/// <returns>A CultureInfo obtained from a given object (if it is not culture-specific)
		///		or the given object itself (if it is also culture-specific).</returns>
		internal static CultureInfo GetSpecificCulture(CultureInfo culture)
		{
			// Null means "use the current culture" and is not rejected.
			if (culture == null)
				return Thread.CurrentThread.CurrentCulture;
			if (!culture.IsNeutralCulture)
				return culture;
			// Avoid some well-known mistakes
			switch (culture.TwoLetterISOLanguageName)
			{
				// Pinned so that neutral "bg" and "en" map to bg-BG and en-US, not to whichever
				// culture the enumeration lists first.
				case "bg":	return CultureInfo.GetCultureInfo("bg-BG");
				case "en":	return CultureInfo.GetCultureInfo("en-US");
			}
			
			// Otherwise: find the first specific CultureInfo that matches the convert one.
			CultureInfo[] specCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
			// The first specific culture with the same two-letter code wins, so the result depends
			// on the order GetCultures returns.
			foreach (CultureInfo specCulture in specCultures)
			{
				if (specCulture.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName)
					return specCulture;
			}
			// Should NEVER get here, but...
			return Thread.CurrentThread.CurrentCulture;
		}

		/// <summary>
		/// Retrieves a message that describes the current culture and formattings in use.
		/// </summary>
		/// <returns>A message containing the Culture, UI Culture and other format strings.</returns>
		internal static string GetCultureLogMessage()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
			DateTimeFormatInfo dtfi = culture.DateTimeFormat;
			NumberFormatInfo nfi = culture.NumberFormat;
			// For en-US this gives, for example, "Culture: en-US, UICulture: en-US, Date Pattern:
			// M/d/yyyy, Sep='/', ...". The values come from the platform's culture data.
			string msg = "Culture: " + culture.ToString() + 
						 ", UICulture: " + uiCulture.ToString() +
						 ", Date Pattern: " + dtfi.ShortDatePattern +
						 ", Sep='" + dtfi.DateSeparator + "'" +
						 ", Time Pattern: " + dtfi.ShortTimePattern +
						 ", Sep='" + dtfi.TimeSeparator + "'" +
						 ", Number: Decimal Sep='" + nfi.NumberDecimalSeparator + "'" +
						 ", Group Sep='" + nfi.NumberGroupSeparator + "'";
			return msg;
		}

		/// <summary>
		/// A helper method that always correctly retrieves the list separator of the current culture
		/// (direct retriving from the culture info sometimes throws an exception on Windows 98/ME).
		/// </summary>
		/// <returns>The correctly retrieved list separator for the current culture.</returns>
		internal static string GetListSeparator()
		{
			// Uses the thread's current culture, not UsedAppCulture.
			return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
		}
	}
}
