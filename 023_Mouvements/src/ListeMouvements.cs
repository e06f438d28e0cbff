/*
 * Declares the state of a window derived from VForm: three groups of controls named Cde, Rec and
 * Tra, each with a header Browse grid, a line Browse grid, a split container, buttons, context
 * menu, ReActivation object and BStyle set, plus a few other fields. Only fields are declared
 * here, and none of the controls has an initializer, so every control field stays null until it is
 * assigned.
 */
namespace Mouvements
{
    using AvForm;
    using TelleLio;
    using TelleLio.Lieur;
    using AvTextBox;
    using Browse;
    using Browse = global::Browse;
    using DesignProgress;
    using Filters;
    using Listes;
    using Parametrage;
    using Parametre;
    using norteRo.Metier;
    using norteRo.Metier.Mouvement;
    using PlugIns;
    using RepClient;
    using RepGestionBase;
    using RepGestionSQL;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using utilitaires;
    using VegaControl;
    using VegaControl.Block;
    using VegaControl.Templates;

    public partial class ListeMouvements : VForm
    {
		/// <summary>
		/// Typed as a class nested inside ListeMouvements itself, with no initializer, so it is
		/// null until assigned.
		/// </summary>
		ListeMouvements.ParamListeMouvements _ParamListeMouvements;

        /// <summary>
        /// Initialized to MetierMvt.TypeRealMvt.NONE, so before any other assignment it holds that
        /// value and never the enum's default.
        /// </summary>
        MetierMvt.TypeRealMvt _WinShow = MetierMvt.TypeRealMvt.NONE;

        /// <summary>
        /// These three GenericLieurFiche fields and the LieurFacture below have no initializer, so
        /// any code that reads them before they are set gets null.
        /// </summary>
        GenericLieurFiche _LieurRec;
        GenericLieurFiche _LieurTra;
        GenericLieurFiche _LieurCde;
        LieurFacture _LieuFact;

        /// <summary>
        /// Menu items for the three context menus declared below; like them, each is null until
        /// assigned.
        /// </summary>
        VMenuItem _ReceptCommande;
		VMenuItem _ColCde;
        VMenuItem _ColCdeTra;
        VMenuItem _ColCdePreTra;
        VMenuItem _AnnCdeReliquat;
        VMenuItem _CdeChangeDate;
        VMenuItem _ColRec;
        VMenuItem _ColTra;
        VMenuItem _CloneTra;
        VMenuItem _AnnCde;
        VMenuItem _AnnRec;
        VMenuItem _AnnTra;
        VMenuItem _PrixRec;
        VMenuItem _AnnTraReliquat;
        VMenuItem _AnnTraReliquatAvoir;
        VMenuItem _CoefTra;
        VMenuItem _CloneCde;
        VMenuItem _CloneRec;

        VMenuItem _MAutoCde;
        VMenuItem _MAutoMvt;
        VMenuItem _MAutoTra;
        VMenuItem _EcheancierRec;
        /// <summary>
        /// There is one context menu per group, Cde, Rec and Tra, matching the _LieurCde, _LieurRec
        /// and _LieurTra fields above.
        /// </summary>
        VContextMenu _MCde;
        VContextMenu _MRec;
        VContextMenu _MTra;

        /// <summary>
        /// Starts at 0. As an int rather than a bool it can hold values above one.
        /// </summary>
        int _DisableChangeCollection = 0;

        /// <summary>
        /// Marked internal, not private, so other types in the same assembly can read and set it.
        /// It starts false.
        /// </summary>
        internal bool _ModifFull = false;

		/// <summary>
		/// IContainer is the Windows Forms type for holding components. It has no initializer here,
		/// so it is null until assigned.
		/// </summary>
		private IContainer components;

        #region MisEnPlace

        /// <summary>
        /// There is one split container per group. The naming suggests each one pairs its group's
        /// header grid with its line grid, but the fields themselves do not link them.
        /// </summary>
        private VSplitContainer vSplitContainerRec;

        private VSplitContainer vSplitContainerTra;
		private VSplitContainer vSplitContainerCde;

        /// <summary>
        /// The three header grids browseCde, browseRec and browseTra are internal. The three line
        /// grids browseLigCde, browseLigRec and browseLigTra are private, so only the header grids
        /// can be reached from elsewhere in the assembly.
        /// </summary>
        internal Browse.Browse browseCde;
		private Browse.BrowseColumnHeader bColumnCdeCol;
		private Browse.BrowseColumnHeader bColumnCdeNoCom;
		private Browse.BrowseColumnHeader bColumnCdeDate;
        private Browse.BrowseColumnHeader bColumnCdeMag;
		private Browse.BrowseColumnHeader bColumnCdeFourn;
		private Browse.BrowseColumnHeader bColumnCdeType;
		private Browse.BrowseColumnHeader bColumnCdeLib;
		private Browse.BrowseColumnHeader bColumnCdeQtCom;
		private Browse.BrowseColumnHeader bColumnCdeQtRest;
		private Browse.BrowseColumnHeader bColumnCdeQtRec;
		private Browse.BrowseColumnHeader bColumnCdeQtAnn;
		private Browse.BrowseColumnHeader bColumnCdePa;
		private Browse.BrowseColumnHeader bColumnCdePvTheo;
		private Browse.BrowseColumnHeader bColumnCdePaRest;
		private Browse.BrowseColumnHeader bColumnCdePaTheo;
		private Browse.BrowseColumnHeader bColumnCdeSymb2;
        /// <summary>
        /// Same column naming scheme as the Cde headers above, with the bColumnRec prefix.
        /// </summary>
        internal Browse.Browse browseRec;
		private Browse.BrowseColumnHeader bColumnRecColl;
		private Browse.BrowseColumnHeader bColumnRecCodeEnt;
		private Browse.BrowseColumnHeader bColumnRecCodeEntCde;
		private Browse.BrowseColumnHeader bColumnRecDateLiv;
		private Browse.BrowseColumnHeader bColumnRecMag;
		private Browse.BrowseColumnHeader bColumnRecFourn;
		private Browse.BrowseColumnHeader bColumnRecType;
		private Browse.BrowseColumnHeader bColumnRecLib;
		private Browse.BrowseColumnHeader bColumnRecFrais;
		private Browse.BrowseColumnHeader bColumnRecQtLiv;
		private Browse.BrowseColumnHeader bColumnRecPa;
		private Browse.BrowseColumnHeader bColumnRecPv;
		private Browse.BrowseColumnHeader bColumnRecCoeff;
		private Browse.BrowseColumnHeader bColumnRecSymb2;
		
        /// <summary>
        /// The Tra headers drop the bColumn prefix and use bTra instead. Further Tra headers such
        /// as bTraTag and bTraMagasin are declared after the line grids.
        /// </summary>
        internal Browse.Browse browseTra;
		private Browse.BrowseColumnHeader bTraCollection;
		private Browse.BrowseColumnHeader bTraCodeEnt;
		private Browse.BrowseColumnHeader bTraDate;
		private Browse.BrowseColumnHeader bTraSousType;
		private Browse.BrowseColumnHeader bTraLibelle;
		private Browse.BrowseColumnHeader bTraQtMvt;
		private Browse.BrowseColumnHeader bTraQtAnn;
		private Browse.BrowseColumnHeader bTraQtCde;
        /// <summary>
        /// The line-grid headers use the bColumnLigCde, bColumnLigRec and bLigTra prefixes. More
        /// line headers, such as bligcdetag and bligmvttag, come later in the region.
        /// </summary>
        private Browse.Browse browseLigCde;
		private Browse.BrowseColumnHeader bColumnLigCdeCodeLigne;
		private Browse.BrowseColumnHeader bColumnLigCdeCodeMod;
		private Browse.BrowseColumnHeader bColumnLigCdeRFS;
		private Browse.BrowseColumnHeader bColumnLigCdeDateLiv;
		private Browse.BrowseColumnHeader bColumnLigCdeQtCde;
		private Browse.BrowseColumnHeader bColumnLigCdeQtRest;
		private Browse.BrowseColumnHeader bColumnLigCdeQtRLiv;
		private Browse.BrowseColumnHeader bColumnLigCdeQtAnn;
		private Browse.BrowseColumnHeader bColumnLigCdePa;
		private Browse.BrowseColumnHeader bColumnLigCdePv;
		private Browse.BrowseColumnHeader bColumnLigCdeLibMod;
		private Browse.BrowseColumnHeader bColumnLigCdeLibCrit;
		private Browse.BrowseColumnHeader bColumnLigCdeCat1;
		private Browse.BrowseColumnHeader bColumnLigCdeCat2;
		private Browse.BrowseColumnHeader bColumnLigCdeCat3;
		private Browse.BrowseColumnHeader bColumnLigCdeCat4;
		private Browse.BrowseColumnHeader bColumnLigCdeSaison;
		private Browse.BrowseColumnHeader bColumnLigCdeCollection;
		private Browse.BrowseColumnHeader bColumnLigCdeMarque;
        private Browse.Browse browseLigRec;
		private Browse.BrowseColumnHeader bColumnLigRecCodeLig;
		private Browse.BrowseColumnHeader bColumnLigRecCodeMod;
		private Browse.BrowseColumnHeader bColumnLigRecMarque;
		private Browse.BrowseColumnHeader bColumnLigRecRFS;
		private Browse.BrowseColumnHeader bColumnLigRecCat1;
		private Browse.BrowseColumnHeader bColumnLigRecCat2;
		private Browse.BrowseColumnHeader bColumnLigRecCat3;
		private Browse.BrowseColumnHeader bColumnLigRecCat4;
		private Browse.BrowseColumnHeader bColumnLigRecQtLiv;
		private Browse.BrowseColumnHeader bColumnLigRecPa;
		private Browse.BrowseColumnHeader bColumnLigRecPv;
		private Browse.BrowseColumnHeader bColumnLigRecLibMod;
		private Browse.BrowseColumnHeader bColumnLigRecLibCrit;
		private Browse.BrowseColumnHeader bColumnLigRecColl;
		private Browse.BrowseColumnHeader bColumnLigRecSaison;
        private Browse.Browse browseLigTra;
		private Browse.BrowseColumnHeader bLigTraCodeMod;
		private Browse.BrowseColumnHeader bLigTraCodeLig;
		private Browse.BrowseColumnHeader bLigTraLibMod;
		private Browse.BrowseColumnHeader bLigTraLibCrit;
		private Browse.BrowseColumnHeader bLigTraRFS;
		private Browse.BrowseColumnHeader bLigTraMarque;
		private Browse.BrowseColumnHeader bLigTraCat1;
		private Browse.BrowseColumnHeader bLigTraCat2;
		private Browse.BrowseColumnHeader bLigTraCat3;
		private Browse.BrowseColumnHeader bLigTraCat4;
		private Browse.BrowseColumnHeader bLigTraSaison;
		private Browse.BrowseColumnHeader bLigTraCol;
		private Browse.BrowseColumnHeader bLigTraQtMvt;
		private Browse.BrowseColumnHeader bLigTraQtAnn;
		private Browse.BrowseColumnHeader bLigTraQtCde;
		private Browse.BrowseColumnHeader bLigTraPaCde;
		private Browse.BrowseColumnHeader bLigTraPvTtcCde;
		private Browse.BrowseColumnHeader bLigTraPvHtCde;
		private Browse.BrowseColumnHeader bLigTraPaMvt;
		private Browse.BrowseColumnHeader bLigTraPvTtcMvt;
		private Browse.BrowseColumnHeader bLigTraPvhtMvt;
        /// <summary>
        /// The create, modify and close buttons are VButtonTemplate, while the other action buttons
        /// further down are VButton, so the two sets do not share a declared type.
        /// </summary>
        private VButtonTemplate vButtonCreateRec;
        private VButtonTemplate vButtonModifyRec;
        private VButtonTemplate vButtonModifyCde;
        private VButtonTemplate vButtonCreateCde;
        private VButtonTemplate vButtonModifyTra;
        private VButtonTemplate vButtonCreateTra;
        private VButtonTemplate vButtonFermer;
		private ImageList imageList1;
		/// <summary>
		/// Each group has BStyle fields ending in Aucun, Partiel and Total, plus one ending in Ann
		/// that is declared further down.
		/// </summary>
		private BStyle bStyleCdeAucun;
		private BStyle bStyleCdePartiel;
		private BStyle bStyleCdeTotal;
		private BStyle bStyleRecAucun;
		private BStyle bStyleRecPartiel;
		private BStyle bStyleRecTotal;
		private BStyle bStyleTraAucun;
		private BStyle bStyleTraPartiel;
        private BStyle bStyleTraTotal;
        private VButton vButtonAutomateCde;
        private VButton vButtonAutomateRec;
        private VButton vAutoTra;
        private VSeparator vSeparator1;
        /// <summary>
        /// A single AvCollection field that is not tied by name to any one group.
        /// </summary>
        private AvCollection avCollection1;
        private VButton vButtonRecCde;
        private BrowseColumnHeader bColumnLigRecLigCde;
        private VRetractGroup2 vRetractGroup21;
        private VRetractGroup2 vRetractGroup22;
        private VRetractGroup2 vRetractGroup23;
        private VButton vButtonEtiqRec;
        private VButton vButtonEtiqTra;
		/// <summary>
		/// There is one ReActivation object per group, named with the same Cde, Rec and Tra
		/// suffixes as the grids.
		/// </summary>
		private ReActivation reActivationCde;
		private ReActivation reActivationRec;
		private ReActivation reActivationTra;
        private VButton vButtonMajTra;
		private BrowseColumnHeader bTag;
        /// <summary>
        /// This context menu and its four items are named with Bon, Edit and Reliquats and are not
        /// tied to the _MCde, _MRec and _MTra menus.
        /// </summary>
        private VContextMenu vContextMenuBonTra;
        private VMenuItem vMenuItemEditBon;
        private VMenuItem vMenuItemSep;
        private VMenuItem vMenuItemEditAnnul;
        private VMenuItem vMenuItemEditPreuve;
        private VMenuItem vMenuItemReliquats;
        private BStyle bStyleTraAnn;
        private BStyle bStyleRecAnn;
        private BStyle bStyleCdeAnn;
        private BrowseColumnHeader bColumnRecEcheance;
        /// <summary>
        /// Four styles named with Echeance, alongside the bColumnRecEcheance header declared just
        /// above.
        /// </summary>
        private BStyle bStyleEcheancePartiel;
        private BStyle bStyleEcheanceRetard;
        private BStyle bStyleEcheanceReglee;
        private BStyle bStyleEcheanceNope;
        private BrowseColumnHeader bTagMvt;
        private BrowseColumnHeader bTraTag;
		private BrowseColumnHeader bColumnLigCdePvHt;
		private BrowseColumnHeader bColumnLigRecPvHT;
		private BrowseColumnHeader bColumnCdePvHTTheo;
		private BrowseColumnHeader bColumnRecPvHT;
		private BrowseColumnHeader bPamcde;
		private BrowseColumnHeader bPvmcde;
		private BrowseColumnHeader bPamrec;
		private BrowseColumnHeader bPvmrec;
		private BrowseColumnHeader bTraDateValidation;
		private BrowseColumnHeader bTraPaCde;
		private BrowseColumnHeader bTraPvTtcCde;
		private BrowseColumnHeader bTraPvHtCde;
		private BrowseColumnHeader bTraPaMvt;
		private BrowseColumnHeader bTraPvTtcMvt;
		private BrowseColumnHeader bTraPvhtMvt;
		private BrowseColumnHeader bTraMagasin;
		private BrowseColumnHeader bTraMagasinLien;
        private VPanelMetro vPanelAction;
        /// <summary>
        /// Eight VRadioButton fields are declared in all, five here and three more further down,
        /// all in this region.
        /// </summary>
        private VRadioButton vrReceptionTra;
        private VRadioButton vrEmissionTra;
        private VRadioButton vrCommandInterne;
        private VRadioButton vrReceptionFournisseur;
        private VRadioButton vrCommandeFournisseur;
        /// <summary>
        /// Three panels named with the Tra, Cde and Recep suffixes. Their contents are not set by
        /// these declarations.
        /// </summary>
        private VPanel vPanelTra;
        private VPanel vPanelCde;
        private VPanel vPanelRecep;
        private VSeparator vSeparator2;
        private VSeparator vSeparator3;
        private ImageList imageMenu;
        /// <summary>
        /// Nine numbered styles, bStyle1 to bStyle9. Their declaration order, with 7 to 9 before 4
        /// to 6, has no effect, since field order does not change how the fields are used.
        /// </summary>
        private BStyle bStyle1;
        private BStyle bStyle2;
        private BStyle bStyle3;
        private BStyle bStyle7;
        private BStyle bStyle8;
        private BStyle bStyle9;
        private BStyle bStyle4;
        private BStyle bStyle5;
        private BStyle bStyle6;
        private VButton vButtonBonsCde;
        private VButton vButtonEtiqCde;
        private VButton vButtonBonsRec;
        private VButton vButtonBonsTra;
        private VRadioButton vrDevis;
        private VRadioButton vrRetroCession;
        private VRadioButton vrCommandeClient;
        private BrowseColumnHeader bCFacture;
        private VButton vButtonEtqTraLig;
        private BrowseColumnHeader bTraLien;
        private BrowseColumnHeader bCoef;
        private BrowseColumnHeader bTraAncien;
		private BrowseColumnHeader bTraFournisseur;
        private VButton vTravau;
        private BrowseColumnHeader bEntete;
        private VButton vBMajCde;
        private VButton vBMajRec;
        private BrowseColumnHeader bCodeReftra;
        private BrowseColumnHeader bCodeRefcde;
        private BrowseColumnHeader bCodeRefrec;
        private BrowseColumnHeader bCoefCde;
        private BrowseColumnHeader bColumnCdeCodeEntCde;
        private BrowseColumnHeader bRecTagCde;
        private BrowseColumnHeader bRecTagCRC;
        private BrowseColumnHeader bTagCdeCRC;
        /// <summary>
        /// This VButton and the _ModifFull flag above share a name but are separate fields; nothing
        /// in these declarations links them.
        /// </summary>
        private VButton vModifFull;
        private BrowseColumnHeader bFrais;
		private BrowseColumnHeader bCoefPaTaxe;
		private BrowseColumnHeader bligcdetag;
		private BrowseColumnHeader bligmvttag;
		private BrowseColumnHeader bMvtligtag;
		/// <summary>
		/// One Etiquette header per group, named for Rec, Cde and Tra, each declared here as a
		/// separate field.
		/// </summary>
		private BrowseColumnHeader bRecEtiquette;
		private BrowseColumnHeader bCdeEtiquette;
		private BrowseColumnHeader bTraEtiquette;
        private BrowseColumnHeader bPrixModif;
		/// <summary>
		/// Note headers are declared for the Rec and Cde names only. Like every field in this
		/// region, they have no initializer.
		/// </summary>
		private BrowseColumnHeader bRecNote;
		private BrowseColumnHeader bCdeNote;
		#endregion MisEnPlace
    }
}
