/*
 * Persistent link row that pairs a contact with a group by raw ids rather than object references,
 * with a validity flag and nullable added, modified and deleted audit fields.
 */
namespace belvitor.db.model {
    
    public class ContactToGroup {
		
    	/* Fields */
    	private long _cgID;
    	/// <summary>
    	/// Stored as plain longs, so loading a link never loads the contact or the group; each is 0
    	/// until it is assigned.
    	/// </summary>
    	private long _cgCoID;
    	private long _cgGrID;
    	/// <summary>
    	/// False marks the link as soft-deleted.
    	/// </summary>
    	private bool _cgValid;
    	private System.Nullable<System.DateTime> _cgAdded;
    	private System.Nullable<long> _cgAddedBy;
    	private System.Nullable<System.DateTime> _cgModified;
    	private System.Nullable<long> _cgModifiedBy;
    	private System.Nullable<System.DateTime> _cgDeleted;
    	private System.Nullable<long> _cgDeletedBy;
    	
    	/* Properties */
		public virtual long cgID { get { return _cgID; } set { _cgID = value; } }
		public virtual long cgCoID { get { return _cgCoID; } set { _cgCoID = value; } }
		public virtual long cgGrID { get { return _cgGrID; } set { _cgGrID = value; } }
		public virtual bool cgValid { get { return _cgValid; } set { _cgValid = value; } }
		public virtual System.Nullable<System.DateTime> cgAdded { get { return _cgAdded; } set { _cgAdded = value; } }
		public virtual System.Nullable<long> cgAddedBy { get { return _cgAddedBy; } set { _cgAddedBy = value; } }
		public virtual System.Nullable<System.DateTime> cgModified { get { return _cgModified; } set { _cgModified = value; } }
		public virtual System.Nullable<long> cgModifiedBy { get { return _cgModifiedBy; } set { _cgModifiedBy = value; } }
		public virtual System.Nullable<System.DateTime> cgDeleted { get { return _cgDeleted; } set { _cgDeleted = value; } }
		public virtual System.Nullable<long> cgDeletedBy { get { return _cgDeletedBy; } set { _cgDeletedBy = value; } }
		
    	/// <summary>
    	/// Prints the two ids; e.g. contact 5 and group 12 give "5&lt;-&gt;12".
    	/// </summary>
    	public override string ToString() {
    		return _cgCoID + "<->" + _cgGrID;
    	}
		
    }
    
}
