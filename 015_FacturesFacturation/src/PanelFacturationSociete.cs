/*
 * Edits the issuing shop, the recipient and the note of an invoice object, writing each change
 * back to it as soon as the user makes it. SetMetier loads the shop and company lists, once or
 * again on request. It then fills the controls from the invoice while _Chargement holds the change
 * handlers off; afterwards each handler calls a setter of the invoice. The recipient list shows
 * shops or companies depending on the radio buttons, and choosing one clears the other kind on the
 * invoice. Lists are read through a pooled connection that is released after each query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement;
using RepGestionSQL;

namespace Factures.Facturation
{
    /// <summary>
    /// Saisie d'une facture professionnelle : le magasin qui l'émet, son destinataire (un magasin
    /// ou une société) et sa note, reportés sur la facture à chaque changement.
    /// </summary>
    public class PanelFacturationSociete : VegaControl.VUserControl
    {
        /// <summary>
        /// Un magasin ou une société d'une liste.
        /// </summary>
        private class Choix
        {
            /// <summary>
            /// Key as read from the database, converted to text; Selectionne compares it with the
            /// invoice's numbers by plain string equality.
            /// </summary>
            public string No;
            public string Libelle;

            public override string ToString()
            {
                return Libelle;
            }
        }

        private readonly ComboBox _Emetteur = new ComboBox();
        private readonly RadioButton _VersMagasin = new RadioButton();
        private readonly RadioButton _VersSociete = new RadioButton();
        private readonly ComboBox _Recepteur = new ComboBox();
        private readonly TextBox _Note = new TextBox();
        /// <summary>
        /// Feeds both the issuer list and the recipient list when the recipient is a shop; both
        /// lists stay null until the first SetMetier.
        /// </summary>
        private List<Choix> _Magasins;
        private List<Choix> _Societes;
        private MetierFacture _Metier;
        /// <summary>
        /// True while code fills the controls, so the change handlers do not write those
        /// programmatic values back to the invoice.
        /// </summary>
        private bool _Chargement;

        public PanelFacturationSociete()
        {
            TableLayoutPanel t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            t.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _Emetteur.DropDownStyle = _Recepteur.DropDownStyle = ComboBoxStyle.DropDownList;
            _Emetteur.Dock = _Recepteur.Dock = _Note.Dock = DockStyle.Fill;
            _Emetteur.Name = "vEmetteur";
            _Recepteur.Name = "vRecepteur";
            _VersMagasin.Text = LoadPack.Translate("Magasin");
            _VersSociete.Text = LoadPack.Translate("Société");
            // Set before the handlers are attached below, so this default writes nothing to an
            // invoice.
            _VersMagasin.Checked = true;
            _Note.Multiline = true;
            _Note.Height = 120;
            FlowLayoutPanel genre = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            genre.Controls.Add(_VersMagasin);
            genre.Controls.Add(_VersSociete);
            t.Controls.Add(new Label { Text = LoadPack.Translate("Magasin émetteur"), AutoSize = true }, 0, 0);
            t.Controls.Add(_Emetteur, 1, 0);
            t.Controls.Add(new Label { Text = LoadPack.Translate("Destinataire"), AutoSize = true }, 0, 1);
            t.Controls.Add(genre, 1, 1);
            t.Controls.Add(_Recepteur, 1, 2);
            t.Controls.Add(new Label { Text = LoadPack.Translate("Note"), AutoSize = true }, 0, 3);
            t.Controls.Add(_Note, 1, 3);
            Controls.Add(t);

            // Each handler writes to _Metier, so SetMetier must have run before the user changes a
            // control.
            _Emetteur.SelectedIndexChanged += delegate { if (!_Chargement) _Metier.SetFactureNoMagasin(No(_Emetteur)); };
            // Only one radio button is watched: both sit in the same panel, so switching to either
            // one also changes this one's Checked state.
            _VersMagasin.CheckedChanged += delegate { if (!_Chargement) ChangeGenre(); };
            _Recepteur.SelectedIndexChanged += delegate { if (!_Chargement) Reporte(); };
            _Note.TextChanged += delegate { if (!_Chargement) _Metier.SetFactureNote(_Note.Text); };
        }

        /// <summary>
        /// Montre la facture ; Recharge relit les magasins et les sociétés.
        /// </summary>
        public void SetMetier(MetierFacture Metier, bool Recharge)
        {
            _Metier = Metier;
            _Chargement = true;
            try
            {
                if (Recharge || _Magasins == null)
                {
                    _Magasins = Lire("SELECT no_magasin, code_magasin || ' ' || nom FROM magasin ORDER BY code_magasin, nom");
                    _Societes = Lire("SELECT no_societe, nom FROM societe ORDER BY nom");
                    _Emetteur.Items.Clear();
                    _Emetteur.Items.AddRange(_Magasins.ToArray());
                }
                // A number not found in the list leaves the issuer unselected.
                Selectionne(_Emetteur, Metier.GetFactureNoMagasin());
                bool societe = Metier.GetFactureTypeRecepteur() == MetierFacture.TypeRecepteur.Societe;
                _VersSociete.Checked = societe;
                _VersMagasin.Checked = !societe;
                // The recipient list is refilled for the current kind before selecting in it,
                // since a number is only found among the items of that kind.
                RemplitRecepteur();
                Selectionne(_Recepteur, societe ? Metier.GetFactureNoSociete() : Metier.GetFactureNoMagasinE());
                _Note.Text = Metier.GetFactureNote();
            }
            finally
            {
                _Chargement = false;
            }
        }

        /// <summary>
        /// Signale les erreurs de la facture (1 : pas de destinataire, 2 : pas de magasin émetteur) par leur numéro.
        /// </summary>
        public void ShowErrors(List<int> Erreurs)
        {
            // Number 2 marks the issuer list; any other number marks the recipient list.
            foreach (int e in Erreurs)
                new VCtrlHotSpot(e == 2 ? (Control)_Emetteur : _Recepteur, e);
        }

        private void ChangeGenre()
        {
            _Chargement = true;
            try
            {
                // Clearing and refilling the list can change its selection; the flag keeps that
                // from reaching Reporte halfway.
                RemplitRecepteur();
            }
            finally
            {
                _Chargement = false;
            }
            // Reporte then runs once on the refilled list, which has no selection. Switching to
            // company, for example, writes an empty company number and an empty receiving shop.
            Reporte();
        }

        /// <summary>
        /// Le destinataire choisi devient celui de la facture ; l'autre genre est effacé.
        /// </summary>
        private void Reporte()
        {
            // Only one kind of recipient is kept; the other kind is set to an empty number.
            if (_VersSociete.Checked)
            {
                _Metier.SetFactureNoMagasinE("");
                _Metier.SetFactureNoSociete(No(_Recepteur));
            }
            else
            {
                _Metier.SetFactureNoSociete("");
                _Metier.SetFactureNoMagasinE(No(_Recepteur));
            }
            _Metier.GetFactureTypeRecepteur();
        }

        private void RemplitRecepteur()
        {
            _Recepteur.Items.Clear();
            _Recepteur.Items.AddRange((_VersSociete.Checked ? _Societes : _Magasins).ToArray());
        }

        private static string No(ComboBox c)
        {
            Choix x = c.SelectedItem as Choix;
            // No selection gives an empty number.
            return x == null ? "" : x.No;
        }

        private static void Selectionne(ComboBox c, string No)
        {
            c.SelectedIndex = -1;
            // With no match the index stays -1; with several matches, the last one wins.
            for (int i = 0; i < c.Items.Count; i++)
                if (((Choix)c.Items[i]).No == No)
                    c.SelectedIndex = i;
        }

        private static List<Choix> Lire(string Requete)
        {
            List<Choix> l = new List<Choix>();
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = Requete;
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            l.Add(new Choix { No = Convert.ToString(r.GetValue(0)), Libelle = r.IsDBNull(1) ? "" : Convert.ToString(r.GetValue(1)).Trim() });
                }
            }
            finally
            {
                // Released in finally so a failing query still returns the connection.
                pool.ReleaseConnection(c);
            }
            return l;
        }
    }
}
