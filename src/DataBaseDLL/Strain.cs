/*
 * Writes strain sensor readings to Oracle through a stored procedure, following the same pattern
 * as the cable force reading insert. CreatConn opens the connection held in conn. InsertStrainData
 * fills a parameter array taken from, or added to, the OracleHelp cache and runs the procedure in
 * a ReadCommitted transaction that either commits or rolls back and rethrows. CloseConn then
 * closes and disposes the connection.
 */
using System;
using System.Data.OracleClient;
using System.Data;

namespace DataBaseDLL
{
    public class Strain
    {
        /// <summary>
        /// Stored procedure name and cache key for its parameter array.
        /// </summary>
        private const string INSERT_STRAIN_DATA = "I_DATA_STRAIN";      // 插入应变数据

        //数据库连接对象
        OracleConnection conn;

        //创建数据库连接
        public void CreatConn()
        {
            conn = new OracleConnection(OracleHelp.connectionStr);
            conn.Open();
        }

        /// <summary>
        /// 调用存储过程插入应变数据
        /// </summary>
        /// <param name="sensor_Id"></param>
        /// <param name="component_Id"></param>
        /// <param name="value"></param>
        public void InsertStrainData(int sensor_Id, int component_Id, double value)
        {
            // Null on the first call, when the array below is built and cached under the procedure
            // name; later calls get clones.
            OracleParameter[] paras = OracleHelp.GetParamCache(INSERT_STRAIN_DATA);
            if (paras == null)
            {

                paras = new OracleParameter[]
						{
							new OracleParameter("v_SENSOR_ID",OracleType.Number),
							new OracleParameter("v_COMPONENT_ID",OracleType.Number),
							new OracleParameter("v_DATA",OracleType.Double),
							
						};
                paras[0].Direction = ParameterDirection.Input;
                paras[1].Direction = ParameterDirection.Input;
                paras[2].Direction = ParameterDirection.Input;

                OracleHelp.SetParamsCache(INSERT_STRAIN_DATA, paras);
            }

            paras[0].Value = sensor_Id;
            paras[1].Value = component_Id;
            paras[2].Value = value;

            // Needs conn opened by CreatConn first; otherwise conn is null and this throws before
            // any transaction exists.
            OracleTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
            try
            {
                // The command is built inside the helper, which binds it to trans.Connection.
                OracleHelp.ExecuteNonQuery(INSERT_STRAIN_DATA, CommandType.StoredProcedure, paras, trans);
                trans.Commit();
            }
            catch
            {
                // Rolling back and rethrowing leaves no partial insert and lets the caller see the
                // error.
                trans.Rollback();
                throw;
            }
        }


        //关闭数据库连接
        public void CloseConn()
        {
            // Unlike CableForce.CloseConn there is no null check, so calling this before CreatConn
            // throws NullReferenceException.
            conn.Close();
            conn.Dispose();
        }
    }
}
