/*
 * Event arguments carrying a single DocFileData, supplied through either constructor or the
 * read-write property.
 */
using System;

namespace belvitor.gui.events
{
	class DocFileProcessFinishedEventArgs : EventArgs
	{
		private doctracker.DocFileData _data = null;

		/// <summary>
		/// Leaves the data null until assigned.
		/// </summary>
		internal DocFileProcessFinishedEventArgs() { }

		internal DocFileProcessFinishedEventArgs(doctracker.DocFileData data)
		{
			this._data = data;
		}


		internal doctracker.DocFileData docFileData
		{
			get { return _data; }
			set { this._data = value; }
		}
	}
}
