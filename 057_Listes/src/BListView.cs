/*
 * Owner-drawn list that paints its own headers, alternating rows, styled cells, check boxes and a
 * total row, and keeps the scroll position, selection, sort order and in-cell editing state. The
 * first visible row (_Premier) is kept in step with a vertical scrollbar, and the horizontal
 * scrollbar's value shifts every column's x position when drawing and hit testing. Selection is
 * held as a set of items so it follows rows through sorting, while _Selected names the current
 * row. Editing overlays an input control from ControlSaisies, chosen by the column's TypeSaisie
 * with slot 0 as fallback, and closes through ValideSaisie or AnnuleSaisie. Multi-currency amounts
 * are summed per column and shown on the total row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Liste dessinée : titres, lignes de couleurs alternées, styles par case, cases à cocher,
    /// ligne de total, sélection simple ou multiple, tri par clic sur le titre, édition de case.
    /// </summary>
    public partial class BListView : VegaControl.VUserControl
    {
        public delegate void PSelectedIndexChanged(object sender, EventArgs e);
        public delegate void PEdit(object sender, EventArgsEdit e);

        public event PSelectedIndexChanged SelectedIndexChanged;
        public event EventHandler<EventArgsCheckBox> EvCheckBoxChange;
        /// <summary>Saisie d'une case validée ; Valide à false refuse la valeur.</summary>
        public event PEdit ValideChampSaisie;
        /// <summary>Saisie d'une case validée, après ValideChampSaisie ; Valide à false refuse la valeur.</summary>
        public event PEdit ValideEdit;
        /// <summary>Avant l'édition d'une case ; Valide à false l'interdit.</summary>
        public event PEdit CanEditLine;

        private readonly BColumnHeaderCollection _Columns;
        private BListViewItemCollection _Items;
        private readonly BStyleCollection _StyleCase = new BStyleCollection();
        private readonly List<ControlSaisie> _ControlSaisies = new List<ControlSaisie>();
        private readonly VScrollBar _VScroll = new VScrollBar();
        /// <summary>
        /// Held by item, not index, so a sort keeps the same rows selected; OnItemsChanged drops
        /// items that left the collection.
        /// </summary>
        private readonly HashSet<BListViewItem> _MultiSelection = new HashSet<BListViewItem>();
        /// <summary>
        /// Index of the current row in _Items, -1 when none; the Selected setter also puts that
        /// item into _MultiSelection.
        /// </summary>
        private int _Selected = -1;
        /// <summary>
        /// Index of the first row drawn under the headers; MetAJourScroll keeps it between 0 and
        /// Count minus the visible row count.
        /// </summary>
        private int _Premier = 0;
        /// <summary>
        /// Index, not display place, of the column last sorted from its header; -1 makes OrderList
        /// fall back to ColonnesRecherche.
        /// </summary>
        private int _TriColonne = -1;
        private bool _TriDescendant = false;
        /// <summary>
        /// Row and column of the open editor; EnSaisie tests _EditColonne, and every path that
        /// closes the editor resets both together.
        /// </summary>
        private int _EditLigne = -1;
        private BColumnHeader _EditColonne = null;

        public BListView()
        {
            // UserPaint with double buffering means OnPaint draws everything without flicker;
            // ResizeRedraw repaints on each size change and Selectable lets the list take focus
            // for keys.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _Columns = new BColumnHeaderCollection(this);
            _Items = new BListViewItemCollection(this);
            _VScroll.Dock = DockStyle.Right;
            _VScroll.Visible = false;
            // The bar only moves the first drawn row; the selection is not touched.
            _VScroll.ValueChanged += delegate { _Premier = _VScroll.Value; Invalidate(); };
            Controls.Add(_VScroll);
            // Slot 0 is the text box that every out-of-range TypeSaisie falls back to, so the
            // lookups in the editing methods rely on it being present.
            _ControlSaisies.Add(new ControlSaisie(new TextBox()));
            _HScroll.Dock = DockStyle.Bottom;
            _HScroll.Visible = false;
            // Horizontal scrolling is applied as an x offset at paint time, so a repaint is all it
            // needs.
            _HScroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_HScroll);
            BackColor = SystemColors.Window;
        }

        #region Apparence
        /// <summary>
        /// Background of even-index rows when UneLigneSur_2 is on; with it off every row uses
        /// BackColor_ligne2.
        /// </summary>
        public Color BackColor_ligne1 { get; set; } = Color.FromArgb(220, 232, 255);
        public Color BackColor_ligne2 { get; set; } = SystemColors.Window;
        /// <summary>
        /// Text colours alternate on even and odd rows whether or not UneLigneSur_2 is set.
        /// </summary>
        public Color ForeColor_ligne1 { get; set; } = SystemColors.WindowText;
        public Color ForeColor_ligne2 { get; set; } = SystemColors.WindowText;
        public Color ColorDisable { get; set; } = SystemColors.GrayText;
        public Color ColorFondTotal { get; set; } = SystemColors.Window;
        public Color ColorTotal { get; set; } = SystemColors.WindowText;
        public Color ColorGrille { get; set; } = Color.LightGray;
        public Color ColorPreSelectFond { get; set; } = Color.FromArgb(233, 242, 250);
        public Color ColorSelectContour { get; set; } = SystemColors.Highlight;
        public Color ColorSelectFond { get; set; } = Color.FromArgb(189, 219, 248);
        public int TailleHeader { get; set; } = 20;
        private int _Tailleligne = 18;
        /// <summary>Hauteur des lignes en pixels ; une ligne n'est pas dessinée moins haute que sa police ne le demande.</summary>
        public int Tailleligne { get { return Math.Max(_Tailleligne, Font.Height); } set { _Tailleligne = value; } }
        public int TailleSupHeader { get; set; } = 20;
        public int TailleEspace { get; set; } = 4;
        public bool SupHeaderVisible { get; set; }
        public bool HeaderCliquable { get; set; } = true;
        public bool GrillHorizontal { get; set; }
        /// <summary>Traits entre les colonnes.</summary>
        public bool GrillVertical { get; set; } = true;
        /// <summary>La ligne des titres est montrée.</summary>
        public bool HeaderVisible { get; set; } = true;
        /// <summary>Les colonnes peuvent changer de place (DeplaceColonne).</summary>
        public bool ColumnMove { get; set; } = true;
        public bool UneLigneSur_2 { get; set; } = true;
        public bool Metro { get; set; }
        public bool FenetrePop { get; set; }
        public bool SupportLocalization { get; set; }
        public bool SaisieBox { get; set; }
        public bool MultiSelect { get; set; }
        public ImageList SmallImageList { get; set; }
        public BColumnHeader TreeColumn { get; set; }
        public SelectionNiveau SelectNiveauTree { get; set; }
        public object LinkedTabForms { get; set; }
        /// <summary>Réglages de l'utilisateur transmis aux procédures de formatage des colonnes.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateObjet.ParamsControl.IParamsValues UserParams { get; set; }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BColumnHeaderCollection Columns { get { return _Columns; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BListViewItemCollection Items { get { return _Items; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BStyleCollection StyleCase { get { return _StyleCase; } }

        /// <summary>Zones de saisie des cases éditables (la colonne donne l'index par TypeSaisie) ; 0 est une zone de texte.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ControlSaisie> ControlSaisies { get { return _ControlSaisies; } }

        /// <summary>Reprend les largeurs de colonnes gardées dans les réglages de confort de la fenêtre.</summary>
        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            base.UpdateIU(UserConfort);
            // Widths are restored only when SauveColList allows it, the same condition
            // SauveColonnes checks before saving.
            if (UserConfort != null && SauveColList) RestaureColonnes(UserConfort);
            Invalidate();
        }

        /// <summary>Les largeurs de colonnes sont gardées et reprises (réglages de confort).</summary>
        public bool SauveColList { get; set; } = true;

        /// <summary>Garde les largeurs de colonnes dans les réglages de confort (si SauveColList).</summary>
        public virtual void SauveColonnes(TemplateObjet.UserConfort UserConfort)
        {
            if (UserConfort == null || !SauveColList) return;
            // The key is CleSauvegarde plus ".Colonne" and the column Index, so a list named L
            // stores the width of Index 2 under "L.Colonne2" wherever that column is displayed.
            foreach (BColumnHeader c in _Columns) UserConfort.SauvParam(CleSauvegarde + ".Colonne" + c.Index, c.Width);
        }

        #region Total et quarantaine
        protected bool _Quarantaine = false;
        protected bool _LigneTotal = false;
        /// <summary>La ligne de total (une case par colonne).</summary>
        public BListViewItem donneeTotal = null;
        /// <summary>
        /// Per column Index, a running sum per currency symbol; AddMonnaies fills it, TexteCase
        /// shows it on the total row and ClearMonnaies empties it.
        /// </summary>
        private readonly Dictionary<int, Dictionary<string, decimal>> _Monnaies = new Dictionary<int, Dictionary<string, decimal>>();

        /// <summary>Les lignes portent une marque de quarantaine après la case de référence.</summary>
        public bool Quarantaine
        {
            get { return _Quarantaine; }
            set { _Quarantaine = value; }
        }

        public bool LigneTotal
        {
            get { return _LigneTotal; }
            set
            {
                _LigneTotal = value;
                // The total row is created on first enabling, sized on the column count at that
                // moment, and kept when the total is switched off.
                if (value && donneeTotal == null) donneeTotal = new BListViewItem(_Columns.Count);
                Invalidate();
            }
        }

        /// <summary>
        /// Cumule un montant multi-monnaies { montant, symbole } dans le total de la colonne.
        /// </summary>
        public void AddMonnaies(object[] Valeur, int Colonne)
        {
            // A missing amount adds nothing; a missing symbol sums the amount under an empty key.
            // Example: {10, "EUR"}, {5, "EUR"} and {3, "USD"} on column 4 leave 15 EUR and 3 USD
            // for that column.
            if (Valeur == null || Valeur.Length == 0 || Valeur[0] == null || Valeur[0] is DBNull) return;
            string symbole = (Valeur.Length > 1 && Valeur[1] != null) ? Convert.ToString(Valeur[1]) : "";
            Dictionary<string, decimal> d;
            if (!_Monnaies.TryGetValue(Colonne, out d)) _Monnaies[Colonne] = d = new Dictionary<string, decimal>();
            decimal v;
            // TryGetValue leaves v at 0 for a new symbol, so the first amount starts the sum.
            d.TryGetValue(symbole, out v);
            d[symbole] = v + Convert.ToDecimal(Valeur[0]);
        }

        /// <summary>Totaux multi-monnaies cumulés pour la colonne (symbole, montant).</summary>
        public Dictionary<string, decimal> GetMonnaies(int Colonne)
        {
            Dictionary<string, decimal> d;
            // A copy is returned, so callers changing it leave the running totals alone; an
            // unknown column gives an empty dictionary.
            return _Monnaies.TryGetValue(Colonne, out d) ? new Dictionary<string, decimal>(d) : new Dictionary<string, decimal>();
        }

        protected void ClearMonnaies()
        {
            _Monnaies.Clear();
        }
        #endregion

        #region Sélection
        /// <summary>Index de la ligne sélectionnée, -1 sans sélection.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Selected
        {
            get { return _Selected; }
            set
            {
                // Values below -1 or past the last row clear the selection instead of throwing.
                int v = (value < -1 || value >= _Items.Count) ? -1 : value;
                // Assigning Selected always resets the multiple selection to at most this one row,
                // even when the index does not change.
                _MultiSelection.Clear();
                if (v >= 0) _MultiSelection.Add(_Items[v]);
                // Scrolling into view and SelectedIndexChanged happen only on a real change; the
                // repaint happens either way because the multiple selection may have shrunk.
                if (v != _Selected)
                {
                    _Selected = v;
                    RendVisible(v);
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
                Invalidate();
            }
        }

        [Browsable(false)]
        public BListViewItem SelectedItem
        {
            get { return SelectValide() ? _Items[_Selected] : null; }
        }

        public bool SelectValide()
        {
            return _Selected >= 0 && _Selected < _Items.Count;
        }

        /// <summary>Index des lignes sélectionnées, dans l'ordre de la liste.</summary>
        public int[] GetMultiSelect()
        {
            List<int> r = new List<int>();
            // Walks the rows in list order, so the result follows display order rather than the
            // order rows were picked.
            for (int i = 0; i < _Items.Count; i++)
                if (_MultiSelection.Contains(_Items[i])) r.Add(i);
            return r.ToArray();
        }

        public bool IsSelected(int Ligne)
        {
            return Ligne >= 0 && Ligne < _Items.Count && _MultiSelection.Contains(_Items[Ligne]);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        internal void OnItemsChanged()
        {
            // An index left past the new end is cleared; then the set drops removed items and the
            // scroll range follows the new count.
            if (_Selected >= _Items.Count) _Selected = -1;
            _MultiSelection.RemoveWhere(delegate(BListViewItem i) { return !_Items.Contains(i); });
            MetAJourScroll();
            Invalidate();
        }

        /// <summary>Remplace toutes les lignes (construction de la liste).</summary>
        protected void RemplaceItems(BListViewItemCollection Nouvelles, BListViewItem Selection)
        {
            _Items = Nouvelles;
            // The new collection is attached to this list through _Owner before selection and
            // scrolling are recomputed on it.
            _Items._Owner = this;
            _MultiSelection.Clear();
            _Premier = 0;
            int ancien = _Selected;
            // The selection is looked up by item in the new rows; _Premier was reset to 0 just
            // before so RendVisible scrolls from the top.
            _Selected = (Selection != null) ? _Items.IndexOf(Selection) : -1;
            if (_Selected >= 0) _MultiSelection.Add(Selection);
            MetAJourScroll();
            RendVisible(_Selected);
            Invalidate();
            // The event fires when the index changed and also whenever a row is selected, since
            // the same index may now hold a different item.
            if (ancien != _Selected || _Selected >= 0) OnSelectedIndexChanged(EventArgs.Empty);
        }
        #endregion

        #region Cases à cocher
        /// <summary>Coche ou décoche la case, puis prévient EvCheckBoxChange.</summary>
        public void SetCheck(int Ligne, BColumnHeader Colonne, CheckState Etat)
        {
            BListViewItem item = _Items[Ligne];
            item.Case(Colonne.Index).Check = Etat;
            Invalidate();
            // Handlers receive a one-item array with the column, after the repaint has been
            // requested.
            OnCheckBoxChange(new EventArgsCheckBox(new BListViewItem[] { item }, Colonne));
        }

        protected virtual void OnCheckBoxChange(EventArgsCheckBox e)
        {
            if (EvCheckBoxChange != null) EvCheckBoxChange(this, e);
        }
        #endregion

        #region Tri
        /// <summary>Trie les lignes sur la colonne ; un second tri sur la même colonne inverse l'ordre.</summary>
        public void TrieColonne(BColumnHeader Colonne)
        {
            // Clicking the same column flips the direction and a different column starts
            // ascending. Example: A gives ascending, A again descending, then B ascending.
            _TriDescendant = (_TriColonne == Colonne.Index) ? !_TriDescendant : false;
            _TriColonne = Colonne.Index;
            int idx = Colonne.Index;
            bool desc = _TriDescendant;
            // The selected row is remembered by item and its new position looked up after sorting,
            // so the same row stays selected.
            BListViewItem sel = SelectedItem;
            _Items.Sort(delegate(BListViewItem a, BListViewItem b)
            {
                int r = CompareValeurs(a.Case(idx).donnee, b.Case(idx).donnee);
                return desc ? -r : r;
            });
            if (sel != null) _Selected = _Items.IndexOf(sel);
            Invalidate();
        }

        /// <summary>
        /// Orders two cell values for sorting: an array compares by its first element, null and
        /// DBNull come first, values of one type use their own comparison, values that both parse
        /// as decimal compare as numbers, and the rest compare as text ignoring case. Example: 9
        /// and "10" differ in type, both parse, so 9 sorts first, while as text "9" would follow
        /// "10".
        /// </summary>
        internal static int CompareValeurs(object a, object b)
        {
            if (a is object[]) a = ((object[])a).Length > 0 ? ((object[])a)[0] : null;
            if (b is object[]) b = ((object[])b).Length > 0 ? ((object[])b)[0] : null;
            if (a == null || a is DBNull) return (b == null || b is DBNull) ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            // The exact type check comes first because the built-in CompareTo throws
            // ArgumentException when given a value of another type.
            if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
            decimal da, db;
            if (decimal.TryParse(Convert.ToString(a), out da) && decimal.TryParse(Convert.ToString(b), out db)) return da.CompareTo(db);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion

        #region Edition
        /// <summary>Ouvre la saisie de la case (ligne, colonne) si la colonne est éditable.</summary>
        public bool EditCase(int Ligne, int Colonne)
        {
            // A row or column outside the list leaves any open editor alone and returns false.
            if (Ligne < 0 || Ligne >= _Items.Count || Colonne < 0 || Colonne >= _Columns.Count) return false;
            BColumnHeader col = _Columns[Colonne];
            if (!col.ColonneEdit) return false;
            // The same fallback to slot 0 is repeated in ValideSaisie, AnnuleSaisie and
            // Saisie_Leave so all of them find the control opened here.
            int type = (col.TypeSaisie >= 0 && col.TypeSaisie < _ControlSaisies.Count) ? col.TypeSaisie : 0;
            ControlSaisie cs = _ControlSaisies[type];
            // CanIEditLine runs the CanEditLine handlers and the column check; only once it passes
            // is the previous editor closed.
            if (!CanIEditLine(Colonne, Ligne)) return false;
            // Any editor already open is hidden without writing its value back, before its row and
            // column fields are reused.
            AnnuleSaisie();
            _EditLigne = Ligne;
            _EditColonne = col;
            // The editor starts from the stored cell value as it is, array values included.
            cs.Donnee = _Items[Ligne].Case(Colonne).donnee;
            Rectangle r = RectangleCase(Ligne, col);
            Control c = cs.Control;
            // Handlers are attached only when the control is first added, so reopening the same
            // editor does not attach them twice.
            if (!Controls.Contains(c))
            {
                Controls.Add(c);
                c.KeyDown += Saisie_KeyDown;
                // Marking Tab as an input key makes it reach KeyDown instead of moving focus, so
                // Saisie_KeyDown can run SaisieParTab.
                c.PreviewKeyDown += delegate(object s, PreviewKeyDownEventArgs k) { if (k.KeyCode == Keys.Tab) k.IsInputKey = true; };
                c.Leave += Saisie_Leave;
            }
            c.Bounds = r;
            c.Visible = true;
            c.BringToFront();
            c.Focus();
            // The field is set directly, so ColSelect's own repaint is not triggered here.
            _ColSelect = col.Index;
            if (SelectEdit != null) SelectEdit(this, new EventArgsEdit(Ligne, col, cs));
            return true;
        }

        /// <summary>Ouvre la saisie sur la première colonne éditable de la ligne sélectionnée.</summary>
        public bool EditPremiereCase()
        {
            if (!SelectValide()) return false;
            // The remembered column is tried first when it is editable and visible; otherwise the
            // first editable visible column in collection order gets one attempt, whose result is
            // returned.
            if (_ColSelect >= 0 && _ColSelect < _Columns.Count && _Columns[_ColSelect].ColonneEdit && !_Columns[_ColSelect].NonVisible
                && EditCase(_Selected, _ColSelect)) return true;
            foreach (BColumnHeader c in _Columns)
                if (c.ColonneEdit && !c.NonVisible) return EditCase(_Selected, c.Index);
            return false;
        }

        /// <summary>Valide la saisie en cours : la valeur est écrite dans la case si ValideChampSaisie et ValideEdit l'acceptent.</summary>
        public bool ValideSaisie()
        {
            if (_EditColonne == null) return false;
            int type = (_EditColonne.TypeSaisie >= 0 && _EditColonne.TypeSaisie < _ControlSaisies.Count) ? _EditColonne.TypeSaisie : 0;
            ControlSaisie cs = _ControlSaisies[type];
            EventArgsEdit e = new EventArgsEdit(_EditLigne, _EditColonne, cs);
            int ligne = _EditLigne;
            BColumnHeader col = _EditColonne;
            // State is cleared and the editor hidden before any handler runs, so EnSaisie is
            // already false and a Leave raised meanwhile finds no open edit to validate a second
            // time.
            _EditColonne = null;
            _EditLigne = -1;
            cs.Control.Visible = false;
            if (ValideChampSaisie != null) ValideChampSaisie(this, e);
            // ValideEdit runs only if ValideChampSaisie left Valide true, so either handler can
            // refuse the value.
            if (e.Valide && ValideEdit != null) ValideEdit(this, e);
            // The row is checked again because the row count may differ after the handlers ran.
            if (e.Valide && ligne < _Items.Count)
            {
                // Une case en tableau ({ montant, symbole } ...) garde sa forme : la saisie en remplace la valeur.
                BListViewModule c = _Items[ligne].Case(col.Index);
                object v = cs.Donnee;
                // A one-element array is unwrapped first. Example: cell {12.5, "EUR"} and editor
                // value {20} become cell {20, "EUR"}, while a two-element editor value replaces
                // the whole array.
                if (v is object[] && ((object[])v).Length == 1) v = ((object[])v)[0];
                if (c.donnee is object[] && ((object[])c.donnee).Length > 0 && !(v is object[])) ((object[])c.donnee)[0] = v;
                else c.donnee = v;
            }
            Invalidate();
            // The editor is closed whether or not the value was accepted; the return tells which.
            return e.Valide;
        }

        /// <summary>Une case est en cours de saisie.</summary>
        [Browsable(false)]
        public bool EnSaisie { get { return _EditColonne != null; } }

        /// <summary>Abandonne la saisie en cours.</summary>
        public void AnnuleSaisie()
        {
            // With no open editor nothing happens; otherwise the editor is hidden with no handler
            // raised and nothing written to the cell.
            if (_EditColonne != null)
            {
                int type = (_EditColonne.TypeSaisie >= 0 && _EditColonne.TypeSaisie < _ControlSaisies.Count) ? _EditColonne.TypeSaisie : 0;
                _EditColonne = null;
                _EditLigne = -1;
                _ControlSaisies[type].Control.Visible = false;
            }
        }

        private void Saisie_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter validates then returns focus to the list so arrow keys work again; Escape
            // drops the value the same way.
            if (e.KeyCode == Keys.Enter) { ValideSaisie(); Focus(); e.Handled = true; }
            else if (e.KeyCode == Keys.Tab) { e.Handled = true; SaisieParTab(); }
            else if (e.KeyCode == Keys.Escape) { AnnuleSaisie(); Focus(); e.Handled = true; }
        }

        /// <summary>
        /// Tab dans un éditeur qui ne le reçoit pas en KeyDown (le NumericUpDown d'un montant sous
        /// Mono) : la case est validée par Tab comme dans Saisie_KeyDown.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Tab && EnSaisie) { SaisieParTab(); return true; }
            return base.ProcessDialogKey(keyData);
        }

        private void Saisie_Leave(object sender, EventArgs e)
        {
            // Seul l'éditeur de la case en cours la valide : un autre qui perd le focus a déjà validé la sienne.
            if (_EditColonne != null && sender == _ControlSaisies[(_EditColonne.TypeSaisie >= 0 && _EditColonne.TypeSaisie < _ControlSaisies.Count) ? _EditColonne.TypeSaisie : 0].Control) ValideSaisie();
        }
        #endregion

        #region Géométrie
        /// <summary>
        /// Height of the top title band plus the column titles; the first row is drawn right below
        /// it.
        /// </summary>
        private int HautEntete { get { return (HeaderVisible ? TailleHeader : 0) + (SupHeaderVisible ? TailleSupHeader : 0); } }

        private int NbLignesVisibles
        {
            get
            {
                // Rows get the client height minus headers, the total row and the horizontal bar.
                // Example: height 200, titles 20, total on, rows 18, no bar gives 162 / 18 = 9
                // rows; at least 1 is returned so paging and scrolling never work with zero.
                int h = ClientSize.Height - HautEntete - (_LigneTotal ? Tailleligne : 0) - (_HScroll.Visible ? _HScroll.Height : 0);
                return Math.Max(1, h / Math.Max(1, Tailleligne));
            }
        }

        private void MetAJourScroll()
        {
            int nb = NbLignesVisibles;
            // LargeChange is the visible count and Maximum the last row, so the thumb reaches the
            // end at Value = Count minus visible rows. Example: 30 rows, 9 visible, so _Premier is
            // capped at 21.
            bool besoin = _Items.Count > nb;
            _VScroll.Visible = besoin;
            if (besoin)
            {
                _VScroll.Minimum = 0;
                _VScroll.LargeChange = nb;
                _VScroll.Maximum = _Items.Count - 1;
                if (_Premier > _Items.Count - nb) _Premier = Math.Max(0, _Items.Count - nb);
                _VScroll.Value = _Premier;
            }
            else _Premier = 0;
        }

        private void RendVisible(int Ligne)
        {
            if (Ligne < 0) return;
            int nb = NbLignesVisibles;
            // Scrolls as little as possible: a row above the top becomes the top, a row below
            // becomes the last drawn. Example: 9 visible, _Premier 0, row 12 gives _Premier 4.
            if (Ligne < _Premier) _Premier = Ligne;
            else if (Ligne >= _Premier + nb) _Premier = Ligne - nb + 1;
            MetAJourScroll();
        }

        private Rectangle RectangleCase(int Ligne, BColumnHeader Col)
        {
            // x starts at minus the horizontal offset and adds widths of visible columns before
            // Col in collection order; hidden columns take no room, and y is relative to _Premier.
            int x = -_HScroll.Value;
            foreach (BColumnHeader c in _Columns)
            {
                if (c.NonVisible) continue;
                if (c == Col) break;
                x += c.Width;
            }
            return new Rectangle(x, HautEntete + (Ligne - _Premier) * Tailleligne, Col.Width, Tailleligne);
        }

        /// <summary>Ligne sous le point, -1 hors des lignes.</summary>
        public int LigneA(Point P)
        {
            // Points in the header band give -1, and so do points past the last row or below the
            // last whole visible row, which keeps the total row area out. Example: header 20, rows
            // 18, _Premier 5, y 60 gives row 5 + 40 / 18 = 7.
            if (P.Y < HautEntete) return -1;
            int l = _Premier + (P.Y - HautEntete) / Math.Max(1, Tailleligne);
            return (l < _Items.Count && l < _Premier + NbLignesVisibles) ? l : -1;
        }

        /// <summary>Colonne sous le point, null hors des colonnes.</summary>
        public BColumnHeader ColonneA(Point P)
        {
            // Same column walk as RectangleCase; y is not checked, so header points also resolve
            // to a column.
            int x = -_HScroll.Value;
            foreach (BColumnHeader c in _Columns)
            {
                if (c.NonVisible) continue;
                if (P.X >= x && P.X < x + c.Width) return c;
                x += c.Width;
            }
            return null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The horizontal bar is settled first because NbLignesVisibles subtracts its height
            // when it is visible.
            MetAJourHScroll();
            MetAJourScroll();
        }
        #endregion

        #region Souris et clavier
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The list takes focus on any click so the keys of OnKeyDown reach it.
            Focus();
            BColumnHeader col = ColonneA(e.Location);
            // The clickable band is the TailleHeader pixels just above the rows; a click on the
            // top title band fails this test and then LigneA returns -1, so it does nothing.
            if (e.Y < HautEntete && e.Y >= HautEntete - TailleHeader)
            {
                if (col != null && HeaderCliquable && e.Button == MouseButtons.Left)
                {
                    // Handlers get the display place (PosIndex), while sorting works on Index.
                    if (HeaderClickColumn != null) HeaderClickColumn(this, col.PosIndex);
                    if (col.AutoTrie) TrieColonne(col);
                }
                return;
            }
            int l = LigneA(e.Location);
            if (l < 0) return;
            // A right click remembers the column only when SelectParClickDroit is set.
            if (col != null && (e.Button == MouseButtons.Left || SelectParClickDroit)) _ColSelect = col.Index;
            if (col != null && col.CheckBox && e.Button == MouseButtons.Left)
            {
                Rectangle r = RectangleCase(l, col);
                // Only the first 16 pixels of the cell, where the 13-pixel box is drawn, toggle
                // the check; a checked box unchecks, any other state becomes checked.
                if (e.X < r.X + 16)
                {
                    CheckState s = _Items[l].Case(col.Index).Check == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                    SetCheck(l, col, s);
                }
            }
            // Ctrl toggles the clicked row in the set and makes it current without clearing the
            // others or scrolling.
            if (MultiSelect && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                BListViewItem it = _Items[l];
                if (!_MultiSelection.Remove(it)) _MultiSelection.Add(it);
                _Selected = l;
                OnSelectedIndexChanged(EventArgs.Empty);
                Invalidate();
            }
            else if (MultiSelect && (ModifierKeys & Keys.Shift) == Keys.Shift && _Selected >= 0)
            {
                // Shift replaces the set with the inclusive range from the current row to the
                // clicked one, which then becomes current. Example: current 3, click 7 selects
                // rows 3 to 7.
                int a = Math.Min(_Selected, l), b = Math.Max(_Selected, l);
                _MultiSelection.Clear();
                for (int i = a; i <= b; i++) _MultiSelection.Add(_Items[i]);
                _Selected = l;
                OnSelectedIndexChanged(EventArgs.Empty);
                Invalidate();
            }
            else if (e.Button == MouseButtons.Left || (e.Button == MouseButtons.Right && SelectParClickDroit && !IsSelected(l))) Selected = l;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int l = LigneA(e.Location);
            BColumnHeader col = ColonneA(e.Location);
            // Opening an editor consumes the double click, so the base double-click event is not
            // raised for it.
            if (l >= 0 && col != null && col.ColonneEdit && EditCase(l, col.Index)) return;
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel notch moves three rows, up for a positive delta, clamped to the last top
            // position; when all rows fit the Max keeps it at 0.
            _Premier = Math.Max(0, Math.Min(_Items.Count - NbLignesVisibles, _Premier - Math.Sign(e.Delta) * 3));
            if (_Premier < 0) _Premier = 0;
            MetAJourScroll();
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            // Arrow, paging, Home and End keys are marked as input so OnKeyDown receives them
            // instead of focus moving to another control.
            return k == Keys.Up || k == Keys.Down || k == Keys.PageUp || k == Keys.PageDown || k == Keys.Home || k == Keys.End || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (_Items.Count == 0) return;
            switch (e.KeyCode)
            {
                // With no selection (-1), both Up and Down land on row 0.
                case Keys.Up: Selected = Math.Max(0, _Selected - 1); break;
                case Keys.Down: Selected = Math.Min(_Items.Count - 1, _Selected + 1); break;
                case Keys.PageUp: Selected = Math.Max(0, _Selected - NbLignesVisibles); break;
                case Keys.PageDown: Selected = Math.Min(_Items.Count - 1, _Selected + NbLignesVisibles); break;
                case Keys.Home: Selected = 0; break;
                case Keys.End: Selected = _Items.Count - 1; break;
                case Keys.F2: EditPremiereCase(); break;
            }
        }
        #endregion

        #region Dessin
        protected override void OnPaint(PaintEventArgs e)
        {
            // While BeginUpdate calls are open nothing is drawn.
            if (DessinSuspendu) return;
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Recomputed at each paint, so column width changes show up without a resize.
            MetAJourHScroll();
            int largeur = ClientSize.Width - (_VScroll.Visible ? _VScroll.Width : 0);
            int y = 0;
            if (SupHeaderVisible)
            {
                DessineSurTitres(g, y);
                y += TailleSupHeader;
            }
            if (HeaderVisible)
            {
                DessineTitres(g, y, largeur);
                y += TailleHeader;
            }
            int nb = NbLignesVisibles;
            for (int l = _Premier; l < _Items.Count && l < _Premier + nb; l++)
            {
                DessineLigne(g, _Items[l], l, y, largeur, false);
                y += Tailleligne;
            }
            if (_LigneTotal && donneeTotal != null)
                DessineLigne(g, donneeTotal, -1, ClientSize.Height - Tailleligne - (_HScroll.Visible ? _HScroll.Height : 0), largeur, true);
            base.OnPaint(e);
        }

        private void DessineSurTitres(Graphics g, int y)
        {
            int x = -_HScroll.Value;
            foreach (BColumnHeader c in _Columns)
            {
                if (c.NonVisible) continue;
                Rectangle r = new Rectangle(x, y, c.Width, TailleSupHeader);
                TextRenderer.DrawText(g, c.TitreSuperieur, c.SFont ?? Font, r, c.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += c.Width;
            }
        }

        private void DessineTitres(Graphics g, int y, int largeur)
        {
            int x = -_HScroll.Value;
            using (Brush fond = new SolidBrush(SystemColors.Control))
                g.FillRectangle(fond, 0, y, largeur, TailleHeader);
            foreach (BColumnHeader c in _Columns)
            {
                if (c.NonVisible) continue;
                Rectangle r = new Rectangle(x, y, c.Width, TailleHeader);
                ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched);
                // An arrow is appended to the title of the sorted column: down for descending, up
                // for ascending.
                string t = c.Text + ((_TriColonne == c.Index) ? (_TriDescendant ? " ▼" : " ▲") : "");
                // MargeColumn shifts the title by its X and widens or narrows the text area by its
                // Width.
                Rectangle rt = new Rectangle(r.X + 2 + c.MargeColumn.X, r.Y, r.Width - 4 + c.MargeColumn.Width, r.Height);
                TextRenderer.DrawText(g, t, c.Font ?? Font, rt, c.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                x += c.Width;
            }
        }

        private void DessineLigne(Graphics g, BListViewItem item, int l, int y, int largeur, bool total)
        {
            bool select = !total && IsSelected(l);
            bool desactive = !total && item.data.Length > 0 && item.data[0] != null && item.data[0].Apparence == 1;
            // Background priority is total, then selected, then hovered row, then alternating
            // colours.
            Color fond = total ? ColorFondTotal : (select ? ColorSelectFond : (HyperSelection && l == _PreSelect) ? ColorPreSelectFond : ((UneLigneSur_2 && l % 2 == 0) ? BackColor_ligne1 : BackColor_ligne2));
            // A row whose first cell has Apparence 1 is drawn in ColorDisable.
            Color texte = total ? ColorTotal : (desactive ? ColorDisable : ((l % 2 == 0) ? ForeColor_ligne1 : ForeColor_ligne2));
            using (Brush b = new SolidBrush(fond))
                g.FillRectangle(b, 0, y, largeur, Tailleligne);
            int x = -_HScroll.Value;
            object precedent = null;
            foreach (BColumnHeader c in _Columns)
            {
                if (c.NonVisible) continue;
                Rectangle r = new Rectangle(x, y, c.Width, Tailleligne);
                x += c.Width;
                // A missing cell is skipped after x has moved on, so the column still takes its
                // width.
                if (c.Index >= item.data.Length || item.data[c.Index] == null) continue;
                BListViewModule cas = item.data[c.Index];
                Color ct = texte;
                Font f = c.ColFont ?? Font;
                int image = -1;
                // Apparence 2 and above picks StyleCase[Apparence - 2], so 3 gives StyleCase[1]; a
                // value past the styles is ignored and 1 greys just this cell.
                if (cas.Apparence >= 2 && cas.Apparence - 2 < _StyleCase.Count)
                {
                    BStyle s = _StyleCase[cas.Apparence - 2];
                    if (!s.ColorStyleBackDefaut)
                        using (Brush b = new SolidBrush(select ? s.SelectBackColor : s.BackColor)) g.FillRectangle(b, r);
                    if (!s.ColorStyleDefaut) ct = select ? s.SelectForeColor : s.ForeColor;
                    if (!s.EcritureStyleDefaut && s.Font != null) f = select ? (s.SelectFont ?? s.Font) : s.Font;
                    image = s.ImageIndex;
                    // Any border flag draws a full one-pixel frame inside the cell.
                    if (s.Bordure != AnchorStyles.None)
                        using (Pen p = new Pen(s.CadreColor)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
                else if (cas.Apparence == 1) ct = ColorDisable;
                Rectangle rt = new Rectangle(r.X + 2, r.Y, r.Width - 4, r.Height);
                if (c.CheckBox && !total)
                {
                    // The 13-pixel box is centred vertically at the left of the cell and the text
                    // starts 16 pixels further right.
                    ControlPaint.DrawCheckBox(g, new Rectangle(r.X + 2, r.Y + (r.Height - 13) / 2, 13, 13),
                        cas.Check == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
                    rt = new Rectangle(rt.X + 16, rt.Y, rt.Width - 16, rt.Height);
                }
                if (image >= 0 && SmallImageList != null && image < SmallImageList.Images.Count)
                {
                    // The image is scaled to at most the row height minus 2, then the text moves
                    // past it.
                    int t = Math.Min(r.Height - 2, SmallImageList.ImageSize.Height);
                    g.DrawImage(SmallImageList.Images[image], new Rectangle(rt.X, r.Y + (r.Height - t) / 2, t, t));
                    rt = new Rectangle(rt.X + t + 2, rt.Y, rt.Width - t - 2, rt.Height);
                }
                string txt = TexteCase(c, cas, total);
                // VideSiDouble blanks text equal to the previous visible column's text in the same
                // row; precedent keeps the unblanked text, so a run of equal columns is blank
                // after its first.
                if (c.VideSiDouble && !total && precedent != null && Equals(precedent, txt)) txt = "";
                precedent = TexteCase(c, cas, total);
                TextRenderer.DrawText(g, txt, f, rt, ct, Alignement(c.ColAlign) | TextFormatFlags.EndEllipsis | (c.ReturnLigne ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine));
                if (GrillVertical)
                    using (Pen p = new Pen(ColorGrille)) g.DrawLine(p, r.Right - 1, r.Y, r.Right - 1, r.Bottom);
            }
            // The total row gets a line along its top, other rows along their bottom when
            // GrillHorizontal is on.
            if (GrillHorizontal || total)
                using (Pen p = new Pen(ColorGrille)) g.DrawLine(p, 0, total ? y : y + Tailleligne - 1, largeur, total ? y : y + Tailleligne - 1);
            // The selected row also gets an outline in ColorSelectContour.
            if (select)
                using (Pen p = new Pen(ColorSelectContour)) g.DrawRectangle(p, 0, y, largeur - 1, Tailleligne - 1);
        }

        /// <summary>Texte affiché dans la case ; sur la ligne de total, les totaux multi-monnaies s'il y en a.</summary>
        public string TexteCase(BColumnHeader Colonne, BListViewModule Case, bool Total)
        {
            if (Total)
            {
                Dictionary<string, decimal> m;
                // Multi-currency sums take priority over the cell value: one formatted amount
                // followed by its symbol per currency, joined by " / ".
                if (_Monnaies.TryGetValue(Colonne.Index, out m) && m.Count > 0)
                {
                    List<string> l = new List<string>();
                    foreach (KeyValuePair<string, decimal> kv in m) l.Add(BColumnHeader.FormatValeur(RepCommon.ColumnCasing.Monetaire, kv.Value) + " " + kv.Key);
                    return string.Join(" / ", l.ToArray());
                }
                if (Case.donnee == null) return "";
                // Without procStyle the column's FormatChamp is applied directly; with one,
                // PrintTotal is true during FormatCase so the procedure can tell it is formatting
                // the total, and finally resets it even if formatting throws.
                if (Colonne.procStyle == null) return BColumnHeader.FormatValeur(Colonne.FormatChamp, Case.donnee);
                PrintTotal = true;
                try
                {
                    return Colonne.FormatCase(Case);
                }
                finally
                {
                    PrintTotal = false;
                }
            }
            return Colonne.FormatCase(Case);
        }

        private static TextFormatFlags Alignement(ContentAlignment a)
        {
            TextFormatFlags f = TextFormatFlags.VerticalCenter;
            // Only the horizontal part of the alignment is used; text is always centred
            // vertically.
            if (a == ContentAlignment.MiddleRight || a == ContentAlignment.TopRight || a == ContentAlignment.BottomRight) f |= TextFormatFlags.Right;
            else if (a == ContentAlignment.MiddleCenter || a == ContentAlignment.TopCenter || a == ContentAlignment.BottomCenter) f |= TextFormatFlags.HorizontalCenter;
            return f;
        }
        #endregion
    }
}
