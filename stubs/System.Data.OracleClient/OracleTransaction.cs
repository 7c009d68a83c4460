// Stand-in for Oracle's client and database: the transaction is a PostgreSQL one, begun through Npgsql.
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleTransaction
    {
        internal readonly NpgsqlTransaction transaction;

        internal OracleTransaction(OracleConnection connection, NpgsqlTransaction transaction)
        {
            Connection = connection;
            this.transaction = transaction;
        }

        public OracleConnection Connection { get; private set; }

        public void Commit()
        {
            transaction.Commit();
        }

        public void Rollback()
        {
            transaction.Rollback();
        }
    }
}
