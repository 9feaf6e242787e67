/*
 * Holds one link between a Category and a Contact, with a validity flag and nullable added,
 * modified and deleted timestamps, each paired with the ID of the user who made that change. Every
 * member is a virtual property that only reads or writes its own backing field, with no checks or
 * side effects.
 */
namespace belvitor.db.model
{
	public class CategoryContact
	{
		private long _ccID;
		private Category _category;
		private Contact _contact;
		private bool _ccValid;

		private System.Nullable<System.DateTime> _ccAdded;
		private System.Nullable<long> _ccAddedBy;
		private System.Nullable<System.DateTime> _ccModified;
		private System.Nullable<long> _ccModifiedBy;
		private System.Nullable<System.DateTime> _ccDeleted;
		private System.Nullable<long> _ccDeletedBy;

		public virtual long ccID
		{
			get
			{
				return _ccID;
			}
			set
			{
				_ccID = value;
			}
		}
	
		public virtual Category category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}

		public virtual Contact contact
		{
			get
			{
				return _contact;
			}
			set
			{
				_contact = value;
			}
		}

		public virtual bool ccValid
		{
			get
			{
				return _ccValid;
			}
			set
			{
				_ccValid = value;
			}
		}

		public virtual System.Nullable<System.DateTime> ccAdded
		{
			get
			{
				return _ccAdded;
			}
			set
			{
				_ccAdded = value;
			}
		}

		public virtual System.Nullable<long> ccAddedBy
		{
			get
			{
				return _ccAddedBy;
			}
			set
			{
				_ccAddedBy = value;
			}
		}

		public virtual System.Nullable<System.DateTime> ccModified
		{
			get
			{
				return _ccModified;
			}
			set
			{
				_ccModified = value;
			}
		}

		public virtual System.Nullable<long> ccModifiedBy
		{
			get
			{
				return _ccModifiedBy;
			}
			set
			{
				_ccModifiedBy = value;
			}
		}

		public virtual System.Nullable<System.DateTime> ccDeleted
		{
			get
			{
				return _ccDeleted;
			}
			set
			{
				_ccDeleted = value;
			}
		}

		public virtual System.Nullable<long> ccDeletedBy
		{
			get
			{
				return _ccDeletedBy;
			}
			set
			{
				_ccDeletedBy = value;
			}
		}

		/// <summary>
		/// The link is displayed as its contact, so contact must be set before this is called,
		/// otherwise the call fails with a null reference.
		/// </summary>
		public override string ToString()
		{
			return _contact.ToString();
		}
	}
}
