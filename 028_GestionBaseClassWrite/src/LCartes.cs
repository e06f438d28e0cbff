/*
 * Loads collections of cards by member, family head, card number or scanned code, and completes
 * each card after loading. Every factory attaches the SQLDirectReader source, then calls Read with
 * a WHERE fragment on carte, and only after that runs AddSymbole and AddPointFlottant, which need
 * the loaded card types and card keys. String arguments pass through EchapperSQL before being
 * formatted into the filter. CPointFlottant holds one floating point row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;
using torbeZo;

namespace GestionBase.ClassWrite
{
    public class LCartes : TClassWrites<LCarte>
    {
        //Created---------------------------------------------------------------
        public static LCartes CreateOnMembre(string No_Membre, SQLDirectReader Source)
        {
            LCartes Retour = new LCartes();
            Retour.Traitment = Source;
            Retour.Read(string.Format("carte.no_membre = '{0}'", EchapperSQL(No_Membre)));
            AddSymbole(Retour, Source);
            AddPointFlottant(Retour, Source);
            return Retour;
        }

        public static LCartes CreateToFamilleClient(string No_FamilleClient, SQLDirectReader Source)
        {
            LCartes Retour = new LCartes();
            Retour.Traitment = Source;
            // Selects cards whose member belongs to No_FamilleClient and has chef equal to 'true',
            // so only the family's head members contribute cards.
            Retour.Read(string.Format("carte.no_membre IN (SELECT m.no_membre FROM membre AS m WHERE m.no_familleclient = '{0}' AND m.chef = 'true')", EchapperSQL(No_FamilleClient)));
            AddSymbole(Retour, Source);
            AddPointFlottant(Retour, Source);
            return Retour;
        }

        public static LCartes CreateOnCarte(string No_Carte, SQLDirectReader Source)
        {
            LCartes Retour = new LCartes();
            Retour.Traitment = Source;
            Retour.Read(string.Format("carte.no_carte = '{0}'", EchapperSQL(No_Carte)));
            AddSymbole(Retour, Source);
            AddPointFlottant(Retour, Source);
            return Retour;
        }

        public static LCartes CreateOnCode(string Ean, SQLDirectReader Source)
        {
            LCartes Retour = new LCartes();
            Retour.Traitment = Source;
            // Finds cards linked through codecarte to a code row whose code equals Ean.
            // ConditionCode.RetourWhereClient adds its own condition on alias c.
            Retour.Read(string.Format("carte.no_carte IN(SELECT cc.no_carte FROM code AS c LEFT JOIN codecarte AS cc ON(c.no_code = cc.no_code) WHERE c.code = '{0}' AND ({1}))", EchapperSQL(Ean), ConditionCode.RetourWhereClient("c")));
            AddSymbole(Retour, Source);
            AddPointFlottant(Retour, Source);
            return Retour;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal: O'Neil
        /// becomes O''Neil. Null stays null, which string.Format renders as empty.
        /// </summary>
        private static string EchapperSQL(string Valeur)
        {
            return Valeur == null ? null : Valeur.Replace("'", "''");
        }

        /// <summary>
        /// Does nothing for an empty collection. Otherwise one query lists the currency symbols of
        /// the stores linked to the collected card types, and the collection reaches
        /// read_DatasTraitment as ContextDatas[0].
        /// </summary>
        private static void AddSymbole(LCartes Cartes, SQLDirectReader Source)
        {
            if (Cartes.Count > 0)
            {
                List<string> l = new List<string>();
                foreach (LCarte item in Cartes)
                    l.Add(item.No_TypeCarte);

                SQLDirectReader Read = new SQLDirectReader(Source.SQLConnection, String.Format("SELECT DISTINCT mon.symbole, ca.no_typecarte FROM monnaies AS mon LEFT JOIN magasin AS m ON(m.no_monnaies = mon.no_monnaies) LEFT JOIN cartemagasin AS ca ON(ca.no_magasin = m.no_magasin) WHERE ca.no_typecarte IN({0})", StringSQL.GenerationIN(l)));
                Read.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(read_DatasTraitment);
                Read.Execute(Source, new object[] { Cartes });
            }
        }

        /// <summary>
        /// Keeps the first symbol read for each card type and ignores later rows for that type. It
        /// then copies the symbol to every card of that type; a card whose type has no row keeps
        /// its current symbol.
        /// </summary>
        private static void read_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            LCartes cs = (LCartes)((object[])Reader.ContextDatas)[0];

            Dictionary<string, string> ds = new Dictionary<string, string>();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                if (!ds.ContainsKey(SqlDataResult.DataReader.GetString(1)))
                {
                    ds.Add(SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(0));
                }
            }

            foreach (LCarte c in cs)
                if (ds.ContainsKey(c.No_TypeCarte))
                    c._Symbole = ds[c.No_TypeCarte];

        }

        /// <summary>
        /// Rebuilds every card's floating point list with one query per card, only where ReadOk is
        /// true; other cards end with an empty list. Rows with quarantaine other than 0 are
        /// skipped, and creation dates are cut to the day.
        /// </summary>
        internal static void AddPointFlottant(LCartes Cartes, SQLDirectReader Source)
        {
            if (Cartes.Count > 0)
            {
                foreach (LCarte carte in Cartes)
                {
                    carte.LPointFlottant.Clear();
                    if (carte.ReadOk())
                    {
                        SQLDirectReader Read = new SQLDirectReader(Source.SQLConnection, String.Format("SELECT datecreation, point, pointconso FROM cartepointflottant WHERE no_carte = {0} AND quarantaine = 0", carte.No_Interne));
                        Read.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();
                                carte.LPointFlottant.Add(new CPointFlottant(SqlDataResult.DataReader.GetDateTime(0).Date, SqlDataResult.DataReader.GetInt32(1), SqlDataResult.DataReader.GetInt32(2)));
                            }
                        };
                        Read.Execute(Source);
                    }
                }
            }
        }

        /// <summary>
        /// Single-card form of the method above, with the same clearing, ReadOk check and filters.
        /// </summary>
        internal static void AddPointFlottant(LCarte Carte, SQLDirectReader Source)
        {
            Carte.LPointFlottant.Clear();
            if (Carte.ReadOk())
            {
                SQLDirectReader Read = new SQLDirectReader(Source.SQLConnection, String.Format("SELECT datecreation, point, pointconso FROM cartepointflottant WHERE no_carte = {0} AND quarantaine = 0", Carte.No_Interne));
                Read.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        Carte.LPointFlottant.Add(new CPointFlottant(SqlDataResult.DataReader.GetDateTime(0).Date, SqlDataResult.DataReader.GetInt32(1), SqlDataResult.DataReader.GetInt32(2)));
                    }
                };
                Read.Execute(Source);
            }
        }
    }

    /// <summary>
    /// Points earned on Datecreation and how many are already consumed; GetNPoint counts Point
    /// minus PointConso.
    /// </summary>
    internal class CPointFlottant
    {
        public DateTime Datecreation;
        public Int32 Point = 0;
        public Int32 PointConso = 0;

        public CPointFlottant()
        { }

        public CPointFlottant(DateTime Datecreation, Int32 Point, Int32 PointConso)
        {
            this.Datecreation = Datecreation;
            this.Point = Point;
            this.PointConso = PointConso;
        }
    }
}
