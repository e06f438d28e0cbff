/*
 * Builds, in code, a panel of labelled rows for the parameters of a bon-printing task. The
 * properties read and write those rows directly, and SaveTo copies them into a CronArgsBon. The
 * two transfer price boxes are enabled only while Transfert is the chosen type; both the combo's
 * change event and the TBon setter keep this in step. The type combo starts disabled until
 * SelectTypeBon is set to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LoadResources;
using RepCommon;
using RepGestionBase.Utilitaire.TacheCron;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Paramètres de l'édition des bons : type de bon, collection, plages de numéros ("12-15; 18"),
    /// forme de l'édition, prix ; et pour les transferts, les prix HT et du magasin receveur.
    /// </summary>
    public class BonEditConfigurator : UserControl
    {
        internal readonly ComboBox TypeBonCombo = new ComboBox();
        internal readonly VTextBox Collection = new VTextBox();
        internal readonly VTextBox Plages = new VTextBox();
        internal readonly ComboBox Edition = new ComboBox();
        internal readonly CheckBox SansPrix = new CheckBox();
        internal readonly CheckBox PrixHT = new CheckBox();
        internal readonly CheckBox PrixRec = new CheckBox();

        public BonEditConfigurator()
        {
            TypeBonCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Les valeurs sont des éléments de la liste (pas une source de données, liée seulement une fois le contrôle
            // affiché) : le type et la forme donnés par l'écran avant l'affichage restent choisis.
            TypeBonCombo.Items.AddRange(Enum.GetValues(typeof(TypeBon)).Cast<object>().Distinct().ToArray());
            // This is set before the change handler is attached, so MajTransferts does not run
            // here.
            TypeBonCombo.SelectedIndex = 0;
            Edition.DropDownStyle = ComboBoxStyle.DropDownList;
            Edition.Items.AddRange(Enum.GetValues(typeof(CronArgsBon.TypeEditionBon)).Cast<object>().ToArray());
            Edition.SelectedIndex = 0;
            SansPrix.Text = LoadPack.Translate("Sans prix");
            PrixHT.Text = LoadPack.Translate("Prix d'achat HT");
            PrixRec.Text = LoadPack.Translate("Prix du magasin qui reçoit");
            Ligne(0, "Type de bon", TypeBonCombo);
            Ligne(1, "Collection", Collection);
            Ligne(2, "Bons", Plages);
            Ligne(3, "Edition", Edition);
            Ligne(4, "", SansPrix);
            Ligne(5, "Transferts", PrixHT);
            Ligne(6, "", PrixRec);
            TypeBonCombo.SelectedIndexChanged += delegate { MajTransferts(); };
            // The type starts fixed: a screen that lets the user pick the type must set
            // SelectTypeBon to true.
            SelectTypeBon = false;
            Size = new Size(392, 167);
        }

        private void Ligne(int Rang, string Libelle, Control Saisie)
        {
            Label l = new VLabel { Text = Libelle == "" ? "" : LoadPack.Translate(Libelle), Location = new Point(3, 4 + Rang * 23), AutoSize = true };
            // The input sits 3 px above its label on a 23 px row pitch. The seventh row (rank 6)
            // starts at y = 139, inside the 167 px height.
            Saisie.Location = new Point(100, 1 + Rang * 23);
            Saisie.Width = 280;
            // Right anchoring makes the input stretch when the control widens.
            Saisie.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(l);
            Controls.Add(Saisie);
        }

        private void MajTransferts()
        {
            PrixHT.Enabled = PrixRec.Enabled = TBon == TypeBon.Transfert;
        }

        /// <summary>Le filtre de l'écran qui porte ce contrôle (celui de l'onglet Filtres).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComponent Filters { get; set; }

        /// <summary>Le type de bon se choisit (vrai) ou est fixé par l'écran (faux).</summary>
        public bool SelectTypeBon
        {
            get { return TypeBonCombo.Enabled; }
            set { TypeBonCombo.Enabled = value; }
        }

        public TypeBon TBon
        {
            // With nothing selected, the type reads as Commande.
            get { return TypeBonCombo.SelectedItem == null ? TypeBon.Commande : (TypeBon)TypeBonCombo.SelectedItem; }
            // MajTransferts is also called directly, because SelectedIndexChanged does not fire
            // when the new value matches the current selection.
            set { TypeBonCombo.SelectedItem = value; MajTransferts(); }
        }

        public CronArgsBon.TypeEditionBon TEditionBon
        {
            // With nothing selected, the form reads as Detail.
            get { return Edition.SelectedItem == null ? CronArgsBon.TypeEditionBon.Detail : (CronArgsBon.TypeEditionBon)Edition.SelectedItem; }
            set { Edition.SelectedItem = value; }
        }

        public string NoCollection
        {
            get { return Collection.Text.Trim(); }
            set { Collection.Text = value ?? ""; }
        }

        /// <summary>
        /// Les plages saisies, séparées par ';' ou ',', chacune "n" ou "n-m" ; FormatException sur un numéro illisible.
        /// </summary>
        public CronArgsBon.PlageBon[] SelectedBons
        {
            get
            {
                List<CronArgsBon.PlageBon> l = new List<CronArgsBon.PlageBon>();
                // Text such as "12-15; 18" gives the pieces "12-15" and " 18". Empty pieces from
                // ";;" are removed.
                foreach (string p in Plages.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] b = p.Split('-');
                    // A blank piece, or one starting with '-' such as "-5", is skipped. Only the
                    // first two bounds are used, so "5-7-9" gives 5 to 7.
                    if (b[0].Trim() == "")
                        continue;
                    // A single number becomes a range from that number to itself, for example "18"
                    // gives 18 to 18. The bounds are passed untrimmed.
                    CronArgsBon.PlageBon pl = new CronArgsBon.PlageBon(b[0], b.Length > 1 ? b[1] : b[0]);
                    // The SQL text is discarded. The call is kept only for its checks, so that an
                    // unreadable range fails while the property is read.
                    pl.GetSQL("x");
                    l.Add(pl);
                }
                return l.ToArray();
            }
            set
            {
                // Ranges are written back joined by "; ", which the getter splits again.
                Plages.Text = value == null ? "" : string.Join("; ", Array.ConvertAll(value, p => p.ToString()));
            }
        }

        public bool TraPrixHT
        {
            get { return PrixHT.Checked; }
            set { PrixHT.Checked = value; }
        }

        public bool TraPrixRec
        {
            get { return PrixRec.Checked; }
            set { PrixRec.Checked = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CronArgsBon.ParamsBon ParamEdition
        {
            // Only the SansPrix flag is kept. Any other flag given to the setter is lost when the
            // value is read back.
            get { return SansPrix.Checked ? CronArgsBon.ParamsBon.SansPrix : CronArgsBon.ParamsBon.Aucun; }
            set { SansPrix.Checked = (value & CronArgsBon.ParamsBon.SansPrix) != 0; }
        }

        /// <summary>Reporte la saisie dans les arguments de la tâche.</summary>
        public void SaveTo(CronArgsBon Args)
        {
            Args.TBon = TBon;
            Args.TEditionBon = TEditionBon;
            Args.Params = ParamEdition;
            Args.NoCollection = NoCollection;
            // If the ranges cannot be read, the exception leaves Args with the four fields above
            // already written.
            Args.Bons = SelectedBons;
            Args.TraPrixHT = TraPrixHT;
            Args.TraPrixRec = TraPrixRec;
        }
    }
}
