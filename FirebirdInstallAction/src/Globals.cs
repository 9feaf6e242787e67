/*
 * Shared helpers for the installer: console error logging, message boxes titled with the
 * application name, and per-machine and per-user folders created on demand. GetAppUserDir prefers
 * the common application data folder and falls back to the user profile only when a
 * write-and-delete probe in CheckUserDirAccess fails. The database folders are built on top of
 * that choice.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace FirebirdInstallAction {
    delegate void CloseDialogHandler();
    delegate void ShowMessageHandler(string sMessage);
    delegate void ShowProgressHandler(int iProgress);

    internal class Globals {
        public const string g_appName = "Firebird Installer";
        public const string g_appDirName = "IxriVia";

        /// <summary>
        /// Both LogError overloads write only to standard output.
        /// </summary>
        internal static void LogError(Exception ex) {
            Console.Out.WriteLine(ex.ToString());
        }
        internal static void LogError(string sMsg, Exception ex) {
            if (sMsg != null && sMsg.Length > 0) Console.Out.WriteLine(sMsg);
            if (ex != null) Console.Out.WriteLine(ex.ToString());
        }

        internal static void ShowError(string sMessage) {
            MessageBox.Show(sMessage, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
        internal static void ShowError(Exception ex) {
            ShowError(null, ex);
        }
        /// <summary>
        /// Builds one message from the given text, then ": " and the exception message, then extra
        /// detail for two exception types, then each inner message after a blank line. "Setup
        /// failed" with a Win32Exception "Access is denied" and code 5 gives "Setup failed: Access
        /// is denied, Error code: 5". Through ShowError(ex) the text is empty, so no leading colon
        /// is added.
        /// </summary>
        internal static void ShowError(string sMessage, Exception ex) {
            string sMsg = (sMessage != null ? sMessage : "");
            if (ex != null) {
                sMsg += (sMsg.Length > 0 ? ": " : "") + ex.Message;
                if (ex is Win32Exception) {
                    sMsg += ", Error code: " + ((Win32Exception)ex).NativeErrorCode;
                } else if (ex is System.Reflection.ReflectionTypeLoadException) {
                    sMsg += ", Loader exceptions: \n";
                    Exception[] loaderExceptions = ((System.Reflection.ReflectionTypeLoadException)ex).LoaderExceptions;
                    // The loop walks LoaderExceptions and indexes Types at the same positions, so
                    // both arrays must be at least that long. A null type prints as "null".
                    Type[] loaderExceptionTypes = ((System.Reflection.ReflectionTypeLoadException)ex).Types;
                    for (int i = 0; i < loaderExceptions.Length; i++) {
                        Exception lex = loaderExceptions[i];
                        Type lexType = loaderExceptionTypes[i];
                        sMsg += "  " + lex.Message + ", Type: " + (lexType != null ? lexType.Name : "null") + "\n";
                    }
                }
                // The outer message has already been added, so the walk starts at the first inner
                // exception.
                ex = ex.InnerException;
                while (ex != null) {
                    sMsg += "\n\n" + ex.Message;
                    ex = ex.InnerException;
                }
            }
            MessageBox.Show(sMsg, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        internal static void ShowMessage(string sMessage) {
            MessageBox.Show(sMessage, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The default button is No, so pressing Enter declines. The method returns true only for
        /// Yes.
        /// </summary>
        internal static bool ShowQuestion(string sMessage) {
            DialogResult dr = System.Windows.Forms.MessageBox.Show(sMessage, Globals.g_appName
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            return (dr == System.Windows.Forms.DialogResult.Yes);
        }

        /// <summary>
        /// Unlike the other folder helpers, this one does not create the folder. CheckUserDirAccess
        /// creates it when it is reached through GetAppUserDir.
        /// </summary>
        internal static string GetCommonUserDir() {
            String sUserAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + System.IO.Path.DirectorySeparatorChar + g_appDirName;
            return sUserAppData;
        }

        /// <summary>
        /// Reads USERPROFILE from the environment instead of using GetFolderPath, and creates the
        /// folder if it is missing.
        /// </summary>
        internal static string GetPersonalUserDir() {
            String sUserAppData = Environment.GetEnvironmentVariable("USERPROFILE") + System.IO.Path.DirectorySeparatorChar + g_appDirName;
            if (!Directory.Exists(sUserAppData)) Directory.CreateDirectory(sUserAppData);
            return sUserAppData;
        }

        internal static string GetPersonalTempDir() {
            String sTmpDir = Globals.GetPersonalUserDir() + System.IO.Path.DirectorySeparatorChar + "temp";
            if (!Directory.Exists(sTmpDir)) Directory.CreateDirectory(sTmpDir);
            return sTmpDir;
        }

        /// <summary>
        /// Returns the first folder that passes the probe, and the probe creates that folder as a
        /// side effect. If neither folder passes, the method throws rather than returning a path it
        /// cannot write.
        /// </summary>
        internal static string GetAppUserDir() {
            String sUserAppData = GetCommonUserDir();
            if (!CheckUserDirAccess(sUserAppData)) {
                sUserAppData = Environment.GetEnvironmentVariable("USERPROFILE") + System.IO.Path.DirectorySeparatorChar + g_appDirName;
                if (!CheckUserDirAccess(sUserAppData)) {
                    throw new Exception("Error creating application folder: " + sUserAppData);
                }
            }
            return sUserAppData;
        }

        internal static string GetDefaultDatabaseDir() {
            string sDbDir = GetAppUserDir() + System.IO.Path.DirectorySeparatorChar + "databases";
            if (!Directory.Exists(sDbDir)) Directory.CreateDirectory(sDbDir);
            return sDbDir;
        }

        /// <summary>
        /// Appends the name unchanged below GetDefaultDatabaseDir and creates each level that is
        /// missing.
        /// </summary>
        internal static string GetDatabaseDir(string sDbName) {
            string sDbDir = GetDefaultDatabaseDir() + System.IO.Path.DirectorySeparatorChar + sDbName;
            if (!Directory.Exists(sDbDir)) Directory.CreateDirectory(sDbDir);
            return sDbDir;
        }

        /// <summary>
        /// Proves write access by creating, writing and deleting a randomly named file. Any
        /// exception, including one from creating the folder, is logged and turned into false.
        /// </summary>
        internal static bool CheckUserDirAccess(string sUserDir) {
            try {
                if (!Directory.Exists(sUserDir)) Directory.CreateDirectory(sUserDir);
                string sTmpPath = sUserDir + System.IO.Path.DirectorySeparatorChar + Path.GetRandomFileName();
                StreamWriter sw = System.IO.File.CreateText(sTmpPath);
                sw.WriteLine("test write");
                sw.Flush();
                sw.Close();
                File.Delete(sTmpPath);
                // File.Delete does not throw for a missing file. This check turns a delete that
                // left the file in place into a failure.
                if (File.Exists(sTmpPath)) throw new Exception("Can't delete test file: " + sTmpPath);
                return true;
            } catch (Exception ex) {
                Globals.LogError(ex);
            }
            return false;
        }
    }
}
