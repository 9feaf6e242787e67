/*
 * A Windows Forms dialog that sets up a fixed-length text export of a data source through an
 * IImpexProvider. On Load it copies options from the shared settings hashtable into the controls
 * and builds one FieldSettingsPanel per field. Each later user edit is written back to that table
 * by its change handler. The buttons pick the target file, store the table as XML in an
 * ExportDataSettings record through BaseDAO, or run the provider in preview or real mode between
 * InitImportExport and TermImportExport. On close, unsaved changes prompt a save, the record is
 * left in Tag, and the table is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.db.dao;
using belvitor.gui.ds;
using belvitor.gui.tools;
using belvitor.gui.settings;
using belvitor.gui.events;
using belvitor.gui.components;

namespace belvitor.gui.custom.importexport.providers
{
	#region FixedLengthExportDialog
	/// <summary>
	/// Every export option lives in hmSettings under string keys. Per-field keys carry the field's
	/// zero-based position as a suffix, such as "sFieldName2", so the panels and the keys must stay
	/// aligned by index.
	/// </summary>
	internal class FixedLengthExportDialog: Form
	{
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
		private System.Windows.Forms.CheckBox cbFirstRowFieldNames;
		private System.Windows.Forms.NumericUpDown txtFieldsNumber;
		private System.Windows.Forms.Label label6;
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
		private System.Windows.Forms.ComboBox cmbFixedMode;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown txtDefFieldLen;
		
		/// <summary>
		/// Source handed to the provider, and also read in full when field names are suggested.
		/// </summary>
		private IBaseDS dataSrc = null;
		private IImpexProvider provider = null;
		/// <summary>
		/// Settings table shared with the provider and with every FieldSettingsPanel; it is read on
		/// load, written by the handlers, and serialized on save.
		/// </summary>
		private Hashtable hmSettings = null;
		/// <summary>
		/// Saved export record; null until a record is passed in or the first save creates one.
		/// </summary>
		private ExportDataSettings data = null;
		/// <summary>
		/// Set by each change handler and by field suggestion, and cleared only after a successful
		/// save; closing the form checks it to decide whether to offer a save.
		/// </summary>
		private bool bSettingsChanged = false;
		
		/// <summary>
		/// While true, the control change handlers return at once, so filling controls from code
		/// neither writes back to hmSettings nor marks the settings as changed.
		/// </summary>
		private bool bOwnAction = false;

		/// <summary>
		/// Export mode passed to ExportData and stored in edsExportAs on save.
		/// </summary>
		private ImportAs iExportAs = ImportAs.LISTOF_DATA_CELLS;
		
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		internal FixedLengthExportDialog(IBaseDS dataSrc, IImpexProvider provider, 
			Hashtable hmSettings, belvitor.db.model.ExportDataSettings data)
		{
			this.dataSrc = dataSrc;
			this.provider = provider;
			this.hmSettings = hmSettings;
			this.data = data;
			// The fields are assigned before the designer code runs, but controls are filled only
			// in the Load handler hooked below.
			InitializeComponent();
			
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(FixedLengthExportDialog_Load);
			this.FormClosing += new FormClosingEventHandler(FixedLengthExportDialog_FormClosing);
		}
		#endregion

		private void FixedLengthExportDialog_Load(object sender, EventArgs e)
		{
			// Guards every handler fired by the assignments below. It is reset after the catch, so
			// an exception part way through still re-enables the handlers.
			bOwnAction = true;
			try
			{
				// NumericUpDown and SelectedIndex throw when given a value out of range. For
				// example, a stored iDefFieldLen below the designer minimum of 2 ends in the
				// catch, and the controls after it keep their designer values.
				this.txtDefFieldLen.Value
					= ClientSettings.GetHashSettingInt(hmSettings, "iDefFieldLen", 10);
				this.cmbFixedMode.SelectedIndex 
					= ClientSettings.GetHashSettingInt(hmSettings, "iFixedLenMode", 0);
				
				this.txtFieldsNumber.Value 
					= ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				this.cbFirstRowFieldNames.Checked 
					= ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);
					
				System.Globalization.CultureInfo cult 
					= System.Threading.Thread.CurrentThread.CurrentCulture;
				System.Globalization.DateTimeFormatInfo dtfi = cult.DateTimeFormat;
				System.Globalization.NumberFormatInfo nfi = cult.NumberFormat;
							
				this.txtDateFormat.Text = ClientSettings.GetHashSetting(
					hmSettings, "sDateFormat", dtfi.ShortDatePattern);
				this.txtTimeFormat.Text = ClientSettings.GetHashSetting
					(hmSettings, "sTimeFormat", dtfi.ShortTimePattern);
				// With no stored value, the combined format joins the two texts above with a
				// space, for example "d/M/yyyy" and "h:mm" give "d/M/yyyy h:mm".
				this.txtDateTimeFormat.Text = ClientSettings.GetHashSetting
					(hmSettings, "sDateTimeFormat", txtDateFormat.Text + " " + txtTimeFormat.Text);
					
				this.cmbDateSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, 
					"sDateSeparator", dtfi.DateSeparator);
				this.cmbTimeSeparator.SelectedItem = ClientSettings.GetHashSetting(hmSettings, 
					"sTimeSeparator", dtfi.TimeSeparator);
				this.cmbNumDecimalSymbol.SelectedItem = ClientSettings.GetHashSetting(hmSettings, 
					"sNumDecimalSeparator", nfi.NumberDecimalSeparator);
					
				this.txtValueBoolYes.Text = ClientSettings.GetHashSetting(hmSettings, 
					"sValueBoolYes", LangUtils.GetResString("customDataValueYes"));
				this.txtValueBoolNo.Text = ClientSettings.GetHashSetting(hmSettings, 
					"sValueBoolNo", LangUtils.GetResString("customDataValueNo"));
				
				// An existing record's mode wins over the table. Without a record, "iImportAs" is
				// used, with 3 as the default.
				this.iExportAs = (ImportAs) ((data != null) ? data.edsExportAs : ClientSettings.GetHashSettingInt(hmSettings, 
					"iImportAs", 3));
				
				int importFieldsNumber = (int)txtFieldsNumber.Value;
				for (int i = 0; i < importFieldsNumber; i++)
				{
					FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, true);
					pnl.Left = 0;
					// Panels are stacked by index: with a panel height of 30, panel 2 sits at Top
					// 60.
					pnl.Top = i * pnl.Height;
					pnl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
					pnlFieldsSpec.Controls.Add(pnl);
					
					pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
				}
				// With no fields configured, the dialog fills them from the data source. This runs
				// while bOwnAction is still true, so setting txtFieldsNumber there does not
				// re-enter txtFieldsNumber_ValueChanged. When any field is found, bSettingsChanged
				// is still set, so closing right away offers a save.
				if (importFieldsNumber == 0)
				{
					btnSuggestFieldNames_Click(sender, e);
				}			
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			bOwnAction = false;
		}

		private void FixedLengthExportDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (bSettingsChanged)
			{
				if (Globals.ShowQuestion(LangUtils.GetResString("importSettingsNotSaved")))
				{
					// Saves through the button handler. A cancelled or failed save does not stop
					// the form from closing.
					btnSaveSettings_Click(this, null);
				}
			}
			// The record (new, updated or unchanged) is left in Tag before the field is cleared,
			// so the code that opened the dialog can read it after closing.
			this.Tag = this.data;
			dataSrc = null;
			provider = null;
			// Clear empties the table object passed to the constructor itself, so any other holder
			// of that reference sees it empty afterwards.
			if (hmSettings != null)
				hmSettings.Clear();
			hmSettings = null;
			data = null;
		}

		#region Actions
		private void btnChooseFile_Click(object sender, EventArgs e)
		{
			try
			{
				SaveFileDialog dlg = new SaveFileDialog();

				dlg.Title = LangUtils.GetResString("chooseExportFileTitle");
				// Starts from the current path. Cancelling leaves the text box unchanged, and
				// FilterIndex is 1-based, so the text-file filter is preselected.
				dlg.FileName = txtImportFile.Text;
				dlg.CheckPathExists = true;
				dlg.Filter
					= "Text Files|*.txt|All files (*.*)|*.*";
				dlg.FilterIndex = 1;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					txtImportFile.Text = dlg.FileName;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		private void btnSaveSettings_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A name is asked for only when there is no named record yet. Later saves update
				// the same record without prompting.
				if (data == null ||  data.edsExportName  == null || 
					data.edsExportName.Length == 0)
				{
					InputBoxResult res = InputBox.Show(LangUtils.GetResString("importSaveAsPrompt"), 
						LangUtils.GetResString("importSaveAsTitle"), "", null);
					if (!res.OK)
						return;
						
					// A blank or all-space name throws into the catch below, which shows the
					// message, and nothing is saved.
					if (res.Text.Trim().Length == 0)
						throw new Exception(LangUtils.GetResString("importSaveAsNameMandatory"));
	
					data = new ExportDataSettings();
					// Names longer than 100 characters are cut, for example a 130-character entry
					// keeps its first 100.
					data.edsExportName = (res.Text.Length <= 100) ? res.Text : res.Text.Substring(0, 100);
					data.edsExportType = provider.GetProviderShortName();
					data.edsCatID = 1; 
					data.edsValid = true;
				}
				// Mode and the whole settings table are refreshed on every save, for new and
				// existing records alike.
				data.edsExportAs = (int) iExportAs;
				data.edsSettings = ClientSettings.GetProviderSettingsAsXml(hmSettings);

				// An edsID of 0 marks a record not yet stored, so it gets the added stamp. Others
				// get the modified stamp.
				if (data.edsID == 0)
				{
					data.edsAdded = DateTime.Now;
					data.edsAddedBy = Globals.loggedUserID;
				}
				else
				{
					data.edsModified = DateTime.Now;
					data.edsModifiedBy = Globals.loggedUserID;
				}
				BaseDAO.SaveData(data);
				// Reached only when SaveData returns without throwing, so a failed save keeps the
				// close-time prompt.
				bSettingsChanged = false;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnTestImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				
				try
				{
					// A false return aborts the run, but the finally block still calls
					// TermImportExport because the return leaves the try.
					if (!provider.InitImportExport(dataSrc, hmSettings))
						return;
					// The true flag asks for a preview run, and the returned rows go to the
					// TestImportExport dialog.
					ArrayList al = provider.ExportData(this.iExportAs, true);
					// A non-null errors list shows the error dialog first; the preview dialog is
					// shown afterwards in either case.
					if (provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog errDlg 
							= new ImportExportErrorsDialog(provider.GetErrorsList(), false, 
							provider.GetProviderName());
						errDlg.ShowDialog(this);
					}
					TestImportExport tie = new TestImportExport(hmSettings, al);
					tie.ShowDialog(this);
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					provider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// Without a target path nothing runs, not even provider initialization.
			if (txtImportFile.Text.Trim().Length == 0)
				return;
			try
			{
				ClientSettings.SetHashSetting(hmSettings, "sFileName", txtImportFile.Text);
				
				try
				{
					if (!provider.InitImportExport(dataSrc, hmSettings))
						return;
					provider.ExportData(this.iExportAs, false);
					// Success is reported only when the provider's error list is null.
					if (provider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog dlg 
							= new ImportExportErrorsDialog(provider.GetErrorsList(), false, 
							provider.GetProviderName());
						dlg.ShowDialog(this);
					}
					else
					{
						Globals.ShowMessage(LangUtils.GetResString("exportSuccessful"));
					}
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					provider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Settings Events
		private void txtDefFieldLen_ValueChanged(object sender, EventArgs e)
		{
			// All settings handlers follow the same pattern: skip while bOwnAction is set, store
			// the control value under its key, and mark the settings as changed.
			if (bOwnAction)
				return;
			ClientSettings.SetHashSettingInt(hmSettings, "iDefFieldLen", (int)txtDefFieldLen.Value);
			bSettingsChanged = true;
		}
		private void cmbFixedMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSettingInt(hmSettings, "iFixedLenMode", cmbFixedMode.SelectedIndex);
			bSettingsChanged = true;
		}
		private void cbFirstRowFieldNames_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSettingBool(hmSettings, "bFirstRowContainsNames", cbFirstRowFieldNames.Checked);
			bSettingsChanged = true;
		}
		private void txtFieldsNumber_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			try
			{
				int fieldsNumber = (int) txtFieldsNumber.Value;
	
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", fieldsNumber);
				bSettingsChanged = true;
	
				// Growing adds panels from the current count upward. For example, 3 panels and a
				// new value of 5 add indices 3 and 4, and each reads any existing settings for its
				// index from hmSettings.
				if (fieldsNumber > pnlFieldsSpec.Controls.Count)
				{
					for (int i = pnlFieldsSpec.Controls.Count; i < fieldsNumber; i++)
					{
						FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, true);
						pnl.Left = 0;
						pnl.Top = i * pnl.Height;
						pnl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
						pnlFieldsSpec.Controls.Add(pnl);
						
						pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
					}
				}
				else 
				{
					// Shrinking removes from the last panel down, dropping that index's keys as
					// well. Going from 5 to 3 removes index 4 and then index 3, so the remaining
					// keys keep matching panel positions.
					while (fieldsNumber < pnlFieldsSpec.Controls.Count)
					{
						int i = pnlFieldsSpec.Controls.Count - 1;
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + i);
						ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + i);
						
						pnlFieldsSpec.Controls.RemoveAt(i);
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}		
		}

		/// <summary>
		/// Panel edits are counted as changes without the bOwnAction check.
		/// </summary>
		private void pnl_DataChanged(object source, DataChangeEventArgs e)
		{
			bSettingsChanged = true;
		}

		private void cmbDateSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			try
			{
				string selSeparator = (string) cmbDateSeparator.SelectedItem;
				// The previous separator is read before the new one is stored below. Storing first
				// would make both equal and the replacement would do nothing.
				string prevSeparator = ClientSettings.GetHashSetting(hmSettings, "sDateSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator);
				if (prevSeparator != null && prevSeparator.Length > 0)
				{
					// Swaps every occurrence of the old separator in the date pattern, for example
					// "dd.MM.yyyy" with "." replaced by "/" becomes "dd/MM/yyyy". That text change
					// also fires txtDateFormat_TextChanged, which stores sDateFormat.
					txtDateFormat.Text = txtDateFormat.Text.Replace(prevSeparator, selSeparator);
					txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
				}
				ClientSettings.SetHashSetting(hmSettings, "sDateSeparator", selSeparator);
				bSettingsChanged = true;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cmbTimeSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			try
			{
				string selSeparator = (string) cmbTimeSeparator.SelectedItem;
				string prevSeparator = ClientSettings.GetHashSetting(hmSettings, "sTimeSeparator", Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
				if (prevSeparator != null && prevSeparator.Length > 0)
				{
					// Same separator swap as for dates, applied to the time pattern, and the
					// combined format is rebuilt from both texts.
					txtTimeFormat.Text = txtTimeFormat.Text.Replace(prevSeparator,selSeparator);
					txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
				}
				ClientSettings.SetHashSetting(hmSettings, "sTimeSeparator", selSeparator);
				bSettingsChanged = true;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		private void txtDateFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sDateFormat", txtDateFormat.Text);
			// Rebuilding the combined text fires txtDateTimeFormat_TextChanged, which stores
			// sDateTimeFormat. A hand edit of the combined box is therefore overwritten whenever
			// the date or time pattern changes.
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}

		private void txtTimeFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sTimeFormat", txtTimeFormat.Text);
			txtDateTimeFormat.Text = txtDateFormat.Text + " " + txtTimeFormat.Text;
			bSettingsChanged = true;
		}
		private void txtDateTimeFormat_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sDateTimeFormat", txtDateTimeFormat.Text);
			bSettingsChanged = true;
		}
		private void cmbNumDecimalSymbol_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sNumDecimalSeparator", 
				(string) cmbNumDecimalSymbol.SelectedItem);
			bSettingsChanged = true;
		}
		private void txtValueBoolYes_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolYes", txtValueBoolYes.Text);
			bSettingsChanged = true;
		}

		private void txtValueBoolNo_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			ClientSettings.SetHashSetting(hmSettings, "sValueBoolNo", txtValueBoolNo.Text);
			bSettingsChanged = true;
		}
		#endregion
		
		private void btnSuggestFieldNames_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Keys for the previously configured fields are removed first, so stale per-field
				// entries do not survive when fewer fields are found.
				int firstImportFieldsNumber 
					= ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				for (int i = 0; i < firstImportFieldsNumber; i++)
				{
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldName" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "iFieldType" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldQuote" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldTrim" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "sFieldOpt" + i);
					ClientSettings.RemoveHashSetting(hmSettings, "iFieldLen" + i);
				}
				IList cdList = dataSrc.GetFullDataList();

				// Panels are rebuilt from scratch. If no entry matches, the dialog ends with zero
				// fields.
				pnlFieldsSpec.Controls.Clear();
				firstImportFieldsNumber = 0;
				foreach (CustomData cd in cdList)
				{
					// Only entries whose description starts with "1_" become fields, and the
					// prefix is stripped, so "1_Price" becomes the field name "Price".
					if (cd.cdDescr.StartsWith("1_"))
					{
						CustomDataType cdt = cd.customDataType;
						string cdName = cd.cdDescr.Substring(2);
						int cdType = (int) CustomDataUtils.GetBaseTypeByGenTypeFormat(
							cdt.cdtGenType, cdt.cdtFormat);
						
						ClientSettings.SetHashSetting(hmSettings, 
							"sFieldName" + firstImportFieldsNumber, cdName);
						ClientSettings.SetHashSettingInt(hmSettings, 
							"iFieldType" + firstImportFieldsNumber, cdType);
						ClientSettings.SetHashSetting(hmSettings, 
							"sFieldQuote" + firstImportFieldsNumber, "");
						ClientSettings.SetHashSettingInt(hmSettings, 
							"sFieldTrim" + firstImportFieldsNumber, 0);
						ClientSettings.SetHashSettingBool(hmSettings, 
							"sFieldOpt" + firstImportFieldsNumber, false);
						// Every suggested field starts with an empty quote, trim 0, not optional,
						// and a length of 10.
						ClientSettings.SetHashSettingInt(hmSettings, 
							"iFieldLen" + firstImportFieldsNumber, 10);

						FieldSettingsPanel pnl 
							= new FieldSettingsPanel(hmSettings, firstImportFieldsNumber, true);
						pnl.Left = 0;
						pnl.Top = firstImportFieldsNumber * pnl.Height;
						pnl.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
						pnlFieldsSpec.Controls.Add(pnl);
						pnl.DataChanged += new DataChangedHandler(pnl_DataChanged);
						
						firstImportFieldsNumber ++;
						bSettingsChanged = true;
					}
				}
				// Outside Load this fires txtFieldsNumber_ValueChanged, but by then the panel
				// count already equals the new value, so that handler neither adds nor removes
				// panels.
				this.txtFieldsNumber.Value = firstImportFieldsNumber;
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldsNumber", firstImportFieldsNumber);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region Designer Section
		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedLengthExportDialog));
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
			this.label8 = new System.Windows.Forms.Label();
			this.gboxFieldsSpec = new System.Windows.Forms.GroupBox();
			this.pnlFieldsSpec = new System.Windows.Forms.Panel();
			this.btnTestImport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnSaveSettings = new System.Windows.Forms.Button();
			this.tabSettings = new System.Windows.Forms.TabControl();
			this.tabFieldSettings = new System.Windows.Forms.TabPage();
			this.cmbFixedMode = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtDefFieldLen = new System.Windows.Forms.NumericUpDown();
			this.tabDateTimeSettings = new System.Windows.Forms.TabPage();
			this.tabOtherSettings = new System.Windows.Forms.TabPage();
			this.txtValueBoolNo = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtValueBoolYes = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.btnSuggestFieldNames = new System.Windows.Forms.Button();
			this.gboxImportFile.SuspendLayout();
			this.txtFieldsNumber.BeginInit();
			this.gboxFieldsSpec.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabFieldSettings.SuspendLayout();
			this.txtDefFieldLen.BeginInit();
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
			this.tabFieldSettings.Controls.Add(this.cmbFixedMode);
			this.tabFieldSettings.Controls.Add(this.label9);
			this.tabFieldSettings.Controls.Add(this.label5);
			this.tabFieldSettings.Controls.Add(this.txtDefFieldLen);
			this.tabFieldSettings.Controls.Add(this.label6);
			this.tabFieldSettings.Controls.Add(this.label8);
			this.tabFieldSettings.Controls.Add(this.cbFirstRowFieldNames);
			this.tabFieldSettings.Controls.Add(this.txtFieldsNumber);
			resources.ApplyResources(this.tabFieldSettings, "tabFieldSettings");
			this.tabFieldSettings.Name = "tabFieldSettings";
			this.tabFieldSettings.UseVisualStyleBackColor = true;
			// 
			// cmbFixedMode
			// 
			this.cmbFixedMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFixedMode.FormattingEnabled = true;
			this.cmbFixedMode.Items.AddRange(new object[] {
            resources.GetString("cmbFixedMode.Items"),
            resources.GetString("cmbFixedMode.Items1"),
            resources.GetString("cmbFixedMode.Items2"),
            resources.GetString("cmbFixedMode.Items3")});
			resources.ApplyResources(this.cmbFixedMode, "cmbFixedMode");
			this.cmbFixedMode.Name = "cmbFixedMode";
			this.cmbFixedMode.SelectedIndexChanged += new System.EventHandler(this.cmbFixedMode_SelectedIndexChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// txtDefFieldLen
			// 
			resources.ApplyResources(this.txtDefFieldLen, "txtDefFieldLen");
			this.txtDefFieldLen.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.txtDefFieldLen.Name = "txtDefFieldLen";
			this.txtDefFieldLen.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.txtDefFieldLen.ValueChanged += new System.EventHandler(this.txtDefFieldLen_ValueChanged);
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
			// FixedLengthExportDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnSuggestFieldNames);
			this.Controls.Add(this.tabSettings);
			this.Controls.Add(this.btnSaveSettings);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnTestImport);
			this.Controls.Add(this.gboxFieldsSpec);
			this.Controls.Add(this.gboxImportFile);
			this.Name = "FixedLengthExportDialog";
			this.ShowInTaskbar = false;
			this.gboxImportFile.ResumeLayout(false);
			this.gboxImportFile.PerformLayout();
			this.txtFieldsNumber.EndInit();
			this.gboxFieldsSpec.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabFieldSettings.ResumeLayout(false);
			this.tabFieldSettings.PerformLayout();
			this.txtDefFieldLen.EndInit();
			this.tabDateTimeSettings.ResumeLayout(false);
			this.tabDateTimeSettings.PerformLayout();
			this.tabOtherSettings.ResumeLayout(false);
			this.tabOtherSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
	#endregion 
}
