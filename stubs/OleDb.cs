// Stand-in for the OLE DB provider and the Access (Jet) engine behind it, which these machines
// lack (Mono's OleDb classes throw). It has only the members that frmdbAccess calls and hands the
// work on to SQLite through Mono.Data.Sqlite: the Jet file named by Data Source is a SQLite file.
// Compiled as source into the program, these types win over System.Data's (warning CS0436).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A connection to the database file named by the Jet connection string's Data Source.
	/// </summary>
	public sealed class OleDbConnection : DbConnection
	{
		internal readonly SqliteConnection engine = new SqliteConnection();
		private string connectionString = "";

		public OleDbConnection() { }

		public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? ""; }
		}

		/// <summary>
		/// The database file; a backslash in it separates folders, as on Windows.
		/// </summary>
		public override string DataSource
		{
			get
			{
				Match m = Regex.Match(connectionString, @"(?:^|;)\s*Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
				return m.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
		}

		public override string Database { get { return ""; } }

		public override string ServerVersion { get { return engine.ServerVersion; } }

		/// <summary>
		/// The engine's state, so that a reader that closes the connection closes this one.
		/// </summary>
		public override ConnectionState State { get { return engine.State; } }

		/// <summary>
		/// Opens an existing database file, with its foreign keys enforced as Jet does.
		/// </summary>
		public override void Open()
		{
			if (engine.State != ConnectionState.Closed)
				throw new InvalidOperationException("The connection is already open.");
			if (!File.Exists(DataSource))
				throw new OleDbException("Could not find file '" + DataSource + "'.", null);
			engine.ConnectionString = "Data Source=" + DataSource;
			try
			{
				engine.Open();
				using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys = ON", engine))
					pragma.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				engine.Close();
				throw new OleDbException(e.Message, e);
			}
		}

		public override void Close() { engine.Close(); }

		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return engine.BeginTransaction(isolationLevel); }

		protected override DbCommand CreateDbCommand() { return new OleDbCommand("", this); }
	}

	/// <summary>
	/// A Jet SQL statement whose ? parameters are bound in order.
	/// </summary>
	public sealed class OleDbCommand : DbCommand
	{
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
		private string commandText = "";

		public OleDbCommand() { }

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? ""; }
		}

		public new OleDbConnection Connection { get; set; }

		public new OleDbParameterCollection Parameters { get { return parameters; } }

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection
		{
			get { return Connection; }
			set { Connection = (OleDbConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

		protected override DbTransaction DbTransaction { get; set; }

		public override void Cancel() { }

		public override void Prepare() { }

		protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand command = ToEngine())
			{
				try { return command.ExecuteNonQuery(); }
				catch (SqliteException e) { throw new OleDbException(e.Message, e); }
			}
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand command = ToEngine())
			{
				try { return command.ExecuteScalar(); }
				catch (SqliteException e) { throw new OleDbException(e.Message, e); }
			}
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			return new OleDbDataReader(ExecuteDbDataReader(behavior));
		}

		/// <summary>
		/// The engine's reader; with CloseConnection, closing it closes the engine and so this
		/// command's connection.
		/// </summary>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			try { return ToEngine().ExecuteReader(behavior); }
			catch (SqliteException e) { throw new OleDbException(e.Message, e); }
		}

		/// <summary>
		/// The statement for SQLite: Jet's primary index becomes a unique index on its columns, and
		/// each parameter, in order, is bound to the next ?.
		/// </summary>
		private SqliteCommand ToEngine()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The command needs an open connection.");
			string sql = Regex.Replace(commandText, @"^\s*CREATE\s+INDEX\s+(.*?)\s+WITH\s+PRIMARY\s*$", "CREATE UNIQUE INDEX $1",
				RegexOptions.IgnoreCase | RegexOptions.Singleline);
			SqliteCommand command = new SqliteCommand(sql, Connection.engine);
			foreach (OleDbParameter parameter in parameters)
				command.Parameters.Add(new SqliteParameter { Value = parameter.Value ?? DBNull.Value });
			return command;
		}
	}

	/// <summary>
	/// Reads the rows of a query forward only.
	/// </summary>
	public sealed class OleDbDataReader
	{
		private readonly DbDataReader reader;

		internal OleDbDataReader(DbDataReader reader) { this.reader = reader; }

		public bool Read() { return reader.Read(); }

		public string GetString(int ordinal) { return reader.GetString(ordinal); }

		public void Close() { reader.Close(); }
	}

	public sealed class OleDbParameter : DbParameter
	{
		private string sourceColumn = "";

		public OleDbParameter() { }

		public OleDbParameter(string name, OleDbType dataType)
		{
			ParameterName = name;
			OleDbType = dataType;
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
			: this(name, dataType)
		{
			Size = size;
			SourceColumn = srcColumn;
		}

		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			Direction = direction;
			IsNullable = isNullable;
			SourceVersion = srcVersion;
			Value = value;
		}

		public OleDbType OleDbType { get; set; }

		public override DbType DbType { get; set; }

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		public override bool IsNullable { get; set; }

		public override string ParameterName { get; set; }

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? ""; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

		public override object Value { get; set; }

		public override void ResetDbType() { DbType = DbType.String; }
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value)
		{
			items.Add(value);
			return value;
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return Add(new OleDbParameter { ParameterName = parameterName, Value = value });
		}

		public override int Count { get { return items.Count; } }

		public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

		public override int Add(object value)
		{
			Add((OleDbParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear() { items.Clear(); }

		public override bool Contains(object value) { return IndexOf(value) >= 0; }

		public override bool Contains(string value) { return IndexOf(value) >= 0; }

		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }

		public override int IndexOf(string parameterName)
		{
			return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }

		public override void Remove(object value) { items.Remove((OleDbParameter)value); }

		public override void RemoveAt(int index) { items.RemoveAt(index); }

		public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOfExisting(parameterName)); }

		protected override DbParameter GetParameter(int index) { return items[index]; }

		protected override DbParameter GetParameter(string parameterName) { return items[IndexOfExisting(parameterName)]; }

		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			items[IndexOfExisting(parameterName)] = (OleDbParameter)value;
		}

		private int IndexOfExisting(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0)
				throw new IndexOutOfRangeException("No parameter named '" + parameterName + "'.");
			return index;
		}
	}

	/// <summary>
	/// Fill(DataSet) runs the select command through DbDataAdapter, which opens and closes a
	/// closed connection, leaves an open one open, and applies the table mappings.
	/// </summary>
	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public new OleDbCommand SelectCommand
		{
			get { return (OleDbCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new OleDbCommand InsertCommand
		{
			get { return (OleDbCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new OleDbCommand UpdateCommand
		{
			get { return (OleDbCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new OleDbCommand DeleteCommand
		{
			get { return (OleDbCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}
	}

	/// <summary>
	/// Every database error comes as this exception.
	/// </summary>
	public sealed class OleDbException : DbException
	{
		internal OleDbException(string message, Exception inner) : base(message, inner) { }
	}
}
