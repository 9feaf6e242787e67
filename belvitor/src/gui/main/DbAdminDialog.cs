/*
 * Runs administrative operations on one of the two databases named in the stored settings, using
 * an administrator login typed into the dialog. The backup, restore, compact and delete buttons
 * pass a DbAdminUtils method of the DbOperation shape to RunDbOperation. RunDbOperation checks the
 * login, closes the program's session factory for the chosen database except on backup, runs the
 * operation and reopens the factory. A separate path loads a custom updater from a chosen DLL and
 * runs its updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db;
using belvitor.db.config;
using belvitor.db.providers;
using belvitor.gui.custom.updater;
using belvitor.gui.db.config;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Database administration: backup, restore, compact and repair, delete of DMSDATA/DMSREPO of the current settings
	/// with the database administrator's login, and the run of a custom updater file on the databases
	/// </summary>
	internal class DbAdminDialog : Form
	{
		/// <summary>
		/// Shape shared by the DbAdminUtils operations the buttons pass in.
		/// </summary>
		private delegate void DbOperation(DatabaseInfo dbInfo, DbAdminInfo dbaInfo, string sDbName);

		private DatabaseInfo dbInfo;

		private TextBox txtDbaUser;
		private TextBox txtDbaPassword;
		private ComboBox cmbDatabase;
		private Button btnBackup;
		private Button btnRestore;
		private Button btnCompact;
		private Button btnDelete;
		private TextBox txtUpdater;
		private Button btnBrowse;
		private Button btnRunUpdater;
		private Button btnClose;

		internal DbAdminDialog()
		{
			InitializeComponent();
			// The settings are read once here; later changes are not seen until the dialog is
			// opened again.
			this.dbInfo = DatabaseSettingsDialog.LoadDatabaseInfo();
			// Index 0 is DMSDATA and index 1 is DMSREPO; RunDbOperation relies on this order.
			this.cmbDatabase.Items.AddRange(new object[] { this.dbInfo.dbDmsData, this.dbInfo.dbDmsRepo });
			this.cmbDatabase.SelectedIndex = 0;
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblDbaUser = new Label();
			Label lblDbaPassword = new Label();
			Label lblDatabase = new Label();
			Label lblUpdater = new Label();
			this.txtDbaUser = new TextBox();
			this.txtDbaPassword = new TextBox();
			this.cmbDatabase = new ComboBox();
			this.btnBackup = new Button();
			this.btnRestore = new Button();
			this.btnCompact = new Button();
			this.btnDelete = new Button();
			this.txtUpdater = new TextBox();
			this.btnBrowse = new Button();
			this.btnRunUpdater = new Button();
			this.btnClose = new Button();

			lblDbaUser.Text = "Administrator:";
			lblDbaUser.Location = new Point(12, 15);
			lblDbaUser.Size = new Size(110, 20);
			this.txtDbaUser.Location = new Point(125, 12);
			this.txtDbaUser.Size = new Size(200, 21);
			lblDbaPassword.Text = "Password:";
			lblDbaPassword.Location = new Point(12, 43);
			lblDbaPassword.Size = new Size(110, 20);
			this.txtDbaPassword.Location = new Point(125, 40);
			this.txtDbaPassword.Size = new Size(200, 21);
			this.txtDbaPassword.UseSystemPasswordChar = true;
			lblDatabase.Text = "Database:";
			lblDatabase.Location = new Point(12, 71);
			lblDatabase.Size = new Size(110, 20);
			this.cmbDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDatabase.Location = new Point(125, 68);
			this.cmbDatabase.Size = new Size(200, 21);
			this.btnBackup.Text = "Backup";
			this.btnBackup.Location = new Point(12, 100);
			this.btnBackup.Size = new Size(100, 23);
			this.btnBackup.Click += delegate { RunDbOperation(DbAdminUtils.BackupDatabase); };
			this.btnRestore.Text = "Restore";
			this.btnRestore.Location = new Point(118, 100);
			this.btnRestore.Size = new Size(100, 23);
			this.btnRestore.Click += delegate { RunDbOperation(DbAdminUtils.RestoreDatabase); };
			this.btnCompact.Text = "Compact, repair";
			this.btnCompact.Location = new Point(224, 100);
			this.btnCompact.Size = new Size(100, 23);
			this.btnCompact.Click += delegate { RunDbOperation(DbAdminUtils.CompactAndRepairDatabase); };
			this.btnDelete.Text = "Delete";
			this.btnDelete.Location = new Point(330, 100);
			this.btnDelete.Size = new Size(100, 23);
			this.btnDelete.Click += delegate { if (Globals.AskAreYouSure()) RunDbOperation(DbAdminUtils.DeleteDatabase); };
			lblUpdater.Text = "Custom updater:";
			lblUpdater.Location = new Point(12, 143);
			lblUpdater.Size = new Size(110, 20);
			this.txtUpdater.Location = new Point(125, 140);
			this.txtUpdater.Size = new Size(240, 21);
			this.btnBrowse.Text = "...";
			this.btnBrowse.Location = new Point(370, 139);
			this.btnBrowse.Size = new Size(30, 23);
			this.btnBrowse.Click += new EventHandler(btnBrowse_Click);
			this.btnRunUpdater.Text = "Run";
			this.btnRunUpdater.Location = new Point(405, 139);
			this.btnRunUpdater.Size = new Size(50, 23);
			this.btnRunUpdater.Click += new EventHandler(btnRunUpdater_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(380, 180);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(467, 215);
			this.Controls.AddRange(new Control[] { lblDbaUser, this.txtDbaUser, lblDbaPassword, this.txtDbaPassword,
				lblDatabase, this.cmbDatabase, this.btnBackup, this.btnRestore, this.btnCompact, this.btnDelete,
				lblUpdater, this.txtUpdater, this.btnBrowse, this.btnRunUpdater, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Database administration";
		}
		#endregion

		#region Database operations
		/// <summary>
		/// The administrator's login, or null (and the refusal shown) when it is missing or may not be used
		/// </summary>
		private DbAdminInfo ReadDbaInfo()
		{
			string sUser = this.txtDbaUser.Text.Trim();
			if (sUser.Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("dbaUserMandatory"));
				return null;
			}
			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(this.dbInfo.dbProviderName);
			// Unless the provider allows it, the administrator login must differ, ignoring case,
			// from the program's own database user.
			if (!provider.CanUsernameMatchSysadmin() && sUser.Equals(this.dbInfo.dbUser, StringComparison.OrdinalIgnoreCase))
			{
				Globals.ShowMessage(LangUtils.GetResString("dbUserCannotBeDba"));
				return null;
			}
			DbAdminInfo dbaInfo = new DbAdminInfo();
			dbaInfo.dbaUserName = sUser;
			dbaInfo.dbaPassword = this.txtDbaPassword.Text;
			dbaInfo.dbaLanguage = string.Empty;
			return dbaInfo;
		}

		/// <summary>
		/// Runs the operation on the chosen database; the program's connection to it is closed meanwhile (but for a backup)
		/// </summary>
		private void RunDbOperation(DbOperation operation)
		{
			DbAdminInfo dbaInfo = ReadDbaInfo();
			if (dbaInfo == null)
				return;
			bool bData = this.cmbDatabase.SelectedIndex == 0;
			// Delegates for the same static method compare equal, so only a backup keeps the
			// connection open.
			bool bDisconnect = operation != new DbOperation(DbAdminUtils.BackupDatabase);
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Only the factory of the chosen database is closed.
				if (bDisconnect && bData)
					HibernateUtil.CloseDataFactory();
				else if (bDisconnect)
					HibernateUtil.CloseRepoFactory();
				operation(this.dbInfo, dbaInfo, (string)this.cmbDatabase.SelectedItem);
				Globals.ShowMessage(LangUtils.GetResString("dbOpSuccess"));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// Reopening runs whether the operation succeeded or failed, so the program regains its
			// connection either way.
			try
			{
				if (bDisconnect && bData)
					HibernateUtil.OpenDataFactory();
				else if (bDisconnect)
					HibernateUtil.OpenRepoFactory();
			}
			catch (Exception ex)
			{
				// The message names the database whose factory failed to reopen.
				Globals.ShowError(LangUtils.GetResString("dbConnectionFailed") + (bData ? " DMSDATA" : " DMSREPO"), ex);
			}
		}
		#endregion

		#region Custom updater
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "*.dll|*.dll";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				this.txtUpdater.Text = dlg.FileName;
		}

		/// <summary>
		/// Runs the updates of the custom updater that the chosen file holds
		/// </summary>
		private void btnRunUpdater_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// A null result means the file holds no custom updater.
				ICustomUpdater updater = CustomUpdaterFactory.GetCustomUpdater(this.txtUpdater.Text);
				if (updater == null)
				{
					Globals.ShowMessage("No custom updater in: " + this.txtUpdater.Text);
					return;
				}
				Globals.LogMessage("Running custom updater: " + updater.GetUpdaterName());
				CustomUpdaterFactory.ExecuteUpdates(this.txtUpdater.Text, updater.GetUpdatesList(), null);
				Globals.ShowMessage(LangUtils.GetResString("updaterFinished"));
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				// Also runs after the early return above, so the wait cursor never stays on.
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
	}
}
