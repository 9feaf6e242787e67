/*
 * A serializable record that links a DocumentCategory to a CustomData object. It carries a
 * validity flag and added, modified and deleted stamps, each a nullable time paired with a
 * nullable user ID. Every property reads and writes its backing field with no checks, and ToString
 * shows the linked custom data.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for DocumentCategoryCustomData.
	/// </summary>
	[Serializable]
	public class DocumentCategoryCustomData {
		#region Private Fields
		private long _dccdID;
		private DocumentCategory _documentCategory;
		private CustomData _customData;
		private bool _dccdValid;
		/// <summary>
		/// Each stamp time and user ID stays null until a caller sets it; this class fills none of
		/// them itself.
		/// </summary>
		private DateTime? _dccdAdded;
		private long? _dccdAddedBy;
		private DateTime? _dccdModified;
		private long? _dccdModifiedBy;
		private DateTime? _dccdDeleted;
		private long? _dccdDeletedBy;
		#endregion
		#region Public Properties
		public virtual long dccdID {
			get { return _dccdID; }
			set { _dccdID = value; }
		}
		public virtual DocumentCategory documentCategory {
			get { return _documentCategory; }
			set { _documentCategory = value; }
		}
		public virtual CustomData customData {
			get { return _customData; }
			set { _customData = value; }
		}
		public virtual bool dccdValid {
			get { return _dccdValid; }
			set { _dccdValid = value; }
		}
		public virtual DateTime? dccdAdded {
			get { return _dccdAdded; }
			set { _dccdAdded = value; }
		}
		public virtual long? dccdAddedBy {
			get { return _dccdAddedBy; }
			set { _dccdAddedBy = value; }
		}
		public virtual DateTime? dccdModified {
			get { return _dccdModified; }
			set { _dccdModified = value; }
		}
		public virtual long? dccdModifiedBy {
			get { return _dccdModifiedBy; }
			set { _dccdModifiedBy = value; }
		}
		public virtual DateTime? dccdDeleted {
			get { return _dccdDeleted; }
			set { _dccdDeleted = value; }
		}
		public virtual long? dccdDeletedBy {
			get { return _dccdDeletedBy; }
			set { _dccdDeletedBy = value; }
		}
		#endregion
		#region Override Methods
		/// <summary>
		/// Falls back to an empty string when no CustomData is linked, so a missing link never
		/// throws here.
		/// </summary>
		public override string ToString() {
			return (_customData != null ? _customData.ToString() : String.Empty);
		}
		#endregion
	}
}
