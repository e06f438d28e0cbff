/*
 * Lets the user pick a voucher type (order, receipt or transfer) from a fixed drop-down and type
 * brand numbers. SelectedTypeMvt maps the drop-down index to and from _Types, and XMLFilterChoosed
 * turns the typed numbers into an XML filter on the brand field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Filters;
using LoadResources;
using norteRo.Metier.Mouvement;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Choix rapide des bons à étiqueter : le type de bon (commandes, réceptions, transferts) et
    /// les marques retenues (n° séparés par ';' ou ',', vide : toutes), rendues en filtre XML.
    /// </summary>
    public class BonsQuickSelector : UserControl
    {
        /// <summary>
        /// Order matters: index i of this array is item i of TypeCombo, which the constructor fills
        /// from it.
        /// </summary>
        private static readonly MetierMvt.TypeRealMvt[] _Types = { MetierMvt.TypeRealMvt.CDE_ACHAT, MetierMvt.TypeRealMvt.REC_ACHAT, MetierMvt.TypeRealMvt.TRANSFERT };

        internal readonly ComboBox TypeCombo = new ComboBox();
        internal readonly VTextBox Marques = new VTextBox();

        public BonsQuickSelector()
        {
            TypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (MetierMvt.TypeRealMvt t in _Types)
                TypeCombo.Items.Add(LoadPack.Translate(t == MetierMvt.TypeRealMvt.CDE_ACHAT ? "Commandes fournisseurs" : t == MetierMvt.TypeRealMvt.REC_ACHAT ? "Réceptions fournisseurs" : "Transferts de marchandises"));
            TypeCombo.SelectedIndex = 0;
            Controls.Add(new VLabel { Text = LoadPack.Translate("Type de bon"), Location = new Point(3, 4), AutoSize = true });
            Controls.Add(new VLabel { Text = LoadPack.Translate("Marques"), Location = new Point(3, 27), AutoSize = true });
            TypeCombo.Location = new Point(100, 1);
            Marques.Location = new Point(100, 24);
            TypeCombo.Width = Marques.Width = 250;
            Controls.Add(TypeCombo);
            Controls.Add(Marques);
        }

        /// <summary>Le type de bon choisi (commande, réception ou transfert).</summary>
        public MetierMvt.TypeRealMvt SelectedTypeMvt
        {
            // With no selection (index -1), the first type is returned.
            get { return _Types[Math.Max(TypeCombo.SelectedIndex, 0)]; }
            set
            {
                int i = Array.IndexOf(_Types, value);
                // A type outside _Types selects the first entry instead of failing.
                TypeCombo.SelectedIndex = i < 0 ? 0 : i;
            }
        }

        /// <summary>Le filtre choisi en XML (vide : tout).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string XMLFilterChoosed
        {
            get
            {
                FilterComponent f = new FilterComponent();
                // Both separators split the text. An entry made only of spaces survives
                // RemoveEmptyEntries but is dropped by the Trim test. "12; 15" includes 12 and 15,
                // and empty text includes nothing. An entry that is not a whole number makes
                // Convert.ToInt64 throw a FormatException.
                foreach (string m in Marques.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    if (m.Trim() != "")
                        f.Include("Marque", Convert.ToInt64(m.Trim()));
                return f.XMLFilter;
            }
        }
    }
}
