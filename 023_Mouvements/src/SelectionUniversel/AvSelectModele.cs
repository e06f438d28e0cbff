using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AvTextBox;
using LienSGBDM;
using LoadResources;
using norteRo;
using norteRo.QueVeuxTu;
using TelleLio.Lieur;

namespace SelectionUniversel.Control
{
    /// <summary>
    /// Choix du modèle de la saisie des lignes par son code (AvRecherche sur modele). Le code lu
    /// d'un modèle lève DataValidated, un code inconnu AvNonValidated ; F4 ouvre la liste des
    /// modèles (EvAvantOpenFicheStock permet d'y joindre des tables et une condition) et lève
    /// EvRechercheTerminee avec le modèle choisi (RetourArticle).
    /// </summary>
    public class AvSelectModele : UserControl, IFormLierFiche
    {
        private readonly AvRecherche _Recherche = new AvRecherche();

        public event EventHandler DataValidated;
        public event EventHandler AvNonValidated;
        public event EventHandler EvValidated;
        public event EventHandler EvAvantOpenFicheStock;
        public event EventHandler<EventArgsSelect> EvRechercheTerminee;

        public AvSelectModele()
        {
            _Recherche.Dock = DockStyle.Fill;
            _Recherche.SqlAddTable = "modele AS m";
            _Recherche.Champ = "m.code_modele";
            _Recherche.RefInterne = "m.no_modele";
            Controls.Add(_Recherche);
            Height = _Recherche.Height;
            _Recherche.DataValidated += delegate { Valide(); };
            _Recherche.Validated += delegate
            {
                if (EvValidated != null)
                    EvValidated(this, EventArgs.Empty);
            };
            _Recherche.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F4)
                {
                    e.Handled = true;
                    OuvrirListe();
                }
            };
        }

        /// <summary>La recherche du code (son Choix est le numéro du modèle).</summary>
        public AvRecherche AvRecherche
        {
            get { return _Recherche; }
        }

        public bool AutoLoad { get; set; }
        public bool AutoSelect { get; set; }

        /// <summary>Jointures ajoutées à la liste des modèles (alias m du modèle).</summary>
        public string AddTable { get; set; } = "";

        /// <summary>Condition ajoutée à la liste des modèles.</summary>
        public string AddConditionWhere { get; set; } = "";

        /// <summary>Le code tapé.</summary>
        public string ModeleText
        {
            get { return _Recherche.Text.Trim(); }
        }

        /// <summary>Le numéro du modèle retenu ("" si aucun) ; le donner affiche son code et lève DataValidated.</summary>
        public string Choix
        {
            get { return _Recherche.Choix; }
            set
            {
                string no = value ?? "";
                string code = "";
                long n;
                if (long.TryParse(no, out n))
                {
                    SGBDM.Action(this, c =>
                    {
                        using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                        {
                            cmd.CommandText = "SELECT code_modele FROM modele WHERE no_modele = @m";
                            IDbDataParameter p = cmd.CreateParameter();
                            p.ParameterName = "@m";
                            p.Value = n;
                            cmd.Parameters.Add(p);
                            code = Convert.ToString(cmd.ExecuteScalar());
                        }
                    }, null, (Action<DesignProgress.Traitment, Exception>)null, true);
                }
                _Recherche.Text = code;
                _Recherche.Choix = code == "" ? "" : no;
                Valide();
            }
        }

        /// <summary>La saisie parcourt une liste de modèles choisis d'avance (aucune ici).</summary>
        public bool IsFiltre()
        {
            return false;
        }

        /// <summary>Passe au modèle suivant de la liste choisie d'avance : sans liste, la saisie repart d'un code vide.</summary>
        public void OnSuivant()
        {
            ResetObject();
        }

        public void ResetObject()
        {
            _Recherche.Choix = "";
            _Recherche.Text = "";
        }

        public new void Focus()
        {
            _Recherche.Focus();
        }

        private void Valide()
        {
            if (_Recherche.Choix != "")
            {
                if (DataValidated != null)
                    DataValidated(this, EventArgs.Empty);
            }
            else if (ModeleText != "" && AvNonValidated != null)
                AvNonValidated(this, EventArgs.Empty);
        }

        /// <summary>La liste des modèles dont le code commence comme la saisie ; le modèle choisi lève EvRechercheTerminee.</summary>
        public void OuvrirListe()
        {
            AddTable = "";
            AddConditionWhere = "";
            if (EvAvantOpenFicheStock != null)
                EvAvantOpenFicheStock(this, EventArgs.Empty);
            string debut = ModeleText;
            string sql = "SELECT DISTINCT m.no_modele, m.code_modele, m.libelle FROM modele AS m " + AddTable
                + " WHERE m.code_modele LIKE @debut" + (AddConditionWhere == "" ? "" : " AND (" + AddConditionWhere + ")")
                + " ORDER BY m.code_modele LIMIT 500";
            List<string[]> modeles = new List<string[]>();
            SGBDM.Action(this, c =>
            {
                using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "@debut";
                    p.Value = debut + "%";
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            modeles.Add(new string[] { Convert.ToString(r.GetValue(0)), Convert.ToString(r.GetValue(1)), Convert.ToString(r.GetValue(2)) });
                }
            }, null, (Action<DesignProgress.Traitment, Exception>)null, true);

            using (Form f = new Form())
            {
                f.Text = LoadPack.Translate("Modèles");
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowInTaskbar = false;
                f.Size = new Size(420, 360);
                ListView l = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
                l.Columns.Add(LoadPack.Translate("Code"), 120);
                l.Columns.Add(LoadPack.Translate("Libellé"), 260);
                foreach (string[] m in modeles)
                    l.Items.Add(new ListViewItem(new string[] { m[1], m[2] }) { Tag = m[0] });
                l.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
                Button ok = new Button { Text = LoadPack.Translate("&Choisir"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(l);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                if (f.ShowDialog(FindForm()) != DialogResult.OK || l.SelectedItems.Count == 0)
                    return;
                RetourArticle retour = new RetourArticle { No_Modele = Convert.ToString(l.SelectedItems[0].Tag), Code = l.SelectedItems[0].Text };
                if (EvRechercheTerminee != null)
                    EvRechercheTerminee(this, new EventArgsSelect(retour));
                else
                    Choix = retour.No_Modele;
            }
        }
    }
}
