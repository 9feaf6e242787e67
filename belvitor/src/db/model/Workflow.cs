using System;
using System.Text;
using System.Collections;

using belvitor.db.dao;
using belvitor.gui.tools;

namespace belvitor.db.model
{
	/// <summary>
	/// Workflow definition
	/// </summary>
	[Serializable()]
	public class Workflow : IComparable
	{
		// Primary key
		private long _wfID;  // Workflow ID

		// Persistent properties
		private Category _category;   // Workflow category
		/// <summary>
		/// FullName follows parent links until it reaches null, so the chain must end; a cycle
		/// would never finish.
		/// </summary>
		private Workflow _parent;   // Parent workflow
		private Workflow _root;   // Root of workflow

		// Timestamp
		private Boolean _wfValid;
		private Int32 _wfNumSteps;
		private Int32 _wfStepNo;
		private String _wfWorkflowDesc;
		private Int32 _wfImportance;
		private Int32? _wfDueDays;
		private bool _wfPrivate;
		private Boolean _wfSensData;
		private Boolean _wfQuickArch;
		private Int64? _wfEntryFormID;
		private DateTime? _wfAdded;
		private Int64? _wfAddedBy;
		private DateTime? _wfModified;
		private Int64? _wfModifiedBy;
		private DateTime? _wfDeleted;
		private Int64? _wfDeletedBy;

		/// <summary>
		/// Workflow ID
		/// </summary>
		public virtual long wfID
		{
			get { return _wfID; }
			set { _wfID = value; }
		}

		/// <summary>
		/// Workflow category
		/// </summary>
		public virtual Category category
		{
			get { return _category; }
			set { _category = value; }
		}

		/// <summary>
		/// Parent workflow
		/// </summary>
		public virtual Workflow parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		/// <summary>
		/// Root of workflow
		/// </summary>
		public virtual Workflow root
		{
			get { return _root; }
			set { _root = value; }
		}

		/// <summary>
		/// Is record valid (deleted)
		/// </summary>
		public virtual Boolean wfValid
		{
			get { return _wfValid; }
			set { _wfValid = value; }
		}

		/// <summary>
		/// Workflow number of steps
		/// </summary>
		public virtual Int32 wfNumSteps
		{
			get { return _wfNumSteps; }
			set { _wfNumSteps = value; }
		}

		/// <summary>
		/// Workflow number of step
		/// </summary>
		public virtual Int32 wfStepNo
		{
			get { return _wfStepNo; }
			set { _wfStepNo = value; }
		}

		/// <summary>
		/// Workflow description
		/// </summary>
		public virtual String wfWorkflowDesc
		{
			get { return _wfWorkflowDesc; }
			set { _wfWorkflowDesc = value; }
		}

		/// <summary>
		/// Relative step importance
		/// </summary>
		public virtual Int32 wfImportance
		{
			get { return _wfImportance; }
			set { _wfImportance = value; }
		}

		/// <summary>
		/// Due days to complete step 
		/// </summary>
		public virtual Int32? wfDueDays
		{
			get { return _wfDueDays; }
			set { _wfDueDays = value; }
		}

		/// <summary>
		/// Is record private
		/// </summary>
		public virtual Boolean wfPrivate
		{
			get { return _wfPrivate; }
			set { _wfPrivate = value; }
		}

		/// <summary>
		/// Contains sensitive data
		/// </summary>
		public virtual Boolean wfSensData
		{
			get { return _wfSensData; }
			set { _wfSensData = value; }
		}

		/// <summary>
		/// Should record be quick-archived
		/// </summary>
		public virtual Boolean wfQuickArch
		{
			get { return _wfQuickArch; }
			set { _wfQuickArch = value; }
		}

		/// <summary>
		/// Entry form to be used by this step
		/// </summary>
		public virtual Int64? wfEntryFormID
		{
			get { return _wfEntryFormID; }
			set { _wfEntryFormID = value; }
		}
		
		public virtual DateTime? wfAdded
		{
			get { return _wfAdded; }
			set { _wfAdded = value; }
		}

		public virtual Int64? wfAddedBy
		{
			get { return _wfAddedBy; }
			set { _wfAddedBy = value; }
		}

		public virtual DateTime? wfModified
		{
			get { return _wfModified; }
			set { _wfModified = value; }
		}

		public virtual Int64? wfModifiedBy
		{
			get { return _wfModifiedBy; }
			set { _wfModifiedBy = value; }
		}

		public virtual DateTime? wfDeleted
		{
			get { return _wfDeleted; }
			set { _wfDeleted = value; }
		}

		public virtual Int64? wfDeletedBy
		{
			get { return _wfDeletedBy; }
			set { _wfDeletedBy = value; }
		}

		/*
		 * Service methods
		 */

		/// <summary>
		/// String representation
		/// </summary>
		/// <returns>String representation</returns>
		public override string ToString()
		{
			// Add step number if exist
			if (_wfStepNo != 0)
				return _wfStepNo + ". " + _wfWorkflowDesc;

			// Workflow description
			return _wfWorkflowDesc;
		}

		/// <summary>
		/// Full workflow hierarchy name (string representation)
		/// </summary>
		/// <returns>Full workflow hierarchy name separated by " / " (string representation)</returns>
		public String FullName()
		{
			// Builds the name from this node up to the root, putting each ancestor in front. For
			// example, step 2 "Review" under "Main" gives "Main / 2. Review".
			String s = String.Empty;
			for (Workflow p = this; p != null; p = p.parent)
				s = p.ToString() + (s.Length > 0 ? " / " + s : "");
			return s;
		}

		/// <summary>
		/// Gets record data for tooltip
		/// </summary>
		/// <returns>Record data for tooltip</returns>
		public String GetTooltipText()
		{
			// Lines end in CRLF. The final Trim drops the trailing line break and the blank
			// separator when no audit lines follow.
			StringBuilder sb = new StringBuilder();

			// Workflow full name
			sb.Append(this.FullName()).Append("\r\n");

			// Category
			if (category != null)
				sb.Append(category.FullName()).Append("\r\n");

			// Due days
			if (wfDueDays != null && wfDueDays > 0)
			{
				// Null, zero or negative due days are left out of the tooltip.
				String sDueDays = this.wfDueDays.ToString();
				sb.Append(LangUtils.GetResString("procTipEstDays")).Append(sDueDays).Append(' ').Append(LangUtils.GetResString("procTipEstLblDays")).Append("\r\n");
			}
			
			// Record added, modified, deleted
			sb.Append("\r\n");
			if (this.wfAdded != null)
			{
				sb.Append(LangUtils.GetResString("procTipAdded")).Append(DateUtils.DateTimeToString(this.wfAdded));
				if (this.wfAddedBy != null)
					sb.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(this.wfAddedBy));
				sb.Append("\r\n");
			}
			// Modified is shown only when it differs from Added, so a record saved once is not
			// listed twice.
			if (this.wfModified != null && (wfModified != this.wfAdded))
			{
				sb.Append(LangUtils.GetResString("docTipModified")).Append(DateUtils.DateTimeToString(this.wfModified));
				if (this.wfModifiedBy != null)
					sb.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(this.wfModifiedBy));
				sb.Append("\r\n");
			}
			if (this.wfDeleted != null)
			{
				sb.Append(LangUtils.GetResString("procTipDeleted")).Append(DateUtils.DateTimeToString(this.wfDeleted));
				if (this.wfDeletedBy != null)
					sb.Append(LangUtils.GetResString("procTipBy")).Append(CacheDAO.GetUserByID(this.wfDeletedBy));
				sb.Append("\r\n");
			}

			// Prepare
			return sb.ToString().Trim();
		}

		/// <summary>
		/// Check if workflow equals given ID
		/// </summary>
		/// <param name="obj">Workflow to compare to</param>
		/// <returns>true if equals</returns>
		public override bool Equals(object obj)
		{
			// Equality uses wfID only. Two unsaved workflows that both still have ID 0 compare
			// equal.
			if (obj is Workflow)
				return this.wfID == ((Workflow)obj).wfID;
			else
				return base.Equals(obj);
		}

		/// <summary>
		/// Hash code (used by NHibernate)
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			// Hashes the same key Equals compares, so equal workflows land in the same hash
			// bucket.
			return this.wfID.GetHashCode();
		}

		/// <summary>
		/// Compare to other workflow
		/// </summary>
		/// <param name="other">Workflow to compare to</param>
		/// <returns>See CompareTo documentation</returns>
		public int CompareTo(Object other)
		{
			// Sorts by display text, including the step prefix. "10. X" sorts before "2. Y"
			// because the digits are compared as text. other must be a non-null Workflow, or the
			// cast or call throws.
			return this.ToString().CompareTo(((Workflow)other).ToString());
		}

		/// <summary>
		/// Group IDs where workflow is visible (but not assigned) (not stored in database)
		/// </summary>
		public virtual ArrayList wfGrID
		{
			get { return _wfGrID; }
			set { _wfGrID = value; }
		}
		/// <summary>
		/// Starts as an empty list, so callers can add group IDs without a null check.
		/// </summary>
		private ArrayList _wfGrID = new ArrayList();

		/// <summary>
		/// Workflow category shortcut name (for tooltips)
		/// </summary>
		public String wflowCategoryShortName
		{
			get
			{
				// The category token is preferred when it is non-empty. Otherwise the full
				// category name is used, and an empty string when there is no category.
				if (this.category != null)
				{
					if (this.category.catToken != null && this.category.catToken.Length > 0)
						return this.category.catToken;
					else
						return this.category.catCategory;
				}
				else
					return String.Empty;
			}
		}

		/// <summary>
		/// Return a copy of the original record in user session at the time of method invocation
		/// </summary>
		/// <returns>Cloned object</returns>
		public Workflow CloneData()
		{
			// Copies only the step data. ID, category, parent, root and group list keep their
			// defaults. The copy is always valid and is stamped as added now by the logged-in
			// user. Modified and deleted stay null.
			Workflow copyOf = new Workflow();
			// category ignored
			copyOf.wfNumSteps = this.wfNumSteps;
			copyOf.wfStepNo = this.wfStepNo;
			copyOf.wfWorkflowDesc = this.wfWorkflowDesc;
			copyOf.wfImportance = this.wfImportance;
			copyOf.wfDueDays = this.wfDueDays;
			copyOf.wfPrivate = this.wfPrivate;
			copyOf.wfSensData = this.wfSensData;
			copyOf.wfQuickArch = this.wfQuickArch;
			copyOf.wfValid = true;

			//reset timestamp (this way next insert/update sets new/right timestamps)
			copyOf.wfAdded = DateTime.Now;
			copyOf.wfAddedBy = Globals.loggedUserID;

			return copyOf;
		}
	}
}
