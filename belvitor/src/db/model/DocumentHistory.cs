using System;
using FileHelpers;

namespace belvitor.db.model
{
	/// <summary>
	/// This class represents the 'Document History' business object.
	/// </summary>
	public class DocumentHistory
	{
        #region Class Data Members

        // [ID] column type='int' indexed='True' tablename='DHIS'
        private long _dhID;

        // [DocIDP] column type='int' indexed='False' tablename='DHIS'
        private long _dhDocID;

        // [Valid] column type='boolean' indexed='False' tablename='DHIS'
        private bool _dhValid;

        // [Version] column type='int' indexed='False' tablename='DHIS'
        private long _dhVersion;

        // [Subject] column type='varchar' indexed='False' tablename='DHIS'
        private string _dhSubject;

        // [ValidFrom] column type='datetime' indexed='False' tablename='DHIS'
        private Nullable<DateTime> _dhValidFrom;

        // [ValidatedBy] column type='int' indexed='False' tablename='DHIS'
        private Nullable<long> _dhValidatedBy;

        // [ValidTill] column type='datetime' indexed='False' tablename='DHIS'
        private Nullable<DateTime> _dhValidTill;

        // [ChangedBy] column type='int' indexed='False' tablename='DHIS'
        private Nullable<long> _dhChangedBy;

        // [Added] column type='datetime' indexed='False' tablename='DHIS'
        private Nullable<DateTime> _dhAdded;

        // [AddedBy] column type='int' indexed='False' tablename='DHIS'
        private Nullable<long> _dhAddedBy;

        // [Modified] column type='datetime' indexed='False' tablename='DHIS'
        private Nullable<DateTime> _dhModified;

        // [ModifiedBy] column type='int' indexed='False' tablename='DHIS'
        private Nullable<long> _dhModifiedBy;

        // [Deleted] column type='datetime' indexed='False' tablename='DHIS'
        private Nullable<DateTime> _dhDeleted;

        // [DeletedBy] column type='int' indexed='False' tablename='DHIS'
        private Nullable<long> _dhDeletedBy;

        // bool indicating that the backup history every version of the document contains pages
        private bool _dhHasPages;

		#endregion 

		#region Constructors

		#region Default Constructor

		/// <summary>
		/// Leaves every field at its default: dhID, dhDocID and dhVersion are 0, dhValid and
		/// dhHasPages are false, and dhSubject and all nullable fields are null.
		/// </summary>
		public DocumentHistory()
		{
		}

		#endregion

		#endregion
	
		#region Public Properties

        public virtual long dhID
		{
			get { return _dhID; }
			set { _dhID = value; }
		}
	
        /// <summary>
        /// Maps the [DocIDP] column and stays 0 until assigned.
        /// </summary>
        public virtual long dhDocID
		{
			get { return _dhDocID; }
			set { _dhDocID = value; }
		}

        public virtual bool dhValid
		{
			get { return _dhValid; }
			set { _dhValid = value; }
		}

        /// <summary>
        /// Held as long although the column comment gives type int.
        /// </summary>
        public virtual long dhVersion
		{
			get { return _dhVersion; }
			set { _dhVersion = value; }
		}
	
        public virtual string dhSubject
		{
			get { return _dhSubject; }
			set { _dhSubject = value; }
		}

        public virtual Nullable<DateTime> dhValidFrom
		{
			get { return _dhValidFrom; }
			set { _dhValidFrom = value; }
		}

        public virtual Nullable<long> dhValidatedBy
		{
			get { return _dhValidatedBy; }
			set { _dhValidatedBy = value; }
		}

        /// <summary>
        /// Either validity bound may be null, and the setter stores the value as given without
        /// comparing it to dhValidFrom.
        /// </summary>
        public virtual Nullable<DateTime> dhValidTill
		{
			get { return _dhValidTill; }
			set { _dhValidTill = value; }
		}

        public virtual Nullable<long> dhChangedBy
		{
			get { return _dhChangedBy; }
			set { _dhChangedBy = value; }
		}

        public virtual Nullable<DateTime> dhAdded
		{
			get { return _dhAdded; }
			set { _dhAdded = value; }
		}

        public virtual Nullable<long> dhAddedBy
		{
			get { return _dhAddedBy; }
			set { _dhAddedBy = value; }
		}

        public virtual Nullable<DateTime> dhModified
		{
			get { return _dhModified; }
			set { _dhModified = value; }
		}

        public virtual Nullable<long> dhModifiedBy
		{
			get { return _dhModifiedBy; }
			set { _dhModifiedBy = value; }
		}

        public virtual Nullable<DateTime> dhDeleted
		{
			get { return _dhDeleted; }
			set { _dhDeleted = value; }
		}

        public virtual Nullable<long> dhDeletedBy
		{
			get { return _dhDeletedBy; }
			set { _dhDeletedBy = value; }
		}

		#endregion

        #region Object Member Methods

        public override string ToString()
        {
            // A null subject concatenates as empty text, so version 3 with no subject gives ", v.
            // 3", and subject "Contract" with version 2 gives "Contract, v. 2".
            return _dhSubject + ", v. " + _dhVersion;
        }

        #endregion

        /// <summary>
        /// Unlike the properties above, its field carries no DHIS column annotation; it stays false
        /// until a caller sets it.
        /// </summary>
        public bool dhHasPages
        {
            get { return _dhHasPages; }
            set { _dhHasPages = value; }
        }
    }
}
