/*
 * Edits the client's start screen and HTTP proxy, plus three company-wide flags that only a
 * permissions-controlling user may change. The constructor loads the current values into the
 * controls. Pressing OK writes them back and closes the dialog only if every write succeeds; on an
 * exception the error is shown and the dialog stays open. The shared flags are written only when
 * their group box is enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.settings
{
	/// <summary>
	/// Options: the start screen and the HTTP proxy of this client; the company-wide settings for a user who controls permissions
	/// </summary>
	internal class OptionsDialog : Form
	{
		private ComboBox cmbStartup;
		private TextBox txtProxy;
		private GroupBox grpShared;
		private CheckBox chkDocHasPagesHistory;
		private CheckBox chkShowProcessWorkers;
		private CheckBox chkShowDocumentParents;
		private Button btnOK;
		private Button btnCancel;

		internal OptionsDialog()
		{
			InitializeComponent();
			// The cast on saving requires these items to be StartupTypeData objects.
			this.cmbStartup.Items.AddRange(StartupUtils.GetStartupTypes().ToArray());
			// FindStringExact returns -1 when the stored screen's name is not among the items,
			// leaving no selection, so saving then keeps the stored start screen.
			this.cmbStartup.SelectedIndex = this.cmbStartup.FindStringExact(StartupUtils.GetStartupTypeName(AppSettings.StartupScreen));
			this.txtProxy.Text = AppSettings.HttpProxyUri;
			this.chkDocHasPagesHistory.Checked = SharedSettings.GetSharedSettingBool("docHasPagesHistory", false);
			this.chkShowProcessWorkers.Checked = SharedSettings.GetSharedSettingBool("showProcessWorkers", false);
			this.chkShowDocumentParents.Checked = SharedSettings.GetSharedSettingBool("showDocumentParents", false);
			// Disabling the group blocks editing and also stops the shared flags being written on
			// OK.
			this.grpShared.Enabled = Permissions.IsControlPermissionsUser();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			Label lblStartup = new Label();
			Label lblProxy = new Label();
			this.cmbStartup = new ComboBox();
			this.txtProxy = new TextBox();
			this.grpShared = new GroupBox();
			this.chkDocHasPagesHistory = new CheckBox();
			this.chkShowProcessWorkers = new CheckBox();
			this.chkShowDocumentParents = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			lblStartup.Text = "Start screen:";
			lblStartup.Location = new Point(12, 15);
			lblStartup.Size = new Size(110, 20);
			this.cmbStartup.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbStartup.Location = new Point(125, 12);
			this.cmbStartup.Size = new Size(220, 21);
			lblProxy.Text = "HTTP proxy:";
			lblProxy.Location = new Point(12, 43);
			lblProxy.Size = new Size(110, 20);
			this.txtProxy.Location = new Point(125, 40);
			this.txtProxy.Size = new Size(220, 21);
			this.chkDocHasPagesHistory.Text = "Keep the pages of each document version";
			this.chkDocHasPagesHistory.Location = new Point(10, 20);
			this.chkDocHasPagesHistory.Size = new Size(310, 20);
			this.chkShowProcessWorkers.Text = "Show the workers of processes";
			this.chkShowProcessWorkers.Location = new Point(10, 44);
			this.chkShowProcessWorkers.Size = new Size(310, 20);
			this.chkShowDocumentParents.Text = "Show where documents are filed";
			this.chkShowDocumentParents.Location = new Point(10, 68);
			this.chkShowDocumentParents.Size = new Size(310, 20);
			this.grpShared.Text = "Company-wide";
			this.grpShared.Location = new Point(12, 72);
			this.grpShared.Size = new Size(333, 96);
			this.grpShared.Controls.AddRange(new Control[] { this.chkDocHasPagesHistory, this.chkShowProcessWorkers, this.chkShowDocumentParents });
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(189, 180);
			this.btnOK.Click += new EventHandler(btnOK_Click);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Location = new Point(270, 180);
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(357, 215);
			this.Controls.AddRange(new Control[] { lblStartup, this.cmbStartup, lblProxy, this.txtProxy, this.grpShared, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.cmbStartup.SelectedItem != null)
					AppSettings.StartupScreen = ((StartupTypeData)this.cmbStartup.SelectedItem).StupTypeID;
				// Trimmed, so a blank entry is stored as an empty string.
				AppSettings.HttpProxyUri = this.txtProxy.Text.Trim();
				if (this.grpShared.Enabled)
				{
					SharedSettings.SetSharedSettingBool("docHasPagesHistory", this.chkDocHasPagesHistory.Checked);
					SharedSettings.SetSharedSettingBool("showProcessWorkers", this.chkShowProcessWorkers.Checked);
					SharedSettings.SetSharedSettingBool("showDocumentParents", this.chkShowDocumentParents.Checked);
				}
				// Reached only after all writes succeed; if one throws, the values already written
				// stay saved.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
	}
}
