/*
 * Stores one saved export configuration: a name, an export type, a category ID, an integer export
 * mode and a free-form settings string. It also keeps a validity flag and nullable timestamps and
 * user IDs for when the record was added, modified and deleted. All properties are virtual and
 * only get or set their backing fields.
 */
namespace belvitor.db.model
{
	/// <summary>
	/// ExportDataSettings mapped to ExportDataSettings ...
	/// </summary>
	public class ExportDataSettings 
	{
		private long _edsID;
		private bool _edsValid;

		private string _edsExportName;
		private string _edsExportType;

		/// <summary>
		/// The category is kept as a bare ID, not as a Category reference like the one
		/// CategoryContact holds, so nothing here loads or checks it.
		/// </summary>
		private long _edsCatID;

		private int _edsExportAs;

		/// <summary>
		/// Kept as one opaque string; nothing in this class parses or validates it.
		/// </summary>
		private string _edsSettings;

		private System.Nullable<System.DateTime> _edsAdded;
		private System.Nullable<long> _edsAddedBy;
		private System.Nullable<System.DateTime> _edsModified;
		private System.Nullable<long> _edsModifiedBy;
		private System.Nullable<System.DateTime> _edsDeleted;
		private System.Nullable<long> _edsDeletedBy;

		public virtual long edsID
		{
			get
			{
				return _edsID;
			}
			set
			{
				_edsID = value;
			}
		}
	
		public virtual bool edsValid
		{
			get
			{
				return _edsValid;
			}
			set
			{
				_edsValid = value;
			}
		}

		public virtual string edsExportName
		{
			get
			{
				return (_edsExportName);
			}
			set
			{
				_edsExportName = value;
			}
		}

		public virtual string edsExportType
		{
			get
			{
				return (_edsExportType);
			}
			set
			{
				_edsExportType = value;
			}
		}

		public virtual long edsCatID
		{
			get
			{
				return (_edsCatID);
			}
			set
			{
				_edsCatID = value;
			}
		}

		public virtual int edsExportAs
		{
			get
			{
				return (_edsExportAs);
			}
			set
			{
				_edsExportAs = value;
			}
		}

		public virtual string edsSettings
		{
			get
			{
				return (_edsSettings);
			}
			set
			{
				_edsSettings = value;
			}
		}

		public virtual System.Nullable<System.DateTime> edsAdded
		{
			get
			{
				return _edsAdded;
			}
			set
			{
				_edsAdded = value;
			}
		}

		public virtual System.Nullable<long> edsAddedBy
		{
			get
			{
				return _edsAddedBy;
			}
			set
			{
				_edsAddedBy = value;
			}
		}

		public virtual System.Nullable<System.DateTime> edsModified
		{
			get
			{
				return _edsModified;
			}
			set
			{
				_edsModified = value;
			}
		}

		public virtual System.Nullable<long> edsModifiedBy
		{
			get
			{
				return _edsModifiedBy;
			}
			set
			{
				_edsModifiedBy = value;
			}
		}

		public virtual System.Nullable<System.DateTime> edsDeleted
		{
			get
			{
				return _edsDeleted;
			}
			set
			{
				_edsDeleted = value;
			}
		}

		public virtual System.Nullable<long> edsDeletedBy
		{
			get
			{
				return _edsDeletedBy;
			}
			set
			{
				_edsDeletedBy = value;
			}
		}

		/// <summary>
		/// Returns the export name as stored, which is null until a name has been set.
		/// </summary>
		public override string ToString()
		{
			return _edsExportName;
		}
	}
}
