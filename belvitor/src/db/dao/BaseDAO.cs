/*
 * Runs HQL queries and saves, soft-deletes, restores and purges NHibernate entities for the data
 * database. Each call opens a session from HibernateUtil and closes it in finally. The query
 * overloads build a positional parameter list that leaves out null arguments, then funnel into
 * RunQuery, which evicts results so callers get detached objects. Query text is built by string
 * concatenation from type names, field prefixes such as "ap", and naming conventions: an xValid
 * flag, xDeleted and xDeletedBy stamps, and an xParentID link that DeleteData, UndeleteData and
 * PurgeData follow recursively.
 */
using System;
using System.Collections;
using belvitor.gui.tools;
using belvitor.db.model;

using NHibernate;

namespace belvitor.db.dao {

	/// <summary>
	/// Base data access for DMSDATA (twin of RepoBaseDAO for DMSREPO)
	/// </summary>
	internal class BaseDAO {

		#region Private variables
		private static string sSqlUpper = null;
		#endregion

		internal static string SqlUpper {
			get { return sSqlUpper; }
			set { sSqlUpper = value; }
		}

		#region Query
		internal static ArrayList GetDataList(String sQuery, Object parent,
				Hashtable htFilters) {
			return GetDataList(sQuery, parent, htFilters, null);
		}

		internal static ArrayList GetDataList(String sQuery, Object parent,
				Hashtable htFilters, String sOrderBy) {
			// Each filter key is an HQL condition. If the query has no "where " (a case-sensitive
			// check), the first key opens a where clause; otherwise every key is joined with " and
			// ". For example, "from X where a=?" plus key "b=?" gives "from X where a=? and b=?".
			if (htFilters != null && htFilters.Count > 0) {
				bool bFirst = false;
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
			// Parameters bind in order: parent first, then the filter values in the Hashtable's
			// key order, the same order used to append the keys. A null value is not bound, so its
			// key must hold no placeholder, as in "x is null".
			ArrayList alParams = new ArrayList();
			if (parent != null) {
				alParams.Add(parent);
			}
			if (htFilters != null && htFilters.Count > 0) {
				foreach (String key in htFilters.Keys) {
					if (htFilters[key] != null) {
						alParams.Add(htFilters[key]);
					}
				}
			}
			return RunQuery(sQuery, alParams, 0);
		}

		internal static ArrayList GetDataList(String sQuery, Object parent1, Object parent2) {
			return RunQuery(sQuery, MakeParams(parent1, parent2, null, null, null), 0);
		}

		internal static ArrayList GetDataList(String sQuery, Object parent1, Object parent2, Object parent3) {
			return RunQuery(sQuery, MakeParams(parent1, parent2, parent3, null, null), 0);
		}

		internal static ArrayList GetDataList(String sQuery, Object parent1, Object parent2, Object parent3, int iMaxRecords) {
			return RunQuery(sQuery, MakeParams(parent1, parent2, parent3, null, null), iMaxRecords);
		}

		internal static Object GetSingleData(String sQuery, Object parent1) {
			return HibernateUtil.GetFirstResult(RunQuery(sQuery, MakeParams(parent1, null, null, null, null), 1));
		}

		internal static Object GetSingleData(String sQuery, Object parent1, Object parent2) {
			return HibernateUtil.GetFirstResult(RunQuery(sQuery, MakeParams(parent1, parent2, null, null, null), 1));
		}

		internal static Object GetSingleData(String sQuery, Object parent1, Object parent2, Object parent3) {
			return HibernateUtil.GetFirstResult(RunQuery(sQuery, MakeParams(parent1, parent2, parent3, null, null), 1));
		}

		internal static Object GetSingleData(String sQuery, Object parent1, Object parent2, Object parent3,
				Object parent4, Object parent5) {
			return HibernateUtil.GetFirstResult(RunQuery(sQuery, MakeParams(parent1, parent2, parent3, parent4, parent5), 1));
		}

		/// <summary>
		/// Nulls are removed and the rest keep their order: (5, null, "x") gives [5, "x"], bound to
		/// positions 0 and 1. As a result, null can never be passed as a parameter value.
		/// </summary>
		private static ArrayList MakeParams(Object p1, Object p2, Object p3, Object p4, Object p5) {
			ArrayList alParams = new ArrayList();
			foreach (Object o in new Object[] { p1, p2, p3, p4, p5 }) {
				if (o != null) {
					alParams.Add(o);
				}
			}
			return alParams;
		}

		private static ArrayList RunQuery(String sQuery, ArrayList alParams, int iMaxRecords) {
			ISession session = null;
			try {
				session = HibernateUtil.GetDataSession();
				IQuery q = session.CreateQuery(sQuery);
				for (int i = 0; i < alParams.Count; i++) {
					q.SetParameter(i, alParams[i]);
				}
				// An iMaxRecords of 0 or less leaves the result unlimited; the GetSingleData
				// overloads pass 1.
				if (iMaxRecords > 0) {
					q.SetMaxResults(iMaxRecords);
				}
				ArrayList list = new ArrayList();
				q.List(list);
				// Results are evicted before the finally block closes the session.
				HibernateUtil.EvictDataList(session, list);
				return list;
			} catch (Exception) {
				throw;
			} finally {
				// Runs on success and on failure; session is still null here if GetDataSession
				// threw.
				HibernateUtil.CloseDataSession(session);
			}
		}

		internal static Object GetDataByID(Type type, long lID) {
			ISession session = null;
			try {
				session = HibernateUtil.GetDataSession();
				// session.Get returns null when no row has that ID, and in that case nothing is
				// evicted.
				Object o = session.Get(type, lID);
				if (o != null) {
					session.Evict(o);
				}
				return o;
			} catch (Exception) {
				throw;
			} finally {
				HibernateUtil.CloseDataSession(session);
			}
		}

		internal static Object GetRelSingleData(Type typeRelData, String sPrefix, String sDataField,
				String sRelField, Object oRelData) {
			// For example, type X, prefix "ap", data field "apName" and relation field "apRef"
			// give "select rel.apName from X rel where rel.apValid<>0 and rel.apRef=?".
			String sQuery = "select rel." + sDataField + " from " + typeRelData.Name + " rel where rel."
					+ sPrefix + "Valid<>0 and rel." + sRelField + "=?";
			return GetSingleData(sQuery, oRelData);
		}

		private static String GetValidClause(String sPrefix, bool bGetValid, bool bGetInvalid) {
			// Both flags true, or both false, yield no clause. Callers return early when both are
			// false, so an empty clause here means valid and invalid rows alike.
			if (bGetValid && !bGetInvalid)
				return sPrefix + "Valid<>0";
			else if (!bGetValid && bGetInvalid)
				return sPrefix + "Valid=0";
			return String.Empty;
		}

		private static String GetFieldQuery(Type typeDataObj, String sPrefix, String sFldname1, long lFldValue1,
				String sFldname2, long lFldValue2, bool bGetValid, bool bGetInvalid) {
			ArrayList alWhere = new ArrayList();
			if (sFldname1 != null && sFldname1.Length > 0)
				alWhere.Add(sFldname1 + (lFldValue1 != 0 ? "=" + lFldValue1 : " is null"));
			if (sFldname2 != null && sFldname2.Length > 0)
				alWhere.Add(sFldname2 + (lFldValue2 != 0 ? "=" + lFldValue2 : " is null"));
			String sValid = GetValidClause(sPrefix, bGetValid, bGetInvalid);
			if (sValid.Length > 0)
				alWhere.Add(sValid);
			String sQuery = "from " + typeDataObj.Name;
			if (alWhere.Count > 0)
				sQuery = sQuery + " where " + String.Join(" and ", (String[])alWhere.ToArray(typeof(String)));
			return sQuery;
		}

		internal static ArrayList GetDataListByField(Type typeDataObj, String sPrefix,
				String sFldname, long lFldValue, bool bGetValid, bool bGetInvalid) {
			return GetDataListByField(typeDataObj, sPrefix, sFldname, lFldValue, null, 0, bGetValid, bGetInvalid);
		}

		internal static ArrayList GetDataListByField(Type typeDataObj, String sPrefix,
				String sFldname1, long lFldValue1, String sFldname2, long lFldValue2, bool bGetValid, bool bGetInvalid) {
			if (!bGetValid && !bGetInvalid)
				return new ArrayList();
			return GetDataList(GetFieldQuery(typeDataObj, sPrefix, sFldname1, lFldValue1, sFldname2, lFldValue2,
				bGetValid, bGetInvalid), null, (Hashtable)null);
		}

		internal static int GetDataCountByField(Type typeDataObj, String sPrefix,
				String sFldname, long lFldValue, bool bGetValid, bool bGetInvalid) {
			if (!bGetValid && !bGetInvalid)
				return 0;
			Object data = GetSingleData("select count(*) " + GetFieldQuery(typeDataObj, sPrefix, sFldname, lFldValue,
				null, 0, bGetValid, bGetInvalid), null, null);
			// HQL count(*) comes back as a boxed long, which is unboxed first and then narrowed to
			// int; the two null arguments bind nothing.
			return data != null ? (int)(long)data : 0;
		}

		private static String GetFilterQuery(Type typeDataObj, String sPrefix, String sFilter,
				bool bGetValid, bool bGetInvalid) {
			// The filter is parenthesised so that an or inside it stays apart from the valid
			// clause: "a=? or b=?" becomes "(a=? or b=?) and xValid<>0".
			String sQuery = "from " + typeDataObj.Name + " where (" + sFilter + ")";
			String sValid = GetValidClause(sPrefix, bGetValid, bGetInvalid);
			if (sValid.Length > 0)
				sQuery = sQuery + " and " + sValid;
			return sQuery;
		}

		internal static ArrayList GetDataListByFilter(Type typeDataObj, String sPrefix,
				String sFilter, Object oParam, bool bGetValid, bool bGetInvalid) {
			if (!bGetValid && !bGetInvalid)
				return new ArrayList();
			return GetDataList(GetFilterQuery(typeDataObj, sPrefix, sFilter, bGetValid, bGetInvalid), oParam, (Hashtable)null);
		}

		internal static int GetDataCountByFilter(Type typeDataObj, String sPrefix,
				String sFilter, Object oParam, bool bGetValid, bool bGetInvalid) {
			if (!bGetValid && !bGetInvalid)
				return 0;
			Object data = GetSingleData("select count(*) " + GetFilterQuery(typeDataObj, sPrefix, sFilter,
				bGetValid, bGetInvalid), oParam);
			return data != null ? (int)(long)data : 0;
		}

		internal static DateTime GetServerTime() {
			// Falls back to the local clock when the CurrentTime query returns nothing.
			CurrentTime ct = (CurrentTime)GetSingleData(" from CurrentTime", null);
			return ct != null ? ct.dtNow : DateTime.Now;
		}
		#endregion

		#region Save / delete
		internal static void SaveData(Object objToSave) {
			if (objToSave == null)
				return;
			ISession session = null;
			try {
				session = HibernateUtil.GetDataSession();
				// Flush writes at once, and Evict detaches the object, so the caller's object
				// stays detached after the session closes.
				session.SaveOrUpdate(objToSave);
				session.Flush();
				session.Evict(objToSave);
			} catch (Exception) {
				throw;
			} finally {
				HibernateUtil.CloseDataSession(session);
			}
		}

		/// <summary>
		/// Soft delete. Descendants are handled first, depth-first; then this object's Valid is set
		/// false, its deletion time and the logged user are stamped, and it is saved. Children are
		/// found by ParentID whatever their Valid value.
		/// </summary>
		internal static void DeleteData(Object data) {
			if (data == null)
				return;
			String sPrefix = ParentUtils.GetParentPrefix(data);
			foreach (Object child in GetChildData(data, sPrefix))
				DeleteData(child);
			TableUtils.SetPropValue(data, sPrefix + "Valid", false);
			TableUtils.SetUserTimestamp(data, sPrefix + "Deleted", sPrefix
					+ "DeletedBy", Globals.loggedUserID);
			SaveData(data);
		}

		internal static void UndeleteData(Object data) {
			if (data == null)
				return;
			String sPrefix = ParentUtils.GetParentPrefix(data);
			TableUtils.SetPropValue(data, sPrefix + "Valid", true);
			TableUtils.SetPropValue(data, sPrefix + "Deleted", null);
			TableUtils.SetPropValue(data, sPrefix + "DeletedBy", null);
			// The parent is restored and saved before its children, the reverse of DeleteData's
			// order. Every child under it is restored, including one that had been deleted on its
			// own earlier.
			SaveData(data);

			foreach (Object child in GetChildData(data, sPrefix))
				UndeleteData(child);
		}

		internal static void PurgeData(Object data) {
			if (data == null)
				return;
			String sPrefix = ParentUtils.GetParentPrefix(data);
			// Children are purged before their parent, so no remaining row points at a parent that
			// is already gone.
			foreach (Object child in GetChildData(data, sPrefix))
				PurgeData(child);
			PurgeDataObj(data);
		}

		/// <summary>
		/// The children of a tree object (the objects whose ParentID is its ID); none when its type has no parent field
		/// </summary>
		private static ArrayList GetChildData(Object data, String sPrefix) {
			String sFldParent = sPrefix + "ParentID";
			if (!TableUtils.IsPropExist(data.GetType(), sFldParent))
				return new ArrayList();
			String sQuery = " from " + data.GetType().Name + " obj where obj." + sFldParent + "=?";
			// The ID property's value is unboxed to long, so that property must hold a long.
			return BaseDAO.GetDataList(sQuery, (long)TableUtils.GetPropValue(data, sPrefix + "ID"), null);
		}

		internal static void PurgeDataObj(Object objToDelete) {
			if (objToDelete == null)
				return;
			ISession session = null;
			try {
				session = HibernateUtil.GetDataSession();
				// Delete followed by Flush removes the row itself, unlike DeleteData, which only
				// marks it invalid.
				session.Delete(objToDelete);
				session.Flush();
			} catch (Exception) {
				throw;
			} finally {
				HibernateUtil.CloseDataSession(session);
			}
		}
		#endregion
	}
}
