using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace AvTextBox
{
    /// <summary>
    /// Saisie d'une fiche d'une table (TableToUse) par son code, avec un bouton qui ouvre la
    /// liste des fiches. Choix est la clé de la fiche retenue (vide si aucune) ; le texte
    /// montre son code et la bulle d'aide son libellé.
    /// </summary>
    public class AvRechFile : UserControl
    {
        /// <summary>Les tables où chercher ; plusieurs noms désignent la même table.</summary>
        public enum table
        {
            magasin, Magasin,
            monnaies, monnaie, devise,
            fournisseurs, fournis, FOURNISSEUR,
            cnt_TypeCarte,
            USERS,
            TVA,
            TABLE_ENT_MVT,
            RFS,
            Grille_taille,
            GRP_SOUS_FAM,
            Client,
            Cat1, CAT2, CAT3, CAT4,
            CATALO,
            CAMPBL1, CAMPBL2, CAMPBL3, CAMPBL4,
            etiquette, ETQ2,
            SAISON,
            MARQU,
            Collection
        }

        /// <summary>Le nom SQL de la table d'un membre de table.</summary>
        public static string NomTable(table t)
        {
            switch (t)
            {
                case table.magasin: case table.Magasin: return "magasin";
                case table.monnaies: case table.monnaie: case table.devise: return "monnaies";
                case table.fournisseurs: case table.fournis: case table.FOURNISSEUR: return "fournisseur";
                case table.cnt_TypeCarte: return "typecarte";
                case table.USERS: return "profil";  // code et libellé : utilisateur
                case table.TVA: return "taxe";
                case table.TABLE_ENT_MVT: return "entmvt";
                case table.RFS: return "sous_famille";
                case table.Grille_taille: return "grille_taille";
                case table.GRP_SOUS_FAM: return "groupe_sous_famille";
                case table.Client: return "membre";
                case table.Cat1: return "niveau1";
                case table.CAT2: return "niveau2";
                case table.CAT3: return "niveau3";
                case table.CAT4: return "niveau4";
                case table.etiquette: case table.ETQ2: return "etiquette";
                case table.SAISON: return "saison";
                case table.MARQU: return "marque";
                case table.Collection: case table.CATALO: return "collection";
                default: return t.ToString().ToLowerInvariant();
            }
        }

        private readonly TextBox _Texte;
        private readonly Button _Bouton;
        private readonly ToolTip _Aide;
        private table _Table = table.magasin;
        private string _Choix = "";
        private string _Libelle = "";
        private bool _Maj;

        /// <summary>Une fiche vient d'être retenue (ou le choix vidé).</summary>
        public event EventHandler DataValidated;
        /// <summary>La saisie correspond à une fiche.</summary>
        public event EventHandler AvValidated;
        /// <summary>La saisie ne correspond à aucune fiche.</summary>
        public event EventHandler AvNonValidated;

        public AvRechFile()
        {
            _Texte = new TextBox();
            _Texte.Dock = DockStyle.Fill;
            _Texte.Validating += Texte_Validating;
            _Texte.KeyDown += Texte_KeyDown;
            _Texte.TextChanged += delegate (object s, EventArgs e)
            {
                OnTextChanged(e);
                if (!_Maj && PreActiveRechereche && _Texte.Focused && _Texte.Text.Length > 0)
                    OuvrirListe();
            };
            _Bouton = new Button();
            _Bouton.Text = "...";
            _Bouton.Dock = DockStyle.Right;
            _Bouton.Width = 24;
            _Bouton.TabStop = false;
            _Bouton.Click += delegate { OuvrirListe(); };
            _Aide = new ToolTip();
            Controls.Add(_Texte);
            Controls.Add(_Bouton);
            Size = new Size(150, 21);
            IgnoreRef = "";
            Titre = "";
            SQLAddCondition = "";
        }

        public table TableToUse
        {
            get { return _Table; }
            set { _Table = value; }
        }

        /// <summary>Clé de la fiche retenue ("" si aucune).</summary>
        public string Choix
        {
            get { return _Choix; }
            set { Retenir(value == null ? "" : value, false); }
        }

        /// <summary>Le numéro choisi (Choix en nombre ; 0 sans choix).</summary>
        public long ChoixNo
        {
            get
            {
                long n;
                return long.TryParse(Choix, out n) ? n : 0L;
            }
            set { Choix = value == 0L ? "" : value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>Le numéro choisi (null sans choix).</summary>
        public long? NextGenChoix
        {
            get
            {
                long n;
                return long.TryParse(Choix, out n) ? n : (long?)null;
            }
            set { Choix = value.HasValue ? value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : ""; }
        }

        /// <summary>Choix pour une requête : entre quotes, ou NULL.</summary>
        public string ChoixSql
        {
            get { return _Choix.Length == 0 ? "NULL" : "'" + _Choix.Replace("'", "''") + "'"; }
        }

        /// <summary>Libellé de la fiche retenue.</summary>
        public string Libelle
        {
            get { return _Libelle; }
        }

        /// <summary>Valeurs de la fiche retenue (clé, code, libellé) ; null sans fiche connue.</summary>
        public object[] Donnees
        {
            get { return _Donnees; }
        }

        private object[] _Donnees;

        /// <summary>Clé exclue de la liste.</summary>
        public string IgnoreRef { get; set; }

        /// <summary>Taille de la fenêtre de liste (0, 0 : par défaut).</summary>
        public Size FormSize { get; set; }

        /// <summary>Titre de la fenêtre de liste.</summary>
        public string Titre { get; set; }

        /// <summary>Condition SQL ajoutée à la recherche (« AND ... »).</summary>
        public string SQLAddCondition { get; set; }

        /// <summary>Un code inconnu est gardé tel quel (fiche à créer).</summary>
        public bool ModeCreation { get; set; }

        /// <summary>La liste s'ouvre dès la frappe.</summary>
        public bool PreActiveRechereche { get; set; }

        public int MaxLength
        {
            get { return _Texte.MaxLength; }
            set { _Texte.MaxLength = value; }
        }

        public override string Text
        {
            get { return _Texte == null ? base.Text : _Texte.Text; }
            set { if (_Texte != null) _Texte.Text = value; else base.Text = value; }
        }

        /// <summary>Vide le choix.</summary>
        public void ResetObject()
        {
            Retenir("", false);
        }

        public bool CheckMustExist()
        {
            return CheckMustExist(true);
        }

        /// <summary>
        /// Vrai si la saisie est une fiche existante (ou vide quand mustExist est faux) ;
        /// sinon une bulle le signale sur le contrôle.
        /// </summary>
        public bool CheckMustExist(bool mustExist)
        {
            Resoudre();
            if (_Texte.Text.Trim().Length == 0 && _Choix.Length == 0)
            {
                if (!mustExist)
                    return true;
                new VCtrlHotSpot(this, LoadPack.Translate("Champ obligatoire"));
                return false;
            }
            if (_Choix.Length > 0 && Lire(_Choix, false) != null)
                return true;
            if (ModeCreation && _Texte.Text.Trim().Length > 0)
                return true;
            new VCtrlHotSpot(this, LoadPack.Translate("Valeur inconnue") + " : " + _Texte.Text);
            return false;
        }

        private TableRecherche Table
        {
            get { return TableRecherche.Pour(NomTable(_Table)); }
        }

        private object[] Lire(string Valeur, bool ParCode)
        {
            TableRecherche t = Table;
            return t == null ? null : t.Lire(Valeur, ParCode, SQLAddCondition);
        }

        /// <summary>Retient la fiche de clé (ou de code, ParCode) Valeur.</summary>
        private void Retenir(string Valeur, bool ParCode)
        {
            object[] ligne = Valeur.Length == 0 ? null : Lire(Valeur, ParCode);
            string ancien = _Choix;
            _Maj = true;
            _Donnees = ligne;
            try
            {
                if (ligne != null)
                {
                    _Choix = Convert.ToString(ligne[0]);
                    _Texte.Text = Convert.ToString(ligne[1]);
                    _Libelle = Convert.ToString(ligne[2]);
                }
                else
                {
                    _Choix = ParCode && !ModeCreation ? "" : Valeur;
                    _Texte.Text = Valeur;
                    _Libelle = "";
                }
            }
            finally
            {
                _Maj = false;
            }
            _Aide.SetToolTip(_Texte, _Libelle);
            if (ParCode)
            {
                if (ligne != null || Valeur.Length == 0)
                {
                    if (ligne != null && AvValidated != null)
                        AvValidated(this, EventArgs.Empty);
                }
                else if (AvNonValidated != null)
                    AvNonValidated(this, EventArgs.Empty);
            }
            if (ParCode && ancien != _Choix && DataValidated != null)
                DataValidated(this, EventArgs.Empty);
        }

        private void Texte_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Resoudre();
        }

        /// <summary>Retient la fiche du code saisi, s'il a changé depuis le dernier choix.</summary>
        private void Resoudre()
        {
            string code = _Texte.Text.Trim();
            object[] actuel = _Choix.Length > 0 ? Lire(_Choix, false) : null;
            if (actuel != null && string.Equals(Convert.ToString(actuel[1]), code, StringComparison.OrdinalIgnoreCase))
                return;
            Retenir(code, true);
        }

        private void Texte_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt))
            {
                OuvrirListe();
                e.Handled = true;
            }
        }

        /// <summary>Ouvre la liste des fiches, filtrée par le texte saisi ; la fiche choisie est retenue.</summary>
        public void OuvrirListe()
        {
            TableRecherche t = Table;
            if (t == null)
                return;
            List<object[]> lignes = t.Liste(_Choix.Length > 0 ? "" : _Texte.Text.Trim(), SQLAddCondition, IgnoreRef);
            using (Form f = new Form())
            {
                f.Text = string.IsNullOrEmpty(Titre) ? LoadPack.Translate("Recherche") : Titre;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowInTaskbar = false;
                f.Size = FormSize.Width > 0 && FormSize.Height > 0 ? FormSize : new Size(420, 320);
                ListView l = new ListView();
                l.Dock = DockStyle.Fill;
                l.View = View.Details;
                l.FullRowSelect = true;
                l.MultiSelect = false;
                l.HideSelection = false;
                l.Columns.Add(LoadPack.Translate("Code"), 120);
                l.Columns.Add(LoadPack.Translate("Libellé"), 260);
                foreach (object[] ligne in lignes)
                {
                    ListViewItem it = new ListViewItem(new string[] { Convert.ToString(ligne[1]), Convert.ToString(ligne[2]) });
                    it.Tag = Convert.ToString(ligne[0]);
                    l.Items.Add(it);
                    if (it.Tag.Equals(_Choix))
                        it.Selected = true;
                }
                l.DoubleClick += delegate { if (l.SelectedItems.Count > 0) f.DialogResult = DialogResult.OK; };
                l.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter && l.SelectedItems.Count > 0) f.DialogResult = DialogResult.OK; };
                f.Controls.Add(l);
                if (f.ShowDialog(FindForm()) == DialogResult.OK && l.SelectedItems.Count > 0)
                {
                    string ancien = _Choix;
                    Retenir((string)l.SelectedItems[0].Tag, false);
                    if (AvValidated != null)
                        AvValidated(this, EventArgs.Empty);
                    if (ancien != _Choix && DataValidated != null)
                        DataValidated(this, EventArgs.Empty);
                }
            }
        }
    }
}
