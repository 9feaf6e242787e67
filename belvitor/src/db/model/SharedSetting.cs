/*
 * Holds one shared setting: a name, a short value, an optional bulk value, a one-character type, a
 * validity flag and nullable audit stamps. The properties only read or write their backing fields.
 * Identity rests on ssID alone, since Equals and GetHashCode both use it, so the type can serve as
 * a hash key. CompareTo instead orders settings by their display text.
 */
using System;

namespace belvitor.db.model
{
    /// <summary>
    /// Workflow sharedSettings
    /// </summary>
    public class SharedSetting
   {
	    private long _ssID;
	    private bool _ssValid;
	    private string _ssSetting;
	    private string _ssValue;
	    /// <summary>
	    /// When not null, this value replaces ssValue in ToString and therefore in CompareTo.
	    /// </summary>
	    private string _ssBulkValue;
	    private char _ssType;
	    private DateTime? _ssAdded;
	    private long? _ssAddedBy;
	    private DateTime? _ssModified;
	    private long? _ssModifiedBy;
	    private DateTime? _ssDeleted;
	    private long? _ssDeletedBy;


	    public  virtual long ssID
	    {
		    get
		    {
			    return _ssID;
		    }
		    set
		    {
			    _ssID = value;
		    }
	    }

	    public  virtual bool ssValid
	    {
		    get
		    {
			    return _ssValid;
		    }
		    set
		    {
			    _ssValid = value;
		    }
	    }

	    public  virtual string ssSetting
	    {
		    get
		    {
			    return _ssSetting;
		    }
		    set
		    {
			    _ssSetting = value;
		    }
	    }

	    public  virtual string ssValue
	    {
		    get
		    {
			    return _ssValue;
		    }
		    set
		    {
			    _ssValue = value;
		    }
	    }

	    public  virtual string ssBulkValue
	    {
		    get
		    {
			    return _ssBulkValue;
		    }
		    set
		    {
			    _ssBulkValue = value;
		    }
	    }

	    public  virtual char ssType
	    {
		    get
		    {
			    return _ssType;
		    }
		    set
		    {
			    _ssType = value;
		    }
	    }

	    public  virtual DateTime? ssAdded
	    {
		    get
		    {
			    return _ssAdded;
		    }
		    set
		    {
			    _ssAdded = value;
		    }
	    }

	    public  virtual long? ssAddedBy
	    {
		    get
		    {
			    return _ssAddedBy;
		    }
		    set
		    {
			    _ssAddedBy = value;
		    }
	    }

	    public  virtual DateTime? ssModified
	    {
		    get
		    {
			    return _ssModified;
		    }
		    set
		    {
			    _ssModified = value;
		    }
	    }

	    public  virtual long? ssModifiedBy
	    {
		    get
		    {
			    return _ssModifiedBy;
		    }
		    set
		    {
			    _ssModifiedBy = value;
		    }
	    }

	    public  virtual DateTime? ssDeleted
	    {
		    get
		    {
			    return _ssDeleted;
		    }
		    set
		    {
			    _ssDeleted = value;
		    }
	    }

	    public  virtual long? ssDeletedBy
	    {
		    get
		    {
			    return _ssDeletedBy;
		    }
		    set
		    {
			    _ssDeletedBy = value;
		    }
	    }

        /// <summary>
        /// Yields name=value and prefers the bulk value. For ssSetting "Mode", ssValue "1" and
        /// ssBulkValue null, the text is "Mode=1". A null name gives text starting with "=".
        /// </summary>
        public override string ToString()
        {
            return ssSetting + "=" + ((ssBulkValue != null) ? ssBulkValue : ssValue);
        }
        /// <summary>
        /// Two unsaved settings that both still have ssID 0 count as equal. Any other object type
        /// falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SharedSetting)
                return this.ssID == ((SharedSetting)obj).ssID;

            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return ssID.GetHashCode();
        }
        /// <summary>
        /// Uses culture-sensitive string comparison of the display text, so it can disagree with
        /// Equals. A null other throws.
        /// </summary>
        public int CompareTo(SharedSetting other)
        {
            return ToString().CompareTo(other.ToString());
        }
    }
}
