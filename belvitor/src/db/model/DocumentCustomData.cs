/*
 * Entity joining a Document to a CustomData value together with the DocumentCategoryCustomData
 * entry it belongs to, plus a valid flag and nullable audit stamps for adding, modifying and
 * deleting. It has no Equals override, so two instances for the same dcdID compare by reference.
 * ToString shows only the custom data value.
 */
namespace belvitor.db.model
{
	using System;
	
	public class DocumentCustomData
	{
		private long _dcdID;
		
		private belvitor.db.model.Document _document;
		
		/// <summary>
		/// Holds the category-level entry beside the value, so both sides can be reached from one
		/// row.
		/// </summary>
		private belvitor.db.model.DocumentCategoryCustomData _documentCategoryCustomData;
		
		private belvitor.db.model.CustomData _customData;
		
		/// <summary>
		/// dcdValid false marks a row for DeletedDAO queries with prefix "dcd".
		/// </summary>
		private bool _dcdValid;
		
		/// <summary>
		/// Each audit stamp pairs a nullable time with a nullable user id; null means the action
		/// has not happened or was not recorded.
		/// </summary>
		private Nullable<System.DateTime> _dcdAdded;
		
		private Nullable<long> _dcdAddedBy;
		
		private Nullable<System.DateTime> _dcdModified;
		
		private Nullable<long> _dcdModifiedBy;
		
		private Nullable<System.DateTime> _dcdDeleted;
		
		private Nullable<long> _dcdDeletedBy;
		
		public virtual long dcdID
		{
			get
			{
				return this._dcdID;
			}
			set
			{
				this._dcdID = value;
			}
		}
		
		public virtual belvitor.db.model.Document document
		{
			get
			{
				return this._document;
			}
			set
			{
				this._document = value;
			}
		}
		
		public virtual belvitor.db.model.DocumentCategoryCustomData documentCategoryCustomData
		{
			get
			{
				return this._documentCategoryCustomData;
			}
			set
			{
				this._documentCategoryCustomData = value;
			}
		}
		
		public virtual belvitor.db.model.CustomData customData
		{
			get
			{
				return this._customData;
			}
			set
			{
				this._customData = value;
			}
		}
		
		public virtual bool dcdValid
		{
			get
			{
				return this._dcdValid;
			}
			set
			{
				this._dcdValid = value;
			}
		}
		
		public virtual Nullable<System.DateTime> dcdAdded
		{
			get
			{
				return this._dcdAdded;
			}
			set
			{
				this._dcdAdded = value;
			}
		}
		
		public virtual Nullable<long> dcdAddedBy
		{
			get
			{
				return this._dcdAddedBy;
			}
			set
			{
				this._dcdAddedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> dcdModified
		{
			get
			{
				return this._dcdModified;
			}
			set
			{
				this._dcdModified = value;
			}
		}
		
		public virtual Nullable<long> dcdModifiedBy
		{
			get
			{
				return this._dcdModifiedBy;
			}
			set
			{
				this._dcdModifiedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> dcdDeleted
		{
			get
			{
				return this._dcdDeleted;
			}
			set
			{
				this._dcdDeleted = value;
			}
		}
		
		public virtual Nullable<long> dcdDeletedBy
		{
			get
			{
				return this._dcdDeletedBy;
			}
			set
			{
				this._dcdDeletedBy = value;
			}
		}
		
		public override string ToString()
		{
			// Needs customData to be set; with null it throws NullReferenceException, so display
			// code must not call it on a half-built instance.
			return this._customData.ToString();
		}
	}
}
