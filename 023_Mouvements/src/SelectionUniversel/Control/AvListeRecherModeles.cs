using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;

namespace SelectionUniversel.Control
{
    /// <summary>
    /// Recherche de modèles : un texte cherché dans le code ou le libellé (Entrée), la liste des
    /// modèles trouvés ; choisir une ligne lève EvNewSelectModele, Choix rend le numéro du modèle.
    /// </summary>
    public partial class AvListeRecherModeles : UserControl
    {
        /// <summary>Un autre modèle est choisi (ou plus aucun).</summary>
        public event EventHandler EvNewSelectModele;

        private readonly TextBox _Recherche = new TextBox();
        private readonly ListView _Liste = new ListView();
        private string _Choix = "";

        public AvListeRecherModeles()
        {
            _Recherche.Dock = DockStyle.Top;
            _Recherche.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) { e.Handled = true; Recherche(_Recherche.Text); } };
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

        /// <summary>Entrée est à la recherche (son KeyDown), non au bouton par défaut de la fenêtre.</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return keyData != Keys.Enter && base.ProcessDialogKey(keyData);
        }

        /// <summary>Numéro du modèle choisi ("" sans choix).</summary>
        public string Choix
        {
            get { return _Choix; }
        }

        /// <summary>Les numéros des modèles de la liste.</summary>
        public List<string> ToArrayNo()
        {
            List<string> r = new List<string>();
            foreach (ListViewItem it in _Liste.Items) r.Add((string)it.Tag);
            return r;
        }

        /// <summary>Liste les modèles dont le code ou le libellé contient le texte (tous si vide) et choisit le premier.</summary>
        public void Recherche(string Texte)
        {
            _Recherche.Text = Texte ?? "";
            string texte = _Recherche.Text.Trim();
            List<string[]> lignes = new List<string[]>();
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions);
            r.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_modele, COALESCE(code_modele, ''), COALESCE(libelle, '') FROM modele"
                        + (texte == "" ? "" : " WHERE code_modele ILIKE @t OR libelle ILIKE @t") + " ORDER BY 2, 3 LIMIT 500";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "t";
                    p.Value = "%" + texte + "%";
                    cmd.Parameters.Add(p);
                    using (IDataReader rd = cmd.ExecuteReader())
                        while (rd.Read()) lignes.Add(new string[] { Convert.ToString(rd.GetValue(0)), rd.GetString(1), rd.GetString(2) });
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
            if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
            SelectionChangee();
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

        private void SelectionChangee()
        {
            string choix = _Liste.SelectedItems.Count == 0 ? "" : (string)_Liste.SelectedItems[0].Tag;
            if (choix == _Choix) return;
            _Choix = choix;
            if (EvNewSelectModele != null) EvNewSelectModele(this, EventArgs.Empty);
        }
    }
}
