using System;

namespace Listes
{
    public partial class BListViewModule
    {
        public long Int64
        {
            get { return (donnee == null || donnee is DBNull) ? 0L : Convert.ToInt64(donnee); }
            set { donnee = value; }
        }
    }
}
