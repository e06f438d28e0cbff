/*
 * Lets the user pick one line of a bon, given its collection and bon code. The constructor runs
 * the query at once and fills a list box with one item per line code, in line-code order. Pressing
 * the button or double-clicking an item calls Valider, which stores the chosen code and closes the
 * form. The caller reads CodeLigneSelected after the form has closed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;
using RepCommon;

namespace Mouvements.Etiquettes
{
    /// <summary>
    /// Choix d'une ligne d'un bon (collection et code du bon) : les lignes de commande ou de
    /// mouvement (DocumentListeLigneType) par code de ligne ; CodeLigneSelected après validation.
    /// </summary>
    public class SelectLignesMvt : AvForm.VForm
    {
        private readonly ListBox _Lignes = new ListBox();
        private string _CodeLigneSelected = "";

        public SelectLignesMvt(string NoCollection, string CodeBon, int TypeLigne)
        {
            Text = LoadPack.Translate("Lignes du bon");
            ClientSize = new Size(360, 300);
            _Lignes.Dock = DockStyle.Fill;
            Button ok = new Button { Text = LoadPack.Translate("Valider"), Dock = DockStyle.Bottom };
            ok.Click += delegate { Valider(); };
            _Lignes.DoubleClick += delegate { Valider(); };
            Controls.Add(_Lignes);
            Controls.Add(ok);
            // Only MouvementS reads the lig/ent mvt tables; every other TypeLigne value reads the
            // cde tables. The table names are built from this suffix.
            string t = TypeLigne == (int)DocumentListeLigneType.MouvementS ? "mvt" : "cde";
            IDbConnection c = SGBDM.ListeConnexions.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    // The left joins keep lines that have no model, and COALESCE gives them an
                    // empty label. Lines with a null code_ligne are left out.
                    cmd.CommandText = "SELECT l.code_ligne, COALESCE(m.libelle, '') FROM lig" + t + " AS l JOIN ent" + t + " AS e ON (e.no_ent" + t + " = l.no_ent" + t + ") "
                        + "LEFT JOIN critmod AS cm ON (cm.no_critmod = l.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = cm.no_modele) "
                        + "WHERE e.no_collection = @p0 AND e.code_ent = @p1 AND l.code_ligne IS NOT NULL ORDER BY l.code_ligne";
                    // Both values go through Convert.ToInt64, so a non-numeric collection or bon
                    // code throws before the query runs. The finally block still releases the
                    // connection.
                    Parametre(cmd, "p0", Convert.ToInt64(NoCollection));
                    Parametre(cmd, "p1", Convert.ToInt64(CodeBon));
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            _Lignes.Items.Add(new LigneBon(Convert.ToString(r.GetValue(0)), Convert.ToString(r.GetValue(1))));
                }
            }
            finally
            {
                SGBDM.ListeConnexions.ReleaseConnection(c);
            }
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }

        private void Valider()
        {
            // With no item selected, the code becomes "". The form closes either way, so callers
            // must treat "" as no choice.
            LigneBon l = _Lignes.SelectedItem as LigneBon;
            _CodeLigneSelected = l == null ? "" : l.Code;
            Close();
        }

        /// <summary>Le code de la ligne choisie ("" sans choix).</summary>
        public string CodeLigneSelected
        {
            get { return _CodeLigneSelected; }
        }

        private class LigneBon
        {
            public readonly string Code, Libelle;

            public LigneBon(string Code, string Libelle)
            {
                this.Code = Code;
                this.Libelle = Libelle;
            }

            /// <summary>
            /// The ListBox shows each item through ToString, as the code, two spaces, then the
            /// label.
            /// </summary>
            public override string ToString()
            {
                return Code + "  " + Libelle;
            }
        }
    }
}
