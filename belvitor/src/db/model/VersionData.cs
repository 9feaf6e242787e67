namespace belvitor.db.model
{
    /// <summary>
    /// VersionData entity.
    /// </summary>
    public class VersionData  {
        /// <summary>
        /// vID, the primary key.
        /// </summary>
        private long _vID;

        public virtual long vID
        {
            get { return _vID; }
            set { _vID = value; }
        }

        /// <summary>
        /// vVersion, version.
        /// </summary>
        private string _vVersion;

        public virtual string vVersion
        {
            get { return _vVersion; }
            set { _vVersion = value; }
        }

        /// <summary>
        /// This returns null when vVersion was never set. Equals is not overridden, so instances
        /// compare by reference.
        /// </summary>
        public override string ToString()
        {
            return _vVersion;
        }
    }
}
