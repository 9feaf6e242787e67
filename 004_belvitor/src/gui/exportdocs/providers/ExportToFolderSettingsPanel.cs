using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.gui.exportdocs;
using belvitor.gui.tools;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Settings of the export to a folder: the root folder ("exportToFolder").
	/// </summary>
	internal class ExportToFolderSettingsPanel : UserControl
	{
		private IExportDocsProvider provider;
		private Hashtable hmSettings;

		private Label lblFolder;
		private TextBox txtFolder;
		private Button btnBrowse;

		internal ExportToFolderSettingsPanel(IExportDocsProvider provider, Hashtable hmSettings)
		{
			this.provider = provider;
			this.hmSettings = hmSettings;
			InitializeComponent();
			txtFolder.Text = (string)hmSettings["exportToFolder"];
		}

		private void txtFolder_TextChanged(object sender, EventArgs e)
		{
			hmSettings["exportToFolder"] = txtFolder.Text.Trim();
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = txtFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtFolder.Text = dlg.SelectedPath;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblFolder = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblFolder.Location = new System.Drawing.Point(0, 6);
			this.lblFolder.Size = new System.Drawing.Size(90, 20);
			this.lblFolder.Text = "Folder:";
			this.txtFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtFolder.Location = new System.Drawing.Point(96, 3);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(264, 20);
			this.txtFolder.TabIndex = 0;
			this.txtFolder.TextChanged += new System.EventHandler(this.txtFolder_TextChanged);
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.Location = new System.Drawing.Point(366, 2);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(30, 22);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			this.Controls.Add(this.lblFolder);
			this.Controls.Add(this.txtFolder);
			this.Controls.Add(this.btnBrowse);
			this.Name = "ExportToFolderSettingsPanel";
			this.Size = new System.Drawing.Size(400, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
