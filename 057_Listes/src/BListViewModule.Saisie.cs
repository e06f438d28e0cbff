/*
 * Reads the cell's value as a 64-bit integer; null or DBNull gives 0.
 */
using System;

namespace Listes
{
    public partial class BListViewModule
    {
        public long Int64
        {
            get { object v = Valeur; return (v == null || v is DBNull) ? 0L : Convert.ToInt64(v); }
            set { donnee = value; }
        }
    }
}
