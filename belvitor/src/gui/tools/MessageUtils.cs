/*
 * Builds and saves UserMessage records for talk, file transfer and process notifications, and maps
 * message types to localized names and to the database object a message refers to. The send
 * methods fill one record, stamp it with server time, the logged-in user and a one-month validity
 * window, and save it through BaseDAO. The process alert methods collect recipient IDs from the
 * process workers plus the process creator, skip users with alerts off and the logged-in user, and
 * send one message per remaining user. The delete methods mark matching valid messages invalid and
 * save them again. Creating and deleting alerts for a process repeats for each of its direct
 * steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;

using belvitor.gui.settings;
using belvitor.gui.main;

namespace belvitor.gui.tools
{
	internal class MessageUtils
	{
		#region Message types

		/// <summary>
		/// A new list is built on each call, in this order. Licence and file message types are not
		/// included, so GetMessageTypeName returns an empty string for them.
		/// </summary>
		internal static List<MessageTypeData> GetMessageTypes()
		{
			List<MessageTypeData> alMessages = new List<MessageTypeData>();

			alMessages.Add(new MessageTypeData((int)MessageType.MSG_USER_TALK, LangUtils.GetResString("msgTypeUserTalk")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_TASK, LangUtils.GetResString("msgTypeNotifyTask")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_DUE_DATE, LangUtils.GetResString("msgTypeNotifyDueDate")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_NOTE, LangUtils.GetResString("msgTypeNotifyNote")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_ADD_DOC, LangUtils.GetResString("msgTypeNotifyAddDoc")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_MOD_DOC, LangUtils.GetResString("msgTypeNotifyModDoc")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_DEL_DOC, LangUtils.GetResString("msgTypeNotifyDelDoc")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_PROC_CHECK, LangUtils.GetResString("msgTypeNotifyProcCheck")));
			alMessages.Add(new MessageTypeData((int)MessageType.MSG_NOTIFY_PROC_STATE, LangUtils.GetResString("msgTypeNotifyProcState")));
			return alMessages;
		}

		internal static string GetMessageTypeName(MessageType msgType)
		{
			// A linear search over a freshly built list, so every call reads all the resource
			// strings again.
			List<MessageTypeData> alMessages= GetMessageTypes();
			foreach (MessageTypeData mtData in alMessages)
			{
				if( mtData.MsgTypeID == (int)msgType )
				{
					return mtData.MsgTypeName;
				}
			}

			return string.Empty;
		}

		#endregion

		#region Message linked objects

		/// <summary>
		/// Meaning of the two parameters depends on the type. Talk messages use par1 as an ObjTypes
		/// code and par2 as that object's ID. Task, due date, note, check and state messages use
		/// par1 as a process ID, and document messages use par2 as a document ID. A null parameter
		/// becomes 0 before the lookup. Unlisted types throw.
		/// </summary>
		internal static Object GetMessageLinkedObj(MessageType msgType, long? msgPar1ID, long? msgPar2ID)
		{
			long lPar1 = msgPar1ID.HasValue ? msgPar1ID.Value : 0;
			long lPar2 = msgPar2ID.HasValue ? msgPar2ID.Value : 0;

			switch(msgType)
			{
				case MessageType.MSG_USER_TALK:
					if( lPar1 != 0 && lPar2 != 0 )
						return ParentUtils.ConvertLinkToObj((ObjTypes)lPar1, lPar2);
					// Reaching the final return null happens only for a talk message without a
					// complete link.
					break;
				case MessageType.MSG_NOTIFY_TASK:
				case MessageType.MSG_NOTIFY_DUE_DATE:
				case MessageType.MSG_NOTIFY_NOTE:
				case MessageType.MSG_NOTIFY_PROC_CHECK:
				case MessageType.MSG_NOTIFY_PROC_STATE:
					return BaseDAO.GetDataByID(typeof(belvitor.db.model.Process), lPar1);
				case MessageType.MSG_NOTIFY_ADD_DOC:
				case MessageType.MSG_NOTIFY_MOD_DOC:
				case MessageType.MSG_NOTIFY_DEL_DOC:
					return BaseDAO.GetDataByID(typeof(belvitor.db.model.Document), lPar2);
				case MessageType.MSG_NOTIFY_LICENCE_DATE:
				case MessageType.MSG_FILE_DIRECT_ASK:
				case MessageType.MSG_FILE_SERVER_SEND:
				case MessageType.MSG_FILE_ACCEPT:
				case MessageType.MSG_FILE_REJECT:
				case MessageType.MSG_FILE_CANCEL:
				case MessageType.MSG_FILE_FAILED:
					return null;
				default:
					throw new Exception("Unknown message type: " + msgType);
			}			

			return null;
		}

		#endregion

		#region UserMessage send methods

		internal static UserMessage SendUserMessage(MessageType msgType, long lUserID, long? lPar1, long? lPar2, string sMessage, string sMsgText, Hashtable hmSettings, String sMsgConvID)
		{
			UserMessage usMessage = new UserMessage();
			
			usMessage.msgUsID = lUserID;
			// A null or empty conversation ID starts a new conversation with a GUID in "N" format
			// (32 hex digits, no dashes).
			if( sMsgConvID != null && sMsgConvID.Length > 0 )
			{
				usMessage.msgConvID = sMsgConvID;
			}
			else
			{
				usMessage.msgConvID = System.Guid.NewGuid().ToString("N");
			}
			usMessage.msgType = (int)msgType;
			usMessage.msgPar1ID = lPar1;
			usMessage.msgPar2ID = lPar2;
			// msgMessage holds the bytes of sMessage while msgText holds sMsgText, or sMessage
			// when that is null; the note alert uses this to store RTF and plain text separately.
			usMessage.msgMessage = StringUtils.StringToBytes(sMessage);
			
			if( sMsgText != null )
			{
				usMessage.msgText = sMsgText;
			}
			else
			{
				usMessage.msgText = sMessage;
			}

			// A null table is replaced by an empty one so settings XML is always produced.
			if( hmSettings == null )
				hmSettings = new Hashtable();
			usMessage.msgSettings = ClientSettings.GetProviderSettingsAsXml(hmSettings);
			
			// Sent time comes from the server but msgAdded uses the local clock. AddMonths keeps
			// the day where it can and otherwise clamps to the month's last day, so a message sent
			// on the 31st before a 30-day month stays valid until the 30th.
			usMessage.msgSent = BaseDAO.GetServerTime();
			usMessage.msgSentBy = Globals.loggedUserID;
			usMessage.msgValidFrom = usMessage.msgSent;
			usMessage.msgValidTo = usMessage.msgValidFrom.AddMonths(1);
			usMessage.msgValid = true;
			usMessage.msgAdded = DateTime.Now;
			usMessage.msgAddedBy = Globals.loggedUserID;
			
			BaseDAO.SaveData(usMessage);

			return usMessage;
		}

		/// <summary>
		/// Unlike SendUserMessage, the conversation ID is used as given, par1 holds the related
		/// message ID, par2 is left unset, the file bytes go to msgExtra and msgText is always
		/// sMessage.
		/// </summary>
		internal static UserMessage SendFileMessage(MessageType msgType, long lUserID, string sMsgConvID, long? lRelMsgID, string sMessage, Hashtable hmSettings, byte[] btFile)
		{
			UserMessage usMessage = new UserMessage();
			
			usMessage.msgUsID = lUserID;
			usMessage.msgType = (int)msgType;
			usMessage.msgPar1ID = lRelMsgID;
			usMessage.msgMessage = StringUtils.StringToBytes(sMessage);
			usMessage.msgText = sMessage;

			usMessage.msgExtra = btFile;
			usMessage.msgConvID = sMsgConvID;

			if( hmSettings == null )
				hmSettings = new Hashtable();
			usMessage.msgSettings = ClientSettings.GetProviderSettingsAsXml(hmSettings);
			
			usMessage.msgSent = BaseDAO.GetServerTime();
			usMessage.msgSentBy = Globals.loggedUserID;
			usMessage.msgValidFrom = usMessage.msgSent;
			usMessage.msgValidTo = usMessage.msgValidFrom.AddMonths(1);
			usMessage.msgValid = true;
			usMessage.msgAdded = DateTime.Now;
			usMessage.msgAddedBy = Globals.loggedUserID;
			
			BaseDAO.SaveData(usMessage);

			return usMessage;
		}

		#endregion

		#region Process worker message methods

		internal static ArrayList CreateProcessWorkerAlert(belvitor.db.model.Process process, long lCoID, bool bAssigned)
		{
			ArrayList alUsMessages = new ArrayList();
			// Only processes whose status is open get this alert; otherwise nothing is saved and
			// the list is empty.
			if( process == null || process.status == null || process.status.psState != (int)ProcessState.PROC_STATE_OPEN ) return alUsMessages;

			// Recipients are the users of this one lCoID only, not of all process workers.
			ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
			
			foreach (User user in alUsers)
			{
				if( user.usAllowAlerts &&
					user.usID != Globals.loggedUserID )
				{
					string sMessage = bAssigned ? LangUtils.GetResString("alertWorkerAssigned") : LangUtils.GetResString("alertWorkerUnassigned");
					// Format arguments: {0} is the text of ProcessUtils.GetProcess(process), {1}
					// is the process itself, or "-" when it has no parent.
					sMessage = String.Format(sMessage, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");

					Hashtable hmSetts = new Hashtable();
					// The settings record whether this alert is for an assignment ("1") or an
					// unassignment ("0").
					ClientSettings.SetHashSetting(hmSetts, "taskAssigned", bAssigned ? "1" : "0");

					// par1 is the process ID and par2 the lCoID; GetMessageLinkedObj uses only
					// par1 for this type.
					UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_TASK, 
						user.usID, 
						process.prID,
						lCoID,
						sMessage, 
						sMessage,
						hmSetts,
						null);
					
					alUsMessages.Add(usMessage);
				}
			}

			return alUsMessages;
		}

		internal static ArrayList CreateProcessDueDateAlert(belvitor.db.model.Process process, long lCoID)
		{
			ArrayList alUsMessages = new ArrayList();
			// Without a due date no alert is sent.
			if( process == null || !process.prDueDate.HasValue ) return alUsMessages;

			ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
			
			foreach (User user in alUsers)
			{
				if( user.usAllowAlerts &&
					user.usID != Globals.loggedUserID )
				{
					string sMessage = LangUtils.GetResString("alertWorkerDueDate");
					sMessage = String.Format(sMessage, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");

					UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_DUE_DATE, 
						user.usID, 
						process.prID,
						lCoID,
						sMessage, 
						sMessage,
						null,
						null);
					
					alUsMessages.Add(usMessage);
				}
			}

			return alUsMessages;
		}

		internal static ArrayList CreateProcessNoteAlert(belvitor.db.model.Process process, Note note)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null || note == null || note.ntNotes == null ) return alUsMessages;

			// The RichTextBox is used only to join a plain header line with the note's RTF.
			// Setting Text, moving the caret to the end and assigning SelectedRtf puts the note
			// after the header. rtb.Rtf is then stored as the message and rtb.Text as the plain
			// text.
			RichTextBox rtb = new RichTextBox();
			
			string sMessage = LangUtils.GetResString("alertWorkerNote");
			sMessage = String.Format(sMessage, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");

			// A confirmed note takes precedence over a checked one. When the chosen flag has no
			// value, only two spaces are added, and Trim removes them.
			if( note.ntConfirmed != null )
			{
				sMessage += "  " + (note.ntConfirmed.HasValue ? LangUtils.GetResString("noteConfirmed") : string.Empty);
			}
			else
			{
				sMessage += "  " + (note.ntChecked.HasValue ? LangUtils.GetResString("noteChecked") : string.Empty);
			}
			
			rtb.Text = sMessage.Trim() + "\r\n";
			rtb.SelectionStart = rtb.Text.Length;
			rtb.SelectionLength = 0;
			
			rtb.SelectedRtf = StringUtils.BytesToString(note.ntNotes);

			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			// The DAO's list gets the creator's ID appended, so the creator is notified even when
			// not a current worker.
			AddProcessCreatorToMsgRecepients(process, alCoID);

			// A user returned for two of these IDs receives one message for each.
			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						// par2 is the note ID, which lets DeleteProcessNoteAlert find these
						// messages by process and note.
						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_NOTE, 
							user.usID, 
							process.prID,
							note.ntID,
							rtb.Rtf,
							rtb.Text,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;
		}

		internal static void DeleteProcessNoteAlert(long lPrID, long lNtID)
		{
			int iTypeNote = (int)MessageType.MSG_NOTIFY_NOTE;

			// Matching messages are invalidated and stamped as deleted, then saved rather than
			// removed.
			ArrayList alValidMessagesOfType = MessagesDAO.GetValidMessagesOfType(iTypeNote, lPrID, lNtID);

			foreach(UserMessage usMessage in alValidMessagesOfType)
			{
				usMessage.msgValid = false;
				usMessage.msgDeleted = DateTime.Now;
				usMessage.msgDeletedBy = Globals.loggedUserID;
				
				BaseDAO.SaveData(usMessage);
			}
		}

		internal static ArrayList CreateProcessDocAddedAlert(belvitor.db.model.Process process, Document doc)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null || doc == null ) return alUsMessages;

			string sMessage = LangUtils.GetResString("alertWorkerAddDoc");
			sMessage = String.Format(sMessage, doc.docSubject, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_ADD_DOC, 
							user.usID, 
							process.prID,
							doc.docID,
							sMessage,
							sMessage,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;
		}

		internal static ArrayList CreateProcessDocModifiedAlert(belvitor.db.model.Process process, Document doc)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null || doc == null ) return alUsMessages;

			string sMessage = LangUtils.GetResString("alertWorkerModDoc");
			sMessage = String.Format(sMessage, doc.docSubject, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_MOD_DOC, 
							user.usID, 
							process.prID,
							doc.docID,
							sMessage,
							sMessage,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;
		}

		internal static ArrayList CreateProcessDocDeletedAlert(belvitor.db.model.Process process, Document doc)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null || doc == null ) return alUsMessages;

			string sMessage = LangUtils.GetResString("alertWorkerDelDoc");
			sMessage = String.Format(sMessage, doc.docSubject, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_DEL_DOC, 
							user.usID, 
							process.prID,
							doc.docID,
							sMessage,
							sMessage,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;		
		}

		internal static void DeleteProcessDocumentAlert(belvitor.db.model.Process proc, Document doc)
		{
			if( proc == null || doc == null ) return;

			// Only messages of the modified-document type are invalidated here; afterwards a
			// deleted-document alert goes to the current recipients and its returned list is
			// discarded.
			int iTypeDoc = (int)MessageType.MSG_NOTIFY_MOD_DOC;

			ArrayList alValidMessagesOfType = MessagesDAO.GetValidMessagesOfType(iTypeDoc, proc.prID, doc.docID);

			foreach(UserMessage usMessage in alValidMessagesOfType)
			{
				usMessage.msgValid = false;
				usMessage.msgDeleted = DateTime.Now;
				usMessage.msgDeletedBy = Globals.loggedUserID;
				
				BaseDAO.SaveData(usMessage);
			}

			CreateProcessDocDeletedAlert(proc, doc);
		}

		internal static ArrayList CreateProcessMarkedAlert(belvitor.db.model.Process process, bool bChecked)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null ) return alUsMessages;
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						string sMessage = LangUtils.GetResString(bChecked ? "alertWorkedProcChecked" : "alertWorkedProcUnchecked");
						sMessage = String.Format(sMessage, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");

						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_PROC_CHECK, 
							user.usID, 
							process.prID,
							null,
							sMessage,
							sMessage,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;
		}

		internal static ArrayList CreateProcessStatusAlert(belvitor.db.model.Process process)
		{
			ArrayList alUsMessages = new ArrayList();
			if( process == null ) return alUsMessages;
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				ArrayList alUsers = CacheDAO.GetUsersByCoID(lCoID);
				
				foreach (User user in alUsers)
				{
					if( user.usAllowAlerts &&
						user.usID != Globals.loggedUserID )
					{
						string sMessage = LangUtils.GetResString("alertWorkerProcStateChanged");
						// "??" stands in when the status is not set. Format arguments: {0} status,
						// {1} GetProcess text, {2} the process or "-".
						string sStatus = process.status != null ? process.status.ToString() : "??";
						sMessage = String.Format(sMessage, sStatus, ProcessUtils.GetProcess(process).ToString(), process.parent != null ? process.ToString() : "-");

						UserMessage usMessage = SendUserMessage(MessageType.MSG_NOTIFY_PROC_STATE, 
							user.usID, 
							process.prID,
							null,
							sMessage,
							sMessage,
							null,
							null);
					
						alUsMessages.Add(usMessage);
					}
				}
			}

			return alUsMessages;
		}

        internal static void DeleteProcessAlerts(belvitor.db.model.Process process)
		{
			if( process == null ) return;
			long lPrID = process.prID;

			ArrayList alTypes = new ArrayList();
			alTypes.Add((int)MessageType.MSG_NOTIFY_TASK);
			alTypes.Add((int)MessageType.MSG_NOTIFY_DUE_DATE);
			alTypes.Add((int)MessageType.MSG_NOTIFY_NOTE);
			alTypes.Add((int)MessageType.MSG_NOTIFY_ADD_DOC);
			alTypes.Add((int)MessageType.MSG_NOTIFY_MOD_DOC);
			alTypes.Add((int)MessageType.MSG_NOTIFY_DEL_DOC);
			alTypes.Add((int)MessageType.MSG_NOTIFY_PROC_CHECK);
			alTypes.Add((int)MessageType.MSG_NOTIFY_PROC_STATE);

			// All eight process notification types are invalidated in one query for this process
			// ID.
			ArrayList alValidMessagesOfTypes = MessagesDAO.GetValidMessagesOfTypes(alTypes, lPrID, null);

			foreach(UserMessage usMessage in alValidMessagesOfTypes)
			{
				usMessage.msgValid = false;
				usMessage.msgDeleted = DateTime.Now;
				usMessage.msgDeletedBy = Globals.loggedUserID;
				
				BaseDAO.SaveData(usMessage);
			}

			// Recursing into each direct step clears alerts for the whole step tree, parent before
			// children.
			ArrayList alProc = ProcessesDAO.GetDirectSteps(process.prID);

			foreach (belvitor.db.model.Process p in alProc)
			{
				MessageUtils.DeleteProcessAlerts(p);
			}
		}

        internal static void CreateProcessAlerts(belvitor.db.model.Process process)
		{
			// A null process or a zero ID stops here before any lookup.
			if( process == null || process.prID == 0 ) return;
			
			ArrayList alCoID = ProcessesDAO.GetValidProcessWorkers(process.prID);
			AddProcessCreatorToMsgRecepients(process, alCoID);

			foreach (long lCoID in alCoID)
			{
				// Each recipient ID gets an "assigned" alert; CreateProcessWorkerAlert itself
				// sends nothing unless the process is open.
				CreateProcessWorkerAlert(process, lCoID, true);
			}

			ArrayList alProc = ProcessesDAO.GetDirectSteps(process.prID);

			// Steps are handled recursively, so alerts are created for the whole tree under this
			// process.
			foreach (belvitor.db.model.Process p in alProc)
			{
				MessageUtils.CreateProcessAlerts(p);
			}
		}

		/// <summary>
		/// Does nothing when the creator is unknown or has no usCoID; the Contains check keeps the
		/// ID from being added twice.
		/// </summary>
		private static void AddProcessCreatorToMsgRecepients(belvitor.db.model.Process process, ArrayList alCoID)
		{
			User prAddedBy = CacheDAO.GetUserByID(process.prAddedBy);
			if( prAddedBy != null && prAddedBy.usCoID != null )
			{
				if( alCoID.Contains(prAddedBy.usCoID.Value) == false )
				{
					alCoID.Add(prAddedBy.usCoID.Value);
				}
			}
		}

		#endregion

		#region User image

		/// <summary>
		/// Returns "user" only when a non-null user's ID is in the active list, otherwise
		/// "user_off"; a null user never touches the list.
		/// </summary>
		internal static string GetUserImageKey(User user, ArrayList alActiveUsID)
		{
			string sKey = "user_off";  // user is inactive by default

			if( user != null && alActiveUsID.Contains(user.usID) )
				sKey = "user";

			return sKey;
		}

		#endregion
    }
}
