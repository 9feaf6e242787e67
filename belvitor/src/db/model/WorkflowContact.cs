/*
 * An NHibernate entity that links one Workflow to one Contact. It has a validity flag and nullable
 * added, modified and deleted times, each paired with a user ID. All properties are virtual so
 * NHibernate can override them in its lazy-loading proxies.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for WorkflowContact.
	/// </summary>
	public class WorkflowContact {
		#region Private Fields
		private long _wcID;
		private Workflow _workflow;
		private Contact _contact;
		private bool _wcValid;
		/// <summary>
		/// The audit stamps are nullable, so a link can exist with no time or user recorded for any
		/// stage.
		/// </summary>
		private DateTime? _wcAdded;
		private long? _wcAddedBy;
		private DateTime? _wcModified;
		private long? _wcModifiedBy;
		private DateTime? _wcDeleted;
		private long? _wcDeletedBy;
		#endregion
        #region Public Properties
        public virtual long wcID {
			get { return _wcID; }
			set { _wcID = value; }
		}
		public virtual Workflow workflow {
			get { return _workflow; }
			set { _workflow = value; }
		}
		public virtual Contact contact {
			get { return _contact; }
			set { _contact = value; }
		}
		public virtual bool wcValid {
			get { return _wcValid; }
			set { _wcValid = value; }
		}
		public virtual DateTime? wcAdded {
			get { return _wcAdded; }
			set { _wcAdded = value; }
		}
		public virtual long? wcAddedBy {
			get { return _wcAddedBy; }
			set { _wcAddedBy = value; }
		}
		public virtual DateTime? wcModified {
			get { return _wcModified; }
			set { _wcModified = value; }
		}
		public virtual long? wcModifiedBy {
			get { return _wcModifiedBy; }
			set { _wcModifiedBy = value; }
		}
		public virtual DateTime? wcDeleted {
			get { return _wcDeleted; }
			set { _wcDeleted = value; }
		}
		public virtual long? wcDeletedBy {
			get { return _wcDeletedBy; }
			set { _wcDeletedBy = value; }
		}
		#endregion
        #region Override Methods
        public override string ToString() {
			// Shows the linked contact's text, so calling it while _contact is null throws
			// NullReferenceException.
			return _contact.ToString();
		}
        #endregion
    }
}
