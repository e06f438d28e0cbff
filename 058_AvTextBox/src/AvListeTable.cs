using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace AvTextBox
{
    /// <summary>
    /// Choix d'une fiche d'une table dans une liste déroulante, avec une case « toutes »
    /// (Intitule ; cachée par HideCheckBox). Choix est la clé de la fiche choisie.
    /// </summary>
    public abstract class AvListeTable : UserControl
    {
        /// <summary>Une fiche de la liste.</summary>
        public class Ligne
        {
            public string Cle;
            public string Code;
            public string Nom;

            public override string ToString()
            {
                return Code == Nom || string.IsNullOrEmpty(Nom) ? Code : Code + " - " + Nom;
            }
        }

        private readonly string _Table;
        private readonly CheckBox _Tous;
        private readonly ComboBox _Liste;
        private List<Ligne> _Lignes;
        private bool _Rempli;
        private HashSet<string> _Actives;
        private bool _Maj;
        private bool _HideCheckBox;

        public event EventHandler DataChanged;

        protected AvListeTable(string Table, string Tous)
        {
            _Table = Table;
            _Tous = new CheckBox();
            _Tous.Dock = DockStyle.Left;
            _Tous.Width = 125;
            _Tous.Text = Tous;
            _Tous.CheckedChanged += delegate
            {
                _Liste.Enabled = !_Tous.Checked;
                if (!_Maj) Change();
            };
            _Liste = new ComboBox();
            _Liste.Dock = DockStyle.Fill;
            _Liste.DropDownStyle = ComboBoxStyle.DropDownList;
            _Liste.SelectedIndexChanged += delegate { if (!_Maj) Change(); };
            _Liste.DropDown += delegate { Charger(); };
            Controls.Add(_Liste);
            Controls.Add(_Tous);
            Size = new Size(250, 21);
        }

        /// <summary>Libellé de la case « toutes ».</summary>
        public string Intitule
        {
            get { return _Tous.Text; }
            set { _Tous.Text = value; }
        }

        /// <summary>Largeur de la case « toutes ».</summary>
        public int LongueurIntitule
        {
            get { return _Tous.Width; }
            set { _Tous.Width = value; _Tous.Visible = !_HideCheckBox && value > 0; }
        }

        public bool HideCheckBox
        {
            get { return _HideCheckBox; }
            set { _HideCheckBox = value; _Tous.Visible = !value && _Tous.Width > 0; if (value) _Tous.Checked = false; }
        }

        /// <summary>Case « toutes » cochée.</summary>
        public bool Checked
        {
            get { return _Tous.Checked && !_HideCheckBox; }
            set { _Tous.Checked = value; }
        }

        /// <summary>Clé de la fiche choisie ("" si aucune).</summary>
        public string Choix
        {
            get
            {
                Ligne l = _Liste.SelectedItem as Ligne;
                return l == null ? "" : l.Cle;
            }
            set { Choisir(value, true); }
        }

        /// <summary>Les fiches proposées.</summary>
        public IEnumerable<Ligne> Lignes
        {
            get { Charger(); return _Liste.Items.Cast<Ligne>(); }
        }

        /// <summary>Choisit la fiche de clé Cle ; Evenement : DataChanged est levé.</summary>
        protected void Choisir(string Cle, bool Evenement)
        {
            Charger();
            string avant = Choix;
            _Maj = true;
            try
            {
                _Liste.SelectedItem = _Liste.Items.Cast<Ligne>().FirstOrDefault(l => l.Cle == (Cle ?? "").Trim());
                if (_Liste.SelectedItem == null)
                    _Liste.SelectedIndex = -1;
            }
            finally
            {
                _Maj = false;
            }
            if (Evenement && avant != Choix)
                Change();
        }

        /// <summary>Les clés des fiches proposées (null : toutes).</summary>
        protected IEnumerable<string> ClesActives
        {
            get { return _Actives; }
        }

        /// <summary>Ne propose que les fiches dont la clé est dans la liste (null : toutes).</summary>
        protected void Restreindre(IEnumerable<string> Cles)
        {
            _Actives = Cles == null ? null : new HashSet<string>(Cles.Select(s => s.Trim()));
            _Rempli = false;
            Charger();
        }

        /// <summary>Vide le choix.</summary>
        public void ResetObject()
        {
            Choisir("", true);
            Checked = false;
        }

        /// <summary>Vrai si une fiche est choisie (ou « toutes », ou rien quand mustExist est faux).</summary>
        public bool CheckMustExist(bool mustExist)
        {
            if (Checked || Choix.Length > 0 || !mustExist)
                return true;
            new VCtrlHotSpot(this, LoadPack.Translate("Champ obligatoire"));
            return false;
        }

        /// <summary>Lit les fiches de la table (sans toucher à l'affichage : possible hors du fil de la fenêtre).</summary>
        protected void LireLignes()
        {
            List<Ligne> l = new List<Ligne>();
            TableRecherche t = TableRecherche.Pour(_Table);
            if (t != null)
                foreach (object[] r in t.Liste("", "", null, 0))
                    l.Add(new Ligne { Cle = Convert.ToString(r[0]), Code = Convert.ToString(r[1]), Nom = Convert.ToString(r[2]) });
            _Lignes = l;
            _Rempli = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Charger();
        }

        private void Charger()
        {
            if (Parametre.Params.DesignMode)
                return;
            if (_Lignes == null)
                LireLignes();
            if (_Rempli)
                return;
            _Rempli = true;
            string choix = Choix;
            _Maj = true;
            try
            {
                _Liste.Items.Clear();
                foreach (Ligne l in _Lignes)
                    if (_Actives == null || _Actives.Contains(l.Cle))
                        _Liste.Items.Add(l);
                _Liste.SelectedItem = _Liste.Items.Cast<Ligne>().FirstOrDefault(l => l.Cle == choix);
            }
            finally
            {
                _Maj = false;
            }
            if (choix != Choix)
                Change();
        }

        private void Change()
        {
            OnTextChanged(EventArgs.Empty);
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>Choix d'une collection (case « toutes les collections »).</summary>
    public class AvCollection : AvListeTable
    {
        public AvCollection() : base("collection", LoadPack.Translate("Toutes les collections"))
        {
        }

        /// <summary>Lit les collections dans le traitement en cours (hors du fil de la fenêtre).</summary>
        public void RemplissageTCollNoThread(DesignProgress.Traitment Source)
        {
            LireLignes();
        }
    }
}
