using System;
using System.Windows.Forms;
using Ventes.HtmlFormat;
using System.Drawing;
using logger;
using Process = System.Diagnostics.Process;
using Color = System.Drawing.Color;
using ColumnHeaderStyle = System.Windows.Forms.ColumnHeaderStyle;
using LoadResources;
using GestionBase.ClassWrite;
using Browse;
using System.Drawing.Drawing2D;
using GestionBase.ClassWrite.StuctureTable;
using DesignProgress;
using GestionVteBis.Cartepaiement;
using LienSGBDM;
using RepCommon;
using Listes;
using System.Collections.Generic;
using GestionVte.Lot.GestionPromo;
using GestionVte.Tactile;
using quaveZa;
using norteRo.Metier.Vente;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionBase.Utilitaire;
using RepGestionBase.Replication;
using RepGestionBase;
using RepGestionSQL;
using RepClient;

namespace Ventes
{
	/// <summary>
	/// Classe d'ouverture de la fenêtre de vente principalement en mode tactile.
	/// </summary>
	public partial class OVentes : TelleLio.Lieur.IOVentes
	{
        #region "Déclaration variable"
        //Variables gérant la fin de transaction
        private int TotalQte = 0;

        internal EditBoxQte _EditBoxQte = new EditBoxQte();
        /// <summary>
        /// Chaine pour définir le plugin de la saisie des ventes, par défaut la classe "Ventes.StandardVentes"
        /// </summary>
        private string _PluginVente = "Ventes.StandardVentes,Ventes";
		

		private Listes.ListeAvecBouton _ListeParent = null;
        /// <summary>
		/// Phase où le code barre du débit en cours est en cours de rechargement.
		/// </summary>
		internal PhaseDeVente _PhaseDeVente = PhaseDeVente.EnAttente;
		
		/// <summary>
		/// Process des claviers...
		/// </summary>
		private Process _ProcessClaviers = null;
		
		/// <summary>
		/// Tactile de bas, pour rafraichissement
		/// </summary>
		private ToucheTactiles _TactileDeBas = null;
		private int _TailleTactileDeBas = 0;

		/// <summary>
		/// Tactile de droite, pour rafraichissement
		/// </summary>
		private ToucheTactiles _TactileDeDroite = null;
		private int _TailleTactileDeDroite = 0;
		
		private MsgLogin _MsgJournee = new MsgLogin();
		
		private bool _ControlNouveauDebit = false;

        /// <summary>
        /// Ligne de vente en cours de mofication ou vide si nouveau débit
        /// </summary>
        private string _No_LigVte = "";
		/// <summary>
		/// Clone du débit pour la validation partielle
		/// </summary>
		private TLigVte _CloneDebit = null;
		
		/// <summary>
		/// Image de la mise à jour OK ou erreur.
		/// </summary>
		private ImageList _ImageList = new ImageList();
		
		#region Styles de cellule
		private BStyle _bErr = new BStyle();
		private BStyle _bOk = new BStyle();
		#endregion
		
		private Dictionary<string,int> _DicStock = new Dictionary<string,int>();
		
		private bool _Verrou = false;
		/// <summary>
		/// Verrou pour ne pas le changement du client à chaque fois que jamais il est modifier à la main
		/// </summary>
		private bool _ModificationClient = false;

        /// <summary>
        /// En cours de correction d'une vente
        /// </summary>
        private bool _Correction = false;

        /// <summary>
        /// En cours d'une vente validé. (vérouille certaines actions)
        /// </summary>
        private bool _Validation = false;

		/// <summary>
		/// Vérou pour ne pas ouvrir plusieurs FT.
		/// </summary>
		private bool _VerrouFT = false;

		private bool _ModifDetail = false;

		/// <summary>
		/// Variable spécifique au plug-in "Ventes.TactileVente.VenteTactile,Ventes" pour savoir s'il faut desactiver les touches relative à l'UIServeur 
		/// </summary>
		public bool ActionModification = true;

		/// <summary>
		/// Carte prepayee
		/// </summary>
		private CartePrePayeeFE _CartePrePayee = null;

		/// <summary>
        /// Promotion par lot
		/// </summary>
        private PromFE _Promo = null;
        #endregion

        #region "Déclaration Html..."
        /// <summary>
        /// Object générant le code Html des informations sur le vendeur
        /// </summary>
        private HTMLVendeur _HTMLVendeur = new HTMLVendeur();

        /// <summary>
        /// Object générant le code Html des informations sur le client
        /// </summary>
        private HTMLClient _HTMLClient = new HTMLClient();

        /// <summary>
        /// Object générant le code Html des info debit en cours 
        /// </summary>
        private HTMLCodeDebit _HTMLCodeDebit = new HTMLCodeDebit();

        /// <summary>
        /// Object générant le code Html des informations sur la carte
        /// </summary>
        private HTMLCarte _HTMLCarte = new HTMLCarte();

        /// <summary>
        /// Object générant le code Html des informations sur les alertes.
        /// </summary>
        private HTMLAlerte _HTMLAlerte = new HTMLAlerte();

        /// <summary>
        /// Object générant le code Html des reglements
        /// </summary>
        private HTMLReglement _HTMLReglement = new HTMLReglement();

        /// <summary>
        /// Object générant le code Html des bons
        /// </summary>
        private HTMLBons _HTMLBons = new HTMLBons();
        #endregion
        
        /// <summary>
        /// Information de la vente en cours
        /// </summary>
        public readonly InfoVente InfoVente = new InfoVente();
		

        /// <summary>
        /// Numéro de débit en cours, utile si plugin uniquement
        /// </summary>
        private long _MaxNDebit = 1;

        /// <summary>
        /// Débit en cours.
        /// </summary>
        internal TLigVte _DebitEncours = null;

        #region "Variable DetVte"
        decimal _TotalReg = 0;
        decimal _TotalDetVte = 0;
        decimal _TotalDebit = 0; /*= Total virement - reglemnts*/

        private readonly object _Mutex = new object();
        #endregion

        /// <summary>
        /// Chaine constante du cloturestring
        /// </summary>
        public string FinTransaction = "FT";

        #region "Recherche par tri"
        bool _FocusGeneDetail = false;
        bool _PullsRecherche = false;
        #endregion

        #region "Gestion du vendeur"
        string _No_Vendeur = "";
        string _VendeurName = "";
        #endregion


        #region "Contructeur"
        /// <summary>
        /// Contructeur de la vente. Attention la taxe par défaut doit etre définit dans les options sinon une exception est renvoyé.
        /// </summary>
        public OVentes()
        {
            // A default sale tax option must be set; _Run uses it to build the tax group and will
            // not work without it.
            if (ParamVente.OptionVente.TaxeVenteDefaut == "")
                throw new UEG_Exception(150994989, LoadPack.Translate("la taxe par défaut"));

            _ImageList.ColorDepth = ColorDepth.Depth32Bit;
            _ImageList.ImageSize = new Size(32, 32);

            _ImageList.TransparentColor = Color.Transparent;

            // The order in which the images are added sets the indexes: 0 is the OK image used by
            // _bOk, and 1 is the error image used by _bErr.
            _ImageList.Images.Add(LoadPack.Images("MiseJourOK"));
            _ImageList.Images.Add(LoadPack.Images("MiseJourErr"));
			
            #region styles de cellules 
            _bErr.BackColor = Color.White;
            _bErr.CadreColor = Color.Black;
            _bErr.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _bErr.ForeColor =  SystemColors.ControlText;
            _bErr.IconPackImg = null;
            _bErr.IconSize = 32;
            _bErr.ImageIndex = 1;
            _bErr.SelectBackColor = SystemColors.Highlight;
            _bErr.SelectFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _bErr.SelectForeColor = SystemColors.ControlText;

            _bOk.BackColor = Color.White;
            _bOk.CadreColor = Color.Black;
            _bOk.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _bOk.ForeColor =  SystemColors.ControlText;
            _bOk.IconPackImg = null;
            _bOk.IconSize = 32;
            _bOk.ImageIndex = 0;
            _bOk.SelectBackColor = SystemColors.Highlight;
            _bOk.SelectFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _bOk.SelectForeColor = SystemColors.ControlText;
            #endregion
        } 
        #endregion

        #region "Method by IOVente"
        private void OVentes_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Closing during an open debit asks for it to be cancelled first; if the cancellation
            // is refused, the close is called off.
            if (_PhaseDeVente != PhaseDeVente.EnAttente && !e.Cancel)
            {
                if (!AnnulationDebit(true))
                {
                    e.Cancel = true;
                }
                else
                {
                    _PhaseDeVente = PhaseDeVente.EnAttente;
                }
            }
		}
        
        #region OVentes_FormClosed
        private void OVentes_FormClosed(object sender, FormClosedEventArgs e)
		{
            try
            {
                ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.ModeVente = false;
              
                // The keyboard process gets a request to close its main window only if it is still
                // running; it is not forced to stop.
                if (_ProcessClaviers != null)
                {
                    if (!_ProcessClaviers.HasExited)
                    {
                        _ProcessClaviers.CloseMainWindow();
                    }
                }

                // Unsubscribes from the static keyboard-change event so that this closed form
                // stops receiving it.
                ParamVente.ChangementDeClavier -= ParamVente_ChangementDeClavier;

              
             
            }
            catch (Exception ex)
            {
                logger.ULog.AppLog.Warning(new UEG_Exception(ex, 16777264));
            }
		} 
        #endregion

        /// <summary>
        /// Test si modification.
        /// </summary>
        /// <returns></returns>
        public bool Modif()
        {
            if (_DebitEncours != null)
            {
                return _DebitEncours.IsGetModif();

            }

            return false;
        }

        /// <summary>
        /// Injection de dépendance pour que le plugin soit lancé par un module externe.
        /// Si les fenêtres vous appartiennent, faites le par le plugin à l'arrivé de PluginExec !
        /// </summary>
        /// <param name="Owner"></param>
        /// <param name="MetierVente"></param>
        /// <param name="Liste"></param>
        /// <param name="No_LigVte"></param>
        public void PluginRun(Form Owner, evroBex.MetierVente MetierVente, Listes.ListeAvecBouton Liste, string No_LigVte ) { } 
        #endregion

        #region "Fonction CallBack des delegates d'exécution"
/// <summary>
/// Callback for a completed background job: the touch keys are rebuilt only when the job finished
/// without error.
/// </summary>
private void cb(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
                Tactile();
        }

        /// <summary>
        /// Callback de fin de traitement de l'ajout d'un débit
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Error"></param>
        /// <param name="ExceptionHandled"></param>
        private void ch(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                //Ajoute le glogale pour les reventes.
                TDetVte detVte = new TDetVte();
                // The job returns the chosen sub-family; the new line takes its taxes from that
                // sub-family's tax group and starts with a quantity of 1.
                VSous_Famille souf = (VSous_Famille)Source.ContextReturnData;

                detVte.SetVendeur(InfoVente.Vendeur);
                detVte.SetSousFamille(souf);
                detVte.SetTaxes(souf.Groupe_Taxe.Taxes);
                detVte.QT_Vte = 1;

                detVte.TypeVente = TTypeVente.Normal;
                detVte.No_LigVte = _DebitEncours.No_Interne;
                detVte.GroupeEdit = _DebitEncours.GroupeEdit;

                _DebitEncours.DetVtes.Add(detVte);
                
                // Promotions and card bonuses are recalculated after the line is added and before
                // the debit is shown again, so that the display includes them.
                _Promo.ValidePromo();
                _CalCulCarte();

                _FenetreVente.ControlRecherche.Focus();
                _FenetreVente.ListDetvte.ActiveFocus = true;
                _FenetreVente.ListDetvte.SelectReference = detVte;
                _FenetreVente.ListDetvte.ColSelect = _FenetreVente.Qte.PosIndex;
                AfficheDebit(_DebitEncours);                
            }
        }

        /// <summary>
        /// Callback de fin de chargement du bon en background
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Error"></param>
        /// <param name="ExceptionHandled"></param>
        private void cl(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // Slot 0 holds the voucher and slot 1 its payment type; the payment amount is the
                // full voucher amount.
                object[] ob = Source.ContextReturnDatas;
                TBon bon = (TBon)ob[0];
                TReglement reg = (TReglement)ob[1];
                TModReg modReg = new TModReg();

                modReg.SetReglement(reg);
                modReg.SetBonRetour(bon);
                modReg.No_LigVte = _DebitEncours.No_Interne;
                modReg.Rg = bon.Montant;

                // si le bon a déja été saisi
                if (!_BonDejaSaisie(bon))
                {
                    if (_ControleValiditer(bon, modReg))
                    {
                        // le bon valide on le traite
                        _TraitementBon(modReg);
                    }
                    else
                    {
                        // le bon n'est pas valide on reste en saisie de code barre général
                        _FenetreVente.ControlRecherche.Focus();
                    }

                }
                else
                {
                    // Bon déja saisi on reste en saisie de code barre général
                    _FenetreVente.ControlRecherche.Focus();
                }

            }
        }
        #endregion

        #region "Chargement de la vente"
        /// <summary>
        /// Charge en arrière-plan les informations de l'entête de vente, les règlements, la carte prépayée et les promotions.
        /// </summary>
        private void _Run()
        {
            Traitment traitement = new Traitment();
            traitement.TraitmentProc += (Source, Stats) =>
            {
                SQLDirectReader lecteur = new SQLDirectReader(SGBDM.ListeConnexions);
                lecteur.ContextData = Source.ContextData;
                lecteur.RawTraitement += (Reader) =>
                {
                    lock (this)
                    {
                        // Parameters 2 and 3 of the column list come from ChampSqlMagasin, so
                        // reader ordinals 2 to 6 are store-formatted fields and the joined columns
                        // after it begin at ordinal 7; the No_EntVte value has its single quotes
                        // doubled because it is spliced straight into the SQL text.
                        SQLDirectReader lecteurEntVte = new SQLDirectReader(Reader.SQLConnection, string.Format("SELECT e.date_vte, e.caisse, {0},mo.symbole, m.no_magasin, m.no_monnaies, m.no_double_monnaie, m.no_pays, mo.nom, s.ordrecheque, e.cloture, e.findejournee FROM entvte AS e LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin) LEFT JOIN societe AS s ON (s.no_societe = m.no_societe) LEFT JOIN monnaies AS mo ON(mo.no_monnaies = m.no_monnaies) WHERE e.no_entvte = '{1}'", ProcedureFormatage.ChampSqlMagasin(new string[] { "m", "s" }), (InfoVente.No_EntVte ?? "").Replace("'", "''")));
                        lecteurEntVte.DatasTraitment += (iReader, iSqlDataResult) =>
                        {
                            // An entvte row must exist for the current sale header; with no row
                            // the whole background load fails with this exception and nothing
                            // after it runs.
                            if (!iSqlDataResult.DataReader.Read())
                                throw new UEG_Exception(285212710, InfoVente.No_EntVte);

                            iReader.CancelCheck();
                            InfoVente.Date_Vte = iSqlDataResult.DataReader.GetDateTime(0);
                            InfoVente.Caisse = iSqlDataResult.DataReader.GetInt32(1);
                            InfoVente.Code_Magasin = iSqlDataResult.DataReader.GetInt32(2);
                            InfoVente.NomMagasin = iSqlDataResult.DataReader.GetString(3);
                            InfoVente.VilleMagasin = iSqlDataResult.DataReader.GetString(4);
                            InfoVente.NomSociete = iSqlDataResult.DataReader.GetString(5);
                            InfoVente.SymboleMonetaire = iSqlDataResult.DataReader.GetString(6);
                            InfoVente.No_Magasin = iSqlDataResult.DataReader.GetString(7);
                            InfoVente.No_Monnaies = iSqlDataResult.DataReader.GetString(8);
                            // Ordinal 9 is skipped here and no_double_monnaie is read by name
                            // further down, so the ordinal reads below depend on the exact column
                            // order produced by the SELECT and by ChampSqlMagasin.
                            InfoVente.No_Pays = iSqlDataResult.DataReader.GetString(10);
                            InfoVente.NomMonnaies = iSqlDataResult.DataReader.GetString(11);
                            InfoVente.OrdreCheque = iSqlDataResult.DataReader.GetString(12);
                            // cloture, findejournee and no_double_monnaie are looked up by name
                            // with GetOrdinal, so these three reads keep working even if the store
                            // fields change how many columns they add.
                            InfoVente.Cloture = iSqlDataResult.DataReader.GetBoolean(iSqlDataResult.DataReader.GetOrdinal("cloture"));
                            InfoVente.FinDejournee = iSqlDataResult.DataReader.GetBoolean(iSqlDataResult.DataReader.GetOrdinal("findejournee"));
                            InfoVente.No_Double_Monnaie = iSqlDataResult.DataReader.GetString(iSqlDataResult.DataReader.GetOrdinal("no_double_monnaie"));
                        };
                        lecteurEntVte.Execute(Reader, new object[] { _Owner });

                        // The slot index is the contract with the completion callback de, which
                        // reads each entry by position: 5 and 6 are filled only when an existing
                        // sale line is being edited, 9 is filled after this reader finishes, and
                        // every other slot is set below.
                        object[] donnees = new object[16];
                        // Slot 0 stays null when the store has no second currency; it is loaded
                        // only when No_Double_Monnaie is neither null nor empty.
                        if (InfoVente.No_Double_Monnaie != null && InfoVente.No_Double_Monnaie != "")
                            donnees[0] = LMonnaies.CreateOnMonnaies(InfoVente.No_Double_Monnaie, InfoVente.Date_Vte, Reader);
                        else
                            donnees[0] = null;

                        // Builds the tax group from the default sale tax; the constructor refuses
                        // to create the form when that option is empty, so it is always set at
                        // this point.
                        donnees[1] = LGroupe_Taxe.CreateOnGroupe_Taxe(InfoVente.OptionsVente.TaxeVenteDefaut, InfoVente.No_Pays, InfoVente.Date_Vte, Reader);
                        donnees[2] = TReglement.CreateOnCR((ComportementReglement)2097152, InfoVente.Date_Vte, Reader);
                        donnees[3] = TReglement.CreateOnCR((ComportementReglement)6815744, InfoVente.Date_Vte, Reader);
                        donnees[4] = TParamChAuto.CreateToMagasin(InfoVente.No_Magasin, Reader);
                        donnees[7] = TReglement.CreateOnCR((ComportementReglement)7864320, InfoVente.Date_Vte, Reader);
                        donnees[8] = LMonnaies.CreateOnMonnaies(InfoVente.No_Monnaies, InfoVente.Date_Vte, Reader);
                        donnees[13] = TReglement.CreateOnCR((ComportementReglement)4718592, InfoVente.Date_Vte, Reader);
                        donnees[14] = TReglement.CreateOnCR((ComportementReglement)5242880, InfoVente.Date_Vte, Reader);

                        MetierTicketService.GestionVente gestionVente = new MetierTicketService.GestionVente();
                        using (ContexteFrontEnd contexte = new ContexteFrontEnd(Reader))
                            gestionVente.Load(contexte);
                        donnees[15] = gestionVente;

                        //Carte prépayée
                        CartePrePayeeFE carte = new CartePrePayeeFE(Reader, SGBDM.ListeConnexions, Reader.SQLConnection, InfoVente.No_Magasin);
                        // When an insertion fails, the failing detail line is removed and the
                        // selection is moved back if it now points one past the last row; the key
                        // sequence is then sent back to the window.
                        carte.EvErreurDInsertion += (sender, e) =>
                        {
                            _DebitEncours.SuppressionDetVte(e.DetVte);
                            if (_FenetreVente.ListDetvte.Selected == _FenetreVente.ListDetvte.Items.Count)
                                _FenetreVente.ListDetvte.Selected -= 1;

                            if (!(_FenetreVente.ListDetvte.Selected < 0))
                                _FenetreVente.ListDetvte.SelectReference = _FenetreVente.ListDetvte.ChampDeReference;

                            _FenetreVente.ListDetvte.ActiveFocus = false;
                            AfficheDebit(_DebitEncours);
                            SendKeys.Send("%a");
                        };
                        carte.EvValidation += (sender, e) =>
                        {
                            if (e.Detvte != null && e.Detvte.DonneeCarteInterne != null)
                            {
                                // A prepaid-card line carries no sale price itself; the amount
                                // goes through a negative payment line instead.
                                e.Detvte.PV = 0;
                                e.Detvte.PVT = 0;

                                // A payment line is created only once per card line; later
                                // validations reuse it and only update its amount.
                                if (e.Detvte.DonneeCarteInterne.ModReg == null)
                                {
                                    TModReg modReg = new TModReg();
                                    modReg.SetReglement((TReglement)InfoVente.ReglementRGC.Clone());
                                    modReg.CP_Carte.CodeBarre.Code = e.Detvte.DonneeCarteInterne.Code;
                                    _DebitEncours.ModRegs.Add(modReg);

                                    if (e.Detvte.DonneeCarteInterne.No_CP_Carte != "")
                                        modReg.No_CP_Carte = e.Detvte.DonneeCarteInterne.No_CP_Carte;
                                    else
                                        modReg.No_CP_Carte = "%nil%";

                                    e.Detvte.DonneeCarteInterne.ModReg = modReg;
                                    modReg.CreationCarte = true;
                                }

                                // The payment amount is the negated card amount, so loading 50
                                // onto a card records a payment of -50.
                                e.Detvte.DonneeCarteInterne.ModReg.Rg = -e.Detvte.DonneeCarteInterne.Montant;

                                // The card member becomes the customer only when the sale does not
                                // already have a loyalty card that reads correctly.
                                if (e.Detvte.DonneeCarteInterne.No_Membre != "" && (InfoVente.Carte == null || !InfoVente.Carte.ReadOk()))
                                    ChangeClient(e.Detvte.DonneeCarteInterne.No_Membre);
                                else
                                    AfficheDebit(_DebitEncours);
                            }
                        };
                        carte.EvValidationPassWord += (sender, e) =>
                        {
                            _AddReglementCarteInterne(e.CarteInterne);
                        };
                        donnees[10] = carte;
                        donnees[11] = TReglement.CreateOnCR((ComportementReglement)8912896, InfoVente.Date_Vte, Reader);
                        donnees[12] = TReglement.CreateOnCR((ComportementReglement)8388608, InfoVente.Date_Vte, Reader);

                        // Publishes the array before the remaining reads so that slot 9 can be
                        // filled once lecteur has returned; the slots filled after this line land
                        // in the same array instance.
                        Reader.ContextReturnData = donnees;

                        //Type de règlement de fin de transaction
                        SQLDirectReader lecteurFinTransaction = new SQLDirectReader(Reader.SQLConnection, string.Format("SELECT type_reg FROM reglement WHERE (flag & {0}) = '{1}'", 2013265920, 268435456));
                        lecteurFinTransaction.DatasTraitment += (iReader, SqlDataResult) =>
                        {
                            if (!SqlDataResult.DataReader.Read())
                                throw new UEG_Exception(16777255);

                            iReader.CancelCheck();
                            // Upper-cased so that later comparisons against this code do not
                            // depend on letter case.
                            FinTransaction = SqlDataResult.DataReader.GetString(0).ToUpper();
                        };
                        lecteurFinTransaction.Execute(Reader, new object[] { _Owner });

                        Tactile(Reader);

                        // Runs only when the window was opened on an existing sale line, that is
                        // when _No_LigVte is neither null nor empty.
                        if (EnModif)
                        {
                            TLigVte ligVte = TLigVte.CreateOnLigVte(_No_LigVte, InfoVente.No_Pays,
                                new TLigVte.TInfoEntete(InfoVente.Date_Vte, InfoVente.No_Magasin, InfoVente.Caisse, InfoVente.Code_Magasin, SGBDM.Replicateur.CurrentUser.No_Profil),
                                new TLigVte.TOptionMaj(ParamVente.OptionVente.MajAuto, ParamVente.OptionVente.Negatif, Parametre.CurrentUser.Params.Comportement.RbRemise, Parametre.CurrentUser.Params.Comportement.DateDActivation, Parametre.CurrentUser.Params.Comportement.TailleDecimal),
                                Reader);
                            Lieur(ligVte);
                            donnees[5] = ligVte;
                            donnees[6] = LVendeur.CreateOnVendeur(ligVte.No_Vendeur, Reader);
                        }

                        //Types de cartes
                        lock (LTypeCartes)
                        {
                            LTypeCartes.Clear();
                            List<long> liste = new List<long>();

                            SQLDirectReader lecteurTypeCarte = new SQLDirectReader(Reader.SQLConnection, "SELECT no_typecarte FROM typecarte WHERE quarantaine = 0");
                            lecteurTypeCarte.DatasTraitment += (iReader, iSqlDataResult) =>
                            {
                                while (iSqlDataResult.DataReader.Read())
                                    liste.Add(iSqlDataResult.DataReader.GetInt64(0));
                            };
                            lecteurTypeCarte.Execute(Reader, new object[0]);

                            if (liste.Count > 0)
                            {
                                foreach (long noTypeCarte in liste)
                                    LTypeCartes.Add(TTypeCarte.CreateTypeCarte(noTypeCarte.ToString(), Reader));
                            }
                        }
                    }
                };
                lecteur.Execute(Source, new object[0]);
                // Copies the data array out of the SQL reader context into the treatment context
                // so that the promotion below and the completion callback can reach it.
                Source.ContextReturnData = lecteur.ContextReturnData;

                // Slot 7 must already hold the payment loaded from the database, because the batch
                // promotion is built on it.
                PromFE promo = new PromFE(InfoVente.Date_Vte, InfoVente.No_Magasin, (TReglement)Source.ContextReturnDatas[7]);
                promo.Load(Source);
                Source.ContextReturnDatas[9] = promo;
            };
            traitement.TraitmentComplete += de;
            traitement.BeginExecute(_Owner, new object[0]);
        }

        /// <summary>
        /// Envoie le message de la journée au réplicateur puis relance le chargement de la vente.
        /// </summary>
        /// <param name="parametre"></param>
        private void _Vente_ApresParentReactive(params object[] parametre)
        {
            Traitment traitement = new Traitment();
            traitement.TraitmentProc += (Source, Stats) =>
            {
                MsgLogin message = (MsgLogin)Source.ContextData;
                InstInsToLog instruction = new InstInsToLog(DateTime.Today, SGBDM.Replicateur.CurrentToken.NoMagasin, SGBDM.Replicateur.CurrentToken.CodeCaisse, (TypeLogApplicatif)3, new Field[]
                {
                    new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
                    new Field("type", "0"),
                    new Field("TypeMessage", "2"),
                    new Field("Message", new MsgSerialliseur(message).ToXml())
                });

                RepMessage reponse = SGBDM.SendToReplicateur(Source, instruction, new string[] { SGBDM.Replicateur.CurrentToken.NoMagasin });
                // The sale is reloaded only when the replicator answers with code 250; any other
                // answer is raised as a RepException and the load does not run.
                if (reponse.AnswerCode == RepAnswerStatus.Succeed)
                    _Run();
                else
                    throw new RepException(reponse);
            };
            // The message is attached before BeginExecute, so the procedure always reads it.
            traitement.ContextData = _MsgJournee;
            traitement.BeginExecute(_Owner, new object[0]);
        }
        #endregion

        #region "Evènements de la fenêtre"
        private void ListDetvte_LostFocus(object sender, EventArgs e)
        {
            // Only when promotions are on and the focus has left the list is a pending line edit
            // dropped and the list rebuilt under its lock.
            if (_ModifDetail && ParamVente.OptionVente.Promotion && !_FenetreVente.ListDetvte.ContainsFocus)
            {
                _FenetreVente.ListDetvte.AnnuleSaisie();
                lock (_FenetreVente.ListDetvte)
                {
                    _FenetreVente.ListDetvte.GeneListeNonThread();
                    _ModifDetail = false;
                }
            }
        }

        private void ListDetvte_EvColonneEdit(object sender, EventArgsEdit e)
        {
            BrowseClassWrites liste = _FenetreVente.ListDetvte;
            if (liste.SelectValide())
            {
                TDetVte detVte = liste.GetChampDeReference(e.Ligne) as TDetVte;
                BColumnHeader colonne = liste.Columns[e.Colonne];

                if (colonne == _FenetreVente.Statut)
                {
                    // The status column can be edited only when the line is not a promotion and
                    // its absolute quantity × price is greater than its absolute total, that is
                    // when a discount has been applied. For example, 2 × 10 against a total of 15
                    // qualifies.
                    if (Math.Abs(detVte.QT_Vte * detVte.PV) > Math.Abs(detVte.PVT) && !detVte.Promo)
                        e.Valide = true;
                    else
                        e.Valide = false;
                }
                else if (colonne == _FenetreVente.Defectueux)
                {
                    e.Valide = true;
                }
                else
                    e.Valide = true;
            }
            else
            {
                e.Valide = false;
            }
        }

        private void ActivationCarte_CheckedChanged(object sender, EventArgs e)
        {
            // The check box shows the reverse of CarteActive; work is done only when the two
            // differ, so setting the box from code to match the current state does nothing.
            if (_DebitEncours != null && _DebitEncours.CarteActive != !_FenetreVente.ActivationCarte.Checked)
            {
                _DebitEncours.CarteActive = !_FenetreVente.ActivationCarte.Checked;

                if (_DebitEncours.CarteActive)
                    _NouvelleCarte(InfoVente.Carte);
                else
                    _DebitEncours.AnnuleBonnusCarte();

                InformationHtml();
                _FenetreVente.ControlRecherche.Focus();
            }
        }
        #endregion
        
        #region Propriété
        /// <summary>
        /// Validation en cours après-vente. (avoir puis édition)
        /// </summary>
        public bool Validation
        {
            get { return _Validation; }
            set { _Validation = value; }
        }

        /// <summary>
        /// Test si lors d'une validation, il faut corriger de nouveau la vente
        /// </summary>
        public bool Correction
        {
            get { return _Correction; }
            set { _Correction = value; }
        }

        /// <summary>
        /// Test si lors d'une validation, il faut changer le client
        /// </summary>
        public bool ModificationClient
        {
            get { return _ModificationClient; }
            set { _ModificationClient = value; }
        }

        /// <summary>
        /// Test si c'est une modification ?
        /// </summary>
        public bool EnModif
        {
            // Treats both null and the empty string as a new debit.
            get { return _No_LigVte != "" && _No_LigVte != null; }
        }

        /// <summary>
        /// Total reglement (new thread safe)
        /// </summary>
        public decimal TotalReg
        {
            get
            {
                return _TotalReg;
            }
            // The setter recomputes the outstanding debit under the lock; reads take no lock.
            set
            {
                lock (_Mutex)
                {
                    _TotalReg = value;
                    // The outstanding debit is the detail total minus the payments, so a total of
                    // 100 with 30 paid leaves 70.
                    _TotalDebit = _TotalDetVte - _TotalReg;
                }
            }
        }

        /// <summary>
        /// Total detny (new thread safe)
        /// </summary>
        public decimal TotalDetVte
        {
            get
            {
                return _TotalDetVte;
            }
            set
            {
                lock (_Mutex)
                {
                    _TotalDetVte = value;
                    // The same formula as TotalReg, so whichever of the two totals changes,
                    // TotalDebit stays consistent with both.
                    _TotalDebit = _TotalDetVte - _TotalReg;
                }
            }
        }

        /// <summary>
        /// Total debit sans protection pour le moment car calculDebit, fonction uniquement appellé par le thread principale.
        /// </summary>
        public decimal TotalDebit
        {
            get
            {
                return _TotalDebit;
            }
        }

        /// <summary>
        /// Plugin de la vente, prend comme type pas défaut string, sinon 0 pour le standard
        /// </summary>
        public string PluginVente
        {
            get
            {
                return _PluginVente;
            }
            set
            {
                _PluginVente = value;
            }
        } 
        #endregion
    }
}
