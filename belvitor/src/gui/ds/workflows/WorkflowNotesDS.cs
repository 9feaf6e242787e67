/*
 * Sets up BaseDS for Note records tied to one workflow, with WorkflowNote as relation data.
 */
using belvitor.gui.tools;
using belvitor.db.model;

namespace belvitor.gui.ds.workflows
{
	internal class WorkflowNotesDS : BaseDS
	{
		internal WorkflowNotesDS(Workflow workflow)
			: base(typeof(Note), "nt", "workflow", workflow)
		{
			this.SetRelData(typeof(WorkflowNote), "wn", "note");
		}
	}
}
