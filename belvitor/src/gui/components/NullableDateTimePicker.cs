using System;
using System.Windows.Forms;

namespace belvitor.gui.components
{
	/// <summary>
	/// A date picker whose value can be null (no date): it then shows blank.
	/// Choosing a date in it gives it a value again.
	/// </summary>
	internal class NullableDateTimePicker : DateTimePicker
	{
		private bool bIsNull = false;
		private DateTimePickerFormat origFormat = DateTimePickerFormat.Long;
		private string sOrigCustomFormat = null;

		public new DateTime? Value
		{
			get { return bIsNull ? (DateTime?)null : base.Value; }
			set
			{
				if (value == null)
				{
					if (!bIsNull)
					{
						bIsNull = true;
						base.Format = DateTimePickerFormat.Custom;
						// A single space as custom format makes the control draw blank while it
						// has no date. base.Value keeps its old value meanwhile.
						base.CustomFormat = " ";
					}
				}
				else
				{
					// The saved formats are restored first, so the new value shows in the caller's
					// format.
					SetNotNull();
					base.Value = value.Value;
				}
			}
		}

		public new DateTimePickerFormat Format
		{
			// Returns the format last set by callers, not the blank format used while the value is
			// null.
			get { return origFormat; }
			set
			{
				origFormat = value;
				if (!bIsNull)
					base.Format = value;
			}
		}

		public new string CustomFormat
		{
			get { return sOrigCustomFormat; }
			set
			{
				sOrigCustomFormat = value;
				if (!bIsNull)
					base.CustomFormat = value;
			}
		}

		private void SetNotNull()
		{
			if (bIsNull)
			{
				bIsNull = false;
				base.Format = origFormat;
				base.CustomFormat = sOrigCustomFormat;
			}
		}

		protected override void OnCloseUp(EventArgs eventargs)
		{
			// a date was picked from the calendar
			SetNotNull();
			base.OnCloseUp(eventargs);
		}
	}
}
