/*
 * Lets the user edit a Hashtable of export settings for an IImpexProvider, lay out one
 * FieldSettingsPanel per field, and have the provider export data from a data source to a file. On
 * Load, stored settings are copied into the controls while bOwnAction is set, so the change
 * handlers neither write back nor mark the settings dirty. After that, every edit writes straight
 * into hmSettings and sets bSettingsChanged. Saving serialises hmSettings to XML inside an
 * ExportDataSettings record. Both the test and export buttons store the file name, call
 * InitImportExport and ExportData, and then always call TermImportExport. Closing offers to save
 * unsaved changes and hands the record back through Tag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace belvitor.gui.custom.importexport.providers
{
	internal class ExcelExportDialog : Form
	{
		/// <summary>
		/// Handed to the provider's InitImportExport; btnSuggestFieldNames_Click reads its full
		/// data list.
		/// </summary>
		private belvitor.gui.ds.IBaseDS dataSrc = null;
		private IImpexProvider provider = null;
		/// <summary>
		/// Shared with the provider and every FieldSettingsPanel. Global keys such as
		/// "iFieldsNumber" sit beside per-field keys that carry the field index as a suffix, e.g.
		/// "sFieldName0".
		/// </summary>
		private Hashtable hmSettings = null;
		/// <summary>
		/// Persisted settings record. It stays null until a save creates one, unless the caller
		/// passed one in, and it is returned to the caller through Tag on close.
		/// </summary>
		private belvitor.db.model.ExportDataSettings data = null;
		private bool bSettingsChanged = false;
		/// <summary>
		/// Replaced on Load by the saved record's edsExportAs or by the "iImportAs" setting, and
		/// stored back into the record on save.
		/// </summary>
		private ImportAs iExportAs = ImportAs.LISTOF_DATA_CELLS;
		/// <summary>
		/// While true, control change handlers return at once, so filling the controls
		/// programmatically is not treated as a user edit.
		/// </summary>
		private bool bOwnAction = false;

		#region ================== Windows / Custom code

		/// <summary>
		/// Only stores references. The Load and FormClosing handlers are attached after
		/// InitializeComponent, so control setup does not trigger them.
		/// </summary>
		internal ExcelExportDialog(belvitor.gui.ds.IBaseDS dataSrc, IImpexProvider provider, Hashtable hmSettings, belvitor.db.model.ExportDataSettings data)
		{
			this.dataSrc = dataSrc;
			this.provider = provider;
			this.hmSettings = hmSettings;
			this.data = data;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = belvitor.gui.tools.ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(this.ProviderTextDelimitedExportDialog_Load);
			this.FormClosing += new FormClosingEventHandler(this.ProviderTextDelimitedExportDialog_FormClosing);
		}

		private void ProviderTextDelimitedExportDialog_Load(object sender, EventArgs e)
		{
			bOwnAction = true;
			try
			{
				// NumericUpDown.Value throws if the stored count is outside the control's range;
				// the catch below reports that and skips the remaining setup.
				this.txtFieldsNumber.Value = (decimal)belvitor.gui.settings.ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				this.cbFirstRowFieldNames.Checked = belvitor.gui.settings.ClientSettings.GetHashSettingBool(hmSettings, "bFirstRowContainsNames", false);

				this.txtValueBoolYes.Text = belvitor.gui.settings.ClientSettings.GetHashSetting(hmSettings, "sValueBoolYes", belvitor.gui.tools.LangUtils.GetResString("customDataValueYes"));
				this.txtValueBoolNo.Text = belvitor.gui.settings.ClientSettings.GetHashSetting(hmSettings, "sValueBoolNo", belvitor.gui.tools.LangUtils.GetResString("customDataValueNo"));

                // A saved record's mode wins; without a record the setting is used, defaulting to
                // 3.
                this.iExportAs = (ImportAs)((this.data != null) ? this.data.edsExportAs : belvitor.gui.settings.ClientSettings.GetHashSettingInt(hmSettings, "iImportAs", 3));

				// Create and populate the controls list
				int nFieldsNumber = (int)this.txtFieldsNumber.Value;
				// Panels are stacked by index, e.g. with a panel height of 30 the panel for index
				// 2 gets Top 60.
				for (int i=0; i<nFieldsNumber; i++)
				{
					FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, false);
					pnl.Left = 0;
					pnl.Top = i*pnl.Height;
					pnl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
					this.pnlFieldsSpec.Controls.Add(pnl);
					pnl.DataChanged += new belvitor.gui.events.DataChangedHandler(pnl_DataChanged);
				}
				// This runs while bOwnAction is still set, so the field-count handler stays
				// silent. The suggestion writes "iFieldsNumber" itself, and finding any field
				// marks the settings dirty on a freshly opened dialog.
				if (nFieldsNumber==0)
				{
					// no fields spec available - so suggest field names
					this.btnSuggestFieldNames_Click(sender, e);
				}
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
			// Reached on both paths because the catch above swallows the exception.
			bOwnAction = false;
		}

		private void ProviderTextDelimitedExportDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (bSettingsChanged)
			{
				// A failed save is only reported inside btnSaveSettings_Click; closing is not
				// cancelled either way.
				if (belvitor.gui.tools.Globals.ShowQuestion(belvitor.gui.tools.LangUtils.GetResString("importSettingsNotSaved")))
					btnSaveSettings_Click(this, null);
			}
			// Holds the record created or updated by a save; it is null if none was passed in and
			// nothing was saved.
			this.Tag = data;
			this.dataSrc = null;
			this.provider = null;
			// This is the caller's own Hashtable, so the caller sees it emptied after the dialog
			// closes.
			if (this.hmSettings!=null)
				this.hmSettings.Clear();
			this.hmSettings = null;
			this.data = null;
		}

		#endregion

		#region ================== Control handling

		private void btnChooseFile_Click(object sender, EventArgs e)
		{
			try
			{
				SaveFileDialog diag = new SaveFileDialog();
				diag.Title = belvitor.gui.tools.LangUtils.GetResString("chooseExportFileTitle");
				// The current path text preselects the file name in the dialog.
				diag.FileName = this.txtImportFile.Text;
				diag.CheckPathExists = true;
				diag.Filter = "Excel Files|*.xls|All files (*.*)|*.*";
				diag.FilterIndex = 1;
				if (diag.ShowDialog(this)!=DialogResult.OK)
					return;
					
				this.txtImportFile.Text = diag.FileName;
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		private void btnSaveSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// Without a named record the user is asked for a name, and a new record is built;
				// cancelling the prompt saves nothing and leaves the dirty flag set.
				if ((this.data==null) || (this.data.edsExportName==null) || (this.data.edsExportName.Length==0))
				{
					belvitor.gui.components.InputBoxResult res = belvitor.gui.components.InputBox.Show(belvitor.gui.tools.LangUtils.GetResString("importSaveAsPrompt"), 
						belvitor.gui.tools.LangUtils.GetResString("importSaveAsTitle"), "", null);
					if (!res.OK)
						return;
					if (res.Text.Trim().Length==0)
						throw new Exception(belvitor.gui.tools.LangUtils.GetResString("importSaveAsNameMandatory"));
					this.data = new belvitor.db.model.ExportDataSettings();
					// Names longer than 100 characters are cut, e.g. a 130-character entry keeps
					// its first 100.
					this.data.edsExportName = (res.Text.Length<=100) ? res.Text : res.Text.Substring(0, 100);
					this.data.edsExportType = this.provider.GetProviderShortName();
					this.data.edsCatID = 1;
					this.data.edsValid = true;
				}
				this.data.edsExportAs = (int)this.iExportAs;
				// The whole settings map is serialised, including the per-field keys the panels
				// maintain.
				this.data.edsSettings = belvitor.gui.settings.ClientSettings.GetProviderSettingsAsXml(this.hmSettings);
			
				// An edsID of 0 marks a record not yet stored, so it gets the added stamps;
				// otherwise it gets the modified stamps.
				if (this.data.edsID==0)
				{
					this.data.edsAdded = DateTime.Now;
					this.data.edsAddedBy = belvitor.gui.tools.Globals.loggedUserID;
				}
				else
				{
					this.data.edsModified = DateTime.Now;
					this.data.edsModifiedBy = belvitor.gui.tools.Globals.loggedUserID;
				}
				belvitor.db.dao.BaseDAO.SaveData(this.data);
				// Cleared only when SaveData returns without throwing.
				this.bSettingsChanged = false;
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		private void btnTestImport_Click(object sender, EventArgs e)
		{
			try
			{
				// Stored in the settings map passed to InitImportExport below.
				belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sFileName", this.txtImportFile.Text);
				try
				{
					// When InitImportExport returns false nothing is shown, yet the finally block
					// still calls TermImportExport.
					if (this.provider.InitImportExport(dataSrc, hmSettings))
					{
						ArrayList cells = this.provider.ExportData(this.iExportAs, true);
						ImportExportErrorsDialog errorsDlg;
						// Errors are shown first, then the cells returned by the test run are
						// shown anyway.
						if(this.provider.GetErrorsList()!=null)
						{
							errorsDlg=new ImportExportErrorsDialog(this.provider.GetErrorsList(), false,this.provider.GetProviderName());
							errorsDlg.ShowDialog(this);
						}
						TestImportExport test = new TestImportExport(hmSettings, cells);
						test.ShowDialog(this);
                        
					}
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					// Runs whether initialisation failed, the export threw or everything
					// succeeded. A thrown exception then reaches the outer catch and is shown to
					// the user.
					this.provider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			// A blank path returns silently; the test button has no such check.
			if (this.txtImportFile.Text.Trim().Length==0)
				return;
			try
			{
				belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sFileName", this.txtImportFile.Text);
				try
				{
					if (this.provider.InitImportExport(dataSrc, hmSettings))
					{
						this.provider.ExportData(this.iExportAs, false);
						// Any non-null errors list, even an empty one, replaces the success
						// message.
						if(this.provider.GetErrorsList()!=null)
						{
							ImportExportErrorsDialog errorsDlg=new ImportExportErrorsDialog(this.provider.GetErrorsList(), false,this.provider.GetProviderName());
							errorsDlg.ShowDialog(this);
						}
						else
						{
							belvitor.gui.tools.Globals.ShowMessage(belvitor.gui.tools.LangUtils.GetResString("exportSuccessful"));
						}

					}

				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					this.provider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		private void cbFirstRowFieldNames_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			belvitor.gui.settings.ClientSettings.SetHashSettingBool(this.hmSettings, "bFirstRowContainsNames", this.cbFirstRowFieldNames.Checked);
			this.bSettingsChanged = true;
		}

		private void txtFieldsNumber_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			try
			{
				int nNew = (int)this.txtFieldsNumber.Value;
				belvitor.gui.settings.ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldsNumber", nNew);
				this.bSettingsChanged = true;

				// Growing adds panels from the current count up to nNew-1, e.g. going from 3 to 5
				// adds indices 3 and 4.
				if (nNew>this.pnlFieldsSpec.Controls.Count)
				{
					// add new controls
					for (int i=this.pnlFieldsSpec.Controls.Count; i<nNew; i++)
					{
						FieldSettingsPanel pnl = new FieldSettingsPanel(hmSettings, i, false);
						pnl.Left = 0;
						pnl.Top = i*pnl.Height;
						pnl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
						this.pnlFieldsSpec.Controls.Add(pnl);
						pnl.DataChanged += new belvitor.gui.events.DataChangedHandler(pnl_DataChanged);
					}
				}
				else while (nNew<this.pnlFieldsSpec.Controls.Count)
				{
					// remove some controls from the end
					int i = this.pnlFieldsSpec.Controls.Count-1;
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldName" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldType" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldQuote" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldTrim" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldOpt" + i);
					this.pnlFieldsSpec.Controls.RemoveAt(i);
				}
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Panels write their own keys into hmSettings; here they only mark the settings dirty.
		/// </summary>
		private void pnl_DataChanged(object source, belvitor.gui.events.DataChangeEventArgs e)
		{
			this.bSettingsChanged = true;
		}

		private void txtValueBoolYes_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolYes", this.txtValueBoolYes.Text);
			this.bSettingsChanged = true;
		}

		private void txtValueBoolNo_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sValueBoolNo", this.txtValueBoolNo.Text);
			this.bSettingsChanged = true;
		}


		/// <summary>
		/// Replaces the field list with one field per data-source entry whose description starts
		/// with "1_".
		/// </summary>
		private void btnSuggestFieldNames_Click(object sender, EventArgs e)
		{
			try
			{
				// The old keys are removed for the previously stored count before the panels are
				// rebuilt, so no stale indexes remain.
				int nFieldsCount = belvitor.gui.settings.ClientSettings.GetHashSettingInt(this.hmSettings, "iFieldsNumber", 0);
				for (int i=0; i<nFieldsCount; i++)
				{
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldName" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "iFieldType" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldQuote" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldTrim" + i);
					belvitor.gui.settings.ClientSettings.RemoveHashSetting(this.hmSettings, "sFieldOpt" + i);
				}

				IList lst = this.dataSrc.GetFullDataList();
				this.pnlFieldsSpec.Controls.Clear();
				nFieldsCount = 0;
				// Each list item is cast to CustomData; an item of another type throws, and the
				// catch below shows the error.
				foreach (belvitor.db.model.CustomData dt in lst)
				{
					if (dt.cdDescr.StartsWith("1_"))
					{
						// custom
						belvitor.db.model.CustomDataType dtt = dt.customDataType;
						// The field name is the description without the two-character prefix, e.g.
						// "1_Color" gives "Color".
						string sFieldName = dt.cdDescr.Substring(2);
						// The field type comes from the custom data type's generic type and
						// format.
						int iType = (int)belvitor.gui.tools.CustomDataUtils.GetBaseTypeByGenTypeFormat(dtt.cdtGenType, dtt.cdtFormat);

						belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sFieldName" + nFieldsCount, sFieldName);
						belvitor.gui.settings.ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldType" + nFieldsCount, iType);
						belvitor.gui.settings.ClientSettings.SetHashSetting(this.hmSettings, "sFieldQuote" + nFieldsCount, "");
						belvitor.gui.settings.ClientSettings.SetHashSettingInt(this.hmSettings, "sFieldTrim" + nFieldsCount, 0);
						belvitor.gui.settings.ClientSettings.SetHashSettingBool(this.hmSettings, "sFieldOpt" + nFieldsCount, false);
						FieldSettingsPanel pnlNew = new FieldSettingsPanel(hmSettings, nFieldsCount, false);
						pnlNew.Left = 0;
						pnlNew.Top = nFieldsCount*pnlNew.Height;
						pnlNew.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
						this.pnlFieldsSpec.Controls.Add(pnlNew);
						pnlNew.DataChanged += new belvitor.gui.events.DataChangedHandler(pnl_DataChanged);

						nFieldsCount += 1;
						this.bSettingsChanged = true;
					}
				}		
				// Setting Value raises ValueChanged only if it differs. Outside Load the handler
				// then writes the count and marks the settings dirty, but adds or removes no
				// panels because the panel count already matches.
				this.txtFieldsNumber.Value=(decimal)nFieldsCount;   	
				// Needed because during Load the ValueChanged handler is suppressed by bOwnAction
				// and would not store the count.
				belvitor.gui.settings.ClientSettings.SetHashSettingInt(this.hmSettings, "iFieldsNumber", nFieldsCount);
			}
			catch (Exception ex)
			{
				belvitor.gui.tools.Globals.ShowError(ex);
			}
		}

		#endregion

		#region ================== Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only when called from Dispose rather than
			// a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes, positions and texts come from the form's resources through ApplyResources; the
		/// control event handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelExportDialog));
			this.gboxImportFile = new System.Windows.Forms.GroupBox();
			this.btnChooseFile = new System.Windows.Forms.Button();
			this.txtImportFile = new System.Windows.Forms.TextBox();
			this.cbFirstRowFieldNames = new System.Windows.Forms.CheckBox();
			this.txtFieldsNumber = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.gboxFieldsSpec = new System.Windows.Forms.GroupBox();
			this.pnlFieldsSpec = new System.Windows.Forms.Panel();
			this.btnTestImport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnSaveSettings = new System.Windows.Forms.Button();
			this.tabSettings = new System.Windows.Forms.TabControl();
			this.tabFieldSettings = new System.Windows.Forms.TabPage();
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
			this.tabOtherSettings.SuspendLayout();
			this.SuspendLayout();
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
			this.tabSettings.Controls.Add(this.tabOtherSettings);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.SelectedIndex = 0;
			// 
			// tabFieldSettings
			// 
			this.tabFieldSettings.Controls.Add(this.label6);
			this.tabFieldSettings.Controls.Add(this.cbFirstRowFieldNames);
			this.tabFieldSettings.Controls.Add(this.txtFieldsNumber);
			resources.ApplyResources(this.tabFieldSettings, "tabFieldSettings");
			this.tabFieldSettings.Name = "tabFieldSettings";
			this.tabFieldSettings.UseVisualStyleBackColor = true;
			// 
			// tabOtherSettings
			// 
			this.tabOtherSettings.Controls.Add(this.txtValueBoolNo);
			this.tabOtherSettings.Controls.Add(this.label13);
			this.tabOtherSettings.Controls.Add(this.txtValueBoolYes);
			this.tabOtherSettings.Controls.Add(this.label12);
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
			// ExcelExportDialog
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
			this.Name = "ExcelExportDialog";
			this.ShowInTaskbar = false;
			this.gboxImportFile.ResumeLayout(false);
			this.gboxImportFile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldsNumber)).EndInit();
			this.gboxFieldsSpec.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabFieldSettings.ResumeLayout(false);
			this.tabFieldSettings.PerformLayout();
			this.tabOtherSettings.ResumeLayout(false);
			this.tabOtherSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.GroupBox gboxImportFile;
		private System.Windows.Forms.Button btnChooseFile;
		private System.Windows.Forms.TextBox txtImportFile;
		private System.Windows.Forms.CheckBox cbFirstRowFieldNames;
		/// <summary>
		/// Its range comes from the resources, which limits how many fields Load can restore.
		/// </summary>
		private System.Windows.Forms.NumericUpDown txtFieldsNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox gboxFieldsSpec;
		/// <summary>
		/// Holds only the FieldSettingsPanel instances, so its child count is read as the current
		/// field count.
		/// </summary>
		private System.Windows.Forms.Panel pnlFieldsSpec;
		private System.Windows.Forms.Button btnTestImport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnSaveSettings;
		private System.Windows.Forms.TabControl tabSettings;
		private System.Windows.Forms.TabPage tabFieldSettings;
		private System.Windows.Forms.TabPage tabOtherSettings;
		private System.Windows.Forms.TextBox txtValueBoolNo;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtValueBoolYes;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button btnSuggestFieldNames;
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
