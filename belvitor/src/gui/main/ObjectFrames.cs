/*
 * Opens or reuses MDI child windows inside Globals.mainForm for a given program object or screen
 * type. Two entry points exist: one picks the frame from the runtime type of a result object, the
 * other from an ObjTypes value plus an optional object. Both first ask
 * Globals.mainForm.GetChildForm for an open frame keyed by type and ID, and build a new frame only
 * when that returns null; a reused list-style frame is pointed at the new object through a
 * selection property. Each path ends with the same steps: attach to the main form, show, bring to
 * front, log, and return the form.
 */
using System;
using System.Windows.Forms;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.documents;
using belvitor.gui.categories;
using belvitor.gui.processes;
using belvitor.gui.workflows;
using belvitor.gui.contacts;
using belvitor.gui.appointments;
using belvitor.gui.messages;
using belvitor.gui.search;

namespace belvitor.gui.main
{
    /// <summary>
    /// Utilities to open child frames for specific program objects
    /// </summary>
    class ObjectFrames
    {
        #region OpenObjectFrame(oResult, oParent)

        /// <summary>
        /// Opens a child frame based on the result object's type
        /// </summary>
        /// <param name="oResult">Result object</param>
        /// <param name="oParent">Parent result object (or null if none)</param>
        /// <returns>Child Form object opened or null if the result object is invalid</returns>
        internal static Form OpenObjectFrame(object oResult, object oParent)
        {
            // A null result yields no frame and no error message, unlike an unrecognised type,
            // which reaches the catch block below.
            if (oResult == null)
            { return null; }

            // Every exception in this overload, including the unknown-type one, is caught here, so
            // callers only ever see a Form or null.
            try
            {
                // Stays null for the CustomData and Note branches, which is how those calls end up
                // returning null.
                Form frmActive = null;

                // Active child form based on search result type
                if (oResult is CustomData)
                {
                    // Custom data is shown through its parent's frame via the void overload, so
                    // frmActive stays null and this call returns null even when the parent's frame
                    // opened; a null parent opens nothing.
                    ObjectFrames.OpenObjectFrame(oParent);
                }
                else if (oResult is Document)
                {
                    Document doc = (Document)oResult;

                    // Documents are keyed by docID, so each document gets its own frame; an
                    // already open one is reused unchanged.
                    frmActive = Globals.mainForm.GetChildForm(ObjTypes.DOCUMENT,
                                                          doc.docID);
                    if (frmActive == null)
                    {
                        frmActive = new DocumentFrame(doc, null);
                    }
                }
                else if (oResult is Group)
                {
                    // Template groups share a single frame keyed by 0; if it is already open the
                    // group is not applied, the frame is only brought forward.
                    frmActive = Globals.mainForm.GetChildForm(ObjTypes.DOC_TEMPLATES, 0);
                    if (frmActive == null)
                    {
                        frmActive = new DocTemplatesFrame((Group)oResult);
                    }
                }
                else if (oResult is Note)
                {
                    // Notes, like custom data, open their parent's frame and return null from this
                    // call.
                    ObjectFrames.OpenObjectFrame(oParent);
                }
                else if (oResult is Category)
                {
                    // Categories share one frame keyed by 0; an open frame is retargeted through
                    // SelectedCategory instead of being rebuilt.
                    frmActive = Globals.mainForm.GetChildForm(
                                                        ObjTypes.CATEGORIES, 0);
                    if (frmActive == null)
                    {
                        frmActive = new CategoriesFrame((Category)oResult);
                    }
                    else
                    {
                        ((CategoriesFrame)frmActive).SelectedCategory =
                                                                (Category)oResult;
                    }
                }
                else if (oResult is Process)
                {
                    // The frame is keyed by the prID of the process that ProcessUtils.GetProcess
                    // returns for the result, so a step and its process land in the same frame,
                    // where SelectedProcStep then selects the step.
                    Process singleProc = ProcessUtils.GetProcess((Process)oResult);

                    frmActive = Globals.mainForm.GetChildForm(ObjTypes.PROCESS,
                                                          singleProc.prID);
                    if (frmActive == null)
                    {
                        frmActive = new SingleProcessForm((Process)oResult);
                    }
                    else
                    {
                        ((SingleProcessForm)frmActive).SelectedProcStep =
                                                                (Process)oResult;
                    }
                }
                else if (oResult is Workflow)
                {
                    // Same scheme as processes: the workflow from ProcessUtils.GetWorkflow
                    // supplies the wfID key, and an open frame gets the result as its
                    // SelectedProcStep.
                    Workflow workflow = ProcessUtils.GetWorkflow((Workflow)oResult);

                    frmActive = Globals.mainForm.GetChildForm(ObjTypes.WORKFLOW,
                                                          workflow.wfID);
                    if (frmActive == null)
                    {
                        frmActive = new SingleWorkflowForm((Workflow)oResult);
                    }
                    else
                    {
                        ((SingleWorkflowForm)frmActive).SelectedProcStep =
                                                                (Workflow)oResult;
                    }
                }
                else if (oResult is Contact)
                {
                    // Contacts share one frame keyed by 0; an open frame is retargeted through
                    // SelectedContact.
                    frmActive = Globals.mainForm.GetChildForm(
                                                        ObjTypes.CONTACTS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new ContactsFrame((Contact)oResult);
                    }
                    else
                    {
                        ((ContactsFrame)frmActive).SelectedContact =
                                                                (Contact)oResult;
                    }
                }
                else if (oResult is Appointment)
                {
                    // Appointments share one frame keyed by 0; an open frame is retargeted through
                    // SelectedAppointment.
                    frmActive = Globals.mainForm.GetChildForm(
                                                        ObjTypes.APPOINTMENTS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new AppointmentsFrame((Appointment)oResult);
                    }
                    else
                    {
                        ((AppointmentsFrame)frmActive).SelectedAppointment =
                                                                (Appointment)oResult;
                    }
                }
                else
                {
                    // Thrown only to reach the catch below, which shows the type name to the user
                    // and returns null.
                    throw new Exception("Unknown object type: " +
                                                        oResult.GetType().Name);
                }

                // Activate the frame if opened
                if (frmActive != null)
                {
                    // Setting MdiParent makes the form a child window of the main form;
                    // BringToFront matters for a reused frame that may sit behind other children.
                    frmActive.MdiParent = Globals.mainForm;
                    frmActive.Show();
                    frmActive.BringToFront();

                    // Log activated Form name
                    Globals.LogMessage("Activated " + frmActive.GetType().Name +
                                                        ", title: " + frmActive.Text);
                }

                return frmActive;
            }
            catch (Exception ex)
            {
                // Globals.ShowError reports the failure, and null tells the caller that no frame
                // is available.
                Globals.ShowError(ex);
                return null;    // no Form opened
            }
        }

        /// <summary>
        /// Opens a child frame based on the result object's type with null parent
        /// </summary>
        /// <param name="oResult">Result object</param>
        internal static void OpenObjectFrame(object oResult)
        {
            // Returns nothing, so callers such as the CustomData and Note branches cannot get the
            // opened form back.
            ObjectFrames.OpenObjectFrame(oResult, null);
        }

        #endregion OpenObjectFrame(oResult, oParent)

        #region OpenObjectFrame(objType, oBase)

        /// <summary>
        /// Opens a child frame based on the object type
        /// </summary>
        /// <param name="objType">Object type</param>
        /// <param name="oResult">Base result object for the child
        /// frame (optional; null if not required)</param> 
        /// <returns>Child Form object opened or null if the object type is invalid</returns>
        internal static Form OpenObjectFrame(ObjTypes objType, object oResult)
        {
            // Get prefixed object ID property (e.g. usID, clID)
            string parPfx = String.Empty;
            // Stays 0 unless the prefix lookup below succeeds; only the MSG_CONVERSATION case uses
            // the looked-up value, since the process, workflow and document cases overwrite it.
            long parID = 0;
            try
            {
                if (oResult != null)
                {
                    // The object's prefix plus "ID" names the property read; the cast requires
                    // that property to hold a long, and any failure on the way leaves parPfx and
                    // parID as they were.
                    parPfx = ParentUtils.GetParentPrefix(oResult);
                    parID = (long)TableUtils.GetPropValue(oResult, parPfx + "ID");
                }
            }
            catch (Exception) { }   // not all objects have ID props

            // Unlike the other overload, this method has no catch around the switch, so the
            // null-object and unknown-type exceptions below reach the caller.
            Form frmActive = null;

            switch (objType)
            {
                // Categories screen
                case ObjTypes.CATEGORIES:
                // CATEGORY and CATEGORIES go to one frame; with a null object a new frame gets a
                // null category, and an open one has SelectedCategory set to null.
                case ObjTypes.CATEGORY:
                    frmActive = Globals.mainForm.GetChildForm(
                                                        ObjTypes.CATEGORIES, 0);
                    if (frmActive == null)
                    {
                        frmActive = new CategoriesFrame((Category)oResult);
                    }
                    else
                    {
                        ((CategoriesFrame)frmActive).SelectedCategory =
                            (Category)oResult;
                    }
                    break;

                // Processes
                case ObjTypes.PROCESSES:
                    frmActive = Globals.mainForm.GetChildForm(
                                                            ObjTypes.PROCESSES, 0);
                    if (frmActive == null)
                    {
                        frmActive = new ProcessesForm();
                    }
                    break;

                // Process and process-step requests share one path and require an object, because
                // the frame key comes from it.
                case ObjTypes.PROCESS:
                case ObjTypes.PROC_STEP:
                    if (oResult == null)
                    {
                        throw new Exception("" +
                                    "Process object cannot be null!");
                    }

                    Process proc = ProcessUtils.GetProcess((Process)oResult);
                    // A null from GetProcess falls back to key 0 rather than throwing here.
                    parID = (proc != null ? proc.prID : 0);

                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.PROCESS, parID);
                    if (frmActive == null)
                    {
                        // The frame receives the object as passed, which may be a step, while the
                        // lookup used the resolved process's ID.
                        frmActive = new SingleProcessForm((Process)oResult);
                    }
                    else
                    {
                        ((SingleProcessForm)frmActive).SelectedProcStep =
                            (Process)oResult;
                    }
                    break;

                // Workflows
                case ObjTypes.WORKFLOWS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.WORKFLOWS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new WorkflowsForm();
                    }
                    break;

                // Workflow and work-step requests mirror the process path: an object is required,
                // and the key is the resolved workflow's wfID, or 0 if none.
                case ObjTypes.WORKFLOW:
                case ObjTypes.WORK_STEP:
                    if (oResult == null)
                    {
                        throw new Exception("" +
                                    "Workflow object cannot be null!");
                    }

                    Workflow workflow = ProcessUtils.GetWorkflow(
                                                        (Workflow)oResult);
                    parID = (workflow != null ? workflow.wfID: 0);

                    frmActive = Globals.mainForm.GetChildForm(ObjTypes.WORKFLOW,
                                                                        parID);
                    if (frmActive == null)
                    {
                        frmActive = new SingleWorkflowForm((Workflow)oResult);
                    }
                    else
                    {
                        ((SingleWorkflowForm)frmActive).SelectedProcStep =
                                                        (Workflow)oResult;
                    }
                    break;

                // Contacts screens
                case ObjTypes.CONTACTS:
                // Both contact types use the single contacts frame; a null object passes null to
                // the constructor or to SelectedContact.
                case ObjTypes.CONTACT:
                    frmActive = Globals.mainForm.GetChildForm(
                                            ObjTypes.CONTACTS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new ContactsFrame((Contact)oResult);
                    }
                    else
                    {
                        ((ContactsFrame)frmActive).SelectedContact =
                            (Contact)oResult;
                    }
                    break;

                // Calendar screen
                case ObjTypes.APPOINTMENT:
                // Both appointment types share the calendar-list frame keyed by 0, retargeted
                // through SelectedAppointment when open.
                case ObjTypes.APPOINTMENTS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.APPOINTMENTS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new AppointmentsFrame((Appointment)oResult);
                    }
                    else
                    {
                        ((AppointmentsFrame)frmActive).SelectedAppointment =
                            (Appointment)oResult;
                    }
                    break;

                // The calendar frame ignores oResult entirely.
                case ObjTypes.CALENDAR:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.CALENDAR, 0);
                    if (frmActive == null)
                    {
                        frmActive = new CalendarFrame();
                    }
                    break;

                // Document Templates screen
                case ObjTypes.DOC_TEMPLATES:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.DOC_TEMPLATES, 0);
                    if (frmActive == null)
                    {
                        // Opened from a type alone, the templates frame starts with no group,
                        // unlike the Group branch of the result overload.
                        frmActive = new DocTemplatesFrame(null);
                    }
                    break;

                // Documents screens
                case ObjTypes.DOCUMENT:
                case ObjTypes.DOC_TEMPLATE:
                    // DOC_TEMPLATE is served by the document frame as well, so templates and
                    // documents share the docID-keyed frames.
                    if (oResult == null)
                    {
                        throw new Exception("" +
                                    "Document object cannot be null!");
                    }

                    Document doc = (Document)oResult;
                    // The cast already succeeded and the null check above ran, so doc is not null
                    // here and the key is its docID.
                    parID = (doc != null ? doc.docID : 0);

                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.DOCUMENT, parID);
                    if (frmActive == null)
                    {
                        frmActive = new DocumentFrame(doc, null);
                    }
                    break;

                // Search screen
                case ObjTypes.SEARCH:
                    // The search frame is shared; an object, when given, is set as its owner
                    // filter on both new and reused frames.
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.SEARCH, 0);
                    if (frmActive == null)
                    {
                        frmActive = new SearchFrame();
                    }

                    // Activate filter option
                    if (oResult != null)
                    {
                        ((SearchFrame)frmActive).FilterByOwner = oResult;
                    }
                    break;

                // Messages screens
                case ObjTypes.MARKED_DOCS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.MARKED_DOCS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new MarkedDocsFrame();
                    }
                    break;

                case ObjTypes.MSG_HISTORY:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.MSG_HISTORY, 0);
                    if (frmActive == null)
                    {
                        frmActive = new MessagesHistoryFrame();
                    }

                    // Unboxing to int means callers must pass a boxed int message type here, not
                    // another object; any other type throws InvalidCastException.
                    if (oResult != null)
                    {
                        ((MessagesHistoryFrame)frmActive).SelMsgType = (int)oResult;
                    }
                    break;

                case ObjTypes.MSG_ALERTS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.MSG_ALERTS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new MessageAlertsFrame();
                    }
                    break;

                case ObjTypes.MSG_USERS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.MSG_USERS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new MessageContactsFrame();
                    }
                    break;

                case ObjTypes.MSG_CONVERSATION:
                    // Keyed by the ID read through the prefix lookup, so each distinct ID gets its
                    // own conversation frame; if that lookup failed the key is 0.
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.MSG_CONVERSATION, parID);
                    if (frmActive == null)
                    {
                        // The object must be a User or null here, otherwise the cast throws.
                        frmActive = new ConversationFrame((User)oResult);
                    }
                    break;

                // Messages search screen
                case ObjTypes.SEARCH_MSGS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.SEARCH_MSGS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new SearchMsgsFrame();
                    }
                    break;

                // Upcoming processes screen
                case ObjTypes.UPCOMING_PROCS:
                    frmActive = Globals.mainForm.GetChildForm(
                                                ObjTypes.UPCOMING_PROCS, 0);
                    if (frmActive == null)
                    {
                        frmActive = new UpcomingProcessesFrame();
                    }
                    break;

                // Incorrect object type passed
                default:
                    // Reached for ObjTypes values with no case here; the message includes the enum
                    // value's name.
                    throw new Exception("Unknown object type: " + objType);
            }

            // Activate the frame (if opened)
            if (frmActive != null)
            {
                // Same activation sequence as the result-object overload, applied to new and
                // reused frames alike.
                frmActive.MdiParent = Globals.mainForm;
                frmActive.Show();
                frmActive.BringToFront();

                // Log activated Form name
                Globals.LogMessage("Activated " + frmActive.GetType().Name +
                                            ", title: " + frmActive.Text);
            }

            // Every case that does not throw assigns a frame, so the null-on-invalid-type return
            // described in the summary does not occur here; an invalid type throws instead.
            return frmActive;
        }

        /// <summary>
        /// Opens a child frame based on the object type
        /// </summary>
        /// <param name="objType">Frame type</param>
        /// <returns>Child Form object opened or null if the type is invalid</returns>
        internal static Form OpenObjectFrame(ObjTypes objType)
        {
            // Passing null means no prefix lookup and key 0 for the conversation case, and the
            // process, workflow and document types will throw.
            return ObjectFrames.OpenObjectFrame(objType, null);
        }

        #endregion OpenObjectFrame(objType, oBase)
    }
}
