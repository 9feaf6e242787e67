using System.Collections;
using NHibernate;
using belvitor.db.model;

namespace belvitor.db.dao {

    /// <summary>
    /// Reads category-to-group links; only rows with cgValid nonzero are ever returned.
    /// </summary>
    internal class CategoriesDAO {

        // vrati listu svih validnih grupa za listu kategorija ili praznu listu ako one nisu zadane
        internal static ArrayList GetValidCategoriesGroups(string sCatIdList) {
            //ako im je dana bar jedna
            if (sCatIdList == null || sCatIdList.Length == 0)
                return new ArrayList();

            //propusti samo brojčane ID-eve
            ArrayList alIds = new ArrayList();
            // Each entry is parsed and then re-formatted, so only digits and a sign reach the HQL
            // text; "4, abc, 07" becomes 4,7.
            foreach (string sId in sCatIdList.Split(',')) {
                long lId;
                if (long.TryParse(sId.Trim(), out lId))
                    alIds.Add(lId.ToString());
            }
            // Returning here keeps an empty "in ()" list out of the query.
            if (alIds.Count == 0)
                return new ArrayList();

            //dohvati
            string sHql = "from CategoryToGroup where cgValid<>0 and cgCatID in (" + string.Join(",", (string[])alIds.ToArray(typeof(string))) + ")";
            ArrayList alCatGrp = BaseDAO.GetDataList(sHql, null, null);

            return alCatGrp;
        }//GetValidCategoriesGroups


        /// <summary>
        /// Dohvaća dodijeljene grupe za zadanu kategoriju.
        /// </summary>
        internal static ArrayList GetValidCategoryGroups(long lCatID) {
            // Returns group IDs only, not CategoryToGroup objects like the method above.
            return BaseDAO.GetDataList(" select cg.cgGrID from CategoryToGroup cg " +
                " where cg.cgValid<>0 and cg.cgCatID=? ", lCatID, null);
        }//GetValidCategoryGroups


        internal static CategoryToGroup GetCategoryToGroup(long lCatID, long lGrID) {
            return (CategoryToGroup)BaseDAO.GetSingleData(" from CategoryToGroup " +
                " where cgValid<>0 and cgCatID=? and cgGrID=? ", lCatID, lGrID);
        }//GetCategoryToGroup
    }
}//namespace belvitor.db.dao
