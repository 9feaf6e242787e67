using System;
using System.Collections;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.db.dao {

	/// <summary>
	/// Messages DAO
	/// </summary>
	internal class MessagesDAO {
		/// <summary>
		/// Check if there is any user message, that is not read.
		/// </summary>
		internal static int CheckForActiveUserMessages(long lUsID)
		{
			// Check application
			if (!HibernateUtil.IsDataInited())
			{
				// Returns 0 until the data layer is initialised, so callers can poll before setup
				// finishes.
				return 0;
			}
			
			// Select
			string sqlSel = "select count(*) from UserMessage " +
				" where msgValid<>0 and msgUsID=? and msgValidFrom<=? and msgValidTo>=? and msgAccepted is null ";
			// Server time, not the local clock, is compared with the validity window; it fills
			// both placeholders.
			DateTime dtNow = BaseDAO.GetServerTime();
			long cntMsgs = (long)BaseDAO.GetSingleData(sqlSel, lUsID, dtNow, dtNow);
			return (int)cntMsgs;
		}

		/// <summary>
		/// Get active user messages = not accepted.
		/// </summary>
		internal static ArrayList GetActiveUserMessages(long lUsID)
		{
			// Select
			string sqlSel = " from UserMessage " +
				" where msgValid<>0 and msgUsID=? and msgValidFrom<=? and msgValidTo>=? and msgAccepted is null " +
				" order by msgSent ";
			DateTime dtNow = BaseDAO.GetServerTime();
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, lUsID, dtNow, dtNow);
			return SetMsgListUsers(alMsg);
		}


		/// <summary>
		/// Get list of valid user messages of spec. type.
		/// </summary>
		/// <param name="iMsgType">Message type</param>
		/// <param name="iPar1ID">Parameter 1 value (variable usage) - long or NULL.</param>
		/// <param name="iPar2ID">Parameter 2 value (variable usage) - long or NULL.</param>
		internal static ArrayList GetValidMessagesOfType(int iMsgType, long? iPar1ID, long? iPar2ID)
		{
			string sqlSel=string.Empty;
			// A null iPar2ID drops the msgPar2ID condition entirely rather than matching a null
			// column.
			if (iPar2ID!=null)
			{
				sqlSel = " from UserMessage " +
					" where msgValid<>0 and msgType=? and msgPar1ID=? and msgPar2ID=? ";
			}
			else
			{
				sqlSel = " from UserMessage " +
					" where msgValid<>0 and msgType=? and msgPar1ID=? ";
			}

			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, iMsgType, iPar1ID, iPar2ID);
			return SetMsgListUsers(alMsg);
		}


		/// <summary>
		/// Get list of valid user messages of spec. types.
		/// </summary>
		/// <param name="alMsgTypes">List of message types.</param>
		/// <param name="iPar1ID">Parameter 1 value (variable usage) - long or NULL.</param>
		/// <param name="iPar2ID">Parameter 2 value (variable usage) - long or NULL.</param>
		internal static ArrayList GetValidMessagesOfTypes(ArrayList alMsgTypes, long? iPar1ID, long? iPar2ID)
		{
			// Check input
			if (alMsgTypes==null || alMsgTypes.Count==0)
			{
				return new ArrayList();
			}

			// Get list items
			string sAlMsgTypes = gui.tools.StringUtils.ListToString(alMsgTypes);
			// The list is spliced into the query text, so anything other than numeric IDs yields
			// an empty result.
			if (!IsIdList(sAlMsgTypes))
			{
				return new ArrayList();
			}

			// Select
			string sqlSel=string.Empty;
			if (iPar2ID!=null)
			{
				sqlSel = (" from UserMessage " +
					" where msgValid<>0 and msgType in (%list) and msgPar1ID=? and msgPar2ID=? ")
					.Replace("%list",sAlMsgTypes);
			}
			else
			{
				sqlSel = (" from UserMessage " +
					" where msgValid<>0 and msgType in (%list) and msgPar1ID=? ")
					 .Replace("%list",sAlMsgTypes);
			}
			// Only the parameter IDs are bound; message types are inline.
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, iPar1ID, iPar2ID);
			return SetMsgListUsers(alMsg);
		}

		/// <summary>
		/// Get distinct date list for user messages
		/// </summary>
		internal static ArrayList GetDistinctMessageDatesForUser(long lUsID)
		{
			// Prepare SQL
			string sqlSel=" select distinct msg.msgSent from UserMessage msg " +
				" where msg.msgValid<>0 and msg.msgUsID=? ";

			// Get data
			return BaseDAO.GetDataList(sqlSel, lUsID, null, null);
		}

		/// <summary>
		/// Get distinct date list of messages, which have been sent between two users.
		/// </summary>
		/// <param name="sAlUsID">List of users</param>
		/// <param name="iDaysBack">Max. no. of days for conversation back from now.</param>
		internal static ArrayList GetDistinctMessageDatesForUsers(string sAlUsID, int iDaysBack)
		{
			// Check input
			if (sAlUsID==null || sAlUsID.Length==0 || !IsIdList(sAlUsID))
			{
				return new ArrayList();
			}

			// Happend On date
			DateTime dtLimit = DateTime.Today.AddDays(-iDaysBack);

			// Select
			string sqlSel=(" select distinct msg.msgSent from UserMessage msg " +
				" where msg.msgValid<>0   " +
				"   and ((msg.msgUsID in (@alUsID) and msgSentBy=@loggedUsID) "+
				"     or (msg.msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) "+
				"   and msg.msgSent>=? "+
				" order by msg.msgSent desc ")
				.Replace("@alUsID",sAlUsID)
				.Replace("@loggedUsID",gui.tools.Globals.loggedUserID.ToString());

			// Date list
			ArrayList alDtList = BaseDAO.GetDataList(sqlSel, dtLimit, null);
			ArrayList alDateList = new ArrayList();
			// Collapses timestamps to distinct days, keeping first occurrence, so the newest day
			// stays first as sorted by the query.
			foreach (DateTime dt in alDtList)
			{
				DateTime dtDate = dt.Date;
				if (!alDateList.Contains(dtDate))
				{
					alDateList.Add(dtDate);
				}
			}
			return alDateList;
		}

		/// <summary>
		/// Get valid user messages for date range.
		/// </summary>
		internal static ArrayList GetValidUserMessagesForDateRange(long lUsID, DateTime dtValidFrom, DateTime dtValidTo)
		{
			// Prepare SQL
			string sqlSel=" from UserMessage " +
				" where msgValid<>0 and msgUsID=? and msgValidFrom>=? and msgValidTo<=? ";

			// Get data
			return BaseDAO.GetDataList(sqlSel, lUsID, dtValidFrom, dtValidTo);
		}

		#region Helper functions
		/// <summary>
		/// Set message list user info (for senders).
		/// </summary>
		private static ArrayList SetMsgListUsers(ArrayList alData)
		{
			// Fills the sender on each message in place and returns the same list, with one cache
			// lookup per message.
			foreach (UserMessage msg in alData)
			{
				msg.msgUser = CacheDAO.GetUserByID(msg.msgSentBy);
			}
			return alData;
		}

		/// <summary>
		/// Check that the list holds only numeric IDs separated by commas.
		/// </summary>
		private static bool IsIdList(string sList)
		{
			// Each comma item, trimmed of spaces and single quotes, must parse as long: "1, '2'"
			// passes; "", "1,,2" and "a" fail.
			foreach (string sItem in sList.Split(','))
			{
				long lID;
				if (!long.TryParse(sItem.Trim().Trim('\''), out lID))
				{
					return false;
				}
			}
			return true;
		}
		#endregion Helper functions

		
		/// <summary>
		/// Get list of valid messages with specified types, that have been sent between and spec. user on specified date.
		/// </summary>
		/// <param name="dtDate">Date to examine - time part is ignored.</param>
		/// <param name="sAlUsID">List of users, which are in conversation (sender or recipient may be the "logged user").</param>
		/// <param name="sAlMsgTypes">List of message types.</param>
		internal static ArrayList GetValidMessagesForDateUsersAndTypes(DateTime dtDate, string sAlUsID, string sAlMsgTypes)
		{
			// Check input
			if (sAlUsID==null || sAlUsID.Length==0
				|| sAlMsgTypes==null || sAlMsgTypes.Length==0
				|| !IsIdList(sAlUsID) || !IsIdList(sAlMsgTypes))
			{
				return new ArrayList();
			}

			// Select
			string sqlSel=(" from UserMessage " +
				" where msgValid<>0 and msgSent>=? and msgSent<=? "+
				"   and ((msgUsID in (@alUsID) and msgSentBy=@loggedUsID) "+
				"     or (msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) "+
				"   and msgType in (@alMsgTypes) "+
				" order by msgSent")
				.Replace("@alUsID",sAlUsID)
				.Replace("@loggedUsID",gui.tools.Globals.loggedUserID.ToString())
				.Replace("@alMsgTypes",sAlMsgTypes);

			// Get data
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, dtDate, dtDate.AddDays(1).AddSeconds(-1));
			return SetMsgListUsers(alMsg);
		}


		/// <summary>
		/// Get list of valid messages with specified types, that have been sent between and spec. user on specified date.
		/// </summary>
		/// <param name="dtDate">Date to examine - time part is ignored.</param>
		/// <param name="lUsID">User.</param>
		/// <param name="sAlMsgTypes">List of message types.</param>
		internal static ArrayList GetValidMessagesForDateUserAndTypes(DateTime dtDate, long lUsID, string sAlMsgTypes)
		{
			// Check input
			if (lUsID==0 || sAlMsgTypes==null || sAlMsgTypes.Length==0 || !IsIdList(sAlMsgTypes))
			{
				return new ArrayList();
			}

			// Select
			string sqlSel=(" from UserMessage " +
				" where msgValid<>0 and msgSent>=? and msgSent<=? "+
				"   and ((msgUsID in (@alUsID) and msgSentBy=@loggedUsID) "+
				"     or (msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) "+
				"   and msgType in (@alMsgTypes) "+
				" order by msgSent")
				.Replace("@alUsID",lUsID.ToString())
				.Replace("@loggedUsID",gui.tools.Globals.loggedUserID.ToString())
				.Replace("@alMsgTypes",sAlMsgTypes);

			// Get data
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, dtDate, dtDate.AddDays(1).AddSeconds(-1));
			return SetMsgListUsers(alMsg);
		}

		#region --- CHAT -----------------------------------
		/// <summary>
		/// Get valid users, which can be chat partners.
		/// </summary>
		internal static ArrayList GetChatUsers()
		{
			return BaseDAO.GetDataList(" from User where usValid<>0 order by usUsername ", null, null);
		}

		/// <summary>
		/// Get users, which are active and can be the chat partner.
		/// Active are: logged user, last logon < 2 minutes.
		/// </summary>
		internal static ArrayList GetActiveUsersIDs()
		{
			// Prepare SQL
			string sqlSel="select uh.uhUsID from UserHost uh " +
				"where uh.uhValid<>0 " +
				"and (uh.uhAdded>=? or uh.uhModified>=?) ";

			// Get data
			DateTime dtLimit = BaseDAO.GetServerTime().AddMinutes(-2);
			return BaseDAO.GetDataList(sqlSel, dtLimit, dtLimit);
		}

		/// <summary>
		/// Get user host - name of the machine, where the user is logged. Otherwise null.
		/// </summary>
		/// <param name="lUsID">User ID.</param>
		internal static string GetUserHost(long lUsID)
		{
			// Check
			if (lUsID==0)
			{
				return null;
			}
			
			// Prepare SQL
			string sqlSel="select uh.uhIP from UserHost uh " +
				"where uh.uhValid<>0 " +
				"and uh.uhUsID=? " + 
				"order by uh.uhAdded desc";

			// Get data
			object oHost = BaseDAO.GetSingleData(sqlSel, lUsID, null);
			return (string)oHost;
		}

		/// <summary>
		/// Get history of chat messages between two users.
		/// Go to the back from specified message ID.
		/// </summary>
		/// <param name="lUsID">User with whom is history</param>
		/// <param name="dtMinDateTime">Minimal date & time, that can be retrieved from DB.</param>
		/// <param name="iLimitMsgID">Starting message ID (for the least one date). Use -1 for ignore this parameter.</param>
		/// <param name="iMaxRecords">Number of max. records to retrieve from DB.</param>
		internal static ArrayList GetHistoryUserMessages(long lUsID, 
			DateTime dtMinDateTime, long iLimitMsgID, int iMaxRecords)
		{
			string sqlSel=(" from UserMessage " +
				" where msgValid<>0 and msgSent>=? " +
				(iLimitMsgID!=-1 ? "   and msgID<" + iLimitMsgID.ToString() + " " : "") +
				"   and ((msgUsID=@usID and msgSentBy=@loggedUsID) "+
				"         or (msgSentBy=@usID and msgUsID=@loggedUsID and msgAccepted is not null)) "+
				"   and msgType=0 " + // only regular messages interests
				" order by msgSent desc ")
				.Replace("@usID",lUsID.ToString())
				.Replace("@loggedUsID",gui.tools.Globals.loggedUserID.ToString());

			// Get data (get limited data from back)
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, dtMinDateTime, null, null, iMaxRecords);

			// Reverse list - order to go forward
			ArrayList alReverse = new ArrayList();
			// Reversed into chronological order for display.
			for (int i=alMsg.Count-1; i>=0; i--)
			{
				alReverse.Add(alMsg[i]);
			}
			return SetMsgListUsers(alReverse);
		}

		/// <summary>
		/// Get conversation messages
		/// </summary>
		internal static ArrayList GetConversationMessages(string sMsgConvID)
		{
			string sqlSel=" from UserMessage " +
				" where msgValid<>0 and msgConvID=? and msgType=0 " + // only regular messages interests
				" order by msgSent ";
			ArrayList alMsg = BaseDAO.GetDataList(sqlSel, sMsgConvID, null, null);
			return SetMsgListUsers(alMsg);
		}
		#endregion --- CHAT -----------------------------------

	}
}
