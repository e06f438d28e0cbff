using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Champ dont la valeur est le numéro d'une ligne pas encore écrite : l'insertion qui le porte sous
    /// le nom de sa clé (no_&lt;table&gt;) lui donne ce numéro, que les instructions suivantes lisent.
    /// </summary>
    [Serializable]
    public class MagicField : Field
    {
        private readonly MagicNumber _Magic = MagicNumber.CreateMagic();

        public MagicField(string Name)
            : base(Name, null)
        {
        }

        public MagicField(string Name, object Value)
            : base(Name, Value)
        {
        }

        /// <summary>
        /// Champ dont la valeur est la clé de la ligne repérée par Magic (connue une fois la ligne écrite).
        /// </summary>
        public MagicField(string Name, object Value, MagicNumber Magic)
            : base(Name, Value)
        {
            _Magic = Magic;
        }

        public string MagicID
        {
            get { return _Magic.ToString(); }
        }
    }

    /// <summary>
    /// Création d'un article (et les prix d'un article voisin pour en créer un).
    /// </summary>
    [Serializable]
    public class InstArticle : InstructionInsert
    {
        public InstArticle(string No_Critmod, string No_Magasin, string No_LibTaille)
            : base("article", new Field("no_critmod", No_Critmod), new Field("no_magasin", No_Magasin), new Field("no_libtaille", No_LibTaille))
        {
        }

        public InstArticle(Field[] Fields)
            : base("article", Fields)
        {
        }

        public InstArticle(MagicField No_Article, params Field[] Fields)
            : base("article", new Field[] { No_Article }.Concat(Fields))
        {
        }

        /// <summary>
        /// Prix d'un article du même modèle (même taille et même magasin de préférence), arrondis.
        /// </summary>
        public class GuessPrice
        {
            public decimal PA, PCF, PVA, PVB, PVC, PVD, PVE, PVF;

            public bool FindPrice(ContexteReplicateur Contexte, bool Pm, string No_Critmod, string No_Magasin, string No_LibTaille, string No_Monnaies, string MonnaieDefaut, int TailleDecimal)
            {
                bool trouve = false;
                string sql = string.Format("SELECT pa, pa_hc, pva, pvb, pvc, pvd, pve, pvf FROM article WHERE no_critmod = {0} AND (pa <> 0 OR pva <> 0) "
                    + "ORDER BY (no_magasin = {1}) DESC, (no_libtaille = {2}) DESC LIMIT 1",
                    Convert.ToInt64(No_Critmod), Convert.ToInt64(string.IsNullOrEmpty(No_Magasin) ? "0" : No_Magasin), Convert.ToInt64(string.IsNullOrEmpty(No_LibTaille) ? "0" : No_LibTaille));
                Contexte.SQLReader(sql, r =>
                {
                    int d = Math.Max(TailleDecimal, 0);
                    PA = Math.Round(r.DataReader.GetDecimal(0), d);
                    PCF = Math.Round(r.DataReader.GetDecimal(1), d);
                    PVA = Math.Round(r.DataReader.GetDecimal(2), d);
                    PVB = Math.Round(r.DataReader.GetDecimal(3), d);
                    PVC = Math.Round(r.DataReader.GetDecimal(4), d);
                    PVD = Math.Round(r.DataReader.GetDecimal(5), d);
                    PVE = Math.Round(r.DataReader.GetDecimal(6), d);
                    PVF = Math.Round(r.DataReader.GetDecimal(7), d);
                    if (PCF == 0)
                        PCF = PA;
                    trouve = true;
                });
                return trouve;
            }
        }
    }

    /// <summary>
    /// Plan d'achat d'un modèle dans un magasin (table plantachat) : quantités et valeurs par taille,
    /// en commande (Cde) ou en mouvement (Mvt) ; un mouvement ajoute aussi sa quantité au stock des articles.
    /// </summary>
    public static class InstPlantAchat
    {
        public enum TypeMouvement
        {
            Mvt = 0,
            Cde = 1,
            // Les bons copiés donnent leurs quantités déjà signées : sortie et entrée sont des mouvements.
            Sortie = Mvt,
            Entre = Mvt
        }

        /// <summary>
        /// Les bons d'achat (genres jusqu'à 63) entrent dans le plan d'achat ; les corrections et les annulations non.
        /// </summary>
        public static bool GetTypeMvt(RepCommon.TypeMvt Type)
        {
            return (int)Type < 64;
        }

        public class NiveauTaille
        {
            public string No_LibTaille;
            public int Qte;
            public decimal PA;
        }
    }

    [Serializable]
    public class GenPlan : Instruction
    {
        public Fields Cle;
        public List<InstPlantAchat.NiveauTaille> NTailles;
        public InstPlantAchat.TypeMouvement Type;

        /// <summary>
        /// Cle : no_magasin, no_critmod, no_collection, date.
        /// </summary>
        public GenPlan(Field[] Cle, List<InstPlantAchat.NiveauTaille> Tailles, InstPlantAchat.TypeMouvement Type)
            : base("plantachat")
        {
            this.Cle = new Fields(Cle);
            this.NTailles = Tailles;
            this.Type = Type;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            object mag = Cle.ReturnObject("no_magasin").Value, critmod = Cle.ReturnObject("no_critmod").Value;
            Field coll = Cle.ReturnObject("no_collection"), date = Cle.ReturnObject("date");
            string qte = Type == InstPlantAchat.TypeMouvement.Mvt ? "qte_mvt" : "qte_cde";
            string val = Type == InstPlantAchat.TypeMouvement.Mvt ? "pa_mvt" : "pa_cde";
            foreach (InstPlantAchat.NiveauTaille t in NTailles)
            {
                Fields champs = new Fields(new Field[] { new Field(qte, t.Qte), new Field(val, t.PA) });
                string condition = "no_magasin = {0} AND no_critmod = {1} AND no_libtaille = {2}";
                object[] valeurs = new object[] { mag, critmod, t.No_LibTaille };
                if (Contexte.Ajouter(Table, champs, condition, valeurs) == 0)
                {
                    Fields ligne = new Fields(Cle.Where(f => f != coll || !string.IsNullOrEmpty(f.ValeurSQL())));
                    ligne.Add(new Field("no_libtaille", t.No_LibTaille));
                    ligne.AddRange(champs);
                    Contexte.Inserer(Table, ligne);
                }
                if (Type == InstPlantAchat.TypeMouvement.Mvt && t.Qte != 0)
                    Contexte.Ajouter("article", new Fields(new Field[] { new Field("stock", t.Qte) }), condition, valeurs);
            }
            return null;
        }
    }

    /// <summary>
    /// Prix d'achat moyen pondéré (pamp) des articles d'un modèle dans un magasin (d'une taille, si
    /// donnée) après l'entrée de Qte pièces au prix PA : le stock de ces articles compte déjà l'entrée,
    /// l'ancien pamp est celui qu'ils partagent (le plus haut).
    /// </summary>
    [Serializable]
    public class InstMajPAMP : Instruction
    {
        public string No_Critmod, No_Magasin, No_LibTaille;
        public decimal PA;
        public int Qte;

        public InstMajPAMP(string No_Critmod, string No_Magasin, decimal PA, int Qte)
            : this(No_Critmod, No_Magasin, null, PA, Qte)
        {
        }

        public InstMajPAMP(string No_Critmod, string No_Magasin, string No_LibTaille, decimal PA, int Qte)
            : base("article")
        {
            this.No_Critmod = No_Critmod;
            this.No_Magasin = No_Magasin;
            this.No_LibTaille = No_LibTaille;
            this.PA = PA;
            this.Qte = Qte;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            string filtre = "no_critmod = {0}::bigint AND no_magasin = {1}::bigint" + (string.IsNullOrEmpty(No_LibTaille) ? "" : " AND no_libtaille = {4}::bigint");
            Contexte.Executer("UPDATE article SET pamp = m.v FROM (SELECT CASE WHEN SUM(stock) > {3}::integer "
                + "THEN round((MAX(COALESCE(pamp, 0)) * (SUM(stock) - {3}::integer) + {2}::numeric * {3}::integer) / SUM(stock), 4) ELSE {2}::numeric END AS v "
                + "FROM article WHERE " + filtre + ") AS m WHERE " + filtre, No_Critmod, No_Magasin, PA, Qte, No_LibTaille ?? "");
            return null;
        }
    }

    /// <summary>
    /// Nouveaux prix (achat hors coefficient, achat, vente) des articles d'un modèle dans un magasin ;
    /// un prix à zéro n'est pas changé. En Recalcul, les prix sont tenus par taille et déjà écrits
    /// article par article : aucune autre taille ne prend ceux-ci.
    /// </summary>
    [Serializable]
    public class InstMajPrix : Instruction
    {
        public string No_Critmod, No_Magasin;
        public decimal PAHC, PA, PV;
        public Tarification Tarification;

        public InstMajPrix(string No_Critmod, string No_Magasin, decimal PAHC, decimal PA, decimal PV, Tarification Tarification)
            : base("article")
        {
            this.No_Critmod = No_Critmod;
            this.No_Magasin = No_Magasin;
            this.PAHC = PAHC;
            this.PA = PA;
            this.PV = PV;
            this.Tarification = Tarification;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Fields champs = new Fields();
            if (PAHC != 0) champs.Add(new Field("pa_hc", PAHC));
            if (PA != 0) champs.Add(new Field("pa", PA));
            if (PV != 0) champs.Add(new Field("pva", PV));
            if (champs.Count > 0 && Tarification != Tarification.Recalcul)
                Contexte.MettreAJour("article", champs, "no_critmod = {0} AND no_magasin = {1}", new object[] { No_Critmod, No_Magasin });
            return null;
        }
    }

    /// <summary>
    /// Livraison d'un détail de commande : ajoute les quantités livrée et annulée (detcde.qt_liv, qt_ann).
    /// </summary>
    [Serializable]
    public class InstMajCde : Instruction
    {
        public string No_DetCde;
        public int Qt_Liv, Qt_Ann;
        public string No_DetMvt;

        public InstMajCde(string No_DetCde, int Qt_Liv, int Qt_Ann, string No_DetMvt, bool Erreur)
            : base("detcde")
        {
            this.No_DetCde = No_DetCde;
            this.Qt_Liv = Qt_Liv;
            this.Qt_Ann = Qt_Ann;
            this.No_DetMvt = No_DetMvt;
            this.Erreur = Erreur;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            int n = Contexte.Ajouter("detcde", new Fields(new Field[] { new Field("qt_liv", Qt_Liv), new Field("qt_ann", Qt_Ann) }), "no_detcde = {0}", new object[] { No_DetCde });
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune ligne detcde n° " + No_DetCde);
            return null;
        }
    }
}
