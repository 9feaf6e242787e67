// Stand-in for NHibernate.JetDriver (the NHibernate Contrib driver for MS Access / Jet OLE DB, not served for NHibernate 5):
// only JetDbConnection, which HibernateUtil.CloseConnection tests for and closes. It wraps an OleDbConnection as the real one does.
// Jet OLE DB is Windows-only; the Access provider's driver string still names the real driver and fails if chosen.
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace NHibernate.JetDriver
{
	public class JetDbConnection : DbConnection
	{
		private readonly OleDbConnection conn;

		public JetDbConnection() : this(new OleDbConnection()) { }
		public JetDbConnection(OleDbConnection connection) { conn = connection; }

		public override string ConnectionString { get { return conn.ConnectionString; } set { conn.ConnectionString = value; } }
		public override string Database { get { return conn.Database; } }
		public override string DataSource { get { return conn.DataSource; } }
		public override string ServerVersion { get { return conn.ServerVersion; } }
		public override ConnectionState State { get { return conn.State; } }
		public override void ChangeDatabase(string databaseName) { conn.ChangeDatabase(databaseName); }
		public override void Open() { conn.Open(); }
		public override void Close() { conn.Close(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return conn.BeginTransaction(isolationLevel); }
		protected override DbCommand CreateDbCommand() { return conn.CreateCommand(); }
	}
}
