/*
 * Lets the logged-in user set a new password. OK rejects an empty password or a confirmation that
 * differs. It then stores the hashed password on the user's record with a modification stamp and
 * saves it. It rebuilds the user cache and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.security
{
	/// <summary>
	/// The logged-in user changes his own password
	/// </summary>
	internal class ChangePasswordDialog : Form
	{
		private TextBox txtPassword;
		private TextBox txtConfirm;

		internal ChangePasswordDialog()
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (txtPassword.Text.Length == 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("passwordMandatory"));
					return;
				}
				if (txtPassword.Text != txtConfirm.Text)
				{
					Globals.ShowMessage(LangUtils.GetResString("passwordNotMatching"));
					return;
				}

				// The record is read from the database, not the cache. After the save the user
				// cache is rebuilt, so cached user data carries the new hash.
				User us = (User)BaseDAO.GetDataByID(typeof(User), Globals.loggedUserID);
				us.usPassword = LoginDialog.HashPassword(txtPassword.Text);
				TableUtils.SetUserTimestamp(us, "usModified", "usModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(us);
				CacheDAO.InitCaches(CacheLoadType.USERS);
				Globals.ShowMessage(LangUtils.GetResString("userPassChanged"));
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblPassword = new Label();
			Label lblConfirm = new Label();
			this.txtPassword = new TextBox();
			this.txtConfirm = new TextBox();
			Button btnOK = new Button();
			Button btnCancel = new Button();

			lblPassword.Text = "New password:";
			lblPassword.Location = new Point(12, 15);
			lblPassword.Size = new Size(110, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Location = new Point(125, 12);
			this.txtPassword.Size = new Size(160, 21);
			this.txtPassword.UseSystemPasswordChar = true;
			lblConfirm.Text = "Confirm password:";
			lblConfirm.Location = new Point(12, 43);
			lblConfirm.Size = new Size(110, 20);
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.Location = new Point(125, 40);
			this.txtConfirm.Size = new Size(160, 21);
			this.txtConfirm.UseSystemPasswordChar = true;
			btnOK.Text = "OK";
			btnOK.Location = new Point(129, 75);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "Cancel";
			btnCancel.Location = new Point(210, 75);
			btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(297, 110);
			this.Controls.AddRange(new Control[] { lblPassword, this.txtPassword, lblConfirm, this.txtConfirm, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Change password";
		}
		#endregion
	}
}
