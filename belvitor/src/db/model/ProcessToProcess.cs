/*
 * Entity linking two processes by raw ids, ppPr1ID and ppPr2ID, with a valid flag and nullable
 * audit stamps for adding, modifying and deleting. It holds ids only, so reaching either Process
 * means looking it up by id. It has no Equals override, so links compare by reference.
 */
namespace belvitor.db.model
{
	using System;
	
	public class ProcessToProcess
	{
		private long _ppID;
		
		/// <summary>
		/// The class puts no rule on which id goes first, and ToString prints the pair with a
		/// two-way arrow.
		/// </summary>
		private long _ppPr1ID;
		
		private long _ppPr2ID;
		
		/// <summary>
		/// ppValid false marks a link for DeletedDAO queries with prefix "pp".
		/// </summary>
		private bool _ppValid;
		
		private Nullable<System.DateTime> _ppAdded;
		
		private Nullable<long> _ppAddedBy;
		
		private Nullable<System.DateTime> _ppModified;
		
		private Nullable<long> _ppModifiedBy;
		
		private Nullable<System.DateTime> _ppDeleted;
		
		private Nullable<long> _ppDeletedBy;
		
		public virtual long ppID
		{
			get
			{
				return this._ppID;
			}
			set
			{
				this._ppID = value;
			}
		}
		
		public virtual long ppPr1ID
		{
			get
			{
				return this._ppPr1ID;
			}
			set
			{
				this._ppPr1ID = value;
			}
		}
		
		public virtual long ppPr2ID
		{
			get
			{
				return this._ppPr2ID;
			}
			set
			{
				this._ppPr2ID = value;
			}
		}
		
		public virtual bool ppValid
		{
			get
			{
				return this._ppValid;
			}
			set
			{
				this._ppValid = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ppAdded
		{
			get
			{
				return this._ppAdded;
			}
			set
			{
				this._ppAdded = value;
			}
		}
		
		public virtual Nullable<long> ppAddedBy
		{
			get
			{
				return this._ppAddedBy;
			}
			set
			{
				this._ppAddedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ppModified
		{
			get
			{
				return this._ppModified;
			}
			set
			{
				this._ppModified = value;
			}
		}
		
		public virtual Nullable<long> ppModifiedBy
		{
			get
			{
				return this._ppModifiedBy;
			}
			set
			{
				this._ppModifiedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> ppDeleted
		{
			get
			{
				return this._ppDeleted;
			}
			set
			{
				this._ppDeleted = value;
			}
		}
		
		public virtual Nullable<long> ppDeletedBy
		{
			get
			{
				return this._ppDeletedBy;
			}
			set
			{
				this._ppDeletedBy = value;
			}
		}
		
		public override string ToString()
		{
			// Shows both ids around "<->", for example 12<->34.
			return (this._ppPr1ID.ToString() + ("<->" + this._ppPr2ID.ToString()));
		}
	}
}
