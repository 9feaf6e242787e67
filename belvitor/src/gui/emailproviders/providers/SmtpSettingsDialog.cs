/*
 * Edits the SMTP settings held in a shared Hashtable. The constructor builds the controls and
 * loads the values; OK writes them back only if the sender and server are not blank. Flags are
 * stored as "t" or "f" strings and the port as text. The user name and password are encrypted with
 * the settings folder in use, and Cancel leaves the table untouched.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.tools;
using ClientSettings = belvitor.gui.settings.ClientSettings;

namespace belvitor.gui.emailproviders.providers
{
	/// <summary>
	/// Settings of the SMTP e-mail provider: sender, server, port, SSL and authentication.
	/// The user name and password are kept encrypted (SmtpEmailProvider decrypts them).
	/// </summary>
	internal class SmtpSettingsDialog : Form
	{
		#region fields
		private string sProviderShortName;
		private Hashtable hmSettings;

		private Label lblFrom;
		private TextBox txtFrom;
		private Label lblHost;
		private TextBox txtHost;
		private Label lblPort;
		private NumericUpDown numPort;
		private CheckBox cbUseSSL;
		private CheckBox cbAuthRequired;
		private Label lblUser;
		private TextBox txtUser;
		private Label lblPass;
		private TextBox txtPass;
		private Button btnOK;
		private Button btnCancel;
		#endregion

		internal SmtpSettingsDialog(string sProviderShortName, Hashtable hmSettings)
		{
			this.sProviderShortName = sProviderShortName;
			this.hmSettings = hmSettings;
			InitializeComponent();
			populateData();
		}

		#region data
		/// <summary>
		/// Picks the common or personal user folder according to where the client settings were
		/// loaded from; both Encrypt and Decrypt receive this folder.
		/// </summary>
		private static string GetAppDir()
		{
			return ClientSettings.IsLoadedFromCommonDir ? Globals.GetCommonUserDir() : Globals.GetPersonalUserDir();
		}

		private string GetSetting(string sKey)
		{
			return hmSettings[sKey] != null ? (string)hmSettings[sKey] : string.Empty;
		}

		private void populateData()
		{
			txtFrom.Text = GetSetting("mailFrom");
			txtHost.Text = GetSetting("smtpHost");
			int iPort;
			// A port that does not parse or lies outside 1–65535 falls back to 25, so "0" or
			// "70000" gives 25 and the value stays within the control's range.
			numPort.Value = int.TryParse(GetSetting("smtpPort"), out iPort) && iPort > 0 && iPort <= 65535 ? iPort : 25;
			cbUseSSL.Checked = StringUtils.StringToBool(GetSetting("useSSL"));
			cbAuthRequired.Checked = StringUtils.StringToBool(GetSetting("authRequired"));
			string sUser = GetSetting("authUser");
			string sPass = GetSetting("authPass");
			txtUser.Text = sUser.Length > 0 ? CryptoUtils.Decrypt(sUser, GetAppDir()) : string.Empty;
			txtPass.Text = sPass.Length > 0 ? CryptoUtils.Decrypt(sPass, GetAppDir()) : string.Empty;
			// Called directly so that the user and password boxes are enabled to match the loaded
			// checkbox state.
			cbAuthRequired_CheckedChanged(null, null);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (txtFrom.Text.Trim().Length == 0 || txtHost.Text.Trim().Length == 0)
				{
					// Shows one message for the first missing field, and the sender is checked
					// before the server.
					Globals.ShowMessage(LangUtils.GetResString(txtFrom.Text.Trim().Length == 0 ? "mailSmtpFromMandatory" : "mailSmtpHostMandatory"));
					return;
				}
				hmSettings["mailFrom"] = txtFrom.Text.Trim();
				hmSettings["smtpHost"] = txtHost.Text.Trim();
				hmSettings["smtpPort"] = ((int)numPort.Value).ToString();
				hmSettings["useSSL"] = cbUseSSL.Checked ? "t" : "f";
				hmSettings["authRequired"] = cbAuthRequired.Checked ? "t" : "f";
				string sAppDir = GetAppDir();
				// Credentials are stored only while authentication is required; otherwise, or when
				// a box is empty, an empty string is stored.
				hmSettings["authUser"] = cbAuthRequired.Checked && txtUser.Text.Length > 0 ? CryptoUtils.Encrypt(txtUser.Text, sAppDir) : string.Empty;
				hmSettings["authPass"] = cbAuthRequired.Checked && txtPass.Text.Length > 0 ? CryptoUtils.Encrypt(txtPass.Text, sAppDir) : string.Empty;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbAuthRequired_CheckedChanged(object sender, EventArgs e)
		{
			txtUser.Enabled = cbAuthRequired.Checked;
			txtPass.Enabled = cbAuthRequired.Checked;
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblFrom = new Label();
			this.txtFrom = new TextBox();
			this.lblHost = new Label();
			this.txtHost = new TextBox();
			this.lblPort = new Label();
			this.numPort = new NumericUpDown();
			this.cbUseSSL = new CheckBox();
			this.cbAuthRequired = new CheckBox();
			this.lblUser = new Label();
			this.txtUser = new TextBox();
			this.lblPass = new Label();
			this.txtPass = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			// labels
			this.lblFrom.Location = new Point(12, 15);
			this.lblFrom.Size = new Size(110, 20);
			this.lblFrom.Text = "From (e-mail):";
			this.lblHost.Location = new Point(12, 45);
			this.lblHost.Size = new Size(110, 20);
			this.lblHost.Text = "SMTP server:";
			this.lblPort.Location = new Point(12, 75);
			this.lblPort.Size = new Size(110, 20);
			this.lblPort.Text = "Port:";
			this.lblUser.Location = new Point(12, 165);
			this.lblUser.Size = new Size(110, 20);
			this.lblUser.Text = "User name:";
			this.lblPass.Location = new Point(12, 195);
			this.lblPass.Size = new Size(110, 20);
			this.lblPass.Text = "Password:";
			// txtFrom, txtHost, numPort
			this.txtFrom.Location = new Point(128, 12);
			this.txtFrom.Size = new Size(240, 20);
			this.txtFrom.Name = "txtFrom";
			this.txtHost.Location = new Point(128, 42);
			this.txtHost.Size = new Size(240, 20);
			this.txtHost.Name = "txtHost";
			this.numPort.Location = new Point(128, 72);
			this.numPort.Size = new Size(80, 20);
			this.numPort.Name = "numPort";
			this.numPort.Minimum = 1;
			this.numPort.Maximum = 65535;
			this.numPort.Value = 25;
			// cbUseSSL, cbAuthRequired
			this.cbUseSSL.Location = new Point(128, 100);
			this.cbUseSSL.Size = new Size(240, 22);
			this.cbUseSSL.Name = "cbUseSSL";
			this.cbUseSSL.Text = "Use SSL (STARTTLS)";
			this.cbAuthRequired.Location = new Point(128, 130);
			this.cbAuthRequired.Size = new Size(240, 22);
			this.cbAuthRequired.Name = "cbAuthRequired";
			this.cbAuthRequired.Text = "Server requires authentication";
			this.cbAuthRequired.CheckedChanged += new EventHandler(this.cbAuthRequired_CheckedChanged);
			// txtUser, txtPass
			this.txtUser.Location = new Point(128, 162);
			this.txtUser.Size = new Size(240, 20);
			this.txtUser.Name = "txtUser";
			this.txtPass.Location = new Point(128, 192);
			this.txtPass.Size = new Size(240, 20);
			this.txtPass.Name = "txtPass";
			this.txtPass.UseSystemPasswordChar = true;
			// btnOK, btnCancel
			this.btnOK.Location = new Point(212, 230);
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new Point(293, 230);
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			// SmtpSettingsDialog
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(384, 268);
			this.Controls.AddRange(new Control[] { this.lblFrom, this.txtFrom, this.lblHost, this.txtHost, this.lblPort, this.numPort,
				this.cbUseSSL, this.cbAuthRequired, this.lblUser, this.txtUser, this.lblPass, this.txtPass, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SmtpSettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "SMTP Server";
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
