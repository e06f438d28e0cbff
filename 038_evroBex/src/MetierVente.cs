/*
 * Models one point-of-sale sales document as a tree of table rows: the entvte header, its ligvte
 * lines, each line's detvte item rows and modreg payments, and per-currency gestioncaisse cash
 * rows, all declared by the nested Ref_* classes in their construction events. Static factories
 * load a document by its id or by a line id, or find today's document for the current till and
 * store and create one when none exists. Each instance caches active stores and currencies, and
 * hooks load and save events so that _DicGestionCaisse always mirrors the gestioncaisse rows keyed
 * by currency. CalCulFondDeCaisse carries the opening cash over from the previous day, DetVte
 * derives prices, discounts and taxes from one item row, and the nested message classes format
 * cash and bank changes for the log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using logger;

using Filters;

using RepMetier.MsgLog;


using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl.TypeParametre;

using RepMetier;

using RepCommon;

using static RepGestionBase.Utilitaire.MessageLog.MsgDebit;

using RepGestionBase;
using RepGestionBase.Replication;

using RepGestionSQL;

using torbeZo;
using norteRo;
using norteRo.Metier;
using norteRo.Metier.BaseSetup;
using norteRo.QueVeuxTu;

using IOLicence;
using LoadResources;

namespace evroBex
{
    #region Metier
    /// <summary>
    /// Metier Ventes
    /// </summary>
    public class MetierVente
        :CMetier
    {
        /// <summary>
        /// Only the first two characters of the translated text are kept. String.Substring throws
        /// ArgumentOutOfRangeException if a translation is shorter than two characters, and because
        /// the field is static that exception surfaces when the type is first used.
        /// </summary>
        static public readonly string Abandon = LoadPack.Translate("AB Abandon de la saisie en cours").Substring(0, 2);
        #region Fonctions static
        /// <summary>
        /// Cache entry built from one row of the monnaies table. It is read by GetGestionCaisses
        /// for display names and by the save handler for the currency symbol.
        /// </summary>
        public class InfoMonnaies
            : MetierData
        {
            public string Nom = "";
            public long No_Monnaies;
            public string Symbole = "";
            public InfoMonnaies(string Nom, long No_Monnaies, string Symbole)
            {
                this.Nom = Nom;
                this.No_Monnaies = No_Monnaies;
                this.Symbole = Symbole;
            }
        }
        /// <summary>
        /// Active currencies keyed by no_monnaies, filled once by the constructor. The save handler
        /// looks up each gestioncaisse row's currency here, so a row whose currency is not in this
        /// dictionary makes that lookup throw KeyNotFoundException.
        /// </summary>
        Dictionary<long, InfoMonnaies> _DicMonnaies = new Dictionary<long, InfoMonnaies>();
        static private Dictionary<long, InfoMonnaies> GetNomMonnaies(ContexteMetier ContexteMetier)
        {
            // The callback below runs once per row. Dictionary.Add throws on a repeated key, so
            // the query must return each no_monnaies only once.
            Dictionary<long, InfoMonnaies> dicmonnaies = new Dictionary<long, InfoMonnaies>();

            // Rows with a non-zero quarantaine are excluded, so currencies in quarantine get no
            // cash row from GetGestionCaisses.
            ContexteMetier.SQLDirectReader("SELECT nom, no_monnaies, symbole FROM monnaies WHERE quarantaine = 0",
            delegate(SQLReaderResult data)
            {
                // The column order matches the SELECT list: 0 is the name, 1 is the id and 2 is
                // the symbol. GetString throws on a NULL name or symbol.
                InfoMonnaies item = new InfoMonnaies(data.DataReader.GetString(0), data.DataReader.GetInt64(1), data.DataReader.GetString(2));
                dicmonnaies.Add(item.No_Monnaies, item);
            });

            return dicmonnaies;
        }
        /// <summary>
        /// Charge les magasins actifs
        /// </summary>
        /// <param name="Contexte"></param>
        /// <returns></returns>
        static private Dictionary<long, InfoMagasin> GetNomMagasin(ContexteMetier Contexte)
        {
            // Only stores whose quarantaine is 0 are loaded. GetNoMonnaies and GetCodeMagasin
            // return null for a document whose store is missing from this dictionary.
            Dictionary<long, InfoMagasin> dicnommagasins = new Dictionary<long, InfoMagasin>();

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT m.code_magasin, m.nom, m.ville, m.t_nomsociete, m.no_magasin, m.no_monnaies, m.t_symbole, m.code_depot ");
            sb.Append("FROM magasin AS m ");
            sb.Append("WHERE m.quarantaine = 0");

            Contexte.SQLDirectReader(sb.ToString(), delegate(SQLReaderResult SqlDataResult)
            {
                // The first four columns (code_magasin, nom, ville, t_nomsociete) are copied as
                // raw objects into Nom. A NULL column becomes DBNull.Value in the array rather
                // than null.
                object[] nom = new object[4];
                for (int i = 0; i < 4; i++)
                    nom[i] = SqlDataResult.DataReader.GetValue(i);

                InfoMagasin infomagasin = new InfoMagasin();
                infomagasin.Nom = nom;
                infomagasin.No_Magasin = SqlDataResult.DataReader.GetInt64(4);
                // code_magasin in column 0 is read as a 32-bit integer, while no_magasin in column
                // 4 is read as a 64-bit one.
                infomagasin.Code_Magasin = SqlDataResult.DataReader.GetInt32(0);
                infomagasin.No_Monnaies = SqlDataResult.DataReader.GetInt64(5);
                infomagasin.Symbole = SqlDataResult.DataReader.GetString(6);
                // code_depot may be NULL. No_MagasinDepot then stays null, and InfoMagasin.IsDepot
                // returns false for that store.
                if (!SqlDataResult.DataReader.IsDBNull(7))
                    infomagasin.No_MagasinDepot = SqlDataResult.DataReader.GetInt64(7);

                // The dictionary is keyed by no_magasin. A repeated id would throw, just as it
                // does for currencies.
                dicnommagasins.Add(SqlDataResult.DataReader.GetInt64(4), infomagasin);
            });

            return dicnommagasins;
        }

        /// <summary>
        /// charge un document vente
        /// </summary>
        /// <param name="No_EntVte"></param>
        /// <returns></returns>
        static public MetierVente LoadEntVte(ContexteMetier ContexteMetier, string No_EntVte)
        {
            // TryParse leaves 0 when the text is not a number, so bad input runs the query with
            // no_entvte = 0 instead of throwing. Only the parsed long is written into the WHERE
            // text.
            long no_entvte;
            long.TryParse(No_EntVte, out no_entvte);

            // Each call builds a new instance, so the store and currency caches are queried again.
            MetierVente metiervente = new MetierVente(ContexteMetier);
            metiervente.Load(ContexteMetier,
                new ChampWhere("entvte", string.Format("entvte.no_entvte = {0}", no_entvte), "", ""));

            return metiervente;
        }
        /// <summary>
        /// Cré un metier vente pour Parent et Sous Parent
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        static public MetierVente CreateVente(ContexteMetier ContexteMetier)
        {
            // The three setters only write while IsCreation() is true, which holds for a freshly
            // built instance. The date keeps only its day part, and RepNoMagasin must convert to a
            // long.
            MetierVente metiervente = new MetierVente(ContexteMetier);
            metiervente.SetEntVteDateVte(DateTime.Now);
            metiervente.SetEntVteNoMagasin(Convert.ToInt64(ContexteMetier.RepNoMagasin));
            metiervente.SetEntVteCaisse(ContexteMetier.RepCaisse);

            return metiervente;
        }
        /// <summary>
        /// instancit un document pour une création rapide a partir du contexte métier
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        static public MetierVente AutoCreateVente(ContexteMetier ContexteMetier)
        {
            // A store is taken from the data only when the user filter leaves exactly one.
            // Example: the filter leaves stores 3 and 7, count is 2, no_magasin stays 0, and the
            // context store RepNoMagasin is used instead.
            string SQL = "SELECT COALESCE(MIN(no_magasin), '0'), count(*) FROM magasin";

            long no_magasin = 0;

            // The filter component derives a WHERE clause from the query. An empty SQLFilter means
            // no restriction and nothing is appended.
            UserFilterComponent ufc = ContexteMetier.CreateFilter();
            ufc.FilterQuery(SQL);

            string SQLWhere = ufc.SQLFilter;

            if (SQLWhere != "")
                SQL += " WHERE " + SQLWhere;

            ContexteMetier.SQLDirectReader(SQL, delegate(SQLReaderResult data)
            {
                // With no visible store, MIN is NULL and COALESCE returns '0'. The count is then
                // 0, so this branch is skipped anyway.
                if (data.DataReader.GetInt32(1) == 1)
                    no_magasin = data.DataReader.GetInt64(0);
            });
            // Zero means no single store was found, so the store from the context takes its place.
            if (no_magasin == 0)
                no_magasin = Convert.ToInt64(ContexteMetier.RepNoMagasin);

            long no_entvte = 0;
            DateTime dt = DateTime.Now;
            // Looks for a document with today's date on the same till and store. If several rows
            // match, each callback overwrites no_entvte, so the last row read is kept.
            ContexteMetier.SQLDirectReader(
                    string.Format("SELECT e.no_entvte FROM entvte AS e LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) WHERE e.date_vte = '{0}' AND e.caisse ='{1}' AND e.no_magasin = '{2}'",
                        StringSQL.FormatSQLDate(dt), ContexteMetier.RepCaisse, no_magasin),
                    delegate(SQLReaderResult data)
                    {
                        no_entvte = data.DataReader.GetInt64(0);

                    }
                );

            MetierVente metiervente = null;
            // An existing document is reloaded in full through LoadEntVte. Otherwise a new one is
            // built.
            if (no_entvte != 0)
            {
                metiervente = LoadEntVte(ContexteMetier, no_entvte.ToString());
            }
            else
            {
                metiervente = CreateVente(ContexteMetier);
                // The setters run again with the store resolved above and the same timestamp dt
                // that the lookup used. This replaces the context store that CreateVente wrote.
                metiervente.SetEntVteDateVte(dt);
                metiervente.SetEntVteNoMagasin(no_magasin);
                metiervente.SetEntVteCaisse(ContexteMetier.RepCaisse);
            }

            return metiervente;
        }

        #endregion

        #region Accecseurs sur TClassTable objets métier
        /// <summary>
        /// Renvoi la Date de la vente
        /// </summary>
        /// <returns></returns>
        public DateTime GetEntVteDateVte()
        {
            // An unboxing cast: the field must hold a DateTime. A null field throws
            // NullReferenceException, and any other type throws InvalidCastException.
            return (DateTime)_EntVte["date_vte"];
        }
        /// <summary>
        /// Renvoi le code magasin pour la vente
        /// </summary>
        /// <returns></returns>
        public long GetEntVteNoMagasin()
        {
            // no_magasin must hold a long. A field of another numeric type fails the unboxing
            // cast.
            return (long)_EntVte["no_magasin"];
        }
        /// <summary>
        /// Renvoi la caisse pour la vente
        /// </summary>
        /// <returns></returns>
        public int GetEntVteCaisse()
        {
            // caisse must hold an int for this cast to succeed.
            return (int)_EntVte["caisse"];
        }
        /// <summary>
        /// Renvoi le libelle pour la vente
        /// </summary>
        /// <returns></returns>
        public string GetEntVteLibelle()
        {
            return (string)_EntVte["libelle"];
        }
        /// <summary>
        /// Renvoi le fond de caisse final pour la vente
        /// </summary>
        /// <returns></returns>
        public decimal GetEntVteFondCaisse()
        {
            // The fund belongs to the cash row of the store's currency. It reads 0 until
            // AddGestionCaisse or the load handler has registered a row for that currency.
            long? No_Monnaies = GetNoMonnaies();
            if (_DicGestionCaisse.ContainsKey(No_Monnaies))
                return (decimal)_DicGestionCaisse[No_Monnaies]["fondcaisse"];

            return 0;
        }
        /// <summary>
        /// Renvoi la remise a la vente pour la vente
        /// </summary>
        /// <returns></returns>
        public decimal GetEntVteRemiseEspece()
        {
            // Same lookup as GetEntVteFondCaisse, but it reads the remiseespece column of the
            // currency's cash row.
            long? No_Monnaies = GetNoMonnaies();
            if (_DicGestionCaisse.ContainsKey(No_Monnaies))
                return (decimal)_DicGestionCaisse[No_Monnaies]["remiseespece"];

            return 0;
        }
        /// <summary>
        /// Modifie la date de la vente
        /// </summary>
        /// <param name="DateVte"></param>
        public void SetEntVteDateVte(DateTime DateVte)
        {
            // Once a document is loaded these setters do nothing, so only a new document takes a
            // date, store or till. The time is dropped: a sale started at 14:32 on a given day
            // stores midnight of that day.
            if (IsCreation())
                _EntVte["date_vte"] = DateVte.Date;
        }
        /// <summary>
        /// Modifie le magasin de la vente
        /// </summary>
        /// <param name="No_Magasin"></param>
        public void SetEntVteNoMagasin(long No_Magasin)
        {
            // Changing the store also changes which currency GetNoMonnaies returns, and so which
            // cash row the fund accessors use.
            if (IsCreation())
                _EntVte["no_magasin"] = No_Magasin;
        }
        /// <summary>
        /// Modifie la caisse de la vente
        /// </summary>
        /// <param name="Caisse"></param>
        public void SetEntVteCaisse(int Caisse)
        {
            // Like the other header setters, this write is ignored on a loaded document.
            if (IsCreation())
                _EntVte["caisse"] = Caisse;
        }
        /// <summary>
        /// Modifie le libelle de la vente
        /// </summary>
        /// <param name="Libelle"></param>
        public void SetEntVteLibelle(string Libelle)
        {
            // The text is trimmed and lower-cased, so " Soldes " is stored as "soldes". A null
            // argument throws NullReferenceException on Trim.
            _EntVte["libelle"] = Libelle.Trim().ToLower();
        }
        /// <summary>
        /// Modifie le fond de caisse initial pour la vente
        /// </summary>
        /// <param name="FondCaisse"></param>
        public void SetEntVteFondCaisse(decimal FondCaisse)
        {
            // -1 tells AddGestionCaisse to leave the bank amount alone. The fund is added to the
            // current value, not replaced: a row holding 100 becomes 150 after
            // SetEntVteFondCaisse(50).
            long? No_Monnaies = GetNoMonnaies();
            AddGestionCaisse(No_Monnaies, FondCaisse, -1);
        }
        /// <summary>
        /// Modifie la remise a la vente pour la vente
        /// </summary>
        /// <param name="RemiseEspece"></param>
        public void SetEntVteRemiseEspece(decimal RemiseEspece)
        {
            // Mirror of SetEntVteFondCaisse: -1 leaves the fund untouched, and the amount is added
            // to the existing remiseespece.
            long? No_Monnaies = GetNoMonnaies();
            AddGestionCaisse(No_Monnaies, -1, RemiseEspece);
        }
        /// <summary>
        /// Vrai si le document est cloturer (tmp aggrégat)
        /// </summary>
        public bool IsCloture
        {
            get
            {
                // A document still being created always reports not closed. A loaded one reads its
                // cloture column, which must hold a bool.
                if (IsCreation()) return false;
                return (bool)_EntVte["cloture"];
            }
        }
        public bool IsFinDeJournee
        {
            get
            {
                if (IsCreation()) return false;
                return (bool)_EntVte["cloture"];
            }
        }

        /// <summary>
        /// Cré une ligne de gestion de caisse
        /// </summary>
        /// <param name="No_Monnaies"></param>
        /// <param name="FondCaisse"></param>
        /// <param name="RemiseEspece"></param>
        /// <returns></returns>
        public MagicNumber AddGestionCaisse(long? No_Monnaies, decimal FondCaisse = -1, decimal RemiseEspece = -1)
        {
            // A null currency returns null with no row created. Any negative amount, including the
            // default -1, means "leave unchanged", so negative values cannot be recorded here. An
            // existing row gets each amount added to it. A missing row is created, registered in
            // _DicGestionCaisse and then given the amounts. Either way the row's MagicNumber is
            // returned.
            if (No_Monnaies == null)
                return null;

            TClassTables gestioncaisse = _EntVte.GetTables("gestioncaisse");

            // Because new rows are registered below, and loaded rows by the EvApresLoad handler,
            // each currency keeps a single row and later calls land in this branch.
            if (_DicGestionCaisse.ContainsKey(No_Monnaies))
            {
                // Example: a fund of 120 with FondCaisse 30 becomes 150, while FondCaisse -1
                // leaves it at 120. The decimal casts assume the field already holds a decimal,
                // which Ref_GestionCaisse ensures by supplying 0m through SetLecture.
                if(FondCaisse >= 0)
                    _DicGestionCaisse[No_Monnaies]["fondcaisse"] = (decimal)_DicGestionCaisse[No_Monnaies]["fondcaisse"] + FondCaisse;
                if (RemiseEspece >= 0)
                    _DicGestionCaisse[No_Monnaies]["remiseespece"] = (decimal)_DicGestionCaisse[No_Monnaies]["remiseespece"] + RemiseEspece;
                return _DicGestionCaisse[No_Monnaies].MagicNumber;
            }
            else
            {
                // The new child row is added to the gestioncaisse collection of the header and
                // stamped with its currency id before being registered.
                TClassTable gestionCaisse =  gestioncaisse.AddNewClassTable();
                gestionCaisse["no_monnaies"] = (long)No_Monnaies;
                _DicGestionCaisse.Add(No_Monnaies, gestionCaisse);

                if (FondCaisse >= 0)
                    _DicGestionCaisse[No_Monnaies]["fondcaisse"] = FondCaisse;
                if (RemiseEspece >= 0)
                    _DicGestionCaisse[No_Monnaies]["remiseespece"] = RemiseEspece;

                return gestionCaisse.MagicNumber;
            }
        }
        /// <summary>
        /// Display wrapper over one gestioncaisse row with the currency's name and symbol. Setters
        /// write straight into the underlying row, so the changes are saved with the document.
        /// </summary>
        public class GestionCaisse
            : MetierData
        {
            TClassTable _GestionCaisse;
            string _Monnaies;
            string _Symbole;

            public decimal FondCaisse
            {
                // The cast requires fondcaisse to hold a decimal, which Ref_GestionCaisse supplies
                // as 0m on new rows.
                get { return (decimal)_GestionCaisse["fondcaisse"]; }
                set { _GestionCaisse["fondcaisse"] = value; }
            }

            public object[] GetFondCaisse()
            {
                // Returns the amount and the symbol as a pair so the caller can format them
                // together.
                return new object[] { (decimal)_GestionCaisse["fondcaisse"], _Symbole };
            }
            public decimal RemiseBanque
            {
                get { return (decimal)_GestionCaisse["remisebanque"]; }
                set { _GestionCaisse["remisebanque"] = value; }
            }
            public string Monnaies { get { return _Monnaies; } }
            /// <summary>
            /// The MagicNumber of the wrapped row matches the value returned by AddGestionCaisse
            /// for the same currency.
            /// </summary>
            public MagicNumber MagicNumber { get { return _GestionCaisse.MagicNumber; } }
            public GestionCaisse(TClassTable gestioncaisse, string Monnaies, string Symbole)
            {
                _GestionCaisse = gestioncaisse;
                _Monnaies = Monnaies;
                _Symbole = Symbole;
            }

        };
        /// <summary>
        /// Renvoi touts les gestions caisses pour la vente
        /// </summary>
        /// <returns></returns>
        public List<GestionCaisse> GetGestionCaisses()
        {
            // Yields one wrapper per active currency, in the dictionary's enumeration order.
            // AddGestionCaisse with default arguments creates a missing row without touching
            // existing amounts, so after this call every active currency has a row. A new row
            // still at zero for both amounts is dropped again by the save handler.
            List<GestionCaisse> list = new List<GestionCaisse>();

            foreach (InfoMonnaies itemMonnaie in _DicMonnaies.Values)
            {
                AddGestionCaisse(itemMonnaie.No_Monnaies);
                // The indexer cannot miss here because the call above has just ensured a row for
                // this currency.
                list.Add(new GestionCaisse(_DicGestionCaisse[itemMonnaie.No_Monnaies], itemMonnaie.Nom, itemMonnaie.Symbole));
            }

            return list;
        }

        //calcul du fond de caisse sur la base de la dernière vente journalière et des règlements de celle-ci
        /// <summary>
        /// Calcul en fonction de la précédente journee.
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        public List<GestionCaisse> CalCulFondDeCaisse(ContexteMetier ContexteMetier)
        {
            //si la vente n'est pas en création ou si la gestion fond de caisse n'est pas activé, le fond de caisse n'est pas re calculer
            if (!IsCreation() || (!ContexteMetier.UserParam.LocalComportement.OptionVente.GestionFondCaisse && !ContexteMetier.UserParam.LocalComportement.OptionVente.IdentFondCaisse))
                return GetGestionCaisses();

            // Finds the documents of the same store and till on the latest date before this sale.
            // If several rows match, the last one read sets no_entvte. If none exists, no_entvte
            // stays 0 and the payment queries below filter on that value.
            string SQL = string.Format(@"SELECT e.no_entvte, m.no_monnaies 
                                            FROM entvte AS e 
                                            LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) 
                                            WHERE e.no_magasin = '{0}' AND e.caisse = '{1}' AND e.date_vte IN 
                                                (
                                                    SELECT MAX(ee.date_vte) 
                                                    FROM entvte AS ee WHERE ee.no_magasin = '{0}' AND ee.caisse = '{1}' AND ee.date_vte < '{2}'
                                                )",
                                          GetEntVteNoMagasin(), GetEntVteCaisse(), StringSQL.FormatSQLDate(GetEntVteDateVte()));
            long no_monnaies = 0;
            long no_entvte = 0;

            // The callback overwrites both variables for each row, so only the final row's values
            // remain.
            ContexteMetier.SQLDirectReader(SQL, delegate(SQLReaderResult data)
            {
                no_monnaies = data.DataReader.GetInt64(1);
                no_entvte = data.DataReader.GetInt64(0);
            });

            // Builds three payment totals for the previous document, joined with UNION. The first
            // sums local cash (type bits of r.flag equal to EspeceLocale) under the store's
            // currency. The second sums foreign cash received or returned under the store's second
            // currency, or 0 when it has none. The third sums payments that carry their own
            // currency under that currency.
            StringBuilder sb = new StringBuilder();
            // r.flag & K_RG_ANY_TYPE keeps only the type bits of the payment's flag before
            // comparing them to the local-cash type.
            sb.AppendFormat(
                        string.Format(@"SELECT SUM(mr.rg), m.no_monnaies 
                                            FROM modreg AS mr 
                                            LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) 
                                            LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) 
                                            LEFT JOIN entvte AS e ON(l.no_entvte = e.no_entvte) 
                                            LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) 
                                            WHERE e.no_entvte = '{0}' AND r.flag & {2} = '{1}' 
                                            GROUP BY m.no_monnaies",
                                            no_entvte, (int)ComportementReglement.EspeceLocale, (int)CSTComportementReglement.K_RG_ANY_TYPE));
           sb.Append(" UNION ");
           // This branch requires the EspeceDevise bit, plus a type equal to RetourDevise or
           // RecuDevise. It groups by COALESCE(m.no_double_monnaie,0), so stores without a second
           // currency report under id 0.
           sb.AppendFormat(
                        string.Format(@"SELECT SUM(mr.valeurdevise), COALESCE(m.no_double_monnaie,0) 
                                            FROM modreg AS mr LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) 
                                            LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) 
                                            LEFT JOIN entvte AS e ON(l.no_entvte = e.no_entvte) 
                                            LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) 
                                            WHERE e.no_entvte = '{0}' AND r.flag & {1} <> 0 AND (r.flag & {4} = '{2}' OR r.flag & {4} = '{3}') 
                                            GROUP BY COALESCE(m.no_double_monnaie,0)",
                                            no_entvte, (int)ComportementReglement.EspeceDevise, (int)ComportementReglement.RetourDevise, (int)ComportementReglement.RecuDevise, (int)CSTComportementReglement.K_RG_ANY_TYPE));
            sb.Append(" UNION ");
            // This branch reads ligvte.no_entvte directly and keeps only payments whose reglement
            // names a currency.
            sb.AppendFormat(
                        string.Format(@"SELECT SUM(mr.valeurdevise), r.no_monnaies 
                                            FROM modreg AS mr 
                                            LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) 
                                            LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) 
                                            WHERE l.no_entvte = '{0}' AND r.no_monnaies IS NOT NULL 
                                            GROUP BY r.no_monnaies",
                                            no_entvte));

            // Totals per currency, accumulated across the three branches. Example: the first
            // branch gives 250.00 for currency 1 and the third gives 40.00 for currency 1, so
            // currency 1 ends at 290.00.
            Dictionary<long, decimal> listereglement = new Dictionary<long, decimal>();

            ContexteMetier.SQLDirectReader(sb.ToString(), delegate(SQLReaderResult data)
            {
                long No_Monnaies = data.DataReader.GetInt64(1);
                if (listereglement.ContainsKey(No_Monnaies))
                    listereglement[No_Monnaies] += data.DataReader.GetDecimal(0);
                else
                    listereglement.Add(No_Monnaies, data.DataReader.GetDecimal(0));

                // A call without amounts only ensures that a cash row exists for each currency
                // that appears in the payments.
                AddGestionCaisse(No_Monnaies);
            });

            // Reads the previous day's fund and bank deposit per currency. COALESCE turns missing
            // amounts into 0. Only currencies returned here receive a computed fund below.
            SQL = string.Format(@"SELECT COALESCE(g.fondcaisse, 0), COALESCE(g.remiseespece, 0), m.no_monnaies 
                                            FROM monnaies As m
                                            FULL JOIN gestioncaisse AS g ON(m.no_monnaies = g.no_monnaies) 
                                            LEFT JOIN entvte AS e ON(e.no_entvte = g.no_entvte)
                                            WHERE e.no_magasin = '{0}' AND e.caisse = '{1}' AND e.date_vte IN 
                                            (
                                                SELECT MAX(ee.date_vte) 
                                                FROM entvte AS ee WHERE ee.no_magasin = '{0}' AND ee.caisse = '{1}' AND ee.date_vte < '{2}'
                                            )",
                                          GetEntVteNoMagasin(), GetEntVteCaisse(), StringSQL.FormatSQLDate(GetEntVteDateVte()));

            ContexteMetier.SQLDirectReader(SQL, delegate(SQLReaderResult data)
            {
                long No_Monnaies = data.DataReader.GetInt64(2);

                // Payments are counted only for currencies that also appear in this query. A
                // currency with payments but no cash row on the previous day gets no carried
                // amount.
                decimal fondCaisseMoinsRemise = 0;
                if (listereglement.ContainsKey(No_Monnaies))
                    fondCaisseMoinsRemise = listereglement[No_Monnaies];

                // With GestionFondCaisse, the new fund is payments plus previous fund minus
                // previous deposit: 290 + 100 - 300 = 90. With only IdentFondCaisse, the previous
                // fund is copied and payments are ignored. The early return above ensures that at
                // least one option is set.
                if (ContexteMetier.UserParam.LocalComportement.OptionVente.GestionFondCaisse == true)
                        fondCaisseMoinsRemise += data.DataReader.GetDecimal(0) - data.DataReader.GetDecimal(1);
                else if (ContexteMetier.UserParam.LocalComportement.OptionVente.IdentFondCaisse == true)
                    fondCaisseMoinsRemise = data.DataReader.GetDecimal(0);

                // AddGestionCaisse adds this amount to the row's current fund. A negative result
                // such as 100 + 50 - 200 = -50 is ignored, leaving the row as it was.
                AddGestionCaisse(No_Monnaies, fondCaisseMoinsRemise);
            });

            // Returns a wrapper for every active currency, including rows still at zero.
            return GetGestionCaisses();
        }
        #endregion
        #region Gestion Carte
        /// <summary>
        /// The card starts active. SetActivationCarte acts only on a change of this flag.
        /// </summary>
        bool _CarteActive = true;
        /// <summary>
        /// Gift and points state for the current line. CompteurAZero clears all of it together with
        /// the line's counters.
        /// </summary>
        public Dictionary<string, TInfoCadeaux> ListCadeaux = new Dictionary<string, TInfoCadeaux>();
        public int FPoint;
        public bool Cadeaux;
        public class TInfoCadeaux
        {
            public string No_Article = "";
            public int Qte;
            public int Point;
            public decimal Montant;
        }
        public void SetActivationCarte(bool Check)
        {
            // Only a change of state counts, and the new state is kept. Going from active to
            // inactive cancels the card bonus. Going from inactive to active does nothing more.
            if (_CarteActive != Check)
            {
                _CarteActive = Check;
                if (_CarteActive) return;
                AnnuleBonnusCarte();
            }
        }
        public void AnnuleBonnusCarte()
        {
            // Only a line still being created has its bonus cancelled. On a loaded line the
            // counters and the card payment are kept.
            if (!ReturnCalCulBonus())
                return;

            // The counters are zeroed on the line and the in-memory gift state is cleared before
            // the card-cancellation payment is looked up and removed.
            CompteurAZero();
            // RechercherRemise returns null when no payment of this type is found; there is then
            // nothing to remove.
            TClassTable remise = RechercherRemise(ComportementReglement.AnnulationCarteFidel);
            if (remise != null)
                SuppressionReglement(remise.MagicNumber);
        }
        public void CompteurAZero()
        {
            // Each write goes to _LigVte, so the current line must have been set first.
            _LigVte["n_article"] = 0;
            _LigVte["n_passage"] = 0;
            _LigVte["n_point"] = 0;
            _LigVte["montantcadeaux"] = 0;
            _LigVte["vente"] = 0;
            FPoint = 0;
            Cadeaux = false;
            ListCadeaux.Clear();
        }
        public bool ReturnCalCulBonus()
        {
            // Reports whether the current line is new, and so whether card bonuses may still be
            // recalculated.
            return _LigVte.IsCreation;
        }
        public void ChangeFamilleClient(ContexteMetier ContexteMetier, string No_FamilleClient)
        {
        }
        public void ChangeClient(ContexteMetier ContexteMetier, string No_Membre)
        {
        }
        public void ChangeCarte(ContexteMetier ContexteMetier, string No_Carte)
        {
        }
        #endregion
        /// <summary>
        /// Cré un métier vente. Charge les magasins / monnaies / moyen de paiement
        /// </summary>
        /// <param name="ContexteMetier"></param>
        private MetierVente(ContexteMetier ContexteMetier)
        {
            // Every instance queries stores and currencies from the database. These caches are not
            // refreshed afterwards, so a store or currency added later is seen only by new
            // instances.
            _DicMagasin = GetNomMagasin(ContexteMetier);
            _DicMonnaies = GetNomMonnaies(ContexteMetier);
            // DetVte reads these parameters for decimal size, display flags, sale-period dates and
            // rounding.
            _ParamsValues = ContexteMetier.UserParam;

            //Modif pour les WEBSERVICES
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.WEB;

            // After a load, each gestioncaisse row is registered under its currency.
            // AddGestionCaisse then updates it instead of adding a second row. If two loaded rows
            // share a currency, the first one registered is kept.
            EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
            {
                foreach (TClassTable item in (TClassTable)_EntVte.GetTables("gestioncaisse"))
                {
                    long key = (long)item["no_monnaies"];
                    if (!_DicGestionCaisse.ContainsKey(key))
                        _DicGestionCaisse.Add(key, item);
                }
            };

            // Before saving, a new cash row whose fund and deposit are both zero is deleted and
            // skipped, so placeholder rows from GetGestionCaisses or CalCulFondDeCaisse are not
            // written. Every other row, new or loaded, produces one fund message.
            EvAvantSauvegarde += delegate(object sender, ContexteMetierEventArgs e)
            {
                foreach (TClassTable gestioncaisse in (TClassTable)_EntVte.GetTables("gestioncaisse"))
                {
                    if (gestioncaisse.IsCreation)
                        if ((decimal)gestioncaisse["fondcaisse"] == 0 && (decimal)gestioncaisse["remiseespece"] == 0)
                        {
                            gestioncaisse.Delete();
                            continue;
                        }

                    // The (int) cast needs GetCodeMagasin to return a value, so the document's
                    // store must be in _DicMagasin. The symbol lookup needs the row's currency to
                    // be in _DicMonnaies.
                    UMsgLogFondCaisse MsgLogFondCaisse = new UMsgLogFondCaisse(GetEntVteDateVte(), (int)GetCodeMagasin(), GetEntVteCaisse(), true,
                    (decimal)gestioncaisse["fondcaisse"], (decimal)gestioncaisse.GetOldValue("fondcaisse"), _DicMonnaies[(long)gestioncaisse["no_monnaies"]].Symbole);

                    Logs.Info(MsgLogFondCaisse.ToString());

                    // Messages accumulate over each save of this instance and are returned by
                    // GetLogFondCaisse. The list is not cleared here.
                    _ListLogFondCaisse.Add(MsgLogFondCaisse);
                }
            };

            EvApresSauvegarde += delegate(object sender, ContexteMetierNoReturnsEventArgs e)
            {
            };
        }
        #region heritage CMetier
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Stores the root entvte row in _EntVte, which every header accessor reads. The
            // construction event of Ref_EntVte attaches the ligvte and gestioncaisse collections
            // under it.
            _EntVte = new TClassTable(Parent, new Ref_EntVte(), ContexteCMetier);

            return new TClassTable[] { _EntVte };
        }
        #endregion
        #region MetierData
        public long? GetNoMonnaies()
        {
            // Returns null when the header has no store id, or when the store is not among the
            // active stores loaded by the constructor.
            if (_EntVte["no_magasin"] != null && _DicMagasin.ContainsKey(GetEntVteNoMagasin()))
                return _DicMagasin[GetEntVteNoMagasin()].No_Monnaies;
            return null;
        }
        public int? GetCodeMagasin()
        {
            // Same checks as GetNoMonnaies, but returns the store's short code.
            if (_EntVte["no_magasin"] != null && _DicMagasin.ContainsKey(GetEntVteNoMagasin()))
                return _DicMagasin[GetEntVteNoMagasin()].Code_Magasin;
            return null;
        }
        /// <summary>
        /// Renvoi le libelle ligvte
        /// </summary>
        /// <returns>retourne le libelle</returns>
        public string GetLigVteLibelle()
        {
            // Reads the libelle of the current line, which Ref_LigVte initialises to an empty
            // string.
            return (string)_LigVte["libelle"];
        }
        /// <summary>
        /// Fonction qui renvoi les infos relative au calssier avant scan vendeur
        /// </summary>
        /// <returns>renvoi dans l'ordre code vendeur, nom, prenom</returns>
        public string[] GetCaissierInfoVendeur()
        {
            // caissier is a single read-only vendeur table under the line. Ref_Vendeur narrows it
            // to code_vendeur, nom, prenom and no_vendeur, so these are the only columns
            // available. The result is always code, last name, first name in that order.
            TClassTable vendeur = _LigVte.GetTable("caissier");
            return new string[] { vendeur["code_vendeur"].ToString(), (string)vendeur["nom"], (string)vendeur["prenom"] };
        }
        public long GetCaissierNoVendeur()
        {
            TClassTable vendeur = _LigVte.GetTable("caissier");
            // no_vendeur must hold a long for the unboxing cast.
            return (long)vendeur["no_vendeur"];
        }
        public Arrondi GetArrondiSolde()
        {
            // The rounding rule is read from the parameters on first use and then kept for the
            // life of the instance.
            if (_ArrondiSolde == null)
                _ArrondiSolde = (Arrondi)_ParamsValues.GetValue("ParamsArrondiSolde");

            return _ArrondiSolde;
        }
        public List<UMsgLogFondCaisse> GetLogFondCaisse()
        {
            // Returns the live list, so the caller sees messages added by later saves.
            return _ListLogFondCaisse;
        }
        /// <summary>
        /// Modifie le libelle de la ligne de vente
        /// </summary>
        /// <param name="Libelle"></param>
        public void SetLigVteLibelle(string Libelle)
        {
            // Same normalisation as the header label: " Retour " becomes "retour".
            _LigVte["libelle"] = Libelle.Trim().ToLower();
        }
        #endregion

        static public MetierVente LoadFromLigVte(ContexteMetier ContexteMetier, string No_LigVte)
        {
            // An unparsable id becomes 0, as in LoadEntVte.
            long no_ligvte;
            long.TryParse(No_LigVte, out no_ligvte);

            MetierVente metiervente = new MetierVente(ContexteMetier);
            // Two filters load the header that owns the line and that single line only, so other
            // lines of the same document are not read.
            metiervente.Load(ContexteMetier,
                new ChampWhere("entvte", string.Format("entvte.no_entvte IN(SELECT no_entvte FROM ligvte WHERE no_ligvte = {0})", no_ligvte), "", ""),
                new ChampWhere("ligvte", string.Format("ligvte.no_ligvte = {0}", no_ligvte), "", "")
                );
            // This is the only assignment of _LigVte in this class. If the id matches no line,
            // FirstOrDefault leaves it null, and the line-based methods then fail on first use.
            metiervente._LigVte = metiervente._EntVte.GetTables("ligvte").A_Afficher.FirstOrDefault();

            return metiervente;
        }
        #region Metier
        public override List<int> ListCheckData()
        {
            // Returns an empty list, so no data check is registered for this document type.
            List<int> list = new List<int>();

            return list;
        }
        public override Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            // Deletion through this class is refused: the method always throws.
            throw new UEG_Exception(0x010000AA);
        }
        #endregion
        #region Class Ref_EntVte

        /// <summary>
        /// Maps the entvte table. The construction event marks quarantaine with TypeRW.None,
        /// attaches the line and cash-row collections, and gives libelle an empty default.
        /// </summary>
        private class Ref_EntVte
            : TRefTable
        {
            public Ref_EntVte()
                : base("entvte")
            {

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                e.Parent.Comportement.Force(TypeRW.None, new string[]{"quarantaine"});

                new TClassTables(e.Parent, new Ref_LigVte());
                new TClassTables(e.Parent, new Ref_GestionCaisse());

                e.Parent.SetLecture("libelle", "");
            };
            }

        }
        #endregion
        #region Ref Gestioncaisse
        /// <summary>
        /// Maps the gestioncaisse table. The 0m defaults give both amounts a decimal value, which
        /// the decimal casts in AddGestionCaisse and in the save handler require.
        /// </summary>
        private class Ref_GestionCaisse
            : TRefTable
        {
            public Ref_GestionCaisse()
                : base("gestioncaisse")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(TypeRW.None, new string[] { "quarantaine" });

                    e.Parent.SetLecture("fondcaisse", 0m);
                    e.Parent.SetLecture("remiseespece", 0m);
                };
            }
        }
        #endregion
        #region Class Ref_LigVte

        /// <summary>
        /// Maps the ligvte table. detvte, modreg, ligvtecdecli and bon are attached as collections
        /// (TClassTables), while caissier and carte are single related rows (TClassTable).
        /// </summary>
        private class Ref_LigVte
            : TRefTable
        {
            public Ref_LigVte()
                : base("ligvte")
            {

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                e.Parent.Comportement.Force(TypeRW.None, new string[]{"quarantaine"});

                new TClassTables(e.Parent, new Ref_DetVte());
                new TClassTables(e.Parent, new Ref_ModReg());
                new TClassTables(e.Parent, new Ref_LigVteCdeCli());
                new TClassTables(e.Parent, new Ref_Bon("bon", TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Vendeur("caissier", TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Carte(TypeRW.Read));

                e.Parent.SetLecture("libelle", "");
            };
            }

        }
        #endregion
        #region Class Ref_DetVte
        /// <summary>
        /// Maps the detvte table and its related rows. The defaults keep DetVte's casts valid on a
        /// new row: decimals for pv, pvt, pamp and remise, int 1 for qt_vte, 0 for flag (read by
        /// GroupeEdit) and false for defectueux. vtecpcarte is the only related table opened
        /// ReadWrite.
        /// </summary>
        private class Ref_DetVte
            : TRefTable
        {
            public Ref_DetVte()
                : base("detvte")
            {

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Vendeur("vendeur", TypeRW.Read));
                    new TClassTable(e.Parent, new Ref_Article(TypeRW.Read));
                    new TClassTable(e.Parent, new Ref_CritMod(TypeRW.Read));
                    new TClassTable(e.Parent, new Ref_Sous_Famille("vterfs", TypeRW.Read));
                    new TClassTable(e.Parent, new Ref_CP_Carte("vtecpcarte", TypeRW.ReadWrite));

                    e.Parent.SetLecture("pv", 0m);
                    e.Parent.SetLecture("pvt", 0m);
                    e.Parent.SetLecture("qt_vte", 1);
                    e.Parent.SetLecture("pamp", 0m);
                    e.Parent.SetLecture("remise", 0m);
                    e.Parent.SetLecture("maj", 0);
                    e.Parent.SetLecture("quarantaine", 0);
                    e.Parent.SetLecture("pointcadeaux", 0);
                    e.Parent.SetLecture("qteres", 0);
                    e.Parent.SetLecture("statutvte", 0);
                    e.Parent.SetLecture("defectueux", false);
                    e.Parent.SetLecture("flag", 0);
                };
            }
        }
        #endregion
        #region Class Ref_ModReg
        /// <summary>
        /// Maps the modreg table. The same bon definition appears twice, as bonemis with
        /// TypeRW.None and as bonretour with TypeRW.Read.
        /// </summary>
        private class Ref_ModReg
            : TRefTable
        {
            public Ref_ModReg()
                : base("modreg")
            {

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                new TClassTable(e.Parent, new Ref_Reglement(TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Bon("bonemis", TypeRW.None));
                new TClassTable(e.Parent, new Ref_Bon("bonretour", TypeRW.Read));
                new TClassTable(e.Parent, new Ref_CP_Carte("regcpcarte", TypeRW.Read));
            };
            }
        }
        #endregion
        #region Class Ref_LigVteCdeCli
        /// <summary>
        /// ligvtecdecli is attached with no related tables and no defaults.
        /// </summary>
        private class Ref_LigVteCdeCli
            : TRefTable
        {
            public Ref_LigVteCdeCli()
                : base("ligvtecdecli")
            {

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {

            };
            }
        }
        #endregion
        #region Class Ref_Bon
        /// <summary>
        /// The alias lets the bon table appear several times under different names: bon under the
        /// line, and bonemis and bonretour under a payment.
        /// </summary>
        private class Ref_Bon
            : TRefTable
        {
            public Ref_Bon(string Alias, TypeRW TypeRW)
                : base("bon", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                new TClassTable(e.Parent, new Ref_Code("bcode", TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Monnaies("bonmonnaies", TypeRW.Read));
            };
            }
        }
        #endregion
        #region Class Ref_Vendeur
        /// <summary>
        /// All columns are first set to TypeRW.None, and then the four that GetVendeur and
        /// GetCaissierInfoVendeur read are opened for reading.
        /// </summary>
        private class Ref_Vendeur
            : TRefTable
        {
            public Ref_Vendeur(string Alias, TypeRW TypeRW)
                : base("vendeur", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.Comportement.ForceAll(TypeRW.None);
                    e.Parent.Comportement.Force(TypeRW.Read, new string[] {
                    "code_vendeur",
                    "nom",
                    "prenom",
                    "no_vendeur"
                });
                };
            }
        }
        #endregion
        #region Class Ref_Carte
        /// <summary>
        /// A card row brings its member, its card type and a collection of card codes.
        /// </summary>
        private class Ref_Carte
            : TRefTable
        {
            public Ref_Carte(TypeRW TypeRW)
                : base("carte")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Membre());
                    new TClassTable(e.Parent, new Ref_TypeCarte(TypeRW.Read));
                    new TClassTables(e.Parent, new Ref_CodeCarte());
                };
            }
        }
        #endregion
        #region Class Ref_Reglement
        /// <summary>
        /// Each payment's reglement carries its own currency under the alias regmonnaies.
        /// </summary>
        private class Ref_Reglement
            : TRefTable
        {
            public Ref_Reglement(TypeRW TypeRW)
                : base("reglement")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Monnaies("regmonnaies", TypeRW.Read));
                };
            }
        }
        #endregion
        #region Class Ref_CP_Carte
        /// <summary>
        /// Used under both detvte (alias vtecpcarte) and modreg (alias regcpcarte), each with its
        /// own code and parameter rows.
        /// </summary>
        private class Ref_CP_Carte
            : TRefTable
        {
            public Ref_CP_Carte(string Alias, TypeRW TypeRW)
                : base("cp_carte", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Code("cpcode", TypeRW.Read));
                    new TClassTable(e.Parent, new Ref_CP_Param(TypeRW.Read));
                };
            }
        }
        #endregion
        #region Class Ref_Article
        /// <summary>
        /// libtaille is the size label that FormatDescriptif prints when LIBELLE_TAILLE is on.
        /// </summary>
        private class Ref_Article
            : TRefTable
        {
            public Ref_Article(TypeRW TypeRW)
                : base("article")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                new TClassTable(e.Parent, new Ref_LibTaille(TypeRW.Read));
            };
            }
        }
        #endregion
        #region Class Ref_CritMod
        /// <summary>
        /// The model and the four level tables are what FormatDescriptif and the metric accessors
        /// read from critmod.
        /// </summary>
        private class Ref_CritMod
            : TRefTable
        {
            public Ref_CritMod(TypeRW TypeRW)
                : base("critmod")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                new TClassTable(e.Parent, new Ref_Modele(TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Niveau(1, TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Niveau(2, TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Niveau(3, TypeRW.Read));
                new TClassTable(e.Parent, new Ref_Niveau(4, TypeRW.Read));
            };
            }
        }
        #endregion
        #region Class Ref_Sous_Famille
        /// <summary>
        /// The alias separates the category attached to a sale line (vterfs) from the one attached
        /// to a model (modrfs).
        /// </summary>
        private class Ref_Sous_Famille
            : TRefTable
        {
            public Ref_Sous_Famille(string Alias, TypeRW TypeRW)
                : base("sous_famille", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_Code
        /// <summary>
        /// Plain mapping of the code table under the alias supplied by bon (bcode) or cp_carte
        /// (cpcode).
        /// </summary>
        private class Ref_Code
            : TRefTable
        {
            public Ref_Code(string Alias, TypeRW TypeRW)
                : base("code", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_Monnaies
        /// <summary>
        /// Plain mapping of the monnaies table, aliased as bonmonnaies or regmonnaies depending on
        /// its parent.
        /// </summary>
        private class Ref_Monnaies
            : TRefTable
        {
            public Ref_Monnaies(string Alias, TypeRW TypeRW)
                : base("monnaies", Alias)
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_Membre
        private class Ref_Membre
            : TRefTable
        {
            public Ref_Membre()
                : base("membre")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_TypeCarte
        private class Ref_TypeCarte
            : TRefTable
        {
            public Ref_TypeCarte(TypeRW TypeRW)
                : base("typecarte")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_CodeCarte
        private class Ref_CodeCarte
            : TRefTable
        {
            public Ref_CodeCarte()
                : base("codecarte")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_CP_Param
        private class Ref_CP_Param
            : TRefTable
        {
            public Ref_CP_Param(TypeRW TypeRW)
                : base("cp_param")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_LibTaille
        private class Ref_LibTaille
            : TRefTable
        {
            public Ref_LibTaille(TypeRW TypeRW)
                : base("libtaille")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        #region Class Ref_Modele
        /// <summary>
        /// A model carries its own category under the alias modrfs.
        /// </summary>
        private class Ref_Modele
            : TRefTable
        {
            public Ref_Modele(TypeRW TypeRW)
                : base("modele")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Sous_Famille("modrfs", TypeRW.Read));
                };
            }
        }
        #endregion
        #region Class Ref_Niveau
        /// <summary>
        /// The table name is built from the level: level 3 maps "niveau3", which is the name
        /// FormatDescriptif fetches with GetTable.
        /// </summary>
        private class Ref_Niveau
            : TRefTable
        {
            byte Niveau;
            public Ref_Niveau(byte Niveau, TypeRW TypeRW)
                : base("niveau" + Niveau.ToString())
            {
                this.Niveau = Niveau;
                this.TypeRW = TypeRW;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {

                };
            }
        }
        #endregion
        /// <summary>
        /// Set once in the constructor from the context's user parameters. DetVte reads it through
        /// its parent reference.
        /// </summary>
        internal readonly TemplateObjet.ParamsControl.IParamsValues _ParamsValues;

        /// <summary>
        /// Result of the IsAdd* checks. ErreurUEG left at 0 means allowed. Otherwise DroitRc and
        /// QuestionRc name the right and the question code that belong to that refusal.
        /// </summary>
        public class EventArgsDemandeAutorisation : EventArgs
        {
            public CSTRights DroitRc = CSTRights.AUCUN;
            public CSTRights QuestionRc = CSTRights.AUCUN;
            public int ErreurUEG;
            public readonly ContexteMetier ContexteMetier;
            public readonly MetierVente MetierVente;
            public TemplateDelegateP<object> Atraiter;
            public EventArgsDemandeAutorisation(ContexteMetier ContexteMetier, MetierVente MetierVente)
            {
                this.ContexteMetier = ContexteMetier;
                this.MetierVente = MetierVente;
            }
        }

        /// <summary>
        /// One gestioncaisse row per currency, filled by AddGestionCaisse and by the load handler.
        /// The key is nullable, but AddGestionCaisse returns before using a null key.
        /// </summary>
        private Dictionary<long?, TClassTable> _DicGestionCaisse = new Dictionary<long?, TClassTable>();

        private Dictionary<long, string> _Monnaies = new Dictionary<long, string>();

        private Arrondi _ArrondiSolde;

        /// <summary>
        /// Fund messages built by the save handler.
        /// </summary>
        private List<UMsgLogFondCaisse> _ListLogFondCaisse = new List<UMsgLogFondCaisse>();

        /// <summary>
        /// Active stores keyed by no_magasin, filled once in the constructor.
        /// </summary>
        private Dictionary<long, InfoMagasin> _DicMagasin = new Dictionary<long, InfoMagasin>();

        /// <summary>
        /// Raised by SuppressionReglement when the removed payment has verroutpe set.
        /// </summary>
        public event EventHandler EvMessageSuppTPEAlert;
        /// <summary>
        /// Raised at the end of SuppressionDetVte once the item row is removed.
        /// </summary>
        public event EventHandler EvRefrechDetail;
        /// <summary>
        /// Raised at the end of SuppressionReglement once the payment row is removed.
        /// </summary>
        public event EventHandler EvRefrechReg;

        #region ralrifen d'objet métier
        /// <summary>
        /// Root header row, assigned in NewClass.
        /// </summary>
        private TClassTable _EntVte;
        /// <summary>
        /// Current line. LoadFromLigVte is its only assignment in this class, and every method that
        /// walks detvte or modreg depends on it.
        /// </summary>
        private TClassTable _LigVte;
        private TClassTable _Caissier;
        private TClassTable _VendeurEnCours;
        #endregion

        #region Objets Metiers
        public class EventArgsDetVte : EventArgs
        {
            public readonly MetierVente MetierVente;
            public readonly List<DetVte> DetVtes;
            public EventArgsDetVte(MetierVente MetierVente, List<DetVte> DetVtes)
            {
                this.MetierVente = MetierVente;
                this.DetVtes = DetVtes;
            }
        }
        /// <summary>
        /// Quantity already on the sale per article id. It is rebuilt by GetDetVtes and read by
        /// DetVte.GetStock, so stock figures reflect the last GetDetVtes call.
        /// </summary>
        Dictionary<long, int> _DicVte = new Dictionary<long, int>();
        /// <summary>
        /// Next edit group number, set by AddGroupeEdit and exposed through GroupeEdit.
        /// </summary>
        private byte _GroupeEdit;
        /// <summary>
        /// Wrapper over one detvte row. Prices, discounts, taxes and display text are derived from
        /// the row, using the parent's parameters for decimals and rounding.
        /// </summary>
        public class DetVte
            : MetierData
        {
            //detvte
            private readonly TClassTable _DetVte;
            private readonly MetierVente _MetierVente;
            /// <summary>
            /// Last status other than AUCUN written through Statut. GetAutoStatut returns it first,
            /// whenever it differs from AUCUN.
            /// </summary>
            private StatutVte _OldStatutVte;

            public MagicNumber MagicDetVte
            {
                get
                {
                    // Returns null only when the wrapper holds no row.
                    if (_DetVte != null)
                        return _DetVte.MagicNumber;

                    return null;
                }
            }

            public override object GetChamp(string Champ)
            {
                // Raw field access by column name, with no cast.
                return _DetVte[Champ];
            }

            /// <summary>
            /// Renvoi le bloc de description article vente
            /// </summary>
            /// <returns></returns>
            public string FormatDescriptif(bool Type = true)
            {
                // A row with a code is an article sale. When its critmod is loaded, the text is
                // built from parts chosen by the TypeAffichageVte bit flags and joined by
                // SansChaineVide. Example: Type true with CODE_MODELE and LIBELLE_TAILLE gives the
                // bracketed barcode, the upper-case model code and the size in parentheses.
                if (_DetVte["code"] != null)
                {
                    TClassTable critmod = _DetVte.GetTable("critmod");

                    // A critmod still in creation means no reference was found for the code, so
                    // the not-found message with the barcode is returned instead.
                    if (!critmod.IsCreation)
                    {
                        TClassTable modele = critmod.GetTable("modele");

                        List<string> list = new List<string>();

                        // Passing false drops the bracketed barcode from the text.
                        if (Type)
                            list.Add(string.Format("[{0}]", FormatString.FormatageCodeBarre((string)_DetVte["code"])));

                        if ((_MetierVente._ParamsValues.LocalComportement.OptionVente.TypeAffichageVte
                            & TypeAffichageVte.CODE_MODELE) != 0)
                            list.Add(((string)modele["code_modele"]).ToUpper());

                        if ((_MetierVente._ParamsValues.LocalComportement.OptionVente.TypeAffichageVte
                            & TypeAffichageVte.LIBELLE_MODELE) != 0)
                            list.Add(FormatString.Style((string)modele["libelle"]));

                        if ((_MetierVente._ParamsValues.LocalComportement.OptionVente.TypeAffichageVte
                            & TypeAffichageVte.LIBELLE_FAMILLE) != 0)
                        {
                            // The four levels are merged into a single part.
                            TClassTable _Niveau1 = critmod.GetTable("niveau1");
                            TClassTable _Niveau2 = critmod.GetTable("niveau2");
                            TClassTable _Niveau3 = critmod.GetTable("niveau3");
                            TClassTable _Niveau4 = critmod.GetTable("niveau4");

                            list.Add(FormatString.SansChaineVide(FormatString.Style((string)_Niveau1["libelle"]), FormatString.Style((string)_Niveau2["libelle"]), FormatString.Style((string)_Niveau3["libelle"]), FormatString.Style((string)_Niveau4["libelle"])));
                        }

                        if ((_MetierVente._ParamsValues.LocalComportement.OptionVente.TypeAffichageVte
                            & TypeAffichageVte.LIBELLE_MARQUE) != 0)
                            list.Add(FormatString.Style((string)critmod["libelle"]));

                        if ((_MetierVente._ParamsValues.LocalComportement.OptionVente.TypeAffichageVte
                            & TypeAffichageVte.LIBELLE_TAILLE) != 0)
                        {
                            TClassTable libtaille = _DetVte.GetTable("article").GetTable("libtaille");
                            // The size label is upper-cased inside parentheses: "m" becomes "(M)".
                            list.Add(string.Format("({0})", ((string)libtaille["libelle"]).ToUpper()));
                        }

                        return FormatString.SansChaineVide(list);
                    }
                    else
                        return LoadPack.StringFormat("[{0}] Article inexistant", FormatString.FormatageCodeBarre((string)_DetVte["code"]));
                }

                // A row without a code is a category sale, formatted from the code and label of
                // its vterfs category.
                TClassTable rfs = _DetVte.GetTable("vterfs");

                return RepCommon.ProcedureFormatage.PSousFamille(_MetierVente._ParamsValues,
                    null, (string)rfs["code_rfs"], (string)rfs["libelle"]);
            }

            /// <summary>
            /// renvoi le no_critmod pour la ligne vente
            /// </summary>
            /// <returns></returns>
            public long GetNoCritmod()
            {
                // Returns 0 when no critmod is loaded. SGetNoCritmod returns null in that case
                // instead.
                TClassTable critmod = _DetVte.GetTable("critmod");

                if (!critmod.IsCreation)
                    return (long)critmod["no_critmod"];

                return 0;
            }
            public string SGetNoCritmod()
            {
                TClassTable critmod = _DetVte.GetTable("critmod");

                if (!critmod.IsCreation)
                    return ((long)critmod["no_critmod"]).ToString();

                return null;
            }

            /// <summary>
            /// renvoi le vendeur pour la ligne vente
            /// </summary>
            /// <returns></returns>
            public object[] GetVendeur()
            {
                // Order: code, last name, first name, id. The values are returned as raw objects.
                TClassTable vendeur = _DetVte.GetTable("vendeur");

                return new object[] { vendeur["code_vendeur"], vendeur["nom"], vendeur["prenom"], vendeur["no_vendeur"] };
            }
            /// <summary>
            /// renvoi la qté de vente pour la ligne vente en fonction du systeme métrique
            /// </summary>
            /// <returns>le première element de la liste est la qté, le second est la chaine formatée pour affichage</returns>
            public object[] GetQteVteMetrique()
            {
                // Defaults used when no model is loaded: no metric system and a sale size of 1.
                SystemeMetrique systememetrique = SystemeMetrique.AUCUN;
                int TailleEnVente = 1;

                TClassTable critmod = _DetVte.GetTable("critmod");
                TClassTable modele = critmod.GetTable("modele");

                if (!modele.IsCreation)
                {
                    systememetrique = (SystemeMetrique)(modele["unite"]);
                    TailleEnVente = (int)modele["tailleenvente"];
                }

                // The raw quantity comes first in the result, and the display text from AfficheQte
                // second.
                int q = (int)_DetVte["qt_vte"];

                return new object[] { q, ConvertionMetrique.AfficheQte(systememetrique, q, TailleEnVente) };
            }

            /// <summary>
            /// Renvoi la qté article DetVte
            /// </summary>
            public int QT_Vte { get { return (int)_DetVte["qt_vte"]; } }
            /// <summary>
            /// Renvoi le pv fourni à l'enregistrement qui n'est pas forcement le pv de l'article
            /// </summary>
            public decimal PV { get { return (decimal)_DetVte["pv"]; } }
            /// <summary>
            /// Renvoi le pvt article DetVte
            /// </summary>
            public decimal PVT { get { return (decimal)_DetVte["pvt"]; } }
            /// <summary>
            /// Renvoi la remise article DetVte
            /// </summary>
            public decimal Remise { get { return (decimal)_DetVte["remise"]; } }
            /// <summary>
            /// Vrai si l'article en change une carte Interne
            /// </summary>
            public bool IsCarteInterne { get { return _DetVte["donneecarteinterne"] != null; } }

            /// <summary>
            /// Vrai si l'article est une promo
            /// </summary>
            public bool IsPromo { get { return _DetVte["promo"] != null && (bool)_DetVte["promo"]; } }
            /// <summary>
            /// Vrai si l'article à une remise auto
            /// </summary>
            public bool IsRemiseAuto { get { return _DetVte["remiseauto"] != null && (decimal)_DetVte["remiseauto"] != 0; } }
            /// <summary>
            /// Renvoi la remise auto article DetVte
            /// </summary>
            public decimal RemiseAuto
            {
                // RemiseAuto reads 0 when the field is null, so IsRemiseAuto is false for a row
                // that never had one.
                set { _DetVte["remiseauto"] = value; }
                get
                {
                    if (_DetVte["remiseauto"] != null)
                        return (decimal)_DetVte["remiseauto"];

                    return 0;
                }
            }

            /// <summary>
            /// Modifie le Flag de promo
            /// </summary>
            public bool Promo
            {
                // The getter treats a null promo field as false. Statut returns PROMO whenever
                // this flag is set.
                set { _DetVte["promo"] = value; }
                get { return _DetVte["promo"] != null && (bool)_DetVte["promo"]; }
            }

            /// <summary>
            /// Calcul du pourscentage de remise de l'article.
            /// </summary>
            public decimal PourcentageDeRemiseArticle
            {
                get
                {
                    // One minus the ratio of the paid total (PVT plus automatic discount) to the
                    // list total. Example: PV 20, quantity 2, PVT 30 and RemiseAuto 0 give 1 -
                    // 30/40 = 0.25. A zero list total returns 0 instead of dividing.
                    decimal dividende = PV * (decimal)QT_Vte;
                    if (dividende != 0)
                        return 1 - (_RoundTruncate(RemiseAuto + PVT) / Math.Abs(_RoundTruncate(PV * (decimal)QT_Vte)));

                    return 0;
                }
            }

            /// <summary>
            /// Renvoi le pvt converti en monnaie secondaire pour la ligne vente
            /// </summary>
            public decimal PVSD
            {
                get
                {
                    decimal PVSD = 0;
                    // Returns 0 when the store has no second currency. Otherwise PVT is converted
                    // from the store's currency at TailleDecimal places.
                    if (_MetierVente._Journee.MonnaiesSDMagasin != null)
                        PVSD = _MetierVente._Journee.MonnaiesSDMagasin.ToConvert(PVT, _MetierVente._Journee.MonnaiesMagasin, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);

                    return PVSD;
                }
            }
            public OpMaj MAJ
            {
                get { return (OpMaj)_DetVte["maj"]; }
            }
            public bool Defectueux
            {
                set { _DetVte["defectueux"] = value; }
                get { return (bool)_DetVte["defectueux"]; }
            }

            /// <summary>
            /// Renvoi le stock pour la ligne vente en fonction du nombre d'article sur la vente
            /// </summary>
            /// <returns></returns>
            public int GetStock()
            {
                // Article stock minus the quantity already on this sale, never below zero.
                // Example: stock 5 with lines totalling 3 gives 2, and stock 2 with 3 on the sale
                // gives 0. A row without an article returns 0.
                int RV = 0;
                TClassTable tcArticle = _DetVte.GetTable("article");
                if (!tcArticle.IsCreation)
                {
                    long no_article = (long)tcArticle["no_article"];
                    int Stock = (int)tcArticle["stock"];
                    if (_MetierVente._DicVte.ContainsKey(no_article))
                        RV = Stock - _MetierVente._DicVte[no_article];
                    else
                        RV = Stock;
                }
                return RV > 0 ? RV : 0;
            }
            /// <summary>
            /// PVT théoriques (sans remise) calcul à partir de l'affichage
            /// Utilisé pour les prix d'affichage et le tableau d'analyse TVA
            /// </summary>
            public decimal PVTTC_Theo
            {
                get
                {
                    // PVT times taxe2, rounded to TailleDecimal places. Math.Round on a decimal
                    // rounds midpoints to even: 2.345 at 2 places gives 2.34.
                    return Math.Round(PVT * Taxe2, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                }
            }
            /// <summary>
            /// PVT théoriques (sans remise) calcul inverse à partir de la TTC
            /// Utilisé pour les prix d'affichage et le tableau d'analyse TVA
            /// </summary>
            public decimal PVHT_Theo
            {
                get
                {
                    // PVT divided by taxe1, or 0 when taxe1 is 0. Example: 12.00 / 1.2 = 10.00.
                    if (Taxe1 != 0)
                        return Math.Round(PVT / Taxe1, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                    return 0;
                }
            }
            /// <summary>
            /// PVT réel (avec remise)
            /// Utilisé pour le tableau d'analyse TVA
            /// </summary>
            public decimal PVHT_Reel
            {
                get
                {
                    // Same as PVHT_Theo but after subtracting the row's remise: (12.00 - 1.20) /
                    // 1.2 = 9.00.
                    if (Taxe1 != 0)
                        return Math.Round((PVT - Remise) / Taxe1, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                    return 0;
                }
            }
            /// <summary>
            /// PVT réel (avec remise)
            /// Utilisé pour le tableau d'analyse TVA
            /// </summary>
            public decimal PVTTC_Reel
            {
                get
                {
                    // The discounted total multiplied by taxe2, rounded like PVTTC_Theo.
                    return Math.Round((PVT - Remise) * Taxe2, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                }
            }
            /// <summary>
            /// Taxe théorique sur ligne
            /// Utilisé pour le tableau d'analyse TVA
            /// </summary>
            public decimal Taxe_Theo
            {
                get
                {
                    // Difference of the two rounded values. Example: PVT 12, taxe2 1 and taxe1 1.2
                    // give 12.00 - 10.00 = 2.00.
                    return PVTTC_Theo - PVHT_Theo;
                }
            }
            /// <summary>
            /// Taxe réelle sur ligne
            /// Utilisé pour le tableau d'analyse TVA
            /// </summary>
            public decimal Taxe_Reel
            {
                get
                {
                    return PVTTC_Reel - PVHT_Reel;
                }
            }
            public decimal P100Solde
            {
                get
                {
                    // Share of the list total that is not paid. Example: PV 50, quantity 1 and PVT
                    // 40 give 1 - 40/50 = 0.20. A truncated list total of zero returns 0.
                    if (_RoundTruncate(PV * (decimal)QT_Vte) != 0)
                        return 1 - Math.Abs(PVT / _RoundTruncate(PV * (decimal)QT_Vte));
                    return 0;
                }
            }
            public bool IsSoldeOrPromo
            {
                get
                {
                    // True when the truncated list total exceeds the line total in absolute value:
                    // 50 against 40 gives true.
                    return Math.Abs(_RoundTruncate(PV * (decimal)QT_Vte)) > Math.Abs(PVT);
                }
            }
            public decimal PVHS
            {
                get
                {
                    // Truncated, not rounded: with 2 decimals, quantity 3 and PV 3.333 give 9.999,
                    // which becomes 9.99.
                    return _RoundTruncate((decimal)(QT_Vte) * PV);
                }
            }
            public decimal PVS
            {
                set
                {
                    // Writes only on a change. pvt is then recomputed from the new PVS: PVS 15
                    // with quantity 2 gives 30.00. When the new PVS equals PV, the status falls
                    // back to AUCUN.
                    if (PVS != value)
                    {
                        _DetVte["pvs"] = value;
                        _DetVte["pvt"] = _RoundTruncate(PVS * (decimal)QT_Vte);
                        if (PV == PVS)
                            Statut = StatutVte.AUCUN;
                    }
                }
                get
                {
                    // A null pvs reads as 0, so setting 0 on such a row is seen as no change and
                    // pvt is not recomputed.
                    if (_DetVte["pvs"] != null)
                        return (decimal)_DetVte["pvs"];

                    return 0;
                }
            }

            /// <summary>
            /// flag must hold an int, which Ref_DetVte supplies as 0 on new rows.
            /// </summary>
            private int _Flag { get { return (int)_DetVte["flag"]; } }
            private decimal Taxe2 { get { return (decimal)_DetVte["taxe2"]; } }
            private decimal Taxe1 { get { return (decimal)_DetVte["taxe1"]; } }
            public byte GroupeEdit
            {
                // The group sits in bits 8 to 15 of flag: 0x0305 gives 3.
                get { return (byte)((_Flag >> 8) & 0xff); }
                set
                {
                    // Clears bits 8 to 15 and puts the new value there, keeping the low byte:
                    // 0x0305 set to 7 becomes 0x0705.
                    if (GroupeEdit != value)
                        _DetVte["flag"] = (_Flag & ~(int)(0xFF00)) + (value << 8);
                }
            }
            /// <summary>
            /// Vrai si l'article en DetVte est une vente de rayon
            /// </summary>
            public bool IsVteRFS
            {
                get
                {
                    // Any of the three code values listed here marks a category line rather than
                    // an article line.
                    return (string)_DetVte["code"] == "" || (string)_DetVte["code"] == null || (string)_DetVte["code"] == "%nil%";
                }
            }

            public StatutVte Statut
            {
                set
                {
                    // Writes only on a change. Each status other than AUCUN is also remembered in
                    // _OldStatutVte, so GetAutoStatut can restore it later.
                    if ((StatutVte)_DetVte["statutvte"] != value)
                    {
                        _DetVte["statutvte"] = (int)value;
                        if ((StatutVte)_DetVte["statutvte"] != StatutVte.AUCUN)
                            _OldStatutVte = (StatutVte)_DetVte["statutvte"];
                    }

                }
                get
                {
                    // The promo flag takes priority over the stored status.
                    if (Promo)
                        return StatutVte.PROMO;

                    return (StatutVte)_DetVte["statutvte"];
                }
            }

            public SystemeMetrique SystemeMetrique
            {
                get
                {
                    // Same fallback as GetQteVteMetrique: AUCUN when no model is loaded.
                    TClassTable modele = _DetVte.GetTable("critmod").GetTable("modele");
                    if (!modele.IsCreation)
                        return (SystemeMetrique)(modele["unite"]);

                    return SystemeMetrique.AUCUN;
                }
            }
            public int TailleEnVente
            {
                get
                {
                    TClassTable modele = _DetVte.GetTable("critmod").GetTable("modele");
                    if (!modele.IsCreation)
                        return (int)modele["tailleenvente"];

                    return 1;
                }
            }

            /// <summary>
            /// Internal, so only code in this assembly wraps rows. The wrapper holds the row
            /// itself, so its reads and writes go to that row.
            /// </summary>
            internal DetVte(MetierVente MetierVente, TClassTable DetVte)
            {
                _MetierVente = MetierVente;
                _DetVte = DetVte;
            }
            //méthodes privées
            private decimal _RoundTruncate(decimal valeur)
            {
                // Truncates toward zero at TailleDecimal places. With 2 places, 12.349 gives 12.34
                // and -12.349 gives -12.34.
                decimal marge = (decimal)Math.Pow(10, _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                return Math.Truncate(valeur * marge) / marge;
            }

            public decimal GetCalculSolde(decimal Pv, decimal P100)
            {
                // A zero percentage returns the price unchanged.
                if (P100 != 0)
                {
                    // The price is formatted with the current user's decimal size and parsed back,
                    // both with the current culture. If the round trip changes the value, the
                    // price has more decimals than that size and the result is rounded to 4
                    // places.
                    String Texte = Pv.ToString("n" + Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                    if (Convert.ToDecimal(Texte) != Pv)
                    {
                        return Math.Round(Pv * (1 - P100), 4);
                    }
                    // Otherwise the discounted price goes through the Arrondi rule from the
                    // parameters. Example: 19.99 at 30% gives 13.993 before that rule is applied.
                    return _MetierVente.GetArrondiSolde().Round(Pv * (1 - P100), _MetierVente._ParamsValues.LocalComportement.TailleDecimal);
                }
                return Pv;
            }
            /// <summary>
            /// définie le solde appliqué à l'article
            /// </summary>
            public void SetSolde(decimal P100, StatutVte StatutVte = StatutVte.AUCUN)
            {
                // PVS is set before the status. An explicit AUCUN lets GetAutoStatut choose the
                // status, and a zero percentage always ends at AUCUN.
                PVS = GetCalculSolde(PV, P100);
                if (StatutVte == StatutVte.AUCUN)
                {
                    if (P100 != 0)
                        Statut = GetAutoStatut();
                    else
                        Statut = StatutVte.AUCUN;
                }
                else
                {
                    if (P100 != 0)
                        Statut = StatutVte;
                    else
                        Statut = StatutVte.AUCUN;
                }
            }
            /// <summary>
            /// Défini le mode de calcul du solde
            /// </summary>
            /// <param name="facteur"></param>
            /// <param name="Action"></param>
            public void SetSolde(int facteur, TAction Action)
            {
                // The factor is a whole percentage: 30 becomes 0.30. Action values not listed here
                // change nothing.
                switch (Action)
                {
                    case TAction.P100:
                        if (facteur == 0)
                        {
                            // Zero resets the price to PV. Through the PVS setter this also
                            // recomputes pvt and, if the price changed, sets the status to AUCUN.
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.AUCUN);
                        break;
                    case TAction.PromoP100:
                        if (facteur == 0)
                        {
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.PROMO);
                        break;
                    case TAction.DefectueP100:
                        if (facteur == 0)
                        {
                            // For a defective action, zero toggles the flag instead of resetting
                            // the price.
                            Defectueux = !Defectueux;
                            break;
                        }
                        // A non-zero factor applies the discount as PROMO and always marks the
                        // item defective.
                        SetSolde((decimal)facteur / 100, StatutVte.PROMO);
                        Defectueux = true;
                        break;
                    case TAction.SoldeP100:
                        if (facteur == 0)
                        {
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.SOLDE);
                        break;
                    case TAction.RemiseP100:
                        if (facteur == 0)
                        {
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.REMISE);
                        break;
                    case TAction.AutoReg:
                        if (facteur == 0)
                        {
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.PROMO);
                        break;
                    case TAction.AutoRemiseP100:
                        if (facteur == 0)
                        {
                            PVS = PV;
                            break;
                        }
                        SetSolde((decimal)facteur / 100, StatutVte.REMISE);
                        break;
                }
            }
            ///<summary>
            ///Renvoi le statue de vente d'après saisie
            ///</summary>
            public StatutVte GetAutoStatut()
            {
                // A previously set status other than AUCUN wins over the date rule.
                if (_OldStatutVte != StatutVte.AUCUN)
                    return _OldStatutVte;

                // With no status yet, the sale date decides: inside the parameter date range, both
                // bounds included, it is SOLDE. Example: a range from the 1st to the 31st with a
                // sale on the 15th gives SOLDE, and any other date gives PROMO.
                if (Statut == StatutVte.AUCUN)
                {
                    // The parameter dates are compared by day. The sale date already has no time
                    // part because SetEntVteDateVte stores Date.
                    DateTime ParamDateSoleDebut = _MetierVente._ParamsValues.GetDateTime("ParamDateSoleDebut");

                    if (ParamDateSoleDebut.Date <= _MetierVente.GetEntVteDateVte())
                        if (_MetierVente._ParamsValues.GetDateTime("ParamDateSoleFin").Date >= _MetierVente.GetEntVteDateVte())
                            return StatutVte.SOLDE;

                    return StatutVte.PROMO;
                }

                return Statut;
            }
            public bool IsDonneeCarteInterne
            {
                get
                {
                    return false;
                }
            }
            public bool IsCarte
            {
                get
                {
                    return false;
                }
            }

            public bool IsMessageDefectueux
            {
                get
                {
                    return false;
                }
            }
            public string MessageDefectueux
            {
                get
                {
                    return "";
                }
                set
                {
                }
            }
        }
        #endregion
        /// <summary>
        /// Currency parities of the store and of its second currency. PVSD converts between them.
        /// </summary>
        public class Journee
        {
            public MetierMonnaiesParites MonnaiesMagasin;
            public MetierMonnaiesParites MonnaiesSDMagasin;
        }
        Journee _Journee = new Journee();
        /// <summary>
        /// Log entries added for each row removed by SuppressionDetVte.
        /// </summary>
        List<MsgDetVte> _ListSuppDetLog = new List<MsgDetVte>();
        /// <summary>
        /// Log entries added for each payment removed by SuppressionReglement.
        /// </summary>
        List<MsgReg> _ListSuppRegLog = new List<MsgReg>();

        /// <summary>
        /// Each value is a separate bit, so actions can be combined with | and tested with &amp;.
        /// </summary>
        [Flags]
        public enum QueVeuxTu_Action
            : int
        {
            Indeterminer = 0,
            Retour = 0x00000001,
            Solde = 0x00000002,
            Modification = 0x00000004,
            Client = 0x00000008,
            Article = 0x00000010,
            Reglement = 0x00000020,
            Multiplicateur = 0x00000040,
            Sous_famille = 0x00000080,
            Bon = 0x00000100,
            Vendeur = 0x00000200,
            Modele = 0x00000400,
            ArticleModele = 0x00000800,
            Promo = 0x00001000,
            Defectueux = 0x00002000,
            CarteInterne = 0x00004000,
            SoldeP100 = 0x00008000, //Action sur la changement du solde article principalement pour les vendeurs
            PomoP100 = 0x00010000, //Action sur la changement en promo du solde article principalement pour les vendeurs
            RemiseP100 = 0x00020000, //Action sur la changement de remise du solde article principalement pour les vendeurs
            P100 = 0x00040000, //Action sur la changement calcul du solde article principalement pour les vendeurs
            DefectueP100 = 0x00100000, //Action sur la changement en defectueux du solde article principalement pour les vendeurs
            AutoReg = 0x00200000,
            AutoRemiseP100 = 0x00400000, //Action sur la changement calcul du solde article principalement pour les vendeurs
            RemiseArticle = 0x00800000,
            Mvt = 0x01000000,
            VenteEnPoint = 0x02000000
        }
        private MsgReg _MessageLogModReg(TClassTable ModReg)
        {
            MsgReg NewModReg = new MsgReg();

            return NewModReg;
        }
        private MsgDetVte _MessageLogDetVte(TClassTable DetVte)
        {
            MsgDetVte RV = new MsgDetVte();

            return RV;
        }

        #region Files de journalisation des Messages de notifications
        /// <summary>
        /// Base log message for a sales header. The parameterless constructor leaves -1 and
        /// DateTime.MinValue as the unset values.
        /// </summary>
        public class UMsgLogEntVte
            : UMsgLogCSTRights
        {
            public DateTime Date = DateTime.MinValue;
            public int CodeMagasin = -1;
            public int Caisse = -1;
            public bool Nofication;

            public UMsgLogEntVte()
            {
            }
            public UMsgLogEntVte(DateTime Date, int CodeMagasin, int Caisse, bool Nofication)
            {
                this.Date = Date;
                this.CodeMagasin = CodeMagasin;
                this.Caisse = Caisse;
                this.Nofication = Nofication;
            }

            protected override void GenerationString()
            {
                // The base text is written first, then the store code, the till and the
                // notification or creation label.
                base.GenerationString();

                _Log.Append("");
                _Log.Append(Date.ToString("YYYY:MM:dd"));
                _Log.Append("");
                _Log.Append(CodeMagasin);
                _Log.Append("");
                _Log.Append(Caisse);
                _Log.Append("");
                // True prints the translated "Nofication" text, and false prints "Création".
                _Log.Append(Nofication ? LoadPack.Translate("Nofication") : LoadPack.Translate("Création"));
            }
        }

        /// <summary>
        /// Subclasses inherit this log name. A caller-supplied Name replaces "FinJournnee".
        /// </summary>
        public class UMsgFinJournnee
            : UMsgLogEntVte
        {
            public UMsgFinJournnee()
            { }

            public UMsgFinJournnee(DateTime Date, int CodeMagasin, int Caisse, bool Nofication)
                : base(Date, CodeMagasin, Caisse, Nofication)
            { }

            public override void InsertLog(ULog ULog, string Name = null)
            {
                // Only a null Name is replaced, so an empty string is passed through as is.
                base.InsertLog(ULog, Name == null ? "FinJournnee" : Name);
            }
        }

        /// <summary>
        /// Logs a change of the bank deposit for one currency.
        /// </summary>
        public class UMsgLogRemiseBanque
            : UMsgFinJournnee
        {
            public decimal NewRemiseBanque;
            public decimal OldRemiseBanque;
            public string SymboleMonnaire;

            public UMsgLogRemiseBanque()
            {
            }

            public UMsgLogRemiseBanque(DateTime Date, int CodeMagasin, int Caisse, bool Nofication, decimal NewRemiseBanque, decimal OldRemiseBanque, string SymboleMonnaire)
                : base(Date, CodeMagasin, Caisse, Nofication)
            {
                this.NewRemiseBanque = NewRemiseBanque;
                this.OldRemiseBanque = OldRemiseBanque;
                this.SymboleMonnaire = SymboleMonnaire;
            }

            protected override void GenerationString()
            {
                base.GenerationString();

                // Cloning gives a writable copy, so the currency symbol and separator can be
                // changed without altering the shared culture.
                NumberFormatInfo nfi = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                // The symbol is shown upper-cased inside markers: "eur" becomes "[(SYM EUR)]". Its
                // position follows the cloned culture's currency pattern.
                nfi.CurrencySymbol = string.Format("[(SYM {0})]", SymboleMonnaire.ToUpper());
                nfi.CurrencyGroupSeparator = "";

                _Log.Append("");
                // A zero old amount is treated as a first entry, and that message uses only the
                // new amount, {1}.
                if (OldRemiseBanque != 0)
                    _Log.Append(LoadPack.StringFormat(nfi, "Changement de la remise en banque de {0:c} vers {1:c}", new Object[] { OldRemiseBanque, NewRemiseBanque }));
                else
                    _Log.Append(LoadPack.StringFormat(nfi, "Remise en banque définie à : {1:c}", new Object[] { OldRemiseBanque, NewRemiseBanque }));
            }
        }

        /// <summary>
        /// Logs a change of the cash fund. The save handler builds one for every gestioncaisse row
        /// it keeps.
        /// </summary>
        public class UMsgLogFondCaisse
            : UMsgFinJournnee
        {
            public decimal NewFondCaisse;
            public decimal OldFondCaisse;
            public string SymboleMonnaire;

            public UMsgLogFondCaisse()
            {
            }

            public UMsgLogFondCaisse(DateTime Date, int CodeMagasin, int Caisse, bool Nofication, decimal NewFondCaisse, decimal OldFondCaisse, string SymboleMonnaire)
                : base(Date, CodeMagasin, Caisse, Nofication)
            {
                this.NewFondCaisse = NewFondCaisse;
                this.OldFondCaisse = OldFondCaisse;
                this.SymboleMonnaire = SymboleMonnaire;
            }

            protected override void GenerationString()
            {
                base.GenerationString();

                NumberFormatInfo nfi = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                nfi.CurrencySymbol = string.Format("[(SYM {0})]", SymboleMonnaire.ToUpper());
                nfi.CurrencyGroupSeparator = "";

                _Log.Append("");
                // The amounts are formatted to strings with the custom symbol before being passed
                // to the translated template, which ends with a <br/> break.
                if (OldFondCaisse != 0)
                    _Log.Append(LoadPack.StringFormat("Changement du fond de caisse de {0} vers {1}<br/>", string.Format(nfi, "{0:c}", OldFondCaisse), string.Format(nfi, "{0:c}", NewFondCaisse)));
                else
                    _Log.Append(LoadPack.StringFormat("fond de caisse défini à : {1}<br/>", OldFondCaisse, string.Format(nfi, "{0:c}", NewFondCaisse)));
            }
        }

        /// <summary>
        /// Same as UMsgLogRemiseBanque but names the payment involved. The name is styled through
        /// FormatString.Style.
        /// </summary>
        public class UMsgLogEnAveugle
            : UMsgFinJournnee
        {
            public decimal NewRemiseBanque;
            public decimal OldRemiseBanque;
            public string SymboleMonnaire;
            public string Reglement;

            public UMsgLogEnAveugle()
            {
            }

            public UMsgLogEnAveugle(DateTime Date, int CodeMagasin, int Caisse, bool Nofication, decimal NewRemiseBanque, decimal OldRemiseBanque, string SymboleMonnaire, string Reglement)
                : base(Date, CodeMagasin, Caisse, Nofication)
            {
                this.NewRemiseBanque = NewRemiseBanque;
                this.OldRemiseBanque = OldRemiseBanque;
                this.SymboleMonnaire = SymboleMonnaire;
                this.Reglement = Reglement;
            }

            protected override void GenerationString()
            {
                base.GenerationString();

                NumberFormatInfo nfi = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                nfi.CurrencySymbol = string.Format("[(SYM {0})]", SymboleMonnaire.ToUpper());
                nfi.CurrencyGroupSeparator = "";

                _Log.Append("");
                if (OldRemiseBanque != 0)
                    _Log.Append(LoadPack.StringFormat(nfi, "Changement de la remise en banque du règlement {2} de {0:c} vers {1:c}", OldRemiseBanque, NewRemiseBanque, FormatString.Style(Reglement)));
                else
                    _Log.Append(LoadPack.StringFormat(nfi, "Remise en banque du règlement {2} définie à : {1:c}", OldRemiseBanque, NewRemiseBanque, FormatString.Style(Reglement)));
            }
        }

        /// <summary>
        /// Records how many bank-deposit entry errors occurred.
        /// </summary>
        public class UMsgLogErreurEnAveugle
            : UMsgFinJournnee
        {
            public int Cpt;

            public UMsgLogErreurEnAveugle()
            {
            }

            public UMsgLogErreurEnAveugle(DateTime Date, int CodeMagasin, int Caisse, bool Nofication, int Cpt)
                : base(Date, CodeMagasin, Caisse, Nofication)
            {
                this.Cpt = Cpt;
            }

            protected override void GenerationString()
            {
                base.GenerationString();

                _Log.Append("");

                _Log.Append(LoadPack.StringFormat("Nombre d'erreur de saisie de remise en banque : {0}", Cpt));
            }
        }

        #endregion

        #region ModReg
        public class ModReg
            : MetierData
        {

            /// <summary>
            /// Retourne la combinaison des comportements de règlement
            /// </summary>
            public ComportementReglement ComportementReglement
            {
                get
                {
                    return ComportementReglement.Ticket;
                }
            }
            /// <summary>
            /// Vrai quand le mot de pass du TPE est saisi ou n'est pas nécéssaire
            /// </summary>
            public bool IsVerrouTPE
            {
                get
                {
                    return false;
                }
            }
            /// <summary>
            /// Renvoi vrai si le moyen de paiement en cours est un bon retour
            /// </summary>
            public bool IsBonRetour { get { return false; } }
            /// <summary>
            /// Vrai si le moyen de paiement valide la création d'une carte à la volée
            /// </summary>
            public bool IsCreationCarte { get { return false; } }

            /// <summary>
            /// Retourne vrai si le moyen de paiement est du type CREDIT
            /// </summary>
            public bool IsReg(ComportementReglement CReglement)
            {
                // The behaviour is masked down to its type bits with K_RG_ANY_TYPE and compared
                // for equality, so flag bits outside that mask do not affect the result.
                return (ComportementReglement & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) ==CReglement;
            }
            public decimal Rg
            {
                get { return 0; }
                set { }
            }
            public DateTime? Date_Dif
            {
                get { return null; }
                set { }
            }
            public decimal? ValeurDevise
            {
                get { return null; }
                set { }
            }
            public string Type_Reg
            {
                get { return ""; }
            }
            public string LibelleCourtReg
            {
                get { return "";  }
            }
            public object[] DataReg
            {
                get 
                {
                    object[] Objet=new object[1];
                    Objet[0] = "";
                    return Objet ; 
                }
            }
            /// <summary>
            /// Active le verrou tpe
            /// </summary>
            public void ActiveVerrouTPE()
            {
            }
        }
        #endregion
        /// <summary>
        /// Cache entry for one active store. Nom holds the four raw identity columns read by
        /// GetNomMagasin.
        /// </summary>
        public class InfoMagasin
            : MetierData
        {
            public object[] Nom;
            public long No_Monnaies;
            public long No_Magasin;
            public int Code_Magasin;
            public object No_MagasinDepot;
            public bool IsDepot(object No_Magasin, long No_Monnaies)
            {
                // True only when the store has a depot, the currencies match and the depot id
                // Equals the boxed argument. Object.Equals on a boxed long and a boxed int is
                // false even for the same number, so the argument must be a boxed long.
                if (No_MagasinDepot != null && No_Magasin != null && this.No_Monnaies == No_Monnaies && this.No_MagasinDepot.Equals(No_Magasin))
                    return true;

                return false;
            }
            public string Symbole = "";
        }
        /// <summary>
        /// indique si un article peut être ajouté au document encours
        /// </summary>
        /// <param name="ContexteMetier">contexte métier</param>
        /// <param name="No_Critmod">numéro critmod</param>
        /// <param name="Qte">quantité</param>
        /// <param name="Action">action voulue sur la ligne document</param>
        /// <param name="Stock">stock article</param>
        /// <param name="Quarantaine">état quarantaine article</param>
        /// <param name="EventArgsDemandeAutorisation">argument générique des validations</param>
        /// <returns>vrai si tout est ok</returns>
        public bool IsAddArticle(ContexteMetier ContexteMetier, long? No_Critmod, int Qte, TAction Action, int Stock, TypeQuarantaine Quarantaine, out EventArgsDemandeAutorisation EventArgsDemandeAutorisation)
        {
            // Checked in priority order, and the first match sets the codes: no critmod, then
            // quarantine, then no stock. True is returned only when none matched and ErreurUEG
            // stayed 0.
            EventArgsDemandeAutorisation = new EventArgsDemandeAutorisation(ContexteMetier, this);

            if (No_Critmod == null)
            {
                EventArgsDemandeAutorisation.DroitRc = CSTRights.SAISIE_VENTE_ARTICLE;
                EventArgsDemandeAutorisation.QuestionRc = CSTRights.QUESTION_VENTE_ARTICLE;
                EventArgsDemandeAutorisation.ErreurUEG = 0x0900005C;
            }
            else if (Quarantaine == TypeQuarantaine.Quarantaine)
            {
                EventArgsDemandeAutorisation.DroitRc = CSTRights.SAISIE_VENTE_QUARANTAINE;
                EventArgsDemandeAutorisation.QuestionRc = CSTRights.QUESTION_VENTE_QUARANTAINE;
                EventArgsDemandeAutorisation.ErreurUEG = 0x0900005D;
            }
            else if (Stock <= 0 && (Action & TAction.Defectueux) != TAction.Defectueux && (Action & TAction.Retour) != TAction.Retour)
            {
                EventArgsDemandeAutorisation.DroitRc = CSTRights.SAISIE_VENTE_RUPTURE;
                EventArgsDemandeAutorisation.QuestionRc = CSTRights.QUESTION_VENTE_RUPTURE;
                EventArgsDemandeAutorisation.ErreurUEG = 0x0900005E;
            }
            return EventArgsDemandeAutorisation.ErreurUEG == 0;
        }
        /// <summary>
        /// Ajoute un article à la vente
        /// </summary>
        /// <param name="ContexteMetier">contexte métier</param>
        /// <param name="No_Critmod">numéro critmod</param>
        /// <param name="No_LibTaille">numéro lib taille</param>
        /// <param name="Code">code article</param>
        /// <param name="Action">action voulue sur la ligne document</param>
        /// <param name="Qte">quantité</param>
        /// <param name="Pv">prix de vente</param>
        /// <param name="Tag">objet tiers</param>
        /// <param name="Stock">stock article</param>
        /// <param name="Quarantaine">état quarantaine article</param>
        public void AddArticle(ContexteMetier ContexteMetier, long? No_Critmod, long? No_LibTaille, string Code, TAction Action, int Qte, decimal Pv, object Tag, int Stock, TypeQuarantaine Quarantaine)
        {
        }

        /// <summary>
        /// Ajoute d'un article suite a la gestion d'une file
        /// </summary>
        /// <returns></returns>
        private void _AddArticle(params object[] Parametre)
        {
        }
        /// <summary>
        /// indique si une cagtégorie de produit peut être ajoutée au document encours
        /// </summary>
        /// <param name="ContexteMetier">contexte métier</param>
        /// <param name="No_Sous_Famille">numéro categorie</param>
        /// <param name="EventArgsDemandeAutorisation">argument générique des validations</param>
        /// <returns>vrai si tout est ok</returns>
        public bool IsAddSousFamille(ContexteMetier ContexteMetier, long? No_Sous_Famille, out EventArgsDemandeAutorisation EventArgsDemandeAutorisation)
        {
            // The codes are set unconditionally, so this check always returns false and a category
            // sale always goes through the rights and question path.
            EventArgsDemandeAutorisation = new EventArgsDemandeAutorisation(ContexteMetier, this);

            EventArgsDemandeAutorisation.DroitRc = CSTRights.SAISIE_VENTE_SOUS_FAMILLE;
            EventArgsDemandeAutorisation.QuestionRc = CSTRights.QUESTION_VENTE_SOUS_FAMILLE;
            EventArgsDemandeAutorisation.ErreurUEG = 0x0900005B;

            return EventArgsDemandeAutorisation.ErreurUEG == 0;
        }
        /// <summary>
        /// Ajoute d'une sous famille si le droit le permet
        /// </summary>
        /// <param name="ContexteMetier">contexte métier</param>
        /// <param name="No_Sous_Famille">numéro categorie</param>
        public void AddSousFamille(ContexteMetier ContexteMetier, long? No_Sous_Famille)
        {
            // A null category adds nothing.
            if (No_Sous_Famille == null)
                return;

            TClassTable vterfs = null;
            ContexteMetier.SQLDirectReader(delegate(SQLDirectReader Reader)
            {
                // The category is read into a separate read-only vterfs table inside the
                // SQLDirectReader callback.
                vterfs = new TClassTable(new Ref_Sous_Famille("vterfs", TypeRW.Read), _ContexteCMetier);

                vterfs.Read(ContexteMetier, new ChampWhere("vterfs",
                    string.Format("vterfs.no_sous_famille = {0}", No_Sous_Famille), "", ""));
            }
                );

            // The new row is added to the current line with quantity 1 and status 0. It copies the
            // line's groupeedit and takes the current seller.
            TClassTable detvte = _LigVte.GetTables("detvte").AddNewClassTable();

            detvte.SetTable("vterfs", vterfs);
            detvte["qt_vte"] = 1;
            detvte["statutvte"] = 0;
            detvte["groupeedit"] = _LigVte["groupeedit"];
            detvte.SetTable("vendeur", _VendeurEnCours);
        }
        /// <summary>
        /// Ajoute d'une sous famille suite a la gestion d'une file
        /// </summary>
        /// <returns></returns>
        private void _AddSousFamille(params object[] Parametre)
        {
        }

        /// <summary>
        /// Fonction qui attribut le vendeur par scan dansle système
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Vendeur"></param>
        public void ChangeVendeur(ContexteMetier ContexteMetier, string No_Vendeur)
        {
        }
        /// <summary>
        /// Action pour la factorisation des lignes de ventes
        /// </summary>
        /// <param name="facteur"></param>
        public void ChangeFactorisation(ContexteMetier ContexteMetier, int facteur)
        {
        }
        //Action sur la changement du solde article principalement pour les vendeurs
        public void ChangeSolde(ContexteMetier ContexteMetier, int facteur, TAction Action)
        {
        }
        public void ChangeAutoReg(ContexteMetier ContexteMetier, decimal montant, decimal Pourcentage, string CodeReg, TAction Action)
        {
        }

        #region Groupe Edit
        public byte GroupeEdit { get { return _GroupeEdit; } }
        public void AddGroupeEdit()
        {
            // Only rows in Stock quarantine count. The next group is their highest group plus one,
            // or 0 when there are none. Example: groups 0 and 2 give 3.
            int VenteActif = 0;
            byte MaxGroupeEdit = 0;

            TClassTable detvtes = (TClassTable)_LigVte.GetTables("detvte");
            foreach (TClassTable item in detvtes.A_Afficher)
            {
                DetVte detvte = new DetVte(this, item);
                // quarantaine must hold a TypeQuarantaine-compatible value for this cast.
                if ((TypeQuarantaine)item["quarantaine"] == TypeQuarantaine.Stock)
                {
                    VenteActif++;

                    if (MaxGroupeEdit < detvte.GroupeEdit)
                        MaxGroupeEdit = detvte.GroupeEdit;
                }
            }
            if (VenteActif == 0)
                _GroupeEdit = 0;
            else
                _GroupeEdit = ++MaxGroupeEdit;
        }
        #endregion

        //méthodes publiques
        /// <summary>
        /// Renvoi la listes des articles en cours sur la ligne de ventes en Cours
        /// </summary>
        /// <returns></returns>
        public List<DetVte> GetDetVtes()
        {
            // The quantity totals are rebuilt from scratch on every call.
            List<DetVte> DetVtes = new List<DetVte>();
            _DicVte.Clear();
            TClassTable detvte;
            foreach (TClassTable item in ((TClassTable)_LigVte.GetTables("detvte")).A_Afficher)
            {
                detvte = item;
                // Rows whose quarantine is other than Stock are deleted from the document as a
                // side effect of listing.
                if ((TypeQuarantaine)detvte["quarantaine"] == TypeQuarantaine.Stock)
                {
                    DetVte _DetVte = new DetVte(this, item);
                    DetVtes.Add(_DetVte);

                    TClassTable Article = detvte.GetTable("article");
                    // Rows without a loaded article, or marked for removal, are left out of the
                    // totals. Example: two rows of the same article with quantities 2 and 1 give
                    // 3.
                    if (!Article.IsCreation && _DetVte.MAJ != OpMaj.Suppression)
                    {
                        long No_Article = (long)Article["no_article"];
                        if (_DicVte.ContainsKey(No_Article))
                            _DicVte[No_Article] += _DetVte.QT_Vte;
                        else
                            _DicVte.Add(No_Article, _DetVte.QT_Vte);
                    }
                }
                else
                    item.Delete();
            }
            return DetVtes;
        }

        #region Gestions des évenements des commandes
        /// <summary>
        /// Action sur la suppression d'un règlement pour éviter des erreurs de génération de message
        /// </summary>
        /// <param name="MagicModReg"></param>
        public void SuppressionReglement(MagicNumber MagicModReg)
        {
            // The payment is looked up by its MagicNumber. A payment not found, or already marked
            // for removal, ends the call, which also stops a repeat call from SuppressionDetVte.
            TClassTable modreg = ((TClassTable)_LigVte.GetTables("modreg"))[MagicModReg];

            if (modreg == null || modreg.A_Supprimer)
                return;

            // The alert is raised before removal, and only for a payment with verroutpe set.
            if (modreg["verroutpe"] != null && (bool)modreg["verroutpe"])
                if (EvMessageSuppTPEAlert != null)
                    EvMessageSuppTPEAlert(this, EventArgs.Empty);

            _ListSuppRegLog.Add(_MessageLogModReg(modreg));

            // A saved payment has its amounts zeroed before Delete, so the removal is stored with
            // zero values. A new payment is simply removed.
            if (!modreg.IsCreation)
            {
                modreg["rg"] = 0m;
                modreg["valeurdevise"] = 0m;
            }
            modreg.Delete();

            //suprimer en même temps la ligne de remise si carte interne
            foreach (TClassTable item in _LigVte.GetTable("detvte").A_Afficher)
            {
                // The first item row linked to this payment through donneecarteinterne is removed
                // as well.
                if (item["donneecarteinterne"] != null)
                {
                    DonneeCarteInterne remise = (DonneeCarteInterne)item["donneecarteinterne"];
                    if (remise.MagicModReg == MagicModReg)
                    {
                        // The link is cleared before calling SuppressionDetVte, so that method
                        // finds no payment to remove and does not call back here.
                        item["donneecarteinterne"] = null;
                        SuppressionDetVte(item.MagicNumber);
                        break;
                    }
                }
            }

            if (EvRefrechReg != null)
                EvRefrechReg(this, EventArgs.Empty);
        }
        /// <summary>
        /// Action sur la suppression d'un article pour créer la messagerie
        /// </summary>
        /// <param name="MagicDetVte"></param>
        public void SuppressionDetVte(MagicNumber MagicDetVte)
        {
            // Mirror of SuppressionReglement for item rows: a row not found or already removed
            // ends the call.
            TClassTable detvte = ((TClassTable)_LigVte.GetTables("detvte"))[MagicDetVte];

            if (detvte == null || detvte.A_Supprimer)
                return;

            _ListSuppDetLog.Add(_MessageLogDetVte(detvte));

            // A saved row is marked Suppression with zero quantity and amounts before Delete.
            // GetDetVtes then leaves it out of the stock totals.
            if (!detvte.IsCreation)
            {
                detvte["maj"] = OpMaj.Suppression;
                detvte["nomaj"] = false;
                detvte["qt_vte"] = 0;
                detvte["pvt"] = 0m;
                detvte["remiseauto"] = 0m;
                detvte["remise"] = 0m;
            }
            detvte.Delete();

            // The link is read after Delete. A linked payment is removed too, and its own
            // A_Supprimer check prevents a loop back.
            DonneeCarteInterne donneecarteinterne = (DonneeCarteInterne)detvte["donneecarteinterne"];
            if (donneecarteinterne != null && donneecarteinterne.MagicModReg != null)
            {
                SuppressionReglement(donneecarteinterne.MagicModReg);
            }

            if (EvRefrechDetail != null)
                EvRefrechDetail(this, EventArgs.Empty);

        }

        public MetierVente.UMsgLogEntVte CreateUMsgLogEntVte(bool Notification)
        {
            // The (int) cast needs GetCodeMagasin to return a value, so the document's store must
            // be active.
            return new UMsgLogEntVte(GetEntVteDateVte(), (int)GetCodeMagasin(), GetEntVteCaisse(), Notification);
        }

        #endregion

        private TClassTable RechercherRemise(ComportementReglement Remise)
        {
            // Only a behaviour carrying the Remise bit is searched for. Any other value returns
            // null at once.
            if ((Remise & ComportementReglement.Remise) != ComportementReglement.Remise)
                return null;

            TClassTable retour = null;

            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                // Compared on type bits only, and the first matching payment is returned.
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                if ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == (Remise & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE))
                {
                    retour = item;
                    break;
                }
            }

            return retour;
        }
        /// <summary>
        /// Renvoi un règlement en donc le RC pour un montant négatif
        /// </summary>
        /// <param name="RC"></param>
        /// <returns></returns>
        public TClassTable RechercherRegPlus(ComportementReglement RC)
        {
            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                // Finds the first payment of type RC with rg of at least zero. A zero amount
                // matches both this method and RechercherRegMoins.
                if ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == RC && (decimal)item["rg"] >= 0)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Renvoi un règlement en donc le RC pour un montant positif
        /// </summary>
        /// <param name="RC"></param>
        /// <returns></returns>
        public TClassTable RechercherRegMoins(ComportementReglement RC)
        {
            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                // Finds the first payment of type RC with rg of at most zero.
                if ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == RC && (decimal)item["rg"] <= 0)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Renvoi le règlement qui contient les deux RC
        /// </summary>
        /// <param name="RC"></param>
        /// <param name="autre"></param>
        /// <returns></returns>
        public TClassTable RechercherReg(ComportementReglement RC, ComportementReglement autre)
        {
            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                // The type bits must equal RC, and every bit of autre must also be present in the
                // behaviour.
                if ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == RC && (Reg & autre) == autre)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Renvoi le règlement qui contient le RC
        /// </summary>
        /// <param name="RC"></param>
        /// <returns></returns>
        public TClassTable RechercherReg(ComportementReglement RC)
        {
            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                // RC is compared to masked type bits, so an RC carrying bits outside K_RG_ANY_TYPE
                // never matches.
                if ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == RC)
                    return item;
            }
            return null;
        }

        public TClassTable RechercherReg(string Type)
        {
            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                // Exact, case-sensitive match on the reglement's type_reg string.
                if ((string)item.GetTable("reglement")["type_reg"] == Type)
                    return item;
            }
            return null;
        }


        /// <summary>
        /// Somme des montants des remise
        /// </summary>
        /// <param name="RbRemise">Inclus la remise banque</param>
        /// <returns></returns>
        public decimal RechercherRemise(bool RbRemise)
        {
            // Sums rg over visible payments that carry the Remise bit, plus those whose type is
            // RemiseBanque when RbRemise is true. Example: discounts of -5 and -3 and a bank
            // deposit of 100 give -8, or 92 with RbRemise.
            decimal somme = 0;

            foreach (TClassTable item in ((TClassTable)_LigVte.GetTables("modreg")).A_Afficher)
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                if ((Reg & ComportementReglement.Remise) == ComportementReglement.Remise ||
                     ((Reg & (ComportementReglement)CSTComportementReglement.K_RG_ANY_TYPE) == ComportementReglement.RemiseBanque && RbRemise == true))
                    somme += (decimal)item["rg"];
            }
            return somme;
        }
        /// <summary>
        /// Somme des montants des remises de caisses
        /// </summary>
        /// <returns></returns>
        public decimal RechercherRemiseCaisse()
        {
            // Only payments whose behaviour is exactly Remise, with no other bit set, are summed.
            decimal somme = 0;
            foreach (TClassTable item in ((TClassTable)_LigVte.GetTables("modreg")).A_Afficher)
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];

                if (Reg == ComportementReglement.Remise && (Reg & ComportementReglement.Ticket) != ComportementReglement.Ticket)
                    somme += (decimal)item["rg"];
            }
            return somme;
        }
        /// <summary>
        /// renvoi toutes les remises en cours
        /// </summary>
        /// <returns></returns>
        public List<TClassTable> RechercherRemises(bool SansAuto=false)
        {
            // Collects every payment that carries the Remise bit. With SansAuto true, those that
            // also carry the Ticket bit are left out.
            List<TClassTable> Liste = new List<TClassTable>();

            foreach (TClassTable item in (TClassTable)_LigVte.GetTables("modreg"))
            {
                ComportementReglement Reg = (ComportementReglement)item.GetTable("reglement")["comportementreglement"];
                if ((Reg & ComportementReglement.Remise) == ComportementReglement.Remise)
                {
                    if(!SansAuto)
                        Liste.Add(item);
                    else  if ((Reg & ComportementReglement.Ticket) != ComportementReglement.Ticket)
                        Liste.Add(item);
                }
            }
            return Liste;
        }
        /// <summary>
        /// Fonction qui attribut le règlement et sa valeur par scan dans le système
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Reglement"></param>
        public void AddReglement(ContexteMetier ContexteMetier, string No_Reglement, decimal Montant = 0, decimal Pourcentage = 0)
        {
        }
        /// <summary>
        /// Fonction qui attribut le moyen de paiement bon par scan dans le système
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="No_Bon"></param>
        public void AddBon(ContexteMetier ContexteMetier, string No_Bon)
        {
        }

        public void AddCarteInterne(ContexteMetier ContexteMetier, RetourCarteInterne CarteInterne)
        {
        }
    }
    #endregion
}
