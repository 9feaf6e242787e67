/*
 * Links one Document object to one Note object, with a valid flag and nullable stamps for adding,
 * modifying and deleting the link. Every property is virtual and only reads or writes its backing
 * field.
 */
using System;

namespace belvitor.db.model
{
	public class DocumentNote
	{
        private long _dnID;
        public virtual long dnID
        {
			get {return _dnID;}
			set {_dnID = value;}
		}

        private Document _document;
        public virtual Document document
		{
			get {return _document;}
			set {_document = value;}
		}
		
        private Note _note;
        public virtual Note note
		{
			get {return _note;}
			set {_note = value;}
		}

		#region BelviTor data members

        private bool _dnValid;
        public virtual bool dnValid
		{
			get {return _dnValid;}
			set {_dnValid = value;}
		}

        /// <summary>
        /// These stamps stay null until set, while the valid flag above defaults to false.
        /// </summary>
        private DateTime? _dnAdded;
        public virtual DateTime? dnAdded	
        {
			get {return _dnAdded;}
			set {_dnAdded = value;}
		}

        private long? _dnAddedBy;
        public virtual long? dnAddedBy
		{
			get {return _dnAddedBy;}
			set {_dnAddedBy = value;}
		}

        private DateTime? _dnModified;
        public virtual DateTime? dnModified	
        {
			get {return _dnModified;}
			set {_dnModified = value;}
		}

        private long? _dnModifiedBy;
        public virtual long? dnModifiedBy	
        {
			get {return _dnModifiedBy;}
			set {_dnModifiedBy = value;}
		}

        private DateTime? _dnDeleted;
        public virtual DateTime? dnDeleted	
        {
			get {return _dnDeleted;}
			set {_dnDeleted = value;}
		}

        private long? _dnDeletedBy;
        public virtual long? dnDeletedBy	
        {
			get {return _dnDeletedBy;}
			set {_dnDeletedBy = value;}
		}

		#endregion

		public override string ToString() 
		{ 
			// The text comes from the linked note alone, so the note must be set before this is
			// called.
			return _note.ToString();
		}
	}
}
