/*
 * Represents one link row joining a Category to a CustomData entry. It carries its own ID, a
 * validity flag and nullable added, modified and deleted audit pairs of timestamp and user ID. The
 * properties only store what they are given; nothing here checks the two references.
 */
using System;

namespace belvitor.db.model{	
	/// <summary>
	/// This object represents a specific record in the
	/// 'CategoryCustomData' table.
	/// </summary>
	public class CategoryCustomData
	{
        #region Variables        
        /// <summary>
        /// There is no Equals or GetHashCode override, so two instances with the same ccdID are
        /// still distinct objects in hashed collections.
        /// </summary>
        private long _ccdID;
        /// <summary>
        /// Held as the whole Category object rather than a key number, so callers reach the
        /// category's data through this property.
        /// </summary>
        private Category _category;
        private CustomData _customData;
        private bool _ccdValid;
        private DateTime? _ccdAdded;
        private long? _ccdAddedBy;
        private DateTime? _ccdModified;
        private long? _ccdModifiedBy;
        private DateTime? _ccdDeleted;
        private long? _ccdDeletedBy;
        #endregion

        #region Virtual Properties
        public virtual long ccdID
        {
            get { return this._ccdID; }
            set { this._ccdID = value; }
        }

        public virtual Category category
        {
            get { return this._category; }
            set { this._category = value; }
        }

        public virtual CustomData customData
        {
            get { return this._customData; }
            set { this._customData = value; }
        }

        public virtual bool ccdValid
        {
            get { return this._ccdValid; }
            set { this._ccdValid = value; }
        }

        public virtual DateTime? ccdAdded
        {
            get { return this._ccdAdded; }
            set { this._ccdAdded = value; }
        }

        public virtual long? ccdAddedBy
        {
            get { return this._ccdAddedBy; }
            set { this._ccdAddedBy = value; }
        }

        public virtual DateTime? ccdModified
        {
            get { return this._ccdModified; }
            set { this._ccdModified = value; }
        }

        public virtual long? ccdModifiedBy
        {
            get { return this._ccdModifiedBy; }
            set { this._ccdModifiedBy = value; }
        }

        public virtual DateTime? ccdDeleted
        {
            get { return this._ccdDeleted; }
            set { this._ccdDeleted = value; }
        }

        public virtual long? ccdDeletedBy
        {
            get { return this._ccdDeletedBy; }
            set { this._ccdDeletedBy = value; }
        }
        #endregion

        /// <summary>
        /// Shows the linked CustomData's text. With customData unset this throws
        /// NullReferenceException, so assign it before the object is displayed or logged.
        /// </summary>
        public override string ToString()
        {
            return this._customData.ToString();
        }
	}
}
