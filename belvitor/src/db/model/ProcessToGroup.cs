/*
 * An NHibernate entity that pairs two records by raw long IDs, pgPrID and pgGrID, rather than by
 * object references. It has a validity flag and nullable added, modified and deleted times, each
 * paired with a user ID. All properties are virtual so NHibernate can override them in its
 * proxies.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for ProcessToGroup.
	/// </summary>
	public class ProcessToGroup {
		#region Private Fields
		private long _pgID;
		/// <summary>
		/// These are plain longs, so loading the row does not load either linked record. Unset IDs
		/// default to 0.
		/// </summary>
		private long _pgPrID;
		private long _pgGrID;
		private bool _pgValid;
		private DateTime? _pgAdded;
		private long? _pgAddedBy;
		private DateTime? _pgModified;
		private long? _pgModifiedBy;
		private DateTime? _pgDeleted;
		private long? _pgDeletedBy;
		#endregion
        #region Public Properties
        public virtual long pgID {
			get { return _pgID; }
			set { _pgID = value; }
		}
		public virtual long pgPrID {
			get { return _pgPrID; }
			set { _pgPrID = value; }
		}
		public virtual long pgGrID {
			get { return _pgGrID; }
			set { _pgGrID = value; }
		}
		public virtual bool pgValid {
			get { return _pgValid; }
			set { _pgValid = value; }
		}
		public virtual DateTime? pgAdded {
			get { return _pgAdded; }
			set { _pgAdded = value; }
		}
		public virtual long? pgAddedBy {
			get { return _pgAddedBy; }
			set { _pgAddedBy = value; }
		}
		public virtual DateTime? pgModified {
			get { return _pgModified; }
			set { _pgModified = value; }
		}
		public virtual long? pgModifiedBy {
			get { return _pgModifiedBy; }
			set { _pgModifiedBy = value; }
		}
		public virtual DateTime? pgDeleted {
			get { return _pgDeleted; }
			set { _pgDeleted = value; }
		}
		public virtual long? pgDeletedBy {
			get { return _pgDeletedBy; }
			set { _pgDeletedBy = value; }
		}
		#endregion
        #region Override Methods
        public override string ToString() {
			// Joins the two IDs with "<->". For example, pgPrID 12 and pgGrID 3 give "12<->3".
			// Because both are value types, this never fails on null.
			return _pgPrID + "<->" + _pgGrID;
		}
        #endregion
    }
}
