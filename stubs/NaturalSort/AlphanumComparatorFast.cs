// Stand-in for the AlphanumComparatorFast natural-sort comparer (not on these machines): runs of digits compare by number value, other runs by ordinal text, so "item2" < "item10".
using System.Collections;
using System.Collections.Generic;

public class AlphanumComparatorFast : IComparer<string>, IComparer
{
    public int Compare(object x, object y) { return Compare(x as string, y as string); }

    public int Compare(string x, string y)
    {
        if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
        int i = 0, j = 0;
        while (i < x.Length && j < y.Length)
        {
            bool dx = char.IsDigit(x[i]), dy = char.IsDigit(y[j]);
            int si = i, sj = j;
            while (i < x.Length && char.IsDigit(x[i]) == dx) i++;
            while (j < y.Length && char.IsDigit(y[j]) == dy) j++;
            string a = x.Substring(si, i - si), b = y.Substring(sj, j - sj);
            int c;
            if (dx && dy)
            {
                string ta = a.TrimStart('0'), tb = b.TrimStart('0');
                c = ta.Length != tb.Length ? ta.Length.CompareTo(tb.Length) : string.CompareOrdinal(ta, tb);
            }
            else c = string.CompareOrdinal(a, b);
            if (c != 0) return c;
        }
        return (x.Length - i).CompareTo(y.Length - j);
    }
}
