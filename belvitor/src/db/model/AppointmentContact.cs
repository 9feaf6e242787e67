/*
 * Holds one link between an Appointment and a Contact, with its own ID, a valid flag and audit
 * stamps; each property only stores and returns its backing field, and the text form is taken from
 * the linked contact.
 */
using System;

namespace belvitor.db.model {
	/// <summary>
	/// Appointment and Contact are in a many-to-many relationship.
	/// </summary>
	public class AppointmentContact {   

		private 	long 		_acID;
		private 	Appointment   _appointment;
		private 	Contact 	_contact;
		private 	bool 		_acValid;
		/// <summary>
		/// Each audit time is paired with the ID of the user who made that change, and both stay
		/// null until the step happens.
		/// </summary>
		private		DateTime?	_acAdded;
		private		long?		_acAddedBy;
		private		DateTime?	_acModified;
		private		long?		_acModifiedBy;
		private		DateTime?	_acDeleted;
		private		long?		_acDeletedBy;
		
		public virtual long acID {
			get {return _acID;}
			set {_acID=value;}
		}
		
		public virtual Appointment appointment {
			get {return _appointment;}
			set {_appointment=value;}
		}
		
		public virtual Contact contact {
			get {return _contact;}
			set {_contact=value;}
		}
		
		public virtual bool acValid {
			get {return _acValid;}
			set {_acValid=value;}
		}

		public virtual DateTime? acAdded {
			get {return _acAdded;}
			set {_acAdded=value;}
		}

		public virtual long? acAddedBy {
			get {return _acAddedBy;}
			set {_acAddedBy=value;}
		}

		public virtual DateTime? acModified {
			get {return _acModified;}
			set {_acModified=value;}
		}

		public virtual long? acModifiedBy {
			get {return _acModifiedBy;}
			set {_acModifiedBy=value;}
		}

		public virtual DateTime? acDeleted {
			get {return _acDeleted;}
			set {_acDeleted=value;}
		}

		public virtual long? acDeletedBy {
			get {return _acDeletedBy;}
			set {_acDeletedBy=value;}
		}

		public override string ToString()
		{
			// A contact must be set before this is called, as _contact is used directly.
			return _contact.ToString();
		}

	}
}
