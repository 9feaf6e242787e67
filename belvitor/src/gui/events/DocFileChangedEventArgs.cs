using System;
using belvitor.gui.doctracker;

namespace belvitor.gui.events
{
	/// <summary>
	/// Envía la información del docFile cuyo estado acaba de cambiar
	/// </summary>
	internal class DocFileChangedEventArgs : EventArgs
	{
		private DocFileData _data;

		/// <summary>
		/// Leaves docFileData null until it is set through the property, so readers may see null.
		/// </summary>
		internal DocFileChangedEventArgs()
		{
		}

		internal DocFileChangedEventArgs(DocFileData data)
		{
			_data = data;
		}

		internal DocFileData docFileData
		{
			get{return _data;}
			set{_data = value;}
		}

	}
}
