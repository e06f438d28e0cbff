using System.Collections.Generic;
using System.Data;
using DesignProgress;
using GestionBase.ClassWrite;
using InfosReaders;
using RepGestionSQL;

namespace piu_Transferts
{
    /// <summary>
    /// Ce que la saisie d'un modèle à transférer lit : les magasins, la grille de tailles du modèle et
    /// ses articles (stock par magasin et taille).
    /// </summary>
    public class WorkEnvironment
    {
        private readonly Dictionary<string, List<InfosArticle>> _Articles = new Dictionary<string, List<InfosArticle>>();

        public InfosMagasins Magasins;
        public readonly ManageTransfert ManageTransfert;
        public string CritMod = "";
        public TGrille_Taille Grille_Taille;

        public WorkEnvironment(InfosMagasins Magasins, ManageTransfert Transfert)
        {
            this.Magasins = Magasins ?? new InfosMagasins();
            ManageTransfert = Transfert;
        }

        /// <summary>
        /// Vrai quand un modèle est chargé avec une grille de tailles : la saisie est possible.
        /// </summary>
        public bool IsSanitized
        {
            get { return CritMod != "" && Grille_Taille != null && Grille_Taille.LibTailles.Count > 0; }
        }

        public static WorkEnvironment CreateForNoCritmod(Traitment Source, ISqlConnectionsPool Pool, InfosMagasins Magasins, ManageTransfert Transfert, string NoCritmod)
        {
            WorkEnvironment w = new WorkEnvironment(Magasins, Transfert);
            w.SetupForNoCritmod(Source, Pool, NoCritmod);
            return w;
        }

        /// <summary>
        /// Charge le modèle : ses articles de tous les magasins et la grille de leurs tailles.
        /// </summary>
        public void SetupForNoCritmod(Traitment Source, ISqlConnectionsPool Pool, string NoCritmod)
        {
            CritMod = NoCritmod ?? "";
            Grille_Taille = new TGrille_Taille();
            _Articles.Clear();
            if (CritMod == "")
                return;
            SQLDirectReader r = new SQLDirectReader(Pool,
                "SELECT a.no_article, a.no_magasin, a.no_libtaille, COALESCE(t.libelle, ''), COALESCE(t.ordre, 0), COALESCE(a.stock, 0), COALESCE(a.qvt, 0)"
                + " FROM article AS a LEFT JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille)"
                + " WHERE a.no_critmod = " + ManageTransfert.Nombre(CritMod) + " AND COALESCE(a.quarantaine, 0) = 0 ORDER BY t.ordre, a.no_article");
            r.DatasTraitment += (Reader, Result) =>
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                {
                    InfosArticle a = new InfosArticle
                    {
                        NoArticle = d.GetValue(0).ToString(),
                        NoMagasin = ManageTransfert.Texte(d, 1),
                        NoCritmod = CritMod,
                        Taille = d.IsDBNull(2) ? null : Grille_Taille.Ajouter(ManageTransfert.Texte(d, 2), d.GetString(3), d.GetInt32(4)),
                        QteEnStock = d.GetInt32(5),
                        QteVendue = d.GetInt32(6)
                    };
                    Ajouter(a);
                }
            };
            r.Execute(Source);
        }

        /// <summary>
        /// Vrai quand un des magasins est un dépôt.
        /// </summary>
        public bool IsThereDepot()
        {
            return Magasins.Exists(m => m.IsDepot);
        }

        private void Ajouter(InfosArticle Article)
        {
            List<InfosArticle> l;
            if (!_Articles.TryGetValue(Article.NoMagasin, out l))
                _Articles[Article.NoMagasin] = l = new List<InfosArticle>();
            l.Add(Article);
        }

        /// <summary>
        /// Le magasin de ce numéro (un magasin vide de ce numéro s'il n'est pas connu).
        /// </summary>
        public InfosMagasin GetMagasin(string NoMagasin)
        {
            return Magasins.GetByNoSafe(NoMagasin);
        }

        public List<InfosArticle> GetArticlesForMagasin(string NoMagasin)
        {
            List<InfosArticle> l;
            return _Articles.TryGetValue(NoMagasin ?? "", out l) ? l : new List<InfosArticle>();
        }

        public InfosArticle GetArticleForMagasinAndTaille(string NoMagasin, string NoLibTaille)
        {
            return GetArticlesForMagasin(NoMagasin).Find(a => a.Taille != null && a.Taille.No_Interne == NoLibTaille);
        }

        /// <summary>
        /// L'article récepteur : ArtR s'il existe, sinon celui du magasin récepteur à la taille de ArtE,
        /// sinon un article à créer (sans numéro) de cette taille dans ce magasin ; null sans ArtE.
        /// </summary>
        public InfosArticle AssumeExistsArticleR(InfosArticle ArtR, InfosArticle ArtE, InfosMagasin MagR)
        {
            if (ArtR != null)
                return ArtR;
            if (ArtE == null || MagR == null || ArtE.Taille == null)
                return null;
            InfosArticle a = GetArticleForMagasinAndTaille(MagR.NoMagasin, ArtE.Taille.No_Interne);
            if (a == null)
            {
                a = new InfosArticle { NoMagasin = MagR.NoMagasin, NoCritmod = ArtE.NoCritmod, Taille = ArtE.Taille };
                Ajouter(a);
            }
            return a;
        }
    }
}
