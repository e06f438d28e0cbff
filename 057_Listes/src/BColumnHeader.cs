using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// Colonne d'une BListView : titre, largeur, format d'affichage, champ SQL, édition, total.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public partial class BColumnHeader : Component, IDonneeTransform
    {
        internal int _Index = -1;
        private int _Width = 60;
        private string _Text = "";
        private bool _NonVisible = false;
        private BListView _ListView = null;

        public BColumnHeader()
        {
        }

        /// <summary>Position de la colonne dans la liste, qui est aussi l'index de sa case dans chaque ligne.</summary>
        [Browsable(false)]
        public int Index { get { return _Index; } }

        /// <summary>Position d'affichage de la colonne.</summary>
        [Browsable(false)]
        public int PosIndex { get; set; }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; Redessine(); }
        }

        public int Width
        {
            get { return _Width; }
            set
            {
                bool change = _Width != value;
                _Width = value;
                Redessine();
                if (change && _ListView != null) _ListView.OnColonneRedimensionnee(this);
            }
        }

        /// <summary>Largeur à reprendre quand la colonne est montrée de nouveau.</summary>
        [Browsable(false)]
        public int SauvWidth { get; set; }

        [Browsable(false)]
        public BListView ListView
        {
            get { return _ListView; }
            set { _ListView = value; }
        }

        /// <summary>La liste qui dessine la colonne.</summary>
        [Browsable(false)]
        public Control Control { get { return _ListView; } }

        public string ChampSQL { get; set; } = "";
        public ColumnCasing FormatChamp { get; set; }
        public RepCommon.ProcedureFormatage.PTransform procStyle { get; set; }

        public Font Font { get; set; } = Control.DefaultFont;
        public Font ColFont { get; set; } = Control.DefaultFont;
        public Font SFont { get; set; } = Control.DefaultFont;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color ColForeColor { get; set; } = Color.Black;
        public ContentAlignment ColAlign { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment SAlign { get; set; } = ContentAlignment.MiddleCenter;
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment CheckAlign { get; set; } = ContentAlignment.MiddleLeft;
        public string IconPackImg { get; set; }
        public int ImageIndex { get; set; } = -1;
        public Rectangle MargeColumn { get; set; }
        public string InfoToolTip { get; set; } = "";
        public string TitreSuperieur { get; set; } = "";
        public object Tag { get; set; }

        /// <summary>Calcul automatique du total de la colonne sur la ligne de total.</summary>
        public bool AutoTotal { get; set; }
        /// <summary>La colonne participe au regroupement (group by) de la requête.</summary>
        public bool AutoGt { get; set; }
        /// <summary>Clic sur le titre trie la liste sur la colonne.</summary>
        public bool AutoTrie { get; set; } = true;
        /// <summary>La case est éditable.</summary>
        public bool ColonneEdit { get; set; }
        /// <summary>Index de la zone de saisie (ListeAvecBouton.ControlSaisies) utilisée pour éditer.</summary>
        public int TypeSaisie { get; set; }
        /// <summary>La case montre une case à cocher.</summary>
        public bool CheckBox { get; set; }
        public bool CheckRond { get; set; }
        /// <summary>Le texte passe à la ligne dans la case.</summary>
        public bool ReturnLigne { get; set; }
        /// <summary>N'affiche pas une valeur égale à celle de la ligne précédente.</summary>
        public bool VideSiDouble { get; set; }

        public bool NonVisible
        {
            get { return _NonVisible; }
            set
            {
                bool change = _NonVisible != value;
                _NonVisible = value;
                Redessine();
                if (change && _ListView != null) _ListView.OnColonneVisible(this);
            }
        }

        /// <summary>La colonne est cachée (Cacher).</summary>
        public bool IsCacher() { return _NonVisible; }

        public void Cacher()
        {
            if (!_NonVisible) SauvWidth = _Width;
            NonVisible = true;
        }

        public void Montrer()
        {
            NonVisible = false;
            if (_Width <= 0 && SauvWidth > 0) Width = SauvWidth;
        }

        /// <summary>Place un contrôle dans le titre de la colonne.</summary>
        public void AddControl(Control Ctrl)
        {
            if (_ListView != null && !_ListView.Controls.Contains(Ctrl)) _ListView.Controls.Add(Ctrl);
        }

        /// <summary>
        /// Texte affiché pour la case : par la procédure de formatage si elle est donnée,
        /// sinon selon le format de la colonne.
        /// </summary>
        public virtual string FormatCase(BListViewModule Case)
        {
            if (Case == null) return "";
            if (procStyle != null)
            {
                object[] valeurs = Case.AsArray();
                return procStyle(_ListView != null ? _ListView.UserParams : null, this as IDonneeTransform, valeurs) ?? "";
            }
            return FormatValeur(FormatChamp, Case.donnee);
        }

        /// <summary>Mise en forme d'une valeur selon le format de colonne.</summary>
        public static string FormatValeur(ColumnCasing Format, object Valeur)
        {
            if (Valeur == null || Valeur is DBNull) return "";
            if (Valeur is object[])
            {
                object[] t = (object[])Valeur;
                // Montant multi-monnaies : { montant, symbole } ; sinon les valeurs à la suite.
                if ((Format == ColumnCasing.Monetaire || Format == ColumnCasing.CustomMonetaire) && t.Length >= 2 && t[1] is string)
                    return FormatValeur(Format, t[0]) + " " + t[1];
                List<string> l = new List<string>();
                foreach (object v in t) if (v != null && !(v is DBNull)) l.Add(FormatValeur(Format, v));
                return string.Join(" - ", l.ToArray());
            }
            CultureInfo c = CultureInfo.CurrentCulture;
            switch (Format)
            {
                case ColumnCasing.Date:
                    return (Valeur is DateTime) ? ((DateTime)Valeur).ToString("d", c) : Convert.ToString(Valeur, c);
                case ColumnCasing.DateHeure:
                    return (Valeur is DateTime) ? ((DateTime)Valeur).ToString("g", c) : Convert.ToString(Valeur, c);
                case ColumnCasing.Monetaire:
                case ColumnCasing.CustomMonetaire:
                case ColumnCasing.Decimal:
                    return EstNombre(Valeur) ? Convert.ToDecimal(Valeur).ToString("N2", c) : Convert.ToString(Valeur, c);
                case ColumnCasing.Entier:
                    return EstNombre(Valeur) ? Convert.ToDecimal(Valeur).ToString("N0", c) : Convert.ToString(Valeur, c);
                case ColumnCasing.Pourcentage:
                    return EstNombre(Valeur) ? Convert.ToDecimal(Valeur).ToString("0.##", c) + " %" : Convert.ToString(Valeur, c);
                case ColumnCasing.Majuscule:
                    return Convert.ToString(Valeur, c).ToUpper(c);
                case ColumnCasing.FirstUpper:
                    {
                        string s = Convert.ToString(Valeur, c);
                        return (s.Length > 0) ? char.ToUpper(s[0], c) + s.Substring(1).ToLower(c) : s;
                    }
                case ColumnCasing.Check:
                case ColumnCasing.ImageIndex:
                    return "";
                default:
                    if (Valeur is DateTime) return ((DateTime)Valeur).ToString("g", c);
                    return Convert.ToString(Valeur, c);
            }
        }

        private static bool EstNombre(object v)
        {
            return v is decimal || v is double || v is float || v is int || v is long || v is short || v is byte;
        }

        private void Redessine()
        {
            if (_ListView != null) _ListView.Invalidate();
        }
    }

    /// <summary>
    /// Les colonnes d'une liste, dans l'ordre ; chaque colonne reçoit son Index.
    /// </summary>
    public class BColumnHeaderCollection : IEnumerable<BColumnHeader>, IEnumerable
    {
        private readonly List<BColumnHeader> _List = new List<BColumnHeader>();
        private readonly BListView _Owner;

        public BColumnHeaderCollection(BListView Owner)
        {
            _Owner = Owner;
        }

        public int Count { get { return _List.Count; } }

        /// <summary>La liste qui porte ces colonnes.</summary>
        public BListView ListView { get { return _Owner; } }

        public BColumnHeader this[int Index] { get { return _List[Index]; } }

        public void Add(BColumnHeader Column)
        {
            _List.Add(Column);
            Renumerote();
        }

        public void AddRange(BColumnHeader[] Columns)
        {
            _List.AddRange(Columns);
            Renumerote();
        }

        public void Insert(int Index, BColumnHeader Column)
        {
            _List.Insert(Index, Column);
            Renumerote();
        }

        public void Remove(BColumnHeader Column)
        {
            _List.Remove(Column);
            Column._Index = -1;
            Renumerote();
        }

        public void Clear()
        {
            foreach (BColumnHeader c in _List) c._Index = -1;
            _List.Clear();
            Renumerote();
        }

        public int IndexOf(BColumnHeader Column) { return _List.IndexOf(Column); }

        public bool Contains(BColumnHeader Column) { return _List.Contains(Column); }

        public IEnumerator<BColumnHeader> GetEnumerator() { return _List.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _List.GetEnumerator(); }

        private void Renumerote()
        {
            for (int i = 0; i < _List.Count; i++)
            {
                _List[i]._Index = i;
                _List[i].PosIndex = i;
                if (_List[i].ListView == null) _List[i].ListView = _Owner;
            }
            if (_Owner != null) _Owner.Invalidate();
        }
    }
}
