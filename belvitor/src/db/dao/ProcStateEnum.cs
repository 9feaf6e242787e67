namespace belvitor.db.dao
{
	/// <summary>
	/// Process states (psState of ProcessStatus).
	/// </summary>
	internal enum ProcStateEnum
	{
		/// <summary>
		/// Numbered from 1; the process queries compare psState against these literal numbers.
		/// </summary>
		NotStarted = 1,
		Started = 2,
		Finished = 3,
		Paused = 4
	}
}
