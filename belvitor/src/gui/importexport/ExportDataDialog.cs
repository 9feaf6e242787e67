/*
 * Dialog that runs, edits, deletes and creates data exports for one data source. On load it fills
 * the export type box with the provider names and the list with the saved exports of category 1. A
 * saved export finds its provider by short name and uses its stored settings, or the provider's
 * defaults when none are stored. An export runs between InitImportExport and TermImportExport, and
 * TermImportExport is called in a finally block.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;
using belvitor.gui.custom.importexport;
using belvitor.gui.settings;

namespace belvitor.gui.importexport
{
	/// <summary>
	/// This is the dialog which allows exporting data (saved exports and new exports per provider).
	/// </summary>
	internal class ExportDataDialog : Form
	{
		#region Components
		private GroupBox gboxSavedExports;
		private ListBox lstSavedExports;
		private Button btnExport;
		private Button btnSettings;
		private Button btnDeleteExport;
		private GroupBox gboxNewExport;
		private Label lblExportType;
		private ComboBox cmbExportType;
		private Button btnNewExport;

		// The currently selected data source.
		private IBaseDS dataSrc;
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.gboxSavedExports = new GroupBox();
			this.lstSavedExports = new ListBox();
			this.btnExport = new Button();
			this.btnSettings = new Button();
			this.btnDeleteExport = new Button();
			this.gboxNewExport = new GroupBox();
			this.lblExportType = new Label();
			this.cmbExportType = new ComboBox();
			this.btnNewExport = new Button();
			this.gboxSavedExports.SuspendLayout();
			this.gboxNewExport.SuspendLayout();
			this.SuspendLayout();
			// gboxSavedExports
			this.gboxSavedExports.Location = new Point(8, 4);
			this.gboxSavedExports.Size = new Size(376, 180);
			this.gboxSavedExports.Text = "Saved exports";
			this.gboxSavedExports.Controls.AddRange(new Control[] { this.lstSavedExports, this.btnExport, this.btnSettings, this.btnDeleteExport });
			this.lstSavedExports.Location = new Point(8, 18);
			this.lstSavedExports.Size = new Size(260, 150);
			this.lstSavedExports.Name = "lstSavedExports";
			this.btnExport.Location = new Point(276, 18);
			this.btnExport.Size = new Size(92, 26);
			this.btnExport.Text = "Export";
			this.btnExport.Name = "btnExport";
			this.btnExport.Click += new EventHandler(this.btnExport_Click);
			this.btnSettings.Location = new Point(276, 50);
			this.btnSettings.Size = new Size(92, 26);
			this.btnSettings.Text = "Settings";
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Click += new EventHandler(this.btnSettings_Click);
			this.btnDeleteExport.Location = new Point(276, 82);
			this.btnDeleteExport.Size = new Size(92, 26);
			this.btnDeleteExport.Text = "Delete";
			this.btnDeleteExport.Name = "btnDeleteExport";
			this.btnDeleteExport.Click += new EventHandler(this.btnDeleteExport_Click);
			// gboxNewExport
			this.gboxNewExport.Location = new Point(8, 190);
			this.gboxNewExport.Size = new Size(376, 56);
			this.gboxNewExport.Text = "New export";
			this.gboxNewExport.Controls.AddRange(new Control[] { this.lblExportType, this.cmbExportType, this.btnNewExport });
			this.lblExportType.Location = new Point(8, 24);
			this.lblExportType.Size = new Size(40, 20);
			this.lblExportType.Text = "Type:";
			this.cmbExportType.Location = new Point(50, 21);
			this.cmbExportType.Size = new Size(218, 21);
			this.cmbExportType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbExportType.Name = "cmbExportType";
			this.btnNewExport.Location = new Point(276, 18);
			this.btnNewExport.Size = new Size(92, 26);
			this.btnNewExport.Text = "New";
			this.btnNewExport.Name = "btnNewExport";
			this.btnNewExport.Click += new EventHandler(this.btnNewExport_Click);
			// ExportDataDialog
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(392, 254);
			this.Controls.Add(this.gboxNewExport);
			this.Controls.Add(this.gboxSavedExports);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "ExportDataDialog";
			this.Text = "Export data";
			this.ShowInTaskbar = false;
			this.gboxSavedExports.ResumeLayout(false);
			this.gboxNewExport.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		internal ExportDataDialog(IBaseDS dataSrc)
		{
			this.dataSrc = dataSrc;

			InitializeComponent();

			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(this.ExportDataDialog_Load);
			// Double-clicking a saved export opens its settings, just as the Settings button does.
			this.lstSavedExports.DoubleClick += new EventHandler(this.btnSettings_Click);
		}

		#region Events
		private void ExportDataDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// Provider names fill the type box, and the first one is preselected so that New
				// works without a choice.
				cmbExportType.Items.AddRange(ImpexProviderFactory.GetAllProviderNames().ToArray());
				if (cmbExportType.Items.Count > 0)
				{
					cmbExportType.SelectedIndex = 0;
				}

				// saved exports (global: category 1)
				lstSavedExports.Items.AddRange(ImportExportDAO.GetCategorySavedExports(1L, ImpexProviderFactory.GetAllProviderShortNames()).ToArray());
				if (lstSavedExports.Items.Count > 0)
				{
					lstSavedExports.SelectedIndex = 0;
				}
				EnableButtons();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void EnableButtons()
		{
			// Running or creating an export needs a data source, while viewing the settings or
			// deleting a saved export works without one.
			btnNewExport.Enabled = dataSrc != null && cmbExportType.Items.Count > 0;
			btnExport.Enabled = dataSrc != null && lstSavedExports.Items.Count > 0;
			btnSettings.Enabled = lstSavedExports.Items.Count > 0;
			btnDeleteExport.Enabled = lstSavedExports.Items.Count > 0;
		}

		private IImpexProvider GetSelectedProvider(out ExportDataSettings edsExport, out Hashtable settings)
		{
			// Callers check SelectedIndex first, so a saved export is selected here. The settings
			// stay null when no provider matches the stored type.
			edsExport = (ExportDataSettings)lstSavedExports.SelectedItem;
			settings = null;
			IImpexProvider exportProvider = ImpexProviderFactory.GetProviderByShortName(edsExport.edsExportType);
			if (exportProvider != null)
			{
				settings = ClientSettings.GetProviderSettingsAsHashtable(edsExport.edsSettings);
				// When the stored settings give no entries, the provider's defaults fill the
				// table.
				if (settings.Count == 0)
				{
					exportProvider.SetDefaultSettings(settings);
				}
			}
			return exportProvider;
		}

		private void btnNewExport_Click(object sender, EventArgs e)
		{
			if (cmbExportType.SelectedIndex < 0)
			{
				return;
			}

			try
			{
				IImpexProvider exportProvider = ImpexProviderFactory.GetProviderByName((string)cmbExportType.SelectedItem);
				if (exportProvider == null)
				{
					return;
				}

				Hashtable settings = new Hashtable();
				exportProvider.SetDefaultSettings(settings);

				// Unlike btnSettings_Click, this passes no saved export.
				Form frmExportInfo = exportProvider.GetExportDialog(dataSrc, settings, null);
				if (frmExportInfo != null)
				{
					frmExportInfo.ShowDialog(this);

					// The dialog returns its saved export through Tag. It is added only if the
					// list does not already contain it, so saving again does not create a
					// duplicate.
					ExportDataSettings edsExport = (ExportDataSettings)frmExportInfo.Tag;
					if (edsExport != null && !lstSavedExports.Items.Contains(edsExport))
					{
						lstSavedExports.Items.Add(edsExport);
						lstSavedExports.SelectedItem = edsExport;
					}
					EnableButtons();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			if (lstSavedExports.SelectedIndex < 0)
			{
				return;
			}

			try
			{
				ExportDataSettings edsExport;
				Hashtable settings;
				IImpexProvider exportProvider = GetSelectedProvider(out edsExport, out settings);
				if (exportProvider == null)
				{
					return;
				}

				try
				{
					// A false result stops the export, and the finally block still calls
					// TermImportExport.
					if (!exportProvider.InitImportExport(dataSrc, settings))
					{
						return;
					}

					exportProvider.ExportData((ImportAs)edsExport.edsExportAs, false);

					// A non-null errors list, even an empty one, opens the errors dialog instead
					// of the success message.
					if (exportProvider.GetErrorsList() != null)
					{
						ImportExportErrorsDialog frmErrorDialog = new ImportExportErrorsDialog(exportProvider.GetErrorsList(), false, exportProvider.GetProviderName());
						frmErrorDialog.ShowDialog(this);
					}
					else
					{
						Globals.ShowMessage(LangUtils.GetResString("exportSuccessful"));
					}

					// The dialog closes once ExportData has returned, whether or not errors were
					// reported.
					this.Close();
				}
				finally
				{
					exportProvider.TermImportExport();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnSettings_Click(object sender, EventArgs e)
		{
			if (lstSavedExports.SelectedIndex < 0)
			{
				return;
			}

			try
			{
				ExportDataSettings edsExport;
				Hashtable settings;
				IImpexProvider exportProvider = GetSelectedProvider(out edsExport, out settings);
				if (exportProvider == null)
				{
					return;
				}

				Form frmExportInfo = exportProvider.GetExportDialog(dataSrc, settings, edsExport);
				if (frmExportInfo != null)
				{
					frmExportInfo.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDeleteExport_Click(object sender, EventArgs e)
		{
			if (lstSavedExports.SelectedIndex < 0)
			{
				return;
			}

			if (!Globals.AskAreYouSure())
			{
				return;
			}

			try
			{
				ExportDataSettings edsExport = (ExportDataSettings)lstSavedExports.SelectedItem;
				edsExport.edsValid = false;
				edsExport.edsDeleted = DateTime.Now;
				edsExport.edsDeletedBy = Globals.loggedUserID;
				BaseDAO.SaveData(edsExport);

				// After the item is removed, the selection goes back to the first item, and the
				// buttons are disabled once the list is empty.
				lstSavedExports.Items.RemoveAt(lstSavedExports.SelectedIndex);
				if (lstSavedExports.Items.Count > 0)
				{
					lstSavedExports.SelectedIndex = 0;
				}
				EnableButtons();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion
	}
}
