using System;

namespace belvitor.gui.licmgr.chk
{
	/// <summary>
	/// Representa o método ExceptionOccurred.
	/// </summary>
	internal delegate void ExceptionOccurredHandler(Exception exc);
}
