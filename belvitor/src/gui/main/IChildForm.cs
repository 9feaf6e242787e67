namespace belvitor.gui.main
{
	/// <summary>
	/// Implemented by every MDI child of the main window (MainForm.GetChildForm matches on type and id).
	/// </summary>
	internal interface IChildForm
	{
		ObjTypes GetObjType();
		/// <summary>
		/// Screens that stand once return 0; MainForm.GetChildForm compares this with the id asked
		/// for.
		/// </summary>
		long GetObjID();
		void RefreshForm();
		bool ProcessSysAction(SysAction action);
	}
}
