/*
 * Finishes saving a sale ticket inside a reader callback. It may compute an automatic loyalty
 * voucher from the configured thresholds and adds zero-priced lines for redeemed gift points. It
 * then sends the ticket's write instruction to the replicator for the sale's store and shows the
 * change due on the customer display. All sub-queries run through child readers on the parent
 * reader's connection and are executed with that parent reader. FermerFenetreApresTraitement is a
 * completion handler that closes the sale window only when the processing ended without an error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using GestionBase.ClassWrite;
using GestionBase.ClassRead;
using ExtractionWindow;
using Filters;
using Listes;
using logger;
using torbeZo;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using quaveZa;
using Parametre;
using LoadResources;
using RepClient;
using RepGestionBase.Replication;
using LienSGBDM;
using TemplateObjet;
using System.Transactions;


namespace Ventes {
    public partial class OVentes : TelleLio.Lieur.IOVentes {

        /// <summary>
        /// Completion callback of a background treatment. The sale form is closed only when Error
        /// is null, so a failed save leaves the window open. ExceptionHandled is left unchanged.
        /// </summary>
        private void FermerFenetreApresTraitement(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) {
            if (Error == null) {
                _FenetreVente.GetForm().Close();
            }
        }

        /// <summary>
        /// Reader.ContextDatas must be an object array holding the ticket at index 0, the
        /// gift-point dictionary at index 1 and the seller at index 2; any other layout makes the
        /// casts throw. The whole save runs under a lock on this instance, so two saves through the
        /// same sale object cannot interleave.
        /// </summary>
        private void EnregistrerDebit(SQLDirectReader Reader) {
            lock (this) {
                TLigVte ligvte = (TLigVte)((object[])Reader.ContextDatas)[0];
                Dictionary< string, TLigVte.TInfoCadeaux> infoCadeaux = (Dictionary<string, TLigVte.TInfoCadeaux>)((object[])Reader.ContextDatas)[1];
                LVendeur vendeur = (LVendeur)((object[])Reader.ContextDatas)[2];
 
                // Collects the write instructions that are sent in one batch to the replicator
                // near the end of the method.
                Instructions Instructions = new Instructions();
                TOptionChAuto optionchauto = InfoVente.ParamChAuto.OptionChAuto;
                // The automatic voucher is considered only when the voucher parameters were read,
                // the ticket has at least one sale line and one payment, the sale is not being
                // modified and the debit is not pending. Otherwise only the gift lines, the save
                // and the display step run.
                if (InfoVente.ParamChAuto.ReadOk()
                    && ligvte.DetVtes.Count > 0
                    && ligvte.ModRegs.Count > 0
                    && !EnModif
                    && !ligvte.DebitEnAttente) {
                    TModReg remiseFidelite = ligvte.ModRegs.RechercherRemise(ComportementReglement.Fidelite);
                    // A quarantined loyalty discount is treated as absent, so it does not block
                    // the voucher under SansFidelite.
                    if (remiseFidelite != null && remiseFidelite.Quarantaine == TypeQuarantaine.Quarantaine) remiseFidelite = null;
                    // With SansRemise set, a non-zero result from the discount search blocks the
                    // voucher; the flag passed to that search requires the user's discount option
                    // to be on and activated on or before the sale date. With SansFidelite set,
                    // any gift entry or live loyalty discount also blocks it.
                    if ((!optionchauto.SansRemise
                            || ligvte.ModRegs.RechercherRemise(Parametre.CurrentUser.Params.Comportement.RbRemise
                                && Parametre.CurrentUser.Params.Comportement.DateDActivation.Date <= InfoVente.Date_Vte.Date) == 0)
                        && (!optionchauto.SansFidelite
                            || infoCadeaux.Count == 0 && remiseFidelite == null)) 
                    {//Si il y a un ticket
                        // Both lists stay null until a filter query's result handler runs. The
                        // line loop below treats a null list as no restriction for that kind of
                        // line.
                        List<string> listecode = null, listeSFam = null;
                        FrontEndFilterComponent filter;
                        // When a filter is configured, its XML is turned into SQL conditions that
                        // narrow which product codes and sub-families count toward the voucher.
                        if (optionchauto.Filtre) { //Charger la liste des no_sous_famille et no_code
                            filter = new FrontEndFilterComponent();
                            filter.XMLFilter = optionchauto.DonneeFiltre;
                            // Comma-joined lists built with a leading ", " that Substring(2)
                            // strips later: critmods 12 and 15 give ", 12, 15", then "12, 15".
                            string listeCritmod = "", listeSfam = "";
                            foreach (TDetVte detvte in ligvte.DetVtes) {
                                // Quarantined lines are skipped here and in every later loop over
                                // the ticket's lines.
                                if (detvte.Quarantaine == TypeQuarantaine.Quarantaine) continue;
                                if (detvte.No_Critmod != "" && detvte.No_Critmod != "%nil%")
                                    listeCritmod += ", " + detvte.No_Critmod;
                                // Lines without a usable product code are matched by sub-family
                                // instead. The line loop below uses the same split between coded
                                // and uncoded lines.
                                if ((detvte.Code == null || detvte.Code == "" || detvte.Code == "%nil%") && detvte.No_Sous_Famille != "%nil%")
                                    listeSfam += ", " + detvte.No_Sous_Famille;
                            }
                            if (listeCritmod.Length > 0) {
                                listeCritmod = listeCritmod.Substring(2);
                                string sql = String.Format("SELECT co.code FROM code AS co LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE cc.no_critmod IN ({0})", listeCritmod);
                                // FilterQuery is given the base query before SQLFilter is read. A
                                // non-empty filter result is appended to the WHERE clause with
                                // AND.
                                filter.FilterQuery(sql);
                                string filtre = filter.SQLFilter;
                                if (filtre != "") {
                                    sql += " AND " + filtre;
                                }
                                // The child reader shares the parent's connection and is executed
                                // with the parent reader, so it takes part in the same processing
                                // as the rest of the save.
                                SQLDirectReader sqlReader = new SQLDirectReader(Reader.SQLConnection, sql);
                                sqlReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult) {
                                    if (listecode == null) listecode = new List<string>();
                                    while (SqlDataResult.DataReader.Read()) {
                                        iReader.CancelCheck();
                                        // Codes are normalised by stripping leading zeros and then
                                        // spaces, so "000123" is stored as "123". Line codes are
                                        // normalised the same way before the lookup below.
                                        listecode.Add(SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim());
                                    }
                                };
                                sqlReader.Execute(Reader);
                            }
                            if (listeSfam.Length > 0) {
                                listeSfam = listeSfam.Substring(2);
                                string sql = String.Format("SELECT sf.no_sous_famille FROM sous_famille AS sf WHERE sf.no_sous_famille IN ({0})", listeSfam);
                                filter.FilterQuery(sql);
                                string filtre = filter.SQLFilter;
                                if (filtre != "") {
                                    sql += " AND " + filtre;
                                }
                                SQLDirectReader sqlReader = new SQLDirectReader(Reader.SQLConnection, sql);
                                sqlReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult) {
                                    if (listeSFam == null) listeSFam = new List<string>();
                                    while (SqlDataResult.DataReader.Read()) {
                                        iReader.CancelCheck();
                                        listeSFam.Add(SqlDataResult.DataReader.GetString(0));
                                    }
                                };
                                sqlReader.Execute(Reader);
                            }
                        }

                        // MontantTotalTicket is compared against the tier thresholds, and
                        // MontantTotalTicketSansPromo is the base for the percentage voucher.
                        // listeNo_Article gathers the article ids of counted lines for the
                        // per-article mode.
                        decimal MontantTotalTicket = 0, MontantTotalTicketSansPromo = 0;
                        List<string> listeNo_Article = new List<string>();
                        foreach (TDetVte detvte in ligvte.DetVtes) {
                            if (detvte.Quarantaine == TypeQuarantaine.Quarantaine) continue;
                            // Under the filter, a coded line whose article could not be read is
                            // kept only when ArtErr is set. A coded line is dropped when the code
                            // list exists and lacks its normalised code. An uncoded line is
                            // dropped when the sub-family list exists and lacks its sub-family.
                            if (optionchauto.Filtre) {
                                if (!string.IsNullOrEmpty(detvte.Code) && detvte.Code != "%nil%" && !detvte.Article.ReadOk()) {
                                    if (!optionchauto.ArtErr)
                                        continue;
                                } else if (!string.IsNullOrEmpty(detvte.Code) && detvte.Code != "%nil%") {
                                    if (listecode != null)
                                        if (listecode.IndexOf(detvte.Code.TrimStart('0').Trim()) < 0)
                                            continue;
                                } else if (listeSFam != null) {
                                    if (listeSFam.IndexOf(detvte.No_Sous_Famille) < 0)
                                        continue;
                                }
                            }
                            // ToutArticle counts every line in both totals.
                            // UniquementArticlePrixMarque counts only lines that are neither on
                            // sale nor on promotion. TicketSansTousArticlesSolde counts every line
                            // in the threshold total but only non-sale lines in the base and
                            // article list. Example: a full-price 50 and a promo 30 give 80/80,
                            // 50/50 and 80/50 in that order.
                            switch (optionchauto.CalculChAuto) {
                                case CalculChAuto.ToutArticle:
                                    MontantTotalTicket += detvte.PVT;
                                    MontantTotalTicketSansPromo += detvte.PVT;
                                    if (detvte.Article.ReadOk()) {
                                        listeNo_Article.Add(detvte.Article.No_Interne);
                                    }       
                                    break;
                                case CalculChAuto.UniquementArticlePrixMarque:
                                    if (!detvte.IsSoldeOrPromo) {
                                        MontantTotalTicket += detvte.PVT;
                                        MontantTotalTicketSansPromo += detvte.PVT;
                                        if (detvte.Article.ReadOk()) {
                                            listeNo_Article.Add(detvte.Article.No_Interne);
                                        }       
                                    }
                                    break;
                                case CalculChAuto.TicketSansTousArticlesSolde:
                                    MontantTotalTicket += detvte.PVT;
                                    if (!detvte.IsSoldeOrPromo) {
                                        MontantTotalTicketSansPromo += detvte.PVT;
                                        if (detvte.Article.ReadOk()) {
                                            listeNo_Article.Add(detvte.Article.No_Interne);
                                        }       
                                    }             
                                    break;
                            }
                        }
                        // A result of zero or less means no voucher is created.
                        decimal montantBon = 0;
                        switch (optionchauto.TypeChAuto) {
                            case TypeChAuto.TicketMoyenReemise:
                                // Tiers are scanned from the last index down, and the first tier
                                // whose threshold the total reaches wins. Only the last tier with
                                // Repeat multiplies its amount by the whole number of thresholds
                                // covered: with threshold 100, amount 10 and a total of 350,
                                // truncate(3.5) × 10 = 30. A zero threshold there gives no
                                // voucher.
                                for (int i = optionchauto.NbPalier - 1; i >= 0; i--) {
                                    if (optionchauto.Paliers[i].Seuil <= MontantTotalTicket) {
                                        if (i == (optionchauto.NbPalier - 1) && optionchauto.Repeat) {
                                            if(optionchauto.Paliers[i].Seuil > 0)
                                                montantBon = Math.Truncate(MontantTotalTicket / optionchauto.Paliers[i].Seuil) * optionchauto.Paliers[i].Remise;
                                        } else {
                                            montantBon = optionchauto.Paliers[i].Remise;
                                        }
                                        break;
                                    }
                                }
                                break;
                            case TypeChAuto.TicketMoyenPourcentage:
                                for (int i = optionchauto.NbPalier - 1; i >= 0; i--) {
                                    if (optionchauto.Paliers[i].Seuil <= MontantTotalTicket) {
                                        // The percentage applies to the base total, not the
                                        // threshold total, and is rounded to the configured number
                                        // of decimals: 8 percent of 50 gives 4.
                                        montantBon = optionchauto.Arrondi.Round(MontantTotalTicketSansPromo * optionchauto.Paliers[i].Remise / 100, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                                        break;
                                    }
                                }
                                break;
                            case TypeChAuto.CritmodSeuilRemise:
                                // Article ids of counted lines are joined with commas in the same
                                // way as the filter lists.
                                string listeNo_Article1 = "";
                                foreach (string Article1 in listeNo_Article) {
                                    listeNo_Article1 += ", " + Article1;
                                }
                                if (listeNo_Article1.Length > 0) {
                                    listeNo_Article1 = listeNo_Article1.Substring(2);
                                    // Per-article voucher amounts for this parameter set are read
                                    // in one query. The handler hands them back keyed by article
                                    // id through ContextReturnData.
                                    SQLDirectReader sqlReader = new SQLDirectReader(Reader.SQLConnection, string.Format("SELECT DISTINCT montant, no_article FROM critmodchauto WHERE no_paramchauto = '{0}' AND no_article IN({1})", InfoVente.ParamChAuto.No_Interne.Replace("'", "''"), listeNo_Article1));
                                    sqlReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult) {
                                        Dictionary<string, decimal> lastRecordTR = new Dictionary<string, decimal>();
                                        while (SqlDataResult.DataReader.Read()) {
                                            iReader.CancelCheck();
                                            lastRecordTR.Add(SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetDecimal(0));
                                        }
                                        iReader.ContextReturnData = lastRecordTR;
                                    };
                                    sqlReader.Execute(Reader);
                                    Dictionary< string, decimal> lastRecordTRChAut = (Dictionary<string, decimal>)sqlReader.ContextReturnData;
                                    foreach(TDetVte detvte in ligvte.DetVtes){
                                        if (detvte.Quarantaine == TypeQuarantaine.Quarantaine) continue;
                                        if (detvte.Article.ReadOk()) {
                                            if (listeNo_Article.Contains(detvte.No_Article) && lastRecordTRChAut.ContainsKey(detvte.No_Article)) {
                                                // Each matching line adds its article amount times
                                                // the quantity sold: an amount of 2 with a quantity
                                                // of 3 adds 6.
                                                montantBon += lastRecordTRChAut[detvte.No_Article] * (decimal)detvte.QT_Vte;
                                            }
                                        }
                                    }                            
                                }
                                break;
                        }
                        // A positive amount creates a loyalty voucher dated on the sale date in
                        // the sale currency. The voucher is tied to the ticket's card and id and
                        // added to the ticket's vouchers, so it is written with the ticket.
                        if (montantBon > 0) {
                            TBon bon = new TBon();                   
                            bon.Date_Emis = InfoVente.Date_Vte;
                            bon.Libelle = LoadPack.StringFormat("Création en fin de ticket : {0:d}", bon.Date_Emis);
                            bon.Montant = montantBon;
                            bon.No_Monnaies = InfoVente.No_Monnaies;
                            bon.Type_Bon = TType_Bon.BonFidelite;
                            TemplateObjet.ParamsControl.TypeParametre.OptionsBon optbon = ParamVente.OptionVente.SelectParamBon(bon.Type_Bon);
                            // A validity date is set only when the voucher options give a positive
                            // number of days; otherwise Date_Validite is left unset.
                            if (optbon.NombreJours > 0) {
                                bon.Date_Validite = InfoVente.Date_Vte.AddDays(optbon.NombreJours);
                            }
                            bon.SetCarte(ligvte.Carte);
                            bon.No_LigVte = ligvte.No_Interne;
                            ligvte.Bons.Add(bon);
                        }
                    }
                }
                // Gift redemptions run whether or not a voucher was considered. Each entry with an
                // article id and a positive quantity becomes a ticket-type sale line carrying the
                // points spent.
                foreach (TLigVte.TInfoCadeaux info in infoCadeaux.Values) {
                    if (info.No_Article != "" && info.Qte > 0) {
                        TDetVte detvte = new TDetVte();                    
                        TarificationArticle Article = TarificationArticle.CreateOnNo_article(info.No_Article, InfoVente.Date_Vte, Reader);
                        // The article, its critmod and a barcode must all resolve. If any of them
                        // fails, an exception stops the save before anything is sent to the
                        // replicator.
                        if (!Article.ReadOk()) throw new UEG_Exception(0x100004A);
                        LCritmod Critmod = LCritmod.CreateOnCritmod(Article.No_Critmod, InfoVente.No_Pays, InfoVente.Date_Vte, Reader);
                        if (!Critmod.ReadOk()) throw new UEG_Exception(0x100004A);
                        // Looks up the barcode for the article's critmod and size. The handler
                        // returns an empty string when no row comes back.
                        SQLDirectReader sqlReader = new SQLDirectReader(Reader.SQLConnection, String.Format("SELECT c.code FROM article AS a LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) LEFT JOIN code AS c ON(c.no_code = cc.no_code) WHERE a.no_article = '{0}'", info.No_Article.Replace("'", "''")));
                        sqlReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult iSqlDataResult) {
                            if (iSqlDataResult.DataReader.Read()) {
                                iReader.ContextReturnData = iSqlDataResult.DataReader.GetString(0);
                            } else {
                                iReader.ContextReturnData = "";
                            }
                        };
                        sqlReader.Execute(Reader);
                        string Code = (string)sqlReader.ContextReturnData;
                        if (Code == "") throw new UEG_Exception(0x100004A);
                        detvte.SetArticle(Article);
                        detvte.SetCritmod(Critmod);
                        detvte.No_LigVte = _DebitEncours.No_Interne;
                        LTaxes taxes = Critmod.Modele.Groupe_Taxe.Taxes;
                        // The unit price comes from the article, but PVT is forced to zero below,
                        // so the gift line adds nothing to the ticket's amount.
                        detvte.PV = Article.PVA;
                        detvte.SetVendeur(vendeur);
                        detvte.QT_Vte = info.Qte;
                        detvte.TypeVente = TTypeVente.Ticket;
                        detvte.Code = Code;
                        detvte.No_LigVte = _DebitEncours.No_Interne;                                  
                        detvte.SetTaxes(taxes);
                        detvte.PVT = 0;
                        detvte.PointCadeaux = info.Point;
                        ligvte.DetVtes.Add(detvte);
                    }
                }
                // The ticket's write instruction is built only after vouchers and gift lines were
                // added, so both are included. It is sent to the replicator targeted at the sale's
                // store, and any answer other than Succeed is raised as RepException before
                // anything below runs.
                Instructions.Add(ligvte.InstructionWrite());
                RepMessage ackReply = SGBDM.SendToReplicateur(Reader, Instructions, new string[] { InfoVente.No_Magasin });
                if (ackReply.AnswerCode != RepAnswerStatus.Succeed) {
                    throw new RepException(ackReply);
                }
                // The reply's StrErr is parsed as XML holding the ids assigned by the server.
                NoReturns noReturns = SerializableXml<NoReturns>.LoadFromXML(ackReply.StrErr);
                // When the ticket reports it was not read, the debit number for the returned
                // ticket id is queried, defaulting to 1 when no row exists. The card point ids
                // from the reply are then placed in the parent reader's return data for the
                // caller.
                if (!ligvte.ReadOk() && noReturns != null) {
                    SQLDirectReader sqlReader = new SQLDirectReader(Reader.SQLConnection, String.Format("SELECT n_debit FROM ligvte WHERE no_ligvte = '{0}'", noReturns.ReturnNo_Interne("ligvte").Replace("'", "''")));
                    sqlReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult iSqlDataResult) {
                        if (iSqlDataResult.DataReader.Read()) {
                            iReader.ContextReturnData = iSqlDataResult.DataReader.GetInt32(0);
                        } else {
                            iReader.ContextReturnData = 1;
                        }
                    };
                    sqlReader.Execute(Reader);
                    Reader.ContextReturnData = new object[] { noReturns.ReturnNo_Internes("cp_carte") };
                }
                // Applies the server-assigned ids from the reply to the ticket.
                ligvte.SetNoReturns(noReturns);
                //Affichage de la monnaie rendue
                TModReg modreg = _DebitEncours.ModRegs.RechercherRegMoins(ComportementReglement.Rendu);
                // If the current debit has a change-given payment and a customer display is
                // present, the display is switched to sale mode. A total entry showing the negated
                // payment amount with the currency symbol is then queued on it.
                if (modreg != null) {
                    if (_IsAfficheur()) {
                        ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.ModeVente = true;
                        ImpressionDirect.Afficheur.DonneeVente donnee = new ImpressionDirect.Afficheur.DonneeVente();
                        donnee.Total = true;
                        donnee.Symbole = InfoVente.SymboleMonetaire;
                        donnee.PrixTotal = -modreg.Rg;
                        donnee.Text = LoadPack.Translate("Rendu monnaie");
                        ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.QueueVente.Enqueue(donnee);
                    }
                }
                //fin d'enregistrement d'un ticket valide
            }
        }
    }
}
