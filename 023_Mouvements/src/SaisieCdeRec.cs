using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AvForm;
using AvForm.VirtualForms;
using static TemplateObjet.ParamsControl.LocalComportement;
using VegaControl;
using Parametre;
using Parametrage;
using RepGestionBase;
using TemplateRecord;
using RepGestionSQL;
using LienSGBDM;
using SqlPhotosCollection.MiniPhoto;
using SqlPhotosCollection;
using utilitaires;
using LoadResources;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierEntrer;
using static norteRo.Metier.Mouvement.MetierMvt;
using static norteRo.Metier.Mouvement.MetierModele;
using norteRo.Metier.BaseSetup;
using AvTextBox;
using TelleLio;
using TelleLio.Gencod;
using Listes;
using Mouvements.SaisieLignes;
using Filters;
using logger;

namespace Mouvements
{
	#region classe SaisieCderec

	/// <summary>
	/// Classe qui contient un enregistrement
	/// Il s'agit d'un mouvement de type cde rec ( entrée de stock)
	/// </summary>
	internal partial class SaisieCdeRec : RecordMetier
	{
		/// <summary>
		/// Type de saisie champ créé pour être différent du type de mouvement 
		/// Il s'agit d'une saisie de commande ou de réception 
		/// Il permet en en plus de paramétrer le formulaire en fonction du context, par exemple masquer les gencod en cas de commande
		/// </summary>
		public const int TypeSaisie = 4;


		norteRo.Metier.Mouvement.MetierEntrer.Ligne _Ligne;
		norteRo.Metier.Mouvement.MetierEntrer.Detail _Detail;
		long? OldRFS;


		#region variable privé CDéc 
		long? _No_Saison;

        private AvForm.VCtrlHotSpot _ErrorLibCrit;
        private Listes.BColumnHeader[] _ListeTailleInfos;
		private norteRo.Metier.Mouvement.MetierModele.CritMod _FilterCrit;
		AvForm.VCtrlHotSpot _CtrlHotSpot;

		private norteRo.Metier.BaseSetup.MetierMonnaiesParites _UniqueSecondCurrency;

		private bool _bUseEnteteCurrency;

		/// <summary>
		/// gestion des magasins
		/// par défaut les magasins sont déterminé par défaut en Bdd, 
		/// en l'occurence on peut avoir besoin d'un cotntexte
		/// </summary>
		private Utilitaires.CMagasins _Magasins;

		/// <summary>
		/// Permet de savoir si la le contrôle 
		/// dont on veut les infos correspond au tootal des qté, toute les qté,
		/// </summary>
		private int _InfosQteTotale;

		/// <summary>
		/// Permet de savoir si la le contrôle 
		/// dont on veut les infos correspond au tootal des qté, toute les qté,
		/// </summary>
		private int _InfosQteStock;

		/// <summary>
		/// Le hotSpot qui doit se greffer sur la Qté
		/// Permettra de drager les quantités et de les modifier directement depuis la grille
		/// </summary>
		AvForm.VCtrlHotSpot _VCtrlHotSpotQte;

		/// <summary>
		/// Le hotSpot qui doit se greffer sur la colonne de prix
		/// </summary>
		AvForm.VCtrlHotSpot _VCtrlHotSpotPrix;
		AvForm.VCtrlHotSpot _VCtrlHotSpotCritere;
		AvForm.VCtrlHotSpot _VCtrlHotSpotCritere2;
		VegaControl.VMenuItem _AllAllAll;
		VegaControl.VMenuItem _PrixAllCritMagQte;
		VegaControl.VMenuItem _PrixAllCritQte;
		VegaControl.VMenuItem _PrixAllMagQte;
		VegaControl.VMenuItem _PrixAllVideQte;
		VegaControl.VMenuItem _PrixAllCritMagPrix;
		VegaControl.VMenuItem _PrixAllCritPrix;
		VegaControl.VMenuItem _PrixAllMagPrix;
		VegaControl.VMenuItem _PrixAllVidePrix;
		VegaControl.VMenuItem _PrixPvModif;
		VegaControl.VMenuItem _QteAllCritMagQte;
		VegaControl.VMenuItem _QteAllCritQte;
		VegaControl.VMenuItem _QteAllMagQte;
		VegaControl.VMenuItem _QteAllVideQte;
		VegaControl.VMenuItem _QteStockQte;
		VegaControl.VMenuItem _QteColleModele;
		VegaControl.VMenuItem _QtePvModif;
		VegaControl.VMenuItem _PrixBlockPrix;
		VegaControl.VMenuItem _PrixBlockQte;
		VegaControl.VMenuItem _QteBlockQte;

        VegaControl.VMenuItem _QteAutoMenu;
		VegaControl.VMenuItem _QteAutoCritMod;
		VegaControl.VMenuItem _QteAutoMagasin;
		VegaControl.VMenuItem _QteAutoPrixDiff;
		VegaControl.VMenuItem _QteAuto;

		VegaControl.VMenuItem _QteGrille;
		VegaControl.VMenuItem _QteDonnee;
		VegaControl.VMenuItem _QteDonneeTotal;
		VegaControl.VMenuItem _QteDonneeVte;
		VegaControl.VMenuItem _QteDonneeCde;
		VegaControl.VMenuItem _QteDonneeCdeCli;
		VegaControl.VMenuItem _QteDonneeStock;
		VegaControl.VMenuItem _Spe1;
		VegaControl.VMenuItem _Spe2;

		/// <summary>
		/// definit si on est en qté unique ou non
		/// </summary>
		private bool _Monomarque;

		private DatasCdeRec _DatasCdeRec;
		private LignesCommande _LignesCde;
		private LignesReception _LignesRec;
		private ReceptionSurCommande.LignesRepCde _LignesRecCde;
		private bool _bCreationModele; // permet de determiné si les magasins seront ceux 
		#endregion

		#region gestion des traitement pour la flag visual
		/// <summary>
		/// permet de savoir s'il faut suggérer  les qtés avec les valeurs 
		/// des lignes suivants
		/// </summary>
		private bool _QteIdent;
		/// <summary>
		/// permet de savoir s'il acompleter
		/// avec les autres magasins 
		/// pour le moment on arrêtera le controle 
		/// comme dans prix diff
		/// je definis cependant un flag, si on veut le modifier pour autoriser 
		/// à completer sur autres magasins
		/// </summary>
		private bool _QteCritMod;
		/// <summary>
		/// permet de savoir s'il faut associer les qté des magasins 
		/// pour ensuite completer les autres magasins
		/// </summary>
		private bool _QteMagasin;
		/// <summary>
		/// permet de recuperer les prix_diff pour completer
		/// </summary>
		private bool _QtePrixDiff;
		/// <summary>
		/// Modification du PV
		/// Ce flag gudie l'appel à la méthode de modification du PV et la recuperation
		/// des prix à partir du pv
		/// </summary>
		private bool _PvModif;
		/// <summary>
		/// garde la valeur des quantité à suggérer
		/// </summary>
		private int _SauveQte;
		/// <summary>
		/// Monnaie courante avant
		/// </summary>
		private norteRo.Metier.BaseSetup.MetierMonnaiesParites _CurrentMonnaie;

		#endregion

		#region variable de traitement locale pour les flag
		/// <summary>
		/// code saison dispo dans la grille saison
		/// </summary>
		LanveTo.GrilleNiveau.AvGrilleNiveau avGrilleNiveau4;
		LanveTo.GrilleNiveau.AvGrilleNiveau avGrilleNiveau3;
		LanveTo.GrilleNiveau.AvGrilleNiveau avGrilleNiveau2;
		LanveTo.GrilleNiveau.AvGrilleNiveau avGrilleNiveau1;
		LanveTo.Saison.AvSaison avGrilleSaison1;

		/// <summary>
		/// permet de savoir quel donnée affciher
		/// dans afficheur
		/// </summary>
		private bool _IsTotal;
		private bool _IsCde;
		private bool _IsVte;
		private bool _IsStock;
		private bool _IsCdeCli;

		/// <summary>
		///  flag d'erreur de saisie sert au fonction check qu'il faut garder separé
		///  pour éviter le refactoring car cette fonction est intégré à l'eworkflow et qu'il n'est pas anodin de le toucher
		/// </summary>
		private bool _Erreur_w;



		/// <summary>
		/// Gestion des affiliations
		/// </summary>
		private bool _Affiliation;
		#endregion

		#region gestion des doublons
		/// <summary>
		/// dictionnaire de doublon qui permet de saisir une quantité différente de zéro lorsqu'on la suggère pour complétion des magasins
		/// une fois la première saisie effectué le magasin seras supprimée de me dictionnaire ce qui nous permet au prochain tour
		/// de mettre la valeur contenu dans le dico doublon, depuis le déclanchement de l'event dans browse qté HandleObjectDrawed
		/// </summary>
		Dictionary<long, List<norteRo.Metier.Mouvement.MetierEntrer.Detail>> dicMagasinDetail;
		#endregion

		/// <summary>
		/// permet de gerer le focus sur les lignes
		/// </summary>
		norteRo.Metier.Mouvement.MetierEntrer.Ligne _Lastselect;

		norteRo.Metier.BaseSetup.MetierMonnaiesParites.Parite _UniqParite;


		int cpt_reentrance = 0;

		#region contrôles
		private System.ComponentModel.IContainer components;
		private global::Browse.BrowseColumnHeader bColLibCrit;
		private global::Browse.BrowseColumnHeader bNiveau1;
		private global::Browse.BrowseColumnHeader bNiveau2;
		private global::Browse.BrowseColumnHeader bNiveau3;
		private global::Browse.BrowseColumnHeader bNiveau4;
		private global::Browse.BrowseColumnHeader bSaison;
		private global::Browse.BrowseColumnHeader bPrixDiff;
		private global::Browse.BrowseColumnHeader bMarque1;
		private global::Browse.BrowseColumnHeader bMarque2;
		private global::Browse.BrowseColumnHeader bMarque3;
		private global::Browse.BrowseColumnHeader bMarque4;
		private global::Browse.BrowseColumnHeader bMarque5;
		private global::Browse.BrowseColumnHeader bMarque6;
		private VegaControl.VButton vButtonModifyModele;
		private VegaControl.VButton vButtonReloadModele;
		private VegaControl.VButton vButtonTemplateDelete;
		private VegaControl.VButton vButtonTemplateCreate;
		private VegaControl.VButton vButtonProgressif;
		private VegaControl.VButton vButtonUnique;
		private AvTextBox.AvRecherche avRechMarque;
		private AvTextBox.AvRechFile avRechFileTVA;
		private AvTextBox.AvRechFile avRechFileCat4;
		private AvTextBox.AvRechFile avRechFileCat2;
		private AvTextBox.AvRechFile avRechFileGT;
		private AvTextBox.AvRechFile avRechFileEtiquette;
		private AvTextBox.AvRechFile avRechFileCat1;
		private AvTextBox.AvRechFile avRechFileRFS;
		private AvTextBox.AvRechFile avRechFileCat3;
		private VegaControl.VLabel vLabelLibModele;
		private VegaControl.VPanel vPanelModele;
		private VegaControl.VLabel vLabelMarque;
		private VegaControl.VLabel vLabelMultiplicateur;
		private VegaControl.VLabel vLabelTVA;
		private VegaControl.VLabel vLabelGT;
		private VegaControl.VLabel vLabelEtiquette;
		private VegaControl.VLabel vLabelRFS;
		private AvTextBox.AvCustomLabel avCustomLabelCat1;
		private AvTextBox.AvCustomLabel avCustomLabelCat2;
		private AvTextBox.AvCustomLabel avCustomLabelCat3;
		private AvTextBox.AvCustomLabel avCustomLabelCat4;
		private VegaControl.VFlowPanelResize vFlowPanelInfosModele;
		private VegaControl.VPanelFlow vPanelMarque;
		private VegaControl.VPanelFlow vPanelTVA;
		private VegaControl.VPanelFlow vPanelGT;
		private VegaControl.VPanelFlow vPanelCat1;
		private VegaControl.VPanelFlow vPanelCat2;
		private VegaControl.VPanelFlow vPanelCat3;
		private VegaControl.VPanelFlow vPanelCat4;
		private VegaControl.VPanelFlow vPanelEtiquette;
		private VegaControl.VPanelFlow vPanelRFS;
		private VegaControl.VPanelFlow vPanelLibelle;
		private VegaControl.VNumericUpDown vNumericFournMulti;
		public SaisieLignes.BrowseCritere browseCriteres;
		private SaisieLignes.BrowsePrix browsePrix;
		private Listes.BStyle bStyle1;
		private Listes.BStyle bStyle2;
		private Listes.BStyle bStyleDisabledQte;
		private Listes.BStyle bStyleCde;
		private Listes.BStyle bStyleCdeClient;
		private Listes.BStyle bStyleVte;
		private Listes.BStyle bStyleStock;
		private Listes.BStyle bStyleDisabledPrice;
		private LienSGBDM.UIs.SchemaTextBox schemaTextBoxLibModele;
		private VegaControl.VCheckBox vCheckBoxCreateModele;
		private LienSGBDM.UIs.FileSchema TableSchemaArticle;
		private LienSGBDM.UIs.FileSchema fileCode;
		private LienSGBDM.UIs.FileSchema fileModele;
		private VegaControl.VSplitContainer vSplitPhoto;
		private SqlPhotosCollection.MiniPhoto.DiaporamaModele diaporama1;
		private TelleLio.Gencod.AvGencods avGencods1;
		private VegaControl.VTabControl vTabSaisie;
		private VegaControl.VTabPage vTabQte;
		private VegaControl.VTabPage vTabPrix;
		private VegaControl.VTabPage vTabGencods;
		private VegaControl.VTabControl vTabControlQte;
		private VegaControl.VTabPage vTabPage1;
		private SaisieLignes.BrowseQte browseQte;
		private VegaControl.VTabPage vTabPage2;
		private VegaControl.VTabPage vTabPage3;
		private VegaControl.VFlowPanelResize vFlowPanelResizeQte;
		private VegaControl.VPanelFlow vPanelFlowDate;
		private VegaControl.VLabel vLabelDatePrevLiv;
		private AvForm.AvDate avDatePrevLiv;
		private VegaControl.VPanelFlow vPanelFlowMag;
		private AvTextBox.AvMagasin avMagasinQTe;
		private VegaControl.VPanelFlow vPanelFlowCrit;
		private AvTextBox.AvCritereManuel avCritereManuel1;
		private VegaControl.VTabPage vTabArrondi;
		private Parametrage.Controls.ControlArrondi controlArrondi1;
		private VegaControl.VSplitContainer vBlock1;
		private VegaControl.VSplitContainer vBlock2;
		private VegaControl.VPanel vPanelBlock;
		private VegaControl.VTabPage tabPageInfosCrits;
		private VegaControl.VTabPage tabPageInfosGen;
		private SaisieLignes.BrowseInfo browseInfos;
		private VegaControl.VCheckBox vCheckBoxMemeParam;
		private VegaControl.VCheckBox vCheckBoxMemeCrite;
		private VegaControl.VCheckBox vCheckPhoto;
		private VegaControl.VTabPage tabPageInfosPlan;
		private VegaControl.VTabPage vTabPage4;
		private PlanAchat.InfoPlan infoPlan1;
		private VegaControl.VCheckBox vCheckGratuit;
		private Listes.BColumnHeader bDateLiv1;
		private Listes.BColumnHeader bDateLiv2;
		private Listes.BColumnHeader bDateVte1;
		private Listes.BColumnHeader bDateVte2;
		private SaisieLignes.AfficheurDonnee vAfficheurDonnee;
		private SelectionUniversel.Control.AvSelectModele avSelectModele1;
		private VegaControl.VCheckBox vCheckBoxInfoCdeCli;
		private VegaControl.VCheckBox vCheckBoxInfoStocks;
		private VegaControl.VCheckBox vCheckBoxInfoVentes;
		private VegaControl.VCheckBox vCheckBoxInfoCommandes;
		private VegaControl.VTabPage vTabPageInfoRenta;
		private SaisieLignes.InfosRentabilite vInfosRenta;
		private VegaControl.VPanel vInfoModele;
		private VegaControl.VPanel vInfoCritere;
		private VegaControl.VLabel vlInfoModele;
		private VegaControl.VLabel vlInfoCritere;
		private Listes.BStyle bStyleSaisie;
		private VegaControl.VButton vAutreDate;
		private VegaControl.VButton vreloaddate;
		private VegaControl.VPanelFlow vPanelZone;
		private LienSGBDM.UIs.SchemaTextBox schemaZone;
		private VegaControl.VLabel vLabel1;
		private Listes.BColumnHeader bZonage;
		private VegaControl.VPanelFlow vPanelFlowPlus;
		private VegaControl.VButton vButton1;
		private VegaControl.VButton vButton2;
		private VegaControl.VPanelFlow vPanelWarCP;
		private VegaControl.VLabel vLWarningCP;
		private VegaControl.VPanelFlow vPanelFlow1;
		private AvForm.AvDate avDateRef;
		public VegaControl.AvComboBoxEnum vModeleSuivie;
		private VegaControl.VPanel vPanel1;
		private VegaControl.VPanel vPanel2;
		#endregion

		#region Gestion de la vue

		/// <summary>
		/// Création de la fenettre graphique
		/// </summary>
		/// <param name="Parent"></param>
		/// <returns></returns>
		public override VForm CreateRecordWindow(Form Parent)
		{
			VForm Dlg = base.CreateRecordWindow(Parent);
			((ThemeForm)Dlg).NomDeSauveGarde = "SaisirCdeRec+Ligne";
			return Dlg;
		}

		/// <summary>
		/// Connexion de la fenettre graphique
		/// </summary>
		/// <param name="Data"></param>
		public override void SetBrowseContext(object Data)
		{
			object[] _Infos;

			_Infos = (object[])Data;
			_DatasCdeRec = (DatasCdeRec)_Infos[0];
			// OnOpeningCreation runs before _InfoSaisieCdeRec receives the MetierEntrer, so
			// whatever it prepares must not rely on that link yet. Keep this order when adding
			// steps.
			OnOpeningCreation();


			_InfoSaisieCdeRec.MetierEntrer = _DatasCdeRec.MetierEntrer;



			// Any double-currency number on the entry switches the display into FalseSD mode. A
			// null number turns it off, so the flag is reset on every call.
			long? NoDouble = _DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie();
			if (NoDouble != null)
			{
				vAfficheurDonnee.FalseSD = true;
			}
			else
			{
				vAfficheurDonnee.FalseSD = false;
			}


			_InitDataCdeRec();


			_LigMulti = Convert.ToString(_Infos[1]);
			string _LibelleCrit = Convert.ToString(_Infos[2]);
			string _SauveMagasin = Convert.ToString(_Infos[3]);

			switch (_DatasCdeRec.TypeEntete)
			{
				case TypeRealMvt.EntrerMvt:
					// For a goods entry, [4] is either receipt lines taken from an order or plain
					// receipt lines. Only one of _LignesRecCde and _LignesRec is filled. Any other
					// non-null type makes the cast throw.
					if (_Infos[4] is ReceptionSurCommande.LignesRepCde)
					{
						_LignesRecCde = (ReceptionSurCommande.LignesRepCde)_Infos[4];
					}
					else
					{
						_LignesRec = (LignesReception)_Infos[4];
					}
					break;
				case TypeRealMvt.CdeClient:
					_LignesCde = (LignesCommande)_Infos[4];
					break;
			}

			// The criterion and store filters carried over from a modification are set only when a
			// store was passed. An empty store leaves both filters untouched, even if a criterion
			// label was given.
			if (_SauveMagasin != "")
			{
				_Filter_crit_from_modif = _LibelleCrit;
				_Filter_mag_from_modif = _SauveMagasin;
			}


			// The purchase-price column is hidden only when the coefficient is exactly 1 and the
			// coefficient is active. Any other coefficient keeps the column visible.
			if (_DatasCdeRec.MetierEntrer.GetAllCoefPa() == 1 && _DatasCdeRec.ActiveCoefPA)
			{
				browseQte.QtePA.NonVisible = true;
			}

			_CommentSaisir();

			// The title follows the movement flag type of the entry.
			Text = EnteteReception.TextType(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
		}
		#endregion



		protected override string GetSQLTableName()
		{
			// Before the context is set, _DatasCdeRec is null, and the table name falls back to
			// the movement lines.
			if (_DatasCdeRec != null)
			{
				switch (_DatasCdeRec.TypeEntete)
				{
					case TypeRealMvt.EntrerMvt:
						return "ligmvt";
					case TypeRealMvt.CdeClient:
						return "ligcde";
				}
			}

			return "ligmvt";
		}

		#region methode de retour du metier
		/// <summary>
		/// ici on utilise le metier entrer puisque mouvements la lignedemandre les des méthodes définis à ce niveaux
		/// </summary>
		/// <param name="LoadingTraitment"></param>
		/// <returns></returns>
		protected override RepMetier.CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
		{
			return _DatasCdeRec.MetierEntrer;
		}

		protected override RepMetier.CMetier CreationMetier()
		{
			return _DatasCdeRec.MetierEntrer;
		}
		#endregion

		#region gestion du titre
		protected override string GetTitleOnCreate()
		{
			if (_DatasCdeRec != null && _DatasCdeRec.TypeEntete == TypeRealMvt.EntrerMvt)
			{
				return EnteteReception.TextType(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
			}
			else
			{
				switch (_DatasCdeRec.TypeEntete)
				{
					case TypeRealMvt.EntrerMvt:
						return LoadPack.Translate("Saisie des nouvelles lignes de réceptions");
					case TypeRealMvt.CdeClient:

						return LoadPack.Translate("Saisie des nouvelles lignes de commandes");
				}
			}
			return base.GetTitleOnCreate();
		}

		protected override string GetTitleOnUpdate()
		{
			if (_DatasCdeRec != null && _DatasCdeRec.TypeEntete == TypeRealMvt.EntrerMvt)
			{
				return EnteteReception.TextType(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
			}
			else
			{
				switch (_DatasCdeRec.TypeEntete)
				{
					case TypeRealMvt.EntrerMvt:
						return LoadPack.Translate("Modification des lignes de réceptions");
					case TypeRealMvt.CdeClient:
						// In full-modification mode, the order title shows the closing state.
						if (_DatasCdeRec != null && _DatasCdeRec.MetierEntrer != null && _DatasCdeRec.MetierEntrer.ModifFull)
						{
							return "Modification des lignes de commandes (Clôture)";
						}
						return LoadPack.Translate("Modification des lignes de commandes");
				}
			}
			return base.GetTitleOnUpdate();
		}
		#endregion




		#region Valdation des données saisis

		/// <summary>
		/// With no model at all, every check below is skipped and the entry is accepted as is.
		/// </summary>
		protected override bool CheckData()
		{
			//on check les memo, 
			//ici c'est sur la creation du mouvement
			// entête lui meme, pas les lignes de mouvements
			if (_DatasCdeRec.MetierEntrer.MetierModele == null)
			{
				return true;
			}

			// On model creation, the code and properties are pushed into the model before
			// validation, so they are part of the save even when a later check fails. Internal
			// properties are pushed with their ID requirement switched off.
			if (_DatasCdeRec.MetierEntrer.MetierModele.IsCreation())
			{
				_DatasCdeRec.MetierEntrer.MetierModele.SetModeleCode_Modele(avSelectModele1.ModeleText);
				foreach (Proprieter p in listProprieter)
					// si la propriété est interne on met besoinID à false
					_DatasCdeRec.MetierEntrer.MetierModele.SetModelePropriete(p.GetNiveau(), p.GetValue(), p.GetTypePropriete() != TemplateObjet.ParamsControl.LocalComportement.TypePropriete.internelle); // on prépare le metier à la sauvegarde puis setbrowsecontext est appelé
			}

			#region fermeture de tooltip virtuel
			// Warning markers left from a previous attempt are closed first, so only errors found
			// in this pass stay on screen.
			if (_VCtrlHotSpotQte != null)
			{
				_VCtrlHotSpotQte.Close();
				_VCtrlHotSpotQte = null;
			}

			if (_VCtrlHotSpotCritere != null)
			{
				_VCtrlHotSpotCritere.Close();
				_VCtrlHotSpotCritere = null;
			}

			if (_VCtrlHotSpotCritere2 != null)
			{
				_VCtrlHotSpotCritere2.Close();
				_VCtrlHotSpotCritere2 = null;
			}

			if (_VCtrlHotSpotPrix != null)
			{
				_VCtrlHotSpotPrix.Close();
				_VCtrlHotSpotPrix = null;
			}
			#endregion

			bool bOK = true;

			#region la grille des critères

			if (browseCriteres.Items.Count == 0)
			{
				_VCtrlHotSpotCritere = new AvForm.VCtrlHotSpot(browseCriteres, 0x9000001);
				bOK = false;
			}
			else
			{
				// Both criterion checks store their marker in the same field. When both fail, the
				// second marker replaces the reference to the first.
				if (!_CheckUniqueCritmod())
				{
					_VCtrlHotSpotQte = new AvForm.VCtrlHotSpot(browseCriteres, 0x900001C);
					bOK = false;
				}

				if (!_CheckSaisieCritmod())
				{
					_VCtrlHotSpotQte = new AvForm.VCtrlHotSpot(browseCriteres, 0x9000033);
					bOK = false;
				}
			}

			if (_DatasCdeRec.MetierEntrer.MetierModele.CheckDoublon())
			{
				// fleche vert dans la saisie des critères si doublons il s'agit du meme controle que si les magasins sont en doubles
				_VCtrlHotSpotCritere = new AvForm.VCtrlHotSpot(browseCriteres, 0x900001C);
				bOK = false;
			}
			#endregion

			if (_IsQteControl())
			{
				#region ligne globale dans le détail, et ligne globale où le critmod est un pm.

				int qte = 0;
				int qte_gratuite = 0;
				foreach (norteRo.Metier.Mouvement.MetierEntrer.Ligne l in _DatasCdeRec.MetierEntrer.GetLignes())
				{
					foreach (norteRo.Metier.Mouvement.MetierEntrer.Detail det in l.GetDetails())
					{
						// The first detail that has a quantity but no purchase price stops both
						// loops. Only the quantities read up to that point are counted. This check
						// is skipped when affiliation is on or prices are not in use.
						if (det.Qte > 0 && det.PCF == 0 && !_Affiliation && _IsPrix())
						{
							_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150994982);// si c'est une ligne globale et qu'il n'y a pas de prix
							bOK = false;
							break;
						}
						// Quantities are counted as absolute values, so returns count as entered
						// goods. For example, +3 and -3 give 6, not 0. Only an entry with no
						// quantity at all is refused.
						qte += Math.Abs(det.Qte);
						qte_gratuite += det.QteGratuite;

					}
					if (_VCtrlHotSpotPrix != null)
					{
						break;
					}
				}

				// des qté doivent avoir ete saisie 
				//sauf que si ce n'est pas le pm qui est utilisé la somme des ligne de détail doit etre >0 sinon alerte
				if (qte == 0)
				{

					_VCtrlHotSpotQte = new AvForm.VCtrlHotSpot(browseQte, 0x9000001); // on affiche un invalidsignwarning fleche vert
					bOK = false;

				}
				else
				{
					// listing de la qté unitaire
					if (vCheckGratuit.Checked)
					{
						var listingByTaille = new Dictionary<long?, QteGratuite>();
						foreach (norteRo.Metier.Mouvement.MetierEntrer.Ligne l in _DatasCdeRec.MetierEntrer.GetLignes())
						{
							// Lines whose criterion is Pm are pooled by size across all such
							// lines. For example, for one size, quantities 2 and 1 with free
							// quantities 1 and 1 give 3 against 2, which is accepted.
							if (l.CritMod.Pm)
							{
								foreach (norteRo.Metier.Mouvement.MetierEntrer.Detail det in l.GetDetails())
								{
									Taille t = det.GetTaille();
									if (listingByTaille.ContainsKey(t.No_LibTaille))
									{
										listingByTaille[t.No_LibTaille].Qte += det.Qte;
										listingByTaille[t.No_LibTaille].Gratuite += det.QteGratuite;

									}
									else
									{
										var tempGratuite = new QteGratuite();
										tempGratuite.Qte = det.Qte;
										tempGratuite.Gratuite = det.QteGratuite;
										listingByTaille.Add(t.No_LibTaille, tempGratuite);
									}

								}
								continue;
							}

							// For other lines, the comparison uses the totals of the whole entry
							// computed above, with quantities taken as absolute values, not the
							// total of the current line.
							if (qte_gratuite > qte)
							{
								_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150995012);
								bOK = false;
							}
						}

						foreach (QteGratuite af in listingByTaille.Values)
						{
							if (af.Gratuite > af.Qte)
							{
								_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150995012);
								bOK = false;
								break;
							}

						}
					}
					else
					{
						foreach (norteRo.Metier.Mouvement.MetierEntrer.Ligne l in _DatasCdeRec.MetierEntrer.GetLignes())
						{
							// Without the checkbox, Pm lines are compared detail by detail, and
							// the break leaves only the detail loop.
							if (l.CritMod.Pm)
							{
								foreach (norteRo.Metier.Mouvement.MetierEntrer.Detail det in l.GetDetails())
								{
									if (det.QteGratuite > det.Qte)
									{
										_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150995012);
										bOK = false;
										break;
									}
								}
								continue;
							}


							// Without the checkbox, each non-Pm line is compared on its own
							// totals, here with signed quantities. The entry-wide totals are reset
							// for that purpose.
							qte_gratuite = 0;
							qte = 0;
							foreach (norteRo.Metier.Mouvement.MetierEntrer.Detail det in l.GetDetails())
							{
								qte_gratuite += det.QteGratuite;
								qte += det.Qte;
							}
							if (qte_gratuite > qte)
							{
								_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150995012);
								bOK = false;
								break;
							}
						}
					}
				}

				#endregion
			}
			else
			{
				// les prix ne sont pas obligatoires contrôle indépendant de la qté et du nombre de magasin
				foreach (norteRo.Metier.Mouvement.MetierEntrer.Ligne l in _DatasCdeRec.MetierEntrer.GetLignes())
				{
					int count = 0;
					foreach (norteRo.Metier.Mouvement.MetierEntrer.Detail det in l.GetDetails())
					{
						// When prices are not in use, every detail counts, so this check can only
						// fail when prices are in use and a line has no detail with a sale price.
						if (det.PV != 0 || !_IsPrix())
							count++;

					}
					if (count == 0)
					{
						_VCtrlHotSpotPrix = new AvForm.VCtrlHotSpot(browsePrix, 150994982);// si c'est une ligne globale et qu'il n'y a pas de prix
						bOK = false;
						break;
					}
				}
			}



			//code_modele renseigné
			if (avSelectModele1.ModeleText == "" && !avSelectModele1.AvRecherche.CheckMustExist(true))
			{
				bOK = false;
			}

			#region informations necessaire à la création d'un modèle ol cela passe pas dans la flowpanel general

			// The model fields are required only when the model is new or absent. An existing
			// model skips them.
			if (_InfoSaisieCdeRec.Modele == null || _InfoSaisieCdeRec.Modele.IsCreation())
			{
				if (!avRechMarque.CheckMustExist(true))
				{
					bOK = false;
				}
				
				if (!avRechFileEtiquette.CheckMustExist(true))
				{
					bOK = false;
				}
				if (!avRechFileGT.CheckMustExist(true))
				{
					bOK = false;
				}
				// A category, the model label or the sub-family is required only when its user
				// setting equals 1. Any other value makes it optional.
				if (Parametre.CurrentUser.Params.LocalComportement.UCategorie1 == 1)
				{
					if (avRechFileCat1.Text.Trim() == "")
					{
						new VCtrlHotSpot(avRechFileCat1, 0x9000001);
						bOK = false;
					}
				}
				if (Parametre.CurrentUser.Params.LocalComportement.UCategorie2 == 1)
				{
					if (avRechFileCat2.Text.Trim() == "")
					{
						new VCtrlHotSpot(avRechFileCat2, 0x9000001);
						bOK = false;
					}
				}
				if (Parametre.CurrentUser.Params.LocalComportement.UCategorie3 == 1)
				{
					if (avRechFileCat3.Text.Trim() == "")
					{
						new VCtrlHotSpot(avRechFileCat3, 0x9000001);
						bOK = false;
					}
				}
				if (Parametre.CurrentUser.Params.LocalComportement.UCategorie4 == 1)
				{
					if (avRechFileCat4.Text.Trim() == "")
					{
						new VCtrlHotSpot(avRechFileCat4, 0x9000001);
						bOK = false;
					}
				}
				if (Parametre.CurrentUser.Params.LocalComportement.ULibModeles == 1)
				{
					if (schemaTextBoxLibModele.Text.Trim() == "")
					{
						new VCtrlHotSpot(schemaTextBoxLibModele, 0x9000001);
						bOK = false;
					}
				}
				if (Parametre.CurrentUser.Params.LocalComportement.USous_Famille == 1)
				{
					if (avRechFileRFS.Text.Trim() == "")
					{
						new VCtrlHotSpot(avRechFileRFS, 0x9000001);
						bOK = false;
					}
				}
				else
				{
					// When the sub-family is optional and left empty, a default choice is written
					// into the control, so the model is still saved with a sub-family.
					if (avRechFileRFS.Text.Trim() == "")
					{
						avRechFileRFS.Choix = "16384";

					}
				}
			}
			#endregion

			return bOK;
		}
		#endregion



		#region appeler ici à la fin du checkdata et avant BusinessData
		/// <summary>
		/// This runs after CheckData and before the data is saved. It only sets values on the model
		/// and does no validation.
		/// </summary>
		protected override void PrepareData()
		{
			base.PrepareData();

			// Without a model, or with a model that has no criteria, nothing is prepared,
			// including the saved model and the season.
			if (_InfoSaisieCdeRec.Modele == null || _InfoSaisieCdeRec.Modele.GetCritMods().Count == 0)
			{
				return;
			}

			// The categories are written only for a new model, as the next generated choice plus
			// the text typed by the user.
			if (_DatasCdeRec.MetierEntrer.MetierModele.IsCreation())
			{
				// pas besoin de verif à l'avance les ligne du formulaire on les filtre déja par type et div
				
				_DatasCdeRec.MetierEntrer.MetierModele.SetModeleCategorie(norteRo.Metier.BaseSetup.Metiercategorie.DimCategorie.Cat1, 
					avRechFileCat1.NextGenChoix,
					avRechFileCat1.Text);
				_DatasCdeRec.MetierEntrer.MetierModele.SetModeleCategorie(norteRo.Metier.BaseSetup.Metiercategorie.DimCategorie.Cat2, 
					avRechFileCat2.NextGenChoix, 
					avRechFileCat2.Text);
				_DatasCdeRec.MetierEntrer.MetierModele.SetModeleCategorie(norteRo.Metier.BaseSetup.Metiercategorie.DimCategorie.Cat3, 
					avRechFileCat3.NextGenChoix, 
					avRechFileCat3.Text);
				_DatasCdeRec.MetierEntrer.MetierModele.SetModeleCategorie(norteRo.Metier.BaseSetup.Metiercategorie.DimCategorie.Cat4, 
					avRechFileCat4.NextGenChoix, 
					avRechFileCat4.Text);
			}
			
			if (_bCreationModele) // cas d'une eventuelle création de modele on recupere les mags de la saisie
			{
				// Without a store context, the model and season are not handed over for a later
				// save.
				if (_Magasins == null)
					return;

				_DatasCdeRec.SauvegardeModele = _InfoSaisieCdeRec.Modele;
				_DatasCdeRec._No_Saison = _No_Saison;
				_DatasCdeRec._DefSeasonName = _DefSeasonName;
			}
		}
		#endregion

		/// <summary>
		/// Returns true whenever one of the two grids has focus, even with no valid selection. In
		/// that case, _Ligne stays null. The price grid takes priority over the quantity grid.
		/// </summary>
		private bool copier()
		{
			_Ligne = null;
			if (browsePrix.ContainsFocus)
			{
				if (browsePrix.SelectValide())
				{
					// In the price grid, the reference is a detail, and the line is taken from it.
					// In the quantity grid, the line comes from the first cell tag of the selected
					// row.
					_Detail = (norteRo.Metier.Mouvement.MetierEntrer.Detail)browsePrix.ChampDeReference;
					_Ligne = _Detail.Ligne;
				}
				return true;
			}
			if (browseQte.ContainsFocus)
			{
				if (browseQte.SelectValide())
				{
					_Ligne = (norteRo.Metier.Mouvement.MetierEntrer.Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
				}
				return true;
			}
			return false;
		}
	}
	#endregion classe saisiecderec
}
