/*
 * Serializable process entity that forms a tree: parent links each step to its owner, root points
 * to the top process, and prStepNo numbers the steps. On top of the mapped fields it builds
 * display text (ToString, FullName, GetTooltipText) from localized labels, user names and contact
 * info held elsewhere. It orders processes with CompareTo, stamps who and when on check or
 * uncheck, and makes an unsaved copy with CloneData. Equality and hashing use prID only, so
 * objects loaded separately for the same row match.
 */
namespace belvitor.db.model
{
	using System;
	
	[System.SerializableAttribute()]
	public class Process : System.IComparable
	{
		private long _prID;
		
		private belvitor.db.model.Category _category;
		
		private Nullable<long> _prWfID;
		
		private belvitor.db.model.ProcessStatus _status;
		
		private belvitor.db.model.Process _parent;
		
		private belvitor.db.model.Process _root;
		
		private bool _prValid;
		
		private int _prNumSteps;
		
		private int _prStepNo;
		
		private string _prProcessDesc;
		
		private int _prImportance;
		
		private int _prPriority;
		
		private float _prEstDays;
		
		/// <summary>
		/// The step shown as current in the tooltip; it is consulted only while prDeleted is null.
		/// </summary>
		private belvitor.db.model.Process _procStep;
		
		private Nullable<System.DateTime> _prDueDate;
		
		private bool _prPrivate;
		
		private bool _prSensData;
		
		private bool _prQuickArch;
		
		private Nullable<System.DateTime> _prStartedOn;
		
		private Nullable<long> _prStartedBy;
		
		private Nullable<System.DateTime> _prFinishedOn;
		
		private Nullable<long> _prFinishedBy;
		
		private Nullable<long> _prEntryFormID;
		
		private Nullable<System.DateTime> _prChecked;
		
		private Nullable<long> _prCheckedBy;
		
		private Nullable<System.DateTime> _prUnchecked;
		
		private Nullable<long> _prUncheckedBy;
		
		private Nullable<System.DateTime> _prAdded;
		
		private Nullable<long> _prAddedBy;
		
		private Nullable<System.DateTime> _prModified;
		
		private Nullable<long> _prModifiedBy;
		
		private Nullable<System.DateTime> _prDeleted;
		
		private Nullable<long> _prDeletedBy;
		
		/// <summary>
		/// Both id lists start empty, so GetTooltipText can iterate them unless a setter assigns
		/// null.
		/// </summary>
		private System.Collections.ArrayList _prGrID = new System.Collections.ArrayList();
		
		/// <summary>
		/// Holds worker ids that are read back as long; GetTooltipText unboxes each element, so an
		/// element of another type throws InvalidCastException there.
		/// </summary>
		private System.Collections.ArrayList _prWrID = new System.Collections.ArrayList();
		
		private Process _curOrNextStep;
		
		private Process _prevStep;
		
		public virtual long prID
		{
			get
			{
				return this._prID;
			}
			set
			{
				this._prID = value;
			}
		}
		
		public virtual belvitor.db.model.Category category
		{
			get
			{
				return this._category;
			}
			set
			{
				this._category = value;
			}
		}
		
		public virtual Nullable<long> prWfID
		{
			get
			{
				return this._prWfID;
			}
			set
			{
				this._prWfID = value;
			}
		}
		
		public virtual belvitor.db.model.ProcessStatus status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}
		
		public virtual belvitor.db.model.Process parent
		{
			get
			{
				return this._parent;
			}
			set
			{
				this._parent = value;
			}
		}
		
		public virtual belvitor.db.model.Process root
		{
			get
			{
				return this._root;
			}
			set
			{
				this._root = value;
			}
		}
		
		public virtual System.Collections.ArrayList prGrID
		{
			get
			{
				return this._prGrID;
			}
			set
			{
				this._prGrID = value;
			}
		}
		
		public virtual System.Collections.ArrayList prWrID
		{
			get
			{
				return this._prWrID;
			}
			set
			{
				this._prWrID = value;
			}
		}
		
		public virtual bool prValid
		{
			get
			{
				return this._prValid;
			}
			set
			{
				this._prValid = value;
			}
		}
		
		public virtual int prNumSteps
		{
			get
			{
				return this._prNumSteps;
			}
			set
			{
				this._prNumSteps = value;
			}
		}
		
		public virtual int prStepNo
		{
			get
			{
				return this._prStepNo;
			}
			set
			{
				this._prStepNo = value;
			}
		}
		
		public virtual string prProcessDesc
		{
			get
			{
				return this._prProcessDesc;
			}
			set
			{
				this._prProcessDesc = value;
			}
		}
		
		public virtual int prImportance
		{
			get
			{
				return this._prImportance;
			}
			set
			{
				this._prImportance = value;
			}
		}
		
		public int prPriority
		{
			get
			{
				return this._prPriority;
			}
			set
			{
				this._prPriority = value;
			}
		}
		
		public float prEstDays
		{
			get
			{
				return this._prEstDays;
			}
			set
			{
				this._prEstDays = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prDueDate
		{
			get
			{
				return this._prDueDate;
			}
			set
			{
				this._prDueDate = value;
			}
		}
		
		public virtual bool prPrivate
		{
			get
			{
				return this._prPrivate;
			}
			set
			{
				this._prPrivate = value;
			}
		}
		
		public virtual bool prSensData
		{
			get
			{
				return this._prSensData;
			}
			set
			{
				this._prSensData = value;
			}
		}
		
		public virtual bool prQuickArch
		{
			get
			{
				return this._prQuickArch;
			}
			set
			{
				this._prQuickArch = value;
			}
		}
		
		public virtual Process procStep
		{
			get
			{
				return this._procStep;
			}
			set
			{
				this._procStep = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prStartedOn
		{
			get
			{
				return this._prStartedOn;
			}
			set
			{
				this._prStartedOn = value;
			}
		}
		
		public virtual Nullable<long> prStartedBy
		{
			get
			{
				return this._prStartedBy;
			}
			set
			{
				this._prStartedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prFinishedOn
		{
			get
			{
				return this._prFinishedOn;
			}
			set
			{
				this._prFinishedOn = value;
			}
		}
		
		public virtual Nullable<long> prFinishedBy
		{
			get
			{
				return this._prFinishedBy;
			}
			set
			{
				this._prFinishedBy = value;
			}
		}
		
		public virtual Nullable<long> prEntryFormID
		{
			get
			{
				return this._prEntryFormID;
			}
			set
			{
				this._prEntryFormID = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prChecked
		{
			get
			{
				return this._prChecked;
			}
			set
			{
				this._prChecked = value;
			}
		}
		
		public virtual Nullable<long> prCheckedBy
		{
			get
			{
				return this._prCheckedBy;
			}
			set
			{
				this._prCheckedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prUnchecked
		{
			get
			{
				return this._prUnchecked;
			}
			set
			{
				this._prUnchecked = value;
			}
		}
		
		public virtual Nullable<long> prUncheckedBy
		{
			get
			{
				return this._prUncheckedBy;
			}
			set
			{
				this._prUncheckedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prAdded
		{
			get
			{
				return this._prAdded;
			}
			set
			{
				this._prAdded = value;
			}
		}
		
		public virtual Nullable<long> prAddedBy
		{
			get
			{
				return this._prAddedBy;
			}
			set
			{
				this._prAddedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prModified
		{
			get
			{
				return this._prModified;
			}
			set
			{
				this._prModified = value;
			}
		}
		
		public virtual Nullable<long> prModifiedBy
		{
			get
			{
				return this._prModifiedBy;
			}
			set
			{
				this._prModifiedBy = value;
			}
		}
		
		public virtual Nullable<System.DateTime> prDeleted
		{
			get
			{
				return this._prDeleted;
			}
			set
			{
				this._prDeleted = value;
			}
		}
		
		public virtual Nullable<long> prDeletedBy
		{
			get
			{
				return this._prDeletedBy;
			}
			set
			{
				this._prDeletedBy = value;
			}
		}
		
		public override string ToString()
		{
			// A non-zero step number is prefixed: step 3 named Review shows as "3. Review", while
			// step 0 shows the description alone.
			if ((this._prStepNo != 0))
			{
				return (this._prStepNo.ToString() + (". " + this._prProcessDesc));
			}
			else
			{
				return this._prProcessDesc;
			}
		}
		
		public string FullName()
		{
			// Walks up the parent chain, putting each ancestor's text in front: step "2. Sign"
			// under process "Contract" yields "Contract / 2. Sign".
			string fullName = string.Empty;
			Process entry = this;
			while ((entry != null))
			{
				fullName = (entry.ToString() + ((fullName.Length > 0) ? (" / " + fullName) : ""));
				// The loop stops only at a process whose parent is null.
				entry = ((entry.parent != null) ? entry.parent : null);
			}
			return fullName;
		}
		
		/// <summary>
		/// Builds multi-line tooltip text: path and status, category path, due date, estimate,
		/// current step and an optional worker list, then a blank line and one line for each audit
		/// stamp that is set, each with the user when known.
		/// </summary>
		public string GetTooltipText()
		{
			System.Text.StringBuilder desc = new System.Text.StringBuilder();
			desc.Append(this.FullName());
			// Status and the current step are left out for deleted processes.
			if (((this.prDeleted == null) && (this.status != null)))
			{
				desc.Append(" - ").Append(this.status.ToString());
			}
			desc.Append("\r\n");
			if ((this.category != null))
			{
				// The category's own FullName supplies its path on the second line.
				desc.Append(this.category.FullName()).Append("\r\n");
			}
			if ((this.prDueDate != null))
			{
				// Dates go through DateUtils.DateTimeToString; labels come from language resources
				// by key.
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipDueDate")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prDueDate)).Append("\r\n");
			}
			// Zero or negative estimates are not shown.
			if ((this.prEstDays > 0))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipEstDays"));
				desc.Append(belvitor.gui.tools.ProcessUtils.GetEstTimeDesc(this.prEstDays));
				desc.Append("\r\n");
			}
			if (((this.prDeleted == null) 
						&& (this.procStep != null)))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipCurStep")).Append(this.procStep.ToString()).Append("\r\n");
			}
			// Worker names appear only when the shared setting showProcessWorkers is on; it
			// defaults to false.
			bool showWrID = belvitor.gui.settings.SharedSettings.GetSharedSettingBool("showProcessWorkers", false);
			if (showWrID)
			{
				if ((this.prWrID.Count > 0))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipAssignedTo"));
				}
				// i counts every worker id, including those whose lookup returns null, so "; "
				// goes before each printed name that follows the first id in the list.
				int i = 0;
				foreach (long wrID in this.prWrID)
				{
					// Each worker id is looked up through ContactsDAO; a null result prints
					// nothing.
					string contactVal = belvitor.db.dao.ContactsDAO.GetContactBaseInfo(wrID);
					if ((contactVal != null))
					{
						if ((i > 0))
						{
							desc.Append("; ");
						}
						desc.Append(contactVal);
					}
					i++;
				}
				// The line break after the worker list is added only when there are worker ids.
				if ((this.prWrID.Count > 0))
				{
					desc.Append("\r\n");
				}
			}
			// Separates the descriptive part from the audit stamps.
			desc.Append("\r\n");
			// Each stamp line holds the label and the date, plus the "by" label and the user name
			// from CacheDAO when the user id is set.
			if ((this.prAdded != null))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipAdded")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prAdded));
				if ((this.prAddedBy != null))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipBy")).Append(belvitor.db.dao.CacheDAO.GetUserByID(this.prAddedBy));
				}
				desc.Append("\r\n");
			}
			if ((this.prStartedOn != null))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipStarted")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prStartedOn));
				if ((this.prStartedBy != null))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipBy")).Append(belvitor.db.dao.CacheDAO.GetUserByID(this.prStartedBy));
				}
				desc.Append("\r\n");
			}
			if ((this.prChecked != null))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipMarked")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prChecked));
				if ((this.prCheckedBy != null))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipBy")).Append(belvitor.db.dao.CacheDAO.GetUserByID(this.prCheckedBy));
				}
				desc.Append("\r\n");
			}
			if ((this.prFinishedOn != null))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipFinished")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prFinishedOn));
				if ((this.prFinishedBy != null))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipBy")).Append(belvitor.db.dao.CacheDAO.GetUserByID(this.prFinishedBy));
				}
				desc.Append("\r\n");
			}
			if ((this.prDeleted != null))
			{
				desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipDeleted")).Append(belvitor.gui.tools.DateUtils.DateTimeToString(this.prDeleted));
				if ((this.prDeletedBy != null))
				{
					desc.Append(belvitor.gui.tools.LangUtils.GetResString("procTipBy")).Append(belvitor.db.dao.CacheDAO.GetUserByID(this.prDeletedBy));
				}
				desc.Append("\r\n");
			}
			// Trim removes the trailing line breaks left by the last section.
			return desc.ToString().Trim();
		}
		
		public override bool Equals(object obj)
		{
			// Processes are equal when their prIDs match; unsaved ones all hold 0 and so are equal
			// to each other.
			if ((obj is Process))
			{
				return (this.prID == ((Process)(obj)).prID);
			}
			return base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			return this.prID.GetHashCode();
		}
		
		/// <summary>
		/// Orders two top-level processes by description, a process against its own direct step or
		/// two steps of the same parent by prStepNo, and every other pair by prID. Parents are
		/// compared by reference here, while Equals compares prID.
		/// </summary>
		public int CompareTo(object other)
		{
			// A non-Process argument throws InvalidCastException at this cast.
			Process otherProc = ((Process)(other));
			if (((this.parent == null) 
						&& (otherProc.parent == null)))
			{
				return this.prProcessDesc.CompareTo(otherProc.prProcessDesc);
			}
			if (((this.parent == null) 
						&& (otherProc.parent != null)))
			{
				if ((otherProc.parent == this))
				{
					return this.prStepNo.CompareTo(otherProc.prStepNo);
				}
			}
			if (((this.parent != null) 
						&& (otherProc.parent == null)))
			{
				if ((this.parent == otherProc))
				{
					// This is the case where the other process is this step's parent; the step's
					// prStepNo is compared directly with the parent's.
					return this.prStepNo.CompareTo(otherProc.prStepNo);
				}
			}
			if (((this.parent != null) 
						&& (otherProc.parent != null)))
			{
				if ((this.parent == otherProc.parent))
				{
					return this.prStepNo.CompareTo(otherProc.prStepNo);
				}
			}
			if ((otherProc == null))
			{
				return 0;
			}
			return this.prID.CompareTo(otherProc.prID);
		}
		
		public virtual string StartedBy
		{
			// Resolves the starter's user name through CacheDAO on each read.
			get
			{
				return belvitor.db.dao.CacheDAO.GetUserName(this._prStartedBy);
			}
		}
		
		public virtual string FinishedBy
		{
			get
			{
				return belvitor.db.dao.CacheDAO.GetUserName(this._prFinishedBy);
			}
		}
		
		public bool IsChecked
		{
			get
			{
				return this._prChecked.HasValue;
			}
			set
			{
				// Acts only on a change: checking stamps prChecked and prCheckedBy with the
				// current time and the logged-in user and clears the unchecked pair, and
				// unchecking does the reverse. Setting the current state again keeps the old
				// stamps.
				if ((value != this._prChecked.HasValue))
				{
					this._prChecked = ((value == false) ? null : new Nullable<System.DateTime>(System.DateTime.Now));
					this._prCheckedBy = ((value == false) ? null : new Nullable<long>(belvitor.gui.tools.Globals.loggedUserID));
					this._prUnchecked = ((value == true) ? null : new Nullable<System.DateTime>(System.DateTime.Now));
					this._prUncheckedBy = ((value == true) ? null : new Nullable<long>(belvitor.gui.tools.Globals.loggedUserID));
				}
			}
		}
		
		public Process curOrNextStep
		{
			get
			{
				return this._curOrNextStep;
			}
			set
			{
				this._curOrNextStep = value;
			}
		}
		
		public Process prevStep
		{
			get
			{
				return this._prevStep;
			}
			set
			{
				this._prevStep = value;
			}
		}
		
		public int procPriority
		{
			get
			{
				// Importance weighs a hundred times as much as priority: importance 2 with
				// priority 5 gives 205, which sorts above importance 1 with priority 99 (199).
				return ((this._prImportance * 100) 
							+ this._prPriority);
			}
		}
		
		public string procCategoryShortName
		{
			get
			{
				// Prefers the category's non-empty catToken, else catCategory; without a category
				// it returns an empty string.
				if ((this.category != null))
				{
					if (((this.category.catToken != null) 
								&& (this.category.catToken.Length > 0)))
					{
						return this.category.catToken;
					}
					return this.category.catCategory;
				}
				return string.Empty;
			}
		}
		
		public string procEstTime
		{
			get
			{
				return belvitor.gui.tools.ProcessUtils.GetEstTimeDesc(this.prEstDays);
			}
		}
		
		public Process CloneData()
		{
			// Copies description, status, scheduling, privacy flags and the start, finish and
			// check stamps, but not prID, category, parent, root, procStep, prEntryFormID, the id
			// lists, or the modified and deleted stamps.
			Process cloned = new Process();
			cloned.prWfID = this.prWfID;
			cloned.status = this.status;
			cloned.prNumSteps = this.prNumSteps;
			// The copy starts with step number 0, is marked valid and gets an added stamp of now
			// by the logged-in user, so its ToString shows no step prefix.
			cloned.prStepNo = 0;
			cloned.prProcessDesc = this.prProcessDesc;
			cloned.prImportance = this.prImportance;
			cloned.prPriority = this.prPriority;
			cloned.prEstDays = this.prEstDays;
			cloned.prDueDate = this.prDueDate;
			cloned.prStartedOn = this.prStartedOn;
			cloned.prStartedBy = this.prStartedBy;
			cloned.prFinishedOn = this.prFinishedOn;
			cloned.prFinishedBy = this.prFinishedBy;
			cloned.prPrivate = this.prPrivate;
			cloned.prSensData = this.prSensData;
			cloned.prQuickArch = this.prQuickArch;
			cloned.prChecked = this.prChecked;
			cloned.prCheckedBy = this.prCheckedBy;
			cloned.prUnchecked = this.prUnchecked;
			cloned.prUncheckedBy = this.prUncheckedBy;
			cloned.prValid = true;
			cloned.prAdded = new System.Nullable<System.DateTime>(System.DateTime.Now);
			cloned.prAddedBy = new System.Nullable<long>(belvitor.gui.tools.Globals.loggedUserID);
			return cloned;
		}
	}
}
