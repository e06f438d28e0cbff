/*
 * Tests for record windows and lists built over TClassWrite lines, against the database reached
 * through SqlConnectionsPool. TLigneEssai lives only in memory and is edited by FicheLigne, which
 * receives the list's own collection as browse context and changes the chosen line in place.
 * TH8Ligne and FicheLot instead read every line of one lot from h8ligne, give them all one price,
 * optionally add a line, and write the list back. NouvelleListe builds the three-column list with
 * a total row that the list tests share. UiListsTestsSql runs raw SQL for setup and checks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Browse;
using DesignProgress;
using GestionBase.ClassWrite;
using Listes;
using RepCommon;
using TemplateRecord;
using Xunit;

namespace Tests.Ui
{
    /// <summary>Lists and record windows over TClassWrite lines.</summary>
    [Collection("UiLists")]
    public class UiListsTestsClassWrites
    {
        /// <summary>A line kept in memory (table "ligneessai", never written here).</summary>
        public class TLigneEssai : TClassWrite
        {
            /// <summary>
            /// Backing fields start empty or zero, so a fresh line shows a blank label and zero
            /// amounts until its properties are set.
            /// </summary>
            internal string _I_No_LigneEssai = "";
            internal string _C_Libelle = "";
            internal decimal _C_Montant = 0;
            internal int _C_Qte = 0;

            public string Libelle
            {
                get { return _C_Libelle; }
                // _Modifier is raised only when the value really changes: assigning "chemise" to a
                // line already labelled "chemise" leaves the flag as it was.
                set { if (_C_Libelle != value) { _C_Libelle = value; _Modifier = true; } }
            }

            public decimal Montant
            {
                get { return _C_Montant; }
                set { if (_C_Montant != value) { _C_Montant = value; _Modifier = true; } }
            }

            public int Qte
            {
                get { return _C_Qte; }
                set { if (_C_Qte != value) { _C_Qte = value; _Modifier = true; } }
            }
        }

        /// <summary>Record window over one line of the list it is given as browse context.</summary>
        public class FicheLigne : RecordMemTClassWrite
        {
            /// <summary>
            /// Holds the most recently constructed window, because the list creates the record
            /// window itself. Tests read it right after Creation() or Modification(), and each new
            /// construction overwrites it.
            /// </summary>
            public static FicheLigne Derniere;
            public readonly TextBox Libelle = new TextBox();
            public readonly TextBox Montant = new TextBox();

            public FicheLigne()
            {
                Derniere = this;
                Controls.Add(Libelle);
                // Moves the amount box 30 pixels down so it does not cover the label box at the
                // top.
                Montant.Top = 30;
                Controls.Add(Montant);
            }

            public override void SetBrowseContext(object Data)
            {
                // The base call runs first, then the context is kept as the collection to edit. A
                // context that is not a TClassWrites makes the cast throw InvalidCastException.
                base.SetBrowseContext(Data);
                _ClassWrites = (TClassWrites)Data;
            }

            protected override TClassWrite CreationTClassWrite()
            {
                // Creation starts from a blank line; Implementation then fills it from the boxes.
                return new TLigneEssai();
            }

            protected override TClassWrite ModificationTClassWrite(Traitment LoadingTraitment)
            {
                // Modification edits the referenced object itself rather than a reloaded copy,
                // which is why the test finds the same instance at lignes[1] with its new amount.
                return (TClassWrite)_Reference;
            }

            protected override void DataLoaded(object LoadedData)
            {
                TLigneEssai l = (TLigneEssai)LoadedData;
                Libelle.Text = l.Libelle;
                // Invariant culture is used here and in Implementation, so "7.5" is read and shown
                // the same way whatever the machine's culture.
                Montant.Text = l.Montant.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            protected override void Implementation(TClassWrite TModule)
            {
                TLigneEssai l = (TLigneEssai)TModule;
                l.Libelle = Libelle.Text;
                l.Montant = decimal.Parse(Montant.Text, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A line of table h8ligne, written through the replicator.</summary>
        public class TH8Ligne : TClassWrite
        {
            /// <summary>
            /// Same pattern as TLigneEssai: each setter raises _Modifier only on a real change.
            /// </summary>
            internal string _I_No_H8Ligne = "";
            internal string _C_Lot = "";
            internal string _C_Libelle = "";
            internal decimal _C_Montant = 0;

            public string Lot
            {
                get { return _C_Lot; }
                set { if (_C_Lot != value) { _C_Lot = value; _Modifier = true; } }
            }

            public string Libelle
            {
                get { return _C_Libelle; }
                set { if (_C_Libelle != value) { _C_Libelle = value; _Modifier = true; } }
            }

            public decimal Montant
            {
                get { return _C_Montant; }
                set { if (_C_Montant != value) { _C_Montant = value; _Modifier = true; } }
            }
        }

        /// <summary>Record window over the lines of one lot: one price for all, plus a new line.</summary>
        public class FicheLot : RecordTClassWrites
        {
            /// <summary>
            /// Prix is the single price applied to every line of the lot; Ajout, when not empty, is
            /// the label of one extra line.
            /// </summary>
            public readonly TextBox Prix = new TextBox();
            public readonly TextBox Ajout = new TextBox();

            public FicheLot()
            {
                Controls.Add(Prix);
                Ajout.Top = 30;
                Controls.Add(Ajout);
            }

            protected override TClassWrites ModificationTClassWrites(RepGestionSQL.SQLDirectReader LoadingTraitment)
            {
                TClassWrites<TH8Ligne> l = new TClassWrites<TH8Ligne>();
                l.Traitment = LoadingTraitment;
                // Reads only the lines of the lot held in _Reference. Single quotes are doubled so
                // they stay inside the SQL literal: a lot O'B becomes 'O''B'.
                l.Read("h8ligne.lot = '" + Convert.ToString(_Reference).Replace("'", "''") + "'");
                return l;
            }

            protected override void DataLoaded(object LoadedData)
            {
                // Only the first line's amount is shown. With the test data it is 10, printed as
                // "10".
                Prix.Text = ((TClassWrites<TH8Ligne>)LoadedData)[0].Montant.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            protected override bool CheckData()
            {
                decimal v;
                // An entry is accepted only if it parses as an invariant-culture number and is
                // strictly positive. "12.5" passes, while "0", "-3" and "abc" fail, and a failed
                // check makes Save return false.
                return decimal.TryParse(Prix.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out v) && v > 0;
            }

            protected override void Implementation(TClassWrites TModules)
            {
                // Parsed with the same culture CheckData used. Every loaded line gets the price;
                // the new line is added with the same lot and price, so chemise 10 and bonnet 4
                // become 12.5 and gants 12.5 is appended.
                decimal prix = decimal.Parse(Prix.Text, System.Globalization.CultureInfo.InvariantCulture);
                foreach (TH8Ligne l in TModules) l.Montant = prix;
                if (Ajout.Text != "")
                    TModules.AddClassWrite(new TH8Ligne { Lot = Convert.ToString(_Reference), Libelle = Ajout.Text, Montant = prix });
            }
        }

        /// <summary>
        /// The job: a record window over the lines of a lot reads them from the database, applies
        /// the entry to all of them plus a new line, and writes the whole list through the
        /// replicator; a refused entry writes nothing.
        /// </summary>
        [Fact]
        public void RecordTClassWritesReadsEditsAndWritesTheLinesOfALot()
        {
            string lot = Guid.NewGuid().ToString("N");
            // IF NOT EXISTS lets repeated runs reuse the table. The fresh GUID lot keeps each
            // run's rows apart from earlier ones.
            UiListsTestsSql.Execute("CREATE TABLE IF NOT EXISTS h8ligne (no_h8ligne bigserial PRIMARY KEY, lot text, libelle text, montant numeric)");
            UiListsTestsSql.Execute("INSERT INTO h8ligne (lot, libelle, montant) VALUES ('" + lot + "', 'chemise', 10), ('" + lot + "', 'bonnet', 4)");
            // Each line is rendered as label=amount with two decimals, in serial-key order
            // (insertion order), for example "chemise=10.00;bonnet=4.00".
            string Lignes() => string.Join(";", UiListsTestsSql.Lignes("SELECT libelle || '=' || montant::numeric(10,2) FROM h8ligne WHERE lot = '" + lot + "' ORDER BY no_h8ligne"));

            FicheLot fiche = new FicheLot();
            fiche.LoadData(lot);
            Assert.Equal("10", fiche.Prix.Text);
            fiche.Prix.Text = "0";
            // A price of 0 fails CheckData, so the database must still hold the original amounts.
            Assert.False(fiche.Save());
            Assert.Equal("chemise=10.00;bonnet=4.00", Lignes());

            fiche.Prix.Text = "12.5";
            fiche.Ajout.Text = "gants";
            Assert.True(fiche.ContainHasBeenModified());
            Assert.True(fiche.Save());
            Assert.Equal("chemise=12.50;bonnet=12.50;gants=12.50", Lignes());
            // After a successful save the window is disposed.
            Assert.True(fiche.GetWindow().IsDisposed);
        }

        private static BrowseClassWrites NouvelleListe(out BColumnHeader libelle, out BColumnHeader montant, out BColumnHeader qte)
        {
            BrowseClassWrites l = new BrowseClassWrites();
            libelle = new BColumnHeader { Text = "Libellé", Width = 100 };
            montant = new BColumnHeader { Text = "Montant", FormatChamp = ColumnCasing.Monetaire, AutoTotal = true, Width = 80 };
            qte = new BColumnHeader { Text = "Qté", FormatChamp = ColumnCasing.Entier, AutoTotal = true, Width = 50 };
            l.Columns.AddRange(new[] { libelle, montant, qte });
            // Lambdas cannot capture out parameters, so local copies are captured instead.
            BColumnHeader cl = libelle, cm = montant, cq = qte;
            // Each cell is filled through the column's Index, so a line's values land in the right
            // cells whatever the column order.
            l.AppelLigneParLigne = delegate (TClassWrites Liste, TClassWrite ClassWrite, BListViewItem Ligne)
            {
                TLigneEssai e = (TLigneEssai)ClassWrite;
                Ligne.data[cl.Index].donnee = e.Libelle;
                Ligne.data[cm.Index].donnee = e.Montant;
                Ligne.data[cq.Index].donnee = e.Qte;
            };
            // The total row sums the columns marked AutoTotal into donneeTotal. The amount total
            // is read as a double and the quantity total as a long.
            l.LigneTotal = true;
            l.Dock = DockStyle.Fill;
            return l;
        }

        /// <summary>
        /// The job: a list bound to a TClassWrites shows its lines with their total; a line added
        /// extends the total and is selected; a line changed and refreshed shows its new value, and
        /// the rebuilt list totals it; a line the filter hides stays in the collection only, and a line
        /// inserted after it in the collection takes its place in the list after the shown lines.
        /// </summary>
        [Fact]
        public void BrowseClassWritesAddsEditsAndTotalsLines()
        {
            BColumnHeader libelle, montant, qte;
            BrowseClassWrites l = NouvelleListe(out libelle, out montant, out qte);
            TClassWrites<TLigneEssai> lignes = new TClassWrites<TLigneEssai>();
            lignes.Add(new TLigneEssai { Libelle = "chemise", Montant = 12.5m, Qte = 2 });
            lignes.Add(new TLigneEssai { Libelle = "bonnet", Montant = 3m, Qte = 1 });
            l.ClassWrites = lignes;
            // Only lines with Qte above 0 are shown. A line with Qte 0 still sits in the
            // collection but gets no list item.
            l.ControleLigneParLigne = delegate (TClassWrites Liste, TClassWrite ClassWrite, ref bool Afficher) { Afficher = ((TLigneEssai)ClassWrite).Qte > 0; };
            using (Form f = new Form { Size = new Size(300, 200) })
            {
                f.Controls.Add(l);
                f.Show();
                l.GeneListe();
                Assert.Equal(new[] { "chemise", "bonnet" }, l.Items.Select(i => (string)i.data[libelle.Index].donnee).ToArray());
                // 12.5 + 3 = 15.5 for the amount, and 2 + 1 = 3 for the quantity.
                Assert.Equal(15.5d, (double)l.donneeTotal.data[montant.Index].donnee);
                Assert.Equal(3L, l.donneeTotal.data[qte.Index].donnee);

                TLigneEssai anorak = new TLigneEssai { Libelle = "anorak", Montant = 80.25m, Qte = 1 };
                l.AddLigne(anorak, true);
                Assert.Equal(3, lignes.Count);
                Assert.Same(anorak, l.GetChampDeReference(l.Selected));
                // Adding anorak gives 15.5 + 80.25 = 95.75, and the quantity becomes 4.
                Assert.Equal(95.75d, (double)l.donneeTotal.data[montant.Index].donnee);
                Assert.Equal(4L, l.donneeTotal.data[qte.Index].donnee);

                // "rendu" has Qte 0, so the collection grows to 4 while the list keeps 3 items.
                l.AddLigne(new TLigneEssai { Libelle = "rendu", Montant = 1m, Qte = 0 }, false);
                Assert.Equal(4, lignes.Count);
                Assert.Equal(3, l.Items.Count);

                anorak.Montant = 70m;
                l.ForceRefrechLigne();
                Assert.Equal(70m, l.Items[2].data[montant.Index].donnee);
                // The expected text is built with the current culture's decimal separator and two
                // decimals, matching how the amount column formats the cell.
                Assert.Equal("70" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "00", l.TexteCase(montant, l.Items[2].data[montant.Index], false));
                l.GeneListe();
                // The rebuilt list totals 12.5 + 3 + 70 = 85.5. "rendu" is filtered out, and the
                // selection stays on anorak.
                Assert.Equal(85.5d, (double)l.donneeTotal.data[montant.Index].donnee);
                Assert.Same(anorak, l.ChampDeReference);

                TLigneEssai gants = new TLigneEssai { Libelle = "gants", Montant = 5m, Qte = 1 };
                // gants is inserted at collection index 4, after the hidden "rendu", and becomes
                // the fourth visible item.
                l.AddLigne(gants, true, 4);
                Assert.Same(gants, lignes[4]);
                Assert.Equal(new[] { "chemise", "bonnet", "anorak", "gants" }, l.Items.Select(i => (string)i.data[libelle.Index].donnee).ToArray());
                Assert.Same(gants, l.ChampDeReference);
            }
        }

        /// <summary>
        /// The job: a record window over a TClassWrite, opened from the list, creates a line in the
        /// list's collection, then edits it in place; the list, reactivated, shows and totals it.
        /// </summary>
        [Fact]
        public void RecordMemTClassWriteCreatesThenEditsALineOfTheList()
        {
            BColumnHeader libelle, montant, qte;
            BrowseClassWrites l = NouvelleListe(out libelle, out montant, out qte);
            TClassWrites<TLigneEssai> lignes = new TClassWrites<TLigneEssai>();
            lignes.Add(new TLigneEssai { Libelle = "chemise", Montant = 12.5m, Qte = 2 });
            l.ClassWrites = lignes;
            // The list creates the record window from this assembly-qualified type name. Both
            // event handlers hand it the list's collection as browse context, which
            // FicheLigne.SetBrowseContext keeps.
            l.TypeFormSaisie = typeof(FicheLigne).AssemblyQualifiedName;
            l.EventCreation += delegate (object sender, BrowseEventDataArgs e) { e.BrowseContext = lignes; };
            l.EventModification += delegate (object sender, BrowseEventDataArgs e) { e.BrowseContext = lignes; };
            using (Form f = new Form { Size = new Size(300, 200) })
            {
                f.Controls.Add(l);
                f.Show();
                l.GeneListe();

                l.Creation();
                FicheLigne fiche = FicheLigne.Derniere;
                Assert.True(fiche.GetWindow().Visible);
                int creations = 0;
                fiche.AfterCreation += delegate { creations++; };
                fiche.Libelle.Text = "gants";
                fiche.Montant.Text = "7.5";
                Assert.True(fiche.ContainHasBeenModified());
                Assert.True(fiche.Save());
                Application.DoEvents();
                Assert.Equal(1, creations);
                Assert.Equal(2, lignes.Count);
                TLigneEssai gants = lignes[1];
                Assert.Equal("gants", gants.Libelle);
                Assert.Same(gants, l.ChampDeReference);
                // 12.5 + 7.5 = 20 once the created line is in the list.
                Assert.Equal(20d, (double)l.donneeTotal.data[montant.Index].donnee);

                l.Modification();
                // Modification builds a new window instead of reusing the saved one.
                Assert.NotSame(fiche, FicheLigne.Derniere);
                fiche = FicheLigne.Derniere;
                Assert.Equal("gants", fiche.Libelle.Text);
                fiche.Montant.Text = "9";
                Assert.True(fiche.Save());
                Application.DoEvents();
                Assert.Equal(2, lignes.Count);
                Assert.Same(gants, lignes[1]);
                Assert.Equal(9m, gants.Montant);
                Assert.Equal(9m, l.SelectedItem.data[montant.Index].donnee);
                // After the edit, 12.5 + 9 = 21.5.
                Assert.Equal(21.5d, (double)l.donneeTotal.data[montant.Index].donnee);
            }
        }
    }

    /// <summary>Plain SQL for the tests, through the programs' connections.</summary>
    internal static class UiListsTestsSql
    {
        public static void Execute(string Requete)
        {
            // The pooled connection is released in finally, even when the command throws.
            System.Data.IDbConnection c = RepGestionSQL.SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (System.Data.IDbCommand cmd = c.CreateCommand()) { cmd.CommandText = Requete; cmd.ExecuteNonQuery(); }
            }
            finally { RepGestionSQL.SqlConnectionsPool.Default.ReleaseConnection(c); }
        }

        public static string[] Lignes(string Requete)
        {
            System.Data.IDbConnection c = RepGestionSQL.SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (System.Data.IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = Requete;
                    var r = new System.Collections.Generic.List<string>();
                    // Only the first column is read, as a string; the checking query concatenates
                    // its values into text so that GetString applies.
                    using (System.Data.IDataReader rd = cmd.ExecuteReader()) while (rd.Read()) r.Add(rd.GetString(0));
                    return r.ToArray();
                }
            }
            finally { RepGestionSQL.SqlConnectionsPool.Default.ReleaseConnection(c); }
        }
    }
}
