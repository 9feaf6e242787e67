/*
 * Links an entry form, held as a string, to a category given by its numeric ID. It also carries a
 * validity flag, a settings string, and nullable added, modified and deleted timestamps, each
 * paired with the ID of the user who made that change. Every property is virtual and only reads or
 * writes its private backing field.
 */
using System;

namespace belvitor.db.model
{
	public class EntryFormToCategory
	{
		#region Constructors

		public EntryFormToCategory()
		{}

		#endregion

		#region Properties

		public virtual long efcID
		{
			get { return this._efcID; }
			set { this._efcID = value; }
		}
		public virtual long efcCatID
		{
			get { return this._efcCatID; }
			set { this._efcCatID = value; }
		}
		public virtual bool efcValid
		{
			get { return this._efcValid; }
			set { this._efcValid = value; }
		}
		public virtual string efcEntryForm
		{
			get { return this._efcEntryForm; }
			set { this._efcEntryForm = value; }
		}
		public virtual string efcSettings
		{
			get { return this._efcSettings; }
			set { this._efcSettings = value; }
		}
		/// <summary>
		/// The audit timestamps and user IDs are nullable, so a step that never happened stays null
		/// instead of getting a default date or zero ID.
		/// </summary>
		public virtual DateTime? efcAdded
		{
			get { return this._efcAdded; }
			set { this._efcAdded = value; }
		}
		public virtual long? efcAddedBy
		{
			get { return this._efcAddedBy; }
			set { this._efcAddedBy = value; }
		}
		public virtual DateTime? efcModified
		{
			get { return this._efcModified; }
			set { this._efcModified = value; }
		}
		public virtual long? efcModifiedBy
		{
			get { return this._efcModifiedBy; }
			set { this._efcModifiedBy = value; }
		}
		public virtual DateTime? efcDeleted
		{
			get { return this._efcDeleted; }
			set { this._efcDeleted = value; }
		}
		public virtual long? efcDeletedBy
		{
			get { return this._efcDeletedBy; }
			set { this._efcDeletedBy = value; }
		}
	

		#endregion

		#region Methods

		public override string ToString()
		{
			// With entry form "Form1" and category 7 this gives "Form1 <-> Cat.ID 7". A null entry
			// form adds nothing, so the result is " <-> Cat.ID 7".
			return this._efcEntryForm + " <-> Cat.ID " + this._efcCatID;
		}
		
		#endregion
		
		#region Private data

		#region Private properties

		private long _efcID;
		private long _efcCatID;
		private bool _efcValid;
		private string _efcEntryForm;
		private string _efcSettings;
		private DateTime? _efcAdded;
		private long? _efcAddedBy;
		private DateTime? _efcModified;
		private long? _efcModifiedBy;
		private DateTime? _efcDeleted;
		private long? _efcDeletedBy;

		#endregion

		#endregion
	}
}
