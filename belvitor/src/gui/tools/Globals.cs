/*
 * Holds application-wide static state and helpers for a WinForms program: the main form, the
 * status-bar label and progress bar, the logged user ID, quit and launch flags, and one shared
 * log4net logger. The error and message helpers log first, then show a message box, then pass the
 * text to ShowStatusMsg, which runs the status update on the main form's thread through Invoke.
 * The error helpers can also open a feedback dialog. The path helpers build folders under common
 * application data or the USERPROFILE folder and create them when missing, while GetAppUserDir
 * chooses and caches its base folder on first use. Other helpers map model objects to ObjTypes
 * values, collect group IDs through the DAOs and compare dotted version strings.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;

using log4net;

using belvitor.db.model;
using belvitor.db.dao;
using belvitor.gui.main;
using belvitor.gui.webupdater;
using belvitor.gui.licmgr.chk;

namespace belvitor.gui.tools
{
	internal sealed class Globals
	{
		// constants
		internal const int g_appPeID = 4;
		internal const string g_appName = "BelviTor";
		internal const string g_appDirName = "MelremexBelviTor";
		
		/// <summary>
		/// Target of every Invoke in ShowStatusMsg and ShowStatusProgress; while it is null those
		/// helpers do nothing.
		/// </summary>
		private static MainForm g_frmMain = null;
		
		internal static MainForm mainForm
		{
			get { return g_frmMain; }
			set { g_frmMain = value; }
		}
        
        private static long _loggedUserID = 0;
        
        internal static long loggedUserID
        {
            get { return _loggedUserID; }
            set { _loggedUserID = value; }
        }
		
		private static bool _bAppQuitting = false;
		
		// Indicates whether application is in the process of quitting
		internal static bool appQuitting
		{
			get	{ return _bAppQuitting; }
			set { _bAppQuitting = value; }
		}

		private static ToolStripStatusLabel _lblStatus = null;

		internal static ToolStripStatusLabel lblStatus
		{
			get { return _lblStatus; }
			set { _lblStatus = value; }
		}

		private static ToolStripProgressBar _pbarStatus = null;

		internal static ToolStripProgressBar pbarStatus
		{
			get { return _pbarStatus; }
			set { _pbarStatus = value; }
		}

		/// <summary>
		/// SetStatusMessage and SetStatusProgress set this to 5 on every status update, and nothing
		/// in this class counts it down.
		/// </summary>
		private static int iTmrStatusCtr = 0;

		internal static int tmrStatusCtr
		{
			get { return iTmrStatusCtr; }
			set { iTmrStatusCtr = value; }
		}
		
		private static Cursor _mainFormCursor = null;

		internal static Cursor MainFormCursor
		{
			get { return _mainFormCursor; }
			set { _mainFormCursor = value; }
		}
		
		internal static ILog MainLogger
		{
			get { return logger; }
		}
		

        /// <summary>
        /// Every logging helper here writes through this single logger, and MainLogger exposes the
        /// same instance.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger("BelviTor");

        #region AcademicDBProvider
        private static LicChecker _licChecker = null;
        internal static LicChecker licChecker
        {
            get { return _licChecker; }
            set { _licChecker = value; }
        }
        #endregion AcademicDBProvider

        #region AcademicDBProvider
        private static UserHost _userHost = null;

        internal static UserHost userHost
        {
            get { return _userHost; }
            set { _userHost = value; }
        }
        #endregion AcademicDBProvider

		/// <summary>
		/// When true, the ShowError overloads show an OK-only box and never offer the feedback
		/// dialog.
		/// </summary>
		private static bool bSkipFeedbackOnError = false;

		internal static bool SkipFeedbackOnError
		{
			get { return bSkipFeedbackOnError; }
			set { bSkipFeedbackOnError = value; }
		}
		
		

        // error handling
		internal static void ShowError(string sMessage)
		{
			// Logging happens before the message box because MessageBox.Show blocks until the user
			// closes it.
			logger.Error(sMessage);

			bool bAskFeedback = false;
			// The Yes/No box has Yes (Button1) as the default, so pressing Enter opts in to
			// sending feedback.
			if (!bSkipFeedbackOnError) {
				bAskFeedback = MessageBox.Show(sMessage + "\n\n" + LangUtils.GetResString("errAskSendToMelremex"), 
					g_appName, MessageBoxButtons.YesNo, MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1) == DialogResult.Yes;
			}
			else
				MessageBox.Show(sMessage, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1);
			// Runs after the box closes; the status bar keeps only the first line of the text.
			ShowStatusMsg(sMessage);

			if (bAskFeedback) {
				// Clears iErrorCount before the dialog opens; nowhere in this class is it set to
				// anything other than zero.
				iErrorCount = 0; // do not send automatically
				string sContact = string.Empty;
				// There is only text here, so the dialog receives a null exception.
				SendFeedbackDialog dlg = new SendFeedbackDialog(sContact, sMessage, null);
				dlg.ShowDialog();
			}
		}
		
		internal static void ShowError(System.Exception ex)
		{
			// Passes a null message, so the shown text starts directly with ex.Message and has no
			// leading ": ".
			Globals.ShowError(null, ex);
		}
		
		internal static void ShowError(string sMessage, System.Exception ex)
		{
			// Treats a null message as empty so the separator check below can read Length safely.
			string sFullMessage = (sMessage != null) ? sMessage : "";

			// Keeps the original exception because ex is walked down the inner chain below; the
			// feedback dialog gets this top-level one.
			System.Exception e = ex;
			
			if (ex != null) {
				logger.Error(sFullMessage, ex);
			}
			else {
				logger.Error(sFullMessage);
			}

			if (ex != null) {
				// error
				sFullMessage += (sFullMessage.Length > 0 ? ": " : "") + ex.Message;
				
				// Appends the native Win32 error code so that the numeric cause appears in the box
				// and the report.
				if (ex is System.ComponentModel.Win32Exception) {
					sFullMessage += ", Error code: " + ((System.ComponentModel.Win32Exception) ex).NativeErrorCode;
				}
				else if (ex is System.Reflection.ReflectionTypeLoadException) {
					sFullMessage += ", Loader exceptions: \n";
					System.Exception[] exceptions = ((System.Reflection.ReflectionTypeLoadException) ex).LoaderExceptions;
					System.Type[] types = ((System.Reflection.ReflectionTypeLoadException) ex).Types;
					// Pairs each loader exception with the Type at the same index and prints
					// "null" where no type was loaded.
					for (int loop = 0; loop < exceptions.Length; loop++) {
						System.Exception e1 = exceptions[loop];
						System.Type t1 = types[loop];
						sFullMessage += "  " + e1.Message + ", Type: " + (t1 != null ? t1.Name : "null") + "\n";
					}
				}
				
				// Starts at the first inner exception because the top-level message is already
				// included, then adds each deeper message after a blank line, so A wrapping B
				// gives "A\n\nB".
				ex = ex.InnerException;
				while (ex != null) {
					sFullMessage += "\n\n" + ex.Message;
					ex = ex.InnerException;
				}
			}


			bool bAskFeedback = false;
			if (!bSkipFeedbackOnError) {
				bAskFeedback = MessageBox.Show(sFullMessage + "\n\n" + LangUtils.GetResString("errAskSendToMelremex"), 
					g_appName, MessageBoxButtons.YesNo, MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1) == DialogResult.Yes;
			}
			else {
				MessageBox.Show(sFullMessage, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1);
			}
			// Only the text up to the first newline reaches the status bar; SetStatusMessage cuts
			// the rest.
			ShowStatusMsg(sFullMessage);

			if (bAskFeedback) {
				iErrorCount = 0; // do not send automatically
				string sContact = string.Empty;
				// Sends the complete text and the original top-level exception, not the inner one
				// left in ex after the loop.
				SendFeedbackDialog dlg = new SendFeedbackDialog(sContact, sFullMessage, e);
				dlg.ShowDialog();
			}
		}
		
		internal static void LogError(System.Exception ex)
		{
			// Logs with an empty message so that only the exception and its stack trace appear.
			logger.Error("", ex);
		}
		
		internal static void LogError(string sMessage, System.Exception ex)
		{
			if (ex != null) {
				logger.Error(sMessage, ex);
			}
			else {
				logger.Error(sMessage);
			}
		}
		
		#region AcademicDBProvider
        /// <summary>
        /// Writes at Warn level but shows an Information icon, and never offers feedback.
        /// </summary>
        internal static void ShowMessage(string sMessage)
        {
            logger.Warn(sMessage);
            MessageBox.Show(sMessage, g_appName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            ShowStatusMsg(sMessage);
        }

        internal static void LogMessage(string sMessage)
        {
            logger.Warn(sMessage);
        }

        internal static void LogInfoMessage(string sMessage)
        {
            logger.Info(sMessage);
        }

        internal static void LogDebugMessage(string sMessage)
        {
            logger.Debug(sMessage);
        }

        internal static bool IsProgramLaunched
        {
            get { return isProgramLaunched; }
            set { isProgramLaunched = value; }
        }

        internal static string ProgramLaunchedFlag
        {
            // Gives the launch flag as a one-letter string, "t" or "f".
            get { return (isProgramLaunched) ? "t" : "f"; }
        }
        
        private static bool isProgramLaunched = false;

        public static bool IsToSetDatabase
        {
            get { return isToSetDatabase; }
            set { isToSetDatabase = value; }
        }

        private static bool isToSetDatabase = false;
        #endregion AcademicDBProvider

        internal static bool ShowQuestion(string sMessage)
        {
            // Button2 (No) is the default, so pressing Enter does not confirm.
            DialogResult dr = MessageBox.Show(sMessage, g_appName, MessageBoxButtons.YesNo, 
            	MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            return dr == DialogResult.Yes;
        }

        internal static bool AskAreYouSure()
        {
            return ShowQuestion(LangUtils.GetResString("areYouSure"));
        }
		
		private static int iErrorCount = 0;

		// check user dir access
		internal static bool CheckUserDirAccess(string sUserDir)
		{
			try {
				// create user dir if not exists
				if (!Directory.Exists(sUserDir)) {
					Directory.CreateDirectory(sUserDir);
				}

				// check if dir is writable for current user
				string sTempFileName = sUserDir + Path.DirectorySeparatorChar + Path.GetRandomFileName();
				
				StreamWriter sw = File.CreateText(sTempFileName);
				sw.WriteLine("test write");
				sw.Flush();
				sw.Close();
	
				File.Delete(sTempFileName);
				if (File.Exists(sTempFileName)) {
					throw new System.Exception("Can't delete test file: " + sTempFileName);
				}
				
				return true;
			}
			catch (System.Exception ex) {
				Globals.LogError(ex);
			}
			
			return false;
		}
        
		/// <summary>
		/// An empty value means no base folder has been chosen yet; GetAppUserDir fills it on first
		/// call.
		/// </summary>
		private static string sAppUserDir = string.Empty;

		internal static void SetAppUserDir(string sUserDir)
		{
			// Sets the folder without any access check; once it is non-empty, GetAppUserDir
			// returns it unchanged.
			sAppUserDir = sUserDir;
			LogMessage("set AppUserDir: " + sAppUserDir);
		} // SetAppUserDir
		
		// common dir for all users
		internal static string GetCommonUserDir()
		{
			string sUserDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) +
							Path.DirectorySeparatorChar + g_appDirName;
			return sUserDir;
		}
		
		// get default users base dir
		internal static string GetAppUserDir()
		{
			// Tries the shared common folder first and falls back to the personal folder. It
			// throws only if both fail. The result is cached, so the write test runs once per
			// process unless SetAppUserDir clears or replaces the value.
			if (sAppUserDir == null || sAppUserDir.Length == 0) {
				sAppUserDir = GetCommonUserDir();
				if (!CheckUserDirAccess(sAppUserDir)) {
					sAppUserDir = GetPersonalUserDir();
					if (!CheckUserDirAccess(sAppUserDir)) {
						throw new System.Exception("Error creating application folder: " + sAppUserDir);
					}
				}
				LogMessage("AppUserDir: " + sAppUserDir);
			}
			
			return sAppUserDir;
		}
		
		// get default directory for company profiles
		internal static string GetAppDocsDir()
		{
			// Documents always go under the personal folder, even when GetAppUserDir picked the
			// common one.
			string sAppDocsDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "docs";
			if (!Directory.Exists(sAppDocsDir)) {
				Directory.CreateDirectory(sAppDocsDir);
			}
			return sAppDocsDir;
		}
		
		// get application execution dir
		internal static string GetAppExecDir()
		{
			// Uses the folder that holds the running assembly, not the current working directory.
			FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
			
			string sExecDir = fi.DirectoryName;
			if (!Directory.Exists(sExecDir)) {
				Directory.CreateDirectory(sExecDir);
			}
			return sExecDir;
		}

		// get default directory for temp files and dirs
		internal static string GetAppTempDir(bool bTempRoot)
		{
			// With bTempRoot true, every caller shares the temp root. With false, each call makes
			// a new random subfolder such as temp\abcd1234.xyz, so callers get separate folders.
			string sTempDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "temp";
			if (!bTempRoot) {
				sTempDir += Path.DirectorySeparatorChar + Path.GetRandomFileName();
			}

			if (!Directory.Exists(sTempDir)) {
				Directory.CreateDirectory(sTempDir);
			}
			return sTempDir;
		}
		
		// get default directory for manuals
		internal static string GetAppManualsDir()
		{
			string sManualsDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "manuals";
			if (!Directory.Exists(sManualsDir)) {
				Directory.CreateDirectory(sManualsDir);
			}
			return sManualsDir;
		}

		// get user My Documents dir
		internal static string GetUserMyDocumentsDir()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		// get default license directory for MELREMEX
		internal static string GetLicManagerDir()
		{
			// Builds on GetAppUserDir, so it may be the shared folder; GetLicPersonalDir below is
			// always per-user.
			string sLicDir = GetAppUserDir() + Path.DirectorySeparatorChar + "lic";
			if (!Directory.Exists(sLicDir)) {
				Directory.CreateDirectory(sLicDir);
			}
			return sLicDir;
		}

		// get default license directory
		internal static string GetLicPersonalDir()
		{
			string sLicDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "lic";
			if (!Directory.Exists(sLicDir)) {
				Directory.CreateDirectory(sLicDir);
			}
			return sLicDir;
		}

		// get default directory for databases
		internal static string GetDefaultDatabaseDir(bool bInSharedDir)
		{
			String sDatabaseDir = string.Empty;
			// True selects common application data, which all users share; false selects the
			// per-user folder.
			if (bInSharedDir) {
				sDatabaseDir = GetCommonUserDir() + Path.DirectorySeparatorChar + "databases";
			}
			else {
				sDatabaseDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "databases";
			}
			if (!Directory.Exists(sDatabaseDir)) {
				Directory.CreateDirectory(sDatabaseDir);
			}
			return sDatabaseDir;
		}
		
		// get user dir path
		internal static string GetPersonalUserDir()
		{
			// Builds the path from the USERPROFILE environment variable rather than a special
			// folder, and creates the folder on every call if it is missing.
			string sUserDir = Environment.GetEnvironmentVariable("USERPROFILE") + Path.DirectorySeparatorChar + g_appDirName;
			if (!Directory.Exists(sUserDir)) {
				Directory.CreateDirectory(sUserDir);
			}
			return sUserDir;
		}

		// get default directory for logs
		internal static string GetPersonalLogDir()
		{
			string sLogDir = GetPersonalUserDir() + Path.DirectorySeparatorChar + "log";
			if (!Directory.Exists(sLogDir)) {
				Directory.CreateDirectory(sLogDir);
			}
			return sLogDir;
		}
        
        
		/// <summary>
		/// Lets SetStatusMessage be passed to Control.Invoke.
		/// </summary>
		private delegate void SetStatusMessageHandler(string sMessage);

		internal static void ShowStatusMsg(string sMessage)
		{
			// Does nothing until both the label and the main form are assigned. Any failure of
			// Invoke, such as a form whose handle is gone, is swallowed.
			if (lblStatus != null && mainForm != null) {
			
				try {
					// Invoke blocks until SetStatusMessage has run on the form's UI thread, so
					// this call is safe from worker threads.
					mainForm.Invoke(new SetStatusMessageHandler(SetStatusMessage), new object[] { sMessage });

				}
				catch (System.Exception) {
				}
			}
		} // ShowStatusMsg

		
		private static void SetStatusMessage(string sMessage)
		{
			try {
				// remove part after first CR
				int i = sMessage.IndexOf('\n');
				if (i >= 0) {
					sMessage = sMessage.Substring(0, i + 1).Trim();
				}

				lblStatus.Text = sMessage;
				iTmrStatusCtr = 5;
			}
			catch (System.Exception ex) {
				LogError(ex);
			}
		} // SetStatusMessage

		
		private delegate void SetStatusProgressHandler(int iProgress);

		internal static void ShowStatusProgress(int iProgress)
		{
			if (pbarStatus != null && mainForm != null) {
				try {
					mainForm.Invoke(new SetStatusProgressHandler(SetStatusProgress), new object[] { iProgress });
				}
				catch (System.Exception) {
				}
			}
		} // ShowStatusProgress

		private static void SetStatusProgress(int iProgress)
		{
			try {
				// ProgressBar.Value throws when the value is outside Minimum..Maximum; that error
				// is caught and logged rather than passed back to the caller.
				pbarStatus.Value = iProgress;

				iTmrStatusCtr = 5;
			}
			catch (System.Exception ex) {
				LogError(ex);
			}
		} // SetStatusProgress

		#region AcademicDBProvider
		/// <summary>
		/// Checks the types in a fixed order; null and any type not listed give UNKNOWN.
		/// </summary>
		internal static belvitor.gui.main.ObjTypes GetObjType(object data)
		{
			if (data == null) {
				return ObjTypes.UNKNOWN;
			}
			else if (data is belvitor.db.model.Process) {
				return ObjTypes.PROCESS;
			} 
			else if (data is belvitor.db.model.Workflow) {
				return ObjTypes.WORKFLOW;
			} 
			else if (data is belvitor.db.model.Contact) {
				return ObjTypes.CONTACT;
			} 
			else if (data is belvitor.db.model.Category) {
				return ObjTypes.CATEGORY;
			} 
			else if (data is belvitor.db.model.Document) {
				return ObjTypes.DOCUMENT;
			}
			else if (data is belvitor.db.model.CustomData) {
				return ObjTypes.CUSTOM_DATA;
			}
			else if (data is belvitor.db.model.Note) {
				return ObjTypes.NOTE;
			}
			else if (data is belvitor.db.model.Appointment) {
				return ObjTypes.APPOINTMENT;
			}
			else {
				return ObjTypes.UNKNOWN;
			}
		} // GetObjType

		/// <summary>
		/// A Document under a Group counts as DOC_TEMPLATE, and any other Document takes its
		/// parent's type. Types not listed here, such as Note, also take their parent's type
		/// through GetObjType, so a Note under a Process gives PROCESS.
		/// </summary>
		internal static belvitor.gui.main.ObjTypes GetDataSecurityType(object data, object parent)
		{
			ObjTypes objType = ObjTypes.UNKNOWN;
			if (data == null) {
				return objType;
			}

			if (data is belvitor.db.model.Process) {
				objType = ObjTypes.PROCESS;
			} 
			else if (data is belvitor.db.model.Workflow) {
				objType = ObjTypes.WORKFLOW;
			} 
			else if (data is belvitor.db.model.Category) {
				objType = ObjTypes.CATEGORY;
			} 
			else if (data is belvitor.db.model.Contact) {
				objType = ObjTypes.CONTACT;
			} 
			else if (data is belvitor.db.model.Document) {
				if ((parent != null) && (parent is belvitor.db.model.Group)) {
					objType = ObjTypes.DOC_TEMPLATE;
				}
				else {
					objType = GetObjType(parent);
				}
			}
			else if (data is belvitor.db.model.Appointment) {
				// Appointments are classified by their own type and never by their parent's.
				return ObjTypes.APPOINTMENT;
			}
			else {
				objType = GetObjType(parent);
			}
			
			return objType;
		}

		/// <summary>
		/// Process and Workflow groups come from their DAOs, and Category groups come from the
		/// cached category's catGrID. A Document under a Group yields that group's grID. Other
		/// objects take their parent's groups, but only one level up because the recursive call
		/// passes a null parent. For example, a Note whose parent is a Document ends with an empty
		/// list, since that Document is checked with no parent.
		/// </summary>
		internal static ArrayList GetObjectGroupIDs(object oResult, object oParent)
		{
			ArrayList valuesGr = new ArrayList();
			if (oResult == null) {
				return valuesGr;
			}
			else if (oResult is belvitor.db.model.Process) {
				System.Collections.ArrayList al = ProcessesDAO.GetValidProcessGroups(((belvitor.db.model.Process) oResult).prID);
				valuesGr.AddRange(al);
			}
			else if (oResult is belvitor.db.model.Workflow) {
				System.Collections.ArrayList al = WorkflowsDAO.GetValidWorkflowGroups(((belvitor.db.model.Workflow) oResult).wfID);
				valuesGr.AddRange(al);
			}
			else if (oResult is belvitor.db.model.Category) {
				belvitor.db.model.Category oCategory = belvitor.db.dao.CacheDAO.GetValidCategory(((belvitor.db.model.Category) oResult).catID);
				if (oCategory != null) {
					valuesGr.AddRange(oCategory.catGrID);
				}
			}
			else if (oResult is belvitor.db.model.Contact) {
			}
			else if (oResult is belvitor.db.model.Document) {
				if ((oParent != null) && (oParent is belvitor.db.model.Group)) {
					belvitor.db.model.Group group = (belvitor.db.model.Group) oParent;
					valuesGr.Add(group.grID);
				}
				else {
					return GetObjectGroupIDs(oParent, null);
				}
			}
			else if (oResult is belvitor.db.model.Appointment) {
				return valuesGr;
			}
			else {
				return GetObjectGroupIDs(oParent, null);
			}
			
			return valuesGr;
		}

		/// <summary>
		/// Splits both strings on '.' and requires the same number of parts, so "1.2" against
		/// "1.2.0" throws. Parts are compared as integers from left to right, and the first
		/// difference decides: "1.10.0" against "1.9.5" returns 1 because 10 &gt; 9. A part that is
		/// not numeric makes int.Parse throw FormatException.
		/// </summary>
		internal static int CompareVersions(string sVer1, string sVer2)
		{
			string[] aVer1 = sVer1.Split(".".ToCharArray());
			string[] aVer2 = sVer2.Split(".".ToCharArray());
			if (aVer1.Length != aVer2.Length) {
				throw new System.Exception("Version strings should have equal number of parts: (" +
				   sVer1 + "," + sVer2 + ")");
			}

			for (int i = 0; i < aVer1.Length; i++) {
				int iValue1 = int.Parse(aVer1[i]);
				int iValue2 = int.Parse(aVer2[i]);
				if (iValue1 < iValue2) {
					return -1;
				}
				else if (iValue1 > iValue2) {
					return 1;
				}
			}
			
			return 0;
		}
		#endregion AcademicDBProvider
	}
	
}
