/*
 * Registry of archive providers, built once in the static constructor by reflecting over
 * belvitor.gui.archproviders.providers and storing each IArchProvider by its provider name.
 * GetAllArchProviders returns the names in discovery order.
 */
using System.Collections;
using System;

using belvitor.gui.tools;

namespace belvitor.gui.archproviders
{
	internal class ArchProviderFactory
	{
		private static Hashtable hmProviders;
		private static ArrayList alProviderNames;

		static ArchProviderFactory()
		{
			hmProviders = new Hashtable();
			alProviderNames = new ArrayList();

			ArrayList alTypes = ResUtils.GetTypesInPackage("belvitor.gui.archproviders.providers");
			foreach (Type t in alTypes)
			{
				if (t.GetInterface("belvitor.gui.archproviders.IArchProvider") != null)
				{
					IArchProvider provider = (IArchProvider) t.GetConstructor(Type.EmptyTypes).Invoke(null);
					string sName = provider.GetProviderName();
					hmProviders.Add(sName, provider);
					alProviderNames.Add(sName);
				}
			}
		}

		internal static ArrayList GetAllArchProviders()
		{
			return alProviderNames;
		}

		internal static IArchProvider GetArchProvider(string sProviderName)
		{
			// An unknown name throws a plain Exception instead of returning null.
			if (! hmProviders.Contains(sProviderName))
				throw new Exception("No archive provider for: " + sProviderName);
			return (IArchProvider) hmProviders[sProviderName];
		}
	}
}
