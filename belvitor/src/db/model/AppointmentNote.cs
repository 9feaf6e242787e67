/*
 * Holds one link between an Appointment and a Note, with a valid flag and three pairs of nullable
 * audit values recording when, and by which user id, the link was added, modified and deleted.
 * Every member is a plain get/set pair over a private field with no checks, so the class enforces
 * nothing itself and callers fill and read it. Its text form is the linked note's text form.
 * Equals is not overridden, so two instances are equal only when they are the same object.
 */
using System;

namespace belvitor.db.model
{
    /// <summary>
    /// AppointmentNote entity.
    /// </summary>
    public class AppointmentNote
    {
        #region Parameter

        #region anID

        /// <summary>
        /// anID, the primary key.
        /// </summary>
        private long _anID;

        public virtual long anID
        {
            get { return _anID; }
            set { _anID = value; }
        }

        #endregion

        #region appointment

        /// <summary>
        /// appointment.
        /// </summary>
        private Appointment _appointment;

        /// <summary>
        /// Reference to the linked appointment; nothing here sets or checks it, so it may stay
        /// null.
        /// </summary>
        public virtual Appointment appointment
        {
            get { return _appointment; }
            set { _appointment = value; }
        }

        #endregion

        #region note

        /// <summary>
        /// note.
        /// </summary>
        private Note _note;

        /// <summary>
        /// Reference to the linked note; ToString depends on it being set.
        /// </summary>
        public virtual Note note
        {
            get { return _note; }
            set { _note = value; }
        }

        #endregion

        #region anValid

        /// <summary>
        /// anValid.
        /// </summary>
        private bool _anValid;

        public virtual bool anValid
        {
            get { return _anValid; }
            set { _anValid = value; }
        }

        #endregion

        #region TimeStamp

        #region anAdded

        /// <summary>
        /// anAdded, timestamp.
        /// </summary>
        private DateTime? _anAdded;

        /// <summary>
        /// The audit timestamps and user ids are nullable, so each stays null until a caller
        /// assigns it.
        /// </summary>
        public virtual DateTime? anAdded
        {
            get { return _anAdded; }
            set { _anAdded = value; }
        }

        #endregion

        #region anAddedBy

        /// <summary>
        /// anAddedBy, user who added appointment note.
        /// </summary>
        private long? _anAddedBy;

        public virtual long? anAddedBy
        {
            get { return _anAddedBy; }
            set { _anAddedBy = value; }
        }

        #endregion

        #region anModified

        /// <summary>
        /// anModified, timestamp.
        /// </summary>
        private DateTime? _anModified;

        public virtual DateTime? anModified
        {
            get { return _anModified; }
            set { _anModified = value; }
        }

        #endregion

        #region anModifiedBy

        /// <summary>
        /// anModifiedBy, user who modified.
        /// </summary>
        private long? _anModifiedBy;

        public virtual long? anModifiedBy
        {
            get { return _anModifiedBy; }
            set { _anModifiedBy = value; }
        }

        #endregion

        #region anDeleted

        /// <summary>
        /// anDeleted, timestamp.
        /// </summary>
        private DateTime? _anDeleted;

        public virtual DateTime? anDeleted
        {
            get { return _anDeleted; }
            set { _anDeleted = value; }
        }

        #endregion

        #region anDeletedBy

        /// <summary>
        /// anDeletedBy, user who deleted appointment note.
        /// </summary>
        private long? _anDeletedBy;

        public virtual long? anDeletedBy
        {
            get { return _anDeletedBy; }
            set { _anDeletedBy = value; }
        }

        #endregion

        #endregion

        #endregion

        #region ToString

        /// <summary>
        /// Returns the note's text form, so a title longer than 100 characters shows as its first
        /// 100 characters plus an ellipsis. Calling this while note is null throws a
        /// NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return note.ToString();
        }

        #endregion
    }
}
