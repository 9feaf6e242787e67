/*
 * Holds one custom data value stored for a contact, linking the Contact, the
 * ContactCategoryCustomData entry and the CustomData definition, with a valid flag and audit
 * stamps. Each property only stores and returns its backing field, and the text form comes from
 * the linked custom data.
 */
using System;

namespace belvitor.db.model {

	/// <summary>
	/// Value of Contact custom data. 
	/// ContactCategoryCustomData is used, because categories are in aggregations.
	/// </summary>
	public class ContactCustomData {   

		private 	long 		_ccdID;
		private 	Contact   _contact;
		/// <summary>
		/// Link through ContactCategoryCustomData rather than the category itself, as categories
		/// are held in aggregations.
		/// </summary>
		private 	ContactCategoryCustomData 	_contactCategoryCustomData;
		private 	CustomData 		_customData;
		private 	bool 		_ccdValid;
		/// <summary>
		/// Audit times are paired with user IDs and stay null until that step happens.
		/// </summary>
		private		DateTime?	_ccdAdded;
		private		long?		_ccdAddedBy;
		private		DateTime?	_ccdModified;
		private		long?		_ccdModifiedBy;
		private		DateTime?	_ccdDeleted;
		private		long?		_ccdDeletedBy;
		
		public virtual long ccdID {
			get {return _ccdID;}
			set {_ccdID=value;}
		}
		
		public virtual Contact contact {
			get {return _contact;}
			set {_contact=value;}
		}
		
		public virtual ContactCategoryCustomData contactCategoryCustomData {
			get {return _contactCategoryCustomData;}
			set {_contactCategoryCustomData=value;}
		}
		
		public virtual CustomData customData {
			get {return _customData;}
			set {_customData=value;}
		}
		
		public virtual bool ccdValid {
			get {return _ccdValid;}
			set {_ccdValid=value;}
		}

		public virtual DateTime? ccdAdded {
			get {return _ccdAdded;}
			set {_ccdAdded=value;}
		}

		public virtual long? ccdAddedBy {
			get {return _ccdAddedBy;}
			set {_ccdAddedBy=value;}
		}

		public virtual DateTime? ccdModified {
			get {return _ccdModified;}
			set {_ccdModified=value;}
		}

		public virtual long? ccdModifiedBy {
			get {return _ccdModifiedBy;}
			set {_ccdModifiedBy=value;}
		}

		public virtual DateTime? ccdDeleted {
			get {return _ccdDeleted;}
			set {_ccdDeleted=value;}
		}

		public virtual long? ccdDeletedBy {
			get {return _ccdDeletedBy;}
			set {_ccdDeletedBy=value;}
		}

		public override string ToString()
		{
			// customData must be set before this is called, as _customData is used directly.
			return _customData.ToString();
		}
	}
}
