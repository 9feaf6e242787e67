/*
 * Defines an ApplicationException whose fixed message says an asynchronous operation is already
 * running.
 */
using System;

namespace belvitor.gui.doctracker
{
    class AlreadyRunningException : ApplicationException
    {
        internal AlreadyRunningException() :
            base("Asynchronous operation already running")
        {
        }
    }
}
