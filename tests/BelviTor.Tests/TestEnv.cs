using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using belvitor.db;
using belvitor.db.config;
using belvitor.gui.main;
using belvitor.gui.settings;
using belvitor.gui.tools;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belvitor.tests
{
	/// <summary>
	/// TestEnvCleanup is created once for the collection and disposed after its last test.
	/// </summary>
	[CollectionDefinition("BelviTor")]
	public class BelviTorCollection : ICollectionFixture<TestEnvCleanup> { }

	/// <summary>
	/// After the last test: closes the main window and the databases, and finalizes the forms while the display is there
	/// </summary>
	public class TestEnvCleanup : IDisposable
	{
		public void Dispose()
		{
			if (Globals.mainForm != null)
			{
				Globals.mainForm.Dispose();
				// Cleared so nothing later reaches the disposed window through Globals.
				Globals.mainForm = null;
			}
			HibernateUtil.TermHibernate();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Application.DoEvents();
		}
	}

	/// <summary>
	/// What the program's start-up sets up, for the tests (they begin behind the licence check):
	/// fresh DMSDATA/DMSREPO on the local Firebird server, the connection, the administrator logged in, the main window.
	/// Message boxes are closed by a watchdog and their texts kept in Messages.
	/// </summary>
	internal static class TestEnv
	{
		internal const string AdminUser = "admin";
		internal const string AdminPassword = "admin";

		internal static readonly List<string> Messages = new List<string>();
		private static bool bStarted = false;
		private static System.Windows.Forms.Timer tmrWatchdog;

		internal static DatabaseInfo DbInfo;

		public static void StartDb()
		{
			// Runs once per process; every test shares the databases, so test data needs unique
			// names.
			if (bStarted)
				return;
			bStarted = true;

			string sUserDir = NewTempDir("user");
			// Set before the settings are loaded, so anything that resolves the home directory
			// from these variables gets a fresh, empty directory.
			Environment.SetEnvironmentVariable("USERPROFILE", sUserDir);
			Environment.SetEnvironmentVariable("HOME", sUserDir);
			// Started first, so a message box shown during start-up cannot block it.
			StartWatchdog();

			ClientSettings.LoadSettings();
			// the vendor's updates server is not asked: the tracker's version check goes to this machine (nothing listens there)
			ClientSettings.SetClientSetting("updatesUri", "http://127.0.0.1:9/ws/");
			HibernateUtil.InitHibernate();

			DbInfo = new DatabaseInfo();
			// Without these the databases would be created only after a question to the user.
			DbInfo.dbAskAutoCreateDb = false;
			DbInfo.dbAskCreateDb = false;
			if (!MainForm.CreateMissingDatabases(DbInfo, null) || !HibernateUtil.ConnectDatabases(DbInfo))
				throw new Exception("databases could not be created or connected: " + string.Join("; ", Messages));
			string sError = LoginDialog.Login(AdminUser, AdminPassword);
			if (sError != null)
				throw new Exception("login failed: " + sError);

			Globals.mainForm = new MainForm(null);
			Globals.mainForm.Show();
			if (!Globals.mainForm.StartSession())
				throw new Exception("session could not start: " + string.Join("; ", Messages));
			Application.DoEvents();
		}

		/// <summary>
		/// Closes every message box shown on the UI thread and keeps its text
		/// </summary>
		private static void StartWatchdog()
		{
			tmrWatchdog = new System.Windows.Forms.Timer();
			tmrWatchdog.Interval = 200;
			tmrWatchdog.Tick += delegate
			{
				// The list is copied because closing a form changes Application.OpenForms while it
				// is being enumerated.
				foreach (Form frm in new List<Form>(GetOpenForms()))
				{
					if (frm.GetType().Name.IndexOf("MessageBox", StringComparison.OrdinalIgnoreCase) >= 0)
					{
						// Mono's MessageBoxForm keeps its text in the field msgbox_text
						System.Reflection.FieldInfo fi = frm.GetType().GetField("msgbox_text",
							System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
						// Without the field, only the caption is kept.
						string sText = fi != null ? (string)fi.GetValue(frm) : string.Empty;
						// Messages is locked here and in WasShown.
						lock (Messages) { Messages.Add(frm.Text + ": " + sText.Trim()); }
						frm.Close();
					}
				}
			};
			tmrWatchdog.Start();
		}

		private static IEnumerable<Form> GetOpenForms()
		{
			foreach (Form frm in Application.OpenForms)
				yield return frm;
		}

		/// <summary>
		/// True when a message box whose text holds the given text was shown (and closed)
		/// </summary>
		internal static bool WasShown(string sText)
		{
			lock (Messages) { return Messages.Exists(m => m.Contains(sText)); }
		}

		public static string NewTempDir(string sName)
		{
			// The first 8 hex digits of a new GUID keep directories of separate runs apart.
			string sDir = Path.Combine(Path.GetTempPath(), "belvitor-tests", sName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(sDir);
			return sDir;
		}
	}
}
