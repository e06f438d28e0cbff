using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>Traitement de construction d'une liste (dans le fil du traitement Source).</summary>
    public delegate void PAppelTraitement(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats, ref BListViewItem IndexDeSelection, BListViewItemCollection Items);

    public partial class BListView
    {
        public delegate void PHeaderClickColumn(object sender, int Index);

        /// <summary>Une case vient d'être ouverte en saisie.</summary>
        public event PEdit SelectEdit;
        /// <summary>Clic sur un titre de colonne (Index : sa place d'affichage, PosIndex).</summary>
        public event PHeaderClickColumn HeaderClickColumn;

        private readonly HScrollBar _HScroll = new HScrollBar();
        private int _ColSelect = -1;
        private bool _TabPress;

        /// <summary>Colonne (Index) de la case choisie : F2 y ouvre la saisie ; -1 : aucune.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColSelect
        {
            get { return _ColSelect; }
            set { _ColSelect = (value < 0 || value >= _Columns.Count) ? -1 : value; Invalidate(); }
        }

        /// <summary>Les colonnes rangées par Index (la case qu'elles lisent dans chaque ligne).</summary>
        [Browsable(false)]
        public BColumnHeader[] ColumnsIndex
        {
            get
            {
                BColumnHeader[] r = new BColumnHeader[_Columns.Count];
                foreach (BColumnHeader c in _Columns) r[c.Index] = c;
                return r;
            }
        }

        /// <summary>Le clic droit sélectionne aussi la ligne (sinon il garde la sélection).</summary>
        public bool SelectParClickDroit { get; set; }

        /// <summary>Hauteur ajoutée au-dessus des titres (ligne des titres supérieurs).</summary>
        [Browsable(false)]
        public int TaillePlusHeader
        {
            get { return SupHeaderVisible ? TailleSupHeader : 0; }
        }

        /// <summary>La surface où les lignes sont dessinées (souris, glisser-déposer).</summary>
        [Browsable(false)]
        public Control PanelPrincipal
        {
            get { return this; }
        }

        /// <summary>Barre de défilement horizontale, montrée quand les colonnes dépassent la largeur.</summary>
        [Browsable(false)]
        public HScrollBar BHScrollBar
        {
            get { return _HScroll; }
        }

        /// <summary>La barre horizontale n'est jamais montrée (liste calée sur une autre).</summary>
        public bool BHScrollJamaisVisible { get; set; }

        /// <summary>Montre ou cache la barre horizontale selon la largeur des colonnes visibles.</summary>
        private void MetAJourHScroll()
        {
            int total = 0;
            foreach (BColumnHeader c in _Columns) if (!c.NonVisible) total += c.Width;
            int largeur = ClientSize.Width - (_VScroll.Visible ? _VScroll.Width : 0);
            bool besoin = total > largeur && largeur > 0;
            if (besoin)
            {
                _HScroll.Minimum = 0;
                _HScroll.LargeChange = Math.Max(1, largeur);
                _HScroll.Maximum = total - 1;
                if (_HScroll.Value > total - largeur) _HScroll.Value = Math.Max(0, total - largeur);
            }
            else if (_HScroll.Value != 0) _HScroll.Value = 0;
            bool visible = besoin && !BHScrollJamaisVisible;
            if (_HScroll.Visible != visible)
            {
                _HScroll.Visible = visible;
                if (ChangeVisibleHScrollbar != null) ChangeVisibleHScrollbar(this, EventArgs.Empty);
            }
        }

        /// <summary>Place d'affichage (PosIndex) de la colonne sous la souris, -1 : aucune.</summary>
        [Browsable(false)]
        public int PrePosColSelect
        {
            get { return (_PreColSelect >= 0 && _PreColSelect < _Columns.Count) ? _Columns[_PreColSelect].PosIndex : -1; }
        }

        /// <summary>Recalcule la case sous la souris depuis la position du curseur.</summary>
        public void PreSelectCalcule()
        {
            NotePreSelection(PointToClient(Cursor.Position));
        }

        /// <summary>La case (colonne Index, ligne) peut-elle être saisie (CanEditLine puis EvColonneEdit).</summary>
        public bool CanIEditLine(int Colonne, int Ligne)
        {
            if (Ligne < 0 || Ligne >= _Items.Count || Colonne < 0 || Colonne >= _Columns.Count) return false;
            BColumnHeader col = _Columns[Colonne];
            if (!col.ColonneEdit) return false;
            int type = (col.TypeSaisie >= 0 && col.TypeSaisie < _ControlSaisies.Count) ? col.TypeSaisie : 0;
            EventArgsEdit e = new EventArgsEdit(Ligne, col, _ControlSaisies[type]);
            if (CanEditLine != null) CanEditLine(this, e);
            return e.Valide && AccepteEditionColonne(e);
        }

        /// <summary>
        /// Une case est en saisie ; false ferme la saisie sans la valider, true l'ouvre sur la case choisie
        /// (ligne sélectionnée, ColSelect).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CaseEditActivate
        {
            get { return EnSaisie; }
            set
            {
                if (!value) AnnuleSaisie();
                else if (!EnSaisie) EditPremiereCase();
            }
        }

        /// <summary>La saisie en cours est validée par la touche Tab (lu pendant ValideEdit).</summary>
        [Browsable(false)]
        public bool TabPress
        {
            get { return _TabPress; }
        }

        /// <summary>Tab : valide la case puis ouvre la suivante saisissable de la ligne, sinon de la ligne suivante.</summary>
        private void SaisieParTab()
        {
            int ligne = _EditLigne;
            int colonne = _EditColonne == null ? -1 : _EditColonne.Index;
            bool valide;
            _TabPress = true;
            try
            {
                valide = ValideSaisie();
            }
            finally
            {
                _TabPress = false;
            }
            if (!valide || ligne < 0 || ligne >= _Items.Count) { Focus(); return; }
            for (int l = ligne; l < _Items.Count; l++)
            {
                for (int c = (l == ligne ? colonne + 1 : 0); c < _Columns.Count; c++)
                {
                    if (_Columns[c].NonVisible || !_Columns[c].ColonneEdit) continue;
                    if (l != _Selected) Selected = l;
                    if (EditCase(l, c)) return;
                }
            }
            Focus();
        }

        /// <summary>Nom sous lequel la disposition des colonnes est gardée (le nom du contrôle sinon).</summary>
        public string NomDeSauveGarde { get; set; } = "";

        protected string CleSauvegarde
        {
            get { return string.IsNullOrEmpty(NomDeSauveGarde) ? Name : NomDeSauveGarde; }
        }

        /// <summary>Les réglages de confort reçus de la fenêtre.</summary>
        protected TemplateObjet.UserConfort _UserConfort
        {
            get { return UserConfort; }
        }

        /// <summary>Reprend les largeurs gardées dans les réglages de confort reçus (UpdateIU).</summary>
        public void RestaureColonnes()
        {
            if (UserConfort != null) RestaureColonnes(UserConfort);
            Invalidate();
        }

        /// <summary>Le total est en cours de mise en forme (procédure de formatage de la ligne de total).</summary>
        [Browsable(false)]
        public bool PrintTotal { get; private set; }

        /// <summary>Nouvelle colonne de taille : étroite, alignée à droite, sans tri ; à ajouter aux colonnes.</summary>
        public virtual BColumnHeader CreateColTaille()
        {
            BColumnHeader c = new BColumnHeader();
            c.Width = 40;
            c.ColAlign = ContentAlignment.MiddleRight;
            c.SAlign = ContentAlignment.MiddleRight;
            c.AutoTrie = false;
            c.NonVisible = true;
            c.ColFont = Font;
            return c;
        }
    }
}
