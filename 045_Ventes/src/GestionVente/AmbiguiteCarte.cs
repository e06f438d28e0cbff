/*
 * Lists candidate cards in a single-select list, with the LCarte kept in each item's Tag.
 * Activating an item closes the form with OK and then raises EventSelect with that card. Closing
 * the form any other way raises no event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using GestionBase.ClassWrite;
using LoadResources;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Choix d'une carte quand le client en a plusieurs qui conviennent : la carte choisie est
    /// rendue par EventSelect ; fermer sans choisir laisse la carte en cours.
    /// </summary>
    public class AmbiguiteCarte : VForm
    {
        /// <summary>La carte choisie.</summary>
        public class EventArgsCarte : EventArgs
        {
            public readonly LCarte Parametre;

            public EventArgsCarte(LCarte Parametre)
            {
                this.Parametre = Parametre;
            }
        }

        public event EventHandler<EventArgsCarte> EventSelect;

        private readonly ListView _Liste = new ListView();

        /// <summary>Les cartes proposées ; une carte échue à la date de vente est grisée.</summary>
        public AmbiguiteCarte(List<LCarte> Cartes, DateTime DateVente)
        {
            Text = LoadPack.Translate("Choix de la carte");
            ClientSize = new Size(480, 240);
            StartPosition = FormStartPosition.CenterParent;
            _Liste.Dock = DockStyle.Fill;
            _Liste.View = View.Details;
            _Liste.FullRowSelect = true;
            _Liste.MultiSelect = false;
            _Liste.Columns.Add(LoadPack.Translate("Carte"), 160);
            _Liste.Columns.Add(LoadPack.Translate("Client"), 180);
            _Liste.Columns.Add(LoadPack.Translate("Validité"), 120);
            // A Date_Validite of DateTime.MinValue is treated as having no date: the validity
            // column stays empty and the card is never greyed.
            foreach (LCarte carte in Cartes)
            {
                string client = carte.Membre == null ? "" : (carte.Membre.Nom + " " + carte.Membre.Prenom).Trim();
                string validite = carte.Date_Validite == DateTime.MinValue ? "" : carte.Date_Validite.ToShortDateString();
                ListViewItem item = new ListViewItem(new string[] { carte.TypeCarte == null ? "" : carte.TypeCarte.Libelle, client, validite });
                item.Tag = carte;
                // The comparison is strict, so a card expiring on the sale date itself keeps its
                // normal colour. Greyed cards can still be chosen.
                if (carte.Date_Validite != DateTime.MinValue && carte.Date_Validite < DateVente) item.ForeColor = SystemColors.GrayText;
                _Liste.Items.Add(item);
            }
            // The first card is preselected, so activating it works without picking a row first.
            if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
            _Liste.ItemActivate += delegate
            {
                if (_Liste.SelectedItems.Count == 0) return;
                LCarte choisie = (LCarte)_Liste.SelectedItems[0].Tag;
                DialogResult = DialogResult.OK;
                Close();
                // EventSelect is raised after Close, so handlers see a form already closed with
                // DialogResult OK.
                if (EventSelect != null) EventSelect(this, new EventArgsCarte(choisie));
            };
            Controls.Add(_Liste);
            FocusControl = _Liste;
        }
    }
}
