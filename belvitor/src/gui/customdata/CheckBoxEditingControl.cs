/*
 * A check box that a DataGridView hosts as the editor for yes/no custom data cells. It converts
 * between the cell's formatted string and Checked through CustomDataUtils, using the format held
 * in DataType. The owning cell sets DataType and raises InitialValue while it loads the stored
 * value, so that load does not count as an edit. Only later toggles mark the value changed and the
 * grid cell dirty.
 */
using System;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.customdata
{
	/// <summary>
	/// checkbox
	/// </summary>
	internal class CheckBoxEditingControl : CheckBox, IDataGridViewEditingControl
	{
		#region members...

		private DataGridView dataGridView;
		private bool valueChanged;
		private int rowIndex;
		private CustomDataType dataType;
		#endregion

		#region data entry members...

		/// <summary>
		/// Starts true, so a Checked change made before the flag is first cleared is taken as
		/// loading, not as a user edit.
		/// </summary>
		private bool bInitValue = true;

		public CheckBoxEditingControl()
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
				// DataType must be set before this is read, because its cdtFormat decides how
				// Checked is written out.
				return CustomDataUtils.FormatObject(CDGenTypes.DG_YES_NO, dataType.cdtFormat, Checked);
			}
			set
			{
				// Non-string values are ignored. An empty string unchecks the box, and any other
				// string is parsed as yes/no with the cast result put into Checked.
				if (value is String) {
					if (value != null && ((string)value).Length > 0) {
						Checked = (bool) CustomDataUtils.ParseObject(CDGenTypes.DG_YES_NO, dataType.cdtFormat, (string)value);
					} else
						Checked = false;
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
			// Modifier bits are masked off, so Shift+Space or Ctrl+Return are judged by their key
			// alone.
			Keys keyCode = (key & Keys.KeyCode);
			if (keyCode == Keys.Return || keyCode == Keys.Space) return true;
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

		public DataGridView EditingControlDataGridView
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
		/// In a grid, the first change while InitialValue is true only clears the flag. Later
		/// changes set valueChanged and notify the grid that the current cell is dirty. Without a
		/// grid nothing runs, including the base call.
		/// </summary>
		protected override void OnCheckedChanged(EventArgs eventargs)
		{
			if (EditingControlDataGridView != null) {
				if (bInitValue) {
					bInitValue = false;
					return;
				}
				valueChanged = true;
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
				base.OnCheckedChanged(eventargs);
			}
		}
		#endregion
	}
}
