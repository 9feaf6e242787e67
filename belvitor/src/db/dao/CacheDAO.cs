/*
 * Keeps in-memory copies of the user, group, category, status, type, setting and appointment
 * category tables in static lists, which InitCaches fills from BaseDAO queries and TermCaches
 * empties again. While loading, it resolves the link tables (user to group, category to group)
 * into ID lists on the loaded User, Group and Category objects, so later lookups need no query.
 * Lookups walk these lists through FindByID or GetValidList under one shared lock, and a few
 * methods (AddNewCategory, RemoveCategory, SetSharedSetting) change the cached lists in place.
 * InitCaches must run before any lookup; until then every lookup returns null or an empty list.
 */
using System;
using System.Collections;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.db.dao
{
	/// <summary>
	/// In-memory caches of the small, often read DMSDATA tables (users, groups, types, categories, settings)
	/// </summary>
	internal sealed class CacheDAO
	{
		#region Private variables
		/// <summary>
		/// Guards every read and every swap of the lists below; C# locks are re-entrant, so helpers
		/// such as FindByID can lock again while InitCaches or AddNewCategory already holds it.
		/// </summary>
		private static Object lockCache = new Object();
		private static ArrayList alUsers = new ArrayList();
		private static ArrayList alGroups = new ArrayList();
		private static ArrayList alUsersToGroups = new ArrayList();
		private static ArrayList alProcStatuses = new ArrayList();
		private static ArrayList alCustomDataTypes = new ArrayList();
		private static ArrayList alContactTypes = new ArrayList();
		private static ArrayList alContactCategories = new ArrayList();
		private static ArrayList alDocCategories = new ArrayList();
		private static ArrayList alCategories = new ArrayList();
		private static ArrayList alSharedSettings = new ArrayList();
		private static ArrayList alAppointCategories = new ArrayList();
		#endregion

		#region Init / term
		internal static void InitCaches()
		{
			// Loads every cache group in one call.
			InitCaches(CacheLoadType.ALL);
		}

		/// <summary>
		/// Reloads only the groups whose flags are set in cltLoad, so one table can be refreshed
		/// without rereading the others.
		/// </summary>
		internal static void InitCaches(CacheLoadType cltLoad)
		{
			lock (lockCache)
			{
				if (IsLoad(cltLoad, CacheLoadType.USERS))
					alUsers = BaseDAO.GetDataList("from User", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.GROUPS))
					alGroups = BaseDAO.GetDataList("from Group", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.USERS_TO_GROUPS))
					alUsersToGroups = BaseDAO.GetDataList("from UserToGroup where ugValid<>0", null, (Hashtable)null);
				// Runs when any of the three user and group lists is reloaded, because the links
				// on the other cached objects would be stale; e.g. reloading only GROUPS rebuilds
				// the links from the users and links already cached.
				if (IsLoad(cltLoad, CacheLoadType.USERS) || IsLoad(cltLoad, CacheLoadType.GROUPS) || IsLoad(cltLoad, CacheLoadType.USERS_TO_GROUPS))
				{
					// Both ID lists are reset before relinking, so IDs from an earlier load do not
					// remain.
					foreach (User us in alUsers)
						us.usGrID = new ArrayList();
					foreach (Group gr in alGroups)
						gr.grUsID = new ArrayList();
					foreach (UserToGroup ug in alUsersToGroups)
					{
						User us = FindByID(alUsers, "usID", ug.ugUsID) as User;
						Group gr = FindByID(alGroups, "grID", ug.ugGrID) as Group;
						// Links whose user or group is not cached are skipped, and Contains keeps
						// a duplicate link row from adding the same ID twice.
						if (us != null && !us.usGrID.Contains(ug.ugGrID))
							us.usGrID.Add(ug.ugGrID);
						if (gr != null && !gr.grUsID.Contains(ug.ugUsID))
							gr.grUsID.Add(ug.ugUsID);
					}
				}
				if (IsLoad(cltLoad, CacheLoadType.PROC_STATUSES))
					alProcStatuses = BaseDAO.GetDataList("from ProcessStatus", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.CUSTOM_DATA_TYPES))
					alCustomDataTypes = BaseDAO.GetDataList("from CustomDataType", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.CONTACT_TYPES))
					alContactTypes = BaseDAO.GetDataList("from ContactType", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.CONTACT_CATEGORIES))
					alContactCategories = BaseDAO.GetDataList("from ContactCategory", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.DOCUMENT_CATEGORIES))
					alDocCategories = BaseDAO.GetDataList("from DocumentCategory", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.CATEGORIES))
				{
					alCategories = BaseDAO.GetDataList("from Category where catValid<>0 order by catID", null, (Hashtable)null);
					ArrayList alCatToGroups = BaseDAO.GetDataList("from CategoryToGroup where cgValid<>0", null, (Hashtable)null);
					foreach (CategoryToGroup cg in alCatToGroups)
					{
						Category cat = FindByID(alCategories, "catID", cg.cgCatID) as Category;
						// Only links to cached (valid) categories are kept, each group ID once.
						if (cat != null && !cat.catGrID.Contains(cg.cgGrID))
							cat.catGrID.Add(cg.cgGrID);
					}
				}
				if (IsLoad(cltLoad, CacheLoadType.SHARED_SETTINGS))
					alSharedSettings = BaseDAO.GetDataList("from SharedSetting where ssValid<>0", null, (Hashtable)null);
				if (IsLoad(cltLoad, CacheLoadType.APPOINT_CATEGORIES))
				{
					alAppointCategories = BaseDAO.GetDataList("from AppointmentCategory where acValid<>0", null, (Hashtable)null);
					// "None" (acID 0) stands first: the appointments without a category
					AppointmentCategory acNone = new AppointmentCategory();
					acNone.acValid = true;
					acNone.acCategory = LangUtils.GetResString("appointCategoryNone");
					acNone.acColor = "FFFFFF";
					// Inserted at index 0, ahead of the loaded rows, so
					// GetAppointCategoryByIndex(0) and the default of GetAppointCategoryByID
					// return this entry.
					alAppointCategories.Insert(0, acNone);
				}
			}
		}

		/// <summary>
		/// Fresh empty lists replace the old ones, so after this every lookup returns null or an
		/// empty list until InitCaches runs again.
		/// </summary>
		internal static void TermCaches()
		{
			lock (lockCache)
			{
				alUsers = new ArrayList();
				alGroups = new ArrayList();
				alUsersToGroups = new ArrayList();
				alProcStatuses = new ArrayList();
				alCustomDataTypes = new ArrayList();
				alContactTypes = new ArrayList();
				alContactCategories = new ArrayList();
				alDocCategories = new ArrayList();
				alCategories = new ArrayList();
				alSharedSettings = new ArrayList();
				alAppointCategories = new ArrayList();
			}
		}

		private static bool IsLoad(CacheLoadType cltLoad, CacheLoadType cltType)
		{
			// True only when all bits of cltType are set in cltLoad; e.g. cltLoad = USERS | GROUPS
			// passes for USERS but not for CATEGORIES.
			return (cltLoad & cltType) == cltType;
		}

		/// <summary>
		/// Linear search comparing the named property, read through TableUtils.GetPropValue, to
		/// lID; returns the first match or null.
		/// </summary>
		private static Object FindByID(ArrayList alData, string sIDProp, long lID)
		{
			lock (lockCache)
			{
				foreach (Object o in alData)
				{
					if ((long)TableUtils.GetPropValue(o, sIDProp) == lID)
						return o;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns a new list holding the entries whose named bool property is true, so callers may
		/// change it without touching the cache.
		/// </summary>
		private static ArrayList GetValidList(ArrayList alData, string sValidProp)
		{
			lock (lockCache)
			{
				ArrayList alRet = new ArrayList();
				foreach (Object o in alData)
				{
					if ((bool)TableUtils.GetPropValue(o, sValidProp))
						alRet.Add(o);
				}
				return alRet;
			}
		}
		#endregion

		#region Users and groups
		internal static User GetUserByID(long? lUsID)
		{
			// A null ID returns null without a search.
			if (lUsID == null)
				return null;
			return (User)FindByID(alUsers, "usID", lUsID.Value);
		}

		internal static string GetUserName(long? lUsID)
		{
			User us = GetUserByID(lUsID);
			if (us == null)
				return String.Empty;
			// Example: first name "Ann" and a null last name give "Ann"; when both are null or
			// empty the trimmed text is empty and the username is used.
			string sName = ((us.usFirstName ?? String.Empty) + " " + (us.usLastName ?? String.Empty)).Trim();
			return sName.Length > 0 ? sName : us.usUsername;
		}

		internal static long GetUserRights(long? lUsID)
		{
			User us = GetUserByID(lUsID);
			// Unknown or null users get 0.
			return us != null ? us.usPermissions : 0;
		}

		internal static ArrayList GetUserGroups(long lUsID)
		{
			ArrayList alRet = new ArrayList();
			User us = GetUserByID(lUsID);
			if (us == null)
				return alRet;
			// Group IDs with no cached group, and groups that are not valid, are left out.
			foreach (long lGrID in us.usGrID)
			{
				Group gr = GetGroupByID(lGrID);
				if (gr != null && gr.grValid)
					alRet.Add(gr);
			}
			return alRet;
		}

		internal static ArrayList GetUsersByCoID(long lCoID)
		{
			// Matches on usCoID alone, so users of any validity are returned.
			lock (lockCache)
			{
				ArrayList alRet = new ArrayList();
				foreach (User us in alUsers)
				{
					if (us.usCoID == lCoID)
						alRet.Add(us);
				}
				return alRet;
			}
		}

		internal static Group GetGroupByID(long lGrID)
		{
			return (Group)FindByID(alGroups, "grID", lGrID);
		}

		internal static ArrayList GetUserVisibleContacts(long lUsID)
		{
			ArrayList alGroups = GetUserGroups(lUsID);
			// A user with no valid group sees no contacts, and no query is run.
			if (alGroups.Count == 0)
				return new ArrayList();
			return BaseDAO.GetDataList(belvitor.db.sql.DmsDataSQL.sqlGetVisibleContactsToGroups
				+ "(" + StringUtils.ListToString(alGroups, "grID") + "))", null, (Hashtable)null);
		}
		#endregion

		#region Categories
		/// <summary>
		/// Looks in the cache only, which holds the categories loaded with catValid&lt;&gt;0 plus
		/// those added through AddNewCategory.
		/// </summary>
		internal static Category GetValidCategory(long lCatID)
		{
			return (Category)FindByID(alCategories, "catID", lCatID);
		}

		internal static Category GetCategoryByID(long lCatID)
		{
			Category cat = GetValidCategory(lCatID);
			// Falls back to a database read for categories not cached, such as invalid ones.
			if (cat == null)
				cat = (Category)BaseDAO.GetDataByID(typeof(Category), lCatID);
			return cat;
		}

		internal static ArrayList GetChildCategories(Category catParent)
		{
			lock (lockCache)
			{
				ArrayList alRet = new ArrayList();
				foreach (Category cat in alCategories)
				{
					// A null parent matches nothing and gives an empty list.
					if (catParent != null && cat.catParentID == catParent.catID)
						alRet.Add(cat);
				}
				return alRet;
			}
		}

		/// <summary>
		/// The result always starts with lCatID itself; e.g. with children 2 and 3 under 1 and 4
		/// under 2, the recursive call gives [1, 2, 4, 3] (depth first) and the flat call gives [1,
		/// 2, 3]. An uncached category gives just [lCatID].
		/// </summary>
		internal static ArrayList GetChildCatIDs(long lCatID, bool bRecursive)
		{
			ArrayList alRet = new ArrayList();
			alRet.Add(lCatID);
			Category cat = GetValidCategory(lCatID);
			if (cat == null)
				return alRet;
			foreach (Category catChild in GetChildCategories(cat))
			{
				if (bRecursive)
					alRet.AddRange(GetChildCatIDs(catChild.catID, true));
				else
					alRet.Add(catChild.catID);
			}
			return alRet;
		}

		internal static bool AddNewCategory(Category category)
		{
			// A catID of 0 is refused and the cache is not changed.
			if (category == null || category.catID == 0)
				return false;
			lock (lockCache)
			{
				// An entry with the same ID is replaced; the new one goes to the end of the list,
				// after the entries loaded in catID order.
				Category catOld = GetValidCategory(category.catID);
				if (catOld != null)
					alCategories.Remove(catOld);
				alCategories.Add(category);
				return true;
			}
		}

		internal static void RemoveCategory(Category category)
		{
			if (category == null)
				return;
			lock (lockCache)
			{
				Category catOld = GetValidCategory(category.catID);
				if (catOld != null)
					alCategories.Remove(catOld);
			}
		}
		#endregion

		#region Document categories
		internal static ArrayList GetValidDocCategories()
		{
			return GetValidList(alDocCategories, "dcValid");
		}

		internal static DocumentCategory GetDocCategory(string sCategory)
		{
			foreach (DocumentCategory dc in GetValidDocCategories())
			{
				if (dc.dcCategory == sCategory)
					return dc;
			}
			return null;
		}
		#endregion

		#region Process statuses
		internal static ArrayList GetProcStatusesList(ProcStatusState state)
		{
			ArrayList alRet = new ArrayList();
			// Only valid statuses whose psState equals the numeric value of state, in loaded
			// order.
			foreach (ProcessStatus ps in GetValidList(alProcStatuses, "psValid"))
			{
				if (ps.psState == (int)state)
					alRet.Add(ps);
			}
			return alRet;
		}

		private static ProcessStatus GetProcStatus(ProcStatusState state)
		{
			ProcessStatus psRet = null;
			foreach (ProcessStatus ps in GetProcStatusesList(state))
			{
				// Keeps the first status but lets the first default one replace it; e.g. A (not
				// default), B (default), C (default) gives B. Null when no valid status has this
				// state.
				if (psRet == null || (ps.psDefault && !psRet.psDefault))
					psRet = ps;
			}
			return psRet;
		}

		internal static ProcessStatus GetProcStatusNew()
		{
			return GetProcStatus(ProcStatusState.NOT_STARTED);
		}

		internal static ProcessStatus GetProcStatusStarted()
		{
			return GetProcStatus(ProcStatusState.STARTED);
		}
		#endregion

		#region Custom data types
		internal static CustomDataType GetCustomDataType(long lCdtID)
		{
			return (CustomDataType)FindByID(alCustomDataTypes, "cdtID", lCdtID);
		}

		// base data: cdtID = (int)BaseDataType + 1
		internal static CustomDataType GetCustomDataType(BaseDataType bdt)
		{
			// Example: an enum value of 2 looks up cdtID 3.
			return GetCustomDataType((long)bdt + 1);
		}

		internal static CustomDataType GetDefaultCustomDataType()
		{
			return GetCustomDataType(BaseDataType.TYPE_TEXT);
		}

		internal static ArrayList GetValidCustomDataTypes()
		{
			return GetValidList(alCustomDataTypes, "cdtValid");
		}
		#endregion

		#region Contact types and categories
		internal static ContactType GetCompanyContactType()
		{
			// The first valid type in loaded order with ctParent set; GetPersonalContactType takes
			// the first without it.
			foreach (ContactType ct in GetValidList(alContactTypes, "ctValid"))
			{
				if (ct.ctParent)
					return ct;
			}
			return null;
		}

		internal static ContactType GetPersonalContactType()
		{
			foreach (ContactType ct in GetValidList(alContactTypes, "ctValid"))
			{
				if (!ct.ctParent)
					return ct;
			}
			return null;
		}

		internal static ContactCategory GetContactCategoryByName(string sCategory)
		{
			foreach (ContactCategory cc in GetValidList(alContactCategories, "ccValid"))
			{
				// The name is compared ignoring case under the current culture.
				if (String.Equals(cc.ccCategory, sCategory, StringComparison.CurrentCultureIgnoreCase))
					return cc;
			}
			return null;
		}

		// base data: the first valid category is the default one
		internal static ContactCategory GetDefaultContactCategory()
		{
			ArrayList alValid = GetValidList(alContactCategories, "ccValid");
			return alValid.Count > 0 ? (ContactCategory)alValid[0] : null;
		}
		#endregion

		#region Appointment categories
		internal static ArrayList GetValidAppointCategories()
		{
			return GetValidList(alAppointCategories, "acValid");
		}

		internal static AppointmentCategory GetAppointCategoryByIndex(int iIndex)
		{
			ArrayList alValid = GetValidAppointCategories();
			// The index counts only valid entries, so 0 is the "None" entry; any index out of
			// range gives null.
			return (iIndex >= 0 && iIndex < alValid.Count) ? (AppointmentCategory)alValid[iIndex] : null;
		}

		internal static AppointmentCategory GetAppointCategoryByID(long? lAcID, bool bDefaultIfNotFound)
		{
			// The search covers all cached entries, valid or not; a null or unknown ID gives the
			// "None" entry only when bDefaultIfNotFound is set.
			AppointmentCategory ac = lAcID != null ? (AppointmentCategory)FindByID(alAppointCategories, "acID", lAcID.Value) : null;
			if (ac == null && bDefaultIfNotFound)
				ac = GetAppointCategoryByIndex(0);
			return ac;
		}
		#endregion

		#region Shared settings
		internal static SharedSetting GetSharedSetting(string sName)
		{
			lock (lockCache)
			{
				foreach (SharedSetting ss in alSharedSettings)
				{
					// Only valid settings match, with an exact, case-sensitive name.
					if (ss.ssValid && ss.ssSetting == sName)
						return ss;
				}
				return null;
			}
		}

		internal static void SetSharedSetting(SharedSetting ss, long lUsID)
		{
			ss.ssValid = true;
			// An ssID of 0 marks a setting not yet saved, which gets the added stamp; saved ones
			// get the modified stamp.
			if (ss.ssID == 0)
				TableUtils.SetUserTimestamp(ss, "ssAdded", "ssAddedBy", lUsID);
			else
				TableUtils.SetUserTimestamp(ss, "ssModified", "ssModifiedBy", lUsID);
			// The database is written before the cache, so if SaveData throws the cache stays as
			// it was.
			BaseDAO.SaveData(ss);
			lock (lockCache)
			{
				// Any cached entry with the same ssID is replaced by ss, so later GetSharedSetting
				// calls see this object.
				SharedSetting ssOld = (SharedSetting)FindByID(alSharedSettings, "ssID", ss.ssID);
				if (ssOld != null)
					alSharedSettings.Remove(ssOld);
				alSharedSettings.Add(ss);
			}
		}
		#endregion
	}
}
