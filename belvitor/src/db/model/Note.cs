/*
 * Represents a note: a title string, content stored as a byte array, privacy, sensitive-data,
 * quick-archive and parent flags, an optional parent key that builds a hierarchy, and nullable
 * timestamp/user-id pairs for check, uncheck, confirm, add, modify and delete. Equality and
 * hashing use ntID, while sorting through CompareTo uses the truncated title from ToString, so the
 * two can disagree. Read-only display properties turn stored values into strings through
 * DateUtils, CacheDAO and StringUtils, and return an empty string when the value is missing.
 * CloneData builds a new note that carries content and check state and is stamped for the
 * logged-in user.
 */
using System;
using belvitor.db.dao;
using belvitor.gui.tools;

namespace belvitor.db.model
{
    /// <summary>
    /// Note entity.
    /// </summary>
    [Serializable]
    public class Note : IComparable
    {
        #region Parameter

        /// <summary>
        /// ntID, the primary key.
        /// </summary>
        private long _ntID;

        public virtual long ntID
        {
            get { return _ntID; }
            set { _ntID = value; }
        }

        /// <summary>
        /// ntParentID, makes hierarchy.
        /// </summary>
        private long? _ntParentID;

        /// <summary>
        /// Holds the parent note's key, or null for a note without a parent; nothing here checks
        /// that the key exists or prevents cycles.
        /// </summary>
        public virtual long? ntParentID
        {
            get { return _ntParentID; }
            set { _ntParentID = value; }
        }

        /// <summary>
        /// ntValid, valid flag.
        /// </summary>
        private bool _ntValid;

        public virtual bool ntValid
        {
            get { return _ntValid; }
            set { _ntValid = value; }
        }

        /// <summary>
        ///  ntNotes, note content.
        /// </summary>
        private byte[] _ntNotes;

        public virtual byte[] ntNotes
        {
            get { return _ntNotes; }
            set { _ntNotes = value; }
        }

        /// <summary>
        /// ntText, title.
        /// </summary>
        private string _ntText;

        public virtual string ntText
        {
            get { return _ntText; }
            set { _ntText = value; }
        }

        /// <summary>
        /// ntPrivate, determines if note is private.
        /// </summary>
        private bool _ntPrivate;

        public virtual bool ntPrivate
        {
            get { return _ntPrivate; }
            set { _ntPrivate = value; }
        }

        /// <summary>
        /// ntSensData, determines if note contains sensitive data.
        /// </summary>
        private bool _ntSensData;

        public virtual bool ntSensData
        {
            get { return _ntSensData; }
            set { _ntSensData = value; }
        }

        /// <summary>
        /// ntQuickArch flag.
        /// </summary>
        private bool _ntQuickArch;

        public virtual bool ntQuickArch
        {
            get { return _ntQuickArch; }
            set { _ntQuickArch = value; }
        }

        /// <summary>
        /// ntIsParent flag.
        /// </summary>
        private bool _ntIsParent;

        /// <summary>
        /// Set independently of ntParentID; nothing here keeps the two consistent.
        /// </summary>
        public virtual bool ntIsParent
        {
            get { return _ntIsParent; }
            set { _ntIsParent = value; }
        }

        /// <summary>
        /// ntChecked, timestamp of checking.
        /// </summary>
        private DateTime? _ntChecked;

        public virtual DateTime? ntChecked
        {
            get { return _ntChecked; }
            set { _ntChecked = value; }
        }

        /// <summary>
        /// ntCheckedBy, determines which user checked the note.
        /// </summary>
        private long? _ntCheckedBy;

        public virtual long? ntCheckedBy
        {
            get { return _ntCheckedBy; }
            set { _ntCheckedBy = value; }
        }

        /// <summary>
        /// ntUnchecked, timestamp.
        /// </summary>
        private DateTime? _ntUnchecked;

        public virtual DateTime? ntUnchecked
        {
            get { return _ntUnchecked; }
            set { _ntUnchecked = value; }
        }

        /// <summary>
        /// ntUncheckedBy, determines which user unchecked the note.
        /// </summary>
        private long? _ntUncheckedBy;

        public virtual long? ntUncheckedBy
        {
            get { return _ntUncheckedBy; }
            set { _ntUncheckedBy = value; }
        }

        /// <summary>
        /// ntConfirmed, timestamp.
        /// </summary>
        private DateTime? _ntConfirmed;

        public virtual DateTime? ntConfirmed
        {
            get { return _ntConfirmed; }
            set { _ntConfirmed = value; }
        }

        /// <summary>
        /// ntConfirmedBy, determines which user confirmed the notes.
        /// </summary>
        private long? _ntConfirmedBy;

        public virtual long? ntConfirmedBy
        {
            get { return _ntConfirmedBy; }
            set { _ntConfirmedBy = value; }
        }

        /// <summary>
        /// ntAdded, timestamp.
        /// </summary>
        private DateTime? _ntAdded;

        public virtual DateTime? ntAdded
        {
            get { return _ntAdded; }
            set { _ntAdded = value; }
        }

        /// <summary>
        /// ntAddedBy, determines which user added the note.
        /// </summary>
        private long? _ntAddedBy;

        public virtual long? ntAddedBy
        {
            get { return _ntAddedBy; }
            set { _ntAddedBy = value; }
        }

        /// <summary>
        /// ntModified, timestamp.
        /// </summary>
        private DateTime? _ntModified;

        public virtual DateTime? ntModified
        {
            get { return _ntModified; }
            set { _ntModified = value; }
        }

        /// <summary>
        /// ntModifiedBy, determines which user modified the note.
        /// </summary>
        private long? _ntModifiedBy;

        public virtual long? ntModifiedBy
        {
            get { return _ntModifiedBy; }
            set { _ntModifiedBy = value; }
        }

        /// <summary>
        /// ntDeleted, timestamp.
        /// </summary>
        private DateTime? _ntDeleted;

        public virtual DateTime? ntDeleted
        {
            get { return _ntDeleted; }
            set { _ntDeleted = value; }
        }

        /// <summary>
        /// ntDeletedBy, determines which user deleted.
        /// </summary>
        private long? _ntDeletedBy;

        public virtual long? ntDeletedBy
        {
            get { return _ntDeletedBy; }
            set { _ntDeletedBy = value; }
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns null when ntText is null and the whole title when it has at most 100 characters.
        /// Otherwise it returns the first 100 characters plus "...", so a 150-character title gives
        /// a 103-character result.
        /// </summary>
        public override string ToString()
        {
            return (ntText == null || ntText.Length <= 100) ? ntText : ntText.Substring(0, 100) + "...";
        }

        #endregion

        #region Equals

        /// <summary>
        /// Compares keys only, so a clone from CloneData, whose ntID is still 0, equals its source
        /// only if that source is also at 0. Arguments that are not Notes fall back to reference
        /// equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is Note) ? ntID == ((Note)obj).ntID : base.Equals(obj);
        }

        #region HashCode

        public override int GetHashCode()
        {
            return ntID.GetHashCode();
        }

        #endregion

        #endregion

        #region Compare

        /// <summary>
        /// Orders by the ToString result using string.Compare, so notes whose titles share the same
        /// first 100 characters sort as equal even when Equals says they differ. A null title sorts
        /// before any text. Passing an object that is not a Note throws InvalidCastException, and
        /// passing null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object other)
        {
            return string.Compare(this.ToString(), ((Note)other).ToString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// NoteAddedOn property.
        /// </summary>
        public string NoteAddedOn
        {
            get
            {
                // Checks the public property but formats the backing field; both hold the same
                // value, and an unset date yields an empty string instead of a call with null.
                if (!ntAdded.HasValue)
                    return "";
                return DateUtils.DateToString(_ntAdded);
            }
        }

        /// <summary>
        /// NoteAddedBy property.
        /// </summary>
        public string NoteAddedBy
        {
            get
            {
                // With no user id, the empty string is returned without a lookup; otherwise
                // CacheDAO resolves the id to a name.
                if (!ntAddedBy.HasValue)
                    return "";

                return CacheDAO.GetUserName(_ntAddedBy);
            }
        }

        /// <summary>
        /// NoteRtf property.
        /// </summary>
        public string NoteRtf
        {
            // Null content becomes an empty string, so callers can use this without a null check.
            get { return (_ntNotes != null) ? StringUtils.BytesToString(_ntNotes) : ""; }
        }

        /// <summary>
        /// IsChecked.
        /// </summary>
        public bool IsChecked
        {
            // True whenever a check timestamp exists. ntUnchecked is not consulted, so a note
            // reads as checked here after an uncheck unless ntChecked is cleared as well.
            get { return ntChecked != null; }
        }

        #endregion

        #region clone

        /// <summary>
        /// Creates a new Note that shares this note's content and flags but leaves ntID at 0 and
        /// the other keys and timestamps unset, so the clone has no identity of its own yet.
        /// </summary>
        public Note CloneData()
        {
            Note note = new Note();

            // Assigns the array reference, so the clone and the source share one byte array, and
            // changing its bytes in place affects both.
            note.ntNotes = ntNotes;
            note.ntText = ntText;
            note.ntPrivate = ntPrivate;
            note.ntSensData = ntSensData;
            note.ntChecked = ntChecked;
            note.ntCheckedBy = ntCheckedBy;
            note.ntUnchecked = ntUnchecked;
            note.ntUncheckedBy = ntUncheckedBy;
            // A clone is always valid, whatever the source's flag. ntQuickArch, ntIsParent,
            // ntParentID and the confirm, modify and delete values are not copied.
            note.ntValid = true;

            // Passes the names of the added timestamp and user properties, together with
            // Globals.loggedUserID, to TableUtils.SetUserTimestamp, so the clone's add stamp comes
            // from that helper rather than from the source.
            TableUtils.SetUserTimestamp(note, "ntAdded", "ntAddedBy", Globals.loggedUserID);

            return note;
        }

        #endregion
    }
}
