/*
 * A grid text cell whose editor, value type and parsing follow the CustomDataType of its row.
 * GetCustomDataType takes that type from the grid's cdType column at this row, or else from a
 * CustomData in Tag. EditType then picks a date/time picker, a check box or a combo box for date,
 * yes/no and enum types. InitializeEditingControl loads the cell value into that control and
 * configures it. ParseFormattedValue turns the editor's string back into a typed value, and with
 * no type found the cell acts as a plain text box.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using belvitor.gui.tools;
using belvitor.db.model;

namespace belvitor.gui.customdata
{
	public class CustomDataValueCell : DataGridViewTextBoxCell
	{
		public CustomDataValueCell()
		{
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			CustomDataType dataType = GetCustomDataType();
			// Mono's text box cell puts its own text box in place of the editing control: keep ours there
			if (Type.GetType("Mono.Runtime") == null || dataType == null || (dataType.cdtGenType != CDGenTypes.DG_DATE && dataType.cdtGenType != CDGenTypes.DG_YES_NO && dataType.cdtGenType != CDGenTypes.DG_ENUM))
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			try
			{
				// Without a data type the base text box setup above is all that is done.
				if (dataType == null) return;
				// Null and DBNull both become an empty string, so each parser below gets a string.
				string sValue = this.Value != null && this.Value != System.DBNull.Value ? this.Value.ToString() : string.Empty;
				BaseDataType iDataType = CustomDataUtils.GetBaseTypeByGenTypeFormat(dataType.cdtGenType, dataType.cdtFormat);
				if (dataType.cdtGenType == CDGenTypes.DG_DATE) // Date and Time
				{
					// EditingControl has the type chosen by EditType. If it is some other control,
					// there is nothing to load into it.
					DateTimeEditingControl dateTimeControl = DataGridView.EditingControl as DateTimeEditingControl;
					if (dateTimeControl == null) return;
					dateTimeControl.DataType = dataType;
					// InitialValue is raised around the value assignment, so loading the stored
					// value does not mark the cell dirty.
					dateTimeControl.InitialValue = true;
					dateTimeControl.Value = DateUtils.StringToDate(sValue);
					dateTimeControl.InitialValue = false;
					// Date and unknown base types get the short-date dropdown, and time gets an
					// up-down time field. Date-time joins the culture's short date and short time
					// patterns with a space, e.g. "M/d/yyyy h:mm tt" under en-US.
					switch (iDataType) {
						case BaseDataType.TYPE_DATE:
							dateTimeControl.Format = DateTimePickerFormat.Short;
							dateTimeControl.ShowUpDown = false;
							break;
						case BaseDataType.TYPE_TIME:
							dateTimeControl.Format = DateTimePickerFormat.Time;
							dateTimeControl.ShowUpDown = true;
							break;
						case BaseDataType.TYPE_DATETIME:
							dateTimeControl.Format = DateTimePickerFormat.Custom;
							CultureInfo info = Thread.CurrentThread.CurrentCulture;
							DateTimeFormatInfo formatInfo = info.DateTimeFormat;
							dateTimeControl.CustomFormat = formatInfo.ShortDatePattern + " " + formatInfo.ShortTimePattern;
							dateTimeControl.ShowUpDown = true;
							break;
						default:
							dateTimeControl.Format = DateTimePickerFormat.Short;
							dateTimeControl.ShowUpDown = false;
							break;
					}
				} else if (dataType.cdtGenType == CDGenTypes.DG_YES_NO) {
					CheckBoxEditingControl checkBoxControl = DataGridView.EditingControl as CheckBoxEditingControl;
					if (checkBoxControl == null) return;
					checkBoxControl.DataType = dataType;
					checkBoxControl.InitialValue = true;
					checkBoxControl.Checked = (bool) CustomDataUtils.ParseObject(CDGenTypes.DG_YES_NO, dataType.cdtFormat, sValue);
					checkBoxControl.InitialValue = false;
				} else if (dataType.cdtGenType == CDGenTypes.DG_ENUM) {
					ComboBoxEditingControl comboBoxControl = DataGridView.EditingControl as ComboBoxEditingControl;
					if (comboBoxControl == null) return;
					comboBoxControl.DataType = dataType;
					comboBoxControl.InitialValue = true;
					// Choices are cleared and reloaded from the format every time, because the
					// grid may reuse one editing control across cells.
					comboBoxControl.Items.Clear();
					comboBoxControl.Items.AddRange(CustomDataUtils.GetEnumChoices(dataType.cdtFormat));
					comboBoxControl.Text = (string)CustomDataUtils.ParseObject(CDGenTypes.DG_ENUM, dataType.cdtFormat, sValue);
					comboBoxControl.InitialValue = false;
				}
			}
			catch (Exception ex)
			{
				// Setup errors are shown to the user and not passed to the grid.
				Globals.ShowError(ex);
			}
		}

		public override Type EditType
		{
			get
			{
				CustomDataType dataType = GetCustomDataType();
				// No type means ordinary text editing.
				if (dataType == null) return typeof(DataGridViewTextBoxEditingControl);
				if (dataType.cdtGenType == CDGenTypes.DG_DATE)
					return typeof(DateTimeEditingControl);
				if (dataType.cdtGenType == CDGenTypes.DG_YES_NO)
					return typeof(CheckBoxEditingControl);
				if (dataType.cdtGenType == CDGenTypes.DG_ENUM)
					return typeof(ComboBoxEditingControl);
				// List and table types return null, so these cells get no editing control.
				if (dataType.cdtGenType == CDGenTypes.DG_LIST || dataType.cdtGenType == CDGenTypes.DG_TABLE)
					return null;
				return typeof(DataGridViewTextBoxEditingControl);
			}
		}

		public override Type ValueType
		{
			get
			{
				CustomDataType dataType = GetCustomDataType();
				// Without a type the value is kept as a string. Otherwise the CLR type comes from
				// the gen type and format.
				if (dataType == null) return typeof(string);

				return CustomDataUtils.GetObjectTypeByGenTypeFormat(dataType.cdtGenType, dataType.cdtFormat);
			}
		}

		// the value is parsed by its data type (Mono raises no CellParsing event)
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
		{
			// Parsing goes through CustomDataUtils rather than the base converters whenever a type
			// is known.
			CustomDataType dataType = GetCustomDataType();
			if (dataType == null)
				return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			string sValue = formattedValue != null ? formattedValue.ToString() : string.Empty;
			// Empty input becomes null rather than a parsed value, so clearing a date cell stores
			// null.
			return sValue.Length > 0 ? CustomDataUtils.ParseObject(dataType.cdtGenType, dataType.cdtFormat, sValue) : null;
		}

		public override  object DefaultNewRowValue
		{
			get
			{
				// New rows start with null, not the base default.
				return null;
			}
		}

		/// <summary>
		/// The row lookup is used when the row index is in range and a cdType column exists, and
		/// the value there must itself be a CustomDataType. Otherwise Tag is used. Any exception
		/// yields null, the same as having no type.
		/// </summary>
		private CustomDataType GetCustomDataType()
		{
			try
			{
				DataGridView dgv = this.DataGridView;
				if (dgv == null) return null;
				if (this.RowIndex >= 0 && this.RowIndex < dgv.RowCount && dgv.Columns["cdType"] != null)
					return dgv["cdType", this.RowIndex].Value as CustomDataType;
				else if (this.Tag != null && this.Tag is CustomData) {
					CustomData _cd = (CustomData) this.Tag;
					return _cd.customDataType;
				} else
					return null;
			}
			catch (Exception) {
				return null;
			}
		}
	}

}
