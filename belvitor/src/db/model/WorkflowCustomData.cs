/*
 * Holds one link between a workflow and a custom data entry, with a validity flag and nullable
 * audit stamps for when and by whom it was added, modified and deleted. The virtual properties
 * only read or write their backing fields. The display text is taken from the linked custom data.
 */
using System;

namespace belvitor.db.model
{
   public class WorkflowCustomData
   {
	    private long _wcdID;
	    private Workflow _workflow;
	    private CustomData _customData;
	    /// <summary>
	    /// A plain bool, so unlike the audit stamps it cannot be null, and it is false on a new
	    /// instance.
	    /// </summary>
	    private bool _wcdValid;
	    private DateTime? _wcdAdded;
	    private long? _wcdAddedBy;
	    private DateTime? _wcdModified;
	    private long? _wcdModifiedBy;
	    private DateTime? _wcdDeleted;
	    private long? _wcdDeletedBy;


	    public  virtual long wcdID
	    {
		    get
		    {
			    return _wcdID;
		    }
		    set
		    {
			    _wcdID = value;
		    }
	    }

	    public  virtual Workflow workflow
	    {
		    get
		    {
			    return _workflow;
		    }
		    set
		    {
			    _workflow = value;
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

	    public  virtual bool wcdValid
	    {
		    get
		    {
			    return _wcdValid;
		    }
		    set
		    {
			    _wcdValid = value;
		    }
	    }

	    public  virtual DateTime? wcdAdded
	    {
		    get
		    {
			    return _wcdAdded;
		    }
		    set
		    {
			    _wcdAdded = value;
		    }
	    }

	    public  virtual long? wcdAddedBy
	    {
		    get
		    {
			    return _wcdAddedBy;
		    }
		    set
		    {
			    _wcdAddedBy = value;
		    }
	    }

	    public  virtual DateTime? wcdModified
	    {
		    get
		    {
			    return _wcdModified;
		    }
		    set
		    {
			    _wcdModified = value;
		    }
	    }

	    public  virtual long? wcdModifiedBy
	    {
		    get
		    {
			    return _wcdModifiedBy;
		    }
		    set
		    {
			    _wcdModifiedBy = value;
		    }
	    }

	    public  virtual DateTime? wcdDeleted
	    {
		    get
		    {
			    return _wcdDeleted;
		    }
		    set
		    {
			    _wcdDeleted = value;
		    }
	    }

	    public  virtual long? wcdDeletedBy
	    {
		    get
		    {
			    return _wcdDeletedBy;
		    }
		    set
		    {
			    _wcdDeletedBy = value;
		    }
	    }

        /// <summary>
        /// Uses the backing field directly, so overriding customData does not change this text. It
        /// throws NullReferenceException when no custom data is set.
        /// </summary>
        public override string ToString()
        {
            return _customData.ToString();
        }

   }
}
