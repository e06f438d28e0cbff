/*
 * Lists MvtMagasin entries with a checkbox column and keeps each entry's SelectMagain flag matched
 * to its row's check state. The constructor builds the columns, then adds a row-fill handler that
 * writes the name data, check state and entry into each row, and a checkbox handler that copies
 * new check states back to the entries.
 */
using AvTextBox;
using Browse;
using Listes;
using norteRo.Metier;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierMvt;
using RepCommon;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Mouvements.Mvt
{
    internal class BrowseMagasin : BrowseMem<MvtMagasin>
    {
        private Listes.BColumnHeader bMagasin;
        private Listes.BColumnHeader bSociete;

        public BrowseMagasin()
        {
            this.InitializeComponent();
            AutoFormat.ForceFormat(this.bMagasin, (FormatHeaderType)12);
            base.ControlSaisies.Add(new AvRControlDate());
            base.AppelLigneParLigne += delegate (List<MvtMagasin> Liste, MvtMagasin DonneeDansListe, BListViewItem Ligne)
            {
                Ligne.data[this.bMagasin.Index].donnee = (object[])DonneeDansListe.NomMagasin;
                Ligne.data[this.bMagasin.Index].Check = (DonneeDansListe.SelectMagain ? CheckState.Checked : CheckState.Unchecked);
                // The second column shows element 3 of the same array that fills the first column.
                Ligne.data[this.bSociete.Index].donnee = ((object[])DonneeDansListe.NomMagasin)[3];
                // The slot at Columns.Count, one past the last visible column, holds the entry
                // itself alongside the row.
                Ligne.data[base.Columns.Count].donnee = DonneeDansListe;
            };
            base.EvCheckBoxChange += delegate (object sender, EventArgsCheckBox e)
            {
                foreach (BListViewItem item in e.Items)
                {
                    MvtMagasin mvtMagasin = (MvtMagasin)GetChampDeReference(item);
                    mvtMagasin.SelectMagain = item.data[bMagasin.Index].Check == CheckState.Checked;
                    if (item.data[this.bMagasin.Index].Check != (mvtMagasin.SelectMagain ? CheckState.Checked : CheckState.Unchecked))
                    {
                        item.data[this.bMagasin.Index].Check = (mvtMagasin.SelectMagain ? CheckState.Checked : CheckState.Unchecked);
                    }
                }
            };
        }

        /// <summary>
        /// Only the first column gets a checkbox. The second is titled Sociétés and capitalises the
        /// first letter of its values.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            this.bMagasin = new Listes.BColumnHeader();
            this.bSociete = new Listes.BColumnHeader();
            Columns.AddRange(new Listes.BColumnHeader[]
            {
                this.bMagasin,
                this.bSociete
            });
            base.ActiveLecture = false;
            this.bMagasin.CheckBox = true;
            this.bMagasin.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMagasin.ColForeColor = Color.Black;
            this.bMagasin.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMagasin.ForeColor = SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMagasin.Width = 90;
            this.bMagasin.ImageIndex = 0;
            this.bSociete.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bSociete.ColForeColor = Color.Black;
            this.bSociete.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bSociete.ForeColor = SystemColors.ControlText;
            this.bSociete.IconPackImg = null;
            this.bSociete.ListView = this;
            this.bSociete.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSociete.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bSociete.Width = 90;
            this.bSociete.FormatChamp = ColumnCasing.FirstUpperCase;
            this.bSociete.Text = "Sociétés";
            base.FenetrePop = true;
            ResumeLayout();
        }
    }
}
