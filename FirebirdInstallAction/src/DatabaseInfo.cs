/*
 * Holds the connection settings for a Firebird database in plain get/set properties. The field
 * initializers and the constructor fill in the defaults, and ToString renders the settings as one
 * line for logging.
 */
using System;

namespace FirebirdInstallAction {
    internal class DatabaseInfo {
        private bool _dbUseWinAuth = false;
        private bool _dbUseSpecPort = false;
        private string _dbProviderName = String.Empty;
        private string _dbServer = "localhost";
        private string _dbPort = String.Empty;
        private string _dbUser = String.Empty;
        private string _dbPass = String.Empty;
        /// <summary>
        /// These are the default names of the two databases. Callers replace them through dbDmsData
        /// and dbDmsRepo.
        /// </summary>
        private string _dbDmsData = "DMSDATA";
        private string _dbDmsRepo = "DMSREPO";
        private bool _dbUseTcpConn = true;
        /// <summary>
        /// Both ask flags start true. Nothing in this class reads them, so their meaning rests with
        /// the code that sets and tests them.
        /// </summary>
        private bool _dbAskAutoCreateDb = true;
        private bool _dbAskCreateDb = true;

        /// <summary>
        /// Replaces the empty provider, user and password initializers with the Firebird defaults.
        /// It sets the three connection flags to the values their initializers already hold.
        /// </summary>
        public DatabaseInfo() {
            this._dbProviderName = "Firebird Server";
            this._dbUser = "SYSDBA";
            this._dbPass = "masterkey";

            this._dbUseWinAuth = false;
            this._dbUseTcpConn = true;
            this._dbUseSpecPort = false;

            string sServerInstance = null;
            if (sServerInstance != null && sServerInstance.Length > 0) {
                this._dbServer = this._dbServer + "\\" + sServerInstance;
            }

        }

        public string dbProviderName { get { return this._dbProviderName; } set { this._dbProviderName = value; } }
        public string dbServer { get { return this._dbServer; } set { this._dbServer = value; } }
        public string dbPort { get { return this._dbPort; } set { this._dbPort = value; } }
        public string dbUser { get { return this._dbUser; } set { this._dbUser = value; } }
        public string dbPass { get { return this._dbPass; } set { this._dbPass = value; } }
        public string dbDmsData { get { return this._dbDmsData; } set { this._dbDmsData = value; } }
        public string dbDmsRepo { get { return this._dbDmsRepo; } set { this._dbDmsRepo = value; } }
        public bool dbUseWinAuth { get { return this._dbUseWinAuth; } set { this._dbUseWinAuth = value; } }
        public bool dbUseTcpConn { get { return this._dbUseTcpConn; } set { this._dbUseTcpConn = value; } }
        public bool dbUseSpecPort { get { return this._dbUseSpecPort; } set { this._dbUseSpecPort = value; } }
        public bool dbAskAutoCreateDb { get { return this._dbAskAutoCreateDb; } set { this._dbAskAutoCreateDb = value; } }
        public bool dbAskCreateDb { get { return this._dbAskCreateDb; } set { this._dbAskCreateDb = value; } }

        /// <summary>
        /// The three booleans appear in parentheses in the order Windows auth, TCP, specific port,
        /// and the password is left out. With the defaults the text is "Provider: Firebird Server,
        /// Server: localhost, Port:  (False,True,False), User: SYSDBA, Data: DMSDATA, Repo:
        /// DMSREPO".
        /// </summary>
        public override string ToString() {
            return "Provider: " + this._dbProviderName
                + ", Server: " + this._dbServer
                + ", Port: " + this._dbPort
                + " (" + this._dbUseWinAuth + "," + this._dbUseTcpConn + "," + this._dbUseSpecPort
                + "), User: " + this._dbUser
                + ", Data: " + this._dbDmsData
                + ", Repo: " + this._dbDmsRepo;
        }
    }
}
