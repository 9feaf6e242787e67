using belvitor.db.model;

namespace belvitor.gui.ds.processes
{
	/// <summary>
	/// Notes of a process.
	/// </summary>
	internal class ProcessNotesDS : BaseDS
	{
		internal ProcessNotesDS(Process process)
			: base(typeof(Note), "nt", "process", process)
		{
			// Notes reach a process through ProcessNote link rows, not a direct foreign key.
			SetRelData(typeof(ProcessNote), "pn", "note");
		}
	}
}
