using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Listes
{
    public partial class BListView
    {
        private readonly List<ORecherche> _ColonnesRecherche = new List<ORecherche>();

        /// <summary>Une valeur lue (nombre, texte, null) en entier ; null ou vide donne 0.</summary>
        public static long ConvertEntier(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull) return 0;
            string s = Valeur as string;
            if (s != null) return s.Trim() == "" ? 0 : Convert.ToInt64(Convert.ToDecimal(s, System.Globalization.CultureInfo.InvariantCulture));
            return Convert.ToInt64(Valeur);
        }

        /// <summary>Clés de tri de OrderList quand aucune colonne n'a été triée par son titre.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ORecherche> ColonnesRecherche
        {
            get { return _ColonnesRecherche; }
        }

        /// <summary>
        /// Retrie les lignes : sur la dernière colonne triée par son titre, sinon sur les clés de
        /// ColonnesRecherche ; sans l'une ni les autres l'ordre reste.
        /// </summary>
        public void OrderList()
        {
            List<KeyValuePair<int, bool>> cles = new List<KeyValuePair<int, bool>>();
            if (_TriColonne >= 0)
                cles.Add(new KeyValuePair<int, bool>(_TriColonne, _TriDescendant));
            else
                foreach (ORecherche o in _ColonnesRecherche)
                    if (o.ColonneRecherche != null && o.ColonneRecherche.Index >= 0)
                        cles.Add(new KeyValuePair<int, bool>(o.ColonneRecherche.Index, !o.OrdreCroissant));
            if (cles.Count == 0)
                return;
            BListViewItem sel = SelectedItem;
            _Items.Sort(delegate(BListViewItem a, BListViewItem b)
            {
                foreach (KeyValuePair<int, bool> c in cles)
                {
                    int r = CompareValeurs(a.Case(c.Key).donnee, b.Case(c.Key).donnee);
                    if (r != 0) return c.Value ? -r : r;
                }
                return 0;
            });
            if (sel != null) _Selected = _Items.IndexOf(sel);
            Invalidate();
        }
    }
}
