using System;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// A screen of the main window that stands once (object id 0): its object type, refreshed by FillFrame, no system actions.
	/// </summary>
	internal class SingleChildFrame : Form, IChildForm
	{
		private readonly ObjTypes objType;

		protected SingleChildFrame(ObjTypes objType, bool bRefreshOnLoad)
		{
			this.objType = objType;
			Icon = ResUtils.GetApplicationIcon();
			// Refreshing on Load runs FillFrame once the form is being shown, not in the
			// constructor.
			if (bRefreshOnLoad)
				Load += delegate { RefreshForm(); };
		}

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return objType;
		}

		public long GetObjID()
		{
			// Always 0, so GetChildForm finds at most one screen of each type.
			return 0;
		}

		public virtual void RefreshForm()
		{
			try
			{
				// Errors are shown, not thrown, and the cursor is restored in every case.
				Cursor = Cursors.WaitCursor;
				FillFrame();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Fills the screen with its data.
		/// </summary>
		protected virtual void FillFrame()
		{
		}
	}
}
