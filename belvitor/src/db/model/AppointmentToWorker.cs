/*
 * Holds one link row between an appointment ID and a contact ID, with a valid flag and nullable
 * stamps for when and by whom the row was added, modified and deleted. Every property is virtual
 * and only reads or writes its backing field.
 */
using System;

namespace belvitor.db.model
{
	public class AppointmentToWorker
	{
        private long _awID;
        public virtual long awID
        {
			get {return _awID;}
			set {_awID = value;}
		}

        private long _awApID;
        public virtual long awApID
        {
			get {return _awApID;}
			set {_awApID = value;}
		}

        private long _awCoID;
        public virtual long awCoID
        {
			get {return _awCoID;}
			set {_awCoID = value;}
		}

		#region BelviTor data members

        private bool _awValid;
        public virtual bool awValid
        {
			get {return _awValid;}
			set {_awValid = value;}
		}

        /// <summary>
        /// The stamps below are nullable, so an unset time or user stays null rather than zero.
        /// </summary>
        private DateTime? _awAdded;
        public virtual DateTime? awAdded
        {
			get {return _awAdded;}
			set {_awAdded = value;}
		}

		private long? _awAddedBy;
        public virtual long? awAddedBy
        {
			get {return _awAddedBy;}
			set {_awAddedBy = value;}
		}

        private DateTime? _awModified;
        public virtual DateTime? awModified
        {
			get {return _awModified;}
			set {_awModified = value;}
		}

        private long? _awModifiedBy;
        public virtual long? awModifiedBy
        {
			get {return _awModifiedBy;}
			set {_awModifiedBy = value;}
		}

        private DateTime? _awDeleted;
        public virtual DateTime? awDeleted
        {
			get {return _awDeleted;}
			set {_awDeleted = value;}
		}

        private long? _awDeletedBy;
        public virtual long? awDeletedBy
        {
			get {return _awDeletedBy;}
			set {_awDeletedBy = value;}
		}

		#endregion

		public override string ToString() 
		{
			// Shows the two linked IDs; for example, appointment 5 and contact 12 give 5<->12.
			return _awApID+"<->"+_awCoID;
		}
	}
}
