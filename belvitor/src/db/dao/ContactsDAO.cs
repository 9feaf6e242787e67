#region usings
using System;
using System.Collections;
using belvitor.db.model;
using belvitor.db.sql;
using belvitor.gui.security;
#endregion

namespace belvitor.db.dao
{
    /// <summary>
    /// Read-only contact queries. Lists shown to the user go through the permission filter; the
    /// type and category lookups below do not.
    /// </summary>
    internal class ContactsDAO
    {
        #region GetValidContacts
        /// <summary>
        /// All valid contacts the user may see (private and sensitive data filtered), ordered by names.
        /// </summary>
        internal static ArrayList GetValidContacts()
        {
            ArrayList list = BaseDAO.GetDataList(DmsDataSQL.sqlGetValidContacts, null, null);
            // Filtering runs after loading, on the whole list, with "co" as the column prefix of
            // the contact rows.
            return Permissions.FilterPrivSensData(list, "co", belvitor.gui.main.ObjTypes.CONTACTS);
        }
        #endregion GetValidContacts

        #region GetValidCompsAndOrgs
        /// <summary>
        /// Valid companies and organisations (the contacts people can belong to), ordered by name.
        /// </summary>
        internal static ArrayList GetValidCompsAndOrgs()
        {
            ArrayList list = BaseDAO.GetDataList(DmsDataSQL.sqlGetValidCompsAndOrgs, null, null);
            return Permissions.FilterPrivSensData(list, "co", belvitor.gui.main.ObjTypes.CONTACTS);
        }
        #endregion GetValidCompsAndOrgs

        #region GetValidContactTypes / GetValidContactCategories
        internal static ArrayList GetValidContactTypes()
        {
            // The where clause is appended to the base select, so that select must end without its
            // own where or order by. Any nonzero ctValid counts as valid. The order is by ID, not
            // by name.
            return BaseDAO.GetDataList(DmsDataSQL.sqlGetAllContactTypes + " where ctValid<>0 order by ctID", null, null);
        }

        internal static ArrayList GetValidContactCategories()
        {
            return BaseDAO.GetDataList(DmsDataSQL.sqlGetAllContactCategories + " where ccValid<>0 order by ccCategory", null, null);
        }
        #endregion GetValidContactTypes / GetValidContactCategories

        #region GetValidChildContacts
        /// <summary>
        /// Valid contacts of a company (their parent contact).
        /// </summary>
        internal static ArrayList GetValidChildContacts(long lCoID)
        {
            return BaseDAO.GetDataList(DmsDataSQL.sqlGetValidChildContacts, lCoID, null);
        }
        #endregion GetValidChildContacts

        #region GetParentContactByName
        /// <summary>
        /// Valid company (or organisation) contact with the given name, null if none.
        /// </summary>
        internal static Contact GetParentContactByName(string sCompanyName)
        {
            // Null, empty or blank names return null without a query. The lookup uses the trimmed
            // name, so " X " searches for "X".
            if (sCompanyName == null || sCompanyName.Trim().Length == 0)
                return null;
            return (Contact)BaseDAO.GetSingleData(DmsDataSQL.sqlGetParentContactByName, sCompanyName.Trim());
        }
        #endregion GetParentContactByName

        #region GetValidContactByExtID
        /// <summary>
        /// Valid contact imported from (or exported to) an outside program ("outlook") with its ID there.
        /// </summary>
        internal static Contact GetValidContactByExtID(string sExtType, string sExtID)
        {
            return (Contact)BaseDAO.GetSingleData(DmsDataSQL.sqlGetValidContactByExtID, sExtType, sExtID);
        }
        #endregion GetValidContactByExtID

        #region GetContactBaseInfo
        /// <summary>
        /// Short text of a contact ("first last", or the company name of a company), null if not found.
        /// </summary>
        internal static string GetContactBaseInfo(long lCoID)
        {
            ArrayList list = BaseDAO.GetDataList(DmsDataSQL.sqlGetContactBaseInfo, lCoID, null);
            if (list == null || list.Count == 0)
                return null;
            // Only the first row is used. Column 1 is the contact type ID, 2 the company name, and
            // 3 and 4 the first and last name.
            object[] aoRow = (object[])list[0];
            ContactType ct = aoRow[1] != null ? (ContactType)BaseDAO.GetDataByID(typeof(ContactType), Convert.ToInt64(aoRow[1])) : null;
            // A null type ID leaves ct null, so the person format below applies.
            if (ct != null && ct.ctParent)
                return aoRow[2] != null ? aoRow[2].ToString() : string.Empty;
            // Trim removes the joining space when a part is missing. "Ann" and null give "Ann",
            // and two nulls give "" rather than null.
            return ((aoRow[3] != null ? aoRow[3].ToString() : "") + " " + (aoRow[4] != null ? aoRow[4].ToString() : "")).Trim();
        }
        #endregion GetContactBaseInfo
    }
}
