/*
 * Keeps groups of size articles keyed by a criterion/store pair, with two side indexes that list
 * the same groups by criterion (CritTaille) and by store (MagTaille). Add, Remove and Clear update
 * the main dictionary and both side indexes together. LoadArticles reads the article rows for
 * every criterion and store of InfoSaisieCdeRec, builds a CArticle per row with its prices in one
 * or two currencies, and files each into the group already registered for its pair. When a
 * multi-line id is given, it then loads the existing sale movement details or open order details
 * of that line, attaches line and detail objects, and gives every article of a group the same
 * prices. InfoSaisieCdeRec must be set and the groups added before LoadArticles runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Linq;

using logger;

using norteRo;
using RepCommon;
using GestionBase.ClassWrite;
using RepGestionSQL;
using LienSGBDM;
using TemplateObjet;
using norteRo.Metier.Mouvement;
using GestionBase.ClassWrite.StuctureTable;
using TemplateObjet.API;
using static RepGestionBase.Replication.InstArticle;


namespace Mouvements.Utilitaires 
{
    /// <summary>
    /// Dictionary from CritMagkey to its group of size articles; callers can also use a
    /// CritMagIndex, which is unwrapped to its CritMagkey for every lookup, insert and removal.
    /// </summary>
    class ListeCritMags : Dictionary<CritMagkey, ListTailleCArt> 
    {
        /// <summary>
        /// Read without a null check by LoadArticles and by all three row handlers, so it must be
        /// set before loading; only GetRound tolerates it being null.
        /// </summary>
        private InfoSaisieCdeRec _InfoSaisieCdeRec = null;

        /// <summary>
        /// Side index listing every group added for a criterion, across all stores; filled by Add,
        /// trimmed by Remove, emptied by Clear.
        /// </summary>
        public Dictionary<SCritMod, List<ListTailleCArt>> CritTaille = new Dictionary<SCritMod, List<ListTailleCArt>>();
        /// <summary>
        /// Side index listing every group added for a store, across all criteria; maintained by the
        /// same three methods as CritTaille.
        /// </summary>
        public Dictionary<CMagasin, List<ListTailleCArt>> MagTaille = new Dictionary<CMagasin, List<ListTailleCArt>>();

        #region Object

        /// <summary>
        /// Returns null instead of throwing when the pair is absent, so a caller that uses a member
        /// of the result, as load_articles_DatasTraitment does, needs the group to be registered
        /// first.
        /// </summary>
        public ListTailleCArt this[CritMagIndex CritMagIndex]
        {
            get
            {
                if (this.ContainsKey(CritMagIndex))
                {
                    return base[CritMagIndex.CritMagkey];
                }
                return null;
            }
        }

        public bool ContainsKey(CritMagIndex CritMagIndex)
        {
            return base.ContainsKey(CritMagIndex.CritMagkey);
        }

        #endregion

        #region Accessors

        public InfoSaisieCdeRec InfoSaisieCdeRec
        {
            get
            {
                return _InfoSaisieCdeRec;
            }

            set
            {
                _InfoSaisieCdeRec = value;
            }
        }

        #endregion

        /// <summary>
        /// Unwraps the index to its CritMagkey and defers to the keyed overload, so both forms keep
        /// the side indexes in step.
        /// </summary>
        public void Add(CritMagIndex CritMagIndex, ListTailleCArt ListTailleCArt)
        {
            this.Add(CritMagIndex.CritMagkey, ListTailleCArt);
        }

        /// <summary>
        /// Stamps the key's criterion and store onto the group, then records it in the main
        /// dictionary and in both side indexes under a lock on this instance, the same lock the row
        /// handlers take. The main dictionary keeps the first group stored for a key, but the two
        /// side lists are appended on every call, whether or not the key was new.
        /// </summary>
        public void Add(CritMagkey CritMagIndex, ListTailleCArt ListTailleCArt)
        {
            lock (this)
            {
                ListTailleCArt.Critmod = CritMagIndex.Critmod;
                ListTailleCArt.Magasin = CritMagIndex.Magasin;

                if (!this.ContainsKey(CritMagIndex))
                {
                    base.Add(CritMagIndex, ListTailleCArt);
                }

                // Each side index creates its list lazily, on the first group seen for that
                // criterion or store.
                if (!CritTaille.ContainsKey(CritMagIndex.Critmod))
                {
                    CritTaille.Add(CritMagIndex.Critmod, new List<ListTailleCArt>());
                }

                if (!MagTaille.ContainsKey(CritMagIndex.Magasin))
                {
                    MagTaille.Add(CritMagIndex.Magasin, new List<ListTailleCArt>());
                }

                CritTaille[CritMagIndex.Critmod].Add(ListTailleCArt);
                MagTaille[CritMagIndex.Magasin].Add(ListTailleCArt);
            }
        }

        public void Remove(CritMagIndex Key)
        {
            this.Remove(Key.CritMagkey);
        }

        /// <summary>
        /// Drops the group from the main dictionary, removes the whole CritTaille entry for that
        /// criterion, and removes from the store's MagTaille list every group whose criterion
        /// matches the key. MagTaille[Key.Magasin] throws KeyNotFoundException if no group was ever
        /// added for that store.
        /// </summary>
        public void Remove(CritMagkey Key)
        {
            base.Remove(Key);
            CritTaille.Remove(Key.Critmod);
            // Matching groups are gathered first and removed in a second pass, because removing
            // from a List while a foreach walks it throws InvalidOperationException.
            List<ListTailleCArt> Temp = new List<ListTailleCArt>();
            foreach (ListTailleCArt Item in MagTaille[Key.Magasin])
            {
                if (Item.Critmod == Key.Critmod)
                {
                    Temp.Add(Item);
                }
            }

            foreach (ListTailleCArt listTailleCArt in Temp)
            {
                MagTaille[Key.Magasin].Remove(listTailleCArt);
            }
        }

        #region Spécialisation
        /// <summary>
        /// Runs in two phases over a single StringBuilder: first the article rows of all selected
        /// criteria and stores, then, only when LigMulti is not empty, the existing details of that
        /// multi-line for a sale or an order. After the details are attached it makes the prices
        /// uniform inside each group. Rows are handed to the handlers below through the reader's
        /// DatasTraitment event.
        /// </summary>
        public void LoadArticles(ProgressTraitment LoadTraitment, string LigMulti, norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt TypeEntete, string No_Double_Monnaie)
        {
            #region Articles
            // The IN lists come from all criteria and all stores held by InfoSaisieCdeRec, so
            // every pair among them is queried and its group must already exist in this
            // dictionary.
            List<string> LstCritmods = new List<string>();
            foreach (SCritMod Item in _InfoSaisieCdeRec.Critmods)
            {
                LstCritmods.Add(Item.No_Interne);
            }

            List<string> LstMagasin = new List<string>();
            foreach (CMagasin Item in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                LstMagasin.Add(Item.No_Magasin);
            }

            StringBuilder Req = new StringBuilder();
            // The column order is fixed: load_articles_DatasTraitment reads these columns by
            // position 0 to 15, and the optional second-currency columns follow as 16 to 20.
            Req.Append("SELECT a.no_article, a.no_magasin, a.no_critmod, a.no_libtaille, a.pa_hc, a.pa, a.pva, a.stock, a.cde, a.qvt, a.pamp, lt.ordre, lt.libelle, lt.no_grille_taille, c.pm, a.qrev ");
		    // "%nil%" is the marker for no second currency; with any other value the pamonnaies
		    // columns and join are added, and the handler checks the same marker before reading
		    // them.
		    if (No_Double_Monnaie != "%nil%")
		    {
                Req.Append(", pa.no_pamonnaies, pa.pa_hc, pa.pa, pa.pamp, pa.premier_pa ");
		    }
		    Req.Append("FROM article AS a ");
		    Req.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
		    Req.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");

		    if (No_Double_Monnaie != "%nil%")
		    {
                // The currency code is put inside quotes with each single quote doubled by
                // SqlQuote; the LEFT JOIN keeps articles that have no pamonnaies row, whose
                // columns then come back as NULL.
                Req.AppendFormat("LEFT JOIN pamonnaies AS pa ON (a.no_article = pa.no_article AND pa.no_monnaies = '{0}') ", SqlQuote(No_Double_Monnaie));
		    }

		    // restriction
            Req.AppendFormat("WHERE a.no_magasin IN ({0}) AND a.no_critmod IN ({1}) ", 
                                StringSQL.GenerationIN(LstMagasin),
                                StringSQL.GenerationIN(LstCritmods));

            // Each result batch reaches load_articles_DatasTraitment through the DatasTraitment
            // event.
            SQLDirectReader SQLDirectReaderLoaders = new SQLDirectReader(SGBDM.ListeConnexions, Req.ToString());
            SQLDirectReaderLoaders.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(load_articles_DatasTraitment);
            // The currency code sits at index 1 of this context array, where
            // load_articles_DatasTraitment reads it back from Reader.ContextDatas.
            SQLDirectReaderLoaders.Execute(LoadTraitment, new object[] {  "", No_Double_Monnaie });
            #endregion

            // With an empty LigMulti only the article rows are loaded and the price grouping is
            // skipped; a TypeEntete that is neither Vente nor Commande loads no details but still
            // goes through the price grouping.
            if (LigMulti != "")
            {
                if (TypeEntete == MetierMvt.TypeRealMvt.Vente)
                {
                    #region Ventes
                    // Setting Length to 0 empties the builder so the detail query reuses it.
                    Req.Length = 0;
                    Req.Append("SELECT a.no_libtaille, a.no_magasin, a.no_critmod, d.no_ligmvt, l.code_ligne, l.ligmulti, d.no_detmvt, l.no_entmvt, ");
                    Req.Append("d.qt_liv, d.qt_lcde, d.pa_hc, d.pa, d.pv, d.pa_hc2, d.pa2, d.pv2, taxe1, taxe2, ");
                    Req.Append("lt.ordre, lt.libelle, lt.no_grille_taille, d.qtegratuite ");
                    Req.Append("FROM detmvt AS d LEFT JOIN ligmvt AS l ON(d.no_ligmvt = l.no_ligmvt) ");
                    Req.Append("LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) ");
                    Req.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
                    Req.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
                    // Keeps the movement lines of this multi-line that have a delivered quantity,
                    // plus lines whose header is a quote return or a proforma return, where the
                    // delivered quantity may be zero.
                    Req.AppendFormat("WHERE l.ligmulti = '{0}' AND (l.qt_liv <> 0 OR e.flag_type = {1} OR e.flag_type = {2})", SqlQuote(LigMulti), (int)MetierMvt.TypeCdeEntDev.RetourDevis, (int)MetierMvt.TypeCdeEntDev.RetourProforma);
                    SQLDirectReader SQLDirectReaderLoaders2 = new SQLDirectReader(SGBDM.ListeConnexions, Req.ToString());
                    SQLDirectReaderLoaders2.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(load_recs_DatasTraitment);
                    SQLDirectReaderLoaders2.Execute(LoadTraitment, new object[] { "" });
                    #endregion
                }
                else if (TypeEntete == MetierMvt.TypeRealMvt.Commande)
                {
                    #region Commandes
                    Req.Length = 0;
                    Req.Append("SELECT a.no_libtaille, a.no_magasin, a.no_critmod, d.no_ligcde, l.code_ligne, l.ligmulti, d.no_detcde, l.no_entcde, ");
                    Req.Append("l.date_liv, d.qt_cde, d.qt_liv, d.qt_ann, d.pa_hc, d.pa, d.pv, d.pa_hc2, d.pa2, d.pv2, taxe1, taxe2, ");
                    Req.Append("lt.ordre, lt.libelle, lt.no_grille_taille, d.qtegratuite ");
                    Req.Append("FROM detcde AS d LEFT JOIN ligcde AS l ON(d.no_ligcde = l.no_ligcde) ");
                    Req.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
                    Req.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
                    // Keeps only order lines of this multi-line with nothing delivered and nothing
                    // cancelled at line level, that is, orders still fully open.
                    Req.AppendFormat("WHERE l.ligmulti = '{0}' AND l.qt_liv = 0 AND l.qt_ann = 0", SqlQuote(LigMulti));
                    SQLDirectReader LoadOrders = new SQLDirectReader(SGBDM.ListeConnexions, Req.ToString());
                    LoadOrders.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(load_cdes_DatasTraitment);
                    LoadOrders.Execute(LoadTraitment, new object[] { "" });
                    #endregion
                }

                // Regroupemenet des prix
                foreach (ListTailleCArt Item in Values)
                { 
                    // For each group, the prices of the first article carrying a movement or order
                    // detail become the prices of every article in the group. For example, with
                    // sizes S, M and L where only M has a detail with PA 12 and PV 30, all three
                    // end with PA_CdeMvt 12 and PV_CdeMvt 30, and likewise for PCF and the second
                    // currency. If no detail is met, the group keeps its own per-article prices.
                    bool Ok = false;
                    decimal PA = 0;
                    decimal PV = 0;
                    decimal PCF = 0;
                    decimal PA2 = 0;
                    decimal PV2 = 0;
                    decimal PCF2 = 0;

                    foreach (CArticle item in Item.TailleArt.Values)
                    {
                        // The search stops at the first PM article, so a detail that appears after
                        // a PM article is never used as the price source.
                        if (item.PM)
                        {
                            break;
                        }
                        if (item.DetMvt != null || item.DetCde != null)
                        {
                            if (!Ok)
                            {
                                CTarification prix = item.GetTarification();

                                Ok = true;
                                PA = item.PA_CdeMvt;
                                PV = prix.PV_CdeMvt;
                                PCF = item.PCF_CdeMvt;

                                PA2 = item.PA_CdeMvt2;
                                PV2 = prix.PV_CdeMvt2;
                                PCF2 = item.PCF_CdeMvt2;
                                // Only the first article with a detail is used; the loop exits
                                // right after copying its prices.
                                break;
                            }
                        }
                    }

                    if (Ok)
                    {
                        // The copy covers every article of the group, including PM ones and those
                        // without a detail of their own.
                        foreach (CArticle item in Item.TailleArt.Values)
                        {
                            CTarification prix = item.GetTarification();

                            item.PA_CdeMvt = PA;
                            prix.PV_CdeMvt = PV;
                            item.PCF_CdeMvt = PCF;

                            item.PA_CdeMvt2 = PA2;
                            prix.PV_CdeMvt2 = PV2;
                            item.PCF_CdeMvt2 = PCF2;
                        }
                    }
                }
            } 
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null is
        /// returned unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Handles the order detail rows: for each row it finds the group of its criterion and
        /// store, creates the group's order line on the first row, and builds one TDetCde per row
        /// linked to that line and to the matching article. The article's quantity and movement
        /// prices are then taken from the detail. Runs under the same lock as Add.
        /// </summary>
        private void load_cdes_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            lock (this)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    // Lets a cancellation requested on the reader stop the loop between rows.
                    Reader.CancelCheck();
                    // Rows whose column 3, the line number, is NULL are skipped entirely.
                    if (!SqlDataResult.DataReader.IsDBNull(3))
                    {
                        string No_Article = SqlDataResult.DataReader.GetString(0);
                        string No_Magasin = SqlDataResult.DataReader.GetString(1);
                        string No_CritMod = SqlDataResult.DataReader.GetString(2);

                        string No_LigCde = SqlDataResult.DataReader.GetString(3);
                        string Code_LigCde = SqlDataResult.DataReader.GetString(4);
                        string LigMulti = SqlDataResult.DataReader.GetString(5);

                        string No_DetCde = SqlDataResult.DataReader.GetString(6);
                        string No_EntCde = SqlDataResult.DataReader.GetString(7);
                        DateTime Date_Liv = SqlDataResult.DataReader.GetDateTime(8);

                        // index dans Tailles
                        int Ordre = SqlDataResult.DataReader.GetInt32(20);
                        string Libelle = SqlDataResult.DataReader.GetString(21);
                        string No_GrilleTaille = SqlDataResult.DataReader.GetString(22);  
                      
                        // An unknown criterion aborts the whole load with MvtCritmodObligatoire
                        // instead of skipping the row.
                        SCritMod CritMod = _InfoSaisieCdeRec.Critmods.RetClassWrite(No_CritMod);
                        if (CritMod == null)
                        {
                            throw new UEG_Exception((int)ErrorCode_Mouvements.MvtCritmodObligatoire);
                        }
                        CMagasin Magasin = _InfoSaisieCdeRec.DicMagasins[No_Magasin];
                        // Built with the same load index as in load_articles_DatasTraitment, so
                        // the key matches the groups filled there.
                        CritMagIndex CritMagIndex = new CritMagIndex(CritMod, Magasin, (int)ListeCritMags_IndexLoad.DetVente);

                        // The group must exist and already hold the article under column 0 of this
                        // row; either miss throws the same MvtCritmodObligatoire error.
                        if (ContainsKey(CritMagIndex) && this[CritMagIndex].TailleArt.ContainsKey(No_Article))
                        {
                            ListTailleCArt ListTailleC = this[CritMagIndex];

                            // Only the first row of a group creates the TLigCde, taking its
                            // number, code, multi-line, delivery date, header and criterion; later
                            // rows of the group reuse it and their line columns are ignored.
                            if (ListTailleC.LigCde == null)
                            {
                                ListTailleC.LigCde = new TLigCde();
                                ListTailleC.LigCde.SetNoInterne(No_LigCde);
                                ListTailleC.LigCde.Code_Ligne = Code_LigCde;
                                ListTailleC.LigCde.Ligmulti = LigMulti;
                                ListTailleC.LigCde.Date_Liv = Date_Liv;
                                ListTailleC.LigCde.No_EntCde = No_EntCde;
                                ListTailleC.LigCde.SetCritMod(CritMod);
                            }

                            CArticle CArticle = ListTailleC.TailleArt[No_Article];
                            CArticle.LigCde = ListTailleC.LigCde;

                            TDetCde DetCde = new TDetCde();
                            DetCde.SetNoInterne(No_DetCde);
                            DetCde.No_LigCde = ListTailleC.LigCde.No_Interne;
                            DetCde.No_Article = CArticle.No_Article;
                            DetCde.Qt_Cde = SqlDataResult.DataReader.GetInt32(9);
                            DetCde.Qt_Liv = SqlDataResult.DataReader.GetInt32(10);
                            DetCde.Qt_Ann = SqlDataResult.DataReader.GetInt32(11);
                            DetCde.PA_HC = SqlDataResult.DataReader.GetDecimal(12);
                            DetCde.PA = SqlDataResult.DataReader.GetDecimal(13);
                            DetCde.PV = SqlDataResult.DataReader.GetDecimal(14);
                            DetCde.PA_HC2 = SqlDataResult.DataReader.GetDecimal(15);
                            DetCde.PA2 = SqlDataResult.DataReader.GetDecimal(16);
                            DetCde.PV2 = SqlDataResult.DataReader.GetDecimal(17);
                            DetCde.Taxe1 = SqlDataResult.DataReader.GetDecimal(18);
                            DetCde.Taxe2 = SqlDataResult.DataReader.GetDecimal(19);

                            // Inventaire
                            DetCde.QteGratuite = SqlDataResult.DataReader.GetInt32(23);
                            // Remaining quantity is ordered minus delivered minus cancelled; for
                            // example 10 ordered, 3 delivered and 2 cancelled gives 5. QteModif is
                            // not clamped and can be negative.
                            DetCde.QteModif = DetCde.Qt_Cde - DetCde.Qt_Liv - DetCde.Qt_Ann;
                            DetCde.PaModif = DetCde.PA;
                          
                            // Marked as new both here and on its line just below, and added to the
                            // line's detail list so that the line holds every detail of its group.
                            DetCde.ForceNew();
                            ListTailleC.LigCde.DetCdes.Add(DetCde);

                            CArticle.DetCde = DetCde;

                            // Same difference as QteModif, but floored at zero: 2 ordered and 3
                            // delivered gives -1, stored as 0.
                            CArticle.Qte = DetCde.Qt_Cde - DetCde.Qt_Liv - DetCde.Qt_Ann;
                            if (CArticle.Qte < 0) 
                            { 
                                CArticle.Qte = 0; 
                            }

                            CArticle.QteGratuite = DetCde.QteGratuite;

                            // prix de mouvement
                            CArticle.PA_CdeMvt = DetCde.PA;
                            CArticle.PA_CdeMvt2 = DetCde.PA2;
                            CArticle.PCF_CdeMvt = DetCde.PA_HC;
                            CArticle.PCF_CdeMvt2 = DetCde.PA_HC2;
                            CTarification prix = CArticle.GetTarification();
                            prix.PV_CdeMvt = DetCde.PV;
                            prix.PV_CdeMvt2 = DetCde.PV2;

                            // inventaire
                            ListTailleC.LigCde.ForceNew();
                        }
                        else
                        {
                            throw new UEG_Exception((int)ErrorCode_Mouvements.MvtCritmodObligatoire);
                        }
                    }
                }
            }

            // After every row is read, each group that received an order line gets ForceNew once
            // more.
            foreach (ListTailleCArt ltc in Values)
            {
                if (ltc.LigCde != null)
                {
                    ltc.LigCde.ForceNew();
                }
            }
        }

        /// <summary>
        /// Handles the sale movement detail rows the same way load_cdes_DatasTraitment handles
        /// orders, with a TLigMvt per group and one TDetMvt per row. Unlike the order handler it
        /// has no NULL test on the line number, and the article quantity comes from the delivered
        /// quantity alone.
        /// </summary>
        private void load_recs_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            lock (this)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();

                    string No_Article = SqlDataResult.DataReader.GetString(0);
                    string No_Magasin = SqlDataResult.DataReader.GetString(1);
                    string No_CritMod = SqlDataResult.DataReader.GetString(2);
                   
                    string No_LigRec = SqlDataResult.DataReader.GetString(3);
                    string Code_LigRec = SqlDataResult.DataReader.GetString(4);
                    string LigMulti = SqlDataResult.DataReader.GetString(5);

                    string No_DetRec = SqlDataResult.DataReader.GetString(6);
                    string No_EntRec = SqlDataResult.DataReader.GetString(7);

                    // index dans Tailles
                    int Ordre = SqlDataResult.DataReader.GetInt32(18);
                    string Libelle = SqlDataResult.DataReader.GetString(19);
                    string No_GrilleTaille = SqlDataResult.DataReader.GetString(20);  

                    // An unknown criterion aborts the whole load with MvtCritmodObligatoire.
                    SCritMod CritMod = _InfoSaisieCdeRec.Critmods.RetClassWrite(No_CritMod);
                    if (CritMod == null)
                    {
                        throw new UEG_Exception((int)ErrorCode_Mouvements.MvtCritmodObligatoire);
                    }
                    CMagasin Magasin = _InfoSaisieCdeRec.DicMagasins[No_Magasin];
                    // Same key construction as in load_articles_DatasTraitment, so lookups hit the
                    // groups filled there.
                    CritMagIndex CritMagIndex = new CritMagIndex(CritMod, Magasin, (int)ListeCritMags_IndexLoad.DetVente);

                    // When the group or the article lookup fails, the row is not skipped; the else
                    // branch throws MvtCritmodObligatoire.
                    if (ContainsKey(CritMagIndex) && this[CritMagIndex].ContainsKey(No_Article))
                    {
                        ListTailleCArt ListTailleC = this[CritMagIndex];

                        // The first row of a group creates the TLigMvt from its line columns;
                        // later rows reuse it.
                        if (ListTailleC.LigMvt == null)
                        {
                            ListTailleC.LigMvt = new TLigMvt();
                            ListTailleC.LigMvt.SetNoInterne(No_LigRec);
                            ListTailleC.LigMvt.Code_Ligne = Code_LigRec;
                            ListTailleC.LigMvt.Ligmulti = LigMulti;
                            ListTailleC.LigMvt.No_Entmvt = No_EntRec;
                            ListTailleC.LigMvt.SetCritMod(CritMod);
                        }

                        CArticle CArticle = ListTailleC.TailleArt[No_Article];
                        CArticle.LigMvt = ListTailleC.LigMvt;

                        TDetMvt DetRec = new TDetMvt();
                        DetRec.SetNoInterne(No_DetRec);
                        DetRec.No_LigMvt = ListTailleC.LigMvt.No_Interne;
                        DetRec.No_Article = CArticle.No_Article;
                        // Column 8 is the delivered quantity, which is also the starting editable
                        // quantity; price columns start at 10.
                        DetRec.Qt_Liv = SqlDataResult.DataReader.GetInt32(8);
                        DetRec.QteModif = DetRec.Qt_Liv;

                        DetRec.PA_HC = SqlDataResult.DataReader.GetDecimal(10);
                        DetRec.PA = SqlDataResult.DataReader.GetDecimal(11);
                        DetRec.PaModif = DetRec.PA;

                        DetRec.PV = SqlDataResult.DataReader.GetDecimal(12);
                        DetRec.PA_HC2 = SqlDataResult.DataReader.GetDecimal(13);
                        DetRec.PA2 = SqlDataResult.DataReader.GetDecimal(14);
                        DetRec.PV2 = SqlDataResult.DataReader.GetDecimal(15);
                        DetRec.Taxe1 = SqlDataResult.DataReader.GetDecimal(16);
                        DetRec.Taxe2 = SqlDataResult.DataReader.GetDecimal(17);

                        // Inventaire
                        DetRec.QteGratuite = SqlDataResult.DataReader.GetInt32(21);
                        DetRec.No_LibTaille = No_Article;
                        DetRec.ForceNew();
                        ListTailleC.LigMvt.DetMvts.Add(DetRec);

                        CArticle.DetMvt = DetRec;
                        // The article quantity is the delivered quantity floored at zero, so a
                        // return row with -2 gives Qte 0 while Qt_Liv and QteModif keep -2.
                        CArticle.Qte = DetRec.Qt_Liv;
                        if (CArticle.Qte < 0)
                        {
                            CArticle.Qte = 0;
                        }

                        CArticle.QteGratuite = DetRec.QteGratuite;

                        // prix de mouvement
                        CArticle.PA_CdeMvt = DetRec.PA;
                        CArticle.PA_CdeMvt2 = DetRec.PA2;
                        CArticle.PCF_CdeMvt = DetRec.PA_HC;
                        CArticle.PCF_CdeMvt2 = DetRec.PA_HC2;
                        CTarification prix = CArticle.GetTarification();
                        prix.PV_CdeMvt = DetRec.PV;
                        prix.PV_CdeMvt2 = DetRec.PV2;

                        ListTailleC.LigMvt.ForceNew();
                    }
                    else
                    {
                        throw new UEG_Exception((int)ErrorCode_Mouvements.MvtCritmodObligatoire);
                    }
                }
            }

            // After all rows, each group that received a movement line gets ForceNew once more.
            foreach (ListTailleCArt ltc in Values)
            {
                if (ltc.LigMvt != null)
                    ltc.LigMvt.ForceNew();
            }

        }

        /// <summary>
        /// Builds one CArticle per article row: stock data, base prices, movement prices in the
        /// first currency, and, when the store has a second currency, movement prices in that
        /// currency. Each article is then added to the group of its criterion and store under its
        /// size number.
        /// </summary>
        private void load_articles_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            // The currency code is read back from index 1 of the context array that LoadArticles
            // passed to Execute.
            string No_Double_Monnaie = (string)((object[])Reader.ContextDatas)[1];

            lock (this)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    // Column 2 is the criterion number; an unknown one aborts the load with
                    // MvtCritmodObligatoire.
                    string CritMod = SqlDataResult.DataReader.GetString(2);

                    SCritMod critm = _InfoSaisieCdeRec.Critmods.RetClassWrite(CritMod);
                    if (critm == null)
                    {
                        throw new UEG_Exception((int)ErrorCode_Mouvements.MvtCritmodObligatoire);
                    }

                    CArticle CArticle = new CArticle();
                    CArticle.MaxStock = _InfoSaisieCdeRec.MaxStock;
                    CArticle.Qte_StockQte = _InfoSaisieCdeRec.Qte_StockQte;

                    // A NULL article number is stored as an empty string, so later code can
                    // compare strings without null checks.
                    if (SqlDataResult.DataReader.IsDBNull(0))
                    {
                        CArticle.No_Article = "";
                    }
                    else
                    {
                        CArticle.No_Article = SqlDataResult.DataReader.GetString(0);
                    }
                    CArticle.Magasin = _InfoSaisieCdeRec.DicMagasins[SqlDataResult.DataReader.GetString(1)] as CMagasin;
                    CArticle.Critmod = critm as SCritMod;
                    // The size is built from the label (12), order (11), size number (3) and size
                    // grid (13) columns.
                    CArticle.Taille = new TLibTaille(SqlDataResult.DataReader.GetString(12),
                                                     SqlDataResult.DataReader.GetInt32(11),
                                                     SqlDataResult.DataReader.GetString(3),
                                                     SqlDataResult.DataReader.GetString(13));
                    CArticle.PCF = SqlDataResult.DataReader.GetDecimal(4);
                    CArticle.PA = SqlDataResult.DataReader.GetDecimal(5);
                    // The PA column is the default movement purchase price; it is replaced by PCF
                    // times CoefPA further down when that coefficient is active.
                    CArticle.PA_CdeMvt = SqlDataResult.DataReader.GetDecimal(5);//PA
                    CTarification Prix = CArticle.GetTarification();
                    Prix.PV = SqlDataResult.DataReader.GetDecimal(6);
                    CArticle.Qte_Stock = SqlDataResult.DataReader.GetInt32(7);
                    CArticle.Qte_Cde = SqlDataResult.DataReader.GetInt32(8);
                    CArticle.Qte_Vte = SqlDataResult.DataReader.GetInt32(9);
                    CArticle.PAMP = SqlDataResult.DataReader.GetDecimal(10);
                    CArticle.PM = SqlDataResult.DataReader.GetBoolean(14);
                    CArticle.Qte_CdeCli = SqlDataResult.DataReader.GetInt32(15);

                    // The pamonnaies columns exist only when the second-currency join was added,
                    // and are NULL for an article without a pamonnaies row, so both conditions are
                    // needed.
                    if (No_Double_Monnaie != "%nil%" && !SqlDataResult.DataReader.IsDBNull(16))
                    {
                        CArticle.No_PaMonnaies = SqlDataResult.DataReader.GetString(16);
                        CArticle.PCF_M = SqlDataResult.DataReader.GetDecimal(17);
                        CArticle.PA_M = SqlDataResult.DataReader.GetDecimal(18);
                        CArticle.Pamp_M = SqlDataResult.DataReader.GetDecimal(19);
                        CArticle.Pre_Pa_M = SqlDataResult.DataReader.GetDecimal(20);
                    }

                    CMonnaie DeviseStock = CArticle.Magasin.Monnaie;
                    CMonnaie DeviseVente = CArticle.Magasin.MonnaieSecondaire;
                    // The parity converts from the store currency to its secondary currency; with
                    // no secondary currency the store currency is used on both sides.
                    Parite pariteArticle = null;
                    if(DeviseVente != null)
                    {
                        pariteArticle = new Parite(DeviseStock.Parite, DeviseStock.Flag, DeviseVente.Parite, DeviseVente.Flag);
                    }
                    else
                    {
                        pariteArticle = new Parite(DeviseStock.Parite, DeviseStock.Flag, DeviseStock.Parite, DeviseStock.Flag);
                    }

                    CArticle.PCF_CdeMvt = CArticle.PCF;
                
                    // For example, PCF 10 with CoefPA 1.5 gives PA_CdeMvt 15; without the flag
                    // PA_CdeMvt keeps the PA column.
                    if(_InfoSaisieCdeRec.ActiveCoefPA)
                    {
                        CArticle.PA_CdeMvt = CArticle.PCF_CdeMvt * _InfoSaisieCdeRec.CoefPA ;
                    }
                  
                    Prix.PV_CdeMvt = Prix.PV;

                    //////// CONVERSION DES MONNAIES SI 2ème MONNAIE//////////////////
                    if (DeviseVente != null)
                    {
                        // An article with no second-currency purchase price (No_PaMonnaies empty)
                        // gets its second-currency PCF and PA converted from the first currency,
                        // rounded by GetRound.
                        if (CArticle.No_PaMonnaies == "")
                        {
                            CArticle.PCF_CdeMvt2 = pariteArticle.Monnaie1ToMonnaie2(CArticle.PCF, GetRound());
                            CArticle.PA_CdeMvt2 = pariteArticle.Monnaie1ToMonnaie2(CArticle.PA_CdeMvt, GetRound());                        
                        }
                        else
                        {
                            // With a second-currency purchase price, that currency becomes the
                            // source: PCF_M, optionally times CoefPA, gives the second-currency
                            // prices, and the first-currency prices are converted back from them.
                            CArticle.PCF_CdeMvt2 = CArticle.PCF_M;
                            
                        if(_InfoSaisieCdeRec.ActiveCoefPA)
                        {
                            CArticle.PA_CdeMvt2 = CArticle.PCF_M * _InfoSaisieCdeRec.CoefPA;
                        }
                        else
                        {
                            CArticle.PA_CdeMvt2 = CArticle.PCF_M;
                        }
                            
                            // This back-conversion overwrites the first-currency PCF_CdeMvt and
                            // PA_CdeMvt set a few lines above.
                            CArticle.PCF_CdeMvt = pariteArticle.Monnaie2ToMonnaie1(CArticle.PCF_CdeMvt2, GetRound());
                            CArticle.PA_CdeMvt = pariteArticle.Monnaie2ToMonnaie1(CArticle.PA_CdeMvt2, GetRound());
                        }
                        // In synchronous mode the second-currency selling price is always a
                        // conversion of the first-currency PV.
                        if (Parametre.CurrentUser.Params.Comportement.MonnaiesSynchrone)
                        {
                            Prix.PV_CdeMvt2 = pariteArticle.Monnaie1ToMonnaie2(Prix.PV, GetRound());
                        }
                        else
                        {
                            GuessPrice guessPrice = new GuessPrice();
                            guessPrice.FindPrice(new LienSGBDM.ContexteFrontEnd(Reader), CArticle.Critmod.Pm, CArticle.Critmod.No_Critmod, "0", CArticle.Taille.No_LibTaille, CArticle.Magasin.MonnaieSecondaire.No_Monnaie, Parametre.CurrentUser.Params.Comportement.MonnaieDefaut, GetRound());
                            Prix.PV_CdeMvt2 = guessPrice.PVA;
                            // A price of zero from GuessPrice means none was found, and the
                            // conversion of the first-currency PV is used instead.
                            if (Prix.PV_CdeMvt2 == 0)
                            {
                                Prix.PV_CdeMvt2 = pariteArticle.Monnaie1ToMonnaie2(Prix.PV, GetRound());
                            }
                        }
                    }
                    CArticle.Exists = true;

                    CritMagIndex CritMagIndex = new CritMagIndex(critm, CArticle.Magasin, (int)ListeCritMags_IndexLoad.DetVente);

                    // The group must already be registered for this pair, since the indexer
                    // returns null for a missing one; the article is filed under its size number.
                    this[CritMagIndex].Add(CArticle.Taille.No_Interne, CArticle);
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns 4 decimals when the model is readable and has a defined metric unit, otherwise
        /// the user's TailleDecimal setting; used for every currency conversion and price lookup in
        /// this class.
        /// </summary>
        private int GetRound()
        {
            if (_InfoSaisieCdeRec != null && _InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.ReadOk() && _InfoSaisieCdeRec.Modele.Unite != SystemeMetrique.NonDefini)
            {
                return 4;
            }
            return Parametre.CurrentUser.Params.Comportement.TailleDecimal;
        }

        #region Methodes
        /// <summary>
        /// Type 1 selects the first currency; any other value selects the second.
        /// </summary>
        public decimal GetAveragePA(CritMagIndex key, int Type)
        {
            if (Type == 1)
                return GetAveragePA(key);
            else
                return GetAveragePA2(key);
        }
        /// <summary>
        /// Averages PA_CdeMvt over the articles of the group, ignoring zeros: prices 10, 0 and 20
        /// give (10 + 20) / 2 = 15. Returns 0 when the group is missing or every price is zero.
        /// </summary>
        public decimal GetAveragePA(CritMagIndex Key)
        {
            if (!ContainsKey(Key))
            {
                return 0;
            }  

            int Cpt = 0;
            decimal TotalPA = 0;

            foreach (CArticle item in this[Key].TailleArt.Values)
            {
                if (item.PA_CdeMvt != 0)
                {
                    TotalPA += item.PA_CdeMvt;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPA / Cpt;
            }
            return 0;
        }

        /// <summary>
        /// Same zero-skipping average as GetAveragePA, over the second-currency purchase price
        /// PA_CdeMvt2.
        /// </summary>
        public decimal GetAveragePA2(CritMagIndex Key)
        {
            if (!ContainsKey(Key))
            {
                return 0;
            }   

            int Cpt = 0;
            decimal TotalPA = 0;

            foreach (CArticle item in this[Key].TailleArt.Values)
            {
                if (item.PA_CdeMvt2 != 0)
                {
                    TotalPA += item.PA_CdeMvt2;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPA / Cpt;
            }
            return 0;
        }

        /// <summary>
        /// Type 1 selects the first currency; any other value selects the second.
        /// </summary>
        public decimal GetAveragePCF(CritMagIndex key, int Type)
        {
            if (Type == 1)
                return GetAveragePCF(key);
            else
                return GetAveragePCF2(key);
        }
        /// <summary>
        /// Zero-skipping average of PCF_CdeMvt over the group; 0 when the group is missing or has
        /// no nonzero price.
        /// </summary>
        public decimal GetAveragePCF(CritMagIndex Key)
        {
            if (!ContainsKey(Key))
            {
                return 0;
            }   

            int Cpt = 0;
            decimal TotalPA = 0;

            foreach (CArticle item in this[Key].TailleArt.Values)
            {
                if (item.PCF_CdeMvt != 0)
                {
                    TotalPA += item.PCF_CdeMvt;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPA / Cpt;
            }
            return 0;
        }

        /// <summary>
        /// Zero-skipping average of the second-currency PCF_CdeMvt2; 0 when nothing qualifies.
        /// </summary>
        public decimal GetAveragePCF2(CritMagIndex Key)
        {
            if (!ContainsKey(Key))
            {
                return 0;
            }     

            int Cpt = 0;
            decimal TotalPA = 0;

            foreach (CArticle item in this[Key].TailleArt.Values)
            {
                if (item.PCF_CdeMvt2 != 0)
                {
                    TotalPA += item.PCF_CdeMvt2;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPA / Cpt;
            }     
            return 0;
        }

        /// <summary>
        /// Type 1 selects the first currency; any other value selects the second.
        /// </summary>
        public decimal GetAveragePV(CritMagIndex key, int Type)
        {
            if (Type == 1)
                return GetAveragePV(key);
            else
                return GetAveragePV2(key);
        }
        /// <summary>
        /// Zero-skipping average of the movement selling price PV_CdeMvt, read from each article's
        /// tarification.
        /// </summary>
        public decimal GetAveragePV(CritMagIndex key)
        {
            if (!ContainsKey(key))
            {
                return 0;
            }
            int Cpt = 0;
            decimal TotalPV = 0;

            foreach (CArticle item in this[key].TailleArt.Values)
            {
                CTarification prix = item.GetTarification();
                if (prix.PV_CdeMvt != 0)
                {
                    TotalPV += prix.PV_CdeMvt;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPV / Cpt;
            }  
            return 0;
        }

        /// <summary>
        /// Zero-skipping average of the base selling price PV as loaded from the article table, not
        /// of the movement price.
        /// </summary>
        public decimal GetAverageOldPV(CritMagIndex key)
        {
            if (!ContainsKey(key))
            {
                return 0;
            }

            int Cpt = 0;
            decimal TotalPV = 0;

            foreach (CArticle item in this[key].TailleArt.Values)
            {
                CTarification prix = item.GetTarification();
                if (prix.PV != 0)
                {
                    TotalPV += prix.PV;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPV / Cpt;
            }
            return 0;
        }

        /// <summary>
        /// Zero-skipping average of the second-currency movement selling price PV_CdeMvt2.
        /// </summary>
        public decimal GetAveragePV2(CritMagIndex key)
        {
            if (!ContainsKey(key))
            {
                return 0;
            }
            int Cpt = 0;
            decimal TotalPV = 0;

            foreach (CArticle item in this[key].TailleArt.Values)
            {
                CTarification prix = item.GetTarification();
                if (prix.PV_CdeMvt2 != 0)
                {
                    TotalPV += prix.PV_CdeMvt2;
                    Cpt += 1;
                }
            }

            if (Cpt > 0)
            {
                return TotalPV / Cpt;
            }   
            return 0;
        }

        /// <summary>
        /// Declared with new, so it only runs when called through a ListeCritMags reference; called
        /// through a Dictionary reference, the base Clear runs and CritTaille and MagTaille keep
        /// their entries.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            CritTaille.Clear();
            MagTaille.Clear();
        }
        #endregion
    }
}
