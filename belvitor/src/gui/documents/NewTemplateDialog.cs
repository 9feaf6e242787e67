/*
 * Collects the choices for creating a new document in a dialog: the content source (scan, category
 * document, import, or an empty file of a chosen provider type), a subject, a category and four
 * flags. Load fills the category and provider lists, then restores the last subject, category,
 * action and empty-file type from client settings. Next validates, writes those four values back
 * and clears the cancelled flag before closing. The radio and checkbox handlers keep the subject
 * box enabled only when the subject is not taken from the document or the file name.
 */
using belvitor.db.dao;

namespace belvitor.gui.documents
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using belvitor.db.model;
    using belvitor.gui;
    using belvitor.gui.docproviders;
    using belvitor.gui.settings;
    using belvitor.gui.tools;
    
    internal class NewTemplateDialog : Form
    {
        private IContainer components;
        private GroupBox gboxDocInfo;
        private CheckBox cbPrivate;
        private CheckBox cbQuickArch;
        private CheckBox cbSensData;
        private Label lblDocSubject;
        private ComboBox cmbDocCategory;
        private TextBox txtDocSubject;
        private Label lblDocCategory;
        private Button btnCancel;
        private Button btnNext;
        private GroupBox gboxNewFrom;
        private ComboBox cmbDocTypes;
        private RadioButton rbNewFromEmptyFile;
        private RadioButton rbNewFromImport;
        private RadioButton rbNewFromScan;
        private CheckBox cbOutgoing;
        private RadioButton rbNewFromCategoryDoc;
        private GroupBox gboxFlags1;
        private GroupBox gboxFlags2;
        private CheckBox cbGetDocumentSubject;
        private CheckBox cbGetFilenameAsSubject;

        /// <summary>
        /// Starts true, so closing through the window's close box or Escape counts as cancelled;
        /// only btnNext_Click sets it false.
        /// </summary>
        private bool isCancelled = true;

        internal NewTemplateDialog()
        {
            InitializeComponent();

            this.Icon = ResUtils.GetApplicationIcon();

            this.Load += new EventHandler(this.NewDocumentDialog_Load);
            // Activated fires each time the form comes to the front, so the subject box is
            // refocused then as well, not only on first show.
            this.Activated += new EventHandler(this.NewTemplateDialog_Activated);
        }

        private void NewDocumentDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // The first category becomes the default; the saved category applied below
                // replaces it only if it still resolves.
                ArrayList arCategories = CacheDAO.GetValidDocCategories();

                this.cmbDocCategory.Items.AddRange(arCategories.ToArray());
                if (this.cmbDocCategory.Items.Count > 0)
                {
                    this.cmbDocCategory.SelectedIndex = 0;
                }

                // ToArray(typeof(string)) throws if any provider entry is not a string; the catch
                // below then shows the error, and the remaining lists and settings are left unset.
                String[] arProviders = (String[])DocProviderFactory.GetAllDocProviders().ToArray(typeof(string));

                this.cmbDocTypes.Items.AddRange(arProviders);
                if (this.cmbDocTypes.Items.Count > 0)
                {
                    this.cmbDocTypes.SelectedIndex = 0;
                }

                this.txtDocSubject.Text = ClientSettings.GetClientSetting("docSubject", "");
                // Saved values are applied only after both lists are filled, because assigning
                // SelectedItem can only pick an item that is already in the list.
                this.SetDocCategory(ClientSettings.GetClientSetting("docCategory", ""));
                // A stored number that matches no case in SetAction leaves the designer default,
                // import, checked.
                this.SetAction((NEWDOC_ACTION)ClientSettings.GetClientSettingInt("docAction", 0));
                this.SetEmptyDocType(ClientSettings.GetClientSetting("docEmptyDocType", ""));

                // Set explicitly because restoring an action that is already checked raises no
                // CheckedChanged, so the empty-file handler would not run.
                this.cmbDocTypes.Enabled = this.rbNewFromEmptyFile.Checked;
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        private void NewTemplateDialog_Activated(object sender, EventArgs e)
        {
            if (this.txtDocSubject.Enabled == true)
            {
                this.txtDocSubject.Focus();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The subject is required only while the box is enabled; when it is taken from the
            // document or file name, an empty box is accepted.
            if ((this.txtDocSubject.Enabled == true) && (this.txtDocSubject.Text.Trim().Length == 0))
            {
                Globals.ShowMessage(LangUtils.GetResString( "docSubjectMandatory"));
                return;
            }

            if (this.cmbDocCategory.SelectedItem == null)
            {
                Globals.ShowMessage(LangUtils.GetResString( "docCategoryMandatory"));
                return;
            }

            ClientSettings.SetClientSetting("docSubject", this.txtDocSubject.Text);
            // Stored as ToString text, which SetDocCategory later passes to
            // CacheDAO.GetDocCategory to find the category again.
            ClientSettings.SetClientSetting("docCategory", this.cmbDocCategory.SelectedItem.ToString());
            ClientSettings.SetClientSettingInt("docAction", (int)this.GetAction());
            // Saved whatever action is chosen, so the provider type is remembered even when the
            // empty-file option is not used; it is null if nothing is selected.
            ClientSettings.SetClientSetting("docEmptyDocType", this.EmptyDocType);

            this.isCancelled = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.isCancelled = true;
            this.Close();
        }

        internal bool IsCancelled
        {
            get { return this.isCancelled; }
        }

        internal String GetDocSubject()
        {
            return this.txtDocSubject.Text;
        }

        internal DocumentCategory GetDocCategory()
        {
            // SelectedIndex is -1 when the cache returned no categories or nothing is selected.
            if (this.cmbDocCategory.SelectedIndex < 0)
            {
                return null;
            }

            // The items are the objects returned by CacheDAO.GetValidDocCategories, so the cast
            // matches what Load added.
            DocumentCategory category = (DocumentCategory)this.cmbDocCategory.SelectedItem;
            return category;
        }

        internal void SetDocCategory(String sDocCategory)
        {
            if ((sDocCategory == null) || (sDocCategory.Length == 0))
            {
                return;
            }
            DocumentCategory category = CacheDAO.GetDocCategory(sDocCategory);
            if (category == null)
            {
                return;
            }
            // Selection succeeds only if the looked-up object is equal to one of the list items.
            this.cmbDocCategory.SelectedItem = category;
        }

        /// <summary>
        /// The radio buttons share one group box, so at most one is checked; NO_ACTION is returned
        /// only if none is.
        /// </summary>
        internal NEWDOC_ACTION GetAction()
        {
            if (this.rbNewFromScan.Checked == true)
            {
                return NEWDOC_ACTION.SCAN_DOC;
            }
            else if (this.rbNewFromCategoryDoc.Checked == true)
            {
                return NEWDOC_ACTION.USE_CATEGORY_DOC;
            }
            else if (this.rbNewFromImport.Checked == true)
            {
                return NEWDOC_ACTION.IMPORT_DOC;
            }
            else if (this.rbNewFromEmptyFile.Checked == true)
            {
                return NEWDOC_ACTION.EMPTY_DOC;
            }

            return NEWDOC_ACTION.NO_ACTION;
        }

        internal void SetAction(NEWDOC_ACTION action)
        {
            switch (action)
            {
                case NEWDOC_ACTION.SCAN_DOC:
                    this.rbNewFromScan.Checked = true;
                    break;
                case NEWDOC_ACTION.USE_CATEGORY_DOC:
                    this.rbNewFromCategoryDoc.Checked = true;
                    break;
                case NEWDOC_ACTION.IMPORT_DOC:
                    this.rbNewFromImport.Checked = true;
                    break;
                case NEWDOC_ACTION.EMPTY_DOC:
                    this.rbNewFromEmptyFile.Checked = true;
                    break;
            }
        }

        internal bool IsSubjectFromDocument
        {
            get { return this.cbGetDocumentSubject.Checked; } 
        }

        internal bool IsSubjectFromFilename
        {
            get { return this.cbGetFilenameAsSubject.Checked; }
        }

        /// <summary>
        /// Null when no provider is selected, for example when the provider list is empty.
        /// </summary>
        internal String EmptyDocType
        {
            get { return (String)this.cmbDocTypes.SelectedItem; }
        }

        internal void SetEmptyDocType(String sDocType)
        {
            // A null or empty value keeps the first provider that Load selected.
            if ( ( sDocType != null ) && ( sDocType.Length > 0 ) )
            {
                this.cmbDocTypes.SelectedItem = sDocType;
            }
        }

        internal bool IsOutgoing
        {
            get { return this.cbOutgoing.Checked; }
        }

        internal bool IsPrivate
        {
            get { return this.cbPrivate.Checked; }
        }

        internal bool IsSensData
        {
            get { return this.cbSensData.Checked; }
        }

        internal bool IsQuickArch
        {
            get { return this.cbQuickArch.Checked; }
        }

        /// <summary>
        /// CheckedChanged also fires on the radio being unchecked, so each of these handlers runs
        /// whenever any option changes and writes txtDocSubject.Enabled.
        /// </summary>
        private void rbNewFromScan_CheckedChanged(object sender, EventArgs e)
        {
            this.txtDocSubject.Enabled = true;
        }

        private void rbNewFromCategoryDoc_CheckedChanged(object sender, EventArgs e)
        {
            // The document-subject checkbox is usable only with this option, but its checked state
            // (checked by default) still decides whether a subject must be typed.
            this.cbGetDocumentSubject.Enabled = this.rbNewFromCategoryDoc.Checked;
            this.txtDocSubject.Enabled = !this.cbGetDocumentSubject.Checked;
        }

        private void rbNewFromImport_CheckedChanged(object sender, EventArgs e)
        {
            this.cbGetFilenameAsSubject.Enabled = this.rbNewFromImport.Checked;
            // Same rule for import: with the file-name checkbox checked, the subject box is
            // disabled and btnNext_Click skips the subject check.
            this.txtDocSubject.Enabled = !this.cbGetFilenameAsSubject.Checked;
        }

        private void rbNewFromEmptyFile_CheckedChanged_1(object sender, EventArgs e)
        {
            this.cmbDocTypes.Enabled = this.rbNewFromEmptyFile.Checked;
            // Empty-file and scan creation always need a typed subject.
            this.txtDocSubject.Enabled = true;
        }

        private void cbGetDocumentSubject_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking lets the user type a subject, which then becomes mandatory on Next.
            this.txtDocSubject.Enabled = !this.cbGetDocumentSubject.Checked;
        }

        private void cbGetFilenameAsSubject_CheckedChanged(object sender, EventArgs e)
        {
            this.txtDocSubject.Enabled = !this.cbGetFilenameAsSubject.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components holds only non-control components; the child controls are disposed by
                // base.Dispose.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the form's resources through ApplyResources; the
        /// defaults set here are import checked and the outgoing, document-subject and
        /// file-name-subject boxes checked, and CheckedChanged handlers are attached after those
        /// Checked assignments so they do not fire during setup.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(NewTemplateDialog));
            this.gboxDocInfo = new GroupBox();
            this.gboxFlags2 = new GroupBox();
            this.cbSensData = new CheckBox();
            this.cbQuickArch = new CheckBox();
            this.gboxFlags1 = new GroupBox();
            this.cbOutgoing = new CheckBox();
            this.cbPrivate = new CheckBox();
            this.lblDocSubject = new Label();
            this.cmbDocCategory = new ComboBox();
            this.txtDocSubject = new TextBox();
            this.lblDocCategory = new Label();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.gboxNewFrom = new GroupBox();
            this.cbGetDocumentSubject = new CheckBox();
            this.cbGetFilenameAsSubject = new CheckBox();
            this.rbNewFromCategoryDoc = new RadioButton();
            this.cmbDocTypes = new ComboBox();
            this.rbNewFromEmptyFile = new RadioButton();
            this.rbNewFromImport = new RadioButton();
            this.rbNewFromScan = new RadioButton();
            this.gboxDocInfo.SuspendLayout();
            this.gboxFlags2.SuspendLayout();
            this.gboxFlags1.SuspendLayout();
            this.gboxNewFrom.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.gboxDocInfo, "gboxDocInfo");
            this.gboxDocInfo.Controls.Add(this.gboxFlags2);
            this.gboxDocInfo.Controls.Add(this.gboxFlags1);
            this.gboxDocInfo.Controls.Add(this.lblDocSubject);
            this.gboxDocInfo.Controls.Add(this.cmbDocCategory);
            this.gboxDocInfo.Controls.Add(this.txtDocSubject);
            this.gboxDocInfo.Controls.Add(this.lblDocCategory);
            this.gboxDocInfo.Name = "gboxDocInfo";
            this.gboxDocInfo.TabStop = false;
            manager.ApplyResources(this.gboxFlags2, "gboxFlags2");
            this.gboxFlags2.Controls.Add(this.cbSensData);
            this.gboxFlags2.Controls.Add(this.cbQuickArch);
            this.gboxFlags2.Name = "gboxFlags2";
            this.gboxFlags2.TabStop = false;
            manager.ApplyResources(this.cbSensData, "cbSensData");
            this.cbSensData.Name = "cbSensData";
            this.cbSensData.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.cbQuickArch, "cbQuickArch");
            this.cbQuickArch.Name = "cbQuickArch";
            this.cbQuickArch.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.gboxFlags1, "gboxFlags1");
            this.gboxFlags1.Controls.Add(this.cbOutgoing);
            this.gboxFlags1.Controls.Add(this.cbPrivate);
            this.gboxFlags1.Name = "gboxFlags1";
            this.gboxFlags1.TabStop = false;
            manager.ApplyResources(this.cbOutgoing, "cbOutgoing");
            this.cbOutgoing.Checked = true;
            this.cbOutgoing.CheckState = CheckState.Checked;
            this.cbOutgoing.Name = "cbOutgoing";
            this.cbOutgoing.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.cbPrivate, "cbPrivate");
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.UseVisualStyleBackColor = true;
            manager.ApplyResources(this.lblDocSubject, "lblDocSubject");
            this.lblDocSubject.Name = "lblDocSubject";
            this.cmbDocCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDocCategory.FormattingEnabled = true;
            manager.ApplyResources(this.cmbDocCategory, "cmbDocCategory");
            this.cmbDocCategory.Name = "cmbDocCategory";
            manager.ApplyResources(this.txtDocSubject, "txtDocSubject");
            this.txtDocSubject.Name = "txtDocSubject";
            manager.ApplyResources(this.lblDocCategory, "lblDocCategory");
            this.lblDocCategory.Name = "lblDocCategory";
            manager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            manager.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            manager.ApplyResources(this.gboxNewFrom, "gboxNewFrom");
            this.gboxNewFrom.Controls.Add(this.cbGetDocumentSubject);
            this.gboxNewFrom.Controls.Add(this.cbGetFilenameAsSubject);
            this.gboxNewFrom.Controls.Add(this.rbNewFromCategoryDoc);
            this.gboxNewFrom.Controls.Add(this.cmbDocTypes);
            this.gboxNewFrom.Controls.Add(this.rbNewFromEmptyFile);
            this.gboxNewFrom.Controls.Add(this.rbNewFromImport);
            this.gboxNewFrom.Controls.Add(this.rbNewFromScan);
            this.gboxNewFrom.Name = "gboxNewFrom";
            this.gboxNewFrom.TabStop = false;
            manager.ApplyResources(this.cbGetDocumentSubject, "cbGetDocumentSubject");
            this.cbGetDocumentSubject.Checked = true;
            this.cbGetDocumentSubject.CheckState = CheckState.Checked;
            this.cbGetDocumentSubject.Name = "cbGetDocumentSubject";
            this.cbGetDocumentSubject.UseVisualStyleBackColor = true;
            this.cbGetDocumentSubject.CheckedChanged += new EventHandler(this.cbGetDocumentSubject_CheckedChanged);
            manager.ApplyResources(this.cbGetFilenameAsSubject, "cbGetFilenameAsSubject");
            this.cbGetFilenameAsSubject.Checked = true;
            this.cbGetFilenameAsSubject.CheckState = CheckState.Checked;
            this.cbGetFilenameAsSubject.Name = "cbGetFilenameAsSubject";
            this.cbGetFilenameAsSubject.UseVisualStyleBackColor = true;
            this.cbGetFilenameAsSubject.CheckedChanged += new EventHandler(this.cbGetFilenameAsSubject_CheckedChanged);
            manager.ApplyResources(this.rbNewFromCategoryDoc, "rbNewFromCategoryDoc");
            this.rbNewFromCategoryDoc.Name = "rbNewFromCategoryDoc";
            this.rbNewFromCategoryDoc.UseVisualStyleBackColor = true;
            this.rbNewFromCategoryDoc.CheckedChanged += new EventHandler(this.rbNewFromCategoryDoc_CheckedChanged);
            this.cmbDocTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDocTypes.FormattingEnabled = true;
            manager.ApplyResources(this.cmbDocTypes, "cmbDocTypes");
            this.cmbDocTypes.Name = "cmbDocTypes";
            manager.ApplyResources(this.rbNewFromEmptyFile, "rbNewFromEmptyFile");
            this.rbNewFromEmptyFile.Name = "rbNewFromEmptyFile";
            this.rbNewFromEmptyFile.UseVisualStyleBackColor = true;
            this.rbNewFromEmptyFile.CheckedChanged += new EventHandler(this.rbNewFromEmptyFile_CheckedChanged_1);
            manager.ApplyResources(this.rbNewFromImport, "rbNewFromImport");
            this.rbNewFromImport.Checked = true;
            this.rbNewFromImport.Name = "rbNewFromImport";
            this.rbNewFromImport.TabStop = true;
            this.rbNewFromImport.UseVisualStyleBackColor = true;
            this.rbNewFromImport.CheckedChanged += new EventHandler(this.rbNewFromImport_CheckedChanged);
            manager.ApplyResources(this.rbNewFromScan, "rbNewFromScan");
            this.rbNewFromScan.Name = "rbNewFromScan";
            this.rbNewFromScan.UseVisualStyleBackColor = true;
            this.rbNewFromScan.CheckedChanged += new EventHandler(this.rbNewFromScan_CheckedChanged);
            manager.ApplyResources(this, "$this");
            this.AcceptButton = this.btnNext;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            base.Controls.Add(this.gboxDocInfo);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnNext);
            base.Controls.Add(this.gboxNewFrom);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.Name = "NewTemplateDialog";
            base.ShowInTaskbar = false;
            this.gboxDocInfo.ResumeLayout(false);
            this.gboxDocInfo.PerformLayout();
            this.gboxFlags2.ResumeLayout(false);
            this.gboxFlags2.PerformLayout();
            this.gboxFlags1.ResumeLayout(false);
            this.gboxFlags1.PerformLayout();
            this.gboxNewFrom.ResumeLayout(false);
            this.gboxNewFrom.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
