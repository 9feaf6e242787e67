/*
 * Holds one document category record: id, validity flag, category name, a pipe-separated list of
 * file extensions, and nullable added, modified and deleted timestamp and user-id pairs. Equality
 * and hashing rest on dcID, while sorting through IComparable and ToString use the category name.
 * GetFileExtensions turns the raw extension string into a normalized list.
 */
using System;
using System.Collections.Generic;

namespace belvitor.db.model
{
    [Serializable]
    public class DocumentCategory : IComparable
    {
        private long _dcID;
        private bool _dcValid;
        private string _dcCategory;
        private string _dcFileExtensions;
        private DateTime? _dcAdded;
        private long? _dcAddedBy;
        private DateTime? _dcModified;
        private long? _dcModifiedBy;
        private DateTime? _dcDeleted;
        private long? _dcDeletedBy;

        public virtual long dcID
        {
            get { return _dcID; }
            set { _dcID = value; }
        }

        public virtual bool dcValid
        {
            get { return _dcValid; }
            set { _dcValid = value; }
        }

        public virtual string dcCategory
        {
            get { return _dcCategory; }
            set { _dcCategory = value; }
        }

        /// <summary>
        /// Raw text such as "*.pdf|.doc|txt"; within this class only GetFileExtensions parses it.
        /// </summary>
        public string dcFileExtensions
        {
            get { return _dcFileExtensions; }
            set { _dcFileExtensions = value; }
        }

        public virtual DateTime? dcAdded
        {
            get { return _dcAdded; }
            set { _dcAdded = value; }
        }

        public virtual long? dcAddedBy
        {
            get { return _dcAddedBy; }
            set { _dcAddedBy = value; }
        }

        public virtual DateTime? dcModified
        {
            get { return _dcModified; }
            set { _dcModified = value; }
        }

        public virtual long? dcModifiedBy
        {
            get { return _dcModifiedBy; }
            set { _dcModifiedBy = value; }
        }

        public virtual DateTime? dcDeleted
        {
            get { return _dcDeleted; }
            set { _dcDeleted = value; }
        }

        public virtual long? dcDeletedBy
        {
            get { return _dcDeletedBy; }
            set { _dcDeletedBy = value; }
        }

        public override string ToString()
        {
            return _dcCategory;
        }

        public override bool Equals(object obj)
        {
            if (obj is DocumentCategory)
                return dcID == ((DocumentCategory)obj).dcID;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return dcID.GetHashCode();
        }

        /// <summary>
        /// Compares category names with string.CompareTo, which is culture-sensitive; anything that
        /// is not a DocumentCategory compares as 0, so it sorts as equal to this one.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is DocumentCategory)
                return _dcCategory.CompareTo(((DocumentCategory)obj).dcCategory);
            return 0;
        }

        /// <summary>
        /// Returns an empty list for null or blank input; otherwise each piece is trimmed, a
        /// leading "*." or "." is removed, empty results are dropped and the rest lower-cased.
        /// Example: "*.PDF| .doc |txt||*." gives ["pdf", "doc", "txt"]; the empty pieces and the
        /// bare "*." add nothing.
        /// </summary>
        public List<string> GetFileExtensions()
        {
            List<string> ret = new List<string>();
            if (_dcFileExtensions == null || _dcFileExtensions.Trim().Length == 0)
                return ret;

            string[] x = _dcFileExtensions.Split("|".ToCharArray());
            foreach (string p in x)
            {
                string s = p.Trim();
                if (s == null || s.Length == 0)
                    continue;
                // The "*." test runs first so "*.pdf" loses both characters; ".pdf" only loses its
                // dot.
                if (s.StartsWith("*."))
                    s = s.Substring(2);
                else if (s[0] == '.')
                    s = s.Substring(1);
                // Duplicates stay: "pdf|.PDF" yields "pdf" twice.
                if (s.Length > 0)
                    ret.Add(s.ToLower());
            }

            return ret;
        }
    }
}
