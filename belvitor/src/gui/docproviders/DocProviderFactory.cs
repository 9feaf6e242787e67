/*
 * Builds a registry of document providers once, in the static constructor. Every non-abstract type
 * in the providers namespace that implements IDocProvider is created through its parameterless
 * constructor and stored under its provider name. The names are then sorted, and
 * GetDocProviderForFile asks the providers in that order, so the first one that claims a file
 * wins.
 */
using System.Collections;

using belvitor.gui.tools;

namespace belvitor.gui.docproviders
{
	/// <summary>
	/// Finds the document providers (classes of belvitor.gui.docproviders.providers).
	/// </summary>
	internal class DocProviderFactory
	{
		private static Hashtable hmProviders;	// provider name, IDocProvider
		private static ArrayList alProviderNames;	// provider names, ordered alphabetically

		static DocProviderFactory()
		{
			hmProviders = new Hashtable();
			alProviderNames = new ArrayList();
			ArrayList alTypes = ResUtils.GetTypesInPackage("belvitor.gui.docproviders.providers");
			string sInterface = typeof(IDocProvider).FullName;
			foreach (System.Type type in alTypes)
			{
				// The interface is matched by its full name.
				if (!type.IsAbstract && type.GetInterface(sInterface) != null)
				{
					// A provider type needs a public parameterless constructor.
					IDocProvider provider = (IDocProvider)type.GetConstructor(System.Type.EmptyTypes).Invoke(null);
					hmProviders[provider.GetDocProviderName()] = provider;
					alProviderNames.Add(provider.GetDocProviderName());
				}
			}
			alProviderNames.Sort();
		}

		internal static ArrayList GetAllDocProviders()
		{
			// The shared sorted list itself is returned.
			return alProviderNames;
		}

		internal static IDocProvider GetDocProvider(string sProviderName)
		{
			// A null or unknown name throws, with the name in the message.
			if (sProviderName == null || !hmProviders.Contains(sProviderName))
				throw new System.Exception("No document provider for name: " + sProviderName);
			return (IDocProvider)hmProviders[sProviderName];
		}

		/// <summary>
		/// The provider of a file (by its type), or null if there is none.
		/// </summary>
		internal static IDocProvider GetDocProviderForFile(string sFileName)
		{
			if (sFileName == null || sFileName.Length == 0)
				return null;
			// Alphabetical order decides which provider answers first.
			foreach (string sName in alProviderNames)
			{
				IDocProvider provider = (IDocProvider)hmProviders[sName];
				if (provider.IsDocumentOfType(sFileName))
					return provider;
			}
			return null;
		}
	}
}
