using System;
using System.Collections;
using System.Reflection;
using belvitor.restore.tools;

namespace belvitor.restore.database
{
	/// <summary>
	/// <b>BelviTor Database Restore utility</b>Database providers factory
	/// </summary>
	internal class DatabaseProviderFactory
	{
		#region Database providers information

		/// <summary>Database providers hash table (keys are descriptive names)</summary>
		private static Hashtable hmProviders = new Hashtable();

		#endregion

		#region Initialize/terminate database providers factory

		internal static void InitProviderFactory()
		{
			// An empty table counts as not loaded, so if no provider is found the package is
			// scanned again on every call.
			if(hmProviders.Count == 0) // not initialized yet!
			{
				ArrayList al = ResUtils.GetTypesInPackage("belvitor.restore.database.providers");
				IDatabaseProvider dbp;
				foreach(Type type in al)
				{
					// Each matching type needs a public parameterless constructor, otherwise
					// GetConstructor returns null and the Invoke call throws.
					if(type.GetInterface("belvitor.restore.database.IDatabaseProvider", false) != null)
					{
						dbp = (IDatabaseProvider)type.GetConstructor(Type.EmptyTypes).Invoke(null);
						// Hashtable.Add throws on a duplicate key, so descriptive names must be
						// unique across providers.
						hmProviders.Add(dbp.GetDescriptiveName(), dbp);
					}
				}
			}//if: not initialized yet!
		}

		internal static void TermProviderFactory()
		{
			// The next lookup after clearing rescans and builds new provider instances.
			hmProviders.Clear();
		}

		#endregion

		/// <summary>Get a list of all available database providers</summary>
		/// <returns>ArrayList containing all available database providers</returns>
		internal static ArrayList GetDatabaseProviderList()
		{
			InitProviderFactory();

			// The list holds descriptive names, not provider objects.
			ArrayList al = new ArrayList(hmProviders.Keys);
			al.Sort();
			return al;
		}

		/// <summary>Get the application's default database provider name</summary>
		/// <returns>Default database provider long name (descriptive name)</returns>
		internal static string GetDefaultDatabaseProviderName()
		{
			// Must equal some provider's descriptive name, or DatabaseInfo gets no provider
			// defaults.
			return "MS SQL Server";
		}

		/// <summary>Get database provider by its descriptive name</summary>
		/// <param name="sDescrName"> "Firebird (Embedded)"</param>
		/// <returns>Database provider</returns>
		internal static IDatabaseProvider GetDatabaseProviderByDescrName(string sDescrName)
		{
			InitProviderFactory();

			if(sDescrName == null || sDescrName.Length == 0)
				return null;

			return (IDatabaseProvider)hmProviders[sDescrName];
		}

		/// <summary>Get database provider by its short name</summary>
		/// <param name="sShortName"> "fb"</param>
		/// <returns>Database provider</returns>
		internal static IDatabaseProvider GetDatabaseProviderByShortName(string sShortName)
		{
			InitProviderFactory();

			if(sShortName == null || sShortName.Length == 0)
				return null;

			// trying to get the provider by its short name
			// we have to iterate through the database provider table
			IDatabaseProvider dbp;
			// Linear scan with a case-sensitive match; if two providers share a short name, which
			// one is returned depends on hashtable order.
			foreach(string s in hmProviders.Keys)
			{
				dbp = (IDatabaseProvider)hmProviders[s];
				if(dbp.GetShortName().Equals(sShortName))
					return dbp;
			}

			return null;
		}
	}
}
