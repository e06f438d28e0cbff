/*
 * Edits the options of the cumulated transfer invoice in one control: two date pickers, sender and
 * receiver store numbers, and a sale-price box. Options builds a fresh options object from the
 * inputs on each read and loads one into them on write. Check validates the inputs and shows the
 * first problem next to its field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EditionsSpec.FactureTraCumulee;
using LoadResources;
using VegaControl;

namespace CronDesigner.TransfertCumule
{
    /// <summary>
    /// Options de la facture de transferts cumulés : période, magasins émetteur et receveur (numéros,
    /// vides pour tous), prix de vente.
    /// </summary>
    public class FactureTraCumuleeParamControl : UserControl
    {
        internal readonly DateTimePicker Debut = new DateTimePicker { Format = DateTimePickerFormat.Short };
        internal readonly DateTimePicker Fin = new DateTimePicker { Format = DateTimePickerFormat.Short };
        internal readonly VTextBox Emetteur = new VTextBox();
        internal readonly VTextBox Receveur = new VTextBox();
        internal readonly CheckBox PrixVente = new CheckBox();
        private readonly ErrorProvider _Erreur = new ErrorProvider();

        public FactureTraCumuleeParamControl()
        {
            PrixVente.Text = LoadPack.Translate("Prix de vente");
            Ligne(0, "Du", Debut);
            Ligne(1, "Au", Fin);
            Ligne(2, "Magasin émetteur", Emetteur);
            Ligne(3, "Magasin receveur", Receveur);
            Ligne(4, "", PrixVente);
            Size = new Size(392, 121);
        }

        private void Ligne(int Rang, string Libelle, Control Saisie)
        {
            // Rows are 23 pixels apart and each input sits 3 pixels above its caption; row 4 puts
            // the label at y 96 and the box at y 93.
            Label l = new VLabel { Text = Libelle == "" ? "" : LoadPack.Translate(Libelle), Location = new Point(3, 4 + Rang * 23), AutoSize = true };
            Saisie.Location = new Point(120, 1 + Rang * 23);
            Saisie.Width = 260;
            Controls.Add(l);
            Controls.Add(Saisie);
        }

        /// <summary>Les options saisies ; de nouvelles à chaque lecture.</summary>
        public FactureTransfertCumuleeOptions Options
        {
            get
            {
                // Times are dropped from both dates and the store numbers are trimmed, so spaces
                // around a number never reach the options.
                return new FactureTransfertCumuleeOptions
                {
                    DateDebut = Debut.Value.Date,
                    DateFin = Fin.Value.Date,
                    NoMagasinEmetteur = Emetteur.Text.Trim(),
                    NoMagasinReceveur = Receveur.Text.Trim(),
                    PrixVente = PrixVente.Checked
                };
            }
            set
            {
                FactureTransfertCumuleeOptions o = value ?? new FactureTransfertCumuleeOptions();
                // A date below the picker's MinDate would make the assignment throw, so it is
                // replaced by today.
                Debut.Value = o.DateDebut < Debut.MinDate ? DateTime.Today : o.DateDebut;
                Fin.Value = o.DateFin < Fin.MinDate ? DateTime.Today : o.DateFin;
                Emetteur.Text = o.NoMagasinEmetteur ?? "";
                Receveur.Text = o.NoMagasinReceveur ?? "";
                PrixVente.Checked = o.PrixVente;
            }
        }

        /// <summary>
        /// Vrai quand la période est dans l'ordre et les magasins sont des numéros ; sinon l'erreur est montrée sur la saisie.
        /// </summary>
        public bool Check()
        {
            // Errors from a previous call are removed first, so only the current problem is shown.
            _Erreur.Clear();
            long n;
            // Rules are tested in order and only the first failure is flagged, so an inverted
            // period hides any bad store number. Blank stores pass. A number is anything
            // long.TryParse accepts: "-4" passes and "12a" fails.
            if (Debut.Value.Date > Fin.Value.Date)
                _Erreur.SetError(Fin, LoadPack.Translate("La date de fin précède la date de début"));
            else if (Emetteur.Text.Trim() != "" && !long.TryParse(Emetteur.Text.Trim(), out n))
                _Erreur.SetError(Emetteur, LoadPack.Translate("Numéro de magasin attendu"));
            else if (Receveur.Text.Trim() != "" && !long.TryParse(Receveur.Text.Trim(), out n))
                _Erreur.SetError(Receveur, LoadPack.Translate("Numéro de magasin attendu"));
            else
                return true;
            return false;
        }
    }
}
