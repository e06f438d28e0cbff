/*
 * Builds the order and receipt line-entry control in code. InitializeComponent runs first, and in
 * design mode nothing else follows. Otherwise the constructor gives the quantity, price and info
 * grids their builder methods and context menus, adds one size column per configured maximum to
 * the quantity and info grids, and puts the level and season grid buttons and lookup editors into
 * their columns. It ends with one property panel per enabled property slot. Most menu items only
 * flip shared boolean fields, and the display toggles also rebuild the quantity grid.
 */
using System;
using LanveTo.Saison;
using LanveTo.GrilleNiveau;
using SqlPhotosCollection;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using VegaControl;

using AvTextBox;
using RepCommon;
using RepGestionBase;
using LoadResources;
using AvForm;

using Listes;
using norteRo.Metier.Mouvement;
using Browse;

using TemplateRecord;

using RepClient;
using RepMetier;


using logger;



using System.Data;


using RepGestionSQL;


namespace Mouvements
{
    internal partial class SaisieCdeRec : RecordMetier
    {
        string _DefSeasonName       = "";
        /// <summary>
        /// Size columns of the quantity grid; the parameterless constructor replaces this list and
        /// fills it with one editable column per configured maximum size.
        /// </summary>
        List<BColumnHeader> _ListeTailleQte = new List<BColumnHeader>();

        string _FilterNoMag     = "";
        string _Filter_mag_from_modif  = "";
        string _Filter_crit_from_modif = "";

        bool _Refrech = true;
        /// <summary>
        /// The quantity grids menu item reads Modele from this object to filter the quantity grid
        /// editor by the model's size grid.
        /// </summary>
        InfoSaisieCdeRec _InfoSaisieCdeRec = new InfoSaisieCdeRec();
        string _LigMulti    = "";

        string _Marque = "";

        SaisieLignes.InfoRenta _InfoEnt = new SaisieLignes.InfoRenta();

        /// <summary>
        /// Holds one property control per enabled property slot, added in slot order by the loop at
        /// the end of the parameterless constructor.
        /// </summary>
        List<TelleLio.Proprieter> listProprieter = new List<TelleLio.Proprieter>();

        #region Constructeur #############################################################################################################################
        /// <summary>
        /// Saisie ouverte depuis un en-tête (EnteteCommande, EnteteReception) : les données du bon, sans
        /// fenêtre de lignes appelante.
        /// </summary>
        public SaisieCdeRec(DatasCdeRec Datas)
            : this()
        {
            // Because of the this() chain, the grids, menus and columns already exist when the
            // context is set; the context array carries the data object, then three empty strings
            // and a null.
            SetBrowseContext(new object[] { Datas, "", "", "", null });
        }

        public SaisieCdeRec()
        {
            // Designer controls must exist before anything below, since every later step reads or
            // extends them.
            InitializeComponent();

            // In the designer the control gets only its designer layout: no handlers, menu items,
            // size columns or property panels.
            if (DesignMode)
                return;

            AvantSauvegardXml += SaisieCdeRec_AvantSauvegardXml;

            // Each grid is given the method it runs to build its content; the methods are only
            // referenced here, not called.
            browseQte.ThreadStart   = _ConstructionBrowseQte;
            browsePrix.ThreadStart  = _ConstructionBrowsePrix;
            browseInfos.ThreadStart = _ConstructionBrowseInfos;

            // The four date fields start hidden; nothing in this constructor shows them again.
            bDateLiv1.IsCacher();
            bDateLiv2.IsCacher();
            bDateVte1.IsCacher();
            bDateVte2.IsCacher();

            // The rounding mode comes from the current user's local settings, read once at
            // construction.
            controlArrondi1.Arrondi = Parametre.CurrentUser.Params.LocalComportement.Arrondi;

            // Each level column gets the alias n1 to n4, which its ChampSQL below uses, so an
            // alias and its SQL field must be changed together.
            AutoFormat.ForceFormat(bColLibCrit, FormatHeaderType.NUMBER, "");
            AutoFormat.ForceFormat(bNiveau1, FormatHeaderType.Niveau1, "n1");
            AutoFormat.ForceFormat(bNiveau2, FormatHeaderType.Niveau2, "n2");
            AutoFormat.ForceFormat(bNiveau3, FormatHeaderType.Niveau3, "n3");
            AutoFormat.ForceFormat(bNiveau4, FormatHeaderType.Niveau4, "n4");

            bNiveau1.ChampSQL = "n1.libelle, n1.no_niveau1";
            bNiveau2.ChampSQL = "n2.libelle, n2.no_niveau1";
            bNiveau3.ChampSQL = "n3.libelle, n3.no_niveau1";
            bNiveau4.ChampSQL = "n4.libelle, n4.no_niveau1";

            // The four level columns and the season column share _TransformNiveau for display and
            // are all forced to upper case.
            bNiveau1.procStyle          = _TransformNiveau;
            bNiveau2.procStyle          = _TransformNiveau;
            bNiveau3.procStyle          = _TransformNiveau;
            bNiveau4.procStyle          = _TransformNiveau;

            bSaison.procStyle           = _TransformNiveau;
            bNiveau1.FormatChamp        = ColumnCasing.Upper;
            bNiveau2.FormatChamp        = ColumnCasing.Upper;
            bNiveau3.FormatChamp        = ColumnCasing.Upper;
            bNiveau4.FormatChamp        = ColumnCasing.Upper;
            bSaison.FormatChamp         = ColumnCasing.Upper;

            _Spe1   = new VMenuItem("-");
            _Spe2   = new VMenuItem("-");

            // Add(index, item) inserts at that index and pushes later items down. Traced through
            // the inserts at 0, 1, 1, 2, 3, 4, 5 and 6, the quantity grid menu ends up as:
            // separator, display, quantity fill, price fill, all, automatic entry, separator,
            // quantity grids, then the grid's own entries.
            browseQte.MBrowse.MenuItems.Add(0, _Spe1);

            //---//
            _QteGrille = new VMenuItem(LoadPack.Translate("Grilles quantitatives"));
            // Does nothing when IsNotInitGrille is true; otherwise it opens the quantity grid
            // editor owned by this form, filtered on the model's size grid.
            _QteGrille.Click += delegate (object sender, EventArgs e)
            {
                if (IsNotInitGrille())
                    return;

                BaseSetup.ParamGestionQtes __ParamGestionQtes = new BaseSetup.ParamGestionQtes();
                __ParamGestionQtes.Filtre(_InfoSaisieCdeRec.Modele.GetModeleGrilleTaille().ToString());

                // A selection in the editor goes to ParamGestionQtes_OnSelect, and focus returns
                // to the quantity grid when the parent form is reactivated.
                __ParamGestionQtes.OnSelect += ParamGestionQtes_OnSelect;
                
                __ParamGestionQtes.ApresParentReactive += delegate (object sender2, EventArgs e2)
                {
                    browseQte.Focus();
                };

                __ParamGestionQtes.ShowOwned(FindForm());
            };
            browseQte.MBrowse.MenuItems.Add(1, _QteGrille);

            //---//
            _QteDonnee = new VMenuItem(LoadPack.Translate("Affichage : "));

            // Each time the submenu opens, the check marks are copied from the shared flags, so
            // they show the fields rather than any state kept by the items.
            _QteDonnee.Popup += delegate (object s, EventArgs e)
            {
                _QteDonneeTotal.Checked = _IsTotal;
                _QteDonneeCde.Checked = _IsCde;
                _QteDonneeCdeCli.Checked = _IsCdeCli;
                _QteDonneeVte.Checked = _IsVte;
                _QteDonneeStock.Checked = _IsStock;
            };

            _QteDonneeTotal = new VMenuItem(LoadPack.Translate("Totalisation Générale de tous les magasins"));
            _QteDonneeTotal.ActiveChecked = true;
            // Each display toggle flips its flag, then rebuilds the quantity grid through
            // GeneListeNonThread so the new choice applies at once.
            _QteDonneeTotal.Click += delegate (object s, EventArgs e) { _IsTotal = !_IsTotal; browseQte.GeneListeNonThread(); };

            _QteDonneeCde = new VMenuItem(LoadPack.Translate("Des commandes"));
            _QteDonneeCde.ActiveChecked = true;
            _QteDonneeCde.Click += delegate (object s, EventArgs e) { _IsCde = !_IsCde; browseQte.GeneListeNonThread(); };

            _QteDonneeCdeCli = new VMenuItem(LoadPack.Translate("Des commandes clients"));
            _QteDonneeCdeCli.ActiveChecked = true;
            _QteDonneeCdeCli.Click += delegate (object s, EventArgs e) { _IsCdeCli = !_IsCdeCli; browseQte.GeneListeNonThread(); };

            _QteDonneeVte = new VMenuItem(LoadPack.Translate("Des ventes"));
            _QteDonneeVte.ActiveChecked = true;
            _QteDonneeVte.Click += delegate (object s, EventArgs e) { _IsVte = !_IsVte; browseQte.GeneListeNonThread(); };

            _QteDonneeStock = new VMenuItem(LoadPack.Translate("Du stock"));
            _QteDonneeStock.ActiveChecked = true;
            _QteDonneeStock.Click += delegate (object s, EventArgs e) { _IsStock = !_IsStock; browseQte.GeneListeNonThread(); };

            _QteDonnee.MenuItems.AddRange(new VMenuItem[] { _QteDonneeTotal, _QteDonneeCde, _QteDonneeCdeCli, _QteDonneeVte, _QteDonneeStock });
            browseQte.MBrowse.MenuItems.Add(1, _QteDonnee);

            // The quantity fill submenu; the Ctrl shortcuts in the labels are only text, and no
            // key binding is made here.
            _QteBlockQte = new VMenuItem(LoadPack.Translate("Changement automatique des quantités pour ..."));

            _QteAllMagQte = new VMenuItem(LoadPack.Translate("Le critère dans tous les magasins (Ctrl + F6)"));
            _QteAllMagQte.Click += _QteAllMagQte_Click;

            _QteAllCritQte = new VMenuItem(LoadPack.Translate("Tous critères dans le magasin (Ctrl + F7)"));
            _QteAllCritQte.Click += _QteAllCritQte_Click;

            _QteAllCritMagQte = new VMenuItem(LoadPack.Translate("Tous critères dans tous magasins (Ctrl + F5)"));
            _QteAllCritMagQte.Click += delegate (object sender, EventArgs e) { AllCritMagQte(); };

            _QteAllVideQte = new VMenuItem(LoadPack.Translate("Toutes les zones vides (Ctrl + F8)"));
            _QteAllVideQte.Click += _QteAllVideQte_Click;

            _QteStockQte = new VMenuItem(LoadPack.Translate("Quantité en stock (Ctrl + F4)"));
            _QteStockQte.Click += _QteStockQte_Click;

            _QteColleModele = new VMenuItem(LoadPack.Translate("Quantité du dernier critère saisi (Ctrl + Shift + F4)"));
            _QteColleModele.Click += _QteStockModele_Click;

            // The submenu order differs from creation order: the all-criteria, all-stores item
            // comes first.
            _QteBlockQte.MenuItems.AddRange(new VMenuItem[] { _QteAllCritMagQte, _QteAllMagQte, _QteAllCritQte, _QteAllVideQte, _QteStockQte, _QteColleModele });

            // _QteBlockQte_Popup runs each time this submenu opens.
            _QteBlockQte.Popup += _QteBlockQte_Popup;

            browseQte.MBrowse.MenuItems.Add(2, _QteBlockQte);

            //---//
            _PrixBlockQte = new VMenuItem(LoadPack.Translate("Affectation automatique des prix pour ..."));

            _PrixAllMagQte = new VMenuItem(LoadPack.Translate("Tous critères dans ce magasin (Ctrl + F10)"));
            _PrixAllMagQte.Click += _PrixAllMagQte_Click;

            _PrixAllCritQte = new VMenuItem(LoadPack.Translate("Le critère dans tous les magasins (Ctrl + F11)"));
            _PrixAllCritQte.Click += _PrixAllCritQte_Click;

            _PrixAllCritMagQte = new VMenuItem(LoadPack.Translate("Tous critères dans tous magasins (Ctrl + F9)"));
            _PrixAllCritMagQte.Click += _PrixAllCritMagQte_Click;

            _PrixAllVideQte = new VMenuItem(LoadPack.Translate("Toutes les zones vides (Ctrl + F12)"));
            _PrixAllVideQte.Click += _PrixAllVideQte_Click;



            _PrixBlockQte.MenuItems.AddRange(new VMenuItem[] { _PrixAllCritMagQte, _PrixAllMagQte, _PrixAllCritQte, _PrixAllVideQte });

            browseQte.MBrowse.MenuItems.Add(3, _PrixBlockQte);

            //---//

            _AllAllAll = new VMenuItem(LoadPack.Translate("Changement des quantités et de prix pour tous les critères pour tous les magasins"));
            // Quantities are filled first for every criterion in every store, then prices. The
            // price step runs only with a valid selection, because its line object is read from
            // the Tag of the selected row's first cell. With no selection, only quantities change.
            _AllAllAll.Click += delegate (object sender, EventArgs e)
            {
                AllCritMagQte();

                if (browseQte.SelectValide())
                {
                    // AnnuleSaisie is called before the line is read, so the price fill does not
                    // run with a cell edit still open.
                    browseQte.AnnuleSaisie();
                    norteRo.Metier.Mouvement.MetierEntrer.Ligne __objLigne = (norteRo.Metier.Mouvement.MetierEntrer.Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
                    _PrixAllCritMag(__objLigne, null);
                }
            };
            browseQte.MBrowse.MenuItems.Add(4, _AllAllAll);

            //---//
            _QteAutoMenu = new VMenuItem(LoadPack.Translate("Saisie automatique"));

            // The automatic-entry toggles only flip their fields; unlike the display toggles, they
            // do not rebuild any grid.
            _QteAutoCritMod = new VMenuItem(LoadPack.Translate("Même prix pour tous les critères "));
            _QteAutoCritMod.ActiveChecked = true;
            _QteAutoCritMod.Click += delegate (object sender, EventArgs e) { _QteCritMod = !_QteCritMod; };

            _QteAutoMagasin = new VMenuItem(LoadPack.Translate("Même prix pour tous les magasins"));
            _QteAutoMagasin.ActiveChecked = true;
            _QteAutoMagasin.Click += delegate (object sender, EventArgs e) { _QteMagasin = !_QteMagasin; };

            // This item is built with the automatic-entry items but placed in the price grid's
            // fill submenu below, not in the quantity grid's submenu.
            _QteAutoPrixDiff = new VMenuItem(LoadPack.Translate("Même prix pour toutes les tailles supérieur"));
            _QteAutoPrixDiff.ActiveChecked = true;
            _QteAutoPrixDiff.Click += delegate (object sender, EventArgs e) { _QtePrixDiff = !_QtePrixDiff; };

            _QteAuto = new VMenuItem(LoadPack.Translate("Quantité identique"));
            _QteAuto.ActiveChecked = true;
            _QteAuto.Click += delegate (object sender, EventArgs e) { _QteIdent = !_QteIdent; };

            // This item and the price grid's "Modifier le PV" item flip the same _PvModif field,
            // so toggling it in one grid changes it for both.
            _QtePvModif = new VMenuItem(LoadPack.Translate("Modifier le PV"));
            _QtePvModif.ActiveChecked = true;
            _QtePvModif.Click += delegate (object sender, EventArgs e) { _PvModif = !_PvModif; };

            _QteAutoMenu.MenuItems.AddRange(new VMenuItem[] { _QteAutoCritMod, _QteAutoMagasin, _QteAuto, _QtePvModif });
            browseQte.MBrowse.MenuItems.Add(5, _QteAutoMenu);

            //---//
            browseQte.MBrowse.MenuItems.Add(6, _Spe2);
            // MBrowseQte_Popup runs whenever the quantity grid's context menu opens.
            browseQte.MBrowse.Popup += MBrowseQte_Popup;



            //--------------------------------------------------------------------------------------------------
            _PrixBlockPrix = new VMenuItem(LoadPack.Translate("Affectation automatique des prix pour ..."));

            _PrixAllMagPrix = new VMenuItem(LoadPack.Translate("Tous les critères dans ce magasin (Ctrl + F10)"));
            _PrixAllMagPrix.Click += _PrixAllMagPrix_Click;

            _PrixAllCritPrix = new VMenuItem(LoadPack.Translate("Le critère dans tous les magasins (Ctrl + F11)"));
            _PrixAllCritPrix.Click += _PrixAllCritPrix_Click;

            _PrixAllCritMagPrix = new VMenuItem(LoadPack.Translate("Tous les critères dans tous les magasins (Ctrl + F9)"));

            _PrixAllCritMagPrix.Click += _PrixAllCritMagPrix_Click;

            _PrixAllVidePrix = new VMenuItem(LoadPack.Translate("Toutes les zones vides (Ctrl + F12)"));
            _PrixAllVidePrix.Click += _PrixAllVidePrix_Click;

            // The price grid's fill submenu holds the same four choices as on the quantity grid,
            // plus the same-price-for-larger-sizes toggle.
            _PrixBlockPrix.MenuItems.AddRange(new VMenuItem[] { _PrixAllCritMagPrix, _PrixAllMagPrix, _PrixAllCritPrix, _PrixAllVidePrix, _QteAutoPrixDiff });

            // The grid brings no entry of its own to this menu, so the two items are appended.
            browsePrix.MBrowse.MenuItems.Add(_PrixBlockPrix);

            _PrixPvModif = new VMenuItem(LoadPack.Translate("Modifier le PV"));
            _PrixPvModif.ActiveChecked = true;
            _PrixPvModif.Click += delegate (object sender, EventArgs e) { _PvModif = !_PvModif; };

            browsePrix.MBrowse.MenuItems.Add(_PrixPvModif);

            // MBrowsePrix_Popup runs whenever the price grid's context menu opens.
            browsePrix.MBrowse.Popup += MBrowsePrix_Popup;

            //-----------------------------------------------

            browseQte.menuItemAnnulTrie.Click += browseQtemenuItemAnnulTrie_Click;
            // Only the quantity and info grids get a handler for cancelling a sort; the price grid
            // gets none here.
            browseInfos.menuItemAnnulTrie.Click += browseInfosmenuItemAnnulTrie_Click;

            // The model info panel, the second block panel, the entry tabs and the photo split all
            // start disabled, and nothing in this constructor enables them.
            vFlowPanelInfosModele.Enabled = false;
            vBlock2.Panel2.Enabled = false;
            vTabSaisie.Enabled = false;
            vSplitPhoto.Enabled = false;

            vButtonModifyModele.Enabled = false;
            vCheckBoxCreateModele.Enabled = false;

            // The list is rebuilt before filling. If NombreMaxTaille is 12, twelve editable size
            // columns of default width are appended after the designer columns; at 0 or below,
            // none are added.
            _ListeTailleQte = new List<BColumnHeader>();

            for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
            {
                _ListeTailleQte.Add(new BColumnHeader());
                _ListeTailleQte[i].AutoTrie = false;
                _ListeTailleQte[i].Width = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                _ListeTailleQte[i].SauvWidth = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                _ListeTailleQte[i].TypeSaisie = 1;
                _ListeTailleQte[i].ColonneEdit = true;
                _ListeTailleQte[i].FormatChamp = ColumnCasing.Metrique;
                _ListeTailleQte[i].procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            }
            browseQte.Columns.AddRange(_ListeTailleQte.ToArray());
            // The total row was made with the designer's columns; it takes a cell per size too.
            browseQte.donneeTotal = new BListViewItem(browseQte.Columns.Count);

            // The info grid gets the same number of size columns, read-only (ColonneEdit false),
            // with no TypeSaisie and no rebuilt total row.
            _ListeTailleInfos = new BColumnHeader[Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille];
            for (int i = 0; i < _ListeTailleInfos.Length; i++)
            {
                _ListeTailleInfos[i] = new BColumnHeader();
                _ListeTailleInfos[i].AutoTrie = false;
                _ListeTailleInfos[i].Width = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                _ListeTailleInfos[i].SauvWidth = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                _ListeTailleInfos[i].ColonneEdit = false;
                _ListeTailleInfos[i].FormatChamp = ColumnCasing.Metrique;
                _ListeTailleInfos[i].procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;
            }
            browseInfos.Columns.AddRange(_ListeTailleInfos);

            // This second check reads the application-wide DesignMode parameter, not the control's
            // own DesignMode tested at the start.
            if (!Parametre.Params.DesignMode)
            {
                // The four level grid buttons and the season button are created in code, not in
                // the designer.
                avGrilleSaison1 = new AvSaison();

                avGrilleNiveau4 = new AvGrilleNiveau();
                avGrilleNiveau3 = new AvGrilleNiveau();
                avGrilleNiveau2 = new AvGrilleNiveau();
                avGrilleNiveau1 = new AvGrilleNiveau();

                // Six lookup editors are added to the criteria grid: four for CAMPBL1 to CAMPBL4,
                // then season, then brand. All of them report to avNiveau_AvValidated, and only
                // the four level editors are in creation mode.
                AvRechFile avNiveau5 = new AvRechFile();
                avNiveau5.AvValidated += avNiveau_AvValidated;
                avNiveau5.TableToUse = AvRechFile.table.CAMPBL1;
                avNiveau5.ModeCreation = true;

                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avNiveau5));

                AvRechFile avNiveau6 = new AvRechFile();
                avNiveau6.AvValidated += avNiveau_AvValidated;
                avNiveau6.TableToUse = AvRechFile.table.CAMPBL2;
                avNiveau6.ModeCreation = true;
                
                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avNiveau6));

                AvRechFile avNiveau7 = new AvRechFile();
                avNiveau7.AvValidated += avNiveau_AvValidated;
                avNiveau7.TableToUse = AvRechFile.table.CAMPBL3;
                avNiveau7.ModeCreation = true;
                
                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avNiveau7));

                AvRechFile avNiveau8 = new AvRechFile();
                avNiveau8.AvValidated += avNiveau_AvValidated;
                avNiveau8.TableToUse = AvRechFile.table.CAMPBL4;
                avNiveau8.ModeCreation = true;
                
                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avNiveau8));

                AvRechFile avSaison1 = new AvRechFile();
                avSaison1.AvValidated += avNiveau_AvValidated;
                avSaison1.TableToUse = AvRechFile.table.SAISON;

                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avSaison1));

                AvRechFile avMarque1 = new AvRechFile();
                avMarque1.AvValidated += avNiveau_AvValidated;
                avMarque1.TableToUse = AvRechFile.table.MARQU;

                browseCriteres.ControlSaisies.Add(new AvRControlSaisie(avMarque1));

                // The season button and the four level buttons are each 21 by 21, placed at x 299,
                // 326, 353, 382 and 409 for levels 1 to 4 and season, with tab indices 4 to 8 and
                // no tab stop.
                avGrilleSaison1.BackColor = System.Drawing.SystemColors.Control;
                avGrilleSaison1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                avGrilleSaison1.IconSize = 32;
                avGrilleSaison1.ImageFromIconPack = null;
                avGrilleSaison1.Location = new System.Drawing.Point(409, 67);
                avGrilleSaison1.MultiLineLabel = true;
                avGrilleSaison1.Name = "avGrilleSaison1";
                avGrilleSaison1.Size = new System.Drawing.Size(21, 21);
                avGrilleSaison1.TabIndex = 8;
                avGrilleSaison1.TabStop = false;
                avGrilleSaison1.UseVisualStyleBackColor = false;
                avGrilleSaison1.EvChangement += avGrilleSaison1_EvChangement;
                // avGrilleNiveau4
                avGrilleNiveau4.BackColor = System.Drawing.SystemColors.Control;
                avGrilleNiveau4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                avGrilleNiveau4.Grille = AvGrilleNiveau.TypeGrilleNiveau.Niveau4;
                avGrilleNiveau4.IconSize = 32;
                avGrilleNiveau4.ImageFromIconPack = null;
                avGrilleNiveau4.Location = new System.Drawing.Point(382, 67);
                avGrilleNiveau4.MultiLineLabel = true;
                avGrilleNiveau4.Name = "avGrilleNiveau4";
                avGrilleNiveau4.Size = new System.Drawing.Size(21, 21);
                avGrilleNiveau4.TabIndex = 7;
                avGrilleNiveau4.TabStop = false;
                vToolTip.SetToolTip(avGrilleNiveau4, "Gestion des grilles de niveaux (F8)");
                avGrilleNiveau4.UseVisualStyleBackColor = false;
                avGrilleNiveau4.EvChangement += avGrilleNiveau4_EvChangement;
                // avGrilleNiveau3
                avGrilleNiveau3.BackColor = System.Drawing.SystemColors.Control;
                avGrilleNiveau3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                avGrilleNiveau3.Grille = AvGrilleNiveau.TypeGrilleNiveau.Niveau3;
                avGrilleNiveau3.IconSize = 32;
                avGrilleNiveau3.ImageFromIconPack = null;
                avGrilleNiveau3.Location = new System.Drawing.Point(353, 67);
                avGrilleNiveau3.MultiLineLabel = true;
                avGrilleNiveau3.Name = "avGrilleNiveau3";
                avGrilleNiveau3.Size = new System.Drawing.Size(21, 21);
                avGrilleNiveau3.TabIndex = 6;
                avGrilleNiveau3.TabStop = false;
                vToolTip.SetToolTip(avGrilleNiveau3, "Gestion des grilles de niveaux (F7)");
                avGrilleNiveau3.UseVisualStyleBackColor = false;
                avGrilleNiveau3.EvChangement += avGrilleNiveau3_EvChangement;
                // avGrilleNiveau2
                avGrilleNiveau2.BackColor = System.Drawing.SystemColors.Control;
                avGrilleNiveau2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                avGrilleNiveau2.Grille = AvGrilleNiveau.TypeGrilleNiveau.Niveau2;
                avGrilleNiveau2.IconSize = 32;
                avGrilleNiveau2.ImageFromIconPack = null;
                avGrilleNiveau2.Location = new System.Drawing.Point(326, 67);
                avGrilleNiveau2.MultiLineLabel = true;
                avGrilleNiveau2.Name = "avGrilleNiveau2";
                avGrilleNiveau2.Size = new System.Drawing.Size(21, 21);
                avGrilleNiveau2.TabIndex = 5;
                avGrilleNiveau2.TabStop = false;
                vToolTip.SetToolTip(avGrilleNiveau2, "Gestion des grilles de niveaux (F6)");
                avGrilleNiveau2.UseVisualStyleBackColor = false;
                avGrilleNiveau2.EvChangement += avGrilleNiveau2_EvChangement;
                // avGrilleNiveau1
                avGrilleNiveau1.BackColor = System.Drawing.SystemColors.Control;
                avGrilleNiveau1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                avGrilleNiveau1.Grille = AvGrilleNiveau.TypeGrilleNiveau.Niveau1;
                avGrilleNiveau1.IconSize = 32;
                avGrilleNiveau1.ImageFromIconPack = null;
                avGrilleNiveau1.Location = new System.Drawing.Point(299, 67);
                avGrilleNiveau1.MultiLineLabel = true;
                avGrilleNiveau1.Name = "avGrilleNiveau1";
                avGrilleNiveau1.Size = new System.Drawing.Size(21, 21);
                avGrilleNiveau1.TabIndex = 4;
                avGrilleNiveau1.TabStop = false;
                vToolTip.SetToolTip(avGrilleNiveau1, "Gestion des grilles de niveaux (F5)");
                avGrilleNiveau1.UseVisualStyleBackColor = false;
                avGrilleNiveau1.EvChangement += avGrilleNiveau1_EvChangement;

                // Each button goes into its column's control, and its size handler is called once
                // so the button is placed at once. MargeColumn gets a width of minus the button's
                // width, which is −21 with the size set above. The handler is then hooked to
                // SizeChanged so later resizes place the button again.
                bNiveau1.AddControl(avGrilleNiveau1);
                Control_SizeChanged1(bNiveau1, EventArgs.Empty);
                bNiveau1.MargeColumn = new System.Drawing.Rectangle(0, 0, -avGrilleNiveau1.Width, 0);
                bNiveau1.Control.SizeChanged += Control_SizeChanged1;

                vToolTip.SetToolTip(avGrilleNiveau1.Button, "Gestion des grilles de niveaux (F5)");

                bNiveau2.AddControl(avGrilleNiveau2);
                Control_SizeChanged2(bNiveau2, EventArgs.Empty);
                bNiveau2.MargeColumn = new System.Drawing.Rectangle(0, 0, -avGrilleNiveau2.Width, 0);
                bNiveau2.Control.SizeChanged += Control_SizeChanged2;
                vToolTip.SetToolTip(avGrilleNiveau2.Button, "Gestion des grilles de niveaux (F6)");

                bNiveau3.AddControl(avGrilleNiveau3);
                Control_SizeChanged3(bNiveau1, EventArgs.Empty);
                bNiveau3.MargeColumn = new System.Drawing.Rectangle(0, 0, -avGrilleNiveau3.Width, 0);
                bNiveau3.Control.SizeChanged += Control_SizeChanged3;
                vToolTip.SetToolTip(avGrilleNiveau3.Button, "Gestion des grilles de niveaux (F7)");

                bNiveau4.AddControl(avGrilleNiveau4);
                Control_SizeChanged4(bNiveau4, EventArgs.Empty);
                bNiveau4.MargeColumn = new System.Drawing.Rectangle(0, 0, -avGrilleNiveau4.Width, 0);
                bNiveau4.Control.SizeChanged += Control_SizeChanged4;
                vToolTip.SetToolTip(avGrilleNiveau4.Button, "Gestion des grilles de niveaux (F8)");

                bSaison.AddControl(avGrilleSaison1);
                Control_SizeChangedSaison(bSaison, EventArgs.Empty);
                bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, -avGrilleSaison1.Width, 0);
                bSaison.Control.SizeChanged += Control_SizeChangedSaison;
                // Unlike the level buttons, the season button's tooltip names a change to every
                // season.
                vToolTip.SetToolTip(avGrilleSaison1.Button, "Change toutes les saisons");

                bPrixDiff.Control.Click += bPrixDiff_Click;

                // colonne is called last, after all six lookup editors have been added to the
                // criteria grid.
                browseCriteres.colonne();
            }

            // When _Erreur_w is set, a completed write leaves CloseWindow and KeepInCreation at
            // false; otherwise the arguments are left untouched.
            base.DataWrited += delegate (RecordObjectControl Source, RecordObjectControl.DataWritedEventArgs Args)
            {
                if (_Erreur_w)
                {
                    Args.CloseWindow = false;
                    Args.KeepInCreation = false;
                }
            };

            // Layout is suspended while up to sixty panels are added, and ResumeLayout(false) then
            // resumes it without forcing an immediate layout pass.
            vFlowPanelInfosModele.SuspendLayout();

            // Slot i is skipped when its ParamsModUsePropriete setting is −1 or its
            // ParamsModLivPropriete setting is false. For example, slot 3 with a use value of 2
            // and Liv true gets a panel, while slot 4 with a use value of −1 gets none.
            for (byte i = 1; i <= 60; i++)
            {
                if (Parametre.CurrentUser.Params.GetInt32("ParamsModUsePropriete" + i.ToString()) == -1 || !Parametre.CurrentUser.Params.GetBool("ParamsModLivPropriete" + i.ToString()))
                    continue;

                VPanelFlow vPanFlow = new VPanelFlow();
                // Each property control fills its own 250 by 25 flow panel and is also added to
                // listProprieter, so the list and the panels keep the same slot order.
                TelleLio.Proprieter propriete = new TelleLio.Proprieter(true , i);
                vPanFlow.Controls.Add(propriete);
                propriete.Dock = DockStyle.Fill;
                listProprieter.Add(propriete);
                vFlowPanelInfosModele.Controls.Add(vPanFlow);
                // ListPos is the panel's index among all children of the flow panel, designer ones
                // included: if two controls were already there, the first property panel gets 2.
                vPanFlow.ListPos = vFlowPanelInfosModele.Controls.Count - 1;
                vPanFlow.Location = new System.Drawing.Point(10, 133);
                vPanFlow.MinimumSize = new System.Drawing.Size(250, 25);
                vPanFlow.MinWidth = 250;
                vPanFlow.Size = new System.Drawing.Size(250, 25);    
            }

            vFlowPanelInfosModele.ResumeLayout(false);

            // The enumeration is named by its assembly-qualified type name, where '+' marks the
            // nested ModeleSuivi type, so the string must follow any rename of that type or its
            // assembly.
            vModeleSuivie.Enumeration = "norteRo.Metier.Mouvement.MetierModele+ModeleSuivi, piu-GestionStock";
        }
        #endregion Constructeur ##########################################################################################################################
    }
}
