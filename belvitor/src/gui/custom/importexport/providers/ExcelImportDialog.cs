/*
 * Drives an Excel import whose configuration lives in a shared settings hashtable. Load copies
 * stored settings into the controls, and the dialog previews up to ten sample rows of the chosen
 * workbook in a grid. The user defines per-field settings panels, runs a test or real import
 * through the provider, and saves everything as a named record. Most edit handlers write their
 * value straight into hmSettings under a fixed key and set bSettingsChanged, unless bOwnAction
 * shows the change came from the dialog's own loading code; the radio buttons set iImportAs
 * instead. The provider reads the same hashtable, so the file name is stored in it before each
 * InitImportExport, and TermImportExport runs in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.components;
using belvitor.gui.custom.importexport;
using belvitor.gui.custom.importexport.providers;

using belvitor.gui.settings;
using belvitor.gui.events;
using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport.providers {
  internal class ExcelImportDialog : Form {
    /// <summary>
    /// Default import shape until Load replaces it with the stored record's value or the iImportAs
    /// setting; the radio-button handlers update it, and it is passed to ImportData and copied into
    /// the record on save.
    /// </summary>
    private ImportAs iImportAs = ImportAs.SINGLE_DATA_TABLE;
    private IBaseDS dataSrc;
    private IImpexProvider provider;
    /// <summary>
    /// Shared key/value settings, read by Load and the field panels, written by the change
    /// handlers, passed to the provider and serialized to XML on save. Per-field keys carry the
    /// field index as a suffix, e.g. sFieldName0.
    /// </summary>
    private Hashtable hmSettings;
    /// <summary>
    /// Stored settings record; null for a new import, in which case Load opens the file chooser and
    /// saving first asks for a name.
    /// </summary>
    private ImportDataSettings data;
    /// <summary>
    /// Set by edits and cleared only by a completed save; FormClosing offers to save while it is
    /// set.
    /// </summary>
    private bool bSettingsChanged;
    /// <summary>
    /// True while Load fills the controls, so the change handlers return early and neither rewrite
    /// the settings nor mark them changed.
    /// </summary>
    private bool bOwnAction;

    private System.ComponentModel.IContainer components;
    private GroupBox gboxImportFile;
    private Button btnChooseFile;
    private TextBox txtImportFile;

    private CheckBox cbFirstRowFieldNames;
    private NumericUpDown txtFieldsNumber;
    private Label label6;
    private GroupBox gboxFieldsSpec;
    private Panel pnlFieldsSpec;
    private Button btnTestImport;
    private Button btnImport;
    private Button btnSaveSettings;
    private GroupBox gboxImportAs;
    private RadioButton rbDataTable;
    private RadioButton rbDataListRows;
    private RadioButton rbDataListCells;
    private NumericUpDown txtSkipLinesEnd;
    private Label label10;
    private NumericUpDown txtSkipLinesBeg;
    private Label label9;
    private TabControl tabSettings;
    private TabPage tabFieldSettings;
    private TabPage tabOtherSettings;
    private TextBox txtValueBoolNo;
    private Label label13;
    private TextBox txtValueBoolYes;
    private Label label12;
    private Button btnSuggestFieldNames;
    private GroupBox gboxFileSample;
    private DataGridView gridData;

    internal ExcelImportDialog(IBaseDS dataSrc, IImpexProvider provider, Hashtable hmSettings, ImportDataSettings data) {
      this.dataSrc = dataSrc;
      this.provider = provider;
      this.hmSettings = hmSettings;
      this.data = data;
      InitializeComponent();
      this.Icon = ResUtils.GetApplicationIcon();
      this.Load += new EventHandler(ProviderTextDelimitedImportDialog_Load);
      this.FormClosing += new FormClosingEventHandler(ProviderTextDelimitedImportDialog_FormClosing);
      // Leaving the file box reloads the sample grid, so a typed path is previewed just like a
      // chosen one.
      this.txtImportFile.LostFocus += new EventHandler(this.txtImportFile_LostFocus);
    }

    private void ProviderTextDelimitedImportDialog_Load(object sender, EventArgs e) {
      this.bOwnAction = true;
      try {
        // Initializiraj
        this.txtFieldsNumber.Value = ClientSettings.GetHashSettingInt(this.hmSettings, "iFieldsNumber", 0);
        this.cbFirstRowFieldNames.Checked = ClientSettings.GetHashSettingBool(this.hmSettings, "bFirstRowContainsNames", false);
        this.btnSuggestFieldNames.Enabled = this.cbFirstRowFieldNames.Checked;
        this.txtSkipLinesBeg.Value = ClientSettings.GetHashSettingInt(this.hmSettings, "iSkipLinesBeg", 0);
        this.txtSkipLinesEnd.Value = ClientSettings.GetHashSettingInt(this.hmSettings, "iSkipLinesEnd", 0);
        // Bool podatki
        this.txtValueBoolYes.Text = ClientSettings.GetHashSetting(this.hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
        this.txtValueBoolNo.Text = ClientSettings.GetHashSetting(this.hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

        // Nastavi
        this.iImportAs = (ImportAs)((this.data != null) ? this.data.idsImportAs : ClientSettings.GetHashSettingInt(this.hmSettings, "iImportAs", 3));
        switch(this.iImportAs) {
          case ImportAs.LISTOF_DATA_CELLS:
            this.rbDataListCells.Checked = true;
            break;
          case ImportAs.LISTOF_DATA_ROWS:
            this.rbDataListRows.Checked = true;
            break;
          case ImportAs.SINGLE_DATA_TABLE:
            this.rbDataTable.Checked = true;
            break;
          default:
            throw new Exception("Unsupported ImportAs setting: " + this.iImportAs);
        }
        // One panel per configured field, stacked by index: with a panel height of 25, field 2
        // sits at Top 50. Each panel gets hmSettings and its index, and reports edits through
        // DataChanged.
        int iFieldsNumber = (int)this.txtFieldsNumber.Value;
        for(int i = 0; i < iFieldsNumber; i++) {
          FieldSettingsPanel pnl = new FieldSettingsPanel(this.hmSettings, i, false);
          pnl.Left = 0;
          pnl.Top = i * pnl.Height;
          pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
          this.pnlFieldsSpec.Controls.Add(pnl);
          pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
        }

        // A new import starts by asking for the file right away.
        if(this.data == null) {
          this.btnChooseFile_Click(sender, e);
        }
      }
      catch(Exception exc) {
        // Any failure, such as an unsupported shape, is shown and the remaining load steps are
        // skipped.
        Globals.ShowError(exc);
      }
      // Reset after the catch so a failed load still re-enables the change handlers.
      this.bOwnAction = false;
    }

    private void ProviderTextDelimitedImportDialog_FormClosing(object sender, FormClosingEventArgs e) {
      // Passes null event args, which the save handler does not use.
      if(this.bSettingsChanged && Globals.ShowQuestion(LangUtils.GetResString("importSettingsNotSaved"))) {
        this.btnSaveSettings_Click(this, null);
      }

      // Tag carries the record out of the dialog, or null if none was loaded or saved. Clear
      // empties the hashtable object the caller passed in, not just this reference.
      this.Tag = this.data;
      this.dataSrc = null;
      this.provider = null;
      if(this.hmSettings != null) {
        this.hmSettings.Clear();
      }
      this.hmSettings = null;
      this.data = null;
    }

    private void txtImportFile_LostFocus(object sender, EventArgs e) {
      ExcelHelper srcExcelHelper = null;
      try {
        // The grid is emptied first, so a blank path or an empty sample leaves it empty.
        this.gridData.Rows.Clear();
        this.gridData.Columns.Clear();
        if(this.txtImportFile.Text.Trim().Length == 0) {
          return;
        }
        // Excel is started for each preview and stopped in the finally block, which also runs on
        // the early return below.
        srcExcelHelper = new ExcelHelper();
        srcExcelHelper.InitExcelApp();
        // At most 10 rows are requested, and rows are read by keys 0 to Count-1.
        Dictionary<int, string[]> lsRows = srcExcelHelper.GetSampleRows(this.txtImportFile.Text.Trim(), 10);
        if(lsRows.Count == 0) {
          return;
        }
        bool bFirstRowContainsNames = this.cbFirstRowFieldNames.Checked;
        // Nastavi columns
        string[] colValues = lsRows[0];
        for(int i = 0; i < colValues.Length; i++) {
          string sColName = bFirstRowContainsNames ? colValues[i] : (i + 1).ToString();
          DataGridViewColumn dgc = new DataGridViewTextBoxColumn();
          dgc.Name = "Field" + (i + 1);
          dgc.HeaderText = sColName;
          this.gridData.Columns.Add(dgc);
        }
        // Nastavi rows
        int rowStart = bFirstRowContainsNames ? 1 : 0;
        for(int i = rowStart; i < lsRows.Count; i++) {
          int iRowIndex = this.gridData.Rows.Add();
          string[] rowValues = lsRows[i];
          for(int j = 0; j < colValues.Length; j++) {
            this.gridData["Field" + (j + 1), iRowIndex].Value = rowValues[j];
          }
        }
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
      finally {
        if(srcExcelHelper != null) {
          srcExcelHelper.TermExcelApp();
        }
      }
    }

    private void btnChooseFile_Click(object sender, EventArgs e) {
      try {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Title = LangUtils.GetResString("chooseImportFileTitle");
        ofd.FileName = this.txtImportFile.Text;
        ofd.CheckFileExists = true;
        ofd.Filter = @"Excel Files (*.xls)|*.xls|All files (*.*)|*.*";
        ofd.FilterIndex = 1;
        if(ofd.ShowDialog(this) != DialogResult.OK) {
          return;
        }

        this.txtImportFile.Text = ofd.FileName;
        // Setting Text in code does not pass through LostFocus, so the preview is refreshed
        // directly.
        this.txtImportFile_LostFocus(sender, e);
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    private void btnSaveSettings_Click(object sender, EventArgs e) {
      try {
        // Vprasaj za ime pri zacetnem vnosu
        if(this.data == null || this.data.idsImportName == null || this.data.idsImportName.Length == 0) {
          InputBoxResult ibr = InputBox.Show(LangUtils.GetResString("importSaveAsPrompt"), LangUtils.GetResString("importSaveAsTitle"), "", null);
          if(!ibr.OK) {
            return;
          }
          if(ibr.Text.Trim().Length == 0) {
            throw new Exception(LangUtils.GetResString("importSaveAsNameMandatory"));
          }

          this.data = new ImportDataSettings();
          // Names are cut to 100 characters, e.g. a 120-character entry keeps its first 100.
          this.data.idsImportName = ibr.Text.Length <= 100 ? ibr.Text : ibr.Text.Substring(0, 100);
          this.data.idsImportType = this.provider.GetProviderShortName();
          this.data.idsCatID = 1;
          this.data.idsValid = true;
        }

        this.data.idsImportAs = (int)this.iImportAs;
        // The whole hashtable is stored, including sFileName once a test or import has set it.
        this.data.idsSettings = ClientSettings.GetProviderSettingsAsXml(this.hmSettings);

        // An ID of 0 marks a record not yet saved, so it gets the added stamp; otherwise it gets
        // the modified stamp.
        if(this.data.idsID == 0) {
          this.data.idsAdded = DateTime.Now;
          this.data.idsAddedBy = Globals.loggedUserID;
        }
        else {
          this.data.idsModified = DateTime.Now;
          this.data.idsModifiedBy = Globals.loggedUserID;
        }
        BaseDAO.SaveData(this.data);
        this.bSettingsChanged = false;
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    private void btnTestImport_Click(object sender, EventArgs e) {
      if(this.txtImportFile.Text.Trim().Length == 0) {
        return;
      }
      try {
        // The provider takes the file name from the hashtable, so it must be stored before
        // InitImportExport.
        ClientSettings.SetHashSetting(this.hmSettings, "sFileName", this.txtImportFile.Text);

        try {
          // A false result ends the run without a message; the finally block still calls
          // TermImportExport.
          if(!this.provider.InitImportExport(this.dataSrc, this.hmSettings)) {
            return;
          }
          // The true argument marks a test run. Its returned list feeds the preview dialog, which
          // is shown even after the error list.
          ArrayList al = this.provider.ImportData(this.iImportAs, true);
          if(this.provider.GetErrorsList() != null) {
            ImportExportErrorsDialog iedlg = new ImportExportErrorsDialog(this.provider.GetErrorsList(), true, this.provider.GetProviderName());
            iedlg.ShowDialog(this);
          }

          TestImportExport tie = new TestImportExport(this.hmSettings, al);
          tie.ShowDialog(this);
        }
        catch(Exception) {
          throw;
        }
        finally {
          this.provider.TermImportExport();
        }
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    private void btnImport_Click(object sender, EventArgs e) {
      if(this.txtImportFile.Text.Trim().Length == 0) {
        return;
      }
      try {
        ClientSettings.SetHashSetting(this.hmSettings, "sFileName", this.txtImportFile.Text);

        try {
          if(!this.provider.InitImportExport(this.dataSrc, this.hmSettings)) {
            return;
          }

          // A real run whose return value is not used; the success message appears only when the
          // provider reports no error list.
          this.provider.ImportData(this.iImportAs, false);
          if(this.provider.GetErrorsList() != null) {
            ImportExportErrorsDialog iedlg = new ImportExportErrorsDialog(this.provider.GetErrorsList(), true, this.provider.GetProviderName());
            iedlg.ShowDialog(this);
          }
          else {
            Globals.ShowMessage(LangUtils.GetResString("importSuccessful"));
          }
        }
        catch(Exception) {
          throw;
        }
        finally {
          this.provider.TermImportExport();
        }
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    private void cbFirstRowFieldNames_CheckedChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      ClientSettings.SetHashSettingBool(this.hmSettings, "bFirstRowContainsNames", this.cbFirstRowFieldNames.Checked);
      // Header row on means one line skipped at the start, off means none. Because bOwnAction is
      // false here, this assignment raises txtSkipLinesBeg_ValueChanged, which stores
      // iSkipLinesBeg. The preview is then rebuilt so the header row changes.
      this.txtSkipLinesBeg.Value = this.cbFirstRowFieldNames.Checked ? 1 : 0;
      this.btnSuggestFieldNames.Enabled = this.cbFirstRowFieldNames.Checked;
      this.txtImportFile_LostFocus(sender, e);
      this.bSettingsChanged = true;
    }

    private void txtFieldsNumber_ValueChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      try {
        int iFieldsNumber = (int)this.txtFieldsNumber.Value;
        ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldsNumber", iFieldsNumber);
        this.bSettingsChanged = true;
        // Dodaj kontrole
        if(iFieldsNumber > this.pnlFieldsSpec.Controls.Count) {
          for(int i = this.pnlFieldsSpec.Controls.Count; i < iFieldsNumber; i++) {
            FieldSettingsPanel pnl = new FieldSettingsPanel(this.hmSettings, i, false);
            pnl.Left = 0;
            pnl.Top = i * pnl.Height;
            pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.pnlFieldsSpec.Controls.Add(pnl);
            pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
          }
        }
        else {
          // Odstrani kontrole
          while(iFieldsNumber < this.pnlFieldsSpec.Controls.Count) {
            int index = this.pnlFieldsSpec.Controls.Count - 1;
            ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldName" + index);
            ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldType" + index);
            ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldQuote" + index);
            ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldTrim" + index);
            ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldOpt" + index);
            this.pnlFieldsSpec.Controls.RemoveAt(index);
          }
        }
      }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    private void pnl_DataChanged(object source, DataChangeEventArgs e) {
      // Panel edits only mark the settings as changed here.
      this.bSettingsChanged = true;
    }

    private void txtSkipLinesBeg_ValueChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      ClientSettings.SetHashSettingInt(this.hmSettings, "iSkipLinesBeg", (int)this.txtSkipLinesBeg.Value);
      this.bSettingsChanged = true;
    }

    private void txtSkipLinesEnd_ValueChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      ClientSettings.SetHashSettingInt(this.hmSettings, "iSkipLinesEnd", (int)this.txtSkipLinesEnd.Value);
      this.bSettingsChanged = true;
    }

    private void txtValueBoolYes_TextChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolYes", this.txtValueBoolYes.Text);
      this.bSettingsChanged = true;
    }

    private void txtValueBoolNo_TextChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolNo", this.txtValueBoolNo.Text);
      this.bSettingsChanged = true;
    }

    private void rbDataListCells_CheckedChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      // These three handlers change only iImportAs, which reaches the record's idsImportAs on
      // save.
      this.iImportAs = ImportAs.LISTOF_DATA_CELLS;
      this.bSettingsChanged = true;
    }

    private void rbDataListRows_CheckedChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      this.iImportAs = ImportAs.LISTOF_DATA_ROWS;
      this.bSettingsChanged = true;
    }

    private void rbDataTable_CheckedChanged(object sender, EventArgs e) {
      if(this.bOwnAction) {
        return;
      }
      this.iImportAs = ImportAs.SINGLE_DATA_TABLE;
      this.bSettingsChanged = true;
    }

    private void btnSuggestFieldNames_Click(object sender, EventArgs e) {
      try {
        // Nastavi vrednosti
        int iCount = ClientSettings.GetHashSettingInt(this.hmSettings, "iFieldsNumber", 0);
        for(int i = 0; i < iCount; i++) {
          ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldName" + i);
          ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldType" + i);
          ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldQuote" + i);
          ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldTrim" + i);
          ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldOpt" + i);
        }
        this.pnlFieldsSpec.Controls.Clear();

        iCount = 0;
        for(int i = 0; i < this.gridData.Columns.Count; i++) {
          // The header is either a sampled name or a number such as 3. When it is empty, the
          // column name FieldN is used instead.
          string sColName = this.gridData.Columns[i].HeaderText;
          if(sColName == null || sColName.Length == 0) {
            sColName = this.gridData.Columns[i].Name;
          }
          int iVarBoolean = 0;
          ClientSettings.SetHashSetting(this.hmSettings, "sFieldName" + i, sColName);
          // Each suggested field starts with type 0, no quote, trim 0 and not optional.
          ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldType" + i, iVarBoolean);
          ClientSettings.SetHashSetting(this.hmSettings, "sFieldQuote" + i, "");
          ClientSettings.SetHashSettingInt(this.hmSettings, "sFieldTrim" + i, (int)0);
          ClientSettings.SetHashSettingBool(this.hmSettings, "sFieldOpt" + i, false);

          // POnovno naredi FieldSettingsPanel
          FieldSettingsPanel fsp = new FieldSettingsPanel(this.hmSettings, iCount, false);
          fsp.Left = 0;
          fsp.Top = iCount * fsp.Height;
          fsp.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
          this.pnlFieldsSpec.Controls.Add(fsp);
          fsp.DataChanged += new DataChangedHandler(pnl_DataChanged);

          iCount++;
          this.bSettingsChanged = true;
        }
        // This raises txtFieldsNumber_ValueChanged, which stores the count and finds the panels
        // already matching, so nothing is added or removed. The explicit store below covers an
        // unchanged value, which raises no event.
        this.txtFieldsNumber.Value = this.gridData.Columns.Count;
        ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldsNumber", this.gridData.Columns.Count);
          }
      catch(Exception exc) {
        Globals.ShowError(exc);
      }
    }

    protected override void Dispose(bool disposing) {
      // Designer components are released only on an explicit dispose, not from a finalizer.
      if(disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelImportDialog));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.gboxImportFile = new System.Windows.Forms.GroupBox();
      this.btnChooseFile = new System.Windows.Forms.Button();
      this.txtImportFile = new System.Windows.Forms.TextBox();
      this.txtSkipLinesEnd = new System.Windows.Forms.NumericUpDown();
      this.label10 = new System.Windows.Forms.Label();
      this.txtSkipLinesBeg = new System.Windows.Forms.NumericUpDown();
      this.label9 = new System.Windows.Forms.Label();
      this.cbFirstRowFieldNames = new System.Windows.Forms.CheckBox();
      this.txtFieldsNumber = new System.Windows.Forms.NumericUpDown();
      this.label6 = new System.Windows.Forms.Label();
      this.gboxFieldsSpec = new System.Windows.Forms.GroupBox();
      this.pnlFieldsSpec = new System.Windows.Forms.Panel();
      this.btnTestImport = new System.Windows.Forms.Button();
      this.btnImport = new System.Windows.Forms.Button();
      this.btnSaveSettings = new System.Windows.Forms.Button();
      this.gboxImportAs = new System.Windows.Forms.GroupBox();
      this.rbDataTable = new System.Windows.Forms.RadioButton();
      this.rbDataListRows = new System.Windows.Forms.RadioButton();
      this.rbDataListCells = new System.Windows.Forms.RadioButton();
      this.tabSettings = new System.Windows.Forms.TabControl();
      this.tabFieldSettings = new System.Windows.Forms.TabPage();
      this.tabOtherSettings = new System.Windows.Forms.TabPage();
      this.txtValueBoolNo = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.txtValueBoolYes = new System.Windows.Forms.TextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.btnSuggestFieldNames = new System.Windows.Forms.Button();
      this.gboxFileSample = new System.Windows.Forms.GroupBox();
      this.gridData = new System.Windows.Forms.DataGridView();
      this.gboxImportFile.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesEnd)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesBeg)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).BeginInit();
      this.gboxFieldsSpec.SuspendLayout();
      this.gboxImportAs.SuspendLayout();
      this.tabSettings.SuspendLayout();
      this.tabFieldSettings.SuspendLayout();
      this.tabOtherSettings.SuspendLayout();
      this.gboxFileSample.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
      this.SuspendLayout();
      // gboxImportFile
      resources.ApplyResources(this.gboxImportFile, "gboxImportFile");
      this.gboxImportFile.Controls.Add(this.btnChooseFile);
      this.gboxImportFile.Controls.Add(this.txtImportFile);
      this.gboxImportFile.Name = "gboxImportFile";
      this.gboxImportFile.TabStop = false;
      // btnChooseFile
      resources.ApplyResources(this.btnChooseFile, "btnChooseFile");
      this.btnChooseFile.Image = global::belvitor.gui.Properties.Resources.search;
      this.btnChooseFile.Name = "btnChooseFile";
      this.btnChooseFile.UseVisualStyleBackColor = true;
      this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
      // txtImportFile
      resources.ApplyResources(this.txtImportFile, "txtImportFile");
      this.txtImportFile.Name = "txtImportFile";
      // txtSkipLinesEnd
      resources.ApplyResources(this.txtSkipLinesEnd, "txtSkipLinesEnd");
      this.txtSkipLinesEnd.Name = "txtSkipLinesEnd";
      this.txtSkipLinesEnd.ReadOnly = true;
      this.txtSkipLinesEnd.ValueChanged += new System.EventHandler(this.txtSkipLinesEnd_ValueChanged);
      // label10
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // txtSkipLinesBeg
      resources.ApplyResources(this.txtSkipLinesBeg, "txtSkipLinesBeg");
      this.txtSkipLinesBeg.Name = "txtSkipLinesBeg";
      this.txtSkipLinesBeg.ReadOnly = true;
      this.txtSkipLinesBeg.ValueChanged += new System.EventHandler(this.txtSkipLinesBeg_ValueChanged);
      // label9
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // cbFirstRowFieldNames
      resources.ApplyResources(this.cbFirstRowFieldNames, "cbFirstRowFieldNames");
      this.cbFirstRowFieldNames.Name = "cbFirstRowFieldNames";
      this.cbFirstRowFieldNames.UseVisualStyleBackColor = true;
      this.cbFirstRowFieldNames.CheckedChanged += new System.EventHandler(this.cbFirstRowFieldNames_CheckedChanged);
      // txtFieldsNumber
      resources.ApplyResources(this.txtFieldsNumber, "txtFieldsNumber");
      this.txtFieldsNumber.Name = "txtFieldsNumber";
      this.txtFieldsNumber.ValueChanged += new System.EventHandler(this.txtFieldsNumber_ValueChanged);
      // label6
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // gboxFieldsSpec
      resources.ApplyResources(this.gboxFieldsSpec, "gboxFieldsSpec");
      this.gboxFieldsSpec.Controls.Add(this.pnlFieldsSpec);
      this.gboxFieldsSpec.Name = "gboxFieldsSpec";
      this.gboxFieldsSpec.TabStop = false;
      // pnlFieldsSpec
      resources.ApplyResources(this.pnlFieldsSpec, "pnlFieldsSpec");
      this.pnlFieldsSpec.Name = "pnlFieldsSpec";
      // btnTestImport
      resources.ApplyResources(this.btnTestImport, "btnTestImport");
      this.btnTestImport.Name = "btnTestImport";
      this.btnTestImport.UseVisualStyleBackColor = true;
      this.btnTestImport.Click += new System.EventHandler(this.btnTestImport_Click);
      // btnImport
      resources.ApplyResources(this.btnImport, "btnImport");
      this.btnImport.Name = "btnImport";
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
      // btnSaveSettings
      resources.ApplyResources(this.btnSaveSettings, "btnSaveSettings");
      this.btnSaveSettings.Name = "btnSaveSettings";
      this.btnSaveSettings.UseVisualStyleBackColor = true;
      this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
      // gboxImportAs
      resources.ApplyResources(this.gboxImportAs, "gboxImportAs");
      this.gboxImportAs.Controls.Add(this.rbDataTable);
      this.gboxImportAs.Controls.Add(this.rbDataListRows);
      this.gboxImportAs.Controls.Add(this.rbDataListCells);
      this.gboxImportAs.Name = "gboxImportAs";
      this.gboxImportAs.TabStop = false;
      // rbDataTable
      resources.ApplyResources(this.rbDataTable, "rbDataTable");
      this.rbDataTable.Checked = true;
      this.rbDataTable.Name = "rbDataTable";
      this.rbDataTable.TabStop = true;
      this.rbDataTable.UseVisualStyleBackColor = true;
      this.rbDataTable.CheckedChanged += new System.EventHandler(this.rbDataTable_CheckedChanged);
      // rbDataListRows
      resources.ApplyResources(this.rbDataListRows, "rbDataListRows");
      this.rbDataListRows.Name = "rbDataListRows";
      this.rbDataListRows.UseVisualStyleBackColor = true;
      this.rbDataListRows.CheckedChanged += new System.EventHandler(this.rbDataListRows_CheckedChanged);
      // rbDataListCells
      resources.ApplyResources(this.rbDataListCells, "rbDataListCells");
      this.rbDataListCells.Name = "rbDataListCells";
      this.rbDataListCells.UseVisualStyleBackColor = true;
      this.rbDataListCells.CheckedChanged += new System.EventHandler(this.rbDataListCells_CheckedChanged);
      // tabSettings
      resources.ApplyResources(this.tabSettings, "tabSettings");
      this.tabSettings.Controls.Add(this.tabFieldSettings);
      this.tabSettings.Controls.Add(this.tabOtherSettings);
      this.tabSettings.Name = "tabSettings";
      this.tabSettings.SelectedIndex = 0;
      // tabFieldSettings
      this.tabFieldSettings.Controls.Add(this.txtSkipLinesEnd);
      this.tabFieldSettings.Controls.Add(this.label6);
      this.tabFieldSettings.Controls.Add(this.label10);
      this.tabFieldSettings.Controls.Add(this.txtSkipLinesBeg);
      this.tabFieldSettings.Controls.Add(this.label9);
      this.tabFieldSettings.Controls.Add(this.cbFirstRowFieldNames);
      this.tabFieldSettings.Controls.Add(this.txtFieldsNumber);
      resources.ApplyResources(this.tabFieldSettings, "tabFieldSettings");
      this.tabFieldSettings.Name = "tabFieldSettings";
      this.tabFieldSettings.UseVisualStyleBackColor = true;
      // tabOtherSettings
      this.tabOtherSettings.Controls.Add(this.txtValueBoolNo);
      this.tabOtherSettings.Controls.Add(this.label13);
      this.tabOtherSettings.Controls.Add(this.txtValueBoolYes);
      this.tabOtherSettings.Controls.Add(this.label12);
      resources.ApplyResources(this.tabOtherSettings, "tabOtherSettings");
      this.tabOtherSettings.Name = "tabOtherSettings";
      this.tabOtherSettings.UseVisualStyleBackColor = true;
      // txtValueBoolNo
      resources.ApplyResources(this.txtValueBoolNo, "txtValueBoolNo");
      this.txtValueBoolNo.Name = "txtValueBoolNo";
      this.txtValueBoolNo.TextChanged += new System.EventHandler(this.txtValueBoolNo_TextChanged);
      // label13
      resources.ApplyResources(this.label13, "label13");
      this.label13.Name = "label13";
      // txtValueBoolYes
      resources.ApplyResources(this.txtValueBoolYes, "txtValueBoolYes");
      this.txtValueBoolYes.Name = "txtValueBoolYes";
      this.txtValueBoolYes.TextChanged += new System.EventHandler(this.txtValueBoolYes_TextChanged);
      // label12
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // btnSuggestFieldNames
      resources.ApplyResources(this.btnSuggestFieldNames, "btnSuggestFieldNames");
      this.btnSuggestFieldNames.Name = "btnSuggestFieldNames";
      this.btnSuggestFieldNames.UseVisualStyleBackColor = true;
      this.btnSuggestFieldNames.Click += new System.EventHandler(this.btnSuggestFieldNames_Click);
      // gboxFileSample
      resources.ApplyResources(this.gboxFileSample, "gboxFileSample");
      this.gboxFileSample.Controls.Add(this.gridData);
      this.gboxFileSample.Name = "gboxFileSample";
      this.gboxFileSample.TabStop = false;
      // gridData
      this.gridData.AllowUserToAddRows = false;
      this.gridData.AllowUserToDeleteRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
      this.gridData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.gridData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      resources.ApplyResources(this.gridData, "gridData");
      this.gridData.Name = "gridData";
      this.gridData.ReadOnly = true;
      // ExcelImportDialog
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gboxFileSample);
      this.Controls.Add(this.btnSuggestFieldNames);
      this.Controls.Add(this.tabSettings);
      this.Controls.Add(this.gboxImportAs);
      this.Controls.Add(this.btnSaveSettings);
      this.Controls.Add(this.btnImport);
      this.Controls.Add(this.btnTestImport);
      this.Controls.Add(this.gboxFieldsSpec);
      this.Controls.Add(this.gboxImportFile);
      this.Name = "ExcelImportDialog";
      this.ShowInTaskbar = false;
      this.gboxImportFile.ResumeLayout(false);
      this.gboxImportFile.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesEnd)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSkipLinesBeg)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).EndInit();
      this.gboxFieldsSpec.ResumeLayout(false);
      this.gboxImportAs.ResumeLayout(false);
      this.gboxImportAs.PerformLayout();
      this.tabSettings.ResumeLayout(false);
      this.tabFieldSettings.ResumeLayout(false);
      this.tabFieldSettings.PerformLayout();
      this.tabOtherSettings.ResumeLayout(false);
      this.tabOtherSettings.PerformLayout();
      this.gboxFileSample.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
