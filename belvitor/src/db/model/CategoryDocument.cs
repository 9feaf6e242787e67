/*
 * Persistent link row that joins one Category to one Document, with a validity flag and audit
 * fields for when and by whom the link was added, modified and deleted. The properties are virtual
 * so NHibernate can proxy them.
 */
namespace belvitor.db.model {
    
    public class CategoryDocument {
		
    	/* Fields */
    	private long _cdID;
    	private Category _category;
    	private Document _document;
    	/// <summary>
    	/// False marks the link as soft-deleted; the cd-prefixed names follow the prefix +
    	/// "Valid"/"Deleted"/"DeletedBy" pattern that RepoBaseDAO sets by property name.
    	/// </summary>
    	private bool _cdValid;
    	private System.Nullable<System.DateTime> _cdAdded;
    	private System.Nullable<long> _cdAddedBy;
    	private System.Nullable<System.DateTime> _cdModified;
    	private System.Nullable<long> _cdModifiedBy;
    	private System.Nullable<System.DateTime> _cdDeleted;
    	private System.Nullable<long> _cdDeletedBy;
    	
    	/* Properties */
		public virtual long cdID { get { return _cdID; } set { _cdID = value; } }
		public virtual Category category { get { return _category; } set { _category = value; } }
		public virtual Document document { get { return _document; } set { _document = value; } }
		public virtual bool cdValid { get { return _cdValid; } set { _cdValid = value; } }
		public virtual System.Nullable<System.DateTime> cdAdded { get { return _cdAdded; } set { _cdAdded = value; } }
		public virtual System.Nullable<long> cdAddedBy { get { return _cdAddedBy; } set { _cdAddedBy = value; } }
		public virtual System.Nullable<System.DateTime> cdModified { get { return _cdModified; } set { _cdModified = value; } }
		public virtual System.Nullable<long> cdModifiedBy { get { return _cdModifiedBy; } set { _cdModifiedBy = value; } }
		public virtual System.Nullable<System.DateTime> cdDeleted { get { return _cdDeleted; } set { _cdDeleted = value; } }
		public virtual System.Nullable<long> cdDeletedBy { get { return _cdDeletedBy; } set { _cdDeletedBy = value; } }
		
    	/// <summary>
    	/// Shows the linked document's text, so document must be set, or this throws
    	/// NullReferenceException.
    	/// </summary>
    	public override string ToString() {
    		return _document.ToString();
    	}
		
    }
}
