/*
 * Holds the query texts for the data layer as string constants. They are written in an object
 * query language that names mapped entities and properties and follows associations such as
 * pr.parent.prID, instead of naming tables. Most queries keep only rows whose ...Valid flag is
 * nonzero, so a zero flag hides a row. Values are bound to positional ? markers in the order they
 * appear. Some texts end in an open "in " clause or carry tokens such as %1, %list or @alUsID,
 * which callers must fill in by string building before the query runs.
 */
namespace belvitor.db.sql
{
internal sealed class DmsDataSQL
{
/// <summary>
/// Starts at "from", so the caller can put a select or count in front of it. Both sides are
/// upper-cased, so the username match ignores case. For example, "Admin" bound to ? matches a
/// stored "ADMIN", provided usValid is nonzero.
/// </summary>
internal const string sqlCheckUser = " from User where usValid<>0 and upper(usUsername)=upper(?)";

/// <summary>
/// Counts only users whose usValid flag is nonzero. Users with a zero flag are left out of the
/// total.
/// </summary>
internal const string sqlGetUsersCount = " select count(us.usID) from User us where us.usValid<>0";

internal const string sqlGetVersionData = " from VersionData";

/// <summary>
/// The single ? takes the setting key, and rows with a zero ssValid are skipped. If several valid
/// rows share the key, all of them are returned.
/// </summary>
internal const string sqlGetSettingData = " from SharedSetting where ssValid<>0 and ssSetting=?";

internal const string sqlGetCompanySettings = " from CompanySettings";

/// <summary>
/// These "from X" texts have no filter, so they return rows whatever their validity flag. Callers
/// that need only live rows must filter the results themselves.
/// </summary>
internal const string sqlGetAllUsers = "from User";

internal const string sqlGetAllGroups = "from Group";

internal const string sqlGetAllUsersToGroups = "from UserToGroup where ugValid<>0";

internal const string sqlGetAllProcStatuses = "from ProcessStatus";

internal const string sqlGetAllCustomDataTypes = "from CustomDataType";

internal const string sqlGetAllContactTypes = "from ContactType";

internal const string sqlGetAllContactCategories = "from ContactCategory";

internal const string sqlGetAllDocCategories = "from DocumentCategory";

/// <summary>
/// Unlike the plain lists above, this one drops invalid categories. It also orders by catID, so
/// callers get categories in ascending ID order.
/// </summary>
internal const string sqlGetAllCategories = "from Category where catValid<>0 order by catID";

internal const string sqlGetAllCategoriesToGroups = "from CategoryToGroup where cgValid<>0";

internal const string sqlGetAllSharedSettings = "from SharedSetting where ssValid<>0";

/// <summary>
/// This text is incomplete. It opens a subquery after "co.coID in (" and stops at "cg.cgGrID in ".
/// The caller must append a parenthesised list of group IDs and then one more ")" to close the
/// subquery. Note that the co.coValid test sits inside the subquery.
/// </summary>
internal const string sqlGetVisibleContactsToGroups = " select co from Contact co " +
                                                      " where co.coID in ( " +
                                                      "  select cg.cgCoID from ContactToGroup cg where co.coValid<>0 and cg.cgValid<>0 and cg.cgGrID in ";

internal const string sqlGetAllAppointCategories = "from AppointmentCategory where acValid<>0";

/// <summary>
/// The caller appends a parenthesised list of category IDs after the trailing "in ". Without it the
/// query is not valid.
/// </summary>
internal const string sqlGetValidCategoriesToGroups = "from CategoryToGroup where cgValid<>0 and cgCatID in ";

/// <summary>
/// Returns only the group IDs linked to one category (the ?), not the link entities.
/// </summary>
internal const string sqlGetValidCategoryGroups = " select cg.cgGrID from CategoryToGroup cg " +
                                                  " where cg.cgValid<>0 and cg.cgCatID=? ";

/// <summary>
/// The first ? takes the category ID and the second the group ID. The query finds the valid link,
/// if any, between that pair.
/// </summary>
internal const string sqlGetCategoryToGroup = " from CategoryToGroup " +
                                              " where cgValid<>0 and cgCatID=? and cgGrID=? ";

/// <summary>
/// The caller appends "(id1, id2, ...)" after "in ", giving the process IDs to load.
/// </summary>
internal const string sqlGetValidProcesses = " from Process " +
                                             " where prValid<>0 and prID in ";

/// <summary>
/// Filters on the prRootID column, so the query returns every step at any depth under one root
/// process. Ordering by parent and then step number groups siblings together in step order.
/// </summary>
internal const string sqlGetProcStepsForProcess = " from Process " +
                                                  " where prValid<>0 and prRootID=? " +
                                                  " order by prParentID, prStepNo ";

/// <summary>
/// Returns only the immediate children of the given parent, in step-number order.
/// </summary>
internal const string sqlGetDirectStepsForProcess = " from Process " +
                                                    " where prValid<>0 and prParentID=? " +
                                                    " order by prStepNo ";

/// <summary>
/// Does the same filtering as the full-step query but navigates the root association and returns
/// IDs only. The ordering is kept, so the IDs line up with the entity version's order.
/// </summary>
internal const string sqlGetAllStepIDsForProcess = " select pr.prID from Process pr " +
                                                   " where pr.prValid<>0 and pr.root.prID=? " +
                                                   " order by pr.parent.prID, pr.prStepNo ";

internal const string sqlGetDirectStepIDsForProcess = " select pr.prID from Process pr " +
                                                      " where pr.prValid<>0 and pr.parent.prID=? " +
                                                      " order by pr.prStepNo ";

/// <summary>
/// Counts the valid direct children of one parent process. A result of zero means that process has
/// no steps.
/// </summary>
internal const string sqlGetProcStepsNumber = "select count(ps.prID) from Process ps where ps.prValid<>0 and ps.parent.prID=?";

/// <summary>
/// Returns the group IDs linked to a single process; the ? is that process's ID.
/// </summary>
internal const string sqlGetValidProcessGroups = " select pg.pgGrID from ProcessToGroup pg " +
                                                 " where pg.pgValid<>0 and pg.pgPrID=? ";

/// <summary>
/// The caller completes the trailing "in " with a parenthesised list of process IDs.
/// </summary>
internal const string sqlGetValidProcessesToGroups = "from ProcessToGroup where pgValid<>0 and pgPrID in ";

/// <summary>
/// The first ? is the process ID and the second is the group ID.
/// </summary>
internal const string sqlGetProcessToGroup = " from ProcessToGroup " +
                                             " where pgValid<>0 and pgPrID=? and pgGrID=? ";

internal const string sqlGetValidProcessWorkers = " select pw.pwCoID from ProcessToWorker pw " +
                                                  " where pw.pwValid<>0 and pw.pwPrID=? ";

/// <summary>
/// The caller completes the trailing "in " with a parenthesised list of process IDs.
/// </summary>
internal const string sqlGetValidProcessesToWorkers = "from ProcessToWorker where pwValid<>0 and pwPrID in ";

/// <summary>
/// The first ? is the process ID and the second is the worker contact ID.
/// </summary>
internal const string sqlGetProcessToWorker = " from ProcessToWorker " +
                                              " where pwValid<>0 and pwPrID=? and pwCoID=? ";

/// <summary>
/// The first ? is the due-date cutoff and the second is the worker contact ID. Processes whose
/// status state is 3 are excluded. A process qualifies only through a valid ProcessToWorker row for
/// that contact.
/// </summary>
internal const string sqlGetActiveDueDateProcessesForWorker = " select pr from Process pr " +
                                                              " where pr.prValid<>0 and pr.status.psState<>3 and pr.prDueDate<=?" +
                                                              " and pr.prID in ( select pw.pwPrID from ProcessToWorker pw where pw.pwValid<>0 and pw.pwCoID=? )";

/// <summary>
/// Uses the same due-date and state-3 filters as the worker variant. The second ? matches prAddedBy
/// directly, with no link table involved.
/// </summary>
internal const string sqlGetActiveDueDateProcessesForCreator = " select pr from Process pr " +
                                                               " where pr.prValid<>0 and pr.status.psState<>3 and pr.prDueDate<=?" +
                                                               " and pr.prAddedBy=? ";

/// <summary>
/// Counts only top-level processes, meaning those with no parent. Steps do not raise the total.
/// </summary>
internal const string sqlGetValidProcCount = "select count(pr.prID) from Process pr where pr.prValid<>0 and pr.parent is null";

/// <summary>
/// Process-to-process links are stored with two ends. This query returns the first-column IDs for a
/// process bound as the second end, and the next query does the reverse. Running both gives related
/// processes whichever column the given one sits in.
/// </summary>
internal const string sqlGetValidRelatedProcesses1 = " select pp.ppPr1ID from ProcessToProcess pp " +
                                                     " where pp.ppValid<>0 and pp.ppPr2ID=? ";

/// <summary>
/// Mirrors the previous query: the ? is matched against ppPr1ID and the other end, ppPr2ID, is
/// returned.
/// </summary>
internal const string sqlGetValidRelatedProcesses2 = " select pp.ppPr2ID from ProcessToProcess pp " +
                                                     " where pp.ppValid<>0 and pp.ppPr1ID=? ";

/// <summary>
/// The first ? is the parent and the second is the current step number. Only unfinished steps after
/// that number are returned, lowest first, so the first row is the next step. For example, with the
/// current step 2 and steps 3 and 4 open, step 3 comes first.
/// </summary>
internal const string sqlGetNextProcStep = " from Process " +
                                           " where prValid<>0 and prParentID=? and prStepNo>? and (prFinishedOn is null)" +
                                           " order by prStepNo ";

/// <summary>
/// Ordered by finish time, newest first, so the first row is the most recently finished step. The
/// result is empty if no step has finished.
/// </summary>
internal const string sqlGetLastFinishedProcStep = " from Process " +
                                                   " where prValid<>0 and prParentID=? and (prFinishedOn is not null)" +
                                                   " order by prFinishedOn desc ";

/// <summary>
/// Returns history entries for one process only, in insertion (phID) order.
/// </summary>
internal const string sqlGetProcHistoryNoSteps = " from ProcessHistory " +
                                                 " where phValid<>0 and phPrID=? order by phID ";

/// <summary>
/// The ? is listed twice. Callers bind the same process ID to both markers so that the process's
/// own history and that of its direct children are merged in phID order.
/// </summary>
internal const string sqlGetProcHistoryParentSteps = " from ProcessHistory " +
                                                     " where phValid<>0 and (phPrParID=? or phPrID=?) order by phID ";

/// <summary>
/// Returns history for a whole tree by root ID, in phID order.
/// </summary>
internal const string sqlGetProcHistoryRootSteps = " from ProcessHistory " +
                                                   " where phValid<>0 and phPrRootID=? order by phID ";

/// <summary>
/// Mirrors the process-step query for workflows: every step under one root, grouped by parent and
/// then step number.
/// </summary>
internal const string sqlGetWorkStepsForWorkflow = " from Workflow " +
                                                   " where wfValid<>0 and wfRootID=? " +
                                                   " order by wfParentID, wfStepNo ";

/// <summary>
/// Returns only the immediate workflow children of the given parent, in step order.
/// </summary>
internal const string sqlGetDirectStepsForWorkflow = " from Workflow " +
                                                     " where wfValid<>0 and wfParentID=? " +
                                                     " order by wfStepNo ";

/// <summary>
/// Returns IDs only, with the same ordering as the full workflow-step query, reached through the
/// root association.
/// </summary>
internal const string sqlGetAllStepIDsForWorkflow = " select wf.wfID from Workflow wf " +
                                                    " where wf.wfValid<>0 and wf.root.wfID=? " +
                                                    " order by wf.parent.wfID, wf.wfStepNo ";

internal const string sqlGetDirectStepIDsForWorkflow = " select wf.wfID from Workflow wf " +
                                                       " where wf.wfValid<>0 and wf.parent.wfID=? " +
                                                       " order by wf.wfStepNo ";

/// <summary>
/// Counts the valid direct children of one workflow.
/// </summary>
internal const string sqlGetWorkStepsNumber = "select count(ws.wfID) from Workflow ws where ws.wfValid<>0 and ws.parent.wfID=?";

internal const string sqlGetValidWorkflowGroups = " select wg.wgGrID from WorkflowToGroup wg " +
                                                  " where wg.wgValid<>0 and wg.wgWfID=? ";

/// <summary>
/// The caller completes the trailing "in " with a parenthesised list of workflow IDs.
/// </summary>
internal const string sqlGetValidWorkflowsToGroups = "from WorkflowToGroup where wgValid<>0 and wgWfID in ";

internal const string sqlGetWorkflowToGroup = " from WorkflowToGroup " +
                                              " where wgValid<>0 and wgWfID=? and wgGrID=? ";

/// <summary>
/// This text has no ? markers. Instead, %1 must be replaced by a list of categories and %2 by a
/// list of group IDs before execution. Only top-level workflows (root is null) are returned.
/// </summary>
internal const string sqlGetValidWorkflowsForGroup = " select wf from Workflow wf " +
                                                     " where wf.wfValid<>0 and wf.root is null and wf.category in (%1)" +
                                                     " and wf.wfID in ( select wg.wgWfID from WorkflowToGroup wg where wgValid<>0 and wg.wgGrID in (%2))";

/// <summary>
/// The first ? is the group ID and the second is the user ID, which is the reverse of the order the
/// table name suggests.
/// </summary>
internal const string sqlGetValidUserToGroup = " from UserToGroup " +
                                               " where ugValid<>0 and ugGrID=? and ugUsID=?";

/// <summary>
/// These count queries each return how many valid links a group has to one kind of item. A nonzero
/// result means the group still appears in that link table.
/// </summary>
internal const string sqlGetValidGroupCategories = " select count(*) from CategoryToGroup " +
                                                   " where cgValid<>0 and cgGrID=?";

internal const string sqlGetValidGroupContacts = " select count(*) from ContactToGroup " +
                                                 " where cgValid<>0 and cgGrID=?";

internal const string sqlGetValidGroupProcesses = " select count(*) from ProcessToGroup " +
                                                  " where pgValid<>0 and pgGrID=?";

internal const string sqlGetValidGroupWorkflows = " select count(*) from WorkflowToGroup " +
                                                  " where wgValid<>0 and wgGrID=?";

internal const string sqlGetValidGroupTemplates = " select count(*) from DocumentTemplateToGroup " +
                                                  " where dtgValid<>0 and dtgGrID=?";

/// <summary>
/// Returns a row of scalar values, not a Contact entity. The columns come in this order: contact
/// ID, contact type ID, company name, first name, last name, token. Callers read them by position.
/// </summary>
internal const string sqlGetContactBaseInfo = " select co.coID, ct.ctID, co.coCompanyName, co.coFirstName, co.coLastName, co.coToken " +
                                              " from Contact co " +
                                              " inner join co.contactType ct " +
                                              " where co.coID=?";

/// <summary>
/// The caller appends a parenthesised list after "dtg.group in ". The query selects the joined
/// document, so a template linked to several listed groups comes back once per link.
/// </summary>
internal const string sqlGetValidTemplateDocs = " select doc from DocumentTemplateToGroup dtg " +
                                                " inner join dtg.document doc " +
                                                " where dtgValid<>0 and dtg.group in ";

/// <summary>
/// Returns the Note entities attached to one document through valid DocumentNote links.
/// </summary>
internal const string sqlGetDocNotes = "select nt from DocumentNote dn " +
                                       " inner join dn.note nt " +
                                       " where dn.dnValid<>0 and dn.document.docID=?";

/// <summary>
/// Returns only top-level custom data, meaning rows with no parent. Children are loaded separately
/// by the child query further down.
/// </summary>
internal const string sqlGetDocCustomData = "select cd from DocumentCustomData dcd " +
                                            " inner join dcd.customData cd " +
                                            " where dcd.dcdValid<>0 and dcd.document.docID=? and cd.cdValid<>0 and cd.cdParentID is null";

/// <summary>
/// Works the same way as the document version, but is keyed by document category ID.
/// </summary>
internal const string sqlGetDocCategoryCustomData = "select cd from DocumentCategoryCustomData dccd " +
                                                    " inner join dccd.customData cd " +
                                                    " where dccd.dccdValid<>0 and dccd.documentCategory.dcID=? and cd.cdValid<>0 and cd.cdParentID is null";

/// <summary>
/// The subject match ignores case. The caller must append a parenthesised list of document IDs
/// after the trailing "in ".
/// </summary>
internal const string sqlFindDocumentBySubject = " from Document " +
                                                 " where docValid<>0 and upper(docSubject)=upper(?) and docID in ";

/// <summary>
/// Returns the history of one document in insertion order.
/// </summary>
internal const string sqlGetDocHistory = "from DocumentHistory where dhValid<>0 and dhDocID=? order by dhID";

/// <summary>
/// Sorted by first name, then last name, then company name, so contacts of people sort ahead of the
/// company field.
/// </summary>
internal const string sqlGetValidContacts = "from Contact " +
                                            " where coValid<>0 " +
                                            " order by coFirstName, coLastName, coCompanyName ";

internal const string sqlGetValidContactsCount = "select count(*) from Contact co " +
                                                 " where co.coValid<>0 ";

/// <summary>
/// Keeps contacts whose contact type has a nonzero ctParent, and sorts them by company name.
/// </summary>
internal const string sqlGetValidCompsAndOrgs = "select co from Contact co " +
                                                " inner join co.contactType ct " +
                                                " where co.coValid<>0 and ct.ctParent<>0 " +
                                                " order by co.coCompanyName ";

/// <summary>
/// Uses the same parent-type filter as the previous query, plus a company-name match that ignores
/// case.
/// </summary>
internal const string sqlGetParentContactByName = "select co from Contact co " +
                                                  " inner join co.contactType ct " +
                                                  " where co.coValid<>0 and ct.ctParent<>0 and upper(co.coCompanyName)=upper(?) ";

/// <summary>
/// Returns contacts whose coCoID equals the given parent contact ID.
/// </summary>
internal const string sqlGetValidChildContacts = "from Contact " +
                                                 " where coValid<>0 and coCoID=? ";

/// <summary>
/// A contact qualifies if either its work or home email is neither null nor empty. For example, a
/// contact with coEmail '' and coHomeEmail set is still returned.
/// </summary>
internal const string sqlGetValidEmailContacts = "select co from Contact co " +
                                                 " inner join co.contactType ct " +
                                                 " where co.coValid<>0 and ((coEmail is not null and coEmail<>'') or (coHomeEmail is not null and coHomeEmail<>''))" +
                                                 " order by co.coFirstName, co.coLastName, coCompanyName ";

/// <summary>
/// The ? is compared with the contact association, so callers bind a Contact entity rather than an
/// ID. The same holds for the other "rel." queries below.
/// </summary>
internal const string sqlGetValidContactToProcesses = "select pr from ProcessContact rel " +
                                                      " inner join rel.process pr " +
                                                      " where pr.prValid<>0 and rel.pcValid<>0 and rel.contact=? ";

/// <summary>
/// Binds two entities, the process first and then the contact.
/// </summary>
internal const string sqlGetValidContactToProcess = "from ProcessContact rel " +
                                                    " where rel.pcValid<>0 and rel.process=? and rel.contact=?";

/// <summary>
/// Returns processes where the given contact ID is a valid worker, found through the
/// ProcessToWorker subquery.
/// </summary>
internal const string sqlGetValidContactToWorkers = "select pr from Process pr " +
                                                    " where pr.prValid<>0 and pr.prID in ( " +
                                                    "  select pw.pwPrID from ProcessToWorker pw " +
                                                    "   where pw.pwValid<>0 and pw.pwCoID=? " +
                                                    " )";

/// <summary>
/// Unlike the entity-bound relation queries, this one binds IDs: the process ID first, then the
/// contact ID.
/// </summary>
internal const string sqlGetValidContactToWorker = "from ProcessToWorker rel " +
                                                   " where rel.pwValid<>0 and rel.pwPrID=? and rel.pwCoID=?";

/// <summary>
/// Binds a Contact entity and returns the valid categories it is linked to.
/// </summary>
internal const string sqlGetValidContactToCategories = "select cat from CategoryContact rel " +
                                                       " inner join rel.category cat " +
                                                       " where cat.catValid<>0 and rel.ccValid<>0 and rel.contact=? ";

/// <summary>
/// Binds the category entity first, then the contact entity.
/// </summary>
internal const string sqlGetValidContactToCategory = "from CategoryContact rel " +
                                                     " where rel.ccValid<>0 and rel.category=? and rel.contact=?";

/// <summary>
/// Binds a Contact entity and returns its valid linked workflows.
/// </summary>
internal const string sqlGetValidContactToWorkflows = "select wf from WorkflowContact rel " +
                                                      " inner join rel.workflow wf " +
                                                      " where wf.wfValid<>0 and rel.wcValid<>0 and rel.contact=? ";

/// <summary>
/// Binds the workflow entity first, then the contact entity.
/// </summary>
internal const string sqlGetValidContactToWorkflow = "from WorkflowContact rel " +
                                                     " where rel.wcValid<>0 and rel.workflow=? and rel.contact=?";

/// <summary>
/// Binds a Contact entity. Results are sorted by start time, latest appointment first.
/// </summary>
internal const string sqlGetValidContactToAppoints = "select ap from AppointmentContact rel " +
                                                     " inner join rel.appointment ap " +
                                                     " where ap.apValid<>0 and rel.acValid<>0 and rel.contact=? " +
                                                     " order by ap.apStartTime desc";

/// <summary>
/// Binds the appointment entity first, then the contact entity.
/// </summary>
internal const string sqlGetValidContactToAppoint = "from AppointmentContact rel " +
                                                    " where rel.acValid<>0 and rel.appointment=? and rel.contact=?";

/// <summary>
/// Returns appointments where the given contact ID is a valid participant.
/// </summary>
internal const string sqlGetValidContactToParticipants = "select ap from Appointment ap " +
                                                         " where ap.apValid<>0 and ap.apID in ( " +
                                                         "  select aw.awApID from AppointmentToWorker aw " +
                                                         "   where aw.awValid<>0 and aw.awCoID=? " +
                                                         " )";

/// <summary>
/// Binds IDs: the appointment ID first, then the contact ID.
/// </summary>
internal const string sqlGetValidContactToParticipant = "from AppointmentToWorker rel " +
                                                        " where rel.awValid<>0 and rel.awApID=? and rel.awCoID=?";

/// <summary>
/// The caller completes the trailing "in " with a parenthesised list of contact IDs.
/// </summary>
internal const string sqlGetValidContactsToGroups = "from ContactToGroup where cgValid<>0 and cgCoID in ";

/// <summary>
/// Returns the group IDs linked to one contact.
/// </summary>
internal const string sqlGetValidContactGroups = " select cg.cgGrID from ContactToGroup cg " +
                                                 " where cg.cgValid<>0 and cg.cgCoID=? ";

/// <summary>
/// The first ? is the contact ID and the second is the group ID.
/// </summary>
internal const string sqlGetContactToGroup = " from ContactToGroup " +
                                             " where cgValid<>0 and cgCoID=? and cgGrID=? ";

/// <summary>
/// Takes no parameters. It selects contacts with the fixed values coCcID 5 and coCtID 1 or 2, so it
/// may return more than one row.
/// </summary>
internal const string sqlGetOwnCompanyContact = "from Contact " +
                                                " where coValid<>0 and coCcID=5 and (coCtID=1 or coCtID=2) ";

/// <summary>
/// The first ? is the external type and the second is the external ID.
/// </summary>
internal const string sqlGetValidContactByExtID = "from Contact " +
                                                  " where coValid<>0 and coExtType=? and coExtID=? ";

/// <summary>
/// Takes five positional values in this order: type ID, category ID, parent contact ID, first name,
/// last name. The name match is exact and case-sensitive at the query level.
/// </summary>
internal const string sqlGetValidContactForUser = "from Contact " +
                                                  " where coValid<>0 and coCtID=? and coCcID=? and coCoID=? and coFirstName=? and coLastName=? ";

/// <summary>
/// Each of these counts returns how many valid links of one kind refer to the given contact ID.
/// </summary>
internal const string sqlCountValidCategoryContacts = " select count(*) from CategoryContact " +
                                                      " where ccValid<>0 and ccCoID=?";

internal const string sqlCountValidProcessContacts = " select count(*) from ProcessContact " +
                                                     " where pcValid<>0 and pcCoID=?";

internal const string sqlCountValidProcessWorkers = " select count(*) from ProcessToWorker " +
                                                    " where pwValid<>0 and pwCoID=?";

internal const string sqlCountValidWorkflowContacts = " select count(*) from WorkflowContact " +
                                                      " where wcValid<>0 and wcCoID=?";

/// <summary>
/// Leaves out documents that have an archive date, and sorts the rest by subject.
/// </summary>
internal const string sqlGetValidContactToDocs = "from Document " +
                                                 " where docValid<>0 and docArchived is null and docCoID=? " +
                                                 " order by docSubject";

/// <summary>
/// Returns the direct children of one custom-data row in ID order. It pairs with the document
/// queries that load only the parent rows.
/// </summary>
internal const string sqlGetValidCustomDataChildren = "from CustomData " +
                                                      " where cdValid<>0 and cdParentID=? " +
                                                      " order by cdID";

/// <summary>
/// Covers non-template documents flagged for quick archiving and not yet archived. They are sorted
/// by modified date, then added date, then subject, so the oldest come first.
/// </summary>
internal const string sqlGetQuickArchDocs = " select doc from Document doc " +
                                            " where doc.docValid<>0 and docTemplate=0 and doc.docQuickArch<>0 and doc.docArchived is null " +
                                            " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// Has the same filter as the previous query plus a cutoff: the ? takes the latest allowed modified
/// date. For example, binding now minus 30 days keeps documents untouched for at least 30 days.
/// </summary>
internal const string sqlGetQuickArchDocsDaysOld = " select doc from Document doc " +
                                                   " where doc.docValid<>0 and docTemplate=0 and doc.docQuickArch<>0 and doc.docArchived is null" +
                                                   " and doc.docModified<=? " +
                                                   " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// Like the quick-archive list, but without the quick-archive flag. It covers all valid,
/// non-template documents that are not yet archived.
/// </summary>
internal const string sqlGetValidArchDocs = " select doc from Document doc " +
                                            " where doc.docValid<>0 and doc.docTemplate=0 and doc.docArchived is null " +
                                            " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// The ? is the cutoff for the modified date, matching the quick-archive variant.
/// </summary>
internal const string sqlGetValidArchDocsDaysOld = " select doc from Document doc " +
                                                   " where doc.docValid<>0 and doc.docTemplate=0 and doc.docArchived is null" +
                                                   " and doc.docModified<=? " +
                                                   " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// The archive is reached through each document's association and no distinct is applied, so an
/// archive holding several valid documents appears once per document. Archive names are sorted in
/// descending order.
/// </summary>
internal const string sqlGetAllDocArchives = " select dar from Document doc " +
                                             " inner join doc.documentArchive dar " +
                                             " where doc.docValid<>0 " +
                                             " order by dar.darArchiveName desc ";

/// <summary>
/// Keeps only archives reached through documents that have a request date.
/// </summary>
internal const string sqlGetRequestedDocArchives = " select dar from Document doc " +
                                                   " inner join doc.documentArchive dar " +
                                                   " where doc.docValid<>0 and doc.docRequested is not null " +
                                                   " order by dar.darArchiveName desc ";

/// <summary>
/// Keeps only archives reached through documents that still have an archive date.
/// </summary>
internal const string sqlGetNotRestoredDocArchives = " select dar from Document doc " +
                                                     " inner join doc.documentArchive dar " +
                                                     " where doc.docValid<>0 and doc.docArchived is not null " +
                                                     " order by dar.darArchiveName desc ";

/// <summary>
/// The ? binds a document-archive entity, and all valid documents in it are returned.
/// </summary>
internal const string sqlGetDocsInArchiveAll = " select doc from Document doc " +
                                               " where doc.docValid<>0 and doc.documentArchive=? " +
                                               " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// Narrows the archive listing to documents with a request date.
/// </summary>
internal const string sqlGetDocsInArchiveRequested = " select doc from Document doc " +
                                                     " where doc.docValid<>0 and doc.docRequested is not null and doc.documentArchive=? " +
                                                     " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// Narrows the archive listing to documents that still carry an archive date.
/// </summary>
internal const string sqlGetDocsInArchiveNotRestored = " select doc from Document doc " +
                                                       " where doc.docValid<>0 and doc.docArchived is not null and doc.documentArchive=? " +
                                                       " order by doc.docModified, doc.docAdded, doc.docSubject ";

/// <summary>
/// The search texts use "like ?" with no wildcards of their own. Callers must put them in the bound
/// value; for example, "%invoice%" matches any description containing "invoice", while "invoice"
/// matches only an exact value.
/// </summary>
internal const string sqlSearchCustomData1 = " from CustomData where cdValid<>0 and cdDescr like ? ";

internal const string sqlSearchCustomData2 = " from CustomData where cdValid<>0 and cdValue like ? ";

internal const string sqlSearchDocumentTextOnly = " from Document where docValid<>0 and docSubject like ? ";

/// <summary>
/// Matches the document category column exactly, with no text part.
/// </summary>
internal const string sqlSearchDocumentCatOnly = " from Document where docValid<>0 and docDcID=? ";

/// <summary>
/// The first ? is the subject pattern and the second is the category ID.
/// </summary>
internal const string sqlSearchDocumentTextAndCat = " from Document where docValid<>0 and docSubject like ? and docDcID=? ";

internal const string sqlSearchNotes = " from Note where ntValid<>0 and ntText like ? ";

internal const string sqlSearchCategories = " from Category where catValid<>0 and catCategory like ? ";

internal const string sqlSearchProcesses = " from Process where prValid<>0 and prProcessDesc like ? ";

internal const string sqlSearchWorkflows = " from Workflow where wfValid<>0 and wfWorkflowDesc like ? ";

/// <summary>
/// The sixteen contact searches each test a single column. Callers wanting a match on any field
/// must run several of them and merge the results.
/// </summary>
internal const string sqlSearchContacts1 = " from Contact where coValid<>0 and coCompanyName like ? ";

internal const string sqlSearchContacts2 = " from Contact where coValid<>0 and coFirstName like ? ";

internal const string sqlSearchContacts3 = " from Contact where coValid<>0 and coLastName like ? ";

internal const string sqlSearchContacts4 = " from Contact where coValid<>0 and coJobTitle like ? ";

internal const string sqlSearchContacts5 = " from Contact where coValid<>0 and coAddress1 like ? ";

internal const string sqlSearchContacts6 = " from Contact where coValid<>0 and coAddress2 like ? ";

internal const string sqlSearchContacts7 = " from Contact where coValid<>0 and coCity like ? ";

internal const string sqlSearchContacts8 = " from Contact where coValid<>0 and coState like ? ";

internal const string sqlSearchContacts9 = " from Contact where coValid<>0 and coZIP like ? ";

internal const string sqlSearchContacts10 = " from Contact where coValid<>0 and coPhone like ? ";

internal const string sqlSearchContacts11 = " from Contact where coValid<>0 and coFax like ? ";

internal const string sqlSearchContacts12 = " from Contact where coValid<>0 and coMobile like ? ";

internal const string sqlSearchContacts13 = " from Contact where coValid<>0 and coEmail like ? ";

internal const string sqlSearchContacts14 = " from Contact where coValid<>0 and coHomePhone like ? ";

internal const string sqlSearchContacts15 = " from Contact where coValid<>0 and coHomeFax like ? ";

internal const string sqlSearchContacts16 = " from Contact where coValid<>0 and coHomeEmail like ? ";

internal const string sqlSearchAppoints1 = " from Appointment where apValid<>0 and apSubject like ? ";

internal const string sqlSearchAppoints2 = " from Appointment where apValid<>0 and apLocation like ? ";

internal const string sqlSearchMessages = " from UserMessage " +
                                          " where msgValid<>0 and msgText like ? and msgSent>=? and msgSent<=? " +
                                          "   and ((msgUsID in (@alUsID) and msgSentBy=@loggedUsID) or (msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) " +
                                          "   and msgType in (@alMsgTypes) order by msgSent";

/// <summary>
/// The ? is the document category ID. Only bookmarked valid documents are kept.
/// </summary>
internal const string sqlSearchMarkedAllDocsWithCat = " from Document doc where doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=? ";

internal const string sqlSearchMarkedAllDocsWithoutCat = " from Document doc where doc.docValid<>0 and doc.docBookmark<>0 ";

/// <summary>
/// A document linked to several processes would otherwise appear once per link, so distinct
/// collapses those duplicates.
/// </summary>
internal const string sqlSearchMarkedProcessDocsWithCat = " select distinct doc from ProcessDocument pd " +
                                                          " inner join pd.document doc " +
                                                          " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=? ";

internal const string sqlSearchMarkedProcessDocsWithoutCat = " select distinct doc from ProcessDocument pd " +
                                                             " inner join pd.document doc " +
                                                             " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 ";

/// <summary>
/// Adds a subquery limiting results to documents of valid processes whose status state is 1, 2 or
/// 4.
/// </summary>
internal const string sqlSearchMarkedActiveProcessDocsWithCat = " select distinct doc from ProcessDocument pd " +
                                                                " inner join pd.document doc " +
                                                                " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=? " +
                                                                "    and pd.process in (select pr from Process pr where pr.prValid<>0 and pr.status.psState in (1,2,4))";

internal const string sqlSearchMarkedActiveProcessDocsWithoutCat = " select distinct doc from ProcessDocument pd " +
                                                                   " inner join pd.document doc " +
                                                                   " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 " +
                                                                   "    and pd.process in (select pr from Process pr where pr.prValid<>0 and pr.status.psState in (1,2,4))";

/// <summary>
/// Returns only top-level processes, meaning those with no root.
/// </summary>
internal const string sqlGetReportProcesses = " from Process " +
                                              " where prValid<>0 and prRootID is null";

/// <summary>
/// Keeps finished processes that are either top-level or direct children of their root, since a
/// first-level step has its root equal to its parent.
/// </summary>
internal const string sqlGetReportFinishedProcesses = " from Process " +
                                                      " where prValid<>0 and (prRootID is null or prRootID=prParentID)" +
                                                      " and prFinishedOn is not null";

/// <summary>
/// Returns the finished direct steps of one parent, in no guaranteed order.
/// </summary>
internal const string sqlGetReportFinishedSteps = " from Process " +
                                                  " where prValid<>0 and prParentID=?" +
                                                  " and prFinishedOn is not null";

/// <summary>
/// The first ? is the parent and the second is the current step number. Open steps after it come
/// back in step order.
/// </summary>
internal const string sqlGetReportUpcomingSteps = " from Process " +
                                                  " where prValid<>0 and prParentID=?" +
                                                  " and prStepNo>? and prFinishedOn is null order by prStepNo";

internal const string sqlGetReportProcessSteps = " from Process " +
                                                 " where prValid<>0 and prParentID=?";

/// <summary>
/// Returns the category IDs linked to one entry form.
/// </summary>
internal const string sqlGetValidEntryFormCategories = " select efc.efcCatID from EntryFormToCategory efc " +
                                                       " where efc.efcValid<>0 and efc.efcEntryForm=?";

/// <summary>
/// Returns the entry forms linked to one category ID.
/// </summary>
internal const string sqlGetValidCategoryEntryForms = " select efc.efcEntryForm from EntryFormToCategory efc " +
                                                      " where efc.efcValid<>0 and efc.efcCatID=?";

/// <summary>
/// The first ? is the entry form and the second is the category ID.
/// </summary>
internal const string sqlGetValidEntryFormToCategory = " from EntryFormToCategory efc " +
                                                       " where efc.efcValid<>0 and efc.efcEntryForm=? and efc.efcCatID=?";

/// <summary>
/// Both the import and export queries read the same link table. Import queries require itcImport to
/// be nonzero, and the export queries below require itcExport instead.
/// </summary>
internal const string sqlGetValidImportTypeCategories = " select itc.itcCatID from ImportTypeToCategory itc " +
                                                        " where itc.itcValid<>0 and itc.itcImport<>0 and itc.itcImportType=?";

internal const string sqlGetValidCategoryImportTypes = " select itc.itcImportType from ImportTypeToCategory itc " +
                                                       " where itc.itcValid<>0 and itc.itcImport<>0 and itc.itcCatID=?";

internal const string sqlGetValidImportTypeToCategory = " from ImportTypeToCategory itc " +
                                                        " where itc.itcValid<>0 and itc.itcImport<>0 and itc.itcImportType=? and itc.itcCatID=?";

/// <summary>
/// Even for exports, the type is matched against the itcImportType column, because that column
/// holds the type for both directions.
/// </summary>
internal const string sqlGetValidExportTypeCategories = " select itc.itcCatID from ImportTypeToCategory itc " +
                                                        " where itc.itcValid<>0 and itc.itcExport<>0 and itc.itcImportType=?";

internal const string sqlGetValidCategoryExportTypes = " select itc.itcImportType from ImportTypeToCategory itc " +
                                                       " where itc.itcValid<>0 and itc.itcExport<>0 and itc.itcCatID=?";

internal const string sqlGetValidExportTypeToCategory = " from ImportTypeToCategory itc " +
                                                        " where itc.itcValid<>0 and itc.itcExport<>0 and itc.itcImportType=? and itc.itcCatID=?";

/// <summary>
/// The ? is the category ID. The caller appends a parenthesised list of import types after "in ".
/// </summary>
internal const string sqlGetValidCategorySavedImports = " from ImportDataSettings " +
                                                        " where idsValid<>0 and idsCatID=? and idsImportType in ";

/// <summary>
/// The ? is the category ID. The caller appends a parenthesised list of export types after "in ".
/// </summary>
internal const string sqlGetValidCategorySavedExports = " from ExportDataSettings " +
                                                        " where edsValid<>0 and edsCatID=? and edsExportType in ";

/// <summary>
/// The first ? is the user ID. The next two usually receive the same moment, so that a message
/// counts when that moment falls inside its validity window and it has not been accepted yet.
/// </summary>
internal const string sqlCheckForActiveUserMessages = "select count(*) from UserMessage " +
                                                      " where msgValid<>0 and msgUsID=? and msgValidFrom<=? and msgValidTo>=? and msgAccepted is null ";

/// <summary>
/// Returns the rows that the count above tallies, oldest sent first.
/// </summary>
internal const string sqlGetActiveUserMessages = " from UserMessage " +
                                                 " where msgValid<>0 and msgUsID=? and msgValidFrom<=? and msgValidTo>=? and msgAccepted is null " +
                                                 " order by msgSent ";

/// <summary>
/// The first ? is the message type and the second is the first parameter ID.
/// </summary>
internal const string sqlGetValidMessagesOfType1 = " from UserMessage " +
                                                   " where msgValid<>0 and msgType=? and msgPar1ID=? ";

internal const string sqlGetValidMessagesOfType2 = " from UserMessage " +
                                                   " where msgValid<>0 and msgType=? and msgPar1ID=? and msgPar2ID=? ";

/// <summary>
/// Before execution, %list must be replaced with a comma-separated list of types. The positional ?
/// marker remains for the parameter ID.
/// </summary>
internal const string sqlGetValidMessagesOfTypes1 = " from UserMessage " +
                                                    " where msgValid<>0 and msgType in (%list) and msgPar1ID=? ";

internal const string sqlGetValidMessagesOfTypes2 = " from UserMessage " +
                                                    " where msgValid<>0 and msgType in (%list) and msgPar1ID=? and msgPar2ID=? ";

/// <summary>
/// Returns each distinct sent timestamp for one recipient, with no ordering guarantee.
/// </summary>
internal const string sqlGetDistinctMessageDatesForUser = " select distinct msg.msgSent from UserMessage msg " +
                                                          " where msg.msgValid<>0 and msg.msgUsID=? ";

/// <summary>
/// The @ tokens must be filled in the text first. The single ? is the earliest sent time, and
/// results are ordered newest first.
/// </summary>
internal const string sqlGetDistinctMessageDatesForUsers = " select distinct msg.msgSent from UserMessage msg " +
                                                           " where msg.msgValid<>0 " +
                                                           "   and ((msg.msgUsID in (@alUsID) and msgSentBy=@loggedUsID) or (msg.msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) " +
                                                           "   and msg.msgSent>=? order by msg.msgSent desc ";

/// <summary>
/// This is the reverse of the active check: it keeps messages whose whole validity window lies
/// inside the bound range, with the range start first and the range end second.
/// </summary>
internal const string sqlGetValidUserMessagesForDateRange = " from UserMessage " +
                                                            " where msgValid<>0 and msgUsID=? and msgValidFrom>=? and msgValidTo<=? ";

internal const string sqlGetValidMessagesForDateUsersAndTypes = " from UserMessage " +
                                                                " where msgValid<>0 and msgSent>=? and msgSent<=? " +
                                                                "   and ((msgUsID in (@alUsID) and msgSentBy=@loggedUsID) or (msgSentBy in (@alUsID) and msgUsID=@loggedUsID)) " +
                                                                "   and msgType in (@alMsgTypes) order by msgSent";

internal const string sqlGetValidMessagesForDateUserAndTypes = " from UserMessage " +
                                                               " where msgValid<>0 and msgSent>=? and msgSent<=? " +
                                                               "   and ((msgUsID=@usID and msgSentBy=@loggedUsID) or (msgSentBy=@usID and msgUsID=@loggedUsID)) " +
                                                               "   and msgType in (@alMsgTypes) order by msgSent";

/// <summary>
/// Both ? markers take the same cutoff time, so that a host row counts if it was added or modified
/// since then.
/// </summary>
internal const string sqlGetActiveUsers = "select uh.uhUsID from UserHost uh " +
                                          " where uh.uhValid<>0 and (uh.uhAdded>=? or uh.uhModified>=?) ";

/// <summary>
/// Returns the newest host address first, so callers that take the first row get the latest one.
/// </summary>
internal const string sqlGetValidHostByName = "select uh.uhIP from UserHost uh " +
                                              " where uh.uhValid<>0 and uh.uhUsID=? " +
                                              " order by uh.uhAdded desc";

internal const string sqlGetHistoryUserMessages = " from UserMessage " +
                                                  " where msgValid<>0 and msgSent>=? " +
                                                  "   and ((msgUsID=@usID and msgSentBy=@loggedUsID) " +
                                                  "         or (msgSentBy=@usID and msgUsID=@loggedUsID and msgAccepted is not null)) " +
                                                  "   and msgType=0 " +
                                                  " order by msgSent desc ";

/// <summary>
/// Returns all type-0 messages of one conversation in sending order.
/// </summary>
internal const string sqlGetConversationMessages = " from UserMessage " +
                                                   " where msgValid<>0 and msgConvID=? and msgType=0 " +
                                                   " order by msgSent ";

/// <summary>
/// This is an overlap test: the first ? is the range start and the second the range end. For a
/// 9:00–10:00 range, an 8:30–9:00 appointment is kept because its end is at or after 9:00, while
/// one starting at 10:00 is not. Appointments with a non-null apArID are always kept.
/// </summary>
internal const string sqlGetValidAppointsInDateRange = " from Appointment " +
                                                       " where apValid<>0 and ((apEndTime>=? and apStartTime<?) or apArID is not null) " +
                                                       " order by apStartTime, apSubject ";

internal const string sqlGetValidAppointsCount = "select count(*) from Appointment ap " +
                                                 " where ap.apValid<>0 ";

/// <summary>
/// Has no validity filter, so it reads the reminder time even for an appointment whose apValid is
/// zero.
/// </summary>
internal const string sqlGetAppointReminderTime = " select ap.apReminderTime from Appointment ap " +
                                                  " where ap.apID=? ";

/// <summary>
/// Returns the participant contact IDs for one appointment.
/// </summary>
internal const string sqlGetValidAppointWorkers = " select aw.awCoID from AppointmentToWorker aw " +
                                                  " where aw.awValid<>0 and aw.awApID=? ";

/// <summary>
/// The caller completes the trailing "in " with a parenthesised list of appointment IDs.
/// </summary>
internal const string sqlGetValidAppointsToWorkers = "from AppointmentToWorker where awValid<>0 and awApID in ";

/// <summary>
/// The first ? is the appointment ID and the second is the contact ID.
/// </summary>
internal const string sqlGetAppointToWorker = " from AppointmentToWorker " +
                                              " where awValid<>0 and awApID=? and awCoID=? ";

/// <summary>
/// The first ? is the external type and the second is the external ID.
/// </summary>
internal const string sqlGetValidAppointByExtID = "from Appointment " +
                                                  " where apValid<>0 and apExtType=? and apExtID=? ";

/// <summary>
/// Returns the appointments attached to one process ID, sorted by start time.
/// </summary>
internal const string sqlGetValidAppointsForProcess = " from Appointment " +
                                                      " where apValid<>0 and apPrID=? " +
                                                      " order by apStartTime ";
}
}
