using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Código que faz com o C# veja a interface IOleMessageFilter do MS OLE2.
	/// Basicamente ela evita que o DCOM nos envie o feedback:
	/// Call was rejected by callee.
	/// Para ajudar a entender, seria como se numa conversa estivermos falando e o nosso
	/// microfone for cortado - o nosso interlocutor nos pediria: "repete como?".
	/// Seria a mesma sensação de ver o Visual Studio node .NET dizer: call was rejected by callee,
	/// o retry....
	/// A interface IOleMessageFilter é uma espécie de interceptador de mensagens. Com ela
	/// podemos interceptar, por exemplo, a mensagem Call was rejected by callee e tentar novamente.
	/// </summary>
	[ComImport, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IOleMessageFilter
	{
		/// <summary>
		/// Keep these methods in this order, since COM calls them by vtable slot.
		/// </summary>
		[PreserveSig]
		int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);

		/// <summary>
		/// PreserveSig hands the int straight back to COM, which reads it to decide whether to
		/// retry.
		/// </summary>
		[PreserveSig]
		int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

		[PreserveSig]
		int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
	}
}
