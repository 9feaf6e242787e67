/*
 * Looks up users, group membership and group usage through HQL queries passed to BaseDAO, and
 * reads only rows whose valid flag is nonzero. Username lookups compare upper-cased values, so
 * case is ignored, and the first matching row is used. A missing user gives an empty or zero
 * result rather than an exception.
 */
using System.Collections;

using NHibernate;

using belvitor.db.model;

namespace belvitor.db.dao
{
	internal sealed class UsersGroupsDAO
	{
        internal static string GetUserPassHash(string sUsername)
		{
			ArrayList arList = BaseDAO.GetDataList(" from User where usValid<>0 and upper(usUsername)=upper(?)",
				sUsername, null);

			// An unknown username and a user with no stored password both give an empty string.
			if (arList.Count == 0)
				return string.Empty;

			User us = (User)arList[0];
			if (us.usPassword == null)
				return string.Empty;

			return us.usPassword;
		} 

        internal static int GetUsersCount()
		{
			long lUsersCount = (long)BaseDAO.GetSingleData(
				" select count(us.usID) from User us where us.usValid<>0", null, null);

			// The HQL count comes back as a long and is narrowed to int.
			return (int)lUsersCount;
		}

        internal static long GetUserID(string sUsername)
		{
			ArrayList arList = BaseDAO.GetDataList(" from User where usValid<>0 and upper(usUsername)=upper(?)",
				sUsername, null);

			// Zero stands for an unknown username.
			if (arList.Count == 0)
				return 0;

			User us = (User)arList[0];
			return us.usID;
		}

		internal static UserToGroup GetValidUserToGroup(long lGrID, long lUsID)
		{
			return (UserToGroup)BaseDAO.GetSingleData(
				" from UserToGroup  where ugValid<>0 and ugGrID=? and ugUsID=?",  lGrID, lUsID);
		}

		internal static bool IsGroupInUsage(long lGrID)
		{
			// from Groups
			Group gr = CacheDAO.GetGroupByID(lGrID);
			// A group is in use if any user is attached to it. Otherwise each link table is
			// checked in turn, and the first nonzero count of valid rows ends the search.
			if (gr.grUsID.Count > 0)
				return true;

			// from Categories
			long lCompNumber = (long)BaseDAO.GetSingleData(
				" select count(*) from CategoryToGroup  where cgValid<>0 and cgGrID=?",  lGrID, null);

			if (lCompNumber > 0)
				return true;

			// from Contacts
			lCompNumber = (long)BaseDAO.GetSingleData(
				" select count(*) from ContactToGroup  where cgValid<>0 and cgGrID=?",  lGrID, null);

			if (lCompNumber > 0)
				return true;

			// from Processes
			lCompNumber = (long)BaseDAO.GetSingleData(
				" select count(*) from ProcessToGroup  where pgValid<>0 and pgGrID=?",  lGrID, null);

			if (lCompNumber > 0)
				return true;

			// from Workflows
			lCompNumber = (long)BaseDAO.GetSingleData(
				" select count(*) from WorkflowToGroup  where wgValid<>0 and wgGrID=?",  lGrID, null);

			if (lCompNumber > 0)
				return true;

			
			// from DocumentTemplates
			lCompNumber = (long)BaseDAO.GetSingleData(
				" select count(*) from DocumentTemplateToGroup  where dtgValid<>0 and dtgGrID=?",  lGrID, null);

			if (lCompNumber > 0)
				return true;

			return false;
		}

		internal static Contact GetValidContactForUser(Contact contact)
		{
			// The contact must match exactly on type, category, parent contact, first name and
			// last name.
			string sQuery = "from Contact  where coValid<>0 and coCtID=? and coCcID=? and coCoID=? and coFirstName=? and coLastName=? ";

			object obj = BaseDAO.GetSingleData(sQuery, 
				contact.contactType.ctID,
				contact.contactCategory.ccID,
				contact.parentContact.coID,
				contact.coFirstName, contact.coLastName);

			return (Contact)obj;
		}
	}
}
