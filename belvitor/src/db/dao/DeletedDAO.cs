/*
 * Builds HQL queries for rows of a mapped type whose flag column, named by sPrefix plus "Valid",
 * equals 0, and runs them through BaseDAO, or through RepoBaseDAO for GetRepoList. The entity name
 * is type.Name, so the class name must match the mapped entity. Optional criteria are joined with
 * "and" and optional sort text with "order by", each as raw HQL text; a null or empty string skips
 * its clause.
 */
namespace belvitor.db.dao
{
	using System;
	
	
	internal class DeletedDAO
	{
		
		internal static System.Collections.ArrayList GetDataList(System.Type type, string sPrefix, string sCriteria, string sOrderBy)
		{
			// For type ContactCategory, prefix "cc", criteria "ccCategory like 'A%'" and order
			// "ccCategory" this yields: from ContactCategory where ccValid=0 and ccCategory like
			// 'A%' order by ccCategory.
			string hql = ("from " 
						+ (type.Name + (" where " + (sPrefix 
						+ "Valid=0"))));
			if (((sCriteria != null) 
						&& (sCriteria.Length > 0)))
			{
				hql = (hql + (" and " + sCriteria));
			}
			if (((sOrderBy != null) 
						&& (sOrderBy.Length > 0)))
			{
				hql = (hql + (" order by " + sOrderBy));
			}
			return belvitor.db.dao.BaseDAO.GetDataList(hql, null, ((object)(null)));
		}
		
		internal static System.Collections.ArrayList GetDataList(System.Type type, string sPrefix)
		{
			return DeletedDAO.GetDataList(type, sPrefix, null, null);
		}
		
		internal static int GetDataCount(System.Type type, string sPrefix, string sCriteria)
		{
			string hql = ("select count(*) from " 
						+ (type.Name + (" where " + (sPrefix 
						+ "Valid=0"))));
			if (((sCriteria != null) 
						&& (sCriteria.Length > 0)))
			{
				hql = (hql + (" and " + sCriteria));
			}
			object data = belvitor.db.dao.BaseDAO.GetSingleData(hql, null, null);
			// A null result counts as zero; the long from count(*) is narrowed to int.
			long count = ((data != null) ? ((long)(data)) : 0);
			return ((int)(count));
		}
		
		internal static System.Collections.ArrayList GetRepoList(System.Type type, string sPrefix, string sCriteria, string sOrderBy)
		{
			string hql = ("from " 
						+ (type.Name + (" where " + (sPrefix 
						+ "Valid=0"))));
			if (((sCriteria != null) 
						&& (sCriteria.Length > 0)))
			{
				hql = (hql + (" and " + sCriteria));
			}
			if (((sOrderBy != null) 
						&& (sOrderBy.Length > 0)))
			{
				hql = (hql + (" order by " + sOrderBy));
			}
			return belvitor.db.dao.RepoBaseDAO.GetDataList(hql, null, ((System.Collections.Hashtable)(null)));
		}
		
		internal static System.Collections.ArrayList GetRepoList(System.Type type, string sPrefix)
		{
			return DeletedDAO.GetRepoList(type, sPrefix, null, null);
		}
		
		internal static System.Collections.ArrayList GetRelDataList(System.Type typeRelData, string sPrefix, string sDataField, string sParentField, object oParent)
		{
			// Selects only the sDataField member of each relation row whose parent field matches
			// oParent, which is bound to the single ? placeholder.
			string hql = ("select rel." 
						+ (sDataField + (" from " 
						+ (typeRelData.Name + (" rel  where rel." + (sPrefix 
						+ ("Valid=0 and rel." 
						+ (sParentField 
						+ "=?"))))))));
			return belvitor.db.dao.BaseDAO.GetDataList(hql, oParent, ((object)(null)));
		}
	}
}
