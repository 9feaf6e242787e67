/*
 * Describes one contact type: a numeric key, a name, a valid flag, a parent flag, and nullable
 * audit timestamps and user ids for adding, modifying and deleting. It is marked Serializable, so
 * all its private fields travel with it in binary serialization. Identity rests on ctID alone,
 * since Equals and GetHashCode both use it. Instances therefore work as dictionary or hash-set
 * keys as long as ctID is not changed after insertion. ToString returns the type name for display.
 */
using System;

namespace belvitor.db.model
{
    /// <summary>
    /// ContactType entity.
    /// </summary>
    [Serializable]
    public class ContactType
    {
        #region Parameter

        #region ctID, the primary key

        /// <summary>
        /// ctID, the primary key.
        /// </summary>
        private long _ctID;
        
        public virtual long ctID
        {
            get { return _ctID; }
            set { _ctID = value; }
        }
	
        #endregion

        #region ctValid

        /// <summary>
        /// ctValid.
        /// </summary>
        private bool _ctValid;

        public virtual bool ctValid
        {
            get { return _ctValid; }
            set { _ctValid = value; }
        }

        #endregion

        #region ctType

        /// <summary>
        /// ctType, contact type name.
        /// </summary>
        private string _ctType;
        
        public virtual string ctType
        {
            get { return _ctType; }
            set { _ctType = value; }
        }
	
        #endregion

        #region ctParent

        /// <summary>
        /// ctParent, is parent flag.
        /// </summary>
        private bool _ctParent;

        /// <summary>
        /// This is only a flag; the class keeps no link to child types or to a parent record.
        /// </summary>
        public virtual bool ctParent
        {
            get { return _ctParent; }
            set { _ctParent = value; }
        }

        #endregion

        #region TimeStamp

        #region ctAdded

        /// <summary>
        /// ctAdded, timestamp.
        /// </summary>
        private DateTime? _ctAdded;
        
        public virtual DateTime? ctAdded
        {
            get { return _ctAdded; }
            set { _ctAdded = value; }
        }
	
        #endregion

        #region ctAddedBy

        /// <summary>
        /// ctAddedBy, user who added contact type.
        /// </summary>
        private long? _ctAddedBy;

        public virtual long? ctAddedBy
        {
            get { return _ctAddedBy; }
            set { _ctAddedBy = value; }
        }
	
        #endregion

        #region ctModified

        /// <summary>
        /// ctModified, timestamp.
        /// </summary>
        private DateTime? _ctModified;
        
        public virtual DateTime? ctModified
        {
            get { return _ctModified; }
            set { _ctModified = value; }
        }
	
        #endregion

        #region ctModifiedBy

        /// <summary>
        /// ctModifiedBy, user who modified contact type.
        /// </summary>
        private long? _ctModifiedBy;

        public virtual long? ctModifiedBy
        {
            get { return _ctModifiedBy; }
            set { _ctModifiedBy = value; }
        }
	
        #endregion

        #region ctDeleted

        /// <summary>
        /// ctDeleted, timestamp.
        /// </summary>
        private DateTime? _ctDeleted;
        
        public virtual DateTime? ctDeleted
        {
            get { return _ctDeleted; }
            set { _ctDeleted = value; }
        }
	
        #endregion

        #region ctDeletedBy

        /// <summary>
        /// ctDeletedBy, user who deleted contact type.
        /// </summary>
        private long? _ctDeletedBy;

        public virtual long? ctDeletedBy
        {
            get { return _ctDeletedBy; }
            set { _ctDeletedBy = value; }
        }

        #endregion

        #endregion

        #endregion

        #region ToString

        /// <summary>
        /// Returns the raw name, so a type with no name set yields null rather than an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return _ctType;
        }

        #endregion

        #region Equals

        /// <summary>
        /// Compares keys only, so two instances with ctID 7 are equal even if their names or flags
        /// differ, and two new instances both still at the default 0 are equal too. For any other
        /// object, including null, it falls back to reference equality, which returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is ContactType) ? ctID == ((ContactType) obj).ctID : base.Equals(obj);
        }

        #region HashCode

        /// <summary>
        /// Hashes the same ctID that Equals compares, so equal instances always share a hash code.
        /// Changing ctID while the instance sits in a hash-based collection leaves it filed under
        /// the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ctID.GetHashCode();
        }

        #endregion

        #endregion
    }
}
