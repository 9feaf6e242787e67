/*
 * Exports an object's documents through a provider the user chooses. Selecting a provider builds a
 * new settings table with that provider's defaults and shows its settings panel. OK runs
 * ExportDocuments through RunAndClose, which gathers the documents into a tree of ExportDocsData
 * and starts the provider. It then walks the tree recursively, writing each folder's files to a
 * temporary directory and passing them to the provider along with the folder path. FinishExporting
 * runs after any successful start, even if a folder fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.gui.ds.docs;
using belvitor.gui.exportdocs;
using belvitor.gui.tools;

namespace belvitor.gui.printsend
{
	/// <summary>
	/// Exports the documents of an object (and of its children, one folder each) with an export provider.
	/// </summary>
	internal class ExportDocsDialog : BaseDocsDialog
	{
		/// <summary>
		/// The same table is handed to the provider's settings panel, so edits made in the panel
		/// reach the export.
		/// </summary>
		private Hashtable hmSettings = new Hashtable();
		private UserControl pnlSettings = null;

		private Label lblProvider;
		private ComboBox cmbProvider;
		private Panel pnlProvider;
		private CheckBox cbInclChildren;
		private CheckBox cbOutDocsOnly;
		private Button btnOK;
		private Button btnCancel;

		internal ExportDocsDialog(object oCaller) : base(oCaller)
		{
			InitializeComponent();
			Text = Text + ": " + CallerName;
			cmbProvider.Items.AddRange(ExportDocsFactory.GetAllExportDocsProviders().ToArray());
			// Setting index 0 raises SelectedIndexChanged, which loads the first provider's
			// defaults and panel.
			if (cmbProvider.Items.Count > 0)
				cmbProvider.SelectedIndex = 0;
		}

		private void cmbProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				IExportDocsProvider provider = ExportDocsFactory.GetExportDocsProvider((string)cmbProvider.SelectedItem);
				// A new table ensures settings from the previously selected provider do not carry
				// over.
				hmSettings = new Hashtable();
				provider.SetDefaultSettings(hmSettings, oCaller);
				pnlProvider.Controls.Clear();
				pnlSettings = provider.GetSettingsPanel(hmSettings);
				if (pnlSettings != null)
				{
					pnlSettings.Dock = DockStyle.Fill;
					pnlProvider.Controls.Add(pnlSettings);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (cmbProvider.SelectedItem == null)
				return;
			RunAndClose(delegate
			{
				IExportDocsProvider provider = ExportDocsFactory.GetExportDocsProvider((string)cmbProvider.SelectedItem);
				// Returns false when the provider declines to start; RunAndClose then leaves the
				// dialog open and shows no message.
				return ExportDocuments(provider, hmSettings, oCaller, cbInclChildren.Checked, cbOutDocsOnly.Checked, this);
			}, "docsExportCompleted");
		}

		#region export
		/// <summary>
		/// Exports the caller's documents: one folder per object (the caller's children in sub-folders).
		/// </summary>
		internal static bool ExportDocuments(IExportDocsProvider provider, Hashtable hmSettings, object oCaller,
			bool bInclChildren, bool bOutDocsOnly, Form frmCaller)
		{
			ExportDocsData docsData = new ExportDocsData();
			DocumentDS.GetCallerDocuments(oCaller, bInclChildren, bOutDocsOnly, docsData);
			// When the start is refused, nothing is exported and FinishExporting is not called.
			if (!provider.StartExporting(frmCaller, hmSettings))
				return false;
			try
			{
				ExportFolder(provider, docsData, new List<string>());
			}
			finally
			{
				provider.FinishExporting();
			}
			return true;
		}

		private static void ExportFolder(IExportDocsProvider provider, ExportDocsData docsData, List<string> alParentFolders)
		{
			// The path is copied so sibling folders do not see each other's names. Example: under
			// ["Case"], "Invoices" exports to ["Case","Invoices"] and "Letters" to
			// ["Case","Letters"]. A null or empty Folder adds no level.
			List<string> alFolders = new List<string>(alParentFolders);
			if (docsData.Folder != null && docsData.Folder.Length > 0)
				alFolders.Add(docsData.Folder);
			// Each folder gets its own temporary directory, which is deleted even if the provider
			// fails and before the sub-folders are processed.
			string sTmpDir = GetTempDir();
			try
			{
				provider.ExportDocuments(alFolders, GetDocumentFiles(docsData.Documents, sTmpDir));
			}
			finally
			{
				Directory.Delete(sTmpDir, true);
			}
			foreach (ExportDocsData subFolder in docsData.SubFolders)
				ExportFolder(provider, subFolder, alFolders);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblProvider = new System.Windows.Forms.Label();
			this.cmbProvider = new System.Windows.Forms.ComboBox();
			this.pnlProvider = new System.Windows.Forms.Panel();
			this.cbInclChildren = new System.Windows.Forms.CheckBox();
			this.cbOutDocsOnly = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblProvider.Location = new System.Drawing.Point(12, 15);
			this.lblProvider.Size = new System.Drawing.Size(90, 20);
			this.lblProvider.Text = "Export to:";
			this.cmbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProvider.Location = new System.Drawing.Point(108, 12);
			this.cmbProvider.Name = "cmbProvider";
			this.cmbProvider.Size = new System.Drawing.Size(300, 21);
			this.cmbProvider.TabIndex = 0;
			this.cmbProvider.SelectedIndexChanged += new System.EventHandler(this.cmbProvider_SelectedIndexChanged);
			this.pnlProvider.Location = new System.Drawing.Point(12, 42);
			this.pnlProvider.Name = "pnlProvider";
			this.pnlProvider.Size = new System.Drawing.Size(400, 80);
			this.pnlProvider.TabIndex = 1;
			this.cbInclChildren.Checked = true;
			this.cbInclChildren.Location = new System.Drawing.Point(12, 128);
			this.cbInclChildren.Name = "cbInclChildren";
			this.cbInclChildren.Size = new System.Drawing.Size(400, 20);
			this.cbInclChildren.TabIndex = 2;
			this.cbInclChildren.Text = "Include the documents of the sub-items";
			this.cbOutDocsOnly.Location = new System.Drawing.Point(12, 152);
			this.cbOutDocsOnly.Name = "cbOutDocsOnly";
			this.cbOutDocsOnly.Size = new System.Drawing.Size(400, 20);
			this.cbOutDocsOnly.TabIndex = 3;
			this.cbOutDocsOnly.Text = "Outgoing documents only";
			this.btnOK.Location = new System.Drawing.Point(256, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Export";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 219);
			this.Controls.Add(this.lblProvider);
			this.Controls.Add(this.cmbProvider);
			this.Controls.Add(this.pnlProvider);
			this.Controls.Add(this.cbInclChildren);
			this.Controls.Add(this.cbOutDocsOnly);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportDocsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export documents";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
