using System;

namespace Lorririx.API
{
    /// <summary>
    /// Small helpers for building SQL.
    /// </summary>
    public static class Func
    {
        /// <summary>
        /// Turns comma-separated names into a quoted SQL list: 网络,文档 gives '网络','文档'.
        /// Single quotes inside a name are doubled.
        /// </summary>
        public static string AddFormat(string names)
        {
            string[] items = names.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "'" + items[i].Trim().Replace("'", "''") + "'";
            }
            return String.Join(",", items);
        }
    }
}
