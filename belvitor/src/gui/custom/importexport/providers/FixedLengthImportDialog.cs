/*
 * Shows a WinForms dialog that edits the settings for importing a fixed-length text file, keeping
 * every value in the shared hmSettings hashtable that the import provider later reads. On Load the
 * controls are filled from that table while bOwnAction is set, so the change handlers stay silent.
 * After Load, each handler writes its own key back and sets bSettingsChanged. Test Import and
 * Import store the file name, then run provider.InitImportExport, ImportData and TermImportExport
 * in that order. Saving serializes the table into an ImportDataSettings record. Closing offers to
 * save pending changes, returns the record through Tag and empties the shared table.
 */
using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;

using belvitor.gui.ds;
using belvitor.gui.events;
using belvitor.gui.settings;
using belvitor.gui.components;
using belvitor.gui.tools;
using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.custom.importexport.providers
{
	//==============================================================================
	internal class FixedLengthImportDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer container; Dispose releases it only when it was created.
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
		private System.Windows.Forms.CheckBox cbFirstRowFieldNames;
		private System.Windows.Forms.NumericUpDown txtFieldsNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox gboxFileSample;
		private System.Windows.Forms.TextBox txtFileSample;
		private System.Windows.Forms.GroupBox gboxFieldsSpec;
		private System.Windows.Forms.Panel pnlFieldsSpec;
		private System.Windows.Forms.Button btnTestImport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnSaveSettings;
		private System.Windows.Forms.GroupBox gboxImportAs;
		private System.Windows.Forms.RadioButton rbDataTable;
		private System.Windows.Forms.RadioButton rbDataListRows;
		private System.Windows.Forms.RadioButton rbDataListCells;
		private System.Windows.Forms.NumericUpDown txtSkipLinesEnd;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.NumericUpDown txtSkipLinesBeg;
		private System.Windows.Forms.Label label9;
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
		private System.Windows.Forms.ComboBox cmbFixedMode;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown txtDefFieldLen;
		private Label label14;
		/// <summary>
		/// Data source passed unchanged to provider.InitImportExport; set to null when the form
		/// closes.
		/// </summary>
		private IBaseDS dataSrc;
		/// <summary>
		/// Provider that performs the import and supplies the short name stored with saved
		/// settings.
		/// </summary>
		private IImpexProvider provider;
		/** Hashtable which contains settings for specified settings identifier */
		private Hashtable hmSettings;
		/// <summary>
		/// Saved import record being edited. It is null for a new import until the first save
		/// creates one, and it is handed back to the caller through Tag on close.
		/// </summary>
		private ImportDataSettings data;
		/// <summary>
		/// Import shape passed to ImportData and stored as idsImportAs on save; the radio button
		/// handlers keep it in step.
		/// </summary>
		private ImportAs iImportAs = ImportAs.SINGLE_DATA_TABLE;
		/// <summary>
		/// Set by every handler that alters a setting and cleared only by a successful save;
		/// closing asks to save while it is true.
		/// </summary>
		private bool bSettingsChanged;
		/// <summary>
		/// True while Load fills the controls, so that the programmatic value changes are not
		/// written back as user edits.
		/// </summary>
		private bool bOwnAction;
		//======================================================================
		//							Dispose
		//======================================================================
		protected override void Dispose(bool disposing)
		{
			// components may be null when the designer created no container-owned components.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//======================================================================
		//							InitializeComponent
		//======================================================================
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedLengthImportDialog));
			this.txtDateTimeFormat		= new System.Windows.Forms.TextBox();
			this.label11				= new System.Windows.Forms.Label();
			this.txtTimeFormat			= new System.Windows.Forms.TextBox();
			this.txtDateFormat			= new System.Windows.Forms.TextBox();
			this.label4					= new System.Windows.Forms.Label();
			this.cmbTimeSeparator		= new System.Windows.Forms.ComboBox();
			this.label3					= new System.Windows.Forms.Label();
			this.cmbDateSeparator		= new System.Windows.Forms.ComboBox();
			this.label2					= new System.Windows.Forms.Label();
			this.label1					= new System.Windows.Forms.Label();
			this.gboxImportFile			= new System.Windows.Forms.GroupBox();
			this.btnChooseFile			= new System.Windows.Forms.Button();
			this.txtImportFile			= new System.Windows.Forms.TextBox();
			this.cmbNumDecimalSymbol	= new System.Windows.Forms.ComboBox();
			this.label7					= new System.Windows.Forms.Label();
			this.txtSkipLinesEnd		= new System.Windows.Forms.NumericUpDown();
			this.label10				= new System.Windows.Forms.Label();
			this.txtSkipLinesBeg		= new System.Windows.Forms.NumericUpDown();
			this.label9					= new System.Windows.Forms.Label();
			this.cbFirstRowFieldNames	= new System.Windows.Forms.CheckBox();
			this.txtFieldsNumber		= new System.Windows.Forms.NumericUpDown();
			this.label6					= new System.Windows.Forms.Label();
			this.gboxFileSample			= new System.Windows.Forms.GroupBox();
			this.txtFileSample			= new System.Windows.Forms.TextBox();
			this.gboxFieldsSpec			= new System.Windows.Forms.GroupBox();
			this.pnlFieldsSpec			= new System.Windows.Forms.Panel();
			this.btnTestImport			= new System.Windows.Forms.Button();
			this.btnImport				= new System.Windows.Forms.Button();
			this.btnSaveSettings		= new System.Windows.Forms.Button();
			this.gboxImportAs			= new System.Windows.Forms.GroupBox();
			this.rbDataTable			= new System.Windows.Forms.RadioButton();
			this.rbDataListRows			= new System.Windows.Forms.RadioButton();
			this.rbDataListCells		= new System.Windows.Forms.RadioButton();
			this.tabSettings			= new System.Windows.Forms.TabControl();
			this.tabFieldSettings		= new System.Windows.Forms.TabPage();
			this.cmbFixedMode			= new System.Windows.Forms.ComboBox();
			this.label5					= new System.Windows.Forms.Label();
			this.label8					= new System.Windows.Forms.Label();
			this.txtDefFieldLen			= new System.Windows.Forms.NumericUpDown();
			this.label14				= new System.Windows.Forms.Label();
			this.tabDateTimeSettings	= new System.Windows.Forms.TabPage();
			this.tabOtherSettings		= new System.Windows.Forms.TabPage();
			this.txtValueBoolNo			= new System.Windows.Forms.TextBox();
			this.label13				= new System.Windows.Forms.Label();
			this.txtValueBoolYes		= new System.Windows.Forms.TextBox();
			this.label12				= new System.Windows.Forms.Label();
			this.btnSuggestFieldNames	= new System.Windows.Forms.Button();
			this.gboxImportFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesBeg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).BeginInit();
			this.gboxFileSample.SuspendLayout();
			this.gboxFieldsSpec.SuspendLayout();
			this.gboxImportAs.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabFieldSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDefFieldLen)).BeginInit();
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
			resources.ApplyResources(this.cmbTimeSeparator, "cmbTimeSeparator");
			this.cmbTimeSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTimeSeparator.FormattingEnabled = true;
			this.cmbTimeSeparator.Items.AddRange(new object[] {
				resources.GetString("cmbTimeSeparator.Items"),
				resources.GetString("cmbTimeSeparator.Items1"),
				resources.GetString("cmbTimeSeparator.Items2"),
				resources.GetString("cmbTimeSeparator.Items3")});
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
			resources.ApplyResources(this.cmbDateSeparator, "cmbDateSeparator");
			this.cmbDateSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDateSeparator.FormattingEnabled = true;
			this.cmbDateSeparator.Items.AddRange(new object[] {
				resources.GetString("cmbDateSeparator.Items"),
				resources.GetString("cmbDateSeparator.Items1"),
				resources.GetString("cmbDateSeparator.Items2"),
				resources.GetString("cmbDateSeparator.Items3")});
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
			this.btnChooseFile.Image = belvitor.gui.Properties.Resources.search;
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
			resources.ApplyResources(this.cmbNumDecimalSymbol, "cmbNumDecimalSymbol");
			this.cmbNumDecimalSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNumDecimalSymbol.FormattingEnabled = true;
			this.cmbNumDecimalSymbol.Items.AddRange(new object[] {
				resources.GetString("cmbNumDecimalSymbol.Items"),
				resources.GetString("cmbNumDecimalSymbol.Items1"),
				resources.GetString("cmbNumDecimalSymbol.Items2")});
			this.cmbNumDecimalSymbol.Name = "cmbNumDecimalSymbol";
			this.cmbNumDecimalSymbol.SelectedIndexChanged += new System.EventHandler(this.cmbNumDecimalSymbol_SelectedIndexChanged);
			//
			// label7
			//
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			//
			// txtSkipLinesEnd
			//
			resources.ApplyResources(this.txtSkipLinesEnd, "txtSkipLinesEnd");
			this.txtSkipLinesEnd.Name = "txtSkipLinesEnd";
			this.txtSkipLinesEnd.ValueChanged += new System.EventHandler(this.txtSkipLinesEnd_ValueChanged);
			//
			// label10
			//
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			//
			// txtSkipLinesBeg
			//
			resources.ApplyResources(this.txtSkipLinesBeg, "txtSkipLinesBeg");
			this.txtSkipLinesBeg.Name = "txtSkipLinesBeg";
			this.txtSkipLinesBeg.ValueChanged += new System.EventHandler(this.txtSkipLinesBeg_ValueChanged);
			//
			// label9
			//
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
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
			// gboxFileSample
			//
			resources.ApplyResources(this.gboxFileSample, "gboxFileSample");
			this.gboxFileSample.Controls.Add(this.txtFileSample);
			this.gboxFileSample.Name = "gboxFileSample";
			this.gboxFileSample.TabStop = false;
			//
			// txtFileSample
			//
			resources.ApplyResources(this.txtFileSample, "txtFileSample");
			this.txtFileSample.Name = "txtFileSample";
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
			// gboxImportAs
			//
			resources.ApplyResources(this.gboxImportAs, "gboxImportAs");
			this.gboxImportAs.Controls.Add(this.rbDataTable);
			this.gboxImportAs.Controls.Add(this.rbDataListRows);
			this.gboxImportAs.Controls.Add(this.rbDataListCells);
			this.gboxImportAs.Name = "gboxImportAs";
			this.gboxImportAs.TabStop = false;
			//
			// rbDataTable
			//
			resources.ApplyResources(this.rbDataTable, "rbDataTable");
			this.rbDataTable.Checked = true;
			this.rbDataTable.Name = "rbDataTable";
			this.rbDataTable.TabStop = true;
			this.rbDataTable.UseVisualStyleBackColor = true;
			this.rbDataTable.CheckedChanged += new System.EventHandler(this.rbDataTable_CheckedChanged);
			//
			// rbDataListRows
			//
			resources.ApplyResources(this.rbDataListRows, "rbDataListRows");
			this.rbDataListRows.Name = "rbDataListRows";
			this.rbDataListRows.UseVisualStyleBackColor = true;
			this.rbDataListRows.CheckedChanged += new System.EventHandler(this.rbDataListRows_CheckedChanged);
			//
			// rbDataListCells
			//
			resources.ApplyResources(this.rbDataListCells, "rbDataListCells");
			this.rbDataListCells.Name = "rbDataListCells";
			this.rbDataListCells.UseVisualStyleBackColor = true;
			this.rbDataListCells.CheckedChanged += new System.EventHandler(this.rbDataListCells_CheckedChanged);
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
			resources.ApplyResources(this.tabFieldSettings, "tabFieldSettings");
			this.tabFieldSettings.Controls.Add(this.cmbFixedMode);
			this.tabFieldSettings.Controls.Add(this.label5);
			this.tabFieldSettings.Controls.Add(this.label8);
			this.tabFieldSettings.Controls.Add(this.txtDefFieldLen);
			this.tabFieldSettings.Controls.Add(this.label14);
			this.tabFieldSettings.Controls.Add(this.txtSkipLinesEnd);
			this.tabFieldSettings.Controls.Add(this.label6);
			this.tabFieldSettings.Controls.Add(this.label10);
			this.tabFieldSettings.Controls.Add(this.txtSkipLinesBeg);
			this.tabFieldSettings.Controls.Add(this.label9);
			this.tabFieldSettings.Controls.Add(this.cbFirstRowFieldNames);
			this.tabFieldSettings.Controls.Add(this.txtFieldsNumber);
			this.tabFieldSettings.Name = "tabFieldSettings";
			this.tabFieldSettings.UseVisualStyleBackColor = true;
			//
			// cmbFixedMode
			//
			resources.ApplyResources(this.cmbFixedMode, "cmbFixedMode");
			this.cmbFixedMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFixedMode.FormattingEnabled = true;
			this.cmbFixedMode.Items.AddRange(new object[] {
				resources.GetString("cmbFixedMode.Items"),
				resources.GetString("cmbFixedMode.Items1"),
				resources.GetString("cmbFixedMode.Items2"),
				resources.GetString("cmbFixedMode.Items3")});
			this.cmbFixedMode.Name = "cmbFixedMode";
			this.cmbFixedMode.SelectedIndexChanged += new System.EventHandler(this.cmbFixedMode_SelectedIndexChanged);
			//
			// label5
			//
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			//
			// label8
			//
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			//
			// txtDefFieldLen
			//
			resources.ApplyResources(this.txtDefFieldLen, "txtDefFieldLen");
			this.txtDefFieldLen.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.txtDefFieldLen.Name = "txtDefFieldLen";
			this.txtDefFieldLen.Value = new decimal(new int[] { 10, 0, 0, 0 });
			this.txtDefFieldLen.ValueChanged += new System.EventHandler(this.txtDefFieldLen_ValueChanged);
			//
			// label14
			//
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			//
			// tabDateTimeSettings
			//
			resources.ApplyResources(this.tabDateTimeSettings, "tabDateTimeSettings");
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
			this.tabDateTimeSettings.Name = "tabDateTimeSettings";
			this.tabDateTimeSettings.UseVisualStyleBackColor = true;
			//
			// tabOtherSettings
			//
			resources.ApplyResources(this.tabOtherSettings, "tabOtherSettings");
			this.tabOtherSettings.Controls.Add(this.txtValueBoolNo);
			this.tabOtherSettings.Controls.Add(this.label13);
			this.tabOtherSettings.Controls.Add(this.txtValueBoolYes);
			this.tabOtherSettings.Controls.Add(this.label12);
			this.tabOtherSettings.Controls.Add(this.cmbNumDecimalSymbol);
			this.tabOtherSettings.Controls.Add(this.label7);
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
			// FixedLengthImportDialog
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnSuggestFieldNames);
			this.Controls.Add(this.tabSettings);
			this.Controls.Add(this.gboxImportAs);
			this.Controls.Add(this.btnSaveSettings);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnTestImport);
			this.Controls.Add(this.gboxFieldsSpec);
			this.Controls.Add(this.gboxFileSample);
			this.Controls.Add(this.gboxImportFile);
			this.Icon = null;
			this.Name = "FixedLengthImportDialog";
			this.ShowInTaskbar = false;
			this.gboxImportFile.ResumeLayout(false);
			this.gboxImportFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesBeg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).EndInit();
			this.gboxFileSample.ResumeLayout(false);
			this.gboxFileSample.PerformLayout();
			this.gboxFieldsSpec.ResumeLayout(false);
			this.gboxImportAs.ResumeLayout(false);
			this.gboxImportAs.PerformLayout();
			this.tabSettings.ResumeLayout(false);
			this.tabFieldSettings.ResumeLayout(false);
			this.tabFieldSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDefFieldLen)).EndInit();
			this.tabDateTimeSettings.ResumeLayout(false);
			this.tabDateTimeSettings.PerformLayout();
			this.tabOtherSettings.ResumeLayout(false);
			this.tabOtherSettings.PerformLayout();
			this.ResumeLayout(false);
		}
		//==========================================================================
		//							FixedLengthImportDialog
		//==========================================================================
		internal FixedLengthImportDialog(IBaseDS dataSrc, IImpexProvider provider, Hashtable hmSettings, ImportDataSettings data)
		{
			// Fields are assigned before InitializeComponent, because the handlers it wires up
			// read hmSettings.
			this.dataSrc		= dataSrc;
			this.provider		= provider;
			this.hmSettings		= hmSettings;
			this.data			= data;

			InitializeComponent();
			// InitializeComponent sets Icon to null, so the application icon has to be applied
			// after it.
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load +=new EventHandler(FixedLengthImportDialog_Load);
			this.FormClosing +=new FormClosingEventHandler(FixedLengthImportDialog_FormClosing);
		}
		//======================================================================
		//						FixedLengthImportDialog_Load
		//======================================================================
		private void FixedLengthImportDialog_Load(object sender, System.EventArgs e)
		{
			// Suppresses every change handler while the stored values are pushed into the
			// controls; the flag is cleared after the catch, so it is also reset when loading
			// fails.
			bOwnAction		= true;
			try
			{
				// txtDefFieldLen has a designer minimum of 2. A stored value outside the control's
				// range makes the setter throw, which ends loading early and shows the error from
				// the catch below.
				txtDefFieldLen.Value		= ClientSettings.GetHashSettingInt(hmSettings, "iDefFieldLen", 10);
				cmbFixedMode.SelectedIndex	= ClientSettings.GetHashSettingInt(hmSettings, "iFixedLenMode", 0);

				// Setting the count here does not build panels, because
				// txtFieldsNumber_ValueChanged is suppressed; the loop further down builds them
				// instead.
				txtFieldsNumber.Value		= ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				cbFirstRowFieldNames.Checked= ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);
				btnSuggestFieldNames.Enabled= cbFirstRowFieldNames.Checked;
				txtSkipLinesBeg.Value		= ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesBeg", 0);
				txtSkipLinesEnd.Value		= ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesEnd", 0);

				CultureInfo	ci			= Thread.CurrentThread.CurrentCulture;
				DateTimeFormatInfo di	= ci.DateTimeFormat;
				NumberFormatInfo ni		= ci.NumberFormat;

				// Date and time formats fall back to the current thread culture's short patterns.
				// The combined format falls back to those two joined by a space, e.g. "dd.MM.yyyy
				// HH:mm".
				txtDateFormat.Text		= ClientSettings.GetHashSetting(hmSettings, "sDateFormat", di.ShortDatePattern);
				txtTimeFormat.Text			= ClientSettings.GetHashSetting(hmSettings, "sTimeFormat", di.ShortTimePattern);
				txtDateTimeFormat.Text	= ClientSettings.GetHashSetting(hmSettings, "sDateTimeFormat", txtDateFormat.Text + " " + txtTimeFormat.Text);

				// Separators are matched against the combo box items as strings.
				cmbDateSeparator.SelectedItem		= ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", di.DateSeparator);
				cmbTimeSeparator.SelectedItem		= ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", di.TimeSeparator);
				cmbNumDecimalSymbol.SelectedItem	= ClientSettings.GetHashSetting(hmSettings, "sNumDecimalSeparator", ni.NumberDecimalSeparator);

				txtValueBoolYes.Text		= ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
				txtValueBoolNo.Text			= ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

				// A loaded record's idsImportAs takes precedence over the hashtable value. With no
				// record, the hashtable value is used, defaulting to SINGLE_DATA_TABLE.
				iImportAs = (ImportAs) ((data != null) ? data.idsImportAs : ClientSettings.GetHashSettingInt(hmSettings, "iImportAs", (int) ImportAs.SINGLE_DATA_TABLE));
				switch(iImportAs)
				{
					case ImportAs.LISTOF_DATA_CELLS:
						rbDataListCells.Checked = true;
						break;
					case ImportAs.LISTOF_DATA_ROWS:
						rbDataListRows.Checked = true;
						break;
					case ImportAs.SINGLE_DATA_TABLE:
						rbDataTable.Checked = true;
						break;
					default:
						// Any other stored value aborts the rest of loading through the catch
						// below, so the field panels are not built.
						throw new Exception("Unsupported ImportAs setting: " + iImportAs);
				}

				// One FieldSettingsPanel is built per stored field and stacked by height; the
				// panel for field 2 sits at Top = 2 * Height. Each panel reports edits through
				// DataChanged.
				int fieldsCount = (int) txtFieldsNumber.Value;
				for(int i=0; i<fieldsCount; i++)
				{
					FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, true);
					pnl.Left	= 0;
					pnl.Top		= i * pnl.Height;
					pnl.Anchor	= (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
					this.pnlFieldsSpec.Controls.Add(pnl);
					pnl.DataChanged +=new DataChangedHandler(pnl_DataChanged);
				}

				if(data == null)
				{
					// With no saved record there is no file yet, so the file chooser opens at
					// once; cancelling it leaves the path empty.
					btnChooseFile_Click(sender, e);	// prompt for import file
				}
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
			bOwnAction = false;
		}
		//======================================================================
		//					FixedLengthImportDialog_FormClosing
		//======================================================================
		private void FixedLengthImportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Offers to save unsaved changes. Saving can still be skipped from inside
			// btnSaveSettings_Click if the name prompt is cancelled, and closing continues either
			// way.
			if(bSettingsChanged && Globals.ShowQuestion(LangUtils.GetResString("importSettingsNotSaved")))
			{
				btnSaveSettings_Click(this, null);
			}

			// Tag carries the record to the caller; it can be a new record that the save just
			// above created.
			this.Tag	= data;

			this.dataSrc= null;
			this.provider= null;
			// Clears the hashtable the caller passed in, not a copy, so the caller must read any
			// values it needs from data.idsSettings or before this point.
			if(hmSettings != null) hmSettings.Clear();
			this.hmSettings = null;
			this.data	= null;
		}
		//======================================================================
		//					btnChooseFile_Click
		//======================================================================
		private void btnChooseFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog ofd		= new OpenFileDialog();

				ofd.Title				= LangUtils.GetResString("chooseImportFileTitle");
				// Prefills the dialog with the current path; a cancel returns without touching the
				// path or the sample.
				ofd.FileName			= txtImportFile.Text;
				ofd.CheckFileExists		= true;
				ofd.Filter				= "Text Files (*.txt)|*.txt|All files (*.*)|*.*";
				ofd.FilterIndex			= 1;

				if(ofd.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				this.txtImportFile.Text	= ofd.FileName;

				StringBuilder lines = new StringBuilder();
				using(StreamReader sr = new StreamReader(this.txtImportFile.Text))
				{
					string line = null;
					int i = 0;
					// The loop reads a line before testing the counter, so at most 10 lines are
					// appended. An 11th line may be read, but it is dropped.
					while((line = sr.ReadLine()) != null && i++ < 10)
					{
						lines.Append(line).Append("\r\n");
					}
				}
				// The sample is what btnSuggestFieldNames_Click parses through GetFirstSampleLine.
				this.txtFileSample.Text = lines.ToString();
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                      btnSaveSettings_Click
		//======================================================================
		private void btnSaveSettings_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Asks for a name only when no named record exists yet; an existing record keeps
				// its name, type and category.
				if(data == null || data.idsImportName == null || data.idsImportName.Length == 0)
				{
					InputBoxResult res = InputBox.Show(LangUtils.GetResString("importSaveAsPrompt"),
													 LangUtils.GetResString("importSaveAsTitle"),
													 "",
													 null);
				
					if(!res.OK)
					{
						return;
					}
					// A blank or whitespace-only name is rejected by throwing, and the catch below
					// reports it.
					if(res.Text.Trim().Length == 0)
					{
						throw new Exception(LangUtils.GetResString("importSaveAsNameMandatory"));
					}
					data				= new ImportDataSettings();
					// Names longer than 100 characters are cut to their first 100.
					data.idsImportName	= res.Text.Length <= 100 ? res.Text : res.Text.Substring(0, 100);
					data.idsImportType	= provider.GetProviderShortName();
					data.idsCatID		= 1L;
					data.idsValid		= true;
				}
				// The import shape and the serialized hashtable are refreshed on every save, for
				// new and existing records alike.
				data.idsImportAs		= (int) iImportAs;
				data.idsSettings		= ClientSettings.GetProviderSettingsAsXml(hmSettings);

				// An idsID of 0 marks a record that has not been stored yet, so it gets creation
				// stamps; otherwise it gets modification stamps.
				if(data.idsID == 0)
				{
					data.idsAdded		= DateTime.Now;
					data.idsAddedBy		= Globals.loggedUserID;
				}
				else
				{
					data.idsModified	= DateTime.Now;
					data.idsModifiedBy	= Globals.loggedUserID;
				}
				
				BaseDAO.SaveData(data);
				// Cleared only after SaveData returns. If the save throws, the flag stays set, and
				// closing will ask again.
				bSettingsChanged = false;
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                          btnTestImport_Click
		//======================================================================
		private void btnTestImport_Click(object sender, System.EventArgs e)
		{
			// An empty or whitespace path does nothing, with no message.
			if(txtImportFile.Text.Trim().Length == 0)
			{
				return;
			}

			try
			{
				// The provider reads the file name from the hashtable, so it must be stored before
				// InitImportExport.
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				try
				{
					// A false return leaves silently, but the finally block below still calls
					// TermImportExport.
					if(!provider.InitImportExport(dataSrc, hmSettings))
					{
						return;
					}
					
					// The second argument is true here and false in btnImport_Click, marking this
					// as a test run; the rows it returns feed the preview dialog.
					ArrayList al = provider.ImportData(iImportAs, true);
					// A non-null error list is shown first, and the preview still opens afterwards
					// with whatever rows were returned.
					if(provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog dlg = new ImportExportErrorsDialog(provider.GetErrorsList(), true, provider.GetProviderName());
						dlg.ShowDialog(this);
					}

					TestImportExport tie	= new TestImportExport(hmSettings, al);
					tie.ShowDialog(this);
				}
				catch(System.Exception)
				{
					// Rethrows so the finally block terminates the provider before the outer catch
					// displays the error.
					throw;
				}
				finally
				{
					provider.TermImportExport();
				}

			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                          btnImport_Click
		//======================================================================
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same flow as btnTestImport_Click, except the returned rows are discarded.
				if(txtImportFile.Text.Trim().Length == 0)
				{
					return;
				}
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				try
				{
					if(!provider.InitImportExport(dataSrc, hmSettings))
					{
						return;
					}

					provider.ImportData(iImportAs, false);
					// A non-null error list replaces the success message.
					if(provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog dlg = new ImportExportErrorsDialog(provider.GetErrorsList(), true, provider.GetProviderName());
						dlg.ShowDialog(this);
					}
					else
					{
						Globals.ShowMessage(LangUtils.GetResString("importSuccessful"));
					}
				}
				catch(System.Exception)
				{
					throw;
				}
				finally
				{
					provider.TermImportExport();
				}
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                          txtDefFieldLen_ValueChanged
		//======================================================================
		private void txtDefFieldLen_ValueChanged(object sender, System.EventArgs e)
		{
			// Ignored during Load; afterwards the value becomes the chunk width used by
			// btnSuggestFieldNames_Click.
			if(bOwnAction) return;

			ClientSettings.SetHashSettingInt(hmSettings, "iDefFieldLen", (int) this.txtDefFieldLen.Value);
			bSettingsChanged = true;
		}
		//======================================================================
		//                          cmbFixedMode_SelectedIndexChanged
		//======================================================================
		private void cmbFixedMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			// Stores the list position, not the item text, so the order of cmbFixedMode's resource
			// items defines the stored values.
			ClientSettings.SetHashSettingInt(hmSettings, "iFixedLenMode", this.cmbFixedMode.SelectedIndex);
			bSettingsChanged = true;
		}
		//======================================================================
		//					cbFirstRowFieldNames_CheckedChanged
		//======================================================================
		private void cbFirstRowFieldNames_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			try
			{
				ClientSettings.SetHashSettingBool(hmSettings, "bFirstRowContainsNames", this.cbFirstRowFieldNames.Checked);
				// Checking the box sets the skip-first-lines count to 1 and unchecking sets it to
				// 0. If the value actually changes, txtSkipLinesBeg_ValueChanged fires and stores
				// iSkipLinesBeg.
				this.txtSkipLinesBeg.Value		= (this.cbFirstRowFieldNames.Checked) ? 1 : 0;
				// Suggesting names needs a header row, so the button follows this box.
				this.btnSuggestFieldNames.Enabled= this.cbFirstRowFieldNames.Checked;
				bSettingsChanged = true;
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//					txtFieldsNumber_ValueChanged
		//======================================================================
		private void txtFieldsNumber_ValueChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			try
			{
				int i;
				int current			= (int) this.txtFieldsNumber.Value;

				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", current);
				bSettingsChanged = true;

				// Panels are indexed by position. Growing adds panels from the current count
				// upward; going from 3 to 5 adds indexes 3 and 4.
				if (current > this.pnlFieldsSpec.Controls.Count)
				{
					for (i = this.pnlFieldsSpec.Controls.Count; i < current; i++)
					{
						FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, true);
						pnl.Left = 0;
						pnl.Top = i * pnl.Height;
						pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
						this.pnlFieldsSpec.Controls.Add(pnl);
						pnl.DataChanged +=new DataChangedHandler(pnl_DataChanged);
					}
				}
				else
				{
					// Shrinking removes the last panel each pass, together with the settings keys
					// it owned. Going from 5 to 3 removes index 4 first and then index 3.
					while (current < this.pnlFieldsSpec.Controls.Count)
					{
						i = this.pnlFieldsSpec.Controls.Count - 1;

						// clear excessive field definition...
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + i);

						this.pnlFieldsSpec.Controls.RemoveAt(i);
					}
				}
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                          pnl_DataChanged
		//======================================================================
		private void pnl_DataChanged(object source, DataChangeEventArgs e)
		{
			// Field panels edit the hashtable themselves; this only records that something
			// changed.
			bSettingsChanged = true;
		}
		//======================================================================
		//                          cmbDateSeparator_SelectedIndexChanged
		//======================================================================
		private void cmbDateSeparator_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			try
			{
				string newSep	= this.cmbDateSeparator.SelectedItem as string;
				// The previous separator is the stored one, or the culture's when none is stored,
				// and it is swapped for the new one in the date format. With "." to "/",
				// "dd.MM.yyyy" becomes "dd/MM/yyyy".
				string origSep	= ClientSettings.GetHashSetting(this.hmSettings, "sDateSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator);
				if(origSep != null && origSep.Length > 0)
				{
					// Setting the text triggers txtDateFormat_TextChanged, which stores
					// sDateFormat and rebuilds the combined format.
					this.txtDateFormat.Text		= this.txtDateFormat.Text.Replace(origSep, newSep);
					// The combined format is always rebuilt from the date and time formats, so any
					// custom text typed there is replaced.
					this.txtDateTimeFormat.Text	= this.txtDateFormat.Text + " " + this.txtTimeFormat.Text;
				}
				// Stored after the replace, so the next change treats this separator as the old
				// one.
				ClientSettings.SetHashSetting(this.hmSettings, "sDateSeparator", newSep);
				bSettingsChanged			= true;
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                          cmbTimeSeparator_SelectedIndexChanged
		//======================================================================
		private void cmbTimeSeparator_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			try
			{
				string newSep	= this.cmbTimeSeparator.SelectedItem as string;
				// Mirrors the date separator handler: the old separator is replaced in the time
				// format, then the combined format is rebuilt.
				string origSep	= ClientSettings.GetHashSetting(this.hmSettings, "sTimeSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
				if(origSep != null && origSep.Length > 0)
				{
					this.txtTimeFormat.Text		= this.txtTimeFormat.Text.Replace(origSep, newSep);
					this.txtDateTimeFormat.Text	= this.txtDateFormat.Text + " " + this.txtTimeFormat.Text;
				}
				ClientSettings.SetHashSetting(this.hmSettings, "sTimeSeparator", newSep);
				bSettingsChanged			= true;
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		//======================================================================
		//                      txtSkipLinesBeg_ValueChanged
		//======================================================================
		private void txtSkipLinesBeg_ValueChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			// Also reached when cbFirstRowFieldNames_CheckedChanged sets this control.
			ClientSettings.SetHashSettingInt(this.hmSettings, "iSkipLinesBeg", (int) this.txtSkipLinesBeg.Value);
			bSettingsChanged = true;
		}
		//======================================================================
		//                      txtSkipLinesEnd_ValueChanged
		//======================================================================
		private void txtSkipLinesEnd_ValueChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			ClientSettings.SetHashSettingInt(this.hmSettings, "iSkipLinesEnd", (int) this.txtSkipLinesEnd.Value);
			bSettingsChanged = true;
		}
		//======================================================================
		//                          txtDateFormat_TextChanged
		//======================================================================
		private void txtDateFormat_TextChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			ClientSettings.SetHashSetting(this.hmSettings, "sDateFormat", this.txtDateFormat.Text);
			// Writing the combined text fires txtDateTimeFormat_TextChanged, which stores
			// sDateTimeFormat.
			this.txtDateTimeFormat.Text	= this.txtDateFormat.Text + " " + this.txtTimeFormat.Text;
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          txtTimeFormat_TextChanged
		//======================================================================
		private void txtTimeFormat_TextChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			ClientSettings.SetHashSetting(this.hmSettings, "sTimeFormat", this.txtTimeFormat.Text);
			// Same chaining as the date format handler: the combined format is rebuilt and stored
			// through its own handler.
			this.txtDateTimeFormat.Text	= this.txtDateFormat.Text + " " + this.txtTimeFormat.Text;
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          txtDateTimeFormat_TextChanged
		//======================================================================
		private void txtDateTimeFormat_TextChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			// Only reached for direct edits or for the rebuilds above. A later change to the date
			// or time format overwrites this value.
			ClientSettings.SetHashSetting(this.hmSettings, "sDateTimeFormat", this.txtDateTimeFormat.Text);
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          cmbNumDecimalSymbol_SelectedIndexChanged
		//======================================================================
		private void cmbNumDecimalSymbol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			// Stores the selected item's text, or null if no item is selected.
			ClientSettings.SetHashSetting(this.hmSettings, "sNumDecimalSeparator", this.cmbNumDecimalSymbol.SelectedItem as string);
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          txtValueBoolYes_TextChanged
		//======================================================================
		private void txtValueBoolYes_TextChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolYes", this.txtValueBoolYes.Text);
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          txtValueBoolNo_TextChanged
		//======================================================================
		private void txtValueBoolNo_TextChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolNo", this.txtValueBoolNo.Text);
			bSettingsChanged			= true;
		}
		//======================================================================
		//                          rbDataListCells_CheckedChanged
		//======================================================================
		private void rbDataListCells_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			// A CheckedChanged handler runs both for the button that gets checked and for the one
			// that gets cleared, and none of them tests Checked. iImportAs keeps the value from
			// whichever handler ran last.
			iImportAs				= ImportAs.LISTOF_DATA_CELLS;
			bSettingsChanged		= true;
		}
		//======================================================================
		//                          rbDataListRows_CheckedChanged
		//======================================================================
		private void rbDataListRows_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			iImportAs				= ImportAs.LISTOF_DATA_ROWS;
			bSettingsChanged		= true;
		}
		//======================================================================
		//                          rbDataTable_CheckedChanged
		//======================================================================
		private void rbDataTable_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bOwnAction) return;

			iImportAs				= ImportAs.SINGLE_DATA_TABLE;
			bSettingsChanged		= true;
		}
		//======================================================================
		//                          GetFirstSampleLine
		//======================================================================
		private string GetFirstSampleLine()
		{
			// Returns null when the sample is empty, which the caller treats as nothing to
			// suggest.
			using(StringReader sr = new StringReader(this.txtFileSample.Text))
				return sr.ReadLine();
		}
		//======================================================================
		//                          btnSuggestFieldNames_Click
		//======================================================================
		private void btnSuggestFieldNames_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Suggesting needs the header-row option and a non-blank sample.
				if(!cbFirstRowFieldNames.Checked)
					return;
				if(this.txtFileSample.Text.Trim().Length == 0)
					return;

				// Removes every per-field key of the currently stored fields, including field
				// length, before the fields are rebuilt from the header line.
				int numFields = ClientSettings.GetHashSettingInt(this.hmSettings, "iFieldsNumber", 0);
				int i;

				for(i = 0; i<numFields; i++)
				{
					ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldName" + i);
					ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldType" + i);
					ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldQuote" + i);
					ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldTrim" + i);
					ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldOpt" + i);
					ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldLen" + i);
				}

				// All panels go, so the rebuilt panels below start again at index 0.
				this.pnlFieldsSpec.Controls.Clear();

				numFields = 0;

				string line = GetFirstSampleLine();
				if(line == null) return;

				// The header is cut into equal chunks of the default field length, which defaults
				// to 10 when nothing is stored.
				int fieldLength	= ClientSettings.GetHashSettingInt(this.hmSettings, "iDefFieldLen", 10);
				// Rounds up, so a trailing partial chunk counts as a field. A 25-character line
				// with length 10 gives (25 + 9) / 10 = 3 fields. An empty line gives 0.
				int parts		= (line.Length + fieldLength - 1) / fieldLength;
				int iStart		= 0;
				string[] fields = new string[parts];
				int iPart		= 0;

				while(iStart < line.Length)
				{
					// Math.Min stops the last chunk at the end of the line; for 25 characters the
					// third field is characters 20 to 24, trimmed.
					fields[iPart] = line.Substring(iStart, Math.Min(fieldLength, line.Length - iStart)).Trim();
					iStart		+= fieldLength;
					iPart++;
				}

				for(int f=0; f<fields.Length; f++)
				{
					string fldName	= fields[f];
					// Every suggested field starts with type 0, no quote, trim 0, not optional and
					// the default length; the user adjusts these in the panels afterwards.
					int fldType		= 0;

					ClientSettings.SetHashSetting(this.hmSettings, "sFieldName" + f, fldName);
					ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldType" + f, fldType);
					ClientSettings.SetHashSetting(this.hmSettings, "sFieldQuote" + f, "");
					ClientSettings.SetHashSettingInt(this.hmSettings, "sFieldTrim" + f, 0);
					ClientSettings.SetHashSettingBool(this.hmSettings, "sFieldOpt" + f, false);
					ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldLen" + f, fieldLength);
					
					// numFields runs in step with f, so each panel's index matches the keys just
					// written for it.
					FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, numFields, true);
					pnl.Left = 0;
					pnl.Top = numFields * pnl.Height;
					pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
					this.pnlFieldsSpec.Controls.Add(pnl);
					pnl.DataChanged +=new DataChangedHandler(pnl_DataChanged);

					numFields++;
					bSettingsChanged		= true;
				}

				// Setting the count fires txtFieldsNumber_ValueChanged when the value differs. The
				// panel count already equals the new value, so that handler neither adds nor
				// removes panels.
				this.txtFieldsNumber.Value = fields.Length;
				// Stored explicitly because no ValueChanged event fires when the field count is
				// unchanged.
				ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldsNumber", fields.Length);
			}
			catch(System.Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
	}
}
