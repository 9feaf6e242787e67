/*
 * Serializable entity for a named contact category with a valid flag and added, modified and
 * deleted audit stamps, each a nullable date plus a nullable user id. Identity is ccID: Equals and
 * GetHashCode both use it, and ToString shows the category name.
 */
namespace belvitor.db.model
{
	using System;
	
	[System.SerializableAttribute()]
	public class ContactCategory
	{
		private long _ccID;
		
		/// <summary>
		/// ccValid false marks a row that DeletedDAO queries with prefix "cc" would return.
		/// </summary>
		private bool _ccValid;
		
		private string _ccCategory;
		
		private Nullable<System.DateTime> _ccAdded;
		
		private Nullable<long> _ccAddedBy;
		
		private Nullable<System.DateTime> _ccModified;
		
		private Nullable<long> _ccModifiedBy;
		
		private Nullable<System.DateTime> _ccDeleted;
		
		private Nullable<long> _ccDeletedBy;
		
		public virtual long ccID
		{
			get
			{
				return this._ccID;
			}
			set
			{
				this._ccID = value;
			}
		}
		
		public virtual bool ccValid
		{
			get
			{
				return this._ccValid;
			}
			set
			{
				this._ccValid = value;
			}
		}
		
		public virtual string ccCategory
		{
			get
			{
				return this._ccCategory;
			}
			set
			{
				this._ccCategory = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ccAdded
		{
			get
			{
				return this._ccAdded;
			}
			set
			{
				this._ccAdded = value;
			}
		}
		
		public virtual Nullable<long> ccAddedBy
		{
			get
			{
				return this._ccAddedBy;
			}
			set
			{
				this._ccAddedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ccModified
		{
			get
			{
				return this._ccModified;
			}
			set
			{
				this._ccModified = value;
			}
		}
		
		public virtual Nullable<long> ccModifiedBy
		{
			get
			{
				return this._ccModifiedBy;
			}
			set
			{
				this._ccModifiedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ccDeleted
		{
			get
			{
				return this._ccDeleted;
			}
			set
			{
				this._ccDeleted = value;
			}
		}
		
		public virtual Nullable<long> ccDeletedBy
		{
			get
			{
				return this._ccDeletedBy;
			}
			set
			{
				this._ccDeletedBy = value;
			}
		}
		
		public override string ToString()
		{
			// Returns null when no name is set.
			return this._ccCategory;
		}
		
		public override bool Equals(object obj)
		{
			// Any two ContactCategory objects with the same ccID are equal, so two unsaved ones
			// both holding the default 0 also compare equal; other objects fall back to reference
			// equality.
			if ((obj is ContactCategory))
			{
				return (this.ccID == ((ContactCategory)(obj)).ccID);
			}
			return base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			// Keyed on ccID so that it stays consistent with Equals.
			return this.ccID.GetHashCode();
		}
	}
}
