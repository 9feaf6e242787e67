/*
 * Holds one link record that ties an Appointment to a Document, each reached as a single object
 * reference. It also keeps a validity flag and nullable audit stamps for when, and by which user
 * ID, the link was added, modified and deleted. Every property is a virtual get/set pair over its
 * own private field with no checks, so a subclass can override any of them. ToString shows the
 * linked document.
 */
namespace belvitor.db.model
{
	using System;
	
	public class AppointmentDocument
	{
	    #region Private Members
	    /// Primary Key 
	    private long _adID;
	 
        /// <summary>
        /// Refrence models.relAppointment Has N:1
        /// </summary>
        private Appointment _appointment;
	 
        /// <summary>
        /// Refrence models.relDocument Has N:1
        /// </summary>
        private Document _document;

	    /// <summary>
	    /// A bool, so a new instance starts out false until the caller sets it.
	    /// </summary>
	    private bool _adValid;
	    /// <summary>
	    /// Each audit pair is a nullable time plus a nullable user ID; null means that value has
	    /// not been set, and nothing here fills the pairs in or keeps them in step.
	    /// </summary>
	    private System.Nullable< System.DateTime>  _adAdded;
	    private System.Nullable< long>  _adAddedBy;
	    private System.Nullable< System.DateTime>  _adModified;
	    private System.Nullable< long>  _adModifiedBy;
	    private System.Nullable< System.DateTime>  _adDeleted;
	    private System.Nullable< long>  _adDeletedBy;	    
		#endregion //Private Members

		#region Public Properties
		/// <summary>
		 /// Primary Key 
		/// </summary>
		public virtual long adID
		{
			get {return _adID; }
			set {_adID = value;}
		}
	    /// <summary>
        /// Refrence models.relAppointment Has N:1
        /// </summary>
        public virtual Appointment appointment
        {
            get { return _appointment; }
            set { _appointment = value; }
        }

        /// <summary>
        /// Refrence models.relDocument Has N:1
        /// </summary>
        public virtual Document document
        {
            get { return _document; }
            set { _document = value; }
        }
      
		public virtual bool adValid
		{
		    get {return _adValid;}
		    set {_adValid = value;}
		}
		public virtual System.Nullable<System.DateTime> adAdded
		{
		    get { return _adAdded; }
		    set { _adAdded = value; }
		}
		public virtual System.Nullable<long> adAddedBy
		{
		    get { return _adAddedBy; }
		    set { _adAddedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> adModified
		{
		    get { return _adModified; }
		    set { _adModified = value; }
		}
		public virtual System.Nullable<long> adModifiedBy
		{
		    get { return _adModifiedBy; }
		    set { _adModifiedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> adDeleted
		{
		    get { return _adDeleted; }
		    set { _adDeleted = value; }
		}
		public virtual System.Nullable<long> adDeletedBy
		{
		    get { return _adDeletedBy; }
		    set { _adDeletedBy = value; }
		}
		
		#endregion //Public Properties
	    
        #region Object methods
        /// <summary>
        /// 重写ToString() 方法
        /// </summary>
        /// <returns>对象的文档字符串</returns>
        public override string ToString() 
		{
            // Delegates to the linked Document, so it throws NullReferenceException when document
            // has not been assigned.
            return _document.ToString();
		}
        #endregion
    }
}
