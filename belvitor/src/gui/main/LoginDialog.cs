/*
 * Modal login dialog that checks a user name and password against the stored hash and, on success,
 * records the user's id in Globals and closes with OK. Login does the checks and returns a
 * resource key on failure. btnOK_Click turns that key into localized text in the red label and
 * keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Login of a BelviTor user: sets Globals.loggedUserID
	/// </summary>
	internal class LoginDialog : Form
	{
		private TextBox txtUsername;
		private TextBox txtPassword;
		private Label lblError;
		private Button btnOK;
		private Button btnCancel;

		internal LoginDialog()
		{
			InitializeComponent();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblUsername = new Label();
			Label lblPassword = new Label();
			this.txtUsername = new TextBox();
			this.txtPassword = new TextBox();
			this.lblError = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			lblUsername.Text = "User name:";
			lblUsername.Location = new Point(12, 15);
			lblUsername.Size = new Size(90, 20);
			this.txtUsername.Location = new Point(105, 12);
			this.txtUsername.Size = new Size(180, 21);
			lblPassword.Text = "Password:";
			lblPassword.Location = new Point(12, 43);
			lblPassword.Size = new Size(90, 20);
			this.txtPassword.Location = new Point(105, 40);
			this.txtPassword.Size = new Size(180, 21);
			this.txtPassword.UseSystemPasswordChar = true;
			this.lblError.ForeColor = Color.Red;
			this.lblError.Location = new Point(12, 68);
			this.lblError.Size = new Size(273, 20);
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(129, 92);
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(210, 92);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(297, 127);
			this.Controls.AddRange(new Control[] { lblUsername, this.txtUsername, lblPassword, this.txtPassword,
				this.lblError, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "BelviTor";
		}
		#endregion

		/// <summary>
		/// Password hash as stored in User.usPassword: Base64 of the SHA-1 of the UTF-8 password
		/// </summary>
		internal static string HashPassword(string sPassword)
		{
			// The SHA-1 digest is 20 bytes, so the result is always a 28-character Base64 string
			// that can be compared as text with the stored value.
			using (SHA1 sha = SHA1.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(sPassword)));
			}
		}

		/// <summary>
		/// Logs the user in; returns null, or the text key of the reason it failed
		/// </summary>
		internal static string Login(string sUsername, string sPassword)
		{
			// A blank or whitespace-only name fails before any database query. The password is not
			// trimmed, so spaces in it count.
			if (sUsername == null || sUsername.Trim().Length == 0)
				return "usernameMandatory";
			if (sPassword == null || sPassword.Length == 0)
				return "passwordMandatory";

			string sHash = UsersGroupsDAO.GetUserPassHash(sUsername.Trim());
			// An empty stored hash fails just like a mismatch. The comparison is ordinal and
			// case-sensitive.
			if (sHash.Length == 0 || !sHash.Equals(HashPassword(sPassword)))
				return "loginFailed";

			// The trimmed name is used for both lookups, while the log line keeps the name as
			// typed.
			Globals.loggedUserID = UsersGroupsDAO.GetUserID(sUsername.Trim());
			Globals.LogMessage("User logged in: " + sUsername + " (" + Globals.loggedUserID + ")");
			return null;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				string sError = Login(this.txtUsername.Text, this.txtPassword.Text);
				if (sError != null)
				{
					this.lblError.Text = LangUtils.GetResString(sError);
					return;
				}
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
	}
}
