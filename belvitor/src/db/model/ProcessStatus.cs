/*
 * Holds one process status: a display text, an int state, a default flag, a validity flag and
 * nullable audit stamps. It is marked serializable. Identity rests on psID alone, so Equals and
 * GetHashCode agree and the type can serve as a key in hash-based collections.
 */
namespace belvitor.db.model
{
	using System;

	[Serializable]
	public class ProcessStatus
 	{
		#region Private Members
		
		// Primary Key 
		private long _psID;
		private bool _psValid;
		private string _psStatus;
		private int _psState;
		private bool _psDefault;
		private System.Nullable< System.DateTime>  _psAdded;
		private System.Nullable< long>  _psAddedBy;
		private System.Nullable< System.DateTime>  _psModified;
		private System.Nullable< long>  _psModifiedBy;
		private System.Nullable< System.DateTime>  _psDeleted;
		private System.Nullable< long>  _psDeletedBy;
		
		#endregion //Private Members
		
		#region Public Properties
		
		/// <summary>
		/// Primary Key 
		/// </summary>
		public virtual long psID
		{
			get {return _psID; }
			set {_psID = value;}
		}
		public virtual bool psValid
		{
			get {return _psValid; }
			set {_psValid = value;}
		}
		public virtual string psStatus
		{
			get {return _psStatus; }
			set {_psStatus = value;}
		}
		public virtual int psState
		{
			get {return _psState; }
			set {_psState = value;}
		}

		/// <summary>
		/// Unlike the other properties this one is not virtual, so a subclass cannot override it.
		/// </summary>
		public bool psDefault
		{
			get { return _psDefault; }
			set { _psDefault = value; }
		}
		public virtual System.Nullable<System.DateTime> psAdded
		{
			get {return _psAdded; }
			set {_psAdded = value;}
		}

		public virtual System.Nullable<long> psAddedBy
		{
			get {return _psAddedBy; }
			set {_psAddedBy = value;}
		}
		public virtual System.Nullable<System.DateTime> psModified
		{
			get {return _psModified; }
			set {_psModified = value;}
		}
		public virtual System.Nullable<long> psModifiedBy
		{
			get {return _psModifiedBy; }
			set {_psModifiedBy = value;}
		}
		public virtual System.Nullable<System.DateTime> psDeleted
		{
			get {return _psDeleted; }
			set {_psDeleted = value;}
		}
		public virtual System.Nullable<long> psDeletedBy
		{
			get {return _psDeletedBy; }
			set {_psDeletedBy = value;}
		}

		#endregion //Public Properties
	
		#region Object methods
		public override string ToString() 
		{
			return _psStatus;
		}

		public override bool Equals(object obj)
		{
			// Two statuses with the same psID are equal whatever their text, e.g. two new
			// instances that both still hold psID 0. Null or any other type falls to base.Equals,
			// which gives false for null.
			if(obj is ProcessStatus)
				return psID == ((ProcessStatus)obj).psID;
			else
				return base.Equals (obj);
		}
		public override int GetHashCode()
		{
		  	// Built from psID like Equals, so psID must not change while the object sits in a hash
		  	// set or serves as a dictionary key, or lookups will no longer find it.
		  	return psID.GetHashCode();
		}
		#endregion
		
	}
}
