/*
 * Assigns a user group to a category, holding both sides as plain numeric ids, with a validity
 * flag and nullable audit stamps. CategoriesDAO filters on these id fields and reads cgGrID to
 * list a category's groups.
 */
using System;

namespace belvitor.db.model {

	/// <summary>
	/// Povezivanje kategorija i grupa korisnika.
	/// </summary>
	public class CategoryToGroup {
		
		private long _cgID;
		private long _cgCatID;
		private long _cgGrID;
		/// <summary>
		/// CategoriesDAO queries keep only rows where this flag is nonzero, so false hides the
		/// assignment from them.
		/// </summary>
		private bool _cgValid;
		private DateTime? _cgAdded;
		private long? _cgAddedBy;
		private DateTime? _cgModified;
		private long? _cgModifiedBy;
		private DateTime? _cgDeleted;
		private long? _cgDeletedBy;

		public virtual long cgID { get { return _cgID; } set { _cgID = value; } }

		public virtual long cgCatID { get { return _cgCatID; } set { _cgCatID = value; } }

		public virtual long cgGrID { get { return _cgGrID; } set { _cgGrID = value; } }

		public virtual bool cgValid { get { return _cgValid; } set { _cgValid = value; } }

		public virtual DateTime? cgAdded { get { return _cgAdded; } set { _cgAdded = value; } }

		public virtual long? cgAddedBy { get { return _cgAddedBy; } set { _cgAddedBy = value; } }

		public virtual DateTime? cgModified { get { return _cgModified; } set { _cgModified = value; } }

		public virtual long? cgModifiedBy { get { return _cgModifiedBy; } set { _cgModifiedBy = value; } }

		public virtual DateTime? cgDeleted { get { return _cgDeleted; } set { _cgDeleted = value; } }

		public virtual long? cgDeletedBy { get { return _cgDeletedBy; } set { _cgDeletedBy = value; } }

        public override string ToString() {
            // Category id first, then group id: category 5 with group 12 prints "5<->12".
            return _cgCatID + "<->" + _cgGrID;
        }//ToString
	}//CategoryToGroup
}//namespace belvitor.db.model
