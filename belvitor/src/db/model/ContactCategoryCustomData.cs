/*
 * Holds one link between a contact category and a custom data entry, with a validity flag and
 * audit stamps for when and by whom it was added, modified and deleted. Each field has a virtual
 * property that only reads or writes its backing field, with no checks. The display text comes
 * from the linked custom data.
 */
using System;

namespace belvitor.db.model
{
   public class ContactCategoryCustomData
   {
	    private long _cccdID;
	    private ContactCategory _contactCategory;
	    private CustomData _customData;
	    private bool _cccdValid;
	    /// <summary>
	    /// The audit stamps are nullable and stay null until set. Each time is paired with the user
	    /// ID field that follows it, but the two are set separately.
	    /// </summary>
	    private DateTime? _cccdAdded;
	    private long? _cccdAddedBy;
	    private DateTime? _cccdModified;
	    private long? _cccdModifiedBy;
	    private DateTime? _cccdDeleted;
	    private long? _cccdDeletedBy;


	    public  virtual long cccdID
	    {
		    get
		    {
			    return _cccdID;
		    }
		    set
		    {
			    _cccdID = value;
		    }
	    }

	    public  virtual ContactCategory contactCategory
	    {
		    get
		    {
			    return _contactCategory;
		    }
		    set
		    {
			    _contactCategory = value;
		    }
	    }

	    public  virtual CustomData customData
	    {
		    get
		    {
			    return _customData;
		    }
		    set
		    {
			    _customData = value;
		    }
	    }

	    public  virtual bool cccdValid
	    {
		    get
		    {
			    return _cccdValid;
		    }
		    set
		    {
			    _cccdValid = value;
		    }
	    }

	    public  virtual DateTime? cccdAdded
	    {
		    get
		    {
			    return _cccdAdded;
		    }
		    set
		    {
			    _cccdAdded = value;
		    }
	    }

	    public  virtual long? cccdAddedBy
	    {
		    get
		    {
			    return _cccdAddedBy;
		    }
		    set
		    {
			    _cccdAddedBy = value;
		    }
	    }

	    public  virtual DateTime? cccdModified
	    {
		    get
		    {
			    return _cccdModified;
		    }
		    set
		    {
			    _cccdModified = value;
		    }
	    }

	    public  virtual long? cccdModifiedBy
	    {
		    get
		    {
			    return _cccdModifiedBy;
		    }
		    set
		    {
			    _cccdModifiedBy = value;
		    }
	    }

	    public  virtual DateTime? cccdDeleted
	    {
		    get
		    {
			    return _cccdDeleted;
		    }
		    set
		    {
			    _cccdDeleted = value;
		    }
	    }

	    public  virtual long? cccdDeletedBy
	    {
		    get
		    {
			    return _cccdDeletedBy;
		    }
		    set
		    {
			    _cccdDeletedBy = value;
		    }
	    }

        /// <summary>
        /// Reads the backing field rather than the customData property, so it throws
        /// NullReferenceException when no custom data is linked.
        /// </summary>
        public override string ToString()
        {
            return _customData.ToString();
        }

   }
}
