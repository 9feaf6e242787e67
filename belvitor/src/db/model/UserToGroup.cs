/*
 * Stores one link between a ugUsID and a ugGrID as a row with its own ugID, a validity flag and
 * nullable added, modified and deleted timestamp and user-id pairs. All properties are plain
 * stored values with no checks, and with no Equals or GetHashCode override two instances are equal
 * only when they are the same object.
 */
using System;

namespace belvitor.db.model
{
    public class UserToGroup
    {
        private long _ugID;
        private bool _ugValid;
        private long _ugUsID;
        private long _ugGrID;
        private DateTime? _ugAdded;
        private long? _ugAddedBy;
        private DateTime? _ugModified;
        private long? _ugModifiedBy;
        private DateTime? _ugDeleted;
        private long? _ugDeletedBy;

        public virtual long ugID
        {
            get { return _ugID; }
            set { _ugID = value; }
        }

        public virtual bool ugValid
        {
            get { return _ugValid; }
            set { _ugValid = value; }
        }

        public virtual long ugUsID
        {
            get { return _ugUsID; }
            set { _ugUsID = value; }
        }

        public virtual long ugGrID
        {
            get { return _ugGrID; }
            set { _ugGrID = value; }
        }

        public virtual DateTime? ugAdded
        {
            get { return _ugAdded; }
            set { _ugAdded = value; }
        }

        public virtual long? ugAddedBy
        {
            get { return _ugAddedBy; }
            set { _ugAddedBy = value; }
        }

        public virtual DateTime? ugModified
        {
            get { return _ugModified; }
            set { _ugModified = value; }
        }

        public virtual long? ugModifiedBy
        {
            get { return _ugModifiedBy; }
            set { _ugModifiedBy = value; }
        }

        public virtual DateTime? ugDeleted
        {
            get { return _ugDeleted; }
            set { _ugDeleted = value; }
        }

        public virtual long? ugDeletedBy
        {
            get { return _ugDeletedBy; }
            set { _ugDeletedBy = value; }
        }

        /// <summary>
        /// Puts spaces around the arrow, for example ugUsID 3 and ugGrID 7 give "3 &lt;-&gt; 7",
        /// unlike ProcessToWorker's form without spaces; ugID is left out.
        /// </summary>
        public override string ToString()
        {
            return _ugUsID + " <-> " + _ugGrID;
        }
    }
}
