/*
 * Main MDI window that builds the menus and status bar and, on its first Shown event, runs the
 * whole start-up, closing the program if any step fails. StartProgram chains database settings,
 * creation, connection, login, StartSession, the licence check, the tracker and the start screen,
 * and each step returns false to stop. Menu items open a modal dialog through OpenDialog, open an
 * object screen by the ObjTypes in their Tag, or forward an action to the active child through
 * IChildForm. Globals carries the shared state: status controls, logged user, user host, licence
 * checker and quitting flag.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using belvitor.db;
using belvitor.db.config;
using belvitor.db.dao;
using belvitor.db.providers;
using belvitor.db.updater;
using belvitor.gui.backuprestore;
using belvitor.gui.db.config;
using belvitor.gui.doctracker;
using belvitor.gui.documents.impex;
using belvitor.gui.licmgr.chk;
using belvitor.gui.licmgr.com;
using belvitor.gui.messages;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.gui.tracker;
using belvitor.gui.webupdater;
using belvitor.gui.webupdater.manuals;

namespace belvitor.gui.main
{
	/// <summary>
	/// Main window: MDI container of every screen, status bar and the start-up of the program
	/// (database settings, creation, connection, login, version update, caches, licence, tracker, start screen).
	/// </summary>
	internal class MainForm : Form
	{
		#region Resource names of the database creation scripts
		/// <summary>
		/// Resource names passed to DbAdminUtils.CreateDatabase as the creation script of each
		/// database.
		/// </summary>
		internal const string DMSDATA_RES = "belvitor.gui.db.sql.dmsdata";
		internal const string DMSREPO_RES = "belvitor.gui.db.sql.dmsrepo";
		#endregion

		private Mutex mutex;
		/// <summary>
		/// Stays null until StartTracker runs, which happens only after a successful login and
		/// licence check; closing checks for null.
		/// </summary>
		private TrackerController tracker = null;

		private MenuStrip menuMain;
		private ToolStripMenuItem mnuFile;
		private ToolStripMenuItem mnuDocuments;
		private ToolStripMenuItem mnuObjects;
		private ToolStripMenuItem mnuMessages;
		private ToolStripMenuItem mnuEdit;
		private ToolStripMenuItem mnuWindow;
		private ToolStripMenuItem mnuHelp;
		private ToolStripMenuItem mnuArchive;
		private ToolStripMenuItem mnuTools;
		private ToolStripMenuItem mnuAdministration;
		private StatusStrip statusMain;
		private ToolStripStatusLabel lblStatus;
		private ToolStripStatusLabel lblLoggedInAs;
		private ToolStripProgressBar pbarStatus;
		private System.Windows.Forms.Timer tmrStatus;
		private System.Windows.Forms.Timer tmrUserHost;

		internal MainForm(Mutex mutex)
		{
			this.mutex = mutex;
			InitializeComponent();

			Version v = Assembly.GetExecutingAssembly().GetName().Version;
			this.Text = "BelviTor " + v.Major + "." + v.Minor + "." + v.Build;
		}

		#region InitializeComponent
		/// <summary>
		/// Tools is inserted just before Window. Window lists the open children through
		/// MdiWindowListItem. The Administration item is named so it can be hidden later by
		/// StartSession. The status timer ticks every second, and the user-host timer refreshes
		/// Globals.userHost every minute.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuMain = new MenuStrip();
			this.statusMain = new StatusStrip();
			this.lblStatus = new ToolStripStatusLabel();
			this.lblLoggedInAs = new ToolStripStatusLabel();
			this.pbarStatus = new ToolStripProgressBar();
			this.tmrStatus = new System.Windows.Forms.Timer();
			this.tmrUserHost = new System.Windows.Forms.Timer();

			// File
			this.mnuFile = new ToolStripMenuItem("&File");
			this.mnuArchive = new ToolStripMenuItem("&Archive documents...", null, delegate { OpenDialog(new ArchiveDialog()); });
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.mnuArchive,
				new ToolStripMenuItem("Change &password...", null, delegate { OpenDialog(new ChangePasswordDialog()); }),
				new ToolStripSeparator(),
				new ToolStripMenuItem("E&xit", null, delegate { Close(); }) });

			// Documents
			this.mnuDocuments = new ToolStripMenuItem("&Documents");
			this.mnuDocuments.DropDownItems.AddRange(new ToolStripItem[] {
				FrameItem("Document &templates", ObjTypes.DOC_TEMPLATES),
				FrameItem("&Marked documents", ObjTypes.MARKED_DOCS),
				FrameItem("&Search", ObjTypes.SEARCH),
				new ToolStripMenuItem("&Import mail...", null, delegate { OpenDialog(new ImportMailDialog()); }) });

			// Objects screens
			this.mnuObjects = new ToolStripMenuItem("&View");
			this.mnuObjects.DropDownItems.AddRange(new ToolStripItem[] {
				FrameItem("&Categories", ObjTypes.CATEGORIES),
				FrameItem("&Processes", ObjTypes.PROCESSES),
				FrameItem("&Upcoming processes", ObjTypes.UPCOMING_PROCS),
				FrameItem("&Workflows", ObjTypes.WORKFLOWS),
				FrameItem("C&ontacts", ObjTypes.CONTACTS),
				FrameItem("&Appointments", ObjTypes.APPOINTMENTS),
				FrameItem("Ca&lendar", ObjTypes.CALENDAR),
				new ToolStripMenuItem("&Reports...", null, delegate { OpenDialog(new belvitor.gui.reports.ReportsForm()); }) });

			// Messages
			this.mnuMessages = new ToolStripMenuItem("&Messages");
			this.mnuMessages.DropDownItems.AddRange(new ToolStripItem[] {
				FrameItem("&Online users", ObjTypes.MSG_USERS),
				FrameItem("&Alerts", ObjTypes.MSG_ALERTS),
				FrameItem("&History", ObjTypes.MSG_HISTORY),
				FrameItem("&Search messages", ObjTypes.SEARCH_MSGS) });

			// Actions of the active screen
			this.mnuEdit = new ToolStripMenuItem("&Edit");
			this.mnuEdit.DropDownItems.AddRange(new ToolStripItem[] {
				new ToolStripMenuItem("&New", null, delegate { ProcessChildAction(SysAction.NEW_ITEM); }),
				new ToolStripMenuItem("&Delete", null, delegate { ProcessChildAction(SysAction.DELETE_ITEM); }),
				new ToolStripMenuItem("&Print", null, delegate { ProcessChildAction(SysAction.PRINT); }),
				new ToolStripMenuItem("&Refresh", null, delegate
				{
					IChildForm child = this.ActiveMdiChild as IChildForm;
					if (child != null) child.RefreshForm();
				}) });

			// Window
			this.mnuWindow = new ToolStripMenuItem("&Window");

			// Help
			this.mnuHelp = new ToolStripMenuItem("&Help");
			this.mnuHelp.DropDownItems.Add(new ToolStripMenuItem("&Manuals...", null, delegate { OpenDialog(new ManualsDialog()); }));

			this.menuMain.Items.AddRange(new ToolStripItem[] {
				this.mnuFile, this.mnuDocuments, this.mnuObjects, this.mnuMessages, this.mnuEdit, this.mnuWindow, this.mnuHelp });

			// Tools: options and, for the administrator, users and groups, deleted items, database administration and lookup lists
			this.mnuAdministration = new ToolStripMenuItem("&Administration") { Name = "mnuAdministration" };
			this.mnuAdministration.DropDownItems.AddRange(new ToolStripItem[] {
				new ToolStripMenuItem("&Users and groups...", null, delegate { OpenDialog(new UsersGroupsDialog()); }),
				new ToolStripMenuItem("&Deleted items...", null, delegate { OpenDialog(new DeletedItemsDialog()); }),
				new ToolStripMenuItem("Database &administration...", null, delegate { OpenDialog(new DbAdminDialog()); }),
				new ToolStripMenuItem("&Lookup lists...", null, delegate { OpenDialog(new SettingListsDialog()); }) });
			this.mnuTools = new ToolStripMenuItem("&Tools");
			this.mnuTools.DropDownItems.AddRange(new ToolStripItem[] {
				new ToolStripMenuItem("&Options...", null, delegate { OpenDialog(new OptionsDialog()); }), this.mnuAdministration });
			this.menuMain.Items.Insert(this.menuMain.Items.IndexOf(this.mnuWindow), this.mnuTools);
			this.menuMain.MdiWindowListItem = this.mnuWindow;

			// Status bar
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.pbarStatus.Size = new Size(150, 16);
			this.statusMain.Items.AddRange(new ToolStripItem[] { this.lblStatus, this.pbarStatus, this.lblLoggedInAs });

			this.tmrStatus.Interval = 1000;
			this.tmrStatus.Tick += new EventHandler(tmrStatus_Tick);
			this.tmrUserHost.Interval = 60000;
			this.tmrUserHost.Tick += delegate { NetUtils.UpdateUserHost(Globals.userHost); };

			this.ClientSize = new Size(1024, 700);
			this.Controls.Add(this.statusMain);
			this.Controls.Add(this.menuMain);
			this.MainMenuStrip = this.menuMain;
			this.IsMdiContainer = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Shown += new EventHandler(MainForm_Shown);
			this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
		}

		/// <summary>
		/// The ObjTypes goes into Tag, and mnuFrame_Click reads it back, so one handler serves
		/// every screen item.
		/// </summary>
		private ToolStripMenuItem FrameItem(string sText, ObjTypes objType)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(sText, null, new EventHandler(mnuFrame_Click));
			item.Tag = objType;
			return item;
		}
		#endregion

		#region Child forms
		/// <summary>
		/// Returns the opened child screen of the given object type and id, or null
		/// </summary>
		internal Form GetChildForm(ObjTypes objType, long lObjID)
		{
			foreach (Form frm in this.MdiChildren)
			{
				IChildForm child = frm as IChildForm;
				// Disposed children are skipped. List screens use id 0, as the online-users lookup
				// in StartTracker does.
				if (child != null && !frm.IsDisposed && child.GetObjType() == objType && child.GetObjID() == lObjID)
					return frm;
			}
			return null;
		}

		private void mnuFrame_Click(object sender, EventArgs e)
		{
			try
			{
				ObjectFrames.OpenObjectFrame((ObjTypes)((ToolStripItem)sender).Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void ProcessChildAction(SysAction action)
		{
			IChildForm child = this.ActiveMdiChild as IChildForm;
			if (child != null)
				child.ProcessSysAction(action);
		}

		/// <summary>
		/// Shows the dialog modally with this window as owner; any exception is shown to the user,
		/// not thrown.
		/// </summary>
		private void OpenDialog(Form dlg)
		{
			try
			{
				dlg.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Start-up
		private void MainForm_Shown(object sender, EventArgs e)
		{
			// the start-up runs once, while nobody is logged in
			if (Globals.loggedUserID != 0)
				return;
			// Lets the main window paint before the modal start-up dialogs open.
			Application.DoEvents();
			if (!StartProgram())
			{
				// Setting this flag makes FormClosing skip the open-documents question.
				Globals.appQuitting = true;
				this.Close();
			}
		}

		/// <summary>
		/// Runs the start-up in the order that the data needs; false when the program must end
		/// </summary>
		internal bool StartProgram()
		{
			try
			{
				// The status label and progress bar are published first, so every later step can
				// report progress.
				Globals.lblStatus = this.lblStatus;
				Globals.pbarStatus = this.pbarStatus;
				this.tmrStatus.Start();

				// A. database settings
				DatabaseInfo dbInfo = DatabaseSettingsDialog.LoadDatabaseInfo();
				// The settings dialog appears when no settings are stored or Globals asks for
				// them. Cancelling ends the program, and accepted settings are saved before use.
				if (!DatabaseSettingsDialog.IsDatabaseInfoStored() || Globals.IsToSetDatabase)
				{
					DatabaseSettingsDialog dlg = new DatabaseSettingsDialog(dbInfo);
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return false;
					dbInfo = dlg.DbInfo;
					DatabaseSettingsDialog.SaveDatabaseInfo(dbInfo);
				}

				// B. databases created when missing
				if (!CreateMissingDatabases(dbInfo, this.pbarStatus.ProgressBar))
					return false;

				// C. connection
				if (!HibernateUtil.ConnectDatabases(dbInfo))
					return false;

				// D. login
				LoginDialog dlgLogin = new LoginDialog();
				if (dlgLogin.ShowDialog(this) != DialogResult.OK)
					return false;

				// E. - G. user host, database version, caches
				if (!StartSession())
					return false;

				// H. licence
				if (!CheckLicence())
					return false;

				// I. - K. tracker and start screen
				StartTracker();
				ShowStartupScreen();
				return true;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				return false;
			}
		}

		/// <summary>
		/// Creates DMSDATA and DMSREPO when they do not exist, as DatabaseInfo's ask flags say
		/// </summary>
		internal static bool CreateMissingDatabases(DatabaseInfo dbInfo, ProgressBar pBar)
		{
			// Existence checks and creation run with the provider's sysadmin credentials, not the
			// program's connection.
			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(dbInfo.dbProviderName);
			DbAdminInfo dbaInfo = new DbAdminInfo();
			dbaInfo.dbaUserName = provider.GetSysadminUsername();
			dbaInfo.dbaPassword = provider.GetSysadminPassword();
			dbaInfo.dbaLanguage = string.Empty;

			bool bDataExists = DbAdminUtils.IsDatabaseExists(dbInfo, dbaInfo, dbInfo.dbDmsData);
			bool bRepoExists = DbAdminUtils.IsDatabaseExists(dbInfo, dbaInfo, dbInfo.dbDmsRepo);
			if (bDataExists && bRepoExists)
				return true;

			// both missing: one question for both; one missing: the question names it
			bool bAsk = (!bDataExists && !bRepoExists) ? dbInfo.dbAskAutoCreateDb : dbInfo.dbAskCreateDb;
			string sQuestion = (!bDataExists && !bRepoExists) ? LangUtils.GetResString("dbAskAutoCreateDatabase") :
				String.Format(LangUtils.GetResString("dbAskCreateDatabase"), bDataExists ? dbInfo.dbDmsRepo : dbInfo.dbDmsData);
			if (bAsk && !Globals.ShowQuestion(sQuestion))
			{
				Globals.ShowMessage(LangUtils.GetResString("dbCreateCancelled"));
				return false;
			}

			if (!bDataExists)
				DbAdminUtils.CreateDatabase(dbInfo, dbaInfo, dbInfo.dbDmsData, DMSDATA_RES, pBar);
			if (!bRepoExists)
				DbAdminUtils.CreateDatabase(dbInfo, dbaInfo, dbInfo.dbDmsRepo, DMSREPO_RES, pBar);

			Globals.ShowStatusMsg(LangUtils.GetResString("dbDatabasesCreated"));
			return true;
		}

		/// <summary>
		/// After the login: user host, database version update, caches and lists
		/// </summary>
		internal bool StartSession()
		{
			Globals.userHost = NetUtils.CreateUserHost();
			this.tmrUserHost.Start();

			// Caches and lists load only after the update dialog closes with OK; cancelling it
			// ends the start-up.
			if (UpdaterUtils.IsUpdateNeeded())
			{
				UpdaterDialog dlg = new UpdaterDialog();
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
			}

			CacheDAO.InitCaches();
			ImportanceUtils.InitImpLists();
			LangUtils.OriginalLang = LangUtils.GetTwoLetterLang();

			this.lblLoggedInAs.Text = String.Format(LangUtils.GetResString("loggedInAs"), CacheDAO.GetUserName(Globals.loggedUserID));
			// Archive and Administration menus are shown only to users whose permissions allow
			// them.
			this.mnuArchive.Visible = Permissions.IsControlArchivationUser();
			this.mnuAdministration.Visible = Permissions.IsControlPermissionsUser();
			return true;
		}

		/// <summary>
		/// The licence check: the program ends when it fails
		/// </summary>
		internal bool CheckLicence()
		{
			Globals.licChecker = new LicChecker();
			if (!Globals.licChecker.Check())
			{
				Globals.ShowMessage(LangUtils.GetResString(LicUtils.IsLicenseExists() ? "lmLicRejected" : "lmFirstUse"));
				// the licence manager requests or installs a licence and runs the check again
				using (licmgr.LicManagerDialog dlg = new licmgr.LicManagerDialog())
				{
					// OK from the licence manager lets the start-up continue without a second
					// check here.
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return false;
				}
			}

			// Expiry and error handlers are attached only after the check has passed, then the
			// periodic expiry check starts.
			Globals.licChecker.LicenseExpired += new LicenseExpiredHandler(licChecker_LicenseExpired);
			Globals.licChecker.ExceptionOccurred += new ExceptionOccurredHandler(Globals.LogError);
			Globals.licChecker.CheckExpirationRegulary();
			return true;
		}

		private void licChecker_LicenseExpired()
		{
			// BeginInvoke runs the message and Close on the window's UI thread, whatever thread
			// raised the event.
			this.BeginInvoke((MethodInvoker)delegate
			{
				Globals.ShowMessage(LangUtils.GetResString("lmLicenseExpired"));
				this.Close();
			});
		}

		private void StartTracker()
		{
			// All handlers are set before StartTracker, so no event arrives without one.
			tracker = new TrackerController(this);
			tracker.newMessagesAvailableHandler = delegate(object sender, ListEventArgs e) { ConversationFrame.ShowNewMessages(e.DataList); };
			tracker.newRemindersAvailableHandler = delegate(object sender, ListEventArgs e) { belvitor.gui.appointments.AppointRemindersDialog.ShowReminders(e.DataList); };
			tracker.newUpdatesAvailableHandler = delegate(object sender, ListEventArgs e) { BeginInvoke((MethodInvoker)delegate { OpenDialog(new UpdateDialog(e.DataList)); }); };
			tracker.trackerFinishedHandler = delegate { Globals.LogMessage("Tracker finished"); };
			tracker.updateOnlineUsersHandler = delegate(object sender, ListEventArgs e)
			{
				// Online users are refreshed only when that screen is open; otherwise the list is
				// dropped.
				MessageContactsFrame frm = GetChildForm(ObjTypes.MSG_USERS, 0) as MessageContactsFrame;
				if (frm != null)
					frm.FillList(e.DataList);
			};
			tracker.StartTracker();
		}

		private void ShowStartupScreen()
		{
			// Any other setting opens no screen at start-up.
			switch (AppSettings.StartupScreen)
			{
				case StartupType.STUP_PROCESSES:
					ObjectFrames.OpenObjectFrame(ObjTypes.PROCESSES);
					break;
				case StartupType.STUP_CATEGORIES:
					ObjectFrames.OpenObjectFrame(ObjTypes.CATEGORIES);
					break;
				case StartupType.STUP_APPOINTMENTS:
					ObjectFrames.OpenObjectFrame(ObjTypes.APPOINTMENTS);
					break;
				case StartupType.STUP_CONTACTS:
					ObjectFrames.OpenObjectFrame(ObjTypes.CONTACTS);
					break;
				case StartupType.STUP_NEW_DOCUMENTS:
					ObjectFrames.OpenObjectFrame(ObjTypes.SEARCH);
					break;
				case StartupType.STUP_UPCOMING_PROCS:
					ObjectFrames.OpenObjectFrame(ObjTypes.UPCOMING_PROCS);
					break;
			}
		}
		#endregion

		#region Status bar and closing
		private void tmrStatus_Tick(object sender, EventArgs e)
		{
			// A counter of 0 means idle. If a status message sets it to 3, the label and progress
			// bar clear on the third tick.
			if (Globals.tmrStatusCtr > 0 && --Globals.tmrStatusCtr == 0)
			{
				this.lblStatus.Text = string.Empty;
				this.pbarStatus.Value = 0;
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks only on a user close while undeleted documents are tracked, and answering no
			// cancels the close.
			if (!Globals.appQuitting && TrackedDocList.IsUndeletedDocsInList() &&
				!Globals.ShowQuestion(LangUtils.GetResString("docsOpenedWarning")))
			{
				e.Cancel = true;
				return;
			}

			this.tmrStatus.Stop();
			this.tmrUserHost.Stop();
			if (tracker != null)
			{
				tracker.StopTracker();
				// Pumps messages until the tracker thread ends, so tracker callbacks that need the
				// UI thread can still run.
				while (tracker.IsTrackerAlive())
					Application.DoEvents();
			}
			ConversationFrame.StopFileServer();
			DocTracker.StopTracking();
		}
		#endregion
	}
}
