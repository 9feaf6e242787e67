/*
 * Record of one page within a document history entry: it links to the history entry through
 * dphDhID and also carries dphDpgID. It keeps the page number, page and external names, the raw
 * page bytes, the page text, a settings string, and the usual validity flag and audit stamps. All
 * members are plain virtual getters and setters with no checks, so any consistency between these
 * fields is up to the callers.
 */
namespace belvitor.db.repo
{
	public class DocPageHistory
	{
		private long _dphID;
		private long _dphDhID;
		private long _dphDpgID;
		private bool _dphValid;
		private int _dphPageNo;
		private string _dphPageName;
		private string _dphExternalName;
		/// <summary>
		/// The property returns and stores the array reference itself, so a caller that modifies
		/// the bytes also changes this record.
		/// </summary>
		private byte[] _dphPageData;
		private string _dphPageText;
		private string _dphSettings;
		/// <summary>
		/// The audit stamps are nullable and stay null until assigned; the By fields hold numeric
		/// IDs.
		/// </summary>
		private System.Nullable<System.DateTime> _dphAdded;
		private System.Nullable<long> _dphAddedBy;
		private System.Nullable<System.DateTime> _dphModified;
		private System.Nullable<long> _dphModifiedBy;
		private System.Nullable<System.DateTime> _dphDeleted;
		private System.Nullable<long> _dphDeletedBy;

		#region Public properties
		public virtual long dphID
		{
			get { return _dphID; }
			set { _dphID = value; }
		}
		public virtual long dphDhID
		{
			get { return _dphDhID; }
			set { _dphDhID = value; }
		}
		public virtual long dphDpgID
		{
			get { return _dphDpgID; }
			set { _dphDpgID = value; }
		}
		public virtual bool dphValid
		{
			get { return _dphValid; }
			set { _dphValid = value; }
		}
		public virtual int dphPageNo
		{
			get { return _dphPageNo; }
			set { _dphPageNo = value; }
		}
		public virtual string dphPageName
		{
			get { return _dphPageName; }
			set { _dphPageName = value; }
		}
		public virtual string dphExternalName
		{
			get { return _dphExternalName; }
			set { _dphExternalName = value; }
		}
		public virtual byte[] dphPageData
		{
			get { return _dphPageData; }
			set { _dphPageData = value; }
		}
		public virtual string dphPageText
		{
			get { return _dphPageText; }
			set { _dphPageText = value; }
		}
		public virtual string dphSettings
		{
			get { return _dphSettings; }
			set { _dphSettings = value; }
		}
		public virtual System.Nullable<System.DateTime> dphAdded
		{
			get { return _dphAdded; }
			set { _dphAdded = value; }
		}
		public virtual System.Nullable<long> dphAddedBy
		{
			get { return _dphAddedBy; }
			set { _dphAddedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dphModified
		{
			get { return _dphModified; }
			set { _dphModified = value; }
		}
		public virtual System.Nullable<long> dphModifiedBy
		{
			get { return _dphModifiedBy; }
			set { _dphModifiedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dphDeleted
		{
			get { return _dphDeleted; }
			set { _dphDeleted = value; }
		}
		public virtual System.Nullable<long> dphDeletedBy
		{
			get { return _dphDeletedBy; }
			set { _dphDeletedBy = value; }
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			// Identifies the page only by history ID and page number; for example, history 12,
			// page 3 prints Doc History ID: 12, Page 3.
			return "Doc History ID: " + _dphDhID + ", Page " + _dphPageNo;
		}
		#endregion
	}
}
