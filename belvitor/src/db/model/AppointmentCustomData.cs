/*
 * An NHibernate entity that links one Appointment to one CustomData record. It has a validity flag
 * and nullable added, modified and deleted times, each paired with a user ID. Every property is
 * virtual, as NHibernate requires for the lazy-loading proxies it generates.
 */
using System;
namespace belvitor.db.model {
	/// <summary>
	/// Description for AppointmentCustomData.
	/// </summary>
	public class AppointmentCustomData {
		#region Private Fields
		private long _acdID;
		private Appointment _appointment;
		private CustomData _customData;
		private bool _acdValid;
		/// <summary>
		/// The audit stamps are nullable, so a row can exist without any added, modified or deleted
		/// time or user recorded.
		/// </summary>
		private DateTime? _acdAdded;
		private long? _acdAddedBy;
		private DateTime? _acdModified;
		private long? _acdModifiedBy;
		private DateTime? _acdDeleted;
		private long? _acdDeletedBy;
		#endregion
        #region Public Properties
        public virtual long acdID {
			get { return _acdID; }
			set { _acdID = value; }
		}
		public virtual Appointment appointment {
			get { return _appointment; }
			set { _appointment = value; }
		}
		public virtual CustomData customData {
			get { return _customData; }
			set { _customData = value; }
		}
		public virtual bool acdValid {
			get { return _acdValid; }
			set { _acdValid = value; }
		}
		public virtual DateTime? acdAdded {
			get { return _acdAdded; }
			set { _acdAdded = value; }
		}
		public virtual long? acdAddedBy {
			get { return _acdAddedBy; }
			set { _acdAddedBy = value; }
		}
		public virtual DateTime? acdModified {
			get { return _acdModified; }
			set { _acdModified = value; }
		}
		public virtual long? acdModifiedBy {
			get { return _acdModifiedBy; }
			set { _acdModifiedBy = value; }
		}
		public virtual DateTime? acdDeleted {
			get { return _acdDeleted; }
			set { _acdDeleted = value; }
		}
		public virtual long? acdDeletedBy {
			get { return _acdDeletedBy; }
			set { _acdDeletedBy = value; }
		}
		#endregion
        #region Override Methods
        /// <summary>
        /// Shows the linked custom data's text, so calling it while customData is null throws
        /// NullReferenceException.
        /// </summary>
        public override string ToString() {
			return _customData.ToString();
		}
		#endregion
    }
}
