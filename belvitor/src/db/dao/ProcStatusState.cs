/*
 * Process status states numbered 1 to 4; the enum default 0 names none of them.
 */
namespace belvitor.db.dao
{
	internal enum ProcStatusState
	{
		NOT_STARTED = 1,
		STARTED = 2,
		FINISHED = 3,
		PAUSED = 4
	}
}
