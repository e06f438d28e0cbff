using System;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using System.Data;
using RepCommon;
using TemplateObjet;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Article
    /// </summary>
    public class TarificationArticle : LArticle
    {
        /// <summary>
        /// Holds the store number the article was read for; CreateOnNo_article puts a column
        /// reference here instead of a number.
        /// </summary>
        private string _No_Magasin = "";
        /// <summary>
        /// Pour retirer les solde du Groupe_Taxe
        /// </summary>
        public bool ReadFull = false;

        private StatutVte _StatutSolde = StatutVte.Saison;
        /// <summary>
        /// La saison de l'article 
        /// </summary>
        public StatutVte StatutSolde { get { return _StatutSolde; } }

        private decimal _PVS = 0;
        /// <summary>
        /// Le prix de vente soldé de l'article 
        /// </summary>
        public decimal PVS { get { return _PVS; } }
        
        public TarificationArticle() : base() { }
        /// <summary>
        /// Le nom de la table
        /// </summary>
        public override string GetNameTable()
        {
            return "article";
        }

        private DateTime _DateVente = new DateTime();
        /// <summary>
        /// Récupérer les informations d'un article par son numero
        /// </summary>
        /// <param name="No_Critmod">Le numéro de critere modèle</param>
        /// <param name="No_LibTaille">Le numéro de taille</param>
        /// <param name="No_Magasin">Le numéro de magasin</param>
        /// <param name="DateVente">La date de la vente</param>
        /// <param name="Source">La source de la requete</param>
        public static TarificationArticle CreateOnArticle(string No_Critmod, string No_LibTaille, string No_Magasin, DateTime DateVente, SQLDirectReader Source)
        {
            TarificationArticle TA = new TarificationArticle();
            TA._No_Magasin = No_Magasin;
            TA._DateVente = DateVente;
            TA.Traitment = Source;
            // The join on size and store is added to the query, so only the stock row of the given
            // store is matched.
            TA.AddOn = string.Format("article.no_libtaille = libtaille.no_libtaille AND article.no_magasin = '{0}'", (No_Magasin ?? "").Replace("'", "''"));
            TA.Read(string.Format("article.no_critmod = '{0}' and libtaille.no_libtaille = '{1}'", (No_Critmod ?? "").Replace("'", "''"), (No_LibTaille ?? "").Replace("'", "''")));
            return TA;
        }

        /// <summary>
        /// Récupérer les informations d'un article par son numero
        /// </summary>
        /// <param name="No_Article">Le numéro d'article</param>
        /// <param name="DateVente">La date de la vente</param>
        /// <param name="Source">La source de la requete</param>
        public static TarificationArticle CreateOnNo_article(string No_Article, DateTime DateVente, SQLDirectReader Source)
        {
            TarificationArticle TA = new TarificationArticle();
            // Set to a column name instead of a store number, so any store row with this article
            // number is accepted.
            TA._No_Magasin = "article.no_article";
            TA._DateVente = DateVente;
            TA.Traitment = Source;
            TA.Read(string.Format("article.no_article = '{0}'", (No_Article ?? "").Replace("'", "''")));
            return TA;
        }

        /// <summary>
        /// Permettre final.Prix = prix des articles en promo lors d'une vente, si possible
        /// </summary>
        /// <param name="Reader">La connection àa utiliser</param>
        /// <param name="Promo">promouvoir dans la recherche</param>
        public decimal PVS_P(SQLDirectReader Reader, bool Promo)
        {
            decimal pvs = 0;
            // The arguments are placed out of order: slot 3 gets !Promo, slot 4 Promo and slot 2
            // ReadFull. The result stays 0 when no row comes back.
            string com = string.Format("SELECT returnprochainsolde({0}, '{1}' :: date, {3}, {4}, {2}, true)", this.No_Interne, StringSQL.FormatSQLDate(_DateVente), ReadFull, !Promo, Promo);
            SQLDirectReader sqlC = new SQLDirectReader(Reader.SQLConnection, com);
            sqlC.DatasTraitment += delegate(SQLDirectReader sender, SQLReaderResult data)
                                   {
                                       if (data.DataReader.Read())
                                           pvs = data.DataReader.GetDecimal(0);
                                   };
            sqlC.Execute(_Traitment);
            return pvs;
        }

        /// <summary>
        /// Permettre final.Prix = prix des articles en promo lors d'une vente
        /// </summary>
        /// <param name="Reader">La connection àa utiliser</param>
        /// <param name="Promo">promouvoir dans la recherche</param>
        public decimal PVS_A(SQLDirectReader Reader, bool Promo)
        {
            decimal pvs = 0;
            string com = string.Format("SELECT returnanciensolde({0}, '{1}' :: date, {3}, {4}, {2}, true)", this.No_Interne, StringSQL.FormatSQLDate(_DateVente), ReadFull, !Promo, Promo);
            SQLDirectReader sqlC = new SQLDirectReader(Reader.SQLConnection, com);
            sqlC.DatasTraitment += delegate(SQLDirectReader sender, SQLReaderResult data)
                                   {
                                       if (data.DataReader.Read())
                                           pvs = data.DataReader.GetDecimal(0);
                                   };
            sqlC.Execute(_Traitment);
            return pvs;
        }

        /// <summary>
        /// Permettre final.Prix = prix des articles en promo lors d'une vente
        /// </summary>
        public override void ExecuteReader()
        {
            // The lock keeps two reads of the same object from interleaving the base read and the
            // sale-price fields.
            lock (this)
            {
                base.ExecuteReader();
                // An empty internal number means no article was found, so the price fields keep
                // their earlier values.
                if (this.No_Interne != "")
                {
                    decimal pvs = 0;
                    decimal pvp = 0;
                    // First lookup asks for the sale price; the second, with the flags swapped,
                    // asks for the promotion price.
                    string com = string.Format("SELECT returnsolde({0}, '{1}' :: date, true, false, {2}, true, '')", this.No_Interne, StringSQL.FormatSQLDate(_DateVente), ReadFull);
                    SQLDirectReader sqlC = new SQLDirectReader(GetConnection(), com);
                    sqlC.DatasTraitment += delegate(SQLDirectReader sender, SQLReaderResult data)
                                           {
                                               if (data.DataReader.Read())
                                                   pvs = data.DataReader.GetDecimal(0);
                                           };
                    sqlC.Execute(_Traitment);
                    com = string.Format("SELECT returnsolde({0}, '{1}' :: date, false, true, {2}, true, '')", this.No_Interne, StringSQL.FormatSQLDate(_DateVente), ReadFull);
                    sqlC = new SQLDirectReader(GetConnection(), com);
                    sqlC.DatasTraitment += delegate(SQLDirectReader sender, SQLReaderResult data)
                    {
                        if (data.DataReader.Read())
                            pvp = data.DataReader.GetDecimal(0);
                    };
                    sqlC.Execute(_Traitment);
                    // When both prices exist the lower is kept, and on a tie the sale price wins.
                    // Example: sale 20 and promotion 25 give Solde1 at 20.
                    if (pvs != 0 && pvp != 0)
                    {
                        if (pvs <= pvp) pvp = 0;
                        else pvs = 0;
                    }

                    if (pvs != 0)
                    {
                        _StatutSolde = StatutVte.Solde1;
                        _PVS = pvs;
                    }
                    else if (pvp != 0)
                    {
                        _StatutSolde = StatutVte.Solde2;
                        _PVS = pvp;
                    }
                    else
                    {
                        // No sale or promotion price: the article goes back to season status with
                        // PVS 0.
                        _StatutSolde = StatutVte.Saison;
                        _PVS = 0;
                    }
                }
            }
        }
    }
}
