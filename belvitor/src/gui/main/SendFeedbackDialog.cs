/*
 * Dialog that collects a name, e-mail and message about an error. On Send, it saves the name and
 * e-mail to the settings for next time, writes the report with the exception's text to the log,
 * and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Feedback for MELREMEX about an error. The vendor's feedback service is not part of this program,
	/// so the report is written to the log and never claimed as sent.
	/// </summary>
	internal class SendFeedbackDialog : Form
	{
		private TextBox txtName;
		private TextBox txtContact;
		private TextBox txtMessage;
		private Button btnSend;
		private Button btnCancel;
		private Exception exError;

		internal SendFeedbackDialog(string sContact, string sMessage, Exception ex)
		{
			InitializeComponent();
			this.exError = ex;
			this.txtName.Text = AppSettings.FeedbackName;
			// A passed contact wins over the saved e-mail, and an empty message is replaced by the
			// default error text.
			this.txtContact.Text = (sContact != null && sContact.Length > 0) ? sContact : AppSettings.FeedbackEmail;
			this.txtMessage.Text = sMessage != null && sMessage.Length > 0 ? sMessage : LangUtils.GetResString("errDefErrorMessage");
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblName = new Label();
			Label lblContact = new Label();
			this.txtName = new TextBox();
			this.txtContact = new TextBox();
			this.txtMessage = new TextBox();
			this.btnSend = new Button();
			this.btnCancel = new Button();

			lblName.Text = "Name:";
			lblName.Location = new Point(12, 15);
			lblName.Size = new Size(80, 20);
			this.txtName.Location = new Point(95, 12);
			this.txtName.Size = new Size(300, 21);
			lblContact.Text = "E-mail:";
			lblContact.Location = new Point(12, 43);
			lblContact.Size = new Size(80, 20);
			this.txtContact.Location = new Point(95, 40);
			this.txtContact.Size = new Size(300, 21);
			this.txtMessage.Multiline = true;
			this.txtMessage.ScrollBars = ScrollBars.Vertical;
			this.txtMessage.Location = new Point(12, 70);
			this.txtMessage.Size = new Size(383, 150);
			this.btnSend.Text = "&Send";
			this.btnSend.Location = new Point(239, 230);
			this.btnSend.Click += new EventHandler(btnSend_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(320, 230);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(407, 265);
			this.Controls.AddRange(new Control[] { lblName, this.txtName, lblContact, this.txtContact, this.txtMessage,
				this.btnSend, this.btnCancel });
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "BelviTor";
		}
		#endregion

		private void btnSend_Click(object sender, EventArgs e)
		{
			AppSettings.FeedbackName = this.txtName.Text;
			AppSettings.FeedbackEmail = this.txtContact.Text;
			// The exception, when given, is appended on a new line as its full ToString text,
			// stack trace included.
			Globals.LogMessage("Feedback from " + this.txtName.Text + " <" + this.txtContact.Text + ">: " + this.txtMessage.Text +
				(exError != null ? "\n" + exError.ToString() : string.Empty));
			this.DialogResult = DialogResult.OK;
		}
	}
}
