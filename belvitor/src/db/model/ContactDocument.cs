/*
 * Represents one link row joining a Contact to a Document. It carries its own ID, a validity flag
 * and nullable added, modified and deleted audit pairs of timestamp and user ID. The properties
 * only store what they are given, and display text comes from the linked document.
 */
using System;

namespace belvitor.db.model{	
	/// <summary>
	/// This object represents a specific record in the
	/// 'ContactDocuments' table.
	/// </summary>
	public class ContactDocument
	{
        #region Variables        
        /// <summary>
        /// There is no Equals override, so instances compare by reference even when their cdID
        /// values match.
        /// </summary>
        private long _cdID;
        /// <summary>
        /// Held as the whole Contact object rather than a key number, so callers reach contact data
        /// through this property.
        /// </summary>
        private Contact _contact;
        private Document _document;
        private bool _cdValid;
        private DateTime? _cdAdded;
        private long? _cdAddedBy;
        private DateTime? _cdModified;
        private long? _cdModifiedBy;
        private DateTime? _cdDeleted;
        private long? _cdDeletedBy;
        #endregion

        #region Virtual Properties
        public virtual long cdID
        {
            get { return this._cdID; }
            set { this._cdID = value; }
        }

        public virtual Contact contact
        {
            get { return this._contact; }
            set { this._contact = value; }
        }

        public virtual Document document
        {
            get { return this._document; }
            set { this._document = value; }
        }

        public virtual bool cdValid
        {
            get { return this._cdValid; }
            set { this._cdValid = value; }
        }

        public virtual DateTime? cdAdded
        {
            get { return this._cdAdded; }
            set { this._cdAdded = value; }
        }

        public virtual long? cdAddedBy
        {
            get { return this._cdAddedBy; }
            set { this._cdAddedBy = value; }
        }

        public virtual DateTime? cdModified
        {
            get { return this._cdModified; }
            set { this._cdModified = value; }
        }

        public virtual long? cdModifiedBy
        {
            get { return this._cdModifiedBy; }
            set { this._cdModifiedBy = value; }
        }

        public virtual DateTime? cdDeleted
        {
            get { return this._cdDeleted; }
            set { this._cdDeleted = value; }
        }

        public virtual long? cdDeletedBy
        {
            get { return this._cdDeletedBy; }
            set { this._cdDeletedBy = value; }
        }
        #endregion

        /// <summary>
        /// Delegates to the Document's ToString. With document unset this throws
        /// NullReferenceException, so set it before showing the object.
        /// </summary>
        public override string ToString()
        {
            return this._document.ToString();
        }
	}
}
