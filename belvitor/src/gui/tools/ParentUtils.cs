using System;
using System.Collections;

using belvitor.gui.main;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.db.dao;

namespace belvitor.gui.tools
{
	/// <summary>
	/// This is a utility class that helps when we need to operate with parents
	/// (customdata, document, note, category, process, workflow, etc.).
	/// </summary>
	internal class ParentUtils
	{
		/// <summary>
		/// Returns the parent of the specified CustomData, given wheter the CustomData's 
		/// parent (if such exists) may also (or not) be of the same type as the CustomData.
		/// </summary>
		/// <param name="customData">The CustomData for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a CustomData (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified CustomData.</returns>
		internal static object GetCustomDataParent(CustomData customData, bool bParentOfSameTypeAllowed)
		{
			// The first match wins: a same-type parent when allowed, then links to a category,
			// contact, document, process, workflow and appointment, in that order.
			object objRet = null;
			if (customData == null)
				return objRet;

			// Check the customdata's parent customdata
			if (bParentOfSameTypeAllowed)
			{
				// A parent ID whose record is missing leaves objRet null, so the search goes on
				// with the links.
				if (customData.cdParentID != null)
					objRet = BaseDAO.GetDataByID(typeof(CustomData), customData.cdParentID.Value);
				if (objRet != null)
					return objRet;
			}

			// Try to get the parent from the respective categories
			objRet = BaseDAO.GetRelSingleData(typeof(CategoryCustomData), "ccd", "category", "customData", customData);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(ContactCustomData), "ccd", "contact", "customData", customData);

			// Other combinations
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(DocumentCustomData), "dcd", "document", "customData", customData);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(ProcessCustomData), "pcd", "process", "customData", customData);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(WorkflowCustomData), "wcd", "workflow", "customData", customData);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(AppointmentCustomData), "acd", "appointment", "customData", customData);
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified document, given wheter the Document's 
		/// parent (if such exists) may also (or not) be of the same type as the Document.
		/// </summary>
		/// <param name="document">The Document for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Document (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Document.</returns>
		internal static object GetDocumentParent(Document document, bool bParentOfSameTypeAllowed)
		{
			object objRet = null;
			if (document == null)
				return objRet;

			// Check the document's parent document
			if (bParentOfSameTypeAllowed)
			{
				if (document.docParentID != null)
					objRet = BaseDAO.GetDataByID(typeof(Document), document.docParentID.Value);
				if (objRet != null)
					return objRet;
			}

			// Try to get the parent from the DocumentHistory table
			ArrayList arrData = DataHelperDAO.GetDocumentRestorableObjs(document.docID, true, false, true);
			if (arrData.Count > 0)
				objRet = arrData[0];
			return objRet;
		}

		/// <summary>
		/// Returns all parents of the specified document, given wheter the Document's 
		/// parent (if such exists) may also (or not) be of the same type as the Document.
		/// </summary>
		/// <param name="document">The Document for which to retrieve its parent.</param>
		/// <param name="bParentOfSameType">Specifies whether the parent may also
		///		be a Document (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Document.</returns>
		internal static ArrayList GetAllDocumentParents(Document document, bool bParentOfSameType)
		{
			// The result holds the same-type parent first, followed by every restorable object.
			ArrayList listRet = new ArrayList();
			if (document == null)
				return listRet;

			// Check the document's parent document
			if (bParentOfSameType)
			{
				// The lookup result is added without a check, so the list can hold null when the
				// parent record is missing.
				if (document.docParentID != null)
					listRet.Add(BaseDAO.GetDataByID(typeof(Document), document.docParentID.Value));
			}

			// Try to get the parent from the DocumentHistory table
			ArrayList arrHistory = DataHelperDAO.GetDocumentRestorableObjs(document.docID, true, false, false);
			if (arrHistory != null)
				listRet.AddRange(arrHistory);
			return listRet;
		}

		/// <summary>
		/// Returns the parent of the specified DocPage, given wheter the DocPage's 
		/// parent (if such exists) may also (or not) be of the same type as the DocPage.
		/// </summary>
		/// <param name="docPage">The DocPage for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a DocPage (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified DocPage.</returns>
		internal static object GetDocPageParent(DocPage docPage, bool bParentOfSameTypeAllowed)
		{
			object objRet = null;
			if (docPage == null)
				return objRet;

			// Try to get the parent document of the same type
			objRet = BaseDAO.GetDataByID(typeof(Document), docPage.dpgDocID);
			
			// So far so good - now if we don't find our document
			// or we can't have a document of the same type as parent
			// let's get a parent from the parents of the document.
			if ((objRet == null) || !bParentOfSameTypeAllowed)
			{
				// A null document returns null, so a page whose document is missing has no parent.
				// When same-type parents are not allowed, the document's own parent document is
				// skipped and its history is used.
				objRet = ParentUtils.GetDocumentParent((Document) objRet, bParentOfSameTypeAllowed);
			}

			return objRet;
		}


		/// <summary>
		/// Returns the parent of the specified Note, given wheter the Note's 
		/// parent (if such exists) may also (or not) be of the same type as the Note.
		/// </summary>
		/// <param name="note">The Note for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Note (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Note.</returns>
		internal static object GetNoteParent(Note note, bool bParentOfSameTypeAllowed)
		{
			object objRet = null;
			if (note == null)
				return objRet;

			// Check the note's parent note
			if (bParentOfSameTypeAllowed)
			{
				if (note.ntParentID != null)
					objRet = BaseDAO.GetDataByID(typeof(Note), note.ntParentID.Value);
				if (objRet != null)
					return objRet;
			}

			// Try to get the parent from the respective categories
			objRet = BaseDAO.GetRelSingleData(typeof(CategoryNote), "cn", "category", "note", note);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(ContactNote), "cn", "contact", "note", note);

			// Other combinations
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(DocumentNote), "dn", "document", "note", note);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(ProcessNote), "pn", "process", "note", note);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(WorkflowNote), "wn", "workflow", "note", note);
			if (objRet == null)
				objRet = BaseDAO.GetRelSingleData(typeof(AppointmentNote), "an", "appointment", "note", note);
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified Process, given wheter the Process's 
		/// parent (if such exists) may also (or not) be of the same type as the Process.
		/// </summary>
		/// <param name="process">The Process for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Process (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Process.</returns>
		internal static object GetProcessParent(Process process, bool bParentOfSameTypeAllowed)
		{
			// Navigation properties are used instead of a database lookup. The category is the
			// fallback whenever no same-type parent is taken.
			object objRet = null;
			if (process == null)
				return objRet;

			// Check the process's parent process
			if (bParentOfSameTypeAllowed)
			{
				objRet = process.parent;
			}
			if (objRet == null)
			{
				objRet = process.category;
			}
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified Workflow, given wheter the Workflow's 
		/// parent (if such exists) may also (or not) be of the same type as the Workflow.
		/// </summary>
		/// <param name="workflow">The Workflow for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Workflow (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Workflow.</returns>
		internal static object GetWorkflowParent(Workflow workflow, bool bParentOfSameTypeAllowed)
		{
			// Same rule as for processes: the parent workflow when allowed and set, otherwise the
			// category.
			object objRet = null;
			if (workflow == null)
				return objRet;

			// Check the workflow's parent workflow
			if (bParentOfSameTypeAllowed)
			{
				objRet = workflow.parent;
			}
			if (objRet == null)
			{
				objRet = workflow.category;
			}
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified Category, given wheter the Category's 
		/// parent (if such exists) may also (or not) be of the same type as the Category.
		/// </summary>
		/// <param name="category">The Category for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Category (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Category.</returns>
		internal static object GetCategoryParent(Category category, bool bParentOfSameTypeAllowed)
		{
			// The flag is ignored, and only a parent category is ever returned.
			object objRet = null;
			if (category == null)
				return objRet;

			if (category.catParentID != null)
			{
				objRet = BaseDAO.GetDataByID(typeof(Category), category.catParentID.Value);
			}
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified Contact, given wheter the Contact's 
		/// parent (if such exists) may also (or not) be of the same type as the Contact.
		/// </summary>
		/// <param name="contact">The Contact for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Contact (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Contact.</returns>
		internal static object GetContactParent(Contact contact, bool bParentOfSameTypeAllowed)
		{
			// The flag is ignored, and only the parent contact is returned.
			object objRet = null;
			if (contact == null)
				return objRet;

			objRet = contact.parentContact;
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified Group, given wheter the Group's 
		/// parent (if such exists) may also (or not) be of the same type as the Group.
		/// </summary>
		/// <param name="group">The Group for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Group (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Group.</returns>
		internal static object GetGroupParent(Group group, bool bParentOfSameTypeAllowed)
		{
			// Groups never have a parent.
			return null;
		}

		/// <summary>
		/// Returns the parent of the specified Appointment, given wheter the Appointment's 
		/// parent (if such exists) may also (or not) be of the same type as the Appointment.
		/// </summary>
		/// <param name="appoint">The Appointment for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be a Appointment (true) or it must be another object (false).</param>
		/// <returns>Some object that is to be set as parent to the specified Appointment.</returns>
		internal static object GetAppointmentParent(Appointment appoint, bool bParentOfSameTypeAllowed)
		{
			// The flag is ignored, and only a parent appointment is ever returned.
			object objRet = null;
			if (appoint == null)
				return objRet;

			if (appoint.apParentID != null)
			{
				objRet = BaseDAO.GetDataByID(typeof(Appointment), appoint.apParentID.Value);
			}
			return objRet;
		}

		/// <summary>
		/// Returns the parent of the specified object, given wheter the object's 
		/// parent (if such exists) may also (or not) be of the same type as the object.
		/// </summary>
		/// <param name="obj">The object for which to retrieve its parent.</param>
		/// <param name="bParentOfSameTypeAllowed">Specifies whether the parent may also
		///		be of the same type as the object (true) or of a different type (false).</param>
		/// <returns>Some object that is to be set as parent to the specified object.</returns>
		internal static object GetObjectParent(object obj, bool bParentOfSameTypeAllowed)
		{
			// Null gives null. Any type not listed throws, so a new parent type needs a branch
			// here.
			if (obj == null)
				return null;

			if (obj is CustomData)
			{
				return GetCustomDataParent((CustomData) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Document)
			{
				return GetDocumentParent((Document) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is DocPage)
			{
				return GetDocPageParent((DocPage) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Note)
			{
				return GetNoteParent((Note) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Process)
			{
				return GetProcessParent((Process) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Workflow)
			{
				return GetWorkflowParent((Workflow) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Category)
			{
				return GetCategoryParent((Category) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Contact)
			{
				return GetContactParent((Contact) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Group)
			{
				return GetGroupParent((Group) obj, bParentOfSameTypeAllowed);
			}
			else if (obj is Appointment)
			{
				return GetAppointmentParent((Appointment) obj, bParentOfSameTypeAllowed);
			}
			else
			{
				throw new Exception("Unsupported object class: " + obj.GetType().Name);
			}
		}

		/// <summary>
		/// Recursively obtains and returns a specific type of parent for a given object.
		/// </summary>
		/// <param name="obj">The object for which to retrieve a parent.</param>
		/// <param name="typeParent">The type of the parent which needs to be obtained.</param>
		/// <returns>Some object that is to be set as parent to the specified object.</returns>
		internal static object GetObjectParentOfType(object obj, Type typeParent)
		{
			// The start object itself is never returned, even when it has the requested type. A
			// chain that ends without a match yields null, and reaching an unsupported type
			// throws.
			object parent = null;
			object currObj = obj;

			// walk up the parents' hierarchy until there is no further parent
			while (currObj != null)
			{
				// We'll first check the parent, just to save extra steps.
				if (parent != null && parent.GetType().Equals(typeParent))
					return parent;

				// Now, just get one step up in the parents' hierarchy - 
				// some object that is of the same type as the specified will be preferred.
				bool bParandOfSameTypePreferred = currObj != null && currObj.GetType().Equals(typeParent);
				// Same-type parents are allowed only while the current object already has the
				// requested type. For example, a Note asked for a Category is searched without
				// parent notes; if that finds a category, the next pass returns it.
				parent = ParentUtils.GetObjectParent(currObj, bParandOfSameTypePreferred);
				currObj = parent;
			}

			// when our loop is broken prematurely - no parent is found
			return null;
		}

		/// <summary>
		/// Retrieves the values of the 3 privacy flags (if such exist) for a given parent object.
		/// </summary>
		/// <param name="oParent">The object for which to retrieve its privacy flags.</param>
		/// <param name="bPrivate">Will hold the value of the privacy flag denoting whether the parent
		///		is private (and as such must be accessed only if the current user is the owner or
		///		has been granted the respective private-access) or not.</param>
		/// <param name="bSensData">Will hold the value of the privacy flag denoting whether the parent
		///		contains sensitive data (and as such must NOT be accessed without fresh password entering).</param>
		/// <param name="bQuickArch">Will hold the value of the privacy flag denoting whether the parent
		///		has been quick-archived (and as such needs some time to be opened i.e. we must ask the user
		///		whether to continue or not).</param>
		internal static void GetParentPrivacyFlags(object oParent, out bool bPrivate, out bool bSensData, out bool bQuickArch)
		{
			// All three flags default to false, also for null and for groups. CustomData, Note and
			// DocPage are not handled and throw, like any other unlisted type.
			bPrivate = false;
			bSensData = false;
			bQuickArch = false;
			if (oParent == null)
				return;

			if (oParent is Contact)
			{
				Contact contact = (Contact) oParent;
				bPrivate = contact.coPrivate;
				bSensData = contact.coSensData;
				bQuickArch = contact.coQuickArch;
			}
			else if (oParent is Process)
			{
				Process process = (Process) oParent;
				bPrivate = process.prPrivate;
				bSensData = process.prSensData;
				bQuickArch = process.prQuickArch;
			}
			else if (oParent is Workflow)
			{
				Workflow workflow = (Workflow) oParent;
				bPrivate = workflow.wfPrivate;
				bSensData = workflow.wfSensData;
				bQuickArch = workflow.wfQuickArch;
			}
			else if (oParent is Category)
			{
				Category category = (Category) oParent;
				bPrivate = category.catPrivate;
				bSensData = category.catSensData;
				bQuickArch = category.catQuickArch;
			}
			else if (oParent is Appointment)
			{
				Appointment appoint = (Appointment) oParent;
				bPrivate = appoint.apPrivate;
				bSensData = appoint.apSensData;
				bQuickArch = appoint.apQuickArch;
			}
			else if (oParent is Document)
			{
				Document document = (Document) oParent;
				bPrivate = document.docPrivate;
				bSensData = document.docSensData;
				bQuickArch = document.docQuickArch;
			}
			else if (oParent is Group)
			{
				// Groups do not have privacy flags, so we'll show them all the time
				bPrivate = false;
				bSensData = false;
				bQuickArch = false;
			}
			else
			{
				throw new Exception("Unknown parent type: " + oParent.GetType().Name);
			}
		}

		/// <summary>
		/// Retrieves the database-identifier-prefix for a specific parent object.
		/// </summary>
		/// <param name="oParent">The object for which to retrieve its database prefix.</param>
		/// <returns>The text prefix that corresponds to the given parent.</returns>
		internal static string GetParentPrefix(object oParent)
		{
			// The prefix plus "ID" names the identifier property, so "doc" gives "docID", which
			// ConvertObjToLink reads. CategoryToGroup and ContactToGroup share the prefix "cg".
			if (oParent == null)
			{
				// this is a developer's mistake - always test whether the parent is null
				// before calling this method!
				throw new Exception("Parent cannot be null!");
			}
			if (oParent is belvitor.db.model.Contact)
			{
				return "co";
			}
			else if (oParent is belvitor.db.model.Process)
			{
				return "pr";
			}
			else if (oParent is belvitor.db.model.Workflow)
			{
				return "wf";
			}
			else if (oParent is belvitor.db.model.Category)
			{
				return "cat";
			}
			else if (oParent is belvitor.db.model.Appointment)
			{
				return "ap";
			}
			else if (oParent is belvitor.db.model.CustomData)
			{
				return "cd";
			}
			else if (oParent is belvitor.db.model.Note)
			{
				return "nt";
			}
			else if (oParent is belvitor.db.model.Document)
			{
				return "doc";
			}
			else if (oParent is belvitor.db.model.DocumentHistory)
			{
				return "dh";
			}
			else if (oParent is belvitor.db.repo.DocPage)
			{
				return "dpg";
			}
			else if (oParent is belvitor.db.repo.DocPageHistory)
			{
				return "dph";
			}
			else if (oParent is belvitor.db.model.ProcessToGroup)
			{
				return "pg";
			}
			else if (oParent is belvitor.db.model.ProcessToWorker)
			{
				return "pw";
			}
			else if (oParent is belvitor.db.model.ProcessHistory)
			{
				return "ph";
			}
			else if (oParent is belvitor.db.model.WorkflowToGroup)
			{
				return "wg";
			}
			else if (oParent is belvitor.db.model.CategoryToGroup)
			{
				return "cg";
			}
			else if (oParent is belvitor.db.model.ContactToGroup)
			{
				return "cg";
			}
			else if (oParent is belvitor.db.model.AppointmentToWorker)
			{
				return "aw";
			}
			else if (oParent is belvitor.db.model.Group)
			{
				return "gr";
			}
			else if (oParent is belvitor.db.model.User)
			{
				return "us";
			}
			else if (oParent is belvitor.db.model.UserMessage)
			{
				return "msg";
			}
			else if (oParent is belvitor.db.model.EntryFormToCategory)
			{
				return "efc";
			}
			else
			{
				throw new Exception("Unknown parent type: " + oParent.GetType().Name);
			}
		}

		/// <summary>
		/// Retrieves the name descriping the type of a given parent object.
		/// </summary>
		/// <param name="oParent">Some parent object for which to retrieve a description
		///		of its type.</param>
		/// <returns>The parent object's type name as string.</returns>
		internal static string GetParentTypeName(object oParent)
		{
			if (oParent == null)
				return String.Empty;

			// Pages and documents share one name, and groups use the template resource string.
			if (oParent is belvitor.db.model.CustomData)
				return LangUtils.GetResString("objTypeCustomData");
			else if ((oParent is belvitor.db.repo.DocPage) || (oParent is belvitor.db.model.Document))
				return LangUtils.GetResString("objTypeDocument");
			else if (oParent is belvitor.db.model.Note)
				return LangUtils.GetResString("objTypeNote");
			else if (oParent is belvitor.db.model.Group)
				return LangUtils.GetResString("objTypeTemplate");
			else if (oParent is belvitor.db.model.Category)
				return LangUtils.GetResString("objTypeCategory");
			else if (oParent is belvitor.db.model.Process)
				return LangUtils.GetResString("objTypeProcess");
			else if (oParent is belvitor.db.model.Workflow)
				return LangUtils.GetResString("objTypeWorkflow");
			else if (oParent is belvitor.db.model.Contact)
				return LangUtils.GetResString("objTypeContact");
			else if (oParent is belvitor.db.model.Appointment)
				return LangUtils.GetResString("objTypeAppointment");
			else if (oParent is belvitor.db.model.UserMessage)
				return LangUtils.GetResString("objTypeMessage");
			else
			{
				throw new Exception("Unknown object type: " + oParent.GetType().Name);
			}
		}

		/// <summary>
		/// Retrieves the object-type code for a given parent value.
		/// </summary>
		/// <param name="oParent">Some parent object</param>
		/// <returns>An enum value that corresponds to a given parent value.</returns>
		internal static ObjTypes GetParentObjType(object oParent)
		{
			if (oParent == null)
				return ObjTypes.UNKNOWN;

			// DocPage maps to DOCUMENT. Group and the other types that only GetParentPrefix
			// accepts are not mapped and throw.
			if (oParent is belvitor.db.model.CustomData)
				return ObjTypes.CUSTOM_DATA;
			else if ((oParent is belvitor.db.repo.DocPage) || (oParent is belvitor.db.model.Document))
				return ObjTypes.DOCUMENT;
			else if (oParent is belvitor.db.model.Note)
				return ObjTypes.NOTE;
			else if (oParent is belvitor.db.model.Category)
				return ObjTypes.CATEGORY;
			else if (oParent is belvitor.db.model.Process)
				return ObjTypes.PROCESS;
			else if (oParent is belvitor.db.model.Workflow)
				return ObjTypes.WORKFLOW;
			else if (oParent is belvitor.db.model.Contact)
				return ObjTypes.CONTACT;
			else if (oParent is belvitor.db.model.Appointment)
				return ObjTypes.APPOINTMENT;
			else if (oParent is belvitor.db.model.UserMessage)
				return ObjTypes.MSG_CONVERSATION;
			else
			{
				throw new Exception("Unknown object type: " + oParent.GetType().Name);
			}
		}

		/// <summary>
		/// Retrieves the C#-type-name for a given object-code (enum) value.
		/// </summary>
		/// <param name="objType">The object-type code's enum value</param>
		/// <returns>The type-name</returns>
		internal static Type GetParentType(ObjTypes objType)
		{
			// Inverse of GetParentObjType, except that DOCUMENT always maps to Document, so a page
			// comes back as its document.
			switch (objType)
			{
				case ObjTypes.CUSTOM_DATA: return typeof(CustomData);
				case ObjTypes.DOCUMENT: return typeof(Document);
				case ObjTypes.NOTE: return typeof(Note);
				case ObjTypes.CATEGORY: return typeof(Category);
				case ObjTypes.PROCESS: return typeof(Process);
				case ObjTypes.WORKFLOW: return typeof(Workflow);
				case ObjTypes.CONTACT: return typeof(Contact);
				case ObjTypes.APPOINTMENT: return typeof(Appointment);
				case ObjTypes.MSG_CONVERSATION: return typeof(UserMessage);
				default: throw new Exception("Unknown object type: " + objType);
			}
		}

		/// <summary>
		/// Converts an object to a textual link.
		/// </summary>
		/// <param name="oParent">The object number of convert to a link.</param>
		/// <returns>The link.</returns>
		internal static string ConvertObjToLink(object oParent)
		{
			if (oParent == null)
				return String.Empty;

			// Link format is "<ObjTypes value>|<id>": a document with docID 42 gives the DOCUMENT
			// code, a bar, then 42.
			int objType = (int) ParentUtils.GetParentObjType(oParent);
			string parentPrefix = ParentUtils.GetParentPrefix(oParent);
			// A page links to its document through dpgDocID. The (long) unboxing needs the ID
			// property to hold a long; any other numeric type throws InvalidCastException.
			long objID = (oParent is DocPage) ? ((DocPage) oParent).dpgDocID
				: (long) TableUtils.GetPropValue(oParent, parentPrefix + "ID");
			return objType.ToString() + "|" + objID.ToString();
		}

		/// <summary>
		/// Converts a textual link to an object.
		/// </summary>
		/// <param name="sLink">The link to convert to an object.</param>
		/// <returns>The object.</returns>
		internal static object ConvertLinkToObj(string sLink)
		{
			if ((sLink == null) || (sLink.Length == 0))
				return null;
			
			// Split at the first bar, and text without one gives null.
			int index = sLink.IndexOf('|');
			if (index < 0)
				return null;
			// Parsing runs outside the try, so a malformed number throws. Only failures in the
			// type mapping and the lookup are turned into null.
			int objType = Int32.Parse(sLink.Substring(0, index));
			long objID = Int64.Parse(sLink.Substring(index + 1));

			try
			{
				Type parType = GetParentType((ObjTypes) objType);
				return BaseDAO.GetDataByID(parType, objID);
			}
			catch (Exception)
			{
				// the respective object can get deleted at some point
				// so we have to be prepared for such situations
				return null;
			}
		}

		/// <summary>
		/// Retrieves an object by its object type and identifier.
		/// </summary>
		/// <param name="objType">The object-type code of the object.</param>
		/// <param name="lObjID">The identifier of the object.</param>
		/// <returns>The object.</returns>
		internal static object ConvertLinkToObj(ObjTypes objType, long lObjID)
		{
			// No catch here: an unknown type or a failing lookup throws to the caller.
			Type parType = GetParentType(objType);
			return BaseDAO.GetDataByID(parType, lObjID);
		}

		/// <summary>
		/// Retrieves the name descriping a give parent object.
		/// </summary>
		/// <param name="oParent">Some parent object for which to retrieve a description.</param>
		/// <returns>The parent's description as string.</returns>
		internal static string GetParentDesc(object oParent)
		{
			if (oParent == null)
				return String.Empty;

			// Categories, processes and workflows give their FullName; anything else uses
			// ToString.
			if (oParent is belvitor.db.model.Category)
			{
				return ((Category) oParent).FullName();
			}
			else if (oParent is belvitor.db.model.Process)
			{
				return ((Process) oParent).FullName();
			}
			else if (oParent is belvitor.db.model.Workflow)
			{
				return ((Workflow) oParent).FullName();
			}
			else
			{
				return oParent.ToString();
			}
		}
	} // ParentUtils
}
