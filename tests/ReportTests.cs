/*
 * Runs borrareporteaultimasecuencia in its execute, executeUdp and executeSubmit forms on the same
 * seeded data, and checks one end state each time. Next to company 1's sends 3 and 4 on
 * 2024-05-17, the seed holds rows that share only the company, the date or the sequence. The
 * assertions show that only rows matching company and day with a sequence above the given one are
 * deleted, and that the pending summary is moved back and flagged.
 */
using System;
using System.Threading;
using GeneXus.Programs;
using Xunit;

[Collection("GX_CONNECTION_DEFAULT")]
public class ReportCleanupTests
{
	/// <summary>
	/// These inserts give no column list, so each table's columns are company, summary date and
	/// send sequence, in that order.
	/// </summary>
	static readonly string[] SendTables = { "Resumen", "ResumenTipoComp", "ResumenTipoCompMontos", "ResumenTipoCompRangoUtil", "ResumenTipoCompRangoAnul" };
	static readonly string[] HistoryTables = { "ResumenPendienteHistorico", "ResumenPendienteHistoricoMotiv" };

	/// <summary>
	/// Company 1 on 2024-05-17 has sends 3 and 4; company 2 on that date and company 1 on the
	/// next day have send 4; company 1's pending summary is at sequence 4.
	/// </summary>
	static Db Reports( )
	{
		Db db = new Db();
		foreach ( string table in SendTables )
		{
			db.Sql("INSERT INTO [" + table + "] VALUES (1, @p0, 3), (1, @p0, 4), (2, @p0, 4), (1, @p1, 4)", "2024-05-17", "2024-05-18");
		}
		foreach ( string table in HistoryTables )
		{
			// The history tables carry more columns, so the insert names the three it fills.
			db.Sql("INSERT INTO [" + table + "] ([EmpresaId], [ResumenPendienteFecha], [ResumenHisoricoSecuencia]) VALUES (1, @p0, 3), (1, @p0, 4), (2, @p0, 4), (1, @p1, 4)", "2024-05-17", "2024-05-18");
		}
		// The columns are company, date, generate flag 0, sequence 4 and a NULL error.
		db.Sql("INSERT INTO [ResumenPendiente] VALUES (1, @p0, 0, 4, NULL)", "2024-05-17");
		return db;
	}

	static void AssertOnlySendFourOfTheDayIsGone( Db db )
	{
		foreach ( string table in SendTables )
		{
			// A sum of 3 for company 1 on the day means only send 3 is left there. A count of 3
			// out of the 4 seeded rows means company 2's send 4 and the next day's send 4 stayed.
			Assert.Equal(3L, db.Sql("SELECT SUM([RepSecEnvio]) FROM [" + table + "] WHERE [EmpresaId] = 1 AND [RepFechaResumen] = '2024-05-17'"));
			Assert.Equal(3L, db.Sql("SELECT COUNT(*) FROM [" + table + "]"));
		}
		foreach ( string table in HistoryTables )
		{
			Assert.Equal(3L, db.Sql("SELECT SUM([ResumenHisoricoSecuencia]) FROM [" + table + "] WHERE [EmpresaId] = 1 AND [ResumenPendienteFecha] = '2024-05-17'"));
			Assert.Equal(3L, db.Sql("SELECT COUNT(*) FROM [" + table + "]"));
		}
		// The sequence goes back from 4 to the given 3, and the generate flag goes from 0 to 1.
		Assert.Equal("3 1", db.Sql("SELECT [ResumenPendienteSecuencia] || ' ' || [ResumenPendienteGenerar] FROM [ResumenPendiente]"));
	}

	[Fact]
	public void RemovesTheSendsAfterTheSequenceAndMarksThePendingSummary( )
	{
		Db db = Reports();
		long company = 1;
		DateTime date = new DateTime(2024, 5, 17);
		short sequence = 3;
		new borrareporteaultimasecuencia().execute(ref company, ref date, ref sequence);
		AssertOnlySendFourOfTheDayIsGone(db);
	}

	[Fact]
	public void TheUdpFormTakesTheSequenceAndReturnsIt( )
	{
		Db db = Reports();
		long company = 1;
		DateTime date = new DateTime(2024, 5, 17);
		// executeUdp takes the sequence by value and returns it, here 3.
		Assert.Equal(3, new borrareporteaultimasecuencia().executeUdp(ref company, ref date, 3));
		AssertOnlySendFourOfTheDayIsGone(db);
	}

	[Fact]
	public void ASubmitDoesTheSameWorkInTheBackgroundOnTheCallersDatabase( )
	{
		Db db = Reports();
		borrareporteaultimasecuencia caller = new borrareporteaultimasecuencia();
		// The caller was built while GX_CONNECTION_DEFAULT named the seeded database. This second
		// Db points the variable at an empty one, so finding the work in the first database shows
		// the background run uses the caller's connection.
		new Db();
		long company = 1;
		DateTime date = new DateTime(2024, 5, 17);
		short sequence = 3;
		caller.executeSubmit(ref company, ref date, ref sequence);
		// Polls up to 100 times, 100 ms apart (about 10 seconds), until another connection sees
		// the generate flag set, which means the background run has committed. If it never does,
		// the asserts below fail.
		for ( int i = 0; i < 100 && (long)db.Sql("SELECT [ResumenPendienteGenerar] FROM [ResumenPendiente]") == 0; i++ )
		{
			Thread.Sleep(100);
		}
		AssertOnlySendFourOfTheDayIsGone(db);
	}
}
