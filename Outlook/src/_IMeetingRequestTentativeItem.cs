/*
 * Declares the COM interface through which .NET code reads and changes a tentative meeting-request
 * item, using typed property accessors and methods that have no managed bodies. Strings cross the
 * boundary as BSTRs, object results as IDispatch or typed interface pointers, and optional
 * arguments as VARIANTs. No state is kept on the .NET side: each get, set or call is forwarded to
 * the underlying COM object, so each access is a separate interop call.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Outlook
{
	/// <summary>
	/// The Guid is the interface ID the runtime asks the COM object for, and ComImport means the
	/// runtime supplies the implementation. With no InterfaceType attribute the interface is
	/// treated as dual, so its vtable follows the declaration order here. Inserting, removing or
	/// reordering members shifts every later slot and makes calls land on the wrong method.
	/// </summary>
	[Guid("00063132-0000-0000-C000-000000000046"), TypeLibType((short) 16), ComImport]
	public interface _IMeetingRequestTentativeItem
	{
		/// <summary>
		/// DispId values identify members for late-bound IDispatch calls and must match the type
		/// library, so copy them exactly rather than renumbering them.
		/// </summary>
		[DispId(63511)]
		Actions Actions
		{
			// InternalCall with no body routes the call through COM interop, and the returned
			// interface pointer comes back wrapped in a runtime callable wrapper.
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61440)]
		Application Application
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(63509)]
		Attachments Attachments
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(34101)]
		string BillingInformation
		{
			// The getter converts the returned BSTR to a managed string, and the In setter hands a
			// BSTR built from the managed string to the call.
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(37120)]
		string Body
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(36865)]
		string Categories
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(34107)]
		string Companies
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		/// <summary>
		/// A DateTime with default COM marshaling travels as an OLE Automation DATE value.
		/// </summary>
		[DispId(12295)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61470)]
		string EntryID
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61589)]
		FormDescription FormDescription
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61502)]
		Inspector GetInspector
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(23)]
		OlImportance Importance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(12296)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(26)]
		string MessageClass
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(34100)]
		string Mileage
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(34062)]
		bool NoAging
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(34130)]
		string OutlookInternalVersion
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(34132)]
		string OutlookVersion
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Parent is typed only as an IDispatch object, so callers must cast it or use late binding
		/// before calling typed members.
		/// </summary>
		[DispId(61441)]
		object Parent
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61603)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(54)]
		OlSensitivity Sensitivity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(3592)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(55)]
		string Subject
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(61468)]
		bool UnRead
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(63510)]
		UserProperties UserProperties
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close([In] OlInspectorClose SaveMode);
		/// <summary>
		/// Copy and Move return a bare IDispatch reference, which the caller must cast to a
		/// concrete item interface before making typed calls.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();
		/// <summary>
		/// Modal is optional and marshals as a VARIANT. When a C# caller omits it, Type.Missing is
		/// passed, which reaches COM as an absent optional argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
		/// <summary>
		/// Path is required, while Type follows the same optional VARIANT rule as Modal in Display.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Type);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PrintOut();
		/// <summary>
		/// A bool parameter on a COM interface method marshals as a VARIANT_BOOL by default.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Send();
	}
}
