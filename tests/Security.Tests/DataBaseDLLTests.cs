/*
 * Runs CableForce, Strain and OracleHelp against live databases through the Oracle stubs and
 * checks the effects by reading rows back over separate Npgsql connections. Each test keys its
 * rows by a fresh random id, or by a random status, so rows left by earlier runs are unlikely to
 * match its queries. Printed captures what a call writes to the console. WhileSensorRefused
 * briefly adds a check constraint so that a write fails inside the database.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using DataBaseDLL;
using Npgsql;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Runs each job of DataBaseDLL against the PostgreSQL that stubs/start-database.sh starts, and reads
    /// the rows back. One class, so the tests that capture the console never run side by side.
    /// </summary>
    public class DataBaseDLLTests
    {
        /// <summary>
        /// The upper bound is exclusive, so ids run from 1000000 to int.MaxValue - 1. That keeps
        /// them clear of -1 and the small fixed ids, and lets cable + 1 in the evaluate test stay
        /// in range.
        /// </summary>
        private static int NewId()
        {
            return Random.Shared.Next(1000000, int.MaxValue);
        }

        /// <summary>
        /// Opens a new connection on each call, so it sees only committed rows. Unnamed parameters
        /// bind in order to $1, $2 and so on, and ExecuteScalar gives null when the query returns
        /// no row. The ALTER TABLE calls also run through here, with their result ignored.
        /// </summary>
        private static object Scalar(string connectionString, string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    foreach (object value in values)
                    {
                        command.Parameters.Add(new NpgsqlParameter { Value = value });
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        private static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            // Console.Out is restored in finally, so a throwing action doesn't leave later output
            // going to this StringWriter.
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        // Runs the action while the table refuses the readings of sensor -1, as a constraint of the database would.
        private static void WhileSensorRefused(string table, Action action)
        {
            // Dropping first clears a constraint left by a run that stopped midway. NOT VALID
            // skips the rows already stored, so only new writes with SENSOR_ID -1 are refused.
            Scalar(OracleHelp.connectionStr, "ALTER TABLE " + table + " DROP CONSTRAINT IF EXISTS refuse_sensor, ADD CONSTRAINT refuse_sensor CHECK (SENSOR_ID <> -1) NOT VALID");
            try
            {
                action();
            }
            finally
            {
                // Removed in finally, so a failed assertion doesn't leave the table refusing
                // sensor -1.
                Scalar(OracleHelp.connectionStr, "ALTER TABLE " + table + " DROP CONSTRAINT refuse_sensor");
            }
        }

        [Fact]
        public void InsertCableForceStoresEachReading()
        {
            int sensor = NewId();
            CableForce cableForce = new CableForce();
            cableForce.CreatConn();
            // The second call takes its parameters from the cache that the first call filled.
            cableForce.InsertCableForce(sensor, 21, 123.45);
            cableForce.InsertCableForce(sensor, 21, 124.5);
            // A reading that the database refuses is rolled back and its error reaches the caller.
            WhileSensorRefused("DATA_CABLE_FORCE", () => Assert.Throws<PostgresException>(() => cableForce.InsertCableForce(-1, 21, 1)));
            cableForce.CloseConn();

            // 123.45 + 124.5 = 247.95, so the sum shows that both readings were kept; comparing to
            // 6 decimal places absorbs floating-point error.
            Assert.Equal(247.95, (double)Scalar(OracleHelp.connectionStr, "SELECT sum(DATA) FROM DATA_CABLE_FORCE WHERE SENSOR_ID = $1 AND COMPONENT_ID = 21", sensor), 6);
        }

        [Fact]
        public void CreatCopyConnStoresInTheBackupDatabaseOnly()
        {
            int sensor = NewId();
            CableForce cableForce = new CableForce();
            cableForce.CreatCopyConn();
            cableForce.InsertCableForce(sensor, 22, 99.5);
            cableForce.CloseConn();

            const string sql = "SELECT DATA FROM DATA_CABLE_FORCE WHERE SENSOR_ID = $1";
            // The same query finds the row in the backup database and gives null, meaning no row,
            // in the main one.
            Assert.Equal(99.5, Scalar(OracleHelp.connectionCopyStr, sql, sensor));
            Assert.Null(Scalar(OracleHelp.connectionStr, sql, sensor));
        }

        [Fact]
        public void InsertStrainDataStoresTheReading()
        {
            int sensor = NewId();
            Strain strain = new Strain();
            strain.CreatConn();
            strain.InsertStrainData(sensor, 23, 0.00042);
            WhileSensorRefused("DATA_STRAIN", () => Assert.Throws<PostgresException>(() => strain.InsertStrainData(-1, 23, 1)));
            strain.CloseConn();

            Assert.Equal(0.00042, Scalar(OracleHelp.connectionStr, "SELECT DATA FROM DATA_STRAIN WHERE SENSOR_ID = $1 AND COMPONENT_ID = 23", sensor));
        }

        [Fact]
        public void WriteEvaluateDataStoresDataAndMarkToThreeDecimalsAndZeroAsZero()
        {
            int cable = NewId();
            CableForce cableForce = new CableForce();
            cableForce.CreatConn();
            // Stored to three decimals: 12.34567 becomes 12.346 and 0.98765 becomes 0.988.
            cableForce.writeEvaluateData(cable, 12.34567, 0.98765, "good");
            // Zero data and mark must be stored without any message being printed, which the empty
            // capture checks.
            string printed = Printed(() => cableForce.writeEvaluateData(cable + 1, 0, 0, "none"));
            cableForce.CloseConn();

            // concat_ws joins the columns with spaces, so one string checks all four; STRUCTURE_ID
            // is expected to be 1.
            const string sql = "SELECT concat_ws(' ', DATA, MARK, STATUS, STRUCTURE_ID) FROM CABLE_FORCE WHERE ID = $1";
            Assert.Equal("12.346 0.988 good 1", Scalar(OracleHelp.connectionStr, sql, cable));
            Assert.Equal("", printed);
            Assert.Equal("0 0 none 1", Scalar(OracleHelp.connectionStr, sql, cable + 1));
        }

        [Fact]
        public void WriteBoomEvaluationDataStoresUnderId169()
        {
            // The row's ID is always 169, so a fresh 32-character status is what finds this run's
            // row.
            string status = Guid.NewGuid().ToString("N");
            CableForce cableForce = new CableForce();
            cableForce.CreatConn();
            cableForce.writeBoomEvaluationData(3.14159, status, 0.5);
            cableForce.CloseConn();

            Assert.Equal("169 3.14159 0.5 1", Scalar(OracleHelp.connectionStr, "SELECT concat_ws(' ', ID, DATA, MARK, STRUCTURE_ID) FROM CABLE_FORCE_BOOM WHERE STATUS = $1", status));
        }

        [Fact]
        public void InsertReferenceValuesStoresTheValue()
        {
            int component = NewId();
            CableForce cableForce = new CableForce();
            cableForce.CreatConn();
            cableForce.InsertReferenceValues(component, new DateTime(2026, 12, 13, 8, 30, 0), 4.25);
            cableForce.CloseConn();

            // The timestamp is compared in the text form PostgreSQL gives it, to the second.
            Assert.Equal("2026-12-13 08:30:00 4.25", Scalar(OracleHelp.connectionStr, "SELECT concat_ws(' ', ASSESS_REFERENCE_VALUE_TIME, VALUE) FROM ASSESS_REFERENCE_VALUE WHERE COMPONENT_ID = $1", component));
        }

        [Fact]
        public void WritesOnAConnectionNeverOpenedArePrintedNotThrown()
        {
            // CreatConn is never called, so no connection is open for any write here.
            CableForce cableForce = new CableForce();

            // The failure is caught and printed, not thrown; only the fact that some text appears
            // is checked.
            Assert.NotEqual("", Printed(() => cableForce.writeEvaluateData(1, 1, 1, "good")));
            Assert.StartsWith("存储吊杆评估结果出错", Printed(() => cableForce.writeBoomEvaluationData(1, "good", 1)));
            Assert.StartsWith("存储基准值报错", Printed(() => cableForce.InsertReferenceValues(1, DateTime.Now, 1)));
            // The readings need CreatConn first: their transaction begins outside the try.
            Assert.Throws<NullReferenceException>(() => cableForce.InsertCableForce(1, 1, 1));
            Assert.Throws<NullReferenceException>(() => new Strain().InsertStrainData(1, 1, 1));
        }

        [Fact]
        public void GetParamCacheHandsOutClones()
        {
            OracleParameter[] cached = { new OracleParameter("v_DATA", OracleType.Double) };
            cached[0].Value = 1.0;
            OracleHelp.SetParamsCache("GetParamCacheHandsOutClones", cached);

            OracleParameter[] first = OracleHelp.GetParamCache("GetParamCacheHandsOutClones");
            // Changing the returned copy must leave both the stored parameter and the next copy at
            // 1.0, which holds only if each parameter is cloned.
            first[0].Value = 2.0;

            Assert.NotSame(cached[0], first[0]);
            Assert.Equal(1.0, cached[0].Value);
            Assert.Equal(1.0, OracleHelp.GetParamCache("GetParamCacheHandsOutClones")[0].Value);
            // A name that was never stored gives null rather than throwing.
            Assert.Null(OracleHelp.GetParamCache("no such procedure"));
        }

        [Fact]
        public void ExecuteNonQueryRunsWithAndWithoutATransaction()
        {
            int component = NewId();
            string sql = CableForce.InsertReferenceSql;
            // Builds a fresh parameter set on each call, because each set carries its own values:
            // 1 for the plain call and 2 for the transaction.
            OracleParameter[] Parameters(double value)
            {
                OracleParameter[] parameters =
                {
                    new OracleParameter(":component_id", OracleType.Number),
                    new OracleParameter(":assess_reference_time", OracleType.DateTime),
                    new OracleParameter(":value", OracleType.Number)
                };
                parameters[0].Value = component;
                parameters[1].Value = new DateTime(2026, 1, 1);
                parameters[2].Value = value;
                return parameters;
            }
            // string_agg lists every stored VALUE for the component, so "1" means exactly one row
            // exists.
            const string stored = "SELECT string_agg(VALUE::text, ' ') FROM ASSESS_REFERENCE_VALUE WHERE COMPONENT_ID = $1";

            // The connection is closed: PrepareCommand opens it.
            OracleConnection conn = new OracleConnection(OracleHelp.connectionStr);
            Assert.Equal(1, OracleHelp.ExecuteNonQuery(sql, CommandType.Text, Parameters(1), conn));
            Assert.Equal("1", Scalar(OracleHelp.connectionStr, stored, component));

            // conn is still open from the call above, so the transaction begins on it directly.
            OracleTransaction tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
            Assert.Equal(1, OracleHelp.ExecuteNonQuery(sql, CommandType.Text, Parameters(2), tran));
            tran.Rollback();
            // Still 1 after Rollback, so the value 2 written inside the transaction was not kept.
            Assert.Equal("1", Scalar(OracleHelp.connectionStr, stored, component));

            OracleHelp.Close(conn);
            Assert.Equal(ConnectionState.Closed, conn.State);
        }

        [Fact]
        public void ExecuteNonQueryFailsWhenTheConnectionCannotOpen()
        {
            // Nothing is expected to answer on port 1, so opening this connection fails.
            OracleConnection conn = new OracleConnection("Host=localhost;Port=1;Username=security;Password=security");

            // The failure to open reaches the caller as an NpgsqlException instead of being
            // printed.
            Assert.Throws<NpgsqlException>(() => OracleHelp.ExecuteNonQuery("SELECT 1", CommandType.Text, null, conn));
        }
    }
}
