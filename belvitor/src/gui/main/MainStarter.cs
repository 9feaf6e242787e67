/*
 * Starts the application as a single instance guarded by a named mutex, while a second launch
 * passes a versioned title to WinUtils.ShowApplication instead. The first instance configures
 * logging, empties temp folders under the personal user directory, reads command-line flags into
 * Globals, and then loads settings and Hibernate before running the main form. Termination runs
 * after the form closes or after a failed start, releasing services, saving settings and clearing
 * the logged user.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using belvitor.db;
using belvitor.db.dao;
using belvitor.gui.tools;
using belvitor.gui.settings;

namespace belvitor.gui.main
{
	class MainStarter
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
            // WaitOne with a zero timeout tests ownership without blocking, so only the process
            // that gets the named mutex enters the main branch.
            Mutex mutex = new Mutex(true, "BelviTor");
            if (mutex.WaitOne(0, false))
            {
                // Logging is configured first so that cleanup and init can log their errors.
                log4net.Config.XmlConfigurator.Configure();

                InternalCleanup();

                string[] args = Environment.GetCommandLineArgs();
                // Each argument must match whole, ignoring case, and both -setdb and -setdatabase
                // set the same flag; the first element is the program path, which matches neither.
                foreach (string sArg in args)
                {
                    if (sArg.Equals("-launched=yes", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.IsProgramLaunched = true;
                    }
                    if (sArg.Equals("-setdb", StringComparison.CurrentCultureIgnoreCase) ||
                        sArg.Equals("-setdatabase", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Globals.IsToSetDatabase = true;
                    }
                }

                // Init runs after the flags are read because its log line reports
                // IsProgramLaunched.
                bool bInit = InternalInit();
                try
                {
                    if (bInit)
                    {
                        Application.EnableVisualStyles();

                        Globals.mainForm = new MainForm(mutex);
                        Application.Run(Globals.mainForm);
                        // Run blocks until the main form closes, and only then is the global
                        // reference cleared.
                        Globals.mainForm = null;

                        mutex.ReleaseMutex();
                    }
                }
                catch (Exception e)
                {
                    Globals.ShowError(e);
                }

                // Termination runs whether init succeeded, returned false or the form threw.
                InternalTerm();
            }
            else
            {
                Version v = Assembly.GetExecutingAssembly().GetName().Version;
                string sVersion = v.Major + "." + v.Minor + "." + v.Build;
                string sApp = "BelviTor " + sVersion;
                WinUtils.ShowApplication(sApp);
            }
		}

        /// <summary>
        /// Logs the environment, loads client settings and then starts Hibernate; any exception is
        /// shown to the user and turned into false, so Main skips the UI.
        /// </summary>
        internal static bool InternalInit()
        {
            try
            {
				Globals.LogMessage(">> MELREMEX BelviTor running on OS: " + WinUtils.GetOSName() + 
                            ", Is64bit: " + WinUtils.IsProcessWin64() + 
                            ", IsLaunched: " + Globals.IsProgramLaunched);
				Globals.LogMessage(">> " + LangUtils.GetCultureLogMessage());
				

                ClientSettings.LoadSettings();

                HibernateUtil.InitHibernate();

                return true;
            }
            catch (Exception e)
            {
                Globals.ShowError(e);
                return false;
            }
        }

        /// <summary>
        /// All steps share one try whose catch does nothing, so an exception ends the sequence at
        /// that step without a report.
        /// </summary>
        internal static void InternalTerm()
        {
            try
            {
                if (!Globals.appQuitting)
                {
                    Globals.appQuitting = true;
                }
                
                if (Globals.licChecker != null && !Globals.licChecker.IsStopped())
                {
                    // Spins until IsStopped returns true before the later services are torn down.
                    Globals.licChecker.StopChecker();
                    while (!Globals.licChecker.IsStopped()) { };
                }

                if (Globals.userHost != null)
                {
                    NetUtils.DeleteUserHost(Globals.userHost);
                    Globals.userHost = null;
                }

                // Caches and settings are handled before Hibernate is terminated.
                CacheDAO.TermCaches();

                ClientSettings.SaveSettings();

                HibernateUtil.TermHibernate();

                TwainUtils.TermTwainLib();

                ImportanceUtils.TermImpLists();

                Globals.loggedUserID = 0; //Once the user logs out, we must clear the 
                //user preferences so that the logout or the next login reads new data	
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the scan, docs and temp subfolders of the personal user directory, leaving those
        /// three folders in place.
        /// </summary>
        private static void InternalCleanup()
        {
            string sTempDirPath = Globals.GetPersonalUserDir() + Path.DirectorySeparatorChar + "scan";
            CleanupTempDir(sTempDirPath);

            sTempDirPath = Globals.GetPersonalUserDir() + Path.DirectorySeparatorChar + "docs";
            CleanupTempDir(sTempDirPath);

            sTempDirPath = Globals.GetPersonalUserDir() + Path.DirectorySeparatorChar + "temp";
            CleanupTempDir(sTempDirPath);
        }

        /// <summary>
        /// Recursively deletes every file and subfolder under the path. A failure on one entry is
        /// logged and the loop moves on, so a locked file does not stop the rest.
        /// </summary>
        private static void CleanupTempDir(string sTempDirPath)
        {
            try
            {
                if (Directory.Exists(sTempDirPath))
                {
                    string[] aFiles = Directory.GetFiles(sTempDirPath);
                    if (aFiles != null && aFiles.Length > 0)
                    {
                        FileAttributes attributes;
                        foreach (string sFile in aFiles)
                        {
                            try
                            {
                                attributes = File.GetAttributes(sFile);
                                if ((attributes & FileAttributes.ReadOnly) != 0)
                                {
                                    // The read-only flag is cleared first because File.Delete
                                    // throws on read-only files.
                                    File.SetAttributes(sFile, attributes & ~FileAttributes.ReadOnly);
                                }
                                File.Delete(sFile);
                            }
                            catch (Exception e)
                            {
                                Globals.LogError(e);
                            }
                        }
                    }
                    string[] aDirs = Directory.GetDirectories(sTempDirPath);
                    if (aDirs != null && aDirs.Length > 0)
                    {
                        foreach (string sDir in aDirs)
                        {
                            // The subfolder is emptied first because Directory.Delete without
                            // recursion fails on a non-empty folder; any entry left inside makes
                            // that delete fail and be logged.
                            CleanupTempDir(sDir);
                            try
                            {
                                Directory.Delete(sDir);
                            }
                            catch (Exception e)
                            {
                                Globals.LogError(e);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Globals.LogError(e);
            }
        }
    }
}
