// STAND-IN: a small replacement for the Enterprise Library Data block (Microsoft.Practices.
// EnterpriseLibrary.Data), which no registry here serves. It holds only the members that
// trayBlueADL2WEB calls, and hands every command on to MySqlConnector, with MariaDB standing in
// for the local SQL Server database. The connection string is the one named "LocalDatabase" in
// the calling program's App.config.
using System.Configuration;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
	public static class DatabaseFactory
	{
		public static Database CreateDatabase()
		{
			return new Database(ConfigurationManager.ConnectionStrings["LocalDatabase"].ConnectionString);
		}
	}

	public class Database
	{
		private string connectionString;

		public Database(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public DBCommandWrapper GetStoredProcCommandWrapper(string storedProcedureName)
		{
			return new DBCommandWrapper(new MySqlCommand(storedProcedureName), CommandType.StoredProcedure);
		}

		public DBCommandWrapper GetSqlStringCommandWrapper(string query)
		{
			return new DBCommandWrapper(new MySqlCommand(query), CommandType.Text);
		}

		private MySqlCommand Open(DBCommandWrapper wrapper)
		{
			MySqlConnection connection = new MySqlConnection(connectionString);
			connection.Open();
			wrapper.Command.Connection = connection;
			return wrapper.Command;
		}

		/// <summary>The connection closes with the reader.</summary>
		public IDataReader ExecuteReader(DBCommandWrapper wrapper)
		{
			MySqlCommand command = Open(wrapper);
			try
			{
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				command.Connection.Close();
				throw;
			}
		}

		/// <summary>Fills through a data adapter, so the first table is named "Table".</summary>
		public DataSet ExecuteDataSet(DBCommandWrapper wrapper)
		{
			DataSet ds = new DataSet();
			using (MySqlConnection connection = Open(wrapper).Connection)
			{
				new MySqlDataAdapter(wrapper.Command).Fill(ds);
			}
			return ds;
		}

		public int ExecuteNonQuery(DBCommandWrapper wrapper)
		{
			using (MySqlConnection connection = Open(wrapper).Connection)
			{
				return wrapper.Command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar(DBCommandWrapper wrapper)
		{
			using (MySqlConnection connection = Open(wrapper).Connection)
			{
				return wrapper.Command.ExecuteScalar();
			}
		}
	}

	public class DBCommandWrapper
	{
		internal readonly MySqlCommand Command;

		internal DBCommandWrapper(MySqlCommand command, CommandType commandType)
		{
			Command = command;
			Command.CommandType = commandType;
		}

		public void AddInParameter(string name, DbType dbType, object value)
		{
			DbParameter parameter = Command.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = dbType;
			parameter.Value = value;
			Command.Parameters.Add(parameter);
		}

		public void AddOutParameter(string name, DbType dbType, int size)
		{
			DbParameter parameter = Command.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = dbType;
			parameter.Size = size;
			parameter.Direction = ParameterDirection.Output;
			Command.Parameters.Add(parameter);
		}

		public object GetParameterValue(string name)
		{
			return Command.Parameters[name].Value;
		}
	}
}
