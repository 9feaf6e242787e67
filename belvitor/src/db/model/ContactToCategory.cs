/*
 * Records that a contact belongs to a category, storing both sides as plain numeric ids. It also
 * holds a validity flag and nullable audit stamps for when, and by which user id, the link was
 * added, modified and deleted.
 */
using System;

namespace belvitor.db.model {

	/// <summary>
	/// Povezuje kontakt i kategoriju.
	/// </summary>
	public class ContactToCategory {
		
		private long _ccID;
		/// <summary>
		/// Contact id; with _ccCatID it names the linked pair, while _ccID is the record's own id.
		/// </summary>
		private long _ccCoID;
		private long _ccCatID;
		private bool _ccValid;
		private DateTime? _ccAdded;
		private long? _ccAddedBy;
		private DateTime? _ccModified;
		private long? _ccModifiedBy;
		private DateTime? _ccDeleted;
		private long? _ccDeletedBy;

		public virtual long ccID { get { return _ccID; } set { _ccID = value; } }

		public virtual long ccCoID { get { return _ccCoID; } set { _ccCoID = value; } }

		public virtual long ccCatID { get { return _ccCatID; } set { _ccCatID = value; } }

		public virtual bool ccValid { get { return _ccValid; } set { _ccValid = value; } }

		public virtual DateTime? ccAdded { get { return _ccAdded; } set { _ccAdded = value; } }

		public virtual long? ccAddedBy { get { return _ccAddedBy; } set { _ccAddedBy = value; } }

		public virtual DateTime? ccModified { get { return _ccModified; } set { _ccModified = value; } }

		public virtual long? ccModifiedBy { get { return _ccModifiedBy; } set { _ccModifiedBy = value; } }

		public virtual DateTime? ccDeleted { get { return _ccDeleted; } set { _ccDeleted = value; } }

		public virtual long? ccDeletedBy { get { return _ccDeletedBy; } set { _ccDeletedBy = value; } }

        public override string ToString() {
            // Contact id first, then category id: contact 7 in category 3 prints "7<->3".
            return _ccCoID + "<->" + _ccCatID;
        }//ToString
	}//ContactToCategory
}//namespace belvitor.db.model
