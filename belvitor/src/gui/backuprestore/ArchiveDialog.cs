/*
 * A Windows Forms dialog where the user picks documents and archives them with a chosen archive
 * provider. On load it builds a default archive name from the current time, fills the combo box
 * from ArchProviderFactory and loads the document list. Choosing a provider swaps in that
 * provider's settings panel. The quick-archive and days-old filters reload the list from
 * ArchiveDAO. Archiving hands the checked rows' Document tags to the provider, saves a
 * DocumentArchive record, marks each document archived, clears its page history and removes the
 * archived rows, then has the provider clear its temporary data.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.archproviders;
using belvitor.gui.tools;
using belvitor.gui.ds;
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.backuprestore
{
	internal class ArchiveDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set as the list's ListViewItemSorter, so column clicks forwarded to it reorder the rows.
		/// </summary>
		private belvitor.gui.tools.ListViewColumnSorter lvwColumnSorter;
		/// <summary>
		/// True only while ArchiveDialog_Load runs; column clicks are ignored while it is set, so
		/// the dialog's own setup does not trigger sorting.
		/// </summary>
		private bool bOwnAction = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblArchType;
		private System.Windows.Forms.ComboBox cmbTypeOfArchive;
		private System.Windows.Forms.GroupBox gboxDocuments;
		private System.Windows.Forms.CheckBox cbQuickArch;
		private System.Windows.Forms.Button btnArchive;
		private System.Windows.Forms.TextBox txtArchiveName;
		private System.Windows.Forms.Label lblArchiveName;
		private System.Windows.Forms.Button btnCheckAll;
		private System.Windows.Forms.Button btnUncheckAll;
		private System.Windows.Forms.Label lblOldDocs1;
		private System.Windows.Forms.NumericUpDown txtDaysOld;
		private System.Windows.Forms.CheckBox cbDaysOld;
		private System.Windows.Forms.Panel pnlArchSettings;
		private System.Windows.Forms.ListView lstDocuments;
		private System.Windows.Forms.ColumnHeader colLastModified;
		private System.Windows.Forms.ColumnHeader colSubject;
        private System.Windows.Forms.ColumnHeader colOwner;
		private System.Windows.Forms.ColumnHeader colOwnerType;

        internal ArchiveDialog()
        {
            InitializeComponent();
            this.Icon = ResUtils.GetApplicationIcon();

            lvwColumnSorter = new ListViewColumnSorter();
            lstDocuments.ListViewItemSorter = lvwColumnSorter;

            // Wired here rather than in InitializeComponent, so the handlers exist only after the
            // sorter is in place.
            this.Load += new EventHandler(ArchiveDialog_Load);
            this.cmbTypeOfArchive.SelectedIndexChanged += new EventHandler(cmbTypeOfArchive_SelectedIndexChanged);
            this.lstDocuments.ColumnClick += new ColumnClickEventHandler(lstDocuments_ColumnClick);
        }

		private void ArchiveDialog_Load(object sender, EventArgs e)
		{
			bOwnAction = true;

			try
			{
                //-- backup file name by default ----------------
                DateTime now = DateTime.Now;
                // The date parts are not zero-padded, so month 3 and minute 7 appear as "_3_" and
                // "_7".
                this.txtArchiveName.Text = "Archive_" + now.Year + "_" + 
                    now.Month + "_" + now.Day + "_" +now.Hour + "_" + now.Minute;

				ArrayList archProviders = ArchProviderFactory.GetAllArchProviders();
				cmbTypeOfArchive.Items.AddRange(archProviders.ToArray());

				if(cmbTypeOfArchive.Items.Count > 0)
				{
					// Setting SelectedIndex raises SelectedIndexChanged, which builds the settings
					// panel from txtArchiveName, so the default name must already be filled in.
					cmbTypeOfArchive.SelectedIndex = 0;
				}

				//************************** populate the list -------------------
				populateDocList();
				//------------------------------------------------------------
			}
			catch(Exception ex)
			{
				Globals.ShowError(ex);
			}

			bOwnAction = false;
		}

		private void cmbTypeOfArchive_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(cmbTypeOfArchive.SelectedIndex < 0) return;

			try
			{
				// The cast assumes the factory list holds provider names as strings; a name is
				// looked up in the factory again each time.
				string archiveType = (string)cmbTypeOfArchive.SelectedItem;
				IArchProvider archProvider = ArchProviderFactory.GetArchProvider(archiveType);
				if(archProvider == null) return;

				//-- show the settings panel of the selected provider ----------
				pnlArchSettings.Controls.Clear();
				// The old panel is cleared first, so a provider that returns no panel leaves the
				// area empty rather than showing the previous provider's settings.
				Control settingsPanel = archProvider.GetSettingsPanel(txtArchiveName.Text);
				if(settingsPanel == null) return;

				pnlArchSettings.Controls.Add(settingsPanel);
				settingsPanel.Dock = DockStyle.Fill;
			}
			catch(Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region Overrides
		/// <summary>
		/// Disposes the designer's component container before the base form cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region ListView
		private void populateDocList()
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
				ArrayList docs = null;
				lstDocuments.Items.Clear();

				// The age filter counts only when it is ticked and above zero: ticked with 90
				// passes 90, and otherwise 0 is passed.
				int daysOld = (cbDaysOld.Checked && txtDaysOld.Value > 0) ? (int)txtDaysOld.Value : 0;
				if(cbQuickArch.Checked)
				{
					docs = ArchiveDAO.GetQuickArchiveDocs(daysOld);
				}
				else
				{
                    docs = ArchiveDAO.GetValidArchiveDocs(daysOld);
				}

				if(docs != null)
				{
                    foreach (Document doc in docs)
					{
                        // Rows whose fourth column text is empty are left out of the list.
                        ListViewItem listItem = BackupUtils.DocumentToListItem(doc);
						//PDF Output issue on 0 size docs hides some records issue fix
						if(listItem.SubItems[3].Text.Length != 0)
						{
							lstDocuments.Items.Add(listItem);
						}
					}
				}

				// With either filter active, every listed row starts checked; otherwise all rows
				// start unchecked.
				if(cbQuickArch.Checked || cbDaysOld.Checked)
				{
					checkAllListItems(true);
				}

				this.Cursor = Cursors.Default;
			}
			catch(Exception e)
			{
				this.Cursor = Cursors.Default;
				Globals.ShowError(e);
			}
		}

		/// <summary>
		/// Sets the check state of every row currently in the list.
		/// </summary>
		private void checkAllListItems(bool bCheck)
		{
			for(int i = 0; i < lstDocuments.Items.Count; i++)
			{
				ListViewItem item = lstDocuments.Items[i];
				item.Checked = bCheck;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Each filter change reloads the list from the database, discarding any manual checks.
		/// </summary>
		private void cbQuickArch_CheckedChanged(object sender, System.EventArgs e)
		{
			populateDocList();
		}

		private void cbDaysOld_CheckedChanged(object sender, System.EventArgs e)
		{
			populateDocList();
		}

		private void cmbDaysOld_ValueChanged(object sender, System.EventArgs e)
		{
			populateDocList();
		}

		private void btnCheckAll_Click(object sender, System.EventArgs e)
		{
			checkAllListItems(true);
		}

		private void btnUncheckAll_Click(object sender, System.EventArgs e)
		{
			checkAllListItems(false);
		}

		private void lstDocuments_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Prevents sorting while Load is still filling the list.
			if (bOwnAction) return;

			lvwColumnSorter.HandleColumnClickEvent(sender, e);
		}

		private void btnArchive_Click(object sender, System.EventArgs e)
		{
			// Without a selected provider the click does nothing and gives no message.
			if(cmbTypeOfArchive.SelectedIndex < 0) return;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Validation failures are thrown so the outer catch resets the cursor and shows
				// the localized message.
				if(txtArchiveName.Text.Trim().Length == 0)
					throw new Exception(LangUtils.GetResString("archNameMandatory"));

				if(lstDocuments.CheckedItems.Count == 0)
					throw new Exception(LangUtils.GetResString("archNoDocsSelected"));

				string archiveType = (string)cmbTypeOfArchive.SelectedItem;
				IArchProvider archProvider = ArchProviderFactory.GetArchProvider(archiveType);
				if(archProvider == null) return;

				try
				{
                    // Only checked rows whose Tag is a Document are passed to the provider; if
                    // none qualify, nothing is archived.
                    IList validDocs = new ArrayList();
					foreach(ListViewItem lvItem in lstDocuments.CheckedItems)
					{
                        if (lvItem.Tag != null && lvItem.Tag is Document)
						{
                            validDocs.Add((Document)lvItem.Tag);
						}
					}

                    if (validDocs.Count == 0)
						throw new Exception(LangUtils.GetResString("archNoDocsSelected"));

                    //-- make the backup and get the generated settings -------------
                    archProvider.ArchiveDocs(this.txtArchiveName.Text, validDocs);

					//***** save the record in the database ---------------------------
					DocumentArchive docArch = new DocumentArchive();
					// The record is built only after the provider has archived the documents, and
					// its settings come from the provider under the same archive name.
					docArch.darArchiveName = txtArchiveName.Text;
					docArch.darArchiveType = cmbTypeOfArchive.SelectedItem.ToString();
					docArch.darSettings = archProvider.GetSettings(txtArchiveName.Text);
                    docArch.darValid = true;
                    docArch.darAdded = DateTime.Now;
                    docArch.darAddedBy = Globals.loggedUserID;

                    BaseDAO.SaveData(docArch);

					// **** Docs to archive validated, mark them as archived ----------
					foreach (ListViewItem lvItem in lstDocuments.CheckedItems)
					{
                        // The rows are walked again, so each row passed to the provider is linked
                        // to the saved archive record.
                        Document doc = (Document)lvItem.Tag;
						if(doc != null)
						{
                            // Each document is flagged against the saved record before its page
                            // history is cleared.
                            DocumentDAO.SetDocArchived(doc, docArch, Globals.loggedUserID);

							/***** Remove the document history -------------------
							 * Only keep the real changes in db history: 
							 * OCR, Keywords, etc							 */
                            DocHistoryDS.ClearDocumentPagesHistory(doc);
						}
					}

					{
						// Iterates backwards so that RemoveAt does not shift the indices of rows
						// not yet visited.
						for (int i = lstDocuments.Items.Count - 1; i >= 0; i--)
						{
							if (lstDocuments.Items[i].Checked)
							{
								lstDocuments.Items.RemoveAt(i);
							}
						}
					}
				}
				finally
				{
					// Runs whether archiving succeeded or threw; an exception still reaches the
					// outer catch afterwards.
					archProvider.clearTmpData();
				}

				this.Cursor = Cursors.Default;
				Globals.ShowMessage(LangUtils.GetResString("docsBackupCompleted"));
			}
			catch(Exception ex)
			{
				// Restores the cursor on every failure, including validation errors thrown before
				// the provider is called.
				this.Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveDialog));
			this.lblArchType = new System.Windows.Forms.Label();
			this.cmbTypeOfArchive = new System.Windows.Forms.ComboBox();
			this.gboxDocuments = new System.Windows.Forms.GroupBox();
			this.lstDocuments = new System.Windows.Forms.ListView();
			this.colLastModified = new System.Windows.Forms.ColumnHeader();
			this.colSubject = new System.Windows.Forms.ColumnHeader();
			this.colOwner = new System.Windows.Forms.ColumnHeader();
			this.colOwnerType = new System.Windows.Forms.ColumnHeader();
			this.cbQuickArch = new System.Windows.Forms.CheckBox();
			this.btnArchive = new System.Windows.Forms.Button();
			this.txtArchiveName = new System.Windows.Forms.TextBox();
			this.lblArchiveName = new System.Windows.Forms.Label();
			this.btnCheckAll = new System.Windows.Forms.Button();
			this.btnUncheckAll = new System.Windows.Forms.Button();
			this.lblOldDocs1 = new System.Windows.Forms.Label();
			this.txtDaysOld = new System.Windows.Forms.NumericUpDown();
			this.cbDaysOld = new System.Windows.Forms.CheckBox();
			this.pnlArchSettings = new System.Windows.Forms.Panel();
			this.gboxDocuments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDaysOld)).BeginInit();
			this.SuspendLayout();
			// 
			// lblArchType
			// 
			this.lblArchType.AccessibleDescription = null;
			this.lblArchType.AccessibleName = null;
			resources.ApplyResources(this.lblArchType, "lblArchType");
			this.lblArchType.Font = null;
			this.lblArchType.Name = "lblArchType";
			// 
			// cmbTypeOfArchive
			// 
			this.cmbTypeOfArchive.AccessibleDescription = null;
			this.cmbTypeOfArchive.AccessibleName = null;
			resources.ApplyResources(this.cmbTypeOfArchive, "cmbTypeOfArchive");
			this.cmbTypeOfArchive.BackgroundImage = null;
			this.cmbTypeOfArchive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTypeOfArchive.Font = null;
			this.cmbTypeOfArchive.FormattingEnabled = true;
			this.cmbTypeOfArchive.Name = "cmbTypeOfArchive";
			// 
			// gboxDocuments
			// 
			this.gboxDocuments.AccessibleDescription = null;
			this.gboxDocuments.AccessibleName = null;
			resources.ApplyResources(this.gboxDocuments, "gboxDocuments");
			this.gboxDocuments.BackgroundImage = null;
			this.gboxDocuments.Controls.Add(this.lstDocuments);
			this.gboxDocuments.Font = null;
			this.gboxDocuments.Name = "gboxDocuments";
			this.gboxDocuments.TabStop = false;
			// 
			// lstDocuments
			// 
			this.lstDocuments.AccessibleDescription = null;
			this.lstDocuments.AccessibleName = null;
			resources.ApplyResources(this.lstDocuments, "lstDocuments");
			this.lstDocuments.BackgroundImage = null;
			this.lstDocuments.CheckBoxes = true;
			this.lstDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLastModified,
            this.colSubject,
            this.colOwner,
            this.colOwnerType});
			this.lstDocuments.Font = null;
			this.lstDocuments.FullRowSelect = true;
			this.lstDocuments.Name = "lstDocuments";
			this.lstDocuments.ShowItemToolTips = true;
			this.lstDocuments.UseCompatibleStateImageBehavior = false;
			this.lstDocuments.View = System.Windows.Forms.View.Details;
			// 
			// colLastModified
			// 
			resources.ApplyResources(this.colLastModified, "colLastModified");
			// 
			// colSubject
			// 
			resources.ApplyResources(this.colSubject, "colSubject");
			// 
			// colOwner
			// 
			resources.ApplyResources(this.colOwner, "colOwner");
			// 
			// colOwnerType
			// 
			resources.ApplyResources(this.colOwnerType, "colOwnerType");
			// 
			// cbQuickArch
			// 
			this.cbQuickArch.AccessibleDescription = null;
			this.cbQuickArch.AccessibleName = null;
			resources.ApplyResources(this.cbQuickArch, "cbQuickArch");
			this.cbQuickArch.BackgroundImage = null;
			this.cbQuickArch.Checked = true;
			this.cbQuickArch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbQuickArch.Font = null;
			this.cbQuickArch.Name = "cbQuickArch";
			this.cbQuickArch.UseVisualStyleBackColor = true;
			this.cbQuickArch.CheckedChanged += new System.EventHandler(this.cbQuickArch_CheckedChanged);
			// 
			// btnArchive
			// 
			this.btnArchive.AccessibleDescription = null;
			this.btnArchive.AccessibleName = null;
			resources.ApplyResources(this.btnArchive, "btnArchive");
			this.btnArchive.BackgroundImage = null;
			this.btnArchive.Name = "btnArchive";
			this.btnArchive.UseVisualStyleBackColor = true;
			this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
			// 
			// txtArchiveName
			// 
			this.txtArchiveName.AccessibleDescription = null;
			this.txtArchiveName.AccessibleName = null;
			resources.ApplyResources(this.txtArchiveName, "txtArchiveName");
			this.txtArchiveName.BackgroundImage = null;
			this.txtArchiveName.Font = null;
			this.txtArchiveName.Name = "txtArchiveName";
			// 
			// lblArchiveName
			// 
			this.lblArchiveName.AccessibleDescription = null;
			this.lblArchiveName.AccessibleName = null;
			resources.ApplyResources(this.lblArchiveName, "lblArchiveName");
			this.lblArchiveName.Font = null;
			this.lblArchiveName.Name = "lblArchiveName";
			// 
			// btnCheckAll
			// 
			this.btnCheckAll.AccessibleDescription = null;
			this.btnCheckAll.AccessibleName = null;
			resources.ApplyResources(this.btnCheckAll, "btnCheckAll");
			this.btnCheckAll.BackgroundImage = null;
			this.btnCheckAll.Font = null;
			this.btnCheckAll.Name = "btnCheckAll";
			this.btnCheckAll.UseVisualStyleBackColor = true;
			this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
			// 
			// btnUncheckAll
			// 
			this.btnUncheckAll.AccessibleDescription = null;
			this.btnUncheckAll.AccessibleName = null;
			resources.ApplyResources(this.btnUncheckAll, "btnUncheckAll");
			this.btnUncheckAll.BackgroundImage = null;
			this.btnUncheckAll.Font = null;
			this.btnUncheckAll.Name = "btnUncheckAll";
			this.btnUncheckAll.UseVisualStyleBackColor = true;
			this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
			// 
			// lblOldDocs1
			// 
			this.lblOldDocs1.AccessibleDescription = null;
			this.lblOldDocs1.AccessibleName = null;
			resources.ApplyResources(this.lblOldDocs1, "lblOldDocs1");
			this.lblOldDocs1.Font = null;
			this.lblOldDocs1.Name = "lblOldDocs1";
			// 
			// txtDaysOld
			// 
			this.txtDaysOld.AccessibleDescription = null;
			this.txtDaysOld.AccessibleName = null;
			resources.ApplyResources(this.txtDaysOld, "txtDaysOld");
			this.txtDaysOld.Font = null;
			this.txtDaysOld.Name = "txtDaysOld";
			this.txtDaysOld.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
			this.txtDaysOld.ValueChanged += new System.EventHandler(this.cmbDaysOld_ValueChanged);
			// 
			// cbDaysOld
			// 
			this.cbDaysOld.AccessibleDescription = null;
			this.cbDaysOld.AccessibleName = null;
			resources.ApplyResources(this.cbDaysOld, "cbDaysOld");
			this.cbDaysOld.BackgroundImage = null;
			this.cbDaysOld.Font = null;
			this.cbDaysOld.Name = "cbDaysOld";
			this.cbDaysOld.UseVisualStyleBackColor = true;
			this.cbDaysOld.CheckedChanged += new System.EventHandler(this.cbDaysOld_CheckedChanged);
			// 
			// pnlArchSettings
			// 
			this.pnlArchSettings.AccessibleDescription = null;
			this.pnlArchSettings.AccessibleName = null;
			resources.ApplyResources(this.pnlArchSettings, "pnlArchSettings");
			this.pnlArchSettings.BackgroundImage = null;
			this.pnlArchSettings.Font = null;
			this.pnlArchSettings.Name = "pnlArchSettings";
			// 
			// $this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.pnlArchSettings);
			this.Controls.Add(this.cbDaysOld);
			this.Controls.Add(this.txtDaysOld);
			this.Controls.Add(this.lblOldDocs1);
			this.Controls.Add(this.btnUncheckAll);
			this.Controls.Add(this.btnCheckAll);
			this.Controls.Add(this.txtArchiveName);
			this.Controls.Add(this.lblArchiveName);
			this.Controls.Add(this.btnArchive);
			this.Controls.Add(this.cbQuickArch);
			this.Controls.Add(this.gboxDocuments);
			this.Controls.Add(this.cmbTypeOfArchive);
			this.Controls.Add(this.lblArchType);
			this.Icon = null;
			this.Name = "ArchiveDialog";
			this.ShowInTaskbar = false;
			this.gboxDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtDaysOld)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
