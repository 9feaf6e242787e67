/*
 * Shows a dialog for configuring and running an export of the data source to a delimited text
 * file, with every option kept in a shared settings Hashtable under fixed keys such as
 * "sFieldDelimiter", "iFieldsNumber" and per-field keys with an index suffix. Load copies stored
 * values, or culture defaults, into the controls while bOwnAction is set, so the change handlers
 * do not write back. After that, each handler stores its control's value and sets
 * bSettingsChanged. The buttons save the settings as XML through ExportDataSettings, or pass the
 * Hashtable to the provider for a preview or a real export. On closing, the dialog can save, hands
 * the settings record back through Tag and empties the Hashtable.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using log4net;
using belvitor.gui.components;
using belvitor.gui.custom.importexport;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.events;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport.providers {
	/// <summary>
	/// Advanced settings panel for providers working with text and delimited provider...
	/// Storing of the settings are in ClientSettings hashmap.
	/// </summary>
	internal class TextDelimitedExportDialog : Form {
		/// <summary>
		/// Export mode passed to the provider and saved as edsExportAs; Load replaces this default
		/// with the saved record's value or the "iImportAs" setting.
		/// </summary>
		private ImportAs iExportAs = ImportAs.LISTOF_DATA_CELLS;

		#region members
		/// <summary>
		/// Designer container for non-control components; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbTimeSeparator;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbDateSeparator;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox gboxImportFile;
		private System.Windows.Forms.Button btnChooseFile;
		private System.Windows.Forms.TextBox txtImportFile;
		private System.Windows.Forms.ComboBox cmbNumDecimalSymbol;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.RadioButton rbOther;
		private System.Windows.Forms.RadioButton rbSpace;
		private System.Windows.Forms.RadioButton rbTab;
		private System.Windows.Forms.RadioButton rbVertBar;
		private System.Windows.Forms.RadioButton rbSemicolon;
		private System.Windows.Forms.RadioButton rbComma;
		private System.Windows.Forms.CheckBox cbFirstRowFieldNames;
		private System.Windows.Forms.NumericUpDown txtFieldsNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtOther;
		private System.Windows.Forms.GroupBox gboxFieldsSpec;
		private System.Windows.Forms.Panel pnlFieldsSpec;
		private System.Windows.Forms.Button btnTestImport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnSaveSettings;
		private System.Windows.Forms.TextBox txtTimeFormat;
		private System.Windows.Forms.TextBox txtDateFormat;
		private System.Windows.Forms.TextBox txtDateTimeFormat;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TabControl tabSettings;
		private System.Windows.Forms.TabPage tabFieldSettings;
		private System.Windows.Forms.TabPage tabDateTimeSettings;
		private System.Windows.Forms.TabPage tabOtherSettings;
		private System.Windows.Forms.TextBox txtValueBoolNo;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtValueBoolYes;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btnSuggestFieldNames;

		/// <summary>
		/// Data source read by the provider during export and by the field-name suggestion.
		/// </summary>
		private IBaseDS dataSrc;
		/// <summary>
		/// Export provider; it supplies the short name stored with saved settings and runs the
		/// Init/Export/Term sequence.
		/// </summary>
		private IImpexProvider provider;
		/// <summary>
		/// Settings table shared with the caller and with every FieldSettingsPanel, which reads and
		/// writes its own indexed keys in it.
		/// </summary>
		private Hashtable hmSettings;
		/// <summary>
		/// Saved export record, or null while the settings have never been saved; it is created on
		/// first save and handed back through Tag on close.
		/// </summary>
		private ExportDataSettings data;

		/// <summary>
		/// Set by every edit and cleared by a successful save; when set at close, the user is asked
		/// whether to save.
		/// </summary>
		private bool bSettingsChanged = false;
		/// <summary>
		/// Set during Load so the handlers fired by filling the controls return before writing to
		/// the Hashtable or marking the settings as changed.
		/// </summary>
		private bool bOwnAction = false;
		#endregion members
			
		#region Dispose
		/// <summary>
		/// Clean up any resources being used...
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Releases the designer components only on an explicit dispose, not when called from a
			// finalizer.
			if(disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}//Dispose
		#endregion Dispose

		#region InitializeComponent
		/// <summary>
		/// Builds the layout from resources and wires the change handlers; these handlers also fire
		/// on programmatic changes, which is why most of them check bOwnAction.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextDelimitedExportDialog));
			this.txtDateTimeFormat = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.txtTimeFormat = new System.Windows.Forms.TextBox();
			this.txtDateFormat = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbTimeSeparator = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbDateSeparator = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gboxImportFile = new System.Windows.Forms.GroupBox();
			this.btnChooseFile = new System.Windows.Forms.Button();
			this.txtImportFile = new System.Windows.Forms.TextBox();
			this.cmbNumDecimalSymbol = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbFirstRowFieldNames = new System.Windows.Forms.CheckBox();
			this.txtFieldsNumber = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.txtOther = new System.Windows.Forms.TextBox();
			this.rbOther = new System.Windows.Forms.RadioButton();
			this.rbSpace = new System.Windows.Forms.RadioButton();
			this.rbTab = new System.Windows.Forms.RadioButton();
			this.rbVertBar = new System.Windows.Forms.RadioButton();
			this.rbSemicolon = new System.Windows.Forms.RadioButton();
			this.rbComma = new System.Windows.Forms.RadioButton();
			this.label8 = new System.Windows.Forms.Label();
			this.gboxFieldsSpec = new System.Windows.Forms.GroupBox();
			this.pnlFieldsSpec = new System.Windows.Forms.Panel();
			this.btnTestImport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnSaveSettings = new System.Windows.Forms.Button();
			this.tabSettings = new System.Windows.Forms.TabControl();
			this.tabFieldSettings = new System.Windows.Forms.TabPage();
			this.tabDateTimeSettings = new System.Windows.Forms.TabPage();
			this.tabOtherSettings = new System.Windows.Forms.TabPage();
			this.txtValueBoolNo = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtValueBoolYes = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.btnSuggestFieldNames = new System.Windows.Forms.Button();
			this.gboxImportFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).BeginInit();
			this.gboxFieldsSpec.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabFieldSettings.SuspendLayout();
			this.tabDateTimeSettings.SuspendLayout();
			this.tabOtherSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDateTimeFormat
			// 
			resources.ApplyResources(this.txtDateTimeFormat, "txtDateTimeFormat");
			this.txtDateTimeFormat.Name = "txtDateTimeFormat";
			this.txtDateTimeFormat.TextChanged += new System.EventHandler(this.txtDateTimeFormat_TextChanged);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// txtTimeFormat
			// 
			resources.ApplyResources(this.txtTimeFormat, "txtTimeFormat");
			this.txtTimeFormat.Name = "txtTimeFormat";
			this.txtTimeFormat.TextChanged += new System.EventHandler(this.txtTimeFormat_TextChanged);
			// 
			// txtDateFormat
			// 
			resources.ApplyResources(this.txtDateFormat, "txtDateFormat");
			this.txtDateFormat.Name = "txtDateFormat";
			this.txtDateFormat.TextChanged += new System.EventHandler(this.txtDateFormat_TextChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cmbTimeSeparator
			// 
			this.cmbTimeSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTimeSeparator.FormattingEnabled = true;
			this.cmbTimeSeparator.Items.AddRange(new object[] {
            resources.GetString("cmbTimeSeparator.Items"),
            resources.GetString("cmbTimeSeparator.Items1"),
            resources.GetString("cmbTimeSeparator.Items2"),
            resources.GetString("cmbTimeSeparator.Items3")});
			resources.ApplyResources(this.cmbTimeSeparator, "cmbTimeSeparator");
			this.cmbTimeSeparator.Name = "cmbTimeSeparator";
			this.cmbTimeSeparator.SelectedIndexChanged += new System.EventHandler(this.cmbTimeSeparator_SelectedIndexChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cmbDateSeparator
			// 
			this.cmbDateSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDateSeparator.FormattingEnabled = true;
			this.cmbDateSeparator.Items.AddRange(new object[] {
            resources.GetString("cmbDateSeparator.Items"),
            resources.GetString("cmbDateSeparator.Items1"),
            resources.GetString("cmbDateSeparator.Items2"),
            resources.GetString("cmbDateSeparator.Items3")});
			resources.ApplyResources(this.cmbDateSeparator, "cmbDateSeparator");
			this.cmbDateSeparator.Name = "cmbDateSeparator";
			this.cmbDateSeparator.SelectedIndexChanged += new System.EventHandler(this.cmbDateSeparator_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// gboxImportFile
			// 
			resources.ApplyResources(this.gboxImportFile, "gboxImportFile");
			this.gboxImportFile.Controls.Add(this.btnChooseFile);
			this.gboxImportFile.Controls.Add(this.txtImportFile);
			this.gboxImportFile.Name = "gboxImportFile";
			this.gboxImportFile.TabStop = false;
			// 
			// btnChooseFile
			// 
			resources.ApplyResources(this.btnChooseFile, "btnChooseFile");
			this.btnChooseFile.Image = global::belvitor.gui.Properties.Resources.search;
			this.btnChooseFile.Name = "btnChooseFile";
			this.btnChooseFile.UseVisualStyleBackColor = true;
			this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
			// 
			// txtImportFile
			// 
			resources.ApplyResources(this.txtImportFile, "txtImportFile");
			this.txtImportFile.Name = "txtImportFile";
			// 
			// cmbNumDecimalSymbol
			// 
			this.cmbNumDecimalSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNumDecimalSymbol.FormattingEnabled = true;
			this.cmbNumDecimalSymbol.Items.AddRange(new object[] {
            resources.GetString("cmbNumDecimalSymbol.Items"),
            resources.GetString("cmbNumDecimalSymbol.Items1"),
            resources.GetString("cmbNumDecimalSymbol.Items2")});
			resources.ApplyResources(this.cmbNumDecimalSymbol, "cmbNumDecimalSymbol");
			this.cmbNumDecimalSymbol.Name = "cmbNumDecimalSymbol";
			this.cmbNumDecimalSymbol.SelectedIndexChanged += new System.EventHandler(this.cmbNumDecimalSymbol_SelectedIndexChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// cbFirstRowFieldNames
			// 
			resources.ApplyResources(this.cbFirstRowFieldNames, "cbFirstRowFieldNames");
			this.cbFirstRowFieldNames.Name = "cbFirstRowFieldNames";
			this.cbFirstRowFieldNames.UseVisualStyleBackColor = true;
			this.cbFirstRowFieldNames.CheckedChanged += new System.EventHandler(this.cbFirstRowFieldNames_CheckedChanged);
			// 
			// txtFieldsNumber
			// 
			resources.ApplyResources(this.txtFieldsNumber, "txtFieldsNumber");
			this.txtFieldsNumber.Name = "txtFieldsNumber";
			this.txtFieldsNumber.ValueChanged += new System.EventHandler(this.txtFieldsNumber_ValueChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// txtOther
			// 
			resources.ApplyResources(this.txtOther, "txtOther");
			this.txtOther.Name = "txtOther";
			this.txtOther.TextChanged += new System.EventHandler(this.txtOther_TextChanged);
			// 
			// rbOther
			// 
			resources.ApplyResources(this.rbOther, "rbOther");
			this.rbOther.Name = "rbOther";
			this.rbOther.UseVisualStyleBackColor = true;
			this.rbOther.CheckedChanged += new System.EventHandler(this.rbOther_CheckedChanged);
			// 
			// rbSpace
			// 
			resources.ApplyResources(this.rbSpace, "rbSpace");
			this.rbSpace.Name = "rbSpace";
			this.rbSpace.UseVisualStyleBackColor = true;
			this.rbSpace.CheckedChanged += new System.EventHandler(this.rbSpace_CheckedChanged);
			// 
			// rbTab
			// 
			resources.ApplyResources(this.rbTab, "rbTab");
			this.rbTab.Name = "rbTab";
			this.rbTab.UseVisualStyleBackColor = true;
			this.rbTab.CheckedChanged += new System.EventHandler(this.rbTab_CheckedChanged);
			// 
			// rbVertBar
			// 
			resources.ApplyResources(this.rbVertBar, "rbVertBar");
			this.rbVertBar.Name = "rbVertBar";
			this.rbVertBar.UseVisualStyleBackColor = true;
			this.rbVertBar.CheckedChanged += new System.EventHandler(this.rbVertBar_CheckedChanged);
			// 
			// rbSemicolon
			// 
			resources.ApplyResources(this.rbSemicolon, "rbSemicolon");
			this.rbSemicolon.Name = "rbSemicolon";
			this.rbSemicolon.UseVisualStyleBackColor = true;
			this.rbSemicolon.CheckedChanged += new System.EventHandler(this.rbSemicolon_CheckedChanged);
			// 
			// rbComma
			// 
			resources.ApplyResources(this.rbComma, "rbComma");
			this.rbComma.Checked = true;
			this.rbComma.Name = "rbComma";
			this.rbComma.TabStop = true;
			this.rbComma.UseVisualStyleBackColor = true;
			this.rbComma.CheckedChanged += new System.EventHandler(this.rbComma_CheckedChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// gboxFieldsSpec
			// 
			resources.ApplyResources(this.gboxFieldsSpec, "gboxFieldsSpec");
			this.gboxFieldsSpec.Controls.Add(this.pnlFieldsSpec);
			this.gboxFieldsSpec.Name = "gboxFieldsSpec";
			this.gboxFieldsSpec.TabStop = false;
			// 
			// pnlFieldsSpec
			// 
			resources.ApplyResources(this.pnlFieldsSpec, "pnlFieldsSpec");
			this.pnlFieldsSpec.Name = "pnlFieldsSpec";
			// 
			// btnTestImport
			// 
			resources.ApplyResources(this.btnTestImport, "btnTestImport");
			this.btnTestImport.Name = "btnTestImport";
			this.btnTestImport.UseVisualStyleBackColor = true;
			this.btnTestImport.Click += new System.EventHandler(this.btnTestImport_Click);
			// 
			// btnImport
			// 
			resources.ApplyResources(this.btnImport, "btnImport");
			this.btnImport.Name = "btnImport";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnSaveSettings
			// 
			resources.ApplyResources(this.btnSaveSettings, "btnSaveSettings");
			this.btnSaveSettings.Name = "btnSaveSettings";
			this.btnSaveSettings.UseVisualStyleBackColor = true;
			this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
			// 
			// tabSettings
			// 
			resources.ApplyResources(this.tabSettings, "tabSettings");
			this.tabSettings.Controls.Add(this.tabFieldSettings);
			this.tabSettings.Controls.Add(this.tabDateTimeSettings);
			this.tabSettings.Controls.Add(this.tabOtherSettings);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.SelectedIndex = 0;
			// 
			// tabFieldSettings
			// 
			this.tabFieldSettings.Controls.Add(this.label6);
			this.tabFieldSettings.Controls.Add(this.label8);
			this.tabFieldSettings.Controls.Add(this.rbComma);
			this.tabFieldSettings.Controls.Add(this.rbSemicolon);
			this.tabFieldSettings.Controls.Add(this.cbFirstRowFieldNames);
			this.tabFieldSettings.Controls.Add(this.rbVertBar);
			this.tabFieldSettings.Controls.Add(this.txtFieldsNumber);
			this.tabFieldSettings.Controls.Add(this.rbTab);
			this.tabFieldSettings.Controls.Add(this.rbSpace);
			this.tabFieldSettings.Controls.Add(this.txtOther);
			this.tabFieldSettings.Controls.Add(this.rbOther);
			resources.ApplyResources(this.tabFieldSettings, "tabFieldSettings");
			this.tabFieldSettings.Name = "tabFieldSettings";
			this.tabFieldSettings.UseVisualStyleBackColor = true;
			// 
			// tabDateTimeSettings
			// 
			this.tabDateTimeSettings.Controls.Add(this.txtDateTimeFormat);
			this.tabDateTimeSettings.Controls.Add(this.txtDateFormat);
			this.tabDateTimeSettings.Controls.Add(this.label11);
			this.tabDateTimeSettings.Controls.Add(this.label1);
			this.tabDateTimeSettings.Controls.Add(this.txtTimeFormat);
			this.tabDateTimeSettings.Controls.Add(this.cmbDateSeparator);
			this.tabDateTimeSettings.Controls.Add(this.label4);
			this.tabDateTimeSettings.Controls.Add(this.label3);
			this.tabDateTimeSettings.Controls.Add(this.cmbTimeSeparator);
			this.tabDateTimeSettings.Controls.Add(this.label2);
			resources.ApplyResources(this.tabDateTimeSettings, "tabDateTimeSettings");
			this.tabDateTimeSettings.Name = "tabDateTimeSettings";
			this.tabDateTimeSettings.UseVisualStyleBackColor = true;
			// 
			// tabOtherSettings
			// 
			this.tabOtherSettings.Controls.Add(this.txtValueBoolNo);
			this.tabOtherSettings.Controls.Add(this.label13);
			this.tabOtherSettings.Controls.Add(this.txtValueBoolYes);
			this.tabOtherSettings.Controls.Add(this.label12);
			this.tabOtherSettings.Controls.Add(this.cmbNumDecimalSymbol);
			this.tabOtherSettings.Controls.Add(this.label7);
			resources.ApplyResources(this.tabOtherSettings, "tabOtherSettings");
			this.tabOtherSettings.Name = "tabOtherSettings";
			this.tabOtherSettings.UseVisualStyleBackColor = true;
			// 
			// txtValueBoolNo
			// 
			resources.ApplyResources(this.txtValueBoolNo, "txtValueBoolNo");
			this.txtValueBoolNo.Name = "txtValueBoolNo";
			this.txtValueBoolNo.TextChanged += new System.EventHandler(this.txtValueBoolNo_TextChanged);
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// txtValueBoolYes
			// 
			resources.ApplyResources(this.txtValueBoolYes, "txtValueBoolYes");
			this.txtValueBoolYes.Name = "txtValueBoolYes";
			this.txtValueBoolYes.TextChanged += new System.EventHandler(this.txtValueBoolYes_TextChanged);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// btnSuggestFieldNames
			// 
			resources.ApplyResources(this.btnSuggestFieldNames, "btnSuggestFieldNames");
			this.btnSuggestFieldNames.Name = "btnSuggestFieldNames";
			this.btnSuggestFieldNames.UseVisualStyleBackColor = true;
			this.btnSuggestFieldNames.Click += new System.EventHandler(this.btnSuggestFieldNames_Click);
			// 
			// TextDelimitedExportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnSuggestFieldNames);
			this.Controls.Add(this.tabSettings);
			this.Controls.Add(this.btnSaveSettings);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnTestImport);
			this.Controls.Add(this.gboxFieldsSpec);
			this.Controls.Add(this.gboxImportFile);
			this.Name = "TextDelimitedExportDialog";
			this.ShowInTaskbar = false;
			this.gboxImportFile.ResumeLayout(false);
			this.gboxImportFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).EndInit();
			this.gboxFieldsSpec.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabFieldSettings.ResumeLayout(false);
			this.tabFieldSettings.PerformLayout();
			this.tabDateTimeSettings.ResumeLayout(false);
			this.tabDateTimeSettings.PerformLayout();
			this.tabOtherSettings.ResumeLayout(false);
			this.tabOtherSettings.PerformLayout();
			this.ResumeLayout(false);

		}//InitializeComponent

		#endregion InitializeComponent

		#region class TextDelimitedExportDialog
		/// <summary>
		/// Keeps the data source, provider, shared settings and optional saved record, builds the
		/// controls and hooks Load and FormClosing.
		/// </summary>
		internal TextDelimitedExportDialog(
			IBaseDS dataSrc, IImpexProvider provider,
			Hashtable hmSettings, ExportDataSettings data) {
			this.dataSrc = dataSrc;
			this.provider = provider;
			this.hmSettings = hmSettings;
			this.data = data;

			// The fields are assigned before this call, but nothing reads them until Load runs.
			InitializeComponent();

			this.Icon = ResUtils.GetApplicationIcon();

			// Controls are filled in Load rather than here, so they are read from the settings
			// only when the form is shown.
			this.Load += new EventHandler(ProviderTextDelimitedExportDialog_Load);
			this.FormClosing += new FormClosingEventHandler(ProviderTextDelimitedExportDialog_FormClosing);
		}//TextDelimitedExportDialog
		#endregion class TextDelimitedExportDialog

		#region ProviderTextDelimitedExportDialog_Load
		/// <summary>
		/// Copies settings into the controls, builds one FieldSettingsPanel per stored field and,
		/// when no fields are stored, suggests them from the data source.
		/// </summary>
		private void ProviderTextDelimitedExportDialog_Load(object sender, EventArgs e) {
			// While this is true, the handlers fired by the assignments below skip storing values
			// and leave bSettingsChanged false.
			this.bOwnAction = true;
			try {
				// Retrieve field delimiter string (list separator by default)...
				string sFieldDelimiter = ClientSettings.GetHashSetting(hmSettings, "sFieldDelimiter", LangUtils.GetListSeparator());
				// Maps the stored delimiter to a radio button; tab and space are stored as the
				// codes "t" and "s" rather than as the characters themselves.
				switch(sFieldDelimiter) {
					case ",":
						rbComma.Checked = true;
						break;
					case ";":
						rbSemicolon.Checked = true;
						break;
					case "|":
						rbVertBar.Checked = true;
						break;
					case @"t":
						rbTab.Checked = true;
						break;
					case "s":
						rbSpace.Checked = true;
						break;
					// rbOther_CheckedChanged clears txtOther, so the custom delimiter has to be
					// written after the button is checked, not before.
					default:
						rbOther.Checked = true;
						txtOther.Text = sFieldDelimiter;
						break;//default
				}//switch						

				// How many fields are in the text
				txtFieldsNumber.Value = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);

				// Check if first row in the text contains fields names
				cbFirstRowFieldNames.Checked = ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);

				// Date/Time settings...
				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
				DateTimeFormatInfo dtfi = ci.DateTimeFormat;
				NumberFormatInfo nfi = ci.NumberFormat;

				// The defaults come from the current thread culture when the settings hold no
				// stored format.
				txtDateFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sDateFormat", dtfi.ShortDatePattern);
				txtTimeFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sTimeFormat", dtfi.ShortTimePattern);
				// With no stored value, the date-time format is the date and time patterns joined
				// by a space, e.g. "dd.MM.yyyy" and "HH:mm" give "dd.MM.yyyy HH:mm".
				txtDateTimeFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sDateTimeFormat", txtDateFormat.Text + " " + txtTimeFormat.Text);

				cmbDateSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", dtfi.DateSeparator);
				cmbTimeSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", dtfi.TimeSeparator);
				cmbNumDecimalSymbol.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sNumDecimalSeparator", nfi.NumberDecimalSeparator);
				txtValueBoolYes.Text = ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
				txtValueBoolNo.Text = ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

				// A loaded saved record takes priority; otherwise the "iImportAs" setting is used,
				// defaulting to LISTOF_DATA_CELLS.
				iExportAs = (ImportAs)((data != null) ? data.edsExportAs : ClientSettings.GetHashSettingInt(hmSettings, "iImportAs", (int)ImportAs.LISTOF_DATA_CELLS));

				// Panels with field specifications
				int iFieldsNumber = (int)txtFieldsNumber.Value;
				// Panel i shows the keys with suffix i; panels are stacked by height, so with
				// height 30 the third panel sits at Top 60.
				for(int i = 0;i < iFieldsNumber;i++) {
					FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, false);
					pnl.Left = 0;
					pnl.Top = i * pnl.Height;
					pnl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

					pnlFieldsSpec.Controls.Add(pnl);

					pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
				}//for

				// Called with bOwnAction still true, so its update of txtFieldsNumber does not
				// re-enter txtFieldsNumber_ValueChanged.
				if(iFieldsNumber == 0) {
					// Suggest field list based upon the data source...
					btnSuggestFieldNames_Click(sender, e);
				}//if				
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
			// Cleared after the try block, so a failure partway through Load still leaves the
			// handlers active afterwards.
			this.bOwnAction = false;
		}//ProviderTextDelimitedExportDialog_Load
		#endregion ProviderTextDelimitedExportDialog_Load

		#region ProviderTextDelimitedExportDialog_FormClosing
		/// <summary>
		/// Offers to save pending changes, then returns the record and releases references; nothing
		/// here cancels the close.
		/// </summary>
		private void ProviderTextDelimitedExportDialog_FormClosing(object sender, FormClosingEventArgs e) {
			// NOTE: data.edsSettings are being read in DataExportDialog
			if(bSettingsChanged && Globals.ShowQuestion(LangUtils.GetResString("importSettingsNotSaved"))) {
				// Save settings...
				this.btnSaveSettings_Click(this, null);
			}//if
			// The caller reads the settings record from Tag after the dialog closes; it stays null
			// if nothing was ever saved.
			this.Tag = this.data;

			// Clean up...
			// --------------------------------------------------------------
			this.dataSrc = null;
			this.provider = null;
			// Clear empties the Hashtable object that was passed in, so any other holder of the
			// same table sees it empty afterwards.
			if(this.hmSettings != null) {
				this.hmSettings.Clear();
			}//if
			this.hmSettings = null;
			this.data = null;
			// --------------------------------------------------------------
		}
		#endregion ProviderTextDelimitedExportDialog_FormClosing

		#region btnChooseFile_Click
		/// <summary>
		/// Only picks the target path; the file is not created or written until Export runs.
		/// </summary>
		private void btnChooseFile_Click(object sender, EventArgs e) {
			try {
				System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
				dlg.Title = LangUtils.GetResString("chooseExportFileTitle");
				dlg.FileName = txtImportFile.Text;

				dlg.CheckPathExists = true;
				dlg.Filter = "Text Files|*.csv;*.txt|All files (*.*)|*.*";
				dlg.FilterIndex = 1;

				// Cancelling leaves the current path unchanged.
				if(dlg.ShowDialog(this) != DialogResult.OK)
					return;

				txtImportFile.Text = dlg.FileName;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
		}//btnChooseFile_Click
		#endregion btnChooseFile_Click
			
		#region btnSaveSettings_Click
		/// <summary>
		/// Saves the current settings as a record, creating it after prompting for a name if none
		/// exists yet.
		/// </summary>
		private void btnSaveSettings_Click(object sender, EventArgs e) {
			try {
				// If export settings do not exist, user has not saved the settings yet...
				if(data == null || data.edsExportName == null || data.edsExportName.Length == 0){
					InputBoxResult result = InputBox.Show(LangUtils.GetResString("importSaveAsPrompt"), LangUtils.GetResString("importSaveAsTitle"), "", null);
					if(!result.OK)
						return;

					if(result.Text.Trim().Length == 0)
						throw new Exception(LangUtils.GetResString("importSaveAsNameMandatory"));

					data = new ExportDataSettings();
					// Names longer than 100 characters are cut, e.g. a 120-character entry keeps
					// its first 100.
					data.edsExportName = (result.Text.Length <= 100) ? result.Text : result.Text.Substring(0, 100);
					// The record is tagged with the provider's short name and fixed category 1.
					data.edsExportType = provider.GetProviderShortName();
					data.edsCatID = 1;
					data.edsValid = true;
				}//if
				data.edsExportAs = (int)this.iExportAs;
				data.edsSettings = ClientSettings.GetProviderSettingsAsXml(hmSettings);
                
                // An edsID of 0 marks a record not yet stored, so the added stamp is set; stored
                // records get the modified stamp instead.
                if (data.edsID == 0) {
                    data.edsAdded = System.DateTime.Now;
                    data.edsAddedBy = Globals.loggedUserID;

                } else {
                    data.edsModified = System.DateTime.Now;
                    data.edsModifiedBy = Globals.loggedUserID;
                }
				
                // Any exception from saving reaches the catch, so bSettingsChanged stays set and
                // the close prompt still appears.
                BaseDAO.SaveData(data);

				// Reached only after a successful save.
				bSettingsChanged = false;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
		}//btnSaveSettings_Click
		#endregion btnSaveSettings_Click
			
		#region btnTestImport_Click
		/// <summary>
		/// Runs a preview export (second argument true) and shows the returned rows with the same
		/// settings, after showing any provider errors.
		/// </summary>
		private void btnTestImport_Click(object sender, System.EventArgs e) {
			try {
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				try {
					// A false result returns from inside the try, so the finally block still calls
					// TermImportExport.
					if(!provider.InitImportExport(dataSrc, hmSettings))
						return;
					// Unlike Export, this does not check for an empty file name first; the
					// provider gets whatever path is in the box.
					ArrayList xData = provider.ExportData(iExportAs, true);

					// A non-null error list is shown first, and the preview rows are shown
					// afterwards anyway.
					if(provider.GetErrorsList() != null) {
						ImportExportErrorsDialog err = new ImportExportErrorsDialog(provider.GetErrorsList(), false, provider.GetProviderName());
						err.ShowDialog(this);
					}//if

					TestImportExport dlg = new TestImportExport(hmSettings, xData);
					dlg.ShowDialog(this);
				} catch(Exception) {
					throw;
				} finally {
					// Clean up...
					provider.TermImportExport();
				}//try-catch-finally
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
		}//btnTestImport_Click
		#endregion btnTestImport_Click
			
		#region btnImport_Click
		/// <summary>
		/// Performs the real export to the chosen file and reports errors or success.
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e) {
			// A blank or whitespace-only path skips the export without any message.
			if(txtImportFile.Text.Trim().Length == 0)
				return;

			try {
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);

				try {
					if(!provider.InitImportExport(dataSrc, hmSettings))
						return;
					// The result is discarded; success is judged only by whether the provider's
					// error list is null.
					provider.ExportData(iExportAs, false);
					if(provider.GetErrorsList() != null) {
						ImportExportErrorsDialog dlg = new ImportExportErrorsDialog(provider.GetErrorsList(), false, provider.GetProviderName());
						dlg.ShowDialog(this);
					} else {
						Globals.ShowMessage(LangUtils.GetResString("exportSuccessful"));
					}//if-else
				} catch(Exception) {
					throw;
				} finally {
					// Clean up...
					provider.TermImportExport();
				}//try-catch-finally
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
		}//btnImport_Click
		#endregion btnImport_Click
			
		#region txtFields_CheckedChanged|TextChanged...
		/// <summary>
		/// The preset delimiter handlers write their code into the disabled txtOther, whose
		/// TextChanged handler stores it as "sFieldDelimiter".
		/// </summary>
		private void rbComma_CheckedChanged(object sender, EventArgs e) {
			txtOther.Text = ",";
			txtOther.Enabled = false;
		}//rbComma_CheckedChanged			
		private void rbSemicolon_CheckedChanged(object sender, System.EventArgs e) {
			txtOther.Text = ";";
			txtOther.Enabled = false;
		}//rbSemicolon_CheckedChanged			
		private void rbVertBar_CheckedChanged(object sender, System.EventArgs e) {
			txtOther.Text = "|";
			txtOther.Enabled = false;
		}//rbVertBar_CheckedChanged			
		private void rbTab_CheckedChanged(object sender, System.EventArgs e) {
			txtOther.Text = "t";
			txtOther.Enabled = false;
		}//rbTab_CheckedChanged			
		private void rbSpace_CheckedChanged(object sender, System.EventArgs e) {
			txtOther.Text = "s";
			txtOther.Enabled = false;
		}//rbSpace_CheckedChanged			
		/// <summary>
		/// Clearing the box stores an empty delimiter until the user types one.
		/// </summary>
		private void rbOther_CheckedChanged(object sender, System.EventArgs e) {
			txtOther.Text = "";
			txtOther.Enabled = true;
			txtOther.Focus();
		}//rbOther_CheckedChanged
		/// <summary>
		/// Single place where the delimiter reaches the settings, for presets and custom text
		/// alike.
		/// </summary>
		private void txtOther_TextChanged(object sender, System.EventArgs e) {
			if(this.bOwnAction)
				return;

			ClientSettings.SetHashSetting(hmSettings, "sFieldDelimiter", txtOther.Text);
			bSettingsChanged = true;
		}//txtOther_TextChanged
		#endregion txtFields_CheckedChanged|TextChanged...
			
		#region cbFirstRowFieldNames_CheckedChanged
		/// <summary>
		/// Stores whether the first row holds field names; the key is read back in Load.
		/// </summary>
		private void cbFirstRowFieldNames_CheckedChanged(object sender, System.EventArgs e) {
			if(this.bOwnAction)
				return;

			ClientSettings.SetHashSettingBool(hmSettings, "bFirstRowContainsNames", cbFirstRowFieldNames.Checked);
			bSettingsChanged = true;
		}//cbFirstRowFieldNames_CheckedChanged
		#endregion cbFirstRowFieldNames_CheckedChanged
			
		#region txtFieldsNumber_ValueChanged
		/// <summary>
		/// Keeps "iFieldsNumber", the field panels and their indexed keys in step with the numeric
		/// box.
		/// </summary>
		private void txtFieldsNumber_ValueChanged(object sender, System.EventArgs e) {
			if(this.bOwnAction)
				return;
			try {
				// The box value is stored before panels are adjusted, so the count is kept even if
				// building a panel throws.
				int iFieldsNumber = (int)txtFieldsNumber.Value;
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", iFieldsNumber);
				bSettingsChanged = true;
                
                // Growth adds panels only for the new indices, e.g. going from 2 to 4 creates
                // panels 2 and 3 and keeps the existing ones.
                if (iFieldsNumber > pnlFieldsSpec.Controls.Count) {
                    for (int i = pnlFieldsSpec.Controls.Count; i < iFieldsNumber; i++) {
                        FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, false);
                        pnl.Left = 0;
                        pnl.Top = i * pnl.Height;
                        pnl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                        pnlFieldsSpec.Controls.Add(pnl);

                        pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
                    }//for

                } else {
                    // Shrinking removes from the end, deleting that index's five keys so a later
                    // growth starts with empty settings for it.
                    while (iFieldsNumber < pnlFieldsSpec.Controls.Count) {
                        int iIndex = pnlFieldsSpec.Controls.Count - 1;
                        ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + iIndex);
                        ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + iIndex);
                        ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + iIndex);
                        ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + iIndex);
                        ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + iIndex);

                        // The panel count is the loop bound, so each pass must remove exactly one
                        // control.
                        pnlFieldsSpec.Controls.RemoveAt(iIndex);
                    }//while
                }
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch	
		}//txtFieldsNumber_ValueChanged
		#endregion txtFieldsNumber_ValueChanged

		#region pnl_DataChanged
		/// <summary>
		/// Field panels store their own values in the shared Hashtable; here the edit is only
		/// recorded as a pending change.
		/// </summary>
		private void pnl_DataChanged(object source, DataChangeEventArgs e) {
			bSettingsChanged = true;
		}//pnl_DataChanged
		#endregion pnl_DataChanged

		#region cmbDateSeparator_SelectedIndexChanged
		/// <summary>
		/// Swaps the old date separator for the new one inside the date format text, then stores
		/// the new separator.
		/// </summary>
		private void cmbDateSeparator_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			try {
				string sDateSeparator = (string)cmbDateSeparator.SelectedItem;
				// The old separator must be read before the new one is stored below, or Replace
				// would swap a separator with itself.
				string sCurDateSeparator = ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator);
				if(sCurDateSeparator != null && sCurDateSeparator.Length > 0) {
					// E.g. "dd.MM.yyyy" with old "." and new "/" becomes "dd/MM/yyyy"; this fires
					// txtDateFormat_TextChanged, which stores the format.
					txtDateFormat.Text = txtDateFormat.Text.Replace(sCurDateSeparator, sDateSeparator);
					txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
				}//if
				// Stored last, so the next change uses this separator as the one to replace.
				ClientSettings.SetHashSetting(hmSettings, "sDateSeparator", sDateSeparator);

				this.bSettingsChanged = true;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch			
		}//cmbDateSeparator_SelectedIndexChanged
		#endregion cmbDateSeparator_SelectedIndexChanged

		#region cmbTimeSeparator_SelectedIndexChanged
		/// <summary>
		/// Mirrors the date separator handler for the time format, e.g. "HH:mm" with ":" changed to
		/// "." becomes "HH.mm".
		/// </summary>
		private void cmbTimeSeparator_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			try {
				string sTimeSeparator = (string)cmbTimeSeparator.SelectedItem;
				string sCurTimeSeparator = ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
				if(sCurTimeSeparator != null && sCurTimeSeparator.Length > 0) {
                    txtTimeFormat.Text = txtTimeFormat.Text.Replace(sCurTimeSeparator, sTimeSeparator);
					txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
				}//if
				ClientSettings.SetHashSetting(hmSettings, "sTimeSeparator", sTimeSeparator);

				this.bSettingsChanged = true;
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch			
		}//cmbTimeSeparator_SelectedIndexChanged
		#endregion cmbTimeSeparator_SelectedIndexChanged

		#region txtDateFormat_TextChanged
		/// <summary>
		/// Stores the date format and rebuilds the combined format, which
		/// txtDateTimeFormat_TextChanged then stores.
		/// </summary>
		private void txtDateFormat_TextChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sDateFormat", txtDateFormat.Text);
			// Overwrites any hand-edited date-time format each time the date part changes.
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}//txtDateFormat_TextChanged
		#endregion txtDateFormat_TextChanged

		#region txtTimeFormat_TextChanged
		private void txtTimeFormat_TextChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sTimeFormat", txtTimeFormat.Text);
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}//txtTimeFormat_TextChanged
		#endregion txtTimeFormat_TextChanged

		#region txtDateTimeFormat_TextChanged
		/// <summary>
		/// Stores the combined format, whether typed directly or rebuilt by the date or time
		/// handlers.
		/// </summary>
		private void txtDateTimeFormat_TextChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sDateTimeFormat", txtDateTimeFormat.Text);
			bSettingsChanged = true;
		}//txtDateTimeFormat_TextChanged
		#endregion txtDateTimeFormat_TextChanged

		#region cmbNumDecimalSymbol_SelectedIndexChanged
		/// <summary>
		/// The list only allows preset items, so the stored value is always one of the resource
		/// entries.
		/// </summary>
		private void cmbNumDecimalSymbol_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sNumDecimalSeparator", (string)cmbNumDecimalSymbol.SelectedItem);

			this.bSettingsChanged = true;
		}//cmbNumDecimalSymbol_SelectedIndexChanged
		#endregion cmbNumDecimalSymbol_SelectedIndexChanged

		#region txtValueBoolYes_TextChanged
		/// <summary>
		/// Text written for true values; Load falls back to the localized yes string.
		/// </summary>
		private void txtValueBoolYes_TextChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolYes", txtValueBoolYes.Text);
			bSettingsChanged = true;
		}//txtValueBoolYes_TextChanged
		#endregion txtValueBoolYes_TextChanged
	
		#region txtValueBoolNo_TextChanged
		private void txtValueBoolNo_TextChanged(object sender, EventArgs e) {
			if(this.bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolNo", txtValueBoolNo.Text);
			bSettingsChanged = true;
		}//txtValueBoolNo_TextChanged
		#endregion txtValueBoolNo_TextChanged
		
		#region btnSuggestFieldNames_Click
		// Fill fields names from the data source's custom data
		private void btnSuggestFieldNames_Click(object sender, EventArgs e) {
			// Replaces all field definitions with one per custom data item whose description
			// starts with "1_", in the list's order.
			try {
				int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);

				// Removes the old indexed keys first, so no stale keys stay behind when the new
				// list is shorter.
				for(int i=0;i<iFieldsNumber;i++) {
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + i);
				}//for

				// Any exception, such as a null data source, lands in the catch after the old keys
				// were removed, leaving the panels unchanged.
				IList fullList = this.dataSrc.GetFullDataList();                    
                
                // Panels are rebuilt from scratch, and the counter then counts only matching
                // items, so indices stay contiguous.
                pnlFieldsSpec.Controls.Clear();
                iFieldsNumber = 0;
                foreach (CustomData data in fullList) {                   
					// E.g. a description of "1_Price" gives field name "Price"; items without the
					// prefix are skipped and use no index.
					if(data.cdDescr.StartsWith("1_")) {
						CustomDataType cdt = data.customDataType;
						String sFieldName = data.cdDescr.Substring(2);
						// Get related BelviTor's CustomData type from CustomDataType's type information
						int iDataType = (int)CustomDataUtils.GetBaseTypeByGenTypeFormat(cdt.cdtGenType, cdt.cdtFormat);
						// Every new field starts with no quote, zero trim and not optional; only
						// the name and type come from the data.
						ClientSettings.SetHashSetting(hmSettings, "sFieldName" + iFieldsNumber, sFieldName);
						ClientSettings.SetHashSettingInt(hmSettings, "iFieldType" + iFieldsNumber, iDataType);
						ClientSettings.SetHashSetting(hmSettings, "sFieldQuote" + iFieldsNumber, "");
						ClientSettings.SetHashSettingInt(hmSettings, "sFieldTrim" + iFieldsNumber, 0);
						ClientSettings.SetHashSettingBool(hmSettings, "sFieldOpt" + iFieldsNumber, false);

                        FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, iFieldsNumber, false);
                        pnl.Left = 0;
                        // Positions come from the compact index, not the list position, so skipped
                        // items leave no gaps.
                        pnl.Top = iFieldsNumber * pnl.Height;
                        pnl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                        pnlFieldsSpec.Controls.Add(pnl);

                        pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);

						iFieldsNumber++;
						bSettingsChanged = true;
					}//if
                }//foreach

				// When this runs from a click, ValueChanged finds the panel count already equal
				// and only stores the count and marks changes.
				txtFieldsNumber.Value = iFieldsNumber;
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", iFieldsNumber);
			} catch(Exception ex) {
				Globals.ShowError(ex);
			}//try-catch
}//btnSuggestFieldNames_Click
		#endregion btnSuggestFieldNames_Click
	}//TextDelimitedExportDialog
}//BelviTor
