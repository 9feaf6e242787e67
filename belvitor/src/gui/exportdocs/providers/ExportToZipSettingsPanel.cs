/*
 * Zip-file variant of the export path panel: the file path is kept under "exportToZipFile" and is
 * chosen with a save dialog. An extra password box writes its text, untrimmed, to
 * "exportToZipPass" on every change.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.gui.exportdocs;
using belvitor.gui.tools;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Settings of the export to a zip file: the file ("exportToZipFile") and its password ("exportToZipPass").
	/// </summary>
	internal class ExportToZipSettingsPanel : BaseExportSettingsPanel
	{
		private Label lblPass;
		private TextBox txtPass;

		internal ExportToZipSettingsPanel(IExportDocsProvider provider, Hashtable hmSettings)
			: base(provider, hmSettings, "exportToZipFile", "ZIP file:")
		{
			// Runs after the base constructor has built the path controls and adds the password
			// row beneath them.
			InitializeComponent();
			txtPass.Text = (string)hmSettings["exportToZipPass"];
		}

		private void txtPass_TextChanged(object sender, EventArgs e)
		{
			hmSettings["exportToZipPass"] = txtPass.Text;
		}

		protected override string BrowsePath(string sPath)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = LangUtils.GetResString("chooseExportFileTitle");
			dlg.Filter = "ZIP (*.zip)|*.zip";
			dlg.FileName = sPath;
			return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblPass = new System.Windows.Forms.Label();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.lblPass.Location = new System.Drawing.Point(0, 33);
			this.lblPass.Size = new System.Drawing.Size(90, 20);
			this.lblPass.Text = "Password:";
			this.txtPass.Location = new System.Drawing.Point(96, 30);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(160, 20);
			this.txtPass.TabIndex = 2;
			this.txtPass.TextChanged += new System.EventHandler(this.txtPass_TextChanged);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.txtPass);
			this.Name = "ExportToZipSettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
