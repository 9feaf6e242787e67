/*
 * Moves items to a new place and saves the result. Categories go under another category, processes
 * and workflows go under a category or a parent step, and appointments go to a new date or date
 * range. Contacts, documents, custom data and notes move by pointing their link record at a new
 * owner. MoveObject is the entry point and chooses a method by the runtime types of the item and
 * the target, throwing for any pair it does not handle. Category, process and workflow moves first
 * climb the target's ancestors and refuse a move that would place an item beneath itself.
 */
using System;
using System.Collections;
using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.appointments;
using belvitor.gui.tools;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.categories;
using belvitor.gui.search;
using belvitor.gui.ds.workflows;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Summary description for ClipMoveDS.
	/// </summary>
	internal class ClipMoveDS
	{
		/// <summary>
		/// Checks that the move is legal, reparents and saves the process, renumbers the steps when
		/// there is a parent step, rebuilds the process alerts and then recurses into the direct
		/// sub-steps. Example: moving P into a category passes prRoot null, so P's sub-steps get
		/// root P. Their own sub-steps also get root P, because each level passes on a non-null
		/// root.
		/// </summary>
		internal static void MoveProcess(Process process,Category catParent,Process prRoot,Process prParent)
		{
			// Reaching the moved process while climbing from the target means the target is the
			// process itself or one of its descendants, which would form a cycle.
			for(Process prCur=prParent;prCur!=null;prCur=prCur.parent)
			{
				if(prCur.prID==process.prID)
					throw new Exception(LangUtils.GetResString("copyInvalid"));
			}

			process.category=catParent;
			process.root=prRoot;
			process.parent=prParent;
			// int.MaxValue puts the moved step after every existing sibling until
			// RenumProcessSteps assigns the real numbers. A top-level process gets 0.
			process.prStepNo=prParent!=null ? int.MaxValue : 0;
			BaseDAO.SaveData(process);

			if(prParent!=null)
			{
				int iPrevStepNo=process!=null && process.parent!=null && process.parent.procStep!=null ? process.parent.procStep.prStepNo : 0;
				ProcessesDS.RenumProcessSteps(prParent,iPrevStepNo);
				// The process is reloaded after renumbering so that alerts and the recursion below
				// work on the stored state.
				process=(Process)BaseDAO.GetDataByID(typeof(Process),process.prID);
			}

			MessageUtils.DeleteProcessAlerts(process);
			MessageUtils.CreateProcessAlerts(process);

			ArrayList alSteps=ProcessesDAO.GetDirectSteps(process.prID);
			foreach(Process prStep in alSteps)
			{
				// When the process was moved to top level (prRoot null), the moved process becomes
				// the root of everything beneath it.
				Process prCurRoot=prRoot!=null ? prRoot : process; 
				MoveProcess(prStep,catParent,prCurRoot,process);
				
			}
			alSteps.Clear();
			alSteps=null;
		}
		/// <summary>
		/// This is done by ClipCopyDS.CopyProcess. Nothing here removes or changes the source
		/// process.
		/// </summary>
		internal static void MoveProcess(Process process,Appointment appoint)
		{
			ClipCopyDS.CopyProcess(process,appoint);
		}
		/// <summary>
		/// Works like the process move but without alerts, and RenumWorkflowSteps takes no previous
		/// step number.
		/// </summary>
		internal static void MoveWorkflow(Workflow workflow,Category catParent,Workflow wfRoot,Workflow wfParent)
		{
			for(Workflow wfCur=wfParent;wfCur!=null;wfCur=wfCur.parent)
			{
				if(wfCur.wfID==workflow.wfID)
					throw new Exception(LangUtils.GetResString("copyInvalid"));
			}

			workflow.category=catParent;
			workflow.root=wfRoot;
			workflow.parent=wfParent;
			workflow.wfStepNo=wfParent!=null ? int.MaxValue : 0;
			BaseDAO.SaveData(workflow);

			if(wfParent!=null)
			{
				WorkflowsDS.RenumWorkflowSteps(wfParent);
				workflow=(Workflow)BaseDAO.GetDataByID(typeof(Workflow),workflow.wfID);
			}

			ArrayList alSteps=WorkflowsDAO.GetDirectSteps(workflow.wfID);
			foreach(Workflow wfStep in alSteps)
			{
				Workflow wfCurRoot=wfRoot!=null ? wfRoot : workflow; 
				MoveWorkflow(wfStep,catParent,wfCurRoot,workflow);
				
			}
			alSteps.Clear();
			alSteps=null;
		}
		internal static void MoveCategory(Category category,Category catParent)
		{
			// Climbs the tree through catParentID using cached categories. The loop stops at a
			// category whose parent ID is null.
			for(Category catCur=catParent;catCur!=null;catCur=catCur.catParentID!=null ? CacheDAO.GetValidCategory(catCur.catParentID.Value) : null)
			{
				if(catCur.catID==category.catID)
					throw new Exception(LangUtils.GetResString("copyInvalid"));
			}

			category.catParentID=catParent.catID;
			BaseDAO.SaveData(category);
			// The category caches are reloaded so the cached tree shows the new parent.
			CacheDAO.InitCaches(CacheLoadType.CATEGORIES);
		}
		/// <summary>
		/// Keeps the time of day and the length of the appointment. Example: 09:00–10:30 moved to a
		/// midnight date becomes 09:00–10:30 on that day. The reminder is cleared so
		/// SetAppointReminderTime computes it again from the new start.
		/// </summary>
		internal static void MoveAppointment(Appointment appoint,DateTime dtNewDate)
		{
			TimeSpan tsDuration=appoint.apEndTime-appoint.apStartTime;
			appoint.apStartTime=dtNewDate.Add(appoint.apStartTime.TimeOfDay);
			appoint.apEndTime=appoint.apStartTime.Add(tsDuration);
			appoint.apReminderTime=null;
			AppointUtils.SetAppointReminderTime(appoint);
			BaseDAO.SaveData(appoint);
		}
		/// <summary>
		/// The range is used as given, so the length may change. The reminder is recomputed as in
		/// the date overload.
		/// </summary>
		internal static void MoveAppointment(Appointment appoint,DateRangeData dtNewDateRange)
		{
			appoint.apStartTime=dtNewDateRange.DateFrom;
			appoint.apEndTime=dtNewDateRange.DateTill;
			appoint.apReminderTime=null;
			AppointUtils.SetAppointReminderTime(appoint);
			BaseDAO.SaveData(appoint);
		}
		/// <summary>
		/// Looks up a valid link row of typeRelData whose sPar1Prop property is the item. The
		/// column names are built from sRelPrefix, so "pc" gives pcValid, pcModified and
		/// pcModifiedBy. If a link is found, it is moved to the new owner and stamped as modified.
		/// Otherwise the item is copied to the target through ClipCopyDS.CopyObject. The original
		/// is then marked invalid and stamped as deleted, except for contacts, which stay
		/// unchanged.
		/// </summary>
		private static void MoveRelation(Type typeRelData,string sRelPrefix,string sPar1Prop,object oPar1Data,string sPar2Prop,object oPar2Data)
		{
			string sQuery="from "+typeRelData.Name+" rel where rel."+sRelPrefix+"Valid<>0 and  rel."+sPar1Prop+"=?";
			object oRelData=BaseDAO.GetSingleData(sQuery,oPar1Data,null);
			if(oRelData!=null)
			{
				TableUtils.SetPropValue(oRelData,sPar2Prop,oPar2Data);
				TableUtils.SetUserTimestamp(oRelData,sRelPrefix+"Modified",sRelPrefix+"ModifiedBy",Globals.loggedUserID);
				BaseDAO.SaveData(oRelData);
			}
			else
			{
				ClipCopyDS.CopyObject(oPar1Data,oPar2Data);
				if(!(oPar1Data is Contact))
				{
					string sPar1Prefix=ParentUtils.GetParentPrefix(oPar1Data);
					TableUtils.SetPropValue(oPar1Data,sPar1Prefix+"Valid",false);
					TableUtils.SetUserTimestamp(oPar1Data,sPar1Prefix+"Deleted",sPar1Prefix+"DeletedBy",Globals.loggedUserID);
					BaseDAO.SaveData(oPar1Data);
				}
			}
		}

		/// <summary>
		/// If either argument is null, the method returns without doing anything or raising an
		/// error.
		/// </summary>
		internal static void MoveObject(object oData,object oMoveTo)
		{
			if(oData==null || oMoveTo==null)
				return;

			if(oData is Category)
			{
				if(oMoveTo is Category) MoveCategory((Category)oData,(Category)oMoveTo);
				else throw new Exception("Cannot move category to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Process)
			{
				if(oMoveTo is Category) MoveProcess((Process)oData,(Category)oMoveTo,null,null);
				else if(oMoveTo is Process) MoveProcess((Process)oData,((Process)oMoveTo).category,ProcessUtils.GetProcess((Process)oMoveTo),(Process)oMoveTo);
				else if(oMoveTo is Appointment) MoveProcess((Process)oData,(Appointment)oMoveTo);
				else throw new Exception("Cannot move process to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Workflow)
			{
				if(oMoveTo is Category) MoveWorkflow((Workflow)oData,(Category)oMoveTo,null,null);
				else if(oMoveTo is Workflow) MoveWorkflow((Workflow)oData,((Workflow)oMoveTo).category,ProcessUtils.GetWorkflow((Workflow)oMoveTo),(Workflow)oMoveTo);
				else throw new Exception("Cannot move workflow to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Appointment)
			{
				if(oMoveTo is DateTime) MoveAppointment((Appointment)oData,(DateTime)oMoveTo);
				else if(oMoveTo is DateRangeData) MoveAppointment((Appointment)oData,(DateRangeData)oMoveTo);
				else throw new Exception("Cannot move appointment to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Contact)
			{
				if(oMoveTo is Category) MoveRelation(typeof(CategoryContact),"cc","contact",oData,"category",oMoveTo);
				else if(oMoveTo is Process) MoveRelation(typeof(ProcessContact),"pc","contact",oData,"process",oMoveTo);
				else if(oMoveTo is Workflow) MoveRelation(typeof(WorkflowContact),"wc","contact",oData,"workflow",oMoveTo);
				else if(oMoveTo is Appointment) MoveRelation(typeof(AppointmentContact),"ac","contact",oData,"appointment",oMoveTo);
				else throw new Exception("Cannot move contact to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Document)
			{
				// Some prefixes are used for more than one link type, such as "cd" here. Each
				// prefix is applied only to the properties of the type passed with it.
				if(oMoveTo is Category) MoveRelation(typeof(CategoryDocument),"cd","document",oData,"category",oMoveTo);
				else if(oMoveTo is Process) MoveRelation(typeof(ProcessDocument),"pd","document",oData,"process",oMoveTo);
				else if(oMoveTo is Workflow) MoveRelation(typeof(WorkflowDocument),"wd","document",oData,"workflow",oMoveTo);
				else if(oMoveTo is Appointment) MoveRelation(typeof(AppointmentDocument),"ad","document",oData,"appointment",oMoveTo);
				else if(oMoveTo is Contact) MoveRelation(typeof(ContactDocument),"cd","document",oData,"contact",oMoveTo);
				else if(oMoveTo is Group) MoveRelation(typeof(DocumentTemplateToGroup),"dtg","document",oData,"group",oMoveTo);
				else throw new Exception("Cannot move document to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is CustomData)
			{
				if(oMoveTo is Category) MoveRelation(typeof(CategoryCustomData),"ccd","customData",oData,"category",oMoveTo);
				else if(oMoveTo is Process) MoveRelation(typeof(ProcessCustomData),"pcd","customData",oData,"process",oMoveTo);
				else if(oMoveTo is Workflow) MoveRelation(typeof(WorkflowCustomData),"wcd","customData",oData,"workflow",oMoveTo);
				else if(oMoveTo is Appointment) MoveRelation(typeof(AppointmentCustomData),"acd","customData",oData,"appointment",oMoveTo);
				else if(oMoveTo is Contact) MoveRelation(typeof(ContactCustomData),"ccd","customData",oData,"contact",oMoveTo);
				else if(oMoveTo is Document) MoveRelation(typeof(DocumentCustomData),"dcd","customData",oData,"document",oMoveTo);
				else throw new Exception("Cannot move custom data to object type: "+oMoveTo.GetType().Name);
			}
			else if(oData is Note)
			{
				if(oMoveTo is Category) MoveRelation(typeof(CategoryNote),"cn","note",oData,"category",oMoveTo);
				else if(oMoveTo is Process) MoveRelation(typeof(ProcessNote),"pn","note",oData,"process",oMoveTo);
				else if(oMoveTo is Workflow) MoveRelation(typeof(WorkflowNote),"wn","note",oData,"workflow",oMoveTo);
				else if(oMoveTo is Appointment) MoveRelation(typeof(AppointmentNote),"an","note",oData,"appointment",oMoveTo);
				else if(oMoveTo is Contact) MoveRelation(typeof(ContactNote),"cn","note",oData,"contact",oMoveTo);
				else if(oMoveTo is Document) MoveRelation(typeof(DocumentNote),"dn","note",oData,"document",oMoveTo);
				else throw new Exception("Cannot move note to object type: "+oMoveTo.GetType().Name);
			}
			else
				throw new Exception("Unsupported object type to move: "+oData.GetType().Name);
		}
	}
}
