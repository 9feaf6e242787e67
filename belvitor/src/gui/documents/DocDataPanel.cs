/*
 * A Windows Forms user control that shows one document's properties, parent objects and version
 * history, and saves each user edit to the database straight away. PopulateData loads a Document
 * into the controls while bOwnAction is set, so the change events raised by that loading do not
 * save anything. After loading, the checkbox, category and subject-leave handlers call
 * saveDocument, which copies every editable control back into the Document and saves it; the
 * privacy and archive checkboxes then also pass the flags to PrivacyDS. Links and grid clicks open
 * the base document, the contact, a parent object or an earlier page version. Most handlers assume
 * PopulateData has already set document.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;


namespace belvitor.gui.documents
{
	/// <summary>
	/// Summary description for DocDataPanel.
	/// </summary>
	public class DocDataPanel : UserControl
	{
        #region Member variables

        /// <summary>
        /// The document on display, set by PopulateData and null before that; saveDocument writes
        /// the control values back into this same object.
        /// </summary>
        private Document document;
        /// <summary>
        /// Handed to DocUtils.OpenDocument after a cast to BaseDS, so it must really be a BaseDS or
        /// opening fails with a cast error, which is caught and shown.
        /// </summary>
        private ds.IBaseDS dataSrc;

        /// <summary>
        /// True only while PopulateData fills the controls; handlers check it so that loading does
        /// not trigger saves or privacy updates.
        /// </summary>
        private bool bOwnAction;
        /// <summary>
        /// Set by any subject text change and cleared after a save succeeds; the subject box saves
        /// on leave only when this is set. Setting the text in PopulateData also raises
        /// TextChanged, so this flag is true after loading until the next save.
        /// </summary>
        private bool bDataChanged;

        #endregion

        #region Winforms GUI member variables

        private System.ComponentModel.IContainer components = null;
        private GroupBox gboxDocInfo;
        private CheckBox cbTemplate;
        private CheckBox cbBookmark;
        private CheckBox cbOutgoing;
        private CheckBox cbPrivate;
        private CheckBox cbQuickArch;
        private CheckBox cbSensData;
        private Label lblDocSubject;
        private ComboBox cmbDocCategory;
        private TextBox txtDocSubject;
        private Label lblDocCategory;
        private Button btnOpenDoc;
        private Label lblCheckedOut;
        private components.NullableDateTimePicker dtpRestored;
        private Label lblRestored;
        private components.NullableDateTimePicker dtpRequested;
        private Label lblRequested;
        private components.NullableDateTimePicker dtpArchived;
        private Label lblArchived;
        private components.NullableDateTimePicker dtpCheckedOut;
        private Button btnPopulateDoc;
        private GroupBox gboxFlags;
        private Button btnReload;
        private LinkLabel lblHyperlink;
        private components.NullableDateTimePicker dtpLastModified;
        private Label label1;
        private GroupBox gboxParents;
        private DataGridView gridParents;
        private DataGridViewLinkColumn docOwner;
        private DataGridViewTextBoxColumn docOwnerType;
        private LinkLabel txtContact;
        private Label lblContact;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private LinkLabel txtBaseDoc;
        private Label lblBaseDoc;
        private GroupBox gboxDocHistory;
        private DataGridView gridDocHistory;
        private DataGridViewLinkColumn dhVersion;
        private DataGridViewTextBoxColumn dhValidFrom;
        private DataGridViewTextBoxColumn dhValidatedBy;
        private DataGridViewTextBoxColumn dhValidTill;
        private DataGridViewTextBoxColumn dhChangedBy;
        private CheckBox cbHasPagesHistory;
        
        #endregion

        /// <summary>
        /// Wires the handlers that InitializeComponent does not; the checkbox, combo, button and
        /// link handlers are wired in the designer code below.
        /// </summary>
        public DocDataPanel()
		{
			InitializeComponent();

            this.Load += new EventHandler(DocDataPanel_Load);
            txtDocSubject.Leave += new EventHandler(txtDocSubject_Leave);
            gridParents.CellContentClick += new DataGridViewCellEventHandler(gridParents_CellContentClick);
            gridDocHistory.CellFormatting += new DataGridViewCellFormattingEventHandler(gridDocHistory_CellFormatting);
            gridDocHistory.CellContentClick += new DataGridViewCellEventHandler(gridDocHistory_CellContentClick);
        }

        #region Event handling

        /// <summary>
        /// Fills the category list once the control loads. PopulateData selects an item by
        /// assigning the document's category object, so that object has to match one of these
        /// entries.
        /// </summary>
        private void DocDataPanel_Load(object sender, EventArgs e)
        {
            System.Collections.ArrayList cat = CacheDAO.GetValidDocCategories();
            cmbDocCategory.Items.AddRange(cat.ToArray());
        }

        /// <summary>
        /// Loads the document into every section in turn: fields and flags, read-only dates,
        /// contact, base document, parents grid and history grid. Both grids are cleared first, so
        /// calling this again replaces the rows rather than adding to them.
        /// </summary>
        internal void PopulateData(Document document, belvitor.gui.ds.IBaseDS dataSrc)
        {
            // Must be set before any control value is assigned, because each assignment can raise
            // a handler that would otherwise save.
            bOwnAction = true;

            try
            {
                this.document = document;
                this.dataSrc = dataSrc;

                txtDocSubject.Text = document.docSubject;

                // If this document is represented as a hyperlink, go fetch the hyperlink text for display.
                lblHyperlink.Text = String.Empty;
                cmbDocCategory.SelectedItem = document.documentCategory;

                // For hyperlink documents, page 0 holds the link text as UTF-8 bytes; for example
                // stored text "  abc \n" is shown as "(abc)". If no page or no data is found, the
                // label stays empty.
                if (document.docHyperlink)
                {
                    belvitor.db.repo.DocPage dpage = DocumentDAO.GetDocPageData(document.docID, 0);
                    if( dpage != null && dpage.dpgPageData != null )
                    {
                        string txt = StringUtils.BytesToStringUtf8(dpage.dpgPageData);
                        lblHyperlink.Text = "(" + txt.Trim() + ")";
                    }    
                }

                cbOutgoing.Checked = document.docOutgoing;
                cbTemplate.Checked = document.docTemplate;
                cbBookmark.Checked = document.docBookmark;

                cbPrivate.Checked = document.docPrivate;
                cbSensData.Checked = document.docSensData;
                cbQuickArch.Checked = document.docQuickArch;

                // Dates are shown only; saveDocument never reads them back.
                dtpLastModified.Value = document.docModified;
                dtpCheckedOut.Value = document.docCheckedOut;
                dtpArchived.Value = document.docArchived;
                dtpRequested.Value = document.docRequested;
                dtpRestored.Value = document.docRestored;

                lblContact.Visible = true;
                txtContact.Visible = true;

                // An invalid or missing contact gives an empty link text, and
                // txtContact_LinkClicked still opens the dialog whenever a contact object exists.
                txtContact.Text = document.contact != null && document.contact.coValid
                        ? document.contact.GetSingleContactText() 
                        : String.Empty;

                // The base document is loaded only when docSourceID has a value; otherwise it
                // stays null and its label and link are hidden.
                Document baseDoc = document.docSourceID.HasValue ? 
                        (Document) BaseDAO.GetDataByID(typeof(Document), document.docSourceID.Value)
                        : null;

                lblBaseDoc.Visible = (baseDoc != null);
                txtBaseDoc.Visible = (baseDoc != null);
                if( txtBaseDoc.Visible )
                {
                    // There is supposed to be space for base document info.
                    lblHyperlink.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                    // Narrows the hyperlink label and subject box so they end 4 pixels left of the
                    // base document controls; for example, with lblBaseDoc.Left 300 and
                    // lblHyperlink.Left 100 the width becomes 196. Setting the anchor to Left and
                    // Top stops them from stretching again on resize.
                    lblHyperlink.Width = (lblBaseDoc.Left- lblHyperlink.Left)-4;
                    txtDocSubject.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                    txtDocSubject.Width = (txtBaseDoc.Left - txtDocSubject.Left)-4;
                }

                txtBaseDoc.Text = baseDoc != null ? baseDoc.docSubject : String.Empty;
                // txtBaseDoc_LinkClicked reads the document back from Tag, so Tag is null exactly
                // when no base document was found.
                txtBaseDoc.Tag = baseDoc;

                // ---------------- Owner parents

                System.Collections.ArrayList parents = ParentUtils.GetAllDocumentParents(document, /*retainDocuments*/ true);

                gridParents.Rows.Clear();
                foreach (object parent in parents)
                {
                    object[] vals = new object[2];

                    // Processes, workflows and categories show their full name; any other parent
                    // shows its ToString text.
                    if (parent is Process)
                        vals[0] = ((Process)parent).FullName();
                    else
                    if (parent is Workflow)
                        vals[0] = ((Workflow)parent).FullName();
                    else
                    if (parent is Category)
                        vals[0] = ((Category)parent).FullName();
                    else
                        vals[0] = parent.ToString();

                    vals[1] = ParentUtils.GetParentTypeName(parent);

                    var newRowIdx = gridParents.Rows.Add(vals);
                    // The parent object is kept on the row so the click handler can open it
                    // without looking it up again.
                    gridParents.Rows[newRowIdx].Tag = parent;
                }
                
                // --------------- Document history

                cbHasPagesHistory.Checked = document.docHasPagesHistory;

                // Column 0 is the version link column. It is underlined only when pages history
                // exists, which matches the check in gridDocHistory_CellContentClick.
                DataGridViewLinkColumn luc = (DataGridViewLinkColumn) gridDocHistory.Columns[0];
                luc.LinkBehavior = (document.docHasPagesHistory ? LinkBehavior.SystemDefault : LinkBehavior.NeverUnderline);

                {
                    ArrayList docHistory = ds.DocHistoryDS.GetDocumentHistory(document);

                    gridDocHistory.Rows.Clear();
                    foreach (DocumentHistory histRec in docHistory)
                    {
                        object[] vals = new object[5];

                        vals[0] = histRec.dhVersion;
                        vals[1] = histRec.dhValidFrom;
                        // The history stores user IDs; the grid shows names resolved through the
                        // cache.
                        vals[2] = CacheDAO.GetUserName( histRec.dhValidatedBy );
                        vals[3] = histRec.dhValidTill;
                        vals[4] = CacheDAO.GetUserName( histRec.dhChangedBy );

                        // The record is kept on the row Tag for the version click handler.
                        var newRowIdx = gridDocHistory.Rows.Add(vals);
                        gridDocHistory.Rows[newRowIdx].Tag = histRec;
                    }

                    // Selects the history row whose version equals the document's current version.
                    FormUtils.SelectDataGridViewRow(gridDocHistory, "dhVersion", document.docVersion);

                    // Disable reload button when document was not quick archived from template.
                    btnReload.Enabled = (document.docSourceID.HasValue && document.docSourceID.Value != 0 );
                }
            }
            catch (Exception ex)
            {
				// Errors are shown and not rethrown, so loading can stop partway; bOwnAction is
				// still cleared below.
				Globals.ShowError(ex);
            }

            bOwnAction = false;
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        internal void formClosing()
        {

        }

        #endregion


        /// <summary>
        /// Opens the object stored in the clicked row's Tag. A row index below 0 is the header and
        /// is ignored.
        /// </summary>
        private void gridParents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
			if (e.RowIndex < 0) return;

            try
            {
                DataGridViewRow row = gridParents.Rows[e.RowIndex];
                var objParent = row.Tag;
                main.ObjectFrames.OpenObjectFrame(objParent, /*parent document*/null);
            }
            catch (Exception ex)
            {
				Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Only the two date columns are reformatted, using DateUtils; null or DBNull values are
        /// left to the grid's default formatting.
        /// </summary>
        private void gridDocHistory_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null || e.Value == DBNull.Value)
                return;

            try
            {
                // Format dates to use machine's culture settings
                String colName = gridDocHistory.Columns[e.ColumnIndex].Name;

                if (colName == "dhValidFrom" || colName == "dhValidTill")
                {
                    e.Value = DateUtils.DateTimeToString(Convert.ToDateTime(e.Value));
                    e.FormattingApplied = true;
                }
            }
            catch (Exception ex)
            {
				Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens a past version from the version column, but only when the document keeps pages
        /// history. Scanned documents get a dialog; other documents have the first stored page
        /// written to a file and opened.
        /// </summary>
        private void gridDocHistory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
			if (e.RowIndex < 0 || !document.docHasPagesHistory ) return;

			try
			{
                String colName = gridDocHistory.Columns[e.ColumnIndex].Name;

                if (colName == "dhVersion")
                {
                    DocumentHistory dhRecord = (DocumentHistory) gridDocHistory.Rows[e.RowIndex].Tag;
                    if (dhRecord == null)
                        return;

                    // Special case for displaying current document version.
                    if (dhRecord.dhID == 0)
                    {
                        // A record with dhID 0 stands for the current version, so it opens the
                        // live document the same way btnOpenDoc does.
                        btnOpenDoc_Click(sender, e);
                        return;
                    }

                    if (document.docScanned)
                    {
                        ScannedDocHistoryDialog d = new ScannedDocHistoryDialog(dhRecord, null, /*read-only*/null);
                        d.ShowDialog(this);
                    }
                    else
                    {
                        // Only the first page returned is opened; if none are returned, nothing
                        // happens.
                        ArrayList docPages = DocHistoryDAO.GetDocPagesHistory(dhRecord.dhID);
                        if (docPages.Count > 0)
                        {
                            belvitor.db.repo.DocPageHistory dpHist = (belvitor.db.repo.DocPageHistory) docPages[0];

                            // Prefers the external name and falls back to the page name when the
                            // external name is null or empty.
                            String fileName = (dpHist.dphExternalName != null && dpHist.dphExternalName.Length > 0
                                                ? dpHist.dphExternalName
                                                : dpHist.dphPageName);

                            // Adds the version before the extension, which always comes from
                            // dphPageName; for example "report.docx" at version 3 becomes
                            // "report_3.docx".
                            fileName = FileUtils.GetFileNameNoExt(fileName) + "_" + dhRecord.dhVersion + "." + FileUtils.GetFileExt(dpHist.dphPageName);

                            // Uses the path returned here from now on, since the copy decides the
                            // final file location.
                            fileName = DocUtils.CopyFileBytesToDocsDir(dpHist.dphPageData, fileName);

                            // NOTE: this will result with various Office related application opening a document as a *read-only*!
                            // This is safe because the object representing the document is not saved after this point.
                            System.IO.File.SetAttributes(fileName, System.IO.File.GetAttributes(fileName) | System.IO.FileAttributes.ReadOnly);  // READ-ONLY

                            // Opens the file with whatever the shell associates with its
                            // extension.
                            WinUtils.RunShellProcess(fileName, /*command arguments*/ null);
                        }
                    }
                }
			}
            catch (Exception ex)
            {
				Globals.ShowError(ex);
            }
        }

        private void btnOpenDoc_Click(object sender, EventArgs e)
        {
            try
            {
                DocUtils.OpenDocument(document, (belvitor.gui.ds.BaseDS) dataSrc, this, false, true);
            }
            catch (Exception ex)
            {
				Globals.ShowError(ex);
            }
        }

        private void btnPopulateDoc_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as btnOpenDoc_Click, except that the populate flag is true.
                DocUtils.OpenDocument(document, (belvitor.gui.ds.BaseDS) dataSrc, this, /*populate */true, true);
            }
            catch (Exception ex)
            {
				Globals.ShowError(ex);
            }
        }
        private void btnReload_Click(object sender, EventArgs e)
        {
			// Does nothing when there is no source document or when the user does not confirm.
			if (document.docSourceID == null || document.docSourceID == 0 || !Globals.AskAreYouSure())
				return;

            try
            {
                // Deletes the current pages before copying in the template's pages, then opens the
                // document.
                ds.docs.DocumentDS.DeleteDocPages(document.docID);
                ds.docs.DocumentDS.CopyTemplatePages(document.docSourceID.Value, document);
                DocUtils.OpenDocument(document, (belvitor.gui.ds.BaseDS)dataSrc, this, false, true);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }
        /// <summary>
        /// Copies every editable control into document, stamps it as modified by the logged-in
        /// user, and saves it. It does nothing while loading or when no document is set. On failure
        /// it shows the error and rethrows, so that trySaveDocument and the privacy handlers can
        /// tell the save failed.
        /// </summary>
        private void saveDocument()
        {
            if (document == null || bOwnAction)
                return;

            try
            {
                document.docSubject = txtDocSubject.Text;
                document.documentCategory = (DocumentCategory) cmbDocCategory.SelectedItem; 
                document.docOutgoing = cbOutgoing.Checked;
                document.docTemplate = cbTemplate.Checked;
                document.docBookmark = cbBookmark.Checked;

                document.docPrivate = cbPrivate.Checked;
                document.docSensData = cbSensData.Checked;
                document.docQuickArch = cbQuickArch.Checked;

                // When pages history is switched off, the stored page history is cleared before
                // the flag is saved; switching it on only sets the flag.
                if( document.docHasPagesHistory != cbHasPagesHistory.Checked )
                {
                    if( cbHasPagesHistory.Checked == false )
                    {
                        ds.DocHistoryDS.ClearDocumentPagesHistory(document);
                    }
                    document.docHasPagesHistory = cbHasPagesHistory.Checked;
                }

                TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);

                BaseDAO.SaveData(document);

                bDataChanged = false;
            }
            catch (Exception ex)
            {
				Globals.ShowError(ex);
                throw;
            }
        }
        /// <summary>
        /// Wraps saveDocument for handlers that need only success or failure; the error has already
        /// been shown, so it returns false.
        /// </summary>
        private bool trySaveDocument()
        {
            try
            {
                saveDocument();
                return true;
            }
            catch (Exception)
            {
                // Error has already been shown by saveDocument.
                return false;
            }
        }

        private void txtDocSubject_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
        }

        private void txtDocSubject_Leave(object sender, EventArgs e)
        {
            if (bDataChanged)
                trySaveDocument();
        }

        /// <summary>
        /// After a successful save, stores the chosen category's text as the "docCategory" client
        /// setting. If the save fails, the setting is left unchanged.
        /// </summary>
        private void cmbDocCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (document == null || bOwnAction)
                return;

            if (!trySaveDocument())
                return;

            settings.ClientSettings.SetClientSetting("docCategory", cmbDocCategory.SelectedItem.ToString());
        }

        /// <summary>
        /// This handler and the next two just save, and saveDocument itself skips saving while
        /// loading.
        /// </summary>
        private void cbOutgoing_CheckedChanged(object sender, EventArgs e)
        {
            trySaveDocument();
        }

        private void cbTemplate_CheckedChanged(object sender, EventArgs e)
        {
            trySaveDocument();
        }

        private void cbBookmark_CheckedChanged(object sender, EventArgs e)
        {
            trySaveDocument();
        }

        /// <summary>
        /// Checking Private while Quick archive is off only ticks Quick archive. That raises
        /// cbQuickArch_CheckedChanged, which saves both flags and applies FLAG_QUICK_ARCH, so
        /// FLAG_PRIVATE_AND_ARCH is applied here only when Quick archive was already on or Private
        /// is being unchecked.
        /// </summary>
        private void cbPrivate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
				if (bOwnAction) return;

                if( cbPrivate.Checked && !cbQuickArch.Checked )
                {
                    cbQuickArch.Checked = true;
                }
                else
                {
                    saveDocument();

                    ds.PrivacyDS.SetPrivacyForDocument(document, ds.PrivacyOp.FLAG_PRIVATE_AND_ARCH, document.docPrivate,
                                document.docSensData, document.docQuickArch);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as cbPrivate_CheckedChanged, using the sensitive-data flag and
        /// FLAG_SENS_DATA_AND_ARCH.
        /// </summary>
        private void cbSensData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (bOwnAction) return;

                if (cbSensData.Checked && !cbQuickArch.Checked)
                {
                    cbQuickArch.Checked = true;
                }
                else
                {

                    saveDocument();

                    ds.PrivacyDS.SetPrivacyForDocument(document, ds.PrivacyOp.FLAG_SENS_DATA_AND_ARCH, document.docPrivate,
                                                        document.docSensData, document.docQuickArch);
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Saves first so the document carries the new flag values, then passes all three flags to
        /// PrivacyDS.
        /// </summary>
        private void cbQuickArch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (bOwnAction) return;

                saveDocument();

                ds.PrivacyDS.SetPrivacyForDocument(document, ds.PrivacyOp.FLAG_QUICK_ARCH, document.docPrivate,
                                                                    document.docSensData, document.docQuickArch);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the document the same way as the Open button; the EventArgs passed on is null.
        /// </summary>
        private void lblHyperlink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            btnOpenDoc_Click(sender, null);
        }

        private void txtContact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if( document == null || document.contact == null )
                return;

            try
            {
                gui.contacts.EditContactDialog d = new contacts.EditContactDialog(document.contact);
                d.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// txtBaseDoc.Tag was set by PopulateData; a null Tag means no base document exists.
        /// </summary>
        private void txtBaseDoc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if( txtBaseDoc.Tag == null )
                return;

            try
            {
                Document baseDoc = (Document) txtBaseDoc.Tag;

                main.ObjectFrames.OpenObjectFrame(baseDoc);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Skips changes made while loading, because setting Checked in PopulateData raises this
        /// event.
        /// </summary>
        private void cbHasPagesHistory_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (bOwnAction) return;

                // Changing visibility of checkbox triggers this event handler!
                // No easy solution, so let's just check if we are not doing our own changes.

                saveDocument();
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Disposes designer-created components before the base control cleans up.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated layout. Texts, positions and sizes come from the resource file, and
        /// the handlers for the checkboxes, buttons, links, combo and subject TextChanged are wired
        /// here.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocDataPanel));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gboxDocInfo = new System.Windows.Forms.GroupBox();
            this.txtBaseDoc = new System.Windows.Forms.LinkLabel();
            this.lblBaseDoc = new System.Windows.Forms.Label();
            this.txtContact = new System.Windows.Forms.LinkLabel();
            this.lblContact = new System.Windows.Forms.Label();
            this.dtpLastModified = new belvitor.gui.components.NullableDateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHyperlink = new System.Windows.Forms.LinkLabel();
            this.btnReload = new System.Windows.Forms.Button();
            this.btnPopulateDoc = new System.Windows.Forms.Button();
            this.gboxFlags = new System.Windows.Forms.GroupBox();
            this.cbTemplate = new System.Windows.Forms.CheckBox();
            this.cbSensData = new System.Windows.Forms.CheckBox();
            this.cbQuickArch = new System.Windows.Forms.CheckBox();
            this.cbPrivate = new System.Windows.Forms.CheckBox();
            this.cbOutgoing = new System.Windows.Forms.CheckBox();
            this.cbBookmark = new System.Windows.Forms.CheckBox();
            this.dtpRestored = new belvitor.gui.components.NullableDateTimePicker();
            this.lblRestored = new System.Windows.Forms.Label();
            this.dtpRequested = new belvitor.gui.components.NullableDateTimePicker();
            this.lblRequested = new System.Windows.Forms.Label();
            this.dtpArchived = new belvitor.gui.components.NullableDateTimePicker();
            this.lblArchived = new System.Windows.Forms.Label();
            this.dtpCheckedOut = new belvitor.gui.components.NullableDateTimePicker();
            this.lblCheckedOut = new System.Windows.Forms.Label();
            this.btnOpenDoc = new System.Windows.Forms.Button();
            this.lblDocSubject = new System.Windows.Forms.Label();
            this.cmbDocCategory = new System.Windows.Forms.ComboBox();
            this.txtDocSubject = new System.Windows.Forms.TextBox();
            this.lblDocCategory = new System.Windows.Forms.Label();
            this.gboxParents = new System.Windows.Forms.GroupBox();
            this.gridParents = new System.Windows.Forms.DataGridView();
            this.docOwner = new System.Windows.Forms.DataGridViewLinkColumn();
            this.docOwnerType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gboxDocHistory = new System.Windows.Forms.GroupBox();
            this.gridDocHistory = new System.Windows.Forms.DataGridView();
            this.dhVersion = new System.Windows.Forms.DataGridViewLinkColumn();
            this.dhValidFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dhValidatedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dhValidTill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dhChangedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbHasPagesHistory = new System.Windows.Forms.CheckBox();
            this.gboxDocInfo.SuspendLayout();
            this.gboxFlags.SuspendLayout();
            this.gboxParents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridParents)).BeginInit();
            this.gboxDocHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDocHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // gboxDocInfo
            // 
            resources.ApplyResources(this.gboxDocInfo, "gboxDocInfo");
            this.gboxDocInfo.Controls.Add(this.txtBaseDoc);
            this.gboxDocInfo.Controls.Add(this.lblBaseDoc);
            this.gboxDocInfo.Controls.Add(this.txtContact);
            this.gboxDocInfo.Controls.Add(this.lblContact);
            this.gboxDocInfo.Controls.Add(this.dtpLastModified);
            this.gboxDocInfo.Controls.Add(this.label1);
            this.gboxDocInfo.Controls.Add(this.lblHyperlink);
            this.gboxDocInfo.Controls.Add(this.btnReload);
            this.gboxDocInfo.Controls.Add(this.btnPopulateDoc);
            this.gboxDocInfo.Controls.Add(this.gboxFlags);
            this.gboxDocInfo.Controls.Add(this.dtpRestored);
            this.gboxDocInfo.Controls.Add(this.lblRestored);
            this.gboxDocInfo.Controls.Add(this.dtpRequested);
            this.gboxDocInfo.Controls.Add(this.lblRequested);
            this.gboxDocInfo.Controls.Add(this.dtpArchived);
            this.gboxDocInfo.Controls.Add(this.lblArchived);
            this.gboxDocInfo.Controls.Add(this.dtpCheckedOut);
            this.gboxDocInfo.Controls.Add(this.lblCheckedOut);
            this.gboxDocInfo.Controls.Add(this.btnOpenDoc);
            this.gboxDocInfo.Controls.Add(this.lblDocSubject);
            this.gboxDocInfo.Controls.Add(this.cmbDocCategory);
            this.gboxDocInfo.Controls.Add(this.txtDocSubject);
            this.gboxDocInfo.Controls.Add(this.lblDocCategory);
            this.gboxDocInfo.Name = "gboxDocInfo";
            this.gboxDocInfo.TabStop = false;
            // 
            // txtBaseDoc
            // 
            resources.ApplyResources(this.txtBaseDoc, "txtBaseDoc");
            this.txtBaseDoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBaseDoc.Name = "txtBaseDoc";
            this.txtBaseDoc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.txtBaseDoc_LinkClicked);
            // 
            // lblBaseDoc
            // 
            resources.ApplyResources(this.lblBaseDoc, "lblBaseDoc");
            this.lblBaseDoc.Name = "lblBaseDoc";
            // 
            // txtContact
            // 
            resources.ApplyResources(this.txtContact, "txtContact");
            this.txtContact.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtContact.Name = "txtContact";
            this.txtContact.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.txtContact_LinkClicked);
            // 
            // lblContact
            // 
            resources.ApplyResources(this.lblContact, "lblContact");
            this.lblContact.Name = "lblContact";
            // 
            // dtpLastModified
            // 
            resources.ApplyResources(this.dtpLastModified, "dtpLastModified");
            this.dtpLastModified.Name = "dtpLastModified";
            this.dtpLastModified.Value = new System.DateTime(2006, 9, 27, 15, 29, 43, 515);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblHyperlink
            // 
            resources.ApplyResources(this.lblHyperlink, "lblHyperlink");
            this.lblHyperlink.Name = "lblHyperlink";
            this.lblHyperlink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHyperlink_LinkClicked);
            // 
            // btnReload
            // 
            resources.ApplyResources(this.btnReload, "btnReload");
            this.btnReload.Name = "btnReload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // btnPopulateDoc
            // 
            resources.ApplyResources(this.btnPopulateDoc, "btnPopulateDoc");
            this.btnPopulateDoc.Name = "btnPopulateDoc";
            this.btnPopulateDoc.UseVisualStyleBackColor = true;
            this.btnPopulateDoc.Click += new System.EventHandler(this.btnPopulateDoc_Click);
            // 
            // gboxFlags
            // 
            resources.ApplyResources(this.gboxFlags, "gboxFlags");
            this.gboxFlags.Controls.Add(this.cbTemplate);
            this.gboxFlags.Controls.Add(this.cbSensData);
            this.gboxFlags.Controls.Add(this.cbQuickArch);
            this.gboxFlags.Controls.Add(this.cbPrivate);
            this.gboxFlags.Controls.Add(this.cbOutgoing);
            this.gboxFlags.Controls.Add(this.cbBookmark);
            this.gboxFlags.Name = "gboxFlags";
            this.gboxFlags.TabStop = false;
            // 
            // cbTemplate
            // 
            resources.ApplyResources(this.cbTemplate, "cbTemplate");
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.UseVisualStyleBackColor = true;
            this.cbTemplate.CheckedChanged += new System.EventHandler(this.cbTemplate_CheckedChanged);
            // 
            // cbSensData
            // 
            resources.ApplyResources(this.cbSensData, "cbSensData");
            this.cbSensData.Name = "cbSensData";
            this.cbSensData.UseVisualStyleBackColor = true;
            this.cbSensData.CheckedChanged += new System.EventHandler(this.cbSensData_CheckedChanged);
            // 
            // cbQuickArch
            // 
            resources.ApplyResources(this.cbQuickArch, "cbQuickArch");
            this.cbQuickArch.Name = "cbQuickArch";
            this.cbQuickArch.UseVisualStyleBackColor = true;
            this.cbQuickArch.CheckedChanged += new System.EventHandler(this.cbQuickArch_CheckedChanged);
            // 
            // cbPrivate
            // 
            resources.ApplyResources(this.cbPrivate, "cbPrivate");
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.UseVisualStyleBackColor = true;
            this.cbPrivate.CheckedChanged += new System.EventHandler(this.cbPrivate_CheckedChanged);
            // 
            // cbOutgoing
            // 
            resources.ApplyResources(this.cbOutgoing, "cbOutgoing");
            this.cbOutgoing.Name = "cbOutgoing";
            this.cbOutgoing.UseVisualStyleBackColor = true;
            this.cbOutgoing.CheckedChanged += new System.EventHandler(this.cbOutgoing_CheckedChanged);
            // 
            // cbBookmark
            // 
            resources.ApplyResources(this.cbBookmark, "cbBookmark");
            this.cbBookmark.Name = "cbBookmark";
            this.cbBookmark.UseVisualStyleBackColor = true;
            this.cbBookmark.CheckedChanged += new System.EventHandler(this.cbBookmark_CheckedChanged);
            // 
            // dtpRestored
            // 
            resources.ApplyResources(this.dtpRestored, "dtpRestored");
            this.dtpRestored.Name = "dtpRestored";
            this.dtpRestored.Value = new System.DateTime(2006, 9, 27, 15, 29, 43, 515);
            // 
            // lblRestored
            // 
            resources.ApplyResources(this.lblRestored, "lblRestored");
            this.lblRestored.Name = "lblRestored";
            // 
            // dtpRequested
            // 
            resources.ApplyResources(this.dtpRequested, "dtpRequested");
            this.dtpRequested.Name = "dtpRequested";
            this.dtpRequested.Value = new System.DateTime(2006, 9, 27, 15, 29, 43, 515);
            // 
            // lblRequested
            // 
            resources.ApplyResources(this.lblRequested, "lblRequested");
            this.lblRequested.Name = "lblRequested";
            // 
            // dtpArchived
            // 
            resources.ApplyResources(this.dtpArchived, "dtpArchived");
            this.dtpArchived.Name = "dtpArchived";
            this.dtpArchived.Value = new System.DateTime(2006, 9, 27, 15, 29, 43, 515);
            // 
            // lblArchived
            // 
            resources.ApplyResources(this.lblArchived, "lblArchived");
            this.lblArchived.Name = "lblArchived";
            // 
            // dtpCheckedOut
            // 
            resources.ApplyResources(this.dtpCheckedOut, "dtpCheckedOut");
            this.dtpCheckedOut.Name = "dtpCheckedOut";
            this.dtpCheckedOut.Value = new System.DateTime(2006, 9, 27, 15, 29, 43, 515);
            // 
            // lblCheckedOut
            // 
            resources.ApplyResources(this.lblCheckedOut, "lblCheckedOut");
            this.lblCheckedOut.Name = "lblCheckedOut";
            // 
            // btnOpenDoc
            // 
            resources.ApplyResources(this.btnOpenDoc, "btnOpenDoc");
            this.btnOpenDoc.Name = "btnOpenDoc";
            this.btnOpenDoc.UseVisualStyleBackColor = true;
            this.btnOpenDoc.Click += new System.EventHandler(this.btnOpenDoc_Click);
            // 
            // lblDocSubject
            // 
            resources.ApplyResources(this.lblDocSubject, "lblDocSubject");
            this.lblDocSubject.Name = "lblDocSubject";
            // 
            // cmbDocCategory
            // 
            resources.ApplyResources(this.cmbDocCategory, "cmbDocCategory");
            this.cmbDocCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocCategory.FormattingEnabled = true;
            this.cmbDocCategory.Name = "cmbDocCategory";
            this.cmbDocCategory.SelectedIndexChanged += new System.EventHandler(this.cmbDocCategory_SelectedIndexChanged);
            // 
            // txtDocSubject
            // 
            resources.ApplyResources(this.txtDocSubject, "txtDocSubject");
            this.txtDocSubject.Name = "txtDocSubject";
            this.txtDocSubject.TextChanged += new System.EventHandler(this.txtDocSubject_TextChanged);
            // 
            // lblDocCategory
            // 
            resources.ApplyResources(this.lblDocCategory, "lblDocCategory");
            this.lblDocCategory.Name = "lblDocCategory";
            // 
            // gboxParents
            // 
            resources.ApplyResources(this.gboxParents, "gboxParents");
            this.gboxParents.Controls.Add(this.gridParents);
            this.gboxParents.Name = "gboxParents";
            this.gboxParents.TabStop = false;
            // 
            // gridParents
            // 
            resources.ApplyResources(this.gridParents, "gridParents");
            this.gridParents.AllowUserToAddRows = false;
            this.gridParents.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.gridParents.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridParents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridParents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.docOwner,
            this.docOwnerType});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridParents.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridParents.Name = "gridParents";
            this.gridParents.ReadOnly = true;
            this.gridParents.RowHeadersVisible = false;
            this.gridParents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // docOwner
            // 
            this.docOwner.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.docOwner, "docOwner");
            this.docOwner.Name = "docOwner";
            this.docOwner.ReadOnly = true;
            // 
            // docOwnerType
            // 
            resources.ApplyResources(this.docOwnerType, "docOwnerType");
            this.docOwnerType.Name = "docOwnerType";
            this.docOwnerType.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // gboxDocHistory
            // 
            resources.ApplyResources(this.gboxDocHistory, "gboxDocHistory");
            this.gboxDocHistory.Controls.Add(this.gridDocHistory);
            this.gboxDocHistory.Controls.Add(this.cbHasPagesHistory);
            this.gboxDocHistory.Name = "gboxDocHistory";
            this.gboxDocHistory.TabStop = false;
            // 
            // gridDocHistory
            // 
            resources.ApplyResources(this.gridDocHistory, "gridDocHistory");
            this.gridDocHistory.AllowUserToAddRows = false;
            this.gridDocHistory.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Linen;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDocHistory.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gridDocHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDocHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dhVersion,
            this.dhValidFrom,
            this.dhValidatedBy,
            this.dhValidTill,
            this.dhChangedBy});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDocHistory.DefaultCellStyle = dataGridViewCellStyle4;
            this.gridDocHistory.Name = "gridDocHistory";
            this.gridDocHistory.ReadOnly = true;
            this.gridDocHistory.RowHeadersVisible = false;
            this.gridDocHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // dhVersion
            // 
            resources.ApplyResources(this.dhVersion, "dhVersion");
            this.dhVersion.Name = "dhVersion";
            this.dhVersion.ReadOnly = true;
            this.dhVersion.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dhVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dhValidFrom
            // 
            resources.ApplyResources(this.dhValidFrom, "dhValidFrom");
            this.dhValidFrom.Name = "dhValidFrom";
            this.dhValidFrom.ReadOnly = true;
            // 
            // dhValidatedBy
            // 
            resources.ApplyResources(this.dhValidatedBy, "dhValidatedBy");
            this.dhValidatedBy.Name = "dhValidatedBy";
            this.dhValidatedBy.ReadOnly = true;
            // 
            // dhValidTill
            // 
            resources.ApplyResources(this.dhValidTill, "dhValidTill");
            this.dhValidTill.Name = "dhValidTill";
            this.dhValidTill.ReadOnly = true;
            // 
            // dhChangedBy
            // 
            resources.ApplyResources(this.dhChangedBy, "dhChangedBy");
            this.dhChangedBy.Name = "dhChangedBy";
            this.dhChangedBy.ReadOnly = true;
            // 
            // cbHasPagesHistory
            // 
            resources.ApplyResources(this.cbHasPagesHistory, "cbHasPagesHistory");
            this.cbHasPagesHistory.Name = "cbHasPagesHistory";
            this.cbHasPagesHistory.UseVisualStyleBackColor = true;
            this.cbHasPagesHistory.CheckedChanged += new System.EventHandler(this.cbHasPagesHistory_CheckedChanged);
            // 
            // DocDataPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gboxDocHistory);
            this.Controls.Add(this.gboxParents);
            this.Controls.Add(this.gboxDocInfo);
            this.Name = "DocDataPanel";
            this.gboxDocInfo.ResumeLayout(false);
            this.gboxDocInfo.PerformLayout();
            this.gboxFlags.ResumeLayout(false);
            this.gboxFlags.PerformLayout();
            this.gboxParents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridParents)).EndInit();
            this.gboxDocHistory.ResumeLayout(false);
            this.gboxDocHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDocHistory)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
