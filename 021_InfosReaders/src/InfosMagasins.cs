using System.Collections.Generic;
using System.Data;
using DesignProgress;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace InfosReaders
{
    /// <summary>
    /// Un magasin lu de la base : numéro, code, nom ; un dépôt, ou le dépôt qui le sert.
    /// </summary>
    public class InfosMagasin : IInfosReader
    {
        public string NoMagasin = "";
        public int CodeMagasin;
        public string Nom = "";
        public bool IsDepot;
        public string NoDepot = "";
        /// <summary>Le magasin peut recevoir (C) ou émettre (D) des transferts.</summary>
        public bool IsVisibleByTraC = true;
        public bool IsVisibleByTraD = true;

        /// <summary>
        /// Le dépôt qui sert ce magasin (lui-même pour un dépôt), null s'il n'en a pas.
        /// </summary>
        public InfosMagasin Depot;

        /// <summary>La monnaie du magasin (monnaies par magasin.no_monnaies ; vide s'il n'en a pas).</summary>
        public InfosMonnaie Monnaie = new InfosMonnaie();

        public string ToString(IParamsValues UserParams)
        {
            return CodeMagasin + " - " + Nom;
        }

        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Les magasins de la base (Condition : clause WHERE facultative sur l'alias m), rangés par code.
        /// </summary>
        public static InfosMagasins CreateFromBase(Traitment Source, ISqlConnectionsPool Pool, string Condition)
        {
            InfosMagasins res = new InfosMagasins();
            SQLDirectReader r = new SQLDirectReader(Pool,
                "SELECT m.no_magasin, COALESCE(m.code_magasin, 0), COALESCE(m.nom, ''), COALESCE(m.depot, false), m.no_depot, COALESCE(m.visibletrac, true), COALESCE(m.visibletrad, true), mon.no_monnaies, COALESCE(mon.nom, ''), COALESCE(mon.symbole, '') FROM magasin AS m LEFT JOIN monnaies AS mon ON (mon.no_monnaies = m.no_monnaies)"
                + (string.IsNullOrEmpty(Condition) ? "" : " WHERE " + Condition) + " ORDER BY m.code_magasin, m.no_magasin");
            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                    res.Add(new InfosMagasin
                    {
                        NoMagasin = d.GetValue(0).ToString(),
                        CodeMagasin = d.GetInt32(1),
                        Nom = d.GetString(2),
                        IsDepot = d.GetBoolean(3),
                        NoDepot = d.IsDBNull(4) ? "" : d.GetValue(4).ToString(),
                        IsVisibleByTraC = d.GetBoolean(5),
                        IsVisibleByTraD = d.GetBoolean(6),
                        Monnaie = new InfosMonnaie { NoMonnaies = d.IsDBNull(7) ? "" : d.GetValue(7).ToString(), Nom = d.GetString(8), Symbole = d.GetString(9) }
                    });
            };
            r.Execute(Source);
            foreach (InfosMagasin m in res)
                m.Depot = m.IsDepot ? m : res.GetByNo(m.NoDepot);
            return res;
        }
    }

    /// <summary>
    /// Une monnaie lue de la base : numéro, nom, symbole.
    /// </summary>
    public class InfosMonnaie
    {
        public string NoMonnaies = "";
        public string Nom = "";
        public string Symbole = "";
    }

    /// <summary>
    /// Liste de magasins.
    /// </summary>
    public class InfosMagasins : List<InfosMagasin>
    {
        /// <summary>
        /// Le magasin de ce numéro, null s'il n'est pas dans la liste.
        /// </summary>
        public InfosMagasin GetByNo(string NoMagasin)
        {
            return Find(m => m.NoMagasin == NoMagasin);
        }

        /// <summary>
        /// Le magasin de ce numéro ; un magasin vide de ce numéro s'il n'est pas dans la liste.
        /// </summary>
        public InfosMagasin GetByNoSafe(string NoMagasin)
        {
            return GetByNo(NoMagasin) ?? new InfosMagasin { NoMagasin = NoMagasin ?? "" };
        }

        public InfosMagasins GetDepots()
        {
            InfosMagasins res = new InfosMagasins();
            res.AddRange(FindAll(m => m.IsDepot));
            return res;
        }
    }

    /// <summary>
    /// Une collection (saison d'achat) : numéro et libellé.
    /// </summary>
    public class InfosCollection : IInfosReader
    {
        public static readonly InfosCollection Empty = new InfosCollection();

        public string NoCollection = "";
        public string Libelle = "";

        public InfosCollection()
        {
        }

        public InfosCollection(string NoCollection, string Libelle)
        {
            this.NoCollection = NoCollection ?? "";
            this.Libelle = Libelle ?? "";
        }

        public string ToString(IParamsValues UserParams)
        {
            return Libelle;
        }
    }
}
