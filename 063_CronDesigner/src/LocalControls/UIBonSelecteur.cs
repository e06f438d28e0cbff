/*
 * Two text boxes choose vouchers: one for a collection number and one for ranges of voucher codes.
 * GetSelection parses the ranges text into PlageBon values, and SetSelection writes them back in
 * the same syntax, so the two round-trip. Any change to either box, or setting TypeBon, raises
 * DataChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using RepCommon;
using RepGestionBase.Utilitaire.TacheCron;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Choix de bons d'un type : leur collection (no_collection) et des plages de codes de bons
    /// saisies "12-15; 20" ; DataChange à chaque changement.
    /// </summary>
    public class UIBonSelecteur : UserControl
    {
        private readonly TextBox _Collection = new TextBox();
        private readonly TextBox _Bons = new TextBox();
        private TypeBon _TypeBon = TypeBon.Commande;

        public event EventHandler DataChange;

        public UIBonSelecteur()
        {
            Controls.Add(new Label { Text = LoadPack.Translate("Collection"), Location = new Point(3, 6), AutoSize = true });
            Controls.Add(new Label { Text = LoadPack.Translate("Bons"), Location = new Point(3, 32), AutoSize = true });
            _Collection.Location = new Point(90, 3);
            _Bons.Location = new Point(90, 29);
            _Collection.Width = _Bons.Width = 200;
            Controls.Add(_Collection);
            Controls.Add(_Bons);
            Size = new Size(300, 56);
            _Collection.TextChanged += delegate { Changement(); };
            _Bons.TextChanged += delegate { Changement(); };
        }

        private void Changement()
        {
            if (DataChange != null)
                DataChange(this, EventArgs.Empty);
        }

        public TypeBon TypeBon
        {
            get { return _TypeBon; }
            // DataChange fires even when the same type is set again.
            set { _TypeBon = value; Changement(); }
        }

        public string NoCollection
        {
            get { return _Collection.Text.Trim(); }
            set { _Collection.Text = value ?? ""; }
        }

        /// <summary>Les plages de bons saisies ("12-15; 20" : 12 à 15, puis 20).</summary>
        public CronArgsBon.PlageBon[] GetSelection()
        {
            List<CronArgsBon.PlageBon> plages = new List<CronArgsBon.PlageBon>();
            foreach (string p in _Bons.Text.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the first two parts of an entry count: "12-15" gives 12 to 15, "20" or
                // "20-" gives 20 to 20, "1-2-3" gives 1 to 2, and "-5" is skipped because its
                // start is empty.
                string[] b = p.Split('-');
                if (b[0].Trim() != "")
                    plages.Add(new CronArgsBon.PlageBon(b[0].Trim(), b.Length > 1 && b[1].Trim() != "" ? b[1].Trim() : b[0].Trim()));
            }
            return plages.ToArray();
        }

        public void SetSelection(params CronArgsBon.PlageBon[] Plages)
        {
            List<string> s = new List<string>();
            foreach (CronArgsBon.PlageBon p in Plages ?? new CronArgsBon.PlageBon[0])
                s.Add(p.Start == p.End ? p.Start : p.Start + "-" + p.End);
            // Setting the text raises DataChange through TextChanged when the text differs.
            _Bons.Text = string.Join("; ", s.ToArray());
        }
    }
}
