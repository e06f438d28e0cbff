/*
 * Holds one transfer between shops in memory: header fields, plus a list of lines each holding
 * per-size details, loaded from enttra, ligtra and dettra by ChargerTransfert. Edits change the
 * lines in place. When ModificationAvecAnnulation is on, a line-by-line copy is kept so Rollback
 * can return to it until Commit replaces it. Quantity queries add up requested or remaining
 * quantities over the lines whose shops and model match. Enregistrer and Cloturer write nothing
 * themselves: they return Instructions for the caller to send, taking new row numbers from
 * sequences first so inserts and the references between them agree. Static helpers are shared with
 * MAJTransfert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DesignProgress;
using GestionBase.ClassWrite;
using InfosReaders;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace piu_Transferts
{
    /// <summary>
    /// Un transfert entre magasins (enttra, ses lignes ligtra et leurs tailles dettra) : chargement,
    /// saisie des quantités (annulable), instructions d'enregistrement et de clôture.
    /// </summary>
    public class ManageTransfert
    {
        private readonly IParamsValues _Params;
        private readonly OptionTra _Options;
        private List<ManageTransfertLigne> _Lignes = new List<ManageTransfertLigne>();
        /// <summary>
        /// Snapshot for Rollback; null while undo is off.
        /// </summary>
        private List<ManageTransfertLigne> _Sauvegarde;
        private bool _ModificationAvecAnnulation;

        /// <summary>
        /// "" or "0" means the transfer is not saved yet (see Exists).
        /// </summary>
        public string NoTransfert = "";
        public string CodeTransfert = "";
        public InfosCollection CollectionTransfert;
        public string Libelle = "";
        public DateTime DateTransfert = DateTime.Today;
        public decimal CoefPA = 1;
        public OpTra TypeTransfert = OpTra.Emission;
        public TypeTra MethodeSaisie = TypeTra.MagToMag;
        public OpMaj Statut = OpMaj.None;

        public ManageTransfert(IParamsValues Params, InfosCollection Collection, OptionTra Options)
        {
            _Params = Params;
            _Options = Options;
            // A null collection becomes InfosCollection.Empty, so SetNoCollection can read
            // NoCollection without a null check.
            CollectionTransfert = Collection ?? InfosCollection.Empty;
        }

        public OptionTra Options
        {
            get { return _Options; }
        }

        /// <summary>
        /// Vrai quand le transfert est enregistré (il a un numéro).
        /// </summary>
        public bool Exists
        {
            get { return !string.IsNullOrEmpty(NoTransfert) && NoTransfert != "0"; }
        }

        public List<ManageTransfertLigne> Lignes
        {
            get { return _Lignes; }
        }

        public void SetNoCollection(string NoCollection)
        {
            // The label is kept only when the number is the same; a different number gets an empty
            // label.
            CollectionTransfert = new InfosCollection(NoCollection, CollectionTransfert.NoCollection == NoCollection ? CollectionTransfert.Libelle : "");
        }

        #region Modifications annulables

        /// <summary>
        /// Vrai : l'état des lignes est gardé, Rollback y revient tant que Commit ne l'a pas remplacé.
        /// </summary>
        public bool ModificationAvecAnnulation
        {
            get { return _ModificationAvecAnnulation; }
            set
            {
                _ModificationAvecAnnulation = value;
                // Turning undo on takes the snapshot at that moment; turning it off drops the
                // snapshot, so a later Rollback does nothing.
                _Sauvegarde = value ? Copie(_Lignes) : null;
            }
        }

        public void Commit()
        {
            if (_ModificationAvecAnnulation)
                _Sauvegarde = Copie(_Lignes);
        }

        public void Rollback()
        {
            // Rollback puts in a fresh copy, so the snapshot stays usable for further rollbacks. A
            // list obtained earlier from Lignes is not the new one.
            if (_ModificationAvecAnnulation && _Sauvegarde != null)
                _Lignes = Copie(_Sauvegarde);
        }

        private static List<ManageTransfertLigne> Copie(List<ManageTransfertLigne> Lignes)
        {
            // Each line is copied through its own Copie.
            return Lignes.Select(l => l.Copie()).ToList();
        }

        #endregion

        #region Lignes et stocks

        /// <summary>
        /// Une nouvelle ligne (pas encore enregistrée) de ce modèle entre ces magasins.
        /// </summary>
        public ManageTransfertLigne CreerNouvelleLigne(InfosMagasin MagE, InfosMagasin MagR, string NoCritmod)
        {
            string e = MagE == null ? "" : MagE.NoMagasin, r = MagR == null ? "" : MagR.NoMagasin;
            // An unfinished line (Maj not 2) with the same sender, receiver and model is reused. A
            // null shop counts as "", so there is at most one such line per triple made here.
            ManageTransfertLigne l = _Lignes.Find(x => x.Maj != 2 && x.NoMagasinE == e && x.NoMagasinR == r && x.NoCritmod == (NoCritmod ?? ""));
            if (l != null)
                return l;
            l = new ManageTransfertLigne(this) { NoMagasinE = e, NoMagasinR = r, NoCritmod = NoCritmod ?? "" };
            _Lignes.Add(l);
            return l;
        }

        /// <summary>
        /// Quantité de cette taille du modèle qui part du magasin (EnCours : le reste à transférer,
        /// sinon la quantité demandée).
        /// </summary>
        public int GetQteATransferer(InfosMagasin MagE, string Critmod, TLibTaille Taille, bool EnCours)
        {
            return Somme(l => l.NoMagasinE == MagE.NoMagasin && l.NoCritmod == Critmod, Taille, EnCours);
        }

        /// <summary>
        /// Quantité demandée de la taille de l'article depuis MagE vers le magasin de l'article.
        /// </summary>
        public int GetQteATransferer(InfosArticle Article, InfosMagasin MagE)
        {
            return Somme(l => l.NoMagasinE == MagE.NoMagasin && l.NoMagasinR == Article.NoMagasin && l.NoCritmod == Article.NoCritmod, Article.Taille, false);
        }

        /// <summary>
        /// Quantité de cette taille du modèle qui arrive au magasin.
        /// </summary>
        public int GetQteARecevoir(InfosMagasin MagR, string Critmod, TLibTaille Taille, bool EnCours)
        {
            return Somme(l => l.NoMagasinR == MagR.NoMagasin && l.NoCritmod == Critmod, Taille, EnCours);
        }

        /// <summary>
        /// Quantité de cette taille du modèle qui va de MagE à MagR.
        /// </summary>
        public int GetQteARecevoir(InfosMagasin MagE, InfosMagasin MagR, string Critmod, TLibTaille Taille, bool EnCours)
        {
            // No sender means nothing to receive from it.
            if (MagE == null)
                return 0;
            return Somme(l => l.NoMagasinE == MagE.NoMagasin && l.NoMagasinR == MagR.NoMagasin && l.NoCritmod == Critmod, Taille, EnCours);
        }

        private int Somme(Func<ManageTransfertLigne, bool> Filtre, TLibTaille Taille, bool EnCours)
        {
            // A null size gives 0. Lines without a detail for that size add nothing. For example,
            // two matching lines with 3 and 2 remaining give 5 when EnCours is true.
            if (Taille == null)
                return 0;
            int q = 0;
            foreach (ManageTransfertLigne l in _Lignes.Where(Filtre))
            {
                ManageTransfertDetail d = l.GetDetail(Taille.No_Interne);
                if (d != null)
                    q += EnCours ? d.QteRestante : d.QteDemandee;
            }
            return q;
        }

        /// <summary>
        /// Vrai quand une ligne demande quelque chose.
        /// </summary>
        public bool DoIHaveQteToTransfert()
        {
            return _Lignes.Exists(l => l.CalculTotalQuantiteEnTransfert() > 0);
        }

        /// <summary>
        /// Ôte du modèle les lignes nouvelles qui ne demandent rien (avant l'enregistrement).
        /// </summary>
        public void OptimizeTransfertForCritmod(WorkEnvironment WorkEnv)
        {
            // Only lines not flagged bIsModification and belonging to the working model are
            // dropped, and only when their total is 0.
            _Lignes.RemoveAll(l => !l.bIsModification && l.NoCritmod == WorkEnv.CritMod && l.CalculTotalQuantiteEnTransfert() == 0);
        }

        /// <summary>
        /// Vide la saisie en cours : les lignes nouvelles sont ôtées, les autres ne demandent plus que
        /// ce qui est déjà transféré ou annulé.
        /// </summary>
        public void AnnulerQuantitesLigne()
        {
            // Unsaved lines are dropped. On the others the request is cut back to what is already
            // settled: cancelled 2 and transferred 5 gives requested 7.
            _Lignes.RemoveAll(l => !l.bIsModification);
            foreach (ManageTransfertLigne l in _Lignes)
                foreach (ManageTransfertDetail d in l)
                    d.QteDemandee = d.QteAnnulee + d.QteTransferee;
        }

        /// <summary>
        /// Journal du dernier enregistrement.
        /// </summary>
        public LogWriter LogWriter = new LogWriter();

        /// <summary>
        /// Stock de l'article une fois faits les transferts en cours de ce transfert (reste à transférer
        /// ôté pour l'émetteur, ajouté pour le récepteur).
        /// </summary>
        public int GetQteEnStockApresTransfert(InfosArticle Article)
        {
            int qte = Article.QteEnStock;
            // An article without a number cannot match any detail, so its stock is returned as is.
            if (string.IsNullOrEmpty(Article.NoArticle))
                return qte;
            foreach (ManageTransfertLigne l in _Lignes)
                foreach (ManageTransfertDetail d in l)
                {
                    // An article that is the sender in one detail and the receiver in another gets
                    // both adjustments.
                    if (d.ArticleE != null && d.ArticleE.NoArticle == Article.NoArticle)
                        qte -= d.QteRestante;
                    if (d.ArticleR != null && d.ArticleR.NoArticle == Article.NoArticle)
                        qte += d.QteRestante;
                }
            return qte;
        }

        /// <summary>
        /// La ligne de ce numéro (le transfert de la ligne est chargé s'il ne l'est pas).
        /// </summary>
        public ManageTransfertLigne GetLigneByNoLigTra(Traitment Source, ISqlConnectionsPool Pool, string NoLigTra)
        {
            // Looked up in memory first. Otherwise the line's transfer is found in the database
            // and ChargerTransfert replaces every current line, dropping unsaved edits.
            ManageTransfertLigne l = _Lignes.Find(x => x.NoLigneTransfert == NoLigTra);
            if (l != null)
                return l;
            string noEnt = "";
            SQLDirectReader r = new SQLDirectReader(Pool, "SELECT no_enttra FROM ligtra WHERE no_ligtra = " + Nombre(NoLigTra));
            r.DatasTraitment += (Reader, Result) =>
            {
                if (Result.DataReader.Read() && !Result.DataReader.IsDBNull(0))
                    noEnt = Result.DataReader.GetValue(0).ToString();
            };
            r.Execute(Source);
            // An unknown line number gives null; the result is also null if the reloaded transfer
            // lacks the line.
            if (noEnt == "")
                return null;
            ChargerTransfert(Source, Pool, noEnt);
            return _Lignes.Find(x => x.NoLigneTransfert == NoLigTra);
        }

        /// <summary>
        /// Annule le reste à transférer de la ligne (à enregistrer ensuite).
        /// </summary>
        public void AnnulerQuantitesLigne(Traitment Source, ISqlConnectionsPool Pool, string NoLigTra)
        {
            ManageTransfertLigne l = GetLigneByNoLigTra(Source, Pool, NoLigTra);
            if (l == null)
                return;
            foreach (ManageTransfertDetail d in l)
                d.QteAnnulee = d.QteDemandee - d.QteTransferee;
            l.Operation = ManageTransfertLigne.TypeOperation.AnnulationDemande;
        }

        /// <summary>
        /// Rend à la ligne ce qui en avait été annulé (à enregistrer ensuite).
        /// </summary>
        public void RestaurerQuantitesLigne(Traitment Source, ISqlConnectionsPool Pool, string NoLigTra)
        {
            ManageTransfertLigne l = GetLigneByNoLigTra(Source, Pool, NoLigTra);
            if (l == null)
                return;
            foreach (ManageTransfertDetail d in l)
                d.QteAnnulee = 0;
            l.Operation = ManageTransfertLigne.TypeOperation.Demande;
        }

        /// <summary>
        /// Les lignes pas encore mises à jour que choisissent les arguments.
        /// </summary>
        public List<ManageTransfertLigne> GetLinesToMaj(Traitment Source, ISqlConnectionsPool Pool, MiseAJourArgs Args)
        {
            // Loads from the database only when the transfer is saved and no lines are in memory.
            if (Exists && _Lignes.Count == 0)
                ChargerTransfert(Source, Pool, NoTransfert);
            return _Lignes.Where(l => l.Maj != 2 && Choisie(Args, l.NoLigneTransfert, l.CodeLigne, l.NoMagasinE, l.NoMagasinR)).ToList();
        }

        /// <summary>
        /// Vrai quand la ligne est parmi celles que choisissent les arguments (numéros, magasins, plage de codes).
        /// </summary>
        public static bool Choisie(MiseAJourArgs Args, string NoLigTra, string CodeLigne, string NoMagasinE, string NoMagasinR)
        {
            // Each criterion applies only when set. A line code that does not parse counts as 0,
            // and a bound that does not parse is ignored. With bounds "5" and "8", code "7" is
            // chosen and code "abc" (0) is not.
            if (Args.NoLigTras != null && Args.NoLigTras.Length > 0 && !Args.NoLigTras.Contains(NoLigTra))
                return false;
            if (!string.IsNullOrEmpty(Args.NoMagasinE) && Args.NoMagasinE != NoMagasinE)
                return false;
            if (!string.IsNullOrEmpty(Args.NoMagasinR) && Args.NoMagasinR != NoMagasinR)
                return false;
            long code;
            long.TryParse(CodeLigne, out code);
            long borne;
            if (long.TryParse(Args.CodeLigTraDebut, out borne) && code < borne)
                return false;
            if (long.TryParse(Args.CodeLigTraFin, out borne) && code > borne)
                return false;
            return true;
        }

        #endregion

        #region Base

        /// <summary>
        /// Charge le transfert de ce numéro, ses lignes et leurs tailles (un numéro vide : transfert neuf).
        /// </summary>
        public void ChargerTransfert(Traitment Source, ISqlConnectionsPool Pool, string No)
        {
            // Cleared first, so an empty number leaves a new transfer with no lines; header fields
            // other than NoTransfert keep their previous values.
            _Lignes = new List<ManageTransfertLigne>();
            NoTransfert = "";
            if (string.IsNullOrEmpty(No))
                return;
            string n = Nombre(No);
            SQLDirectReader r = new SQLDirectReader(Pool,
                "SELECT e.code_ent, e.no_collection, COALESCE(c.libelle, ''), COALESCE(e.libelle, ''), e.date_ent, COALESCE(e.coef_pa, 1), COALESCE(e.optra, 0), COALESCE(e.typetra, 0), COALESCE(e.maj, 0)"
                + " FROM enttra AS e LEFT JOIN collection AS c ON (c.no_collection = e.no_collection) WHERE e.no_enttra = " + n);
            r.DatasTraitment += (Reader, Result) =>
            {
                IDataReader d = Result.DataReader;
                // NoTransfert stays "" when the header is not found, because it is set only after
                // a successful read.
                if (!d.Read())
                    throw new ArgumentException("Transfert inconnu : " + No);
                NoTransfert = n;
                CodeTransfert = d.IsDBNull(0) ? "" : d.GetValue(0).ToString();
                CollectionTransfert = new InfosCollection(d.IsDBNull(1) ? "" : d.GetValue(1).ToString(), d.GetString(2));
                Libelle = d.GetString(3);
                DateTransfert = d.IsDBNull(4) ? DateTime.Today : d.GetDateTime(4);
                CoefPA = d.GetDecimal(5);
                TypeTransfert = (OpTra)d.GetInt32(6);
                MethodeSaisie = (TypeTra)d.GetInt32(7);
                Statut = (OpMaj)d.GetInt32(8);
            };
            r.Execute(Source);

            Dictionary<string, ManageTransfertLigne> lignes = new Dictionary<string, ManageTransfertLigne>();
            SQLDirectReader rl = new SQLDirectReader(Pool,
                "SELECT no_ligtra, code_ligne, no_critmod, no_magasind, no_magasinc, COALESCE(maj, 0) FROM ligtra WHERE no_enttra = " + n + " ORDER BY code_ligne, no_ligtra");
            rl.DatasTraitment += (Reader, Result) =>
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                {
                    ManageTransfertLigne l = new ManageTransfertLigne(this)
                    {
                        NoLigneTransfert = d.GetValue(0).ToString(),
                        CodeLigne = Texte(d, 1),
                        NoCritmod = Texte(d, 2),
                        NoMagasinE = Texte(d, 3),
                        NoMagasinR = Texte(d, 4),
                        Maj = d.GetInt32(5)
                    };
                    // Index used by the details query to attach each row to its line.
                    lignes[l.NoLigneTransfert] = l;
                    _Lignes.Add(l);
                }
            };
            rl.Execute(Source);

            TGrille_Taille tailles = new TGrille_Taille();
            SQLDirectReader rd = new SQLDirectReader(Pool,
                "SELECT d.no_dettra, d.no_ligtra, d.no_libtaille, COALESCE(t.libelle, ''), COALESCE(t.ordre, 0), d.no_articled, COALESCE(ad.stock, 0), d.no_articlec, COALESCE(ac.stock, 0),"
                + " COALESCE(d.qt_d, 0), COALESCE(d.qt_a, 0), COALESCE(d.qt_t, 0)"
                + " FROM dettra AS d JOIN ligtra AS l ON (l.no_ligtra = d.no_ligtra) LEFT JOIN libtaille AS t ON (t.no_libtaille = d.no_libtaille)"
                + " LEFT JOIN article AS ad ON (ad.no_article = d.no_articled) LEFT JOIN article AS ac ON (ac.no_article = d.no_articlec)"
                + " WHERE l.no_enttra = " + n + " ORDER BY t.ordre");
            // Details come ordered by size order, so each line's details are in that order.
            rd.DatasTraitment += (Reader, Result) =>
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                {
                    ManageTransfertLigne l;
                    if (!lignes.TryGetValue(d.GetValue(1).ToString(), out l))
                        continue;
                    TLibTaille taille = tailles.Ajouter(Texte(d, 2), d.GetString(3), d.GetInt32(4));
                    // Each side's article takes its shop from the line and shares the line's model
                    // and the size from the grid.
                    l._Details.Add(new ManageTransfertDetail
                    {
                        NoDetTra = d.GetValue(0).ToString(),
                        NoLibTaille = Texte(d, 2),
                        ArticleE = new InfosArticle { NoArticle = Texte(d, 5), QteEnStock = d.GetInt32(6), NoMagasin = l.NoMagasinE, NoCritmod = l.NoCritmod, Taille = taille },
                        ArticleR = new InfosArticle { NoArticle = Texte(d, 7), QteEnStock = d.GetInt32(8), NoMagasin = l.NoMagasinR, NoCritmod = l.NoCritmod, Taille = taille },
                        QteDemandee = d.GetInt32(9),
                        QteAnnulee = d.GetInt32(10),
                        QteTransferee = d.GetInt32(11)
                    });
                }
            };
            rd.Execute(Source);
            // The snapshot is retaken after loading, so Rollback returns to the loaded state.
            if (_ModificationAvecAnnulation)
                _Sauvegarde = Copie(_Lignes);
        }

        /// <summary>
        /// Instructions qui écrivent le transfert : l'entête, les lignes et leurs tailles (créées ou mises
        /// à jour) et les articles récepteurs à créer. Les numéros des créations sont pris d'avance aux
        /// séquences, si bien que le transfert se recharge par son numéro après l'envoi.
        /// </summary>
        public Instructions Enregistrer(Traitment Source, ISqlConnectionsPool Pool)
        {
            Instructions res = new Instructions();
            LogWriter = new LogWriter("Transfert " + Libelle, TypeLogApplicatif.Information, Pool.BaseSchema);
            // The connection is used only for sequence and MAX queries and is released in finally,
            // even when one throws.
            IDbConnection cnx = Pool.GetConnection();
            try
            {
                bool nouveau = !Exists;
                if (nouveau)
                {
                    // The code is the highest existing code plus one: if the highest is 41, the
                    // new one is 42.
                    NoTransfert = Numero(Scalaire(cnx, "SELECT nextval(pg_get_serial_sequence('enttra', 'no_enttra'))"));
                    CodeTransfert = Scalaire(cnx, "SELECT COALESCE(MAX(code_ent), 0) + 1 FROM enttra");
                }
                List<Field> champs = new List<Field>
                {
                    new Field("no_collection", Nul(CollectionTransfert.NoCollection)),
                    new Field("libelle", Libelle ?? ""),
                    new Field("date_ent", DateTransfert),
                    new Field("coef_pa", CoefPA),
                    new Field("optra", (int)TypeTransfert),
                    new Field("typetra", (int)MethodeSaisie)
                };
                // Number, code and maj are set only on insert; an update leaves them as stored.
                if (nouveau)
                {
                    champs.Add(new Field("no_enttra", NoTransfert));
                    champs.Add(new Field("code_ent", CodeTransfert));
                    champs.Add(new Field("maj", (int)OpMaj.None));
                    res.Add(new InstructionInsert("enttra", champs));
                }
                else
                    res.Add(new InstructionUpdate("enttra", champs, NoTransfert));

                // New lines are numbered after the highest code already stored for this transfer;
                // for a new transfer the first is "1".
                int code = Convert.ToInt32(Scalaire(cnx, "SELECT COALESCE(MAX(code_ligne), 0) FROM ligtra WHERE no_enttra = " + Nombre(NoTransfert)));
                foreach (ManageTransfertLigne l in _Lignes)
                {
                    // New lines asking for nothing are not written.
                    if (!l.bIsModification && l.CalculTotalQuantiteEnTransfert() == 0)
                        continue;
                    List<Field> cl = new List<Field>
                    {
                        new Field("no_critmod", Nul(l.NoCritmod)),
                        new Field("no_magasind", Nul(l.NoMagasinE)),
                        new Field("no_magasinc", Nul(l.NoMagasinR)),
                        new Field("qt_d", l.Sum(d => d.QteDemandee)),
                        new Field("qt_a", l.Sum(d => d.QteAnnulee)),
                        new Field("qt_t", l.Sum(d => d.QteTransferee)),
                        new Field("maj", l.Maj)
                    };
                    if (!l.bIsModification)
                    {
                        // The line number is taken before its details, so the dettra inserts can
                        // refer to it.
                        l.NoLigneTransfert = Numero(Scalaire(cnx, "SELECT nextval(pg_get_serial_sequence('ligtra', 'no_ligtra'))"));
                        l.CodeLigne = (++code).ToString(CultureInfo.InvariantCulture);
                        cl.Add(new Field("no_ligtra", l.NoLigneTransfert));
                        cl.Add(new Field("no_enttra", NoTransfert));
                        cl.Add(new Field("code_ligne", l.CodeLigne));
                        res.Add(new InstructionInsert("ligtra", cl));
                    }
                    else
                        res.Add(new InstructionUpdate("ligtra", cl, l.NoLigneTransfert));

                    foreach (ManageTransfertDetail d in l)
                    {
                        // An article still to be created gets its number and an insert with stock
                        // 0 before the detail that refers to it. The number is written back into
                        // the InfosArticle.
                        foreach (InfosArticle a in new[] { d.ArticleE, d.ArticleR })
                            if (a != null && a.NoArticle == "")
                            {
                                a.NoArticle = Numero(Scalaire(cnx, "SELECT nextval(pg_get_serial_sequence('article', 'no_article'))"));
                                res.Add(new InstructionInsert("article", new Field("no_article", a.NoArticle), new Field("no_critmod", Nul(a.NoCritmod)),
                                    new Field("no_libtaille", Nul(d.NoLibTaille)), new Field("no_magasin", Nul(a.NoMagasin)), new Field("stock", 0)));
                            }
                        List<Field> cd = new List<Field>
                        {
                            new Field("no_libtaille", Nul(d.NoLibTaille)),
                            new Field("no_articled", d.ArticleE == null ? null : Nul(d.ArticleE.NoArticle)),
                            new Field("no_articlec", d.ArticleR == null ? null : Nul(d.ArticleR.NoArticle)),
                            new Field("qt_d", d.QteDemandee),
                            new Field("qt_a", d.QteAnnulee),
                            new Field("qt_t", d.QteTransferee)
                        };
                        // An empty NoDetTra means a new row, inserted under the line; otherwise
                        // the row is updated by its number.
                        if (d.NoDetTra == "")
                        {
                            cd.Add(new Field("no_ligtra", l.NoLigneTransfert));
                            res.Add(new InstructionInsert("dettra", cd));
                        }
                        else
                            res.Add(new InstructionUpdate("dettra", cd, d.NoDetTra));
                    }
                }
            }
            finally
            {
                Pool.ReleaseConnection(cnx);
            }
            LogWriter.Add("Transfert " + CodeTransfert + " : " + _Lignes.Count + " ligne(s), " + _Lignes.Sum(l => l.CalculTotalQuantiteEnTransfert()) + " pièce(s) demandée(s)", Typeligne.Normal);
            // The log entry is written by the same instruction set, after all table writes.
            res.Add(LogWriter.InstructionsWrite());
            return res;
        }

        /// <summary>
        /// Instructions qui clôturent le transfert : le reste des lignes est annulé, les lignes sont
        /// marquées mises à jour et le transfert terminé.
        /// </summary>
        public Instructions Cloturer()
        {
            Instructions res = new Instructions();
            foreach (ManageTransfertLigne l in _Lignes)
            {
                // Only lines flagged bIsModification are closed; unsaved lines are ignored.
                if (!l.bIsModification)
                    continue;
                foreach (ManageTransfertDetail d in l)
                    if (d.NoDetTra != "" && d.QteRestante != 0)
                        res.Add(new InstructionUpdate("dettra", new Field("qt_a", d.QteDemandee - d.QteTransferee), d.NoDetTra));
                res.Add(new InstructionUpdate("ligtra", new[] { new Field("maj", 2), new Field("qt_a", l.Sum(d => d.QteDemandee - d.QteTransferee)) }, l.NoLigneTransfert));
            }
            res.Add(new InstructionUpdate("enttra", new Field("maj", (int)OpMaj.Terminee), NoTransfert));
            return res;
        }

        #endregion

        #region Outils

        /// <summary>
        /// Le numéro comme entier SQL (lève FormatException s'il n'en est pas un).
        /// </summary>
        internal static string Nombre(string No)
        {
            // " 0012 " becomes "12"; null or empty text throws FormatException.
            return long.Parse((No ?? "").Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        internal static object Nul(string No)
        {
            // Empty text is written as SQL NULL.
            return string.IsNullOrEmpty(No) ? null : No;
        }

        internal static string Texte(IDataReader d, int i)
        {
            // A NULL column reads as "".
            return d.IsDBNull(i) ? "" : Convert.ToString(d.GetValue(i), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Le numéro d'une création pris à sa séquence : la valeur porte le NUR de cette base dans ses
        /// 14 bits bas, comme les numéros que le réplicateur donne.
        /// </summary>
        internal static string Numero(string Sequence)
        {
            // Multiplying by 16384 shifts the sequence value left by 14 bits before NUR is added.
            // For example, sequence 5 with NUR 3 gives 81923.
            return (Convert.ToInt64(Sequence, CultureInfo.InvariantCulture) * 16384 + logger.ULog.AppLog.NUR).ToString(CultureInfo.InvariantCulture);
        }

        internal static string Scalaire(IDbConnection Cnx, string Sql)
        {
            using (IDbCommand c = Cnx.CreateCommand())
            {
                c.CommandText = Sql;
                // A query returning no row gives "".
                return Convert.ToString(c.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        #endregion
    }
}
