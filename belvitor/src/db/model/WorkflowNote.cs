/*
 * An entity that pairs a Workflow with a Note, with a validity flag and nullable audit fields for
 * who added, modified or deleted the link and when. Its properties are plain get/set wrappers over
 * the backing fields.
 */
using System;

namespace belvitor.db.model
{
	public class WorkflowNote
	{
		private long _wnID = 0;
		private Workflow _workflow = null;
		private Note _note = null;
		/// <summary>
		/// New instances start invalid, with an ID of 0, until these values are set.
		/// </summary>
		private bool _wnValid = false;
		private DateTime? _wnAdded = null;
		private long? _wnAddedBy = null;
		private DateTime? _wnModified = null;
		private long? _wnModifiedBy = null;
		private DateTime? _wnDeleted = null;
		private long? _wnDeletedBy = null;

		public override string ToString()
		{
			// Shows the linked note's text form, so a note must be assigned before this is called.
			return _note.ToString();
		}

		public virtual long wnID
		{
			get { return _wnID; }
			set { _wnID = value; }
		}

		public virtual Workflow workflow
		{
			get { return _workflow; }
			set { _workflow = value; }
		}

		public virtual Note note
		{
			get { return _note; }
			set { _note = value; }
		}

		public virtual bool wnValid
		{
			get { return _wnValid; }
			set { _wnValid = value; }
		}

		public virtual DateTime? wnAdded
		{
			get { return _wnAdded; }
			set { _wnAdded = value; }
		}

		public virtual long? wnAddedBy
		{
			get { return _wnAddedBy; }
			set { _wnAddedBy = value; }
		}

		public virtual DateTime? wnModified
		{
			get { return _wnModified; }
			set { _wnModified = value; }
		}

		public virtual long? wnModifiedBy
		{
			get { return _wnModifiedBy; }
			set { _wnModifiedBy = value; }
		}

		public virtual DateTime? wnDeleted
		{
			get { return _wnDeleted; }
			set { _wnDeleted = value; }
		}

		public virtual long? wnDeletedBy
		{
			get { return _wnDeletedBy; }
			set { _wnDeletedBy = value; }
		}
	}
}
