/*
 * Base control for the settings of an export target. It shows a path box bound to one key of the
 * shared settings table and a browse button whose chooser the subclass supplies. Every edit of the
 * box writes the trimmed text back at once, so the table is always current and needs no separate
 * save step.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.gui.exportdocs;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Base of the export settings panels: the target path (a folder or a file) kept in the settings under sPathKey.
	/// </summary>
	internal abstract class BaseExportSettingsPanel : UserControl
	{
		private IExportDocsProvider provider;
		protected Hashtable hmSettings;
		private string sPathKey;

		private Label lblPath;
		private TextBox txtPath;
		private Button btnBrowse;

		protected BaseExportSettingsPanel(IExportDocsProvider provider, Hashtable hmSettings, string sPathKey, string sPathLabel)
		{
			this.provider = provider;
			this.hmSettings = hmSettings;
			this.sPathKey = sPathKey;
			InitializeComponent();
			lblPath.Text = sPathLabel;
			txtPath.Text = (string)hmSettings[sPathKey];
		}

		/// <summary>
		/// Lets the user choose the path; null when cancelled.
		/// </summary>
		protected abstract string BrowsePath(string sPath);

		private void txtPath_TextChanged(object sender, EventArgs e)
		{
			hmSettings[sPathKey] = txtPath.Text.Trim();
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// A null result means the chooser was cancelled, and the box keeps its text.
			string sPath = BrowsePath(txtPath.Text);
			if (sPath != null)
				txtPath.Text = sPath;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblPath.Location = new System.Drawing.Point(0, 6);
			this.lblPath.Size = new System.Drawing.Size(90, 20);
			this.txtPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtPath.Location = new System.Drawing.Point(96, 3);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(264, 20);
			this.txtPath.TabIndex = 0;
			this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.Location = new System.Drawing.Point(366, 2);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(30, 22);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.btnBrowse);
			this.Size = new System.Drawing.Size(400, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
