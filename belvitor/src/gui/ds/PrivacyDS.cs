using System;
using belvitor.gui.tools;
using belvitor.db.dao;
using belvitor.db.model;

using belvitor.gui.ds.processes;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.appointments;
using belvitor.gui.ds.workflows;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Acceso a datos para Privacidad.
	/// </summary>
	internal class PrivacyDS
	{
		/// <summary>
		/// Actualiza el nivel de privacidad para un dato
		/// </summary>
		/// <param name="oData">Un dato del tipo cualquiera que se puede grabar llamando a BaseDAO.SaveData</param>
		/// <param name="sPrefix">El prefijo que indica el tipo del dato</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacy(object oData, string sPrefix, PrivacyOp iPrivacyOp, 
												bool bPrivData, bool bSensData, bool bQuickArch)
		{
			if (oData == null){return;}
			// Each flag in iPrivacyOp selects one property to write, and unflagged properties keep
			// their value. Names are built from the prefix, e.g. "co" + "Private" gives coPrivate.
			if ((iPrivacyOp & PrivacyOp.FLAG_PRIVATE) != 0) TableUtils.SetPropValue(oData, sPrefix + "Private", bPrivData);
			if ((iPrivacyOp & PrivacyOp.FLAG_SENS_DATA) != 0) TableUtils.SetPropValue(oData, sPrefix + "SensData", bSensData);
			if ((iPrivacyOp & PrivacyOp.FLAG_QUICK_ARCH) != 0) TableUtils.SetPropValue(oData, sPrefix + "QuickArch", bQuickArch);
			// The ID property must hold a long, otherwise the unboxing cast throws.
			long lDataID = (long)TableUtils.GetPropValue(oData, sPrefix + "ID");
			// Unsaved data (ID 0) is changed in memory only, with no timestamp and no save.
			if (lDataID == 0){return;}

			TableUtils.SetUserTimestamp(oData, sPrefix + "Modified", sPrefix + "ModifiedBy", Globals.loggedUserID);
			BaseDAO.SaveData(oData);
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para un dato
		/// </summary>
		/// <param name="clsData">El dato del tableType que se va a modificar</param>
		/// <param name="lDataID">El ID del dato a modificar</param>
		/// <param name="sPrefix">El prefijo que indica el tipo del dato</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacyByType(Type clsData, long lDataID, string sPrefix, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			// When no record has this ID, nothing is changed.
			object oData = BaseDAO.GetDataByID(clsData, lDataID);
			if (oData != null)
			{
				SetPrivacy(oData, sPrefix, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}

		/// <summary>
		/// Actualiza el nivel de privacidad para un proceso (recursivo)
		/// </summary>
		/// <param name="process">El proceso a actualizar</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacyForProcess(Process process, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			// process must not be null: SetPrivacy tolerates null, but prID is read right after.
			SetPrivacy(process, "pr", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			// An unsaved process has no stored steps or links, so the cascade stops here.
			if (process.prID == 0){return;}

			//Hijos actuales
			System.Collections.ArrayList childrenList = ProcessesDAO.GetDirectSteps(process.prID);
			foreach (Process childProcess in childrenList)
			{
				// Recurses once per level of the step tree, so the step tree must be acyclic.
				SetPrivacyForProcess(childProcess, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
			childrenList.Clear();
			childrenList = null;

			//Dependencias
			IBaseDS ds = new ProcessContactsDS(process);
			// GetDataList must return an ArrayList here, otherwise the cast throws.
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Contact contact in dependList)
			{
				// Contacts cascade further into their children, documents and notes. A contact
				// linked to several parents is updated once per link.
				SetPrivacyForContact(contact, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ProcessCustomDataDS(process);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				// Custom data and notes have no dependants, so they are updated directly with the
				// "cd" and "nt" prefixes.
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ProcessDocumentsDS(process);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Document doc in dependList)
			{
				SetPrivacyForDocument(doc, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ProcessNotesDS(process);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para un flujo de trabajo (recursivo)
		/// </summary>
		/// <param name="workflow">El flujo de trabajo a actualizar</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacyForWorkflow(Workflow workflow, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			// Same cascade as for processes: steps first, then contacts, custom data, documents
			// and notes.
			SetPrivacy(workflow, "wf", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			if (workflow.wfID == 0){return;}

			//Hijos actuales
			System.Collections.ArrayList childrenList = WorkflowsDAO.GetDirectSteps(workflow.wfID);
			foreach (Workflow childWorkflow in childrenList)
			{
				SetPrivacyForWorkflow(childWorkflow, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
			childrenList.Clear();
			childrenList = null;

			//Dependencias
			IBaseDS ds = new WorkflowContactsDS(workflow);
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Contact contact in dependList)
			{
				SetPrivacyForContact(contact, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new WorkflowCustomDataDS(workflow);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new WorkflowDocumentsDS(workflow);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Document doc in dependList)
			{
				SetPrivacyForDocument(doc, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new WorkflowNotesDS(workflow);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para una categoria (recursivo)
		/// </summary>
		internal static void SetPrivacyForCategory(Category category, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			SetPrivacy(category, "cat", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			if (category.catID == 0){return;}

			//Hijos actuales
			System.Collections.ArrayList childrenList = CacheDAO.GetChildCategories(category);
			foreach (Category childCategory in childrenList)
			{
				SetPrivacyForCategory(childCategory, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
			childrenList.Clear();
			childrenList = null;

			//Dependencias
			IBaseDS ds = new CategoryContactsDS(category);
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Contact contact in dependList)
			{
				SetPrivacyForContact(contact, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new CategoryCustomDataDS(category);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new CategoryDocumentsDS(category);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Document doc in dependList)
			{
				SetPrivacyForDocument(doc, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new CategoryNotesDS(category);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ProcessesDS(category);
			// Only top-level processes are taken. SetPrivacyForProcess reaches the steps itself,
			// so including them here would update each step twice.
			ds.AddFilterClause("data.parent is null", null);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Process process in dependList)
			{
				SetPrivacyForProcess(process, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new WorkflowsDS(category);
			// Only top-level workflows, for the same reason as processes above.
			ds.AddFilterClause("data.parent is null", null);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Workflow workflow in dependList)
			{
				SetPrivacyForWorkflow(workflow, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para un documento
		/// </summary>
		/// <param name="document">El documento a actualizar</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacyForDocument(Document document, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			SetPrivacy(document, "doc", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			// Documents do not recurse; only their custom data and notes follow.
			if (document.docID == 0){return;}
			
			IBaseDS ds = new DocumentCustomDataDS(document);
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new DocumentNotesDS(document);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para un contacto (recursivo)
		/// </summary>
		internal static void SetPrivacyForContact(Contact contact, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			SetPrivacy(contact, "co", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			if (contact.coID == 0){return;}

			//Hijos actuales
			System.Collections.ArrayList childrenList = ContactsDAO.GetValidChildContacts(contact.coID);
			foreach (Contact childContact in childrenList)
			{
				SetPrivacyForContact(childContact, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
			childrenList.Clear();
			childrenList = null;

			//Dependencias
			IBaseDS ds = new ContactCustomDataDS(contact);
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ContactDocumentsDS(contact);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Document doc in dependList)
			{
				SetPrivacyForDocument(doc, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new ContactNotesDS(contact);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}


		/// <summary>
		/// Actualiza el nivel de privacidad para una cita
		/// </summary>
		/// <param name="appoint">La cita a modificar</param>
		/// <param name="iPrivacyOp">Operador para modificar los datos de privacidad</param>
		internal static void SetPrivacyForAppointment(Appointment appoint, PrivacyOp iPrivacyOp, 
																			bool bPrivData, bool bSensData, bool bQuickArch)
		{
			// Appointments have no child appointments, so only their linked data is updated.
			SetPrivacy(appoint, "ap", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			if (appoint.apID == 0){return;}

			//Dependencias
			IBaseDS ds = new AppointContactsDS(appoint);
			System.Collections.ArrayList dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Contact contact in dependList)
			{
				SetPrivacyForContact(contact, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new AppointCustomDataDS(appoint);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object cd in dependList)
			{
				SetPrivacy(cd, "cd", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new AppointDocumentsDS(appoint);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (Document doc in dependList)
			{
				SetPrivacyForDocument(doc, iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}

			ds = new AppointNotesDS(appoint);
			dependList = (System.Collections.ArrayList)ds.GetDataList(false);
			foreach (object note in dependList)
			{
				SetPrivacy(note, "nt", iPrivacyOp, bPrivData, bSensData, bQuickArch);
			}
		}
	}
}
