using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Filters;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;

namespace SelectionUniversel
{
    /// <summary>
    /// Recherche des modèles (critmod) : un texte de recherche sur le code ou le libellé (un code-barres lu
    /// donne son modèle et sa taille, No_LibTaille), la liste des
    /// modèles retenus par le filtre ; choisir une ligne lève EvNewSelectModele, Choix rend son numéro.
    /// </summary>
    public partial class AvListeRecherCriteres : UserControl
    {
        public delegate void EventDynamicFilterOnVentes(string xmlFilter);

        /// <summary>Un autre modèle est choisi (ou plus aucun).</summary>
        public event EventHandler EvNewSelectModele;
        /// <summary>Le filtre dynamique sur les ventes a changé (son XML).</summary>
        public event EventDynamicFilterOnVentes DynamicFilterOnVentes;

        private readonly TextBox _Recherche = new TextBox();
        private readonly ListView _Liste = new ListView();
        private FilterComponent _FilterComponent = new FilterComponent();
        private string _Choix = "";
        private string _FiltreCritmod = "";

        public AvListeRecherCriteres()
        {
            _Recherche.Dock = DockStyle.Top;
            _Recherche.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) { e.Handled = true; GeneListe(); } };
            _Liste.Dock = DockStyle.Fill;
            _Liste.View = View.Details;
            _Liste.FullRowSelect = true;
            _Liste.HideSelection = false;
            _Liste.MultiSelect = false;
            _Liste.Columns.Add(LoadPack.Translate("Code"), 120);
            _Liste.Columns.Add(LoadPack.Translate("Libellé"), 300);
            _Liste.SelectedIndexChanged += delegate { SelectionChangee(); };
            Controls.Add(_Liste);
            Controls.Add(_Recherche);
        }

        /// <summary>Numéro du modèle choisi ("" sans choix).</summary>
        public string Choix
        {
            get { return _Choix; }
        }

        /// <summary>La saisie du modèle choisi a été modifiée.</summary>
        public bool HasBeenAModification { get; set; }

        /// <summary>Condition SQL ajoutée à la recherche (alias c : critmod, m : modele).</summary>
        public string SQLAddWhere { get; set; } = "";

        /// <summary>La recherche par texte est offerte.</summary>
        public bool ModeRecherche
        {
            get { return _Recherche.Enabled; }
            set { _Recherche.Enabled = value; }
        }

        /// <summary>La lecture de codes-barres est active.</summary>
        public bool ActiveLecture { get; set; } = true;

        /// <summary>Taille lue avec le dernier code-barres (0 : aucune).</summary>
        public long? No_LibTaille { get; set; } = 0;

        public FilterComponent FilterComponent
        {
            get { return _FilterComponent; }
        }

        /// <summary>Les modèles proposés suivent ce filtre.</summary>
        public void SetFilterComponent(FilterComponent Filter)
        {
            _FilterComponent = Filter ?? new FilterComponent();
        }

        /// <summary>Réduit la liste au modèle donné et le choisit.</summary>
        public void SetFiltreCritmod(string No_Critmod)
        {
            _FiltreCritmod = No_Critmod ?? "";
            GeneListe();
            if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
        }

        /// <summary>Le filtre a changé : la liste est relue et les abonnés prévenus.</summary>
        public void SelectedFilter()
        {
            GeneListe();
            DynamicFilterOnVentes?.Invoke(_FilterComponent.XMLFilter);
        }

        /// <summary>Lit les modèles retenus par le texte, le filtre et SQLAddWhere.</summary>
        public void GeneListe()
        {
            string requete = "SELECT c.no_critmod, COALESCE(m.code_modele, ''), COALESCE(m.libelle, '') || CASE WHEN COALESCE(c.libelle, '') = '' THEN '' ELSE ' ' || c.libelle END"
                + " FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)";
            List<string> conditions = new List<string>();
            _FilterComponent.FilterQuery(requete);
            string filtre = _FilterComponent.SQLFilter;
            if (filtre != "") conditions.Add(filtre);
            if (!string.IsNullOrEmpty(SQLAddWhere)) conditions.Add("(" + SQLAddWhere + ")");
            List<object> valeurs = new List<object>();
            long no;
            if (_FiltreCritmod != "" && long.TryParse(_FiltreCritmod, out no))
            {
                conditions.Add("c.no_critmod = @p" + valeurs.Count);
                valeurs.Add(no);
            }
            string texte = _Recherche.Text.Trim();
            object[] lu = texte != "" ? CodeBarres(texte) : null;
            if (lu != null)
            {
                // Un code-barres lu donne son modèle-coloris et sa taille.
                conditions.Add("c.no_critmod = @p" + valeurs.Count);
                valeurs.Add(lu[0]);
                No_LibTaille = lu[1] is DBNull ? 0 : Convert.ToInt64(lu[1]);
            }
            else if (texte != "")
            {
                conditions.Add("(m.code_modele ILIKE @p" + valeurs.Count + " OR m.libelle ILIKE @p" + valeurs.Count + ")");
                valeurs.Add("%" + texte + "%");
            }
            if (conditions.Count > 0) requete += " WHERE " + string.Join(" AND ", conditions.ToArray());
            requete += " ORDER BY 2, 3 LIMIT 500";

            List<string[]> lignes = new List<string[]>();
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions);
            r.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = requete;
                    SQLDirectReader.Parametres(cmd, valeurs.ToArray());
                    using (IDataReader rd = cmd.ExecuteReader())
                        while (rd.Read()) lignes.Add(new string[] { Convert.ToString(rd.GetValue(0)), Convert.ToString(rd.GetValue(1)), Convert.ToString(rd.GetValue(2)) });
                }
            };
            r.Execute(null);

            _Liste.BeginUpdate();
            _Liste.Items.Clear();
            foreach (string[] l in lignes)
            {
                ListViewItem it = new ListViewItem(new string[] { l[1], l[2] });
                it.Tag = l[0];
                _Liste.Items.Add(it);
            }
            _Liste.EndUpdate();
            if (lu != null && _Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
            SelectionChangee();
        }

        /// <summary>Le modèle-coloris et la taille du code-barres Code (tables code, critcode), null s'il n'y est pas.</summary>
        private static object[] CodeBarres(string Code)
        {
            object[] lu = null;
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions);
            r.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT cc.no_critmod, cc.no_libtaille FROM code AS c JOIN critcode AS cc ON (cc.no_code = c.no_code) WHERE upper(c.code) = upper(@code)";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "code";
                    p.Value = Code;
                    cmd.Parameters.Add(p);
                    using (IDataReader rd = cmd.ExecuteReader())
                        if (rd.Read()) lu = new object[] { rd.GetValue(0), rd.GetValue(1) };
                }
            };
            r.Execute(null);
            return lu;
        }

        /// <summary>Choisit le modèle No_Critmod s'il est dans la liste.</summary>
        public bool Selectionner(string No_Critmod)
        {
            foreach (ListViewItem it in _Liste.Items)
            {
                if ((string)it.Tag != No_Critmod) continue;
                it.Selected = true;
                SelectionChangee();
                return true;
            }
            return false;
        }

        /// <summary>Passe au modèle suivant de la liste.</summary>
        public void OnSuivant()
        {
            if (_Liste.Items.Count == 0) return;
            int i = _Liste.SelectedIndices.Count == 0 ? 0 : _Liste.SelectedIndices[0] + 1;
            if (i >= _Liste.Items.Count) return;
            _Liste.Items[i].Selected = true;
            SelectionChangee();
        }

        /// <summary>Efface la recherche, la liste et le choix.</summary>
        public void ResetObject()
        {
            _Recherche.Text = "";
            _FiltreCritmod = "";
            _Liste.Items.Clear();
            HasBeenAModification = false;
            SelectionChangee();
        }

        /// <summary>Met le curseur dans la recherche (Vider : efface le texte).</summary>
        public void FocusRecherche(bool Vider)
        {
            if (Vider) _Recherche.Text = "";
            _Recherche.Focus();
        }

        /// <summary>Met le curseur où se lisent les codes-barres.</summary>
        public void FocusCodeBarres()
        {
            FocusRecherche(true);
        }

        private void SelectionChangee()
        {
            string choix = _Liste.SelectedItems.Count == 0 ? "" : (string)_Liste.SelectedItems[0].Tag;
            if (choix == _Choix) return;
            _Choix = choix;
            EvNewSelectModele?.Invoke(this, EventArgs.Empty);
        }
    }
}
