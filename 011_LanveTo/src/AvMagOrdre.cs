/*
 * Shows shops as check boxes in an order the user can change. The list _Magasins is the model, and
 * the CheckedListBox only displays it. Affiche rebuilds the box from the list, the ItemCheck
 * handler writes each check back into the list by position, and Deplace moves the selected shop
 * and redraws. GeneListe reloads the shops from the magasin table. Shops already listed keep their
 * rank and check, new ones are appended, and shops that no longer exist are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;

namespace LanveTo
{
    /// <summary>
    /// Les magasins à cocher, dans un ordre que l'utilisateur change (monter, descendre) ;
    /// GeneListe les lit dans la table magasin en gardant l'ordre et les coches déjà donnés.
    /// </summary>
    public class AvMagOrdre : UserControl
    {
        /// <summary>
        /// Un magasin de la liste.
        /// </summary>
        public class DonneeMag
        {
            public bool Check;
            public int Code_Magasin;
            public string No_Magasin = "";
            public string Nom = "";

            public override string ToString()
            {
                return Code_Magasin + " " + Nom;
            }
        }

        private readonly CheckedListBox _Liste = new CheckedListBox();
        private readonly Button _Monter = new Button();
        private readonly Button _Descendre = new Button();
        private List<DonneeMag> _Magasins = new List<DonneeMag>();

        public AvMagOrdre()
        {
            _Liste.Dock = DockStyle.Fill;
            _Liste.CheckOnClick = true;
            // The box index is used directly as an index into _Magasins, so the box must show the
            // shops in exactly the list's order. Affiche keeps that true.
            _Liste.ItemCheck += delegate (object s, ItemCheckEventArgs e) { _Magasins[e.Index].Check = e.NewValue == CheckState.Checked; };
            _Monter.Text = LoadPack.Translate("Monter");
            _Descendre.Text = LoadPack.Translate("Descendre");
            _Monter.Click += delegate { Deplace(-1); };
            _Descendre.Click += delegate { Deplace(1); };
            FlowLayoutPanel boutons = new FlowLayoutPanel();
            boutons.Dock = DockStyle.Right;
            boutons.FlowDirection = FlowDirection.TopDown;
            boutons.Width = 90;
            boutons.Controls.Add(_Monter);
            boutons.Controls.Add(_Descendre);
            Controls.Add(_Liste);
            Controls.Add(boutons);
        }

        /// <summary>
        /// Les magasins dans l'ordre affiché, avec leur coche.
        /// </summary>
        public List<DonneeMag> ListeMagasin
        {
            // Returns a shallow copy. Reordering the copy does not affect the control, but setting
            // Check on one of its items changes the shared object.
            get { return new List<DonneeMag>(_Magasins); }
            set
            {
                // A null value gives an empty list. Otherwise the given list is copied, so the
                // caller cannot reorder the control's list later.
                _Magasins = value == null ? new List<DonneeMag>() : new List<DonneeMag>(value);
                Affiche();
            }
        }

        /// <summary>
        /// Lit les magasins : ceux de la liste gardent leur rang et leur coche (nom et code relus),
        /// les nouveaux suivent par code, ceux qui n'existent plus sont retirés.
        /// </summary>
        public void GeneListe()
        {
            Dictionary<string, DonneeMag> lus = new Dictionary<string, DonneeMag>();
            List<DonneeMag> nouveaux = new List<DonneeMag>();
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    // This ordering, by code and then by number, is the order in which newly found
                    // shops are appended.
                    cmd.CommandText = "SELECT no_magasin, code_magasin, nom FROM magasin ORDER BY code_magasin, no_magasin";
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            DonneeMag d = new DonneeMag();
                            d.No_Magasin = Convert.ToString(r.GetValue(0));
                            // A null code becomes 0 and a null name becomes an empty string.
                            d.Code_Magasin = r.IsDBNull(1) ? 0 : Convert.ToInt32(r.GetValue(1));
                            d.Nom = r.IsDBNull(2) ? "" : r.GetString(2).Trim();
                            lus[d.No_Magasin] = d;
                            nouveaux.Add(d);
                        }
                }
            }
            finally
            {
                // The connection goes back to the pool even if the query throws.
                pool.ReleaseConnection(c);
            }
            List<DonneeMag> liste = new List<DonneeMag>();
            // Walks the old order and keeps only shops still in the table. Example: old list [B
            // checked, A] and rows A, B, C give [B checked, A, C].
            foreach (DonneeMag d in _Magasins)
            {
                DonneeMag lu;
                if (!lus.TryGetValue(d.No_Magasin, out lu))
                    continue;
                // The freshly read row takes the old check mark, while its name and code come from
                // the database.
                lu.Check = d.Check;
                liste.Add(lu);
                // Removes this object from the new shops so it is not appended a second time.
                // DonneeMag does not override Equals, so the match is by reference.
                nouveaux.Remove(lu);
            }
            liste.AddRange(nouveaux);
            // Assigning through the property copies the list and redraws the box.
            ListeMagasin = liste;
        }

        private void Deplace(int Sens)
        {
            int i = _Liste.SelectedIndex;
            int j = i + Sens;
            // With no selection i is -1. Moving the first shop up or the last one down is ignored:
            // with 3 shops, selected index 2 and Sens 1 give j = 3, so nothing moves.
            if (i < 0 || j < 0 || j >= _Magasins.Count)
                return;
            DonneeMag d = _Magasins[i];
            _Magasins.RemoveAt(i);
            _Magasins.Insert(j, d);
            Affiche();
            // Affiche clears the items, so the moved shop is reselected to allow repeated clicks.
            _Liste.SelectedIndex = j;
        }

        private void Affiche()
        {
            // BeginUpdate and EndUpdate stop the box repainting once per added item.
            _Liste.BeginUpdate();
            _Liste.Items.Clear();
            foreach (DonneeMag d in _Magasins)
                _Liste.Items.Add(d, d.Check);
            _Liste.EndUpdate();
        }
    }
}
