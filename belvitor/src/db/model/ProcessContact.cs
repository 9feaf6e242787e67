/*
 * A mutable link between one Process and one Contact, with a validity flag and audit timestamps
 * and user ids for add, modify and delete. All properties are virtual pass-throughs to their
 * fields. ToString shows the linked contact.
 */
using System;
using belvitor.gui.tools;

namespace belvitor.db.model
{
	public class ProcessContact
	{
		private long _pcID;
		/// <summary>
		/// Holds object references, not ids, so the link is navigated through these properties.
		/// </summary>
		private Process _process;
		private Contact _contact;
		private bool _pcValid;
		private Nullable<DateTime> _pcAdded;
		private Nullable<long> _pcAddedBy;
		private Nullable<DateTime> _pcModified;
		private Nullable<long> _pcModifiedBy;
		private Nullable<DateTime> _pcDeleted;
		private Nullable<long> _pcDeletedBy;

		public virtual long pcID
		{
			get { return this._pcID; }
			set { this._pcID = value; }
		}

		public virtual Process process
		{
			get { return this._process; }
			set { this._process = value; }
		}

		public virtual Contact contact
		{
			get { return this._contact; }
			set { this._contact = value; }
		}

		public virtual bool pcValid
		{
			get { return this._pcValid; }
			set { this._pcValid = value; }
		}

		public virtual Nullable<DateTime> pcAdded
		{
			get { return this._pcAdded; }
			set { this._pcAdded = value; }
		}

		public virtual Nullable<long> pcAddedBy
		{
			get { return this._pcAddedBy; }
			set { this._pcAddedBy = value; }
		}

		public virtual Nullable<DateTime> pcModified
		{
			get { return this._pcModified; }
			set { this._pcModified = value; }
		}

		public virtual Nullable<long> pcModifiedBy
		{
			get { return this._pcModifiedBy; }
			set { this._pcModifiedBy = value; }
		}

		public virtual Nullable<DateTime> pcDeleted
		{
			get { return this._pcDeleted; }
			set { this._pcDeleted = value; }
		}

		public virtual Nullable<long> pcDeletedBy
		{
			get { return this._pcDeletedBy; }
			set { this._pcDeletedBy = value; }
		}

		/// <summary>
		/// Delegates to the contact's own ToString, so a link whose contact was never set throws
		/// NullReferenceException here.
		/// </summary>
		public override string ToString()
		{
			return _contact.ToString();
		}
	}
}
