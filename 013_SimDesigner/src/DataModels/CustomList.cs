/*
 * Counts how often each string key is added, keeping keys and counts in two parallel lists matched
 * by index: Add registers or increments a key and returns its count, Exist checks membership, and
 * Clear empties both lists together.
 */
using System.Collections.Generic;

namespace SimDesigner.DataModels
{
    public class CustomList
    {
        private List<string> keys = new List<string>();
        private List<int> values = new List<int>();

        /// <summary>
        /// For example, Add("a") returns 0 and a second Add("a") returns 1; with addUniqueOnly, a
        /// new key stores -1 and an existing key comes back unchanged.
        /// </summary>
        public int Add(string key, bool addUniqueOnly = false)
        {
            var index = keys.IndexOf(key);
            if (index < 0)
            {
                try
                {
                    keys.Add(key);
                    values.Add(addUniqueOnly ? -1 : 0);
                }
                catch
                {
                }
            }
            else if (!addUniqueOnly)
            {
                try
                {
                    values[index]++;
                }
                catch
                {
                }
            }

            return values[keys.IndexOf(key)];
        }

        public bool Exist(string key)
        {
            return keys.IndexOf(key) >= 0;
        }

        public void Clear()
        {
            keys.Clear();
            values.Clear();
        }
    }
}
