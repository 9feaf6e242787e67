/*
 * A serializable, mutable record of one recurrence rule for appointments: its type, occurrence
 * count, date range, optional start and end times, day, weekday-mask, month, instance and interval
 * values, and a set of audit fields recording when and by which user id it was added, modified or
 * deleted. Every property is virtual and simply reads or writes its backing field, with no checks.
 * CloneData is the only logic: it copies the rule fields into a fresh instance that carries new
 * audit values.
 */
using System;
using belvitor.gui.tools;

namespace belvitor.db.model
{
	[Serializable]
	public class AppointmentRecurrence
	{
		private long _arID;
		private bool _arValid;
		private int _arType;
		private int _arOccurrences;
		/// <summary>
		/// The start date is a non-nullable DateTime, so a recurrence always has one, unlike the
		/// end date and the times below, which may be null.
		/// </summary>
		private DateTime _arStartDate;
		private Nullable<DateTime> _arEndDate;
		/// <summary>
		/// Start and end times are full DateTime values. Callers decide which part of each value is
		/// meaningful.
		/// </summary>
		private Nullable<DateTime> _arStartTime;
		private Nullable<DateTime> _arEndTime;
		private int _arDayOfMonth;
		private int _arDayOfWeekMask;
		private int _arMonthOfYear;
		private int _arInstance;
		private int _arInterval;
		/// <summary>
		/// The audit fields pair a nullable timestamp with a nullable user id for each of add,
		/// modify and delete.
		/// </summary>
		private Nullable<DateTime> _arAdded;
		private Nullable<long> _arAddedBy;
		private Nullable<DateTime> _arModified;
		private Nullable<long> _arModifiedBy;
		private Nullable<DateTime> _arDeleted;
		private Nullable<long> _arDeletedBy;

		public virtual long arID
		{
			get { return this._arID; }
			set { this._arID = value; }
		}

		public virtual bool arValid
		{
			get { return this._arValid; }
			set { this._arValid = value; }
		}

		public virtual int arType
		{
			get { return this._arType; }
			set { this._arType = value; }
		}

		public virtual int arOccurrences
		{
			get { return this._arOccurrences; }
			set { this._arOccurrences = value; }
		}

		public virtual DateTime arStartDate
		{
			get { return this._arStartDate; }
			set { this._arStartDate = value; }
		}

		public virtual Nullable<DateTime> arEndDate
		{
			get { return this._arEndDate; }
			set { this._arEndDate = value; }
		}

		public virtual Nullable<DateTime> arStartTime
		{
			get { return this._arStartTime; }
			set { this._arStartTime = value; }
		}

		public virtual Nullable<DateTime> arEndTime
		{
			get { return this._arEndTime; }
			set { this._arEndTime = value; }
		}

		public virtual int arDayOfMonth
		{
			get { return this._arDayOfMonth; }
			set { this._arDayOfMonth = value; }
		}

		public virtual int arDayOfWeekMask
		{
			get { return this._arDayOfWeekMask; }
			set { this._arDayOfWeekMask = value; }
		}

		public virtual int arMonthOfYear
		{
			get { return this._arMonthOfYear; }
			set { this._arMonthOfYear = value; }
		}

		public virtual int arInstance
		{
			get { return this._arInstance; }
			set { this._arInstance = value; }
		}

		public virtual int arInterval
		{
			get { return this._arInterval; }
			set { this._arInterval = value; }
		}

		public virtual Nullable<DateTime> arAdded
		{
			get { return this._arAdded; }
			set { this._arAdded = value; }
		}

		public virtual Nullable<long> arAddedBy
		{
			get { return this._arAddedBy; }
			set { this._arAddedBy = value; }
		}

		public virtual Nullable<DateTime> arModified
		{
			get { return this._arModified; }
			set { this._arModified = value; }
		}

		public virtual Nullable<long> arModifiedBy
		{
			get { return this._arModifiedBy; }
			set { this._arModifiedBy = value; }
		}

		public virtual Nullable<DateTime> arDeleted
		{
			get { return this._arDeleted; }
			set { this._arDeleted = value; }
		}

		public virtual Nullable<long> arDeletedBy
		{
			get { return this._arDeletedBy; }
			set { this._arDeletedBy = value; }
		}

		/// <summary>
		/// Copies only the rule fields. The copy keeps the default arID of 0, and its modified and
		/// deleted stamps stay null, so it carries none of the source's identity or edit history.
		/// It is marked valid whatever the source's arValid is. Its added time is the local clock
		/// at the moment of cloning, and its added-by is Globals.loggedUserID. For example, cloning
		/// a record with arID 42 gives an object with arID 0 and an arAdded of the current time.
		/// </summary>
		public AppointmentRecurrence CloneData() {
			AppointmentRecurrence clone = new AppointmentRecurrence();
			clone.arType = arType;
			clone.arOccurrences = arOccurrences;
			clone.arStartDate = arStartDate;
			clone.arEndDate = arEndDate;
			clone.arStartTime = arStartTime;
			clone.arEndTime = arEndTime;
			clone.arDayOfMonth = arDayOfMonth;
			clone.arDayOfWeekMask = arDayOfWeekMask;
			clone.arMonthOfYear = arMonthOfYear;
			clone.arInstance = arInstance;
			clone.arInterval = arInterval;
			clone.arValid = true;
			clone.arAdded = DateTime.Now;
			clone.arAddedBy = Globals.loggedUserID;
			return clone;
		}
	}
}
