/*
 * Records one change to a process. It stores which process (phPrID) and its optional parent and
 * root, an integer change type read as ProcChangeType, a sub-code, a description, when and by
 * which user id the change happened, an optional external type and id, and nullable audit stamps.
 * Fields are plain get/set pairs. The derived properties at the end turn them into display text by
 * looking up the user name in CacheDAO, the change type name in ProcHistoryUtils and a localized
 * joining word through LangUtils. phChangeTypeByUser depends on both other derived properties, so
 * all three lookups run each time it is read.
 */
using System;
using belvitor.db.dao;
using belvitor.gui.tools;

namespace belvitor.db.model
{
    /// <summary>
    /// ProcessHistory entity.
    /// </summary>
    public class ProcessHistory
    {
        #region Parameter

        #region phID

        /// <summary>
        /// phID, the primary key.
        /// </summary>
        private long _phID;
        
        public virtual long phID
        {
            get { return _phID; }
            set { _phID = value; }
        }
	
        #endregion

        #region phValid
        
        /// <summary>
        /// phValid
        /// </summary>
        private bool _phValid;

        public virtual bool phValid
        {
            get { return _phValid; }
            set { _phValid = value; }
        }
	
        #endregion

        #region phPrID

        /// <summary>
        /// phPrID, process ref.
        /// </summary>
        private long _phPrID;
        
        public virtual long phPrID
        {
            get { return _phPrID; }
            set { _phPrID = value; }
        }
	
        #endregion

        #region phPrParID
        
        /// <summary>
        /// phPrParID, parent process ref.
        /// </summary>
        private long? _phPrParID;

        public virtual long? phPrParID
        {
            get { return _phPrParID; }
            set { _phPrParID = value; }
        }
	
        #endregion
        
        #region phPrRootID
        
        /// <summary>
        /// phPrRootID
        /// </summary>
        private long _phPrRootID;

        /// <summary>
        /// Unlike phPrParID, this key is not nullable, so an unset root reads as 0.
        /// </summary>
        public long phPrRootID
        {
            get { return _phPrRootID; }
            set { _phPrRootID = value; }
        }
	
        #endregion
        
        #region phChangeType

        /// <summary>
        /// phChangeType
        /// </summary>
        private int _phChangeType;

        /// <summary>
        /// Stored as an int and cast to ProcChangeType when displayed; a value with no matching
        /// enum member is not rejected.
        /// </summary>
        public int phChangeType
        {
            get { return _phChangeType; }
            set { _phChangeType = value; }
        }
	
        #endregion

        #region phChangeSub

        /// <summary>
        /// phChangeSub
        /// </summary>
        private int _phChangeSub;

        /// <summary>
        /// A second integer code alongside the change type; nothing here interprets it.
        /// </summary>
        public int phChangeSub
        {
            get { return _phChangeSub; }
            set { _phChangeSub = value; }
        }
	
        #endregion

        #region phChangeDesc

        /// <summary>
        /// phChangeDesc
        /// </summary>
        private string _phChangeDesc;

        public string phChangeDesc
        {
            get { return _phChangeDesc; }
            set { _phChangeDesc = value; }
        }
	
        #endregion
        
        #region phChanged

        /// <summary>
        /// phChanged
        /// </summary>
        private DateTime _phChanged;

        /// <summary>
        /// Not nullable, so an unassigned change time reads as DateTime.MinValue and an unassigned
        /// phChangedBy reads as 0.
        /// </summary>
        public DateTime phChanged
        {
            get { return _phChanged; }
            set { _phChanged = value; }
        }
	
        #endregion
        
        #region phChangedBy

        /// <summary>
        /// phChangedBy
        /// </summary>
        private long _phChangedBy;

        public long phChangedBy
        {
            get { return _phChangedBy; }
            set { _phChangedBy = value; }
        }
	
        #endregion

        #region phExtType

        /// <summary>
        /// phExtType
        /// </summary>
        private int? _phExtType;

        /// <summary>
        /// The external type and id are nullable and set independently; nothing here requires both
        /// or neither.
        /// </summary>
        public int? phExtType
        {
            get { return _phExtType; }
            set { _phExtType = value; }
        }
	
        #endregion

        #region phExtID

        /// <summary>
        /// phExtID
        /// </summary>
        private long? _phExtID;

        public long? phExtID
        {
            get { return _phExtID; }
            set { _phExtID = value; }
        }
	
        #endregion

        #region TimeStamp

        #region phAdded

        /// <summary>
        /// phAdded, timestamp.
        /// </summary>
        private DateTime? _phAdded;
        
        public virtual DateTime? phAdded
        {
            get { return _phAdded; }
            set { _phAdded = value; }
        }
	
        #endregion

        #region phAddedBy

        /// <summary>
        /// phAddedBy, user who added process.
        /// </summary>
        private long? _phAddedBy;

        public virtual long? phAddedBy
        {
            get { return _phAddedBy; }
            set { _phAddedBy = value; }
        }
	
        #endregion

        #region phModified

        /// <summary>
        /// phModified, timestamp.
        /// </summary>
        private DateTime? _phModified;
        
        public virtual DateTime? phModified
        {
            get { return _phModified; }
            set { _phModified = value; }
        }
	
        #endregion

        #region phModifiedBy

        /// <summary>
        /// phModifiedBy, user who modified process.
        /// </summary>
        private long? _phModifiedBy;

        public virtual long? phModifiedBy
        {
            get { return _phModifiedBy; }
            set { _phModifiedBy = value; }
        }
	
        #endregion

        #region phDeleted

        /// <summary>
        /// phDeleted, timestamp.
        /// </summary>
        private DateTime? _phDeleted;
        
        public virtual DateTime? phDeleted
        {
            get { return _phDeleted; }
            set { _phDeleted = value; }
        }
	
        #endregion

        #region phDeletedBy

        /// <summary>
        /// phDeletedBy, user who deleted process.
        /// </summary>
        private long? _phDeletedBy;

        public virtual long? phDeletedBy
        {
            get { return _phDeletedBy; }
            set { _phDeletedBy = value; }
        }
	
        #endregion
        
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Looks up the name on every read, with no caching in this class.
        /// </summary>
        public string phChangedByUser
        {
            get { return CacheDAO.GetUserName(phChangedBy); }
        }

        public string phChangeTypeName
        {
            get { return ProcHistoryUtils.GetProcChangeTypeName((ProcChangeType)phChangeType); }
        }
        
        /// <summary>
        /// Joins the type name, the localized text for resource key procTipBy and the user name
        /// with single spaces, so type name A, resource text B and user C give "A B C".
        /// </summary>
        public string phChangeTypeByUser
        {
            get { return phChangeTypeName + " " + LangUtils.GetResString("procTipBy") + " " + phChangedByUser; }
        }
        
		#endregion

        #region ToString

        /// <summary>
        /// The cast makes the enum member's name appear in the text, so phPrID 42 with a value that
        /// matches a member gives "PrID: 42, change: " plus that name. A value with no member
        /// prints as its number, as in "PrID: 42, change: 99".
        /// </summary>
        public override string ToString()
        {
            return "PrID: " + _phPrID + ", change: " + (ProcChangeType)_phChangeType;
        }

        #endregion
    }
}
