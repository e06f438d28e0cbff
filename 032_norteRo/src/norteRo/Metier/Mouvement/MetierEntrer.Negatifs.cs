/*
 * Brings negative stock back to zero. One query finds every article whose stock is below zero,
 * optionally narrowed by a filter, and groups the results by store, then by model. For each store,
 * one batch of replication instructions is built and sent. The batch holds a stock-correction
 * header, one line per model, one detail per article with the missing quantity as the delivered
 * quantity, and one plan entry per model. Each store adds a line to the returned log, and an empty
 * result adds a single line instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Filters;
using LoadResources;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer
    {
        /// <summary>Tables des articles que le filtre de la correction des négatifs peut viser.</summary>
        private const string FromArticles = "FROM article AS a LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) "
            + "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN magasin AS mag ON (mag.no_magasin = a.no_magasin)";

        /// <summary>
        /// Remet à zéro le stock des articles en négatif (ceux que le filtre Filtre retient, tous
        /// sans filtre) : un bon de correction de stock par magasin, une ligne par modèle, un détail
        /// par article de la quantité manquante, qui entre au stock. Rend le journal de la correction.
        /// </summary>
        public static ULogInfo SuppressionDesNegatif(ContexteMetier Contexte, FilterComponent Filtre)
        {
            ULogInfo info = new ULogInfo();
            string condition = "";
            if (Filtre != null)
            {
                // The filter is compiled against FromArticles so that its SQL uses the same
                // aliases (a, c, m, mag) as the query below; without a filter, condition stays
                // empty and the WHERE clause is left unchanged.
                Filtre.FilterQuery(FromArticles);
                condition = Filtre.SQLFilter;
            }

            // Magasin -> modèle -> (article, taille, manque, pa, pv)
            SortedDictionary<long, SortedDictionary<long, List<object[]>>> negatifs = new SortedDictionary<long, SortedDictionary<long, List<object[]>>>();
            // Selecting -a.stock turns the negative stock into the positive missing quantity
            // (stock -3 gives 3); rows with no store or no model are excluded because both are
            // used as grouping keys.
            Contexte.SQLReader("SELECT a.no_magasin, a.no_critmod, a.no_article, a.no_libtaille, -a.stock, COALESCE(a.pa, 0), COALESCE(a.pva, 0) "
                + FromArticles + " WHERE a.stock < 0 AND a.no_magasin IS NOT NULL AND a.no_critmod IS NOT NULL"
                + (condition == "" ? "" : " AND " + condition) + " ORDER BY a.no_magasin, a.no_critmod, a.no_article", r =>
            {
                long mag = Convert.ToInt64(r.DataReader.GetValue(0)), critmod = Convert.ToInt64(r.DataReader.GetValue(1));
                SortedDictionary<long, List<object[]>> modeles;
                if (!negatifs.TryGetValue(mag, out modeles)) negatifs[mag] = modeles = new SortedDictionary<long, List<object[]>>();
                List<object[]> articles;
                if (!modeles.TryGetValue(critmod, out articles)) modeles[critmod] = articles = new List<object[]>();
                // Each entry is { article, size, missing, pa, pv }, and the casts in the store
                // loop read the entries by this position and these types.
                articles.Add(new object[] { r.DataReader.GetValue(2), r.DataReader.GetValue(3), Convert.ToInt32(r.DataReader.GetValue(4)),
                    Convert.ToDecimal(r.DataReader.GetValue(5)), Convert.ToDecimal(r.DataReader.GetValue(6)) });
            });

            // When there are no user settings, collection stays empty, so no collection is set on
            // the header and the plan key carries null.
            string collection = Contexte.UserParams == null || Contexte.UserParams.LocalComportement == null ? "" : Contexte.UserParams.LocalComportement.CollectionDefaut;
            // A single timestamp is shared by every header and plan key of this run.
            DateTime date = DateTime.Now;
            foreach (KeyValuePair<long, SortedDictionary<long, List<object[]>>> magasin in negatifs)
            {
                Instructions l = new Instructions();
                // The same noEntmvt object is reused in each line insert below, which ties those
                // lines to this header.
                MagicField noEntmvt = new MagicField("no_entmvt");
                List<Field> entete = new List<Field>
                {
                    noEntmvt,
                    new Field("no_magasin", magasin.Key),
                    new Field("libelle", LoadPack.Translate("Correction des stocks négatifs")),
                    new Field("date_ent", date),
                    new Field("maj", (int)OpMaj.UpdLocalQT),
                    new Field("coef_pa", 1),
                    new Field("flag_type", (int)TypeMvt.CorrectionStock)
                };
                if (!string.IsNullOrEmpty(collection)) entete.Add(new Field("no_collection", Convert.ToInt64(collection)));
                l.Add(new InsInsertMagic("entmvt", entete.ToArray(), new AutoCode("code_ent", "no_collection"), new AutoMulti("entmulti")));
                // Counts the units put back into stock in this store, for its log line.
                int pieces = 0;
                foreach (KeyValuePair<long, List<object[]>> modele in magasin.Value)
                {
                    MagicField noLigmvt = new MagicField("no_ligmvt");
                    // The noLigmvt object is likewise reused by every detail of this model, which
                    // ties the details to this line.
                    l.Add(new InsInsertMagic("ligmvt", new Field[] { noLigmvt, noEntmvt, new Field("no_critmod", modele.Key) },
                        new AutoCode("code_ligne", "no_entmvt"), new AutoMulti("ligmulti")));
                    List<InstPlantAchat.NiveauTaille> tailles = new List<InstPlantAchat.NiveauTaille>();
                    foreach (object[] a in modele.Value)
                    {
                        int manque = (int)a[2];
                        l.Add(new InsInsertMagic("detmvt", noLigmvt, new Field("no_article", a[0]), new Field("qt_liv", manque),
                            new Field("pa", (decimal)a[3]), new Field("pv", (decimal)a[4])));
                        // The plan's PA is the total cost of the size, missing × unit pa (3 ×
                        // 12.50 = 37.50); the size number is turned into invariant text.
                        tailles.Add(new InstPlantAchat.NiveauTaille { No_LibTaille = Convert.ToString(a[1], CultureInfo.InvariantCulture), Qte = manque, PA = manque * (decimal)a[3] });
                        pieces += manque;
                    }
                    List<Field> cle = new List<Field> { new Field("no_magasin", magasin.Key), new Field("no_critmod", modele.Key), new Field("date", date) };
                    // The no_collection key is always added, with null when there is no
                    // collection.
                    cle.Add(new Field("no_collection", string.IsNullOrEmpty(collection) ? null : (object)Convert.ToInt64(collection)));
                    l.Add(new GenPlan(cle.ToArray(), tailles, InstPlantAchat.TypeMouvement.Mvt));
                }
                // Each store's correction is sent as its own instruction batch, in ascending store
                // order.
                Contexte.SendToReplicateur(l);
                info.Lignes.Add(LoadPack.StringFormat(LoadPack.Translate("Magasin {0} : {1} modèle(s), {2} pièce(s) remises en stock."), magasin.Key, magasin.Value.Count, pieces));
                info.NbInfos++;
            }
            // Only when the query returned no rows does the log carry this single line.
            if (negatifs.Count == 0)
            {
                info.Lignes.Add(LoadPack.Translate("Aucun stock négatif."));
                info.NbInfos++;
            }
            return info;
        }
    }
}
