/*
 * Data source listing the CustomData rows linked to one Process through ProcessCustomData relation
 * records.
 */
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds.processes
{		
	internal class ProcessCustomDataDS : BaseDS
	{	
		internal ProcessCustomDataDS(Process process) : base(typeof(CustomData), "cd", "process", process)
		{
			// Setup many-to-many relation data ...

			SetRelData(typeof(ProcessCustomData), "pcd", "customData");
		}
	}
}
