/*
 * Asks the user for one line of text in a modal dialog and returns whether OK was chosen together
 * with the text. The static Show method fills the prompt, title, default text and validator, runs
 * the dialog, and reads the text back before the dialog is disposed. Each OK click goes through
 * the validator first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace belvitor.gui.components
{
	/// <summary>
	/// A small dialog that asks for one line of text. An optional validating handler can refuse the
	/// text: it sets Cancel and a Message, which is shown while the dialog stays open.
	/// </summary>
	internal class InputBox : Form
	{
		private Label lblPrompt;
		private TextBox txtInput;
		private Label lblError;
		private Button btnOK;
		private Button btnCancel;

		private InputBoxValidatingHandler validator;

		internal InputBox()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblPrompt = new Label();
			this.txtInput = new TextBox();
			this.lblError = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// lblPrompt
			this.lblPrompt.Location = new Point(12, 9);
			this.lblPrompt.Size = new Size(360, 36);
			this.lblPrompt.Name = "lblPrompt";
			// txtInput
			this.txtInput.Location = new Point(12, 48);
			this.txtInput.Size = new Size(360, 20);
			this.txtInput.Name = "txtInput";
			this.txtInput.TabIndex = 0;
			// lblError
			this.lblError.Location = new Point(12, 72);
			this.lblError.Size = new Size(360, 30);
			this.lblError.ForeColor = Color.Firebrick;
			this.lblError.Name = "lblError";
			// btnOK
			this.btnOK.Location = new Point(216, 106);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// btnCancel
			this.btnCancel.Location = new Point(297, 106);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			// InputBox
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(384, 141);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "InputBox";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// The OK button has no DialogResult of its own, so the dialog closes only when this
		/// handler sets DialogResult to OK. If the validator sets Cancel, its Message is shown in
		/// the error label, focus returns to the text box, and the dialog stays open. Enter reaches
		/// this handler through AcceptButton; Esc and the Cancel button close the dialog through
		/// CancelButton and DialogResult.Cancel.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (validator != null)
			{
				InputBoxValidatingArgs args = new InputBoxValidatingArgs();
				args.Text = txtInput.Text;
				validator(this, args);
				if (args.Cancel)
				{
					lblError.Text = args.Message;
					txtInput.Focus();
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>Asks for a text; OK is false when the user cancelled.</summary>
		internal static InputBoxResult Show(string sPrompt, string sTitle, string sDefault, InputBoxValidatingHandler validator)
		{
			using (InputBox dlg = new InputBox())
			{
				dlg.Text = sTitle;
				dlg.lblPrompt.Text = sPrompt;
				dlg.txtInput.Text = sDefault;
				dlg.validator = validator;
				InputBoxResult result = new InputBoxResult();
				result.OK = dlg.ShowDialog() == DialogResult.OK;
				// When the dialog is cancelled, the caller gets back the default text instead of
				// whatever was typed.
				result.Text = result.OK ? dlg.txtInput.Text : sDefault;
				return result;
			}
		}
	}
}
