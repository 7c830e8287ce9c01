/*
 * Drives the cursors of generarresumenesdiariosxml__default directly through a DataStoreProvider,
 * with no procedure in between. xUnit builds a new instance for each test, so each test gets a
 * fresh database and context. buffers gives each cursor's fetch slots in column order, and Fetched
 * reads one back. Cursors 3 and 4 change rows and fetch nothing. Their writes count only after
 * CommitDataStores, and each test ends with CloseConnections, which rolls back whatever was not
 * committed.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using Xunit;

/// <summary>
/// The summary-regeneration helper run through a DataStoreProvider, with the buffers and
/// parameters that its procedure hands it.
/// </summary>
[Collection("GX_CONNECTION_DEFAULT")]
public class SummaryDataTests
{
	static readonly DateTime Day = new DateTime(2024, 5, 17);
	/// <summary>
	/// Field initializers run before the constructor body, so GX_CONNECTION_DEFAULT already names
	/// this test's database when LoadDataStores reads it.
	/// </summary>
	readonly Db db = new Db();
	readonly GxContext context = new GxContext();
	readonly IDataStoreProvider provider;
	/// <summary>
	/// Fetched casts a slot to T[], so each slot's element type must match how that column is read.
	/// </summary>
	readonly Object[][] buffers = {
		new Object[] { new string[1], new bool[1], new DateTime[1], new bool[1], new long[1], new long[1], new DateTime[1] },
		new Object[] { new short[1], new DateTime[1], new long[1] },
		new Object[] { new long[1], new DateTime[1], new short[1], new short[1], new string[1], new bool[1] },
		new Object[] { },
		new Object[] { },
		new Object[] { new short[1], new bool[1], new string[1], new bool[1], new DateTime[1], new bool[1], new long[1], new long[1], new DateTime[1] }
	};

	public SummaryDataTests( )
	{
		// Must come before any execute, because execute asks the context for the store "Default".
		DataStoreUtil.LoadDataStores(context);
		provider = new DataStoreProvider(context, new generarresumenesdiariosxml__default(), buffers);
	}

	/// <summary>
	/// Each slot is a one-element array that a fetch fills; this reads element 0.
	/// </summary>
	T Fetched<T>( int cursor, int column ) => ((T[])buffers[cursor][column])[0];

	[Fact]
	public void FindsThePendingSummaryItsInvoicesAndStoresTheResult( )
	{
		db.Sql("INSERT INTO [ResumenPendiente] VALUES (1, @p0, 0, 1, NULL), (1, @p1, 1, 1, 'old')", "2024-05-16", "2024-05-17");
		db.Sql("INSERT INTO [FEFactura] VALUES (1, 10, @p0, 'AN', @p0, 0), (2, 11, @p0, 'CT', @p0, 0), (1, 12, @p0, 'PS', @p0, 0)", "2024-05-17");
		// With the day given, the row fetched is the 2024-05-17 one, not the 2024-05-16 row.
		provider.execute(1, new Object[] { Day, DateTime.MinValue, (short)0 });
		Assert.Equal(0, provider.getStatus(1));
		Assert.Equal(Day, Fetched<DateTime>(1, 1));
		provider.close(1);
		// Column 4 holds that row's stored error text, "old".
		provider.execute(2, new Object[] { Day, 1L, DateTime.MinValue, 0L, (short)0 });
		Assert.Equal("old", Fetched<string>(2, 4));
		provider.close(2);
		provider.execute(0, new Object[] { 1L, Day });
		Assert.Equal(0, provider.getStatus(0));
		// Of company 1's invoices 10 (AN) and 12 (PS) on the day, the row fetched is 12 with type
		// PS. Company 2's invoice is not returned.
		Assert.Equal((12L, "PS"), (Fetched<long>(0, 5), Fetched<string>(0, 0)));
		provider.close(0);
		provider.execute(5, new Object[] { 1L, Day });
		Assert.Equal(12L, Fetched<long>(5, 7));
		provider.close(5);
		// The false is a null flag. With true, as in the third test, the state is stored as NULL
		// instead of "AC".
		provider.execute(4, new Object[] { 1L, Day, (short)2, "<resumen/>", false, "AC", (short)0 });
		// Sets the generate flag to 0 and the sequence to 2, with an empty, non-null error for
		// company 1 on the day. The check below reads these back as " 0 2".
		provider.execute(3, new Object[] { (short)0, (short)2, false, "", 1L, Day });
		// Without this commit, CloseConnections would roll back both writes and the checks would
		// see the old rows.
		context.CommitDataStores("GenerarResumenesDiariosXML");
		context.CloseConnections();
		Assert.Equal("<resumen/> AC 2", db.Sql("SELECT [ResumenHistoricoXML] || ' ' || [ResumenHistoricoEstado] || ' ' || [ResumenHisoricoSecuencia] FROM [ResumenPendienteHistorico] WHERE [ResumenPendienteFecha] = '2024-05-17'"));
		Assert.Equal(" 0 2", db.Sql("SELECT [ResumenPendienteErrorAlGenerar] || ' ' || [ResumenPendienteGenerar] || ' ' || [ResumenPendienteSecuencia] FROM [ResumenPendiente] WHERE [ResumenPendienteFecha] = '2024-05-17'"));
	}

	[Fact]
	public void ASkippedFilterDropsItsConditionAndTheNextParameterTakesItsPlace( )
	{
		db.Sql("INSERT INTO [ResumenPendiente] VALUES (2, @p0, 1, 1, NULL), (3, @p1, 1, 1, NULL)", "2024-05-16", "2024-05-17");
		// Both dates at MinValue drop their conditions, so company 2's row from 2024-05-16 is
		// fetched.
		provider.execute(1, new Object[] { DateTime.MinValue, DateTime.MinValue, (short)0 });
		Assert.Equal(2L, Fetched<long>(1, 2));
		provider.close(1);
		// With the date skipped, 3L fills the next position, and the row found is company 3's on
		// 2024-05-17.
		provider.execute(2, new Object[] { DateTime.MinValue, 3L, DateTime.MinValue, 0L, (short)0 });
		Assert.Equal((3L, Day), (Fetched<long>(2, 0), Fetched<DateTime>(2, 1)));
		provider.close(2);
		context.CloseConnections();
	}

	[Fact]
	public void TheNullFlagsStoreNullForTheErrorAndTheState( )
	{
		db.Sql("INSERT INTO [ResumenPendiente] VALUES (1, @p0, 1, 1, 'old')", "2024-05-17");
		// The true flag stores NULL even though an error text is passed.
		provider.execute(3, new Object[] { (short)0, (short)1, true, "ignored", 1L, Day });
		provider.execute(4, new Object[] { 1L, Day, (short)1, "<resumen/>", true, "ignored", (short)0 });
		context.CommitDataStores("GenerarResumenesDiariosXML");
		context.CloseConnections();
		Assert.Equal(DBNull.Value, db.Sql("SELECT [ResumenPendienteErrorAlGenerar] FROM [ResumenPendiente]"));
		Assert.Equal(DBNull.Value, db.Sql("SELECT [ResumenHistoricoEstado] FROM [ResumenPendienteHistorico]"));
	}

	[Fact]
	public void AnExternalInvoiceIsNotOpen( )
	{
		db.Sql("INSERT INTO [FEFactura] VALUES (1, 10, @p0, 'PF', @p0, 1)", "2024-05-17");
		provider.execute(5, new Object[] { 1L, Day });
		// 101 is the provider's status for a query with no row.
		Assert.Equal(101, provider.getStatus(5));
		provider.close(5);
		context.CloseConnections();
	}
}
