/*
 * Tracks a count per name in one static dictionary shared by all callers. Increment and Decrement
 * adjust the counts, and Reset empties everything. Report and TotalUses look only at entries above
 * a stored threshold.
 */
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using VelriVia;


namespace Resources
{
    internal static class UsageCounter
    {
        private static Dictionary<string, int> counts = new Dictionary<string, int>();

        internal static int Count {
            get {
                return counts.Count;
            }
        }

        internal static string Report()
        {
            StringBuilder builder = new StringBuilder();

            using (var e = counts.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    var v = e.Current;
                    // Names come out in dictionary enumeration order, one per line.
                    if (v.Value > ResourceDataReader.ReadInt(4951))
                    {
                        builder.AppendLine(v.Key);
                    }
                }
            }

            return builder.ToString();
        }

        internal static void Reset()
        {
            counts.Clear();
        }
        
        internal static int TotalUses {
            get {
                int total = ResourceDataReader.ReadInt(4955);

                using (var v = counts.Values.GetEnumerator())
                {
                    while (v.MoveNext())
                    {
                        if (v.Current > ResourceDataReader.ReadInt(4959))
                        {
                            // Each qualifying entry adds a fixed step, so this counts the names
                            // over the threshold rather than summing their counts.
                            total += ResourceDataReader.ReadInt(4963);
                        }
                    }
                }

                return total;
            }
        }

        internal static void Increment(string name)
        {
            // Dictionary throws ArgumentNullException for a null name.
            if (counts.ContainsKey(name))
            {
                int count;

                if (counts.TryGetValue(name, out count))
                {
                    counts[name] = count + ResourceDataReader.ReadInt(4967);
                }
            }
            else
            {
                // A name seen for the first time is added with a stored initial value.
                counts.Add(name, ResourceDataReader.ReadInt(4971));
            }
        }

        internal static void Decrement(string name)
        {
            // Unknown names are ignored. There is no lower bound on the result, and the entry is
            // never removed, so Count still includes it.
            if (counts.ContainsKey(name))
            {
                int count;

                if (counts.TryGetValue(name, out count))
                {
                    counts[name] = 
                        count - ResourceDataReader.ReadInt(4975);
                }
            }
        }
    }
}
