namespace belvitor.gui.main
{
	/// <summary>
	/// Types of the program's objects and screens. The values are stored
	/// (object links "type|id", message parameters), so they never change.
	/// </summary>
	internal enum ObjTypes
	{
		/// <summary>
		/// New types take a new value at the end; reusing or renumbering one changes the meaning of
		/// stored links.
		/// </summary>
		UNKNOWN = 0,
		CUSTOM_DATA = 1,
		DOCUMENT = 2,
		DOC_SCANNED = 3,
		DOC_TEMPLATE = 4,
		DOC_TEMPLATES = 5,
		NOTE = 6,
		CATEGORY = 7,
		CATEGORIES = 8,
		PROCESS = 9,
		PROCESSES = 10,
		PROC_STEP = 11,
		WORKFLOW = 12,
		WORKFLOWS = 13,
		WORK_STEP = 14,
		CONTACT = 15,
		CONTACTS = 16,
		APPOINTMENT = 17,
		APPOINTMENTS = 18,
		CALENDAR = 19,
		SEARCH = 20,
		SEARCH_MSGS = 21,
		MARKED_DOCS = 22,
		MSG_HISTORY = 23,
		MSG_ALERTS = 24,
		MSG_USERS = 25,
		MSG_CONVERSATION = 26,
		UPCOMING_PROCS = 27
	}
}
