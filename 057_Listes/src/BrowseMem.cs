/*
 * Builds the rows of a list from an in-memory List<T>. The constructor registers Construction
 * through ThreadStart. Construction walks the list and asks ControleLigneParLigne whether to skip
 * each element. For each element it keeps, it builds a row whose reference cell holds the element,
 * lets AppelLigneParLigne fill the column cells, and notes the row that matches _SelectReference.
 * LoadBrowse runs on the first OnCreateControl only.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Listes
{
    /// <summary>
    /// Liste bâtie sur une List&lt;T&gt; en mémoire : une ligne par élément, remplie par AppelLigneParLigne ;
    /// la case de référence porte l'élément.
    /// </summary>
    public class BrowseMem<T> : ListeAvecBouton
    {
        public delegate void TAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne);
        public delegate void TControleLigneParLigne(List<T> Liste, T DonneeDansListe, ref bool AfficherLigne);

        public event TAppelLigneParLigne AppelLigneParLigne;
        public event TControleLigneParLigne ControleLigneParLigne;

        private List<T> _Liste = null;

        public BrowseMem()
        {
            ThreadStart = new ListDelegateOrder(Construction);
            _LongTime = false;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<T> Liste
        {
            get { return _Liste; }
            set { _Liste = value; }
        }

        private bool _Charge;

        /// <summary>Mise en place de la liste, une fois, à la création de son contrôle (menus, colonnes).</summary>
        protected virtual void LoadBrowse()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The flag holds LoadBrowse to one call per instance.
            if (_Charge) return;
            _Charge = true;
            LoadBrowse();
        }

        /// <summary>Remplit de nouveau la ligne Ligne depuis DonneeDansListe (AppelLigneParLigne).</summary>
        protected void OnAppelLigneParLigne(List<T> Liste, T DonneeDansListe, BListViewItem Ligne)
        {
            if (AppelLigneParLigne != null) AppelLigneParLigne(Liste, DonneeDansListe, Ligne);
            Invalidate();
        }

        private void Construction(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            // With no list set, ItemsTrie is left unchanged.
            if (_Liste == null) return;
            // One cell per column, then the reference cell, plus one more under quarantine. With 3
            // columns, nb is 4 and cell 3 holds the element; with quarantine, nb is 5.
            int nb = Columns.Count + (_Quarantaine ? 2 : 1);
            foreach (T donnee in _Liste)
            {
                bool visible = true;
                // visible starts true, so with no handler every element gets a row.
                if (ControleLigneParLigne != null) ControleLigneParLigne(_Liste, donnee, ref visible);
                if (!visible) continue;
                BListViewItem ligne = new BListViewItem(nb);
                ligne.data[Columns.Count].donnee = donnee;
                if (AppelLigneParLigne != null) AppelLigneParLigne(_Liste, donnee, ligne);
                ItemsTrie.Add(ligne);
                // If several elements equal _SelectReference, the last one is kept.
                if (_SelectReference != null && Equals(_SelectReference, donnee)) IndexDeSelection = ligne;
            }
        }
    }
}
