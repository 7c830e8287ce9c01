/*
 * Checks three procedures through their execute and executeUdp forms: the check-digit test of
 * efacreceverificardigverci, the date read by prcstringdgiafechav2, and the rate lookup of
 * prcgetivatasabasica. The first two need no database. Only the rate test seeds a fresh Db, so
 * only its class joins the GX_CONNECTION_DEFAULT collection, which keeps tests that repoint that
 * variable from running together.
 */
using System;
using GeneXus.Application;
using GeneXus.Programs;
using Xunit;

public class CheckDigitTests
{
	/// <summary>
	/// executeUdp returns the validity as a bool, where execute hands it back through an out
	/// parameter.
	/// </summary>
	static bool Valid( string number ) => new efacreceverificardigverci().executeUdp(number);

	[Fact]
	public void AcceptsAMatchingCheckDigitAndPadsSevenDigits( )
	{
		// Eight characters with a matching last digit pass, and so does a seven-character number,
		// which is padded first.
		Assert.True(Valid("12345672"));
		Assert.True(Valid("1234561"));
		// Padded by its value, so a leading zero is not counted twice.
		Assert.True(Valid("01234561"));
	}

	[Fact]
	public void RefusesWhatFailsADigitLengthOrRangeCheck( )
	{
		Assert.False(Valid("12345673"));
		// A letter in place of the last digit fails the digit check.
		Assert.False(Valid("1234567A"));
		// Both would pass the check digit if their length were not checked.
		Assert.False(Valid("2004"));
		Assert.False(Valid("12345672 "));
		// All zeros and a leading 9 are refused by the range check.
		Assert.False(Valid("00000000"));
		Assert.False(Valid("90000002"));
	}
}

public class DgiDateTests
{
	[Fact]
	public void ReadsTheDateAndListsItsPartsInTheCallersContext( )
	{
		GxContext context = new GxContext();
		new prcstringdgiafechav2(context).execute("2024-05-17T10:20:30", out DateTime date);
		Assert.Equal(new DateTime(2024, 5, 17), date);
		// The caller's own context holds the messages afterwards: the input text, then the year,
		// month and day as text, in that order.
		Assert.Equal(new[] { "2024-05-17T10:20:30", "2024", "05", "17" }, context.GX_msglist);
	}

	[Fact]
	public void ATextWithNoDateGivesMinValue( )
	{
		// A text with no date in it gives MinValue rather than an error.
		Assert.Equal(DateTime.MinValue, new prcstringdgiafechav2(new GxContext()).executeUdp("sin fecha"));
	}
}

[Collection("GX_CONNECTION_DEFAULT")]
public class VatRateTests
{
	[Fact]
	public void TakesTheNewestRateOnOrBeforeTheDateAndZeroBeforeTheFirst( )
	{
		Db db = new Db();
		// Three rates take effect on 2019-01-01 (22), 2024-01-01 (20) and 2025-01-01 (18).
		db.Sql("INSERT INTO [IVA] VALUES (@p0, @p1), (@p2, @p3), (@p4, @p5)", "2019-01-01", 22m, "2024-01-01", 20m, "2025-01-01", 18m);
		// 2024-05-17 falls between 2024-01-01 and 2025-01-01, so 20 is the newest rate on or
		// before it. 2018-12-31 comes before every row and gives 0.
		Assert.Equal(20m, new prcgetivatasabasica().executeUdp(new DateTime(2024, 5, 17)));
		Assert.Equal(0m, new prcgetivatasabasica().executeUdp(new DateTime(2018, 12, 31)));
	}
}
