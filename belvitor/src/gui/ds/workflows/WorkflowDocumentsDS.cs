/*
 * Lists the documents attached to a workflow through WorkflowDocument link rows, and adds or
 * removes those links. AddDocument saves a new valid link stamped with the logged-in user.
 * DeleteData first runs the base deletion and then also deletes the document itself when it is
 * marked invalid.
 */
using belvitor.db.dao;
using belvitor.db.model;

using belvitor.gui.tools;
using System.Windows.Forms;
using FileHelpers;
using log4net;

namespace belvitor.gui.ds.workflows
{
	internal class WorkflowDocumentsDS : BaseDS
	{
		internal WorkflowDocumentsDS ( Workflow workflow ) : 
			base ( typeof ( Document ), "doc", "workflow", workflow )
		{
			SetRelData ( typeof ( WorkflowDocument ), "wd", "document" );
		}

		public override void DeleteData ( object data )
		{
			base.DeleteData ( data );
			// After the base deletion, a document whose docValid is false is also passed to
			// DeleteDocument; a valid document is left alone.
			if ( ! ( (Document) data ).docValid )
				DeleteDS.DeleteDocument ( (Document) data );
		}

		/// <summary>
		/// Adds a document to a given workflow.
		/// </summary>
		internal static WorkflowDocument AddDocument ( Document data, Workflow parent )
		{
			WorkflowDocument wd = new WorkflowDocument ();
			wd.workflow = parent;
			wd.document = data;
			wd.wdValid = true;

			TableUtils.SetUserTimestamp ( wd, "wdAdded", "wdAddedBy"
				, Globals.loggedUserID );

			BaseDAO.SaveData ( wd );

			return wd;
		}
	}
}
