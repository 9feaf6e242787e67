/*
 * Holds one link between a workflow and a document, with a validity flag and nullable audit
 * stamps, each pairing a time with a user ID. The virtual properties only read or write their
 * backing fields. The display text is the linked document's own.
 */
using System;

namespace belvitor.db.model
{
   public class WorkflowDocument
   {
	    private long _wdID;
	    private Workflow _workflow;
	    private Document _document;
	    private bool _wdValid;
	    /// <summary>
	    /// Each nullable stamp stays null until set. wdAdded and wdAddedBy, wdModified and
	    /// wdModifiedBy, and wdDeleted and wdDeletedBy are separate fields, so one of a pair may be
	    /// present without the other.
	    /// </summary>
	    private DateTime? _wdAdded;
	    private long? _wdAddedBy;
	    private DateTime? _wdModified;
	    private long? _wdModifiedBy;
	    private DateTime? _wdDeleted;
	    private long? _wdDeletedBy;


	    public  virtual long wdID
	    {
		    get
		    {
			    return _wdID;
		    }
		    set
		    {
			    _wdID = value;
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

	    public  virtual Document document
	    {
		    get
		    {
			    return _document;
		    }
		    set
		    {
			    _document = value;
		    }
	    }

	    public  virtual bool wdValid
	    {
		    get
		    {
			    return _wdValid;
		    }
		    set
		    {
			    _wdValid = value;
		    }
	    }

	    public  virtual DateTime? wdAdded
	    {
		    get
		    {
			    return _wdAdded;
		    }
		    set
		    {
			    _wdAdded = value;
		    }
	    }

	    public  virtual long? wdAddedBy
	    {
		    get
		    {
			    return _wdAddedBy;
		    }
		    set
		    {
			    _wdAddedBy = value;
		    }
	    }

	    public  virtual DateTime? wdModified
	    {
		    get
		    {
			    return _wdModified;
		    }
		    set
		    {
			    _wdModified = value;
		    }
	    }

	    public  virtual long? wdModifiedBy
	    {
		    get
		    {
			    return _wdModifiedBy;
		    }
		    set
		    {
			    _wdModifiedBy = value;
		    }
	    }

	    public  virtual DateTime? wdDeleted
	    {
		    get
		    {
			    return _wdDeleted;
		    }
		    set
		    {
			    _wdDeleted = value;
		    }
	    }

	    public  virtual long? wdDeletedBy
	    {
		    get
		    {
			    return _wdDeletedBy;
		    }
		    set
		    {
			    _wdDeletedBy = value;
		    }
	    }

        /// <summary>
        /// Throws NullReferenceException when no document is linked, since the field is read
        /// without a check.
        /// </summary>
        public override string ToString()
        {
            return _document.ToString();
        }

   }
}
