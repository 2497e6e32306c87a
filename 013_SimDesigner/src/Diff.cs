using System;
using System.Collections.Generic;

namespace SimDesigner
{
    /// <summary>
    /// Line diff of two texts (lines split on '\n'). Each Item is one changed block: deletedA lines
    /// from StartA in the first text were replaced by insertedB lines from StartB in the second.
    /// The common head and tail are skipped; the rest is matched by longest common subsequence,
    /// or, when it is too large for that, reported as one block.
    /// </summary>
    public static class Diff
    {
        public struct Item
        {
            public int StartA;
            public int StartB;
            public int deletedA;
            public int insertedB;
        }

        const long MaxCells = 4000000;

        public static Item[] DiffText(string textA, string textB)
        {
            string[] a = textA.Split('\n');
            string[] b = textB.Split('\n');
            var items = new List<Item>();

            int head = 0;
            while (head < a.Length && head < b.Length && a[head] == b[head])
                head++;
            int tail = 0;
            while (tail < a.Length - head && tail < b.Length - head && a[a.Length - 1 - tail] == b[b.Length - 1 - tail])
                tail++;

            int n = a.Length - head - tail;
            int m = b.Length - head - tail;
            if (n == 0 && m == 0)
                return items.ToArray();
            if (n == 0 || m == 0 || (long)(n + 1) * (m + 1) > MaxCells)
            {
                items.Add(new Item { StartA = head, StartB = head, deletedA = n, insertedB = m });
                return items.ToArray();
            }

            // lcs[i, j]: length of the common subsequence of a[head+i..] and b[head+j..]
            var lcs = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    lcs[i, j] = a[head + i] == b[head + j] ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);

            int x = 0, y = 0;
            Item? open = null;
            while (x < n || y < m)
            {
                if (x < n && y < m && a[head + x] == b[head + y])
                {
                    if (open.HasValue)
                    {
                        items.Add(open.Value);
                        open = null;
                    }
                    x++;
                    y++;
                    continue;
                }
                var item = open ?? new Item { StartA = head + x, StartB = head + y };
                if (y < m && (x == n || lcs[x, y + 1] >= lcs[x + 1, y]))
                {
                    item.insertedB++;
                    y++;
                }
                else
                {
                    item.deletedA++;
                    x++;
                }
                open = item;
            }
            if (open.HasValue)
                items.Add(open.Value);
            return items.ToArray();
        }
    }
}
