using System;
using System.Data;
using System.Data.SqlClient;

namespace ZalriLor.Facade
{
	/// <summary>
	/// The SqlClient calls that Response makes on an open connection.
	/// </summary>
	internal static class DataEngine
	{
		#region members
		/// <summary>
		/// The transaction that Begin started, kept per thread for RollBack, because remoting
		/// serves calls on several threads at once.
		/// </summary>
		[ThreadStatic]
		private static SqlTransaction _Transaction;
		#endregion

		#region member functions
		public static int ExecuteCommand(SqlConnection conn, string commandText)
		{
			SqlCommand cmd = conn.CreateCommand();
			cmd.CommandText = commandText;
			return cmd.ExecuteNonQuery();
		}

		public static SqlCommand CreateCommand(SqlConnection conn, string commandText, SqlTransaction tran, bool useTransaction)
		{
			SqlCommand cmd = conn.CreateCommand();
			cmd.CommandText = commandText;
			if (useTransaction)
				cmd.Transaction = tran;
			return cmd;
		}

		public static SqlTransaction Begin(SqlConnection conn, bool useTransaction)
		{
			_Transaction = null;
			if (useTransaction)
				_Transaction = conn.BeginTransaction();
			return _Transaction;
		}

		public static void Commit(SqlTransaction tran, bool useTransaction)
		{
			if (useTransaction)
				tran.Commit();
		}

		public static void RollBack()
		{
			// Nothing is left to roll back when Begin failed or the transaction already ended.
			if (_Transaction != null && _Transaction.Connection != null)
				_Transaction.Rollback();
			_Transaction = null;
		}

		/// <summary>
		/// Marks every row Added, so that SqlDataAdapter.Update runs its InsertCommand for it.
		/// </summary>
		public static void ChangeRowState(DataSet dataSet)
		{
			foreach (DataTable table in dataSet.Tables)
			{
				table.AcceptChanges();
				foreach (DataRow row in table.Rows)
					row.SetAdded();
			}
		}

		/// <summary>
		/// Fills a new DataSet with every result set of the text, in order.
		/// </summary>
		public static DataSet ReadDataToDataSet(SqlConnection conn, string commandText)
		{
			DataSet dataSet = new DataSet();
			new SqlDataAdapter(commandText, conn).Fill(dataSet);
			return dataSet;
		}
		#endregion
	}
}
