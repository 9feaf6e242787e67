/*
 * An NHibernate entity that links one Process to one Note. It has a validity flag and nullable
 * added, modified and deleted times, each paired with a user ID. All properties are virtual so
 * NHibernate can override them in its lazy-loading proxies.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for ProcessNote.
	/// </summary>
	public class ProcessNote {
		#region Private Fields
		private long _pnID;
		private Process _process;
		private Note _note;
		private bool _pnValid;
		/// <summary>
		/// The audit stamps are nullable, so a link can exist with no time or user recorded for any
		/// stage.
		/// </summary>
		private DateTime? _pnAdded;
		private long? _pnAddedBy;
		private DateTime? _pnModified;
		private long? _pnModifiedBy;
		private DateTime? _pnDeleted;
		private long? _pnDeletedBy;
		#endregion
        #region Public Properties
        public virtual long pnID {
			get { return _pnID; }
			set { _pnID = value; }
		}
		public virtual Process process {
			get { return _process; }
			set { _process = value; }
		}
		public virtual Note note {
			get { return _note; }
			set { _note = value; }
		}
		public virtual bool pnValid {
			get { return _pnValid; }
			set { _pnValid = value; }
		}
		public virtual DateTime? pnAdded {
			get { return _pnAdded; }
			set { _pnAdded = value; }
		}
		public virtual long? pnAddedBy {
			get { return _pnAddedBy; }
			set { _pnAddedBy = value; }
		}
		public virtual DateTime? pnModified {
			get { return _pnModified; }
			set { _pnModified = value; }
		}
		public virtual long? pnModifiedBy {
			get { return _pnModifiedBy; }
			set { _pnModifiedBy = value; }
		}
		public virtual DateTime? pnDeleted {
			get { return _pnDeleted; }
			set { _pnDeleted = value; }
		}
		public virtual long? pnDeletedBy {
			get { return _pnDeletedBy; }
			set { _pnDeletedBy = value; }
		}
		#endregion
        #region Override Methods
        public override string ToString() {
			// Reads the _note field directly and shows the note's text. A null note throws
			// NullReferenceException.
			return _note.ToString();
		}
        #endregion
    }
}
