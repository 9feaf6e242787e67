using System;

namespace belvitor.db.model
{
	/// <summary>
	/// Links one document to the process that owns it. Every member is virtual, so a subclass or
	/// runtime proxy can override it.
	/// </summary>
	public class ProcessDocument
	{
		// Primary key
		private long _pdID;  // Process document ID

		// Persistent properties
		private Process _process;   // Process owning the document
		/// <summary>
		/// ToString forwards to this document, so printing an instance with no document set throws
		/// NullReferenceException.
		/// </summary>
		private Document _document;   // Document

		// Timestamp
		private Boolean _pdValid;
		/// <summary>
		/// The audit stamps are nullable and a null means that step was never recorded, so read
		/// them through HasValue.
		/// </summary>
		private DateTime? _pdAdded;
		private Int64? _pdAddedBy;
		private DateTime? _pdModified;
		private Int64? _pdModifiedBy;
		private DateTime? _pdDeleted;
		private Int64? _pdDeletedBy;

		/// <summary>
		/// Process document ID
		/// </summary>
		public virtual long pdID
		{
			get { return _pdID; }
			set { _pdID = value; }
		}

		/// <summary>
		/// Process owning the document
		/// </summary>
		public virtual Process process
		{
			get { return _process; }
			set { _process = value; }
		}

		/// <summary>
		/// Document
		/// </summary>
		public virtual Document document
		{
			get { return _document; }
			set { _document = value; }
		}

		/// <summary>
		/// Is record valid (deleted)
		/// </summary>
		public virtual Boolean pdValid
		{
			get { return _pdValid; }
			set { _pdValid = value; }
		}

		public virtual DateTime? pdAdded
		{
			get { return _pdAdded; }
			set { _pdAdded = value; }
		}

		public virtual Int64? pdAddedBy
		{
			get { return _pdAddedBy; }
			set { _pdAddedBy = value; }
		}

		public virtual DateTime? pdModified
		{
			get { return _pdModified; }
			set { _pdModified = value; }
		}

		public virtual Int64? pdModifiedBy
		{
			get { return _pdModifiedBy; }
			set { _pdModifiedBy = value; }
		}

		public virtual DateTime? pdDeleted
		{
			get { return _pdDeleted; }
			set { _pdDeleted = value; }
		}

		public virtual Int64? pdDeletedBy
		{
			get { return _pdDeletedBy; }
			set { _pdDeletedBy = value; }
		}

		/*
		 * Polimorphism and service methods
		 */

		/// <summary>
		/// String representation
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString()
		{
			// Just document description
			return this._document.ToString();
		}
	}
}
