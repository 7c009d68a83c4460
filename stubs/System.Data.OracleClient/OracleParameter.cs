// Stand-in for Oracle's client and database: a parameter that is handed on to PostgreSQL as an Npgsql one.
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OracleClient
{
    // Each type is the PostgreSQL type that stores it.
    public enum OracleType
    {
        Number = NpgsqlDbType.Numeric,
        Double = NpgsqlDbType.Double,
        Int32 = NpgsqlDbType.Integer,
        VarChar = NpgsqlDbType.Varchar,
        DateTime = NpgsqlDbType.Timestamp
    }

    public sealed class OracleParameter : ICloneable
    {
        private readonly string parameterName;
        private readonly OracleType oracleType;

        public OracleParameter(string parameterName, OracleType oracleType)
        {
            this.parameterName = parameterName;
            this.oracleType = oracleType;
        }

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public object Value { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        // PostgreSQL folds unquoted names to lower case, and Npgsql quotes the names it hands to a procedure.
        internal NpgsqlParameter ToNpgsql()
        {
            NpgsqlParameter parameter = new NpgsqlParameter(parameterName.ToLowerInvariant(), (NpgsqlDbType)oracleType);
            parameter.Direction = Direction;
            parameter.Value = Value ?? DBNull.Value;
            return parameter;
        }
    }
}
