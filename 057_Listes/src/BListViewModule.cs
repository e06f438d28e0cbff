using System;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Une case d'une ligne de liste : la donnée, son apparence (index du style), sa case à cocher.
    /// </summary>
    public partial class BListViewModule
    {
        /// <summary>Donnée brute de la case.</summary>
        public object donnee = null;
        /// <summary>Index du style (BStyle) appliqué à la case, 0 = style de la colonne.</summary>
        public int Apparence = 0;
        public object Tag = null;
        public CheckState Check = CheckState.Unchecked;

        public BListViewModule()
        {
        }

        public BListViewModule(object Donnee)
        {
            donnee = Donnee;
        }

        public object Donnee
        {
            get { return donnee; }
            set { donnee = value; }
        }

        public object Donnees
        {
            get { return donnee; }
            set { donnee = value; }
        }

        public decimal Decimal
        {
            get { return (donnee == null || donnee is DBNull) ? 0m : Convert.ToDecimal(donnee); }
            set { donnee = value; }
        }

        public double Double
        {
            get { return (donnee == null || donnee is DBNull) ? 0d : Convert.ToDouble(donnee); }
            set { donnee = value; }
        }

        public int Int
        {
            get { return (donnee == null || donnee is DBNull) ? 0 : Convert.ToInt32(donnee); }
            set { donnee = value; }
        }

        public string Text
        {
            get { return (donnee == null) ? "" : Convert.ToString(donnee); }
            set { donnee = value; }
        }

        /// <summary>La donnée sous forme de tableau, comme la reçoivent les procédures de formatage.</summary>
        internal object[] AsArray()
        {
            if (donnee is object[]) return (object[])donnee;
            return new object[] { donnee };
        }
    }
}
