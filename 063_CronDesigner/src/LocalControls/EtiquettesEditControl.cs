using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EditionsSpec.Etiquettes;
using Filters;
using ImpressionDirect;
using ImpressionDirect.Eltron;
using LienSGBDM;
using LienSGBDM.Impressions;
using LoadResources;
using norteRo.Metier.Mouvement;
using RepGestionBase.Utilitaire.TacheCron;
using RepGestionSQL;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Edition des étiquettes des bons de commande, de réception ou de transfert : une étiquette
    /// par pièce, sur l'imprimante Eltron ou sur une planche (aperçu des états).
    /// </summary>
    public class EtiquettesEditControl : UserControl
    {
        internal readonly VTextBox Plages = new VTextBox();
        internal readonly VCheckBox Eltron = new VCheckBox();
        internal readonly NumericUpDown Qte = new NumericUpDown();
        internal readonly NumericUpDown Colonnes = new NumericUpDown();
        internal readonly NumericUpDown LignesASauter = new NumericUpDown();
        internal readonly NumericUpDown CasesASauter = new NumericUpDown();
        internal readonly ComboBox Tri = new ComboBox();
        internal readonly VButton Editer = new VButton();

        private MetierMvt.TypeRealMvt _Type = MetierMvt.TypeRealMvt.CDE_ACHAT;
        private string[] _Bons, _Lignes;
        private string _XmlFilter, _NoMagasin;

        /// <summary>Juste avant l'édition (l'écran y donne le type et le filtre choisis).</summary>
        public event Action BeforeEdit;

        public EtiquettesEditControl()
        {
            Tri.DropDownStyle = ComboBoxStyle.DropDownList;
            Tri.DataSource = Enum.GetValues(typeof(SortEtiquettesStock));
            Colonnes.Minimum = 1;
            Colonnes.Value = 3;
            Eltron.Text = LoadPack.Translate("Imprimante d'étiquettes");
            Eltron.Enabled = Eltron.Checked = ParamIDirect.OptionIDirect.EltronBon;
            Editer.Text = LoadPack.Translate("Editer");
            Ligne(0, "Bons", Plages);
            Ligne(1, "", Eltron);
            Ligne(2, "Quantité (0 : des bons)", Qte);
            Ligne(3, "Colonnes", Colonnes);
            Ligne(4, "Lignes à sauter", LignesASauter);
            Ligne(5, "Cases à sauter", CasesASauter);
            Ligne(6, "Tri", Tri);
            Ligne(7, "", Editer);
            Editer.Click += delegate { Edit(); };
        }

        private void Ligne(int Rang, string Libelle, Control Saisie)
        {
            Controls.Add(new VLabel { Text = Libelle == "" ? "" : LoadPack.Translate(Libelle), Location = new Point(3, 4 + Rang * 25), AutoSize = true });
            Saisie.Location = new Point(130, 1 + Rang * 25);
            Saisie.Width = 115;
            Controls.Add(Saisie);
        }

        /// <summary>
        /// Les bons à étiqueter : leur type, l'écran qui les édite, la liste d'où ils viennent, leurs
        /// no_ent ou leurs lignes (null : ceux donnés avant pour ce type, sinon les bons saisis ici), le filtre
        /// XML et le magasin (null : tous).
        /// </summary>
        public void Init(MetierMvt.TypeRealMvt TypeMvt, Form Owner, Listes.ListeAvecBouton Liste, string[] Bons, string[] Lignes, string XmlFilter = null, string NoMagasin = null)
        {
            // Sans bons ni lignes, les bons donnés avant pour ce même type restent choisis.
            if (Bons != null || Lignes != null || Liste != null || TypeMvt != _Type)
            {
                _Bons = Bons;
                _Lignes = Lignes;
            }
            _Type = TypeMvt;
            _XmlFilter = XmlFilter;
            _NoMagasin = NoMagasin;
        }

        /// <summary>La table des bons du type ("cde", "mvt", "tra").</summary>
        public static string TableDuType(MetierMvt.TypeRealMvt TypeMvt)
        {
            switch (TypeMvt)
            {
                case MetierMvt.TypeRealMvt.CDE_ACHAT: return "cde";
                case MetierMvt.TypeRealMvt.REC_ACHAT: return "mvt";
                case MetierMvt.TypeRealMvt.TRANSFERT: return "tra";
            }
            throw new ArgumentException(LoadPack.StringFormat("Type de bon sans étiquettes : {0}", TypeMvt));
        }

        /// <summary>
        /// Edite les étiquettes : sur l'Eltron (Qte exemplaires par pièce) ou en planche ; rend la
        /// planche (null sur l'Eltron).
        /// </summary>
        public PlancheEtiquettes Edit()
        {
            if (BeforeEdit != null)
                BeforeEdit();
            List<CronArgsBon.PlageBon> plages = new List<CronArgsBon.PlageBon>();
            if (_Bons == null && _Lignes == null)
                foreach (string p in Plages.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] b = p.Split('-');
                    if (b[0].Trim() != "")
                        plages.Add(new CronArgsBon.PlageBon(b[0], b.Length > 1 ? b[1] : b[0]));
                }
            if (_Bons == null && _Lignes == null && plages.Count == 0)
            {
                MessageBox.Show(FindForm(), LoadPack.Translate("Aucun bon choisi"), LoadPack.Translate("Edition des étiquettes"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            FilterComponent filtre = new FilterComponent();
            filtre.XMLFilter = _XmlFilter;
            ISqlConnectionsPool pool = (ISqlConnectionsPool)SGBDM.ListeConnexions;
            List<string> articles = PlancheEtiquettes.ArticlesDesBons(pool, TableDuType(_Type), _Bons, _Lignes, plages.ToArray(), filtre, _NoMagasin);
            SortEtiquettesStock[] tri = Tri.SelectedItem == null ? new SortEtiquettesStock[0] : new[] { (SortEtiquettesStock)Tri.SelectedItem };
            if (Eltron.Checked)
            {
                OptionBons o = new OptionBons();
                o.Ligne = Qte.Value > 0 ? new List<string>(new HashSet<string>(articles)) : articles;
                o.Qte = (int)Qte.Value;
                o.SortingEtiquettesStock = tri;
                ParamIDirect.OptionIDirect.PortEltron.PrintEtiquetteBon(o, new DesignProgress.Traitment());
                return null;
            }
            if (Qte.Value > 0)
            {
                List<string> forcees = new List<string>();
                foreach (string a in new HashSet<string>(articles))
                    for (int i = 0; i < Qte.Value; i++)
                        forcees.Add(a);
                articles = forcees;
            }
            PlancheEtiquettes planche = new PlancheEtiquettes(pool, articles);
            planche.Colonnes = (int)Colonnes.Value;
            planche.DecalageLine = (int)LignesASauter.Value;
            planche.DecalageColumn = (int)CasesASauter.Value;
            planche.SortingStock = tri;
            VReporter.BuildAndPreview(FindForm(), planche, LoadPack.CurrentCulture);
            return planche;
        }
    }
}
