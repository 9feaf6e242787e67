/*
 * Describes a serializable document archive by name, type string and settings string, with a
 * validity flag and nullable audit stamps. Equality and hashing use darID, while sorting uses the
 * archive name through ToString.
 */
using System;

namespace belvitor.db.model {

	/// <summary>
	/// Arhiva dokumenata.
	/// </summary>
	[Serializable]
	public class DocumentArchive : IComparable {
		
		private long _darID;
		private bool _darValid;
		private string _darArchiveName;
		private string _darArchiveType;
		private string _darSettings;
		private DateTime? _darAdded;
		private long? _darAddedBy;
		private DateTime? _darModified;
		private long? _darModifiedBy;
		private DateTime? _darDeleted;
		private long? _darDeletedBy;

		public virtual long darID { get { return _darID; } set { _darID = value; } }

		public virtual bool darValid { get { return _darValid; } set { _darValid = value; } }

		public virtual string darArchiveName { get { return _darArchiveName; } set { _darArchiveName = value; } }

		public virtual string darArchiveType { get { return _darArchiveType; } set { _darArchiveType = value; } }

		public virtual string darSettings { get { return _darSettings; } set { _darSettings = value; } }

		public virtual DateTime? darAdded { get { return _darAdded; } set { _darAdded = value; } }

		public virtual long? darAddedBy { get { return _darAddedBy; } set { _darAddedBy = value; } }

		public virtual DateTime? darModified { get { return _darModified; } set { _darModified = value; } }

		public virtual long? darModifiedBy { get { return _darModifiedBy; } set { _darModifiedBy = value; } }

		public virtual DateTime? darDeleted { get { return _darDeleted; } set { _darDeleted = value; } }

		public virtual long? darDeletedBy { get { return _darDeletedBy; } set { _darDeletedBy = value; } }


		/// <summary>
		/// Naziv arhive.
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			return _darArchiveName;
		}//ToString

        /// <summary>
        /// Archives are equal when their darID values match, even if their names differ, so two new
        /// archives both still at darID 0 count as equal. Any other object falls back to the base
        /// comparison.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is DocumentArchive)
                return this.darID == ((DocumentArchive)obj).darID;
            return base.Equals(obj);
        }//Equals

        public override int GetHashCode() {
            return this.darID.GetHashCode();
        }//GetHashCode

        /// <summary>
        /// Orders by archive name, so two distinct archives with the same name give 0 here although
        /// Equals keeps them apart. The argument must be a DocumentArchive or the cast fails.
        /// </summary>
        public int CompareTo(object other) {
            return this.ToString().CompareTo(((DocumentArchive)other).ToString());
        }//CompareTo
	}//DocumentArchive
}//namespace belvitor.db.model
