// The stand-in for SQL Server over PostgreSQL: connection and transaction over Npgsql.
// The connection string is an Npgsql one (Host=...;Port=...;Database=...;Search Path=dbo,public).
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner;

        /// <summary>The transaction begun on this connection and not yet finished, if any.</summary>
        internal StandInTransaction CurrentTransaction;

        public StandInConnection() : this(string.Empty)
        {
        }

        public StandInConnection(string connectionString)
        {
            Inner = new NpgsqlConnection(connectionString);
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString
        {
            get => Inner.ConnectionString;
            set => Inner.ConnectionString = value ?? string.Empty;
        }

        public override int ConnectionTimeout => Inner.ConnectionTimeout;
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        /// <summary>
        /// This gives the PostgreSQL server's version string from Npgsql, not a SQL Server version
        /// as SqlConnection reports. Code that reads SQL Server release numbers from it gets other
        /// numbers.
        /// </summary>
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        protected override DbProviderFactory DbProviderFactory => StandInFactory.Instance;

        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void EnlistTransaction(System.Transactions.Transaction transaction) => Inner.EnlistTransaction(transaction);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            CurrentTransaction = new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection _connection;
        internal readonly NpgsqlTransaction Inner;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => _connection;

        public override void Commit()
        {
            Inner.Commit();
            Finish();
        }

        public override void Rollback()
        {
            Inner.Rollback();
            Finish();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
                Finish();
            }
            base.Dispose(disposing);
        }

        private void Finish()
        {
            if (_connection.CurrentTransaction == this)
            {
                _connection.CurrentTransaction = null;
            }
        }
    }
}
