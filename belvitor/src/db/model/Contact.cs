using System;

namespace belvitor.db.model
{
	/// <summary>
	/// Auto generated entity for Contact
    /// </summary>
	[Serializable]
    public class Contact : IComparable
    {

        #region Private fields
		
		private long _coID;
		private ContactType _contactType;
		private ContactCategory _contactCategory;
		/// <summary>
		/// With [Serializable], every field without [NonSerialized] is serialized. That includes
		/// this parent contact, the type and category objects, and each item in _coGrID, so each of
		/// them must itself be serializable.
		/// </summary>
		private Contact _parentContact;
		private bool _coValid;
		private bool _coPrivate;
		private bool _coSensData;
		private bool _coQuickArch;
		private string _coToken;
		private string _coCompanyName;
		private string _coCompanyType;
		private string _coTitle;
		private string _coFirstName;
		private string _coMiddleNames;
		private string _coLastName;
		private string _coJobTitle;
		private string _coAddress1;
		private string _coAddress2;
		private string _coCity;
		private string _coState;
		private string _coZIP;
		private string _coPhone;
		private string _coFax;
		private string _coMobile;
		private string _coEmail;
		private string _coHomeAddress1;
		private string _coHomeAddress2;
        private string _coHomeCity;
        private string _coHomeState;
        private string _coHomeZIP;
        private string _coHomePhone;
        private string _coHomeFax;
        private string _coHomeEmail;
		private string _coExtType;
		private string _coExtID;
		private System.Nullable<long> _coEntryFormID;
		private System.Nullable<System.DateTime> _coAdded;
		private System.Nullable<long> _coAddedBy;
		private System.Nullable<System.DateTime> _coModified;
		private System.Nullable<long> _coModifiedBy;
		private System.Nullable<System.DateTime> _coDeleted;
        private System.Nullable<long> _coDeletedBy;
        /// <summary>
        /// Starts as an empty list, so coGrID is not null unless a caller assigns null through the
        /// setter.
        /// </summary>
        private System.Collections.ArrayList _coGrID = new System.Collections.ArrayList();
        #endregion

        #region Public properties

		/// <summary>
		/// Contact's primary key
		/// </summary>		
		public virtual long coID
		{
			get 
			{ 
				return this._coID;
			}
			set 
			{ 
				this._coID = value;
			}
		}

		/// <summary>
		/// Contact type
		/// </summary>		
		public virtual ContactType contactType
		{
			get 
			{ 
				return this._contactType;
			}
			set 
			{ 
				this._contactType = value;
			}
		}

		/// <summary>
		/// Contact category
		/// </summary>		
		public virtual ContactCategory contactCategory
		{
			get 
			{ 
				return this._contactCategory;
			}
			set 
			{ 
				this._contactCategory = value;
			}
		}

		public virtual Contact parentContact
		{
			get 
			{ 
				return this._parentContact;
			}
			set 
			{ 
				this._parentContact = value;
			}
		}

		/// <summary>
		/// Contact line has to be validate for company AND person
		/// </summary>		
		public virtual bool coValid
		{
			get 
			{ 
				return this._coValid;
			}
			set 
			{ 
				this._coValid = value;
			}
		}

		/// <summary>
		/// Person use this contact line for her/his own 
		/// </summary>		
		public virtual bool coPrivate
		{
			get 
			{ 
				return this._coPrivate;
			}
			set 
			{ 
				this._coPrivate = value;
			}
		}

		/// <summary>
		/// This contact line is considered sensitive
		/// </summary>		
		public virtual bool coSensData
		{
			get 
			{ 
				return this._coSensData;
			}
			set 
			{ 
				this._coSensData = value;
			}
		}

		/// <summary>
		/// This contact will be quick-arched if the archive app is on.
		/// </summary>		
		public virtual bool coQuickArch
		{
			get 
			{ 
				return this._coQuickArch;
			}
			set 
			{ 
				this._coQuickArch = value;
			}
		}

		/// <summary>
		/// Contact's token
		/// </summary>		
		public string coToken
		{
			get 
			{ 
				return this._coToken;
			}
			set 
			{ 
				this._coToken = value;
			}
		}

		/// <summary>
		/// Company's legal name
		/// </summary>		
		public virtual string coCompanyName
		{
			get 
			{ 
				return this._coCompanyName;
			}
			set 
			{ 
				this._coCompanyName = value;
			}
		}

		/// <summary>
		/// Company's legal type: LLC, Ltd., Corporation
		/// </summary>		
		public virtual string coCompanyType
		{
			get 
			{ 
				return this._coCompanyType;
			}
			set 
			{ 
				this._coCompanyType = value;
			}
		}

		/// <summary>
		/// Contact person's title, e.g. Dr.
		/// </summary>		
		public virtual string coTitle
		{
			get 
			{ 
				return this._coTitle;
			}
			set 
			{ 
				this._coTitle = value;
			}
		}

		/// <summary>
		/// Contact person's first name
		/// </summary>		
		public virtual string coFirstName
		{
			get 
			{ 
				return this._coFirstName;
			}
			set 
			{ 
				this._coFirstName = value;
			}
		}

		/// <summary>
		/// Contact person's other names
		/// </summary>		
		public virtual string coMiddleNames
		{
			get 
			{ 
				return this._coMiddleNames;
			}
			set 
			{ 
				this._coMiddleNames = value;
			}
		}

		/// <summary>
		/// Contact person's last name
		/// </summary>		
		public virtual string coLastName
		{
			get 
			{ 
				return this._coLastName;
			}
			set 
			{ 
				this._coLastName = value;
			}
		}

		/// <summary>
		/// Contact person's job title
		/// </summary>		
		public virtual string coJobTitle
		{
			get 
			{ 
				return this._coJobTitle;
			}
			set 
			{ 
				this._coJobTitle = value;
			}
		}

		/// <summary>
		/// Contact's address, first line
		/// </summary>		
		public virtual string coAddress1
		{
			get 
			{ 
				return this._coAddress1;
			}
			set 
			{ 
				this._coAddress1 = value;
			}
		}

		/// <summary>
		/// Contact's address, second line
		/// </summary>		
		public virtual string coAddress2
		{
			get 
			{ 
				return this._coAddress2;
			}
			set 
			{ 
				this._coAddress2 = value;
			}
		}

		/// <summary>
		/// Contact's city
		/// </summary>		
		public virtual string coCity
		{
			get 
			{ 
				return this._coCity;
			}
			set 
			{ 
				this._coCity = value;
			}
		}

		/// <summary>
		/// Contact's state
		/// </summary>		
		public virtual string coState
		{
			get 
			{ 
				return this._coState;
			}
			set 
			{ 
				this._coState = value;
			}
		}

		/// <summary>
		/// Contact's ZIP code
		/// </summary>		
		public virtual string coZIP
		{
			get 
			{ 
				return this._coZIP;
			}
			set 
			{ 
				this._coZIP = value;
			}
		}

		/// <summary>
		/// Contact's phone
		/// </summary>		
		public virtual string coPhone
		{
			get 
			{ 
				return this._coPhone;
			}
			set 
			{ 
				this._coPhone = value;
			}
		}

		/// <summary>
		/// Contact's fax
		/// </summary>		
		public virtual string coFax
		{
			get 
			{ 
				return this._coFax;
			}
			set 
			{ 
				this._coFax = value;
			}
		}

		/// <summary>
		/// Contact's mobile phone
		/// </summary>		
		public virtual string coMobile
		{
			get 
			{ 
				return this._coMobile;
			}
			set 
			{ 
				this._coMobile = value;
			}
		}

		/// <summary>
		/// Contact's e-mail
		/// </summary>		
		public virtual string coEmail
		{
			get 
			{ 
				return this._coEmail;
			}
			set 
			{ 
				this._coEmail = value;
			}
		}

		/// <summary>
		/// Contact's home address, first line
		/// </summary>		
		public virtual string coHomeAddress1
		{
			get 
			{ 
				return this._coHomeAddress1;
			}
			set 
			{ 
				this._coHomeAddress1 = value;
			}
		}

		/// <summary>
		/// Contact's home address, second line
		/// </summary>		
		public virtual string coHomeAddress2
		{
			get 
			{ 
				return this._coHomeAddress2;
			}
			set 
			{ 
				this._coHomeAddress2 = value;
			}
		}

		/// <summary>
		/// Contact's home city
		/// </summary>		
		public virtual string coHomeCity
		{
			get 
			{ 
				return this._coHomeCity;
			}
			set 
			{ 
				this._coHomeCity = value;
			}
		}

		/// <summary>
		/// Contact's home state
		/// </summary>		
		public virtual string coHomeState
		{
			get 
			{ 
				return this._coHomeState;
			}
			set 
			{ 
				this._coHomeState = value;
			}
		}

		/// <summary>
		/// Contact's home ZIP code
		/// </summary>		
		public virtual string coHomeZIP
		{
			get 
			{ 
				return this._coHomeZIP;
			}
			set 
			{ 
				this._coHomeZIP = value;
			}
		}

		/// <summary>
		/// Contact's home phone
		/// </summary>		
		public virtual string coHomePhone
		{
			get 
			{ 
				return this._coHomePhone;
			}
			set 
			{ 
				this._coHomePhone = value;
			}
		}

		/// <summary>
		/// Contact's home fax
		/// </summary>		
		public virtual string coHomeFax
		{
			get 
			{ 
				return this._coHomeFax;
			}
			set 
			{ 
				this._coHomeFax = value;
			}
		}

		/// <summary>
		/// Contact's home e-mail
		/// </summary>		
		public string coHomeEmail
		{
			get 
			{ 
				return this._coHomeEmail;
			}
			set 
			{ 
				this._coHomeEmail = value;
			}
		}

		/// <summary>
		/// If a contact is of an external type, e.g. from a database, this is the type's name
		/// </summary>		
		public virtual string coExtType
		{
			get 
			{ 
				return this._coExtType;
			}
			set 
			{ 
				this._coExtType = value;
			}
		}

		/// <summary>
		/// If a contact is of an external type, e.g. from a database, this the id of the external type
		/// </summary>		
		public virtual string coExtID
		{
			get 
			{ 
				return this._coExtID;
			}
			set 
			{ 
				this._coExtID = value;
			}
		}

		/// <summary>
		/// Form ID that created the contact
		/// </summary>		
		public virtual System.Nullable<long> coEntryFormID
		{
			get 
			{ 
				return this._coEntryFormID;
			}
			set 
			{ 
				this._coEntryFormID = value;
			}
		}

		/// <summary>
		/// Date that field was created
		/// </summary>		
		public virtual System.Nullable<System.DateTime> coAdded
		{
			get 
			{ 
				return this._coAdded;
			}
			set 
			{ 
				this._coAdded = value;
			}
		}

		/// <summary>
		/// User who added the field
		/// </summary>		
		public virtual System.Nullable<long> coAddedBy
		{
			get 
			{ 
				return this._coAddedBy;
			}
			set 
			{ 
				this._coAddedBy = value;
			}
		}

		/// <summary>
		/// Last date that field was modified
		/// </summary>		
		public virtual System.Nullable<System.DateTime> coModified
		{
			get 
			{ 
				return this._coModified;
			}
			set 
			{ 
				this._coModified = value;
			}
		}

		/// <summary>
		/// Last user who modified the field
		/// </summary>		
		public virtual System.Nullable<long> coModifiedBy
		{
			get 
			{ 
				return this._coModifiedBy;
			}
			set 
			{ 
				this._coModifiedBy = value;
			}
		}

		/// <summary>
		/// Date that field was deleted
		/// </summary>		
		public virtual System.Nullable<System.DateTime> coDeleted
		{
			get 
			{ 
				return this._coDeleted;
			}
			set 
			{ 
				this._coDeleted = value;
			}
		}

		/// <summary>
		/// User who deleted the field
		/// </summary>		
		public virtual System.Nullable<long> coDeletedBy
		{
			get 
			{ 
				return this._coDeletedBy;
			}
			set 
			{ 
				this._coDeletedBy = value;
			}
		}
        
        /// <summary>
        /// Text to be displayed in an address field when only one contact is present
        /// </summary>
        public String coContactNames
        {
            get
            {
                // This is computed on every read and has no setter, so it always reflects the
                // current name and company fields.
                return GetSingleContactText();
            }
        }


        /// <summary>
        /// 隶属于该客户的群组
        /// </summary>
        public virtual System.Collections.ArrayList coGrID
        {
            set
            {
                // The list is stored as given, not copied, so later changes the caller makes to it
                // show up here.
                this._coGrID = value;
            }
            get
            {
                return this._coGrID;
            }
        }

        #endregion

        public override string ToString()
        {
            // This is the same test as IsCompanyOrOrg. Companies and organizations show their
            // company name and type, e.g. "Example Trading" and "Ltd" give "Example Trading Ltd".
            // Everyone else shows first and last name. A person with no names yields a single
            // space, and with only "Sam" set yields "Sam ".
            if (contactType != null && contactType.ctParent)
                //company name must not be null
                return (this._coCompanyName != null ? this._coCompanyName : "") + (this._coCompanyType != null ? " " + this._coCompanyType : "");
            else 
                return (this._coFirstName != null ? this._coFirstName : "") + " " + (this._coLastName != null ? this._coLastName : "");
        }

        /// <summary>
        /// Wraps ToString() to represent the contact as one text element.
        /// <example>
        /// Private contact's display text will be "Sam Strong"
        /// Organization contact's display text will be "Example Trading Ltd"
        /// Company contact's display text will be "Sam Strong (Example Trading Ltd)" if company exists,
        ///                                         "Sam Strong" otherwise
        /// </example>
        /// </summary>
        /// <returns>Text, that can be used as the contact's single display element</returns>
        public String GetSingleContactText()
        {
            // Trimming removes the stray spaces ToString leaves when a name part is missing, so
            // "Sam " becomes "Sam".
            String text = this.ToString().Trim();
            // A company's ToString already holds its company name, so the company is appended in
            // brackets only for a person. This gives "Sam Strong (Example Trading Ltd)", or just
            // "Sam Strong" when the company name is null or empty.
            if (!IsCompanyOrOrg())
            {
                String companyName = _coCompanyName != null && _coCompanyName.Length > 0 ? _coCompanyName : string.Empty;
                    
                //company information is stored was separately
                if (companyName != null && companyName.Length > 0)
                {
                    //It's a company contact, append the complete name to its name, e.g. "Sam Strong (Example Trading Ltd)"
                    text += " (" + companyName + ")";
                }
            }
            return text;
        }

        /// <summary>
        /// Enumerates the contact's properties for the tooltip controls.
        /// </summary>
        /// <returns>Tooltip text</returns>
        public String GetTooltipText()
        {
            String text;
            // The first line comes from the untrimmed ToString. Each later line appears only when
            // its field is non-empty, and every line ends with "\r\n". The company name is
            // repeated only for a person, because a company's first line already carries it. Only
            // the token is trimmed before its empty check, so a phone of "  " still prints "Tel:
            // ".
            text = ToString()
                + "\r\n" + (!IsCompanyOrOrg() && _coCompanyName != null && _coCompanyName.Length > 0 ? _coCompanyName + "\r\n" : string.Empty)
                + (_coToken != null && _coToken.Trim().Length > 0 ? coToken + "\r\n" : string.Empty)
                + (coJobTitle != null && coJobTitle.Length > 0 ? coJobTitle + "\r\n" : string.Empty)
                + (coPhone != null && coPhone.Length > 0 ? "Tel: " + coPhone + "\r\n" : string.Empty)
                + (coFax != null && coFax.Length > 0 ? "Fax: " + coFax + "\r\n" : string.Empty)
                + (coMobile != null && coMobile.Length > 0 ? "GSM: " + coMobile + "\r\n" : string.Empty)
                + (coEmail != null && coEmail.Length > 0 ? "E-mail: " + coEmail + "\r\n" : string.Empty);
            return text;
        }

        /// <summary>
        /// Determines whether a contact is an organization or normal company.
        /// A normal company can have multiple contacts (via the groups feature).
        /// An organization must not have multiple contacts.
        /// </summary>
        /// <returns>true if the contact is a company or an organization</returns>
        public Boolean IsCompanyOrOrg()
        {
            // The result is false when contactType is null, so a contact with no type is handled
            // as a person by ToString, GetSingleContactText and GetTooltipText.
            return contactType != null && contactType.ctParent;
        }


        /// <summary>
        /// Enables the current instance of Contact to be compared to another object
        /// <overrides>Object.Equals</overrides>
        /// </summary>
        /// <param name="obj">An abitrary object</param>
        /// <returns></returns>
        public override Boolean Equals(object obj)
        {
            if (obj is Contact)
            {
                // Equality rests only on coID, so two instances holding the same row are equal
                // even if their other fields differ. Every new instance starts with coID 0, so
                // unsaved contacts all equal each other until an ID is assigned.
                return (coID == ((Contact)obj).coID);
            }
            else
            {
                // For a null or non-Contact argument this falls back to reference equality, which
                // is false unless obj is this same instance.
                return base.Equals(obj);
            }

        }

        /// <summary>
        /// Generates a hash code for contact, basically returning the ID. 
        /// </summary>
        /// <overrides>object.GetHashCode</overrides>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // This must stay in step with Equals, which also uses only coID. Changing coID while
            // the contact sits in a hashed collection leaves it under its old hash, where lookups
            // no longer find it.
            return coID.GetHashCode();
        }


        public int CompareTo(object other)
        {
            // The cast means other must be a Contact, or an InvalidCastException is thrown.
            // Ordering is by display text using the current culture's string comparison, not by
            // coID. So two different contacts with the same name compare as 0 while Equals still
            // tells them apart.
            return this.ToString().CompareTo(((Contact)other).ToString());
        }
	}
}
