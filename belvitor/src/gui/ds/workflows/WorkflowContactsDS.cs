/*
 * Lists the contacts linked to one workflow through WorkflowContact rows, sorted by first, last
 * and company name.
 */
using belvitor.db.model;

namespace belvitor.gui.ds.workflows
{
	internal class WorkflowContactsDS : BaseDS
	{
		internal WorkflowContactsDS ( Workflow workflow ) : base ( typeof ( belvitor.db.model.Contact ), "co", "workflow", workflow )
		{
			SetRelData ( typeof ( WorkflowContact ), "wc", "contact" );
			OrderBy = "coFirstName, coLastName, coCompanyName";
		}
	}
}
