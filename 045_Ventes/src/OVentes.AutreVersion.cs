/*
 * Handles three till actions for a sale: cancelling pending debit lines over a range of days,
 * tills and shops; adding an article line to the open ticket; and loading a payment method. Each
 * action runs a DesignProgress.Traitment whose Traitement delegate does the database reads through
 * SQLDirectReader. Its TraitmentComplete delegate then acts on the results and the form, and does
 * nothing when Error is set. Local variables captured by both delegates carry results between the
 * two steps, as do ContextDatas/ContextReturnData arrays indexed by position. Cancellation is
 * split in two: SuppressionDebitAttente gathers and confirms, and the static
 * _ApresValisationAnnulation rewrites the lines once authorisation is given.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using LoadResources;
using IOLicence;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using DesignProgress;
using LienSGBDM;
using GestionBase.ClassWrite;
using LanveTo;
using TemplateObjet;
using TAction = norteRo.QueVeuxTu.TAction;

namespace Ventes
{
    /// <summary>
    /// Classe pour la saisie des ventes.
    /// </summary>
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        /// <summary>
        /// Counts the sale headers that match ParameCaisse twice: once raw, once with the front-end
        /// filter appended. Pending lines are loaded only when both counts are equal and non-zero.
        /// On completion, CompleteEventHandler is called directly only if no pending line was
        /// found; otherwise it is handed on to the cancellation step.
        /// </summary>
        public void SuppressionDebitAttente(Control Control, RepCommon.ParameCaisse ParameCaisse,
            DesignProgress.Traitment.TraitmentCompleteEventHandler CompleteEventHandler)
        {
            // controle holds the unfiltered header count and count the filtered one. Both are
            // written in the background step and read in the completion step.
            long count = 0, controle = 0;
            // Filled in the background step with one InfoDebit per pending line; passed by
            // reference to _ApresValisationAnnulation through the parameter array.
            List<InfoDebit> listdebitAttente = new List<InfoDebit>();

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            // Background step; it shows no message itself, and every decision based on the counts
            // is taken in TraitmentComplete.
            traitement.Traitement += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                string saveQuery = "", SqlQuery = "";

                // With a till range, for example CaisseDeb 1 and CaisseFin 3, saveQuery becomes "
                // AND e.caisse >= '1' AND e.caisse <= '3'"; with AllCaisse it stays empty so no
                // till condition is added.
                if (!ParameCaisse.AllCaisse)
                {
                    saveQuery = String.Format(" AND e.caisse >= '{0}' AND e.caisse <= '{1}'",
                        _ProtegeSQL(ParameCaisse.CaisseDeb),
                        _ProtegeSQL(ParameCaisse.CaisseFin));
                }
                // Placeholder {3} holds the till clause and {2} the shop IN list, so the argument
                // order below must match these indices, not their position in the text.
                SqlQuery = "SELECT count(*) FROM entvte AS e WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}'{3} AND e.no_magasin IN ({2})";
                SqlQuery = String.Format(SqlQuery,
                                StringSQL.FormatSQLDate(ParameCaisse.DateDeb),
                                StringSQL.FormatSQLDate(ParameCaisse.DateFin),
                                StringSQL.GenerationIN(ParameCaisse.ListMagasin),
                                saveQuery);

                // First read: stores the raw header count in controle; CancelCheck inside the loop
                // lets the progress step be cancelled between rows.
                SQLDirectReader GetReader = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                GetReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        controle = SqlDataResult.DataReader.GetInt64(0);
                    }
                };
                GetReader.Execute(Source);

                // The filter component receives the count query and yields extra SQL conditions; a
                // non-empty result is joined with AND so the second count can only match or shrink
                // the first.
                ExtractionWindow.FrontEndFilterComponent objfilter = new ExtractionWindow.FrontEndFilterComponent();
                objfilter.FilterQuery(SqlQuery);
                string SQl_FilterConstruction = objfilter.SQLFilter;
                if (SQl_FilterConstruction != "") SqlQuery = SqlQuery + " AND " + SQl_FilterConstruction;

                // Second read on the filtered query; its result goes to count and is compared with
                // controle below and again in the completion step.
                SQLDirectReader ReaderCount = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                ReaderCount.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        count = SqlDataResult.DataReader.GetInt64(0);
                    }
                };
                ReaderCount.Execute(Source);

                // Lines are fetched only when both counts agree; for example controle 120 and
                // count 95 skips the fetch and the completion step reports insufficient user
                // rights.
                if (count > 0 && controle == count)
                {
                    // The line query is rebuilt from the parameters, not from the filtered text,
                    // and keeps the same date, till and shop conditions; {4} receives 1, so only
                    // lines whose flag has bit value 1 set are returned.
                    SqlQuery = "SELECT l.no_ligvte, e.caisse, e.no_magasin, e.date_vte, m.code_magasin, m.no_pays FROM ligvte AS l LEFT JOIN entvte AS e " +
                                    "ON(e.no_entvte = l.no_entvte) LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) " +
                                    "WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}'{3} AND e.no_magasin IN ({2}) AND l.flag & {4} = {4}";
                    SqlQuery = String.Format(SqlQuery,
                                StringSQL.FormatSQLDate(ParameCaisse.DateDeb),
                                StringSQL.FormatSQLDate(ParameCaisse.DateFin),
                                StringSQL.GenerationIN(ParameCaisse.ListMagasin),
                                saveQuery,
                                1);

                    SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                    Reader.DatasTraitment += delegate(SQLDirectReader Reader2, SQLReaderResult SqlDataResult)
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader2.CancelCheck();
                            InfoDebit Info = new InfoDebit();
                            // Column reads follow the SELECT order: no_ligvte, caisse, no_magasin,
                            // date_vte, code_magasin, no_pays. Changing the SELECT means changing
                            // these indices and Get types.
                            Info.No_LigVte = SqlDataResult.DataReader.GetString(0);
                            Info.Caisse = SqlDataResult.DataReader.GetInt32(1);
                            Info.No_Magasin = SqlDataResult.DataReader.GetString(2);
                            Info.Date_Vte = SqlDataResult.DataReader.GetDateTime(3);
                            Info.Code_Magasin = SqlDataResult.DataReader.GetInt32(4);
                            Info.No_Pays = SqlDataResult.DataReader.GetString(5);
                            listdebitAttente.Add(Info);
                        }
                    };
                    Reader.Execute(Source);
                }
            };
            // Runs after the background step; when Error is set nothing is shown and
            // CompleteEventHandler is not called.
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        // Checked before the rights test so that an empty range reports no data
                        // even though controle and count are then both zero.
                        if (count == 0)
                        {
                            MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Aucune donnée de disponible!"),
                                            LoadResources.LoadPack.Translate("Aucune donnée"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Unequal counts mean the filter removed some headers the user asked for;
                        // the whole request is refused rather than working on part of the range.
                        if (controle != count)
                        {
                            MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Droit utilisateur insuffisant!"),
                                            LoadResources.LoadPack.Translate("Aucune donnée"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Pending lines must be cancelled before the caller's follow-up can run;
                        // the question defaults to No (Button2), and No stops here without calling
                        // CompleteEventHandler.
                        if (listdebitAttente.Count > 0)
                        {
                            if (MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Votre demande ne peut aboutir tant que des débits sont en attente de clôture. Voulez-vous les annuler et continuer"),
                                        LoadResources.LoadPack.Translate("Débit non clôturé"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                return;
                            }

                            // Describes the till, shop, time and notification flag for the rights
                            // check; the same object is passed on so the cancellation step can
                            // read No_Profil from it.
                            RepGestionBase.Utilitaire.MessageLog.MsgLogin msgLogin = new RepGestionBase.Utilitaire.MessageLog.MsgLogin();
                            msgLogin.Caisse = SGBDM.Replicateur.CurrentToken.CodeCaisse;
                            msgLogin.CodeMagasin = SGBDM.Magasins.GetByNo(SGBDM.Replicateur.CurrentService.NoMagasin).CodeMagasin;
                            msgLogin.Date = DateTime.Now;
                            msgLogin.Nofication = true;
                            // The rights check receives both rights codes, the form, and
                            // _ApresValisationAnnulation with its argument array. The array order
                            // (ParameCaisse, Control, CompleteEventHandler, list, msgLogin) must
                            // match the casts in that method. Nothing else runs here afterwards.
                            if (VBVerrou.Autorisation(IOLicence.CSTRights.AnnulDebitAttente, IOLicence.CSTRights.AnnulDebitAttenteSans,
                                        Control.FindForm(), msgLogin, new TemplateObjet.TemplateDelegateP<object>(_ApresValisationAnnulation),
                                        new object[] { ParameCaisse, Control, CompleteEventHandler, listdebitAttente, msgLogin }))
                            {
                            }
                        }
                        else
                        {
                            // With no pending line the caller's completion handler is called at
                            // once with the same Source and Error.
                            if (CompleteEventHandler != null) CompleteEventHandler(Source, Error, ref ExceptionHandled);
                        }
                    }
                };
            // Started with a null context; the delegates reach their inputs through captured
            // variables, not ContextDatas.
            traitement.Execute(null);
        }

        /// <summary>
        /// Cancels the pending lines collected by SuppressionDebitAttente and then calls the
        /// caller's completion handler. Params must hold, by index, ParameCaisse, Control, the
        /// completion handler, the InfoDebit list and the MsgLogin.
        /// </summary>
        private static void _ApresValisationAnnulation(object[] Params)
        {
            // Casts are positional and throw InvalidCastException if the array built in
            // SuppressionDebitAttente changes order.
            RepCommon.ParameCaisse ParameCaisse = (RepCommon.ParameCaisse)Params[0];
            Control Control = (Control)Params[1];
            DesignProgress.Traitment.TraitmentCompleteEventHandler CompleteEventHandler = (DesignProgress.Traitment.TraitmentCompleteEventHandler)Params[2];
            List<InfoDebit> listdebitAttente = (List<InfoDebit>)Params[3];
            RepGestionBase.Utilitaire.MessageLog.MsgLogin msgLogin = (RepGestionBase.Utilitaire.MessageLog.MsgLogin)Params[4];

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            // The four context values given to traitement.Execute below are forwarded unchanged to
            // Reader.Execute, so Reader2.ContextDatas[3] is the InfoDebit list.
            traitement.Traitement += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                Reader.RawTraitement += delegate(SQLDirectReader Reader2)
                {
                    List<InfoDebit> list = (List<InfoDebit>)Reader2.ContextDatas[3];
                    foreach (InfoDebit Info in list)
                    {
                        // Each line is reloaded from the database with its header data and the
                        // profile number from msgLogin, so the check below sees its current state
                        // rather than the state at collection time.
                        TLigVte LigVte = TLigVte.CreateOnLigVte(Info.No_LigVte, Info.No_Pays,
                            new TLigVte.TInfoEntete(Info.Date_Vte, Info.No_Magasin, Info.Caisse, Info.Code_Magasin, msgLogin.No_Profil),
                            new TLigVte.TOptionMaj(false, false, Parametre.CurrentUser.Params.Comportement.RbRemise,
                                Parametre.CurrentUser.Params.Comportement.DateDActivation,
                                Parametre.CurrentUser.Params.Comportement.TailleDecimal),
                                Reader2);
                        // A line that stopped being a pending debit since it was collected is
                        // skipped and not sent.
                        if (LigVte.DebitEnAttente)
                        {
                            // Every detail is cancelled in place: quantity and total price set to
                            // 0, operation Annulee and forced quarantine, with NoMAJ cleared so
                            // the change is written.
                            foreach (TDetVte det in LigVte.DetVtes)
                            {
                                det.NoMAJ = false;
                                det.MAJ = OpMaj.Annulee;
                                det.QT_Vte = 0;
                                det.PVT = 0;
                                det.Quarantaine = TypeQuarantaine.ForceQuarantaine;
                            }
                            // Payment entries get the same treatment: amount and currency value
                            // set to 0 and forced into quarantine.
                            foreach (TModReg modreg in LigVte.ModRegs)
                            {
                                modreg.Rg = 0;
                                modreg.ValeurDevise = 0;
                                modreg.Quarantaine = TypeQuarantaine.ForceQuarantaine;
                            }
                            // The card number is set to the "%nil%" marker, the same marker
                            // AddArticle tests for no_critmod, and the line is flagged as a
                            // cancellation no longer pending.
                            LigVte.No_Carte = "%nil%";
                            LigVte.DebitEnAttente = false;
                            LigVte.Annulation = true;
                            LigVte.NoMAj = false;
                            LigVte.MAJ = OpMaj.Annulee;
                            // The write instructions are sent to the replicator for the line's own
                            // shop only.
                            RepGestionBase.Replication.Instructions InstSup = LigVte.InstructionWrite();
                            RepClient.RepMessage Message = SGBDM.SendToReplicateur(Reader2,
                                InstSup, new string[] { Info.No_Magasin });
                            // A failed answer throws, which ends the loop. Lines already sent stay
                            // sent, the remaining ones are not processed, and the completion step
                            // sees Error and does not call the handler.
                            if (Message.AnswerCode != RepClient.RepAnswerStatus.Succeed)
                            {
                                throw new RepGestionBase.RepException(Message);
                            }
                        }
                    }
                };
                Reader.Execute(Source, Source.ContextDatas[0], Source.ContextDatas[1], Source.ContextDatas[2], Source.ContextDatas[3]);
            };
            // The caller's handler runs only when every line went through without error.
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        if (CompleteEventHandler != null) CompleteEventHandler(Source, Error, ref ExceptionHandled);
                    }
                };
            // The context order here (ParameCaisse, Control, handler, list) fixes the indices read
            // through ContextDatas in the background step.
            traitement.Execute(null, ParameCaisse, Control, CompleteEventHandler, listdebitAttente);
        }

        /// <summary>
        /// Builds a TDetVte for the open debit from an article size and a code, then applies the
        /// action. Prices are loaded in the background; the line is built, adjusted and displayed
        /// on completion. typeSaisie and quarantaine are not read in this method.
        /// </summary>
        public override void AddArticle(string no_critmod, string no_libtaille, string code, TAction action, int qte, decimal pv, object pTag, int typeSaisie, RepCommon.TypeQuarantaine quarantaine)
        {
            // A ticket holds at most 2000 lines; at 2000 the article is refused before any
            // database access.
            if (_FenetreVente.ListDetvte.Items.Count >= 2000)
            {
                MessageBox.Show(FenetreVente.GetForm(), LoadPack.Translate("Le ticket est plein, impossible d'ajouter cet article (2000 articles max) !"), LoadPack.Translate("Ticket Plein!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (_DebitEncours == null)
            {
                MessageBox.Show(FenetreVente.GetForm(), LoadPack.Translate("Impossible d'ajouter un article sur un ticket fermé. Veuillez ouvrir un ticket!"), LoadPack.Translate("Debit fermé!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Promotional prices filled in the background step and read in the completion switch;
            // both stay 0 unless the action matches a promo flag.
            decimal pvs_p, pvs_a;
            pvs_p = 0; pvs_a = 0;

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.Traitement += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                // Forwards no_critmod, no_libtaille, code and action, in that order, as
                // Datas[0..3] of the reader.
                Reader.ContextData = Source.ContextData;
                Reader.RawTraitement += delegate(SQLDirectReader Reader2)
                {
                    object[] Datas = Reader2.ContextDatas;
                    TarificationArticle Article = null;
                    LCritmod Critmod = null;
                    // The "%nil%" marker skips the database and gives an empty article and model,
                    // for which ReadOk decides the tax source below.
                    if ((string)Datas[0] != "%nil%")
                    {
                        Article = TarificationArticle.CreateOnArticle((string)Datas[0], (string)Datas[1], InfoVente.No_Magasin, InfoVente.Date_Vte, Reader2);
                        Critmod = LCritmod.CreateOnCritmod((string)Datas[0], InfoVente.No_Pays, InfoVente.Date_Vte, Reader2);
                        // Flag tests: any action holding all TypePromo bits reads prices with
                        // false, otherwise one holding TypePromoAccessoire bits reads them with
                        // true; other actions leave pvs_p and pvs_a at 0.
                        if ((action & TAction.TypePromo) == TAction.TypePromo)
                        {
                            pvs_p = Article.PVS_P(Reader2, false);
                            pvs_a = Article.PVS_A(Reader2, false);
                        }
                        else if ((action & TAction.TypePromoAccessoire) == TAction.TypePromoAccessoire)
                        {
                            pvs_p = Article.PVS_P(Reader2, true);
                            pvs_a = Article.PVS_A(Reader2, true);
                        }
                    }
                    else
                    {
                        Article = new TarificationArticle();
                        Critmod = new LCritmod();
                    }
                    // Return layout read on completion: Article, Critmod, code, action.
                    Reader2.ContextReturnData = new object[] { Article, Critmod, Datas[2], Datas[3] };
                };
                Reader.Execute(Source);
                // Copied up so the completion delegate finds the reader's result on Source.
                Source.ContextReturnData = Reader.ContextReturnData;
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        TDetVte LaDet = new TDetVte();
                        // Datas[3] is the action given to Execute, so OpEnCours equals the action
                        // parameter.
                        object[] Datas = Source.ContextReturnDatas;
                        TAction OpEnCours = (TAction)Datas[3];
                        TarificationArticle Article = (TarificationArticle)Datas[0];
                        LCritmod Critmod = (LCritmod)Datas[1];
                        LaDet.SetArticle(Article);
                        LaDet.SetCritmod(Critmod);
                        LaDet.No_LigVte = _DebitEncours.No_Interne;
                        LTaxes Taxes = null;
                        // Taxes come from the model's tax group when the model was read, otherwise
                        // from the sale's default tax group (the "%nil%" case falls here unless
                        // ReadOk is true for a new LCritmod).
                        if (Critmod.ReadOk()) Taxes = Critmod.Modele.Groupe_Taxe.Taxes;
                        else Taxes = InfoVente.TaxeDefaut.Taxes;

                        LaDet.PV = Article.PVA;
                        LaDet.Statut = StatutVte.normal;
                        LaDet.Defectueux = false;

                        // An article with a non-normal sale status carries its own sale price and
                        // status onto the line, which the promo cases below then leave alone
                        // through IsSoldeOrPromo.
                        if (Article.StatutSolde != StatutVte.normal)
                        {
                            LaDet.PVS = Article.PVS;
                            LaDet.Statut = Article.StatutSolde;
                        }
                        LaDet.SetVendeur(InfoVente.Vendeur);
                        LaDet.QT_Vte = qte;
                        LaDet.TypeVente = TTypeVente.typ_NORMAL;
                        LaDet.Code = (string)Datas[2];
                        LaDet.No_LigVte = _DebitEncours.No_Interne;
                        LaDet.GroupeEdit = _DebitEncours.GroupeEdit;
                        LaDet.SetTaxes(Taxes);

                        // A price of 0 or more overrides the article price. For example pv 12.50
                        // with qte 2 gives PV 12.50 and PVT 25.00. A negative pv, such as the -1
                        // sent by _TraitementCarteInterne, keeps PVA.
                        if (pv >= 0)
                        {
                            LaDet.PV = pv;
                            LaDet.PVT = pv * qte;
                        }
                        /* on affiche la ligne sélectionnée */
                        _FenetreVente.ListDetvte.SelectReference = LaDet;
                        // Decides at the end whether the display shows the total or just this
                        // line.
                        bool afficheTotal = false;

                        _FenetreVente.ListDetvte.ActiveFocus = false;
                        // Scan variants set quantity -1, while the Type variants keep qte. Promo
                        // and sale variants put focus on the discount column, TypeQt on the
                        // quantity column, and the point-sale variants leave focus off.
                        switch (OpEnCours)
                        {
                            // Defective and scanned promo cases prefer pvs_a over pvs_p, whereas
                            // TypePromo and TypePromoAccessoire prefer pvs_p; a line already in
                            // sale or promo keeps its PVS.
                            case TAction.TypePromoDefectueux:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.promo;
                                    LaDet.Defectueux = true;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.ScanProm:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.promo;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.ScanSolde:
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.solde;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.TypePromoAccessoireDefectueux:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.soldeAccess;
                                    LaDet.Defectueux = true;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.ScanPromAccessoire:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.soldeAccess;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            // Only the quantity changes here; status, focus and display mode stay
                            // as set before the switch.
                            case TAction.ScanQt:
                                {
                                    LaDet.QT_Vte = -1;
                                    break;
                                }
                            case TAction.TypeDefectueux:
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Defectueux = true;
                                    break;
                                }
                            // Same PVS rule as the scan cases but with pvs_p tried first, and qte
                            // is kept.
                            case TAction.TypePromo:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_p != 0) LaDet.PVS = pvs_p;
                                        else if (pvs_a != 0) LaDet.PVS = pvs_a;
                                    }
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    LaDet.Statut = StatutVte.promo;
                                    break;
                                }
                            case TAction.TypeSolde:
                                {
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    LaDet.Statut = StatutVte.solde;
                                    break;
                                }
                            case TAction.TypePromoAccessoire:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_p != 0) LaDet.PVS = pvs_p;
                                        else if (pvs_a != 0) LaDet.PVS = pvs_a;
                                    }
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    LaDet.Statut = StatutVte.soldeAccess;
                                    break;
                                }
                            // Puts focus on the quantity column so the count can be typed; status
                            // is unchanged.
                            case TAction.TypeQt:
                                {
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.Qte.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.TypeSoldeDefectueux:
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.solde;
                                    LaDet.Defectueux = true;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            // Marks the line as a point sale with quantity -1; the list does not
                            // take focus.
                            case TAction.ScanVenPoint:
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.VenteEnPoint = true;
                                    _FenetreVente.ListDetvte.ActiveFocus = false;
                                    afficheTotal = true;
                                    break;
                                }
                            case TAction.TypeVenPoint:
                                {
                                    _FenetreVente.ListDetvte.ActiveFocus = false;
                                    afficheTotal = true;
                                    LaDet.VenteEnPoint = true;
                                    break;
                                }
                            // Any other action, including TypeCartePrepayee, leaves the line as
                            // built above and shows the line rather than the total.
                            default:
                                break;
                        }

                        // Called for every new line, after the switch has set Defectueux.
                        Ventes.GestionVente.MessageDefectueux.Appel(LaDet, _FenetreVente.GetForm());

                        #region Traitement Carte Prepayée
                        string sNoMagasin = "";
                        string No_Carte = "";
                        string No_Membre = "";
                        string No_CP_Param = "";

                        // A RechercheCodeMontant sets the price from the amount: PV is its
                        // absolute value and PVT keeps the sign, so Montant -50 gives PV 50, PVT
                        // -50, quantity 1. A RechercheCode only sets the code, parameter and
                        // quantity 1.
                        if (pTag != null)
                            if (pTag is RechercheCodeMontant)
                            {
                                sNoMagasin = (pTag as RechercheCodeMontant).RCode;
                                LaDet.PV = Math.Abs((pTag as RechercheCodeMontant).Montant);
                                LaDet.QT_Vte = 1;
                                LaDet.PVT = (pTag as RechercheCodeMontant).Montant;
                                No_Carte = (pTag as RechercheCodeMontant).No_CP_Carte;
                                No_Membre = (pTag as RechercheCodeMontant).No_Membre;
                                No_CP_Param = (pTag as RechercheCodeMontant).No_CP_Param;
                            }
                            else if (pTag is GestionVteBis.Cartepaiement.RechercheCode)
                            {
                                sNoMagasin = (pTag as GestionVteBis.Cartepaiement.RechercheCode).RCode;
                                LaDet.QT_Vte = 1;
                                No_CP_Param = (pTag as GestionVteBis.Cartepaiement.RechercheCode).No_CP_Param;
                            }
                        // Without a member from the tag, the sale's member is used when it was
                        // read.
                        if (No_Membre == "" && InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                            No_Membre = InfoVente.Membre.No_Interne;

                        bool wack = false;
                        torbeZo.OptionCP kc;

                        // The prepaid card check may change the line and sets wack. When it
                        // returns true with wack false, Alt+A is sent to the form and the line is
                        // not added to the debit.
                        if (_CartePrePayee.Identif(LaDet, ref wack, out kc,
                            (Form)_FenetreVente.GetForm(), InfoVente.Date_Vte, No_Membre,
                            sNoMagasin, No_Carte, No_CP_Param, LaDet.PVT))
                        {
                            if (!wack)
                            {
                                SendKeys.Send("%a");
                                return;
                            }
                        }
                        #endregion

                        // From here the line belongs to the open debit; the steps below recompute
                        // promotions, card values and the display.
                        _DebitEncours.DetVtes.Add(LaDet);
                        // A zero-priced line is selected with focus on the unit price column so
                        // the price can be entered.
                        if (LaDet.PV == 0)
                        {
                            _FenetreVente.ControlRecherche.Focus();
                            _FenetreVente.ListDetvte.ActiveFocus = true;
                            _FenetreVente.ListDetvte.SelectReference = LaDet;
                            _FenetreVente.ListDetvte.ColSelect = this._FenetreVente.PVU.PosIndex;
                        }
                        // Promotions and card amounts are recomputed after the add, so they
                        // include the new line before AfficheDebit redraws.
                        _Promo.ValidePromo();
                        this._CalCulCarte();

                        AfficheDebit(_DebitEncours);

                        // afficheTotal is set by the switch; the default and plain quantity cases
                        // show this line, the others the total.
                        if (!afficheTotal)
                            _AddAfficheur(LaDet);
                        else
                            _AddTotal();
                    }
                };
            // The context order must match Datas[0..3] read in the background step; qte, pv and
            // pTag reach the completion step by capture instead.
            traitement.Execute(null, no_critmod, no_libtaille, code, action);
        }

        /// <summary>
        /// Loads the payment method for No_Reglement at the sale date, then lets _AutoriseReglement
        /// decide, with Statut passed by reference, whether _TraitementReglement runs with that
        /// status.
        /// </summary>
        public override void TraitementReglement(string No_Reglement, decimal Montant, decimal Pourcentage)
        {
            TReglement Reglement = null;
            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.Traitement += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                Reader.RawTraitement +=
                    delegate(SQLDirectReader Reader2)
                    {
                        Reglement = TReglement.CreateOnReglement(No_Reglement, InfoVente.Date_Vte, Reader2);
                    };
                Reader.Execute(Source);
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        string Statut = "";
                        // When refused, focus only returns to the search field; the amount and
                        // percentage are not used.
                        if (!_AutoriseReglement(Reglement, ref Statut, Montant, Pourcentage))
                        {
                            _FenetreVente.ControlRecherche.Focus();
                        }
                        else _TraitementReglement(Reglement, Statut, Montant, Pourcentage);
                    }
                };
            traitement.Execute(null);
        }

        /// <summary>
        /// Turns an internal card value into a prepaid article line: it picks the size of the
        /// prepaid model whose price matches the value and calls AddArticle with a
        /// RechercheCodeMontant tag.
        /// </summary>
        private void _TraitementCarteInterne(norteRo.QueVeuxTu.RetourCarteInterne CarteInterne)
        {
            // Reset before the value test, so it is cleared even when nothing is added.
            _CartePrePayee.IsRestePayer = false;
            string no_critmod = _CartePrePayee.NoCritModPrepayEC;
            // A zero or negative value adds nothing.
            if (CarteInterne.Valeur <= 0) return;

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.Traitement += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                // One row per size of the model in the current shop, with its pva and the highest
                // code of type 0, in the size order of libtaille. Both values pass through
                // _ProtegeSQL because they sit inside quoted literals.
                string sql = "SELECT " +
                                "a.no_libtaille, a.pva, MAX(c.code) " +
                                "FROM article AS a " +
                                "LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) " +
                                "LEFT JOIN critcode AS cc ON(cc.no_libtaille = a.no_libtaille AND cc.no_critmod = a.no_critmod) " +
                                "LEFT JOIN code AS c ON(cc.no_code = c.no_code) " +
                                "WHERE a.no_magasin = '{0}' AND a.no_critmod = '{1}' AND c.type = 0 " +
                                "GROUP BY a.no_libtaille, a.pva, lt.ordre " +
                                "ORDER BY lt.ordre ";
                sql = String.Format(sql, _ProtegeSQL(InfoVente.No_Magasin), _ProtegeSQL(no_critmod));
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions, sql);
                Reader.DatasTraitment += delegate(SQLDirectReader Reader2, SQLReaderResult SqlDataResult)
                {
                    string code = "";
                    string code_libel = "";
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader2.CancelCheck();
                        // The first row is kept as a fallback; a row whose pva equals the card
                        // value replaces it and stops the loop. With sizes at 10, 20 and 50, a
                        // value of 20 picks the second size and a value of 35 keeps the first.
                        if (code.Equals(string.Empty))
                        {
                            code = SqlDataResult.DataReader.GetString(0);
                            code_libel = SqlDataResult.DataReader.GetString(2);
                        }
                        if (SqlDataResult.DataReader.GetDecimal(1) == CarteInterne.Valeur)
                        {
                            code = SqlDataResult.DataReader.GetString(0);
                            code_libel = SqlDataResult.DataReader.GetString(2);
                            break;
                        }
                    }
                    // code holds column 0 (no_libtaille) and code_libel column 2 (the code); no
                    // rows leaves both empty.
                    Reader2.ContextReturnData = new object[] { code, code_libel };
                };
                Reader.Execute(Source);
                Source.ContextReturnData = Reader.ContextReturnData;
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        string code = (string)Source.ContextReturnDatas[0];
                        string code_libel = (string)Source.ContextReturnDatas[1];
                        // An empty code means the model has no matching size in this shop, and no
                        // line is added.
                        if (!code.Equals(string.Empty))
                        {
                            // The tag carries the card value as Montant, so AddArticle sets PV to
                            // its absolute value and PVT to it, overriding the article price kept
                            // by pv -1.
                            RechercheCodeMontant pTag = new RechercheCodeMontant();
                            pTag.Montant = CarteInterne.Valeur;
                            pTag.No_CritMod = no_critmod;
                            pTag.RCode = CarteInterne.Code;
                            pTag.No_CP_Carte = CarteInterne.No_CP_Carte;
                            pTag.No_Membre = CarteInterne.No_Membre;
                            pTag.No_CP_Param = CarteInterne.No_CP_Param;
                            // Arguments map to AddArticle as no_critmod, no_libtaille (code), code
                            // (code_libel), action, qte 1 and pv -1.
                            AddArticle(no_critmod, code, code_libel, TAction.TypeCartePrepayee, 1
                                                    , -1, pTag, 1, TypeQuarantaine.Aucune);
                        }
                    }
                };
            traitement.Execute(null);
        }

        /// <summary>
        /// Doubles each apostrophe so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; a null value becomes an empty string through Convert.ToString.
        /// </summary>
        private static string _ProtegeSQL(object Valeur)
        {
            return Convert.ToString(Valeur).Replace("'", "''");
        }
    }
}
