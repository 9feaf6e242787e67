using System;
using System.Collections;
using System.Text;
using FileHelpers;
using belvitor.gui.settings;
using belvitor.gui.tools;
using belvitor.db.dao;

namespace belvitor.db.model
{
	/// <summary>
	/// This class represents the 'Document' business object.
	/// </summary>
    [Serializable]
    public class Document : IComparable
    {
        #region Class Data Members

        // [ID] column type='int' indexed='True' tablename='DOCS'
        private long _docID;

        // [IDDC] column type='int' indexed='False' tablename='DOCS'
        private DocumentCategory _documentCategory;
        // [IDCnt] column type='int' indexed='False' tablename='DOCS'
        private Contact _contact;

        // [PaperID] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docParentID;

        // [Valid] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docValid;

        // [Version] column type='int' indexed='False' tablename='DOCS'
        private long _docVersion;

        // [Subject] column type='varchar' indexed='False' tablename='DOCS'
        private string _docSubject;

        // [Outgoing] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docOutgoing;

        // [Scanned] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docScanned;

        // [Template] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docTemplate;

        // [Private] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docPrivate;

        // [IsSensData] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docSensData;

        // [QuickArch] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docQuickArch;

        // [Hyperlink] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docHyperlink;

        // [IsParent] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docIsParent;

        // [HasPagesHistory] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docHasPagesHistory;

        // [CheckedOut] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docCheckedOut;

        // [CheckedOutBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docCheckedOutBy;

        // [IDDA] column type='int' indexed='False' tablename='DOCS'
        private DocumentArchive _documentArchive;

        // [Archived] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docArchived;

        // [ArchivedBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docArchivedBy;

        // [Requested] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docRequested;

        // [RequestedBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docRequestedBy;

        // [Restored] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docRestored;

        // [RestoredBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docRestoredBy;

        // [IDE] column type='int' indexed='True' tablename='DOCS'
        private Nullable<long> _docEntryFormID;

        // [IDS] column type='int' indexed='True' tablename='DOCS'
        private Nullable<long> _docSourceID;

        // [CopyToAll] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docCopyToChildren = true;

        // [Bookmark] column type='boolean' indexed='False' tablename='DOCS'
        private bool _docBookmark;

        // [Added] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docAdded;

        // [AddedBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docAddedBy;

        // [Modified] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docModified;

        // [ModifiedBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docModifiedBy;

        // [Deleted] column type='datetime' indexed='False' tablename='DOCS'
        private Nullable<DateTime> _docDeleted;

        // [DeletedBy] column type='int' indexed='False' tablename='DOCS'
        private Nullable<long> _docDeletedBy;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sole key for Equals, GetHashCode and the docFilename lookup. It stays 0 until the record
        /// is given an ID.
        /// </summary>
        public virtual long docID
        {
            get { return _docID; }
            set { _docID = value; }
        }

        public virtual DocumentCategory documentCategory
		{
			get { return _documentCategory; }
			set { _documentCategory = value; }
		}

        public virtual Contact contact
		{
			get { return _contact; }
			set { _contact = value; }
		}

        public virtual Nullable<long> docParentID
		{
			get { return _docParentID; }
			set { _docParentID = value; }
		}

        public virtual bool docValid
		{
			get { return _docValid; }
			set { _docValid = value; }
		}

        public virtual long docVersion
		{
			get { return _docVersion; }
			set { _docVersion = value; }
		}

        public virtual string docSubject
		{
			get { return _docSubject; }
			set { _docSubject = value; }
		}

        public virtual bool docOutgoing
		{
			get { return _docOutgoing; }
			set { _docOutgoing = value; }
		}

        public virtual bool docScanned
		{
			get { return _docScanned; }
			set { _docScanned = value; }
		}

        public virtual bool docTemplate
        {
            get { return _docTemplate; }
            set { _docTemplate = value; }
        }

        public virtual bool docPrivate
		{
			get { return _docPrivate; }
			set { _docPrivate = value; }
		}

        public virtual bool docSensData
		{
			get { return _docSensData; }
			set { _docSensData = value; }
		}

        public virtual bool docQuickArch
        {
            get { return _docQuickArch; }
            set { _docQuickArch = value; }
        }

        public virtual bool docHyperlink
        {
            get { return _docHyperlink; }
            set { _docHyperlink = value; }
        }

        public virtual bool docIsParent
        {
            get { return _docIsParent; }
            set { _docIsParent = value; }
        }

        public bool docHasPagesHistory
        {
            get { return _docHasPagesHistory; }
            set { _docHasPagesHistory = value; }
        }

        public virtual Nullable<DateTime> docCheckedOut
        {
            get { return _docCheckedOut; }
            set { _docCheckedOut = value; }
        }

        public virtual Nullable<long> docCheckedOutBy
        {
            get { return _docCheckedOutBy; }
            set { _docCheckedOutBy = value; }
        }

        public virtual DocumentArchive documentArchive
		{
			get { return _documentArchive; }
			set { _documentArchive = value; }
		}

        public virtual Nullable<DateTime> docArchived
		{
			get { return _docArchived; }
			set { _docArchived = value; }
		}

        public virtual Nullable<long> docArchivedBy
		{
			get { return _docArchivedBy; }
			set { _docArchivedBy = value; }
		}

        public virtual Nullable<DateTime> docRequested
		{
			get { return _docRequested; }
			set { _docRequested = value; }
		}

        public virtual Nullable<long> docRequestedBy
		{
			get { return _docRequestedBy; }
			set { _docRequestedBy = value; }
		}

        public virtual Nullable<DateTime> docRestored
		{
			get { return _docRestored; }
			set { _docRestored = value; }
		}

        public virtual Nullable<long> docRestoredBy
		{
			get { return _docRestoredBy; }
			set { _docRestoredBy = value; }
		}

        public virtual Nullable<long> docEntryFormID
		{
			get { return _docEntryFormID; }
			set { _docEntryFormID = value; }
		}

        public virtual Nullable<long> docSourceID
		{
			get { return _docSourceID; }
			set { _docSourceID = value; }
		}

        /// <summary>
        /// Defaults to true on a new instance, and CloneData does not set it, so a clone always
        /// starts with true.
        /// </summary>
        public virtual bool docCopyToChildren
        {
            get { return _docCopyToChildren; }
            set { _docCopyToChildren = value; }
        }

        public virtual bool docBookmark
        {
            get { return _docBookmark; }
            set { _docBookmark = value; }
        }

        public virtual Nullable<DateTime> docAdded
		{
			get { return _docAdded; }
			set { _docAdded = value; }
		}

        public virtual Nullable<long> docAddedBy
		{
			get { return _docAddedBy; }
			set { _docAddedBy = value; }
		}

        public virtual Nullable<DateTime> docModified
		{
			get { return _docModified; }
			set { _docModified = value; }
		}

        public virtual Nullable<long> docModifiedBy
		{
			get { return _docModifiedBy; }
			set { _docModifiedBy = value; }
		}

        public virtual Nullable<DateTime> docDeleted
		{
			get { return _docDeleted; }
			set { _docDeleted = value; }
		}

        public virtual Nullable<long> docDeletedBy
		{
			get { return _docDeletedBy; }
			set { _docDeletedBy = value; }
		}

        public string docFilename
        {
            get
            {
                // Every read of this property queries DocumentDAO, so avoid reading it in loops
                // where one lookup would do.
                string strFileName = DocumentDAO.GetDocFilename(_docID);
                if (strFileName == null || strFileName.Length == 0)
                {
                    // Scanned is checked before hyperlink, so a document flagged as both shows
                    // "<scanned>". With neither flag the result is an empty string, never null.
                    if (_docScanned)
                    {
                        strFileName = "<scanned>";
                    }
                    else if (_docHyperlink)
                    {
                        strFileName = "<hyperlink>";
                    }
                    else
                    {
                        strFileName = string.Empty;
                    }
                }
                return strFileName;
            }
        }

        #endregion

        #region Object Member Methods

        /// <summary>
        /// May return null when the subject is unset. CompareTo and the tooltip both rely on this
        /// text.
        /// </summary>
        public override string ToString()
        {
            return _docSubject;
        }

        public string GetTooltipText()
        {
            StringBuilder sbTip = new StringBuilder();
            // A null subject appends nothing, and the contact and category parts still follow.
            sbTip.Append(docSubject);
            if (contact != null)
            {
                sbTip.Append(" - ").Append(contact.ToString());
            }
            sbTip.Append("\r\n");
            if (documentCategory != null)
            {
                sbTip.Append(documentCategory.ToString()).Append(", ");
            }
            // The version is always printed, even when the category is missing.
            sbTip.Append("v. ").Append(docVersion).Append("\r\n");
            if (docBookmark)
            {
                sbTip.Append(LangUtils.GetResString("docTipMarked")).Append("\r\n");
            }

            // The separating blank line is added only when at least one of the four status blocks
            // below will print.
            if (docCheckedOut != null || docArchived != null || docRequested != null || docRestored != null)
            {
                // add a new line into tooltip, if there's something to print for following statements
                sbTip.Append("\r\n");
            }

            if (docCheckedOut != null)
            {
                sbTip.Append(LangUtils.GetResString("docTipCheckedOut")).Append(DateUtils.DateTimeToString(docCheckedOut)).Append("\r\n");
                if (docCheckedOutBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docCheckedOutBy));
                }
                sbTip.Append("\r\n");
            }

            if (docArchived != null)
            {
                sbTip.Append(LangUtils.GetResString("docTipArchived")).Append(DateUtils.DateTimeToString(docArchived));
                if (docArchivedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docArchivedBy));
                }
                sbTip.Append("\r\n");
            }

            if (docRequested != null)
            {
                sbTip.Append(LangUtils.GetResString("docTipRequested")).Append(DateUtils.DateTimeToString(docRequested));
                if (docRequestedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docRequestedBy));
                }
                sbTip.Append("\r\n");
            }

            if (docRestored != null)
            {
                sbTip.Append(LangUtils.GetResString("docTipRestored")).Append(DateUtils.DateTimeToString(docRestored));
                if (docRestoredBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docRestoredBy));
                }
                sbTip.Append("\r\n");
            }

            // This blank line always separates status from the audit block. Trim at the end drops
            // it when nothing follows.
            sbTip.Append("\r\n");

            if (docAdded != null)
            {
                sbTip.Append(LangUtils.GetResString("procTipAdded")).Append(DateUtils.DateTimeToString(docAdded));
                if (docAddedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docAddedBy));
                }
                sbTip.Append("\r\n");
            }

            // Modified prints only when it differs from Added. Nullable comparison treats two
            // nulls as equal, and a record whose two stamps match shows only the added line.
            if (docModified != null && docAdded != docModified)
            {
                sbTip.Append(LangUtils.GetResString("docTipModified")).Append(DateUtils.DateTimeToString(docModified));
                if (docModifiedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docModifiedBy));
                }
                sbTip.Append("\r\n");
            }

            if (docDeleted != null)
            {
                sbTip.Append(LangUtils.GetResString("procTipDeleted")).Append(DateUtils.DateTimeToString(docDeleted));
                if (docDeletedBy != null)
                {
                    sbTip.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(docDeletedBy));
                }
                sbTip.Append("\r\n");
            }

            // When this shared setting is on, each tooltip issues an extra DAO query for the
            // related parents.
            bool showParents = SharedSettings.GetSharedSettingBool("showDocumentParents", false);
            if (showParents)
            {
                sbTip.Append("\r\n").Append(LangUtils.GetResString("docTipBelongsTo")).Append("\r\n");
                ArrayList relatedParents = DataHelperDAO.GetDocumentRestorableObjs(docID, true, true, false);
                foreach (object obj in relatedParents)
                {
                    string prefix = ParentUtils.GetParentPrefix(obj);
                    // The property named prefix + "Valid" must yield a boxed bool. A null or other
                    // type makes this unboxing cast throw.
                    bool isValid = (bool)TableUtils.GetPropValue(obj, prefix + "Valid");
                    // Parents that are no longer valid are marked with a leading asterisk.
                    sbTip.Append("  ").Append(!isValid ? "*" : string.Empty);
                    sbTip.Append(ParentUtils.GetParentTypeName(obj)).Append(" - ");
                    sbTip.Append(ParentUtils.GetParentDesc(obj)).Append("\r\n");
                }
            }

            // Trim removes the trailing line breaks left by the blocks above. It also removes any
            // leading whitespace of the subject.
            return sbTip.ToString().Trim();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is Document)
            {
                // Identity rests on docID alone. Unsaved documents all hold 0 and so compare
                // equal.
                return (this.docID == ((Document)obj).docID);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Kept in step with Equals. Changing docID while the document sits in a hash-based
            // collection leaves it under its old hash.
            return this.docID.GetHashCode();
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
		/// A 32-bit signed integer that indicates the relative order of the objects being compared. 
		/// The return value has the following meanings: Value Meaning Less than zero This instance 
		/// is less than obj. Zero This instance is equal to obj. Greater than zero This instance is 
		/// greater than obj.
		/// </returns>
        public int CompareTo(object other)
        {
            // Orders by subject text, with null subjects sorting first. An argument that is not a
            // Document throws InvalidCastException, and a null argument throws on the ToString
            // call.
            return string.Compare(this.ToString(), ((Document)other).ToString());
        }

        /// <summary>
        /// Builds a fresh record with docID 0. Parent, archive, check-out, hyperlink, template and
        /// bookmark state are not carried over.
        /// </summary>
        public Document CloneData()
        {
            Document newData = new Document();
            newData.documentCategory = this.documentCategory;
            newData.docSubject = this.docSubject;
            newData.contact = this.contact;
            // The copy restarts the version count at 1 rather than continuing the source's
            // version.
            newData.docVersion = 1;
            newData.docSourceID = this.docSourceID;
            newData.docOutgoing = this.docOutgoing;
            newData.docScanned = this.docScanned;
            newData.docPrivate = this.docPrivate;
            newData.docSensData = this.docSensData;
            newData.docQuickArch = this.docQuickArch;
            // Taken from the current shared setting, not from the source document.
            newData.docHasPagesHistory = SharedSettings.GetSharedSettingBool("docHasPagesHistory", false);
            newData.docValid = true;
            // Stamps the copy as added by the logged-in user, so the next save records it as new.
            TableUtils.SetUserTimestamp(newData, "docAdded", "docAddedBy", Globals.loggedUserID);

            return newData;
        }

        #endregion
    } // END OF CLASS
}
