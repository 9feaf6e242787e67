namespace belvitor.gui.main
{
	/// <summary>
	/// Actions of the main window passed to the active child form (IChildForm.ProcessSysAction).
	/// </summary>
	internal enum SysAction
	{
		/// <summary>
		/// Children return false for actions they do not handle.
		/// </summary>
		NEW_ITEM,
		DELETE_ITEM,
		PRINT
	}
}
