/*
 * Contract that each database back end implements, so DatabaseProviderFactory can register it by
 * descriptive name and DatabaseInfo can read its defaults. It supplies names, driver and dialect,
 * a connection string built from a DatabaseInfo, default and sysadmin credentials, and operations
 * that check, create, delete, compact, back up and restore a database over an open IDbConnection.
 */
using System.Data;

using belvitor.db.config;

namespace belvitor.db.providers
{
	public interface IDatabaseProvider
	{
		string GetDescriptiveName();
		string GetShortName();
		string GetDbProviderName();
		string GetDbDriver();
		/// <summary>
		/// The shared-directory choice is passed as its own argument, separate from the
		/// dbInSharedDir value held in DatabaseInfo.
		/// </summary>
		string GetDbConnectionString(DatabaseInfo dbInfo, string sDbName, bool bInSharedDir);
		bool IsDatabaseNameMandatory();
		string GetDbDialect();
		string GetDefaultPort();
		string GetDefaultDbInstance();
		string GetSysadminUsername();
		string GetSysadminPassword();
		string GetDefaultUsername();
		string GetDefaultPassword();
		bool IsByDefaultUseWinAuth();
		bool IsByDefaultUseTcpConn();
		bool IsByDefaultUseSpecPort();
		bool CanUsernameMatchSysadmin();
		bool IsDatabaseExists(IDbConnection conn, string sDbName, string sServerName, bool bInSharedDir);
		void CreateDatabase(IDbConnection conn, string sDbName, string sServerName, string sDbLanguage, bool bInSharedDir);
		void DeleteDatabase(IDbConnection conn, string sDbName, string sServerName, bool bInSharedDir);
		bool CreateDatabaseLogin(IDbConnection conn, string sDbName, string sDbUser, string sDbPass);
		bool IsSupplyPrimaryKeyValue();
		void CompactRepairDatabase(IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir);
		void BackupDatabase(IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir);
		void RestoreDatabase(IDbConnection conn, DatabaseInfo dbInfo, string sDbName, bool bInSharedDir);
	}
}
