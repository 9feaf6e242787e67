using System;
using System.Windows.Forms;

using belvitor.db.model;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Copy, paste and drag &amp; drop of the program's objects. The copied object stays in this
	/// program (database objects are not serializable); the clipboard format names tell the kind of object.
	/// </summary>
	internal class CopyPasteUtils
	{
		internal static readonly DataFormats.Format DataFormatAppointment = DataFormats.GetFormat("BelviTor.Appointment");
		internal static readonly DataFormats.Format DataFormatContact = DataFormats.GetFormat("BelviTor.Contact");
		internal static readonly DataFormats.Format DataFormatProcess = DataFormats.GetFormat("BelviTor.Process");

		/// <summary>
		/// Only one object is held at a time. A new copy or drag replaces it, and copying null
		/// clears both fields.
		/// </summary>
		private static object clipObject = null;
		private static string clipFormat = null;

		/// <summary>Copies the object (also done when a drag starts).</summary>
		internal static void CopyObject(object obj)
		{
			clipObject = obj;
			clipFormat = obj != null ? GetFormatName(obj) : null;
		}

		/// <summary>The copied object when it is of the format, else null.</summary>
		internal static object GetClipObject(string sFormatName)
		{
			// The name comparison is case-sensitive. Pass a name from GetFormatName or a
			// DataFormats.Format's Name.
			if (clipObject != null && sFormatName != null && sFormatName.Equals(clipFormat))
				return clipObject;
			return null;
		}

		/// <summary>The copied object when it can be linked to an appointment (process, contact, document, custom data, note).</summary>
		internal static object GetClipObjectForAppoint()
		{
			// This ignores clipFormat and tests the runtime type, so a subclass of a listed model
			// class also matches.
			if (clipObject is Process || clipObject is Contact || clipObject is Document ||
				clipObject is CustomData || clipObject is Note)
				return clipObject;
			return null;
		}

		/// <summary>The copied object when it is a process or a workflow.</summary>
		internal static object GetClipObjectProcessOrWorkflow()
		{
			if (clipObject is Process || clipObject is Workflow)
				return clipObject;
			return null;
		}

		/// <summary>Format name of an object: "BelviTor." and its model class (a database proxy counts as its class).</summary>
		internal static string GetFormatName(object obj)
		{
			Type type = obj.GetType();
			// Walks up until the type lies in the model namespace, so a generated subclass gets
			// its model class name. A type directly under object keeps its own name. obj must not
			// be null; CopyObject guards this.
			while (type.BaseType != null && type.BaseType != typeof(object) && type.Namespace != typeof(Process).Namespace)
				type = type.BaseType;
			return DataFormats.GetFormat("BelviTor." + type.Name).Name;
		}
	}
}
