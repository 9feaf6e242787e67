/*
 * Holds one page of a stored document. It has the page's own ID, the owning document's ID as a
 * plain number, a validity flag and a page number. It also holds internal and external names, the
 * page's raw bytes, a text string, a settings string and the nullable added, modified and deleted
 * audit pairs. There is no equality override, so instances compare by reference, and ToString
 * builds a one-line summary for display or logging.
 */
using System;

namespace belvitor.db.repo
{	
	/// <summary>
	/// This object represents a specific record in the
	/// 'DocPages' table.
	/// </summary>
	public class DocPage
	{

        #region Variables
        private long _dpgID;
        /// <summary>
        /// Stored as a bare ID rather than a Document reference, so reaching the owning document
        /// means looking it up by this value.
        /// </summary>
        private long _dpgDocID;
        private bool _dpgValid;
        /// <summary>
        /// Any int is accepted; nothing here checks that numbering starts at a given value or that
        /// numbers are unique within a document.
        /// </summary>
        private int _dpgPageNo;
        private string _dpgPageName;
        private string _dpgExternalName;
        /// <summary>
        /// The getter hands back the stored array itself, so changing its elements changes this
        /// page's data without going through the setter.
        /// </summary>
        private byte[] _dpgPageData;
        private string _dpgPageText;
        /// <summary>
        /// Kept as one opaque string; this class neither parses nor checks its contents.
        /// </summary>
        private string _dpgSettings;
        private DateTime? _dpgAdded;
        private long? _dpgAddedBy;
        private DateTime? _dpgModified;
        private long? _dpgModifiedBy;
        private DateTime? _dpgDeleted;
        private long? _dpgDeletedBy;
        #endregion

        #region Virtual Properties
        public virtual long dpgID
        {
            get { return this._dpgID; }
            set { this._dpgID = value; }
        }

        public virtual long dpgDocID
        {
            get { return this._dpgDocID; }
            set { this._dpgDocID = value; }
        }

        public virtual bool dpgValid
        {
            get { return this._dpgValid; }
            set { this._dpgValid = value; }
        }

        public virtual int dpgPageNo
        {
            get { return this._dpgPageNo; }
            set { this._dpgPageNo = value; }
        }

        public virtual string dpgPageName
        {
            get { return this._dpgPageName; }
            set { this._dpgPageName = value; }
        }

        public virtual string dpgExternalName
        {
            get { return this._dpgExternalName; }
            set { this._dpgExternalName = value; }
        }

        public virtual byte[] dpgPageData
        {
            get { return this._dpgPageData; }
            set { this._dpgPageData = value; }
        }

        public virtual string dpgPageText
        {
            get { return this._dpgPageText; }
            set { this._dpgPageText = value; }
        }

        public virtual string dpgSettings
        {
            get { return this._dpgSettings; }
            set { this._dpgSettings = value; }
        }

        public virtual DateTime? dpgAdded
        {
            get { return this._dpgAdded; }
            set { this._dpgAdded = value; }
        }

        public virtual long? dpgAddedBy
        {
            get { return this._dpgAddedBy; }
            set { this._dpgAddedBy = value; }
        }

        public virtual DateTime? dpgModified
        {
            get { return this._dpgModified; }
            set { this._dpgModified = value; }
        }

        public virtual long? dpgModifiedBy
        {
            get { return this._dpgModifiedBy; }
            set { this._dpgModifiedBy = value; }
        }

        public virtual DateTime? dpgDeleted
        {
            get { return this._dpgDeleted; }
            set { this._dpgDeleted = value; }
        }
        
        public virtual long? dpgDeletedBy
        {
            get { return this._dpgDeletedBy; }
            set { this._dpgDeletedBy = value; }
        }
        #endregion

        public override string ToString()
        {
            // Yields text such as "Doc ID: 12, Page: 3, ExtName: p3.tif". A null external name
            // joins as empty text, so this never throws.
            return "Doc ID: " + _dpgDocID + ", Page: " + _dpgPageNo + ", ExtName: " + _dpgExternalName;
        }
	}
}
