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

        /// <summary>
        /// Les valeurs de la case en tableau (celles des champs de la colonne) : une valeur seule y
        /// est mise en tableau à la première lecture, pour que l'écriture d'un élément reste dans la case.
        /// </summary>
        public object[] Donnees
        {
            get
            {
                if (!(donnee is object[])) donnee = new object[] { donnee };
                return (object[])donnee;
            }
            set { donnee = value; }
        }

        /// <summary>La valeur de la case ; d'un tableau d'une seule valeur, cette valeur.</summary>
        private object Valeur
        {
            get { return (donnee is object[] && ((object[])donnee).Length == 1) ? ((object[])donnee)[0] : donnee; }
        }

        public decimal Decimal
        {
            get { object v = Valeur; return (v == null || v is DBNull) ? 0m : Convert.ToDecimal(v); }
            set { donnee = value; }
        }

        public double Double
        {
            get { object v = Valeur; return (v == null || v is DBNull) ? 0d : Convert.ToDouble(v); }
            set { donnee = value; }
        }

        public int Int
        {
            get { object v = Valeur; return (v == null || v is DBNull) ? 0 : Convert.ToInt32(v); }
            set { donnee = value; }
        }

        public string Text
        {
            get { object v = Valeur; return (v == null) ? "" : Convert.ToString(v); }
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
