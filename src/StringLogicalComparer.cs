/*
 * Orders strings naturally by walking both in step: where both sides reach a digit, the whole
 * digit runs are compared as numbers; otherwise single characters are compared ignoring case.
 */
using System;
using System.Collections.Generic;

namespace ns
{
	/// <summary>
	/// Compares strings in natural order: runs of digits by their value, so "hand2" comes before
	/// "hand10"; the rest by character, ignoring case.
	/// </summary>
	public class StringLogicalComparer : IComparer<string>
	{
		public static readonly StringLogicalComparer Default = new StringLogicalComparer();

		public int Compare(string x, string y)
		{
			// Null sorts before any string, and two nulls are equal.
			if (x == null || y == null)
				return x == null ? (y == null ? 0 : -1) : 1;
			int i = 0, j = 0;
			while (i < x.Length && j < y.Length)
			{
				if (Char.IsDigit(x[i]) && Char.IsDigit(y[j]))
				{
					int startX = i, startY = j;
					while (i < x.Length && Char.IsDigit(x[i]))
						i++;
					while (j < y.Length && Char.IsDigit(y[j]))
						j++;
					// Trimming leading zeros makes "007" equal "7"; then the shorter run is the
					// smaller number ("9" before "10"), so long runs never overflow.
					string digitsX = x.Substring(startX, i - startX).TrimStart('0');
					string digitsY = y.Substring(startY, j - startY).TrimStart('0');
					int result = digitsX.Length != digitsY.Length ? digitsX.Length.CompareTo(digitsY.Length) : String.CompareOrdinal(digitsX, digitsY);
					if (result != 0)
						return result;
				}
				else
				{
					int result = Char.ToUpperInvariant(x[i]).CompareTo(Char.ToUpperInvariant(y[j]));
					if (result != 0)
						return result;
					i++;
					j++;
				}
			}
			// When one string ends, the one with characters left is larger: "hand" against "hand2"
			// gives 0 against 1, so -1.
			return (x.Length - i).CompareTo(y.Length - j);
		}
	}
}
