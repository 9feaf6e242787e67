/*
 * Finds entry-form types by reflection in one fixed namespace and maps between their display
 * names, short names and class names. The scan-based lookups list that namespace's types through
 * ResUtils and keep those implementing IEntryForm. They build each one through its parameterless
 * constructor, because the names come from instance methods. Instances that are not returned are
 * disposed as UserControls. No state is kept, so each call rescans and re-instantiates.
 */
using System;
using System.Reflection;
using System.Collections;
using belvitor.gui.tools;

namespace belvitor.gui.custom.entryforms
{
	internal class EntryFormsFactory
	{
		private const string sClassPackage    = "belvitor.gui.custom.entryforms.forms";
		/// <summary>
		/// Matched by full name through Type.GetInterface, so forms must implement exactly this
		/// interface.
		/// </summary>
		private const string sClassInterface  = "belvitor.gui.custom.entryforms.IEntryForm";

		internal static ArrayList GetAllEntryFormNames()
		{
			ArrayList paCustomForm = ResUtils.GetTypesInPackage(sClassPackage);
			ArrayList paCustomFormNames = new ArrayList();
			foreach ( Type type in paCustomForm )
			{
				if ( type.GetInterface(sClassInterface) != null )
				{
					// Each matching type needs a public parameterless constructor, since
					// GetConstructor returns null otherwise.
					IEntryForm entryForm = (IEntryForm) type.GetConstructor(Type.EmptyTypes).Invoke(null);
					string sEntryFormName = entryForm.GetEntryFormName();
					((System.Windows.Forms.UserControl) entryForm).Dispose();
					paCustomFormNames.Add(sEntryFormName);
				}
			}
			// Sorts with the default comparer, so the order is culture-sensitive alphabetical and
			// duplicate names are kept.
			paCustomFormNames.Sort();
			return paCustomFormNames;
		}

		internal static IEntryForm GetEntryFormByName(string sEntryFormName)
		{
			ArrayList paCustomForm = ResUtils.GetTypesInPackage(sClassPackage);
			foreach ( Type type in paCustomForm )
			{
				if ( type.GetInterface(sClassInterface) != null )
				{
					IEntryForm entryForm = (IEntryForm) type.GetConstructor(Type.EmptyTypes).Invoke(null);
					string entryFormName = entryForm.GetEntryFormName();
					// InvariantCulture comparison is case-sensitive, and the first match in scan
					// order wins.
					if ( entryFormName.Equals(sEntryFormName, StringComparison.InvariantCulture))
					{
						// The returned instance is left undisposed, so the caller owns it.
						return entryForm;
					}
					else
					{
						((System.Windows.Forms.UserControl) entryForm).Dispose();
					}
				}
			}
			// Null signals that no form has this display name.
			return null;
		}

		internal static IEntryForm GetEntryFormByShortName(string sFormShortName)
		{
			ArrayList paCustomForm = ResUtils.GetTypesInPackage(sClassPackage);
			foreach ( Type type in paCustomForm )
			{
				if ( type.GetInterface(sClassInterface) != null )
				{
					IEntryForm entryForm = (IEntryForm) type.GetConstructor(Type.EmptyTypes).Invoke(null);
					string sEntryFormShortName = entryForm.GetEntryFormShortName();
					if ( sEntryFormShortName.Equals(sFormShortName, StringComparison.InvariantCulture))
					{
						return entryForm;
					}
					else
					{
						((System.Windows.Forms.UserControl) entryForm).Dispose();
					}
				}
			}
			return null;
		}

		internal static string GetEntryFormShortName(string sEntryFormName)
		{
			ArrayList paCustomForm = ResUtils.GetTypesInPackage(sClassPackage);
			foreach ( Type type in paCustomForm )
			{
				if ( type.GetInterface(sClassInterface) != null )
				{
					IEntryForm entryForm = (IEntryForm) type.GetConstructor(Type.EmptyTypes).Invoke(null);
					string entryFormName = entryForm.GetEntryFormName();
					// Both names are read before disposing, because the comparison below runs
					// after the instance is gone.
					string entryFormShortName = entryForm.GetEntryFormShortName();
					((System.Windows.Forms.UserControl) entryForm).Dispose();
					if ( entryFormName.Equals(sEntryFormName, StringComparison.InvariantCulture))
					{
						return entryFormShortName;
					}
				}
			}
			return null;
		}

		internal static ArrayList GetFormNamesByShortNames(ArrayList alShortNames)
		{
			ArrayList paCustomForm = ResUtils.GetTypesInPackage(sClassPackage);
			ArrayList paCustomFormNames = new ArrayList();
			foreach ( Type type in paCustomForm )
			{
				if ( type.GetInterface(sClassInterface) != null )
				{
					IEntryForm entryForm = (IEntryForm) type.GetConstructor(Type.EmptyTypes).Invoke(null);
					string entryFormName = entryForm.GetEntryFormName();
					string entryFormShortName = entryForm.GetEntryFormShortName();
					((System.Windows.Forms.UserControl) entryForm).Dispose();
					// Contains uses Equals, giving exact matches only. Results follow scan order,
					// not input order, and are not sorted.
					if ( alShortNames.Contains(entryFormShortName) )
					{
						paCustomFormNames.Add(entryFormName);
					}
				}
			}
			return paCustomFormNames;
		}

		internal static IEntryForm GetEntryFormByClassName(string sClassName)
		{
			// Without an assembly-qualified name, Type.GetType searches only the calling assembly
			// and mscorlib, returning null if the type is absent.
			Type tForm = Type.GetType("belvitor.gui.custom.entryforms.forms." + sClassName);
			if ( tForm != null && tForm.GetInterface(sClassInterface) != null )
			{
				IEntryForm entryForm = (IEntryForm) tForm.GetConstructor(Type.EmptyTypes).Invoke(null);
				return entryForm;
			}
			return null;
		}
	}
}
