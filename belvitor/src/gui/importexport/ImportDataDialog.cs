using belvitor.gui;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using belvitor.db.dao;
using belvitor.db.model;

using belvitor.gui.ds;
using belvitor.gui.tools;
using belvitor.gui.custom.importexport;
using belvitor.gui.custom;
using belvitor.gui.settings;

namespace belvitor.gui.importexport
{
	/// <summary>
	/// This is the dialog which allows importing data.
	/// </summary>
	internal class ImportDataDialog : Form
	{
		
		// ==========================================================
		// Components.

		private System.ComponentModel.IContainer components;

		// Layout: groupbox for importing/exporting
		private System.Windows.Forms.GroupBox gboxImportExport;
		// Button for starting an import/export operation
		private System.Windows.Forms.Button btnNewImport;
		// Button for showing settings for an import/export
		private System.Windows.Forms.Button btnSettings;
		// List of saved imports/exports
		private System.Windows.Forms.ListBox lstSavedImports;
		// Delete button
		private System.Windows.Forms.Button btnDeleteImport;
		// Import button
		private System.Windows.Forms.Button btnImport;
		// Groupbox for new import/export
		private System.Windows.Forms.GroupBox gboxNewImport;
		// Combobox for choosing import/export related to a data base
		// like Excel, MS Access, iCalendar...
		private System.Windows.Forms.ComboBox cmbImportType;
		// Type of databases combobox label.
		private System.Windows.Forms.Label label1;
		
		
		// ==========================================================
		// DataSrouce.
		//
		// The currently selected data source.
		private IBaseDS dataSrc;
		//
		// ==========================================================

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDataDialog));
			this.gboxImportExport = new System.Windows.Forms.GroupBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnDeleteImport = new System.Windows.Forms.Button();
			this.btnSettings = new System.Windows.Forms.Button();
			this.lstSavedImports = new System.Windows.Forms.ListBox();
			this.btnNewImport = new System.Windows.Forms.Button();
			this.gboxNewImport = new System.Windows.Forms.GroupBox();
			this.cmbImportType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.gboxImportExport.SuspendLayout();
			this.gboxNewImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// gboxImportExport
			// 
			this.gboxImportExport.AccessibleDescription = null;
			this.gboxImportExport.AccessibleName = null;
			resources.ApplyResources(this.gboxImportExport, "gboxImportExport");
			this.gboxImportExport.BackgroundImage = null;
			this.gboxImportExport.Controls.Add(this.btnImport);
			this.gboxImportExport.Controls.Add(this.btnDeleteImport);
			this.gboxImportExport.Controls.Add(this.btnSettings);
			this.gboxImportExport.Controls.Add(this.lstSavedImports);
			this.gboxImportExport.Font = null;
			this.gboxImportExport.Name = "gboxImportExport";
			this.gboxImportExport.TabStop = false;
			// 
			// btnImport
			// 
			this.btnImport.AccessibleDescription = null;
			this.btnImport.AccessibleName = null;
			resources.ApplyResources(this.btnImport, "btnImport");
			this.btnImport.BackgroundImage = null;
			this.btnImport.Name = "btnImport";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnDeleteImport
			// 
			this.btnDeleteImport.AccessibleDescription = null;
			this.btnDeleteImport.AccessibleName = null;
			resources.ApplyResources(this.btnDeleteImport, "btnDeleteImport");
			this.btnDeleteImport.BackgroundImage = null;
			this.btnDeleteImport.Font = null;
			this.btnDeleteImport.Name = "btnDeleteImport";
			this.btnDeleteImport.UseVisualStyleBackColor = true;
			this.btnDeleteImport.Click += new System.EventHandler(this.btnDeleteImport_Click);
			// 
			// btnSettings
			// 
			this.btnSettings.AccessibleDescription = null;
			this.btnSettings.AccessibleName = null;
			resources.ApplyResources(this.btnSettings, "btnSettings");
			this.btnSettings.BackgroundImage = null;
			this.btnSettings.Font = null;
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.UseVisualStyleBackColor = true;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// lstSavedImports
			// 
			this.lstSavedImports.AccessibleDescription = null;
			this.lstSavedImports.AccessibleName = null;
			resources.ApplyResources(this.lstSavedImports, "lstSavedImports");
			this.lstSavedImports.BackgroundImage = null;
			this.lstSavedImports.Font = null;
			this.lstSavedImports.FormattingEnabled = true;
			this.lstSavedImports.Name = "lstSavedImports";
			// 
			// btnNewImport
			// 
			this.btnNewImport.AccessibleDescription = null;
			this.btnNewImport.AccessibleName = null;
			resources.ApplyResources(this.btnNewImport, "btnNewImport");
			this.btnNewImport.BackgroundImage = null;
			this.btnNewImport.Font = null;
			this.btnNewImport.Name = "btnNewImport";
			this.btnNewImport.UseVisualStyleBackColor = true;
			this.btnNewImport.Click += new System.EventHandler(this.btnNewImport_Click);
			// 
			// gboxNewImport
			// 
			this.gboxNewImport.AccessibleDescription = null;
			this.gboxNewImport.AccessibleName = null;
			resources.ApplyResources(this.gboxNewImport, "gboxNewImport");
			this.gboxNewImport.BackgroundImage = null;
			this.gboxNewImport.Controls.Add(this.cmbImportType);
			this.gboxNewImport.Controls.Add(this.label1);
			this.gboxNewImport.Controls.Add(this.btnNewImport);
			this.gboxNewImport.Font = null;
			this.gboxNewImport.Name = "gboxNewImport";
			this.gboxNewImport.TabStop = false;
			// 
			// cmbImportType
			// 
			this.cmbImportType.AccessibleDescription = null;
			this.cmbImportType.AccessibleName = null;
			resources.ApplyResources(this.cmbImportType, "cmbImportType");
			this.cmbImportType.BackgroundImage = null;
			this.cmbImportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbImportType.Font = null;
			this.cmbImportType.FormattingEnabled = true;
			this.cmbImportType.Name = "cmbImportType";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// ImportDataDialog
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.gboxNewImport);
			this.Controls.Add(this.gboxImportExport);
			this.Icon = null;
			this.Name = "ImportDataDialog";
			this.ShowInTaskbar = false;
			this.gboxImportExport.ResumeLayout(false);
			this.gboxNewImport.ResumeLayout(false);
			this.gboxNewImport.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
		
		
		internal ImportDataDialog(IBaseDS dataSrc)
		{
			// dataSrc may be null. Load and the handlers check for that before asking about
			// editability.
			this.dataSrc = dataSrc;
			
			InitializeComponent();
			
			// This runs after InitializeComponent, which sets Icon to null.
			this.Icon = ResUtils.GetApplicationIcon();
			
			this.Load += new System.EventHandler(this.ImportDataDialog_Load);
			
			this.lstSavedImports.DoubleClick += new System.EventHandler(this.lstSavedImports_DoubleClick);
		}
		
		
		private void ImportDataDialog_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				//Get list with data providers long names and populate the combobox.
				ArrayList lstNames = ImpexProviderFactory.GetAllProviderNames();
				// Short names are the keys stored in idsImportType. They limit which saved imports
				// are loaded.
				ArrayList lstShortNames = ImpexProviderFactory.GetAllProviderShortNames();
				
				// Populate the import types combobox.
				cmbImportType.Items.AddRange(lstNames.ToArray());
				
				if(cmbImportType.Items.Count > 0)
				{
					// Preselecting the first entry lets the buttons work without a click first,
					// because each handler returns when nothing is selected.
					cmbImportType.SelectedIndex = 0;
				}
				
				//get list with saved imports settings for this group
				ArrayList saveImports = ImportExportDAO.GetCategorySavedImports(1L, lstShortNames);
			
				//show this settings in the saved import list.
				lstSavedImports.Items.AddRange(saveImports.ToArray());
				
				if(lstSavedImports.Items.Count > 0)
				{
					lstSavedImports.SelectedIndex = 0;
				}
				
				// With no data source, editing is treated as off. Running a saved import is still
				// allowed whenever the list has entries.
				bool enableEditing = dataSrc != null ? dataSrc.IsDataEditable() : false;
				
				btnNewImport.Enabled = enableEditing && cmbImportType.Items.Count > 0;
				btnImport.Enabled = lstSavedImports.Items.Count > 0;
				btnSettings.Enabled = enableEditing && lstSavedImports.Items.Count > 0;
				btnDeleteImport.Enabled = enableEditing && lstSavedImports.Items.Count > 0;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		
		
		private void btnNewImport_Click(System.Object sender, System.EventArgs e)
		{
			if(cmbImportType.SelectedIndex < 0)
			{
				return;
			}
			
			try
			{
				string providerName = (string)cmbImportType.SelectedItem;
				// The combobox holds long names, so the choice is mapped back to a short name
				// before looking up the provider.
				string shortName = ImpexProviderFactory.GetProviderShortName(providerName);
				
				IImpexProvider importProvider = ImpexProviderFactory.GetProviderByShortName(shortName);
				
				if(importProvider == null)
				{
					return;
				}
				
				//create setting for one new import for this type and group:
				
				Hashtable settings = new Hashtable();
				
				//set default settings
				importProvider.SetDefaultSettings(settings);
				
				//create form for this provider.
				Form frmImportInfo = importProvider.GetImportDialog(dataSrc, settings, null);
				
				if(frmImportInfo != null)
				{
					frmImportInfo.ShowDialog(this);//show modal dialog for this new type
					
					// The provider dialog returns its result through Tag. A null Tag adds nothing
					// to the list.
					ImportDataSettings idsImport = (ImportDataSettings)frmImportInfo.Tag;
					
					if(idsImport != null)
					{
						//this setting was saved in the bd
						//add new into list
						lstSavedImports.Items.Add(idsImport);
						lstSavedImports.SelectedItem = idsImport;
						
						// Only the buttons that depend on the saved list are recomputed.
						// btnNewImport keeps its state from Load.
						bool enableEditing = dataSrc != null ? dataSrc.IsDataEditable() : false;
						
						btnImport.Enabled = lstSavedImports.Items.Count > 0;
						btnSettings.Enabled = enableEditing && lstSavedImports.Items.Count > 0;
						btnDeleteImport.Enabled = enableEditing && lstSavedImports.Items.Count > 0;				
					}
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		
		
		private void btnImport_Click(System.Object sender, System.EventArgs e)
		{
			if(lstSavedImports.SelectedIndex < 0)
			{
				return;
			}
			
			try
			{
				// Get the stored setting for this import
				ImportDataSettings selectedImport = (ImportDataSettings)lstSavedImports.SelectedItem;
				
				IImpexProvider importProvider = ImpexProviderFactory.GetProviderByShortName(selectedImport.idsImportType);
				
				if(importProvider == null)
				{
					return;
				}
				
				Hashtable settings = ClientSettings.GetProviderSettingsAsHashtable(selectedImport.idsSettings);
				
				//set deafultSetting for empty settings
				if(settings.Count == 0)
				{
					importProvider.SetDefaultSettings(settings);
				}
				
				// TermImportExport in the finally runs on every exit from this block: the early
				// return when InitImportExport fails, an exception from ImportData, and the normal
				// path after Close.
				try
				{
					//Init the provider with the settings & data source:
					if(!importProvider.InitImportExport(dataSrc, settings))
					{
						return;
					}
					
					importProvider.ImportData((ImportAs)selectedImport.idsImportAs, false);
					
					// A non-null errors list is taken to mean the import had errors, even if the
					// list is empty.
					if(importProvider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog frmErrorDialog = new ImportExportErrorsDialog(importProvider.GetErrorsList(), true, importProvider.GetProviderName());
						//this import/export has errors, so show a form with error information.
						frmErrorDialog.ShowDialog(this);//the current form must exist after the dialog is closed
					}
					else
					{
						//All import/export operations were made successfully.
						//Show a message.
						Globals.ShowMessage(LangUtils.GetResString("importSuccessful"));
					}
					
					// The dialog closes after any finished import, whether or not errors were
					// listed.
					this.Close();
				}
				catch (Exception)
				{
					// The rethrow leaves the error to the outer handler, so it is shown only after
					// the finally has terminated the provider.
					throw;
				}
				finally
				{
					//Always terminate the provider at the end, no matter what happened.
					importProvider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		
		
		private void btnSettings_Click(System.Object sender, System.EventArgs e)
		{
			if(lstSavedImports.SelectedIndex < 0)
			{
				return;
			}
			
			try
			{
				//get the tag for the selected item in list of savedExports
				ImportDataSettings selectedExport = (ImportDataSettings)lstSavedImports.SelectedItem;
				//create the provider for this export, using the name in export
				//also get special settings from ClientSettings 
				IImpexProvider importProvider = ImpexProviderFactory.GetProviderByShortName(selectedExport.idsImportType);
				
				//this should never happen
				if(importProvider == null)
				{
					return;
				}
				
				//get the stored settings.
				Hashtable settings = ClientSettings.GetProviderSettingsAsHashtable(selectedExport.idsSettings);
				
				//set deafultSetting for empty settings
				if(settings.Count == 0)
				{
					importProvider.SetDefaultSettings(settings);
				}
				
				//show this setting in a form for this type.
				Form frmImportInfo = importProvider.GetImportDialog(dataSrc, settings, selectedExport);
				
				if(frmImportInfo != null)
					frmImportInfo.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		
		
		private void btnDeleteImport_Click(System.Object sender, System.EventArgs e)
		{
			if(lstSavedImports.SelectedIndex < 0)
			{
				return;
			}
			
			if(! Globals.AskAreYouSure())
			{
				//bye bye...
				return;
			}
			
			try
			{
				//mark as deleted the selected settings
				ImportDataSettings selectedImport = (ImportDataSettings)lstSavedImports.SelectedItem;
				
				//mark as deleted
				selectedImport.idsValid = false;
				// Deletion is a soft delete. The row is saved again with idsValid false and who
				// deleted it and when.
				selectedImport.idsDeleted = DateTime.Now;
				selectedImport.idsDeletedBy = Globals.loggedUserID;
				
				//save into the bd
				BaseDAO.SaveData(selectedImport);
				//delete from listbox
				lstSavedImports.Items.RemoveAt(lstSavedImports.SelectedIndex);
				
				// After removing the entry the selection moves to the first remaining one. An
				// empty list leaves nothing selected, so the other handlers return at their guard.
				if(lstSavedImports.Items.Count > 0)
				{
					lstSavedImports.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		
		
		private void lstSavedImports_DoubleClick(System.Object sender, System.EventArgs e)
		{
			// The settings handler is called directly, so it runs without checking
			// btnSettings.Enabled.
			btnSettings_Click(sender, e);
		}
	}
}
