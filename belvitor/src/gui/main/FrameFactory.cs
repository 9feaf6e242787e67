/*
 * Refuses every request to open a child form by throwing an exception naming the object type and
 * ID.
 */
using System;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.main
{
	class FrameFactory
	{
		internal static Form ShowChildForm(ObjTypes objType, long lObjID, object oToSelect)
		{
			throw new Exception("Unknown object type: " + objType + ", ID: " + lObjID);
		}
	}
}
