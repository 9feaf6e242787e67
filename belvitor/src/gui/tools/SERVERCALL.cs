namespace belvitor.gui.tools
{
	/// <summary>
	/// COM IMessageFilter server call results (MessageFilter in NetUtils).
	/// </summary>
	internal enum SERVERCALL
	{
		/// <summary>
		/// These numbers must stay equal to the COM SERVERCALL constants.
		/// </summary>
		SERVERCALL_ISHANDLED = 0,
		SERVERCALL_REJECTED = 1,
		SERVERCALL_RETRYLATER = 2
	}
}
