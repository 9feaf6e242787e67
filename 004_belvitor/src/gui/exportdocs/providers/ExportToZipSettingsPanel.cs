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
	internal class ExportToZipSettingsPanel : UserControl
	{
		private IExportDocsProvider provider;
		private Hashtable hmSettings;

		private Label lblFile;
		private TextBox txtFile;
		private Button btnBrowse;
		private Label lblPass;
		private TextBox txtPass;

		internal ExportToZipSettingsPanel(IExportDocsProvider provider, Hashtable hmSettings)
		{
			this.provider = provider;
			this.hmSettings = hmSettings;
			InitializeComponent();
			txtFile.Text = (string)hmSettings["exportToZipFile"];
			txtPass.Text = (string)hmSettings["exportToZipPass"];
		}

		private void txtFile_TextChanged(object sender, EventArgs e)
		{
			hmSettings["exportToZipFile"] = txtFile.Text.Trim();
		}

		private void txtPass_TextChanged(object sender, EventArgs e)
		{
			hmSettings["exportToZipPass"] = txtPass.Text;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = LangUtils.GetResString("chooseExportFileTitle");
			dlg.Filter = "ZIP (*.zip)|*.zip";
			dlg.FileName = txtFile.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtFile.Text = dlg.FileName;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblFile = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblPass = new System.Windows.Forms.Label();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.lblFile.Location = new System.Drawing.Point(0, 6);
			this.lblFile.Size = new System.Drawing.Size(90, 20);
			this.lblFile.Text = "ZIP file:";
			this.txtFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtFile.Location = new System.Drawing.Point(96, 3);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(264, 20);
			this.txtFile.TabIndex = 0;
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.Location = new System.Drawing.Point(366, 2);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(30, 22);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			this.lblPass.Location = new System.Drawing.Point(0, 33);
			this.lblPass.Size = new System.Drawing.Size(90, 20);
			this.lblPass.Text = "Password:";
			this.txtPass.Location = new System.Drawing.Point(96, 30);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(160, 20);
			this.txtPass.TabIndex = 2;
			this.txtPass.TextChanged += new System.EventHandler(this.txtPass_TextChanged);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.txtPass);
			this.Name = "ExportToZipSettingsPanel";
			this.Size = new System.Drawing.Size(400, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
