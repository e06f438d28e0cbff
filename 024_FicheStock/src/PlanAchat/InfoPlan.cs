/*
 * Shows ordered, received and still-expected quantities and values from the plantachat table in a
 * three-column list. LecturePlan is static: it collects every InfoPlan nested in a form and builds
 * a WHERE clause from whichever criteria parse as whole numbers. It then sums four columns in one
 * query in the first delegate given to SGBDM.Action. The second delegate pushes those totals into
 * each view through Affiche, which replaces Lignes and rebuilds the list items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;

namespace PlanAchat
{
    /// <summary>
    /// Plan d'achat (table plantachat) des articles qui répondent aux critères d'une ligne de
    /// saisie : quantités et valeurs commandées, entrées, et ce qui reste à recevoir.
    /// </summary>
    public class InfoPlan : UserControl
    {
        /// <summary>Le plan d'achat lu par défaut : celui que tiennent les commandes et les mouvements (table plantachat).</summary>
        public const string PlanAchatDefaut = "plantachat";

        private readonly ListView _Vue = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public InfoPlan()
        {
            _Vue.Columns.Add(LoadPack.Translate("Plan d'achat"), 160);
            _Vue.Columns.Add(LoadPack.Translate("Quantité"), 90, HorizontalAlignment.Right);
            _Vue.Columns.Add(LoadPack.Translate("Valeur"), 110, HorizontalAlignment.Right);
            Controls.Add(_Vue);
        }

        /// <summary>Les lignes montrées : libellé, quantité, valeur.</summary>
        public List<object[]> Lignes { get; private set; } = new List<object[]>();

        /// <summary>
        /// Each call replaces Lignes and the items rather than appending. The remaining row is
        /// clamped at zero: with 10 ordered for 250.00 and 12 entered for 300.00, it shows 0 and
        /// 0.00 instead of -2 and -50.00.
        /// </summary>
        private void Affiche(long QteCde, decimal PaCde, long QteMvt, decimal PaMvt)
        {
            Lignes = new List<object[]>
            {
                new object[] { LoadPack.Translate("Commandé"), QteCde, PaCde },
                new object[] { LoadPack.Translate("Entré"), QteMvt, PaMvt },
                new object[] { LoadPack.Translate("Reste à recevoir"), Math.Max(0, QteCde - QteMvt), Math.Max(0, PaCde - PaMvt) }
            };
            _Vue.Items.Clear();
            foreach (object[] l in Lignes)
                _Vue.Items.Add(new ListViewItem(new[] { Convert.ToString(l[0]), Convert.ToString(l[1], CultureInfo.CurrentCulture), ((decimal)l[2]).ToString("N2", CultureInfo.CurrentCulture) }));
        }

        /// <summary>
        /// Lit le plan d'achat Plan de la collection au jour Date, dans le magasin, pour la marque,
        /// la sous-famille, les catégories 1 à 4 et les niveaux 1 à 4 donnés (vides : tous), et le
        /// montre dans les InfoPlan de la fenêtre Fenetre.
        /// </summary>
        public static void LecturePlan(Form Fenetre, string Plan, string No_Collection, DateTime Date, string No_Magasin, string No_Marque, string No_Sous_Famille,
            string No_Categorie1, string No_Categorie2, string No_Categorie3, string No_Categorie4,
            string No_Niveau1, string No_Niveau2, string No_Niveau3, string No_Niveau4)
        {
            // Only the default plan is read. A null form or any other plan name returns without
            // touching the views.
            if (Fenetre == null || Plan != PlanAchatDefaut) return;
            List<InfoPlan> vues = Controles(Fenetre).ToList();
            // No query runs when the form holds no InfoPlan.
            if (vues.Count == 0) return;
            List<KeyValuePair<string, string>> criteres = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("p.no_collection", No_Collection),
                new KeyValuePair<string, string>("p.no_magasin", No_Magasin),
                new KeyValuePair<string, string>("mo.no_marque", No_Marque),
                new KeyValuePair<string, string>("mo.no_sous_famille", No_Sous_Famille),
                new KeyValuePair<string, string>("mo.no_categorie1", No_Categorie1),
                new KeyValuePair<string, string>("mo.no_categorie2", No_Categorie2),
                new KeyValuePair<string, string>("mo.no_categorie3", No_Categorie3),
                new KeyValuePair<string, string>("mo.no_categorie4", No_Categorie4),
                new KeyValuePair<string, string>("c.no_niveau1", No_Niveau1),
                new KeyValuePair<string, string>("c.no_niveau2", No_Niveau2),
                new KeyValuePair<string, string>("c.no_niveau3", No_Niveau3),
                new KeyValuePair<string, string>("c.no_niveau4", No_Niveau4)
            };
            long qteCde = 0, qteMvt = 0;
            decimal paCde = 0, paMvt = 0;
            SGBDM.Action(Fenetre, ctx =>
            {
                using (IDbCommand cmd = ctx.SqlConnection.CreateCommand())
                {
                    // Keeps undated rows and rows dated before midnight after Date, so the whole
                    // day of Date counts whatever its time of day.
                    string where = "(p.date IS NULL OR p.date < @fin)";
                    int n = 0;
                    foreach (KeyValuePair<string, string> c in criteres)
                    {
                        long v;
                        // Empty or non-numeric criteria add no filter. If No_Collection is empty
                        // and No_Magasin is "12", the first clause added is "p.no_magasin = @p0".
                        if (string.IsNullOrEmpty(c.Value) || !long.TryParse(c.Value, out v)) continue;
                        where += " AND " + c.Key + " = @p" + n;
                        // n grows only when a parameter is added, so the names stay @p0, @p1 and
                        // so on in order.
                        Parametre(cmd, "@p" + n++, v);
                    }
                    Parametre(cmd, "@fin", Date.Date.AddDays(1));
                    // COALESCE makes every sum 0 when no row matches. Because the joins are LEFT
                    // JOINs, a plan row with no critmod is still counted unless a model or level
                    // criterion is given.
                    cmd.CommandText = "SELECT COALESCE(SUM(p.qte_cde), 0), COALESCE(SUM(p.pa_cde), 0), COALESCE(SUM(p.qte_mvt), 0), COALESCE(SUM(p.pa_mvt), 0) "
                        + "FROM plantachat AS p LEFT JOIN critmod AS c ON (c.no_critmod = p.no_critmod) LEFT JOIN modele AS mo ON (mo.no_modele = c.no_modele) WHERE " + where;
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            qteCde = Convert.ToInt64(r.GetValue(0));
                            paCde = Convert.ToDecimal(r.GetValue(1));
                            qteMvt = Convert.ToInt64(r.GetValue(2));
                            paMvt = Convert.ToDecimal(r.GetValue(3));
                        }
                    }
                }
            }, t =>
            {
                // Views disposed before this delegate runs are skipped. If the reader returned no
                // row, the totals keep their starting value of 0.
                foreach (InfoPlan v in vues)
                    if (!v.IsDisposed) v.Affiche(qteCde, paCde, qteMvt, paMvt);
            });
        }

        /// <summary>
        /// Depth-first walk over the whole control tree. The search also looks inside an InfoPlan's
        /// own children, so views at any nesting depth are found.
        /// </summary>
        private static IEnumerable<InfoPlan> Controles(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                if (c is InfoPlan) yield return (InfoPlan)c;
                foreach (InfoPlan i in Controles(c)) yield return i;
            }
        }

        /// <summary>
        /// Values reach the query only as parameters created by the command itself. Only the fixed
        /// column names from the criteria list are concatenated into the SQL text.
        /// </summary>
        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
