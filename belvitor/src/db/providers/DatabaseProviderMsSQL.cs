/*
 * Implements IDatabaseProvider for SQL Server. It reports the client provider, NHibernate driver
 * and dialect, builds connection strings from a DatabaseInfo, and runs administration commands
 * over an open IDbConnection supplied by the caller. The commands are kept as templates with %1
 * for the database name and %2 for a file path, and FillSql fills them before each run. Repair,
 * backup and restore switch the database to single-user mode, and a finally block switches it back
 * to multi-user. Two registry probes, one for the version-90 key and one for the installed
 * instance names, pick the network library and the default instance.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Data.SqlClient;

using belvitor.db.config;
using belvitor.gui.tools;

namespace belvitor.db.providers
{
	/// <summary>
	/// Summary description for DbProviderMsSQL.
	/// </summary>
	public class DatabaseProviderMsSQL : IDatabaseProvider
	{
		/// <summary>
		/// Returns one row per database; IsDatabaseExists reads only the first column, the name.
		/// </summary>
		private const string DB_ENUM_DATABASES = "exec sp_databases";
		private const string DB_CREATE_DATABASE = "CREATE DATABASE [%1]";
		/// <summary>
		/// Appended only for a local server. %1 becomes the logical file name and %2 the full path
		/// without an extension, so the data and log files sit side by side.
		/// </summary>
		private const string DB_CREATE_DATABASE_LOCATION = " ON (NAME = N'%1', FILENAME = N'%2.mdf') LOG ON (NAME = N'%1_log', FILENAME = N'%2.ldf') ";
		private const string DB_DELETE_DATABASE = "DROP DATABASE [%1]";

		private const string DB_LOGIN_CHECK_EXISTENCE = "select count(*) from master.dbo.syslogins where loginname = @user";
		private const string DB_LOGIN_ADD_USER = "exec sp_addlogin @user, @pass, @database, @lang";
		private const string DB_LOGIN_CHECK_ACCESS = "select count(*) from dbo.sysusers where name = @user and uid < 16382";
		private const string DB_LOGIN_GRANT_ACCESS = "exec sp_grantdbaccess @user";
		private const string DB_LOGIN_ADD_ROLE = "exec sp_addrolemember N'db_owner', @user";

		private const string DB_REPAIR_DATABASE = "DBCC CHECKDB (N'%1', REPAIR_REBUILD)";
		private const string DB_SHRINK_DATABASE = "DBCC SHRINKDATABASE (N'%1')";

		/// <summary>
		/// WITH INIT overwrites any backup sets already in the target file, and the restore's WITH
		/// REPLACE lets it overwrite the existing database.
		/// </summary>
		private const string DB_BACKUP_DATABASE = "BACKUP DATABASE [%1] TO DISK = N'%2' WITH INIT";
		private const string DB_RESTORE_DATABASE = "RESTORE DATABASE [%1] FROM DISK = N'%2' WITH REPLACE";

		/// <summary>
		/// ROLLBACK IMMEDIATE rolls back and disconnects other sessions instead of waiting for
		/// them, so the next command gets exclusive access.
		/// </summary>
		private const string DB_SINGLE_USER = "ALTER DATABASE [%1] SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
		private const string DB_MULTI_USER = "ALTER DATABASE [%1] SET MULTI_USER WITH ROLLBACK IMMEDIATE";

		public DatabaseProviderMsSQL()
		{

		}

		public string GetDescriptiveName()
		{
			return "MS SQL Server";
		}

		public string GetShortName()
		{
			return "mssql";
		}

		public string GetDbProviderName()
		{
			return "System.Data.SqlClient";
		}

		public string GetDbDriver()
		{
			return "NHibernate.Driver.SqlClientDriver";
		}

		public string GetDbConnectionString( DatabaseInfo dbInfo, string sDbName, bool bInSharedDir )
		{
			// Example: server "srv", TCP with special port "1500", database "docs" and SQL login
			// u/p give "Server=srv,1500;Network
			// Library=dbmssocn;Database=docs;Trusted_Connection=False;User Id=u;Password=p;".
			StringBuilder sTmp = new StringBuilder();

			sTmp.Append( "Server=" ).Append( dbInfo.dbServer );

			if( dbInfo.dbUseTcpConn )
			{
				// The port is added only when the special-port flag is on and a non-empty port is
				// set; otherwise no port is written.
				if( dbInfo.dbUseSpecPort && dbInfo.dbPort != null && dbInfo.dbPort.Length > 0 )
				{
					sTmp.Append( "," ).Append( dbInfo.dbPort );
				}
				sTmp.Append( ";Network Library=dbmssocn" );
			}
			else
			{
				// Without TCP, a local network library is named only when the version-90 registry
				// key exists and the server is this machine; otherwise no library is named.
				int iver = GetInstalledSqlVersion();
				if( iver >= 90 && NetUtils.IsDbServerLocalHost( dbInfo.dbServer ) )
					sTmp.Append( ";Network Library=dbmslpcn" );
			}

			// A null or empty name leaves Database out, so the login's default database applies.
			if( sDbName != null && sDbName.Length > 0 )
				sTmp.Append( ";Database=" ).Append( sDbName );

			if( !dbInfo.dbUseWinAuth )
			{
				sTmp.Append( ";Trusted_Connection=False" );
				sTmp.Append( ";User Id=" ).Append( dbInfo.dbUser );
				sTmp.Append( ";Password=" ).Append( dbInfo.dbPass );
			}
			else
			{
				sTmp.Append( ";Trusted_Connection=True" );
			}

			sTmp.Append( ";" );

			return sTmp.ToString();
		}

		public bool IsDatabaseNameMandatory()
		{
			return false;
		}

		public string GetDbDialect()
		{
			return "NHibernate.Dialect.MsSql2000Dialect";
		}

		public string GetDefaultPort()
		{
			return "1433";
		}

		public string GetDefaultDbInstance()
		{
			// Returns SQLEXPRESS only when the version-90 key exists and that instance is listed
			// in the registry; otherwise it returns null.
			int iver = GetInstalledSqlVersion();
			List<string> aInstances = GetInstancesList();
			if ( iver >= 90 && aInstances.Contains( "SQLEXPRESS" ) )
				return "SQLEXPRESS";
			return null;
		}

		public string GetSysadminUsername()
		{
			return "sa";
		}

		public string GetSysadminPassword()
		{
			return "";
		}

		public string GetDefaultUsername()
		{
			char[] cc = new char[] { 'd', 'm', 's', 'u', 's', 'e', 'r' };
			return new string( cc );
		}

		public string GetDefaultPassword()
		{
			return "DEFAULT_DB_PASSWORD";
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
			return false;
		}

		public bool IsDatabaseExists( IDbConnection conn, string sDbName, string sServerName, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;
			IDataReader dbread = null;

			try
			{
				dbcmd = conn.CreateCommand();
				dbcmd.CommandText = DB_ENUM_DATABASES;
				dbread = dbcmd.ExecuteReader();

				while ( dbread.Read() )
				{
					string sCatalog = ( string )dbread[0 ];
					// Names are compared case-insensitively. If no row matches, the reader is
					// closed and false is returned.
					if ( sCatalog.Equals( sDbName, StringComparison.InvariantCultureIgnoreCase ) )
						return true;
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbread != null )
					dbread.Close();

				if ( dbcmd != null )
					dbcmd.Dispose();
			}

			return false;
		}

		public void CreateDatabase( IDbConnection conn, string sDbName, string sServerName, string sDbLanguage, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;

			try
			{
				string sDir = DbAdminUtils.GetDatabaseDir( sDbName, bInSharedDir );
				// The path is the directory, a separator and the database name with no extension;
				// each file suffix is appended where the path is used.
				string sPath = sDir + System.IO.Path.DirectorySeparatorChar + sDbName;

				if ( NetUtils.IsDbServerLocalHost( sServerName ) )
				{
					// fix to avoid silly exception whos reason is unknown
					try
					{
						string sMdf = sPath + ".mdf";
						if ( File.Exists( sMdf ) ) File.Delete( sMdf );

						string sLdf = sPath + ".ldf";
						if ( File.Exists( sLdf ) ) File.Delete( sLdf );

						string sNdf = sPath + ".ndf";
						if ( File.Exists( sNdf ) ) File.Delete( sNdf );
					}
					catch ( Exception err )
					{
						// A failure to remove leftover files is only logged, so creation still
						// goes ahead.
						Globals.LogError( err );
					}
				}

				string sSql = DB_CREATE_DATABASE;
				// File placement is given only for a local server, so a remote server chooses its
				// own file locations.
				if ( NetUtils.IsDbServerLocalHost( sServerName ) )
					sSql += DB_CREATE_DATABASE_LOCATION;

				string sCollate = "Latin1_General_CI_AS";
				// Only the language code "bg" selects a Cyrillic collation; any other value,
				// including null, gets Latin1.
				if ( sDbLanguage == "bg" )
					sCollate = "Cyrillic_General_CI_AS";

				sSql += " COLLATE " + sCollate;

				dbcmd = conn.CreateCommand();
				// Example: local server, name "docs" and language "bg" yield CREATE DATABASE
				// [docs] ON (NAME = N'docs', FILENAME = N'<dir>\docs.mdf') LOG ON (NAME =
				// N'docs_log', FILENAME = N'<dir>\docs.ldf') COLLATE Cyrillic_General_CI_AS.
				dbcmd.CommandText = FillSql( sSql, sDbName, sPath );
				dbcmd.ExecuteNonQuery();

				dbcmd.CommandText = FillSql( DB_MULTI_USER, sDbName, null );
				dbcmd.ExecuteNonQuery();
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}
		}

		public void DeleteDatabase( IDbConnection conn, string sDbName, string sServerName, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;

			try
			{
				dbcmd = conn.CreateCommand();

				// Single-user mode first drops other connections, which would otherwise block the
				// drop.
				dbcmd.CommandText = FillSql( DB_SINGLE_USER, sDbName, null );
				dbcmd.ExecuteNonQuery();

				dbcmd.CommandText = FillSql( DB_DELETE_DATABASE, sDbName, null );
				dbcmd.ExecuteNonQuery();

				if ( NetUtils.IsDbServerLocalHost( sServerName ) )
				{
					string sDir = DbAdminUtils.GetDatabaseDir( sDbName, bInSharedDir );
					// The database directory is removed only when it is already empty, so any
					// other files left there survive.
					if ( Directory.GetDirectories( sDir ).Length == 0 && Directory.GetFiles( sDir ).Length == 0 )
						Directory.Delete( sDir, true );
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}
		}

		public bool CreateDatabaseLogin( IDbConnection conn, string sDbName, string sDbUser, string sDbPass )
		{
			bool bNewUser = false;
			IDbCommand dbcmd = null;

			try
			{
				dbcmd = conn.CreateCommand();
				dbcmd.Parameters.Clear();

				dbcmd.CommandText = DB_LOGIN_CHECK_EXISTENCE;
				dbcmd.Parameters.Add( new SqlParameter( "@user", sDbUser ) );
				// count(*) comes back as an int, so the cast holds. The login is created only when
				// no login has that name.
				bool bExist = ( int )dbcmd.ExecuteScalar() > 0;
				if ( !bExist )
				{
					dbcmd.Parameters.Clear();

					dbcmd.CommandText = DB_LOGIN_ADD_USER;
					dbcmd.Parameters.Add( new SqlParameter( "@user", sDbUser ) );
					dbcmd.Parameters.Add( new SqlParameter( "@pass", sDbPass ) );
					// The database name is passed as the new login's default database, with
					// us_english as its language.
					dbcmd.Parameters.Add( new SqlParameter( "@database", sDbName ) );
					dbcmd.Parameters.Add( new SqlParameter( "@lang", "us_english" ) );
					dbcmd.ExecuteNonQuery();
					// Only this branch makes the method return true; an existing login gives false
					// even though access and role are still set.
					bNewUser = true;
				}

				dbcmd.Parameters.Clear();

				// This check and the grant run against the connection's current database, not the
				// one named in sDbName.
				dbcmd.CommandText = DB_LOGIN_CHECK_ACCESS;
				dbcmd.Parameters.Add( new SqlParameter( "@user", sDbUser ) );
				bExist = ( int )dbcmd.ExecuteScalar() > 0;
				if ( !bExist )
				{
					dbcmd.Parameters.Clear();

					dbcmd.CommandText = DB_LOGIN_GRANT_ACCESS;
					dbcmd.Parameters.Add( new SqlParameter( "@user", sDbUser ) );
					dbcmd.ExecuteNonQuery();
				}

				dbcmd.Parameters.Clear();

				// Role membership is requested on every call, whether or not the login or the user
				// already existed.
				dbcmd.CommandText = DB_LOGIN_ADD_ROLE;
				dbcmd.Parameters.Add( new SqlParameter( "@user", sDbUser ) );
				dbcmd.ExecuteNonQuery();
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}

			return bNewUser;
		}

		public bool IsSupplyPrimaryKeyValue()
		{
			return false;
		}

		private int GetInstalledSqlVersion()
		{
			// The version defaults to 80 and becomes 90 only if the version-90 key opens; a
			// registry error also leaves 80.
			int iver = 80;
			try
			{
				RegistryKey subkey = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Microsoft SQL Server\90" );
				if ( subkey != null )
				{
					iver = 90;
					subkey.Close();
				}
			}
			catch ( Exception ) { }

			return iver;
		}

		private List<string> GetInstancesList()
		{
			List<string> aList = new List<string>();
			try
			{
				RegistryKey subkey = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Microsoft SQL Server" );
				if ( subkey != null )
				{
					// When the value is absent, the string.Empty default fails the string[] cast,
					// and the catch returns an empty list.
					string[] aNames = ( string[] )( subkey.GetValue( "InstalledInstances", string.Empty ) );
					subkey.Close();

					aList.AddRange( aNames );
				}
			}
			catch ( Exception ) { }

			return aList;
		}

		// fills %1 (database name) and %2 (file path) in one pass, quoted for their place in the statement
		private static string FillSql( string sTemplate, string sName, string sPath )
		{
			// Null inputs become empty strings, so a template without %2 can be filled with a null
			// path.
			string sSafeName = sName ?? string.Empty;
			string sSafePath = sPath ?? string.Empty;
			// The regex tries [%1] before bare %1, so a bracketed name gets its ] doubled and a
			// quoted name gets its ' doubled; for example, a]b'c becomes [a]]b'c] and a]b''c.
			// Replaced text is not scanned again, so a name that holds %2 stays literal.
			return Regex.Replace( sTemplate, @"\[%1\]|%1|%2", delegate( Match m )
			{
				if ( m.Value == "[%1]" )
					return "[" + sSafeName.Replace( "]", "]]" ) + "]";
				if ( m.Value == "%1" )
					return sSafeName.Replace( "'", "''" );
				return sSafePath.Replace( "'", "''" );
			} );
		}

		public void CompactRepairDatabase( IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;

			try
			{
				dbcmd = conn.CreateCommand();
				// Allows each command 180 seconds rather than the provider default.
				dbcmd.CommandTimeout = 180;

				dbcmd.CommandText = FillSql( DB_SINGLE_USER, sDbName, null );
				dbcmd.ExecuteNonQuery();

				try
				{
					dbcmd.CommandText = FillSql( DB_REPAIR_DATABASE, sDbName, null );
					dbcmd.ExecuteNonQuery();

					dbcmd.CommandText = FillSql( DB_SHRINK_DATABASE, sDbName, null );
					dbcmd.ExecuteNonQuery();
				}
				catch ( Exception )
				{
					throw;
				}
				finally
				{
					// A failed repair or shrink still tries to return the database to multi-user
					// mode; an exception raised here replaces the earlier one.
					dbcmd.CommandText = FillSql( DB_MULTI_USER, sDbName, null );
					dbcmd.ExecuteNonQuery();
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}

		}

		public void BackupDatabase( IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;

			try
			{
				dbcmd = conn.CreateCommand();
				dbcmd.CommandTimeout = 180;

				dbcmd.CommandText = FillSql( DB_SINGLE_USER, sDbName, null );
				dbcmd.ExecuteNonQuery();

				try
				{
					// A bare file name with no directory is sent to the server.
					string sBak = sDbName + ".bak";
					dbcmd.CommandText = FillSql( DB_BACKUP_DATABASE, sDbName, sBak );
					dbcmd.ExecuteNonQuery();
				}
				catch ( Exception )
				{
					throw;
				}
				finally
				{
					dbcmd.CommandText = FillSql( DB_MULTI_USER, sDbName, null );
					dbcmd.ExecuteNonQuery();
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}

		}

		public void RestoreDatabase( IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir )
		{
			IDbCommand dbcmd = null;

			try
			{
				dbcmd = conn.CreateCommand();
				dbcmd.CommandTimeout = 180;

				dbcmd.CommandText = FillSql( DB_SINGLE_USER, sDbName, null );
				dbcmd.ExecuteNonQuery();

				try
				{
					string sBak = sDbName + ".bak";
					// Reads the same name.bak file that BackupDatabase writes.
					dbcmd.CommandText = FillSql( DB_RESTORE_DATABASE, sDbName, sBak );
					dbcmd.ExecuteNonQuery();
				}
				catch ( Exception )
				{
					throw;
				}
				finally
				{
					dbcmd.CommandText = FillSql( DB_MULTI_USER, sDbName, null );
					dbcmd.ExecuteNonQuery();
				}
			}
			catch ( Exception )
			{
				throw;
			}
			finally
			{
				if ( dbcmd != null )
					dbcmd.Dispose();
			}

		}

	}
}
