using System;
using System.ComponentModel;
using ExtractionWindow;
using Filters;

namespace Browse
{
    public partial class Browse
    {
        private readonly FrontEndFilterComponent _CurrentFilter = new FrontEndFilterComponent();
        private bool _OrdreApplique;

        /// <summary>
        /// Filtre de la liste (marques, modèles, magasins ...) : sa condition s'ajoute à la requête
        /// sur les tables de SqlAddTable.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FrontEndFilterComponent CurrentFilter
        {
            get { return _CurrentFilter; }
        }

        /// <summary>Le filtre de la liste.</summary>
        public FilterComponent GetFilterComponent()
        {
            return _CurrentFilter;
        }

        /// <summary>
        /// Disposition par défaut des colonnes : "nombre;colonne;largeur;tri;colonne;largeur;tri;..."
        /// ([0] : disposition normale, [1] : disposition réduite).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] OrderDefault { get; } = new string[] { "", "" };

        /// <summary>Condition SQL du filtre de la liste ("" sans condition).</summary>
        private string ConditionFiltre()
        {
            if (DesActiveFiltre || string.IsNullOrEmpty(SqlAddTable)) return "";
            _CurrentFilter.FilterQuery("FROM " + SqlAddTable);
            return _CurrentFilter.SQLFilter;
        }

        /// <summary>Redessine les titres, bulles et colonnes masquées après leur changement.</summary>
        public void RefreshColumns()
        {
            AppliqueOrdreDefaut();
            Invalidate();
        }

        /// <summary>Donne aux colonnes les largeurs de OrderDefault[0], une fois.</summary>
        private void AppliqueOrdreDefaut()
        {
            if (_OrdreApplique || string.IsNullOrEmpty(OrderDefault[0])) return;
            _OrdreApplique = true;
            string[] v = OrderDefault[0].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i + 1 < v.Length; i += 3)
            {
                int colonne, largeur;
                if (!int.TryParse(v[i], out colonne) || !int.TryParse(v[i + 1], out largeur)) continue;
                if (colonne >= 0 && colonne < Columns.Count) Columns[colonne].Width = largeur;
            }
        }

        public override void GeneListe()
        {
            AppliqueOrdreDefaut();
            base.GeneListe();
        }
    }
}
