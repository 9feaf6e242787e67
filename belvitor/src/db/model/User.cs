/*
 * Holds one user row: login name and password strings, a permissions number, name, postal and
 * contact fields, an optional company ID, a list of group IDs, an alerts flag and the nullable
 * audit pairs. Every value is stored as given, with no validation or formatting. Equality and
 * hashing rest on usID alone, while ToString and CompareTo use the username. Users therefore sort
 * alphabetically, yet two users with different names but the same ID are equal.
 */
using System;
using System.Collections;

namespace belvitor.db.model{	
	/// <summary>
	/// This object represents a specific record in the
	/// 'Users' table.
	/// </summary>
    public class User : IComparable
    {
        #region Variables 
        /// <summary>
        /// Sole input to Equals and GetHashCode; two unsaved users both at 0 count as equal.
        /// </summary>
        private long _usID;
        private bool _usValid;
        private string _usUsername;
        private string _usPassword;
        /// <summary>
        /// A plain long with no interpretation in this class; any meaning of its bits or values
        /// lives in the code that reads it.
        /// </summary>
        private long _usPermissions;
        private string _usFirstName;
        private string _usLastName;
        private string _usAddress1;
        private string _usAddress2;
        private string _usCity;
        private string _usState;
        private string _usZIP;
        private string _usPhone;
        private string _usFax;
        private string _usMobile;
        private string _usEmail;
        /// <summary>
        /// Nullable, so a user with no company holds null rather than 0.
        /// </summary>
        private long? _usCoID;
        /// <summary>
        /// Starts as an empty list, so reading usGrID on a new object never gives null unless a
        /// caller assigns null through the setter. The ArrayList is untyped, so nothing checks what
        /// element type is stored.
        /// </summary>
        private ArrayList _usGrID = new ArrayList();
        private bool _usAllowAlerts;
        private DateTime? _usAdded;
        private long? _usAddedBy;
        private DateTime? _usModified;
        private long? _usModifiedBy;
        private DateTime? _usDeleted;
        private long? _usDeletedBy;
        #endregion

        #region Virtual Properties
        public virtual long usID
        {
            get { return this._usID; }
            set { this._usID = value; }
        }

        public virtual bool usValid
        {
            get { return this._usValid; }
            set { this._usValid = value; }
        }

        public virtual string usUsername
        {
            get { return this._usUsername; }
            set { this._usUsername = value; }
        }

        public virtual string usPassword
        {
            get { return this._usPassword; }
            set { this._usPassword = value; }
        }

        public virtual long usPermissions
        {
            get { return this._usPermissions; }
            set { this._usPermissions = value; }
        }

        public virtual string usFirstName
        {
            get { return this._usFirstName; }
            set { this._usFirstName = value; }
        }

        public virtual string usLastName
        {
            get { return this._usLastName; }
            set { this._usLastName = value; }
        }

        public virtual string usAddress1
        {
            get { return this._usAddress1; }
            set { this._usAddress1 = value; }
        }

        public virtual string usAddress2
        {
            get { return this._usAddress2; }
            set { this._usAddress2 = value; }
        }

        public virtual string usCity
        {
            get { return this._usCity; }
            set { this._usCity = value; }
        }

        public virtual string usState
        {
            get { return this._usState; }
            set { this._usState = value; }
        }

        public virtual string usZIP
        {
            get { return this._usZIP; }
            set { this._usZIP = value; }
        }

        public virtual string usPhone
        {
            get { return this._usPhone; }
            set { this._usPhone = value; }
        }

        public virtual string usFax
        {
            get { return this._usFax; }
            set { this._usFax = value; }
        }

        public virtual string usMobile
        {
            get { return this._usMobile; }
            set { this._usMobile = value; }
        }

        public virtual string usEmail
        {
            get { return this._usEmail; }
            set { this._usEmail = value; }
        }

        public virtual long? usCoID
        {
            get { return this._usCoID; }
            set { this._usCoID = value; }
        }

        /// <summary>
        /// The getter returns the list itself, so adding to it changes this user in place. The
        /// setter swaps in a new list, and any caller still holding the old one no longer sees this
        /// user's groups.
        /// </summary>
        public virtual ArrayList usGrID
        {
            get { return this._usGrID; }
            set { this._usGrID = value; }
        }

        public virtual bool usAllowAlerts
        {
            get { return this._usAllowAlerts; }
            set { this._usAllowAlerts = value; }
        }

        public virtual DateTime? usAdded
        {
            get { return this._usAdded; }
            set { this._usAdded = value; }
        }

        public virtual long? usAddedBy
        {
            get { return this._usAddedBy; }
            set { this._usAddedBy = value; }
        }

        public virtual DateTime? usModified
        {
            get { return this._usModified; }
            set { this._usModified = value; }
        }

        public virtual long? usModifiedBy
        {
            get { return this._usModifiedBy; }
            set { this._usModifiedBy = value; }
        }

        public virtual DateTime? usDeleted
        {
            get { return this._usDeleted; }
            set { this._usDeleted = value; }
        }

        public long? usDeletedBy
        {
            get { return this._usDeletedBy; }
            set { this._usDeletedBy = value; }
        }
        #endregion

        /// <summary>
        /// Reads the field directly and returns null when no username is set.
        /// </summary>
        public override string ToString()
        {
            return this._usUsername;
        }

        /// <summary>
        /// Any other type, or null, falls back to object.Equals, which is reference equality and so
        /// yields false here.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj is User)
                return usID == ((User) obj).usID;
            else
                return base.Equals(obj);
        }


        /// <summary>
        /// Matches Equals by hashing only usID, so equal users land in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.usID.GetHashCode();
        }
        
        /// <summary>
        /// Sorts users by ascending username.
        /// </summary>
        public int CompareTo(object other)
        {
            // Uses culture-sensitive comparison. Culture rules put "alice" before "Bob", whereas
            // an ordinal comparison would put "Bob" first because 'B' is 66 and 'a' is 97. Another
            // type throws InvalidCastException, and a null username on this instance throws
            // NullReferenceException.
            return (this.usUsername.CompareTo(((User) other).usUsername));
        }
	}
}
