/*
 * Holds the settings for one restore: provider name, server, port, credentials, two database names
 * and three connection flags, all as plain read/write properties. The constructor selects the
 * factory's default provider and copies its default credentials and flags over the field
 * initializers, which supply every other value.
 */
namespace belvitor.restore.database.config
{
	/// <summary>
	/// <b>BelviTor Database Restore utility</b>Database information
	/// </summary>
	public class DatabaseInfo
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public DatabaseInfo()
		{
			_dbProviderName = DatabaseProviderFactory.GetDefaultDatabaseProviderName();

			// This lookup triggers the factory's reflection-based provider scan on first use. If
			// no provider carries the default name, it returns null, and user, password and flags
			// keep their field defaults: empty strings, false, and true for TCP.
			IDatabaseProvider dbp = DatabaseProviderFactory.GetDatabaseProviderByDescrName(_dbProviderName);
			if(dbp != null)
			{
				_dbUser       = dbp.GetDefaultUsername();
				_dbPass       = dbp.GetDefaultPassword();
				_dbUseWinAuth = dbp.IsByDefaultUseWinAuth();
				_dbUseTcpConn = dbp.IsByDefaultUseTcpConn();
				_dbUseSpecPort = dbp.IsByDefaultUseSpecPort();
			}
		}

		#region Properties
		private bool _dbUseWinAuth;
		private bool _dbUseSpecPort;

		private string _dbProviderName = string.Empty;
		private string _dbServer       = "localhost";
		private string _dbPort         = string.Empty;

		private string _dbUser         = string.Empty;
		private string _dbPass         = string.Empty;

		private string _dbDmsData = "DMSDATA";
		private string _dbDmsRepo = "DMSREPO";

		/// <summary>
		/// Unlike the other two flags, this starts as true, so TCP stays enabled when no default
		/// provider is found.
		/// </summary>
		private bool _dbUseTcpConn = true;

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

		#endregion Properties
	}
}
