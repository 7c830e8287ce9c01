// The library's start: calls a procedure as a caller would, with the values given on the command
// line, and prints the result. The database is the one GX_CONNECTION_DEFAULT names.
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Programs;

// With no arguments, or a wrong count for a command, the default branch prints the usage line.
switch ( args.Length > 0 ? args[0] : "" )
{
	case "ci" when args.Length == 2:
		// execute gives its answer through the out parameter.
		new efacreceverificardigverci().execute(args[1], out bool valid);
		Console.WriteLine(args[1] + (valid ? " is valid" : " is not valid"));
		break;
	case "fecha" when args.Length == 2:
		// The context is built here and passed in so that the messages the procedure adds can be
		// read from it after the call.
		GxContext context = new GxContext();
		new prcstringdgiafechav2(context).execute(args[1], out DateTime date);
		Console.WriteLine(date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		// Messages follow the date, in the order the procedure added them.
		foreach ( string message in context.GX_msglist )
		{
			Console.WriteLine(message);
		}
		break;
	case "iva" when args.Length == 2:
		// The invariant culture makes a form such as 2024-05-17 read the same under any machine
		// culture. A malformed date throws before the procedure runs.
		new prcgetivatasabasica().execute(DateTime.Parse(args[1], CultureInfo.InvariantCulture), out decimal rate);
		Console.WriteLine(rate.ToString(CultureInfo.InvariantCulture));
		break;
	case "borrar" when args.Length == 4:
		long company = long.Parse(args[1]);
		DateTime day = DateTime.Parse(args[2], CultureInfo.InvariantCulture);
		short sequence = short.Parse(args[3]);
		// All three go by ref, so the message prints their values as they stand after the call.
		new borrareporteaultimasecuencia().execute(ref company, ref day, ref sequence);
		Console.WriteLine("Removed the sends after sequence " + sequence + " of company " + company + " on " + day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ", and marked its pending summary to be generated again.");
		break;
	default:
		Console.WriteLine("usage: ci NUMBER | fecha TEXT | iva YYYY-MM-DD | borrar COMPANY YYYY-MM-DD SEQUENCE");
		break;
}
