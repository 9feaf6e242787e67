namespace belvitor.db.dao
{
	/// <summary>
	/// Process states as the alerts see them (psState of ProcessStatus).
	/// </summary>
	internal enum ProcessState
	{
		/// <summary>
		/// Same numbers as ProcStateEnum, since both describe psState; keep the two aligned.
		/// </summary>
		PROC_STATE_NEW = 1,
		PROC_STATE_OPEN = 2,
		PROC_STATE_CLOSED = 3,
		PROC_STATE_PAUSED = 4
	}
}
