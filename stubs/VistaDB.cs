// Stand-in for the commercial database engine that MyClass.cs calls, which no registry here
// serves. It holds only the members MyClass.cs uses and hands the real work on to SQLite
// through Mono.Data.Sqlite; arguments that mean nothing under SQLite are taken and ignored.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using VistaDB.Diagnostic;

namespace VistaDB
{
	public enum VistaDBType { Int, NVarChar, VarChar, DateTime, BigInt }
}

namespace VistaDB.Diagnostic
{
	public class VistaDBException : Exception
	{
		public VistaDBException(string message) : base(message)
		{
		}
	}
}

namespace VistaDB.DDA
{
	public interface IVistaDBDDA
	{
		IVistaDBDatabase CreateDatabase(string fileName, bool ignoredFlag, string ignoredText,
			int ignoredNumber, int localeId, bool ignoredOption);
	}

	public interface IVistaDBDatabase
	{
		IVistaDBTableSchema NewTable(string tableName);
		IVistaDBTable CreateTable(IVistaDBTableSchema schema, bool ignoredFlag, bool ignoredOption);
	}

	public interface IVistaDBTableSchema
	{
		void AddColumn(string columnName, VistaDBType type, int maxLength, int codePage);
	}

	public interface IVistaDBTable
	{
	}

	public static class VistaDBEngine
	{
		public static readonly EngineConnections Connections = new EngineConnections();
	}

	public class EngineConnections
	{
		public IVistaDBDDA OpenDDA()
		{
			return new SqliteDda();
		}
	}

	class SqliteDda : IVistaDBDDA
	{
		public IVistaDBDatabase CreateDatabase(string fileName, bool ignoredFlag, string ignoredText,
			int ignoredNumber, int localeId, bool ignoredOption)
		{
			if (File.Exists(fileName))
				throw new VistaDBException("Database file already exists: " + fileName);
			SqliteConnection connection = new SqliteConnection("Data Source=" + fileName);
			connection.Open();
			return new SqliteDatabase(connection);
		}
	}

	class SqliteDatabase : IVistaDBDatabase, IDisposable
	{
		SqliteConnection connection;

		public SqliteDatabase(SqliteConnection connection)
		{
			this.connection = connection;
		}

		public IVistaDBTableSchema NewTable(string tableName)
		{
			return new TableSchema(tableName);
		}

		public IVistaDBTable CreateTable(IVistaDBTableSchema schema, bool ignoredFlag, bool ignoredOption)
		{
			TableSchema table = (TableSchema) schema;
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = "CREATE TABLE " + Quote(table.Name)
					+ " (" + string.Join(", ", table.Columns.ToArray()) + ")";
				command.ExecuteNonQuery();
			}
			return table;
		}

		public void Dispose()
		{
			connection.Dispose();
		}

		internal static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}
	}

	class TableSchema : IVistaDBTableSchema, IVistaDBTable
	{
		public readonly string Name;
		public readonly List<string> Columns = new List<string>();

		public TableSchema(string name)
		{
			Name = name;
		}

		public void AddColumn(string columnName, VistaDBType type, int maxLength, int codePage)
		{
			Columns.Add(SqliteDatabase.Quote(columnName) + " " + type);
		}
	}
}
