/*
 * An NHibernate entity that links one Contact to one Note. It has a validity flag and nullable
 * added, modified and deleted times, each paired with a user ID. All properties are virtual so
 * NHibernate can override them in its lazy-loading proxies.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for ContactNote.
	/// </summary>
	public class ContactNote {
		#region Private Fields
		private long _cnID;
		private Contact _contact;
		private Note _note;
		private bool _cnValid;
		/// <summary>
		/// The audit stamps are nullable, so a link can exist with no time or user recorded for any
		/// stage.
		/// </summary>
		private DateTime? _cnAdded;
		private long? _cnAddedBy;
		private DateTime? _cnModified;
		private long? _cnModifiedBy;
		private DateTime? _cnDeleted;
		private long? _cnDeletedBy;
		#endregion
        #region Public Properties
        public virtual long cnID {
			get { return _cnID; }
			set { _cnID = value; }
		}
		public virtual Contact contact {
			get { return _contact; }
			set { _contact = value; }
		}
		public virtual Note note {
			get { return _note; }
			set { _note = value; }
		}
		public virtual bool cnValid {
			get { return _cnValid; }
			set { _cnValid = value; }
		}
		public virtual DateTime? cnAdded {
			get { return _cnAdded; }
			set { _cnAdded = value; }
		}
		public virtual long? cnAddedBy {
			get { return _cnAddedBy; }
			set { _cnAddedBy = value; }
		}
		public virtual DateTime? cnModified {
			get { return _cnModified; }
			set { _cnModified = value; }
		}
		public virtual long? cnModifiedBy {
			get { return _cnModifiedBy; }
			set { _cnModifiedBy = value; }
		}
		public virtual DateTime? cnDeleted {
			get { return _cnDeleted; }
			set { _cnDeleted = value; }
		}
		public virtual long? cnDeletedBy {
			get { return _cnDeletedBy; }
			set { _cnDeletedBy = value; }
		}
		#endregion
        #region Override Methods
        public override string ToString() {
			// Reads through the virtual note property rather than the field, so a proxy override
			// is honoured. A null note throws NullReferenceException.
			return note.ToString();
		}
		#endregion
    }
}
