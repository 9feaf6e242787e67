/*
 * Asks for an archive password in a masked text box. The constructor builds all controls itself.
 * OK closes the dialog with DialogResult.OK only when some text was entered; an empty box shows a
 * message and keeps the dialog open. Cancel or Escape closes it with DialogResult.Cancel. After
 * OK, the caller reads the Password property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Asks for the password of an archive
	/// </summary>
	internal class EnterPasswordDialog : Form
	{
		private TextBox txtPassword;
		private Button btnOK;
		private Button btnCancel;

		internal EnterPasswordDialog()
		{
			Label lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			lblPassword.Text = LangUtils.GetResString("enter_arch_pass");
			lblPassword.Location = new Point(12, 12);
			lblPassword.Size = new Size(273, 20);
			this.txtPassword.Location = new Point(12, 35);
			this.txtPassword.Size = new Size(273, 21);
			// Shows the system mask character instead of the typed text.
			this.txtPassword.UseSystemPasswordChar = true;
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(129, 65);
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(210, 65);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(297, 100);
			this.Controls.AddRange(new Control[] { lblPassword, this.txtPassword, this.btnOK, this.btnCancel });
			// Enter also runs btnOK_Click, so the empty-password check applies to it; Escape acts
			// as Cancel.
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "BelviTor";
		}

		internal string Password
		{
			// Returned as typed, without trimming, so spaces count as part of the password.
			get { return this.txtPassword.Text; }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Only an empty box is refused; a password of spaces passes.
			if (this.txtPassword.Text.Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("archPassMissing"));
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
