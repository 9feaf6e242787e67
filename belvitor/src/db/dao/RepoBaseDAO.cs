/*
 * Reads and writes entities through short-lived NHibernate sessions from HibernateUtil's
 * repository. Every method opens a session, does one query, save or delete, and closes the session
 * in finally, so callers hold only objects that outlived their session. Query helpers build HQL by
 * string concatenation and bind values positionally, parent first and then filters. DeleteData,
 * UndeleteData and PurgeData walk a parent/child tree through a prefix + "ParentID" property found
 * by reflection, recursing through GetDataList and ending in SaveData or PurgeDataObj for each
 * node.
 */
using System;
using System.Collections;
using belvitor.gui.tools;

using NHibernate;

namespace belvitor.db.dao {
	
	internal class RepoBaseDAO {
		
		internal static ArrayList GetDataList(String sQuery, Object parent,
				Hashtable htFilters) {
			return GetDataList(sQuery, parent, htFilters, null);
		}
		
		/// <summary>
		/// Each htFilters key is an HQL condition joined with "and", and its value, if not null, is
		/// bound to the next positional placeholder. A null value binds nothing, so that key must
		/// carry no placeholder. The parent takes placeholder 0, so its ? must appear in sQuery
		/// before any filter's. Example: sQuery "from Process where prValid&lt;&gt;0", parent 7 and
		/// filter {"prPsID=?": 3} give "... and prPsID=?" bound as (7, 3).
		/// </summary>
		internal static ArrayList GetDataList(String sQuery, Object parent,
				Hashtable htFilters, String sOrderBy) {
			ISession session = null;
			try {
				session = HibernateUtil.GetRepoSession();
				if (htFilters != null && htFilters.Count > 0) {
					bool bFirst = false;
					// The check is case-sensitive, so only a lowercase "where " counts; when it is
					// found, the first filter is joined with "and".
					if (sQuery.IndexOf("where ") < 0) {
						sQuery = sQuery + " where ";
						bFirst = true;
					}
					foreach (String key in htFilters.Keys) {
						if (bFirst) {
							sQuery = sQuery + key;
							bFirst = false;
						} else
							sQuery = sQuery + " and " + key;
					}
				}
				if (sOrderBy != null && sOrderBy.Length > 0) {
					sQuery = sQuery + " order by " + sOrderBy;
				}
				IQuery q = session.CreateQuery(sQuery);
				int i = 0;
				if (parent != null) {
					q.SetParameter(i, parent);
					++i;
				}
				if (htFilters != null && htFilters.Count > 0) {
					// The table is not changed between the two loops, so the values are bound in
					// the same order as their clauses were appended.
					foreach (String key in htFilters.Keys) {
						Object o = htFilters[key];
						if (o != null) {
							q.SetParameter(i, o);
							++i;
						}
					}
				}
				ArrayList list = new ArrayList();
				// The results go to EvictRepoList before the finally block closes the session,
				// matching the explicit Evict in GetDataByID.
				q.List(list);
				HibernateUtil.EvictRepoList(session, list);
				return list;
			} catch (Exception e) {
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		/// <summary>
		/// Returns null when no row has lID; a found object is evicted, so it comes back detached.
		/// </summary>
		internal static Object GetDataByID(Type type, long lID) {
			ISession session = null;
			try {
				session = HibernateUtil.GetRepoSession();
				Object o = session.Get(type, lID);
				if (o != null) {
					session.Evict(o);
				}
				return o;
			} catch (Exception e) {
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		/// <summary>
		/// The placeholder indices are fixed: parent1 binds 0 and parent2 binds 1, whichever of
		/// them is null. At most one row is fetched, and GetFirstResult picks the return value from
		/// that list.
		/// </summary>
		internal static Object GetSingleData(String sQuery, Object parent1,
				Object parent2) {
			ISession session = null;
			try {
				session = HibernateUtil.GetRepoSession();
				IQuery q = session.CreateQuery(sQuery);
				if (parent1 != null) {
					q.SetParameter(0, parent1);
				}
				if (parent2 != null) {
					q.SetParameter(1, parent2);
				}
				ArrayList list = new ArrayList();
				q.SetMaxResults(1).List(list);
				HibernateUtil.EvictRepoList(session, list);
				return HibernateUtil.GetFirstResult(list);
			} catch (Exception e) {
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		/// <summary>
		/// Lists only rows whose prefix + "Valid" is non-zero, optionally narrowed to sFldParent =
		/// oParent; e.g. type Process with prefix "pr" gives "from Process where prValid&lt;&gt;0".
		/// </summary>
		internal static ArrayList GetDataListByType(Type type, String sPrefix,
				String sFldParent, Object oParent) {
			ISession session = null;
			try {
				session = HibernateUtil.GetRepoSession();
				String sQuery;
				sQuery = "from " + type.Name + " where " + sPrefix + "Valid<>0";
				if (oParent != null) {
					sQuery = sQuery + " and " + sFldParent + "=?";
				}
				IQuery q = session.CreateQuery(sQuery);
				if (oParent != null) {
					q.SetParameter(0, oParent);
				}
				ArrayList list = new ArrayList();
				q.List(list);
				HibernateUtil.EvictRepoList(session, list);
				return list;
			} catch (Exception e) {
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		internal static void SaveData(Object objToSave) {
			if (objToSave == null)
				return;
			ISession session = null;
			ITransaction t = null;
			try {
				session = HibernateUtil.GetRepoSession();
				session.SaveOrUpdate(objToSave);
			} catch (Exception e) {
				if (t != null) {
					t.Rollback();
				}
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		/// <summary>
		/// Soft delete, depth first: children whose prefix + "ParentID" equals this object's prefix
		/// + "ID" are deleted first. Then this object is marked invalid, stamped through
		/// SetUserTimestamp with Globals.loggedUserID, and saved. Types without a ParentID property
		/// skip the child step.
		/// </summary>
		internal static void DeleteData(Object data) {
			if (data == null)
				return;
			Type type = data.GetType();
			String sPrefix = ParentUtils.GetParentPrefix(data);
			String sFldParent = sPrefix + "ParentID";
			if (TableUtils.IsPropExist(type, sFldParent)) {
				String sQuery = " from " + type.Name + " obj "
						+ " where obj." + sFldParent + "=?";
				long lParentID = (long)TableUtils.GetPropValue(data, sPrefix
						+ "ID");
				ArrayList list = RepoBaseDAO.GetDataList(sQuery, lParentID, null);
				foreach (Object child in list) {
					DeleteData(child);
				}
			}
			TableUtils.SetPropValue(data, sPrefix + "Valid", false);
			TableUtils.SetUserTimestamp(data, sPrefix + "Deleted", sPrefix
					+ "DeletedBy", Globals.loggedUserID);
			SaveData(data);
		}
		
		/// <summary>
		/// Works top down: this object is made valid, its deletion fields are cleared and it is
		/// saved before its children are restored. Every child with this parent ID is restored,
		/// including children that were deleted on their own.
		/// </summary>
		internal static void UndeleteData(Object data) {
			if (data == null)
				return;
			Type type = data.GetType();
			String sPrefix = ParentUtils.GetParentPrefix(data);
			TableUtils.SetPropValue(data, sPrefix + "Valid", true);
			TableUtils.SetPropValue(data, sPrefix + "Deleted", null);
			TableUtils.SetPropValue(data, sPrefix + "DeletedBy", null);
			SaveData(data);
			
			String sFldParent = sPrefix + "ParentID";
			if (TableUtils.IsPropExist(type, sFldParent)) {
				String sQuery = " from " + type.Name + " obj "
						+ " where obj." + sFldParent + "=?";
				long lParentID = (long)TableUtils.GetPropValue(data, sPrefix + "ID");
				ArrayList list = RepoBaseDAO.GetDataList(sQuery, lParentID, null);
				foreach (Object child in list) {
					UndeleteData(child);
				}
			}
		}
		
		/// <summary>
		/// Hard delete, children before parent; each node ends in PurgeDataObj.
		/// </summary>
		internal static void PurgeData(Object data) {
			if (data == null)
				return;
			Type type = data.GetType();
			String sPrefix = ParentUtils.GetParentPrefix(data);
			
			String sFldParent = sPrefix + "ParentID";
			if (TableUtils.IsPropExist(type, sFldParent)) {
				String sQuery = " from " + type.Name + " obj "
						+ " where obj." + sFldParent + "=?";
				long lParentID = (long)TableUtils.GetPropValue(data, sPrefix + "ID");
				ArrayList list = RepoBaseDAO.GetDataList(sQuery, lParentID, null);
				foreach (Object child in list) {
					PurgeData(child);
				}
			}
			PurgeDataObj(data);
		}
		
		internal static void PurgeDataObj(Object objToDelete) {
			if (objToDelete == null)
				return;
			ISession session = null;
			ITransaction t = null;
			try {
				session = HibernateUtil.GetRepoSession();
				session.Delete(objToDelete);
			} catch (Exception e) {
				if (t != null) {
					t.Rollback();
				}
				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}
		}
		
		/// <summary>
		/// The two flags choose the Valid condition: valid only, invalid only, both (no condition),
		/// or neither, which returns an empty list without a query. An lFldValue of 0 means null:
		/// ("prParentID", 0) gives "prParentID is null" and ("prParentID", 42) gives
		/// "prParentID=42".
		/// </summary>
		internal static ArrayList GetDataListByField(Type typeDataObj, String sPrefix,
				String sFldname, long lFldValue, bool bGetValid, bool bGetInvalid) {
			String sValid = String.Empty;
			if (bGetValid && !bGetInvalid)
				sValid = " and " + sPrefix + "Valid<>0 ";
			else if (!bGetValid && bGetInvalid == true)
				sValid = " and " + sPrefix + "Valid=0 ";
			else if (!bGetValid && !bGetInvalid)
				return new ArrayList();
			String sQuery = "from " + typeDataObj.Name + " where " + sFldname
					+ (lFldValue != 0 ? "=" + lFldValue : " is null")
					+ sValid;
			return GetDataList(sQuery, null, null);
		}
		
	}

}
