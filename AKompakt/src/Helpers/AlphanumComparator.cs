/*
 * Compares two strings so that embedded numbers sort by value. Both strings are walked in step: a
 * digit run in each is compared as a number, any other character by its char code, and the first
 * difference decides.
 */
using System.Collections.Generic;

namespace AKompakt.Helpers
{
    /// <summary>
    /// Natural order: runs of digits compare by their value, other text ordinally, so "R-400" sorts
    /// before "R-1300".
    /// </summary>
    public class AlphanumComparator : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // A null sorts before any string, and two nulls are equal.
            if (x == null || y == null) return string.CompareOrdinal(x, y);
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are dropped, so a longer run is larger and equal lengths
                    // compare digit by digit with no overflow. "007" and "7" tie and the walk goes
                    // on.
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    if (a.Length != b.Length) return a.Length.CompareTo(b.Length);
                    int c = string.CompareOrdinal(a, b);
                    if (c != 0) return c;
                }
                else
                {
                    if (x[i] != y[j]) return x[i].CompareTo(y[j]);
                    i++;
                    j++;
                }
            }
            // When one string runs out first, the one with less left over sorts first.
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
