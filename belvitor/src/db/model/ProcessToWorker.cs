/*
 * Stores one link between two ids, pwPrID and pwCoID, as a row with its own pwID, a validity flag
 * and nullable added, modified and deleted timestamp and user-id pairs. The properties only store
 * values, with no checks. It overrides neither Equals nor GetHashCode, so two instances are equal
 * only when they are the same object.
 */
using System;

namespace belvitor.db.model
{
    public class ProcessToWorker
    {
        private long _pwID;
        private long _pwPrID;
        private long _pwCoID;
        private bool _pwValid;
        private DateTime? _pwAdded;
        private long? _pwAddedBy;
        private DateTime? _pwModified;
        private long? _pwModifiedBy;
        private DateTime? _pwDeleted;
        private long? _pwDeletedBy;

        public virtual long pwID
        {
            get { return _pwID; }
            set { _pwID = value; }
        }

        public virtual long pwPrID
        {
            get { return _pwPrID; }
            set { _pwPrID = value; }
        }

        public virtual long pwCoID
        {
            get { return _pwCoID; }
            set { _pwCoID = value; }
        }

        public virtual bool pwValid
        {
            get { return _pwValid; }
            set { _pwValid = value; }
        }

        public virtual DateTime? pwAdded
        {
            get { return _pwAdded; }
            set { _pwAdded = value; }
        }

        public virtual long? pwAddedBy
        {
            get { return _pwAddedBy; }
            set { _pwAddedBy = value; }
        }

        public virtual DateTime? pwModified
        {
            get { return _pwModified; }
            set { _pwModified = value; }
        }

        public virtual long? pwModifiedBy
        {
            get { return _pwModifiedBy; }
            set { _pwModifiedBy = value; }
        }

        public virtual DateTime? pwDeleted
        {
            get { return _pwDeleted; }
            set { _pwDeleted = value; }
        }

        public virtual long? pwDeletedBy
        {
            get { return _pwDeletedBy; }
            set { _pwDeletedBy = value; }
        }

        /// <summary>
        /// Joins the two linked ids with no spaces, for example pwPrID 5 and pwCoID 12 give
        /// "5&lt;-&gt;12"; the row's own pwID is not shown.
        /// </summary>
        public override string ToString()
        {
            return _pwPrID + "<->" + _pwCoID;
        }
    }
}
