namespace belvitor.gui.tools
{
	/// <summary>
	/// Descreve alteração de processo.
	/// PCT_NOTSTARTED -> PCT_STARTED -> PCT_FINISHED, with possible DELETED's and PAUSED's in between.
	/// </summary>
	public enum ProcChangeType { PCT_CREATED = 1, PCT_MODIFIED, PCT_DELETED, PCT_UNDELETED, PCT_NOTSTARTED, PCT_STARTED, PCT_FINISHED, PCT_PAUSED, PCT_RESTORED, PCT_RESTARTED, PCT_MARKED, PCT_UNMARKED };
}
