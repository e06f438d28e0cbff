/*
 * A dialog that lists a store's customer reservations, orders and quotes still valid at the sale
 * date, optionally for one member. The constructor runs the query at once through Charger. Each
 * row keeps its raw values in the ListViewItem Tag, and Valider reads them back into the four
 * result properties before closing with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using RepCommon;
using RepGestionSQL;

namespace GestionVteBis.Reservation
{
    /// <summary>
    /// Réservations, commandes et devis des clients du magasin (F5 de la saisie des ventes), du
    /// client du débit s'il y en a un. OK rend celle choisie : son numéro, son type, son total et son
    /// client.
    /// </summary>
    public class ListeReservation : VForm
    {
        private readonly ListView vListe = new ListView();

        public ListeReservation(string No_Magasin, string No_Membre, DateTime Date_Vte)
        {
            Text = LoadPack.Translate("Réservations des clients");
            ClientSize = new Size(600, 380);
            StartPosition = FormStartPosition.CenterParent;
            vListe.SetBounds(10, 10, 580, 320);
            vListe.View = View.Details;
            vListe.FullRowSelect = true;
            vListe.MultiSelect = false;
            foreach (string titre in new string[] { "N°", "Type", "Date", "Client", "Total" })
                vListe.Columns.Add(LoadPack.Translate(titre), 110);
            vListe.DoubleClick += delegate { Valider(); };
            Button ok = new Button() { Text = LoadPack.Translate("OK"), Bounds = new Rectangle(410, 345, 85, 25) };
            ok.Click += delegate { Valider(); };
            Button annuler = new Button() { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(505, 345, 85, 25) };
            annuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { vListe, ok, annuler });
            CancelButton = annuler;
            // Loading happens here, so the query runs before the dialog is shown, and the list is
            // never refreshed afterwards.
            Charger(No_Magasin, No_Membre, Date_Vte);
        }

        /// <summary>Numéro de la réservation choisie.</summary>
        public string No_Si_EntCdeCli { get; private set; } = "";
        /// <summary>Son type (réservation, commande client, devis).</summary>
        public TypeCdeClient TypeCommande { get; private set; } = TypeCdeClient.Reservation;
        /// <summary>Son total.</summary>
        public decimal MontantTotal { get; private set; } = 0;
        /// <summary>Son client ("" si aucun).</summary>
        public string No_MembreRet { get; private set; } = "";

        private void Valider()
        {
            if (vListe.SelectedItems.Count == 0) return;
            // Charger fixes the order of the Tag array: number, type, total, member, date. Valider
            // casts positions 0 to 3 and relies on that order.
            object[] r = (object[])vListe.SelectedItems[0].Tag;
            No_Si_EntCdeCli = (string)r[0];
            TypeCommande = (TypeCdeClient)r[1];
            MontantTotal = (decimal)r[2];
            No_MembreRet = (string)r[3];
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Les réservations non annulées à la date de la vente du magasin (et du client s'il est donné).
        /// </summary>
        private void Charger(string No_Magasin, string No_Membre, DateTime Date_Vte)
        {
            List<object[]> lignes = new List<object[]>();
            SQLDirectReader reader = new SQLDirectReader(SqlConnectionsPool.Default);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    // An empty @membre keeps every member of the store, and NULLIF turns it into
                    // NULL so the bigint cast never sees ''. A row is kept when it has no
                    // cancellation date or was cancelled on or after the sale date. The newest
                    // orders come first, with ties broken by number, highest first.
                    cmd.CommandText = "SELECT no_si_entcdecli, typecommande, montanttotal, COALESCE(no_membre::text, ''), date_cde FROM si_entcdecli "
                        + "WHERE no_magasin = CAST(@mag AS bigint) AND (@membre = '' OR no_membre = CAST(NULLIF(@membre, '') AS bigint)) "
                        + "AND (date_annulation IS NULL OR date_annulation >= @date) ORDER BY date_cde DESC, no_si_entcdecli DESC";
                    // Null store and member numbers are bound as "0" and "".
                    Parametre(cmd, "mag", No_Magasin ?? "0");
                    Parametre(cmd, "membre", No_Membre ?? "");
                    // Only the day of Date_Vte is compared; its time is dropped.
                    Parametre(cmd, "date", Date_Vte.Date);
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        // COALESCE returns column 3 as text, "" when there is no member, so
                        // GetString always gets a string. A null order date becomes
                        // DateTime.MinValue.
                        while (dr.Read())
                            lignes.Add(new object[] { Convert.ToString(dr.GetValue(0)), (TypeCdeClient)Convert.ToInt32(dr.GetValue(1)), Convert.ToDecimal(dr.GetValue(2)), dr.GetString(3), dr.IsDBNull(4) ? DateTime.MinValue : dr.GetDateTime(4) });
                    }
                }
            };
            reader.Execute(null);
            foreach (object[] l in lignes)
            {
                // The display order differs from the Tag: number, type name, short date, client,
                // then the total with two decimals in the current culture, so 12.5 shows as 12.50
                // or 12,50.
                ListViewItem it = new ListViewItem(new string[] { (string)l[0], ((TypeCdeClient)l[1]).ToString(), ((DateTime)l[4]).ToString("d", CultureInfo.CurrentCulture), (string)l[3], ((decimal)l[2]).ToString("N2", CultureInfo.CurrentCulture) });
                it.Tag = l;
                vListe.Items.Add(it);
            }
        }

        /// <summary>
        /// Adds one named parameter with its value exactly as given.
        /// </summary>
        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
