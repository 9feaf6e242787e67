using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Operating system helpers.
	/// </summary>
	internal class WinUtils
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// This restores a minimized window before SetForegroundWindow brings it forward.
		/// </summary>
		private const int SW_RESTORE = 9;

		internal static string GetOSName()
		{
			return Environment.OSVersion.VersionString;
		}

		internal static bool IsProcessWin64()
		{
			// A pointer size of 8 bytes means a 64-bit process, whatever the OS bitness.
			return IntPtr.Size == 8;
		}

		internal static bool IsWindows9x()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32Windows;
		}

		internal static bool IsWindows()
		{
			// Any other platform, such as Unix under Mono, counts as not Windows.
			return Environment.OSVersion.Platform == PlatformID.Win32NT || IsWindows9x();
		}

		/// <summary>Opens a file or link with the program the system has for it.</summary>
		internal static void RunShellProcess(string sFile, string sArgs)
		{
			ProcessStartInfo psi = new ProcessStartInfo(sFile);
			if (sArgs != null)
				psi.Arguments = sArgs;
			psi.UseShellExecute = true;
			if (!IsWindows())
			{
				// Mono: the desktop's opener (xdg-open) gets the file or link, as the document open does
				psi = new ProcessStartInfo("xdg-open", "\"" + sFile + "\"");
				// xdg-open is started directly with the quoted path, so sArgs is dropped on this
				// path.
				psi.UseShellExecute = false;
			}
			Process.Start(psi);
		}

		/// <summary>
		/// Brings the running instance (main window title starting with sTitle) to the front.
		/// Where it cannot be found (no such window or not Windows) the user is told that the program already runs.
		/// </summary>
		internal static void ShowApplication(string sTitle)
		{
			try
			{
				if (IsWindows())
				{
					foreach (Process proc in Process.GetProcesses())
					{
						// Processes without a main window are skipped, and the first title that
						// starts with sTitle wins.
						if (proc.MainWindowHandle != IntPtr.Zero && proc.MainWindowTitle.StartsWith(sTitle))
						{
							ShowWindowAsync(proc.MainWindowHandle, SW_RESTORE);
							SetForegroundWindow(proc.MainWindowHandle);
							// Returning skips the message box. Not finding a window, or any
							// exception, falls through to it.
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}
			MessageBox.Show(LangUtils.GetResString("appAlreadyRunning") + "\n" + LangUtils.GetResString("oneInstanceAllowed"),
				sTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
