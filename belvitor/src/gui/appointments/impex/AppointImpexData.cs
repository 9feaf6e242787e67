/*
 * Holds one appointment's id, subject, start, end and recurring flag, and gives each entry a
 * display text and a sort order. Recurring entries are ordered by subject alone, and one-off
 * entries by start, then end, then subject.
 */
using System;

namespace belvitor.gui.appointments.impex
{
	public class AppointImpexData : IComparable
	{
		private string appointID;
		private string sSubject;
		private DateTime dtStartTime;
		private DateTime dtEndTime;
		private bool bRecurring;

		public string AppointID
		{
			get { return appointID; }
			set { appointID = value; }
		}

		public string Subject
		{
			get{ return sSubject; }
			set{ sSubject = value; }
		}

		public DateTime StartTime
		{
			get{ return dtStartTime; }
			set{ dtStartTime = value; }
		}
		
		public DateTime EndTime
		{
			get{ return dtEndTime; }
			set{ dtEndTime = value; }
		}

		public bool IsRecurring
		{
			get{ return bRecurring; }
			set{ bRecurring = value; }
		}

		#region Overriden method(s)

		public override string ToString()
		{
			// One-off entries lead with the start time; recurring ones show only the subject
			// behind a marker.
			if(bRecurring == false)
				return dtStartTime.ToString() + " - " + sSubject;
			else
				return "(Recurring) " + sSubject;
		}

		#endregion

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if(obj is AppointImpexData)
			{
				AppointImpexData other = (AppointImpexData)obj;

				// Boolean comparison ranks false below true, so one-off entries sort before
				// recurring ones.
				if(IsRecurring.CompareTo(other.IsRecurring) != 0)
					return IsRecurring.CompareTo(other.IsRecurring);

				if(bRecurring == false)
				{
					if(StartTime.CompareTo(other.StartTime) != 0)
						return StartTime.CompareTo(other.StartTime);
					
					if(EndTime.CompareTo(other.EndTime) != 0)
						return EndTime.CompareTo(other.EndTime);

					if(Subject.CompareTo(other.Subject) != 0)
						return Subject.CompareTo(other.Subject);
				}
				else
					return Subject.CompareTo(other.Subject);
			}
			
			// Objects of other types, and one-off entries that match on all three fields, compare
			// as equal.
			return 0;
		}

		#endregion
	}
}
