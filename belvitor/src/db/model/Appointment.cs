using System;
using System.Collections;
using System.Text;
using FileHelpers;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.db.dao;

namespace belvitor.db.model
{
	/// <summary>
	/// This class represents the 'Appointment' business object.
	/// </summary>
    [Serializable]
    public class Appointment : IComparable
    {
        #region Class Data Members

        // [ID] column type='int' indexed='True' tablename='APPS'
        private long _apID;

        // [Valid] column type='boolean' indexed='False' tablename='APPS'
        private bool _apValid;

        // [ParentID] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apParentID;

        // [IDAC] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apCatID;

        // [IDAR] column type='int' indexed='False' tablename='APPS'
        private AppointmentRecurrence _recurrence;
        // [IDP] column type='int' indexed='False' tablename='APPS'
        private Process _process;

        // [Subject] column type='varchar' indexed='False' tablename='APPS'
        private string _apSubject;

        // [StartDate] column type='datetime' indexed='False' tablename='APPS'
        private DateTime _apStartTime;

        // [EndDate] column type='datetime' indexed='False' tablename='APPS'
        private DateTime _apEndTime;

        // [Description] column type='text' indexed='False' tablename='APPS'
        private string _apDescription;

        // [Location] column type='varchar' indexed='False' tablename='APPS'
        private string _apLocation;

        // [Importance] column type='int' indexed='False' tablename='APPS'
        private int _apImportance;

        // [BusyStatus] column type='int' indexed='False' tablename='APPS'
        private int _apBusyStatus;

        // [MeetingStatus] column type='int' indexed='False' tablename='APPS'
        private int _apMeetingStatus;

        // [ReminderMins] column type='int' indexed='False' tablename='APPS'
        private Nullable<int> _apReminderMinutes;

        // [ReminderTime] column type='datetime' indexed='False' tablename='APPS'
        private Nullable<DateTime> _apReminderTime;

        // [Private] column type='boolean' indexed='False' tablename='APPS'
        private bool _apPrivate;

        // [IsSensData] column type='boolean' indexed='False' tablename='APPS'
        private bool _apSensData;

        // [QuickArch] column type='boolean' indexed='False' tablename='APPS'
        private bool _apQuickArch;

        // [WID] column type='int' indexed='False' tablename='APPS'
        // HbM mapping List _apWrID: it's not a real column in table, but it's here for
        // comfortable deletion/update, because there is a strict HbM rule, that NHibernate can not pick
        // updated ispostitems by itself regardless of Cascade settings
        private ArrayList _apWrID = new ArrayList();

        // [IDE] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apEntryFormID;

        // [ExtType] column type='varchar' indexed='False' tablename='APPS'
        private string _apExtType;

        // [ExtID] column type='varchar' indexed='False' tablename='APPS'
        private string _apExtID;

        // [Added] column type='datetime' indexed='False' tablename='APPS'
        private Nullable<DateTime> _apAdded;

        // [AddedBy] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apAddedBy;

        // [Modified] column type='datetime' indexed='False' tablename='APPS'
        private Nullable<DateTime> _apModified;

        // [ModifiedBy] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apModifiedBy;

        // [Deleted] column type='datetime' indexed='False' tablename='APPS'
        private Nullable<DateTime> _apDeleted;

        // [DeletedBy] column type='int' indexed='False' tablename='APPS'
        private Nullable<long> _apDeletedBy;

        #endregion

        #region Public Properties

        /// <summary>
        /// Members are virtual so NHibernate can build lazy-loading proxies of this class. New
        /// mapped properties need to be virtual as well.
        /// </summary>
        public virtual long apID
        {
            get { return _apID; }
            set { _apID = value; }
        }

        public virtual bool apValid
		{
			get { return _apValid; }
			set { _apValid = value; }
		}

        public virtual Nullable<long> apParentID
		{
			get { return _apParentID; }
			set { _apParentID = value; }
		}

        public virtual Nullable<long> apCatID
		{
			get { return _apCatID; }
			set { _apCatID = value; }
		}

        public virtual AppointmentRecurrence recurrence
		{
			get { return _recurrence; }
			set { _recurrence = value; }
		}

        public virtual Process process
		{
			get { return _process; }
			set { _process = value; }
		}

        public virtual string apSubject
		{
			get { return _apSubject; }
			set { _apSubject = value; }
		}

        public virtual DateTime apStartTime
		{
			get { return _apStartTime; }
			set { _apStartTime = value; }
		}

        public virtual DateTime apEndTime
		{
			get { return _apEndTime; }
			set { _apEndTime = value; }
		}

        public virtual string apDescription
		{
			get { return _apDescription; }
			set { _apDescription = value; }
		}

        public virtual string apLocation
		{
			get { return _apLocation; }
			set { _apLocation = value; }
		}

        public virtual int apImportance
		{
			get { return _apImportance; }
			set { _apImportance = value; }
		}

        public virtual int apBusyStatus
		{
			get { return _apBusyStatus; }
			set { _apBusyStatus = value; }
		}

        public virtual int apMeetingStatus
		{
			get { return _apMeetingStatus; }
			set { _apMeetingStatus = value; }
		}

        public virtual Nullable<int> apReminderMinutes
		{
			get { return _apReminderMinutes; }
			set { _apReminderMinutes = value; }
		}

        public virtual Nullable<DateTime> apReminderTime
		{
			get { return _apReminderTime; }
			set { _apReminderTime = value; }
		}

        public virtual bool apPrivate
		{
			get { return _apPrivate; }
			set { _apPrivate = value; }
		}

        public virtual bool apSensData
		{
			get { return _apSensData; }
			set { _apSensData = value; }
		}

        public virtual bool apQuickArch
        {
            get { return _apQuickArch; }
            set { _apQuickArch = value; }
        }

        public virtual Nullable<long> apEntryFormID
		{
			get { return _apEntryFormID; }
			set { _apEntryFormID = value; }
		}

        public virtual string apExtType
		{
			get { return _apExtType; }
			set { _apExtType = value; }
		}

        public virtual string apExtID
		{
			get { return _apExtID; }
			set { _apExtID = value; }
		}

        public virtual Nullable<DateTime> apAdded
		{
			get { return _apAdded; }
			set { _apAdded = value; }
		}

        public virtual Nullable<long> apAddedBy
		{
			get { return _apAddedBy; }
			set { _apAddedBy = value; }
		}

        public virtual Nullable<DateTime> apModified
		{
			get { return _apModified; }
			set { _apModified = value; }
		}

        public virtual Nullable<long> apModifiedBy
		{
			get { return _apModifiedBy; }
			set { _apModifiedBy = value; }
		}

        public virtual Nullable<DateTime> apDeleted
		{
			get { return _apDeleted; }
			set { _apDeleted = value; }
		}

        public virtual Nullable<long> apDeletedBy
		{
			get { return _apDeletedBy; }
			set { _apDeletedBy = value; }
		}

        #endregion

        #region Object Member Methods

        /// <summary>
        /// The subject serves as both display text and sort key, and it may be null.
        /// </summary>
        public override string ToString()
        {
            return _apSubject;
        }

        /// <summary>
        /// Builds a multi-line tooltip: subject, category, schedule, optional workers, then audit
        /// lines. Lines end with CRLF, and the final Trim drops trailing breaks, so empty trailing
        /// sections leave no blank lines.
        /// </summary>
        public string GetTooltipText()
        {
            StringBuilder sbTip = new StringBuilder();

            sbTip.Append(ToString()).Append("\r\n");
            if (apCatID != null)
            {
                sbTip.Append(CacheDAO.GetAppointCategoryByID(apCatID, true)).Append("\r\n");
            }
            sbTip.Append("\r\n");
            // A recurring appointment shows the recurrence description instead of its own start
            // and end.
            if (recurrence != null)
            {
                sbTip.Append(AppointUtils.GetRecurrenceDescription(recurrence)).Append("\r\n");
            }
            else
            {
                sbTip.Append(LangUtils.GetResString("apTipStarts")).Append(AppointUtils.GetAppointStartDateDesc(this)).Append("\r\n");
                sbTip.Append(LangUtils.GetResString("apTipEnds")).Append(AppointUtils.GetAppointEndDateDesc(this)).Append("\r\n");
            }
            sbTip.Append("\r\n");
            // Workers are listed only when the shared setting is on; it defaults to false when
            // unset.
            bool showProcWorkers = SharedSettings.GetSharedSettingBool("showProcessWorkers", false);
            if (showProcWorkers)
            {
                if (apWrID.Count > 0)
                {
                    sbTip.Append(LangUtils.GetResString("apTipAssignedTo"));
                }
                int idx = 0;
                // One contact lookup per worker ID. IDs whose base info is null are left out.
                foreach (long wrID in apWrID)
                {
                    string wrName = ContactsDAO.GetContactBaseInfo(wrID);
                    if (wrName != null)
                    {
                        if (idx > 0)
                        {
                            sbTip.Append("; ");
                        }
                        sbTip.Append(wrName);
                    }
                    idx++;
                }
                if (apWrID.Count > 0)
                {
                    sbTip.Append("\r\n");
                }
            }

            if (apAdded != null)
            {
                sbTip.Append(LangUtils.GetResString("procTipAdded")).Append(DateUtils.DateTimeToString(apAdded));
                if (apAddedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(apAddedBy));
                }
                sbTip.Append("\r\n");
            }

            // A modification stamp equal to the added stamp is treated as no change and is not
            // shown.
            if (apModified != null && apModified != apAdded)
            {
                sbTip.Append(LangUtils.GetResString("docTipModified")).Append(DateUtils.DateTimeToString(apModified));
                if (apModifiedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(apModifiedBy));
                }
                sbTip.Append("\r\n");
            }

            if (apDeleted != null)
            {
                sbTip.Append(LangUtils.GetResString("procTipDeleted"));
                sbTip.Append(DateUtils.DateTimeToString(apDeleted));
                if (apDeletedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(apDeletedBy));
                }
                sbTip.Append("\r\n");
            }

            return sbTip.ToString().Trim();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Identity is the database ID only. Two unsaved appointments, both with apID 0, are
            // equal and share a hash, so a hash-based set keeps just one of them.
            if (obj is Appointment)
            {
                return (this.apID == ((Appointment)obj).apID);
            }
            // For a non-Appointment or null, this falls back to reference equality, which is false
            // here because obj cannot be this instance.
            return base.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // This must stay in step with Equals. Changing apID after the object is in a hashed
            // collection leaves it filed under the old hash.
            return this.apID.GetHashCode();
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
		/// A 32-bit signed integer that indicates the relative order of the objects being compared. 
		/// The return value has the following meanings: Value Meaning Less than zero This instance 
		/// is less than obj. Zero This instance is equal to obj. Greater than zero This instance is 
		/// greater than obj.
		/// </returns>
        public int CompareTo(object other)
        {
            // Orders by subject using the current culture, and a null subject sorts first. Two
            // different appointments with the same subject compare as 0, though Equals tells them
            // apart. Another type throws InvalidCastException, and null throws
            // NullReferenceException.
            return string.Compare(this.ToString(), ((Appointment)other).ToString());
        }

        /// <summary>
        /// Never null unless the setter is given null. GetTooltipText reads its items as long
        /// worker IDs.
        /// </summary>
        public virtual ArrayList apWrID
        {
            get { return _apWrID; }
            set { _apWrID = value; }
        }

        /// <summary>
        /// Makes a new unsaved appointment from this one. The ID stays 0, and the parent, entry
        /// form, workers and the modified and deleted stamps are not carried over. The new
        /// appointment is marked valid and stamped as added now by the logged-in user.
        /// </summary>
        public Appointment CloneData()
        {
            Appointment newData = new Appointment();
            // The recurrence gets the result of recurrence.CloneData rather than the same
            // instance, while process is the same instance as the source's.
            newData.recurrence = this.recurrence != null ? this.recurrence.CloneData() : null;
            newData.process = this.process;
            newData.apCatID = this.apCatID;
            newData.apSubject = this.apSubject;
            newData.apStartTime = this.apStartTime;
            newData.apEndTime = this.apEndTime;
            newData.apDescription = this.apDescription;
            newData.apLocation = this.apLocation;
            newData.apImportance = this.apImportance;
            newData.apBusyStatus = this.apBusyStatus;
            newData.apMeetingStatus = this.apMeetingStatus;
            newData.apReminderMinutes = this.apReminderMinutes;
            newData.apReminderTime = this.apReminderTime;
            newData.apPrivate = this.apPrivate;
            newData.apSensData = this.apSensData;
            newData.apQuickArch = this.apQuickArch;
            newData.apExtType = this.apExtType;
            newData.apExtID = this.apExtID;
            newData.apValid = true;
            // This is local machine time, not the server time.
            newData.apAdded = DateTime.Now;
            newData.apAddedBy = Globals.loggedUserID;

            return newData;
        }

        #endregion
    } // END OF CLASS
}
