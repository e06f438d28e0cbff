using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Identifiant unique en mémoire d'un objet pas encore écrit (la base n'en garde pas trace).
    /// </summary>
    [Serializable]
    public class MagicNumber
    {
        private static int _Dernier;

        public uint Magic;

        public static MagicNumber CreateMagic()
        {
            return new MagicNumber { Magic = (uint)Interlocked.Increment(ref _Dernier) };
        }

        public override string ToString()
        {
            return Magic.ToString();
        }
    }

    /// <summary>
    /// Mise à jour de la ligne no_&lt;table&gt; = No_Interne (écriture d'un objet repéré par son MagicNumber).
    /// </summary>
    [Serializable]
    public class InsUpdateMagic : InstructionUpdate
    {
        public InsUpdateMagic(string Table, Field[] Fields, string No_Interne)
            : base(Table, Fields, No_Interne)
        {
        }

        public InsUpdateMagic(string Table, Field Field, string No_Interne)
            : base(Table, new[] { Field }, No_Interne)
        {
        }

        public InsUpdateMagic(string Table, Fields Fields, string No_Interne)
            : base(Table, Fields.ToArray(), No_Interne)
        {
        }

        /// <summary>
        /// Ligne repérée par le champ magique de sa clé (numéro connu une fois la ligne insérée).
        /// </summary>
        public MagicField Magic;

        public InsUpdateMagic(string Table, Field[] Fields, MagicField Magic)
            : base(Table, Fields, null)
        {
            this.Magic = Magic;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            if (Magic != null)
                No_Interne = Field.ValeurSQL(Magic.Value);
            return base.Appliquer(Contexte);
        }
    }

    /// <summary>
    /// Mise à jour de la ligne dont on connaît le numéro interne (no_&lt;table&gt;).
    /// </summary>
    [Serializable]
    public class InstUpdateNoInterne : InstructionUpdate
    {
        public InstUpdateNoInterne(string Table, Field[] Fields, string No_Interne)
            : base(Table, Fields, No_Interne)
        {
        }
    }

    /// <summary>
    /// Insertion d'une ligne (écriture d'un objet repéré par son MagicNumber).
    /// </summary>
    [Serializable]
    public class InsInsertMagic : InstructionInsert
    {
        public InsInsertMagic(string Table, params Field[] Fields)
            : base(Table, Fields)
        {
        }

        public InsInsertMagic(string Table, Field[] Fields, params AutoCalCul[] AutoCalCuls)
            : base(Table, Fields, AutoCalCuls)
        {
        }
    }

    /// <summary>
    /// Ajoute les valeurs des champs aux colonnes de la ligne no_&lt;table&gt; = No_Interne
    /// (colonne = colonne + valeur).
    /// </summary>
    [Serializable]
    public class InstMaj : InstructionIU
    {
        public string No_Interne;

        public InstMaj(string Table, string No_Interne, bool Erreur, params Field[] Fields)
            : base(Table, Fields)
        {
            this.No_Interne = No_Interne;
            this.Erreur = Erreur;
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            if (Fields.Count == 0)
                return No_Interne;
            int n = Contexte.Ajouter(Table, Fields, ColonneCle + " = {0}", new object[] { No_Interne });
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune ligne " + Table + " n° " + No_Interne);
            return No_Interne;
        }
    }

    /// <summary>
    /// Ajoute les quantités des champs (qvt, qvs ...) à l'article.
    /// </summary>
    [Serializable]
    public class InstMajArticle : InstMaj
    {
        public InstMajArticle(string No_Article, bool Erreur, params Field[] Fields)
            : base("article", No_Article, Erreur, Fields)
        {
        }
    }

    /// <summary>
    /// Reporte un détail de vente sur son article (quantité vendue qvt, en sens inverse si Negatif)
    /// et le marque mis à jour (maj = 0). Sans colonne qvt, l'article n'est pas touché.
    /// </summary>
    [Serializable]
    public class InstMajDetvte : Instruction
    {
        public string No_DetVte;
        public bool Negatif;

        public InstMajDetvte(string No_DetVte)
            : base("detvte")
        {
            this.No_DetVte = No_DetVte;
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
            if (Colonne == ColonneCle && string.IsNullOrEmpty(No_DetVte))
                No_DetVte = Valeur;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            if (Contexte.AColonnes("article", "qvt"))
                Contexte.Executer("UPDATE article SET qvt = COALESCE(qvt, 0) + (CASE WHEN {1} THEN -1 ELSE 1 END) * d.qt_vte FROM detvte AS d WHERE d.no_detvte = {0} AND article.no_article = d.no_article",
                    No_DetVte, Negatif);
            Contexte.Executer("UPDATE detvte SET maj = 0 WHERE no_detvte = {0}", No_DetVte);
            return null;
        }
    }

    /// <summary>
    /// Ajoute les cumuls d'une vente à la carte de fidélité et recalcule sa date de validité : date fixe,
    /// ou date de la vente plus NBJour jours (dernière autre vente de la carte quand No_LigVteExcud
    /// nomme une ligne annulée).
    /// </summary>
    [Serializable]
    public class InstMajCarte : Instruction
    {
        public string No_Carte;
        public decimal TotalArticle;
        public decimal TotalPassage;
        public decimal TotalVente;
        public int N_Point;
        public int N_Passage;
        public int N_Article;
        public decimal Vente;
        public decimal MontantCadeaux;
        public DateTime Date_Vte = DateTime.Today;
        public bool PointFlottant;
        public int NMoisPointFlottant;
        public bool ModifDateValidite;
        public int NBJour;
        public bool IsDateFix;
        public DateTime DateFix;
        public bool Reset;
        public string No_LigVteExcud = "";

        public InstMajCarte(string No_Carte)
            : base("carte")
        {
            this.No_Carte = No_Carte;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Fields f = new Fields(new Field[]
            {
                new Field("total_article", TotalArticle), new Field("total_passage", TotalPassage), new Field("total_vente", TotalVente),
                new Field("n_point", N_Point), new Field("n_passage", N_Passage), new Field("n_article", N_Article),
                new Field("vente", Vente), new Field("montant_cadeaux", MontantCadeaux)
            });
            int n = Contexte.Ajouter(Table, f, "no_carte = {0}", new object[] { No_Carte });
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune carte n° " + No_Carte);
            Contexte.Executer("UPDATE carte SET date_passage = {1} WHERE no_carte = {0} AND (date_passage IS NULL OR date_passage < {1})", No_Carte, Date_Vte);
            if (ModifDateValidite)
            {
                if (IsDateFix)
                    Contexte.Executer("UPDATE carte SET date_validite = {1} WHERE no_carte = {0}", No_Carte, DateFix);
                else if (string.IsNullOrEmpty(No_LigVteExcud))
                    Contexte.Executer("UPDATE carte SET date_validite = CAST({1} AS date) + CAST({2} AS integer) WHERE no_carte = {0}", No_Carte, Date_Vte, NBJour);
                else
                    Contexte.Executer("UPDATE carte SET date_validite = v.dernier + CAST({2} AS integer) FROM (SELECT CAST(MAX(e.date_vte) AS date) AS dernier FROM ligvte AS l JOIN entvte AS e USING(no_entvte) "
                        + "WHERE l.no_carte = {0} AND l.no_ligvte <> {1}) AS v WHERE carte.no_carte = {0} AND v.dernier IS NOT NULL", No_Carte, No_LigVteExcud, NBJour);
            }
            return No_Carte;
        }
    }

    /// <summary>
    /// Met à jour le client de la carte d'une ligne de vente : son total d'avoirs (totalavoir) devient
    /// le montant de ses bons non repris et hors quarantaine.
    /// </summary>
    [Serializable]
    public class InstMajClient : Instruction
    {
        public string No_LigVte;

        public InstMajClient(string No_LigVte)
            : base("membre")
        {
            this.No_LigVte = No_LigVte;
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
            if (Colonne == "no_ligvte" && string.IsNullOrEmpty(No_LigVte))
                No_LigVte = Valeur;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            if (Contexte.AColonnes("membre", "totalavoir") && Contexte.AColonnes("bon", "montant", "n_retour", "quarantaine", "no_membre"))
                Contexte.Executer("UPDATE membre SET totalavoir = COALESCE((SELECT SUM(b.montant) FROM bon AS b WHERE b.no_membre = membre.no_membre AND b.n_retour = 0 AND b.quarantaine = 0), 0) "
                    + "FROM ligvte AS l JOIN carte AS c ON c.no_carte = l.no_carte WHERE l.no_ligvte = {0} AND membre.no_membre = c.no_membre", No_LigVte);
            return null;
        }
    }

    /// <summary>
    /// Compte une reprise de plus du bon d'achat (n_retour) à la date du jour (date_retour).
    /// </summary>
    [Serializable]
    public class InstMajBon : Instruction
    {
        public string No_Bon;

        public InstMajBon(string No_Bon)
            : base("bon")
        {
            this.No_Bon = No_Bon;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            int n = Contexte.Executer("UPDATE bon SET n_retour = COALESCE(n_retour, 0) + 1, date_retour = CURRENT_DATE WHERE no_bon = {0}", No_Bon);
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucun bon n° " + No_Bon);
            return No_Bon;
        }
    }

    /// <summary>
    /// Rattache la commande client à la ligne de vente qui la solde (lien ligvtecdecli, remplacé s'il
    /// existe déjà pour cette commande).
    /// </summary>
    [Serializable]
    public class InstMajCdeCli : Instruction
    {
        public string No_Si_EntCdeCli;
        public string No_LigVte;

        public InstMajCdeCli(string No_Si_EntCdeCli, string No_LigVte)
            : base("ligvtecdecli")
        {
            this.No_Si_EntCdeCli = No_Si_EntCdeCli;
            this.No_LigVte = No_LigVte;
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
            if (Colonne == "no_ligvte" && string.IsNullOrEmpty(No_LigVte))
                No_LigVte = Valeur;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Fields lien = new Fields(new Field[] { new Field("no_ligvte", No_LigVte) });
            if (Contexte.MettreAJour(Table, lien, "no_si_entcdecli = {0}", new object[] { No_Si_EntCdeCli }) == 0)
            {
                lien.Add(new Field("no_si_entcdecli", No_Si_EntCdeCli));
                Contexte.Inserer(Table, lien);
            }
            return null;
        }
    }

    /// <summary>
    /// Journal d'une opération : une ligne logapplicatif (date, magasin, caisse, type) et son détail
    /// detlog fait des champs de l'instruction. Les instructions citées dans Liens sont celles que
    /// le journal rapporte.
    /// </summary>
    [Serializable]
    public class InstInsToLog : InstructionIU
    {
        public DateTime Date;
        public string No_Magasin;
        public object Caisse;
        public int TypeLogApplicatif;
        public string Titre = "";

        public InstInsToLog(DateTime Date, string No_Magasin, object Caisse, Enum TypeLogApplicatif, params Field[] Fields)
            : base("logapplicatif", Fields)
        {
            this.Date = Date;
            this.No_Magasin = No_Magasin;
            this.Caisse = Caisse;
            this.TypeLogApplicatif = Convert.ToInt32(TypeLogApplicatif);
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            string no = Contexte.Inserer("logapplicatif", new Fields(new Field[]
            {
                new Field("datetime", DateTime.UtcNow), new Field("date", Date), new Field("no_magasin", No_Magasin ?? Field.Nil),
                new Field("caisse", Caisse ?? Field.Nil), new Field("type", TypeLogApplicatif), new Field("titre", Titre), new Field("flag", 0)
            }));
            if (Fields.Count > 0)
            {
                Fields det = new Fields(Fields);
                det.SetValue("no_logapplicatif", no);
                if (det.ReturnObject("datetime") == null)
                    det.Add(new Field("datetime", DateTime.UtcNow));
                Contexte.Inserer("detlog", det);
            }
            return no;
        }
    }
}
