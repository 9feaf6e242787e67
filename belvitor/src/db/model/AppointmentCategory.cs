/*
 * Holds one appointment category row as a plain property bag: an ID, a validity flag, a category
 * name and a color string, plus nullable added, modified and deleted timestamps, each paired with
 * a nullable user ID. Equality and hashing rest on acID alone, while display and sorting rest on
 * the category name.
 */
using System;

namespace belvitor.db.model{	
	/// <summary>
	/// This object represents a specific record in the
	/// 'AppointmentCategories' table.
	/// </summary>
    [Serializable]
    public class AppointmentCategory : IComparable
    {
        #region Variables
        /// <summary>
        /// Sole input to Equals and GetHashCode, so two instances with the same acID, such as two
        /// unsaved ones both still at 0, count as equal.
        /// </summary>
        private long _acID;
        private bool _acValid;
        private string _acCategory;
        private string _acColor;
        private DateTime? _acAdded;
        private long? _acAddedBy;
        private DateTime? _acModified;
        private long? _acModifiedBy;
        private DateTime? _acDeleted;
        private long? _acDeletedBy;
        #endregion

        #region Virtual Properties
        public virtual long acID
        {
            get { return this._acID; }
            set { this._acID = value; }
        }

        public virtual bool acValid
        {
            get { return this._acValid; }
            set { this._acValid = value; }
        }

        public virtual string acCategory
        {
            get { return this._acCategory; }
            set { this._acCategory = value; }
        }

        public virtual string acColor
        {
            get { return this._acColor; }
            set { this._acColor = value; }
        }

        public virtual DateTime? acAdded
        {
            get { return this._acAdded; }
            set { this._acAdded = value; }
        }

        public virtual long? acAddedBy
        {
            get { return this._acAddedBy; }
            set { this._acAddedBy = value; }
        }

        public virtual DateTime? acModified
        {
            get { return this._acModified; }
            set { this._acModified = value; }
        }

        public virtual long? acModifiedBy
        {
            get { return this._acModifiedBy; }
            set { this._acModifiedBy = value; }
        }

        public virtual DateTime? acDeleted
        {
            get { return this._acDeleted; }
            set { this._acDeleted = value; }
        }

        public virtual long? acDeletedBy
        {
            get { return this._acDeletedBy; }
            set { this._acDeletedBy = value; }
        }
        #endregion
    
        #region Object Overrides
        /// <summary>
        /// Returns the raw category name, so the result is null while acCategory is unset;
        /// CompareTo relies on this text.
        /// </summary>
        public override string ToString()
        {
            return this._acCategory;
        }

        /// <summary>
        /// Any other type, or null, falls back to object.Equals, which is reference equality and so
        /// yields false here.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj is AppointmentCategory)
                return acID == ((AppointmentCategory)obj).acID;
            else
                return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return this.acID.GetHashCode();
        }
        #endregion

        #region IComparable Implementation
        public int CompareTo(object other)
        {
            // Orders by category name with culture-sensitive string comparison. Another type
            // throws InvalidCastException, and a null name on this instance throws
            // NullReferenceException.
            return (this.ToString().CompareTo(((AppointmentCategory)other).ToString()));
        }
        #endregion
    }
}
