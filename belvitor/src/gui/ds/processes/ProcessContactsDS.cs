/*
 * Lists the contacts linked to one process. BaseDS gets the Contact type with prefix "co" and the
 * owning process, links are ProcessContact rows with prefix "pc", and results are sorted by first,
 * last and company name.
 */
using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.ds.processes
{
	internal class ProcessContactsDS : BaseDS
	{
		// --------------------------------------------------------------
		
		internal ProcessContactsDS( Process process ) : base( typeof( belvitor.db.model.Contact ), "co", "process", process )
		{
			SetRelData( typeof( ProcessContact ), "pc", "contact" );
			OrderBy = "coFirstName, coLastName, coCompanyName";
		}
		
		// --------------------------------------------------------------
	}
}
