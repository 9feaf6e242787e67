/*
 * Holds one custom data type record as plain fields behind virtual get/set properties: an id, a
 * validity flag, the type name, a one-character generation type, format, mask and sample strings,
 * and a nullable timestamp and user id for each of added, modified and deleted. No setter checks
 * or derives anything. Equals and GetHashCode both rest on cdtID alone, while ToString and
 * CompareTo rest on cdtType.
 */
using System;

namespace belvitor.db.model
{
    [Serializable]
    public class CustomDataType
    {
        private long _cdtID;
        private bool _cdtValid;
        private string _cdtType;
        private char _cdtGenType;
        private string _cdtFormat;
        private string _cdtMask;
        private string _cdtSample;
        /// <summary>
        /// Each audit pair is nullable, so a record that was never modified or deleted keeps null
        /// here rather than a default date.
        /// </summary>
        private DateTime? _cdtAdded;
        private long? _cdtAddedBy;
        private DateTime? _cdtModified;
        private long? _cdtModifiedBy;
        private DateTime? _cdtDeleted;
        private long? _cdtDeletedBy;

        public virtual long cdtID
        {
            get { return _cdtID; }
            set { _cdtID = value; }
        }

        public virtual bool cdtValid
        {
            get { return _cdtValid; }
            set { _cdtValid = value; }
        }

        public virtual string cdtType
        {
            get { return _cdtType; }
            set { _cdtType = value; }
        }

        public virtual char cdtGenType
        {
            get { return _cdtGenType; }
            set { _cdtGenType = value; }
        }

        public virtual string cdtFormat
        {
            get { return _cdtFormat; }
            set { _cdtFormat = value; }
        }

        public virtual string cdtMask
        {
            get { return _cdtMask; }
            set { _cdtMask = value; }
        }

        public virtual string cdtSample
        {
            get { return _cdtSample; }
            set { _cdtSample = value; }
        }

        public virtual DateTime? cdtAdded
        {
            get { return _cdtAdded; }
            set { _cdtAdded = value; }
        }

        public virtual long? cdtAddedBy
        {
            get { return _cdtAddedBy; }
            set { _cdtAddedBy = value; }
        }

        public virtual DateTime? cdtModified
        {
            get { return _cdtModified; }
            set { _cdtModified = value; }
        }

        public virtual long? cdtModifiedBy
        {
            get { return _cdtModifiedBy; }
            set { _cdtModifiedBy = value; }
        }

        public virtual DateTime? cdtDeleted
        {
            get { return _cdtDeleted; }
            set { _cdtDeleted = value; }
        }

        public virtual long? cdtDeletedBy
        {
            get { return _cdtDeletedBy; }
            set { _cdtDeletedBy = value; }
        }

        /// <summary>
        /// Returns this same instance, not a copy; it has no setter.
        /// </summary>
        public CustomDataType cdtThis
        {
            get { return this; }
        }

        public override string ToString()
        {
            return _cdtType;
        }

        /// <summary>
        /// Two instances with the same cdtID are equal whatever their other fields hold, so two new
        /// objects both left at id 0 also match; any other type falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CustomDataType)
                return cdtID == ((CustomDataType)obj).cdtID;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return cdtID.GetHashCode();
        }

        /// <summary>
        /// Orders by the cdtType text through ToString, so it can disagree with Equals: two records
        /// with the same name but different ids compare as 0.
        /// </summary>
        public int CompareTo(CustomDataType other)
        {
            return this.ToString().CompareTo(other.ToString());
        }
    }
}
