/*
 * A combo box that a DataGridView hosts as the editor for enum custom data cells. It converts
 * between the cell's formatted string and the box's text or selection through CustomDataUtils,
 * using DataType's format. The owning cell fills Items and sets Text while InitialValue is raised,
 * so loading is not taken as an edit. Only later text changes mark the value changed and the grid
 * cell dirty.
 */
using System;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.customdata
{
	/// <summary>
	/// 组合框
	/// </summary>
	internal class ComboBoxEditingControl : ComboBox, IDataGridViewEditingControl
	{
		#region members...

		private DataGridView dataGridView;
		private bool valueChanged;
		private int rowIndex;
		private CustomDataType dataType;
		#endregion

		#region data entry members...

		/// <summary>
		/// Starts true, so a text change made before the flag is first cleared counts as loading,
		/// not as a user edit.
		/// </summary>
		private bool bInitValue = true;

		public ComboBoxEditingControl()
		{
		}

		public CustomDataType DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		public bool InitialValue
		{
			get { return bInitValue; }
			set { bInitValue = value; }
		}

		#endregion

		#region IDataGridViewEditingControl methods...
		public object EditingControlFormattedValue
		{
			get
			{
				// Formats Text rather than SelectedItem, so whatever the box shows is what the
				// cell receives. DataType must already be set.
				return CustomDataUtils.FormatObject(CDGenTypes.DG_ENUM, dataType.cdtFormat, Text);
			}
			set
			{
				// Non-string values are ignored. An empty string clears the selection, and any
				// other string is parsed as an enum value and selected.
				if (value is String) {
					if (value != null && ((string)value).Length > 0) {
						SelectedItem = (string) CustomDataUtils.ParseObject(CDGenTypes.DG_ENUM, dataType.cdtFormat, (string)value);
					} else
						SelectedItem = null;
				}
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.BackColor = dataGridViewCellStyle.BackColor;
		}

		public int EditingControlRowIndex
		{
			get
			{
				return rowIndex;
			}
			set
			{
				rowIndex = value;
			}
		}

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			Keys keyCode = (key & Keys.KeyCode);
			// Only Return is kept by the combo box, and dataGridViewWantsInputKey is not
			// consulted. Every other key, the arrows included, goes to the grid.
			if (keyCode == Keys.Return) return true;
			return false;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}

		public System.Windows.Forms.DataGridView EditingControlDataGridView
		{
			get
			{
				return dataGridView;
			}
			set
			{
				dataGridView = value;
			}
		}

		public bool EditingControlValueChanged
		{
			get
			{
				return valueChanged;
			}
			set
			{
				valueChanged = value;
			}
		}

		public Cursor EditingPanelCursor
		{
			get
			{
				return base.Cursor;
			}
		}
		#endregion

		#region event handlers

		/// <summary>
		/// In a grid, the first text change while InitialValue is true only clears the flag. Later
		/// changes set valueChanged and tell the grid the current cell is dirty. Without a grid the
		/// base handler is not called.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			if (EditingControlDataGridView != null) {
				if (bInitValue) {
					bInitValue = false;
					return;
				}
				valueChanged = true;
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
				base.OnTextChanged(e);
			}
		}
		#endregion
	}
}
