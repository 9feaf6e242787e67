/*
 * A serializable link record that joins a workflow ID and a group ID by their long keys. It also
 * holds a validity flag and nullable added, modified and deleted stamps. Properties are plain
 * accessors over private fields, and ToString prints the two keys.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for WorkflowToGroup.
	/// </summary>
	[Serializable]
	public class WorkflowToGroup {
		#region Private Fields
		private long _wgID;
		/// <summary>
		/// Both keys are bare longs rather than object references, so the record holds only the
		/// IDs, not the linked objects.
		/// </summary>
		private long _wgWfID;
		private long _wgGrID;
		private bool _wgValid;
		private DateTime? _wgAdded;
		private long? _wgAddedBy;
		private DateTime? _wgModified;
		private long? _wgModifiedBy;
		private DateTime? _wgDeleted;
		private long? _wgDeletedBy;
		#endregion
		#region Public Properties
		public virtual long wgID {
			get { return _wgID; }
			set { _wgID = value; }
		}
		public virtual long wgWfID {
			get { return _wgWfID; }
			set { _wgWfID = value; }
		}
		public virtual long wgGrID {
			get { return _wgGrID; }
			set { _wgGrID = value; }
		}
		public virtual bool wgValid {
			get { return _wgValid; }
			set { _wgValid = value; }
		}
		public virtual DateTime? wgAdded {
			get { return _wgAdded; }
			set { _wgAdded = value; }
		}
		public virtual long? wgAddedBy {
			get { return _wgAddedBy; }
			set { _wgAddedBy = value; }
		}
		public virtual DateTime? wgModified {
			get { return _wgModified; }
			set { _wgModified = value; }
		}
		public virtual long? wgModifiedBy {
			get { return _wgModifiedBy; }
			set { _wgModifiedBy = value; }
		}
		public virtual DateTime? wgDeleted {
			get { return _wgDeleted; }
			set { _wgDeleted = value; }
		}
		public virtual long? wgDeletedBy {
			get { return _wgDeletedBy; }
			set { _wgDeletedBy = value; }
		}
		#endregion
		#region Override Methods
		public override string ToString() {
			// Joins the two keys with "<->": workflow 5 and group 7 print as 5<->7.
			return _wgWfID + "<->" + _wgGrID;
		}
		#endregion
	}
}
