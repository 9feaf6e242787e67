/*
 * Event data carrying the DocFileData of a closed document file, passed to the constructor or set
 * afterwards.
 */
using System;
using belvitor.gui.doctracker;

namespace belvitor.gui.events
{
    class DocFileClosedEventArgs : EventArgs
    {
        private DocFileData _data;

        /// <summary>
        /// Leaves the data null until docFileData is assigned.
        /// </summary>
        internal DocFileClosedEventArgs() {
        }
            internal DocFileClosedEventArgs(DocFileData data)
	    {
            _data = data;
	    }
            internal DocFileData docFileData
        {
            get { return _data; }
            set { _data = value; }
        }   
    }
}
