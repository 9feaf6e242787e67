/*
 * Collects how a new document is to be created (scan, template, category document, import,
 * hyperlink or empty file), along with its subject, category and flags. On Load the dialog fills
 * the category and document-type lists, restores the previous choices from client settings, and
 * copies the privacy flags from the data source's parent. The CheckedChanged handlers keep the
 * subject box, the outgoing and populate flags, and each action's own options consistent with the
 * chosen action. btnNext validates the input, writes the choices back to client settings and
 * clears isCancelled. A caller checks IsCancelled, then reads the result through the getters and
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using belvitor.gui.docproviders;
using belvitor.gui.ds;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.documents
{
    /// <summary>
    /// Stored in client settings as its int value under "docAction", so reordering members changes
    /// what saved values mean. NO_ACTION (0) is also the default read back when nothing is saved.
    /// </summary>
    enum NEWDOC_ACTION { NO_ACTION, IMPORT_DOC, SCAN_DOC, USE_TEMPLATE, USE_CATEGORY_DOC, USE_HYPERLINK, EMPTY_DOC};    
	/// <summary>
	/// Window to select actions that will be done when new document must be created.
	/// </summary>
	internal class NewDocumentDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// May be null; it is used only in Load to read the parent's privacy flags.
        /// </summary>
        private IBaseDS dataSrc;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gboxNewFrom;
        private System.Windows.Forms.RadioButton rbNewFromTemplate;
		private System.Windows.Forms.RadioButton rbNewFromScan;
		private System.Windows.Forms.TextBox txtDocSubject;
		private System.Windows.Forms.Label lblDocSubject;
		private System.Windows.Forms.RadioButton rbNewFromImport;
		private System.Windows.Forms.RadioButton rbNewFromEmptyFile;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cmbDocCategory;
		private System.Windows.Forms.Label lblDocCategory;
		private System.Windows.Forms.ComboBox cmbDocTypes;
		private System.Windows.Forms.GroupBox gboxDocInfo;
		private System.Windows.Forms.CheckBox cbQuickArch;
		private System.Windows.Forms.CheckBox cbSensData;
		private System.Windows.Forms.CheckBox cbPrivate;
		private System.Windows.Forms.CheckBox cbOutgoing;
		private System.Windows.Forms.CheckBox cbPopulate;
        private System.Windows.Forms.RadioButton rbNewFromCategory;
        private System.Windows.Forms.GroupBox gboxFlags1;
        private System.Windows.Forms.GroupBox gboxFlags2;
        private System.Windows.Forms.CheckBox cbGetDocumentSubject;
        private System.Windows.Forms.CheckBox cbGetTemplateSubject;
        private System.Windows.Forms.CheckBox cbGetFilenameAsSubject;
        private Button btnOpenHyperlink;
        private TextBox txtHyperlink;
        private RadioButton rbNewFromHyperlink;
        private CheckBox cbLinkOnly;
        private CheckBox cbCatDocLinkOnly;

        /// <summary>
        /// Starts true so that closing by the title bar or Escape (CancelButton) reports a cancel;
        /// only a validated btnNext sets it false.
        /// </summary>
        private bool isCancelled = true;
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataSrc">To get metadata values</param>
        internal NewDocumentDialog(IBaseDS dataSrc)
        {
			this.dataSrc   = dataSrc;

			// The controls are created here, so the icon and the Leave subscription must come
			// after this call. Setting Icon afterwards also replaces the null icon set inside
			// InitializeComponent.
			InitializeComponent();
			Icon           = ResUtils.GetApplicationIcon();
			this.Load     += new EventHandler(NewDocumentDialog_Load);
			this.Activated+= new EventHandler(NewDocumentDialog_Activated);
            this.txtHyperlink.Leave += new EventHandler(txtHyperlink_Leave);
        }

		/// <summary>
		/// Called on form is loaded
		/// </summary>
		private void NewDocumentDialog_Load(object sender, EventArgs e)
		{
			// Any failure is shown through Globals.ShowError, and the remaining load steps are
			// skipped.
			try
			{
				// The lists are filled first because SetDocCategory and SetEmptyDocType can only
				// select items that are already present. Index 0 is the fallback when no saved
				// value matches.
				ArrayList validList = CacheDAO.GetValidDocCategories();
				cmbDocCategory.Items.AddRange(validList.ToArray());
				if ( cmbDocCategory.Items.Count > 0 )
					cmbDocCategory.SelectedIndex = 0;

                // ArrayList.ToArray(typeof(string)) throws InvalidCastException if any provider
                // entry is not a string. EmptyDocType later relies on every item being a string.
                string[] userProviders = (string[])DocProviderFactory.GetAllDocProviders().ToArray(typeof(string));
				cmbDocTypes.Items.AddRange(userProviders);
				if (cmbDocTypes.Items.Count > 0 )
					cmbDocTypes.SelectedIndex = 0;

				txtDocSubject.Text = ClientSettings.GetClientSetting("docSubject", "");
				SetDocCategory(ClientSettings.GetClientSetting("docCategory", ""));
				// Checking a radio button raises CheckedChanged, so the handlers below set the
				// dependent controls. A saved 0 (NO_ACTION) matches no case in SetAction, so the
				// designer default, import, stays checked.
				SetAction((NEWDOC_ACTION)ClientSettings.GetClientSettingInt("docAction", 0));
				SetEmptyDocType(ClientSettings.GetClientSetting("docEmptyDocType", ""));
				// Set explicitly because rbNewFromEmptyFile_CheckedChanged_1 runs only when the
				// state actually changes.
				this.cmbDocTypes.Enabled = this.rbNewFromEmptyFile.Checked;

				// The privacy flags default to unchecked in the designer; a parent overrides all
				// three.
				if ( dataSrc != null && dataSrc.GetParent() != null )
				{
					Object parent = dataSrc.GetParent();
					
					bool bPrivy, bSensData, bQuickArch;
					ParentUtils.GetParentPrivacyFlags(parent, out bPrivy, out bSensData, out bQuickArch);
					cbPrivate.Checked=bPrivy;
					cbSensData.Checked=bSensData;
					cbQuickArch.Checked=bQuickArch;
				}

			}
			catch (Exception exp) 
			{
                Globals.ShowError(exp);
			}
		}

        /// <summary>
        /// Set focus to document subject or hyperlink text box.
        /// </summary>
        private void NewDocumentDialog_Activated(object sender, System.EventArgs e)
        {
            // Activated fires each time the form regains focus, so focus returns to the hyperlink
            // box in hyperlink mode and otherwise to the subject box.
            if (this.txtHyperlink.Enabled)
                this.txtHyperlink.Focus();
            else if ( this.txtDocSubject.Enabled )
                this.txtDocSubject.Focus();
        }

		/// <summary>
		/// Record user selection and close this form.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// A subject is required only while its box is enabled. The box is disabled while the
			// active action's "get subject" checkbox is checked.
			if ( this.txtDocSubject.Enabled && txtDocSubject.Text.Trim().Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("docSubjectMandatory"));
				return;
			}

            if (this.cmbDocCategory.SelectedItem == null)
			{
				Globals.ShowMessage(LangUtils.GetResString("docCategoryMandatory"));
				return;
			}

            if (this.txtHyperlink.Enabled)
            {
                string sHyperlink = this.txtHyperlink.Text.Trim();
                if ( sHyperlink.Length == 0 || sHyperlink.Equals("http://") )
                {
                    Globals.ShowMessage(LangUtils.GetResString("invalidHyperlink"));
                    return;
                }
            }

            // Settings are written only after every check passes, so a cancel or a failed
            // validation keeps the previous defaults. The category is stored by its ToString text
            // and found again through CacheDAO.GetDocCategory.
            ClientSettings.SetClientSetting("docSubject",       txtDocSubject.Text);
            ClientSettings.SetClientSetting("docCategory",      cmbDocCategory.SelectedItem.ToString());
            ClientSettings.SetClientSettingInt("docAction",     (int)this.GetAction());
            ClientSettings.SetClientSetting("docEmptyDocType",  this.EmptyDocType);

            isCancelled = false;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            // btnCancel also carries DialogResult.Cancel and is the form's CancelButton.
            isCancelled = true;
			Close();
		}

        /// <summary>
        /// Check if dialog is cancelled.
        /// </summary>
        internal bool IsCancelled
        {
            get
            {
                return isCancelled;
            }
        }

        /// <summary>
        /// Get document subject that user had entered.
        /// </summary>
		internal string GetDocSubject()
		{
			return this.txtDocSubject.Text;
		}

        /// <summary>
        /// Get document category that user had selected.
        /// </summary>
        /// <returns>Document category selected by user.</returns>
		internal DocumentCategory GetDocCategory()
		{
            // Returns null when the category list is empty, so Load selected nothing.
            if (cmbDocCategory.SelectedIndex < 0)
                return null;

            // The cast throws InvalidCastException if the list held anything other than
            // DocumentCategory objects.
            DocumentCategory documentCategory = (DocumentCategory)this.cmbDocCategory.SelectedItem;
			return documentCategory;		
		}

        /// <summary>
        /// Set document category selected by user
        /// </summary>
        internal void SetDocCategory(string sDocCategory)
        {
            // Null or empty input, or a name CacheDAO cannot resolve, leaves the current selection
            // unchanged. Selection relies on the cached object comparing equal to a list item.
            if (sDocCategory == null || sDocCategory.Length == 0)
                return;
            DocumentCategory docCategory = CacheDAO.GetDocCategory(sDocCategory);
            if (docCategory == null)
                return;

            this.cmbDocCategory.SelectedItem = docCategory;
        }

        /// <summary>
        /// Get new document action that user had selected.
        /// </summary>
		internal NEWDOC_ACTION GetAction()
		{
            // All action buttons share gboxNewFrom, so at most one is checked. NO_ACTION comes
            // back only when none is checked.
            if ( this.rbNewFromScan.Checked )
            {
                return NEWDOC_ACTION.SCAN_DOC;
            }

            if ( this.rbNewFromTemplate.Checked )
            {
                return NEWDOC_ACTION.USE_TEMPLATE;
            }

            if (this.rbNewFromCategory.Checked)
            {
                return NEWDOC_ACTION.USE_CATEGORY_DOC;
            }

            if ( this.rbNewFromImport.Checked )
            {
                return NEWDOC_ACTION.IMPORT_DOC;
            }

            if ( this.rbNewFromHyperlink.Checked )
            {
                return NEWDOC_ACTION.USE_HYPERLINK;
            }

            if ( this.rbNewFromEmptyFile.Checked )
            {
                return NEWDOC_ACTION.EMPTY_DOC;
            }

            return NEWDOC_ACTION.NO_ACTION;
		}

        /// <summary>
        /// Set document action
        /// </summary>
        /// <param name="action"></param>
        internal void SetAction(NEWDOC_ACTION action)
        {

            // NO_ACTION, and any value outside the enum, leaves the current radio selection as it
            // is.
            switch (action)
            {
                case NEWDOC_ACTION.SCAN_DOC:
                    this.rbNewFromScan.Checked = true;
                    break;

                case NEWDOC_ACTION.USE_TEMPLATE:
                    this.rbNewFromTemplate.Checked = true;
                    break;

                case NEWDOC_ACTION.USE_CATEGORY_DOC:
                    this.rbNewFromCategory.Checked = true;
                    break;

                case NEWDOC_ACTION.IMPORT_DOC:
                    this.rbNewFromImport.Checked = true;
                    break;

                case NEWDOC_ACTION.USE_HYPERLINK:
                    this.rbNewFromHyperlink.Checked = true;
                    break;

                case NEWDOC_ACTION.EMPTY_DOC:
                    this.rbNewFromEmptyFile.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Check if document subject must be retrieved from document.
        /// </summary>
        internal bool IsSubjectFromDocument
        {
            get
            {
                return this.cbGetDocumentSubject.Checked;
            }
        }

        /// <summary>
        /// Check to create document link only.
        /// </summary>
        internal bool IsDocumentLinkOnly
        {
            get 
            {
                // Reads cbCatDocLinkOnly, which defaults to checked and is enabled only while the
                // category action is selected.
                return this.cbCatDocLinkOnly.Checked;
            }
        }

        /// <summary>
        /// Check if document subject must be retrieved from template.
        /// </summary>
        internal bool IsSubjectFromTemplate
        {
            get
            {
                return this.cbGetTemplateSubject.Checked;
            }
        }

        /// <summary>
        /// Check if filename must be used as document subject
        /// </summary>
        internal bool IsSubjectFromFilename
        {
            get
            {
                return this.cbGetFilenameAsSubject.Checked;
            }
        }

        /// <summary>
        /// Check to create file link only.
        /// </summary>
        internal bool IsFileLinkOnly
        {
            get
            {
                return cbLinkOnly.Checked;
            }
        }

        /// <summary>
        /// Get web address entered by user.
        /// </summary>
        /// <returns>Web address entered by user.</returns>
        internal string WebAddress
        {
            get
            {
                return txtHyperlink.Text.Trim();
            }
        }

        /// <summary>
        /// Get document type of empty document that user had selected.
        /// </summary>
        /// <returns>Document type to create.</returns>
        internal string EmptyDocType
        {
            get
            {
                // Null when nothing is selected, for example when no document provider exists.
                return (string)this.cmbDocTypes.SelectedItem;
            }
        }

        /// <summary>
        /// Set empty document type
        /// </summary>
        internal void SetEmptyDocType(string sDocType)
        {
            // Matched against the provider strings; null or empty input keeps the current
            // selection.
            if (sDocType != null && sDocType.Length > 0)
                cmbDocTypes.SelectedItem = sDocType;
        }

        /// <summary>
        /// Check for outgoing document
        /// </summary>
		internal bool IsOutgoing
		{
			get
			{
				return cbOutgoing.Checked;
			}
		}

        /// <summary>
        /// Check to populate document metadata value based on parent.
        /// </summary>
		internal bool IsPopulate
		{
			get
			{
				return this.cbPopulate.Checked;
			}
		}

        /// <summary>
        /// Check for privacy
        /// </summary>
		internal bool IsPrivate
		{
			get
			{
				return this.cbPrivate.Checked;
			}
		}

        /// <summary>
        /// Check for sensitive data.
        /// </summary>
		internal bool IsSensData
		{
			get
			{
				return this.cbSensData.Checked;
			}
		}

        /// <summary>
        /// Check for quick archive document
        /// </summary>
		internal bool IsQuickArch
		{
			get
			{
				return this.cbQuickArch.Checked;
			}
		}

        #region Event Handler
        /// <summary>
        /// Every action handler runs both when its button is checked and when it is unchecked. That
        /// is why the Enabled assignments copy .Checked, so the options turn off again when the
        /// action is left.
        /// </summary>
        private void rbNewFromScan_CheckedChanged(object sender, System.EventArgs e)
        {
            //for scan, disable outgoing flag
            if (this.rbNewFromScan.Checked == true)
            {
                // Clearing cbOutgoing also clears cbPopulate through cbOutgoing_CheckedChanged.
                this.cbOutgoing.Checked = false;
            }
            txtDocSubject.Enabled = true;
        }

        private void rbNewFromCategory_CheckedChanged(object sender, EventArgs e)
        {
            //for category doc, enable outgoing flag
            if (this.rbNewFromCategory.Checked)
            {
                this.cbOutgoing.Checked = true;
            }
            this.cbGetDocumentSubject.Enabled = this.rbNewFromCategory.Checked;
            this.cbCatDocLinkOnly.Enabled     = this.rbNewFromCategory.Checked;
            // Uses the checkbox state even while the action is being unchecked; the designer
            // default checks cbGetDocumentSubject, so the subject box starts disabled.
            this.txtDocSubject.Enabled        = !(cbGetDocumentSubject.Checked);
        }

        private void rbNewFromTemplate_CheckedChanged(object sender, System.EventArgs e)
        {
            //for template, enable outgoing flag
            if (this.rbNewFromTemplate.Checked == true)
            {
                this.cbOutgoing.Checked = true;
            }
            this.cbGetTemplateSubject.Enabled = this.rbNewFromTemplate.Checked;
            // Same rule for templates: the subject box stays disabled while cbGetTemplateSubject
            // is checked.
            txtDocSubject.Enabled        = !(cbGetTemplateSubject.Checked);
        }

        private void rbNewFromImport_CheckedChanged(object sender, System.EventArgs e)
        {
            //for import, disable outgoing flag
            if (this.rbNewFromImport.Checked == true)
            {
                this.cbOutgoing.Checked = false;
            }
            this.cbGetFilenameAsSubject.Enabled = this.rbNewFromImport.Checked;
            this.cbLinkOnly.Enabled             = this.rbNewFromImport.Checked;
            // Same rule for imports, driven by cbGetFilenameAsSubject, which defaults to checked.
            txtDocSubject.Enabled               = !(cbGetFilenameAsSubject.Checked);
        }

        private void rbNewFromHyperlink_CheckedChanged(object sender, EventArgs e)
        {
            //for hyperlink, disable outgoing flag
            if (this.rbNewFromHyperlink.Checked == true)
            {
                cbOutgoing.Checked = false;
            }
            txtHyperlink.Enabled    = this.rbNewFromHyperlink.Checked;
            btnOpenHyperlink.Enabled = this.rbNewFromHyperlink.Checked;
            txtDocSubject.Enabled   = true;
            // Called on both check and uncheck; Focus returns false and does nothing while the box
            // is disabled.
            txtHyperlink.Focus();
        }

        void txtHyperlink_Leave(object sender, EventArgs e)
        {
            if (txtHyperlink.Text.Trim().IndexOf(":") < 0)
            {
                txtHyperlink.Text = "http://" + txtHyperlink.Text.Trim();
            }
        }

        private void btnOpenHyperlink_Click(object sender, EventArgs e)
        {
            try
            {
                string sHyperlink = txtHyperlink.Text.Trim();
                // The bare prefix has no target, so a fixed default address is opened instead.
                if (sHyperlink.Equals("http://"))
                    sHyperlink = "http://www.google.com";
                
                // Exceptions from launching the shell process are shown rather than propagated.
                WinUtils.RunShellProcess(sHyperlink, null);
            }
            catch (Exception exp)
            {
                Globals.ShowError(exp);
            }
        }

        private void rbNewFromEmptyFile_CheckedChanged_1(object sender, EventArgs e)
        {
            // The type list is usable only for empty documents, and every other action disables it
            // through this same handler.
            this.cmbDocTypes.Enabled = this.rbNewFromEmptyFile.Checked;
            this.txtDocSubject.Enabled = true;
            if (this.rbNewFromEmptyFile.Checked == true)
            {
                // The order matters: checking cbOutgoing sets cbPopulate to true via
                // cbOutgoing_CheckedChanged, so cbPopulate must be cleared afterwards to end
                // unchecked.
                this.cbOutgoing.Checked = true;
                this.cbPopulate.Checked = false;
            }
        }

        private void cbOutgoing_CheckedChanged(object sender, EventArgs e)
        {
            // Populate follows outgoing on every change, but the user can still toggle populate on
            // its own afterwards.
            this.cbPopulate.Checked = this.cbOutgoing.Checked;
        }

        private void cbGetDocumentSubject_CheckedChanged(object sender, System.EventArgs e)
        {
            // The three subject-source checkboxes each switch the subject box off while checked,
            // which also lifts the subject requirement in btnNext.
            txtDocSubject.Enabled = !cbGetDocumentSubject.Checked ;
        }

        private void cbGetTemplateSubject_CheckedChanged(object sender, System.EventArgs e)
        {
            txtDocSubject.Enabled = !cbGetTemplateSubject.Checked ;
        }

        private void cbGetFilenameAsSubject_CheckedChanged(object sender, System.EventArgs e)
        {
            txtDocSubject.Enabled = !cbGetFilenameAsSubject.Checked ;
        }
       #endregion

        #region InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer creates components that need it, so it is
            // checked before disposal.
            if (disposing && components != null)
				components.Dispose();
			
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDocumentDialog));
            this.gboxNewFrom = new System.Windows.Forms.GroupBox();
            this.cbCatDocLinkOnly = new System.Windows.Forms.CheckBox();
            this.cbLinkOnly = new System.Windows.Forms.CheckBox();
            this.btnOpenHyperlink = new System.Windows.Forms.Button();
            this.txtHyperlink = new System.Windows.Forms.TextBox();
            this.rbNewFromHyperlink = new System.Windows.Forms.RadioButton();
            this.cbGetDocumentSubject = new System.Windows.Forms.CheckBox();
            this.cbGetTemplateSubject = new System.Windows.Forms.CheckBox();
            this.cbGetFilenameAsSubject = new System.Windows.Forms.CheckBox();
            this.rbNewFromCategory = new System.Windows.Forms.RadioButton();
            this.cmbDocTypes = new System.Windows.Forms.ComboBox();
            this.rbNewFromEmptyFile = new System.Windows.Forms.RadioButton();
            this.rbNewFromImport = new System.Windows.Forms.RadioButton();
            this.rbNewFromTemplate = new System.Windows.Forms.RadioButton();
            this.rbNewFromScan = new System.Windows.Forms.RadioButton();
            this.txtDocSubject = new System.Windows.Forms.TextBox();
            this.lblDocSubject = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbDocCategory = new System.Windows.Forms.ComboBox();
            this.lblDocCategory = new System.Windows.Forms.Label();
            this.gboxDocInfo = new System.Windows.Forms.GroupBox();
            this.gboxFlags2 = new System.Windows.Forms.GroupBox();
            this.cbPrivate = new System.Windows.Forms.CheckBox();
            this.cbQuickArch = new System.Windows.Forms.CheckBox();
            this.cbSensData = new System.Windows.Forms.CheckBox();
            this.gboxFlags1 = new System.Windows.Forms.GroupBox();
            this.cbOutgoing = new System.Windows.Forms.CheckBox();
            this.cbPopulate = new System.Windows.Forms.CheckBox();
            this.gboxNewFrom.SuspendLayout();
            this.gboxDocInfo.SuspendLayout();
            this.gboxFlags2.SuspendLayout();
            this.gboxFlags1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxNewFrom
            // 
            this.gboxNewFrom.AccessibleDescription = null;
            this.gboxNewFrom.AccessibleName = null;
            resources.ApplyResources(this.gboxNewFrom, "gboxNewFrom");
            this.gboxNewFrom.BackgroundImage = null;
            this.gboxNewFrom.Controls.Add(this.cbCatDocLinkOnly);
            this.gboxNewFrom.Controls.Add(this.cbLinkOnly);
            this.gboxNewFrom.Controls.Add(this.btnOpenHyperlink);
            this.gboxNewFrom.Controls.Add(this.txtHyperlink);
            this.gboxNewFrom.Controls.Add(this.rbNewFromHyperlink);
            this.gboxNewFrom.Controls.Add(this.cbGetDocumentSubject);
            this.gboxNewFrom.Controls.Add(this.cbGetTemplateSubject);
            this.gboxNewFrom.Controls.Add(this.cbGetFilenameAsSubject);
            this.gboxNewFrom.Controls.Add(this.rbNewFromCategory);
            this.gboxNewFrom.Controls.Add(this.cmbDocTypes);
            this.gboxNewFrom.Controls.Add(this.rbNewFromEmptyFile);
            this.gboxNewFrom.Controls.Add(this.rbNewFromImport);
            this.gboxNewFrom.Controls.Add(this.rbNewFromTemplate);
            this.gboxNewFrom.Controls.Add(this.rbNewFromScan);
            this.gboxNewFrom.Font = null;
            this.gboxNewFrom.Name = "gboxNewFrom";
            this.gboxNewFrom.TabStop = false;
            // 
            // cbCatDocLinkOnly
            // 
            this.cbCatDocLinkOnly.AccessibleDescription = null;
            this.cbCatDocLinkOnly.AccessibleName = null;
            resources.ApplyResources(this.cbCatDocLinkOnly, "cbCatDocLinkOnly");
            this.cbCatDocLinkOnly.BackgroundImage = null;
            this.cbCatDocLinkOnly.Checked = true;
            this.cbCatDocLinkOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCatDocLinkOnly.Font = null;
            this.cbCatDocLinkOnly.Name = "cbCatDocLinkOnly";
            this.cbCatDocLinkOnly.UseVisualStyleBackColor = true;
            // 
            // cbLinkOnly
            // 
            this.cbLinkOnly.AccessibleDescription = null;
            this.cbLinkOnly.AccessibleName = null;
            resources.ApplyResources(this.cbLinkOnly, "cbLinkOnly");
            this.cbLinkOnly.BackgroundImage = null;
            this.cbLinkOnly.Font = null;
            this.cbLinkOnly.Name = "cbLinkOnly";
            this.cbLinkOnly.UseVisualStyleBackColor = true;
            // 
            // btnOpenHyperlink
            // 
            this.btnOpenHyperlink.AccessibleDescription = null;
            this.btnOpenHyperlink.AccessibleName = null;
            resources.ApplyResources(this.btnOpenHyperlink, "btnOpenHyperlink");
            this.btnOpenHyperlink.BackgroundImage = null;
            this.btnOpenHyperlink.Font = null;
            this.btnOpenHyperlink.Image = global::belvitor.gui.Properties.Resources.search;
            this.btnOpenHyperlink.Name = "btnOpenHyperlink";
            this.btnOpenHyperlink.UseVisualStyleBackColor = true;
            this.btnOpenHyperlink.Click += new System.EventHandler(this.btnOpenHyperlink_Click);
            // 
            // txtHyperlink
            // 
            this.txtHyperlink.AccessibleDescription = null;
            this.txtHyperlink.AccessibleName = null;
            resources.ApplyResources(this.txtHyperlink, "txtHyperlink");
            this.txtHyperlink.BackgroundImage = null;
            this.txtHyperlink.Font = null;
            this.txtHyperlink.Name = "txtHyperlink";
            // 
            // rbNewFromHyperlink
            // 
            this.rbNewFromHyperlink.AccessibleDescription = null;
            this.rbNewFromHyperlink.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromHyperlink, "rbNewFromHyperlink");
            this.rbNewFromHyperlink.BackgroundImage = null;
            this.rbNewFromHyperlink.Font = null;
            this.rbNewFromHyperlink.Name = "rbNewFromHyperlink";
            this.rbNewFromHyperlink.UseVisualStyleBackColor = true;
            this.rbNewFromHyperlink.CheckedChanged += new System.EventHandler(this.rbNewFromHyperlink_CheckedChanged);
            // 
            // cbGetDocumentSubject
            // 
            this.cbGetDocumentSubject.AccessibleDescription = null;
            this.cbGetDocumentSubject.AccessibleName = null;
            resources.ApplyResources(this.cbGetDocumentSubject, "cbGetDocumentSubject");
            this.cbGetDocumentSubject.BackgroundImage = null;
            this.cbGetDocumentSubject.Checked = true;
            this.cbGetDocumentSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetDocumentSubject.Font = null;
            this.cbGetDocumentSubject.Name = "cbGetDocumentSubject";
            this.cbGetDocumentSubject.UseVisualStyleBackColor = true;
            this.cbGetDocumentSubject.CheckedChanged += new System.EventHandler(this.cbGetDocumentSubject_CheckedChanged);
            // 
            // cbGetTemplateSubject
            // 
            this.cbGetTemplateSubject.AccessibleDescription = null;
            this.cbGetTemplateSubject.AccessibleName = null;
            resources.ApplyResources(this.cbGetTemplateSubject, "cbGetTemplateSubject");
            this.cbGetTemplateSubject.BackgroundImage = null;
            this.cbGetTemplateSubject.Checked = true;
            this.cbGetTemplateSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetTemplateSubject.Font = null;
            this.cbGetTemplateSubject.Name = "cbGetTemplateSubject";
            this.cbGetTemplateSubject.UseVisualStyleBackColor = true;
            this.cbGetTemplateSubject.CheckedChanged += new System.EventHandler(this.cbGetTemplateSubject_CheckedChanged);
            // 
            // cbGetFilenameAsSubject
            // 
            this.cbGetFilenameAsSubject.AccessibleDescription = null;
            this.cbGetFilenameAsSubject.AccessibleName = null;
            resources.ApplyResources(this.cbGetFilenameAsSubject, "cbGetFilenameAsSubject");
            this.cbGetFilenameAsSubject.BackgroundImage = null;
            this.cbGetFilenameAsSubject.Checked = true;
            this.cbGetFilenameAsSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetFilenameAsSubject.Font = null;
            this.cbGetFilenameAsSubject.Name = "cbGetFilenameAsSubject";
            this.cbGetFilenameAsSubject.UseVisualStyleBackColor = true;
            this.cbGetFilenameAsSubject.CheckedChanged += new System.EventHandler(this.cbGetFilenameAsSubject_CheckedChanged);
            // 
            // rbNewFromCategory
            // 
            this.rbNewFromCategory.AccessibleDescription = null;
            this.rbNewFromCategory.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromCategory, "rbNewFromCategory");
            this.rbNewFromCategory.BackgroundImage = null;
            this.rbNewFromCategory.Font = null;
            this.rbNewFromCategory.Name = "rbNewFromCategory";
            this.rbNewFromCategory.UseVisualStyleBackColor = true;
            this.rbNewFromCategory.CheckedChanged += new System.EventHandler(this.rbNewFromCategory_CheckedChanged);
            // 
            // cmbDocTypes
            // 
            this.cmbDocTypes.AccessibleDescription = null;
            this.cmbDocTypes.AccessibleName = null;
            resources.ApplyResources(this.cmbDocTypes, "cmbDocTypes");
            this.cmbDocTypes.BackgroundImage = null;
            this.cmbDocTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocTypes.Font = null;
            this.cmbDocTypes.FormattingEnabled = true;
            this.cmbDocTypes.Name = "cmbDocTypes";
            // 
            // rbNewFromEmptyFile
            // 
            this.rbNewFromEmptyFile.AccessibleDescription = null;
            this.rbNewFromEmptyFile.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromEmptyFile, "rbNewFromEmptyFile");
            this.rbNewFromEmptyFile.BackgroundImage = null;
            this.rbNewFromEmptyFile.Font = null;
            this.rbNewFromEmptyFile.Name = "rbNewFromEmptyFile";
            this.rbNewFromEmptyFile.UseVisualStyleBackColor = true;
            this.rbNewFromEmptyFile.CheckedChanged += new System.EventHandler(this.rbNewFromEmptyFile_CheckedChanged_1);
            // 
            // rbNewFromImport
            // 
            this.rbNewFromImport.AccessibleDescription = null;
            this.rbNewFromImport.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromImport, "rbNewFromImport");
            this.rbNewFromImport.BackgroundImage = null;
            this.rbNewFromImport.Checked = true;
            this.rbNewFromImport.Font = null;
            this.rbNewFromImport.Name = "rbNewFromImport";
            this.rbNewFromImport.TabStop = true;
            this.rbNewFromImport.UseVisualStyleBackColor = true;
            this.rbNewFromImport.CheckedChanged += new System.EventHandler(this.rbNewFromImport_CheckedChanged);
            // 
            // rbNewFromTemplate
            // 
            this.rbNewFromTemplate.AccessibleDescription = null;
            this.rbNewFromTemplate.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromTemplate, "rbNewFromTemplate");
            this.rbNewFromTemplate.BackgroundImage = null;
            this.rbNewFromTemplate.Font = null;
            this.rbNewFromTemplate.Name = "rbNewFromTemplate";
            this.rbNewFromTemplate.UseVisualStyleBackColor = true;
            this.rbNewFromTemplate.CheckedChanged += new System.EventHandler(this.rbNewFromTemplate_CheckedChanged);
            // 
            // rbNewFromScan
            // 
            this.rbNewFromScan.AccessibleDescription = null;
            this.rbNewFromScan.AccessibleName = null;
            resources.ApplyResources(this.rbNewFromScan, "rbNewFromScan");
            this.rbNewFromScan.BackgroundImage = null;
            this.rbNewFromScan.Font = null;
            this.rbNewFromScan.Name = "rbNewFromScan";
            this.rbNewFromScan.UseVisualStyleBackColor = true;
            this.rbNewFromScan.CheckedChanged += new System.EventHandler(this.rbNewFromScan_CheckedChanged);
            // 
            // txtDocSubject
            // 
            this.txtDocSubject.AccessibleDescription = null;
            this.txtDocSubject.AccessibleName = null;
            resources.ApplyResources(this.txtDocSubject, "txtDocSubject");
            this.txtDocSubject.BackgroundImage = null;
            this.txtDocSubject.Font = null;
            this.txtDocSubject.Name = "txtDocSubject";
            // 
            // lblDocSubject
            // 
            this.lblDocSubject.AccessibleDescription = null;
            this.lblDocSubject.AccessibleName = null;
            resources.ApplyResources(this.lblDocSubject, "lblDocSubject");
            this.lblDocSubject.Font = null;
            this.lblDocSubject.Name = "lblDocSubject";
            // 
            // btnNext
            // 
            this.btnNext.AccessibleDescription = null;
            this.btnNext.AccessibleName = null;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.BackgroundImage = null;
            this.btnNext.Font = null;
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmbDocCategory
            // 
            this.cmbDocCategory.AccessibleDescription = null;
            this.cmbDocCategory.AccessibleName = null;
            resources.ApplyResources(this.cmbDocCategory, "cmbDocCategory");
            this.cmbDocCategory.BackgroundImage = null;
            this.cmbDocCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDocCategory.Font = null;
            this.cmbDocCategory.FormattingEnabled = true;
            this.cmbDocCategory.Name = "cmbDocCategory";
            // 
            // lblDocCategory
            // 
            this.lblDocCategory.AccessibleDescription = null;
            this.lblDocCategory.AccessibleName = null;
            resources.ApplyResources(this.lblDocCategory, "lblDocCategory");
            this.lblDocCategory.Font = null;
            this.lblDocCategory.Name = "lblDocCategory";
            // 
            // gboxDocInfo
            // 
            this.gboxDocInfo.AccessibleDescription = null;
            this.gboxDocInfo.AccessibleName = null;
            resources.ApplyResources(this.gboxDocInfo, "gboxDocInfo");
            this.gboxDocInfo.BackgroundImage = null;
            this.gboxDocInfo.Controls.Add(this.gboxFlags2);
            this.gboxDocInfo.Controls.Add(this.lblDocSubject);
            this.gboxDocInfo.Controls.Add(this.cmbDocCategory);
            this.gboxDocInfo.Controls.Add(this.txtDocSubject);
            this.gboxDocInfo.Controls.Add(this.lblDocCategory);
            this.gboxDocInfo.Controls.Add(this.gboxFlags1);
            this.gboxDocInfo.Font = null;
            this.gboxDocInfo.Name = "gboxDocInfo";
            this.gboxDocInfo.TabStop = false;
            // 
            // gboxFlags2
            // 
            this.gboxFlags2.AccessibleDescription = null;
            this.gboxFlags2.AccessibleName = null;
            resources.ApplyResources(this.gboxFlags2, "gboxFlags2");
            this.gboxFlags2.BackgroundImage = null;
            this.gboxFlags2.Controls.Add(this.cbPrivate);
            this.gboxFlags2.Controls.Add(this.cbQuickArch);
            this.gboxFlags2.Controls.Add(this.cbSensData);
            this.gboxFlags2.Font = null;
            this.gboxFlags2.Name = "gboxFlags2";
            this.gboxFlags2.TabStop = false;
            // 
            // cbPrivate
            // 
            this.cbPrivate.AccessibleDescription = null;
            this.cbPrivate.AccessibleName = null;
            resources.ApplyResources(this.cbPrivate, "cbPrivate");
            this.cbPrivate.BackgroundImage = null;
            this.cbPrivate.Font = null;
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.UseVisualStyleBackColor = true;
            // 
            // cbQuickArch
            // 
            this.cbQuickArch.AccessibleDescription = null;
            this.cbQuickArch.AccessibleName = null;
            resources.ApplyResources(this.cbQuickArch, "cbQuickArch");
            this.cbQuickArch.BackgroundImage = null;
            this.cbQuickArch.Font = null;
            this.cbQuickArch.Name = "cbQuickArch";
            this.cbQuickArch.UseVisualStyleBackColor = true;
            // 
            // cbSensData
            // 
            this.cbSensData.AccessibleDescription = null;
            this.cbSensData.AccessibleName = null;
            resources.ApplyResources(this.cbSensData, "cbSensData");
            this.cbSensData.BackgroundImage = null;
            this.cbSensData.Font = null;
            this.cbSensData.Name = "cbSensData";
            this.cbSensData.UseVisualStyleBackColor = true;
            // 
            // gboxFlags1
            // 
            this.gboxFlags1.AccessibleDescription = null;
            this.gboxFlags1.AccessibleName = null;
            resources.ApplyResources(this.gboxFlags1, "gboxFlags1");
            this.gboxFlags1.BackgroundImage = null;
            this.gboxFlags1.Controls.Add(this.cbOutgoing);
            this.gboxFlags1.Controls.Add(this.cbPopulate);
            this.gboxFlags1.Font = null;
            this.gboxFlags1.Name = "gboxFlags1";
            this.gboxFlags1.TabStop = false;
            // 
            // cbOutgoing
            // 
            this.cbOutgoing.AccessibleDescription = null;
            this.cbOutgoing.AccessibleName = null;
            resources.ApplyResources(this.cbOutgoing, "cbOutgoing");
            this.cbOutgoing.BackgroundImage = null;
            this.cbOutgoing.Font = null;
            this.cbOutgoing.Name = "cbOutgoing";
            this.cbOutgoing.UseVisualStyleBackColor = true;
            this.cbOutgoing.CheckedChanged += new System.EventHandler(this.cbOutgoing_CheckedChanged);
            // 
            // cbPopulate
            // 
            this.cbPopulate.AccessibleDescription = null;
            this.cbPopulate.AccessibleName = null;
            resources.ApplyResources(this.cbPopulate, "cbPopulate");
            this.cbPopulate.BackgroundImage = null;
            this.cbPopulate.Font = null;
            this.cbPopulate.Name = "cbPopulate";
            this.cbPopulate.UseVisualStyleBackColor = true;
            // 
            // NewDocumentDialog
            // 
            this.AcceptButton = this.btnNext;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gboxDocInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.gboxNewFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "NewDocumentDialog";
            this.ShowInTaskbar = false;
            this.gboxNewFrom.ResumeLayout(false);
            this.gboxNewFrom.PerformLayout();
            this.gboxDocInfo.ResumeLayout(false);
            this.gboxDocInfo.PerformLayout();
            this.gboxFlags2.ResumeLayout(false);
            this.gboxFlags2.PerformLayout();
            this.gboxFlags1.ResumeLayout(false);
            this.gboxFlags1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
