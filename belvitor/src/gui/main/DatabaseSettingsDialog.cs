/*
 * Edits database connection settings through a form, and also holds static helpers that load and
 * save the same fields as named client settings. The constructor fills the controls from the given
 * DatabaseInfo. ReadFields checks them and writes them back: Test uses a scratch object, while OK
 * writes into the dialog's own object, which DbInfo returns. LoadDatabaseInfo and SaveDatabaseInfo
 * use the same setting keys, and both derive dbUseSpecPort from whether a port is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db;
using belvitor.db.config;
using belvitor.db.providers;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Database settings: provider, server, port, user, password, DMSDATA and DMSREPO names, connection test.
	/// The settings are kept in the client settings.
	/// </summary>
	internal class DatabaseSettingsDialog : Form
	{
		/// <summary>
		/// The object that OK fills and DbInfo returns.
		/// </summary>
		private DatabaseInfo dbInfo;

		private ComboBox cmbProvider;
		private TextBox txtServer;
		private TextBox txtPort;
		private TextBox txtUser;
		private TextBox txtPassword;
		private TextBox txtDmsData;
		private TextBox txtDmsRepo;
		private CheckBox chkAskCreate;
		private Button btnTest;
		private Button btnOK;
		private Button btnCancel;

		internal DatabaseSettingsDialog(DatabaseInfo dbInfo)
		{
			this.dbInfo = dbInfo;
			InitializeComponent();

			// The items are provider name strings; if the stored name is not in the list, nothing
			// is selected and ReadFields reports the provider as missing.
			this.cmbProvider.Items.AddRange(DatabaseProviderFactory.GetDatabaseProviderList().ToArray());
			this.cmbProvider.SelectedItem = dbInfo.dbProviderName;
			this.txtServer.Text = dbInfo.dbServer;
			this.txtPort.Text = dbInfo.dbPort;
			this.txtUser.Text = dbInfo.dbUser;
			this.txtPassword.Text = dbInfo.dbPass;
			this.txtDmsData.Text = dbInfo.dbDmsData;
			this.txtDmsRepo.Text = dbInfo.dbDmsRepo;
			this.chkAskCreate.Checked = dbInfo.dbAskAutoCreateDb;
		}

		internal DatabaseInfo DbInfo
		{
			get { return dbInfo; }
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.cmbProvider = new ComboBox();
			this.txtServer = new TextBox();
			this.txtPort = new TextBox();
			this.txtUser = new TextBox();
			this.txtPassword = new TextBox();
			this.txtDmsData = new TextBox();
			this.txtDmsRepo = new TextBox();
			this.chkAskCreate = new CheckBox();
			this.btnTest = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			string[] asLabels = { "Provider:", "Server:", "Port:", "User:", "Password:", "Data database:", "Repository database:" };
			Control[] aEdits = { cmbProvider, txtServer, txtPort, txtUser, txtPassword, txtDmsData, txtDmsRepo };
			for (int i = 0; i < aEdits.Length; i++)
			{
				Label lbl = new Label();
				lbl.Text = asLabels[i];
				lbl.Location = new Point(12, 15 + i * 28);
				lbl.Size = new Size(130, 20);
				aEdits[i].Location = new Point(145, 12 + i * 28);
				aEdits[i].Size = new Size(230, 21);
				this.Controls.Add(lbl);
				this.Controls.Add(aEdits[i]);
			}
			this.cmbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtPassword.UseSystemPasswordChar = true;

			this.chkAskCreate.Text = "Ask before creating missing databases";
			this.chkAskCreate.Location = new Point(145, 208);
			this.chkAskCreate.Size = new Size(240, 20);

			this.btnTest.Text = "&Test";
			this.btnTest.Location = new Point(12, 240);
			this.btnTest.Click += new EventHandler(btnTest_Click);
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(219, 240);
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(300, 240);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(397, 275);
			this.Controls.AddRange(new Control[] { this.chkAskCreate, this.btnTest, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Database settings";
		}
		#endregion

		#region Settings store
		internal static bool IsDatabaseInfoStored()
		{
			// Settings count as stored once a non-empty provider name exists.
			return ClientSettings.GetClientSetting("dbProvider", string.Empty).Length > 0;
		}

		internal static DatabaseInfo LoadDatabaseInfo()
		{
			DatabaseInfo info = new DatabaseInfo();
			// Each missing setting falls back to the value a new DatabaseInfo holds.
			info.dbProviderName = ClientSettings.GetClientSetting("dbProvider", info.dbProviderName);
			info.dbServer = ClientSettings.GetClientSetting("dbServer", info.dbServer);
			info.dbPort = ClientSettings.GetClientSetting("dbPort", info.dbPort);
			info.dbUser = ClientSettings.GetClientSetting("dbUser", info.dbUser);
			info.dbPass = ClientSettings.GetClientSetting("dbPass", info.dbPass);
			info.dbDmsData = ClientSettings.GetClientSetting("dbDmsData", info.dbDmsData);
			info.dbDmsRepo = ClientSettings.GetClientSetting("dbDmsRepo", info.dbDmsRepo);
			// Not stored; derived from the port the same way as in ReadFields, so an empty port
			// means the default one.
			info.dbUseSpecPort = info.dbPort.Length > 0;
			// A missing setting defaults to 1, so asking is on by default; both ask flags start
			// equal.
			info.dbAskAutoCreateDb = ClientSettings.GetClientSettingInt("dbAskCreate", 1) != 0;
			info.dbAskCreateDb = info.dbAskAutoCreateDb;
			return info;
		}

		internal static void SaveDatabaseInfo(DatabaseInfo info)
		{
			ClientSettings.SetClientSetting("dbProvider", info.dbProviderName);
			ClientSettings.SetClientSetting("dbServer", info.dbServer);
			ClientSettings.SetClientSetting("dbPort", info.dbPort);
			ClientSettings.SetClientSetting("dbUser", info.dbUser);
			ClientSettings.SetClientSetting("dbPass", info.dbPass);
			ClientSettings.SetClientSetting("dbDmsData", info.dbDmsData);
			ClientSettings.SetClientSetting("dbDmsRepo", info.dbDmsRepo);
			// The bool is stored as 1 or 0 and read back with != 0.
			ClientSettings.SetClientSettingInt("dbAskCreate", info.dbAskAutoCreateDb ? 1 : 0);
			ClientSettings.SaveSettings();
		}
		#endregion

		#region Validation and events
		/// <summary>
		/// Reads the fields into a DatabaseInfo; returns the text key of the first invalid field, or null
		/// </summary>
		internal string ReadFields(DatabaseInfo info)
		{
			// Null when nothing is selected.
			string sProvider = this.cmbProvider.SelectedItem as string;
			if (sProvider == null)
				return "dbProviderMandatory";
			if (this.txtServer.Text.Trim().Length == 0)
				return "dbServerMandatory";
			if (this.txtUser.Text.Trim().Length == 0)
				return "dbUserMandatory";
			if (this.txtDmsData.Text.Trim().Length == 0)
				return "dbDmsDataMandatory";
			if (this.txtDmsRepo.Text.Trim().Length == 0)
				return "dbDmsRepoMandatory";
			// The two database names must differ, ignoring case: "Dms" and "DMS" are rejected.
			if (this.txtDmsData.Text.Trim().Equals(this.txtDmsRepo.Text.Trim(), StringComparison.OrdinalIgnoreCase))
				return "dbDataRepoDuplicate";
			IDatabaseProvider provider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(sProvider);
			// Unless the provider allows it, the login may not equal the provider's sysadmin name,
			// ignoring case.
			if (!provider.CanUsernameMatchSysadmin() &&
				this.txtUser.Text.Trim().Equals(provider.GetSysadminUsername(), StringComparison.OrdinalIgnoreCase))
				return "dbUserCannotBeDba";

			// Fields are written only after every check has passed, so a failed check leaves info
			// untouched; the order of the checks decides which message appears.
			info.dbProviderName = sProvider;
			info.dbServer = this.txtServer.Text.Trim();
			info.dbPort = this.txtPort.Text.Trim();
			info.dbUseSpecPort = info.dbPort.Length > 0;
			info.dbUser = this.txtUser.Text.Trim();
			// The password is not trimmed, so spaces in it are kept.
			info.dbPass = this.txtPassword.Text;
			info.dbDmsData = this.txtDmsData.Text.Trim();
			info.dbDmsRepo = this.txtDmsRepo.Text.Trim();
			info.dbAskAutoCreateDb = this.chkAskCreate.Checked;
			info.dbAskCreateDb = this.chkAskCreate.Checked;
			return null;
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			// Test uses a scratch object, so the dialog's dbInfo stays unchanged until OK.
			DatabaseInfo info = new DatabaseInfo();
			string sError = ReadFields(info);
			if (sError != null)
			{
				Globals.ShowMessage(LangUtils.GetResString(sError));
				return;
			}

			Exception ex;
			if (DbAdminUtils.TestDatabaseConnection(info, false, out ex))
				Globals.ShowMessage(LangUtils.GetResString("dbConnectionSucceeded"));
			else
				Globals.ShowError(LangUtils.GetResString("dbConnectionFailed"), ex);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string sError = ReadFields(dbInfo);
			if (sError != null)
			{
				Globals.ShowMessage(LangUtils.GetResString(sError));
				return;
			}
			// Set only after the fields pass, which closes the dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
