// Stand-in for the GeneXus runtime's GeneXus.Data.NTier: data stores, cursors and the provider
// that runs a helper's cursors. SQL Server is replaced by SQLite through Microsoft.Data.Sqlite.
// Not the real runtime.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GeneXus.Application;
using Microsoft.Data.Sqlite;
namespace GeneXus.Data.NTier
{
	public static class DataStoreUtil
	{
		/// <summary>
		/// Registers the data store "Default", whose connection string is GX_CONNECTION_DEFAULT.
		/// </summary>
		public static void LoadDataStores( IGxContext context )
		{
			((GxContext)context).dataStores["Default"] = new GxDataStore(Environment.GetEnvironmentVariable("GX_CONNECTION_DEFAULT"));
		}
	}

	public interface IGxDataStore
	{
		SmartCacheProvider SmartCacheProvider { get; }
	}

	/// <summary>
	/// The connection opens on first use, and every statement runs in one open transaction until
	/// a commit or a close.
	/// </summary>
	public class GxDataStore : IGxDataStore
	{
		internal string ConnectionString;
		private SqliteConnection connection;
		private SqliteTransaction transaction;

		public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();

		internal GxDataStore( string connectionString )
		{
			ConnectionString = connectionString;
		}

		internal SqliteCommand NewCommand( string text )
		{
			if ( connection == null )
			{
				if ( ConnectionString == null )
				{
					throw new InvalidOperationException("Data store Default has no database: set GX_CONNECTION_DEFAULT, e.g. to Data Source=enterprise.db");
				}
				connection = new SqliteConnection(ConnectionString);
				connection.Open();
			}
			if ( transaction == null )
			{
				transaction = connection.BeginTransaction(deferred: true);
			}
			SqliteCommand command = connection.CreateCommand();
			command.Transaction = transaction;
			command.CommandText = text;
			return command;
		}

		internal void Commit( )
		{
			transaction?.Commit();
			transaction = null;
		}

		internal void Close( )
		{
			transaction?.Rollback();
			transaction = null;
			connection?.Dispose();
			connection = null;
		}
	}

	/// <summary>
	/// Keeps no query cache, so recording which tables changed is all there is to do.
	/// </summary>
	public class SmartCacheProvider
	{
		private readonly HashSet<string> updated = new HashSet<string>();

		public void SetUpdated( string table )
		{
			updated.Add(table);
		}
	}

	/// <summary>
	/// A helper with no cursors, such as facturaelectronica_bc__default, defines none of the
	/// members that have a body here.
	/// </summary>
	public interface IDataStoreHelper
	{
		ICursor[] getCursors( ) => new ICursor[0];
		void getResults( int cursor, IFieldGetter rslt, Object[] buf ) { }
		void setParameters( int cursor, IFieldSetter stmt, Object[] parms ) { }
		Object[] getDynamicStatement( int cursor, IGxContext context, Object[] dynConstraints );
	}

	public class DataStoreHelperBase
	{
		public virtual Object[] getDynamicStatement( int cursor, IGxContext context, Object[] dynConstraints )
		{
			throw new InvalidOperationException("Cursor " + cursor + " has no dynamic statement");
		}
	}

	public static class GxErrorMask
	{
		public const int GX_NOMASK = 1;
		public const int GX_MASKLOOPLOCK = 2;
	}

	/// <summary>
	/// Only the name and the text matter here: the other arguments tune SQL Server's locking,
	/// fetching and caching, which SQLite has no use for. Every error is raised.
	/// </summary>
	public class CursorDef
	{
		internal readonly string stmt;

		public CursorDef( string name, string stmt, int errMask, Object[] parmDefs )
		{
			this.stmt = stmt;
		}

		public CursorDef( string name, string stmt, bool forUpdate, int errMask, bool hold, IDataStoreHelper helper, Object[] parmDefs, int fetchSize, int timeout, bool cached, bool firstRowOnly ) : this(name, stmt, errMask, parmDefs)
		{
		}
	}

	public interface ICursor
	{
	}

	public class Cursor : ICursor
	{
		internal readonly CursorDef def;

		public Cursor( CursorDef def )
		{
			this.def = def;
		}
	}

	/// <summary>
	/// A query.
	/// </summary>
	public class ForEachCursor : Cursor
	{
		public ForEachCursor( CursorDef def ) : base(def)
		{
		}
	}

	/// <summary>
	/// A statement that writes.
	/// </summary>
	public class UpdateCursor : Cursor
	{
		public UpdateCursor( CursorDef def ) : base(def)
		{
		}
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor, Object[] parms );
		int getStatus( int cursor );
		void close( int cursor );
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		private readonly IGxContext context;
		private readonly IDataStoreHelper helper;
		private readonly Object[][] buffers;
		private readonly ICursor[] cursors;
		private readonly SqliteDataReader[] readers;
		private readonly int[] status;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			cursors = helper.getCursors();
			readers = new SqliteDataReader[cursors.Length];
			status = new int[cursors.Length];
		}

		/// <summary>
		/// A cursor whose text is "scmdbuf" gets its text and skip flags from the helper, and the
		/// flags go to setParameters before parms. A query fetches its first row into its buffers.
		/// </summary>
		public void execute( int cursor, Object[] parms )
		{
			string text = ((Cursor)cursors[cursor]).def.stmt;
			if ( text == "scmdbuf" )
			{
				Object[] dynamic = helper.getDynamicStatement(cursor, context, parms);
				text = (string)dynamic[0];
				parms = ((short[])dynamic[1]).Cast<Object>().Concat(parms).ToArray();
			}
			text = Regex.Replace(text.Replace(" WITH (NOLOCK)", ""), @"^SELECT TOP (\d+) (.*)$", "SELECT $2 LIMIT $1", RegexOptions.Singleline);
			SqliteCommand command = ((GxDataStore)context.GetDataStore("Default")).NewCommand(text);
			helper.setParameters(cursor, new FieldSetter(command), parms);
			if ( cursors[cursor] is ForEachCursor )
			{
				readers[cursor] = command.ExecuteReader();
				status[cursor] = readers[cursor].Read() ? 0 : 101;
				if ( status[cursor] == 0 )
				{
					helper.getResults(cursor, new FieldGetter(readers[cursor]), buffers[cursor]);
				}
			}
			else
			{
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 101 when the cursor has no row, else 0.
		/// </summary>
		public int getStatus( int cursor )
		{
			return status[cursor];
		}

		public void close( int cursor )
		{
			readers[cursor]?.Dispose();
			readers[cursor] = null;
		}
	}

	public interface IFieldGetter
	{
		DateTime getGXDate( int col );
		decimal getDecimal( int col );
		long getLong( int col );
		short getShort( int col );
		string getVarchar( int col );
		string getString( int col, int length );
		bool wasNull( int col );
	}

	public interface IFieldSetter
	{
		void SetParameter( int pos, Object value );
		void setNull( int pos, SqlDbType type );
	}

	/// <summary>
	/// Columns are counted from 1. A NULL reads as the type's empty value.
	/// </summary>
	internal class FieldGetter : IFieldGetter
	{
		private readonly SqliteDataReader reader;

		internal FieldGetter( SqliteDataReader reader )
		{
			this.reader = reader;
		}

		public DateTime getGXDate( int col )
		{
			return wasNull(col) ? DateTime.MinValue : DateTime.Parse(reader.GetString(col - 1), CultureInfo.InvariantCulture);
		}

		public decimal getDecimal( int col )
		{
			return wasNull(col) ? 0 : reader.GetDecimal(col - 1);
		}

		public long getLong( int col )
		{
			return wasNull(col) ? 0 : reader.GetInt64(col - 1);
		}

		public short getShort( int col )
		{
			return wasNull(col) ? (short)0 : reader.GetInt16(col - 1);
		}

		public string getVarchar( int col )
		{
			return wasNull(col) ? "" : reader.GetString(col - 1);
		}

		/// <summary>
		/// Padded with blanks to length, as a fixed-length column.
		/// </summary>
		public string getString( int col, int length )
		{
			return getVarchar(col).PadRight(length);
		}

		public bool wasNull( int col )
		{
			return reader.IsDBNull(col - 1);
		}
	}

	/// <summary>
	/// Position k is the k-th distinct @name in the statement's text. Dates are written as
	/// yyyy-MM-dd, the one form in which they are stored, so = and <= compare them right.
	/// </summary>
	internal class FieldSetter : IFieldSetter
	{
		private readonly SqliteCommand command;
		private readonly List<string> names;

		internal FieldSetter( SqliteCommand command )
		{
			this.command = command;
			names = Regex.Matches(command.CommandText, @"@\w+").Select(m => m.Value).Distinct().ToList();
		}

		public void SetParameter( int pos, Object value )
		{
			command.Parameters.AddWithValue(names[pos - 1], value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : value);
		}

		public void setNull( int pos, SqlDbType type )
		{
			command.Parameters.AddWithValue(names[pos - 1], DBNull.Value);
		}
	}
}
