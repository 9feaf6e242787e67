/*
 * Associates a Process with a CustomData value and a WorkflowCustomData entry, with a validity
 * flag and nullable audit fields for adding, modifying and deleting. All properties are virtual
 * wrappers over private fields, and ToString hands off to the linked CustomData.
 */
using System;

namespace belvitor.db.model
{
	public class ProcessCustomData
	{
		#region Constructors

		public ProcessCustomData()
		{}

		#endregion

		#region Properties

		public virtual long pcdID
		{
			get { return this._pcdID; }
			set { this._pcdID = value; }
		}
		/// <summary>
		/// Holds references to other model objects rather than their IDs, while the audit "By"
		/// fields hold plain nullable longs.
		/// </summary>
		public virtual Process process
		{
			get { return this._process; }
			set { this._process = value; }
		}
		public virtual WorkflowCustomData workflowCustomData
		{
			get { return this._workflowCustomData; }
			set { this._workflowCustomData = value; }
		}
		public virtual CustomData customData
		{
			get { return this._customData; }
			set { this._customData = value; }
		}
		public virtual bool pcdValid
		{
			get { return this._pcdValid; }
			set { this._pcdValid = value; }
		}
		public virtual DateTime? pcdAdded
		{
			get { return this._pcdAdded; }
			set { this._pcdAdded = value; }
		}
		public virtual long? pcdAddedBy
		{
			get { return this._pcdAddedBy; }
			set { this._pcdAddedBy = value; }
		}
		public virtual DateTime? pcdModified
		{
			get { return this._pcdModified; }
			set { this._pcdModified = value; }
		}
		public virtual long? pcdModifiedBy
		{
			get { return this._pcdModifiedBy; }
			set { this._pcdModifiedBy = value; }
		}
		public virtual DateTime? pcdDeleted
		{
			get { return this._pcdDeleted; }
			set { this._pcdDeleted = value; }
		}
		public virtual long? pcdDeletedBy
		{
			get { return this._pcdDeletedBy; }
			set { this._pcdDeletedBy = value; }
		}
	

		#endregion

		#region Methods

		public override string ToString()
		{
			// Uses the linked CustomData's own text, so customData must be set before calling; if
			// it is null this line throws a NullReferenceException.
			return this._customData.ToString();
		}
		
		#endregion
		
		#region Private data

		#region Private properties

		private long _pcdID;
		private Process _process;
		private WorkflowCustomData _workflowCustomData;
		private CustomData _customData;
		private bool _pcdValid;
		private DateTime? _pcdAdded;
		private long? _pcdAddedBy;
		private DateTime? _pcdModified;
		private long? _pcdModifiedBy;
		private DateTime? _pcdDeleted;
		private long? _pcdDeletedBy;

		#endregion

		#endregion
	}
}
