/*
 * Restores soft-deleted records and, by recursion, the records that hang off them. Each entity
 * method first restores the owners it depends on (category, parent), then the record itself
 * through UndeleteData, then walks its relation lists. Relation rows are revived through
 * UndeleteRelData, and rows owned outright, such as custom data and notes, are restored along with
 * them. Links to another independent entity are revived only when that entity is already valid.
 * Process, workflow and category methods recurse into their children, so restoring a category also
 * restores its processes, workflows and sub-categories.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;

namespace belvitor.gui.ds
{
	internal class UndeleteDS
	{
		// --------------------------------------------------------------
		internal static void UndeleteData( object oData )
		{
			// A null record returns at once, with nothing logged and no database call.
			if( oData == null )
				return;
			
			// The ID property name is the record's column prefix plus "ID": if the prefix is "pr",
			// the property read is "prID". The value is unboxed as long, so that property must
			// hold a long.
			string sPrefix = belvitor.gui.tools.ParentUtils.GetParentPrefix( oData );			
			long lID = (long)belvitor.gui.tools.TableUtils.GetPropValue( oData, sPrefix + "ID" );
			
			string sMsg;
			sMsg = "  Undeleting " + oData.GetType().Name + " ID: " + lID + ", Name: " + oData.ToString();
			// The message is logged before the DAO call, so a logged line does not by itself show
			// that the undelete succeeded.
			belvitor.gui.tools.Globals.LogMessage( sMsg );
			
			BaseDAO.UndeleteData( oData );
		}
		
		// --------------------------------------------------------------
		internal static void UndeleteRelData( object oRelData, string sRelPrefix )
		{
			
			
			// Property names are the relation prefix plus a fixed suffix: with "pc" the row gets
			// pcValid set to true and pcDeleted and pcDeletedBy set to null.
			belvitor.gui.tools.TableUtils.SetPropValue( oRelData, sRelPrefix + "Valid", true );
			
			belvitor.gui.tools.TableUtils.SetPropValue( oRelData, sRelPrefix + "Deleted", null );
			belvitor.gui.tools.TableUtils.SetPropValue( oRelData, sRelPrefix + "DeletedBy", null );
			
			// Relation rows are saved through SaveData rather than BaseDAO.UndeleteData, so the
			// three fields set above are all that is reset, and nothing is logged for them.
			BaseDAO.SaveData( oRelData );
		}
		
		// --------------------------------------------------------------
		
		internal static void UndeleteDataByType( Type clsData, long lDataID )
		{
			// Loads the record of the given type by ID; when no record is found, nothing is
			// restored or logged.
			object oData = BaseDAO.GetDataByID( clsData, lDataID );
			if( oData != null )
				UndeleteData( oData );
		}
		
		// --------------------------------------------------------------
		
		internal static void UndeleteProcess( Process process )
		{
			// make sure the category assigned to the process is not deleted
			if( process.category != null && !process.category.catValid )
				UndeleteCategory( process.category );

			// make sure the parent process is not deleted
			if( process.parent != null && !process.parent.prValid )
				UndeleteProcess( process.parent );			
			
			// Owners are restored before the process itself, and the parent recursion climbs to
			// the topmost invalid ancestor. By the time the relations below are revived, the
			// category and the parent chain are valid again.
			UndeleteData( process );

			// do relations
			ArrayList alContactRels = DataHelperDAO.GetProcessContactRels( process.prID, false, true );
			// A link to a contact that is still deleted stays deleted, and deleted contacts are
			// not restored from here.
			foreach( ProcessContact curContactRel in alContactRels )
			{
				if( curContactRel.contact.coValid ) // make sure the contact is valid
					UndeleteRelData( curContactRel, "pc" );
			}
			
			ArrayList alCustomDataRels = DataHelperDAO.GetProcessCustomDataRels( process.prID, false, true );
			// Each custom data row is restored together with its relation row, with no validity
			// check on either.
			foreach( ProcessCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "pcd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alDocumentRels = DataHelperDAO.GetProcessDocumentRels( process.prID, false, true );
			// The relation row is always revived. The document goes through UndeleteDocument only
			// while it is still marked invalid; that call also restores its pages and revives its
			// own links.
			foreach( ProcessDocument curDocumentRel in alDocumentRels )
			{
				UndeleteRelData( curDocumentRel, "pd" );
				if( !curDocumentRel.document.docValid )
					UndeleteDocument( curDocumentRel.document );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetProcessNoteRels( process.prID, false, true );
			foreach( ProcessNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "pn" );
				UndeleteData( curNoteRel.note );
			}
			
			// Child and parent process links both use the "pp" prefix. They are revived without
			// checking whether the process at the other end is valid.
			ArrayList alSubProcessRels = DataHelperDAO.GetProcessProcessChildRels( process.prID, false, true );
			foreach( ProcessToProcess curSubProcessRel in alSubProcessRels )
			{
				UndeleteRelData( curSubProcessRel, "pp" );
			}
			
			ArrayList alParentProcessRels = DataHelperDAO.GetProcessProcessParentRels( process.prID, false, true );
			foreach( ProcessToProcess curParentProcessRel in alParentProcessRels )
			{
				UndeleteRelData( curParentProcessRel, "pp" );
			}
			
			ArrayList alProcessGroupRels = DataHelperDAO.GetProcessGroupRels( process.prID, false, true );
			foreach( ProcessToGroup curProcessGroupRel in alProcessGroupRels )
			{
				UndeleteRelData( curProcessGroupRel, "pg" );
			}
			
			ArrayList alProcessWorkerRels = DataHelperDAO.GetProcessWorkerRels( process.prID, false, true );
			foreach( ProcessToWorker curProcessWorkerRel in alProcessWorkerRels )
			{
				UndeleteRelData( curProcessWorkerRel, "pw" );
			}
			
			// History rows are restored as ordinary records, and UndeleteData logs each one.
			ArrayList alHistories = DataHelperDAO.GetProcessHistory( process.prID, false, true );
			foreach( ProcessHistory curHistory in alHistories )
			{
				UndeleteData( curHistory );
			}

			// Each direct step is restored by a full recursive call, so its relations, history and
			// own steps are restored too.
			ArrayList alSubProcesses = DataHelperDAO.GetProcessDirectSteps( process.prID, false, true );
			foreach( Process subProcess in alSubProcesses )
			{
				UndeleteProcess( subProcess );
			}
			
			// The undelete history entry is written last, after every dependent row above has been
			// restored.
			belvitor.gui.tools.ProcHistoryUtils.SaveProcUndeleted( process );
		}
		
		// --------------------------------------------------------------
		
		internal static void UndeleteWorkflow( Workflow workflow )
		{
			// make sure the category assigned to the workflow is not deleted
			if( workflow.category != null && !workflow.category.catValid )
				UndeleteCategory( workflow.category );

			// make sure the parent workflow is not deleted
			if( workflow.parent != null && !workflow.parent.wfValid )
				UndeleteWorkflow( workflow.parent );			
			
			// Follows the same order as UndeleteProcess. This method restores no worker links,
			// process-to-process links or history rows, and it writes no undelete history entry.
			UndeleteData( workflow );

			// do relations
			ArrayList alContactRels = DataHelperDAO.GetWorkflowContactRels( workflow.wfID, false, true );
			foreach( WorkflowContact curContactRel in alContactRels )
			{
				if( curContactRel.contact.coValid ) // make sure the contact is valid
					UndeleteRelData( curContactRel, "wc" );
			}
			
			ArrayList alCustomDataRels = DataHelperDAO.GetWorkflowCustomDataRels( workflow.wfID, false, true );
			foreach( WorkflowCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "wcd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alDocumentRels = DataHelperDAO.GetWorkflowDocumentRels( workflow.wfID, false, true );
			foreach( WorkflowDocument curDocumentRel in alDocumentRels )
			{
				UndeleteRelData( curDocumentRel, "wd" );
				if( !curDocumentRel.document.docValid )
					UndeleteDocument( curDocumentRel.document );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetWorkflowNoteRels( workflow.wfID, false, true );
			foreach( WorkflowNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "wn" );
				UndeleteData( curNoteRel.note );
			}
			
			ArrayList alWorkflowGroupRels = DataHelperDAO.GetWorkflowGroupRels( workflow.wfID, false, true );
			foreach( WorkflowToGroup curWorkflowGroupRel in alWorkflowGroupRels )
			{
				UndeleteRelData( curWorkflowGroupRel, "wg" );
			}
			
			// Each step is restored by a full recursive UndeleteWorkflow call.
			ArrayList alSubWorkflows = DataHelperDAO.GetWorkflowDirectSteps( workflow.wfID, false, true );
			foreach( Workflow subWorkflow in alSubWorkflows )
			{
				UndeleteWorkflow( subWorkflow );
			}
		}
		
		// --------------------------------------------------------------
		internal static void UndeleteCategory( Category category )
		{
			// make sure the parent category is not deleted
			if( category.catParentID != null )
			{
				// The category holds only its parent's ID, so the parent is loaded here. A missing
				// parent row ends the upward walk without an error.
				Category oParentCat = (Category)BaseDAO.GetDataByID( typeof( Category ), category.catParentID.Value );
				if( oParentCat != null && !oParentCat.catValid )
					UndeleteCategory( oParentCat );
			}

			// Invalid ancestors are restored first, each recursive call handling its own parent,
			// before this category.
			UndeleteData( category );

			// do relations
			ArrayList alContactRels = DataHelperDAO.GetCategoryContactRels( category.catID, false, true );
			foreach( CategoryContact curContactRel in alContactRels )
			{
				if( curContactRel.contact.coValid ) // make sure the contact is valid
					UndeleteRelData( curContactRel, "cc" );
			}
			
			ArrayList alCustomDataRels = DataHelperDAO.GetCategoryCustomDataRels( category.catID, false, true );
			foreach( CategoryCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "ccd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alDocumentRels = DataHelperDAO.GetCategoryDocumentRels( category.catID, false, true );
			foreach( CategoryDocument curDocumentRel in alDocumentRels )
			{
				UndeleteRelData( curDocumentRel, "cd" );
				if( !curDocumentRel.document.docValid )
					UndeleteDocument( curDocumentRel.document );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetCategoryNoteRels( category.catID, false, true );
			foreach( CategoryNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "cn" );
				UndeleteData( curNoteRel.note );
			}
			
			ArrayList alCategoryGroupRels = DataHelperDAO.GetCategoryGroupRels( category.catID, false, true );
			foreach( CategoryToGroup curCategoryGroupRel in alCategoryGroupRels )
			{
				UndeleteRelData( curCategoryGroupRel, "cg" );
			}
			
			// Every process and workflow in the category is restored together with its whole
			// subtree.
			ArrayList alProcesses = DataHelperDAO.GetCategoryProcesses( category.catID, false, true );
			foreach( Process curProcess in alProcesses )
			{
				UndeleteProcess( curProcess );
			}

			ArrayList alWorkflows = DataHelperDAO.GetCategoryWorkflows( category.catID, false, true );
			foreach( Workflow curWorkflow in alWorkflows )
			{
				UndeleteWorkflow( curWorkflow );
			}

			// Sub-categories recurse last, and each one restores its own processes, workflows and
			// sub-categories in turn.
			ArrayList alSubCategories = DataHelperDAO.GetSubCategories( category.catID, false, true );
			foreach( Category subCategory in alSubCategories )
			{
				UndeleteCategory( subCategory );
			}
		}
		
		// --------------------------------------------------------------
		internal static void UndeleteDocument( Document document )
		{
			// A document has no owner step, so the record itself is restored first.
			UndeleteData( document );

			// update document pages
			ArrayList alPages = RepoHelperDAO.GetDocPages( document.docID, false, true );
			foreach( DocPage curPage in alPages )
			{
				if( curPage.dpgPageData == null )
					continue;	// deleted by the user (DeleteDocPage clears its data)
				// Each page's history rows are restored before the page. Pages and their history
				// go through RepoBaseDAO rather than UndeleteData, so they are not logged.
				ArrayList alPageHistory = RepoHelperDAO.GetDocPageHistory( curPage.dpgID, false, true );
				foreach( DocPageHistory curPageHistory in alPageHistory )
					RepoBaseDAO.UndeleteData( curPageHistory );
				RepoBaseDAO.UndeleteData( curPage );
			}
			
			// now do relations
			ArrayList alCustomDataRels = DataHelperDAO.GetDocumentCustomDataRels( document.docID, false, true );
			foreach( DocumentCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "dcd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetDocumentNoteRels( document.docID, false, true );
			foreach( DocumentNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "dn" );
				UndeleteData( curNoteRel.note );
			}

			ArrayList alDocHistory = DataHelperDAO.GetDocumentHistories( document.docID, false, true );
			foreach( DocumentHistory curDocHistory in alDocHistory )
			{
				UndeleteData( curDocHistory );
			}

			
			// From here on the document is the owned side. Each link to a process, workflow,
			// category, contact, appointment or group is revived only when that record is already
			// valid, and none of those records is restored from here.
			ArrayList alProcRels = DataHelperDAO.GetDocumentProcessRels( document.docID, false, true );
			foreach( ProcessDocument curProcRel in alProcRels )
			{
				if( curProcRel.process.prValid ) // make sure the process is valid
					UndeleteRelData( curProcRel, "pd" );
			}

			ArrayList alWorkflowRels = DataHelperDAO.GetDocumentWorkflowRels( document.docID, false, true );
			foreach( WorkflowDocument curWorkflowRel in alWorkflowRels )
			{
				if( curWorkflowRel.workflow.wfValid ) // make sure the workflow is valid
					UndeleteRelData( curWorkflowRel, "wd" );
			}

			ArrayList alCategoryRels = DataHelperDAO.GetDocumentCategoryRels( document.docID, false, true );
			foreach( CategoryDocument curCategoryRel in alCategoryRels )
			{
				if( curCategoryRel.category.catValid ) // make sure the category is valid
					UndeleteRelData( curCategoryRel, "cd" );
			}

			ArrayList alContactRels = DataHelperDAO.GetDocumentContactRels( document.docID, false, true );
			foreach( ContactDocument curContactRel in alContactRels )
			{
				// Contact links use the "cd" prefix, the same one used for the category links
				// above.
				if( curContactRel.contact.coValid ) // make sure the contact is valid
					UndeleteRelData( curContactRel, "cd" );
			}

			ArrayList alAppointRels = DataHelperDAO.GetDocumentAppointRels( document.docID, false, true );
			foreach( AppointmentDocument curAppointRel in alAppointRels )
			{
				if( curAppointRel.appointment.apValid ) // make sure the appointment is valid
					UndeleteRelData( curAppointRel, "ad" );
			}
			
			ArrayList alTemplGroupRels = DataHelperDAO.GetDocTemplateGroupRels( document.docID, false, true );
			foreach( DocumentTemplateToGroup curTemplGroupRel in alTemplGroupRels )
			{
				if( curTemplGroupRel.group.grValid ) // make sure the group is valid
					UndeleteRelData( curTemplGroupRel, "dtg" );
			}
		}
		
		// --------------------------------------------------------------
		internal static void UndeleteContact( Contact contact )
		{
			// A contact has no owner step. Links it owns outright (custom data, documents, notes,
			// groups) are revived unconditionally. Links to categories, processes, workflows and
			// appointments are revived only when the record at the other end is valid.
			UndeleteData( contact );
			
			// do relations
			ArrayList alCustomDataRels = DataHelperDAO.GetContactCustomDataRels( contact.coID, false, true );
			foreach( ContactCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "ccd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alDocumentRels = DataHelperDAO.GetContactDocumentRels( contact.coID, false, true );
			foreach( ContactDocument curDocumentRel in alDocumentRels )
			{
				UndeleteRelData( curDocumentRel, "cd" );
				if( !curDocumentRel.document.docValid )
					UndeleteDocument( curDocumentRel.document );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetContactNoteRels( contact.coID, false, true );
			foreach( ContactNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "cn" );
				UndeleteData( curNoteRel.note );
			}
			
			ArrayList alContactGroupRels = DataHelperDAO.GetContactGroupRels( contact.coID, false, true );
			foreach( ContactToGroup curContactGroupRel in alContactGroupRels )
			{
				UndeleteRelData( curContactGroupRel, "cg" );
			}
			
			ArrayList alCategoryRels = DataHelperDAO.GetContactCategoryRels( contact.coID, false, true );
			foreach( CategoryContact curCategoryRel in alCategoryRels )
			{
				if( curCategoryRel.category.catValid ) // make sure the category is valid
					UndeleteRelData( curCategoryRel, "cc" );
			}

			ArrayList alProcessRels = DataHelperDAO.GetContactProcessRels( contact.coID, false, true );
			foreach( ProcessContact curProcessRel in alProcessRels )
			{
				if( curProcessRel.process.prValid ) // make sure the process is valid
					UndeleteRelData( curProcessRel, "pc" );
			}
			
			ArrayList alWorkerRels = DataHelperDAO.GetWorkerProcessRels( contact.coID, false, true );
			foreach( ProcessToWorker curWorkerRel in alWorkerRels )
			{
				// A worker link carries only the process ID, so the process is loaded to check it.
				// A missing process leaves the link deleted; appointment worker links below are
				// handled the same way.
				Process oProc = (Process)BaseDAO.GetDataByID( typeof(Process), curWorkerRel.pwPrID );  
				if( oProc != null && oProc.prValid ) // make sure the process is valid
					UndeleteRelData( curWorkerRel, "pw" );
			}
			
			ArrayList alWorkflowRels = DataHelperDAO.GetContactWorkflowRels( contact.coID, false, true );
			foreach( WorkflowContact curWorkflowRel in alWorkflowRels )
			{
				if( curWorkflowRel.workflow.wfValid ) // make sure the workflow is valid
					UndeleteRelData( curWorkflowRel, "wc" );
			}
			
			ArrayList alAppointmentRels = DataHelperDAO.GetContactAppointRels( contact.coID, false, true );
			foreach( AppointmentContact curAppointmentRel in alAppointmentRels )
			{
				if( curAppointmentRel.appointment.apValid ) // make sure the appointment is valid
					UndeleteRelData( curAppointmentRel, "ac" );
			}
			
			ArrayList alAppointWorkerrels = DataHelperDAO.GetWorkerAppointRels( contact.coID, false, true );
			foreach( AppointmentToWorker curAppointWorkerRel in alAppointWorkerrels )
			{
				Appointment oAppoint = (Appointment)BaseDAO.GetDataByID( typeof(Appointment), curAppointWorkerRel.awApID );  
				if( oAppoint != null && oAppoint.apValid ) // make sure the appointment is valid
					UndeleteRelData( curAppointWorkerRel, "aw" );
			}
		}		
		
		// --------------------------------------------------------------
		internal static void UndeleteAppointment( Appointment appoint )
		{
			// Contact links are checked for validity, but the worker links at the end are revived
			// without any check.
			UndeleteData( appoint );
			
			// do relations
			ArrayList alContactRels = DataHelperDAO.GetAppointContactRels( appoint.apID, false, true );
			foreach( AppointmentContact curContactRel in alContactRels )
			{
				if( curContactRel.contact.coValid ) // make sure the contact is valid
					UndeleteRelData( curContactRel, "ac" );
			}
			
			ArrayList alCustomDataRels = DataHelperDAO.GetAppointCustomDataRels( appoint.apID, false, true );
			foreach( AppointmentCustomData curCustomDataRel in alCustomDataRels )
			{
				UndeleteRelData( curCustomDataRel, "acd" );
				UndeleteData( curCustomDataRel.customData );
			}
			
			ArrayList alDocumentRels = DataHelperDAO.GetAppointDocumentRels( appoint.apID, false, true );
			foreach( AppointmentDocument curDocumentRel in alDocumentRels )
			{
				UndeleteRelData( curDocumentRel, "ad" );
				if( !curDocumentRel.document.docValid )
					UndeleteDocument( curDocumentRel.document );
			}
			
			ArrayList alNoteRels = DataHelperDAO.GetAppointNoteRels( appoint.apID, false, true );
			foreach( AppointmentNote curNoteRel in alNoteRels )
			{
				UndeleteRelData( curNoteRel, "an" );
				UndeleteData( curNoteRel.note );
			}
			
			ArrayList alWorkerRels = DataHelperDAO.GetAppointWorkerRels( appoint.apID, false, true );
			foreach( AppointmentToWorker curWorkerRel in alWorkerRels )
			{
				UndeleteRelData( curWorkerRel, "aw" );
			}
		}		
		// --------------------------------------------------------------
	}
}
