// Stand-in for the GeneXus runtime's GeneXus.Utils: string and number helpers, the message list
// and the event log. Not the real runtime.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
namespace GeneXus.Utils
{
	public static class StringUtil
	{
		/// <summary>
		/// Characters are counted from 1; what lies past the end of s is missing.
		/// </summary>
		public static string Substring( string s, int from, int length )
		{
			if ( from > s.Length )
			{
				return "";
			}
			return s.Substring(from - 1, Math.Min(length, s.Length - from + 1));
		}

		public static int Len( string s )
		{
			return s.Length;
		}

		public static string Concat( string a, string b, string separator )
		{
			return a + separator + b;
		}

		/// <summary>
		/// 0 when equal; trailing blanks do not count, so "" and " " are equal.
		/// </summary>
		public static int StrCmp( string a, string b )
		{
			return string.CompareOrdinal(a.TrimEnd(' '), b.TrimEnd(' '));
		}
	}

	public static class NumberUtil
	{
		/// <summary>
		/// The number at the start of s, after leading blanks; 0 when there is none.
		/// </summary>
		public static decimal Val( string s, string decimalPoint )
		{
			string number = Regex.Match(s, @"^\s*([-+]?[0-9]*(" + Regex.Escape(decimalPoint) + "[0-9]+)?)").Groups[1].Value;
			decimal value;
			return decimal.TryParse(number.Replace(decimalPoint, "."), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		public static decimal Int( decimal x )
		{
			return Math.Truncate(x);
		}
	}

	public static class GXUtil
	{
		public static void SaveToEventLog( string source, Exception e )
		{
			Console.Error.WriteLine(source + ": " + e);
		}
	}

	/// <summary>
	/// The messages a procedure adds, in order.
	/// </summary>
	public class msglist : List<string>
	{
		public void addItem( string text )
		{
			Add(text);
		}
	}
}
