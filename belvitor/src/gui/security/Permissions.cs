/*
 * Decides what the logged-in user may do and see. The user's own rights bitmask is OR-ed with the
 * masks of their groups, and this is fetched from CacheDAO again on every check. Bit tests in
 * HasPermission feed the per-area Control, Edit, Sens and View helpers, and the record-level
 * checks build on those. A record is visible only when it passes both a private/sensitive test and
 * a group test. Both tests read fields by name, joining a type prefix such as "pr" or "cat" to a
 * suffix such as "Valid" through TableUtils.GetPropValue. The class keeps no state of its own;
 * every answer depends on Globals.loggedUserID and on what the cache returns at call time.
 */
namespace belvitor.gui.security
{
    using belvitor.db.dao;
    using belvitor.db.model;
    using belvitor.gui.main;
    using belvitor.gui.tools;
    using System;
    using System.Collections;

    internal class Permissions
    {
        /// <summary>
        /// Guard for actions that need a right. It returns normally when the check passes and
        /// otherwise throws a plain Exception whose message is the localized "accessDenied"
        /// resource.
        /// </summary>
        internal static void CheckPermission(PermissionTypes permToCheck)
        {
            if (!HasPermission(permToCheck))
            {
                throw new Exception(LangUtils.GetResString("accessDenied"));
            }
        }

        /// <summary>
        /// A bit granted by any single group is enough, and no group can take away a bit the user
        /// already has. Example: own mask 0b0001 with group masks 0b0100 and 0b0110 gives 0b0111.
        /// </summary>
        internal static long GetLoggedUserRights()
        {
            long userRights = CacheDAO.GetUserRights(new long?(Globals.loggedUserID));
            ArrayList alGroup = CacheDAO.GetUserGroups(Globals.loggedUserID);
            foreach (Group g in alGroup)
            {
                userRights |= g.grPermissions;
            }
            return userRights;
        }

        /// <summary>
        /// Every bit of permToCheck must be present, not just one. With rights 0b0101, a flag of
        /// 0b0110 fails because 0b0101 &amp; 0b0110 = 0b0100. Each call rebuilds the mask through
        /// GetLoggedUserRights.
        /// </summary>
        internal static bool HasPermission(PermissionTypes permToCheck)
        {
            long userRights = GetLoggedUserRights();
            return ((userRights & ((long) permToCheck)) == ((long) permToCheck));
        }

        /// <summary>
        /// The private/sensitive test runs first and short-circuits, so the group lookup is skipped
        /// for records it already refuses.
        /// </summary>
        internal static bool IsAccessibleData(object data, belvitor.gui.main.ObjTypes parentType)
        {
            if (!IsAccessiblePrivSensData(data, parentType))
            {
                return false;
            }
            return (IsAccessibleGroupData(data) ? true : false);
        }

        /// <summary>
        /// The model must expose &lt;prefix&gt;Valid and &lt;prefix&gt;GrID properties. An invalid
        /// record gives false, and so does a null group list. An empty list means no group
        /// restriction, so the record is open to everyone. Otherwise the user must belong to at
        /// least one listed group.
        /// </summary>
        internal static bool IsAccessibleGroupData(object data, string sPrefix)
        {
            if (data == null)
            {
                return false;
            }
            if ((bool) TableUtils.GetPropValue(data, sPrefix + "Valid"))
            {
                ArrayList alGroupID = (ArrayList) TableUtils.GetPropValue(data, sPrefix + "GrID");
                if (alGroupID == null)
                {
                    return false;
                }
                if (alGroupID.Count == 0)
                {
                    return true;
                }
                return IsAccessibleGroups(alGroupID);
            }
            return false;
        }

        /// <summary>
        /// Only Process, Workflow and Category carry a group restriction. Contact, Document, Note,
        /// CustomData and Appointment pass unconditionally. Any other type is refused, as null is,
        /// so a new model type needs a branch here or it will be hidden.
        /// </summary>
        internal static bool IsAccessibleGroupData(object data)
        {
            if (data == null)
            {
                return false;
            }
            if (data is belvitor.db.model.Process)
            {
                return IsAccessibleGroupData(data, "pr");
            }
            if (data is belvitor.db.model.Workflow)
            {
                return IsAccessibleGroupData(data, "wf");
            }
            if (data is belvitor.db.model.Category)
            {
                return IsAccessibleGroupData(data, "cat");
            }
            return ((data is belvitor.db.model.Contact) || (data is belvitor.db.model.Document) || (data is belvitor.db.model.Note) || (data is belvitor.db.model.CustomData) || (data is belvitor.db.model.Appointment));
        }

        /// <summary>
        /// Stops at the first of the logged user's groups whose grID appears in the list. A user
        /// with no groups, or with no overlap, gets false. Matching uses ArrayList.Contains, so
        /// list entries must equal grID under Equals, including the same boxed type.
        /// </summary>
        internal static bool IsAccessibleGroups(ArrayList alGroupID)
        {
            bool accGroup = false;
            ArrayList alGroup = CacheDAO.GetUserGroups(Globals.loggedUserID);
            foreach (Group g in alGroup)
            {
                if (alGroupID.Contains(g.grID))
                {
                    accGroup = true;
                    return accGroup;
                }
            }
            return accGroup;
        }

        /// <summary>
        /// Maps the model type to its field prefix and to the ObjTypes that picks the permission.
        /// Process, Workflow, Contact and Category fix their own type. Document uses parentType and
        /// falls back to DOC_TEMPLATE when parentType is UNKNOWN. CustomData, Note and Appointment
        /// take parentType as given, so passing UNKNOWN leaves only the record's creator able to
        /// see them.
        /// </summary>
        internal static bool IsAccessiblePrivSensData(object data, belvitor.gui.main.ObjTypes parentType)
        {
            if (data == null)
            {
                return false;
            }
            if (data is belvitor.db.model.Process)
            {
                return IsAccessiblePrivSensData(data, "pr", belvitor.gui.main.ObjTypes.PROCESS);
            }
            if (data is belvitor.db.model.Workflow)
            {
                return IsAccessiblePrivSensData(data, "wf", belvitor.gui.main.ObjTypes.WORKFLOW);
            }
            if (data is belvitor.db.model.Contact)
            {
                return IsAccessiblePrivSensData(data, "co", belvitor.gui.main.ObjTypes.CONTACT);
            }
            if (data is belvitor.db.model.Category)
            {
                return IsAccessiblePrivSensData(data, "cat", belvitor.gui.main.ObjTypes.CATEGORY);
            }
            if (data is belvitor.db.model.Document)
            {
                if (parentType != belvitor.gui.main.ObjTypes.UNKNOWN)
                {
                    return IsAccessiblePrivSensData(data, "doc", parentType);
                }
                return IsAccessiblePrivSensData(data, "doc", belvitor.gui.main.ObjTypes.DOC_TEMPLATE);
            }
            if (data is belvitor.db.model.CustomData)
            {
                return IsAccessiblePrivSensData(data, "cd", parentType);
            }
            if (data is belvitor.db.model.Note)
            {
                return IsAccessiblePrivSensData(data, "nt", parentType);
            }
            return ((data is belvitor.db.model.Appointment) && IsAccessiblePrivSensData(data, "ap", parentType));
        }

        /// <summary>
        /// Rules apply in this order. An invalid record is refused to everyone. A valid record
        /// added by the logged user is shown even if private or sensitive. A private record is
        /// refused to everyone else. A sensitive record needs the area's VIEW_SENS_DATA right, and
        /// any other record needs the broader IsView* check. An objType matching no branch ends in
        /// false.
        /// </summary>
        internal static bool IsAccessiblePrivSensData(object data, string sPrefix, belvitor.gui.main.ObjTypes objType)
        {
            if (data == null)
            {
                return false;
            }
            if ((bool) TableUtils.GetPropValue(data, sPrefix + "Valid"))
            {
                // AddedBy may be null; the creator rule is then skipped and the record is judged
                // only by its flags.
                long? oAddedBy = (long?) TableUtils.GetPropValue(data, sPrefix + "AddedBy");
                if (((oAddedBy != null) && (oAddedBy.HasValue && (oAddedBy.GetValueOrDefault() == Globals.loggedUserID))) && oAddedBy.HasValue)
                {
                    return true;
                }
                if ((bool) TableUtils.GetPropValue(data, sPrefix + "Private"))
                {
                    return false;
                }
                // This branch asks only the VIEW_SENS_DATA helpers, unlike the view branch, which
                // also accepts edit and control rights. Example: a sensitive contact judged as
                // CONTACTS, for a user holding only CONTACT_VIEW, is refused here, though a
                // non-sensitive contact would be shown.
                if ((bool) TableUtils.GetPropValue(data, sPrefix + "SensData"))
                {
                    // Singular and plural ObjTypes are treated alike here, so a single item and a
                    // list of the same kind reach the same decision.
                    if (((objType == belvitor.gui.main.ObjTypes.PROCESS) || (objType == belvitor.gui.main.ObjTypes.PROCESSES)) && IsSensProcessUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.WORKFLOW) || (objType == belvitor.gui.main.ObjTypes.WORKFLOWS)) && IsSensWorkflowUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.CONTACT) || (objType == belvitor.gui.main.ObjTypes.CONTACTS)) && IsSensContactUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATE) || (objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATES)) && IsSensTemplateUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.CATEGORY) || (objType == belvitor.gui.main.ObjTypes.CATEGORIES)) && IsSensCategoryUser())
                    {
                        return true;
                    }
                    // Appointments have no permissions of their own and borrow the contact ones,
                    // both here and in the view branch below.
                    if (((objType == belvitor.gui.main.ObjTypes.APPOINTMENT) || (objType == belvitor.gui.main.ObjTypes.APPOINTMENTS)) && IsSensContactUser())
                    {
                        return true;
                    }
                }
                else
                {
                    if (((objType == belvitor.gui.main.ObjTypes.PROCESS) || (objType == belvitor.gui.main.ObjTypes.PROCESSES)) && IsViewProcessUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.WORKFLOW) || (objType == belvitor.gui.main.ObjTypes.WORKFLOWS)) && IsViewWorkflowUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.CONTACT) || (objType == belvitor.gui.main.ObjTypes.CONTACTS)) && IsViewContactUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATE) || (objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATES)) && IsViewTemplateUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.CATEGORY) || (objType == belvitor.gui.main.ObjTypes.CATEGORIES)) && IsViewCategoryUser())
                    {
                        return true;
                    }
                    if (((objType == belvitor.gui.main.ObjTypes.APPOINTMENT) || (objType == belvitor.gui.main.ObjTypes.APPOINTMENTS)) && IsViewContactUser())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each control helper tests one CONTROL flag through HasPermission. The IsView* helpers
        /// below also count a control right as enough to view.
        /// </summary>
        internal static bool IsControlArchivationUser()
        {
            return HasPermission(PermissionTypes.ARCHIVATION_CONTROL);
        }

        internal static bool IsControlCategoryUser()
        {
            return HasPermission(PermissionTypes.CATEGORY_CONTROL);
        }

        internal static bool IsControlContactUser()
        {
            return HasPermission(PermissionTypes.CONTACT_CONTROL);
        }

        internal static bool IsControlPermissionsUser()
        {
            return HasPermission(PermissionTypes.PERMISSIONS_CONTROL);
        }

        internal static bool IsControlProcessUser()
        {
            return HasPermission(PermissionTypes.PROCESS_CONTROL);
        }

        internal static bool IsControlTemplateUser()
        {
            return HasPermission(PermissionTypes.TEMPLATE_CONTROL);
        }

        internal static bool IsControlWorkflowUser()
        {
            return HasPermission(PermissionTypes.WORKFLOW_CONTROL);
        }

        /// <summary>
        /// Edit check by object type. DOCUMENT is editable for every user with no permission
        /// lookup, appointments use contact edit rights, and any type not listed returns false.
        /// </summary>
        internal static bool IsEditableData(belvitor.gui.main.ObjTypes objType)
        {
            if (((objType == belvitor.gui.main.ObjTypes.PROCESS) || (objType == belvitor.gui.main.ObjTypes.PROCESSES)) && IsEditProcessUser())
            {
                return true;
            }
            if (((objType == belvitor.gui.main.ObjTypes.WORKFLOW) || (objType == belvitor.gui.main.ObjTypes.WORKFLOWS)) && IsEditWorkflowUser())
            {
                return true;
            }
            if (((objType == belvitor.gui.main.ObjTypes.CONTACT) || (objType == belvitor.gui.main.ObjTypes.CONTACTS)) && IsEditContactUser())
            {
                return true;
            }
            if (((objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATE) || (objType == belvitor.gui.main.ObjTypes.DOC_TEMPLATES)) && IsEditTemplateUser())
            {
                return true;
            }
            if (((objType == belvitor.gui.main.ObjTypes.CATEGORY) || (objType == belvitor.gui.main.ObjTypes.CATEGORIES)) && IsEditCategoryUser())
            {
                return true;
            }
            if (objType == belvitor.gui.main.ObjTypes.DOCUMENT)
            {
                return true;
            }
            return ((((objType == belvitor.gui.main.ObjTypes.APPOINTMENT) || (objType == belvitor.gui.main.ObjTypes.APPOINTMENTS)) && IsEditContactUser()) ? true : false);
        }

        /// <summary>
        /// Each edit helper tests a single EDIT_DATA flag; IsEditableData is the per-type entry
        /// point that chooses among them.
        /// </summary>
        internal static bool IsEditCategoryUser()
        {
            return HasPermission(PermissionTypes.CATEGORY_EDIT_DATA);
        }

        internal static bool IsEditContactUser()
        {
            return HasPermission(PermissionTypes.CONTACT_EDIT_DATA);
        }

        internal static bool IsEditProcessUser()
        {
            return HasPermission(PermissionTypes.PROCESS_EDIT_DATA);
        }

        internal static bool IsEditTemplateUser()
        {
            return HasPermission(PermissionTypes.TEMPLATE_EDIT_DATA);
        }

        internal static bool IsEditWorkflowUser()
        {
            return HasPermission(PermissionTypes.WORKFLOW_EDIT_DATA);
        }

        /// <summary>
        /// True only when an ID is given and equals the logged user's ID; a null ID is never
        /// treated as the user's own.
        /// </summary>
        internal static bool IsPrivateUser(long? lUserID)
        {
            if (lUserID != null)
            {
                long? nullable = lUserID;
                long valueOrDefault = Globals.loggedUserID;
                return ((((nullable.GetValueOrDefault() == valueOrDefault) && nullable.HasValue) ? 1 : 0) != 0);
            }
            return false;
        }

        /// <summary>
        /// These helpers test only the VIEW_SENS_DATA flag, and the sensitive branch of
        /// IsAccessiblePrivSensData relies on them alone.
        /// </summary>
        internal static bool IsSensCategoryUser()
        {
            return HasPermission(PermissionTypes.CATEGORY_VIEW_SENS_DATA);
        }

        internal static bool IsSensContactUser()
        {
            return HasPermission(PermissionTypes.CONTACT_VIEW_SENS_DATA);
        }

        internal static bool IsSensProcessUser()
        {
            return HasPermission(PermissionTypes.PROCESS_VIEW_SENS_DATA);
        }

        internal static bool IsSensTemplateUser()
        {
            return HasPermission(PermissionTypes.TEMPLATE_VIEW_SENS_DATA);
        }

        internal static bool IsSensWorkflowUser()
        {
            return HasPermission(PermissionTypes.WORKFLOW_VIEW_SENS_DATA);
        }

        /// <summary>
        /// Any one of four rights grants viewing: plain view, sensitive view, edit or control. Each
        /// HasPermission call rebuilds the mask, so a user holding none of them causes four rights
        /// lookups.
        /// </summary>
        internal static bool IsViewCategoryUser()
        {
            if (((!HasPermission(PermissionTypes.CATEGORY_VIEW) && !HasPermission(PermissionTypes.CATEGORY_VIEW_SENS_DATA)) && !HasPermission(PermissionTypes.CATEGORY_EDIT_DATA)) && !HasPermission(PermissionTypes.CATEGORY_CONTROL))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same four-way rule for contacts; appointment visibility also goes through this helper.
        /// </summary>
        internal static bool IsViewContactUser()
        {
            if (((!HasPermission(PermissionTypes.CONTACT_VIEW) && !HasPermission(PermissionTypes.CONTACT_VIEW_SENS_DATA)) && !HasPermission(PermissionTypes.CONTACT_EDIT_DATA)) && !HasPermission(PermissionTypes.CONTACT_CONTROL))
            {
                return false;
            }
            return true;
        }

        internal static bool IsViewProcessUser()
        {
            if (((!HasPermission(PermissionTypes.PROCESS_VIEW) && !HasPermission(PermissionTypes.PROCESS_VIEW_SENS_DATA)) && !HasPermission(PermissionTypes.PROCESS_EDIT_DATA)) && !HasPermission(PermissionTypes.PROCESS_CONTROL))
            {
                return false;
            }
            return true;
        }

        internal static bool IsViewTemplateUser()
        {
            if (((!HasPermission(PermissionTypes.TEMPLATE_VIEW) && !HasPermission(PermissionTypes.TEMPLATE_VIEW_SENS_DATA)) && !HasPermission(PermissionTypes.TEMPLATE_EDIT_DATA)) && !HasPermission(PermissionTypes.TEMPLATE_CONTROL))
            {
                return false;
            }
            return true;
        }

        internal static bool IsViewWorkflowUser()
        {
            if (((!HasPermission(PermissionTypes.WORKFLOW_VIEW) && !HasPermission(PermissionTypes.WORKFLOW_VIEW_SENS_DATA)) && !HasPermission(PermissionTypes.WORKFLOW_EDIT_DATA)) && !HasPermission(PermissionTypes.WORKFLOW_CONTROL))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a new list holding only the items that pass the group test, in their original
        /// order, and leaves the input list unchanged. The prefix must match the items' model, for
        /// example "pr" for processes.
        /// </summary>
        internal static ArrayList FilterByGroupData(ArrayList alOrigData, string sPrefix)
        {
            ArrayList alNewData = new ArrayList();
            foreach (object data in alOrigData)
            {
                if (IsAccessibleGroupData(data, sPrefix))
                {
                    alNewData.Add(data);
                }
            }
            return alNewData;
        }

        /// <summary>
        /// Same filtering with the private/sensitive test. Every item is judged under the one
        /// prefix and objType given, so the list should hold a single model type.
        /// </summary>
        internal static ArrayList FilterPrivSensData(ArrayList alOrigData, string sPrefix, belvitor.gui.main.ObjTypes objType)
        {
            ArrayList alNewData = new ArrayList();
            foreach (object data in alOrigData)
            {
                if (IsAccessiblePrivSensData(data, sPrefix, objType))
                {
                    alNewData.Add(data);
                }
            }
            return alNewData;
        }
    }
}
