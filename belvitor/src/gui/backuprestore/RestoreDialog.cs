/*
 * Lets the user pick a document archive and restore chosen documents from it. RestoreDialog_Load
 * fills the archive list from ArchiveDAO using the two filter check boxes. It then selects one
 * archive, which fires lstArchives_SelectedIndexChanged to fill the checkable document list and
 * pre-check items. btnRestore_Click hands the checked documents to an IArchProvider chosen by the
 * archive's type, marks them restored in the database and drops them from the list. All the event
 * handlers share the bOwnAction flag: while it is true, selection, filter and column-click events
 * are ignored, so the dialog's own changes do not trigger reloads.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using belvitor.gui.tools;
using belvitor.db.model;
using belvitor.db.dao;
using belvitor.gui.archproviders;

namespace belvitor.gui.backuprestore
{
    internal class RestoreDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gboxArchives;
        private System.Windows.Forms.ListBox lstArchives;
        private System.Windows.Forms.GroupBox gboxDocuments;
        private System.Windows.Forms.Button btnUncheckAll;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.CheckBox cbRequestedOnly;
        private System.Windows.Forms.CheckBox cbNotRestored;
        private System.Windows.Forms.ListView lstDocuments;
        private System.Windows.Forms.ColumnHeader colLastModified;
        private System.Windows.Forms.ColumnHeader colSubject;
        private System.Windows.Forms.ColumnHeader colOwner;
        private System.Windows.Forms.ColumnHeader colOwnerType;
        /// <summary>
        /// Archive ID passed by the caller; when a loaded archive has this darID, it is selected
        /// and the requested-only filter is switched on.
        /// </summary>
        private long lArchiveToSelect;

        /// <summary>
        /// True while the dialog changes its own controls. It starts true so events raised during
        /// construction are ignored, and Load clears it only after the archive list is built.
        /// </summary>
        private bool bOwnAction = true;
        private belvitor.gui.tools.ListViewColumnSorter lvwColumnSorter;

        internal RestoreDialog(long lArchiveToSelect)
        {
            this.lArchiveToSelect = lArchiveToSelect;
            InitializeComponent();

            // Set Icon
            this.Icon = belvitor.gui.tools.ResUtils.GetApplicationIcon();

            // Sorts lstDocuments; the column-click handler forwards clicks to it.
            this.lvwColumnSorter = new belvitor.gui.tools.ListViewColumnSorter();
            this.lstDocuments.ListViewItemSorter = this.lvwColumnSorter;

            this.Load += new EventHandler(RestoreDialog_Load);
            this.lstArchives.SelectedIndexChanged += new EventHandler(lstArchives_SelectedIndexChanged);
            this.lstDocuments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstDocuments_ColumnClick);
        }

        /// <summary>
        /// Rebuilds the archive list. Both filter check boxes also call it, so every filter change
        /// clears the document list and reselects an archive.
        /// </summary>
        private void RestoreDialog_Load(object sender, EventArgs e)
        {
            int iSelectedIndex = 0;
            bOwnAction = true;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.lstArchives.Items.Clear();
                this.lstDocuments.Items.Clear();

                // The filters are read before the loop below may tick cbRequestedOnly, so the list
                // reflects the check box states on entry.
                ArrayList docArchives = ArchiveDAO.GetValidDocumentArchives(this.cbRequestedOnly.Checked, this.cbNotRestored.Checked);

                int newIndex;
                foreach (DocumentArchive docArchive in docArchives)
                {
                    // Contains relies on DocumentArchive equality, so an archive returned twice is
                    // listed once.
                    if (!this.lstArchives.Items.Contains(docArchive))
                    {
                        newIndex = this.lstArchives.Items.Add(docArchive);
                        if (docArchive.darID == lArchiveToSelect)
                        {
                            // bOwnAction suppresses the CheckedChanged handler, so this does not
                            // reload; every later reload that lists the same archive ticks the box
                            // again.
                            this.cbRequestedOnly.Checked = true;
                            iSelectedIndex = newIndex;
                        }
                    }
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }

            // Cleared before selecting so the next SelectedIndexChanged loads documents. The items
            // were cleared, so the index moves from -1 to iSelectedIndex (0 unless the requested
            // archive was found) and the event fires.
            bOwnAction = false;
            if (this.lstArchives.Items.Count > 0)
            {
                this.lstArchives.SelectedIndex = iSelectedIndex;
            }
        }

        /// <summary>
        /// Loads the selected archive's documents. The query follows the filters in priority:
        /// requested-only wins over not-restored, otherwise all documents. After filling, every
        /// item is checked when not-restored is on; otherwise only the items checkNotRestoredDocs
        /// picks are checked.
        /// </summary>
        private void lstArchives_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bOwnAction) return;

            if (this.lstArchives.SelectedIndex < 0) return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                DocumentArchive docArchive = (DocumentArchive)this.lstArchives.SelectedItem;

                this.lstDocuments.Items.Clear();
                ArrayList docs = null;
                if (this.cbRequestedOnly.Checked)
                    docs = ArchiveDAO.GetRequestedDocsInArchive(docArchive);
                else if (this.cbNotRestored.Checked)
                    docs = ArchiveDAO.GetNotRestoredDocsInArchive(docArchive);
                else
                    docs = ArchiveDAO.GetAllDocsInArchive(docArchive);

                if (!(docs == null))
                {
                    ListViewItem itemTemp;
                    foreach (Document doc in docs)
                    {
                        itemTemp = BackupUtils.DocumentToListItem(doc);

                        // Items whose fourth sub-item (index 3) is empty are skipped, so not every
                        // returned document is listed.
                        if (itemTemp.SubItems[3].Text.Length != 0)
                        {
                            this.lstDocuments.Items.Add(itemTemp);
                        }
                    }
                }
                if (docs != null) docs.Clear();
                docs = null;

                if (!this.cbNotRestored.Checked)
                    checkNotRestoredDocs();
                else
                    checkAllListItems(true);

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Checks each item whose Document tag has a non-null docArchived; other items keep their
        /// current state, and nothing is unchecked.
        /// </summary>
        private void checkNotRestoredDocs()
        {
            for (int i = 0; i < this.lstDocuments.Items.Count; i++)
            {
                ListViewItem item = this.lstDocuments.Items[i];
                Document doc = (Document)item.Tag;
                if (doc != null)
                {
                    if (doc.docArchived != null)
                        item.Checked = true;
                }
            }
        }

        private void checkAllListItems(bool bCheck)
        {
            for (int i = 0; i < this.lstDocuments.Items.Count; i++)
            {
                ListViewItem item = this.lstDocuments.Items[i];
                item.Checked = bCheck;
            }
        }

        private void cbRequestedOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (bOwnAction) return;

            RestoreDialog_Load(sender, e);
        }

        private void cbNotRestored_CheckedChanged(object sender, EventArgs e)
        {
            if (bOwnAction) return;

            RestoreDialog_Load(sender, e);
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            checkAllListItems(true);
        }

        private void btnUncheckAll_Click(object sender, EventArgs e)
        {
            checkAllListItems(false);
        }

        private void btnCheckNotRestored_Click(object sender, EventArgs e)
        {
            checkNotRestoredDocs();
        }

        /// <summary>
        /// Ignored during the dialog's own updates; otherwise the sorter handles the clicked
        /// column.
        /// </summary>
        private void lstDocuments_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            if (bOwnAction) return;

            this.lvwColumnSorter.HandleColumnClickEvent(sender, e);
        }

        /// <summary>
        /// Restores the checked documents. An empty check set raises an exception whose localized
        /// text the catch shows. A missing archive selection or provider simply returns, and the
        /// outer finally still resets the cursor.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (this.lstArchives.SelectedIndex < 0)
                    return;
                if (this.lstDocuments.CheckedItems.Count == 0)
                    throw (new Exception(LangUtils.GetResString("archNoDocsSelected")));
                DocumentArchive archive = (DocumentArchive)this.lstArchives.SelectedItem;
                if (archive == null)
                    return;
                string sArchiveType = archive.darArchiveType;
                IArchProvider archiver = ArchProviderFactory.GetArchProvider(sArchiveType);
                if (archiver == null)
                    return;
                try
                {
                    // Only tags that are Document objects are passed on; if none are, the same
                    // no-selection error is raised.
                    System.Collections.IList selectedDocs = new System.Collections.ArrayList();
                    foreach (ListViewItem item in this.lstDocuments.CheckedItems)
                    {
                        if (item.Tag != null && item.Tag is Document)
                            selectedDocs.Add((Document)item.Tag);
                    }
                    if (selectedDocs.Count == 0)
                        throw (new Exception(LangUtils.GetResString("archNoDocsSelected")));

                    // If the provider throws, nothing below runs: no document is marked restored
                    // and the list stays unchanged, while clearTmpData still runs.
                    archiver.RestoreDocs(archive, selectedDocs);

                    foreach (ListViewItem item in this.lstDocuments.CheckedItems)
                    {
                        Document doc = (Document)item.Tag;
                        if (doc != null)
                            DocumentDAO.SetDocRestored(doc, Globals.loggedUserID);
                    }

                    // remove restored docs from list
                    for (int i = this.lstDocuments.Items.Count - 1; i >= 0; i--)
                    {
                        // Walking from the end keeps the indices of items not yet visited valid
                        // while RemoveAt shifts later items down.
                        if (this.lstDocuments.Items[i].Checked)
                            this.lstDocuments.Items.RemoveAt(i);
                    }
                }
                finally
                {
                    // Runs whether or not restoring succeeded, so the provider's temporary data is
                    // cleared on failure too.
                    archiver.clearTmpData();
                }
                this.Cursor = Cursors.Default;
                Globals.ShowMessage(LangUtils.GetResString("docsRestoreCompleted"));
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls from the form's resources. cbNotRestored starts checked, and that
        /// value is set before its CheckedChanged handler is attached.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestoreDialog));
            this.gboxArchives = new System.Windows.Forms.GroupBox();
            this.lstArchives = new System.Windows.Forms.ListBox();
            this.gboxDocuments = new System.Windows.Forms.GroupBox();
            this.lstDocuments = new System.Windows.Forms.ListView();
            this.colLastModified = new System.Windows.Forms.ColumnHeader();
            this.colSubject = new System.Windows.Forms.ColumnHeader();
            this.colOwner = new System.Windows.Forms.ColumnHeader();
            this.colOwnerType = new System.Windows.Forms.ColumnHeader();
            this.btnUncheckAll = new System.Windows.Forms.Button();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.cbRequestedOnly = new System.Windows.Forms.CheckBox();
            this.cbNotRestored = new System.Windows.Forms.CheckBox();
            this.gboxArchives.SuspendLayout();
            this.gboxDocuments.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxArchives
            // 
            this.gboxArchives.AccessibleDescription = null;
            this.gboxArchives.AccessibleName = null;
            resources.ApplyResources(this.gboxArchives, "gboxArchives");
            this.gboxArchives.BackgroundImage = null;
            this.gboxArchives.Controls.Add(this.lstArchives);
            this.gboxArchives.Font = null;
            this.gboxArchives.Name = "gboxArchives";
            this.gboxArchives.TabStop = false;
            // 
            // lstArchives
            // 
            this.lstArchives.AccessibleDescription = null;
            this.lstArchives.AccessibleName = null;
            resources.ApplyResources(this.lstArchives, "lstArchives");
            this.lstArchives.BackgroundImage = null;
            this.lstArchives.Font = null;
            this.lstArchives.FormattingEnabled = true;
            this.lstArchives.Name = "lstArchives";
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
            // btnRestore
            // 
            this.btnRestore.AccessibleDescription = null;
            this.btnRestore.AccessibleName = null;
            resources.ApplyResources(this.btnRestore, "btnRestore");
            this.btnRestore.BackgroundImage = null;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // cbRequestedOnly
            // 
            this.cbRequestedOnly.AccessibleDescription = null;
            this.cbRequestedOnly.AccessibleName = null;
            resources.ApplyResources(this.cbRequestedOnly, "cbRequestedOnly");
            this.cbRequestedOnly.BackgroundImage = null;
            this.cbRequestedOnly.Font = null;
            this.cbRequestedOnly.Name = "cbRequestedOnly";
            this.cbRequestedOnly.UseVisualStyleBackColor = true;
            this.cbRequestedOnly.CheckedChanged += new System.EventHandler(this.cbRequestedOnly_CheckedChanged);
            // 
            // cbNotRestored
            // 
            this.cbNotRestored.AccessibleDescription = null;
            this.cbNotRestored.AccessibleName = null;
            resources.ApplyResources(this.cbNotRestored, "cbNotRestored");
            this.cbNotRestored.BackgroundImage = null;
            this.cbNotRestored.Checked = true;
            this.cbNotRestored.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNotRestored.Font = null;
            this.cbNotRestored.Name = "cbNotRestored";
            this.cbNotRestored.UseVisualStyleBackColor = true;
            this.cbNotRestored.CheckedChanged += new System.EventHandler(this.cbNotRestored_CheckedChanged);
            // 
            // RestoreDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.cbNotRestored);
            this.Controls.Add(this.cbRequestedOnly);
            this.Controls.Add(this.btnUncheckAll);
            this.Controls.Add(this.btnCheckAll);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.gboxDocuments);
            this.Controls.Add(this.gboxArchives);
            this.Icon = null;
            this.Name = "RestoreDialog";
            this.ShowInTaskbar = false;
            this.gboxArchives.ResumeLayout(false);
            this.gboxDocuments.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
