/*
 * Shows the records of a TClassWrites collection as rows of a list control, one row per record
 * that the visibility callback accepts. The base list calls Construction through its ThreadStart
 * delegate to rebuild all rows from the collection, while AddLigne puts one record into the
 * collection and its row into the live list without a rebuild. Each row holds one cell per column,
 * then the record itself, then an optional quarantine marker, and callers fill the column cells
 * through AppelLigneParLigne. Both paths lock the control while building rows and, when LigneTotal
 * is set, add numeric cells into the total row donneeTotal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using RepCommon;

using GestionBase;
using GestionBase.ClassWrite;
using Filters;


using System.Drawing.Design;

using Listes;

namespace Browse
{
    /// <summary>
    /// Marked obsolete, so any code that uses this list gets a compiler warning.
    /// </summary>
    [Obsolete]
    public class BrowseClassWrites : Listes.ListeAvecBouton
    {
        /// <summary>
        /// The collection being listed; the setter below only stores it and does not rebuild the
        /// rows.
        /// </summary>
        private TClassWrites _ClassWrites=null;

        public delegate void TAction(TClassWrites ClassWrites);
        public delegate void TAppelLigneParLigne(TClassWrites ClassWrites, TClassWrite ClassWrite, BListViewItem Ligne);
        /// <summary>
        /// AfficherLigne arrives set to true; a handler sets it to false to build no row for that
        /// record.
        /// </summary>
        public delegate void TControleLigneParLigne(TClassWrites ClassWrites, TClassWrite ClassWrite, ref bool AfficherLigne);
        
        /// <summary>
        /// Called once per visible row after the record cell and quarantine marker are written, so
        /// the handler can fill the column cells and replace the "0" marker to flag the row.
        /// </summary>
        public TAppelLigneParLigne AppelLigneParLigne;
        /// <summary>
        /// Checked before any row is built; in AddLigne a rejected record has still been added to
        /// the collection, it just gets no row.
        /// </summary>
        public TControleLigneParLigne ControleLigneParLigne;

        /// <summary>
        /// Run once at the start of each Construction, while the collection is locked and before it
        /// is enumerated.
        /// </summary>
        public TAction Action;



        [Description("Obtient ou définit l'objet ITClassWrites à lister"), Category("Browse"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TClassWrites ClassWrites
        {
            set
            {
                // Taken on the same object that AddLigne and Construction lock, so the collection
                // cannot be swapped while rows are being built.
                lock (this)
                {
                    this._ClassWrites = value;
                }
            }

            get { return this._ClassWrites; }
        }



        private int _NBColonne = 0;
        /// <summary>
        /// Only stored here; AddLigne and Construction use it as a lower bound on the number of
        /// cells per row.
        /// </summary>
        [Description("Retourne ou définit le nombre de colonnes dans la liste. Ce nombre est automatiquement calculé"), Category("Browse"), Browsable(true), DefaultValue(0)]
        public int NBColonne
        {
            set
            {
                _NBColonne = value;
            }
            get { return _NBColonne; }
        }


        /// <summary>
        /// Handing Construction to the base class makes every list refill go through this class's
        /// row building.
        /// </summary>
        public BrowseClassWrites() : base()
        {
            //Définition de la méthode permettant de surcharger les remplissages de liste
            base.ThreadStart = new ListeAvecBouton.ListDelegateOrder(Construction);

            _LongTime = false;//Forcer le mode rapide
        }


        public void AddLigne(TClassWrite ClassWrite, bool Select)
        {
            AddLigne(ClassWrite, Select, -1);
        }


        public void AddLigne(TClassWrite ClassWrite, bool Select, int Index)
        {
            // With no record or no collection nothing happens, not even the addition to the
            // collection.
            if ((ClassWrite != null) && (_ClassWrites != null))
            {
                // Row width is the columns plus one cell for the record, plus one for the
                // quarantine marker; with 4 columns and quarantine that gives 6 cells (0 to 3
                // columns, 4 record, 5 marker), or 8 if NBColonne is 8.
                int nb = Columns.Count + 1;
                if (_Quarantaine) nb++;

                if (nb < _NBColonne) nb = _NBColonne;
                lock (this)
                {
                    //////////Gestion du total
                    double[] Totaux = new double[Columns.Count];
                    // Totals start from the current total row so a new row is added to them
                    // instead of being recomputed over all rows, for example 10 already shown plus
                    // 5 from this row gives 15.
                    if ((donneeTotal != null) && (LigneTotal))
                        for (int i = 0; i < Totaux.Length; i++) Totaux[i] = donneeTotal.data[i].Double;

                    // The record goes into the collection before the visibility check, so the
                    // positions used below already count it.
                    _ClassWrites.AddClassWrite(ClassWrite, Index);
                    bool Visible = true;
                    if (ControleLigneParLigne != null) ControleLigneParLigne(_ClassWrites, ClassWrite, ref Visible);
                    if (Visible)
                    {
                        BListViewItem Ligne = new BListViewItem(nb);
                        // A negative Index appends both to the collection and to the list; a
                        // positive one inserts in the list after the rows of the records that come
                        // before it in the collection, since hidden records have no row.
                        int Position = 0;
                        while (Position < Items.Count && _ClassWrites.IndexOf(GetChampDeReference(Position)) < Index) Position++;
                        // For example, with records A, B, C where B is hidden, inserting D at 2
                        // gives A, B, D, C; row A has index 0 and is passed, row C has index 3 and
                        // stops the scan, so D's row lands at position 1.
                        if (Index >= 0) Items.Insert(Position, Ligne); else Items.Add(Ligne);
                        if (_Quarantaine)
                            Ligne.data[Columns.Count + 1].donnee = "0";

                        // The record cell sits just past the visible columns; the quarantine
                        // marker, when present, follows it.
                        Ligne.data[Columns.Count].donnee = ClassWrite;

                        // The callback runs after the marker is set to "0" so it can overwrite it,
                        // and before the quarantine and total steps that read what it wrote.
                        if (AppelLigneParLigne != null) AppelLigneParLigne(_ClassWrites, ClassWrite, Ligne);

                        if (Select)
                        {
                            // Selection points at the new row, whether it was inserted or appended
                            // at the end.
                            Selected = (Index >= 0) ? Position : Items.Count - 1;
                            // Kept along with the index so the selection can be found again by
                            // record.
                            SelectReference = ClassWrite;
                        }

                        ///////////Gestion du caractère quarantaine
                        if ((Quarantaine) && (Convert.ToString(Ligne.data[Columns.Count + 1].donnee) != "0"))
                            for (int i2 = 0; i2 < Ligne.data.Length; i2++) Ligne.data[i2].Apparence = 1;

                        ////////Gestion du total
                        if (LigneTotal)
                        {
                            for (int i = 0; i < Columns.Count; i++)
                            {
                                ColumnCasing FormatE = Columns[i].FormatChamp;
                                if (
                                    (FormatE == ColumnCasing.Decimal)
                                    || (FormatE == ColumnCasing.Nombre)
                                    || (FormatE == ColumnCasing.Quantite)
                                    || (FormatE == ColumnCasing.Monetaire)
                                    || (FormatE == ColumnCasing.Entier)
                                    )
                                {
                                    if (Ligne.data[Columns[i].Index].donnee != null)
                                        Totaux[Columns[i].Index] += Convert.ToDouble(Ligne.data[Columns[i].Index].donnee);
                                }
                                else if (FormatE == ColumnCasing.CustomMonetaire) 
                                {
                                    // Custom currency cells hold an object array that is passed to
                                    // AddMonnaies instead of being summed here.
                                    if (Ligne.data[Columns[i].Index].donnee != null)
                                        AddMonnaies((object[])Ligne.data[Columns[i].Index].donnee, Columns[i].Index);
                                }
                            }
                        }
                        if (LigneTotal)
                        {
                            for (int i = 0; i < Columns.Count; i++)
                            {
                                BColumnHeader Entete = Columns[i];
                                // Only columns flagged AutoTotal get their total cell written; the
                                // others keep whatever the total row held.
                                if (Entete.AutoTotal)
                                {
                                    ColumnCasing FormatE = Columns[i].FormatChamp;
                                    if (
                                        (FormatE == ColumnCasing.Nombre)
                                        || (FormatE == ColumnCasing.Entier)
                                        )
                                    {
                                        // Whole-number columns are shown as Int64; Convert.ToInt64
                                        // rounds to the nearest even value on a half, so 7.5
                                        // becomes 8 and 6.5 becomes 6.
                                        donneeTotal.data[Entete.Index].Donnee = Convert.ToInt64(Totaux[Entete.Index]);
                                    }
                                    else if (
                                        (FormatE == ColumnCasing.Decimal)
                                        || (FormatE == ColumnCasing.Quantite)
                                        || (FormatE == ColumnCasing.Monetaire)
                                        )
                                    {
                                        donneeTotal.data[Entete.Index].Donnee = Totaux[Entete.Index];
                                    }
                                    else if (FormatE == ColumnCasing.CustomMonetaire)
                                    {
                                        // The plain total cell is cleared for custom currency,
                                        // whose amounts went through AddMonnaies instead.
                                        donneeTotal.data[Entete.Index].Donnee = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Only reruns the row callback on the selected row, when SelectValide accepts the
        /// selection; totals and quarantine appearance are not recomputed.
        /// </summary>
        public void ForceRefrechLigne()
        {
            if ((AppelLigneParLigne != null) && (SelectValide()))
                AppelLigneParLigne(_ClassWrites, (TClassWrite)GetChampDeReference(Selected), Items[Selected]);
        }
        public void ForceRefrechLigne(int Ligne)
        {
            // Indices outside 0 to Items.Count - 1 are ignored rather than throwing.
            if ((AppelLigneParLigne != null) && (Ligne < Items.Count) && (Ligne >= 0))
                AppelLigneParLigne(_ClassWrites, (TClassWrite)GetChampDeReference(Ligne), Items[Ligne]);
        }




        //Surcharge du remplissage de liste
        private void Construction(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            // Errors anywhere in the rebuild are logged and not rethrown, leaving in ItemsTrie the
            // rows added before the failure.
            try
            {
                int nb = Columns.Count + 1;
                if (_Quarantaine) nb++;

                if (nb < _NBColonne) nb = _NBColonne;
                lock (this)
                {
                    // Totals restart from zero on each rebuild, since every visible row is summed
                    // again below.
                    double[] Totaux = new double[Columns.Count];
                    for (int i = 0; i < Totaux.Length; i++) Totaux[i] = 0;
                    // The total row is created once and reused, and it is created even when there
                    // is no collection.
                    if (donneeTotal == null) donneeTotal = new BListViewItem(Columns.Count);

                    // Without a collection the rebuild adds no rows.
                    if (_ClassWrites == null) return;

                    // The collection's lock is held across Action and the whole enumeration, so
                    // code that locks the same object waits until all rows are built.
                    lock (_ClassWrites)
                    {
                        if (Action != null) Action(_ClassWrites);

                        foreach (TClassWrite ClassWrite in _ClassWrites)
                        {
                            bool Visible = true;
                            if (ControleLigneParLigne != null) ControleLigneParLigne(_ClassWrites, ClassWrite, ref Visible);
                            
                            if (Visible)
                            {
                                BListViewItem Ligne = new BListViewItem(nb);
                                // The row joins ItemsTrie before it is filled, so a row whose
                                // callback throws stays there partly filled.
                                ItemsTrie.Add(Ligne);

                                // Restores the selection to the row of the record chosen before,
                                // matched with ==; if no visible row matches, IndexDeSelection is
                                // left as it came in.
                                if (_SelectReference == ClassWrite) IndexDeSelection = Ligne;

                                Ligne.data[Columns.Count].donnee = ClassWrite;
                                if (_Quarantaine)
                                    Ligne.data[Columns.Count + 1].donnee = "0";

                                if (AppelLigneParLigne != null) AppelLigneParLigne(_ClassWrites, ClassWrite, Ligne);

                                ///////////Gestion du caractère quarantaine
                                if ((Quarantaine) && (Convert.ToString(Ligne.data[Columns.Count + 1].donnee) != "0"))
                                    for (int i2 = 0; i2 < Ligne.data.Length; i2++) Ligne.data[i2].Apparence = 1;

                                ////////Gestion du total
                                if (LigneTotal)
                                {
                                    for (int i = 0; i < Columns.Count; i++)
                                    {
                                        ColumnCasing FormatE = Columns[i].FormatChamp;
                                        if (
                                            (FormatE == ColumnCasing.Decimal)
                                            || (FormatE == ColumnCasing.Nombre)
                                            || (FormatE == ColumnCasing.Quantite)
                                            || (FormatE == ColumnCasing.Monetaire)
                                            || (FormatE == ColumnCasing.Entier)
                                            )
                                        {
                                            if (Ligne.data[Columns[i].Index].donnee != null)
                                                Totaux[Columns[i].Index] += Convert.ToDouble(Ligne.data[Columns[i].Index].donnee);
                                        }
                                        else if (FormatE == ColumnCasing.CustomMonetaire)
                                        {
                                            if (Ligne.data[Columns[i].Index].donnee != null)
                                                AddMonnaies((object[])Ligne.data[Columns[i].Index].donnee, Columns[i].Index);
                                        }
                                    }
                                }
                            }
                        }
                        /////////////Gestion du total
                        try
                        {
                            // Totals are written only after every row has been summed, and a
                            // failure here is logged on its own.
                            if (LigneTotal)
                            {
                                for (int i = 0; i < Columns.Count; i++)
                                {
                                    BColumnHeader Entete = Columns[i];
                                    if (Entete.AutoTotal)
                                    {
                                        ColumnCasing FormatE = Columns[i].FormatChamp;
                                        if (
                                            (FormatE == ColumnCasing.Nombre)
                                            || (FormatE == ColumnCasing.Entier)
                                            )
                                        {
                                            donneeTotal.data[Entete.Index].Donnee = Convert.ToInt64(Totaux[Entete.Index]);
                                        }
                                        else if (
                                            (FormatE == ColumnCasing.Decimal)
                                            || (FormatE == ColumnCasing.Quantite)
                                            || (FormatE == ColumnCasing.Monetaire)
                                            )
                                        {
                                            donneeTotal.data[Entete.Index].Donnee = Totaux[Entete.Index];
                                        }
                                        else if (FormatE == ColumnCasing.CustomMonetaire)
                                        {
                                            donneeTotal.data[Entete.Index].Donnee = null;
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception e) {
                            // The rows already built are kept even when writing the totals fails.
                            logger.ULog.AppLog.Error(e);
                        }
                    }
                }
            }
            catch (Exception e) {
                // Logged only; the caller sees no exception and gets whatever rows were built.
                logger.ULog.AppLog.Error(e);
            }
        }
    }
}
