/*
 * Writes cable force monitoring data to Oracle through one connection held in the conn field.
 * CreatConn or CreatCopyConn must open that connection before any write, and CloseConn releases it
 * afterwards. Sensor readings use a parameter array cached in OracleHelp and run inside a
 * ReadCommitted transaction that is either committed or rolled back, with the error rethrown.
 * Evaluation results, boom evaluation results and reference values are written by commands built
 * directly on the connection, outside any transaction. Errors from those three writes are printed
 * to the console rather than passed to the caller.
 */
using System;
using System.Data.OracleClient;
using System.Data;

namespace DataBaseDLL
{
    public class CableForce
    {
        /// <summary>
        /// Stored procedure name, also used as the key under which its parameter array is cached in
        /// OracleHelp.
        /// </summary>
        private const string INSERT_CABLE_FORCE_DATA = "I_DATA_CABLE_FORCE";        // 插入索力数据


        //数据库连接对象
        OracleConnection conn;

        //创建数据库连接
        public void CreatConn()
        {
            // Uses the primary connection string, so later writes from this instance go to that
            // database until CloseConn.
            conn = new OracleConnection(OracleHelp.connectionStr);
            conn.Open();
        }

        //创建复制数据库连接
        public void CreatCopyConn()
        {
            // Points conn at the database named by connectionCopyStr; both create methods assign
            // the same field, so an instance holds only one connection at a time.
            conn = new OracleConnection(OracleHelp.connectionCopyStr);
            conn.Open();
        }

        /// <summary>
        /// 插入索力数据
        /// </summary>
        /// <param name="sensor_Id"></param>
        /// <param name="component_Id"></param>
        /// <param name="value"></param>
        public void InsertCableForce(int sensor_Id, int component_Id, double value)
        {
            // Returns clones of the cached parameters, or null on the first call for this
            // procedure name, in which case the array below is built and cached.
            OracleParameter[] paras = OracleHelp.GetParamCache(INSERT_CABLE_FORCE_DATA);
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

                // Stores this array itself as the template; later calls receive clones of it from
                // GetParamCache.
                OracleHelp.SetParamsCache(INSERT_CABLE_FORCE_DATA, paras);
            }

            // Values follow the order of the array built above: sensor, component, reading.
            paras[0].Value = sensor_Id;
            paras[1].Value = component_Id;
            paras[2].Value = value;

            // The transaction belongs to conn, so a create method must have run first; the helper
            // takes its connection from the transaction.
            OracleTransaction trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
            try
            {
                OracleHelp.ExecuteNonQuery(INSERT_CABLE_FORCE_DATA, CommandType.StoredProcedure, paras, trans);
                trans.Commit();
            }
            catch
            {
                // Undoes the insert and rethrows, so the caller sees the original failure.
                trans.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 存储评估结果到数据库 
        /// </summary>
        /// <param name="cableID"></param>
        /// <param name="cableData"></param>
        /// <param name="assessMark"></param>
        /// <param name="assessStatas"></param>
        public void writeEvaluateData(int cableID, double cableData, double assessMark, string assessStatas)
        {
            // Calls procedure i_cable_force on conn outside any transaction; any exception,
            // including one from a connection that was never created, is written to the console
            // and not rethrown.
            try
            {
                OracleCommand command = conn.CreateCommand();
                command.CommandText = "i_cable_force";
                command.CommandType = CommandType.StoredProcedure;

                OracleParameter parameter1 = command.Parameters.Add("v_ID", OracleType.Int32);
                parameter1.Value = cableID;
                parameter1.Direction = ParameterDirection.Input;

                OracleParameter parameter2 = command.Parameters.Add("v_DATA", OracleType.Double);
                parameter2.Direction = ParameterDirection.Input;
                if (cableData != 0)
                {
                    // Rounds to at most three decimals by formatting and parsing back, both in the
                    // current culture: 12.34567 becomes "12.346" and then 12.346.
                    parameter2.Value = Convert.ToDouble(cableData.ToString("0.###"));
                }
                else
                {
                    // Zero skips the formatting round trip and is passed as is.
                    parameter2.Value = cableData;
                }


                OracleParameter parameter3 = command.Parameters.Add("v_STATUS", OracleType.VarChar);
                parameter3.Direction = ParameterDirection.Input;
                parameter3.Value = assessStatas;

                OracleParameter parameter4 = command.Parameters.Add("v_MARK", OracleType.Double);
                parameter4.Direction = ParameterDirection.Input;
                // Same three-decimal rounding as the reading, e.g. 87.65432 becomes 87.654.
                if (assessMark != 0)
                {
                    parameter4.Value = Convert.ToDouble(assessMark.ToString("0.###"));
                }
                else
                {
                    parameter4.Value = assessMark;
                }

                OracleParameter parameter5 = command.Parameters.Add("v_STRUCTURE_ID", OracleType.Int32);
                parameter5.Direction = ParameterDirection.Input;
                // Structure id is fixed at 1 here instead of coming from the caller.
                parameter5.Value = 1;

                command.ExecuteNonQuery();
                command.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 存储吊杆评估数据
        /// </summary>
        /// <param name="v_Data"></param>
        /// <param name="v_Status"></param>
        /// <param name="v_Mark"></param>
        public void writeBoomEvaluationData(double v_Data, string v_Status, double v_Mark)
        {
            // Unlike writeEvaluateData, the values are passed without rounding, and v_ID and
            // v_STRUCTURE_ID are fixed instead of coming from arguments; errors are printed with a
            // prefix and swallowed.
            try
            {
                OracleCommand comand = conn.CreateCommand();
                comand.CommandText = "i_cable_force_boom";
                comand.CommandType = CommandType.StoredProcedure;
                OracleParameter para1 = new OracleParameter("v_ID", OracleType.Number);
                para1.Direction = ParameterDirection.Input;
                para1.Value = 169;
                OracleParameter para2 = new OracleParameter("v_DATA", OracleType.Double);
                para2.Direction = ParameterDirection.Input;
                para2.Value = v_Data;

                OracleParameter para3 = new OracleParameter("v_status", OracleType.VarChar);
                para3.Direction = ParameterDirection.Input;
                para3.Value = v_Status;

                OracleParameter para4 = new OracleParameter("v_MARK", OracleType.Double);
                para4.Direction = ParameterDirection.Input;
                para4.Value = v_Mark;
                OracleParameter para5 = new OracleParameter("v_STRUCTURE_ID", OracleType.Number);
                para5.Direction = ParameterDirection.Input;
                para5.Value = 1;

                comand.Parameters.Add(para1);
                comand.Parameters.Add(para2);
                comand.Parameters.Add(para3);
                comand.Parameters.Add(para4);
                comand.Parameters.Add(para5);
                comand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine("存储吊杆评估结果出错 " + ex.Message);
            }
        }


        /// <summary>
        /// Text SQL with named bind variables; the parameters in InsertReferenceValues use the same
        /// names, colon included, to match :component_id, :assess_reference_time and :value.
        /// </summary>
        public static string InsertReferenceSql = "insert into ASSESS_REFERENCE_VALUE(COMPONENT_ID,ASSESS_REFERENCE_VALUE_TIME,VALUE) Values(:component_id,:assess_reference_time,:value)";

        /// <summary>
        /// Inserts one reference value for a component at the given time as a single statement with
        /// no transaction; failures are printed and not rethrown.
        /// </summary>
        public void InsertReferenceValues(int component_id, DateTime time, double value)
        {
            try
            {
                OracleCommand command = conn.CreateCommand();
                command.CommandText = InsertReferenceSql;
                command.CommandType = CommandType.Text;
                OracleParameter parameter1 = new OracleParameter(":component_id", OracleType.Number);
                parameter1.Direction = ParameterDirection.Input;
                parameter1.Value = component_id;

                OracleParameter parameter2 = new OracleParameter(":assess_reference_time", OracleType.DateTime);
                parameter2.Direction = ParameterDirection.Input;
                parameter2.Value = time;

                OracleParameter parameter3 = new OracleParameter(":value", OracleType.Number);
                parameter3.Direction = ParameterDirection.Input;
                parameter3.Value = value;

                command.Parameters.Add(parameter1);
                command.Parameters.Add(parameter2);
                command.Parameters.Add(parameter3);

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine("存储基准值报错" + ex.Message);
            }
        }


        //关闭数据库连接
        public void CloseConn()
        {
            // The null check lets CloseConn run even if no connection was ever created.
            if (conn != null)
            {
                conn.Close();
                conn.Dispose();
            }
        }
    }
}
