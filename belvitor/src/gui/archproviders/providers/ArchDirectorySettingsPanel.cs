/*
 * Shows and checks the settings of a directory archive: a target folder picked by typing or
 * browsing, and an optional encryption password typed twice, with a choice to save it. The Encrypt
 * checkbox turns the password, confirm and save controls on or off. Callers are expected to call
 * isOK first, which throws with a localized message on bad input. GetSettings then returns the
 * values as strings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.archproviders.providers
{
	/// <summary>
	/// Settings of the directory archive provider: target directory, encryption password, save password
	/// </summary>
	internal class ArchDirectorySettingsPanel : UserControl
	{
		private Label lblDirectory;
		internal TextBox txtDirectory;
		private Button btnBrowse;
		internal CheckBox cbEncrypt;
		private Label lblPassword;
		internal TextBox txtPassword;
		private Label lblConfirm;
		internal TextBox txtConfirm;
		internal CheckBox cbSavePassword;

		internal ArchDirectorySettingsPanel()
		{
			InitializeComponent();
			// Runs the handler once by hand so the password controls start out matching the
			// checkbox. A new CheckBox is unchecked, so they start disabled.
			cbEncrypt_CheckedChanged(this, EventArgs.Empty);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblDirectory = new Label();
			this.txtDirectory = new TextBox();
			this.btnBrowse = new Button();
			this.cbEncrypt = new CheckBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.lblConfirm = new Label();
			this.txtConfirm = new TextBox();
			this.cbSavePassword = new CheckBox();
			this.SuspendLayout();
			this.lblDirectory.Location = new Point(3, 6);
			this.lblDirectory.Size = new Size(100, 20);
			this.lblDirectory.Text = "Directory:";
			this.txtDirectory.Location = new Point(106, 3);
			this.txtDirectory.Size = new Size(250, 20);
			this.txtDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtDirectory.Name = "txtDirectory";
			this.btnBrowse.Location = new Point(362, 2);
			this.btnBrowse.Size = new Size(30, 22);
			this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			this.cbEncrypt.Location = new Point(6, 30);
			this.cbEncrypt.Size = new Size(250, 20);
			this.cbEncrypt.Text = "Encrypt the archive";
			this.cbEncrypt.Name = "cbEncrypt";
			this.cbEncrypt.CheckedChanged += new EventHandler(this.cbEncrypt_CheckedChanged);
			this.lblPassword.Location = new Point(3, 57);
			this.lblPassword.Size = new Size(100, 20);
			this.lblPassword.Text = "Password:";
			this.txtPassword.Location = new Point(106, 54);
			this.txtPassword.Size = new Size(150, 20);
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtPassword.Name = "txtPassword";
			this.lblConfirm.Location = new Point(3, 83);
			this.lblConfirm.Size = new Size(100, 20);
			this.lblConfirm.Text = "Confirm:";
			this.txtConfirm.Location = new Point(106, 80);
			this.txtConfirm.Size = new Size(150, 20);
			this.txtConfirm.UseSystemPasswordChar = true;
			this.txtConfirm.Name = "txtConfirm";
			this.cbSavePassword.Location = new Point(6, 106);
			this.cbSavePassword.Size = new Size(250, 20);
			this.cbSavePassword.Text = "Save the password";
			this.cbSavePassword.Name = "cbSavePassword";
			this.Controls.AddRange(new Control[] { this.lblDirectory, this.txtDirectory, this.btnBrowse, this.cbEncrypt,
				this.lblPassword, this.txtPassword, this.lblConfirm, this.txtConfirm, this.cbSavePassword });
			this.Name = "ArchDirectorySettingsPanel";
			this.Size = new Size(395, 130);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Events
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.Description = LangUtils.GetResString("chooseArchDirectory");
				// Opens the browser at the folder already typed, so a path in the box becomes the
				// starting point.
				dlg.SelectedPath = txtDirectory.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					txtDirectory.Text = dlg.SelectedPath;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbEncrypt_CheckedChanged(object sender, EventArgs e)
		{
			txtPassword.Enabled = cbEncrypt.Checked;
			txtConfirm.Enabled = cbEncrypt.Checked;
			cbSavePassword.Enabled = cbEncrypt.Checked;
		}
		#endregion

		#region Settings
		/// <summary>
		/// Throws with the user's message when the settings cannot be used
		/// </summary>
		internal bool isOK()
		{
			// The trimmed text must be non-empty and must name an existing directory; a path that
			// does not exist fails the same way as an empty one.
			if (txtDirectory.Text.Trim().Length == 0 || !Directory.Exists(txtDirectory.Text.Trim()))
			{
				throw new Exception(LangUtils.GetResString("archDirMandatory"));
			}
			if (cbEncrypt.Checked)
			{
				// The password is not trimmed, so a password of only spaces passes this check.
				if (txtPassword.Text.Length == 0)
				{
					throw new Exception(LangUtils.GetResString("archPassMissing"));
				}
				// string.Equals is an ordinal, case-sensitive match, so "Abc" and "abc" are
				// rejected as different.
				if (!txtPassword.Text.Equals(txtConfirm.Text))
				{
					throw new Exception(LangUtils.GetResString("passwordNotMatching"));
				}
			}
			// Returns true on every path that gets here; each failure ends in an exception instead
			// of false.
			return true;
		}

		/// <summary>
		/// Settings as strings under ArchProviderDirectoryConstants keys (the password is saved only with encryption)
		/// </summary>
		internal Hashtable GetSettings()
		{
			Hashtable htSettings = new Hashtable();
			htSettings[ArchProviderDirectoryConstants.DIRECTORY] = txtDirectory.Text.Trim();
			// The password is stored whenever encryption is on, whatever the save box says;
			// SAVE_PASS below carries that choice separately.
			htSettings[ArchProviderDirectoryConstants.PASSWORD] = cbEncrypt.Checked ? txtPassword.Text : "";
			htSettings[ArchProviderDirectoryConstants.ENCRYPTED] = cbEncrypt.Checked ? bool.TrueString : bool.FalseString;
			// Booleans are stored as bool.TrueString/FalseString ("True"/"False"). SAVE_PASS can
			// be "True" only when encryption is also on.
			htSettings[ArchProviderDirectoryConstants.SAVE_PASS] = (cbEncrypt.Checked && cbSavePassword.Checked) ? bool.TrueString : bool.FalseString;
			return htSettings;
		}
		#endregion
	}
}
