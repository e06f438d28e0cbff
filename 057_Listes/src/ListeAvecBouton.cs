using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Listes
{
    public delegate void PEventArpreConstructeur(object sender, BrowseEventDataArgs e);

    /// <summary>
    /// Liste construite par un délégué (ThreadStart) et reliée à ses boutons créer / modifier /
    /// supprimer : la case qui suit les colonnes porte la référence de la ligne, qui sert à
    /// retrouver la sélection et à ouvrir la fenêtre de saisie (TypeFormSaisie).
    /// </summary>
    public partial class ListeAvecBouton : BListView
    {
        /// <summary>Remplit ItemsTrie ; IndexDeSelection reçoit la ligne à sélectionner.</summary>
        public delegate void ListDelegateOrder(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie);

        public event EventBrowse ApresConstructionListe;
        public event EventHandler EventAvantGesliste;
        public event EventData EventCreation;
        public event EventData EventModification;
        public event EventData EventSuppression;
        public event PEventArpreConstructeur EventApresCreation;
        public event PEventArpreConstructeur EventApresModification;
        public event PEventArpreConstructeur EventApresSuppression;

        /// <summary>Construction longue (affichage d'attente) ; les listes en mémoire la forcent à false.</summary>
        protected bool _LongTime = true;
        protected object _SelectReference = null;
        private ListDelegateOrder _ThreadStart = null;
        private Control _BCreer, _BModifier, _BSupprimer, _BSelect, _BLien, _BClone;
        private bool _AutorisationDeModification = true;

        private readonly VegaControl.VContextMenu _MBrowse = new VegaControl.VContextMenu();

        public ListeAvecBouton()
        {
            SelectedIndexChanged += delegate { EtatBoutons(); };
            ContextMenu = _MBrowse;
            _MBrowse.Popup += MBrowse_PopupSauve;
        }

        /// <summary>Menu contextuel de la liste (clic droit).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VegaControl.VContextMenu MBrowse
        {
            get { return _MBrowse; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListDelegateOrder ThreadStart
        {
            get { return _ThreadStart; }
            set { _ThreadStart = value; }
        }

        /// <summary>Type (nom qualifié par l'assembly) de la fenêtre de saisie ouverte en création ou modification.</summary>
        public string TypeFormSaisie { get; set; } = "";
        public bool ActiveLecture { get; set; } = true;
        public bool ActiveFocus { get; set; }
        public bool MonoLecture { get; set; }
        public bool ActiveSelection { get; set; } = true;
        public bool ActivePreSelection { get; set; } = true;
        public bool AutoFocus { get; set; } = true;

        /// <summary>Sans autorisation, modifier et supprimer restent grisés.</summary>
        public bool AutorisationDeModification
        {
            get { return _AutorisationDeModification; }
            set { _AutorisationDeModification = value; EtatBoutons(); }
        }

        #region Boutons
        public Control BCreer { get { return _BCreer; } set { _BCreer = Relie(_BCreer, value, BCreer_Click); } }
        public Control BModifier { get { return _BModifier; } set { _BModifier = Relie(_BModifier, value, BModifier_Click); } }
        public Control BSupprimer { get { return _BSupprimer; } set { _BSupprimer = Relie(_BSupprimer, value, BSupprimer_Click); } }
        public Control BSelect { get { return _BSelect; } set { _BSelect = value; EtatBoutons(); } }
        public Control BLien { get { return _BLien; } set { _BLien = value; EtatBoutons(); } }
        public Control BClone { get { return _BClone; } set { _BClone = Relie(_BClone, value, BClone_Click); } }

        private Control Relie(Control Ancien, Control Nouveau, EventHandler Clic)
        {
            if (Ancien != null) Ancien.Click -= Clic;
            if (Nouveau != null) Nouveau.Click += Clic;
            EtatBoutons(Nouveau);
            return Nouveau;
        }

        /// <summary>La ligne choisie devient la référence à retrouver après une reconstruction.</summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectValide()) _SelectReference = ChampDeReference;
            base.OnSelectedIndexChanged(e);
        }

        private void EtatBoutons(Control Nouveau = null)
        {
            bool sel = SelectValide();
            if (_BModifier != null) _BModifier.Enabled = sel && _AutorisationDeModification;
            if (_BSupprimer != null) _BSupprimer.Enabled = sel && _AutorisationDeModification;
            if (_BClone != null) _BClone.Enabled = sel && _AutorisationDeModification;
            if (_BSelect != null) _BSelect.Enabled = sel;
            if (_BLien != null) _BLien.Enabled = sel;
        }

        private void BCreer_Click(object sender, EventArgs e) { Creation(); }
        private void BModifier_Click(object sender, EventArgs e) { Modification(); }
        private void BSupprimer_Click(object sender, EventArgs e) { Suppression(); }
        private void BClone_Click(object sender, EventArgs e) { Modification(true); }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!EnSaisie && LigneA(e.Location) >= 0 && _BModifier != null && _BModifier.Enabled) Modification();
        }
        #endregion

        #region Références
        /// <summary>Référence de la ligne (la case qui suit les colonnes).</summary>
        public object GetChampDeReference(int Ligne)
        {
            if (Ligne < 0 || Ligne >= Items.Count) return null;
            return GetChampDeReference(Items[Ligne]);
        }

        public object GetChampDeReference(BListViewItem Item)
        {
            return (Item != null && Columns.Count < Item.data.Length && Item.data[Columns.Count] != null) ? Item.data[Columns.Count].donnee : null;
        }

        /// <summary>Référence de la ligne sélectionnée.</summary>
        [Browsable(false)]
        public object ChampDeReference { get { return GetChampDeReference(Selected); } }

        /// <summary>Références des lignes sélectionnées, en texte.</summary>
        public string[] GetSelectedNoInterne()
        {
            List<string> r = new List<string>();
            foreach (int i in GetMultiSelect()) r.Add(Convert.ToString(GetChampDeReference(i)));
            return r.ToArray();
        }

        /// <summary>Sélectionne la ligne qui porte cette référence, maintenant ou à la prochaine construction.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectReference
        {
            get { return _SelectReference; }
            set
            {
                _SelectReference = value;
                int l = ChercheReference(value);
                if (l >= 0) Selected = l;
            }
        }

        /// <summary>
        /// Deux références désignent la même ligne : le même objet, ou deux valeurs (texte, nombre)
        /// de même texte ("12" et 12).
        /// </summary>
        public static bool MemeReference(object A, object B)
        {
            if (A == null || B == null) return false;
            if (ReferenceEquals(A, B) || A.Equals(B)) return true;
            return (A is string || A is ValueType) && (B is string || B is ValueType) && Convert.ToString(A) == Convert.ToString(B);
        }

        private int ChercheReference(object Reference)
        {
            if (Reference == null) return -1;
            for (int i = 0; i < Items.Count; i++)
            {
                if (MemeReference(GetChampDeReference(i), Reference)) return i;
            }
            return -1;
        }
        #endregion

        #region Construction
        /// <summary>Reconstruit la liste par ThreadStart.</summary>
        public virtual void GeneListe()
        {
            GeneListeNonThread();
        }

        /// <summary>Reconstruit la liste tout de suite, dans le fil appelant.</summary>
        public virtual void GeneListeNonThread()
        {
            if (EventAvantGesliste != null) EventAvantGesliste(this, EventArgs.Empty);
            AnnuleSaisie();
            BListViewItemCollection items = new BListViewItemCollection();
            BListViewItem selection = null;
            ClearMonnaies();
            RemplitLignes(ref selection, items);
            if (selection == null && _SelectReference != null)
            {
                for (int i = 0; i < items.Count && selection == null; i++)
                {
                    BListViewItem it = items[i];
                    if (MemeReference(GetChampDeReference(it), _SelectReference)) selection = it;
                }
            }
            RemplaceItems(items, selection);
            EtatBoutons();
            if (ActiveFocus && CanFocus) Focus();
            if (ApresConstructionListe != null) ApresConstructionListe(this, new EventBrowseArgs(Items));
        }
        #endregion

        #region Création, modification, suppression
        /// <summary>Ouvre la fenêtre de saisie en création.</summary>
        public void Creation()
        {
            BrowseEventDataArgs e = new BrowseEventDataArgs(null, new BListViewItem[0]);
            if (EventCreation != null) EventCreation(this, e);
            if (e.Cancel) return;
            if (OuvreSaisie("", e, false) && EventApresCreation != null) EventApresCreation(this, e);
        }

        /// <summary>Ouvre la fenêtre de saisie sur la ligne sélectionnée (Clone : en copie).</summary>
        public void Modification(bool Clone = false)
        {
            if (!SelectValide()) return;
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, new BListViewItem[] { SelectedItem });
            if (EventModification != null) EventModification(this, e);
            if (e.Cancel) return;
            if (OuvreSaisie(e.ChampDeSelection, e, Clone) && EventApresModification != null) EventApresModification(this, e);
        }

        /// <summary>
        /// Supprime les lignes sélectionnées : EventSuppression peut l'arrêter, puis la fenêtre de
        /// TypeFormSaisie supprime leurs références, et la liste est reconstruite.
        /// </summary>
        public void Suppression()
        {
            if (!SelectValide()) return;
            List<BListViewItem> sel = new List<BListViewItem>();
            foreach (int i in GetMultiSelect()) sel.Add(Items[i]);
            BrowseEventDataArgs e = new BrowseEventDataArgs(ChampDeReference, sel.ToArray());
            if (EventSuppression != null) EventSuppression(this, e);
            if (e.Cancel) return;
            if (!string.IsNullOrEmpty(TypeFormSaisie))
            {
                List<object> refs = new List<object>();
                List<object> quarantaine = new List<object>();
                foreach (BListViewItem it in sel)
                {
                    refs.Add(GetChampDeReference(it));
                    quarantaine.Add((_Quarantaine && Columns.Count + 1 < it.data.Length) ? it.data[Columns.Count + 1].donnee : null);
                }
                IBrowseRecordFormTemplate fiche = (IBrowseRecordFormTemplate)Activator.CreateInstance(Type.GetType(TypeFormSaisie, true));
                if (e.BrowseContext != null) fiche.SetBrowseContext(e.BrowseContext);
                fiche.DeleteData(refs.ToArray(), quarantaine.ToArray());
            }
            _SelectReference = null;
            if (EventApresSuppression != null) EventApresSuppression(this, e);
            GeneListe();
        }

        /// <summary>
        /// Crée la fenêtre nommée par TypeFormSaisie, lui passe le contexte et charge la référence
        /// ("" en création) ; la liste est reconstruite quand la saisie est validée.
        /// </summary>
        protected virtual bool OuvreSaisie(object Reference, BrowseEventDataArgs e, bool Clone)
        {
            if (string.IsNullOrEmpty(TypeFormSaisie)) return false;
            Type t = Type.GetType(TypeFormSaisie, true);
            IBrowseRecordFormTemplate fiche = (IBrowseRecordFormTemplate)Activator.CreateInstance(t);
            e.CtrlModif = fiche;
            AvForm.VForm fenetre = fiche.CreateRecordWindow(FindForm());
            if (e.BrowseContext != null) fiche.SetBrowseContext(e.BrowseContext);
            fenetre.ApresParentReactive += delegate
            {
                if (fiche.GetIfRecordValidated())
                {
                    _SelectReference = fiche.GetActiveReference();
                    GeneListe();
                }
            };
            fiche.LoadData(Reference ?? "", Clone);
            return true;
        }
        #endregion
    }
}
