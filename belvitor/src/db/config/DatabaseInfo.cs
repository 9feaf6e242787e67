/*
 * Holds the connection settings for one database: provider, server, port, credentials, the data
 * and repository database names, and connection flags. The constructor seeds them from the default
 * provider reported by DatabaseProviderFactory, so the factory's provider scan runs on first
 * construction. After that every value is a plain read/write property with no checks. ToString
 * prints all settings except the password and the two ask flags.
 */
using belvitor.db.providers;
using belvitor.gui.settings;

namespace belvitor.db.config
{
	public class DatabaseInfo
	{
		/// <summary>
		/// Overwritten in the constructor with the factory's default provider name.
		/// </summary>
		private string _dbProviderName = string.Empty;
		private string _dbServer = "localhost";
		private string _dbPort = string.Empty;
		private string _dbUser = string.Empty;
		private string _dbPass = string.Empty;
		private string _dbDmsData = "DMSDATA";
		private string _dbDmsRepo = "DMSREPO";

		private bool _dbUseWinAuth = false;
		private bool _dbUseTcpConn = true;
		private bool _dbUseSpecPort = false;
		private bool _dbInSharedDir = false;

		/// <summary>
		/// Both ask flags start true, and neither the constructor nor ToString reads or changes
		/// them.
		/// </summary>
		private bool _dbAskAutoCreateDb = true;
		private bool _dbAskCreateDb = true;

		public DatabaseInfo()
		{
			_dbProviderName = DatabaseProviderFactory.GetDefaultDatabaseProviderName();
			// A name that no registered provider carries makes the Hashtable lookup return null,
			// so the field defaults above stay in place.
			IDatabaseProvider dbProvider = DatabaseProviderFactory.GetDatabaseProviderByDescrName(_dbProviderName);
			
			// With no provider, user and password stay empty and the server stays plain localhost.
			if (dbProvider != null)
			{
				_dbUser = dbProvider.GetDefaultUsername();
				_dbPass = dbProvider.GetDefaultPassword();
				_dbUseWinAuth = dbProvider.IsByDefaultUseWinAuth();
				_dbUseTcpConn = dbProvider.IsByDefaultUseTcpConn();
				_dbUseSpecPort = dbProvider.IsByDefaultUseSpecPort();
				// The shared-directory flag comes from client settings rather than the provider,
				// yet it is only read when a provider was found.
				_dbInSharedDir = ClientSettings.IsDatabaseInCommonDir;

				// A non-empty instance name is appended after a backslash; for example, an
				// instance named INST gives the server localhost\INST, while null or empty keeps
				// localhost.
				string sInstance = dbProvider.GetDefaultDbInstance();
				if (sInstance != null && sInstance.Length > 0)
					_dbServer = _dbServer + "\\" + sInstance; 
			}
		}

		#region Public properties
		public string dbProviderName
		{
			get { return _dbProviderName; }
			set { _dbProviderName = value; }
		}
		public string dbServer
		{
			get { return _dbServer; }
			set { _dbServer = value; }
		}
		public string dbPort
		{
			get { return _dbPort; }
			set { _dbPort = value; }
		}
		public string dbUser
		{
			get { return _dbUser; }
			set { _dbUser = value; }
		}
		public string dbPass
		{
			get { return _dbPass; }
			set { _dbPass = value; }
		}
		public string dbDmsData
		{
			get { return _dbDmsData; }
			set { _dbDmsData = value; }
		}
		public string dbDmsRepo
		{
			get { return _dbDmsRepo; }
			set { _dbDmsRepo = value; }
		}
		public bool dbUseWinAuth
		{
			get { return _dbUseWinAuth; }
			set { _dbUseWinAuth = value; }
		}
		public bool dbUseTcpConn
		{
			get { return _dbUseTcpConn; }
			set { _dbUseTcpConn = value; }
		}
		public bool dbUseSpecPort
		{
			get { return _dbUseSpecPort; }
			set { _dbUseSpecPort = value; }
		}
		public bool dbInSharedDir
		{
			get { return _dbInSharedDir; }
			set { _dbInSharedDir = value; }
		}
		public bool dbAskAutoCreateDb
		{
			get { return _dbAskAutoCreateDb; }
			set { _dbAskAutoCreateDb = value; }
		}
		public bool dbAskCreateDb
		{
			get { return _dbAskCreateDb; }
			set { _dbAskCreateDb = value; }
		}
		#endregion

		/// <summary>
		/// The parenthesised booleans print as True or False, in the order Windows auth, TCP,
		/// specific port, shared directory.
		/// </summary>
		public override string ToString()
		{
			return "Provider: " + _dbProviderName + ", Server: " + _dbServer + ", Port: " + _dbPort +
				" (" + _dbUseWinAuth + "," + _dbUseTcpConn + "," + _dbUseSpecPort + "," + _dbInSharedDir +
				"), User: " + _dbUser + ", Data: " + _dbDmsData + ", Repo: " + _dbDmsRepo;
		}
	}
}
