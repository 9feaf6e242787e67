/*
 * Holds one category record that can point to a parent category by ID, so categories form a tree
 * whose parents are looked up through CacheDAO.GetCategoryByID. FullName walks that chain to build
 * a path, and GetTooltipText puts the path, token and localized added, modified and deleted lines
 * together. Equality and hash codes depend only on catID, while sorting uses parent ID and then
 * name. CloneData starts a new valid record from the editable values, stamped with the current
 * time and the logged user.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace belvitor.db.model {

	/// <summary>
	/// Category, that can be used in DMS objects.
	/// </summary>
	[Serializable]
	public class Category : IComparable {   

		private 	long 		_catID;
		private 	bool 		_catValid;
		/// <summary>
		/// Null marks a top-level category: FullName stops there and CompareTo treats it as parent
		/// 0.
		/// </summary>
		private 	long? 		_catParentID;
		private 	string		_catCategory;
		private 	string		_catToken;
		private 	string		_catDescription;
		private 	bool 		_catPrivate;
		private 	bool 		_catSensData;
		private 	bool		_catQuickArch;
		private 	long?		_catEntryFormID;
		private		DateTime?	_catAdded;
		private		long?		_catAddedBy;
		private		DateTime?	_catModified;
		private		long?		_catModifiedBy;
		private		DateTime?	_catDeleted;
		private		long?		_catDeletedBy;

		public virtual long catID {
			get {return _catID;}
			set {_catID=value;}
		}
		
		public virtual bool catValid {
			get {return _catValid;}
			set {_catValid=value;}
		}

		public virtual long? catParentID {
			get {return _catParentID;}
			set {_catParentID=value;}
		}

		public virtual String catCategory {
			get {return _catCategory;}
			set {_catCategory=value;}
		}

		public String catToken {
			get {return _catToken;}
			set {_catToken=value;}
		}

		public String catDescription {
			get {return _catDescription;}
			set {_catDescription=value;}
		}

		public virtual bool catPrivate {
			get {return _catPrivate;}
			set {_catPrivate=value;}
		}

		public virtual bool catSensData {
			get {return _catSensData;}
			set {_catSensData=value;}
		}

		public virtual bool catQuickArch {
			get {return _catQuickArch;}
			set {_catQuickArch=value;}
		}

		public virtual long? catEntryFormID {
			get {return _catEntryFormID;}
			set {_catEntryFormID=value;}
		}

		public virtual DateTime? catAdded {
			get {return _catAdded;}
			set {_catAdded=value;}
		}

		public virtual long? catAddedBy {
			get {return _catAddedBy;}
			set {_catAddedBy=value;}
		}

		public virtual DateTime? catModified {
			get {return _catModified;}
			set {_catModified=value;}
		}

		public virtual long? catModifiedBy {
			get {return _catModifiedBy;}
			set {_catModifiedBy=value;}
		}

		public virtual DateTime? catDeleted {
			get {return _catDeleted;}
			set {_catDeleted=value;}
		}

		public virtual long? catDeletedBy {
			get {return _catDeletedBy;}
			set {_catDeletedBy=value;}
		}

		/// <summary>
		/// This object's string representation.
		/// </summary>
		public override string ToString()
		{
			return _catCategory;
		}

		/// <summary>
		/// Category's full category name, incl. all parents, separated by '/'.
		/// </summary>
		public string FullName()
		{
			// Build the name of category incl. parent categories
			string sb = String.Empty;
			// Walks up from this category, adding each parent's name in front; for "Invoices"
			// under "Finance" with no further parent, the text goes "Invoices", then "Finance /
			// Invoices", and the loop ends when no parent ID is set or the cache returns null.
			Category cat = this;
			while (cat!=null)
			{
				sb = cat.ToString() + (sb.Length>0?" / "+sb:"");
				cat = (cat.catParentID!=null) ? dao.CacheDAO.GetCategoryByID(cat.catParentID.Value) : null;
			}

			return sb;
		}

		/// <summary>
		/// Get tooltip style text with category description.
		/// </summary>
		public string GetTooltipText()
		{
			// Build text
			StringBuilder text = new StringBuilder();
			// Full path comes first; the final Trim removes trailing line breaks when no audit
			// lines follow.
			text.Append(FullName()).Append("\r\n");
			// Token line is added only when the token has non-blank text.
			if (catToken!=null && catToken.Trim().Length>0)
			{
				text.Append(catToken).Append("\r\n");
			}
			// Blank line separates the name and token from the audit lines.
			text.Append("\r\n");
			
			// Add
			if (catAdded!=null)
			{
				text.Append(gui.tools.LangUtils.GetResString("procTipAdded"))
					.Append(gui.tools.DateUtils.DateTimeToString(catAdded));
				if (catAddedBy!=null)
				{
					text.Append(gui.tools.LangUtils.GetResString("procTipBy"))
						.Append(dao.CacheDAO.GetUserByID(catAddedBy));
				}
				text.Append("\r\n");
			}
			
			// Modify
			if (catModified!=null && catAdded!=catModified)
			{
				// Modified line is left out when its time equals the added time, so an unchanged
				// record shows only its added line.
				text.Append(gui.tools.LangUtils.GetResString("docTipModified"))
					.Append(gui.tools.DateUtils.DateTimeToString(catModified));
				if (catModifiedBy!=null)
				{
					text.Append(gui.tools.LangUtils.GetResString("procTipBy"))
						.Append(dao.CacheDAO.GetUserByID(catModifiedBy));
				}
				text.Append("\r\n");
			}
			
			// Delete
			if (catDeleted!=null)
			{
				text.Append(gui.tools.LangUtils.GetResString("procTipDeleted"))
					.Append(gui.tools.DateUtils.DateTimeToString(catDeleted));
				if (catDeletedBy!=null)
				{
					text.Append(gui.tools.LangUtils.GetResString("procTipBy"))
						.Append(dao.CacheDAO.GetUserByID(catDeletedBy));
				}
				text.Append("\r\n");
			}

			// Return
			return text.ToString().Trim();
		}

		/// <summary>
		/// Get object equality value
		/// </summary>
		public override bool Equals(object obj)
		{
			// Two categories are equal when their IDs match, whatever their other values, so two
			// new records that both still have ID 0 compare equal.
			if (obj is Category)
			{
				return this.catID == ((Category)obj).catID;
			}
			else
			{
				// Objects that are not a Category fall back to the object's default equality.
				return base.Equals(obj);
			}
		}

		/// <summary>
		/// Get hashcode from the object ID.
		/// </summary>
		public override int GetHashCode()
		{
			// Hash uses only catID, matching Equals, so hashed collections find a category by ID.
			return this.catID.GetHashCode();
		}

		/// <summary>
		/// Compare category with other category. Compare parent category and name.
		/// </summary>
		public int CompareTo(object other)
		{
			// The other object must be a Category, as the cast has no type check.
			Category cat = (Category)other;
			// Top-level categories count as parent 0, so they sort before children of parent 5;
			// categories with the same parent are ordered by their name text.
			long thisParID = (this.catParentID!=null)?this.catParentID.Value:0;
			long otherParID = (cat.catParentID!=null)?cat.catParentID.Value:0;
			if (thisParID!=otherParID)
			{
				return thisParID.CompareTo(otherParID);
			}
			else
			{
				return ToString().CompareTo(cat.ToString());
			}
		}


        // Category security (authority <-> category)
		private System.Collections.ArrayList _catGrID = new System.Collections.ArrayList();
		/// <summary>
		/// Starts as an empty list, and CloneData does not copy it, so a clone starts with none.
		/// </summary>
		public virtual System.Collections.ArrayList catGrID {
			get {return _catGrID;}
			set {_catGrID=value;}
		}


		/// <summary>
		/// Clone "not system" data from existing category into new one.
		/// </summary>
		public Category CloneData()
		{
			// The new object keeps catID 0 and gets no parent, entry form or group list; only
			// name, token, description and the three flags are carried over.
			Category cat = new Category();
			cat.catCategory = catCategory;
			cat.catToken = catToken;
			cat.catDescription = catDescription;
			cat.catPrivate = catPrivate;
			cat.catSensData	= catSensData;
			cat.catQuickArch = catQuickArch;
			cat.catValid = true;
			// Stamp uses the local clock and the logged user ID from Globals.
			cat.catAdded = DateTime.Now;
			cat.catAddedBy = gui.tools.Globals.loggedUserID;
			return cat;
		}

	}
} // namespace
