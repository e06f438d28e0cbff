using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement;

namespace TelleLio.Gencod
{
    /// <summary>
    /// Codes barres de la saisie des lignes : la lecture d'un code (table code, liée à l'article
    /// et à la taille par critcode) choisit l'article du modèle (CritModSelected, DataChanged) ;
    /// la liste montre les codes de l'article sélectionné, taille par taille.
    /// </summary>
    public class AvGencods : UserControl
    {
        private readonly TextBox _Lecture = new TextBox { Dock = DockStyle.Top };
        private readonly ListView _Codes = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly List<MetierModele.CritMod> _CritMods = new List<MetierModele.CritMod>();
        private VCtrlHotSpot _Erreur;

        /// <summary>L'article choisi par le dernier code lu, ou par UpdateCritere.</summary>
        public MetierModele.CritMod CritModSelected { get; private set; }

        /// <summary>La taille du dernier code lu (null sans lecture).</summary>
        public long? No_LibTailleSelected { get; private set; }

        /// <summary>Un code lu a choisi un article du modèle.</summary>
        public event EventHandler DataChanged;

        public AvGencods()
        {
            _Codes.Columns.Add(LoadPack.Translate("Taille"), 120);
            _Codes.Columns.Add(LoadPack.Translate("Code barre"), 200);
            Controls.Add(_Codes);
            Controls.Add(_Lecture);
            _Lecture.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                e.Handled = true;
                e.SuppressKeyPress = true;
                Lire(_Lecture.Text.Trim());
            };
        }

        /// <summary>Les articles du modèle que la lecture des codes peut choisir.</summary>
        public void AffectLectureCritMod(MetierModele Modele, object Filtre = null)
        {
            _CritMods.Clear();
            if (Modele != null)
                _CritMods.AddRange(Modele.GetCritMods());
            CritModSelected = null;
            No_LibTailleSelected = null;
            _Codes.Items.Clear();
        }

        /// <summary>Montre les codes de l'article (aucun avec null).</summary>
        public void UpdateCritere(MetierModele.CritMod CritMod)
        {
            CritModSelected = CritMod;
            _Codes.Items.Clear();
            if (CritMod == null || !CritMod.No_CritMod.HasValue)
                return;
            long no = CritMod.No_CritMod.Value;
            List<string[]> codes = new List<string[]>();
            SGBDM.Action(FindForm(), c =>
            {
                using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT COALESCE(lt.libelle, ''), co.code FROM critcode AS cc JOIN code AS co ON (co.no_code = cc.no_code) "
                        + "LEFT JOIN libtaille AS lt ON (lt.no_libtaille = cc.no_libtaille) WHERE cc.no_critmod = @c ORDER BY lt.ordre, co.code";
                    Parametre(cmd, "@c", no);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            codes.Add(new string[] { Convert.ToString(r.GetValue(0)), Convert.ToString(r.GetValue(1)) });
                }
            }, t =>
            {
                foreach (string[] code in codes)
                    _Codes.Items.Add(new ListViewItem(code));
            });
        }

        /// <summary>Montre l'erreur de message Code sur la zone de lecture (0 : l'efface).</summary>
        public void GetErreur(int Code)
        {
            if (_Erreur != null)
                _Erreur.Close();
            _Erreur = Code == 0 ? null : new VCtrlHotSpot(_Lecture, Code);
        }

        /// <summary>Cherche l'article et la taille du code lu ; un code inconnu ou d'un autre modèle est une erreur.</summary>
        private void Lire(string Code)
        {
            if (Code == "")
                return;
            long? critmod = null;
            long? taille = null;
            SGBDM.Action(FindForm(), c =>
            {
                using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT cc.no_critmod, cc.no_libtaille FROM code AS co JOIN critcode AS cc ON (cc.no_code = co.no_code) WHERE co.code = @code LIMIT 1";
                    Parametre(cmd, "@code", Code);
                    using (IDataReader r = cmd.ExecuteReader())
                        if (r.Read())
                        {
                            critmod = r.IsDBNull(0) ? (long?)null : Convert.ToInt64(r.GetValue(0));
                            taille = r.IsDBNull(1) ? (long?)null : Convert.ToInt64(r.GetValue(1));
                        }
                }
            }, t =>
            {
                if (!critmod.HasValue)
                {
                    GetErreur(150994983);
                    return;
                }
                MetierModele.CritMod trouve = _CritMods.FirstOrDefault(x => x.No_CritMod == critmod);
                if (trouve == null)
                {
                    GetErreur(150995095);
                    return;
                }
                GetErreur(0);
                _Lecture.Text = "";
                No_LibTailleSelected = taille;
                UpdateCritere(trouve);
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);
            });
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
