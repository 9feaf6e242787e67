/*
 * Holds one mapping between an import type, kept as a string, and a category kept only as its
 * numeric ID. It adds separate import and export flags, a free-form settings string, a validity
 * flag and nullable audit stamps. Properties are unchecked virtual get/set pairs, and ToString
 * joins the type and category ID into a short display text.
 */
namespace belvitor.db.model
{
	using System;

	public class ImportTypeToCategory
 	{
		#region Private Members
		
		// Primary Key 
		private long _itcID;
		/// <summary>
		/// A plain ID rather than an object reference, so no category object comes with this record
		/// and nothing here checks that the ID exists.
		/// </summary>
		private long _itcCatID;
		private bool _itcValid;
		private string _itcImportType;
		/// <summary>
		/// Import and export are independent flags, so one mapping may allow both, either or
		/// neither.
		/// </summary>
		private bool _itcImport;
		private bool _itcExport;
		private string _itcSettings;
		private System.Nullable< System.DateTime>  _itcAdded;
		private System.Nullable< long>  _itcAddedBy;
		private System.Nullable< System.DateTime>  _itcModified;
		private System.Nullable< long>  _itcModifiedBy;
		private System.Nullable< System.DateTime>  _itcDeleted;
		private System.Nullable< long>  _itcDeletedBy;
		
		#endregion //Private Members
		
		#region Public Properties
		
		/// <summary>
		/// Primary Key 
		/// </summary>
		public virtual long itcID
		{
			get {return _itcID; }
			set {_itcID = value;}
		}
		public virtual long itcCatID
		{
			get {return _itcCatID; }
			set {_itcCatID = value;}
		}
		public virtual bool itcValid
		{
			get {return _itcValid; }
			set {_itcValid = value;}
		}
		public virtual string itcImportType
		{
			get {return _itcImportType; }
			set {_itcImportType = value;}
		}
		public virtual bool itcImport
		{
			get {return _itcImport; }
			set {_itcImport = value;}
		}
		public virtual bool itcExport
		{
			get {return _itcExport; }
			set {_itcExport = value;}
		}
		public virtual string itcSettings
		{
			get {return _itcSettings; }
			set {_itcSettings = value;}
		}
		public virtual System.Nullable<System.DateTime> itcAdded
		{
			get {return _itcAdded; }
			set {_itcAdded = value;}
		}
		public virtual System.Nullable<long> itcAddedBy
		{
			get {return _itcAddedBy; }
			set {_itcAddedBy = value;}
		}
		public virtual System.Nullable<System.DateTime> itcModified
		{
			get {return _itcModified; }
			set {_itcModified = value;}
		}
		public virtual System.Nullable<long> itcModifiedBy
		{
			get {return _itcModifiedBy; }
			set {_itcModifiedBy = value;}
		}
		public virtual System.Nullable<System.DateTime> itcDeleted
		{
			get {return _itcDeleted; }
			set {_itcDeleted = value;}
		}
		public virtual System.Nullable<long> itcDeletedBy
		{
			get {return _itcDeletedBy; }
			set {_itcDeletedBy = value;}
		}

		#endregion //Public Properties
	
		#region Object methods
		public override string ToString() 
		{
			// For type "csv" and category 7 this yields "csv <-> Cat.ID 7"; a null type becomes an
			// empty string under concatenation, giving " <-> Cat.ID 7".
			return _itcImportType+" <-> Cat.ID "+_itcCatID;
		}
		#endregion
		
	}
}
