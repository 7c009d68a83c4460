/*
 * Gives a parameterless entry point to database work, with Dapper DynamicParameters passed through
 * for the parameterized calls. Each public method hands its arguments unchanged to an fs or fu
 * overload and returns that result.
 */
using System.Collections.Generic;
using System.Data;
using Dapper;
using __nabfbd10daf8965c8860b3582;

namespace Tuples
{
	public partial class DatabaseGateway : CommandBase
	{
		public DatabaseGateway()
		{
			// The constructor always runs Initialize, which CommandBase leaves empty.
			Initialize();
		}

		public List<__n0a05720751478b306acf4ffe> LoadAll()
		{
			return fs();
		}

		/// <summary>
		/// Omitting tiempo passes 240 to fs.
		/// </summary>
		public void Execute(string strSQLInsert, DynamicParameters dp, int tiempo = 240)
		{
			fs(strSQLInsert, dp, tiempo);
		}

		public DataTable ExecuteTable(string strSQL, List<__n9b892f3c3fd7ccff6fcfed48> sentencias, int tiempo)
		{
			return fs(strSQL, sentencias, tiempo);
		}

		public List<__n4b3270da8a6c052e793d1fb3> QueryList(string SQLString, DynamicParameters dp, int tiempo = 240)
		{
			return fu(SQLString, dp, tiempo);
		}
	}
}
