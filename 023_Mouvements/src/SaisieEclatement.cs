/*
 * Edits how one transfer is split between depots and their stores for the model chosen in the
 * criteria list. The grid shows each depot row followed by its stores, with three columns per
 * size: stock, transfer and sales. Choosing a model calls LoadModele, which fills a new
 * WorkEnvironment on a background Traitment; when that finishes, Bind builds the size columns from
 * the size grid and fills the rows through GenererAffichage and AddData. A cell edit goes through
 * listeTransferts_ValideChampSaisie, which changes line quantities either for one size or by a
 * percentage for a whole store, then commits and redraws the rows it touched. Appliquer saves and
 * sends the transfer on a second Traitment, and closing the form rolls back uncommitted changes
 * and opens or refreshes the transfer lines window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mouvements
{
    /// <inheritdocs />
    internal partial class SaisieEclatement : TemplateRecord.BrowseForm
    {
        /// //////////////////////////////////////////////////////////////
        /// Représente un groupe de colonnes de taille appelé par un TabPage
        /// //////////////////////////////////////////////////////////////
        class TailleColumnElement
        {
            /// <summary>
            /// Internal size number shared by the three columns of one size. It is copied into each
            /// column Tag so that an edited cell can be traced back to its size.
            /// </summary>
            public string Tag;
            /// <summary>
            /// Slot 0 is stock, slot 1 is transfer and slot 2 is sales. AddData,
            /// UpdateDepotGraphicLine and ValideChampSaisie rely on this order when they compute
            /// column indexes as base, base + 1 and base + 2.
            /// </summary>
            public Listes.BColumnHeader[] Colonnes = new Listes.BColumnHeader[3];

            /// //////////////////////////////////////////////////////////////
            /// Constructeur par défaut
            /// //////////////////////////////////////////////////////////////
            public TailleColumnElement()
            {
                // Every column starts hidden, read-only and without a header.
                // GenerateColumnsGrilleDeTaille labels and shows only the ones whose size exists
                // in the loaded grid.
                for (int i = 0; i < Colonnes.Length; i++)
                {
                    Colonnes[i] = new Listes.BColumnHeader();
                    Colonnes[i].Text = "";
                    Colonnes[i].Width = 35;
                    Colonnes[i].FormatChamp = RepCommon.ColumnCasing.Majuscule;
                    // Input type 1 sends edits of these columns to the quantity branch of
                    // listeTransferts_ValideChampSaisie, and to the validator at that index of
                    // ControlSaisies.
                    Colonnes[i].TypeSaisie = 1;
                    Colonnes[i].ColonneEdit = false;
                    Colonnes[i].AutoTrie = false;
                    Colonnes[i].ReturnLigneCol = true;
                    Colonnes[i].Cacher();
                }
            }

            /// //////////////////////////////////////////////////////////////
            /// Permet de montrer/cacher les colonnes du spliter
            /// //////////////////////////////////////////////////////////////
            public void Display(bool bStock, bool bTransfert, bool bVente)
            {
                // Each flag shows or hides one slot. Used sizes get true, true and the sales
                // checkbox state; unused sizes get false for all three.
                if (bStock)
                    Colonnes[0].Montrer();
                else
                    Colonnes[0].Cacher();

                if (bTransfert)
                    Colonnes[1].Montrer();
                else
                    Colonnes[1].Cacher();

                if (bVente)
                    Colonnes[2].Montrer();
                else
                    Colonnes[2].Cacher();
            }
        }

        /// //////////////////////////////////////////////////////////////
        /// Structure pour stocker les éléments de taille à du magasin
        /// //////////////////////////////////////////////////////////////
        struct StrucTaille
        {
            /// <summary>
            /// One entry per size position, placed by Ordre. An empty Libelle marks a position that
            /// the loaded grid does not use.
            /// </summary>
            public string Libelle;
            public string No_Taille;
        }

        #region Attributs
        /// <summary>
        /// Number of designer columns (Magasin, Performance, Stock, Répartition) that come before
        /// the size groups. The size with Ordre n starts at 4 + (n - 1) * 3, so Ordre 3 uses
        /// columns 10, 11 and 12. This only holds because SaisieEclatement_Load appends the size
        /// columns after those four.
        /// </summary>
        const int _ColumnBase = 4;

        /// <summary>
        /// Percentage entered for each store, kept as an integer from 0 to 100; an entry of 0.25 is
        /// stored as 25. ForceReloadModele clears it, and AddData divides it by 100 again for
        /// display.
        /// </summary>
        Dictionary<InfosReaders.InfosMagasin, int> _Percents = new Dictionary<InfosReaders.InfosMagasin, int>();

        /// <summary>
        /// Transfer being edited, together with its stores, filter and optional record link. The
        /// constructor or SetBrowseContext must set it before BindWithManageTransfert reads it.
        /// </summary>
        EnteteTransfert.OverallWorkEnv _TransfertWork;
        /// <summary>
        /// Data for the model currently chosen. Each LoadModele replaces it before its background
        /// load finishes, so the grid is bound only once _loadWorkEnv_TraitmentComplete finds it
        /// sanitized.
        /// </summary>
        piu_Transferts.WorkEnvironment _WorkEnv;

        Browse.Browse _BrowseTraToRefresh;
        /// <summary>
        /// Transfer lines window that FormClosed refreshes and a failed save closes. When it is
        /// null, closing opens a new one if the transfer exists.
        /// </summary>
        LignesTransfert _WindowLignesTra;

        bool _bShowColVte = false;
        /// <summary>
        /// One element per size position, NombreMaxTaille of them, created on Load. Index i matches
        /// the size with Ordre i + 1.
        /// </summary>
        List<TailleColumnElement> _ColsTransfert = new List<TailleColumnElement>();
        /// <summary>
        /// Background load still running, if any. It is cancelled when another model is chosen, so
        /// only the latest load stays attached to the form.
        /// </summary>
        DesignProgress.Traitment _loadWorkEnv;
        /// <summary>
        /// Store number of the only depot GenererAffichage keeps. When it is empty, every visible
        /// depot is shown.
        /// </summary>
        string _FixedDepot = string.Empty;
        #endregion

        #region constructeurs Window
        /// //////////////////////////////////////////////////////////////
        /// Constructeur interne
        /// //////////////////////////////////////////////////////////////
        public SaisieEclatement()
        {
            InitializeComponent();

            // Users without the stock transfer right are limited to their own service's store, but
            // only when that store is a depot. Otherwise _FixedDepot stays empty.
            if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CanTransfStock))
            {
                //les magasins sont filtrés lors du chargement du worckEnv
                foreach (InfosReaders.InfosMagasin infos in LienSGBDM.SGBDM.Magasins.GetDepots())
                {
                    if (infos.NoMagasin == LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin)
                    {
                        //setting dépot fixe par défaut
                        _FixedDepot = LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin;
                        break;
                    }
                }
            }

            // The list builds its rows through GenererAffichage whenever it is regenerated.
            listeTransferts.ThreadStart = new Listes.ListeAvecBouton.ListDelegateOrder(GenererAffichage);
            // Entry validators for edited cells. Each column's TypeSaisie is used as an index into
            // this collection in listeTransferts_ValideChampSaisie.
            listeTransferts.ControlSaisies.Add(new AvTextBox.AvRControlNumerique());
            listeTransferts.ControlSaisies.Add(new AvTextBox.AvRControlP100());

            // The tab holding the grid and the sales checkbox stays disabled until Bind runs on a
            // sanitized model.
            Griser(true);
        }

        /// //////////////////////////////////////////////////////////////
        /// Constructeur
        /// //////////////////////////////////////////////////////////////
        public SaisieEclatement(EnteteTransfert.OverallWorkEnv transfertWork, Browse.Browse browseTraToRefresh)
            : this()
        {
            // Opening directly keeps the transfer and the browse, which are later handed to the
            // lines window, then sets the title from the transfer type.
            _TransfertWork = transfertWork;
            _BrowseTraToRefresh = browseTraToRefresh;

            BindWithManageTransfert();
        }
        #endregion

        #region override

        /// //////////////////////////////////////////////////////////////
        /// A la SaisieEclatement Window
        /// </summary>
        private void SaisieEclatement_Load(object sender, EventArgs e)
        {
            //init des tailles de colonnes selon le paramétrage du logiciel
            _ColsTransfert = new List<TailleColumnElement>();
            // The number of size slots comes from the user's settings when the form loads. Later
            // loops over NombreMaxTaille assume this value is unchanged, because they index
            // _ColsTransfert with it.
            for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
            {
                _ColsTransfert.Add(new TailleColumnElement());
            }

            foreach (TailleColumnElement ColTra in _ColsTransfert)
            {
                // Three columns per slot are appended after the four designer columns, which is
                // the layout the _ColumnBase arithmetic expects.
                listeTransferts.Columns.AddRange(ColTra.Colonnes);
            }
        }

        /// <summary>
        /// Data is an object array with one of two layouts. The first is a record link, a
        /// ManageTransfert and a filter component; the second is an existing OverallWorkEnv and the
        /// calling LignesTransfert window.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            object[] DatasBrowse = (object[])Data;
            if (DatasBrowse[0] is TelleLio.Lieur.LieurFiche)
            {
                // A new work environment is built over all stores for the given transfer. It then
                // receives the filter and the record link, which is used after a successful save.
                _TransfertWork = new EnteteTransfert.OverallWorkEnv(LienSGBDM.SGBDM.Magasins, (piu_Transferts.ManageTransfert)DatasBrowse[1]);
                _TransfertWork.FilterComponent = (ExtractionWindow.FrontEndFilterComponent)DatasBrowse[2];
                _TransfertWork.LieurFiche = (TelleLio.Lieur.LieurFiche)DatasBrowse[0];
            }
            else
            {
                // Reuses the caller's work environment and keeps its lines window, so that closing
                // refreshes that window instead of opening another one.
                _TransfertWork = (EnteteTransfert.OverallWorkEnv)DatasBrowse[0];
                _WindowLignesTra = (LignesTransfert)DatasBrowse[1];
            }

            BindWithManageTransfert();
        }

        private void BindWithManageTransfert()
        {
            // Passes the filter to the criteria list when one is set.
            if (_TransfertWork.FilterComponent != null)
                avListeRecherCriteres1.SetFilterComponent(_TransfertWork.FilterComponent);

            // The title follows the transfer type. Any other type keeps the designer title.
            switch (_TransfertWork.Transfert.TypeTransfert)
            {
                case RepCommon.OpTra.Demande:
                    Text = LoadResources.LoadPack.Translate("Eclatement dépot : demande de transfert");
                    break;
                case RepCommon.OpTra.Direct:
                    Text = LoadResources.LoadPack.Translate("Eclatement dépot : transfert direct");
                    break;
                case RepCommon.OpTra.InCdes:
                    Text = LoadResources.LoadPack.Translate("Eclatement dépot : commande interne");
                    break;
            }
        }
        #endregion


        #region filtre de chargement

        /// //////////////////////////////////////////////////////////////
        /// Access ouverture modele
        /// </summary>
        private void avListeRecherCriteres1_EvNewSelectModele(object sender, System.EventArgs e)
        {
            // Choosing a model reloads everything for it.
            LoadModele();
        }

        /// //////////////////////////////////////////////////////////////
        /// Bouton Recharger pour quitter modèle ouvert
        /// </summary>
        private void LoadModele()
        {
            // Uncommitted changes are discarded before the data is replaced.
            _TransfertWork.Transfert.Rollback();
            // A load still running for an earlier model is cancelled and dropped.
            if (_loadWorkEnv != null)
            {
                _loadWorkEnv.BeginCancel();
                _loadWorkEnv = null;
            }

            // Built over the same stores and transfer, then filled later on the background task.
            var nextWorkEnv = new piu_Transferts.WorkEnvironment(_TransfertWork.Magasins, _TransfertWork.Transfert);

            //le chargement du workenv se fait après
            _WorkEnv = nextWorkEnv;
            // An empty choice clears the grid and returns without starting a task, leaving
            // _WorkEnv unfilled.
            string noCritmod = avListeRecherCriteres1.Choix;
            if (noCritmod == "")
            {
                listeTransferts.Items.Clear();
                return;
            }

            _loadWorkEnv = new DesignProgress.Traitment();
            // The delegate captures nextWorkEnv and noCritmod, so setup fills this instance even
            // if a later LoadModele replaces _WorkEnv in the meantime.
            _loadWorkEnv.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                nextWorkEnv.SetupForNoCritmod(Source, LienSGBDM.SGBDM.ListeConnexions, noCritmod);
            };
            _loadWorkEnv.TraitmentComplete += _loadWorkEnv_TraitmentComplete;

            // Runs with the containing form as owner. When it finishes, control goes to
            // _loadWorkEnv_TraitmentComplete.
            _loadWorkEnv.BeginExecute(FindForm());
        }
        #endregion

        #region Methodes enclenche Travail, genere Grille
        /// //////////////////////////////////////////////////////////////
        /// Grise le tabControl
        /// </summary>
        /// <param name="enable"></param>
        public void Griser(bool enable)
        {
            // Passing true disables the tab control; passing false enables it.
            vTabControlListeEclatement.Enabled = !enable;
        }

        private void Bind()
        {
            // A model without any depot raises error 150995004 before any layout change.
            if (!_WorkEnv.IsThereDepot())
            {
                throw new logger.UEG_Exception(150995004);
            }

            // Layout is suspended while columns and rows are rebuilt, and finally resumes it even
            // when generation throws.
            SuspendLayout();
            try
            {
                // An environment that is not sanitized leaves the grid untouched.
                if (_WorkEnv.IsSanitized)
                {
                    Griser(false);
                    GenerateColumnsGrilleDeTaille(_WorkEnv.Grille_Taille);
                    // Rows are generated synchronously here, then editing starts on the first
                    // cell.
                    listeTransferts.GeneListeNonThread();
                    listeTransferts.EditPremiereCase();
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// //////////////////////////////////////////////////////////////
        /// Insère les libellés de taille dans la grille d'éclatement
        /// </summary>
        /// <param name="Grille"></param>
        private void GenerateColumnsGrilleDeTaille(GestionBase.ClassWrite.TGrille_Taille Grille)
        {
            // Rows are cleared first, because their cells are addressed by column index and the
            // columns are about to change.
            listeTransferts.BeginUpdate();
            listeTransferts.Items.Clear();
            if (Grille != null && Grille.LibTailles != null)
            {
                // Labels are placed at Ordre - 1, so an Ordre outside 1 to _ColsTransfert.Count
                // throws. Slots without a size keep empty strings.
                StrucTaille[] structAff = new StrucTaille[_ColsTransfert.Count];
                for (int i = 0; i < structAff.Length; i++)
                {
                    structAff[i].Libelle = "";
                    structAff[i].No_Taille = "";
                }

                for (int i = 0; i < Grille.LibTailles.Count; i++)
                {
                    // For example, a size with Ordre 2 labelled "m" fills structAff[1] with "M"
                    // and its internal number, and later gets columns 7, 8 and 9.
                    structAff[Grille.LibTailles[i].Ordre - 1].Libelle = Grille.LibTailles[i].Libelle.ToUpper();
                    structAff[Grille.LibTailles[i].Ordre - 1].No_Taille = Grille.LibTailles[i].No_Interne;
                }

                for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
                {
                    if (structAff[i].Libelle.Length > 0)
                    {
                        _ColsTransfert[i].Tag = structAff[i].No_Taille;
                        // Lieur i + 1 groups the three columns of one size under the shared upper
                        // title set just below.
                        _ColsTransfert[i].Colonnes[0].Lieur = i + 1;
                        _ColsTransfert[i].Colonnes[1].Lieur = i + 1;
                        _ColsTransfert[i].Colonnes[2].Lieur = i + 1;

                        _ColsTransfert[i].Colonnes[0].TitreSuperieur = structAff[i].Libelle;
                        _ColsTransfert[i].Colonnes[1].TitreSuperieur = structAff[i].Libelle;
                        _ColsTransfert[i].Colonnes[2].TitreSuperieur = structAff[i].Libelle;

                        _ColsTransfert[i].Colonnes[0].SAlign = ContentAlignment.MiddleCenter;
                        _ColsTransfert[i].Colonnes[1].SAlign = ContentAlignment.MiddleCenter;
                        _ColsTransfert[i].Colonnes[2].SAlign = ContentAlignment.MiddleCenter;

                        _ColsTransfert[i].Colonnes[0].Text = LoadResources.LoadPack.Translate("Stock");
                        _ColsTransfert[i].Colonnes[1].Text = LoadResources.LoadPack.Translate("Transfert");
                        _ColsTransfert[i].Colonnes[2].Text = LoadResources.LoadPack.Translate("Vente");

                        // The column Tag carries the size number that ValideChampSaisie reads to
                        // find the depot article.
                        _ColsTransfert[i].Colonnes[0].Tag = _ColsTransfert[i].Tag;
                        _ColsTransfert[i].Colonnes[1].Tag = _ColsTransfert[i].Tag;
                        _ColsTransfert[i].Colonnes[2].Tag = _ColsTransfert[i].Tag;

                        // Only the transfer column of a used size can be edited. Stock and sales
                        // stay read-only.
                        _ColsTransfert[i].Colonnes[1].ColonneEdit = true;

                        // Stock and transfer are always shown for a used size, while sales follows
                        // the checkbox.
                        _ColsTransfert[i].Display(true, true, _bShowColVte);
                    }
                    else
                    {
                        _ColsTransfert[i].Display(false, false, false);
                    }
                }
            }
            else
            {
                // Without a size grid, every size column is hidden and its header is blanked.
                for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
                {
                    _ColsTransfert[i].Display(false, false, false);
                    _ColsTransfert[i].Colonnes[0].Text = "";
                    _ColsTransfert[i].Colonnes[1].Text = "";
                    _ColsTransfert[i].Colonnes[2].Text = "";
                }
            }
            listeTransferts.EndUpdate();
        }

        private void listeTransfert_ApresRestaureColonnes(object sender, System.EventArgs e)
        {
            // After the list restores its columns, editing restarts on the first cell.
            listeTransferts.EditPremiereCase();
        }
        #endregion

        #region Thread méthode génération de la liste UI
        /// //////////////////////////////////////////////////////////////
        /// remplissage de la grille
        /// </summary>
        /// <param name="IndexDeSelection"></param>
        /// <param name="ItemsTrie"></param>
        private void GenererAffichage(ref Listes.BListViewItem IndexDeSelection, Listes.BListViewItemCollection ItemsTrie)
        {
            // Maps each depot to its stores. The loop below uses this map to emit a depot row
            // followed by its store rows.
            Dictionary<InfosReaders.InfosMagasin, List<InfosReaders.InfosMagasin>> mags = new Dictionary<InfosReaders.InfosMagasin, List<InfosReaders.InfosMagasin>>();
            foreach (InfosReaders.InfosMagasin magasin in _WorkEnv.Magasins)
            {
                // A store is skipped unless it is visible for both TraC and TraD.
                if (magasin.IsVisibleByTraC == false || magasin.IsVisibleByTraD == false)
                    continue;

                if (magasin.IsDepot)
                {
                    // With a fixed depot, every other depot is left out, and so are its stores.
                    if (_FixedDepot != string.Empty && _FixedDepot != magasin.NoMagasin)
                        continue;

                    if (!mags.ContainsKey(magasin))
                    {
                        mags.Add(magasin, new List<InfosReaders.InfosMagasin>());
                    }
                }
                else
                {
                    // A store is attached only when its depot is already a key, meaning the depot
                    // came earlier in _WorkEnv.Magasins and passed the filters.
                    if (magasin.Depot != null && mags.ContainsKey(magasin.Depot))
                    {
                        mags[magasin.Depot].Add(magasin);
                    }
                }
            }

            foreach (KeyValuePair<InfosReaders.InfosMagasin, List<InfosReaders.InfosMagasin>> kvp in mags)
            {
                //Magasin emetteur
                Listes.BListViewItem ligne = new Listes.BListViewItem(this.listeTransferts.Columns.Count);
                //mettre en gras
                for (int i = 0; i < listeTransferts.Columns.Count; i++)
                {
                    // Style code 3 is set on every cell of the depot row.
                    ligne.data[i].Apparence = 3;
                }

                AddData(kvp.Key, ligne);
                ItemsTrie.Add(ligne);

                //Les autres magasins
                foreach (InfosReaders.InfosMagasin autreMags in kvp.Value)
                {
                    Listes.BListViewItem ligne2 = new Listes.BListViewItem(this.listeTransferts.Columns.Count);
                    AddData(autreMags, ligne2);
                    ItemsTrie.Add(ligne2);
                }
            }
        }

        /// //////////////////////////////////////////////////////////////
        /// Ajout des datas
        /// </summary>
        /// <param name="mag"></param>
        /// <param name="ligne"></param>
        private void AddData(InfosReaders.InfosMagasin mag, Listes.BListViewItem ligne)
        {
            ligne.data[0].Tag = mag;
            ligne.data[0].donnee = mag.ToString(Parametre.CurrentUser.Params);

            for (int i = 0; i < _ColsTransfert.Count; i++)
            {
                // Size slot i starts at _ColumnBase + i * 3, so slot 1 uses columns 7, 8 and 9.
                int baseIndex = _ColumnBase + i * 3;
                //changer couleur cellule
                if (_ColsTransfert[i].Colonnes[2].IsCacher())
                {
                    // When sales are hidden, the transfer cell (baseIndex + 1) gets the style;
                    // otherwise the sales cell (baseIndex + 2) does. Depots get code 4 and stores
                    // code 2, and column 3 gets 5 for depots and 6 for stores.
                    if (mag.IsDepot)
                    {
                        //stock
                        ligne.data[baseIndex + 1].Apparence = 4;
                        ligne.data[3].Apparence = 5;
                    }
                    else
                    {
                        //transfert
                        ligne.data[baseIndex + 1].Apparence = 2;
                        ligne.data[3].Apparence = 6;
                    }
                }
                else
                {
                    if (mag.IsDepot)
                    {
                        //vente
                        ligne.data[baseIndex + 2].Apparence = 4;
                        ligne.data[3].Apparence = 5;
                    }
                    else
                    {
                        //transfert
                        ligne.data[baseIndex + 2].Apparence = 2;
                        ligne.data[3].Apparence = 6;
                    }
                }
            }

            // Stock and sales totals across all sizes feed the Performance and Stock columns at
            // the end.
            decimal qteStock = 0;
            decimal qteTotalVendu = 0;

            //affichage pourcentage pour magasins uniquement
            if (!mag.IsDepot)
            {
                // Only stores with a recorded percentage show one; a stored 25 displays as 0.25.
                if (_Percents.ContainsKey(mag))
                {
                    ligne.data[3].donnee = _Percents[mag] / 100D;
                }
            }

            //on recupère les articles de ce magasin
            foreach (piu_Transferts.InfosArticle article in _WorkEnv.GetArticlesForMagasin(mag.NoMagasin))
            {
                // The column for each article comes from its size Ordre, not from the slot loop
                // above.
                int baseIndex = _ColumnBase + (article.Taille.Ordre - 1) * 3;
                int col_qteStock = baseIndex + 0;
                int col_qteTransfert = baseIndex + 1;
                int col_qteVente = baseIndex + 2;

                // Stock is shown as it will be once the pending transfer is applied.
                int stockafter = _WorkEnv.ManageTransfert.GetQteEnStockApresTransfert(article);
                ligne.data[col_qteStock].donnee = stockafter;

                // Depot rows show the quantity they send out. Store rows show the quantity they
                // receive from their own depot.
                if (mag.IsDepot)
                {
                    //Depot
                    ligne.data[col_qteTransfert].donnee = _TransfertWork.Transfert.GetQteATransferer(mag, article.Critmod, article.Taille, false);
                }
                else
                {
                    //recupère total distribué pour ce magasin
                    ligne.data[col_qteTransfert].donnee = _TransfertWork.Transfert.GetQteARecevoir(mag.Depot, mag, article.Critmod, article.Taille, false);
                }

                ligne.data[col_qteVente].donnee = article.QteVendue;

                //les colonnes de saisie de transfert, l'objet lignetransfert est caché directement dans la colonne
                ligne.data[col_qteTransfert].Tag = article;

                // Totals for this row, summed over every article of the store.
                qteTotalVendu += article.QteVendue;
                qteStock += stockafter;
            }

            //colonne calculé
            if (qteStock > 0)
            {
                // Performance is sales divided by stock after transfer, left unset when stock is
                // zero. For example, 6 sold over 12 in stock gives 0.5.
                ligne.data[1].donnee = qteTotalVendu / qteStock;
            }

            ligne.data[2].donnee = qteStock;
        }
        #endregion

        #region Evenements UI
        private void vButtonReinit_Click(object sender, System.EventArgs e)
        {
            ForceReloadModele();
        }

        /// <summary>
        /// Clears the percentages, reloads the model, then resets line quantities. The reset runs
        /// after LoadModele has already rolled back and started the new background load.
        /// </summary>
        private void ForceReloadModele()
        {
            _Percents.Clear();

            LoadModele();

            _TransfertWork.Transfert.AnnulerQuantitesLigne();
        }

        /// //////////////////////////////////////////////////////////////
        /// Montrer les colonnes vendus du spliTer
        /// </summary>
        private void vCheckBoxShowVte_CheckedChanged(object sender, System.EventArgs e)
        {
            // The flag is stored first, because Bind reads _bShowColVte when it rebuilds the
            // columns and rows.
            _bShowColVte = vCheckBoxShowVte.Checked;

            Bind();
        }

        /// //////////////////////////////////////////////////////////////
        /// Evenement déclenché lors du changement d'une case dans la grille
        /// </summary>
        private void listeTransferts_ValideChampSaisie(object sender, Listes.EventArgsEdit e)
        {
            // The edited column's input type picks both the validator and the branch below. An
            // entry the validator rejects ends the handler at once.
            Listes.BColumnHeader header = listeTransferts.Columns[e.Colonne];
            Listes.ControlSaisie CastSaisie = listeTransferts.ControlSaisies[header.TypeSaisie];
            if (!CastSaisie.OnValidating())
            {
                return;
            }

            // The row's store is the sending side of the line, and its depot is the receiving side
            // passed to CreerNouvelleLigne.
            InfosReaders.InfosMagasin magEmetteur = (InfosReaders.InfosMagasin)listeTransferts.Items[e.Ligne].data[0].Tag;
            InfosReaders.InfosMagasin magRecepteur = magEmetteur.Depot;

            //retrouver la linemanageTransfert pour ce magasin
            piu_Transferts.ManageTransfertLigne line = _TransfertWork.Transfert.CreerNouvelleLigne(magRecepteur, magEmetteur, _WorkEnv.CritMod);

            //regarder le type de colonne
            int newVal = 0;
            int OldVal = 0;
            switch (header.TypeSaisie)
            {
                case 1: //Quantité
                    // Quantity branch, reached from a size transfer column. The column Tag gives
                    // the size, and the cell Tag gives the store article.
                    newVal = Convert.ToInt32(listeTransferts.ControlSaisies[1].Donnee);

                    //tag no taille
                    string noTaille = (string)listeTransferts.Columns[e.Colonne].Tag;

                    piu_Transferts.InfosArticle articleDepot = _WorkEnv.GetArticleForMagasinAndTaille(magRecepteur.NoMagasin, noTaille);
                    //creer ou rechercher l'article modifié dans workEnv du magasin
                    piu_Transferts.InfosArticle articleMagasin = _WorkEnv.AssumeExistsArticleR(
                        (piu_Transferts.InfosArticle)listeTransferts.Items[e.Ligne].data[e.Colonne].Tag,
                        articleDepot,
                        magEmetteur); //modèle

                    // If the depot or store article is missing, a nonzero entry reports error
                    // 150995008 and a zero entry is ignored. Both return before the criteria list
                    // is marked modified.
                    if (articleDepot == null || articleMagasin == null)
                    {
                        //si nouveau n'est pas à 0, il y a un pb, sinon series ascii
                        if (newVal != 0)
                        {
                            e.NoError = 150995008;
                        }
                        return;
                    }

                    OldVal = _TransfertWork.Transfert.GetQteATransferer(articleMagasin, magEmetteur);

                    // The edit is ignored when the value is unchanged, or when zero or a negative
                    // value is entered over an empty quantity (old 0, new -2).
                    if (OldVal == newVal || (OldVal == 0 && newVal <= 0))
                    {
                        //value is not change
                        return;
                    }
                    else if (line.ModifierQteATransferer(articleDepot, articleMagasin, newVal))
                    {
                        // On success the change is committed and the depot row is redrawn, because
                        // its outgoing quantity has changed. A change the line refuses reports
                        // error 150995007.
                        _TransfertWork.Transfert.Commit();
                        _EngOk = true;

                        //redessiner ligne repo dépot
                        UpdateDepotGraphicLine(magRecepteur);
                    }
                    else
                    {
                        e.NoError = 150995007;
                    }

                    break;
                case 2: //Pourcentage

                    // The entry is converted to hundredths. Convert.ToInt32 on a decimal rounds
                    // halves to even, so 0.245 gives 24 and 0.255 gives 26.
                    newVal = Convert.ToInt32(Convert.ToDecimal(listeTransferts.ControlSaisies[2].Donnee) * 100);
                    if (_Percents.ContainsKey(magEmetteur))
                    {
                        OldVal = _Percents[magEmetteur];
                    }
                    else
                    {
                        // The first percentage entered for a store starts from 0.
                        _Percents.Add(magEmetteur, 0);
                    }

                    // A negative entry over 0 is ignored. A negative entry over a nonzero
                    // percentage reaches the range check below.
                    if (OldVal == newVal || (OldVal == 0 && newVal < 0))
                    {
                        //value is not change
                        return;
                    }
                    else if (newVal > 100 || newVal < 0)
                    {
                        // For a value above 100 or below 0, the editor and the cell go back to the
                        // stored percentage and the edit is marked invalid.
                        listeTransferts.ControlSaisies[2].Donnee = _Percents[magEmetteur] / 100D;
                        listeTransferts.Items[e.Ligne].data[e.Colonne].donnee = _Percents[magEmetteur] / 100D;
                        e.Valide = false;
                    }
                    else
                    {
                        List<piu_Transferts.InfosArticle> listeDepot = _WorkEnv.GetArticlesForMagasin(magRecepteur.NoMagasin);
                        List<piu_Transferts.InfosArticle> listeMagasin = _WorkEnv.GetArticlesForMagasin(magEmetteur.NoMagasin);

                        // Splits depot quantities to the store by the percentage. If this fails,
                        // the stored percentage and the quantities stay as they were.
                        if (line.ModifierQteATransfererParRepartition(listeDepot, listeMagasin, newVal, _WorkEnv, magEmetteur))
                        {
                            _Percents[magEmetteur] = newVal;

                            // Commits through _WorkEnv.ManageTransfert, then redraws the store row
                            // and its depot row.
                            _WorkEnv.ManageTransfert.Commit();
                            _EngOk = true;

                            //update affichages
                            UpdateApresRepartition(magEmetteur, e.Ligne);
                        }
                    }
                    break;
            }

            //force AvListRecherCritere à true
            if (e.Valide && !avListeRecherCriteres1.HasBeenAModification)
            {
                // Only a valid edit marks the criteria list as modified; the early returns above
                // skip this step.
                avListeRecherCriteres1.HasBeenAModification = true;
            }
        }

        /// //////////////////////////////////////////////////////////////
        /// Update les lignes graphiques de quantité à transferer pour le dépot chargé
        /// </summary>
        private void UpdateDepotGraphicLine(InfosReaders.InfosMagasin depot)
        {
            int indexMagasin = 0;
            // Looks for the depot's row by comparing each row's Tag with depot.
            for (int i = 0; i < listeTransferts.Items.Count; i++)
            {
                if ((InfosReaders.InfosMagasin)listeTransferts.Items[i].data[0].Tag == depot)
                {
                    indexMagasin = i;
                    break;
                }
            }

            //On recupère quantité à transferer pour le dépot
            foreach (piu_Transferts.InfosArticle article in _WorkEnv.GetArticlesForMagasin(depot.NoMagasin))
            {
                // Each depot article refreshes only the transfer column of its own size.
                int col_base = _ColumnBase + (article.Taille.Ordre - 1) * 3;
                int col_qteTransfert = col_base + 1;
                //Depot
                listeTransferts.Items[indexMagasin].data[col_qteTransfert].donnee = _TransfertWork.Transfert.GetQteATransferer(depot, article.Critmod, article.Taille, false);
            }

            //reTracer
            listeTransferts.Invalidate();
        }

        /// //////////////////////////////////////////////////////////////
        /// Update les lignes graphiques des magasins après la repartition
        /// </summary>
        private void UpdateApresRepartition(InfosReaders.InfosMagasin magasin, int index_ligne)
        {
            //On recupère quantité transferé pour le magasin
            foreach (piu_Transferts.InfosArticle article in _WorkEnv.GetArticlesForMagasin(magasin.NoMagasin))
            {
                int col_base = _ColumnBase + (article.Taille.Ordre - 1) * 3;
                int col_qteTransfert = col_base + 1;
                // The store row shows what it now receives from its depot for each size.
                listeTransferts.Items[index_ligne].data[col_qteTransfert].donnee = _TransfertWork.Transfert.GetQteARecevoir(magasin.Depot, magasin, article.Critmod, article.Taille, false);
            }

            // The depot row changes as well, because its outgoing total includes this store's
            // share.
            UpdateDepotGraphicLine(magasin.Depot);
        }

        /// //////////////////////////////////////////////////////////////
        /// pour empecher l'édition du dépot
        /// </summary>
        private void listeTransfert_CanEditLine(object sender, Listes.EventArgsEdit e)
        {
            // Depot rows cannot be edited; their quantities are driven from their stores' rows.
            if (((InfosReaders.InfosMagasin)listeTransferts.Items[e.Ligne].data[0].Tag).IsDepot)
            {
                e.Valide = false;
            }
        }

        private bool CheckData()
        {
            // True only when the transfer holds at least one quantity to transfer.
            bool OkToUpdate = false;

            //check des quantités à transferer
            if (_TransfertWork.Transfert.DoIHaveQteToTransfert())
            {
                OkToUpdate = true;
            }
            return OkToUpdate;
        }

        /// //////////////////////////////////////////////////////////////
        /// Clic sur le bouton Appliquer
        /// </summary>
        private void vButtonAppliquer_Click(object sender, EventArgs e)
        {
            // Any cell edit in progress is cancelled before the check and the save.
            listeTransferts.AnnuleSaisie();
            if (CheckData())
            {
                // The save runs on a background Traitment. If there is nothing to transfer,
                // nothing happens.
                DesignProgress.Traitment updateBigVSmall = new DesignProgress.Traitment();
                updateBigVSmall.TraitmentProc += updateBigVSmall_TraitmentProc;
                updateBigVSmall.TraitmentComplete += updateBigVSmall_TraitmentComplete;
                updateBigVSmall.BeginExecute(this);
            }
        }

        /// //////////////////////////////////////////////////////////////
        /// Clic sur le bouton Fermer
        /// </summary>
        private void vButtonFermer_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SaisieEclatement_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Uncommitted changes are rolled back before the lines window is shown.
            _TransfertWork.Transfert.Rollback();

            //on ouvre la fenetre de la liste ligne transfert s'il y a lieu
            if (_TransfertWork.Transfert.Exists)
            {
                //existe donc créer ou réactiver
                if (_WindowLignesTra == null)
                {
                    // When no lines window was given, a new one is opened, owned by this form's
                    // owner.
                    _WindowLignesTra = new LignesTransfert(_TransfertWork, _BrowseTraToRefresh);
                    _WindowLignesTra.ShowOwned(Owner);
                }
                else
                {
                    //recalculer la fenetre
                    _WindowLignesTra.RefreshBrowse();
                }
            }
        }
        #endregion

        #region Traitment


        private void _loadWorkEnv_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // Binds only when the load ended without error and the environment is sanitized.
            // Otherwise the grid keeps its previous state.
            if (Error == null && _WorkEnv != null && _WorkEnv.IsSanitized)
            {
                Bind();
            }
        }

        private void updateBigVSmall_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // Without at least the message and the closing flag, nothing is done.
            object[] ReturnDatas = (object[])Source.ContextReturnData;
            if (ReturnDatas == null || ReturnDatas.Length < 2)
                return;

            RepClient.RepMessage r = (RepClient.RepMessage)ReturnDatas[0];
            // The closing flag is true after the replicator refused the save. After a successful
            // send, it tells whether reloading the transfer failed.
            bool Fermeture = (bool)ReturnDatas[1];

            if (Error == null) //on ne doit pas tomber sur l'exception alors ...
            {
                // Reads the "logapplicatif" entry from the XML in StrErr and tags it with the
                // transfer log level. It is then handed to ControlErreurOnlyOnError.
                RepGestionBase.Replication.NoReturn LogReturn = TemplateObjet.SerializableXml<RepGestionBase.Replication.NoReturns>.LoadFromXML(r.StrErr).ReturnNoReturn("logapplicatif");
                LogReturn.Tag = _TransfertWork.Transfert.LogWriter.NiveauErreur;
                LogApplicatif.ListeLog ll = new LogApplicatif.ListeLog();
                ll.ControlErreurOnlyOnError(Convert.ToString(LogReturn.No_Interne), (RepGestionBase.Utilitaire.Typeligne)LogReturn.Tag, this, false);

                //au cas où recharger et forcer
                ForceReloadModele();


                // After the model is reloaded, the criteria list is marked unmodified and focused,
                // and a linked record is allowed to close the transfer.
                avListeRecherCriteres1.HasBeenAModification = false;
                avListeRecherCriteres1.Focus();

                if (_TransfertWork.LieurFiche != null)
                {
                    _TransfertWork.LieurFiche.AllowCloturerTransfert();
                }
            }
            else if (Fermeture)
            {
                // When the save failed and closing is requested, this form closes along with any
                // lines window.
                Close();

                //fermer fenetre lignes transferts
                if (_WindowLignesTra != null)
                {
                    _WindowLignesTra.Close();
                }
            }
        }

        private void updateBigVSmall_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            bool LoadTransfertFailed = false;

            // Writes the transfer, and the result of that write is what gets sent to the
            // replicator.
            var fkEnt = _TransfertWork.Transfert.Enregistrer(Source, LienSGBDM.SGBDM.ListeConnexions);

            //interpréter le retour mais avant tout, il vaut mieux reprendre le numero lignentra par le suite, car le transfert serveur peut remonter quelques modifs sur les lignes
            RepClient.RepMessage r = LienSGBDM.SGBDM.SendToReplicateur(Source, fkEnt);

            // On success, changes are committed and the transfer is reloaded by the "enttra"
            // number found in StrErr.
            if (r.AnswerCode == RepClient.RepAnswerStatus.Succeed)
            {
                _TransfertWork.Transfert.Commit();
                //forcer emi
                _EngOk = true;

                try
                {
                    _TransfertWork.Transfert.ChargerTransfert(Source, LienSGBDM.SGBDM.ListeConnexions, TemplateObjet.SerializableXml<RepGestionBase.Replication.NoReturns>.LoadFromXML(r.StrErr).ReturnNo_Interne("enttra"));
                }
                catch (Exception ex)
                {
                    LoadTransfertFailed = true;
                    // A reload failure is rethrown, wrapped in a translated message.
                    throw new Exception(LoadResources.LoadPack.Translate("Erreur au rechargement du transfert."), ex);
                }

                // Return data holds the message and whether the reload failed, and is read by
                // updateBigVSmall_TraitmentComplete.
                Source.ContextReturnData = new object[] { r, LoadTransfertFailed };
            }
            else
            {
                // The failure path asks for closing, then throws a RepException built from the
                // message.
                Source.ContextReturnData = new object[] { r, true };
                throw new RepGestionBase.RepException(r);
            }
        }
        #endregion
    }
}
