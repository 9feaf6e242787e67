using System;

using belvitor.gui.tools;
using belvitor.db.dao;

namespace belvitor.db.model
{
	/// <summary>
	/// A message addressed to one user. The stored members are virtual, while msgConvID and the
	/// user properties are not and only hold or derive values on the client.
	/// </summary>
	public class UserMessage
	{
		// Primary key
		private long _msgID;  // Message ID

		// Persistent properties
		private long _msgUsID;   // User ID receiving the message
		private Boolean _msgValid;
		private Int32 _msgType;
		private Int64? _msgPar1ID;
		private Int64? _msgPar2ID;
		/// <summary>
		/// The getters return the stored arrays themselves, so changing their bytes changes this
		/// entity. msgExtra stays null when no extra object is attached.
		/// </summary>
		private byte[] _msgMessage;
		private byte[] _msgExtra;
		private String _msgText;
		private String _msgSettings;
		/// <summary>
		/// These dates are not nullable, so on a new instance they read DateTime.MinValue until
		/// assigned.
		/// </summary>
		private DateTime _msgSent;
		private Int64 _msgSentBy;
		private DateTime _msgValidFrom;
		private DateTime _msgValidTo;
		/// <summary>
		/// Null until the message is accepted, and paired with msgAcceptedBy.
		/// </summary>
		private DateTime? _msgAccepted;
		private Int64? _msgAcceptedBy;
		private String _msgConvID;   // Message conversation ID
		private DateTime? _msgAdded;
		private Int64? _msgAddedBy;
		private DateTime? _msgModified;
		private Int64? _msgModifiedBy;
		private DateTime? _msgDeleted;
		private Int64? _msgDeletedBy;

		// Transient properties
		private User _msgUser;

		/// <summary>
		/// Message ID
		/// </summary>
		public virtual long msgID
		{
			get { return _msgID; }
			set { _msgID = value; }
		}

		/// <summary>
		/// User ID receiving the message
		/// </summary>
		public virtual long msgUsID
		{
			get { return _msgUsID; }
			set { _msgUsID = value; }
		}

		/// <summary>
		/// Is record valid (deleted)
		/// </summary>
		public virtual Boolean msgValid
		{
			get { return _msgValid; }
			set { _msgValid = value; }
		}

		/// <summary>
		/// Message type
		/// </summary>
		public virtual int msgType
		{
			get { return _msgType; }
			set { _msgType = value; }
		}

		/// <summary>
		/// Parameter 1 ID
		/// </summary>
		public virtual Int64? msgPar1ID
		{
			get { return _msgPar1ID; }
			set { _msgPar1ID = value; }
		}

		/// <summary>
		/// Parameter 2 ID
		/// </summary>
		public virtual Int64? msgPar2ID
		{
			get { return _msgPar2ID; }
			set { _msgPar2ID = value; }
		}

		/// <summary>
		/// Serialized message
		/// </summary>
		public virtual byte[] msgMessage
		{
			get { return _msgMessage; }
			set { _msgMessage = value; }
		}

		/// <summary>
		/// Serialized extra object (optional)
		/// </summary>
		public virtual byte[] msgExtra
		{
			get { return _msgExtra; }
			set { _msgExtra = value; }
		}

		/// <summary>
		/// Message text
		/// </summary>
		public virtual String msgText
		{
			get { return _msgText; }
			set { _msgText = value; }
		}

		/// <summary>
		/// Message settings
		/// </summary>
		public virtual String msgSettings
		{
			get { return _msgSettings; }
			set { _msgSettings = value; }
		}

		/// <summary>
		/// Sent at
		/// </summary>
		public virtual DateTime msgSent
		{
			get { return _msgSent; }
			set { _msgSent = value; }
		}

		/// <summary>
		/// Sent by
		/// </summary>
		public virtual Int64 msgSentBy
		{
			get { return _msgSentBy; }
			set { _msgSentBy = value; }
		}

		/// <summary>
		/// Valid from
		/// </summary>
		public virtual DateTime msgValidFrom
		{
			get { return _msgValidFrom; }
			set { _msgValidFrom = value; }
		}

		/// <summary>
		/// Valid to
		/// </summary>
		public virtual DateTime msgValidTo
		{
			get { return _msgValidTo; }
			set { _msgValidTo = value; }
		}

		/// <summary>
		/// Accepted at
		/// </summary>
		public virtual DateTime? msgAccepted
		{
			get { return _msgAccepted; }
			set { _msgAccepted = value; }
		}

		/// <summary>
		/// Accepted by
		/// </summary>
		public virtual Int64? msgAcceptedBy
		{
			get { return _msgAcceptedBy; }
			set { _msgAcceptedBy = value; }
		}

		/// <summary>
		/// Message conversation ID for client side purposes (not saved)
		/// </summary>
		public String msgConvID
		{
			get { return _msgConvID; }
			set { _msgConvID = value; }
		}

		public virtual DateTime? msgAdded
		{
			get { return _msgAdded; }
			set { _msgAdded = value; }
		}

		public virtual Int64? msgAddedBy
		{
			get { return _msgAddedBy; }
			set { _msgAddedBy = value; }
		}

		public virtual DateTime? msgModified
		{
			get { return _msgModified; }
			set { _msgModified = value; }
		}

		public virtual Int64? msgModifiedBy
		{
			get { return _msgModifiedBy; }
			set { _msgModifiedBy = value; }
		}

		public virtual DateTime? msgDeleted
		{
			get { return _msgDeleted; }
			set { _msgDeleted = value; }
		}

		public virtual Int64? msgDeletedBy
		{
			get { return _msgDeletedBy; }
			set { _msgDeletedBy = value; }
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
			// Returns null when no text has been set, so callers must not assume a string.
			return this._msgText;
		}

		/// <summary>
		/// User owning the message (transient)
		/// </summary>
		public User msgUser
		{
			get { return this._msgUser; }
			set { this._msgUser = value; }
		}

		/// <summary>
		/// User sending the message
		/// </summary>
		public User msgSentByUser
		{
			// A fresh cache lookup on every read. If msgSentBy was never set, this looks up user
			// ID 0.
			get { return CacheDAO.GetUserByID(this._msgSentBy); }
		}

		/// <summary>
		/// User receiving the message
		/// </summary>
		public User msgSentToUser
		{
			// Resolved from msgUsID on every read, not from the transient msgUser, so the two can
			// disagree if only one of them is updated.
			get { return CacheDAO.GetUserByID(this._msgUsID); }
		}
	}
}
