/*
 * Declares COM interop types for the Outlook object model. The enums carry numeric values that
 * cross COM as plain integers. Empty dispatch interfaces stand for library types. The coclass
 * interfaces carry a Guid and a CoClass link, and for appointments, contacts and mail they also
 * declare properties that are reached by DispId. Code creates or receives an Application,
 * AppointmentItem, ContactItem or MailItem through these interfaces and reads or writes its
 * properties; each such call goes through IDispatch using the DispId, not the member name. No
 * state is kept here: every property accessor is supplied by the runtime and forwards to the COM
 * object behind the reference.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // Outlook type library names that the interfaces and classes of this library refer to.

    public enum OlActionCopyLike { olReply = 0, olReplyAll = 1, olForward = 2, olReplyFolder = 3, olRespond = 4 }
    /// <summary>
    /// Values run 0 to 5 and then jump to 1000 for olReplyTickOriginalText, so a range check such
    /// as value &lt;= 5 would reject that member.
    /// </summary>
    public enum OlActionReplyStyle { olOmitOriginalText = 0, olEmbedOriginalItem = 1, olIncludeOriginalText = 2, olIndentOriginalText = 3, olLinkOriginalItem = 4, olUserPreference = 5, olReplyTickOriginalText = 1000 }
    /// <summary>
    /// Each enum here is int-based, so a number with no name still converts without error; for
    /// example (OlActionResponseStyle)3 is accepted, but Enum.IsDefined reports false for it.
    /// </summary>
    public enum OlActionResponseStyle { olOpen = 0, olSend = 1, olPrompt = 2 }
    public enum OlActionShowOn { olDontShow = 0, olMenu = 1, olMenuAndToolbar = 2 }
    /// <summary>
    /// Numbering starts at 1 and skips 2 and 3, so default(OlAttachmentType), which is 0, names no
    /// member.
    /// </summary>
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    /// <summary>
    /// Each day is its own bit, so days combine with |: olMonday | olFriday is 2 + 32 = 34, and all
    /// seven days give 127. The enum has no [Flags] attribute, so ToString on a combination prints
    /// "34" rather than the names.
    /// </summary>
    public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }
    /// <summary>
    /// Only ten folder numbers are named; 0 to 2, 7, 8, 14 and 15 are gaps, and a gap value cast
    /// from int still compiles when passed to a call taking this type.
    /// </summary>
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16 }
    /// <summary>
    /// The value 1 is unnamed, so these numbers cannot be used as a contiguous index.
    /// </summary>
    public enum OlFormRegistry { olDefaultRegistry = 0, olPersonalRegistry = 2, olFolderRegistry = 3, olOrganizationRegistry = 4 }
    /// <summary>
    /// AppointmentItem.Importance reads and writes this type; default(OlImportance) is
    /// olImportanceLow, because that member is 0.
    /// </summary>
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }
    /// <summary>
    /// Members run 0 to 6 without gaps, so a value can index a seven-element array directly.
    /// </summary>
    public enum OlItems { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5, olPostItem = 6 }
    /// <summary>
    /// Starts at 2. These three values match olResponseTentative, olResponseAccepted and
    /// olResponseDeclined in OlResponseStatus number for number, so a cast through int maps one
    /// onto the other.
    /// </summary>
    public enum OlMeetingResponse { olMeetingTentative = 2, olMeetingAccepted = 3, olMeetingDeclined = 4 }
    public enum OlNoteColor { olBlue = 0, olGreen = 1, olPink = 2, olYellow = 3, olWhite = 4 }
    /// <summary>
    /// The value 4 is unnamed, so (OlRecurrenceType)4 prints as "4"; the two yearly kinds are 5 and
    /// 6.
    /// </summary>
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6 }
    public enum OlResponseStatus { olResponseNone = 0, olResponseOrganized = 1, olResponseTentative = 2, olResponseAccepted = 3, olResponseDeclined = 4, olResponseNotResponded = 5 }
    /// <summary>
    /// Used by AppointmentItem.Sensitivity; a fresh variable of this type holds olNormal, since
    /// that member is 0.
    /// </summary>
    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }
    public enum OlTaskDelegationState { olTaskNotDelegated = 0, olTaskDelegationUnknown = 1, olTaskDelegationAccepted = 2, olTaskDelegationDeclined = 3 }
    public enum OlTaskOwnership { olNewTask = 0, olDelegatedTask = 1, olOwnTask = 2 }
    public enum OlTaskResponse { olTaskSimple = 0, olTaskAssign = 1, olTaskAccept = 2, olTaskDecline = 3 }
    /// <summary>
    /// The five statuses are contiguous from 0, and olTaskNotStarted is default(OlTaskStatus).
    /// </summary>
    public enum OlTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4 }
    public enum OlTrackingStatus { olTrackingNone = 0, olTrackingDelivered = 1, olTrackingNotDelivered = 2, olTrackingNotRead = 3, olTrackingRecallFailure = 4, olTrackingRecallSuccess = 5, olTrackingRead = 6, olTrackingReplied = 7 }
    /// <summary>
    /// The numbers are sparse (1, 3, 5, 6, 7, 11, 12, 14, 18, 19), so the type cannot serve as an
    /// array index, and default(OlUserPropertyType), which is 0, names no member.
    /// </summary>
    public enum OlUserPropertyType { olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7, olKeywords = 11, olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19 }

    /// <summary>
    /// A plain managed interface: without ComImport or a Guid it has no COM identity, and
    /// ComVisible(false) keeps it out of any type library exported from this assembly. It declares
    /// no members.
    /// </summary>
    [ComVisible(false), TypeLibType((short) 16)]
    public interface _DItemEvents_Event
    {
    }

    /// <summary>
    /// InterfaceType(2) is ComInterfaceType.InterfaceIsIDispatch, so calls go through
    /// IDispatch.Invoke and no vtable layout is assumed. With no members and no base, a reference
    /// of this type can be held, compared or cast, but it offers nothing to call directly.
    /// </summary>
    [ComImport, Guid("00063029-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DMeetingRequestItem
    {
    }

    /// <summary>
    /// Has the same Guid as _MeetingRequestDeclinedItem further down, which extends it, so casting
    /// a COM object to either type asks for the same interface ID.
    /// </summary>
    [ComImport, Guid("00063031-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DMeetingRequestDeclinedItem
    {
    }

    /// <summary>
    /// Shares its Guid with _MeetingRequestTentativeItem, its derived interface further down.
    /// </summary>
    [ComImport, Guid("00063032-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DMeetingRequestTentativeItem
    {
    }

    /// <summary>
    /// Shares its Guid with _OfficeDocumentItem further down, which extends it.
    /// </summary>
    [ComImport, Guid("00063020-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DOfficeDocumentItem
    {
    }

    /// <summary>
    /// Shares its Guid with RemoteItem, and 62 likewise shares its Guid with ReportItem; each pair
    /// is a base and its derived interface.
    /// </summary>
    [ComImport, Guid("00063023-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DRemoteItem
    {
    }

    [ComImport, Guid("00063026-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DReportItem
    {
    }

    /// <summary>
    /// CoClass(typeof(ApplicationClass)) lets C# compile new Application(), which creates an
    /// ApplicationClass instance. The Guid identifies the interface when the runtime casts a COM
    /// object to it.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _DApplication
    {
    }

    /// <summary>
    /// There is no CoClass attribute, so new NameSpace() does not compile; a NameSpace reference
    /// has to come from some other call.
    /// </summary>
    [ComImport, Guid("00063002-0000-0000-C000-000000000046")]
    public interface NameSpace : _INameSpace
    {
    }

    /// <summary>
    /// Dispatch-only like the _D interfaces above, and with no members or base, so nothing can be
    /// called through this type.
    /// </summary>
    [ComImport, Guid("0006303F-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface Pages
    {
    }

    /// <summary>
    /// Each property below pairs a DispId with accessors marked InternalCall and
    /// MethodCodeType.Runtime. The runtime supplies their bodies and turns each get or set into an
    /// IDispatch call with that ID. Changing a DispId therefore changes which Outlook property is
    /// reached, while the C# name stays the same.
    /// </summary>
    [ComImport, Guid("00063033-0000-0000-C000-000000000046"), CoClass(typeof(AppointmentItemClass))]
    public interface AppointmentItem : _DAppointmentItem
    {
        /// <summary>
        /// Getter only, so assigning it does not compile. 0xF01E is 61470, the same ID that
        /// ContactItem.EntryID writes in decimal.
        /// </summary>
        [DispId(0xF01E)]
        string EntryID { [DispId(0xF01E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// BStr marshalling converts between .NET strings and COM BSTRs. In on the setter marks the
        /// value as passed to Outlook only, with nothing copied back.
        /// </summary>
        [DispId(0x37)]
        string Subject { [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8208)]
        string Location { [DispId(0x8208), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8208), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x9100)]
        string Body { [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Enum-typed properties cross COM as integers, so a number Outlook returns outside
        /// OlImportance still arrives, as an unnamed enum value.
        /// </summary>
        [DispId(0x17)]
        OlImportance Importance { [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x36)]
        OlSensitivity Sensitivity { [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Start and End are System.DateTime on the .NET side; through IDispatch they travel as COM
        /// DATE values, and the runtime marshaller converts them.
        /// </summary>
        [DispId(0x820D)]
        System.DateTime Start { [DispId(0x820D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x820D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x820E)]
        System.DateTime End { [DispId(0x820E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x820E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// A read-only flag: no setter is declared.
        /// </summary>
        [DispId(0x8223)]
        bool IsRecurring { [DispId(0x8223), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x8503)]
        bool ReminderSet { [DispId(0x8503), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x8503), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// A plain int count of minutes; nothing on the .NET side checks its range before the value
        /// reaches Outlook.
        /// </summary>
        [DispId(0x8501)]
        int ReminderMinutesBeforeStart { [DispId(0x8501), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x8501), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
    }

    /// <summary>
    /// Only property declarations follow, each read or written through the DispId listed with it;
    /// all of them are strings marshalled as BSTR.
    /// </summary>
    [ComImport, Guid("00063021-0000-0000-C000-000000000046"), CoClass(typeof(ContactItemClass))]
    public interface ContactItem : _DContactItem
    {
        /// <summary>
        /// Written in decimal here; 61470 equals 0xF01E, the ID that AppointmentItem.EntryID uses.
        /// </summary>
        [DispId(61470)]
        string EntryID { [DispId(61470), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x9001)]
        string Categories { [DispId(0x9001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A16)]
        string CompanyName { [DispId(0x3A16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A06)]
        string FirstName { [DispId(0x3A06), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A06), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A11)]
        string LastName { [DispId(0x3A11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A45)]
        string Title { [DispId(0x3A45), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A45), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A44)]
        string MiddleName { [DispId(0x3A44), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A44), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A17)]
        string JobTitle { [DispId(0x3A17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A09)]
        string HomeTelephoneNumber { [DispId(0x3A09), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A09), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A25)]
        string HomeFaxNumber { [DispId(0x3A25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A1C)]
        string MobileTelephoneNumber { [DispId(0x3A1C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A1C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A08)]
        string BusinessTelephoneNumber { [DispId(0x3A08), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A08), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A24)]
        string BusinessFaxNumber { [DispId(0x3A24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Email1Address and Email2Address are separate properties with their own DispIds, not
        /// entries of a collection.
        /// </summary>
        [DispId(0x8083)]
        string Email1Address { [DispId(0x8083), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8083), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8093)]
        string Email2Address { [DispId(0x8093), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8093), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// BusinessAddress has only a getter, while its street, city, state and postal code parts
        /// below each have a setter. Through this interface, the address can only be changed by
        /// setting those parts.
        /// </summary>
        [DispId(0x801B)]
        string BusinessAddress { [DispId(0x801B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x8045)]
        string BusinessAddressStreet { [DispId(0x8045), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8045), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8046)]
        string BusinessAddressCity { [DispId(0x8046), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8046), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8047)]
        string BusinessAddressState { [DispId(0x8047), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8047), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8048)]
        string BusinessAddressPostalCode { [DispId(0x8048), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8048), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Like BusinessAddress, HomeAddress is get-only; its four parts below are the settable
        /// properties.
        /// </summary>
        [DispId(0x801A)]
        string HomeAddress { [DispId(0x801A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x3A5D)]
        string HomeAddressStreet { [DispId(0x3A5D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A5D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A59)]
        string HomeAddressCity { [DispId(0x3A59), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A59), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A5C)]
        string HomeAddressState { [DispId(0x3A5C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A5C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x3A5B)]
        string HomeAddressPostalCode { [DispId(0x3A5B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3A5B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    [ComImport, Guid("00063022-0000-0000-C000-000000000046"), CoClass(typeof(JournalItemClass))]
    public interface JournalItem : _DJournalItem
    {
    }

    /// <summary>
    /// Subject (0x37) and Body (0x9100) reuse the DispIds of the AppointmentItem properties with
    /// the same names.
    /// </summary>
    [ComImport, Guid("00063034-0000-0000-C000-000000000046"), CoClass(typeof(MailItemClass))]
    public interface MailItem : _DMailItem
    {
        [DispId(0x0E04)]
        string To { [DispId(0x0E04), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x0E04), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x0E03)]
        string CC { [DispId(0x0E03), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x0E03), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x0E02)]
        string BCC { [DispId(0x0E02), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x0E02), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x37)]
        string Subject { [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x9100)]
        string Body { [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Marshalled as a COM interface pointer in both directions.
        /// </summary>
        [DispId(0xF401)]
        MAPIFolder SaveSentMessageFolder { [DispId(0xF401), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0xF401), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Getter only, so the Attachments reference cannot be replaced through this property;
        /// 63509 is written in decimal, like ContactItem.EntryID.
        /// </summary>
        [DispId(63509)]
        Attachments Attachments { [DispId(63509), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Shares its Guid with _DMeetingRequestItem, which it extends. CoClass makes new
    /// MeetingRequestItem() create a MeetingRequestItemClass.
    /// </summary>
    [ComImport, Guid("00063029-0000-0000-C000-000000000046"), CoClass(typeof(MeetingRequestItemClass))]
    public interface MeetingRequestItem : _DMeetingRequestItem
    {
    }

    [ComImport, Guid("00063023-0000-0000-C000-000000000046"), CoClass(typeof(RemoteItemClass))]
    public interface RemoteItem : _DRemoteItem
    {
    }

    [ComImport, Guid("00063026-0000-0000-C000-000000000046"), CoClass(typeof(ReportItemClass))]
    public interface ReportItem : _DReportItem
    {
    }

    /// <summary>
    /// Extends _DTaskItem and adds no members of its own; new TaskItem() creates a TaskItemClass.
    /// </summary>
    [ComImport, Guid("00063035-0000-0000-C000-000000000046"), CoClass(typeof(TaskItemClass))]
    public interface TaskItem : _DTaskItem
    {
    }

    [ComImport, Guid("00063036-0000-0000-C000-000000000046"), CoClass(typeof(TaskRequestItemClass))]
    public interface TaskRequestItem : _DTaskRequestItem
    {
    }

    [ComImport, Guid("00063028-0000-0000-C000-000000000046"), CoClass(typeof(_MeetingCanceledItemClass))]
    public interface _MeetingCanceledItem : _DMeetingCanceledItem
    {
    }

    [ComImport, Guid("00063030-0000-0000-C000-000000000046"), CoClass(typeof(_MeetingRequestAcceptedItemClass))]
    public interface _MeetingRequestAcceptedItem : _DMeetingRequestAcceptedItem
    {
    }

    /// <summary>
    /// Same Guid as _DMeetingRequestDeclinedItem, its base, declared near the top of this
    /// namespace.
    /// </summary>
    [ComImport, Guid("00063031-0000-0000-C000-000000000046"), CoClass(typeof(_MeetingRequestDeclinedItemClass))]
    public interface _MeetingRequestDeclinedItem : _DMeetingRequestDeclinedItem
    {
    }

    [ComImport, Guid("00063032-0000-0000-C000-000000000046"), CoClass(typeof(_MeetingRequestTentativeItemClass))]
    public interface _MeetingRequestTentativeItem : _DMeetingRequestTentativeItem
    {
    }

    [ComImport, Guid("00063020-0000-0000-C000-000000000046"), CoClass(typeof(_OfficeDocumentItemClass))]
    public interface _OfficeDocumentItem : _DOfficeDocumentItem
    {
    }

    /// <summary>
    /// Each of the three task-request interfaces here names its own coclass, so new
    /// _TaskRequestAcceptItem() creates a _TaskRequestAcceptItemClass.
    /// </summary>
    [ComImport, Guid("00063038-0000-0000-C000-000000000046"), CoClass(typeof(_TaskRequestAcceptItemClass))]
    public interface _TaskRequestAcceptItem : _DTaskRequestAcceptItem
    {
    }

    [ComImport, Guid("00063039-0000-0000-C000-000000000046"), CoClass(typeof(_TaskRequestDeclineItemClass))]
    public interface _TaskRequestDeclineItem : _DTaskRequestDeclineItem
    {
    }

    [ComImport, Guid("00063037-0000-0000-C000-000000000046"), CoClass(typeof(_TaskRequestUpdateItemClass))]
    public interface _TaskRequestUpdateItem : _DTaskRequestUpdateItem
    {
    }
}

namespace Office
{
    using System.Runtime.InteropServices;

    // Office type library: the command bars an Explorer or Inspector shows.
    [ComImport, Guid("000C0302-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface CommandBars
    {
    }
}
