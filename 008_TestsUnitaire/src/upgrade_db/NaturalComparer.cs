/*
 * Compares strings in natural order, reading runs of digits as whole numbers and other characters
 * case-insensitively; a shared static instance is exposed for reuse.
 */
using System;
using System.Collections.Generic;

namespace upgrade_db
{
    /// <summary>
    /// Ordre "naturel" des noms : les suites de chiffres se comparent comme des nombres
    /// (postgresql-9.6.9 avant postgresql-9.6.10).
    /// </summary>
    public class NaturalComparer : IComparer<string>
    {
        public static readonly NaturalComparer Comp = new NaturalComparer();

        public int Compare(string x, string y)
        {
            // A null string sorts before any non-null one.
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are dropped, then the longer number is larger: "010" against
                    // "9" gives "10" and "9", so 10 wins without parsing, which also avoids
                    // overflow.
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    int c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (c != 0)
                        return c;
                }
                else
                {
                    int c = char.ToLowerInvariant(x[i]).CompareTo(char.ToLowerInvariant(y[j]));
                    if (c != 0)
                        return c;
                    i++;
                    j++;
                }
            }
            // When one string runs out, the shorter remainder comes first; "a1" and "a01" end
            // equal.
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
