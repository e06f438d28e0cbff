/*
 * Copies stock movements (entmvt, ligmvt, detmvt) and orders (entcde, ligcde, detcde) through the
 * replicator, either reversed to cancel them or re-posted under another collection or store, and
 * writes inventory entries that bring negative article stock back to zero. Each generator reads
 * the source headers and sends the new headers first, at maj -1. It then reads back every header
 * sharing the new entmulti to map each store to its new header. Next it streams the source detail
 * rows into nested line and detail inserts, sent in batches, and ends by setting maj 2 on the new
 * headers. The public change methods run a copy before the reversal or deletion it depends on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TemplateObjet;
using RepCommon;
using RepClient;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using LienSGBDM;
using LoadResources;
using Parametre;
using GestionBase;
using GestionBase.ClassWrite;
using Parametrage;

namespace Mouvements.Utilitaires
{
    /// <summary>
    /// Holds only static methods. The state that passes from one query of a method to the next
    /// lives in locals captured by the reader callbacks, or comes back through the reader's context
    /// data.
    /// </summary>
    class AddUtilitaires
    {
        /// <summary>
        /// Chooses what GenerationBL and GenerationCde change in each copied header. Collection and
        /// Magasin replace the collection or store with No_Param[0]. Any other value takes the
        /// cancellation branch, which rewrites the label and, for movements, the type.
        /// </summary>
        internal enum TypeChangement
        {
            Annulation,
            Collection,
            Magasin,
            Fournisseur
        }

        /// <summary>
        /// Doubles every single quote so that the value can sit inside a quoted SQL literal:
        /// O'Brien becomes O''Brien. A null value is returned as null. The ids and parameters
        /// formatted into the queries below pass through it.
        /// </summary>
        static string EchappeSQL(string Valeur)
        {
            return Valeur == null ? null : Valeur.Replace("'", "''");
        }

        #region Annulation d'un mvt
        /// <summary>
        /// Posts a reversed copy of the movement: Negatif negates the detail quantities, CalCulPamp
        /// queues the cost updates and Commande queues the order detail updates. GenerationBL then
        /// marks the source headers annulation = true. With Multi, No_Interne is read as an
        /// entmulti, and each header of that group that passes GenerationBL's filter is reversed.
        /// </summary>
        public static void AnnulationBL(
            ProgressTraitment Source,
            string No_Interne, bool Multi)
        {
            GenerationBL(Source, No_Interne, Multi, true, true, TypeChangement.Annulation, true);
        }
        #endregion

        #region Changement de collection d'un mvt
        /// <summary>
        /// Re-posts the movement in No_Collection, then reverses the source. Neither call sets
        /// CalCulPamp or Commande, so no cost, price or order update is queued. The order of the
        /// two calls matters. The second call marks the sources annulation = true, and GenerationBL
        /// skips cancelled headers, so reversing first would leave nothing to copy.
        /// </summary>
        public static void ChangmentDeCollectionBL(
            ProgressTraitment Source,
            string No_Interne, bool Multi, string No_Collection)
        {
            GenerationBL(Source, No_Interne, Multi, false, false, TypeChangement.Collection, false, No_Collection);

            GenerationBL(Source, No_Interne, Multi, false, true, TypeChangement.Annulation, false);
        }
        #endregion

        #region Changement de magasin d'un mvt

        /// <summary>
        /// Moves one movement (Multi false) to No_Magasin. The first call posts a positive copy in
        /// the new store and queues price and PAMP updates there. The second posts the reversal in
        /// the original store, with its own PAMP updates, and marks the source cancelled. The copy
        /// must run first, because the reversal marks the source annulation = true and a cancelled
        /// header is no longer copied.
        /// </summary>
        public static void ChangmentDeMagasinRec(
            ProgressTraitment Source,
            string No_Interne, string No_Magasin)
        {
            GenerationBL(Source, No_Interne, false, true, false, TypeChangement.Magasin, false, No_Magasin);

            GenerationBL(Source, No_Interne, false, true, true, TypeChangement.Annulation, false);
        }
        #endregion

        #region Génération REC/VTE/CFT/...
        /// <summary>
        /// Runs three reads in sequence. First it reads the source headers and sends their copies.
        /// Then it maps each store to its new header through the shared entmulti. Last, it reads
        /// the source lines and writes them under those headers. CalCulPamp enables the
        /// InstMajPrix, InstMajPAMP and article pva updates, and Negatif negates the detail
        /// quantities. Commande, together with Negatif, queues InstMajCde. No_Param[0] is only read
        /// for Collection and Magasin. If no header passes the filter, nothing is written and the
        /// lines are never read.
        /// </summary>
        public static void GenerationBL(
            ProgressTraitment Source,
            string No_Interne, bool Multi, bool CalCulPamp, bool Negatif, TypeChangement TypeChangement, bool Commande, params string[] No_Param)
        {
            // The header callback reads these columns by position, 0 to 17. The WHERE clause is
            // appended below so that it matches the line query.
            string sqlEntete = "SELECT " +
                "e.no_entmvt, e.no_collection, e.no_magasin, e.no_fournisseur, " +
                "e.date_ent, e.flag_type, e.code_ent, e.maj, e.coef_pa, e.libelle, e.multi, " +
                "e.parite, e.no_double_monnaie, e.frais, e.no_entcde, e.no_entech, e.annulation, e.tag " +
                "FROM entmvt AS e";

            StringBuilder SqlLig = new StringBuilder();
            // The line callback reads by position, so the order of these columns must stay fixed.
            // Column 0 is l.ligmulti, 2 is l.no_ligmvt, 11 is c.pm, 17 is qt_lcde, 18 is
            // dc.no_detcde, 19 is d.no_detmvt and 20 is l.no_ligcde.
            SqlLig.Append("SELECT l.ligmulti, e.no_magasin, l.no_ligmvt, l.no_critmod, d.no_article, d.qt_liv, d.pa_hc, d.pa, d.pv, d.taxe1, d.taxe2, c.pm, a.no_libtaille, l.flag, d.pa_hc2, d.pa2, d.pv2, d.qt_lcde, dc.no_detcde, d.no_detmvt, l.no_ligcde, d.metriqueqte, d.metriquepv ");

            if (TypeChangement == TypeChangement.Magasin)
            {
                // art2 comes after the fixed columns and is read by name through GetOrdinal, so
                // only the Magasin path depends on it.
                SqlLig.Append(", a2.no_article AS art2 ");
            }

            SqlLig.Append("FROM detmvt AS d ");
            SqlLig.Append("LEFT JOIN ligmvt AS l ON(d.no_ligmvt = l.no_ligmvt) ");
            SqlLig.Append("LEFT JOIN entmvt AS e ON (l.no_entmvt = e.no_entmvt) ");
            SqlLig.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
            SqlLig.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
            SqlLig.Append("LEFT JOIN ligcde AS lc ON(lc.no_ligcde = l.no_ligcde) ");
            // Matches the order detail of the same order line and the same article. This gives
            // column 18, which is NULL when the movement line has no order detail for that
            // article.
            SqlLig.Append("LEFT JOIN detcde AS dc ON(dc.no_ligcde = lc.no_ligcde AND d.no_article = dc.no_article) ");

            if (TypeChangement == TypeChangement.Magasin)
            {
                // a2 is the article with the same critmod and size in the target store. When no
                // such article exists, art2 is NULL and the detail row creates the article.
                SqlLig.AppendFormat("LEFT JOIN article AS a2 ON(a2.no_critmod = a.no_critmod AND a2.no_libtaille = a.no_libtaille AND a2.no_magasin = '{0}') ", EchappeSQL(No_Param[0]));
            }
            
            // Single mode filters on one header. Multi mode treats No_Interne as an entmulti and
            // takes every header of that group. Both queries get the same filter so that the lines
            // match the headers read.
            if (!Multi)
            {
                sqlEntete += string.Format(" WHERE e.no_entmvt = '{0}'", EchappeSQL(No_Interne));
                SqlLig.AppendFormat(" WHERE e.no_entmvt = '{0}'", EchappeSQL(No_Interne));
            }
            else
            {
                sqlEntete += string.Format(" WHERE e.no_entmvt IN(SELECT no_entmvt FROM entmvt WHERE entmulti = '{0}')", EchappeSQL(No_Interne));
                SqlLig.AppendFormat(" WHERE e.no_entmvt IN(SELECT no_entmvt FROM entmvt WHERE entmulti = '{0}')", EchappeSQL(No_Interne));
            }

            // Keeps the rows of one source line together, which the line callback relies on. A
            // line's saved values are flushed when a new key first appears, and a key is never
            // expected again once it has been left.
            SqlLig.Append(" ORDER BY l.ligmulti, l.no_ligmvt");
            
            Instructions instrprinc = new Instructions();
            // Overwritten by each header that passes the filter. The line callback tests only the
            // last value, both for GetTypeMvt and for the < 128 checks that gate cost and price
            // updates.
            TypeMvt typemvt = TypeMvt.Reseau;
            // Both values are set on every header row read, before the filter, so the GenPlan
            // instructions built later use those of the last header read.
            string no_collectionPlan = "";
            DateTime dateplan = DateTime.MinValue;
            // Source header ids, which are marked annulation = true at the end of the line
            // callback when TypeChangement is Annulation.
            List<string> listentmvt = new List<string>();
            
            SQLDirectReader ReadEnTete = new SQLDirectReader(SGBDM.ListeConnexions, sqlEntete);
            ReadEnTete.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                {
                    // The first new header. The AutoMulti ids of later headers go into its Liens,
                    // and the lookup at the store query finds the new headers through the entmulti
                    // of one of them.
                    InstructionInsert insttocontext = null;
                    while (SqlDataResult.DataReader.Read())
                    {
                        //// Contrôle le cancel
                        Reader.CancelCheck();

                        string no_entmvt = SqlDataResult.DataReader.GetString(0);
                        no_collectionPlan = SqlDataResult.DataReader.GetString(1);
                        string no_magasin = SqlDataResult.DataReader.GetString(2);

                        // NULL columns are replaced by the %nil% marker, as are the other optional
                        // references below.
                        string no_col = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(3))
                        {
                            no_col = SqlDataResult.DataReader.GetString(3);
                        }

                        dateplan = SqlDataResult.DataReader.GetDateTime(4);
                        int flag_type = SqlDataResult.DataReader.GetInt32(5);
                        string code_ent = SqlDataResult.DataReader.GetString(6);
                        int maj = SqlDataResult.DataReader.GetInt32(7);
                        decimal coef_PA = SqlDataResult.DataReader.GetDecimal(8);
                        string libelle = SqlDataResult.DataReader.GetString(9);
                        bool multi = SqlDataResult.DataReader.GetBoolean(10);
                        decimal parite = SqlDataResult.DataReader.GetDecimal(11);

                        string no_double_monnaie = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(12))
                        {
                            no_double_monnaie = SqlDataResult.DataReader.GetString(12);
                        }

                        decimal frais = SqlDataResult.DataReader.GetDecimal(13);

                        string no_entcde = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(14))
                        {
                            no_entcde = SqlDataResult.DataReader.GetString(14);
                        }

                        string No_EncTech = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(15))
                        {
                            No_EncTech = SqlDataResult.DataReader.GetString(15);
                        }

                        bool annulation = SqlDataResult.DataReader.GetBoolean(16);
                        string tag = SqlDataResult.DataReader.GetString(17);

                        // Only headers with flag_type up to 255, maj 2 and no cancellation are
                        // copied. If all are skipped, instrppinc stays empty and the method ends
                        // after this read.
                        if (flag_type <= 255 && maj == 2 && !annulation)
                        {
                            listentmvt.Add(no_entmvt);
                            typemvt = (TypeMvt)flag_type;
                            TypeMvt typemvtsource = typemvt;

                            // Collection and Magasin keep the source type. Only the collection or
                            // the store changes.
                            if (TypeChangement == TypeChangement.Collection)
                            {
                                no_collectionPlan = No_Param[0];
                            }
                            else if (TypeChangement == TypeChangement.Magasin)
                            {
                                no_magasin = No_Param[0];
                            }
                            else
                            {
                                // In the cancellation branch, the type follows flag_type. Up to 63
                                // gives Commande, 64 to 127 gives Technique, and 128 to 255 gives
                                // Tous. For example, 100 gives Technique.
                                typemvtsource = TypeMvt.Tous;

                                if (flag_type <= 63)
                                {
                                    typemvtsource = TypeMvt.Commande;
                                }
                                else if (flag_type <= 127)
                                {
                                    typemvtsource = TypeMvt.Technique;
                                }

                                // Convert.ToInt64 throws FormatException if code_ent is not
                                // numeric, and that stops the run before anything is sent.
                                libelle = LoadResources.LoadPack.Translate(string.Format("Annulation du bon : {0}", ProcedureFormatage.PCode(Parametre.CurrentUser.Params, null, Convert.ToInt64(code_ent))));
                            }

                            // The copy is inserted at maj -1 and set to 2 only after its lines are
                            // sent. A run that stops in between leaves headers at -1, which
                            // SuppressionDesNegatif later finds by age.
                            InstructionInsert instentmvt = new InstructionInsert("entmvt",
                                new Field[] {
                                new Field("no_collection", no_collectionPlan),
                                new Field("no_magasin", no_magasin),
                                new Field("no_fournisseur", no_col),
                                new Field("libelle", libelle),
                                new Field("date_ent", dateplan),
                                new Field("coef_pa", coef_PA),
                                new Field("flag_type", (int)typemvtsource),
                                new Field("maj", -1),
                                new Field("multi", multi),
                                new Field("parite", parite),
                                new Field("no_double_monnaie", no_double_monnaie),
                                new Field("frais", frais),
                                new Field("no_entcde", no_entcde),
                                new Field("no_entech", No_EncTech),
                                new Field("tag", tag) },
                                new AutoCalCul[] {
                            new AutoCode("code_ent", "no_collection"),
                            new AutoMulti("entmulti") });

                            // The first header starts the chain and the others are linked to its
                            // AutoMulti, so all new headers are created in one entmulti group.
                            if (insttocontext == null)
                            {
                                insttocontext = instentmvt;
                            }
                            else
                            {
                                insttocontext.AutoCalCuls[1].Liens.Add(instentmvt.AutoCalCuls[1].IdAuto);
                            }

                            instrprinc.Add(instentmvt);
                        }
                    }
                }
            );
            ReadEnTete.Execute(Source);

            // The header batch is sent alone and first, because the lines need the new header ids
            // that only its answer gives.
            if (instrprinc.Count > 0)
            {
                // On failure a RepException is thrown and no line is written.
                RepMessage msg = SGBDM.SendToReplicateur(Source, instrprinc);
                if (msg.AnswerCode != RepAnswerStatus.Succeed)
                {
                    throw new RepException(msg);
                }

                // On success, StrErr carries the NoReturns XML. ReturnNo_Interne("entmvt") gives
                // the id of one new header, and the group is reached from that id.
                string no_entmvtsrc = SerializableXml<NoReturns>.LoadFromXML(msg.StrErr).ReturnNo_Interne("entmvt");
                // Selects every header sharing that header's entmulti, which means all headers
                // created by the batch above.
                string sql = string.Format("SELECT no_entmvt, no_magasin FROM entmvt WHERE no_entmvt IN(SELECT no_entmvt FROM entmvt WHERE entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt = '{0}'))", EchappeSQL(no_entmvtsrc));
                // Maps each store to its new header id. Add throws ArgumentException if two
                // headers in the group share a store.
                Dictionary<string, string> dicMagasin = new Dictionary<string, string>();
                SQLDirectReader ReadMagasin = new SQLDirectReader(SGBDM.ListeConnexions, sql);
                ReadMagasin.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                    (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            //// Contrôle le cancel
                            Reader.CancelCheck();
                            dicMagasin.Add(SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(0));
                        }
                    }
                );
                ReadMagasin.Execute(Source);

                // Reads the source lines only once the headers exist, so that each ligmvt can
                // point at its store's new header.
                SQLDirectReader ReadLignes = new SQLDirectReader(SGBDM.ListeConnexions, SqlLig.ToString());
                ReadLignes.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                    (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        // dicligne and dicGenPlan are keyed by column 2. qte sums the current
                        // line's detail quantities. nbligne counts the instructions queued since
                        // the last send.
                        Dictionary<string, InstructionInsert> dicligne = new Dictionary<string, InstructionInsert>();
                        Dictionary<string, GenPlan> dicGenPlan = new Dictionary<string, GenPlan>();
                        Instructions instrans = new Instructions();
                        InstructionInsert insttocontext = null;

                        string ligmulti_save = "";
                        int nbligne = 0;
                        string no_artsrc_save = "";
                        string no_criteresrc_save = "";
                        string no_magasinsrc_save = "";
                        decimal PA_Save = 0;
                        bool maj_save = false;
                        decimal pa_hc_save = 0;
                        decimal pa2_save = 0;
                        int qte = 0;

                        while (SqlDataResult.DataReader.Read())
                        {
                            //// Contrôle le cancel
                            Reader.CancelCheck();

                            // Column 2 is l.no_ligmvt, so each source line becomes one new ligmvt,
                            // whatever the number of its detail rows.
                            string ligmulti = SqlDataResult.DataReader.GetString(2);
                            string no_critsrc = SqlDataResult.DataReader.GetString(3);
                            string no_magasinsrc = SqlDataResult.DataReader.GetString(1);
                            // With Magasin, the target store replaces the source store for the
                            // header lookup, the article update and the cost updates.
                            if (TypeChangement == TypeChangement.Magasin)
                            {
                                no_magasinsrc = No_Param[0];
                            }
                            
                            int flaglig = SqlDataResult.DataReader.GetInt32(13);
                            string no_ligcde = "%nil%";
                            if (!SqlDataResult.DataReader.IsDBNull(20))
                            {
                                no_ligcde = SqlDataResult.DataReader.GetString(20);
                            }

                            InstructionInsert instligmvt = null;
                            GenPlan instGenPlan = null;

                            // A later row of a line already started reuses its ligmvt and GenPlan.
                            if (dicligne.ContainsKey(ligmulti))
                            {
                                instligmvt = dicligne[ligmulti];
                                instGenPlan = dicGenPlan[ligmulti];
                            }
                            else
                            {
                                // A new line closes the previous one. The previous line gets
                                // line-level updates if it had rows, its c.pm was false and the
                                // type is below 128. Lines with c.pm true already got per-size
                                // updates.
                                if (no_artsrc_save != "" && !maj_save && (int)typemvt < 128)
                                {
                                    // Prices are updated only when posting a positive copy, from
                                    // the saved pa_hc, pa and pv of the previous line's last row.
                                    if (!Negatif & CalCulPamp)
                                    {
                                        InstMajPrix msgpv = new InstMajPrix(no_criteresrc_save, no_magasinsrc_save, pa_hc_save, PA_Save, pa2_save, Tarification.Normal);
                                        instrans.Add(msgpv);
                                    }

                                    if (CalCulPamp)
                                    {
                                        // The details already carry negated quantities, so this
                                        // restores the source sign. For example, rows of 2 and 3
                                        // become -2 and -3, qte is -5, and 5 is passed to
                                        // InstMajPAMP.
                                        if (Negatif)
                                            qte = -qte;

                                        InstMajPAMP msgpamp = new InstMajPAMP(no_criteresrc_save, no_magasinsrc_save, PA_Save, qte);
                                        instrans.Add(msgpamp);
                                        nbligne++;
                                    }
                                }
                                // Reset for every new line, including the first.
                                qte = 0;

                                string no_entmvtsource = SqlDataResult.DataReader.GetString(0);
                                // Points at the new header of its store. If the store is missing
                                // from dicMagasin, the indexer throws KeyNotFoundException.
                                instligmvt = new InstructionInsert("ligmvt",
                                    new Field[] {
                                    new Field("no_critmod", no_critsrc),
                                    new Field("no_entmvt", dicMagasin[no_magasinsrc]),
                                    new Field("no_ligcde", no_ligcde),
                                    new Field("flag", flaglig) },
                                    new AutoCalCul[] {
                                    new AutoCode("code_ligne", "no_entmvt"),
                                    new AutoMulti("ligmulti") });

                                // A GenPlan is created only for types accepted by GetTypeMvt.
                                // Otherwise null is stored, and the line adds no size entries.
                                if (InstPlantAchat.GetTypeMvt(typemvt))
                                {
                                    instGenPlan = new GenPlan(
                                        new Field[] {
                                        new Field("no_magasin", no_magasinsrc),
                                        new Field("no_critmod", no_critsrc),
                                        new Field("no_collection", no_collectionPlan),
                                        new Field("date", dateplan) },
                                        new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Sortie);

                                    instrans.Add(instGenPlan);
                                }

                                // Stores the GenPlan, or null, so that later rows of this line
                                // find the same GenPlan as the first row.
                                dicGenPlan.Add(ligmulti, instGenPlan);

                                // A change in column 0 starts a new link group. A batch is sent
                                // here only when more than 10 instructions are queued, so a linked
                                // group is never split between two sends.
                                if (ligmulti_save != no_entmvtsource)
                                {
                                    insttocontext = null;

                                    if (nbligne > 10)
                                    {
                                        // Intermediate sends use a new ProgressTraitment(null)
                                        // rather than Source. Any failure throws, and the batches
                                        // already sent stay written.
                                        RepMessage msgtrans = SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                                        if (msgtrans.AnswerCode != RepAnswerStatus.Succeed)
                                        {
                                            throw new RepException(msgtrans);
                                        }
                                        instrans.Clear();
                                        nbligne = 0;
                                    }
                                }

                                ligmulti_save = no_entmvtsource;

                                // The lines sharing one column 0 value are chained to the first of
                                // them by AutoMulti, in the same way as the headers.
                                if (insttocontext == null)
                                {
                                    insttocontext = instligmvt;
                                }
                                else
                                {
                                    insttocontext.AutoCalCuls[1].Liens.Add(instligmvt.AutoCalCuls[1].IdAuto);
                                }

                                instrans.Add(instligmvt);
                                nbligne++;
                                dicligne.Add(ligmulti, instligmvt);
                            }

                            string no_artsrc = SqlDataResult.DataReader.GetString(4);
                            int qtesrc = SqlDataResult.DataReader.GetInt32(5);
                            decimal padhc = SqlDataResult.DataReader.GetDecimal(6);
                            decimal papublic = SqlDataResult.DataReader.GetDecimal(7);
                            decimal pv = SqlDataResult.DataReader.GetDecimal(8);
                            decimal t1 = SqlDataResult.DataReader.GetDecimal(9);
                            decimal t2 = SqlDataResult.DataReader.GetDecimal(10);
                            // Column 11 is c.pm, and it chooses between per-size updates (true)
                            // and one update per line (false).
                            bool MAJ = SqlDataResult.DataReader.GetBoolean(11);
                            string no_lib = SqlDataResult.DataReader.GetString(12);

                            decimal padhc2 = SqlDataResult.DataReader.GetDecimal(14);
                            decimal pa22 = SqlDataResult.DataReader.GetDecimal(15);
                            decimal pv2 = SqlDataResult.DataReader.GetDecimal(16);

                            int metriqueqte = SqlDataResult.DataReader.GetInt32(21);
                            int metriquepv = SqlDataResult.DataReader.GetInt32(22);

                            // When the target store lacks the article, the detail gets an empty
                            // no_article and an RArticle built from the source sizes and prices.
                            RArticle inststockart = null;
                            if (TypeChangement == TypeChangement.Magasin)
                            {
                                // Resolved by name because the column exists only in the Magasin
                                // query.
                                int colart2 = SqlDataResult.DataReader.GetOrdinal("art2");
                                if (SqlDataResult.DataReader.IsDBNull(colart2))
                                {
                                    no_artsrc = "";
                                    inststockart = new RArticle();
                                    inststockart.No_Critmod = no_critsrc;
                                    inststockart.No_LibTaille = no_lib;
                                    inststockart.No_Magasin = no_magasinsrc;
                                    inststockart.PA = papublic;
                                    inststockart.PA_HC = padhc;
                                    inststockart.PVA = pv;
                                }
                                else
                                {
                                    no_artsrc = SqlDataResult.DataReader.GetString(colart2);
                                }
                            }

                            // Negatif negates the detail quantity. The size entry and qte below
                            // use this signed value.
                            if (Negatif)
                                qtesrc = -qtesrc;

                            InstructionInsert instdetmvt = new InstructionInsert("detmvt",
                                new Field[] {
                                new Field("no_article", no_artsrc),
                                new Field("qt_liv", qtesrc),
                                new Field("pa_hc", padhc),
                                new Field("pa", papublic),
                                new Field("pv", pv),
                                new Field("taxe1", t1),
                                new Field("taxe2", t2),
                                new Field("pa_hc2", padhc2),
                                new Field("pa2", pa22),
                                new Field("pv2", pv2),
                                new Field("metriqueqte", metriqueqte),
                                new Field("metriquepv", metriquepv) });

                            // The article write is nested before the detail, and the detail id is
                            // added to its Liens so the two are linked in the same ligmvt.
                            if (inststockart != null)
                            {
                                instligmvt.Instructions.Add(inststockart.InstructionWrite());
                                inststockart.Instruction.Liens.Add(instdetmvt.IdInsttruction);
                            }
                            instligmvt.Instructions.Add(instdetmvt);

                            // Queues InstMajCde only when cancelling with Commande and an order
                            // detail exists. It passes no_detcde, 0, qt_lcde (column 17) and
                            // no_detmvt (column 19).
                            if (Negatif & Commande && !SqlDataResult.DataReader.IsDBNull(18))
                            {
                                string no_detcde = SqlDataResult.DataReader.GetString(18);
                                InstMajCde msg = new InstMajCde(no_detcde, 0, SqlDataResult.DataReader.GetInt32(17), SqlDataResult.DataReader.GetString(19), true);
                                instrans.Add(msg);
                            }

                            // The size amount is pa × signed quantity. For example, pa 12.50 with
                            // quantity -3 gives -37.50.
                            InstPlantAchat.NiveauTaille taille = new InstPlantAchat.NiveauTaille();
                            taille.No_LibTaille = no_lib;
                            taille.PA = papublic * qtesrc;
                            taille.Qte = qtesrc;

                            // Entries with zero amount and zero quantity are skipped. Without a
                            // GenPlan, the entry is dropped.
                            if (taille.PA != 0 || taille.Qte != 0)
                            {
                                if (instGenPlan != null)
                                {
                                    instGenPlan.NTailles.Add(taille);
                                }
                            }

                            nbligne++;

                            // The per-size path runs when c.pm is true, the type is below 128 and
                            // CalCulPamp is set.
                            if (MAJ && (int)typemvt < 128 && CalCulPamp)
                            {
                                // Sets article pva to the detail pv for this size, store and
                                // critmod, and only for positive postings.
                                if (!Negatif)
                                {
                                    InstructionUpdateWithCondition instupdart = new InstructionUpdateWithCondition("article",
                                        new Field[] { new Field("pva", pv) },
                                        "no_libtaille = {0} AND no_magasin = {1} AND no_critmod = {2}",
                                        new Field[] { new Field("no_libtaille", no_lib), new Field("no_magasin", no_magasinsrc), new Field("no_critmod", no_critsrc) });

                                    instrans.Add(instupdart);
                                }

                                // Restores the source sign before the per-size PAMP. Because
                                // qtesrc also feeds qte below, the sum for this line then carries
                                // the source sign, and it is unused since maj_save is true.
                                if (Negatif)
                                    qtesrc = -qtesrc;

                                // Unlike the line-level call, this one passes the size (no_lib).
                                InstMajPAMP instpamp = new InstMajPAMP(no_critsrc, no_magasinsrc, no_lib, papublic, qtesrc);

                                instrans.Add(instpamp);
                                nbligne++;
                            }

                            // These saved values describe the line just read and are used when the
                            // next line begins. no_artsrc_save holds the line key and is only
                            // tested against "".
                            no_artsrc_save = ligmulti;
                            no_criteresrc_save = no_critsrc;
                            no_magasinsrc_save = no_magasinsrc;
                            PA_Save = papublic;
                            maj_save = MAJ;
                            pa_hc_save = padhc;
                            pa2_save = pv;
                            qte += qtesrc;
                        }

                        // The last line gets no new-line trigger, so its cost update is flushed
                        // here, for stock types below 128 only, as inside the loop.
                        if (no_artsrc_save != "" && !maj_save && (int)typemvt < 128 && CalCulPamp)
                        {
                            if (Negatif)
                                qte = -qte;

                            InstMajPAMP msgpamp = new InstMajPAMP(no_criteresrc_save, no_magasinsrc_save, PA_Save, qte);
                            instrans.Add(msgpamp);
                        }

                        // dicMagasin holds every header of the new group, so all of them are set
                        // to maj 2 in the final send, together with the last lines.
                        foreach (string no_inter in dicMagasin.Values)
                        {
                            InstUpdateNoInterne updmvt = new InstUpdateNoInterne("entmvt",
                                new Field[] { new Field("maj", 2) },
                                no_inter);
                            instrans.Add(updmvt);
                        }

                        // Only a cancellation marks the source headers, which clears their tag and
                        // makes later GenerationBL calls skip them.
                        if (TypeChangement == TypeChangement.Annulation)
                        {
                            foreach (string no_entmvt in listentmvt)
                            {
                                InstUpdateNoInterne updmvt1 = new InstUpdateNoInterne("entmvt",
                                    new Field[] {
                                    new Field("annulation", true),
                                    new Field("tag", "") },
                                no_entmvt);
                                instrans.Add(updmvt1);
                            }
                        }

                        // The final send includes the last lines, the maj 2 updates and any
                        // cancellation marks. Failure throws, and earlier batches remain written.
                        if (instrans.Count > 0)
                        {
                            RepMessage msgtrans = SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                            if (msgtrans.AnswerCode != RepAnswerStatus.Succeed)
                            {
                                throw new RepException(msgtrans);
                            }
                        }
                    }
                );
                ReadLignes.Execute(Source);
            }
        }
        #endregion

        /// <summary>
        /// Deletes every line of the order through SuppLigCde, then clears the order's tag. With
        /// Multi, the orders are all those whose entmulti is No_Interne. Otherwise only No_Interne
        /// is taken.
        /// </summary>
        public static void AnnulationCde(ProgressTraitment Source, string No_Interne, bool Multi)
        {
            string listcde = "";
            // listcde goes inside IN(...) in both queries. It is either a subquery on entmulti or
            // a single quoted id.
            if (Multi)
            {
                listcde = string.Format("SELECT no_entcde FROM entcde WHERE entmulti = '{0}'", EchappeSQL(No_Interne));
            }
            else
            {
                listcde = string.Format("'{0}'", EchappeSQL(No_Interne));
            }
            
            SQLDirectReader Reader = new SQLDirectReader(
                LienSGBDM.SGBDM.ListeConnexions,
                string.Format("SELECT no_ligcde FROM ligcde WHERE no_entcde IN({0})", 
                listcde));

            Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(ReadLigne_DatasTraitment);
            
            Reader.Execute(Source);

            // Filled by ReadLigne_DatasTraitment.
            List<string> listnolig = (List<string>)Reader.ContextReturnData;

            Instructions instr = new Instructions();

            foreach (string no_ligcde in listnolig)
            {
                instr.Add(GestionBase.Delete.SuppLigCde(no_ligcde, ""));

                // Deletions are sent in batches of 10, for example 25 lines give sends of 10, 10
                // and then 5 plus the tag update.
                if (instr.Count >= 10)
                {
                    RepMessage msgrslt = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instr);
                    if (msgrslt.AnswerCode != RepAnswerStatus.Succeed)
                    {
                        throw new RepException(msgrslt);
                    }

                    instr.Clear();
                }
            }

            // This update is always queued, so the last send happens even when the order has no
            // lines.
            InstructionUpdateWithCondition instupdcde = new InstructionUpdateWithCondition("entcde",
                 new Field[] { new Field("tag", "") },
                 string.Format("entcde.no_entcde IN({0})", listcde));

            instr.Add(instupdcde);

            if (instr.Count > 0)
            {
                RepMessage msgrslt = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instr);
                if (msgrslt.AnswerCode != RepAnswerStatus.Succeed)
                {
                    throw new RepException(msgrslt);
                }
            }
        }

        /// <summary>
        /// Collects column 0 of every row into a list and hands it to the caller through
        /// ContextReturnData.
        /// </summary>
        static void ReadLigne_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            List<string> listentcde = new List<string>();

            while (SqlDataResult.DataReader.Read())
            {
                //// Contrôle le cancel
                Reader.CancelCheck();

                listentcde.Add(SqlDataResult.DataReader.GetString(0));
            }

            Reader.ContextReturnData = listentcde;
        }


        #region Changmenet de collection d'une commande
        /// <summary>
        /// Copies the order into No_Collection, then deletes the source lines. Deleting first would
        /// leave the copy without lines, because GenerationCde reads them from the source.
        /// </summary>
        public static void ChangmentDeCollectionCde(
             ProgressTraitment Source,
            string No_Interne, bool Multi, string No_Collection)
        {
            GenerationCde(Source, No_Interne, Multi, TypeChangement.Collection, No_Collection);

            AnnulationCde(Source, No_Interne, Multi);
        }
        #endregion

        #region Changement de magasin d'une commande
        /// <summary>
        /// Copies the order into No_Magasin, then deletes the source lines. The copy must run first
        /// so that the lines can still be read.
        /// </summary>
        public static void ChangmentDeMagasinCde(
            ProgressTraitment Source,
            string No_Interne, bool Multi, string No_Magasin)
        {
            GenerationCde(Source, No_Interne, Multi, TypeChangement.Magasin, No_Magasin);
            AnnulationCde(Source, No_Interne, Multi);
        }
        #endregion

        #region Génération d'un BL suite à une cde
        /// <summary>
        /// Works like GenerationBL for orders. There is no negation and no cost or price update,
        /// and the source headers are not marked. Every line gets a GenPlan of type Cde carrying
        /// the remaining quantity. Cancelling the source is left to AnnulationCde.
        /// </summary>
        public static void GenerationCde(
            ProgressTraitment Source,
            string No_Interne, bool Multi, TypeChangement TypeChangement, params string[] No_Param)
        {
            // The header callback reads these columns by position, 0 to 13.
            string sqlEntete = "SELECT " +
                "e.no_entcde, e.no_collection, e.no_magasin, e.no_fournisseur, " +
                "e.date_ent, e.flag_type, e.code_ent, e.maj, e.coef_pa, e.libelle, e.multi, " +
                "e.parite, e.no_double_monnaie, e.tag " +
                "FROM entcde AS e";

            StringBuilder SqlLig = new StringBuilder();
            // Read by position. Column 0 is l.ligmulti, 2 is l.no_ligcde, 4 is date_liv, 5 is
            // l.flag and 21 is qtreel_liv, which is read into flagliv.
            SqlLig.Append("SELECT l.ligmulti, e.no_magasin, l.no_ligcde, l.no_critmod, l.date_liv, l.flag, d.no_article, d.qt_cde, d.qt_liv, d.qt_ann, d.pa_hc, d.pa, d.pv, d.taxe1, d.taxe2, d.pa_hc2, d.pa2, d.pv2, a.no_libtaille, d.metriqueqte, d.metriquepv, l.qtreel_liv ");
            if (TypeChangement == TypeChangement.Magasin)
            {
                SqlLig.Append(", a2.no_article AS art2 ");
            }

            SqlLig.Append("FROM detcde AS d ");
            SqlLig.Append("LEFT JOIN ligcde AS l ON(d.no_ligcde = l.no_ligcde) ");
            SqlLig.Append("LEFT JOIN entcde AS e ON (l.no_entcde = e.no_entcde) ");
            SqlLig.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");

            if (TypeChangement == TypeChangement.Magasin)
            {
                SqlLig.AppendFormat("LEFT JOIN article AS a2 ON(a2.no_critmod = a.no_critmod AND a2.no_libtaille = a.no_libtaille AND a2.no_magasin = '{0}') ", EchappeSQL(No_Param[0]));
            }
            
            if (!Multi)
            {
                sqlEntete += string.Format(" WHERE e.no_entcde = '{0}'", EchappeSQL(No_Interne));
                SqlLig.AppendFormat("WHERE e.no_entcde = '{0}'", EchappeSQL(No_Interne));
            }
            else
            {
                sqlEntete += string.Format(" WHERE e.no_entcde IN(SELECT no_entcde FROM entcde WHERE entmulti = '{0}')", EchappeSQL(No_Interne));
                SqlLig.AppendFormat("WHERE e.no_entcde IN(SELECT no_entcde FROM entcde WHERE entmulti = '{0}')", EchappeSQL(No_Interne));
            }

            // Keeps the rows of one source line together, as the line callback expects.
            SqlLig.Append(" ORDER BY l.ligmulti, l.no_ligcde");

            SQLDirectReader ReadEnTete = new SQLDirectReader(SGBDM.ListeConnexions, sqlEntete);
            Instructions instrprinc = new Instructions();
            // Overwritten by each kept header and copied unchanged into flag_type. No branch
            // changes the order type.
            TypeCde TypeCde = TypeCde.Achat;
            // Both values are set on every header row, including skipped ones, so the GenPlan
            // instructions use those of the last header read.
            string no_collectionplan = "";
            DateTime dateplan = DateTime.MinValue;
            
            ReadEnTete.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                {
                    InstructionInsert insttocontext = null;
                    while (SqlDataResult.DataReader.Read())
                    {
                        //// Contrôle le cancel
                        Reader.CancelCheck();

                        string no_entcdesrc = SqlDataResult.DataReader.GetString(0);
                        no_collectionplan = SqlDataResult.DataReader.GetString(1);
                        string no_magasin = SqlDataResult.DataReader.GetString(2);
                        string no_col = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(3))
                        {
                            no_col = SqlDataResult.DataReader.GetString(3);
                        }

                        dateplan = SqlDataResult.DataReader.GetDateTime(4);
                        int flag_type = SqlDataResult.DataReader.GetInt32(5);
                        string code_ent = SqlDataResult.DataReader.GetString(6);
                        int maj = SqlDataResult.DataReader.GetInt32(7);
                        decimal coef_PA = SqlDataResult.DataReader.GetDecimal(8);
                        string libelle = SqlDataResult.DataReader.GetString(9);
                        bool multi = SqlDataResult.DataReader.GetBoolean(10);
                        decimal parite = SqlDataResult.DataReader.GetDecimal(11);

                        string no_double_monnaie = "%nil%";
                        if (!SqlDataResult.DataReader.IsDBNull(12))
                        {
                            no_double_monnaie = SqlDataResult.DataReader.GetString(12);
                        }

                        string tag = SqlDataResult.DataReader.GetString(13);

                        // Only finished headers (maj 2) are copied. There is no type or
                        // cancellation filter here.
                        if (maj == 2)
                        {
                            TypeCde = (TypeCde)flag_type;
                            TypeCde TypeCdeSource = TypeCde;

                            if (TypeChangement == TypeChangement.Collection)
                            {
                                no_collectionplan = No_Param[0];
                            }
                            else if (TypeChangement == TypeChangement.Magasin)
                            {
                                no_magasin = No_Param[0];
                            }
                            else
                            {
                                // For orders, the cancellation branch changes only the label.
                                // Convert.ToInt64 throws if code_ent is not numeric.
                                libelle = LoadResources.LoadPack.Translate(string.Format("Annulation du bon : {0}", ProcedureFormatage.PCode(Parametre.CurrentUser.Params, null, Convert.ToInt64(code_ent))));
                            }

                            // Inserted at maj -1 and raised to 2 after the lines are sent. Later
                            // headers are chained to the first one by AutoMulti.
                            InstructionInsert instentcde = new InstructionInsert("entcde",
                                new Field[] {
                                new Field("no_collection", no_collectionplan),
                                new Field("no_magasin", no_magasin),
                                new Field("no_fournisseur", no_col),
                                new Field("libelle", libelle),
                                new Field("date_ent", dateplan),
                                new Field("coef_pa", coef_PA),
                                new Field("flag_type", (int)TypeCdeSource),
                                new Field("maj", -1),
                                new Field("multi", multi),
                                new Field("parite", parite),
                                new Field("no_double_monnaie", no_double_monnaie),
                                new Field("tag", tag) },
                                new AutoCalCul[] {
                            new AutoCode("code_ent", "no_collection"),
                            new AutoMulti("entmulti") });

                            if (insttocontext == null)
                            {
                                insttocontext = instentcde;
                            }
                            else
                            {
                                insttocontext.AutoCalCuls[1].Liens.Add(instentcde.AutoCalCuls[1].IdAuto);
                            }

                            instrprinc.Add(instentcde);
                        }
                    }
                }
            );
            ReadEnTete.Execute(Source);

            if (instrprinc.Count > 0)
            {
                RepMessage msg = SGBDM.SendToReplicateur(Source, instrprinc);
                if (msg.AnswerCode != RepAnswerStatus.Succeed)
                {
                    throw new RepException(msg);
                }

                // The id of one new entcde, from which the whole new group is reached through
                // entmulti.
                string no_entmvtsrc = SerializableXml<NoReturns>.LoadFromXML(msg.StrErr).ReturnNo_Interne("entcde");

                string sql = string.Format("SELECT no_entcde, no_magasin FROM entcde WHERE no_entcde IN(SELECT no_entcde FROM entcde WHERE entmulti IN(SELECT entmulti FROM entcde WHERE no_entcde = '{0}'))", EchappeSQL(no_entmvtsrc));
                
                SQLDirectReader ReadMagasin = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, sql);
                
                // Maps each store to its new order header. A duplicate store makes Add throw.
                Dictionary<string, string> dicMagasin = new Dictionary<string, string>();
                
                ReadMagasin.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                    (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            //// Contrôle le cancel
                            Reader.CancelCheck();

                            dicMagasin.Add(SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(0));
                        }
                    }
                );
                ReadMagasin.Execute(Source);

                SQLDirectReader ReadLignes = new SQLDirectReader(SGBDM.ListeConnexions, SqlLig.ToString());
                ReadLignes.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(
                    (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
                    {
                        // dicligne and dicGenPlan are keyed by column 2. nbligne counts the queued
                        // instructions since the last send.
                        Dictionary<string, InstructionInsert> dicligne = new Dictionary<string,InstructionInsert>();
                        Dictionary<string, GenPlan> dicGenPlan = new Dictionary<string, GenPlan>();
                        Instructions instrans = new Instructions();
                        InstructionInsert insttocontext = null;
                        string ligmulti_save = "";
                        int nbligne = 0;

                        while (SqlDataResult.DataReader.Read())
                        {
                            //// Contrôle le cancel
                            Reader.CancelCheck();

                            // Column 2 is l.no_ligcde, so each source order line becomes one new
                            // ligcde.
                            string ligmulti = SqlDataResult.DataReader.GetString(2);
                            string no_critsrc = SqlDataResult.DataReader.GetString(3);
                            string no_magasinsrc = SqlDataResult.DataReader.GetString(1);
                            if (TypeChangement == TypeChangement.Magasin)
                            {
                                no_magasinsrc = No_Param[0];
                            }
                            // The delivery date, flag and qtreel_liv of the source line are copied
                            // onto the new ligcde.
                            int flagliv = SqlDataResult.DataReader.GetInt32(21);
                            DateTime DateButoire = SqlDataResult.DataReader.GetDateTime(4);
                            int flaglivc = SqlDataResult.DataReader.GetInt32(5);

                            InstructionInsert instligcde = null;
                            GenPlan instGenPlan = null;

                            if (dicligne.ContainsKey(ligmulti))
                            {
                                instligcde = dicligne[ligmulti];
                                instGenPlan = dicGenPlan[ligmulti];
                            }
                            else
                            {
                                string no_ligcde = SqlDataResult.DataReader.GetString(0);

                                // Points at the new header of its store. If the store is missing,
                                // the indexer throws KeyNotFoundException.
                                instligcde = new InstructionInsert("ligcde",
                                    new Field[] {
                                    new Field("no_critmod", no_critsrc),
                                    new Field("no_entcde", dicMagasin[no_magasinsrc]),
                                    new Field("date_liv", DateButoire),
                                    new Field("flag", flaglivc),
                                    new Field("qtreel_liv", flagliv) },
                                    new AutoCalCul[] {
                                    new AutoCode("code_ligne", "no_entcde"),
                                    new AutoMulti("ligmulti") });

                                // Every order line gets a GenPlan of type Cde, so the size entries
                                // below never see null.
                                instGenPlan = new GenPlan(
                                    new Field[] {
                                    new Field("no_magasin", no_magasinsrc),
                                    new Field("no_critmod", no_critsrc),
                                    new Field("no_collection", no_collectionplan),
                                    new Field("date", dateplan) },
                                    new List<InstPlantAchat.NiveauTaille>(), InstPlantAchat.TypeMouvement.Cde);

                                instrans.Add(instGenPlan);
                                dicGenPlan.Add(ligmulti, instGenPlan);

                                // A batch is sent only when column 0 changes and more than 10
                                // instructions are queued, so a linked group stays in one send.
                                if (ligmulti_save != no_ligcde)
                                {
                                    insttocontext = null;

                                    if (nbligne > 10)
                                    {
                                        RepMessage msgtrans = SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                                        if (msgtrans.AnswerCode != RepAnswerStatus.Succeed)
                                        {
                                            throw new RepException(msgtrans);
                                        }
                                        instrans.Clear();
                                        nbligne = 0;
                                    }
                                }

                                ligmulti_save = no_ligcde;

                                if (insttocontext == null)
                                {
                                    insttocontext = instligcde;
                                }
                                else
                                {
                                    insttocontext.AutoCalCuls[1].Liens.Add(instligcde.AutoCalCuls[1].IdAuto);
                                }

                                instrans.Add(instligcde);
                                nbligne++;
                                dicligne.Add(ligmulti, instligcde);
                            }

                            string no_artsrc = SqlDataResult.DataReader.GetString(6);
                            int qtesrccde = SqlDataResult.DataReader.GetInt32(7);
                            int qtesrcliv = SqlDataResult.DataReader.GetInt32(8);
                            int qtesrccan = SqlDataResult.DataReader.GetInt32(9);
                            decimal padhcsrc = SqlDataResult.DataReader.GetDecimal(10);
                            decimal passrc = SqlDataResult.DataReader.GetDecimal(11);
                            decimal pvsrc = SqlDataResult.DataReader.GetDecimal(12);
                            decimal t1 = SqlDataResult.DataReader.GetDecimal(13);
                            decimal t2 = SqlDataResult.DataReader.GetDecimal(14);
                            decimal padhcsrc2 = SqlDataResult.DataReader.GetDecimal(15);
                            decimal passrc2 = SqlDataResult.DataReader.GetDecimal(16);
                            decimal pvsrc2 = SqlDataResult.DataReader.GetDecimal(17);
                            string no_lib = SqlDataResult.DataReader.GetString(18);
                            int metriqueqte = SqlDataResult.DataReader.GetInt32(19);
                            int metriquepv = SqlDataResult.DataReader.GetInt32(20);
                            
                            // A missing article in the target store is created from the critmod,
                            // store and size, and linked to the detail through Liens.
                            InstArticle inststockart = null;
                            if (TypeChangement == TypeChangement.Magasin)
                            {
                                int colart2 = SqlDataResult.DataReader.GetOrdinal("art2");
                                if (SqlDataResult.DataReader.IsDBNull(colart2))
                                {
                                    no_artsrc = "";
                                    inststockart = new InstArticle(no_critsrc, no_magasinsrc, no_lib);
                                }
                                else
                                {
                                    no_artsrc = SqlDataResult.DataReader.GetString(colart2);
                                }
                            }
                            
                            InstructionInsert instdetcde = new InstructionInsert("detcde",
                                new Field[] {
                                new Field("no_article", no_artsrc),
                                new Field("qt_cde", qtesrccde),
                                new Field("qt_liv", qtesrcliv),
                                new Field("qt_ann", qtesrccan),
                                new Field("pa_hc", padhcsrc),
                                new Field("pa", passrc),
                                new Field("pv", pvsrc),
                                new Field("taxe1", t1),
                                new Field("taxe2", t2),
                                new Field("pa_hc2", padhcsrc2),
                                new Field("pa2", passrc2),
                                new Field("pv2", pvsrc2),
                                new Field("metriqueqte", metriqueqte),
                                new Field("metriquepv", metriquepv) });

                            if (inststockart != null)
                            {
                                instligcde.Instructions.Add(inststockart);
                                inststockart.Liens.Add(instdetcde.IdInsttruction);
                            }
                            instligcde.Instructions.Add(instdetcde);

                            InstPlantAchat.NiveauTaille taille = new InstPlantAchat.NiveauTaille();
                            taille.No_LibTaille = no_lib;
                            // The remaining quantity is ordered minus delivered minus cancelled.
                            // For example, 10 − 4 − 1 = 5, and with pa 8 the amount is 40. Entries
                            // at zero are skipped.
                            taille.Qte = qtesrccde - qtesrcliv - qtesrccan;
                            taille.PA = passrc * taille.Qte;
                            if (taille.PA != 0 || taille.Qte != 0)
                            {
                                instGenPlan.NTailles.Add(taille);
                            }

                            nbligne++;
                        }

                        // Releases every new header of the group in the final send.
                        foreach (string no_inter in dicMagasin.Values)
                        {
                            InstUpdateNoInterne updcde = new InstUpdateNoInterne("entcde",
                                new Field[] { new Field("maj", 2) },
                                no_inter);
                            instrans.Add(updcde);
                        }

                        if (instrans.Count > 0)
                        {
                            RepMessage msgtrans = SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                            if (msgtrans.AnswerCode != RepAnswerStatus.Succeed)
                            {
                                throw new RepException(msgtrans);
                            }
                        }
                    }
                );
                ReadLignes.Execute(Source);
            }
        }
        
        #endregion

        #region Supression des négatifs
        /// <summary>
        /// With Annulation, it first closes stale unfinished entries. It then always writes
        /// inventory movements that raise each negative article stock to zero, one header per
        /// store. Heures is the age threshold in hours, measured against t_lastmodif and the
        /// current UTC time.
        /// </summary>
        public static void SuppressionDesNegatif(ProgressTraitment Source, bool Annulation, int Heures)
        {
            // Entries still at maj -1 that are older than Heures hours were left unfinished. They
            // are marked 2 so they are not picked up again, and then reversed.
            if (Annulation)
            {
                // For example, Heures 24 selects entries at maj -1 whose last change is more than
                // a day old.
                SQLDirectReader readbl = new SQLDirectReader(
                    SGBDM.ListeConnexions, 
                    string.Format("SELECT no_entmvt FROM entmvt WHERE maj = '{0}' AND t_lastmodif < '{1}'",
                    -1, StringSQL.FormatSQLDateTime(DateTime.UtcNow.AddHours(-Heures))));

                readbl.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(rbl_DatasTraitment);
                readbl.Execute(Source);

                List<string> listbl = (List<string>)readbl.ContextReturnData;

                foreach (string no_interne in listbl)
                {
                    // Cancellation is checked between entries, so a stop leaves the earlier ones
                    // reversed and the later ones untouched.
                    Source.CancelCheck();

                    // The flag is set before the entry is reversed, because AnnulationBL keeps
                    // only entries at maj 2.
                    Instructions instr = new Instructions();
                    InstUpdateNoInterne instupd = new InstUpdateNoInterne("entmvt",
                        new Field[] { new Field("maj", 2) },
                        no_interne);
                    instr.Add(instupd);

                    RepMessage msg = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instr);
                    if (msg.AnswerCode != RepAnswerStatus.Succeed)
                    {
                        throw new RepException(msg);
                    }

                    // Reverses this single entry with cost and order updates and marks it
                    // annulation = true.
                    AnnulationBL(new ProgressTraitment(null), no_interne, false);
                }

                // Stale mvtmagasin rows are only set to maj 2. Nothing is reversed for them.
                readbl = new SQLDirectReader(
                   SGBDM.ListeConnexions,
                   string.Format("SELECT no_mvtmagasin FROM mvtmagasin WHERE maj = '{0}' AND t_lastmodif < '{1}'",
                   -1, StringSQL.FormatSQLDateTime(DateTime.UtcNow.AddHours(-Heures))));

                readbl.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(rbl_DatasTraitment);
                readbl.Execute(Source);

                listbl = (List<string>)readbl.ContextReturnData;

                foreach (string no_mvtmagasin in listbl)
                {
                    Source.CancelCheck();

                    Instructions instr = new Instructions();
                    InstUpdateNoInterne instupd = new InstUpdateNoInterne("mvtmagasin",
                        new Field[] { new Field("maj", 2) },
                        no_mvtmagasin);
                    instr.Add(instupd);

                    RepMessage msg = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instr);
                    if (msg.AnswerCode != RepAnswerStatus.Succeed)
                    {
                        throw new RepException(msg);
                    }
                }
            }

            // Selects the articles with negative stock, together with two tax rates for the
            // model's tax group in the store's country: order 1 and order 10. Each rate is the
            // latest one dated today or earlier with quarantine 0, or 0 when there is none. The
            // sort by critmod, then store, groups the lines readstock chains.
            string sql = "SELECT a.no_article, a.stock, a.cde, a.std, a.qlv, a.qrc, a.qrd, a.qvt, a.qvs, a.pa_hc, a.pa, a.pva, COALESCE(tt1.taux, 0), COALESCE(tt2.taux, 0), c.no_critmod, ma.no_magasin " +
                "FROM article AS a " +
                "LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) " +
                "LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) " +
                "LEFT JOIN magasin AS ma ON(ma.no_magasin = a.no_magasin) " +
                string.Format("LEFT JOIN taxe AS t1 ON(t1.no_groupe_taxe = m.no_groupe_taxe AND t1.no_pays = ma.no_pays AND t1.Ordre = '{0}') ", (int)1) +
                string.Format("LEFT JOIN tauxtaxe AS tt1 ON(t1.no_taxe = tt1.no_taxe AND tt1.date IN (SELECT MAX(tt.date) FROM tauxtaxe AS tt WHERE tt.date <= '{0}' AND tt.no_taxe = t1.no_taxe AND tt.quarantaine = '{1}')) ", StringSQL.FormatSQLDate(DateTime.Now), 0) +
                string.Format("LEFT JOIN taxe AS t2 ON(t2.no_groupe_taxe = m.no_groupe_taxe AND t2.no_pays = ma.no_pays AND t2.Ordre = '{0}') ", (int)10) +
                string.Format("LEFT JOIN tauxtaxe AS tt2 ON(t2.no_taxe = tt2.no_taxe AND tt2.date IN (SELECT MAX(tt.date) FROM tauxtaxe AS tt WHERE tt.date <= '{0}' AND tt.no_taxe = t2.no_taxe  AND tt.quarantaine = '{1}')) ", StringSQL.FormatSQLDate(DateTime.Now), 0) +
                "WHERE a.stock < 0 ORDER BY c.no_critmod, ma.no_magasin";

            SQLDirectReader readstock = new SQLDirectReader(SGBDM.ListeConnexions, sql);

            readstock.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readstock_DatasTraitment);
            readstock.Execute(Source);

            // These are the four objects set by readstock_DatasTraitment, unpacked in the order it
            // stores them.
            Dictionary<string, InstructionInsert> entmvts = ((object[])readstock.ContextReturnDatas)[0] as Dictionary<string, InstructionInsert>;
            Dictionary<string, Instructions> instructions = ((object[])readstock.ContextReturnDatas)[1] as Dictionary<string, Instructions>;
            Dictionary<string, List<InstructionInsert>> entmvtsbymag = ((object[])readstock.ContextReturnDatas)[2] as Dictionary<string, List<InstructionInsert>>;
            Instructions instrans = ((object[])readstock.ContextReturnDatas)[3] as Instructions;

            // Only the headers are sent first. The ligmvt inserts cannot go yet because they lack
            // no_entmvt, which exists only after this send.
            if (entmvts.Count > 0)
            {
                foreach (Instruction inst in entmvts.Values)
                {
                    instrans.Add(inst);
                }
            }

            if (instrans.Count > 0)
            {
                RepMessage msg = LienSGBDM.SGBDM.SendToReplicateur(Source, instrans);
                if (msg.AnswerCode != RepAnswerStatus.Succeed)
                {
                    throw new RepException(msg);
                }

                if (entmvts.Count > 0)
                {
                    // The id of one new header. The query below finds all headers of its entmulti,
                    // with the store in column 0 and the id in column 1.
                    string no_entmvtsrc = SerializableXml<NoReturns>.LoadFromXML(msg.StrErr).ReturnNo_Interne("entmvt");

                    sql = string.Format(
                        "SELECT no_magasin, no_entmvt FROM entmvt WHERE no_entmvt IN(SELECT no_entmvt FROM entmvt WHERE entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt = '{0}'))",
                        EchappeSQL(no_entmvtsrc));

                    SQLDirectReader readmagasin = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions,
                        sql);

                    readmagasin.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(lecture_DatasTraitment);
                    readmagasin.Execute(Source);

                    Dictionary<string, string> lecture = (Dictionary<string, string>)readmagasin.ContextReturnData;

                    // Gives each store's ligmvt inserts the new header id. entmvtsbymag[...]
                    // throws KeyNotFoundException if the group holds a store with no lines here.
                    foreach (KeyValuePair<string, string> entmvt in lecture)
                    {
                        foreach (InstructionInsert instmvt in entmvtsbymag[entmvt.Key])
                        {
                            instmvt.Fields.Add(new Field("no_entmvt", entmvt.Value));
                        }
                    }

                    instrans.Clear();

                    // Each critmod group is added whole, and the batch is sent once it holds more
                    // than 10 entries, so a chained group is never split.
                    foreach (Instructions instbymvt in instructions.Values)
                    {
                        instrans.Add(instbymvt);

                        if (instrans.Count > 10)
                        {
                            msg = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                            if (msg.AnswerCode != RepAnswerStatus.Succeed)
                            {
                                throw new RepException(msg);
                            }

                            instrans.Clear();
                        }
                    }

                    // The headers are released only after all their lines are queued or sent.
                    foreach (string no_interne in lecture.Values)
                    {
                        InstUpdateNoInterne updmvt = new InstUpdateNoInterne("entmvt",
                            new Field[] { new Field("maj", 2) },
                            no_interne);
                        instrans.Add(updmvt);
                    }

                    if (instrans.Count > 0)
                    {
                        msg = LienSGBDM.SGBDM.SendToReplicateur(new ProgressTraitment(null), instrans);
                        if (msg.AnswerCode != RepAnswerStatus.Succeed)
                        {
                            throw new RepException(msg);
                        }

                        instrans.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Collects column 0 of every row into a list for SuppressionDesNegatif.
        /// </summary>
        static void rbl_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            List<string> listpl = new List<string>();

            while (SqlDataResult.DataReader.Read())
            {
                //// Contrôle le cancel
                Reader.CancelCheck();

                listpl.Add(SqlDataResult.DataReader.GetString(0));
            }

            Reader.ContextReturnData = listpl;
        }

        /// <summary>
        /// Maps column 0 to column 1 for every row. Add throws if a key repeats.
        /// </summary>
        static void lecture_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            Dictionary<string, string> returnvalue = new Dictionary<string, string>();
            while (SqlDataResult.DataReader.Read())
            {
                //// Contrôle le cancel
                Reader.CancelCheck();

                returnvalue.Add(SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1));
            }

            Reader.ContextReturnData = returnvalue;
        }

        /// <summary>
        /// Builds the adjustment instructions without sending any. There is one header per store,
        /// one ligmvt per store and critmod, and one detmvt per article.
        /// </summary>
        static void readstock_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            Dictionary<string, InstructionInsert> entmvts = new Dictionary<string,InstructionInsert>();
            Dictionary<string, Instructions> instructions = new Dictionary<string, Instructions>();
            Dictionary<string, List<InstructionInsert>> entmvtsbymag = new Dictionary<string, List<InstructionInsert>>();
            Dictionary<string, InstructionInsert> lignmvts = new Dictionary<string, InstructionInsert>();
            Instructions instrans = new Instructions();
            InstructionInsert insttocontext = null;
            InstructionInsert insttocontextlig = null;
            string no_critmod_save = "";

            IDataReader readerinter = SqlDataResult.DataReader;
            while (readerinter.Read())
            {
                //// Contrôle le cancel
                Reader.CancelCheck();

                string no_article = readerinter.GetString(0);
                int stock = readerinter.GetInt32(1);

                decimal pahc = readerinter.GetDecimal(9);
                decimal pa = readerinter.GetDecimal(10);
                decimal pv = readerinter.GetDecimal(11);
                decimal taxe1 = readerinter.GetDecimal(12);
                // One is added to each rate, so a rate read as 0.2 is written as 1.2, and a
                // missing rate, coalesced to 0, is written as 1.
                taxe1++;
                decimal taxe2 = readerinter.GetDecimal(13);
                taxe2++;

                string no_critmod = readerinter.GetString(14);
                string no_magasin = readerinter.GetString(15);

                // The query keeps only negative stock, so qte is the shortfall as a positive
                // count. For example, stock -4 gives qte 4. Other rows give 0 and are skipped.
                int qte = 0;
                if (stock < 0)
                {
                    qte -= stock;
                }
                
                if (qte > 0)
                {
                    // There is one inventory header per store, in the default collection, at maj
                    // -1. Headers after the first are chained to it by AutoMulti.
                    if (!entmvts.ContainsKey(no_magasin))
                    {
                        string lib = LoadPack.Translate("Ajustement de stocks négatifs");

                        InstructionInsert instentmvt = new InstructionInsert("entmvt",
                            new Field[] {
                            new Field("no_collection", Parametre.CurrentUser.Params.Comportement.CollectionDefaut),
                            new Field("no_magasin", no_magasin),
                            new Field("libelle", lib),
                            new Field("date_ent", DateTime.Now),
                            new Field("coef_pa", 1),
                            new Field("flag_type", (int)TypeMvt.Inventaire),
                            new Field("maj", -1) },
                            new AutoCalCul[] {
                            new AutoCode("code_ent", "no_collection"),
                            new AutoMulti("entmulti") });

                        if (insttocontext == null)
                        {
                            insttocontext = instentmvt;
                        }
                        else
                        {
                            insttocontext.AutoCalCuls[1].Liens.Add(instentmvt.AutoCalCuls[1].IdAuto);
                        }

                        entmvts.Add(no_magasin, instentmvt);
                    }

                    // The key joins the store and the critmod, so a store gets one line per
                    // critmod.
                    string colle = no_magasin + "-" + no_critmod;

                    if (!lignmvts.ContainsKey(colle))
                    {
                        // The rows come sorted by critmod, so resetting here chains the lines of
                        // one critmod across stores into one AutoMulti group.
                        if (no_critmod_save != no_critmod)
                        {
                            insttocontextlig = null;
                        }
                        no_critmod_save = no_critmod;

                        // Created without no_entmvt. SuppressionDesNegatif adds it once the
                        // store's header id is known.
                        InstructionInsert instligmvt = new InstructionInsert("ligmvt",
                            new Field[] {
                            new Field("no_critmod", no_critmod) },
                            new AutoCalCul[] {
                            new AutoCode("code_ligne", "no_entmvt"),
                            new AutoMulti("ligmulti") });

                        if (insttocontextlig == null)
                        {
                            insttocontextlig = instligmvt;
                        }
                        else
                        {
                            insttocontextlig.AutoCalCuls[1].Liens.Add(instligmvt.AutoCalCuls[1].IdAuto);
                        }

                        lignmvts.Add(colle, instligmvt);

                        // Groups the lines by critmod, so the caller can send each chained group
                        // as one unit.
                        if (!instructions.ContainsKey(no_critmod))
                        {
                            instructions.Add(no_critmod, new Instructions());
                        }

                        instructions[no_critmod].Add(instligmvt);

                        // Lists each store's lines, so the caller can give them that store's new
                        // header id.
                        if (!entmvtsbymag.ContainsKey(no_magasin))
                        {
                            entmvtsbymag.Add(no_magasin, new List<InstructionInsert>());
                        }

                        entmvtsbymag[no_magasin].Add(instligmvt);
                    }

                    // The detail brings the shortfall in at the article's current prices, with the
                    // adjusted tax rates and zero second-currency prices.
                    InstructionInsert instdetmvt = new InstructionInsert("detmvt",
                                new Field[] {
                                new Field("no_article", no_article),
                                new Field("qt_liv", qte),
                                new Field("pa_hc", pahc),
                                new Field("pa", pa),
                                new Field("pv", pv),
                                new Field("taxe1", taxe1),
                                new Field("taxe2", taxe2),
                                new Field("pa_hc2", 0),
                                new Field("pa2", 0),
                                new Field("pv2", 0) });

                    lignmvts[colle].Instructions.Add(instdetmvt);
                }
            }

            // The fourth object is an empty Instructions list that the caller fills with the
            // headers.
            Reader.ContextReturnData = new object[] { entmvts, instructions, entmvtsbymag, instrans };
        }
        #endregion
    }
}
