/*
 * Model records for user groups, document types and links between a document and a group. Each one
 * keeps an ID, a validity flag, and nullable added, modified and deleted stamps with the numeric
 * ID of who made them. All properties are virtual plain getters and setters, so a runtime subclass
 * can override them. Only Group is serializable, defines equality by ID and sorts by name; the
 * other two classes compare by reference.
 */
using System;
using System.Collections;

namespace belvitor.db.model
{
	/// <summary>
	/// Equality and hashing here use grID, while ordering uses the group name.
	/// </summary>
	[Serializable]
	public class Group : IComparable
	{
		/// <summary>
		/// Untyped list of user IDs linked to the group; it is created empty, so a new instance
		/// never hands out null here unless the setter assigns it.
		/// </summary>
		private ArrayList _grUsID = new ArrayList();

		private long _grID;
		private bool _grValid;
		private string _grGroup;
		private long _grPermissions;
		/// <summary>
		/// The audit stamps stay null until they are assigned, and the By fields hold a numeric ID,
		/// not an object.
		/// </summary>
		private System.Nullable<System.DateTime> _grAdded;
		private System.Nullable<long> _grAddedBy;
		private System.Nullable<System.DateTime> _grModified;
		private System.Nullable<long> _grModifiedBy;
		private System.Nullable<System.DateTime> _grDeleted;
		private System.Nullable<long> _grDeletedBy;

		#region Public properties
		public virtual long grID
		{
			get { return _grID; }
			set { _grID = value; }
		}
		public virtual bool grValid
		{
			get { return _grValid; }
			set { _grValid = value; }
		}
		public virtual string grGroup
		{
			get { return _grGroup; }
			set { _grGroup = value; }
		}
		public virtual long grPermissions
		{
			get { return _grPermissions; }
			set { _grPermissions = value; }
		}
		public virtual System.Nullable<System.DateTime> grAdded
		{
			get { return _grAdded; }
			set { _grAdded = value; }
		}
		public virtual System.Nullable<long> grAddedBy
		{
			get { return _grAddedBy; }
			set { _grAddedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> grModified
		{
			get { return _grModified; }
			set { _grModified = value; }
		}
		public virtual System.Nullable<long> grModifiedBy
		{
			get { return _grModifiedBy; }
			set { _grModifiedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> grDeleted
		{
			get { return _grDeleted; }
			set { _grDeleted = value; }
		}
		public virtual System.Nullable<long> grDeletedBy
		{
			get { return _grDeletedBy; }
			set { _grDeletedBy = value; }
		}
		public virtual ArrayList grUsID
		{
			get { return _grUsID; }
			set { _grUsID = value; }
		}
		#endregion

		/// <summary>
		/// Returns the group name, which is null on a fresh instance.
		/// </summary>
		public override string ToString()
		{
			return _grGroup;
		}

		/// <summary>
		/// Two Groups are equal when their IDs match, whatever their names are, so two unsaved
		/// groups that both have ID 0 compare equal. A non-Group argument falls back to reference
		/// equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Group)
			{
				return grID == ((Group) obj).grID;
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// The hash follows grID so that it agrees with Equals; changing grID while the group sits
		/// in a hash table would leave it under the wrong bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return grID.GetHashCode();
		}

		/// <summary>
		/// Compares by name with culture-sensitive string.CompareTo. A non-Group argument throws
		/// InvalidCastException, and a null argument or a null name on this instance throws
		/// NullReferenceException. Two groups with different IDs but the same name sort as equal.
		/// </summary>
		public int CompareTo(object other)
		{
			return grGroup.CompareTo(((Group) other).grGroup);
		}
	}

	/// <summary>
	/// Document type record with the same audit layout as Group, but without a member list,
	/// equality or ordering.
	/// </summary>
	public class DocumentType
	{
		private long _dtID;
		private bool _dtValid;
		private string _dtType;
		private System.Nullable<System.DateTime> _dtAdded;
		private System.Nullable<long> _dtAddedBy;
		private System.Nullable<System.DateTime> _dtModified;
		private System.Nullable<long> _dtModifiedBy;
		private System.Nullable<System.DateTime> _dtDeleted;
		private System.Nullable<long> _dtDeletedBy;

		#region Public properties
		public virtual long dtID
		{
			get { return _dtID; }
			set { _dtID = value; }
		}
		public virtual bool dtValid
		{
			get { return _dtValid; }
			set { _dtValid = value; }
		}
		public virtual string dtType
		{
			get { return _dtType; }
			set { _dtType = value; }
		}
		public virtual System.Nullable<System.DateTime> dtAdded
		{
			get { return _dtAdded; }
			set { _dtAdded = value; }
		}
		public virtual System.Nullable<long> dtAddedBy
		{
			get { return _dtAddedBy; }
			set { _dtAddedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dtModified
		{
			get { return _dtModified; }
			set { _dtModified = value; }
		}
		public virtual System.Nullable<long> dtModifiedBy
		{
			get { return _dtModifiedBy; }
			set { _dtModifiedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dtDeleted
		{
			get { return _dtDeleted; }
			set { _dtDeleted = value; }
		}
		public virtual System.Nullable<long> dtDeletedBy
		{
			get { return _dtDeletedBy; }
			set { _dtDeletedBy = value; }
		}
		#endregion

		public override string ToString()
		{
			// Returns the type name, which is null on a fresh instance.
			return _dtType;
		}
	}

	/// <summary>
	/// Link record that holds direct references to a Document and a Group rather than their IDs.
	/// </summary>
	public class DocumentTemplateToGroup
	{
		private long _dtgID;
		private Document _document;
		private Group _group;
		private bool _dtgValid;
		private System.Nullable<System.DateTime> _dtgAdded;
		private System.Nullable<long> _dtgAddedBy;
		private System.Nullable<System.DateTime> _dtgModified;
		private System.Nullable<long> _dtgModifiedBy;
		private System.Nullable<System.DateTime> _dtgDeleted;
		private System.Nullable<long> _dtgDeletedBy;

		#region Public properties
		public virtual long dtgID
		{
			get { return _dtgID; }
			set { _dtgID = value; }
		}
		public virtual Document document
		{
			get { return _document; }
			set { _document = value; }
		}
		public virtual Group group
		{
			get { return _group; }
			set { _group = value; }
		}
		public virtual bool dtgValid
		{
			get { return _dtgValid; }
			set { _dtgValid = value; }
		}
		public virtual System.Nullable<System.DateTime> dtgAdded
		{
			get { return _dtgAdded; }
			set { _dtgAdded = value; }
		}
		public virtual System.Nullable<long> dtgAddedBy
		{
			get { return _dtgAddedBy; }
			set { _dtgAddedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dtgModified
		{
			get { return _dtgModified; }
			set { _dtgModified = value; }
		}
		public virtual System.Nullable<long> dtgModifiedBy
		{
			get { return _dtgModifiedBy; }
			set { _dtgModifiedBy = value; }
		}
		public virtual System.Nullable<System.DateTime> dtgDeleted
		{
			get { return _dtgDeleted; }
			set { _dtgDeleted = value; }
		}
		public virtual System.Nullable<long> dtgDeletedBy
		{
			get { return _dtgDeletedBy; }
			set { _dtgDeletedBy = value; }
		}
		#endregion

		public override string ToString()
		{
			// Joins both sides' ToString with <->, for example …<->Sales for a group named Sales;
			// a null document or group throws NullReferenceException.
			return document.ToString() + "<->" + group.ToString();
		}
	}
}
