/*
 * A serializable record pairing a long uhUsID with an IP string, plus a validity flag and added,
 * modified and deleted stamps held as nullable times and user IDs. Each property reads or writes
 * its private field directly, and ToString shows the IP.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for UserHost.
	/// </summary>
	[Serializable]
	public class UserHost {
		#region Private Fields
		private long _uhID;
		private long _uhUsID;
		/// <summary>
		/// Kept as free text; nothing here checks that it holds a well-formed address.
		/// </summary>
		private string _uhIP;
		private bool _uhValid;
		private DateTime? _uhAdded;
		private long? _uhAddedBy;
		private DateTime? _uhModified;
		private long? _uhModifiedBy;
		private DateTime? _uhDeleted;
		private long? _uhDeletedBy;
		#endregion
		#region Public Properties
		public virtual long uhID {
			get { return _uhID; }
			set { _uhID = value; }
		}
		public virtual long uhUsID {
			get { return _uhUsID; }
			set { _uhUsID = value; }
		}
		public virtual string uhIP {
			get { return _uhIP; }
			set { _uhIP = value; }
		}
		public virtual bool uhValid {
			get { return _uhValid; }
			set { _uhValid = value; }
		}
		public virtual DateTime? uhAdded {
			get { return _uhAdded; }
			set { _uhAdded = value; }
		}
		public virtual long? uhAddedBy {
			get { return _uhAddedBy; }
			set { _uhAddedBy = value; }
		}
		public virtual DateTime? uhModified {
			get { return _uhModified; }
			set { _uhModified = value; }
		}
		public virtual long? uhModifiedBy {
			get { return _uhModifiedBy; }
			set { _uhModifiedBy = value; }
		}
		public virtual DateTime? uhDeleted {
			get { return _uhDeleted; }
			set { _uhDeleted = value; }
		}
		public virtual long? uhDeletedBy {
			get { return _uhDeletedBy; }
			set { _uhDeletedBy = value; }
		}
		#endregion
		#region Override Methods
		/// <summary>
		/// The IP string alone is the text form, so two records with the same IP print alike.
		/// </summary>
		public override string ToString() {
			return _uhIP;
		}
		#endregion
	}
}
