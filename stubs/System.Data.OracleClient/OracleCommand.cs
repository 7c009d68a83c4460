// Stand-in for Oracle's client and database: each command runs on PostgreSQL through Npgsql, a stored
// procedure as CALL name(...).
using System.Collections.Generic;
using Npgsql;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand : IDisposable
    {
        public OracleConnection Connection { get; set; }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public OracleTransaction Transaction { get; set; }

        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand command = new NpgsqlCommand(CommandText, Connection?.connection, Transaction?.transaction))
            {
                command.CommandType = CommandType;
                foreach (OracleParameter parameter in Parameters)
                {
                    command.Parameters.Add(parameter.ToNpgsql());
                }
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the library's command releases what it holds
        /// when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter Add(string parameterName, OracleType oracleType)
        {
            OracleParameter parameter = new OracleParameter(parameterName, oracleType);
            Add(parameter);
            return parameter;
        }
    }
}
