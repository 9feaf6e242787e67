using System;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.db.model
{
	/// <summary>
	/// Custom data table entity
	/// </summary>
	[Serializable()]
	public class CustomData
	{
		// Primary key
		private long _cdID;   // Custom Data ID

		// Persistent properties
		private CustomDataType _customDataType;   // Custom data type
		private Int64? _cdParentID;   // Custom parent data ID
		private bool _cdValid;
		private String _cdDescr;   // Custom data description
		private String _cdValue;   // Custom data value
		private byte[] _cdValueData;   // Custom data value
		private String _cdSettings;   // Custom data settings

		private Boolean _cdPrivate;   // Is record private
		private Boolean _cdSensData;   // Contains sensitive data
		private Boolean _cdQuickArch;   // Should record be quick-archived
		private Boolean _cdIsParent;   // If true indicates that entry is root. If false custom data is from custom data type table.
		private Int64? _cdSourceID;   // custom data source this data is copied from (used for tree child when copying)

		private float _cdIncrementStep;

		private DateTime? _cdAdded;
		private Int64? _cdAddedBy;
		private DateTime? _cdModified;
		private Int64? _cdModifiedBy;
		private DateTime? _cdDeleted;
		private Int64? _cdDeletedBy;


		// Transient properties
		private Boolean _cdCopyToChildren = true;   // Should data be copied to children records

		/// <summary>
		/// Custom data ID
		/// </summary>
		public virtual long cdID
		{
			get { return _cdID; }
			set { _cdID = value; }
		}

		/// <summary>
		/// Custom data type
		/// </summary>
		public virtual CustomDataType customDataType
		{
			get { return _customDataType; }
			set { _customDataType = value; }
		}

		/// <summary>
		/// Custom data parent ID
		/// </summary>
		public virtual Int64? cdParentID
		{
			get { return _cdParentID; }
			set { _cdParentID = value; }
		}

		/// <summary>
		/// Is record valid (deleted)
		/// </summary>
		public virtual Boolean cdValid
		{
			get { return _cdValid; }
			set { _cdValid = value; }
		}

		/// <summary>
		/// Custom data description
		/// </summary>
		public virtual String cdDescr
		{
			get { return _cdDescr; }
			set { _cdDescr = value; }
		}

		/// <summary>
		/// Custom data value
		/// </summary>
		public virtual String cdValue
		{
			get { return _cdValue; }
			set { _cdValue = value; }
		}

		/// <summary>
		/// Custom data value
		/// </summary>
		public virtual byte[] cdValueData
		{
			get { return _cdValueData; }
			set { _cdValueData = value; }
		}

		/// <summary>
		/// Custom data settings
		/// </summary>
		public virtual String cdSettings
		{
			get { return _cdSettings; }
			set { _cdSettings = value; }
		}
		
		/// <summary>
		/// Custom data is private
		/// </summary>
		public virtual Boolean cdPrivate
		{
			get { return _cdPrivate; }
			set { _cdPrivate = value; }
		}

		/// <summary>
		/// Custom data contains sensitive data
		/// </summary>
		public virtual Boolean cdSensData
		{
			get { return _cdSensData; }
			set { _cdSensData = value; }
		}

		/// <summary>
		/// Custom data should be quick-archived
		/// </summary>
		public virtual Boolean cdQuickArch
		{
			get { return _cdQuickArch; }
			set { _cdQuickArch = value; }
		}

		/// <summary>
		/// Indicates whether or not absolute parent is involved in tree hierchy
		/// </summary>
		public virtual Boolean cdIsParent
		{
			get { return _cdIsParent; }
			set { _cdIsParent = value; }
		}

		/// <summary>
		/// Custom data source this data is copied from (used for tree child when copying)
		/// </summary>
		public virtual Int64? cdSourceID
		{
			get { return _cdSourceID; }
			set { _cdSourceID = value; }
		}

		/// <summary>
		/// Should be data copied to children records
		/// Relevant only for tree hierarchies
		/// </summary>
		public virtual Boolean cdCopyToChildren
		{
			get { return _cdCopyToChildren; }
			set { _cdCopyToChildren = value; }
		}

		/// <summary>
		/// Numeric data type increment step
		/// </summary>
		public float cdIncrementStep
		{
			get { return _cdIncrementStep; }
			set { _cdIncrementStep = value; }
		}

		public virtual DateTime? cdAdded
		{
			get { return _cdAdded; }
			set { _cdAdded = value; }
		}

		public virtual Int64? cdAddedBy
		{
			get { return _cdAddedBy; }
			set { _cdAddedBy = value; }
		}

		/// <summary>
		/// Record modified
		/// </summary>
		public virtual DateTime? cdModified
		{
			get { return _cdModified; }
			set { _cdModified = value; }
		}

		/// <summary>
		/// Record modified by
		/// </summary>
		public virtual Int64? cdModifiedBy
		{
			get { return _cdModifiedBy; }
			set { _cdModifiedBy = value; }
		}

		public virtual DateTime? cdDeleted
		{
			get { return _cdDeleted; }
			set { _cdDeleted = value; }
		}

		public virtual Int64? cdDeletedBy
		{
			get { return _cdDeletedBy; }
			set { _cdDeletedBy = value; }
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
			// Null description or value concatenates as empty text, so a record with neither still
			// yields "=". CompareTo sorts on this text.
			return this._cdDescr + "=" + this._cdValue;
		}

		/// <summary>
		/// Check if Custom data equals given Custom data
		/// </summary>
		/// <param name="obj">Custom data to compare to</param>
		/// <returns>true if equals</returns>
		public override bool Equals(object obj)
		{
			// Identity rests on cdID alone. Two records not yet given an ID both hold 0 and so
			// compare equal. A non-CustomData argument falls back to reference equality.
			if (obj is CustomData)
				return this.cdID == ((CustomData)obj).cdID;
			else
				return base.Equals(obj);
		}

		/// <summary>
		/// Hash code (used by NHibernate)
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// Kept in step with Equals. Changing cdID while the record sits in a hash-based set or
			// dictionary leaves it filed under its old hash.
			return this.cdID.GetHashCode();
		}

		/// <summary>
		/// Compare to other Custom data
		/// </summary>
		/// <param name="other">Custom data to compare to</param>
		/// <returns>See CompareTo documentation</returns>
		public int CompareTo(CustomData other)
		{
			// Orders by "description=value" text, not by ID, so this ordering can disagree with
			// Equals. A null argument throws.
			return this.ToString().CompareTo(other.ToString());
		}

		/// <summary>
		/// Return a copy of the original record in user session at the time of method invocation
		/// </summary>
		/// <returns>Cloned object</returns>
		public CustomData CloneData()
		{
			// The copy starts as a new record. It takes no cdID (stays 0), cdParentID, cdIsParent
			// or modified/deleted stamps, and only the fields listed below carry over.
			CustomData copyOf = new CustomData();
			copyOf.customDataType = this.customDataType;
			copyOf.cdDescr = this.cdDescr;
			copyOf.cdValue = this.cdValue;

			// The array reference is shared, not copied, so changing its bytes changes both
			// records.
			copyOf.cdValueData = this.cdValueData;

			copyOf.cdPrivate = this.cdPrivate;
			copyOf.cdSensData = this.cdSensData;
			copyOf.cdQuickArch = this.cdQuickArch;
			copyOf.cdSourceID = this.cdSourceID;

			copyOf.cdSettings = this.cdSettings;

			copyOf.cdCopyToChildren = this.cdCopyToChildren;
			copyOf.cdIncrementStep = this.cdIncrementStep;

			//reset timestamp (this way next insert/update sets new/right timestamps)
			copyOf.cdValid = true;
			TableUtils.SetUserTimestamp(copyOf, "cdAdded", "cdAddedBy", Globals.loggedUserID);

			return copyOf;
		}

		/// <summary>
		/// Increments custom data value (should apply only to custom data of type int)
		/// </summary>
		/// <returns>true if value was incremented</returns>
		public Boolean IncrementDataValue()
		{
			// Only numeric types are incremented. Any other type, or no type, leaves cdValue
			// untouched and returns false.
			if (this.customDataType != null && this.customDataType.cdtGenType == CDGenTypes.DG_NUMBER)
			{
				Object actVal = CustomDataUtils.ParseObject(this.customDataType.cdtGenType, this.customDataType.cdtFormat, this.cdValue);
				// An empty or unparsable value counts as 0. With step 2.5 it becomes 2.5 before
				// formatting.
				if (actVal == null || !(actVal is double))
					actVal = 0D;

				// The float step is widened to double with its float rounding. A step of 0.1f adds
				// 0.10000000149011612, and the result then passes through FormatObject.
				double newVal = ((double)actVal) + cdIncrementStep;
				this.cdValue = CustomDataUtils.FormatObject(customDataType.cdtGenType, this.customDataType.cdtFormat, newVal);

				return true;
			}
			else
				return false;
		}
	}
}
