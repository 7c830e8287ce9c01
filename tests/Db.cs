using System;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// A new database made from db/schema.sql, which GX_CONNECTION_DEFAULT then names. Tests that
/// use it are in the collection "GX_CONNECTION_DEFAULT", so none of them runs beside another.
/// </summary>
sealed class Db
{
	public readonly string ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

	public Db( )
	{
		Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
		Environment.SetEnvironmentVariable("GX_CONNECTION_DEFAULT", ConnectionString);
	}

	/// <summary>
	/// Runs sql with args bound to @p0, @p1, ... and returns the first column of the first row.
	/// </summary>
	public object Sql( string sql, params object[] args )
	{
		using SqliteConnection connection = new SqliteConnection(ConnectionString);
		connection.Open();
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = sql;
		for ( int i = 0; i < args.Length; i++ )
		{
			command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
		}
		return command.ExecuteScalar();
	}
}
