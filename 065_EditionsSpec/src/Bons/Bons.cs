/*
 * Builds a report of documents of one kind; each subclass names the ent/lig table pair, the title,
 * and the SQL for quantity, unit price, amount and any extra line columns. Build reads the
 * matching headers through LireEntetes, then each header's lines through LireLignes. In summary
 * mode it writes one table with a row per document and a grand total; otherwise it writes one
 * table per document, with its lines and a total row. Line rows end with quantity, price and
 * amount, which Qte, PrixLigne and MontantLigne read from the end, so extra columns do not shift
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Filters;
using LienSGBDM;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Bons
{
    /// <summary>
    /// Base de l'édition des bons : les bons de la collection dont le numéro (code_ent) tombe dans les
    /// plages choisies et que retient le filtre, un tableau des lignes par bon ou un récapitulatif.
    /// </summary>
    public abstract class Bons : VReport.IVReportBuilder, LienSGBDM.Impressions.IReportPreview
    {
        /// <summary>
        /// Connection pool for both queries, taken from SGBDM when the object is built.
        /// </summary>
        protected ISqlConnectionsPool _Pool = SGBDM.ListeConnexions;

        public readonly IParamsValues UserParams;
        public FilterComponent Filter;
        public string NoCollection;
        public CronArgsBon.PlageBon[] NoBons;
        /// <summary>
        /// Flags; when the SansPrix bit is set, the price and amount columns are left out of both
        /// layouts.
        /// </summary>
        public CronArgsBon.ParamsBon Params = CronArgsBon.ParamsBon.Aucun;
        public CronArgsBon.TypeEditionBon TypeBon = CronArgsBon.TypeEditionBon.Detail;

        /// <summary>
        /// Null arguments become empty defaults, so the rest of the class tests only "" and Length.
        /// </summary>
        protected Bons(IParamsValues UserParam, FilterComponent Filters, string NoCollection, CronArgsBon.PlageBon[] NoBons)
        {
            UserParams = UserParam;
            Filter = Filters ?? new FilterComponent();
            this.NoCollection = NoCollection ?? "";
            this.NoBons = NoBons ?? new CronArgsBon.PlageBon[0];
        }

        /// <summary>Suffixe des tables du bon : ent{x}, lig{x}.</summary>
        protected abstract string Table { get; }

        protected abstract string Titre(CultureInfo Culture);

        /// <summary>Tiers de l'entête (fournisseur, magasin) : expression SQL et jointures sur e.</summary>
        protected virtual string TiersEntete { get { return "trim(coalesce(f.nom, '') || ' ' || coalesce(m.nom, ''))"; } }

        /// <summary>
        /// Defines the f and m aliases that TiersEntete reads; a subclass overriding one must keep
        /// the other consistent with it.
        /// </summary>
        protected virtual string JointuresEntete
        {
            get { return " LEFT JOIN fournisseur AS f ON (f.no_fournisseur = e.no_fournisseur) LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin)"; }
        }

        /// <summary>Quantité et prix unitaire d'une ligne l.</summary>
        protected abstract string Quantite { get; }

        protected abstract string Prix { get; }

        /// <summary>Montant de la ligne l (ses colonnes pa des totaux en tiennent le total).</summary>
        protected virtual string Montant { get { return Quantite + " * " + Prix; } }

        /// <summary>Colonnes propres au type, placées entre le libellé et la quantité (expressions SQL et titres).</summary>
        protected virtual string[] ColonnesLigne { get { return new string[0]; } }

        /// <summary>
        /// Must return one title per ColonnesLigne expression, in the same order. The headers come
        /// from these titles, while the values and the position of the total come from the
        /// expressions.
        /// </summary>
        protected virtual string[] TitresLigne(CultureInfo Culture) { return new string[0]; }

        protected virtual string JointuresLigne { get { return ""; } }

        /// <summary>
        /// True unless the SansPrix flag is set.
        /// </summary>
        private bool AvecPrix { get { return (Params & CronArgsBon.ParamsBon.SansPrix) == 0; } }

        public virtual VReport.VReport Build(CultureInfo Culture)
        {
            VReport.VReport rep = new VReport.VReport(Titre(Culture), Culture);
            if (NoCollection != "")
                rep.Filtres.Add(new VReport.FilterShowData(LoadPack.Translate(Culture, "Collection"), NoCollection));
            if (NoBons.Length > 0)
                rep.Filtres.Add(new VReport.FilterShowData(LoadPack.Translate(Culture, "Bons"), string.Join(", ", Array.ConvertAll(NoBons, p => p.ToString()))));

            // Each header row holds no_ent, code_ent, date_ent, label and tiers, in that order;
            // no_ent serves only to read the lines.
            List<object[]> entetes = LireEntetes();
            if (TypeBon == CronArgsBon.TypeEditionBon.Recapitulatif)
            {
                List<string> cols = new List<string> { LoadPack.Translate(Culture, "Bon"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Libellé"), LoadPack.Translate(Culture, "Tiers"), LoadPack.Translate(Culture, "Lignes"), LoadPack.Translate(Culture, "Quantité") };
                if (AvecPrix)
                    cols.Add(LoadPack.Translate(Culture, "Montant"));
                VReport.VReportTable t = rep.AddTable(LoadPack.Translate(Culture, "Bons"), cols.ToArray());
                long qteTotale = 0;
                decimal montantTotal = 0;
                foreach (object[] e in entetes)
                {
                    // Lines are read with one query per document, then summed; the row shows their
                    // count, total quantity and amount.
                    List<object[]> lignes = LireLignes(Convert.ToInt64(e[0]));
                    long qte = 0;
                    decimal montant = 0;
                    foreach (object[] l in lignes)
                    {
                        qte += Qte(l);
                        montant += MontantLigne(l);
                    }
                    qteTotale += qte;
                    montantTotal += montant;
                    if (AvecPrix)
                        t.AddLigne(e[1], e[2], e[3], e[4], lignes.Count, qte, montant);
                    else
                        t.AddLigne(e[1], e[2], e[3], e[4], lignes.Count, qte);
                }
                // The four nulls leave the Date, Label, Tiers and Lines cells empty, so the totals
                // land under Quantity and Amount.
                if (AvecPrix)
                    t.SetTotal(LoadPack.Translate(Culture, "Total"), null, null, null, null, qteTotale, montantTotal);
                else
                    t.SetTotal(LoadPack.Translate(Culture, "Total"), null, null, null, null, qteTotale);
                return rep;
            }

            foreach (object[] e in entetes)
            {
                List<string> cols = new List<string> { LoadPack.Translate(Culture, "Ligne"), LoadPack.Translate(Culture, "Modèle"), LoadPack.Translate(Culture, "Libellé") };
                cols.AddRange(TitresLigne(Culture));
                cols.Add(LoadPack.Translate(Culture, "Quantité"));
                if (AvecPrix)
                {
                    cols.Add(LoadPack.Translate(Culture, "Prix"));
                    cols.Add(LoadPack.Translate(Culture, "Montant"));
                }
                // The title gives the number and the date in the culture's short date pattern,
                // then the label and the tiers, each with its " - " only when it is not empty.
                string titre = LoadPack.StringFormat(Culture, "Bon n° {0} du {1}", e[1], e[2] == null ? "" : Convert.ToDateTime(e[2]).ToString("d", Culture))
                               + (Convert.ToString(e[3]) != "" ? " - " + e[3] : "") + (Convert.ToString(e[4]) != "" ? " - " + e[4] : "");
                VReport.VReportTable t = rep.AddTable(titre, cols.ToArray());
                long qte = 0;
                decimal montant = 0;
                foreach (object[] l in LireLignes(Convert.ToInt64(e[0])))
                {
                    List<object> v = new List<object>();
                    // Copies every value except the last three: code, model, label and the
                    // subclass columns, matching the headers built above.
                    for (int i = 0; i < l.Length - 3; i++)
                        v.Add(l[i]);
                    v.Add(Qte(l));
                    if (AvecPrix)
                    {
                        v.Add(PrixLigne(l));
                        v.Add(MontantLigne(l));
                    }
                    t.AddLigne(v.ToArray());
                    qte += Qte(l);
                    montant += MontantLigne(l);
                }
                object[] total = new object[cols.Count];
                total[0] = LoadPack.Translate(Culture, "Total");
                // Quantity sits after the three fixed columns and the extra ones, so with two
                // extra columns it is at index 5. The amount, when shown, is the last column.
                total[3 + ColonnesLigne.Length] = qte;
                if (AvecPrix)
                    total[cols.Count - 1] = montant;
                t.SetTotal(total);
            }
            return rep;
        }

        /// <summary>
        /// L'état construit, dans sa fenêtre d'aperçu.
        /// </summary>
        public System.Windows.Forms.Form CreatePreview(CultureInfo Culture)
        {
            // Runs a full Build, so each preview queries the database again.
            return new VReport.VReportPreview(Build(Culture));
        }

        /// <summary>
        /// A null reads as zero; PrixLigne and MontantLigne do the same.
        /// </summary>
        private static long Qte(object[] l)
        {
            return l[l.Length - 3] == null ? 0 : Convert.ToInt64(l[l.Length - 3]);
        }

        private static decimal PrixLigne(object[] l)
        {
            return l[l.Length - 2] == null ? 0 : Convert.ToDecimal(l[l.Length - 2]);
        }

        private static decimal MontantLigne(object[] l)
        {
            return l[l.Length - 1] == null ? 0 : Convert.ToDecimal(l[l.Length - 1]);
        }

        /// <summary>
        /// no_ent, code_ent, date_ent, libellé, tiers des bons retenus, par numéro.
        /// </summary>
        protected List<object[]> LireEntetes()
        {
            // Table is joined into the names: with "cde" this reads e.no_entcde from entcde. Rows
            // with a non-zero quarantaine are left out.
            StringBuilder sql = new StringBuilder("SELECT e.no_ent" + Table + ", e.code_ent, e.date_ent, coalesce(e.libelle, ''), " + TiersEntete
                                                  + " FROM ent" + Table + " AS e" + JointuresEntete + " WHERE e.quarantaine = 0");
            List<object> valeurs = new List<object>();
            if (NoCollection != "")
            {
                sql.Append(" AND e.no_collection = @p0");
                // The collection is sent as parameter @p0 and must parse as a 64-bit number, or
                // Convert throws.
                valeurs.Add(Convert.ToInt64(NoCollection));
            }
            if (NoBons.Length > 0)
                sql.Append(" AND (" + string.Join(" OR ", Array.ConvertAll(NoBons, p => p.GetSQL("e.code_ent"))) + ")");
            // The filter is given the query built so far before its SQLFilter is read; an empty
            // filter adds nothing.
            Filter.FilterQuery(sql.ToString());
            string where = Filter.SQLFilter;
            if (where != "")
                sql.Append(" AND (" + where + ")");
            sql.Append(" ORDER BY e.code_ent");
            return SQLDirectReader.Lignes(_Pool, sql.ToString(), valeurs.ToArray());
        }

        /// <summary>
        /// Lignes vivantes d'un bon : code, modèle, libellé, colonnes du type, quantité, prix, montant.
        /// </summary>
        protected List<object[]> LireLignes(long NoEnt)
        {
            // Extra columns get a trailing separator so that the quantity expression can follow
            // them; with no extra columns the prefix is empty.
            string cols = ColonnesLigne.Length > 0 ? string.Join(", ", ColonnesLigne) + ", " : "";
            // Quantity, price and amount come last, which is the layout Qte, PrixLigne and
            // MontantLigne depend on. Left joins keep lines whose critmod or model is missing;
            // their model and label fall back to empty text.
            return SQLDirectReader.Lignes(_Pool, "SELECT l.code_ligne, coalesce(mo.code_modele, ''), trim(coalesce(mo.libelle, '') || ' ' || coalesce(c.libelle, '')), " + cols
                        + Quantite + ", " + Prix + ", " + Montant + " FROM lig" + Table + " AS l LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod)"
                        + " LEFT JOIN modele AS mo ON (mo.no_modele = c.no_modele)" + JointuresLigne
                        + " WHERE l.no_ent" + Table + " = @p0 AND l.quarantaine = 0 ORDER BY l.code_ligne", NoEnt);
        }
    }
}
