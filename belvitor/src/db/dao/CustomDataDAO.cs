/*
 * Fetches the CustomData rows whose parent is the given ID, sorted by their ID, through BaseDAO;
 * rows with cdValid zero are left out.
 */
using System.Collections;

using belvitor.db.model;

namespace belvitor.db.dao
{
	/// <summary>
	/// Summary description for CustomDataDAO.
	/// </summary>
	internal class CustomDataDAO
	{
		internal static ArrayList GetCustomDataChildren( long lParentID )
		{
			string sHql = "from CustomData " +
				" where cdValid<>0 and cdParentID=?" +
				" order by cdID";

			ArrayList aItems = BaseDAO.GetDataList( sHql, lParentID, null );
			return aItems;
		}
		
	}
}
