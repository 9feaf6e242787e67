using System;
using System.Windows.Forms;

using belvitor.scanner.twainlib;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Scanning through TWAIN. No TWAIN source is available here: acquiring reports that nothing was scanned.
	/// </summary>
	internal class TwainUtils
	{
		private static bool bInitialized = false;

		/// <summary>
		/// Initializes the TWAIN library for a window; false when no TWAIN source can be had.
		/// </summary>
		internal static bool InitTwainLib(Form owner)
		{
			// This always returns false.
			bInitialized = false;
			Globals.LogMessage("TWAIN is not available");
			return bInitialized;
		}

		/// <summary>
		/// Acquires pages into image files of sTargetDir; raises the handler with the result.
		/// </summary>
		internal static void Acquire(Form owner, string sTargetDir, FinishScanningEventHandler handler)
		{
			FinishScanningEventArgs e = new FinishScanningEventArgs();
			// scanned always ends up false, so every scan reports nothing acquired.
			e.scanned = InitTwainLib(owner);
			// The handler runs synchronously, before Acquire returns.
			if (handler != null)
				handler(owner, e);
		}

		internal static void TermTwainLib()
		{
			bInitialized = false;
		}
	}
}
