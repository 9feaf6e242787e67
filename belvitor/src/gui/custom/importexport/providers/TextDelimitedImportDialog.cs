/*
 * Builds and runs a dialog that sets up an import of a delimited text file into a data source: the
 * file and a preview of its first lines, the delimiter, the number and specification of fields,
 * date/time and number formats, yes/no values, and the "import as" mode. Every setting lives in
 * the shared Hashtable hmSettings, which the change handlers update as the user edits and which
 * the per-field panels also read and write. Test and Import hand that Hashtable to the provider,
 * which runs between InitImportExport and TermImportExport. Save stores the Hashtable as XML in an
 * ImportDataSettings record. The bOwnAction flag keeps handlers from writing back while the code
 * itself fills the controls.
 */
using System;
using System.Text;
using System.Collections;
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
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.custom.importexport.providers
{
	/// <summary>
	/// Import of custom data from a delimited text file: file and sample, delimiter, fields, formats, import as;
	/// test, import and save the settings (ImportDataSettings, type "text_delimited").
	/// </summary>
	internal class TextDelimitedImportDialog : System.Windows.Forms.Form
	{
		#region Fields
		private GroupBox gboxImportFile;
		internal TextBox txtImportFile;
		private Button btnChooseFile;
		private GroupBox gboxFileSample;
		private TextBox txtFileSample;
		private TabControl tabSettings;
		private TabPage tabFieldSettings;
		private TabPage tabDateTimeSettings;
		private TabPage tabOtherSettings;
		private GroupBox gboxDelimiter;
		private RadioButton rbComma;
		private RadioButton rbSemicolon;
		private RadioButton rbVertBar;
		private RadioButton rbTab;
		private RadioButton rbSpace;
		private RadioButton rbOther;
		private TextBox txtOther;
		private Label lblFieldsNumber;
		internal NumericUpDown txtFieldsNumber;
		internal CheckBox cbFirstRowFieldNames;
		private Label lblSkipLinesBeg;
		private NumericUpDown txtSkipLinesBeg;
		private Label lblSkipLinesEnd;
		private NumericUpDown txtSkipLinesEnd;
		private Label lblDateFormat;
		private TextBox txtDateFormat;
		private Label lblTimeFormat;
		private TextBox txtTimeFormat;
		private Label lblDateTimeFormat;
		private TextBox txtDateTimeFormat;
		private Label lblDateSeparator;
		private ComboBox cmbDateSeparator;
		private Label lblTimeSeparator;
		private ComboBox cmbTimeSeparator;
		private Label lblNumDecimalSymbol;
		private ComboBox cmbNumDecimalSymbol;
		private Label lblValueBoolYes;
		private TextBox txtValueBoolYes;
		private Label lblValueBoolNo;
		private TextBox txtValueBoolNo;
		private GroupBox gboxFieldsSpec;
		internal Panel pnlFieldsSpec;
		private GroupBox gboxImportAs;
		private RadioButton rbDataTable;
		private RadioButton rbDataListRows;
		private RadioButton rbDataListCells;
		internal Button btnSuggestFieldNames;
		private Button btnTestImport;
		private Button btnImport;
		private Button btnSaveSettings;

		/// <summary>
		/// Data source handed to the provider on every test or import run.
		/// </summary>
		private IBaseDS dataSrc;
		/// <summary>
		/// Provider that performs the import; it also gives the short name stored on a newly saved
		/// settings record.
		/// </summary>
		private IImpexProvider provider;
		/** Hashtable which contains settings for specified settings identifier */
		private Hashtable hmSettings;
		/// <summary>
		/// Saved settings record being edited; null for a new, unsaved import. The first save
		/// replaces it, and closing the form returns it through Tag.
		/// </summary>
		private ImportDataSettings data;
		/// <summary>
		/// Current import mode, changed only by the "import as" radio handlers and by Load; it is
		/// written to the record on save and passed to ImportData.
		/// </summary>
		private ImportAs iImportAs = ImportAs.SINGLE_DATA_TABLE;
		/// <summary>
		/// Set by every user edit and cleared only after a successful save; while it is set,
		/// closing the form asks whether to save.
		/// </summary>
		private bool bSettingsChanged;
		/// <summary>
		/// True while the dialog sets control values itself, so that the change handlers skip
		/// writing to hmSettings and leave bSettingsChanged untouched.
		/// </summary>
		private bool bOwnAction;
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Places a control at the given bounds, sets its text unless sText is null, adds it to the
		/// parent and returns it, so each field can be assigned in one statement.
		/// </summary>
		private static T Add<T>(Control parent, T ctl, int x, int y, int w, int h, string sText) where T : Control
		{
			ctl.Location = new Point(x, y);
			ctl.Size = new Size(w, h);
			if (sText != null) ctl.Text = sText;
			parent.Controls.Add(ctl);
			return ctl;
		}

		/// <summary>
		/// Builds the whole layout in code and wires all change handlers here, so they are already
		/// live when Load fills the controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.gboxImportFile = Add(this, new GroupBox(), 8, 4, 584, 48, "Import file");
			this.txtImportFile = Add(gboxImportFile, new TextBox(), 8, 18, 530, 20, null);
			this.btnChooseFile = Add(gboxImportFile, new Button(), 544, 16, 32, 24, null);
			this.btnChooseFile.Image = belvitor.gui.Properties.Resources.search;
			this.btnChooseFile.Click += new EventHandler(this.btnChooseFile_Click);

			this.gboxFileSample = Add(this, new GroupBox(), 8, 56, 584, 120, "File sample");
			this.txtFileSample = Add(gboxFileSample, new TextBox(), 8, 18, 568, 94, null);
			this.txtFileSample.Multiline = true;
			this.txtFileSample.ReadOnly = true;
			this.txtFileSample.ScrollBars = ScrollBars.Both;
			this.txtFileSample.WordWrap = false;
			this.txtFileSample.Font = new Font(FontFamily.GenericMonospace, 8.25F);

			this.tabSettings = Add(this, new TabControl(), 8, 182, 584, 150, null);
			this.tabFieldSettings = new TabPage("Fields");
			this.tabDateTimeSettings = new TabPage("Date and time");
			this.tabOtherSettings = new TabPage("Other");
			this.tabSettings.TabPages.AddRange(new TabPage[] { tabFieldSettings, tabDateTimeSettings, tabOtherSettings });

			this.gboxDelimiter = Add(tabFieldSettings, new GroupBox(), 6, 4, 270, 112, "Delimiter");
			this.rbComma = Add(gboxDelimiter, new RadioButton(), 8, 18, 120, 20, "Comma");
			this.rbSemicolon = Add(gboxDelimiter, new RadioButton(), 8, 40, 120, 20, "Semicolon");
			this.rbVertBar = Add(gboxDelimiter, new RadioButton(), 8, 62, 120, 20, "Vertical bar");
			this.rbTab = Add(gboxDelimiter, new RadioButton(), 136, 18, 120, 20, "Tab");
			this.rbSpace = Add(gboxDelimiter, new RadioButton(), 136, 40, 120, 20, "Space");
			this.rbOther = Add(gboxDelimiter, new RadioButton(), 136, 62, 70, 20, "Other:");
			this.txtOther = Add(gboxDelimiter, new TextBox(), 208, 62, 40, 20, null);
			this.txtOther.MaxLength = 5;
			this.rbComma.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.rbSemicolon.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.rbVertBar.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.rbTab.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.rbSpace.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.rbOther.CheckedChanged += new EventHandler(this.rbDelimiter_CheckedChanged);
			this.txtOther.TextChanged += new EventHandler(this.txtOther_TextChanged);

			this.lblFieldsNumber = Add(tabFieldSettings, new Label(), 286, 10, 170, 20, "Number of fields:");
			this.txtFieldsNumber = Add(tabFieldSettings, new NumericUpDown(), 460, 8, 60, 20, null);
			this.txtFieldsNumber.Maximum = 500;
			this.txtFieldsNumber.ValueChanged += new EventHandler(this.txtFieldsNumber_ValueChanged);
			this.cbFirstRowFieldNames = Add(tabFieldSettings, new CheckBox(), 288, 34, 280, 20, "First row contains field names");
			this.cbFirstRowFieldNames.CheckedChanged += new EventHandler(this.cbFirstRowFieldNames_CheckedChanged);
			this.lblSkipLinesBeg = Add(tabFieldSettings, new Label(), 286, 62, 170, 20, "Skip lines at the beginning:");
			this.txtSkipLinesBeg = Add(tabFieldSettings, new NumericUpDown(), 460, 60, 60, 20, null);
			this.txtSkipLinesBeg.ValueChanged += new EventHandler(this.txtSkipLinesBeg_ValueChanged);
			this.lblSkipLinesEnd = Add(tabFieldSettings, new Label(), 286, 88, 170, 20, "Skip lines at the end:");
			this.txtSkipLinesEnd = Add(tabFieldSettings, new NumericUpDown(), 460, 86, 60, 20, null);
			this.txtSkipLinesEnd.ValueChanged += new EventHandler(this.txtSkipLinesEnd_ValueChanged);

			this.lblDateFormat = Add(tabDateTimeSettings, new Label(), 6, 10, 120, 20, "Date format:");
			this.txtDateFormat = Add(tabDateTimeSettings, new TextBox(), 130, 8, 140, 20, null);
			this.txtDateFormat.TextChanged += new EventHandler(this.txtDateFormat_TextChanged);
			this.lblTimeFormat = Add(tabDateTimeSettings, new Label(), 6, 36, 120, 20, "Time format:");
			this.txtTimeFormat = Add(tabDateTimeSettings, new TextBox(), 130, 34, 140, 20, null);
			this.txtTimeFormat.TextChanged += new EventHandler(this.txtTimeFormat_TextChanged);
			this.lblDateTimeFormat = Add(tabDateTimeSettings, new Label(), 6, 62, 120, 20, "Date/time format:");
			this.txtDateTimeFormat = Add(tabDateTimeSettings, new TextBox(), 130, 60, 140, 20, null);
			this.txtDateTimeFormat.TextChanged += new EventHandler(this.txtDateTimeFormat_TextChanged);
			this.lblDateSeparator = Add(tabDateTimeSettings, new Label(), 290, 10, 120, 20, "Date separator:");
			this.cmbDateSeparator = Add(tabDateTimeSettings, new ComboBox(), 414, 8, 60, 21, null);
			this.cmbDateSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDateSeparator.Items.AddRange(new object[] { ".", "/", "-", " " });
			this.cmbDateSeparator.SelectedIndexChanged += new EventHandler(this.cmbDateSeparator_SelectedIndexChanged);
			this.lblTimeSeparator = Add(tabDateTimeSettings, new Label(), 290, 36, 120, 20, "Time separator:");
			this.cmbTimeSeparator = Add(tabDateTimeSettings, new ComboBox(), 414, 34, 60, 21, null);
			this.cmbTimeSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbTimeSeparator.Items.AddRange(new object[] { ":", ".", "-", " " });
			this.cmbTimeSeparator.SelectedIndexChanged += new EventHandler(this.cmbTimeSeparator_SelectedIndexChanged);

			this.lblNumDecimalSymbol = Add(tabOtherSettings, new Label(), 6, 10, 140, 20, "Decimal symbol:");
			this.cmbNumDecimalSymbol = Add(tabOtherSettings, new ComboBox(), 150, 8, 60, 21, null);
			this.cmbNumDecimalSymbol.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbNumDecimalSymbol.Items.AddRange(new object[] { ".", ",", " " });
			this.cmbNumDecimalSymbol.SelectedIndexChanged += new EventHandler(this.cmbNumDecimalSymbol_SelectedIndexChanged);
			this.lblValueBoolYes = Add(tabOtherSettings, new Label(), 6, 36, 140, 20, "Value for \"yes\":");
			this.txtValueBoolYes = Add(tabOtherSettings, new TextBox(), 150, 34, 100, 20, null);
			this.txtValueBoolYes.TextChanged += new EventHandler(this.txtValueBoolYes_TextChanged);
			this.lblValueBoolNo = Add(tabOtherSettings, new Label(), 6, 62, 140, 20, "Value for \"no\":");
			this.txtValueBoolNo = Add(tabOtherSettings, new TextBox(), 150, 60, 100, 20, null);
			this.txtValueBoolNo.TextChanged += new EventHandler(this.txtValueBoolNo_TextChanged);

			this.gboxFieldsSpec = Add(this, new GroupBox(), 8, 338, 584, 170, "Fields (name, type, quote, trim, optional)");
			this.pnlFieldsSpec = Add(gboxFieldsSpec, new Panel(), 8, 18, 568, 144, null);
			this.pnlFieldsSpec.AutoScroll = true;

			this.gboxImportAs = Add(this, new GroupBox(), 8, 512, 584, 46, "Import as");
			this.rbDataTable = Add(gboxImportAs, new RadioButton(), 8, 18, 180, 20, "Single data table");
			this.rbDataListRows = Add(gboxImportAs, new RadioButton(), 196, 18, 180, 20, "List of data rows");
			this.rbDataListCells = Add(gboxImportAs, new RadioButton(), 384, 18, 180, 20, "List of data cells");
			this.rbDataTable.Checked = true;
			this.rbDataTable.CheckedChanged += new EventHandler(this.rbDataTable_CheckedChanged);
			this.rbDataListRows.CheckedChanged += new EventHandler(this.rbDataListRows_CheckedChanged);
			this.rbDataListCells.CheckedChanged += new EventHandler(this.rbDataListCells_CheckedChanged);

			this.btnSuggestFieldNames = Add(this, new Button(), 8, 566, 140, 26, "Suggest field names");
			this.btnSuggestFieldNames.Click += new EventHandler(this.btnSuggestFieldNames_Click);
			this.btnTestImport = Add(this, new Button(), 272, 566, 100, 26, "Test");
			this.btnTestImport.Click += new EventHandler(this.btnTestImport_Click);
			this.btnImport = Add(this, new Button(), 382, 566, 100, 26, "Import");
			this.btnImport.Click += new EventHandler(this.btnImport_Click);
			this.btnSaveSettings = Add(this, new Button(), 492, 566, 100, 26, "Save settings");
			this.btnSaveSettings.Click += new EventHandler(this.btnSaveSettings_Click);

			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(600, 600);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "TextDelimitedImportDialog";
			this.Text = LangUtils.GetResString("impexProviderTextDelimited");
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion

		#region TextDelimitedImportDialog
		/// <summary>
		/// Keeps references to the caller's objects; hmSettings is shared, not copied, so edits
		/// land in the caller's Hashtable until closing clears it.
		/// </summary>
		internal TextDelimitedImportDialog(IBaseDS dataSrc, IImpexProvider provider, Hashtable hmSettings, ImportDataSettings data)
		{
			this.dataSrc = dataSrc;
			this.provider = provider;
			this.hmSettings = hmSettings;
			this.data = data;

			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(TextDelimitedImportDialog_Load);
			this.FormClosing += new FormClosingEventHandler(TextDelimitedImportDialog_FormClosing);
		}

		/// <summary>
		/// Fills every control from hmSettings, or from the current culture where a key is missing,
		/// with handlers silenced by bOwnAction; panels are built afterwards from the loaded field
		/// count.
		/// </summary>
		private void TextDelimitedImportDialog_Load(object sender, EventArgs e)
		{
			bOwnAction = true;
			try
			{
				// Tab and space are stored as the codes "t" and "s"; any other value selects Other
				// and is shown as typed.
				string sFieldDelimiter = ClientSettings.GetHashSetting(hmSettings, "sFieldDelimiter", LangUtils.GetListSeparator());
				switch (sFieldDelimiter)
				{
					case ",":
						rbComma.Checked = true;
						break;
					case ";":
						rbSemicolon.Checked = true;
						break;
					case "|":
						rbVertBar.Checked = true;
						break;
					case "t":
						rbTab.Checked = true;
						break;
					case "s":
						rbSpace.Checked = true;
						break;
					default:
						rbOther.Checked = true;
						break;
				}
				// Set after the radio button, because checking a radio button overwrites txtOther
				// through rbDelimiter_CheckedChanged.
				txtOther.Text = sFieldDelimiter;
				txtOther.Enabled = rbOther.Checked;
				// txtOther_TextChanged is suppressed here, so the delimiter, which may be the
				// culture default, is written to hmSettings explicitly.
				ClientSettings.SetHashSetting(hmSettings, "sFieldDelimiter", sFieldDelimiter);

				// The control accepts 0 to 500, its default minimum and the maximum set in
				// InitializeComponent.
				txtFieldsNumber.Value = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				cbFirstRowFieldNames.Checked = ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);
				btnSuggestFieldNames.Enabled = cbFirstRowFieldNames.Checked;
				txtSkipLinesBeg.Value = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesBeg", 0);
				txtSkipLinesEnd.Value = ClientSettings.GetHashSettingInt(hmSettings, "iSkipLinesEnd", 0);

				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
				DateTimeFormatInfo di = ci.DateTimeFormat;
				NumberFormatInfo ni = ci.NumberFormat;

				txtDateFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sDateFormat", di.ShortDatePattern);
				txtTimeFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sTimeFormat", di.ShortTimePattern);
				txtDateTimeFormat.Text = ClientSettings.GetHashSetting(hmSettings, "sDateTimeFormat", txtDateFormat.Text + " " + txtTimeFormat.Text);
				cmbDateSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", di.DateSeparator);
				cmbTimeSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", di.TimeSeparator);
				cmbNumDecimalSymbol.SelectedItem = ClientSettings.GetHashSetting(hmSettings, "sNumDecimalSeparator", ni.NumberDecimalSeparator);
				txtValueBoolYes.Text = ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
				txtValueBoolNo.Text = ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", LangUtils.GetResString("customDataValueNo"));

				// A saved record's mode takes precedence over the value in hmSettings.
				iImportAs = (ImportAs)((data != null) ? data.idsImportAs : ClientSettings.GetHashSettingInt(hmSettings, "iImportAs", (int)ImportAs.SINGLE_DATA_TABLE));
				switch (iImportAs)
				{
					case ImportAs.LISTOF_DATA_CELLS:
						rbDataListCells.Checked = true;
						break;
					case ImportAs.LISTOF_DATA_ROWS:
						rbDataListRows.Checked = true;
						break;
					default:
						rbDataTable.Checked = true;
						break;
				}

				// One panel per field, indexed from 0; the panel index is also the key suffix of
				// that field's settings.
				int iFieldsNumber = (int)txtFieldsNumber.Value;
				for (int i = 0; i < iFieldsNumber; i++)
				{
					AddFieldPanel(i);
				}

				// A new import starts by asking for the file; a cancelled choice leaves the dialog
				// open with no sample.
				if (data == null)
				{
					btnChooseFile_Click(sender, e);	// prompt for import file
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
			// Reached even after an error, because the catch does not rethrow, so the handlers are
			// always re-enabled.
			bOwnAction = false;
		}

		/// <summary>
		/// Offers to save unsaved edits, returns the record through Tag, then drops references and
		/// empties the Hashtable passed in.
		/// </summary>
		private void TextDelimitedImportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (bSettingsChanged && Globals.ShowQuestion(LangUtils.GetResString("importSettingsNotSaved")))
			{
				btnSaveSettings_Click(this, null);
			}

			// Read after the save above, so a record created by that save is the one returned.
			this.Tag = data;

			this.dataSrc = null;
			this.provider = null;
			if (hmSettings != null) hmSettings.Clear();
			this.hmSettings = null;
			this.data = null;
		}
		#endregion

		#region Fields panels
		/// <summary>
		/// Adds a settings panel for field i, which reads and writes its own keys in hmSettings,
		/// and marks the settings changed when it reports an edit.
		/// </summary>
		private void AddFieldPanel(int i)
		{
			FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, false);
			pnl.Left = 0;
			// AutoScrollPosition.Y is zero or negative when scrolled; for example, with a 24-pixel
			// panel, i = 3 and the view scrolled 30 pixels, Top = 72 - 30 = 42, which is the
			// correct spot in the scrolled content.
			pnl.Top = i * pnl.Height + pnlFieldsSpec.AutoScrollPosition.Y;
			pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.pnlFieldsSpec.Controls.Add(pnl);
			pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
		}

		/// <summary>
		/// Removes the five per-field keys for index i; the key names must match those written in
		/// btnSuggestFieldNames_Click.
		/// </summary>
		private void RemoveFieldSettings(int i)
		{
			ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + i);
			ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + i);
			ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + i);
			ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + i);
			ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + i);
		}

		/// <summary>
		/// Grows or shrinks the panel list to match the new count. This relies on pnlFieldsSpec
		/// holding only field panels, in index order.
		/// </summary>
		private void txtFieldsNumber_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;

			try
			{
				int iCurrent = (int)txtFieldsNumber.Value;
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", iCurrent);
				bSettingsChanged = true;

				// Adding starts at the current panel count, so existing panels and their settings
				// are kept.
				for (int i = pnlFieldsSpec.Controls.Count; i < iCurrent; i++)
				{
					AddFieldPanel(i);
				}
				// Shrinking always removes the last panel and its keys, so the remaining indexes
				// stay contiguous.
				while (iCurrent < pnlFieldsSpec.Controls.Count)
				{
					int i = pnlFieldsSpec.Controls.Count - 1;
					RemoveFieldSettings(i);
					pnlFieldsSpec.Controls.RemoveAt(i);
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		private void pnl_DataChanged(object source, DataChangeEventArgs e)
		{
			bSettingsChanged = true;
		}

		/// <summary>
		/// Delimiter as written in the settings ("t" tab, "s" space)
		/// </summary>
		private string GetDelimiter()
		{
			// Turns the stored code into the actual separator string; an empty value falls back to
			// a comma.
			string sDelimiter = ClientSettings.GetHashSetting(hmSettings, "sFieldDelimiter", ",");
			if (sDelimiter.Length == 0) return ",";
			if (sDelimiter == "t") return "\t";
			if (sDelimiter == "s") return " ";
			return sDelimiter;
		}

		/// <summary>
		/// Field names from the first sample line split by the delimiter
		/// </summary>
		internal void btnSuggestFieldNames_Click(object sender, EventArgs e)
		{
			try
			{
				// Only acts when the first row holds names and a sample has been loaded.
				if (!cbFirstRowFieldNames.Checked) return;
				if (txtFileSample.Text.Trim().Length == 0) return;

				int iFieldsNumber = ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				for (int i = 0; i < iFieldsNumber; i++)
				{
					RemoveFieldSettings(i);
				}
				// Old keys are removed using the stored count before the panels go, so no stale
				// field settings remain past the new count.
				pnlFieldsSpec.Controls.Clear();

				string sLine;
				using (StringReader sr = new StringReader(txtFileSample.Text))
					sLine = sr.ReadLine();
				if (sLine == null) return;

				// A plain split on the exact delimiter string, with no quote handling, so a
				// delimiter inside a quoted name splits it.
				string[] asFields = sLine.Split(new string[] { GetDelimiter() }, StringSplitOptions.None);
				for (int f = 0; f < asFields.Length; f++)
				{
					// Whitespace is trimmed first, then quotes; for example, the line "Name";
					// 'Age' with ";" gives Name and Age, each a text field with no quote, zero
					// trim and not optional.
					ClientSettings.SetHashSetting(hmSettings, "sFieldName" + f, asFields[f].Trim().Trim('"', '\''));
					ClientSettings.SetHashSettingInt(hmSettings, "iFieldType" + f, (int)BaseDataType.TYPE_TEXT);
					ClientSettings.SetHashSetting(hmSettings, "sFieldQuote" + f, "");
					ClientSettings.SetHashSettingInt(hmSettings, "sFieldTrim" + f, 0);
					ClientSettings.SetHashSettingBool(hmSettings, "sFieldOpt" + f, false);
					AddFieldPanel(f);
				}

				// Silenced so that ValueChanged does not add or remove panels again; the count is
				// then stored explicitly.
				bOwnAction = true;
				txtFieldsNumber.Value = asFields.Length;
				bOwnAction = false;
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", asFields.Length);
				bSettingsChanged = true;
			}
			catch (Exception exc)
			{
				bOwnAction = false;
				Globals.ShowError(exc);
			}
		}
		#endregion

		#region File
		private void btnChooseFile_Click(object sender, EventArgs e)
		{
			try
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Title = LangUtils.GetResString("chooseImportFileTitle");
				// Opens at the current file name, with the .csv/.txt filter selected first.
				ofd.FileName = txtImportFile.Text;
				ofd.CheckFileExists = true;
				ofd.Filter = "Text Files|*.csv;*.txt|All files (*.*)|*.*";
				ofd.FilterIndex = 1;

				if (ofd.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				SetImportFile(ofd.FileName);
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		/// <summary>
		/// Sets the file to import and shows its first 10 lines
		/// </summary>
		internal void SetImportFile(string sFileName)
		{
			this.txtImportFile.Text = sFileName;

			StringBuilder sbLines = new StringBuilder();
			using (StreamReader sr = new StreamReader(sFileName))
			{
				string sLine = null;
				int i = 0;
				// Appends at most the first 10 lines, each ending in CRLF; after the tenth, one
				// more line is read but not appended. A read error propagates to the caller.
				while ((sLine = sr.ReadLine()) != null && i++ < 10)
				{
					sbLines.Append(sLine).Append("\r\n");
				}
			}
			this.txtFileSample.Text = sbLines.ToString();
		}
		#endregion

		#region Import
		private void btnSaveSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// A record without a name is treated as new; the user must supply a name, and
				// cancelling leaves everything unsaved.
				if (data == null || data.idsImportName == null || data.idsImportName.Length == 0)
				{
					InputBoxResult res = InputBox.Show(LangUtils.GetResString("importSaveAsPrompt"), LangUtils.GetResString("importSaveAsTitle"), "", null);
					if (!res.OK)
					{
						return;
					}
					if (res.Text.Trim().Length == 0)
					{
						throw new Exception(LangUtils.GetResString("importSaveAsNameMandatory"));
					}
					data = new ImportDataSettings();
					// Names longer than 100 characters are cut to the first 100.
					data.idsImportName = res.Text.Length <= 100 ? res.Text : res.Text.Substring(0, 100);
					data.idsImportType = provider.GetProviderShortName();
					data.idsCatID = 1L;
					data.idsValid = true;
				}
				data.idsImportAs = (int)iImportAs;
				// The mode and the whole Hashtable are written on every save, so the record always
				// matches the dialog.
				data.idsSettings = ClientSettings.GetProviderSettingsAsXml(hmSettings);

				// An ID of 0 marks a record not yet stored, so it gets the added stamp; otherwise
				// it gets the modified stamp.
				if (data.idsID == 0)
				{
					data.idsAdded = DateTime.Now;
					data.idsAddedBy = Globals.loggedUserID;
				}
				else
				{
					data.idsModified = DateTime.Now;
					data.idsModifiedBy = Globals.loggedUserID;
				}

				BaseDAO.SaveData(data);
				// Reached only when SaveData did not throw, so a failed save keeps the close
				// prompt active.
				bSettingsChanged = false;
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		/// <summary>
		/// Runs the import in test mode, then shows any errors followed by the rows that came back.
		/// </summary>
		private void btnTestImport_Click(object sender, EventArgs e)
		{
			if (txtImportFile.Text.Trim().Length == 0)
			{
				return;
			}

			try
			{
				// The file name travels to the provider inside hmSettings and is stored without
				// setting bSettingsChanged.
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				try
				{
					// The early return still passes through the finally block, so TermImportExport
					// runs whenever this code is reached.
					if (!provider.InitImportExport(dataSrc, hmSettings))
					{
						return;
					}

					ArrayList al = provider.ImportData(iImportAs, true);
					if (provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog dlg = new ImportExportErrorsDialog(provider.GetErrorsList(), true, provider.GetProviderName());
						dlg.ShowDialog(this);
					}

					// Shown even when errors were listed, using whatever rows the test produced.
					TestImportExport tie = new TestImportExport(hmSettings, al);
					tie.ShowDialog(this);
				}
				finally
				{
					provider.TermImportExport();
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		/// <summary>
		/// Same sequence as the test, but a real import; success is reported only when the provider
		/// has no error list.
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
			try
			{
				if (txtImportFile.Text.Trim().Length == 0)
				{
					return;
				}
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				try
				{
					if (!provider.InitImportExport(dataSrc, hmSettings))
					{
						return;
					}

					provider.ImportData(iImportAs, false);
					if (provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog dlg = new ImportExportErrorsDialog(provider.GetErrorsList(), true, provider.GetProviderName());
						dlg.ShowDialog(this);
					}
					else
					{
						Globals.ShowMessage(LangUtils.GetResString("importSuccessful"));
					}
				}
				finally
				{
					provider.TermImportExport();
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}
		#endregion

		#region Settings changes
		/// <summary>
		/// CheckedChanged fires for both the button being unchecked and the one being checked, so
		/// only the checked one acts.
		/// </summary>
		private void rbDelimiter_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			if (!rb.Checked) return;

			// The code written to txtOther reaches hmSettings through txtOther_TextChanged.
			// Choosing Other clears the box for typing, except during Load, where the loaded value
			// is kept.
			if (rb == rbComma) txtOther.Text = ",";
			else if (rb == rbSemicolon) txtOther.Text = ";";
			else if (rb == rbVertBar) txtOther.Text = "|";
			else if (rb == rbTab) txtOther.Text = "t";
			else if (rb == rbSpace) txtOther.Text = "s";
			else if (!bOwnAction) txtOther.Text = "";
			txtOther.Enabled = (rb == rbOther);
		}

		private void txtOther_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			// Stores the raw text, including the "t" and "s" codes, which GetDelimiter maps back.
			ClientSettings.SetHashSetting(hmSettings, "sFieldDelimiter", txtOther.Text);
			bSettingsChanged = true;
		}

		private void cbFirstRowFieldNames_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;

			ClientSettings.SetHashSettingBool(hmSettings, "bFirstRowContainsNames", cbFirstRowFieldNames.Checked);
			// Changing the value fires txtSkipLinesBeg_ValueChanged, which stores 1 or 0 as the
			// lines skipped at the beginning.
			txtSkipLinesBeg.Value = cbFirstRowFieldNames.Checked ? 1 : 0;
			btnSuggestFieldNames.Enabled = cbFirstRowFieldNames.Checked;
			bSettingsChanged = true;
		}

		private void txtSkipLinesBeg_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingInt(hmSettings, "iSkipLinesBeg", (int)txtSkipLinesBeg.Value);
			bSettingsChanged = true;
		}

		private void txtSkipLinesEnd_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingInt(hmSettings, "iSkipLinesEnd", (int)txtSkipLinesEnd.Value);
			bSettingsChanged = true;
		}

		private void cmbDateSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;

			string sNewSep = cmbDateSeparator.SelectedItem as string;
			// The old separator is read before it is overwritten below; this order is needed to
			// find it in the format.
			string sOrigSep = ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator);
			if (sOrigSep != null && sOrigSep.Length > 0)
			{
				// For example, "dd.MM.yyyy" with "." changed to "/" becomes "dd/MM/yyyy"; the text
				// change then stores the format and rebuilds the date/time format.
				txtDateFormat.Text = txtDateFormat.Text.Replace(sOrigSep, sNewSep);
			}
			ClientSettings.SetHashSetting(hmSettings, "sDateSeparator", sNewSep);
			bSettingsChanged = true;
		}

		private void cmbTimeSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;

			string sNewSep = cmbTimeSeparator.SelectedItem as string;
			string sOrigSep = ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
			if (sOrigSep != null && sOrigSep.Length > 0)
			{
				txtTimeFormat.Text = txtTimeFormat.Text.Replace(sOrigSep, sNewSep);
			}
			ClientSettings.SetHashSetting(hmSettings, "sTimeSeparator", sNewSep);
			bSettingsChanged = true;
		}

		private void txtDateFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sDateFormat", txtDateFormat.Text);
			// Rebuilding fires txtDateTimeFormat_TextChanged, so a hand-edited date/time format is
			// replaced whenever the date or time format changes.
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}

		private void txtTimeFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sTimeFormat", txtTimeFormat.Text);
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}

		private void txtDateTimeFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sDateTimeFormat", txtDateTimeFormat.Text);
			bSettingsChanged = true;
		}

		private void cmbNumDecimalSymbol_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sNumDecimalSeparator", cmbNumDecimalSymbol.SelectedItem as string);
			bSettingsChanged = true;
		}

		private void txtValueBoolYes_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolYes", txtValueBoolYes.Text);
			bSettingsChanged = true;
		}

		private void txtValueBoolNo_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolNo", txtValueBoolNo.Text);
			bSettingsChanged = true;
		}

		private void rbDataListCells_CheckedChanged(object sender, EventArgs e)
		{
			// The unchecked button also raises this event, so only the checked one sets the mode;
			// the same guard is used in the two handlers below.
			if (bOwnAction || !rbDataListCells.Checked) return;
			iImportAs = ImportAs.LISTOF_DATA_CELLS;
			bSettingsChanged = true;
		}

		private void rbDataListRows_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction || !rbDataListRows.Checked) return;
			iImportAs = ImportAs.LISTOF_DATA_ROWS;
			bSettingsChanged = true;
		}

		private void rbDataTable_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction || !rbDataTable.Checked) return;
			iImportAs = ImportAs.SINGLE_DATA_TABLE;
			bSettingsChanged = true;
		}
		#endregion
	}
}
