/*
 * Provides the IDatabaseProvider answers for Jet .mdb files: fixed driver and dialect names, an
 * Admin user with an empty password, and connection strings built by GetConnStr. Administration
 * works directly on files. Each database is a file named after the database in the folder from
 * DbAdminUtils.GetDatabaseDir, and its backup is a .mbk file beside it. Creation, compaction and
 * backup drive COM components through ProgIDs and reflection, and each finally block releases the
 * COM object. Every operation on a file first checks that the server is the local host.
 * IsDatabaseExists returns false for a remote server, while the other operations throw.
 */
using System;
using System.Text;
using System.Data;
using System.Reflection;
using System.Web;
using System.IO;
using System.Runtime.InteropServices;
using belvitor.gui.tools;

namespace belvitor.db.providers
{
	public class DatabaseProviderMsAccess : IDatabaseProvider
	{
		public DatabaseProviderMsAccess()
		{
		}

		public String GetDescriptiveName()
		{
			return "Windows Jet Database";
		}

		public String GetShortName()
		{
			return "msaccess";
		}

		public String GetDbProviderName() {
			return String.Empty;
		}

		public String GetDbDriver() {
			return "NHibernate.JetDriver.JetDriver, NHibernate.JetDriver";
		}

		public String GetDbConnectionString(config.DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			// An empty or null name gives an empty path. GetConnStr then leaves out Data Source,
			// so the result names only the provider and engine type.
			String sDbFilePath = !String.IsNullOrEmpty(sDbName) ? DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".mdb" : String.Empty;
			return GetConnStr(sDbFilePath);
		}

		public bool IsDatabaseNameMandatory()
		{
			return true;
		}

		public String GetDbDialect()
		{
			return "NHibernate.JetDriver.JetDialect, NHibernate.JetDriver";
		}

		public String GetDefaultPort()
		{
			return null;
		}

		public String GetDefaultDbInstance()
		{
			return null;
		}

		public String GetSysadminUsername()
		{
			return "Admin";
		}

		public String GetSysadminPassword()
		{
			return String.Empty;
		}

		public String GetDefaultUsername()
		{
			return "Admin";
		}

		public String GetDefaultPassword()
		{
			return String.Empty;
		}

		public bool IsByDefaultUseWinAuth()
		{
			return false;
		}

		public bool IsByDefaultUseTcpConn()
		{
			return false;
		}

		public bool IsByDefaultUseSpecPort()
		{
			return false;
		}

		public bool CanUsernameMatchSysadmin()
		{
			return true;
		}

		/// <summary>
		/// This check never throws for a remote server. It only reports false.
		/// </summary>
		public bool IsDatabaseExists(IDbConnection conn, String sDbName, String sServerName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				return false;
			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";
			return File.Exists(sDbFilePath);
		}

		public void CreateDatabase(IDbConnection conn, String sDbName, String sServerName, String sDbLanguage, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				throw new Exception(LangUtils.GetResString("dbCreateLocalhostOnly"));

			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";

			// Any existing file is deleted first, so creating a database always replaces it and
			// starts from an empty file.
			if (File.Exists(sDbFilePath))
				File.Delete(sDbFilePath);
			if (!Directory.Exists(Path.GetDirectoryName(sDbFilePath)))
				Directory.CreateDirectory(Path.GetDirectoryName(sDbFilePath));

			Type objClassType = null;
			Object objCatalog = null;
			try
			{
				Globals.LogMessage("Trying to create database with ADOX.Catalog");
				// If the ProgID is not registered, this returns null, and CreateInstance then
				// throws. The catch below logs that and leaves objClassType null, which leads to
				// the template fallback.
				objClassType = Type.GetTypeFromProgID("ADOX.Catalog");
				objCatalog = Activator.CreateInstance(objClassType);
				String sConnStrCreateDb = GetConnStr(sDbFilePath);
				Object[] paramsCreateDb = new Object[1];
				paramsCreateDb[0] = sConnStrCreateDb;
				// Catalog.Create receives the same connection string the application uses. It
				// returns an open connection object, which is released at once so it does not keep
				// the new file open.
				Object objConn = objCatalog.GetType().InvokeMember
				   ("Create", BindingFlags.InvokeMethod, null, objCatalog, paramsCreateDb);
				if (objConn != null)
				{
					Marshal.ReleaseComObject(objConn);
				}
				Globals.LogMessage("Database " + sDbFilePath + " created successfully!");
			}
			catch (Exception e)
			{
				// A failure here is only logged, not thrown, so the template copy below can still
				// produce the database.
				Globals.LogError("Error creating DB by using ADOX.Catalog", e);
			}
			// COM object cleanup
			finally
			{
				if (objCatalog != null)
				{
					Marshal.ReleaseComObject(objCatalog);
				}
				objCatalog = null;
			}

			// The fallback runs when ADOX was unavailable or ran without leaving a file at the
			// target path.
			if ((objClassType == null) || (!File.Exists(sDbFilePath)))
			{
				// Use empty dbase
				String sTemplateDbFilePath =
					Globals.GetAppExecDir() + Path.DirectorySeparatorChar
						+ "db" + Path.DirectorySeparatorChar
						+ "resources" + Path.DirectorySeparatorChar
						+ (!WinUtils.IsWindows9x() ? "empty40.mdb" : "empty40.mdb");
				Globals.LogMessage("Copying ready-made database for empty db: " + sTemplateDbFilePath);
				// Overwrite is true, so the copy replaces any partial file left by a failed ADOX
				// attempt.
				File.Copy(sTemplateDbFilePath, sDbFilePath, true);
				Globals.LogMessage("Database " + sDbFilePath + " copied successfully!");
				return;
			}
		}

		public void DeleteDatabase(IDbConnection conn, String sDbName, String sServerName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				throw new Exception(LangUtils.GetResString("dbDeleteLocalhostOnly"));

			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";

			if (File.Exists(sDbFilePath))
				File.Delete(sDbFilePath);
		}

		/// <summary>
		/// Jet has no server logins, so this creates nothing and reports false.
		/// </summary>
		public bool CreateDatabaseLogin(IDbConnection conn, String sDbName, String sDbUser, String sDbPass)
		{
			// There is no user sysadms per se
			return false;
		}

		public bool IsSupplyPrimaryKeyValue()
		{
			return false;
		}

		/// <summary>
		/// For "C:\db\x.mdb" this returns "Provider=Microsoft.Jet.OLEDB.4.0;Data
		/// Source=C:\db\x.mdb;Jet OLEDB:Engine Type=5". Engine Type 5 selects the Jet 4.0 file
		/// format.
		/// </summary>
		private String GetConnStr(String sDbFilePath)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
			if (sDbFilePath != null && sDbFilePath.Length > 0)
				sb.Append("Data Source=" + sDbFilePath + ";");
			sb.Append("Jet OLEDB:Engine Type=5");
			return sb.ToString();
		}

		/// <summary>
		/// Compacts the live file into temp_db.mdb in the application temp folder, then swaps it
		/// into place. If CompactDatabase throws, the original file is untouched.
		/// </summary>
		public void CompactRepairDatabase(IDbConnection conn, config.DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(dbInfo.dbServer))
				throw new Exception(LangUtils.GetResString("dbDeleteLocalhostOnly"));

			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";
			String sConnStrOfficial = GetConnStr(sDbFilePath);
			String sTempDbFilePath = Globals.GetAppTempDir(true) + Path.DirectorySeparatorChar + "temp_db.mdb";
			String sConnStrTemp = GetConnStr(sTempDbFilePath);

			Object objJetEngine = null;
			try
			{
				objJetEngine = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
				// A leftover temp file from an earlier run is removed first, so the compact step
				// writes to a path that does not yet exist.
				if (File.Exists(sTempDbFilePath))
					File.Delete(sTempDbFilePath);

				Object[] paramsCompact = new Object[2];
				paramsCompact[0] = sConnStrOfficial;
				paramsCompact[1] = sConnStrTemp;
				objJetEngine.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, objJetEngine, paramsCompact);

				// The delete must come first, because File.Move fails when the destination already
				// exists.
				File.Delete(sDbFilePath);
				File.Move(sTempDbFilePath, sDbFilePath);
			}
			catch (Exception) {
				throw;
			}
			
			// COM object cleanup
			finally
			{
				if (objJetEngine != null)
				{
					Marshal.ReleaseComObject(objJetEngine);
				}
				objJetEngine = null;
			}
		}

		/// <summary>
		/// Backs up by compacting the live database into a .mbk file in the same folder. The live
		/// file stays in place, and any earlier .mbk is replaced, so only one backup is kept.
		/// </summary>
		public void BackupDatabase(IDbConnection conn, config.DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(dbInfo.dbServer))
				throw new Exception(LangUtils.GetResString("dbDeleteLocalhostOnly"));

			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";
			String sConnStrOfficial = GetConnStr(sDbFilePath);
			String sBackupDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mbk";
			String sConnStrBackup = GetConnStr(sBackupDbFilePath);

			Object objJetEngine = null;
			try
			{
				objJetEngine = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
				if (File.Exists(sBackupDbFilePath))
					File.Delete(sBackupDbFilePath);

				Object[] paramsBackup = new Object[2];
				paramsBackup[0] = sConnStrOfficial;
				paramsBackup[1] = sConnStrBackup;
				objJetEngine.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, objJetEngine, paramsBackup);
			}
			catch (Exception)
			{
				throw;
			}

			// COM object cleanup
			finally
			{
				if (objJetEngine != null)
				{
					Marshal.ReleaseComObject(objJetEngine);
				}
				objJetEngine = null;
			}
		}

		/// <summary>
		/// Restores by moving the .mbk over the .mdb. The backup file is consumed, so a second
		/// restore needs a new backup first.
		/// </summary>
		public void RestoreDatabase(IDbConnection conn, config.DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(dbInfo.dbServer))
				throw new Exception(LangUtils.GetResString("dbDeleteLocalhostOnly"));

			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mdb";
			String sBackupDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir)
				+ Path.DirectorySeparatorChar + sDbName + ".mbk";
			if (!File.Exists(sBackupDbFilePath))
				throw new Exception(LangUtils.GetResString("dbBackupNotFound"));

			try
			{
				// File.Delete does not throw when the file is absent, so a missing live database
				// still restores.
				File.Delete(sDbFilePath);
				File.Move(sBackupDbFilePath, sDbFilePath);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
