/*
 * Shows one category in a name box, a token box, three flag checkboxes, a checked list of groups
 * and an entry-form combo, and writes most edits straight to the database. populateGrid loads an
 * existing category, or builds an unsaved child from a parent's settings, while bOwnAction is set
 * so the control events it causes are ignored. For a saved category, leaving an edited text box,
 * toggling a flag, picking an entry form or checking a group saves at once. A new category (catID
 * 0) is written only by formClosing, which also writes its group links. DataChanged reports each
 * successful SaveData.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using belvitor.db.dao;
using belvitor.db.model;

using belvitor.gui.custom.entryforms;
using belvitor.gui.ds;
using belvitor.gui.ds.categories;
using belvitor.gui.events;
using belvitor.gui.security;
using belvitor.gui.settings;
using belvitor.gui.tools;


namespace belvitor.gui.categories
{
	/// <summary>
	/// Panel for editing a category's data and its group assignments.
	/// </summary>
    public class CategoryDataPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The category being edited. It is null before populateGrid, after a successful
        /// formClosing and after formCancelling, and then every handler does nothing. A catID of 0
        /// marks one not yet in the database.
        /// </summary>
        private Category category;
		/// <summary>
		/// Set while the panel changes control values itself (loading, uppercasing the token,
		/// applying group checks), so the change events this causes neither mark data as changed
		/// nor save.
		/// </summary>
		private bool bOwnAction = false;
		/// <summary>
		/// Set by typing in the name or token box and cleared only by a successful SaveData; it
		/// decides whether leaving a box or closing the form saves.
		/// </summary>
		private bool bDataChanged = false;

	    private DataChangedHandler dataChangedHandler;

        private System.Windows.Forms.GroupBox gboxChecks;
        private System.Windows.Forms.CheckBox cbSensData;
        private System.Windows.Forms.CheckBox cbQuickArch;
        private System.Windows.Forms.CheckBox cbPrivate;
        private System.Windows.Forms.GroupBox gboxGroups;
        private System.Windows.Forms.CheckedListBox lstGroups;
        private System.Windows.Forms.TextBox txtCategory;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.Label lblToken;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Label lblEntryForm;
        private System.Windows.Forms.ComboBox cmbEntryForm;

        public CategoryDataPanel()
        {
            InitializeComponent();
            txtCategory.TextChanged += new EventHandler(txtCategory_TextChanged);
            txtCategory.LostFocus += new EventHandler(txtCategory_Leave);
            txtToken.TextChanged += new EventHandler(txtToken_TextChanged);
            txtToken.LostFocus += new EventHandler(txtToken_Leave);
            cbPrivate.CheckedChanged += new EventHandler(cbPrivate_CheckedChanged);
            cbSensData.CheckedChanged += new EventHandler(cbSensData_CheckedChanged);
            cbQuickArch.CheckedChanged += new EventHandler(cbQuickArch_CheckedChanged);
            lstGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstGroups_ItemCheck);
            // The empty first entry means no entry form, so selecting index 0 clears the
            // category's link.
            cmbEntryForm.Items.Add( string.Empty );
            cmbEntryForm.Items.AddRange( EntryFormsFactory.GetAllEntryFormNames().ToArray() );
            cmbEntryForm.SelectedIndexChanged += new EventHandler(cmbEntryForm_SelectedIndexChanged);

            // Renaming needs only the edit permission, while flags, groups and entry form need the
            // control-category permission; populateGrid narrows these again for each category.
            bool bAdmin = Permissions.IsControlCategoryUser();
            bool bEditCategory = Permissions.IsEditCategoryUser();
            txtCategory.Enabled = bEditCategory;
            cbPrivate.Enabled = bAdmin;
            cbSensData.Enabled = bAdmin;
            cbQuickArch.Enabled = bAdmin;
            lstGroups.Enabled = bAdmin;
            cmbEntryForm.Enabled = bAdmin;
            this.ActiveControl = txtCategory;
        }
	    /// <summary>
	    /// Raised after every successful SaveData with the saved category; add and remove lock on
	    /// the panel instance.
	    /// </summary>
	    internal event DataChangedHandler DataChanged
	    {
			[MethodImpl(MethodImplOptions.Synchronized)]
	        add { dataChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove { dataChangedHandler -= value; }
	    }

        /// <summary>
        /// If category is null and catParent is given, an unsaved child (catID 0) copies the
        /// parent's flags, group list and entry-form link. If both are null, the method returns
        /// with the controls still showing their previous values. For an existing category, the
        /// group IDs are re-read from the database.
        /// </summary>
        internal void populateGrid( Category category, Category catParent )
        {
            this.category = category;
            bOwnAction = true;
            try
            {
                if( category == null && catParent != null )
                {
                    this.category = new Category();
                    this.category.catParentID = catParent.catID;
                    this.category.catPrivate = catParent.catPrivate;
                    this.category.catSensData = catParent.catSensData;
                    this.category.catQuickArch = catParent.catQuickArch;
                    // A copy, so checking groups on the child leaves the parent's list unchanged.
                    this.category.catGrID = new ArrayList( catParent.catGrID );
                    this.category.catEntryFormID = catParent.catEntryFormID;
                }
                else if( this.category != null )
                {
                    this.category.catGrID = CategoriesDAO.GetValidCategoryGroups( this.category.catID );
                }
                if( this.category == null )
                    return;
                txtCategory.Text = this.category.catCategory == null ? string.Empty : this.category.catCategory;
                txtToken.Text = this.category.catToken == null ? string.Empty : this.category.catToken;
                cbPrivate.Checked = this.category.catPrivate;
                cbSensData.Checked = this.category.catSensData;
                cbQuickArch.Checked = this.category.catQuickArch;

                lstGroups.Items.Clear();
                bool bAdmin = Permissions.IsControlCategoryUser();
                // A category without a parent keeps groups and flags locked even for admin users.
                // The entry form stays locked until the category is saved, because
                // GetEntryFormLink needs its catID.
                lstGroups.Enabled = bAdmin && this.category.catParentID != null;
                cbPrivate.Enabled = bAdmin && this.category.catParentID != null;
                cbSensData.Enabled = bAdmin && this.category.catParentID != null;
                cbQuickArch.Enabled = bAdmin && this.category.catParentID != null;
                cmbEntryForm.Enabled = bAdmin && this.category.catID != 0;
                // Reset to the empty entry before looking up the link, so a category without a
                // valid link shows no form.
                cmbEntryForm.SelectedIndex = 0;
                EntryFormToCategory efc = this.category.catEntryFormID == null ? null
                    : (EntryFormToCategory)BaseDAO.GetDataByID( typeof(EntryFormToCategory), (long)this.category.catEntryFormID );
                if( efc != null && efc.efcValid )
                    foreach( string sName in EntryFormsFactory.GetFormNamesByShortNames( new ArrayList( new string[] { efc.efcEntryForm } ) ) )
                        cmbEntryForm.SelectedItem = sName;

                // Only the logged-in user's groups are listed, each pre-checked when its grID is
                // in the category's group list.
                ArrayList allGroups = CacheDAO.GetUserGroups( Globals.loggedUserID );
                ArrayList validCategoriesGroups = this.category.catGrID;

                foreach( object gr in allGroups )
                {
                    Group group = (Group)gr;
	                lstGroups.Items.Add( group, validCategoriesGroups.Contains( group.grID ) );
                }
            }
            catch( System.Exception x ) {    Globals.ShowError( x );    }
            // Reached after a shown error as well, because the catch does not rethrow.
            bOwnAction = false;
        }
        /// <summary>
        /// Writes each check or uncheck immediately for a saved category; for a new one only the
        /// check state changes and SaveGroupData writes it later. ItemCheck fires before the state
        /// changes, so e.NewValue is used rather than the list's checked items.
        /// </summary>
        private void lstGroups_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if( bOwnAction || category == null || category.catID == 0 )
                return;
            bOwnAction = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                Group group = (Group) lstGroups.Items[ e.Index ];
                if( e.NewValue == CheckState.Checked )
                {
                    CategoriesDS.AddCategoryGroup( category.catID, group.grID, true );
                    if( !category.catGrID.Contains( group.grID ) )
                        category.catGrID.Add( group.grID );
                }
                else
                {
                    CategoriesDS.DeleteCategoryGroup( category.catID, group.grID, true );
                    if( category.catGrID.Contains( group.grID ) )
                        category.catGrID.Remove( group.grID );
                }
                this.Cursor = Cursors.Default;
            }
            catch( System.Exception x )
            {
                this.Cursor = Cursors.Default;
                Globals.ShowError( x );
            }
            bOwnAction = false;
        }
        private void cmbEntryForm_SelectedIndexChanged(object sender, EventArgs e)
        {
			if( bOwnAction || category == null || category.catID == 0 )
				return;
			try
			{
				// Index 0 stores null; any other entry finds or creates the link row and stores
				// its efcID, then SaveData(false) writes the category.
				category.catEntryFormID = cmbEntryForm.SelectedIndex > 0 ? (long?)GetEntryFormLink( (string)cmbEntryForm.SelectedItem ).efcID : null;
				SaveData( false );
			}
			catch( System.Exception x ) {	Globals.ShowError( x ); }
        }
		/// <summary>
		/// The category's link to the entry form; made with the form's default settings when there is none yet.
		/// </summary>
		private EntryFormToCategory GetEntryFormLink( string sEntryFormName )
		{
			// The form control is created only to read its short name and default settings, and it
			// is disposed before returning.
			IEntryForm entryForm = EntryFormsFactory.GetEntryFormByName( sEntryFormName );
			string sShortName = entryForm.GetEntryFormShortName();
			EntryFormToCategory efc = EntryFormsDAO.GetEntryFormToCategory( sShortName, category.catID );
			// A missing link is saved at once with the form's defaults serialized as XML, so the
			// category can refer to its efcID.
			if( efc == null )
			{
				Hashtable htSettings = new Hashtable();
				entryForm.SetDefaultSettings( htSettings );
				efc = new EntryFormToCategory();
				efc.efcCatID = category.catID;
				efc.efcEntryForm = sShortName;
				efc.efcSettings = ClientSettings.GetProviderSettingsAsXml( htSettings );
				efc.efcValid = true;
				TableUtils.SetUserTimestamp( efc, "efcAdded", "efcAddedBy", Globals.loggedUserID );
				BaseDAO.SaveData( efc );
			}
			((UserControl)entryForm).Dispose();
			return efc;
		}
		/// <summary>
		/// Copies the controls into the category and writes it. With bSaveNew false an unsaved
		/// category is skipped, so the per-field handlers never insert; only formClosing passes
		/// true. Returns null when skipped, when the name is blank, or when saving fails, in which
		/// case the error is shown.
		/// </summary>
		private Category SaveData( bool bSaveNew )
		{
			if( bOwnAction || category == null )
				return null;
			if( !bSaveNew && category.catID == 0 )
				return null;
			try
			{
				if( txtCategory.Text.Trim().Length == 0 )
					throw new Exception( LangUtils.GetResString("categoryNameMandatory") );                    
		   		category.catCategory = txtCategory.Text;
                // A blank token is stored as null; otherwise it is trimmed and uppercased, so "
                // ab1 " becomes "AB1". The name above is stored untrimmed.
                category.catToken = txtToken.Text.Trim().Length > 0 ? txtToken.Text.Trim().ToUpper() : null;
				category.catPrivate = cbPrivate.Checked;
				category.catSensData = cbSensData.Checked;
				category.catQuickArch =  cbQuickArch.Checked;
				// New rows get catValid and the added stamp; existing rows get the modified stamp.
				if( category.catID == 0 )
				{
					category.catValid = true;
					TableUtils.SetUserTimestamp( category, "catAdded", "catAddedBy", Globals.loggedUserID );
				}
				else
				{
					TableUtils.SetUserTimestamp( category, "catModified", "catModifiedBy", Globals.loggedUserID );
				}
                BaseDAO.SaveData(category);
                // Cleared only after the write succeeded, so a failed save keeps the pending
                // change for the next leave or close.
                bDataChanged = false;
                if ( dataChangedHandler!=null )
                {
                    DataChangeEventArgs dce = new DataChangeEventArgs( category );
                    dataChangedHandler(this, dce);
                }
		        return category;
			}
			catch( System.Exception x ) {	Globals.ShowError( x );		}
            return null;
		}
		/// <summary>
		/// Used by formClosing for a new category. It rebuilds catGrID from the checked items and
		/// inserts one CategoryToGroup row per checked group. Unlike the handlers, it passes
		/// exceptions to the caller, and finally still resets bOwnAction.
		/// </summary>
		private void SaveGroupData()
		{
			if( bOwnAction || category == null || category.catID == 0 )
				return;
			bOwnAction = true;
			try
			{
				category.catGrID.Clear();
				foreach( int i in lstGroups.CheckedIndices )
				{
					Group group = (Group)lstGroups.Items[ i ];                    
 				    CategoryToGroup cg = new CategoryToGroup();
					cg.cgCatID = category.catID;
					cg.cgGrID = group.grID;
					cg.cgValid = true;
                    TableUtils.SetUserTimestamp( cg, "cgAdded", "cgAddedBy", Globals.loggedUserID );
                    BaseDAO.SaveData( cg );
                    if( !category.catGrID.Contains( group.grID ) )
                        category.catGrID.Add( group.grID );
                }
			}
			catch( System.Exception )
			{
				throw;
			}
			finally
			{
				bOwnAction = false;
			}
		}
        private void txtCategory_TextChanged(object sender, EventArgs e)
        {
			if( bOwnAction )
				return;
            // Only marks the change; saving waits until focus leaves, so keystrokes do not each
            // write.
            bDataChanged = true;
        }
        private void txtCategory_Leave(object sender, EventArgs e)
        {
			if( bOwnAction )
				return;
			if( bDataChanged )
                SaveData( false );
        }
        private void txtToken_TextChanged(object sender, EventArgs e)
        {
			if( bOwnAction )
				return;
            bDataChanged = true;
        }
        private void txtToken_Leave(object sender, EventArgs e)
        {
			if( bOwnAction )
				return;
			if( bDataChanged )
			{
                bOwnAction = true;
                // Uppercasing under bOwnAction keeps TextChanged from setting bDataChanged again.
                txtToken.Text = txtToken.Text.ToUpper();
                bOwnAction = false;
                SaveData( false );
			}
        }
        private void cbPrivate_CheckedChanged(object sender, EventArgs e)
        {
			try
			{
				if( bOwnAction )
					return;
				// Private requires quick archive. The quick-archive handler then saves and applies
				// privacy with the current flags, so this path returns without doing either.
				if( cbPrivate.Checked && !cbQuickArch.Checked )
				{
					cbQuickArch.Checked = true;     // will trigger SaveData
					return;
				}
				// SaveData runs first so the row is written before PrivacyDS receives the
				// category's flag values.
				SaveData( false );
				PrivacyDS.SetPrivacyForCategory( category, PrivacyOp.FLAG_PRIVATE_AND_ARCH, category.catPrivate, category.catSensData, category.catQuickArch );
			}
			catch( System.Exception x ) {	Globals.ShowError( x ); }
        }
        private void cbSensData_CheckedChanged(object sender, EventArgs e)
        {
			try
			{
				if( bOwnAction )
					return;
				// Same rule as for private: sensitive data requires quick archive.
				if( cbSensData.Checked && !cbQuickArch.Checked )
				{
					cbQuickArch.Checked = true;     // will trigger SaveData
					return;
				}
				SaveData( false );
				PrivacyDS.SetPrivacyForCategory( category, PrivacyOp.FLAG_SENS_DATA_AND_ARCH, category.catPrivate, category.catSensData, category.catQuickArch );
			}
			catch( System.Exception x ) {	Globals.ShowError( x ); }
        }
        private void cbQuickArch_CheckedChanged(object sender, EventArgs e)
        {
			try
			{
				if( bOwnAction )
					return;
				// Also completes the chains started by the private and sensitive-data handlers
				// when they set this box.
				SaveData( false );
				PrivacyDS.SetPrivacyForCategory( category, PrivacyOp.FLAG_QUICK_ARCH, category.catPrivate, category.catSensData, category.catQuickArch );
			}
			catch( System.Exception x ) {	Globals.ShowError( x ); }
        }
        /// <summary>
        /// Called when the host form closes with confirmation. It requires a name and at least one
        /// checked group, saves pending typed changes (SaveData(true) may insert), writes group
        /// links for a new category, then clears category so later events are ignored. On error it
        /// shows the message and returns null, leaving category set so the user can correct it.
        /// </summary>
        internal Category formClosing()
        {
            if( category == null )
                return null;
		    try
		    {
				if( txtCategory.Text.Trim().Length == 0 )
					throw new Exception( LangUtils.GetResString("categoryNameMandatory") );                    
				if( lstGroups.CheckedIndices.Count == 0 )
					throw new Exception( LangUtils.GetResString("categoryGroupsMandatory") );					
				// Taken before SaveData, so it reflects the state before any insert.
				bool bNew = category != null && category.catID == 0;
                // Without typed changes the category is returned as is, since flag, group and
                // entry-form edits were already written.
                Category savedCategory = bDataChanged ? SaveData( true ) : category;
                if( savedCategory == null )
                    return null;
				if( bNew )
					SaveGroupData();
                category = null;
				return savedCategory;
		    }
		    catch( System.Exception x ) {	Globals.ShowError( x );		}
			return null;
        }
        internal void formCancelling()
        {
            // Drops the category without saving, so control events raised while the form closes do
            // nothing.
            category = null;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        /// <summary>
        /// Control texts and positions come from the resource file through ApplyResources;
        /// lstGroups toggles a check on a single click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryDataPanel));
            this.gboxChecks = new System.Windows.Forms.GroupBox();
            this.cbSensData = new System.Windows.Forms.CheckBox();
            this.cbQuickArch = new System.Windows.Forms.CheckBox();
            this.cbPrivate = new System.Windows.Forms.CheckBox();
            this.gboxGroups = new System.Windows.Forms.GroupBox();
            this.lstGroups = new System.Windows.Forms.CheckedListBox();
            this.txtCategory = new System.Windows.Forms.TextBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.lblToken = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.lblEntryForm = new System.Windows.Forms.Label();
            this.cmbEntryForm = new System.Windows.Forms.ComboBox();
            this.gboxChecks.SuspendLayout();
            this.gboxGroups.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.gboxChecks, "gboxChecks");
            this.gboxChecks.Controls.Add(this.cbSensData);
            this.gboxChecks.Controls.Add(this.cbQuickArch);
            this.gboxChecks.Controls.Add(this.cbPrivate);
            this.gboxChecks.Name = "gboxChecks";
            this.gboxChecks.TabStop = false;

            resources.ApplyResources(this.cbSensData, "cbSensData");
            this.cbSensData.Name = "cbSensData";
            this.cbSensData.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbQuickArch, "cbQuickArch");
            this.cbQuickArch.Name = "cbQuickArch";
            this.cbQuickArch.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.cbPrivate, "cbPrivate");
            this.cbPrivate.Name = "cbPrivate";
            this.cbPrivate.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.gboxGroups, "gboxGroups");
            this.gboxGroups.Controls.Add(this.lstGroups);
            this.gboxGroups.Name = "gboxGroups";
            this.gboxGroups.TabStop = false;

            this.lstGroups.CheckOnClick = true;
            resources.ApplyResources(this.lstGroups, "lstGroups");
            this.lstGroups.FormattingEnabled = true;
            this.lstGroups.Name = "lstGroups";

            resources.ApplyResources(this.txtCategory, "txtCategory");
            this.txtCategory.Name = "txtCategory";

            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Name = "lblCategory";

            resources.ApplyResources(this.lblToken, "lblToken");
            this.lblToken.Name = "lblToken";

            resources.ApplyResources(this.txtToken, "txtToken");
            this.txtToken.Name = "txtToken";

            resources.ApplyResources(this.lblEntryForm, "lblEntryForm");
            this.lblEntryForm.Name = "lblEntryForm";

            resources.ApplyResources(this.cmbEntryForm, "cmbEntryForm");
            this.cmbEntryForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntryForm.Name = "cmbEntryForm";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmbEntryForm);
            this.Controls.Add(this.lblEntryForm);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.lblToken);
            this.Controls.Add(this.gboxChecks);
            this.Controls.Add(this.gboxGroups);
            this.Controls.Add(this.txtCategory);
            this.Controls.Add(this.lblCategory);
            this.Name = "CategoryDataPanel";
            this.gboxChecks.ResumeLayout(false);
            this.gboxChecks.PerformLayout();
            this.gboxGroups.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
