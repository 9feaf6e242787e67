/*
 * Shows the custom data fields of one object in a grid, or, when the object has an entry form
 * assigned, that form in place of the grid. populateGrid loads one row per CustomData with the
 * object kept in the row's Tag; user edits raise CellValueChanged, and SaveCellValue writes the
 * changed field back through the data source with a modified timestamp. bOwnAction is set while
 * the panel fills the grid itself so that those values are not saved again. formClosing has to run
 * before the panel goes away, so that a pending cell edit and an open entry form still get saved.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.custom.entryforms;
using belvitor.gui.ds;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.customdata
{
	/// <summary>
	/// Custom data fields of an object (category, contact, process, appointment, ...) with their values.
	/// </summary>
	internal class CustomDataListPanel : UserControl
	{
		private IContainer components = null;
		/// <summary>
		/// Null while no object is shown; EnableControls then makes the grid and buttons read-only.
		/// </summary>
		private IBaseDS dataSrc;
		/// <summary>
		/// True while the panel changes cells itself, so gridData_CellValueChanged skips those
		/// changes.
		/// </summary>
		private bool bOwnAction = false;
		private IEntryForm entryForm;		// shown in place of the list when the parent has one

		private DataGridView gridData;
		private DataGridViewTextBoxColumn colDescr;
		private DataGridViewColumn colValue;
		private DataGridViewCheckBoxColumn colCopyToChildren;
		private DataGridViewTextBoxColumn colType;
		private Panel pnlButtons;
		private TextBox txtNewDescr;
		private ComboBox cmbNewType;
		private Button btnAdd;
		private Button btnDelete;

		public CustomDataListPanel()
		{
			InitializeComponent();

			// These handlers are attached here rather than in InitializeComponent.
			gridData.CellFormatting += new DataGridViewCellFormattingEventHandler(gridData_CellFormatting);
			gridData.CellValueChanged += new DataGridViewCellEventHandler(gridData_CellValueChanged);
			gridData.CurrentCellDirtyStateChanged += new EventHandler(gridData_CurrentCellDirtyStateChanged);
			gridData.DataError += new DataGridViewDataErrorEventHandler(gridData_DataError);
			// With no data source yet, every control starts disabled.
			EnableControls();
		}

		#region populate
		/// <summary>
		/// Shows the custom data of the data source (null clears the panel).
		/// </summary>
		internal void populateGrid(IBaseDS ds)
		{
			// Set before the rows are cleared and added, so none of these cell changes is saved.
			bOwnAction = true;
			try
			{
				// The previous form is closed first, so it saves under the old data source before
				// dataSrc is replaced.
				CloseEntryForm();
				dataSrc = ds;
				gridData.Rows.Clear();
				if (dataSrc != null)
				{
					// The type list is filled only once per panel, on the first data source that
					// is not null.
					if (cmbNewType.Items.Count == 0)
						cmbNewType.Items.AddRange(CacheDAO.GetValidCustomDataTypes().ToArray());
					foreach (CustomData cd in dataSrc.GetDataList(false))
						AddDataRow(cd);
					// Runs after the rows are added; a form found here hides the grid.
					OpenEntryForm();
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				// Reset in finally so that a failed load does not leave saving switched off.
				bOwnAction = false;
				EnableControls();
			}
		}

		/// <summary>
		/// Adds the cells in column order: description, value, inherit flag, then the hidden type.
		/// A stored string that is not empty is parsed into a typed value; an empty or null one
		/// leaves the cell null. The value cell is read-only when there is no type or the type is a
		/// list or a table.
		/// </summary>
		private DataGridViewRow AddDataRow(CustomData cd)
		{
			CustomDataType cdt = cd.customDataType;
			object oValue = null;
			if (cdt != null)
			{
				if (cdt.cdtGenType == CDGenTypes.DG_LIST || cdt.cdtGenType == CDGenTypes.DG_TABLE)
					oValue = CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, cdt.cdtGenType);
				else if (cd.cdValue != null && cd.cdValue.Length > 0)
					oValue = CustomDataUtils.ParseObject(cdt.cdtGenType, cdt.cdtFormat, cd.cdValue);
			}
			// The hidden cdType cell keeps the CustomDataType that gridData_CellFormatting reads
			// back.
			int i = gridData.Rows.Add(cd.cdDescr, oValue, cd.cdCopyToChildren, cdt);
			DataGridViewRow row = gridData.Rows[i];
			row.Tag = cd;
			row.Cells["cdValue"].ReadOnly = cdt == null || cdt.cdtGenType == CDGenTypes.DG_LIST || cdt.cdtGenType == CDGenTypes.DG_TABLE;
			return row;
		}

		private void EnableControls()
		{
			bool bEditable = dataSrc != null && dataSrc.IsDataEditable();
			gridData.ReadOnly = !bEditable;
			txtNewDescr.Enabled = bEditable;
			cmbNewType.Enabled = bEditable;
			btnAdd.Enabled = bEditable;
			btnDelete.Enabled = bEditable;
		}

		/// <summary>
		/// Custom data shown (the row's Tag).
		/// </summary>
		internal CustomData GetRowData(int iRow)
		{
			// The Rows indexer throws for a row index outside the grid.
			return (CustomData)gridData.Rows[iRow].Tag;
		}
		#endregion

		#region entry form
		/// <summary>
		/// Shows the entry form assigned to the parent (its ...EntryFormID: an EntryFormToCategory) in place of the list,
		/// initialised with the custom data and the settings stored with the assignment. A folder's own fields stay
		/// in the list: its form is for the objects made in it.
		/// </summary>
		private void OpenEntryForm()
		{
			object oParent = dataSrc.GetParent();
			// The form id is read from whichever property name ends in "EntryFormID"; Category
			// parents never take this path. The cast to long below needs that property to hold a
			// long.
			string sFormIDProp = oParent != null && !(oParent is Category) ? TableUtils.GetPropByNameEnd(oParent.GetType(), "EntryFormID") : null;
			object oFormID = sFormIDProp != null ? TableUtils.GetPropValue(oParent, sFormIDProp) : null;
			EntryFormToCategory efc = oFormID != null ? (EntryFormToCategory)BaseDAO.GetDataByID(typeof(EntryFormToCategory), (long)oFormID) : null;
			// A missing or invalid assignment, or an unknown form name, leaves the grid shown.
			if (efc == null || !efc.efcValid)
				return;
			entryForm = EntryFormsFactory.GetEntryFormByShortName(efc.efcEntryForm);
			if (entryForm == null)
				return;
			UserControl ctlForm = (UserControl)entryForm;
			// A read-only source gets a disabled form; CloseEntryForm checks Enabled to decide
			// whether TermEntryForm runs.
			ctlForm.Enabled = dataSrc.IsDataEditable();
			Controls.Add(ctlForm);
			ctlForm.BringToFront();
			gridData.Visible = pnlButtons.Visible = false;
			// The form is initialised only after it has been added to the panel.
			entryForm.InitEntryForm(dataSrc, ClientSettings.GetProviderSettingsAsHashtable(efc.efcSettings));
		}

		/// <summary>
		/// Ends the entry form shown (it saves the data when editable) and shows the list again.
		/// </summary>
		private void CloseEntryForm()
		{
			if (entryForm == null)
				return;
			UserControl ctlForm = (UserControl)entryForm;
			// Only an enabled, and therefore editable, form is ended, which saves its data.
			if (ctlForm.Enabled)
				entryForm.TermEntryForm();
			entryForm = null;
			Controls.Remove(ctlForm);
			ctlForm.Dispose();
			gridData.Visible = pnlButtons.Visible = true;
		}
		#endregion

		#region grid events
		private void gridData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only cells of the value column in data rows are formatted.
			if (e.RowIndex < 0 || gridData.Columns[e.ColumnIndex] != colValue)
				return;
			CustomDataType cdt = gridData["cdType", e.RowIndex].Value as CustomDataType;
			// Strings are shown as they are; typed values such as dates go through FormatObject
			// with the type's format.
			if (cdt == null || e.Value is string)
				return;
			e.Value = CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, e.Value);
			e.FormattingApplied = true;
		}

		private void gridData_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// check boxes save at once
			if (gridData.IsCurrentCellDirty && gridData.CurrentCell is DataGridViewCheckBoxCell)
				gridData.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		private void gridData_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// A value the grid cannot take is logged, and the grid raises no exception for it.
			e.ThrowException = false;
			Globals.LogError(e.Exception);
		}

		private void gridData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Skips changes made by the panel, the header row and a panel with no source.
			if (bOwnAction || e.RowIndex < 0 || dataSrc == null)
				return;
			try
			{
				SaveCellValue(e.RowIndex, gridData.Columns[e.ColumnIndex].Name, gridData[e.ColumnIndex, e.RowIndex].Value);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Saves a changed cell (description, value or inheritance flag) of the row's custom data.
		/// </summary>
		internal void SaveCellValue(int iRow, string sColumn, object oValue)
		{
			// The column name decides which field changes. An empty trimmed description throws
			// before the object is touched. A value is formatted back to a string and stored as
			// null when empty. Anything but a true bool clears the inherit flag. Other columns
			// return without a timestamp or a save.
			CustomData cd = GetRowData(iRow);
			switch (sColumn)
			{
				case "cdDescr":
					string sDescr = oValue != null ? oValue.ToString().Trim() : string.Empty;
					if (sDescr.Length == 0)
						throw new Exception(LangUtils.GetResString("customDataDescrMandatory"));
					cd.cdDescr = sDescr;
					break;
				case "cdValue":
					CustomDataType cdt = cd.customDataType;
					string sValue = CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, oValue);
					cd.cdValue = sValue.Length > 0 ? sValue : null;
					break;
				case "cdCopyToChildren":
					cd.cdCopyToChildren = oValue is bool && (bool)oValue;
					break;
				default:
					return;
			}
			// The modified stamp is set only for the three columns handled above.
			TableUtils.SetUserTimestamp(cd, "cdModified", "cdModifiedBy", Globals.loggedUserID);
			dataSrc.SaveData(cd);
		}
		#endregion

		#region new / delete
		private void btnAdd_Click(object sender, EventArgs e)
		{
			try
			{
				// AddNewData checks and saves the field; it returns null only when no data source
				// is set.
				CustomData cd = AddNewData(txtNewDescr.Text, cmbNewType.SelectedItem as CustomDataType);
				if (cd != null)
				{
					txtNewDescr.Text = string.Empty;
					bOwnAction = true;	// Mono raises CellValueChanged while the row is added
					// Making the new row's value cell current lets the user type the value next.
					gridData.CurrentCell = AddDataRow(cd).Cells["cdValue"];
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				bOwnAction = false;
			}
		}

		/// <summary>
		/// New custom data field of the shown object.
		/// </summary>
		internal CustomData AddNewData(string sDescr, CustomDataType cdt)
		{
			// With no object shown nothing is created. The description is checked before the type,
			// so both missing gives the description message.
			if (dataSrc == null)
				return null;
			if (sDescr == null || sDescr.Trim().Length == 0)
				throw new Exception(LangUtils.GetResString("customDataDescrMandatory"));
			if (cdt == null)
				throw new Exception(LangUtils.GetResString("customDataTypeMandatory"));
			CustomData cd = new CustomData();
			cd.cdDescr = sDescr.Trim();
			cd.customDataType = cdt;
			// New fields start valid and inherited by children.
			cd.cdValid = true;
			cd.cdCopyToChildren = true;
			TableUtils.SetUserTimestamp(cd, "cdAdded", "cdAddedBy", Globals.loggedUserID);
			// Saved before it is returned, so the caller adds a row for a stored object.
			dataSrc.SaveData(cd);
			return cd;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// Confirmation is asked only when there is a row and a data source.
			if (gridData.CurrentRow == null || dataSrc == null || !Globals.AskAreYouSure())
				return;
			try
			{
				DataGridViewRow row = gridData.CurrentRow;
				dataSrc.DeleteData(row.Tag);
				// The row leaves the grid only after DeleteData succeeds; on an exception it
				// stays.
				gridData.Rows.Remove(row);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		/// <summary>
		/// Ends a pending edit (it saves) and lets the data source go.
		/// </summary>
		internal void formClosing()
		{
			try
			{
				if (gridData.IsCurrentCellInEditMode)
					gridData.EndEdit();
				CloseEntryForm();
			}
			catch (Exception ex)
			{
				// Errors are only logged here, as the window is closing.
				Globals.LogError(ex);
			}
			// Cleared even after an error, so no later event saves into the old source.
			dataSrc = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// colValue uses CustomDataValueCell as its cell template. The column Names "cdDescr",
		/// "cdValue", "cdCopyToChildren" and "cdType" are the keys that SaveCellValue and the cell
		/// lookups use.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridData = new DataGridView();
			this.colDescr = new DataGridViewTextBoxColumn();
			this.colValue = new DataGridViewColumn(new CustomDataValueCell());
			this.colCopyToChildren = new DataGridViewCheckBoxColumn();
			this.colType = new DataGridViewTextBoxColumn();
			this.pnlButtons = new Panel();
			this.txtNewDescr = new TextBox();
			this.cmbNewType = new ComboBox();
			this.btnAdd = new Button();
			this.btnDelete = new Button();
			((ISupportInitialize)(this.gridData)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridData
			// 
			this.gridData.AllowUserToAddRows = false;
			this.gridData.AllowUserToDeleteRows = false;
			this.gridData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.gridData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridData.Columns.AddRange(new DataGridViewColumn[] {
				this.colDescr,
				this.colValue,
				this.colCopyToChildren,
				this.colType});
			this.gridData.Dock = DockStyle.Fill;
			this.gridData.MultiSelect = false;
			this.gridData.Name = "gridData";
			this.gridData.RowHeadersVisible = false;
			this.gridData.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.gridData.TabIndex = 0;
			// 
			// colDescr
			// 
			this.colDescr.FillWeight = 40F;
			this.colDescr.HeaderText = "Field";
			this.colDescr.Name = "cdDescr";
			// 
			// colValue
			// 
			this.colValue.FillWeight = 50F;
			this.colValue.HeaderText = "Value";
			this.colValue.Name = "cdValue";
			// 
			// colCopyToChildren
			// 
			this.colCopyToChildren.FillWeight = 10F;
			this.colCopyToChildren.HeaderText = "Inherit";
			this.colCopyToChildren.Name = "cdCopyToChildren";
			// 
			// colType
			// 
			this.colType.Name = "cdType";
			this.colType.ReadOnly = true;
			this.colType.Visible = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.txtNewDescr);
			this.pnlButtons.Controls.Add(this.cmbNewType);
			this.pnlButtons.Controls.Add(this.btnAdd);
			this.pnlButtons.Controls.Add(this.btnDelete);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new Size(400, 30);
			// 
			// txtNewDescr
			// 
			this.txtNewDescr.Location = new Point(3, 4);
			this.txtNewDescr.Name = "txtNewDescr";
			this.txtNewDescr.Size = new Size(130, 20);
			this.txtNewDescr.TabIndex = 1;
			// 
			// cmbNewType
			// 
			this.cmbNewType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbNewType.Location = new Point(137, 4);
			this.cmbNewType.Name = "cmbNewType";
			this.cmbNewType.Size = new Size(110, 21);
			this.cmbNewType.TabIndex = 2;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new Point(251, 3);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(70, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new Point(325, 3);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(70, 23);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// CustomDataListPanel
			// 
			this.Controls.Add(this.gridData);
			this.Controls.Add(this.pnlButtons);
			this.AutoScroll = true;
			this.Name = "CustomDataListPanel";
			this.Size = new Size(400, 200);
			((ISupportInitialize)(this.gridData)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
