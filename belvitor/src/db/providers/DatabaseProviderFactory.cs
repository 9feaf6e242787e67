/*
 * Registry of database providers that are found by reflection in the belvitor.db.providers
 * namespace and stored by descriptive name in a static Hashtable. Each lookup first calls
 * InitProviderFactory, which only scans while the table is empty. TermProviderFactory clears the
 * table, so the next call scans again.
 */
using System;
using System.Collections;

using belvitor.gui.tools;

namespace belvitor.db.providers
{
	public class DatabaseProviderFactory
	{
		private static Hashtable hmProviders = new Hashtable();

		public static void InitProviderFactory()
		{
			if (hmProviders.Count == 0)
			{
				ArrayList alTypes = ResUtils.GetTypesInPackage("belvitor.db.providers");
				foreach (Type t in alTypes)
				{
					// Each matching type needs a public parameterless constructor; two providers
					// reporting the same descriptive name make Hashtable.Add throw
					// ArgumentException.
					if (t.GetInterface("belvitor.db.providers.IDatabaseProvider") != null)
					{
						IDatabaseProvider provider = (IDatabaseProvider) t.GetConstructor(Type.EmptyTypes).Invoke(null);
						hmProviders.Add(provider.GetDescriptiveName(), provider);
					}
				}
			}
		}

		public static void TermProviderFactory()
		{
			hmProviders.Clear();
		}

		public static ArrayList GetDatabaseProviderList()
		{
			InitProviderFactory();
			// Returns the sorted descriptive names, not the provider objects.
			ArrayList alProviders = new ArrayList(hmProviders.Keys);
			alProviders.Sort();
			return alProviders;
		}

		public static string GetDefaultDatabaseProviderName()
		{
			return "Firebird Server";
		}

		public static IDatabaseProvider GetDatabaseProviderByDescrName(string sDescrName)
		{
			InitProviderFactory();
			if (sDescrName == null || sDescrName.Length == 0)
				return null;
			return (IDatabaseProvider) hmProviders[sDescrName];
		}

		public static IDatabaseProvider GetDatabaseProviderByShortName(string sShortName)
		{
			InitProviderFactory();
			if (sShortName == null || sShortName.Length == 0)
				return null;
			
			// Linear search with case-sensitive Equals; if several providers share a short name,
			// the one returned depends on Hashtable enumeration order.
			foreach (string s in hmProviders.Keys)
			{
				IDatabaseProvider provider = (IDatabaseProvider) hmProviders[s];
				if (provider.GetShortName().Equals(sShortName))
					return provider;
			}
			return null;
		}
	}
}
