/*
 * Loads store and currency data from the database into plain objects. CMonnaie.LoadMonnaie runs
 * one query through SQLDirectReader and keeps the first row, defaulting a missing parity and flag
 * to 1. CMagasin.LoadMagasins reads a batch of stores into a dictionary keyed by store number. It
 * then resolves each store's main currency and, where one applies, a secondary currency at a given
 * date through MetierMonnaiesParites. Clone copies a store once per cloning pass and shares the
 * loaded currency objects with the original.
 */
using System.Text;
using System.Data;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using System.Collections;
using norteRo.Metier.BaseSetup;
using System.Collections.Generic;
using LienSGBDM;
using logger;
using System;


namespace Mouvements.Utilitaires
{
    class CMonnaie : TemplateObjet.AutoObject
    {
        public string No_Monnaie;
        public string Symbole;
        public decimal Parite;
        public int Flag;

        public CMonnaie()
        { }

        public CMonnaie(string no_monnaie, string symbole, decimal parite, int flag)
        {
            No_Monnaie = no_monnaie;
            Symbole = symbole;
            Parite = parite;
            Flag = flag;
        }

        public static CMonnaie LoadMonnaie(TemplateObjet.ProgressTraitment LoadTraitment, string no_monnaie)
        {
            // Quotes in the number are doubled and null becomes an empty string before it is
            // formatted into the SQL literal; the LEFT JOIN keeps a currency that has no parity
            // row, giving a null parity and flag.
            RepGestionSQL.SQLDirectReader reader = new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, string.Format("SELECT m.no_monnaies, m.symbole, p.parite, p.flag FROM monnaies AS m LEFT JOIN parites AS p ON (m.no_monnaies = p.no_monnaies) WHERE m.no_monnaies = '{0}'", (no_monnaie ?? "").Replace("'", "''")));
            reader.DatasTraitment += load_monnaie_DatasTraitment;
            reader.Execute(LoadTraitment);

            // The result is the object set by load_monnaie_DatasTraitment, which throws rather
            // than leave it unset when no row comes back.
            return (CMonnaie)reader.ContextReturnData;
        }

        private static void load_monnaie_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            // Only the first row is used: the return stops reading after it, and an empty result
            // falls through to the exception.
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                Reader.ContextReturnData = new CMonnaie(SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1)
                    , SqlDataResult.DataReader.IsDBNull(2) ? 1m : SqlDataResult.DataReader.GetDecimal(2)
                    , SqlDataResult.DataReader.IsDBNull(3) ? 1 : SqlDataResult.DataReader.GetInt32(3));
                return;
            }

            throw new UEG_Exception(150994981);
        }

        public override string ToString()
        {
            return Symbole;
        }

    }

    class CMagasin : TemplateObjet.AutoObject
    {
        #region Attribut et propriétés
        public int OrderMagasin;
        public string Code_Magasin;
        public string Ville;
        public string No_Pays;

        public string No_Magasin;
        public string Nom;
        public string Nom_Societe;

        public norteRo.Metier.BaseSetup.MetierMonnaiesParites Monnaie;
        public norteRo.Metier.BaseSetup.MetierMonnaiesParites MonnaieSecondaire;

        /// <summary>
        /// Currency ids filled by LoadMagasins; they are only used there to load Monnaie and
        /// MonnaieSecondaire.
        /// </summary>
        long? No_Monnaies;
        long? No_MonnaiesDouble;


        public override string ToString()
        {
            return Nom;
        }

        public CMagasin()
        { }

        private CMagasin(string no_magasin, int OrderMagasin, string code_magasin, string libelle, string societe,
            string ville, long No_Monnaies, long? No_MonnaiesDouble, string no_pays)
        {
            this.OrderMagasin = OrderMagasin;
            this.No_Magasin = no_magasin;
            this.Ville = ville;
            this.No_Pays = no_pays;

            this.Code_Magasin = code_magasin;
            this.Nom = libelle;
            this.Nom_Societe = societe;

            this.No_Monnaies = No_Monnaies;
            this.No_MonnaiesDouble = No_MonnaiesDouble;
        }
        #endregion

        public static Dictionary<string, CMagasin> LoadMagasins(ContexteMetier c, IEnumerable<long> no_magasins, DateTime Date, MetierMonnaiesParites MonnaieSD)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT m.no_magasin, m.code_magasin, m.nom, m.t_nomsociete, m.ville, ");
            sql.Append("m.no_monnaies, m.no_double_monnaie, m.no_pays, m.OrderMagasin ");
            sql.Append("FROM magasin AS m  ");
            // Column order matters because the reader below takes values by index, so position 8
            // is OrderMagasin and position 6 is the optional double currency.
            sql.AppendFormat("WHERE m.no_magasin IN ({0})", StringSQL.GenerationIN(no_magasins));

            Dictionary<string, CMagasin> results = new Dictionary<string, CMagasin>();

            c.SQLReader(sql.ToString(), (data) =>
            {
                // Dictionary.Add throws if two rows share a store number.
                results.Add(
                    data.DataReader.GetString(0),  // doit-être la même que la clé du login (voir l'appel à  CMagasin.LoadMagasins dans carteGrise.cs)
                    new CMagasin(data.DataReader.GetString(0), data.DataReader.GetInt32(8),
                               data.DataReader.GetString(1), data.DataReader.GetString(2), data.DataReader.GetString(3),
                               data.DataReader.GetString(4), data.DataReader.GetInt64(5),
                               data.DataReader.IsDBNull(6) ? null : (long?)data.DataReader.GetValue(6),
                               data.DataReader.GetString(7)));
            });

            foreach (KeyValuePair<string, CMagasin> item in results)
            {
                // No_Monnaies always has a value here because the constructor takes it as a
                // non-nullable long.
                item.Value.Monnaie = MetierMonnaiesParites.LoadFromParite(c, item.Value.No_Monnaies.Value, Date);

                // A caller-supplied secondary currency overrides every store's own; otherwise the
                // store's double currency is loaded, and with neither MonnaieSecondaire stays
                // null.
                if (MonnaieSD != null)
                {
                    item.Value.MonnaieSecondaire = MonnaieSD;
                }
                else if (item.Value.No_MonnaiesDouble.HasValue)
                {
                    item.Value.MonnaieSecondaire = MetierMonnaiesParites.LoadFromParite(c, item.Value.No_MonnaiesDouble.Value, Date);
                }
            }

            return results;
        }


        /// <summary>
        /// Analyse maps each original to its clone, so a store reached twice in one graph gets a
        /// single copy. MemberwiseClone is shallow, so the clone shares Monnaie and
        /// MonnaieSecondaire with the original.
        /// </summary>
        public override object Clone(Hashtable Analyse)
        {
            if (Analyse.ContainsKey(this))
                return Analyse[this];
            else
            {
                CMagasin M = (CMagasin)MemberwiseClone();
                Analyse.Add(this, M);
                return M;
            }
        }
    }
}
