namespace belvitor.gui.tools
{
	/// <summary>
	/// Types of user messages (UserMessage.msgType). The values are stored.
	/// </summary>
	internal enum MessageType
	{
		/// <summary>
		/// Stored as numbers in msgType: existing values must not be renumbered or reused.
		/// </summary>
		MSG_USER_TALK = 0,
		MSG_NOTIFY_TASK = 1,
		MSG_NOTIFY_DUE_DATE = 2,
		MSG_NOTIFY_NOTE = 3,
		MSG_NOTIFY_ADD_DOC = 4,
		MSG_NOTIFY_MOD_DOC = 5,
		MSG_NOTIFY_DEL_DOC = 6,
		MSG_NOTIFY_PROC_CHECK = 7,
		MSG_NOTIFY_PROC_STATE = 8,
		MSG_NOTIFY_LICENCE_DATE = 9,
		/// <summary>
		/// Types 9–15 are not returned by MessageUtils.GetMessageTypes.
		/// </summary>
		MSG_FILE_DIRECT_ASK = 10,
		MSG_FILE_SERVER_SEND = 11,
		MSG_FILE_ACCEPT = 12,
		MSG_FILE_REJECT = 13,
		MSG_FILE_CANCEL = 14,
		MSG_FILE_FAILED = 15
	}
}
