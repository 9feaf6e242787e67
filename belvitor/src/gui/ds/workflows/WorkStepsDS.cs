/*
 * Lists the steps of one workflow, which are Workflow rows whose parent is that workflow, ordered
 * by step number and then description. Each loaded step gets the IDs of its valid groups appended.
 * The list is then filtered by the user's group permissions and returned as a view or as the raw
 * list.
 */
using System.Collections;
using belvitor.db.model;
using belvitor.db.dao;
using belvitor.gui.tools;
using belvitor.gui.security;

namespace belvitor.gui.ds.workflows
{
	/// <summary>
	/// Steps of a workflow.
	/// </summary>
	internal class WorkStepsDS : BaseDS
	{
		internal WorkStepsDS ( Workflow workflow ) : base ( typeof ( Workflow ), "wf", "parent", workflow )
		{
			OrderBy = "wfStepNo, wfWorkflowDesc";
		}

		public override IList GetDataList ( bool bAsView )
		{
			ArrayList alData = ( ArrayList ) base.GetDataList ( false );

			ArrayList alWorkGroups = WorkflowsDAO.GetValidWorkflowsGroups ( StringUtils.ListToString ( alData, "wfID" ) );
			// Each group row adds its group ID to at most one matching step, and never adds an ID
			// that step already has.
			foreach ( WorkflowToGroup wtg in alWorkGroups )
				foreach ( Workflow wf in alData )
					if ( wf.wfID == wtg.wgWfID && ! wf.wfGrID.Contains ( wtg.wgGrID ) )
					{
						wf.wfGrID.Add ( wtg.wgGrID );
						break;
					}

			alData = Permissions.FilterByGroupData ( alData, "wf" );

			return bAsView ? ( IList ) DataListToDataView ( dataObjType, "wfID", alData ) : alData;
		}

		/// <summary>
		/// Copies the elements a new step inherits from its parent workflow.
		/// </summary>
		internal static void CopyWorkflowElementsToWorkStep ( Workflow workflow, Workflow workStep )
		{
			ClipCopyDS.CopyWorkflowCustomData ( workflow, workStep );
			ClipCopyDS.CopyWorkflowContacts ( workflow, workStep );
		}
	}
}
