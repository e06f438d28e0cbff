/*
 * Lists the lines of a stock movement in a browse grid, in one of two views: one row per model
 * criterion, or one row per movement line with summed quantities and prices. _CalculQuery builds
 * the grid's SQL pieces (tables, extra select columns, column expressions) and takes its WHERE
 * fragment from RetourCondition; both read the radio buttons, _ForceLigne and the movement state
 * of Metier. Selecting a row loads its criterion into Metier on a background Traitment. Before the
 * selection moves, pending edits are saved while the UI thread waits. After a save that was not
 * started this way, the grid refreshes the row and moves to the next one. The flags _Init, _Modif,
 * _ForceLigne and _SauveClique are shared by all these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TelleLio;
using TelleLio.Lieur;
using Browse;
using DesignProgress;
using Filters;
using Listes;
using LoadResources;
using LectureCodeBarres;
using LienSGBDM;
using logger;
using norteRo;
using norteRo.Metier.Mouvement;
using norteRo.QueVeuxTu;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using TemplateObjet;
using TemplateRecord.Block;
using VegaControl;

namespace Mouvements.Mvt
{
	/// <summary>
	/// Liste des lignes de mouvement
	/// </summary>
	public class BlockListeLigneMVT : BlockListe, IBlockSaisie<global::norteRo.Metier.Mouvement.MetierMvt>
	{

		// Variables
		GenericLieurFiche _GenericLieurFiche = null;
		/// <summary>
		/// Set to true at the end of EvReAffectation; until then radio and check box changes
		/// neither regenerate the list nor save preferences.
		/// </summary>
		private bool _Init = false;
		/// <summary>
		/// True when the block was opened on a single criterion (ParamListeMouvements.Type 1); it
		/// then forces the line view and stops the view choice from being saved.
		/// </summary>
		private bool _Modif = false;
        /// <summary>
        /// Set once by the constructor; when true the view radios are hidden, queries always use
        /// the line view, and row selection no longer loads or saves anything.
        /// </summary>
        private bool _ForceLigne = false;
		/// <summary>
		/// Set by the save started from browseListe_EvAvantSelectedIndexChanged so that
		/// EvApresSauvegarde skips its auto-advance; EvApresSauvegarde resets it to false.
		/// </summary>
		private bool _SauveClique = false;

		#region Controles MetierRecord

		#endregion

		#region Déclaration et gestion des colonnes column header

		private Browse.BrowseColumnHeader bModele;
		private Browse.BrowseColumnHeader bMarque;
		private Browse.BrowseColumnHeader bRfs;
		private Browse.BrowseColumnHeader bCategorie1;
		private Browse.BrowseColumnHeader bCategorie2;
		private Browse.BrowseColumnHeader bCategorie3;

		private Browse.BrowseColumnHeader bCategorie4;

		private Browse.BrowseColumnHeader bSaison;

		private Browse.BrowseColumnHeader bCollection;

		private Browse.BrowseColumnHeader bLibelleModele;
		private Browse.BrowseColumnHeader bLibelleCrit;
        private VegaControl.VRadioButton vRadioLigne;
        private VegaControl.VRadioButton vRadioCritMod;
			#endregion
		#region bouton
		protected VegaControl.Block.VChoixBouton vChoixMvt;
		private ControlCode vTextBoxCB;
		#endregion
		private IContainer components;
		private BStyle bStyle1;
		private BStyle bStyle2;
        private ImageList imageList;
        private VPanel vPanel1;
        private VTooltip vTooltip1;
        /// <summary>
        /// Column ordinals of artstock, artcde and artalert in the reader; -1 means not yet
        /// resolved, and they are looked up on the first row only and then kept for the life of the
        /// control.
        /// </summary>
        private int _Pos2 = -1;
        private int _Pos3 = -1;
        private int _Pos4 = -1;

        private Browse.BrowseColumnHeader bMagasin;

        private Browse.BrowseColumnHeader bCodeligne;

        private Browse.BrowseColumnHeader bQte;

        private Browse.BrowseColumnHeader bPa;

        private Browse.BrowseColumnHeader bPvTTC;

        private Browse.BrowseColumnHeader bPvHT;
        private Browse.BrowseColumnHeader bMagasinLien;
        private Browse.BrowseColumnHeader bTagStock;
        private Browse.BrowseColumnHeader bTagCde;
        private Browse.BrowseColumnHeader bTagSTM;
        private BStyle bStyle3;
        private BStyle bStyle4;
        private BStyle bStyle5;
        private BStyle bStyle6;
        private VegaControl.VCheckBox vAffichierFicheStock;
        private BrowseColumnHeader bCodeRef;

        #region Construction

        /// <summary>
        /// ForceLigne true gives a fixed line view with no view choice and no link between row
        /// selection and the business object.
        /// </summary>
        public BlockListeLigneMVT(bool ForceLigne = false)
		{
			// Cet appel est requis par le concepteur.
			InitializeComponent();
            _ForceLigne = ForceLigne;
            vPanel1.Visible = !ForceLigne;

            #region Ajout des partis de changement de format
            // Catégorie 1
            AutoFormat.ForceFormat(bCategorie1, FormatHeaderType.Categorie1, "c1");
            // Optional descriptive columns are hidden by default; the user can still show them.
            bCategorie1.Cacher();

            // Catégorie 2
            AutoFormat.ForceFormat(bCategorie2, FormatHeaderType.Categorie2, "c2");
            bCategorie2.Cacher();

            // Catégorie 3
            AutoFormat.ForceFormat(bCategorie3, FormatHeaderType.Categorie3, "c3");
            bCategorie3.Cacher();

            // Catégorie 4
            AutoFormat.ForceFormat(bCategorie4, FormatHeaderType.Categorie4, "c4");
            bCategorie4.Cacher();

            // Modèle
            AutoFormat.ForceFormat(bModele, FormatHeaderType.Modele, "m", "n1", "n2", "n3", "n4", "c");
            AutoFormat.ForceFormat(bCodeRef, FormatHeaderType.CodeRef, "m", "c");
            // Libelle Modele
            AutoFormat.ForceFormat(bLibelleModele, FormatHeaderType.LibelleModele, "m");
            bLibelleModele.Cacher();

            // Libelle Crit
            AutoFormat.ForceFormat(bLibelleCrit, FormatHeaderType.LibelleCrit, "c");
            bLibelleCrit.Cacher();

            // Marque
            AutoFormat.ForceFormat(bMarque, FormatHeaderType.Marque, "mar");
            bMarque.Cacher();

            // Rfs
            AutoFormat.ForceFormat(bRfs, FormatHeaderType.Rfs, "sf");
            bRfs.Cacher();

            // Saison
            AutoFormat.ForceFormat(bSaison, FormatHeaderType.Saison, "s");
            bSaison.Cacher();

            // Collection
            AutoFormat.ForceFormat(bCollection, FormatHeaderType.Collection, "col");
            bCollection.Cacher();

            // Magasin
            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, "ma");
            AutoFormat.ForceFormat(bMagasinLien, FormatHeaderType.Magasin, "ml");
            AutoFormat.ForceFormat(bCodeligne, FormatHeaderType.Ref, "l");

            // Pa montant
            AutoFormat.ForceFormat(bPa, FormatHeaderType.Montant, "l", "ma");

            // Pv ttc montant
            AutoFormat.ForceFormat(bPvHT, FormatHeaderType.Montant, "l", "ma");
            AutoFormat.ForceFormat(bPvTTC, FormatHeaderType.Montant, "l", "ma");

            #endregion
            bModele.ImageIndex = 0; // par defaut le 1er image
			browseListe.ActiveGroupeBy = true;

			// Creation du lieur
			_GenericLieurFiche = GenericLieurFiche.CreateForAddCol(browseListe, 1);

            // The six images are added in this order, so they take indices 0 to 5, which bStyle1
            // to bStyle6 reference through ImageIndex; changing the order changes the icon each
            // style shows.
            imageList.Images.Add(LoadPack.Images("StockIdealModT1"));
            imageList.Images.Add(LoadPack.Images("StockIdealModT2"));
            imageList.Images.Add(LoadPack.Images("StockIdealModT3"));
            imageList.Images.Add(LoadPack.Images("StockIdealModT4"));
            imageList.Images.Add(LoadPack.Images("vide"));
            imageList.Images.Add(LoadPack.Images("FinDeJournee"));
            bModele.InfoToolTip = LoadPack.Translate("Code modèle\n?IMG<FinDeJournee> Le critère modèle est déjà traité dans ce mouvement");
            bTagStock.InfoToolTip = LoadPack.Translate("Marque les modèles en stock\n?IMG<vide> Modèle sans stock\n?IMG<StockIdealModT2> Modèle avec du stock\n?IMG<StockIdealModT1> Modèle en stock négatif");
            bTagCde.InfoToolTip = LoadPack.Translate("Marque les modèles en commande\n?IMG<vide> Modèle sans commande\n?IMG<StockIdealModT4> Modèle en commandes");
            bTagSTM.InfoToolTip = LoadPack.Translate("Marque les modèles en alerte de stock\n?IMG<vide> Modèle non paramétré\n?IMG<StockIdealModT3> Modèle avec un stock idéal\n?IMG<StockIdealModT1> Modèle en alerte de stock");

            // Called for each row read. It sets Apparence values on the model cell and on the
            // first three cells, which are the stock, order and alert tag columns in the order
            // they are added to browseListe.Columns.
            browseListe.procGT = delegate (IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
            {
                // Custom data 0 is the first SqlAddColSelect expression. In the criterion view of
                // an existing movement it is true when the criterion already has lines in this
                // movement; otherwise it is the constant false.
                if (Convert.ToBoolean(browseListe.GetCustomData(Item, 0)))
                {
                    Item.data[bModele.Index].Apparence = 7;
                }
                else
                {
                    Item.data[bModele.Index].Apparence = 0;
                }

                // position artstock, artcde, artalert
                if (_Pos2 == -1)
                {
                    _Pos2 = Reader.GetOrdinal("artstock");
                    _Pos3 = Reader.GetOrdinal("artcde");
                    _Pos4 = Reader.GetOrdinal("artalert");
                }

                // stock
                if (Reader.GetInt32(_Pos2) > 0)
                {
                    Item.data[0].Apparence = 3;
                }
                else if (Reader.GetInt32(_Pos2) < 0)
                {
                    Item.data[0].Apparence = 2;
                }
                else
                {
                    Item.data[0].Apparence = 6;
                }

                // commande
                if (Reader.GetInt32(_Pos3) != 0)
                {
                    Item.data[1].Apparence = 5;
                }
                else
                {
                    Item.data[1].Apparence = 6;
                }

                // alerte
                switch (Reader.GetInt32(_Pos4))
                {
                    case 0:
                        Item.data[2].Apparence = 6;
                        break;
                    case 1:
                        Item.data[2].Apparence = 4;
                        break;
                    case 3:
                        Item.data[2].Apparence = 2;
                        break;
                    default:
                        Item.data[2].Apparence = 6;
                        break;
                }
            };

			// Evenement d'init du bloc metier
			EvMetierInit += delegate(object sender, EventArgData e)
			{
                // Applies the navigation filter passed by the movement entry form. Type 0 copies
                // the whole filter, type 1 keeps a single criterion, and type 2 keeps a list of
                // criteria. Any other type leaves the filter as it is.
                if (e.Data is SaisieMvt.ParamSaisieMvt)
				{
					SaisieMvt.ParamSaisieMvt p = e.Data as SaisieMvt.ParamSaisieMvt;

					// On a qu'une liste à gérer dans la navigation
                    if (p.ParamListeMouvements != null)
					{
                        switch (p.ParamListeMouvements.Type)
						{
                            case 0: // Tous
                                browseListe.CurrentFilter.XMLFilter = p.ParamListeMouvements.Filter.XMLFilter;
								break;
                            case 1: // Un seul critère
                                browseListe.CurrentFilter.ExcludeAll("Modele");
                                browseListe.CurrentFilter.Include("Modele", p.ParamListeMouvements.No_Critmod);
                                _Modif = true;
								break;
                            case 2: // Plusieurs critères
                                browseListe.CurrentFilter.ExcludeAll("Modele");
                                foreach (string i in p.ParamListeMouvements.NoCritmods)
                                {
                                    browseListe.CurrentFilter.Include("Modele", i);
                                }
                                _Modif = false;
                                break;
						}
                    }
				}

                if (!_ForceLigne)
                {
                    // Abonnement nécessaire pour le réchargement des enregistrements après un KO ou une failsafe
                    Metier.EvReLoad += (sender2, e2) =>
                    {
                        OnLoad();
                    };

                    // After a save, moves through the list automatically: the saved row is
                    // refreshed, then the selection moves to the next row, or an end message is
                    // shown when the saved row was the last one.
                    Metier.EvApresSauvegarde += (Sender, ArgEvent) =>
                    {
                        // Skipped when the save came from a selection change (_SauveClique),
                        // because the user has already chosen the next row.
                        if (this.Parent != null && !_ForceLigne && _SauveClique == false)
                        {
                            // BeginInvoke runs the grid work on the UI thread, because this
                            // handler may run on the Traitment worker thread.
                            this.BeginInvoke(new ThreadStart(delegate()
                            {
                                // The saved row is the last one: for example, Selected = 9 with 10
                                // items gives 9 + 1 >= 10.
                                if (browseListe.Selected + 1 >= browseListe.Items.Count)
                                {
                                    if (browseListe.SelectValide())
                                    {
                                        // The query is rebuilt without regenerating the list, so
                                        // that ForceRefrechLigne rereads only the current row
                                        // using the current WHERE condition.
                                        _CalculQuery(vRadioCritMod.Checked, false);
                                        browseListe.ForceRefrechLigne(browseListe.SelectedItem, delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                                        {
                                            if (Error == null)
                                            {
                                                string message;
                                                if (vRadioCritMod.Checked)
                                                {
                                                    message = LoadPack.Translate("La liste des critères à mouvementer est terminée");
                                                }
                                                else
                                                {
                                                    message = LoadPack.Translate("La liste des lignes du mouvement est terminée");
                                                }
                                                MessageBox.Show(FindForm(), message, LoadPack.Translate("Terminer"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            }
                                        }, RetourCondition());
                                    }
                                }
                                else
                                {
                                    if (browseListe.SelectValide())
                                    {
                                        // Recalcul de la requete SQL
                                        _CalculQuery(vRadioCritMod.Checked, false);

                                        browseListe.ForceRefrechLigne(browseListe.SelectedItem, delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                                        {
                                            if (Error == null)
                                            {
                                                // The selection advances only after the refresh
                                                // succeeds. Setting Selected raises the selection
                                                // events again, which loads the next criterion.
                                                browseListe.Selected = browseListe.Selected + 1;
                                            }
                                        }, RetourCondition());
                                    }
                                    else
                                    {
                                        // With no valid selection there is nothing to refresh, so
                                        // the selection moves on at once.
                                        browseListe.Selected = browseListe.Selected + 1;
                                    }
                                }
                            }));
                        }
                        // Cleared under the same lock the selection-change save takes, so the flag
                        // set for that save is consumed by exactly one EvApresSauvegarde.
                        lock (this)
                        {
                            _SauveClique = false;
                        }
                    };
                }
			};

            // Chooses the initial view. When _Modif is false, an existing movement restores the
            // view saved on the form and a new movement always starts in the criterion view. When
            // _Modif is true, the line view is forced.
            EvReAffectation += delegate
            {
                SaisieMvt saisie = FindForm() as SaisieMvt;

                if (_Modif == false)
                {
                    if (Metier.IsCreationMvtEnt() == false)
                    {
                        if (saisie != null)
                        {
                            vRadioCritMod.Checked = saisie.LoadTypeListe();
                        }
                    }
                    else
                    {
                        vRadioCritMod.Checked = true;
                    }
                }
                else
                {
                    vRadioCritMod.Checked = !_Modif;
                }
                vRadioLigne.Checked = !vRadioCritMod.Checked;

                // Le post it fiche stock
                if (saisie != null)
                {
                    vAffichierFicheStock.Checked = saisie.LoadPostFS();
                }

                // _Init must be set before the calls below. Otherwise _CalculQuery would not
                // generate the list and the check box handler would not apply the stock panel
                // state.
                _Init = true;
                _CalculQuery(vRadioCritMod.Checked, true);
                vAffichierFicheStock_CheckedChanged(this, EventArgs.Empty);
            };
        }

        #endregion

        /// <summary>
        /// Casts the shared business object to the movement type; any other type throws an
        /// InvalidCastException.
        /// </summary>
        public global::norteRo.Metier.Mouvement.MetierMvt Metier
        {
            get
            {
                return (global::norteRo.Metier.Mouvement.MetierMvt)_GetMetier.Metier;
            }
        }

		#region Méthodes

        /// <summary>
        /// Builds the extra WHERE conditions, each starting with AND. With BAnd true, the first
        /// four characters are cut off so the text can be used as a full WHERE clause.
        /// </summary>
        private string RetourCondition(bool BAnd = false)
        {
            String Condition = "";

            // On affiche uniquement les critères qui sont dans les commandes concernées
            if (Metier.IsRecCdeParTra() == true)
            {
                // When receiving goods from orders, only criteria that appear in the lines of the
                // movement's orders are shown.
                Condition = string.Format("AND c.no_critmod IN(SELECT l.no_critmod FROM ligcde AS l WHERE l.no_entcde IN({0}))", StringSQL.GenerationIN(Metier.GetNoCdes()));
            }

            if (vRadioCritMod.Checked == true && _ForceLigne == false)
            {
                // The criterion view with no order restriction has no condition, so "" is returned
                // before Substring(4), which would throw on an empty string.
                if(Condition == "")
                    return "";
            }
            else
            {
                // The line view, and the forced line view, are always limited to the stores of
                // this movement. A new movement matches no_mvtent = 0.
                if (Metier.IsCreationMvtEnt() == true)
                {
                    Condition += " AND mm.no_mvtent = 0";
                }
                else
                {
                    // For example, movement 42 gives " AND mm.no_mvtent = 42 AND mm.typeent <>
                    // 128"; with BAnd this becomes " mm.no_mvtent = 42 AND mm.typeent <> 128".
                    Condition += string.Format(" AND mm.no_mvtent = {0} AND mm.typeent <> {1}", Metier.GetMvtEntNoMvtEnt(), 128);
                }
            }

            if (BAnd == true)
            {
                return Condition.Substring(4);
            }
            return Condition;
        }

        /// <summary>
        /// Rewrites every SQL piece of browseListe for the chosen view, under the grid's SQL mutex.
        /// IsCritMod is ignored when _ForceLigne is true. The list is regenerated only when
        /// GeneList is true, _Init is set and the control is visible.
        /// </summary>
        private void _CalculQuery(bool IsCritMod, bool GeneList = true)
        {
            // Décalage du point de départ de la cloture de la liste si elle se fait 
            // de manière trop courte (inférieur à 500 ms)
            browseListe.CancelClose();

            var Builder = new StringBuilder();
            // Locker le mutex du query builder pour éviter tout appel concurrents
            lock (browseListe._MutexSQL)
            {
                // Requete SQL pour le critère modèle
                if (IsCritMod == true && _ForceLigne == false)
                {
                    vChoixMvt.TitreInfo = LoadPack.Translate("Liste des modèles du mouvement (F2)");

                    // The criterion view reads critmod directly, so it also lists criteria with no
                    // line in this movement.
                    Builder.Append("critmod AS c ");
                    Builder.Append("LEFT JOIN modele AS m ON(m.no_modele = c. no_modele) ");

                    // A new movement has no saved lines yet, so the "already in movement" flag is
                    // the constant false instead of a subquery.
                    if (Metier.IsCreationMvtEnt() == true)
                    {
                        browseListe.SqlAddColSelect = "false :: boolean, MIN(c.no_critmod), ''";
                    }
                    else
                    {
                        StringBuilder build = new StringBuilder();
                        build.Append("SELECT count(*) ");
                        build.Append("FROM mvtlig AS l ");
                        build.Append("LEFT JOIN mvtmagasin AS mm ON(l.no_mvtmagasin = mm.no_mvtmagasin) ");
                        // Correlated count of this criterion's lines in the current movement. The
                        // flag it produces becomes custom data 0, which procGT reads to choose the
                        // model cell's look.
                        build.AppendFormat("WHERE mm.no_mvtent = {0} AND l.no_critmod = c.no_critmod ", Metier.GetMvtEntNoMvtEnt());
                        build.AppendFormat("LIMIT 1");

                        browseListe.SqlAddColSelect = string.Format("(({0}) > 0), MIN(c.no_critmod), ''", build.ToString());
                    }

                    // Line-only columns get constant expressions with the same number of fields
                    // they have in the line view, and they are hidden.
                    bMagasin.ChampSQL = "'0', '', '', ''";
                    bMagasinLien.ChampSQL = "'0', '', '', ''";
                    bCodeligne.ChampSQL = "'0'";
                    bQte.ChampSQL = "'0'";
                    bPa.ChampSQL = "'0', ''";
                    bPvTTC.ChampSQL = "'0', ''";
                    bPvHT.ChampSQL = "'0', ''";

                    bMagasin.NonVisible = true;
                    bMagasinLien.NonVisible = true;
                    bCodeligne.NonVisible = true;
                    bQte.NonVisible = true;
                    bPa.NonVisible = true;
                    bPvTTC.NonVisible = true;
                    bPvHT.NonVisible = true;

                    browseListe.SqlChampDeReference = "c.no_critmod";
                    browseListe.LigneTotal = false;

                    bTagCde.NonVisible = false;
                    bTagSTM.NonVisible = false;
                    bTagStock.NonVisible = false;

                    // Must keep the artstock, artcde and artalert aliases, because procGT finds
                    // these columns by name.
                    bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, ''";
                    bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, ''";
                    bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, ''";

                    browseListe.ActiveGroupeBy = false;
                }
                else
                {
                    vChoixMvt.TitreInfo = LoadPack.Translate("Lignes du mouvement (F2)");

                    Builder.Append("mvtlig as l ");
                    Builder.Append("LEFT JOIN mvtmagasin as mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
                    Builder.Append("LEFT JOIN magasin as ma ON(mm.no_magasin = ma.no_magasin) ");
                    Builder.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
                    Builder.Append("LEFT JOIN modele AS m ON(m.no_modele = c. no_modele) ");

                    // Custom data 2 is MIN(ma.no_magasin); OnLoad passes it to Metier in the line
                    // view.
                    browseListe.SqlAddColSelect = "false :: boolean, c.no_critmod, MIN(ma.no_magasin)";

                    bMagasinLien.ChampSQL = "'0', '', '', ''";
                    bMagasinLien.NonVisible = true;

                    bMagasin.ChampSQL = "'0', '', '', ''";
                    bMagasin.NonVisible = true;

                    // Lines are aggregated, and LigneTotal is turned on so the grid shows a total
                    // row for quantities and amounts.
                    bCodeligne.ChampSQL = "MIN(l.code_ligne)";
                    bQte.ChampSQL = "SUM(l.t_qt_cde)";
                    bPa.ChampSQL = "SUM(l.t_pa_cde), ma.t_symbole";
                    bPvTTC.ChampSQL = "SUM(l.t_pvttc_cde), ma.t_symbole";
                    bPvHT.ChampSQL = "SUM(l.t_pvht_cde), ma.t_symbole";

                    bCodeligne.NonVisible = false;
                    bQte.NonVisible = false;
                    bPa.NonVisible = false;
                    bPvTTC.NonVisible = false;
                    bPvHT.NonVisible = false;

                    browseListe.LigneTotal = true;

                    bTagCde.NonVisible = true;
                    bTagSTM.NonVisible = true;
                    bTagStock.NonVisible = true;

                    bTagSTM.ChampSQL = "'0' AS artalert, ''";
                    bTagStock.ChampSQL = "'0' AS artstock, ''";
                    bTagCde.ChampSQL = "'0' AS artcde, ''";

                    // Only transfer and central-management movements join the linked store as
                    // alias ml; the header texts are also changed to sending and receiving store.
                    switch (Metier.GetMvtEntTypeEntConfiguration())
                    {
                        case MetierMvt.TypeRealMvt.MVT_TRANSFERT:
                        case MetierMvt.TypeRealMvt.MVT_TRANSFERTTAILLECOULEUR:
                        case MetierMvt.TypeRealMvt.MVT_GESTIONCENTRALE:
                            Builder.Append("LEFT JOIN magasin as ml ON(mm.no_magasinlien = ml.no_magasin) ");
                            bMagasin.Text = LoadPack.Translate("Magasin émetteur");
                            bMagasinLien.Text = LoadPack.Translate("Magasin récepteur");
                            break;
                    }

                    browseListe.SqlChampDeReference = "l.no_critmod";
                }

                // Shared joins that rely on aliases c and m, which both branches define.
                Builder.Append("LEFT JOIN categorie1 AS c1 ON(c1.no_categorie1 = m.no_categorie1) ");
                Builder.Append("LEFT JOIN categorie2 AS c2 ON(c2.no_categorie2 = m.no_categorie2) ");
                Builder.Append("LEFT JOIN categorie3 AS c3 ON(c3.no_categorie3 = m.no_categorie3) ");
                Builder.Append("LEFT JOIN categorie4 AS c4 ON(c4.no_categorie4 = m.no_categorie4) ");
                Builder.Append("LEFT JOIN marque AS mar ON(mar.no_marque = m.no_marque) ");
                Builder.Append("LEFT JOIN sous_famille AS sf ON(sf.no_sous_famille = m.no_sous_famille) ");
                Builder.Append("LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) ");
                Builder.Append("LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) ");
                Builder.Append("LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) ");
                Builder.Append("LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) ");
                Builder.Append("LEFT JOIN saison AS s ON(s.no_saison = c.no_saison) ");
                Builder.Append("LEFT JOIN collection as col ON(col.no_collection = c.no_collection) ");

                browseListe.Invalidate();
                browseListe.SqlAddTable = Builder.ToString();
                browseListe.ActiveGroupeBy = true;

                // Uses the BAnd form, because SqlAddWhere takes the condition without a leading
                // AND.
                browseListe.SqlAddWhere = RetourCondition(true);

                if (_Init && Visible && GeneList == true)
                {
                    browseListe.GeneListe();
                }
            }
        }

		#endregion

		#region Evenements Formulaire

		/// <summary>
		/// Rebuilds the query when the view changes after initialisation and, unless _Modif is set,
		/// saves the choice on the entry form.
		/// </summary>
		private void vRadioModele_CheckedChanged(object sender, EventArgs e)
		{
			if (_Init)
			{
                _CalculQuery(vRadioCritMod.Checked);
			}
			if (!_Modif)
			{
                SaisieMvt saisie = FindForm() as SaisieMvt;
                if (saisie != null)
                {
                    saisie.SauvTypeListe(!vRadioCritMod.Checked);
                }
			}
		}

        /// <summary>
        /// Loads the newly selected criterion into the business object, except in the forced line
        /// view or when the control is not shown.
        /// </summary>
        private void browseListe_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Parent != null && Visible && !_ForceLigne)
            {
                OnLoad();
            }
		}

        /// <summary>
        /// With a valid selection, the load runs on a Traitment under lock(Metier). The mode and
        /// the reference number are read on the UI thread first. Without a valid selection, the
        /// loaded model is cleared.
        /// </summary>
        internal void OnLoad()
        {
            if (browseListe.SelectValide())
            {
                bool iscritmod = vRadioCritMod.Checked;
                string no = Convert.ToString(browseListe.ChampDeReference);
                Traitment t = new Traitment();

                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    lock (Metier)
                    {
                        if (iscritmod == true)
                        {
                            Metier.LoadCritMod(new ContexteFrontEnd(Source as TemplateObjet.ProgressTraitment), no);
                        }
                        else
                        {
                            // In the line view, store data 1 is set from custom data 2 (the store
                            // number) before loading the criterion; data 2 is emptied afterwards
                            // in both views.
                            Metier.SetData(1, browseListe.GetCustomData(2));
                            Metier.LoadCritMod(new ContexteFrontEnd(Source as TemplateObjet.ProgressTraitment), no);
                        }
                        Metier.SetData(2, "");
                    }
                };
                t.BeginExecute(this.FindForm());
            }
            else
            {
                Metier.ClearModele();
            }
        }

        /// <summary>
        /// Clears the loaded model before the list is regenerated, so the form never shows a
        /// criterion that may no longer be in the list.
        /// </summary>
        private void browseListe_EventAvantGesliste(object sender, EventArgs e)
        {
            if (this.Parent != null && Visible && !_ForceLigne)
            {
                Metier.ClearModele();
            }
        }

        /// <summary>
        /// A barcode search result replaces the whole filter with that single criterion, then
        /// regenerates the list positioned on it. If the grid has no current filter, nothing is
        /// done.
        /// </summary>
        private void vTextBoxCB_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            RetourArticle rm = e.Parametre as RetourArticle;

            // Traitement manuel de la recherche par code barre
            string param = "Modele";

            // Stops any search still running in the grid so that it cannot overwrite the filter
            // set below.
            browseListe.CancelRecherche();

            FilterComponent filters = browseListe.CurrentFilter;

            if (filters == null)
            {
                return;
            }
            filters.ResetFilter();
            filters.ExcludeAll(param);

            filters.Include(param, rm.No_CritMod.ToString());
            browseListe.SetFilters(filters.XMLFilter, "");

            browseListe.ActiveFocus = true;
            browseListe.GeneListe(rm.No_CritMod);
        }

        /// <summary>
        /// Before the selection leaves a row whose business object is being created or modified,
        /// the object is saved and the UI thread is blocked until the save ends.
        /// </summary>
        private void browseListe_EvAvantSelectedIndexChanged(object sender, CancelEventArgs e)
        {
            if (browseListe.SelectValide())
            {
                BListViewItem item = browseListe.SelectedItem;
                if (item != null)
                {
                    if (Metier.IsSaisie)
                    {
                        if (Metier.IsModification() || Metier.IsCreation())
                        {
                            Traitment t = new Traitment();
                            t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                            {
                                // The worker takes lock(this) and pulses the UI thread, which is
                                // waiting in Monitor.Wait. That thread cannot get the lock back
                                // until this block ends, so it resumes only after Sauvegarde and
                                // SetNo have run.
                                lock (this)
                                {
                                    Monitor.Pulse(this);
                                    // Tells EvApresSauvegarde that this save came from a selection
                                    // change, so it must not move the selection itself.
                                    _SauveClique = true;

                                    lock (Metier)
                                    {
                                        Metier.Sauvegarde(new ContexteFrontEnd(Source as TemplateObjet.ProgressTraitment), true);
                                        _GetMetier.SetNo(Metier.RetourRef());
                                    }
                                }
                            };
                            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                            {
                                // After the save, the row being left (the captured item) is
                                // refreshed with the current condition, without regenerating the
                                // list.
                                _CalculQuery(vRadioCritMod.Checked, false);
                                browseListe.ForceRefrechLigne(item, delegate(Traitment Source2, Exception Error2, ref bool ExceptionHandled2) { }, RetourCondition());
                            };

                            // BeginExecute is called while holding the lock, so the worker's Pulse
                            // cannot come before Wait. Wait releases the lock to let the worker
                            // in.
                            lock (this)
                            {
                                t.BeginExecute(FindForm());
                                Monitor.Wait(this);
                            }
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// F2 moves focus to the list, as the titles shown in vChoixMvt indicate; all other keys go
        /// to the base class.
        /// </summary>
        public override bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData)
        {
            // F2 : focus sur la liste
            if (keyData == Keys.F2)
            {
                browseListe.Focus();
                return true;
            }
            return base.OnProcessCmdKeyInterne(ref msg, keyData);
        }

        /// <summary>
        /// Turns on the stock card panel only when the entry form's panel is visible, and saves the
        /// check box state on the form. The button text always shows the action the next click will
        /// do.
        /// </summary>
        private void vAffichierFicheStock_CheckedChanged(object sender, EventArgs e)
        {
            if (_Init)
            {
                SaisieMvt saisie = this.FindForm() as SaisieMvt;
                if (saisie != null)
                {
                    if (saisie.PanneauVisible)
                    {
                        _GetMetier.PanelOnOff = vAffichierFicheStock.Checked;
                    }
                    else
                    {
                        _GetMetier.PanelOnOff = false;
                    }

                    saisie.SauvPostFS(vAffichierFicheStock.Checked);
                }
            }
            vAffichierFicheStock.Text = (vAffichierFicheStock.Checked == false) ? LoadPack.Translate("Afficher la fiche stock") : LoadPack.Translate("Cacher la fiche stock");
        }

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposes the designer component container, which owns imageList.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Composants Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.bTagStock = new Browse.BrowseColumnHeader();
            this.bTagCde = new Browse.BrowseColumnHeader();
            this.bTagSTM = new Browse.BrowseColumnHeader();
            this.bModele = new Browse.BrowseColumnHeader();
            this.bMarque = new Browse.BrowseColumnHeader();
            this.bRfs = new Browse.BrowseColumnHeader();
            this.bCategorie1 = new Browse.BrowseColumnHeader();
            this.bCategorie2 = new Browse.BrowseColumnHeader();
            this.bCategorie4 = new Browse.BrowseColumnHeader();
            this.bCategorie3 = new Browse.BrowseColumnHeader();
            this.bSaison = new Browse.BrowseColumnHeader();
            this.bCollection = new Browse.BrowseColumnHeader();
            this.bLibelleModele = new Browse.BrowseColumnHeader();
            this.bLibelleCrit = new Browse.BrowseColumnHeader();
            this.vChoixMvt = new VegaControl.Block.VChoixBouton();
            this.vRadioLigne = new VegaControl.VRadioButton();
            this.vRadioCritMod = new VegaControl.VRadioButton();
            this.vTextBoxCB = new LectureCodeBarres.ControlCode();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.vPanel1 = new VegaControl.VPanel();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vAffichierFicheStock = new VegaControl.VCheckBox();
            this.bCodeligne = new Browse.BrowseColumnHeader();
            this.bMagasin = new Browse.BrowseColumnHeader();
            this.bQte = new Browse.BrowseColumnHeader();
            this.bPa = new Browse.BrowseColumnHeader();
            this.bPvTTC = new Browse.BrowseColumnHeader();
            this.bPvHT = new Browse.BrowseColumnHeader();
            this.bMagasinLien = new Browse.BrowseColumnHeader();
            this.bStyle3 = new Listes.BStyle();
            this.bStyle4 = new Listes.BStyle();
            this.bStyle5 = new Listes.BStyle();
            this.bStyle6 = new Listes.BStyle();
            this.bCodeRef = new Browse.BrowseColumnHeader();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseListe
            // 
            this.browseListe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.browseListe.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bTagStock,
            this.bTagCde,
            this.bTagSTM,
            this.bMagasin,
            this.bMagasinLien,
            this.bCodeligne,
            this.bModele,
            this.bQte,
            this.bPa,
            this.bPvTTC,
            this.bPvHT,
            this.bMarque,
            this.bRfs,
            this.bCategorie1,
            this.bCategorie2,
            this.bCategorie3,
            this.bCategorie4,
            this.bSaison,
            this.bCollection,
            this.bLibelleModele,
            this.bLibelleCrit,
            this.bCodeRef});
            this.browseListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseListe.GuidBrowse = "{C7FCA17C-9A71-45AD-A84A-E3178509F0A6}";
            this.browseListe.Join_collapse_limit = 18;
            this.browseListe.LigneTotal = false;
            this.browseListe.Location = new System.Drawing.Point(0, 102);
            this.browseListe.SauveFiltre = false;
            this.browseListe.Size = new System.Drawing.Size(584, 215);
            this.browseListe.SmallImageList = this.imageList;
            this.browseListe.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3,
            this.bStyle4,
            this.bStyle5,
            this.bStyle6});
            this.browseListe.Tailleligne = 18;
            this.vTooltip1.SetToolTip(this.browseListe, "");
            this.browseListe.EventAvantGesliste += new System.EventHandler(this.browseListe_EventAvantGesliste);
            this.browseListe.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseListe_SelectedIndexChanged);
            this.browseListe.EvAvantSelectedIndexChanged += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.browseListe_EvAvantSelectedIndexChanged);
            // 
            // bTagStock
            // 
            this.bTagStock.AutoGt = true;
            this.bTagStock.ChampSQL = "c.t_n_artenstock AS artstock, \'\'";
            this.bTagStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagStock.ColForeColor = System.Drawing.Color.Black;
            this.bTagStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagStock.FormatChamp = RepCommon.ColumnCasing.ImageIndex;
            this.bTagStock.IconPackImg = null;
            this.bTagStock.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagStock.InfoToolTip = "Marque les modèles en stock";
            this.bTagStock.ListView = this.browseListe;
            this.bTagStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagStock.Text = "Stock";
            this.bTagStock.Width = 20;
            // 
            // bTagCde
            // 
            this.bTagCde.AutoGt = true;
            this.bTagCde.ChampSQL = "(case when c.t_n_artencde <> 0 then 1 ELSE 0 END) AS artcde, \'\'";
            this.bTagCde.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagCde.ColForeColor = System.Drawing.Color.Black;
            this.bTagCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagCde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagCde.FormatChamp = RepCommon.ColumnCasing.ImageIndex;
            this.bTagCde.IconPackImg = null;
            this.bTagCde.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagCde.InfoToolTip = "Marque les modèles en commande";
            this.bTagCde.ListView = this.browseListe;
            this.bTagCde.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagCde.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagCde.Text = "Commande";
            this.bTagCde.Width = 20;
            // 
            // bTagSTM
            // 
            this.bTagSTM.AutoGt = true;
            this.bTagSTM.ChampSQL = "((case when c.t_n_artenalerte <> 0 then 1 ELSE 0 END) << 1) + (case when c.t_n_artavecstockmin <> 0 then 1 ELSE 0 END) AS artalert, \'\'";
            this.bTagSTM.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagSTM.ColForeColor = System.Drawing.Color.Black;
            this.bTagSTM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagSTM.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTagSTM.FormatChamp = RepCommon.ColumnCasing.ImageIndex;
            this.bTagSTM.IconPackImg = null;
            this.bTagSTM.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bTagSTM.InfoToolTip = "Marque les modèles a réasortir sur \"Stock Idéaux\"";
            this.bTagSTM.ListView = this.browseListe;
            this.bTagSTM.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTagSTM.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bTagSTM.Text = "Idéaux (Stock)";
            this.bTagSTM.Width = 20;
            // 
            // bModele
            // 
            this.bModele.AutoGt = true;
            this.bModele.ChampSQL = "m.code_modele";
            this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.ColForeColor = System.Drawing.Color.Black;
            this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModele.FormatChamp = RepCommon.ColumnCasing.Texte;
            this.bModele.IconPackImg = null;
            this.bModele.ImageIndex = 0;
            this.bModele.Lieur = 3;
            this.bModele.ListView = this.browseListe;
            this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bModele.Text = "Modèle";
            this.bModele.Width = 90;
            // 
            // bMarque
            // 
            this.bMarque.AutoGt = true;
            this.bMarque.ChampSQL = "mar.nom";
            this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.ColForeColor = System.Drawing.Color.Black;
            this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque.IconPackImg = null;
            this.bMarque.Lieur = 12;
            this.bMarque.ListView = this.browseListe;
            this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMarque.Width = 90;
            // 
            // bRfs
            // 
            this.bRfs.AutoGt = true;
            this.bRfs.ChampSQL = "sf.code_rfs, sf.libelle";
            this.bRfs.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.ColForeColor = System.Drawing.Color.Black;
            this.bRfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bRfs.IconPackImg = null;
            this.bRfs.Lieur = 13;
            this.bRfs.ListView = this.browseListe;
            this.bRfs.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bRfs.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bRfs.Width = 90;
            // 
            // bCategorie1
            // 
            this.bCategorie1.AutoGt = true;
            this.bCategorie1.ChampSQL = "c1.libelle";
            this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie1.IconPackImg = null;
            this.bCategorie1.Lieur = 14;
            this.bCategorie1.ListView = this.browseListe;
            this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie1.Width = 60;
            // 
            // bCategorie2
            // 
            this.bCategorie2.AutoGt = true;
            this.bCategorie2.ChampSQL = "c2.libelle";
            this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie2.IconPackImg = null;
            this.bCategorie2.Lieur = 15;
            this.bCategorie2.ListView = this.browseListe;
            this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie2.Width = 60;
            // 
            // bCategorie4
            // 
            this.bCategorie4.AutoGt = true;
            this.bCategorie4.ChampSQL = "c4.libelle";
            this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie4.IconPackImg = null;
            this.bCategorie4.Lieur = 17;
            this.bCategorie4.ListView = this.browseListe;
            this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie4.Width = 60;
            // 
            // bCategorie3
            // 
            this.bCategorie3.AutoGt = true;
            this.bCategorie3.ChampSQL = "c3.libelle";
            this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie3.IconPackImg = null;
            this.bCategorie3.Lieur = 16;
            this.bCategorie3.ListView = this.browseListe;
            this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCategorie3.Width = 60;
            // 
            // bSaison
            // 
            this.bSaison.AutoGt = true;
            this.bSaison.ChampSQL = "s.libelle";
            this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.ColForeColor = System.Drawing.Color.Black;
            this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSaison.IconPackImg = null;
            this.bSaison.Lieur = 18;
            this.bSaison.ListView = this.browseListe;
            this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bSaison.Width = 60;
            // 
            // bCollection
            // 
            this.bCollection.AutoGt = true;
            this.bCollection.ChampSQL = "col.libelle";
            this.bCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollection.ColForeColor = System.Drawing.Color.Black;
            this.bCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCollection.IconPackImg = null;
            this.bCollection.Lieur = 19;
            this.bCollection.ListView = this.browseListe;
            this.bCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCollection.Width = 60;
            // 
            // bLibelleModele
            // 
            this.bLibelleModele.AutoGt = true;
            this.bLibelleModele.ChampSQL = "m.libelle";
            this.bLibelleModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleModele.ColForeColor = System.Drawing.Color.Black;
            this.bLibelleModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelleModele.IconPackImg = null;
            this.bLibelleModele.Lieur = 20;
            this.bLibelleModele.ListView = this.browseListe;
            this.bLibelleModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelleModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleModele.Width = 90;
            // 
            // bLibelleCrit
            // 
            this.bLibelleCrit.AutoGt = true;
            this.bLibelleCrit.ChampSQL = "c.libelle";
            this.bLibelleCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleCrit.ColForeColor = System.Drawing.Color.Black;
            this.bLibelleCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleCrit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelleCrit.IconPackImg = null;
            this.bLibelleCrit.Lieur = 21;
            this.bLibelleCrit.ListView = this.browseListe;
            this.bLibelleCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelleCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bLibelleCrit.Width = 90;
            // 
            // vChoixMvt
            // 
            this.vChoixMvt.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixMvt.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixMvt.IconSize = 32;
            this.vChoixMvt.ImageFromIconPack = null;
            this.vChoixMvt.Location = new System.Drawing.Point(0, 0);
            this.vChoixMvt.MultiLineLabel = true;
            this.vChoixMvt.Name = "vChoixMvt";
            this.vChoixMvt.Size = new System.Drawing.Size(584, 38);
            this.vChoixMvt.TabIndex = 1;
            this.vChoixMvt.TabStop = false;
            this.vChoixMvt.Text = "Liste des modèles du mouvement (F2)";
            this.vChoixMvt.TitreInfo = "Liste des modèles du mouvement (F2)";
            this.vTooltip1.SetToolTip(this.vChoixMvt, "");
            this.vChoixMvt.UseVisualStyleBackColor = true;
            // 
            // vRadioLigne
            // 
            this.vRadioLigne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vRadioLigne.AutoEllipsis = true;
            this.vRadioLigne.Location = new System.Drawing.Point(208, 0);
            this.vRadioLigne.Name = "vRadioLigne";
            this.vRadioLigne.Size = new System.Drawing.Size(376, 44);
            this.vRadioLigne.TabIndex = 1;
            this.vRadioLigne.Text = "Sélection au niveau des lignes de mouvement";
            this.vTooltip1.SetToolTip(this.vRadioLigne, "Sélection au niveau des lignes de mouvement");
            this.vRadioLigne.UseVisualStyleBackColor = true;
            // 
            // vRadioCritMod
            // 
            this.vRadioCritMod.Checked = true;
            this.vRadioCritMod.Location = new System.Drawing.Point(0, 0);
            this.vRadioCritMod.Name = "vRadioCritMod";
            this.vRadioCritMod.Size = new System.Drawing.Size(202, 44);
            this.vRadioCritMod.TabIndex = 0;
            this.vRadioCritMod.TabStop = true;
            this.vRadioCritMod.Text = "Sélection modèles";
            this.vTooltip1.SetToolTip(this.vRadioCritMod, "Sélection au niveau du critère modèle (Couleur ..)");
            this.vRadioCritMod.UseVisualStyleBackColor = true;
            this.vRadioCritMod.CheckedChanged += new System.EventHandler(this.vRadioModele_CheckedChanged);
            // 
            // vTextBoxCB
            // 
            this.vTextBoxCB.Champs = "code";
            this.vTextBoxCB.Dock = System.Windows.Forms.DockStyle.Top;
            this.vTextBoxCB.ForceColor = false;
            this.vTextBoxCB.KeepDisplay = false;
            this.vTextBoxCB.Location = new System.Drawing.Point(0, 82);
            this.vTextBoxCB.Name = "vTextBoxCB";
            this.vTextBoxCB.Size = new System.Drawing.Size(584, 20);
            this.vTextBoxCB.SupportTransparency = false;
            this.vTextBoxCB.TabIndex = 3;
            this.vTextBoxCB.TextInterieur = "Rechercher par codes...";
            this.vTooltip1.SetToolTip(this.vTextBoxCB, "");
            this.vTextBoxCB.TypeRecherche = LectureCodeBarres.TypeRecherche.ParametreModificationSeulementCodesBarres;
            this.vTextBoxCB.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.vTextBoxCB_EvRechercheTerminee);
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.ImageIndex = 0;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.ImageIndex = 1;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vRadioLigne);
            this.vPanel1.Controls.Add(this.vRadioCritMod);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 38);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(584, 44);
            this.vPanel1.TabIndex = 2;
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // vAffichierFicheStock
            // 
            this.vAffichierFicheStock.Appearance = System.Windows.Forms.Appearance.Button;
            this.vAffichierFicheStock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vAffichierFicheStock.ImageFromIconPack = null;
            this.vAffichierFicheStock.Location = new System.Drawing.Point(0, 317);
            this.vAffichierFicheStock.Name = "vAffichierFicheStock";
            this.vAffichierFicheStock.Size = new System.Drawing.Size(584, 24);
            this.vAffichierFicheStock.TabIndex = 6;
            this.vAffichierFicheStock.Text = "Afficher la fiche stock";
            this.vAffichierFicheStock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vTooltip1.SetToolTip(this.vAffichierFicheStock, "");
            this.vAffichierFicheStock.UseVisualStyleBackColor = false;
            this.vAffichierFicheStock.CheckedChanged += new System.EventHandler(this.vAffichierFicheStock_CheckedChanged);
            // 
            // bCodeligne
            // 
            this.bCodeligne.AutoGt = true;
            this.bCodeligne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCodeligne.ColForeColor = System.Drawing.Color.Black;
            this.bCodeligne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCodeligne.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCodeligne.IconPackImg = null;
            this.bCodeligne.ImageIndex = 0;
            this.bCodeligne.InfoToolTip = "Code de la ligne de mouvement";
            this.bCodeligne.Lieur = 2;
            this.bCodeligne.ListView = this.browseListe;
            this.bCodeligne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCodeligne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCodeligne.Text = "Code de la ligne";
            this.bCodeligne.Width = 60;
            // 
            // bMagasin
            // 
            this.bMagasin.AutoGt = true;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ImageIndex = 0;
            this.bMagasin.Lieur = 1;
            this.bMagasin.ListView = this.browseListe;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasin.Width = 60;
            // 
            // bQte
            // 
            this.bQte.AutoGt = true;
            this.bQte.AutoTotal = true;
            this.bQte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bQte.ColForeColor = System.Drawing.Color.Black;
            this.bQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bQte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bQte.FormatChamp = RepCommon.ColumnCasing.Quantite;
            this.bQte.IconPackImg = null;
            this.bQte.Lieur = 8;
            this.bQte.ListView = this.browseListe;
            this.bQte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bQte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bQte.Text = "Quantité";
            this.bQte.Width = 40;
            // 
            // bPa
            // 
            this.bPa.AutoGt = true;
            this.bPa.AutoTotal = true;
            this.bPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa.ColForeColor = System.Drawing.Color.Black;
            this.bPa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa.FormatChamp = RepCommon.ColumnCasing.Montant;
            this.bPa.IconPackImg = null;
            this.bPa.InfoToolTip = "Prix d\'achats total hors taxe";
            this.bPa.Lieur = 9;
            this.bPa.ListView = this.browseListe;
            this.bPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPa.Text = "P.A.H.T";
            this.bPa.Width = 60;
            // 
            // bPvTTC
            // 
            this.bPvTTC.AutoGt = true;
            this.bPvTTC.AutoTotal = true;
            this.bPvTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvTTC.ColForeColor = System.Drawing.Color.Black;
            this.bPvTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvTTC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPvTTC.FormatChamp = RepCommon.ColumnCasing.Montant;
            this.bPvTTC.IconPackImg = null;
            this.bPvTTC.InfoToolTip = "Prix de ventes total toutes taxes confondues";
            this.bPvTTC.Lieur = 10;
            this.bPvTTC.ListView = this.browseListe;
            this.bPvTTC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPvTTC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvTTC.Text = "P.V.T.T.C";
            this.bPvTTC.Width = 60;
            // 
            // bPvHT
            // 
            this.bPvHT.AutoGt = true;
            this.bPvHT.AutoTotal = true;
            this.bPvHT.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvHT.ColForeColor = System.Drawing.Color.Black;
            this.bPvHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvHT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPvHT.FormatChamp = RepCommon.ColumnCasing.Montant;
            this.bPvHT.IconPackImg = null;
            this.bPvHT.InfoToolTip = "Prix de ventes total hors taxe";
            this.bPvHT.Lieur = 11;
            this.bPvHT.ListView = this.browseListe;
            this.bPvHT.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPvHT.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bPvHT.Text = "P.V.H.T.";
            this.bPvHT.Width = 60;
            // 
            // bMagasinLien
            // 
            this.bMagasinLien.AutoGt = true;
            this.bMagasinLien.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasinLien.ColForeColor = System.Drawing.Color.Black;
            this.bMagasinLien.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasinLien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasinLien.IconPackImg = null;
            this.bMagasinLien.Lieur = 1;
            this.bMagasinLien.ListView = this.browseListe;
            this.bMagasinLien.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasinLien.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bMagasinLien.TitreSuperieur = "Couple de magasins";
            this.bMagasinLien.Width = 90;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.ImageIndex = 2;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.White;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.ImageIndex = 3;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle5
            // 
            this.bStyle5.BackColor = System.Drawing.Color.White;
            this.bStyle5.CadreColor = System.Drawing.Color.Black;
            this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle5.IconPackImg = null;
            this.bStyle5.IconSize = 32;
            this.bStyle5.ImageIndex = 4;
            this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle6
            // 
            this.bStyle6.BackColor = System.Drawing.Color.White;
            this.bStyle6.CadreColor = System.Drawing.Color.Black;
            this.bStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle6.IconPackImg = null;
            this.bStyle6.IconSize = 32;
            this.bStyle6.ImageIndex = 5;
            this.bStyle6.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle6.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle6.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bCodeRef
            // 
            this.bCodeRef.AutoGt = true;
            this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
            this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCodeRef.IconPackImg = null;
            this.bCodeRef.ListView = this.browseListe;
            this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            // 
            // BlockListeLigneMVT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vTextBoxCB);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vChoixMvt);
            this.Controls.Add(this.vAffichierFicheStock);
            this.Name = "BlockListeLigneMVT";
            this.Size = new System.Drawing.Size(584, 341);
            this.vTooltip1.SetToolTip(this, "");
            this.Controls.SetChildIndex(this.vAffichierFicheStock, 0);
            this.Controls.SetChildIndex(this.vChoixMvt, 0);
            this.Controls.SetChildIndex(this.vPanel1, 0);
            this.Controls.SetChildIndex(this.vTextBoxCB, 0);
            this.Controls.SetChildIndex(this.browseListe, 0);
            this.vPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#endregion

	}
}
