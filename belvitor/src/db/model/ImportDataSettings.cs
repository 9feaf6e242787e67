/*
 * A serializable record of a named import setup. It holds a name, a type string, a long category
 * ID, an int import-as value and a settings string, plus a validity flag and added, modified and
 * deleted stamps. Properties are plain getters and setters over private fields, and ToString shows
 * the import name.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for ImportDataSettings.
	/// </summary>
	[Serializable]
	public class ImportDataSettings {
		#region Private Fields
		private long _idsID;
		private string _idsImportName;
		private string _idsImportType;
		private long _idsCatID;
		private int _idsImportAs;
		/// <summary>
		/// Held as one opaque string; this class neither parses nor checks its contents.
		/// </summary>
		private string _idsSettings;
		private bool _idsValid;
		/// <summary>
		/// Stamp times and user IDs are nullable and stay null until a caller sets them.
		/// </summary>
		private DateTime? _idsAdded;
		private long? _idsAddedBy;
		private DateTime? _idsModified;
		private long? _idsModifiedBy;
		private DateTime? _idsDeleted;
		private long? _idsDeletedBy;
		#endregion
		#region Public Properties
		public virtual long idsID {
			get { return _idsID; }
			set { _idsID = value; }
		}
		public virtual string idsImportName {
			get { return _idsImportName; }
			set { _idsImportName = value; }
		}
		public virtual string idsImportType {
			get { return _idsImportType; }
			set { _idsImportType = value; }
		}
		public virtual long idsCatID {
			get { return _idsCatID; }
			set { _idsCatID = value; }
		}
		public virtual int idsImportAs {
			get { return _idsImportAs; }
			set { _idsImportAs = value; }
		}
		public virtual string idsSettings {
			get { return _idsSettings; }
			set { _idsSettings = value; }
		}
		public virtual bool idsValid {
			get { return _idsValid; }
			set { _idsValid = value; }
		}
		public virtual DateTime? idsAdded {
			get { return _idsAdded; }
			set { _idsAdded = value; }
		}
		public virtual long? idsAddedBy {
			get { return _idsAddedBy; }
			set { _idsAddedBy = value; }
		}
		public virtual DateTime? idsModified {
			get { return _idsModified; }
			set { _idsModified = value; }
		}
		public virtual long? idsModifiedBy {
			get { return _idsModifiedBy; }
			set { _idsModifiedBy = value; }
		}
		public virtual DateTime? idsDeleted {
			get { return _idsDeleted; }
			set { _idsDeleted = value; }
		}
		public virtual long? idsDeletedBy {
			get { return _idsDeletedBy; }
			set { _idsDeletedBy = value; }
		}
		#endregion
		#region Override Methods
		/// <summary>
		/// Returns the stored name with no fallback, so the text is whatever idsImportName holds,
		/// null included.
		/// </summary>
		public override string ToString() {
			return _idsImportName;
		}
		#endregion
	}
}
