/*
 * Exposes a COM task item to .NET code so it can read and write the item's fields and call its
 * operations through runtime interop. Each member has a dispatch ID. The attributes on accessors
 * and parameters tell the runtime how to marshal strings, interface pointers, enums and variants
 * across the boundary. No member has a body: every call goes into the wrapped COM object, so all
 * state lives there and not in .NET.
 */
namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM interface identity. Because
    /// no InterfaceType is given, it is treated as dual, so declaration order maps onto vtable
    /// slots; reordering, inserting or removing members would send calls to the wrong slots.
    /// </summary>
    [ComImport, TypeLibType((short)0x10), Guid("00063135-0000-0000-C000-000000000046")]
    public interface _ITaskItem
    {
        /// <summary>
        /// Interface-marshalled getters return a typed runtime callable wrapper, so callers get a
        /// usable interface rather than a raw pointer.
        /// </summary>
        [DispId(63511)]
        Actions Actions { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(61440)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(63509)]
        Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(34101)]
        string BillingInformation { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(37120)]
        string Body { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(36865)]
        string Categories { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(34107)]
        string Companies { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(12295)]
        DateTime CreationTime { get; }
        [DispId(61470)]
        string EntryID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(61589)]
        FormDescription FormDescription { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(61502)]
        Inspector GetInspector { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(23)]
        OlImportance Importance { get; [param: In] set; }
        [DispId(12296)]
        DateTime LastModificationTime { get; }
        [DispId(26)]
        string MessageClass { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(34100)]
        string Mileage { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(34062)]
        bool NoAging { get; [param: In] set; }
        [DispId(34130)]
        string OutlookInternalVersion { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(34132)]
        string OutlookVersion { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(61441)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(61603)]
        bool Saved { get; }
        [DispId(54)]
        OlSensitivity Sensitivity { get; [param: In] set; }
        [DispId(3592)]
        int Size { get; }
        [DispId(55)]
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(61468)]
        bool UnRead { get; [param: In] set; }
        [DispId(63510)]
        UserProperties UserProperties { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Plain int members carry no MarshalAs and use the default 32-bit integer mapping.
        /// </summary>
        [DispId(33040)]
        int ActualWork { get; [param: In] set; }
        [DispId(33067)]
        string CardData { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33052)]
        bool Complete { get; [param: In] set; }
        [DispId(34106)]
        string Contacts { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33039)]
        DateTime DateCompleted { get; [param: In] set; }
        [DispId(33066)]
        OlTaskDelegationState DelegationState { get; }
        [DispId(33057)]
        string Delegator { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(33029)]
        DateTime DueDate { get; [param: In] set; }
        [DispId(62999)]
        bool IsRecurring { get; }
        [DispId(33059)]
        int Ordinal { get; [param: In] set; }
        [DispId(33055)]
        string Owner { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33065)]
        OlTaskOwnership Ownership { get; }
        [DispId(63007)]
        int PercentComplete { get; [param: In] set; }
        [DispId(63508)]
        Recipients Recipients { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(34076)]
        bool ReminderOverrideDefault { get; [param: In] set; }
        [DispId(34078)]
        bool ReminderPlaySound { get; [param: In] set; }
        [DispId(34051)]
        bool ReminderSet { get; [param: In] set; }
        [DispId(34079)]
        string ReminderSoundFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(34050)]
        DateTime ReminderTime { get; [param: In] set; }
        [DispId(63011)]
        OlTaskResponse ResponseState { get; }
        [DispId(33063)]
        string Role { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33071)]
        string SchedulePlusPriority { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33028)]
        DateTime StartDate { get; [param: In] set; }
        [DispId(33025)]
        OlTaskStatus Status { get; [param: In] set; }
        [DispId(3586)]
        string StatusOnCompletionRecipients { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3587)]
        string StatusUpdateRecipients { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(33027)]
        bool TeamTask { get; [param: In] set; }
        [DispId(33041)]
        int TotalWork { get; [param: In] set; }

        /// <summary>
        /// Methods are declared without PreserveSig, so a failing HRESULT from the COM object
        /// surfaces as an exception rather than a return code.
        /// </summary>
        void Close([In] OlInspectorClose SaveMode);

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        void Delete();

        /// <summary>
        /// Optional with Struct marshalling makes Modal a VARIANT. C# callers may omit it, in which
        /// case Type.Missing is sent in its place.
        /// </summary>
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        void Save();

        /// <summary>
        /// Path must be supplied. Type is an optional VARIANT that, like Modal in Display, may be
        /// omitted.
        /// </summary>
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        void PrintOut();

        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Assign();

        void CancelResponseState();

        void ClearRecurrencePattern();

        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetRecurrencePattern();

        void MarkComplete();

        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Respond([In] OlTaskResponse Response, [In, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);

        void Send();

        bool SkipRecurrence();

        /// <summary>
        /// The result returns through IDispatch as an untyped object, the same as
        /// GetRecurrencePattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object StatusReport();
    }
}
