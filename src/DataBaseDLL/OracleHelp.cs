/*
 * Holds the two Oracle connection strings read from the application configuration, a shared cache
 * of stored procedure parameter arrays, and helpers that prepare and run non-query commands.
 * CableForce and Strain first call GetParamCache, and when it returns null they build an array and
 * store it with SetParamsCache. They then fill in values and call ExecuteNonQuery, which goes
 * through PrepareCommand to open the connection if needed and attach the connection, transaction
 * and parameters. Both connection-string keys must exist in the configuration, otherwise the
 * static setup fails on first use of the type.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Data.OracleClient;

namespace DataBaseDLL
{
    /// <summary>
    /// Abstract and made only of static members, so it is used through the type name and never
    /// instantiated.
    /// </summary>
    public abstract class OracleHelp
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static readonly string connectionStr = ConfigurationManager.ConnectionStrings["oracleConnectionString"].ConnectionString;

        /// <summary>
        /// 备份数据库连接字符串
        /// </summary>
        public static readonly string connectionCopyStr = ConfigurationManager.ConnectionStrings["oracleCopyStr"].ConnectionString;

        /// <summary>
        /// Maps a procedure name to its template parameter array; the synchronized wrapper lets
        /// several threads read and write single entries.
        /// </summary>
        private static Hashtable paramsCache = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// 关联存储过程参数数组
        /// </summary>
        /// <param name="paramKey"></param>
        /// <param name="oracleParams"></param>
        public static void SetParamsCache(string paramKey, OracleParameter[] oracleParams)
        {
            // Overwrites any array already stored under the same key.
            paramsCache[paramKey] = oracleParams;
        }

        /// <summary>
        /// 获取指定存储过程参数数组
        /// </summary>
        /// <param name="paramKey"></param>
        /// <returns></returns>
        public static OracleParameter[] GetParamCache(string paramKey)
        {
            // A missing key yields null from the Hashtable rather than an exception.
            OracleParameter[] cacheParams = (OracleParameter[])paramsCache[paramKey];

            if (cacheParams == null)
            {
                return null;
            }

            // Hands out clones so each call sets values on its own parameter objects rather than
            // on the cached ones.
            OracleParameter[] returnParams = new OracleParameter[cacheParams.Length];

            for (int i = 0; i < cacheParams.Length; i++)
            {
                returnParams[i] = (OracleParameter)((ICloneable)cacheParams[i]).Clone();
            }

            return returnParams;
        }

        /// <summary>
        /// 为SQL语句添加参数
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="commandType"></param>
        /// <param name="comm"></param>
        /// <param name="param"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        public static void PrepareCommand(string commandText, CommandType commandType, OracleCommand comm, OracleParameter[] param, OracleConnection conn, OracleTransaction tran)
        {
            // Opens a closed connection. If that fails, the error of the open reaches the caller.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            // When tran is null, any Transaction already set on comm is left unchanged.
            comm.Connection = conn;
            comm.CommandText = commandText;
            comm.CommandType = commandType;
            if (tran != null)
            {
                comm.Transaction = tran;
            }
            if (param != null)
            {
                // Parameters are appended in array order; a null array leaves the command without
                // parameters.
                for (int i = 0; i < param.Length; i++)
                {
                    comm.Parameters.Add(param[i]);
                }
            }
        }



        /// <summary>
        /// 无事务执行sql语句
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="commandType"></param>
        /// <param name="oracleParams"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string commandText, CommandType commandType, OracleParameter[] oracleParams, OracleConnection conn)
        {
            // Runs without a transaction, and the command's parameters are not cleared afterwards.
            OracleCommand comm = new OracleCommand();
            PrepareCommand(commandText, commandType, comm, oracleParams, conn, null);
            int result = comm.ExecuteNonQuery();

            return result;
        }

        /// <summary>
        /// 在指定事务中执行sql语句
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="commandType"></param>
        /// <param name="oracleParams"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string commandText, CommandType commandType, OracleParameter[] oracleParams, OracleTransaction tran)
        {
            OracleCommand comm = new OracleCommand();
            // Uses the transaction's own connection, so the command and the transaction always
            // share a connection.
            PrepareCommand(commandText, commandType, comm, oracleParams, tran.Connection, tran);
            int result = comm.ExecuteNonQuery();
            // Empties the command's parameter collection after execution so this command no longer
            // holds the parameter objects; the affected row count is still returned.
            comm.Parameters.Clear();
            return result;
        }


        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        /// <param name="conn"></param>
        public static void Close(OracleConnection conn)
        {
            // Closes then disposes the given connection; a null argument throws
            // NullReferenceException.
            conn.Close();
            conn.Dispose();
        }
    }
}
