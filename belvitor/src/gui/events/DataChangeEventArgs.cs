using System;

namespace belvitor.gui.events
{
	/// <summary>
	/// Arguments of the DataChanged event: the changed data object.
	/// </summary>
	internal class DataChangeEventArgs : EventArgs
	{
		/// <summary>
		/// The changed object as passed in; it may be of any type, or null.
		/// </summary>
		internal object dataObj;

		internal DataChangeEventArgs(object dataObj)
		{
			this.dataObj = dataObj;
		}
	}
}
