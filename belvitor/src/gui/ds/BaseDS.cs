/*
 * Shared base for data sources of one entity type. It builds query strings from the type name and
 * a field prefix, which together give the names of the ID and Valid properties. Data either hangs
 * directly on a parent property or is reached through a relation type configured by SetRelData; in
 * the second case both the query and the parent filter go through the relation alias "rel". Saving
 * adds the missing parent link or relation row. Deleting removes either the data itself or only
 * its relation rows, depending on which of the two modes applies.
 */
using System;
using System.Collections;
using System.Data;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Base of the data sources: reads, saves and deletes the data of one type,
	/// directly under a parent (parent property of the data) or through a relation
	/// class (parent property of the relation, see SetRelData).
	/// </summary>
	internal abstract class BaseDS : IBaseDS
	{
		#region fields
		protected Type dataObjType;
		/// <summary>
		/// Prefix of the property names, combined as prefix + "ID", prefix + "Valid" and so on.
		/// </summary>
		protected string dataPrefix;
		protected string parentProp;
		protected object parentObj;
		protected Type relObjType;
		protected string relPrefix;
		protected string relDataProp;
		/// <summary>
		/// Filter clauses mapped to their parameters; adding the same clause again replaces its
		/// parameter.
		/// </summary>
		private Hashtable htFilters = new Hashtable();
		private string sOrderBy;
		#endregion

		protected BaseDS(Type dataType, string sDataPrefix, string sParentProp, object oParent)
		{
			dataObjType = dataType;
			dataPrefix = sDataPrefix;
			parentProp = sParentProp;
			parentObj = oParent;
		}

		/// <summary>
		/// Many-to-many data: the relation class, its prefix and its property holding the data.
		/// </summary>
		protected void SetRelData(Type relType, string sRelPrefix, string sRelDataProp)
		{
			relObjType = relType;
			relPrefix = sRelPrefix;
			relDataProp = sRelDataProp;
		}

		/// <summary>
		/// Order fields of the data (unqualified, comma-separated).
		/// </summary>
		protected string OrderBy
		{
			get { return sOrderBy; }
			set { sOrderBy = value; }
		}

		#region query
		private string GetOrderBy()
		{
			if (sOrderBy == null || sOrderBy.Trim().Length == 0)
				return null;
			// Each comma-separated term is qualified with the "data" alias. For example, "name,
			// date" becomes "data.name, data.date".
			string[] asTerms = sOrderBy.Split(',');
			for (int i = 0; i < asTerms.Length; i++)
				asTerms[i] = "data." + asTerms[i].Trim();
			return String.Join(", ", asTerms);
		}

		private string GetBaseQuery(bool bTopOnly)
		{
			string sQuery;
			// In relation mode the query selects the data joined through the relation, and both
			// the relation and the data must have a nonzero Valid flag.
			if (relObjType != null)
				sQuery = "select data from " + relObjType.Name + " rel inner join rel." + relDataProp
					+ " data where rel." + relPrefix + "Valid<>0 and data." + dataPrefix + "Valid<>0";
			else
				sQuery = "from " + dataObjType.Name + " data where data." + dataPrefix + "Valid<>0";
			// For custom data, the top-only flag keeps only root entries (those with no parent
			// ID); child entries are reached separately.
			if (bTopOnly && dataObjType == typeof(CustomData))
				sQuery += " and data.cdParentID is null";
			return sQuery;
		}

		private string GetParentField()
		{
			return (relObjType != null ? "rel." : "data.") + parentProp;
		}

		private ArrayList FetchData(bool bTopOnly, bool bFiltered)
		{
			string sQuery = GetBaseQuery(bTopOnly);
			object oParam = null;
			// The parent condition is added only when both the property name and the object are
			// set; otherwise every valid row of the type is returned.
			if (parentProp != null && parentObj != null)
			{
				sQuery += " and " + GetParentField() + "=?";
				oParam = parentObj;
			}
			return BaseDAO.GetDataList(sQuery, oParam, bFiltered ? htFilters : null, GetOrderBy());
		}

		protected static IList DataListToDataView(Type type, string sPkField, IList alData)
		{
			DataTable dt = TableUtils.ToDataTable(type, sPkField, alData);
			// The primary key is set only when the key column exists in the table.
			if (sPkField != null && dt.Columns.Contains(sPkField))
				dt.PrimaryKey = new DataColumn[] { dt.Columns[sPkField] };
			return new DataView(dt);
		}

		private IList ToResult(ArrayList alData, bool bAsView)
		{
			if (!bAsView)
				return alData;
			return DataListToDataView(dataObjType, dataPrefix + "ID", alData);
		}
		#endregion

		#region IBaseDS
		public virtual IList GetDataList(bool bAsView)
		{
			return ToResult(FetchData(true, true), bAsView);
		}

		/// <summary>
		/// Data of several parents, given by their IDs.
		/// </summary>
		public virtual IList GetDataList(ArrayList alParIDs, bool bAsView)
		{
			if (alParIDs == null)
				return ToResult(FetchData(true, true), bAsView);
			// Empty ID lists, or a source with no parent property, return an empty result in the
			// requested form instead of building an invalid "in ()" clause.
			if (alParIDs.Count == 0 || parentProp == null)
				return ToResult(new ArrayList(), bAsView);
			string sQuery = GetBaseQuery(true) + " and " + GetParentField() + ".id in ("
				+ StringUtils.ListToString(alParIDs) + ")";
			return ToResult(BaseDAO.GetDataList(sQuery, null, htFilters, GetOrderBy()), bAsView);
		}

		/// <summary>
		/// All data of the parent, child data included, without filters.
		/// </summary>
		public virtual IList GetFullDataList()
		{
			return FetchData(false, false);
		}

		public void AddFilterClause(string sClause, object oParam)
		{
			htFilters[sClause] = oParam;
		}

		public void ClearAllFilters()
		{
			htFilters.Clear();
		}

		public object GetParent()
		{
			return parentObj;
		}

		internal ObjTypes GetParentType()
		{
			// A Group parent is checked first, so it maps to DOC_TEMPLATE rather than going
			// through the general parent lookup. Without a parent, the type of the data decides
			// the result.
			if (parentObj is Group)
				return ObjTypes.DOC_TEMPLATE;
			if (parentObj != null)
				return ParentUtils.GetParentObjType(parentObj);
			if (dataObjType == typeof(Contact))
				return ObjTypes.CONTACTS;
			if (dataObjType == typeof(Process))
				return ObjTypes.PROCESSES;
			if (dataObjType == typeof(Workflow))
				return ObjTypes.WORKFLOWS;
			if (dataObjType == typeof(Category))
				return ObjTypes.CATEGORIES;
			if (dataObjType == typeof(Appointment))
				return ObjTypes.APPOINTMENTS;
			if (dataObjType == typeof(Document))
				return ObjTypes.DOCUMENT;
			return ObjTypes.UNKNOWN;
		}

		public bool IsDataEditable()
		{
			return Permissions.IsEditableData(GetParentType());
		}

		/// <summary>
		/// Saves the data; new data under a relation get their relation to the parent.
		/// </summary>
		public virtual void SaveData(object data)
		{
			if (data == null)
				return;
			// The parent is filled in only for direct data, and only when the property exists and
			// is still empty, so an existing parent is never overwritten.
			if (relObjType == null && parentProp != null && parentObj != null
				&& TableUtils.IsPropExist(dataObjType, parentProp)
				&& TableUtils.GetPropValue(data, parentProp) == null)
				TableUtils.SetPropValue(data, parentProp, parentObj);

			// The ID is read before saving because a new record has ID 0 at this point. The cast
			// requires the ID property to hold a long.
			bool bNew = (long)TableUtils.GetPropValue(data, dataPrefix + "ID") == 0;
			BaseDAO.SaveData(data);

			if (bNew)
				AddRelData(data);
		}

		/// <summary>
		/// Adds the relation of (saved) data to the parent, if not there yet (shared data).
		/// </summary>
		internal void AddRelData(object data)
		{
			// No relation row is added without a relation type or parent, or when a valid one
			// already links this parent and data, which keeps relation rows from being duplicated.
			if (relObjType == null || parentObj == null || GetRelData(data).Count > 0)
				return;
			// The relation type needs a public parameterless constructor.
			object rel = relObjType.GetConstructor(Type.EmptyTypes).Invoke(null);
			TableUtils.SetPropValue(rel, parentProp, parentObj);
			TableUtils.SetPropValue(rel, relDataProp, data);
			TableUtils.SetPropValue(rel, relPrefix + "Valid", true);
			TableUtils.SetUserTimestamp(rel, relPrefix + "Added", relPrefix + "AddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(rel);
		}

		private ArrayList GetRelData(object data)
		{
			string sQuery = "from " + relObjType.Name + " rel where rel." + relPrefix + "Valid<>0 and rel."
				+ parentProp + "=? and rel." + relDataProp + "=?";
			return BaseDAO.GetDataList(sQuery, parentObj, data);
		}

		/// <summary>
		/// Deletes the data from this parent; shared data (documents, contacts) stay
		/// while other parents hold them.
		/// </summary>
		public virtual void DeleteData(object data)
		{
			if (data == null)
				return;
			// Direct data is removed entirely through the delete routine for its type.
			if (relObjType == null || parentObj == null)
			{
				if (data is Process) DeleteDS.DeleteProcess((Process)data);
				else if (data is Workflow) DeleteDS.DeleteWorkflow((Workflow)data);
				else if (data is Contact) DeleteDS.DeleteContact((Contact)data);
				else if (data is Category) DeleteDS.DeleteCategory((Category)data);
				else if (data is Appointment) DeleteDS.DeleteAppointment((Appointment)data);
				else if (data is Document) DeleteDS.DeleteDocument((Document)data);
				else DeleteDS.DeleteData(data);
				return;
			}

			// In relation mode the links to this parent are removed first. A document is then
			// deleted only if nothing else references it, custom data and notes are always
			// deleted, and other types such as contacts stay.
			foreach (object rel in GetRelData(data))
				DeleteDS.DeleteRelData(rel, relPrefix);

			if (data is Document)
			{
				Document doc = (Document)data;
				if (!DataHelperDAO.IsDocumentReferenced(doc.docID, true, false))
					DeleteDS.DeleteData(doc);
			}
			else if (data is CustomData || data is Note)
				DeleteDS.DeleteData(data);
		}
		#endregion
	}
}
