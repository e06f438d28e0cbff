/*
 * Lets the user enter blind bank-remittance amounts per payment type for one sale header, checks
 * them against totals computed from the sale's payment lines, and saves them. SetBrowseContext
 * must supply the sale info and a template log message before the grid is used, because
 * _Transforme, ModificationTClassWrites and Implementation all read _InfoVente.
 * ModificationTClassWrites loads the stored remittances and cash-management entries and fills the
 * grid. CheckData counts failed attempts and stops blocking once the configured limit is reached.
 * Implementation copies the entered amounts into the remittance records and into a cloned
 * cash-management collection while queuing log messages, which AddInstructions turns into write
 * and log instructions and WritingData prints.
 */
using System;
using System.Collections.Generic;
using Browse;
using AvForm;
using AvTextBox;
using Listes;
using logger;
using GestionBase.ClassWrite;
using RepCommon;
using LoadResources;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionBase.Utilitaire;

namespace Ventes.GestionVente
{
    public partial class RBAvengle : TemplateRecord.RecordTClassWrites
    {
        /// <summary>
        /// Number of failed CheckData attempts on this instance; it only ever grows here, so
        /// failures accumulate across save attempts, it is compared with the configured error
        /// limit, and a non-zero value adds an error-count message in Implementation.
        /// </summary>
        int _Cpt = 0;

        /// <summary>
        /// Sale context set by SetBrowseContext and null until then; the label transform, the grid
        /// filter and the cash-management mapping all dereference it.
        /// </summary>
        InfoVente _InfoVente = null;

        /// <summary>
        /// Template message set by SetBrowseContext; every queued log message is a clone of it that
        /// gets its own Msg and header fields.
        /// </summary>
        MsgLogin _MsgLogin = null;

        /// <summary>
        /// Remittance lines for the sale, returned to the template as the screen's TClassWrites.
        /// </summary>
        LRemiseAveugles _RemiseAveugles = null;
        /// <summary>
        /// Cash-management entries for the sale; Implementation does not edit this collection
        /// directly but works on a clone.
        /// </summary>
        LGestionCaisses _GestionCaisses = null;

        /// <summary>
        /// Messages built by the last Implementation run; cleared at its start and read under a
        /// lock by AddInstructions and WritingData.
        /// </summary>
        List<MsgLogin> _ListMsgLogin = new List<MsgLogin>();

        /// <summary>
        /// Clone of _GestionCaisses updated by Implementation; AddInstructions writes it, so it
        /// stays null until Implementation has run.
        /// </summary>
        LGestionCaisses _TmpGestionCaisses;

        #region Constructeur

        public RBAvengle() : base()
        {
            InitializeComponent();

            //
            // browse1
            //
            AvRControlMonetaire ReglValue = new AvRControlMonetaire();
            // Lowering the minimum to decimal.MinValue lets the monetary editor accept negative
            // amounts.
            ReglValue.AvNumerique.Minimum = decimal.MinValue;
            // The grid uses this editor for its editable cell, and the designer marks only the
            // amount column as editable.
            browse1.ControlSaisies.Add(ReglValue);
            // Payment labels are rendered through _Transforme, which needs _InfoVente to be set.
            this.bReglement.procStyle = _Transforme;

            //
            // Formattage des entetes de colonnes
            //
            Browse.AutoFormat.ForceFormat(bMontant, Browse.FormatHeaderType.MonnaieCaisse, "mon");
        }

        #endregion Constructeur

        #region Transformation des données

        /// <summary>
        /// Methode de transformation viewData.
        /// </summary>
        /// <param name="UserParam">Paramètres de l'utilisateur.</param>
        /// <param name="IDonneeTransform">Donnée.</param>
        /// <param name="Reader">Ligne de résultat demandé.</param>
        /// <returns></returns>
        string _Transforme(IParamsValues UserParam, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            // Reader[0] is the payment label used as a format string: a {0} in it is replaced by
            // the styled name of the second currency when one is loaded, otherwise by the
            // translated "Inconnue"; a label without {0} comes out unchanged apart from styling.
            if (_InfoVente.SDMonnaie != null && _InfoVente.SDMonnaie.ReadOk())
                return FormatString.Style(string.Format((string)Reader[0], FormatString.Style(_InfoVente.SDMonnaie.Nom)));
            else
                return FormatString.Style(string.Format((string)Reader[0], LoadPack.Translate("Inconnue")));
        }

        #endregion Transformation des données

        #region Implémentation issue de la template TemplateRecord.RecordTClassWrites

        /// <summary>
        /// Création choisie d'un TClassWrites.
        /// </summary>
        /// <returns>Instancie le TClassWrites de l'écran.</returns>
        protected override GestionBase.ClassWrite.TClassWrites CreationTClassWrites()
        {
            // Creation starts from empty collections; unlike the modification path, no grid query
            // is set up and GeneListe is not called here.
            _RemiseAveugles = new LRemiseAveugles();
            _GestionCaisses = new LGestionCaisses();
            return _RemiseAveugles;
        }

        /// <summary>
        /// Modification choisie d'un TClassWrites
        /// </summary>
        /// <param name="LoadingTraitment">La requête SQL.</param>
        /// <returns></returns>
        protected override GestionBase.ClassWrite.TClassWrites ModificationTClassWrites(RepGestionSQL.SQLDirectReader LoadingTraitment)
        {
            // Both collections are loaded for the sale header held in _Reference through the same
            // loading traitment.
            _GestionCaisses = LGestionCaisses.CreateGestionCaissesOnEntVte(_Reference as string, LoadingTraitment);

            _RemiseAveugles = LRemiseAveugles.CreateRemiseAveugleOnEntVte(_Reference as string, LoadingTraitment);

            // Requête SQL pour recueillir les enregistrements pour chaque caisse
            browse1.SqlAddTable = string.Format("reglement AS r LEFT JOIN remiseaveugle AS ra ON(ra.no_reglement = r.no_reglement AND ra.no_entvte = '{0}') " +
                "LEFT JOIN (SELECT SUM(COALESCE(mr.rg, 0)) AS mr_rg, SUM(COALESCE(mr.valeurdevise, 0)) AS mr_valeurdevise, mr.no_reglement FROM modreg AS mr LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) " +
                "WHERE l.no_entvte = '{0}' GROUP BY mr.no_reglement) AS mod ON(mod.no_reglement = r.no_reglement) " +
                "LEFT JOIN entvte AS e ON(e.no_entvte = '{0}') LEFT JOIN magasin AS mag ON(mag.no_magasin = e.no_magasin) LEFT JOIN monnaies AS mon ON(mag.no_monnaies = mon.no_monnaies)", SqlQuote(_Reference as string));

            // The query above lists payment types with the stored blind amount for this sale, the
            // sums of rg and valeurdevise over the sale's payment lines (custom data 1 and 3 in
            // SqlAddColSelect), and the store's currency under the alias mon used by the amount
            // header format. The filter keeps types flagged remiseaveugle, drops those in the
            // sale's currency and, when a second currency is loaded, in that one too; types with
            // no currency stay.
            if (_InfoVente.SDMonnaie != null && _InfoVente.SDMonnaie.ReadOk())
                browse1.SqlAddWhere = string.Format("r.remiseaveugle = true AND ((r.no_monnaies <> '{0}' AND r.no_monnaies <> '{1}') OR r.no_monnaies IS null)", SqlQuote(_InfoVente.No_Monnaies), SqlQuote(_InfoVente.SDMonnaie.No_Interne));
            else
                browse1.SqlAddWhere = string.Format("r.remiseaveugle = true AND (r.no_monnaies <> '{0}' OR r.no_monnaies IS null)", SqlQuote(_InfoVente.No_Monnaies));

            // Query and filter must be set before GeneListe builds the rows; CheckData and
            // Implementation then read browse1.Items.
            browse1.ActiveFocus = true;
            browse1.GeneListe();

            return _RemiseAveugles;
        }

        /// <summary>
        /// Double les apostrophes d'une valeur insérée dans une chaîne SQL.
        /// </summary>
        /// <param name="value">Valeur à protéger.</param>
        /// <returns></returns>
        static string SqlQuote(string value)
        {
            // Doubles each apostrophe so a quote inside the value does not close the SQL literal,
            // for example l'avance becomes l''avance; null stays null, which string.Format renders
            // as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Evènement d'ouverture de l'écran pour une création.
        /// </summary>
        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
        }

        /// <summary>
        /// Evènement d'ouverture de l'écran pour une modification.
        /// </summary>
        protected override void OnOpeningUpdate()
        {
            base.OnOpeningUpdate();
        }

        /// <summary>
        /// Récupère le nom de la table.
        /// </summary>
        /// <returns></returns>
        protected override string GetSQLTableName()
        {
            return "remisaveugle";
        }

        /// <summary>
        /// Titre pour le mode Création.
        /// </summary>
        /// <returns></returns>
        protected override string GetTitleOnCreate()
        {
            return LoadPack.Translate("Remise en banque");
        }

        /// <summary>
        /// Titre pour le mode Modification.
        /// </summary>
        /// <returns></returns>
        protected override string GetTitleOnUpdate()
        {
            return LoadPack.Translate("Remise en banque");
        }

        /// <summary>
        /// Données de l'écran chargées.
        /// </summary>
        /// <param name="LoadedData"></param>
        protected override void DataLoaded(object LoadedData)
        {
            base.DataLoaded(LoadedData);
        }

        /// <summary>
        /// Vérification des données.
        /// </summary>
        /// <returns></returns>
        protected override bool CheckData()
        {
            bool Retour = true;

            // Row i fails when no currency value was computed (custom data 3 is zero) and the
            // entered amount differs from the rg sum (custom data 1), or when a currency value
            // exists and the entered amount differs from it. Example: rg sum 120, currency 0,
            // entered 100 fails; currency 50, entered 50 passes whatever the rg sum. The first
            // failing row ends the loop.
            for (int i = 0; i < browse1.Items.Count; i++)
            {
                // Entered amount of column 1, the editable Montants cell, held as the first
                // element of its data array.
                decimal rmValue = Convert.ToDecimal(((object[])browse1.Items[i].data[1].Donnees)[0]);
                
                decimal cpValue = Convert.ToDecimal(browse1.GetCustomData(i, 3)); // Valeur en devise

                if ((rmValue != Convert.ToDecimal(browse1.GetCustomData(i, 1)) && cpValue == 0) || (rmValue != cpValue && cpValue != 0))
                {
                    Retour = false;
                    break;
                }
            }

            // A failed check counts once, however many rows differ.
            if (!Retour)
                _Cpt++;

            // While the count stays under ErreurAveugle a failure blocks the save and a hotspot on
            // the grid reports the attempts left; once the count reaches the limit the data is
            // accepted. With a limit of 3, failures one and two report 2 and 1 left and the third
            // is accepted; a limit of zero or less accepts from the first check.
            if (_Cpt < quaveZa.ParamVente.OptionVente.ErreurAveugle)
            {
                if (!Retour)
                {
                    new VCtrlHotSpot(browse1, new UEG_Error(150994967, new object[] { quaveZa.ParamVente.OptionVente.ErreurAveugle - _Cpt }));
                }
            }
            else
                Retour = true;

            return Retour;
        }

        /// <summary>
        /// Implémentation de la création ou modification des données.
        /// </summary>
        /// <param name="TModules">TClassWrites.</param>
        protected override void Implementation(TClassWrites TModules)
        {
            // On créé une copie pure et le TClassWrites passé en paramètre
            LRemiseAveugles LCp = (LRemiseAveugles)TModules;
            // Cash entries are edited on a fresh clone each run, so every run starts again from
            // the collection loaded by CreationTClassWrites or ModificationTClassWrites.
            _TmpGestionCaisses = (LGestionCaisses)_GestionCaisses.Clone();

            // Only messages from this run are kept for AddInstructions and WritingData.
            _ListMsgLogin.Clear();

            MsgLogin MsgLog;

            // An error-count message is queued whenever any check failed, including when the data
            // was finally accepted because the limit was reached.
            if (_Cpt != 0)
            {
                MsgLog = (MsgLogin)_MsgLogin.Clone();
                MsgLog.Msg = new MsgLogin.MsgErreurEnAveugle(_Cpt);
                _ListMsgLogin.Add(MsgLog);
            }

            // Each grid row maps to one remittance line keyed by its payment reference,
            // r.no_reglement.
            for (int i = 0; i < browse1.Items.Count; i++)
            {
                // Enregistrement
                LRemiseAveugle LRm = new LRemiseAveugle();

                // recherche du détail si déjà présent
                foreach (LRemiseAveugle RM in LCp)
                {
                    if (RM.No_Reglement == (string)browse1.GetChampDeReference(i))
                    {
                        LRm = RM;
                        break;
                    }
                }

                // Si non trouvé je le créé
                if (!LRm.ReadOk())
                {
                    // A row with no matching line keeps the fresh instance, which receives the
                    // payment and sale keys and joins the collection.
                    LRm.No_Reglement = (string)browse1.GetChampDeReference(i);
                    LRm.No_EntVte = (string)_Reference;
                    LCp.Add(LRm);
                }

                decimal Value = Convert.ToDecimal(((object[])browse1.Items[i].data[1].Donnees)[0]);

                // A change against the stored amount is logged with the new and old values, the
                // row label and the sale's currency name.
                if (LRm.Montant != Value)
                {
                    MsgLog = (MsgLogin)_MsgLogin.Clone();
                    MsgLog.Msg = new MsgLogin.MsgEnAveugle(Value, LRm.Montant, browse1.Items[i].data[0].Text, _InfoVente.NomMonnaies);
                    MsgLog.Nofication = true;
                    MsgLog.Caisse = _InfoVente.Caisse;
                    MsgLog.Date = _InfoVente.Date_Vte;
                    MsgLog.CodeMagasin = _InfoVente.Code_Magasin;
                    _ListMsgLogin.Add(MsgLog);
                }

                LRm.Montant = Value;

                // Custom data 0 is r.flag read as ComportementReglement bits; it chooses which
                // cash-management entry, if any, receives the amount.
                ComportementReglement LeComp = (ComportementReglement)Convert.ToInt32(browse1.GetCustomData(i, 0));

                LGestionCaisse LG;

                // caisse en espèce et Pas euro (ici pc ce sont les Règlement gérés ici)
                if ((LeComp & ComportementReglement.DetailCaisseNonEuro) == ComportementReglement.Espece)
                {
                    // Rows whose masked flag equals Espece put the amount on the entry for the
                    // sale's own currency, created with the sale key if absent.
                    LG = new LGestionCaisse();
                    foreach (LGestionCaisse LG2 in _TmpGestionCaisses)
                    {
                        if (LG2.No_Monnaies == _InfoVente.No_Monnaies)
                        {
                            LG = LG2;
                            break;
                        }
                    }
                    if (!LG.ReadOk())
                    {
                        LG.No_Monnaies = _InfoVente.No_Monnaies;
                        LG.No_EntVte = (string)_Reference;
                        _TmpGestionCaisses.Add(LG);
                    }
                    // As for remittance lines, only a changed amount queues a bank-remittance
                    // message, here named after the sale's currency.
                    if (LG.RemiseEspece != Value)
                    {
                        MsgLog = (MsgLogin)_MsgLogin.Clone();
                        MsgLog.Msg = new MsgLogin.MsgRemiseBanque(Value, LG.RemiseEspece, _InfoVente.NomMonnaies);
                        MsgLog.Nofication = true;
                        MsgLog.Caisse = _InfoVente.Caisse;
                        MsgLog.Date = _InfoVente.Date_Vte;
                        MsgLog.CodeMagasin = _InfoVente.Code_Magasin;
                        _ListMsgLogin.Add(MsgLog);
                    }
                    LG.RemiseEspece = Value;
                }
                else if ((LeComp & ComportementReglement.AffectationMonnaieMonetique) == ComportementReglement.AffectationMonnaieMonetique
                    && (LeComp & ComportementReglement.DetailCaisseNonEuro) != ComportementReglement.DevisesLigne // Pas les devises
                    && (LeComp & ComportementReglement.DetailCaisseNonEuro) != ComportementReglement.DevisesEditionAvecTotal)
                {
                    // Rows assigned to a monetary currency, other than the two foreign-currency
                    // kinds, go to the second currency's entry, and only when that currency is
                    // loaded; otherwise the row updates no cash entry.
                    if (_InfoVente.SDMonnaie != null && _InfoVente.SDMonnaie.ReadOk())
                    {
                        LG = new LGestionCaisse();
                        foreach (LGestionCaisse LG2 in _TmpGestionCaisses)
                        {
                            if (LG2.No_Monnaies == _InfoVente.SDMonnaie.No_Interne)
                            {
                                LG = LG2;
                                break;
                            }
                        }
                        if (!LG.ReadOk())
                        {
                            LG.No_Monnaies = _InfoVente.SDMonnaie.No_Interne;
                            LG.No_EntVte = (string)_Reference;
                            _TmpGestionCaisses.Add(LG);
                        }
                        if (LG.RemiseEspece != Value)
                        {
                            MsgLog = (MsgLogin)_MsgLogin.Clone();
                            MsgLog.Msg = new MsgLogin.MsgRemiseBanque(Value, LG.RemiseEspece, _InfoVente.SDMonnaie.Nom);
                            MsgLog.Nofication = true;
                            MsgLog.Caisse = _InfoVente.Caisse;
                            MsgLog.Date = _InfoVente.Date_Vte;
                            MsgLog.CodeMagasin = _InfoVente.Code_Magasin;
                            _ListMsgLogin.Add(MsgLog);
                        }
                        LG.RemiseEspece = Value;
                    }
                }
                else if ((Convert.ToInt32(browse1.GetCustomData(i, 0)) & (Int32)ComportementReglement.AffectationCaisse) != 0)
                {
                    // Rows flagged AffectationCaisse go to the entry for the row's own currency,
                    // custom data 2 (r.no_monnaies).
                    LG = new LGestionCaisse();
                    foreach (LGestionCaisse LG2 in _TmpGestionCaisses)
                    {
                        if (LG2.No_Monnaies == browse1.GetCustomData(i, 2).ToString())
                        {
                            LG = LG2;
                            break;
                        }
                    }
                    if (!LG.ReadOk())
                    {
                        LG.No_Monnaies = browse1.GetCustomData(i, 2).ToString();
                        LG.No_EntVte = (string)_Reference;
                        _TmpGestionCaisses.Add(LG);
                    }
                    // Here the message names the currency by the row label rather than by a
                    // currency name.
                    if (LG.RemiseEspece != Value)
                    {
                        MsgLog = (MsgLogin)_MsgLogin.Clone();
                        MsgLog.Msg = new MsgLogin.MsgRemiseBanque(Value, LG.RemiseEspece, browse1.Items[i].data[0].Text);
                        MsgLog.Nofication = true;
                        MsgLog.Caisse = _InfoVente.Caisse;
                        MsgLog.Date = _InfoVente.Date_Vte;
                        MsgLog.CodeMagasin = _InfoVente.Code_Magasin;
                        _ListMsgLogin.Add(MsgLog);
                    }
                    LG.RemiseEspece = Value;
                }
            }
        }

        #endregion Implémentation issue de la template TemplateRecord.RecordTClassWrites

        #region Passe les paramètres à la fenêtre

        /// <summary>
        /// Passe les paramètres à la fenêtre
        /// </summary>
        /// <param name="Data"></param>
        public override void SetBrowseContext(object Data)
        {
            // Data must be an object array with the sale info first and the template message
            // second; both casts throw if it is shaped otherwise.
            _InfoVente = (InfoVente)((object[])Data)[0];
            _MsgLogin = (MsgLogin)((object[])Data)[1];
        }

        #endregion Passe les paramètres à la fenêtre

        #region Instructions

        /// <summary>
        /// Ajoute les instructions de sauvegarde dans instructions
        /// </summary>
        /// <param name="instructions"></param>
        protected override void AddInstructions(RepGestionBase.Replication.Instructions instructions)
        {
            // Writes the clone built by Implementation, so Implementation must have run before
            // this.
            instructions.Add(_TmpGestionCaisses.InstructionWrite());

            RepGestionBase.Replication.InstInsToLog Inst;
            // Same lock as WritingData around the message list.
            lock (_ListMsgLogin)
            {
                foreach (MsgLogin msg in _ListMsgLogin)
                {
                    // Each queued message becomes a log insert stamped with today's local date,
                    // the store and register of the replicator's current token, and the message
                    // serialised to XML; the Datetime field uses UTC instead.
                    Inst = new RepGestionBase.Replication.InstInsToLog(DateTime.Today, LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin, LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse, RepGestionBase.Utilitaire.TypeLogApplicatif.Information, 
                        new RepGestionBase.Replication.Field("Datetime", RepCommon.StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
                        new RepGestionBase.Replication.Field("type", ((int)TypeMessage.Info).ToString()),
                        new RepGestionBase.Replication.Field("TypeMessage", ((int)Typeligne.Normal).ToString()),
                        new RepGestionBase.Replication.Field("Message", new MsgSerialliseur(msg).ToXml()));

                    instructions.Add(Inst);
                }
            }
        }

        /// <summary>
        /// Imprime un message.
        /// </summary>
        /// <param name="WritingTraitment">Barre de progression.</param>
        /// <param name="Data">Les données.</param>
        protected override void WritingData(DesignProgress.Traitment WritingTraitment, object Data)
        {
            // After the base write, each message is printed with the register, store and sale date
            // it carries; bank-remittance and blind-entry messages each use their own print
            // routine, and the error-count message is not printed.
            base.WritingData(WritingTraitment, Data);

            Port.OptionVente pov;
            MsgLogin.MsgRemiseBanque rem;
            MsgLogin.MsgEnAveugle em;
            lock (_ListMsgLogin)
            {
                foreach (MsgLogin msg in _ListMsgLogin)
                {
                    pov = new Port.OptionVente();
                    pov.Caisse = msg.Caisse;
                    pov.Code_Magasin = msg.CodeMagasin;
                    pov.Date_Vte = msg.Date;

                    if (msg.Msg is MsgLogin.MsgRemiseBanque)
                    {
                        rem = (MsgLogin.MsgRemiseBanque)msg.Msg;
                        ImpressionDirect.ParamIDirect.OptionIDirect.PortBand.PrintRemiseBanque(rem.NewRemiseBanque, rem.OldRemiseBanque, rem.Monnaies, pov, (TemplateObjet.ProgressTraitment)WritingTraitment);
                    }
                    else if (msg.Msg is MsgLogin.MsgEnAveugle)
                    {
                        em = (MsgLogin.MsgEnAveugle)msg.Msg;
                        ImpressionDirect.ParamIDirect.OptionIDirect.PortBand.PrintAveugle(em.NewRemiseBanque, em.OldRemiseBanque, em.Reglement, em.Monnaies, pov, (TemplateObjet.ProgressTraitment)WritingTraitment);
                    }
                }
            }
        }

        #endregion Instructions
    }
}
