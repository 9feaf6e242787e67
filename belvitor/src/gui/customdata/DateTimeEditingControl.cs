/*
 * A DateTimePicker used as a DataGridView editing control that can also hold no date. Because the
 * picker's own Value cannot be null, bNullValue records emptiness and the new Value property
 * returns null while it is set. The grid reads the value as a string formatted with the data
 * type's format, and it writes a string back, which is parsed or clears the date when empty. A
 * picker change marks the grid's cell dirty, except while InitialValue is true.
 */
using System;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.customdata
{
	/// <summary>
	/// date / time picker (empty value allowed)
	/// </summary>
	internal class DateTimeEditingControl : DateTimePicker, IDataGridViewEditingControl
	{
		#region members...

		private DataGridView dataGridView;
		private bool valueChanged;
		private int rowIndex;
		private CustomDataType dataType;
		/// <summary>
		/// True until a date is set, whether in code or by the user.
		/// </summary>
		private bool bNullValue = true;
		#endregion

		#region data entry members...

		/// <summary>
		/// While true, OnValueChanged returns before doing anything, so no dirty notice or
		/// ValueChanged event is raised.
		/// </summary>
		private bool bInitValue = true;

		public DateTimeEditingControl()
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

		/// <summary>
		/// Picked date, null while the cell is empty.
		/// </summary>
		public new DateTime? Value
		{
			get
			{
				// While empty, the picker's date is kept but hidden behind null.
				return bNullValue ? (DateTime?)null : base.Value;
			}
			set
			{
				// Null only marks the value empty; the picker keeps showing its previous date.
				bNullValue = !value.HasValue;
				if (value.HasValue)
					base.Value = value.Value;
			}
		}

		#endregion

		#region IDataGridViewEditingControl methods...
		public object EditingControlFormattedValue
		{
			get
			{
				// With no data type, a null format is passed.
				return CustomDataUtils.FormatObject(CDGenTypes.DG_DATE, dataType != null ? dataType.cdtFormat : null, Value);
			}
			set
			{
				// Only strings are taken: an empty one clears the date, and other values are
				// ignored.
				if (value is String) {
					if (value != null && ((string)value).Length > 0) {
						Value = DateUtils.StringToDate((string)value);
					} else
						Value = null;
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
			this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
			this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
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
			// Arrow, Home, End and page keys stay in the picker to move between date parts; every
			// other key, such as Tab or Enter, goes to the grid.
			switch (key & Keys.KeyCode) {
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageDown:
				case Keys.PageUp:
					return true;
				default:
					return false;
			}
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

		protected override void OnValueChanged(EventArgs eventargs)
		{
			if (bInitValue)
				return;
			// Any change that gets this far makes the cell no longer empty.
			bNullValue = false;
			if (EditingControlDataGridView != null) {
				valueChanged = true;
				// The grid then treats the cell as dirty and commits the picked date.
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
			base.OnValueChanged(eventargs);
		}
		#endregion
	}
}
