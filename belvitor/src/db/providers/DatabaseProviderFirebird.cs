using System;
using System.Text;
using System.IO;
using System.Data;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;

using belvitor.db.config;
using belvitor.gui.tools;

namespace belvitor.db.providers
{
	/// <summary>
	/// Database provider for Firebird
	/// </summary>
	public class DatabaseProviderFirebird : IDatabaseProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DatabaseProviderFirebird()
		{
		}

		/// <summary>
		/// Provider name (descriptive name of the provider)
		/// </summary>
		/// <returns>Provider name</returns>
		public string GetDescriptiveName()
		{
			return "Firebird Server";
		}

		/// <summary>
		/// Provider short name (identifier)
		/// </summary>
		/// <returns>Provider short name</returns>
		public string GetShortName()
		{
			return "firebird";
		}

		/// <summary>
		/// Provider ADO.NET name (for DB connection)
		/// </summary>
		/// <returns>ADO.NET name (for DB connection)</returns>
		public string GetDbProviderName()
		{
			// Returns an empty name; the connection is described by the NHibernate driver from
			// GetDbDriver.
			return String.Empty;
		}

		/// <summary>
		/// Provider NHibernate driver name
		/// </summary>
		/// <returns>NHibernate driver name</returns>
		public string GetDbDriver()
		{
			return "NHibernate.Driver.FirebirdClientDriver";
		}

		/// <summary>
		/// Provider connection string
		/// </summary>
		/// <param name="dbInfo">Basic database information</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		/// <returns>Provider connection string</returns>
		public string GetDbConnectionString(DatabaseInfo dbInfo, string sDbName, bool bInSharedDir)
		{
			// A database is a file named after it with the .fdb extension; for example "docs"
			// becomes "<database dir>/docs.fdb". With no name, Database is left out and the string
			// reaches only the server.
			string sDbFullPath;
			if (sDbName != null && sDbName.Length > 0)
				sDbFullPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			else
				sDbFullPath = "";

			StringBuilder sb = new StringBuilder();
			sb.Append("DataSource=" ).Append(dbInfo.dbServer);
			// Port is written only when a special port is enabled and non-empty. Otherwise the
			// client uses its default, 3050.
			if (dbInfo.dbUseSpecPort && dbInfo.dbPort != null && dbInfo.dbPort.Length > 0)
				sb.Append(";Port=").Append(dbInfo.dbPort);
			if (sDbName != null && sDbName.Length > 0)
				sb.Append(";Database=").Append(sDbFullPath);
			sb.Append(";User=").Append(dbInfo.dbUser);
			sb.Append(";Password=").Append(dbInfo.dbPass);
			// The result reads like "DataSource=host;Port=…;Database=…;User=…;Password=…;".
			sb.Append(";");
			return sb.ToString();
		}

		/// <summary>
		/// Is provider demanding database name in GetDbConnectionString ?
		/// This information is also a hint for dialogs to show
		/// </summary>
		/// <returns>true if provider is demanding database name in GetDbConnectionString</returns>
		public bool IsDatabaseNameMandatory()
		{
			// True because the Database key is built from the name; without it there is no file
			// path.
			return true;
		}

		/// <summary>
		/// Provider hibernate dialect name
		/// </summary>
		/// <returns>Hibernate dialect name</returns>
		public string GetDbDialect()
		{
			return "NHibernate.Dialect.FirebirdDialect";
		}

		/// <summary>
		/// Provider database server default port
		/// </summary>
		/// <returns>Database server default port</returns>
		public string GetDefaultPort()
		{
			return "3050";
		}

		/// <summary>
		/// Database server instance where BelviTor database is to be installed
		/// If null is returned, then default provider instance is used
		/// </summary>
		/// <returns>Database server instance where BelviTor database is to be installed</returns>
		public string GetDefaultDbInstance()
		{
			return null;
		}

		/// <summary>
		/// Sysadmin username
		/// </summary>
		/// <returns>Sysadmin username</returns>
		public string GetSysadminUsername()
		{
			return "SYSDBA";
		}

		/// <summary>
		/// Sysadmin password
		/// </summary>
		/// <returns>Sysadmin password</returns>
		public string GetSysadminPassword()
		{
			char[] pass = { 'm', 'a', 's', 't', 'e', 'r', 'k', 'e', 'y' };
			return new string(pass);
		}

		/// <summary>
		/// Default username
		/// </summary>
		/// <returns>Default username</returns>
		public string GetDefaultUsername()
		{
			return "SYSDBA";
		}

		/// <summary>
		/// Default password
		/// </summary>
		/// <returns>Default password</returns>
		public string GetDefaultPassword()
		{
			char[] pass = { 'm', 'a', 's', 't', 'e', 'r', 'k', 'e', 'y' };
			return new string(pass);
		}

		/// <summary>
		/// Is by default windows authentication used?
		/// </summary>
		/// <returns>true if by default windows authentication is used</returns>
		public bool IsByDefaultUseWinAuth()
		{
			return false;
		}

		/// <summary>
		/// Is by default used TCP/IP connection
		/// </summary>
		/// <returns>true if by default TCP/IP connection is used</returns>
		public bool IsByDefaultUseTcpConn()
		{
			return true;
		}

		/// <summary>
		/// Is by default specified port used?
		/// </summary>
		/// <returns>true if by default specified port is used</returns>
		public bool IsByDefaultUseSpecPort()
		{
			return false;
		}

		/// <summary>
		/// Can SQL username match SQL sysadmin?
		/// </summary>
		/// <returns>true if username can match sysadmin</returns>
		public bool CanUsernameMatchSysadmin()
		{
			return true;
		}

		/// <summary>
		/// Checks whether or not a particular database exists
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="sServerName">Database server name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		/// <returns>true if database exists</returns>
		public bool IsDatabaseExists(IDbConnection conn, String sDbName, string sServerName, bool bInSharedDir)
		{
			// Only the local file system is checked, so a database on another server always
			// reports false.
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				return false;

			String sDbFullPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			return File.Exists(sDbFullPath);
		}

		/// <summary>
		/// Creates new database (this database should not be already created)
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="sServerName">Database server name</param>
		/// <param name="sDbLanguage">Language</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		public void CreateDatabase(IDbConnection conn, string sDbName, string sServerName, string sDbLanguage, bool bInSharedDir)
		{
			// The target is a path on this machine's disk, so only a local server can own it.
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				throw new Exception(LangUtils.GetResString("dbCreateLocalhostOnly"));

			// Copy database from $appexecdir\db\resources\empty.fdb to $dbdir\$dbname.fdb
			String sSrcFile = Globals.GetAppExecDir() + Path.DirectorySeparatorChar + "db" + Path.DirectorySeparatorChar + "resources" + Path.DirectorySeparatorChar + "empty.fdb";
			String sDestFile = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			if (File.Exists(sSrcFile))
			{
				// Copying the template overwrites any existing file of the same name.
				File.Copy(sSrcFile, sDestFile, true);
				return;
			}

			// no empty.fdb beside the program: the local server creates the empty database (UTF8, page size 4096)
			FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
			cs.DataSource = sServerName;
			cs.Database = sDestFile;
			cs.UserID = GetSysadminUsername();
			cs.Password = GetSysadminPassword();
			cs.Charset = "UTF8";
			// Uses the sysadmin login, not the configured user. Forced writes are on and an
			// existing file is overwritten.
			FbConnection.CreateDatabase(cs.ToString(), 4096, true, true);
		}

		/// <summary>
		/// Deletes database (this database should already exist)
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="sServerName">Database server name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		public void DeleteDatabase(IDbConnection conn, string sDbName, string sServerName, bool bInSharedDir)
		{
			if (!NetUtils.IsDbServerLocalHost(sServerName))
				throw new Exception(LangUtils.GetResString("dbDeleteLocalhostOnly"));

			String sDbFullPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			// A missing file is not an error; the call then does nothing.
			if (File.Exists(sDbFullPath))
				File.Delete(sDbFullPath);
		}

		/// <summary>
		/// Provider service output handler
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private static void ServiceOutput(object sender, ServiceOutputEventArgs e)
		{
			// Backup and restore run verbose, and each progress line goes to the debug log.
			Globals.LogDebugMessage(e.Message);
		}

		/// <summary>
		/// Creates new login for database and database access rights for specified username
		/// (Username should not already exist)
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="sDbUser">Database user name to create</param>
		/// <param name="sDbPass">Database user password to create</param>
		/// <returns>True if this feature is supported and succeeded, false otherwise</returns>
		public bool CreateDatabaseLogin(IDbConnection conn, String sDbName, String sDbUser, String sDbPass)
		{
			// Login creation is not supported here; false tells the caller to skip it.
			return false;
		}

		/// <summary>
		/// Is supplying primary key value needed when creating new DAO
		/// </summary>
		/// <returns>true if supplying primary key value is needed when creating new DAO</returns>
		public bool IsSupplyPrimaryKeyValue()
		{
			// New records must be given their primary key value before they are saved.
			return true;
		}

		/// <summary>
		/// Compacts and repairs specified file based database
		/// If provider doesn't support this feature - nothing should be done
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="dbInfo">Basic database information</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		public void CompactRepairDatabase(IDbConnection conn, DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			// Compacting is a backup to "<name>.tmp" beside the .fdb, then a restore over the
			// .fdb, which rebuilds the file.
			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			String sDbBackupPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".tmp";

			FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
			cs.UserID = dbInfo.dbUser;
			cs.Password = dbInfo.dbPass;
			cs.Database = sDbFilePath;
			cs.DataSource = dbInfo.dbServer;
			if (dbInfo.dbUseSpecPort && dbInfo.dbPort != null && dbInfo.dbPort.Length > 0)
				cs.Port = Int32.Parse(dbInfo.dbPort);

			// A .tmp left by an earlier run is removed so the backup starts from an empty file.
			if (File.Exists(sDbBackupPath))
				File.Delete(sDbBackupPath);

			FbBackup backup = new FbBackup();
			backup.ConnectionString = cs.ToString();
			backup.BackupFiles.Add(new FbBackupFile(sDbBackupPath, 2048));
			backup.Verbose = true;
			// IgnoreLimbo lets the backup proceed past transactions left in limbo.
			backup.Options = FbBackupFlags.IgnoreLimbo;
			backup.ServiceOutput += ServiceOutput;
			backup.Execute();

			FbRestore restore = new FbRestore();
			restore.ConnectionString = cs.ToString();
			restore.BackupFiles.Add(new FbBackupFile(sDbBackupPath, 2048));
			restore.Verbose = true;
			restore.PageSize = 4096;
			// Replace overwrites the live .fdb, and Create makes it if missing. The page size
			// matches the 4096 used when creating a database.
			restore.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
			restore.ServiceOutput += ServiceOutput;
			restore.Execute();

			// Reached only if both steps succeed; an exception from backup or restore leaves the
			// .tmp in place.
			if (File.Exists(sDbBackupPath))
				File.Delete(sDbBackupPath);

			return;
		}

		/// <summary>
		/// Backups database
		/// If provider doesn't support this feature - nothing should be done
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="dbInfo">Basic database information</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		public void BackupDatabase(IDbConnection conn, DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			// The backup goes to "<name>.fbk" beside the database, the same path RestoreDatabase
			// reads, so the two must stay in step.
			String sDbBackupPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fbk";

			FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
			cs.UserID = dbInfo.dbUser;
			cs.Password = dbInfo.dbPass;
			cs.Database = sDbFilePath;
			cs.DataSource = dbInfo.dbServer;
			if (dbInfo.dbUseSpecPort && dbInfo.dbPort != null && dbInfo.dbPort.Length > 0)
				cs.Port = Int32.Parse(dbInfo.dbPort);

			FbBackup backup = new FbBackup();
			backup.ConnectionString = cs.ToString();
			backup.BackupFiles.Add(new FbBackupFile(sDbBackupPath, 2048));
			backup.Verbose = true;
			backup.Options = FbBackupFlags.IgnoreLimbo;
			backup.ServiceOutput += ServiceOutput;
			backup.Execute();

			return;
		}

		/// <summary>
		/// Restores database 
		/// If provider doesn't support this feature - nothing should be done
		/// </summary>
		/// <param name="conn">Database connection</param>
		/// <param name="dbInfo">Basic database information</param>
		/// <param name="sDbName">Database name</param>
		/// <param name="bInSharedDir">true if db is in shared dir</param>
		public void RestoreDatabase(IDbConnection conn, DatabaseInfo dbInfo, String sDbName, bool bInSharedDir)
		{
			String sDbFilePath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fdb";
			String sDbBackupPath = DbAdminUtils.GetDatabaseDir(sDbName, bInSharedDir) + Path.DirectorySeparatorChar + sDbName + ".fbk";
			// Fails before connecting if no .fbk exists, so the current database is left
			// untouched.
			if (!File.Exists(sDbBackupPath))
				throw new Exception(LangUtils.GetResString("dbBackupNotFound"));

			FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
			cs.UserID = dbInfo.dbUser;
			cs.Password = dbInfo.dbPass;
			cs.Database = sDbFilePath;
			cs.DataSource = dbInfo.dbServer;
			if (dbInfo.dbUseSpecPort && dbInfo.dbPort != null && dbInfo.dbPort.Length > 0)
				cs.Port = Int32.Parse(dbInfo.dbPort);

			FbRestore restore = new FbRestore();
			restore.ConnectionString = cs.ToString();
			restore.BackupFiles.Add(new FbBackupFile(sDbBackupPath, 2048));
			restore.Verbose = true;
			restore.PageSize = 4096;
			// Replace overwrites the current database with the backup's contents.
			restore.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
			restore.ServiceOutput += ServiceOutput;
			restore.Execute();

			return;
		}

	}
}
