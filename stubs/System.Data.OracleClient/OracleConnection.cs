// Stand-in for Oracle's client and database: the connection is a PostgreSQL one, opened through Npgsql.
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection connection;

        public OracleConnection(string connectionString)
        {
            // This stub reads an Npgsql connection string (Host, Port, Username), not the
            // library's Data Source form.
            connection = new NpgsqlConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return connection.State; }
        }

        public void Open()
        {
            connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        public OracleTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return new OracleTransaction(this, connection.BeginTransaction(isolationLevel));
        }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }
}
