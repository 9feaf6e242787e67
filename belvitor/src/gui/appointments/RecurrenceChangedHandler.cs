/*
 * Standard sender-and-EventArgs signature for recurrence change events.
 */
using System;

namespace belvitor.gui.appointments
{
	internal delegate void RecurrenceChangedHandler(object source, EventArgs e);
}
