using System;
using System.ComponentModel;
using System.Windows.Forms;
using DesignProgress;
using Listes;

namespace Browse
{
    public partial class Browse
    {
        /// <summary>
        /// Avant que la sélection ne quitte la ligne sélectionnée (souris, clavier) ; Cancel la garde.
        /// </summary>
        public event EventHandler<CancelEventArgs> EvAvantSelectedIndexChanged;

        /// <summary>Réglage join_collapse_limit du planificateur pour la requête de la liste (0 : celui du serveur).</summary>
        public int Join_collapse_limit { get; set; }

        /// <summary>Vrai : la ligne sélectionnée peut être quittée.</summary>
        private bool AvantChangement(int Nouvelle)
        {
            if (EvAvantSelectedIndexChanged == null || !SelectValide() || Nouvelle == Selected) return true;
            CancelEventArgs e = new CancelEventArgs();
            EvAvantSelectedIndexChanged(this, e);
            return !e.Cancel;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int l = LigneA(e.Location);
            if (l >= 0 && e.Button == MouseButtons.Left && !AvantChangement(l)) return;
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int l = Selected;
            switch (e.KeyCode)
            {
                case Keys.Up: l--; break;
                case Keys.Down: l++; break;
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: l = -2; break;
            }
            if (l != Selected && !AvantChangement(l)) return;
            base.OnKeyDown(e);
        }

        /// <summary>Oublie le texte cherché dans la liste.</summary>
        public void CancelRecherche()
        {
            ChampRecherche = "";
        }

        /// <summary>Donne le filtre de la liste (XML du filtre) et le texte cherché.</summary>
        public void SetFilters(string XmlFilter, string Recherche)
        {
            CurrentFilter.XMLFilter = XmlFilter;
            ChampRecherche = Recherche ?? "";
        }

        /// <summary>
        /// Relit en tâche de fond la ligne Item (sa référence, et la condition Condition
        /// "AND ..." en plus de celles de la liste), puis remplace ses cases et appelle Complete.
        /// Une ligne que la requête ne rend plus garde ses cases.
        /// </summary>
        public void ForceRefrechLigne(BListViewItem Item, Traitment.TraitmentCompleteEventHandler Complete, string Condition)
        {
            object reference = Item == null || Item.data.Length <= Columns.Count ? null : Item.data[Columns.Count].donnee;
            BListViewItemCollection lues = new BListViewItemCollection();
            Traitment t = new Traitment();
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                if (reference == null || string.IsNullOrEmpty(SqlChampDeReference)) return;
                lock (_MutexSQL)
                {
                    string where = SqlAddWhereAvancer;
                    bool total = _LigneTotal;
                    object selection = _SelectReference;
                    string cond = (Condition ?? "").Trim();
                    if (cond.StartsWith("AND ", StringComparison.OrdinalIgnoreCase)) cond = cond.Substring(4);
                    try
                    {
                        SqlAddWhereAvancer = "(" + SqlChampDeReference + ")::text = '" + Convert.ToString(reference).Replace("'", "''") + "'"
                            + (where.Trim() == "" ? "" : " AND (" + where + ")") + (cond == "" ? "" : " AND (" + cond + ")");
                        _LigneTotal = false;
                        BListViewItem sel = null;
                        ConstructionSQL(ref sel, lues);
                    }
                    finally
                    {
                        SqlAddWhereAvancer = where;
                        _LigneTotal = total;
                        _SelectReference = selection;
                    }
                }
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null && lues.Count > 0)
                {
                    BListViewItem n = lues[0];
                    for (int i = 0; i < n.data.Length && i < Item.data.Length; i++) Item.data[i] = n.data[i];
                    Item.CustomData = n.CustomData;
                    Invalidate();
                }
                if (Complete != null) Complete(Source, Error, ref ExceptionHandled);
            };
            t.BeginExecute(FindForm());
        }
    }
}
