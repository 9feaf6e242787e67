/*
 * Links one Category object to one Note object and stores a validity flag and nullable audit
 * stamps. The stamps record when, and by which user id, the link was added, modified and deleted.
 */
using System;

namespace belvitor.db.model {

	/// <summary>
	/// Povezivanje kategorija i obavještenja.
	/// </summary>
	public class CategoryNote {
		
		private long _cnID;
		private Category _category;
		private Note _note;
		/// <summary>
		/// Each audit pair below is nullable, so a link with no recorded change or deletion keeps
		/// null in both of its fields.
		/// </summary>
		private bool _cnValid;
		private DateTime? _cnAdded;
		private long? _cnAddedBy;
		private DateTime? _cnModified;
		private long? _cnModifiedBy;
		private DateTime? _cnDeleted;
		private long? _cnDeletedBy;

		public virtual long cnID { get { return _cnID; } set { _cnID = value; } }

		public virtual Category category { get { return _category; } set { _category = value; } }

		public virtual Note note { get { return _note; } set { _note = value; } }

		public virtual bool cnValid { get { return _cnValid; } set { _cnValid = value; } }

		public virtual DateTime? cnAdded { get { return _cnAdded; } set { _cnAdded = value; } }

		public virtual long? cnAddedBy { get { return _cnAddedBy; } set { _cnAddedBy = value; } }

		public virtual DateTime? cnModified { get { return _cnModified; } set { _cnModified = value; } }

		public virtual long? cnModifiedBy { get { return _cnModifiedBy; } set { _cnModifiedBy = value; } }

		public virtual DateTime? cnDeleted { get { return _cnDeleted; } set { _cnDeleted = value; } }

		public virtual long? cnDeletedBy { get { return _cnDeletedBy; } set { _cnDeletedBy = value; } }

        /// <summary>
        /// Shows the link as its note's own text, so lists of links read like lists of notes; note
        /// must be set.
        /// </summary>
        public override string ToString() {
            return note.ToString();
        }//ToString
	}//CategoryNote
}//namespace belvitor.db.model
