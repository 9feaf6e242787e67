/*
 * Two small holders for the appointment screens. One is a date range whose text form is both dates
 * in the current culture's short date format joined by " - ". The other is a reminder option that
 * pairs a minute count with a label, and its text form is only that label.
 */
using System;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Summary description for DateRangeData.
	/// </summary>
	public class DateRangeData
	{
		private DateTime dateFrom;
		private DateTime dateTill;

		public DateTime DateFrom
		{
			get { return dateFrom; }
			set { dateFrom = value; }
		}
		
		public DateTime DateTill
		{
			get { return dateTill; }
			set { dateTill = value; }
		}
		
		public override string ToString()
		{
			// For example, a range from 1 to 7 March shows as "01.03.2024 - 07.03.2024" under a
			// culture whose short date pattern is dd.MM.yyyy.
			return dateFrom.ToShortDateString() + " - " + dateTill.ToShortDateString();
		}
		
	}
	
	
	public class AppointReminderData 
	{
		private int iRemindMinutes;
		private string sDisplayText;
		
		public AppointReminderData(int iRemindMinutes, string sDisplayText) 
		{
			this.iRemindMinutes = iRemindMinutes;
			this.sDisplayText = sDisplayText;
		}
		
		public int RemindMinutes
		{
			get { return iRemindMinutes; }
			set { iRemindMinutes = value; }
		}
		
		public string DisplayText
		{
			get { return sDisplayText; }
			set { sDisplayText = value; }
		}
		
		public override string ToString() 
		{
			return sDisplayText;
		}
	}
}
