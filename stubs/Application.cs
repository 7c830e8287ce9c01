// Stand-in for the GeneXus runtime's GeneXus.Application: the context a procedure runs in, with
// its data stores, its message list and its date helper. Not the real runtime.
using System;
using System.Collections.Generic;
using GeneXus.Data.NTier;
using GeneXus.Utils;
namespace GeneXus.Application
{
	public interface IGxContext
	{
		short Gx_err { get; set; }
		LocalUtil localUtil { get; }
		msglist GX_msglist { get; }
		void SetDefaultTheme( string name );
		IGxDataStore GetDataStore( string name );
		void CommitDataStores( string name );
		void CloseConnections( );
		void SetSubmitInitialConfig( IGxContext caller );
	}

	public class GxContext : IGxContext
	{
		internal readonly Dictionary<string, GxDataStore> dataStores = new Dictionary<string, GxDataStore>();

		public short Gx_err { get; set; }
		public LocalUtil localUtil { get; } = new LocalUtil();
		public msglist GX_msglist { get; } = new msglist();

		/// <summary>
		/// There are no screens here, so a theme has nothing to change.
		/// </summary>
		public void SetDefaultTheme( string name )
		{
		}

		/// <summary>
		/// The store that DataStoreUtil.LoadDataStores registered under the name, the same one for
		/// the life of the context.
		/// </summary>
		public IGxDataStore GetDataStore( string name )
		{
			return dataStores[name];
		}

		public void CommitDataStores( string name )
		{
			foreach ( GxDataStore ds in dataStores.Values )
			{
				ds.Commit();
			}
		}

		/// <summary>
		/// What was not committed is dropped.
		/// </summary>
		public void CloseConnections( )
		{
			foreach ( GxDataStore ds in dataStores.Values )
			{
				ds.Close();
			}
		}

		/// <summary>
		/// A background run takes the caller's connection settings, so it works on the caller's
		/// database.
		/// </summary>
		public void SetSubmitInitialConfig( IGxContext caller )
		{
			foreach ( KeyValuePair<string, GxDataStore> ds in ((GxContext)caller).dataStores )
			{
				dataStores[ds.Key].ConnectionString = ds.Value.ConnectionString;
			}
		}
	}

	public class LocalUtil
	{
		/// <summary>
		/// The date y-m-d, or DateTime.MinValue when there is no such date.
		/// </summary>
		public DateTime YMDToD( int y, int m, int d )
		{
			if ( y < 1 || y > 9999 || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(y, m) )
			{
				return DateTime.MinValue;
			}
			return new DateTime(y, m, d);
		}
	}
}
