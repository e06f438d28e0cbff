using System;
using System.Linq;
using System.Windows.Forms;
using Listes;
using PlugIns;
using Tests.Screens;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// The sales-day screens as the Ventes plug-in puts them in the main menu: the list of sales days
    /// (ListeVentes) with its tickets, a day and its cash float (ModifVente), and today's day for
    /// this till (AutoVente).
    /// </summary>
    [Collection("UiLists")]
    public class ListeVentesTests : IDisposable
    {
        private readonly Form _Principale = new Form { IsMdiContainer = true };
        private readonly TemplateObjet.ParamsControl.IParamsValues _Avant = Parametre.CurrentUser.Params;

        public ListeVentesTests()
        {
            // The user's settings as the front end loads them (the settings user's profile).
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != _Principale && x.Owner == _Principale).ToArray())
                f.Dispose();
            _Principale.Dispose();
            Parametre.CurrentUser.Params = _Avant;
        }

        /// <summary>Builds the main menu from the Ventes plug-in and clicks Ventes|Texte: the window it opens.</summary>
        internal static Form Ouvrir(Form Principale, string Texte)
        {
            MenuStrip menu = new MenuStrip();
            Principale.Controls.Add(menu);
            Principale.Show();
            PluginMenus.Construire(menu, new PluginManager(new IOLicence.IOLicence(), new[] { typeof(global::Ventes.PlugInfos).Assembly }), LienSGBDM.SGBDM.Replicateur.CurrentRights);
            ToolStripMenuItem ventes = menu.Items.OfType<ToolStripMenuItem>().Single(a => a.Text == "&Ventes");
            ventes.DropDownItems.OfType<ToolStripMenuItem>().Single(a => a.Text == Texte).PerformClick();
            return Principale.MdiChildren.Last();
        }

        /// <summary>The row of the list whose reference is No (after the list is built), -1 if none.</summary>
        internal static int Rang(Browse.Browse Liste, string No)
        {
            int i = -1;
            Essai.Attendre(() => (i = Enumerable.Range(0, Liste.Items.Count).Where(n => Convert.ToString(Liste.GetChampDeReference(n)) == No).DefaultIfEmpty(-1).First()) >= 0);
            return i;
        }

        /// <summary>
        /// The list of sales days: a day written for a new shop shows with its till; selected, its
        /// tickets are listed (the live ones, with their payments as "TYPE : amount").
        /// </summary>
        [Fact]
        public void SalesDaysListShowsTheDayAndItsTicketsWithTheirPayments()
        {
            DateTime jour = new DateTime(2023, 3, 7);
            string mag = Ligne("magasin", "nom, code_magasin", Unique("LV"), 61);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 4);
            string cb = Unique("cb").Substring(0, 6);
            string reglement = Ligne("reglement", "type_reg, libelle", cb, "Carte");
            string t1 = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            string t2 = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 2L);
            Ligne("detvte", "no_ligvte, qt_vte, pv, pvt", long.Parse(t1), 2, 10m, 20m);
            Ligne("detvte", "no_ligvte, qt_vte, pv, pvt", long.Parse(t2), 1, 7m, 7m);
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t1), long.Parse(reglement), 20m);

            Form f = Ouvrir(_Principale, "&Journées de ventes");
            Assert.IsType<global::Ventes.ListeVentes>(f);
            Browse.Browse jours = (Browse.Browse)Essai.Champ(f, "browse1");
            Browse.Browse debits = (Browse.Browse)Essai.Champ(f, "browse2");
            int i = Rang(jours, entvte);
            Assert.True(i >= 0, "day listed");
            Assert.Equal(jour, (DateTime)jours.GetCustomData(i, 2));
            Assert.Equal(4, Convert.ToInt32(jours.GetCustomData(i, 4)));

            jours.Selected = i;
            Assert.True(Essai.Attendre(() => debits.Items.Count == 2));
            int l1 = Rang(debits, t1);
            int rg1 = ((Browse.BrowseColumnHeader)Essai.Champ(f, "bRg1")).Index;
            Assert.True(Essai.Attendre(() => Convert.ToString(((object[])debits.Items[l1].data[rg1].Donnees)[0]) == cb));
            Assert.Equal(20m, Convert.ToDecimal(((object[])debits.Items[l1].data[rg1].Donnees)[1]));
            int l2 = Rang(debits, t2);
            Assert.Equal("", Convert.ToString(((object[])debits.Items[l2].data[rg1].Donnees)[0]));
        }

        /// <summary>
        /// A ticket's payment columns leave out its discounts and, after the activation date, its
        /// bank deposits: a ticket paid 20 by card, with a discount of 3 and a deposit of 5, shows
        /// the card payment alone.
        /// </summary>
        [Fact]
        public void TicketsPaymentsLeaveOutDiscountsAndBankDeposits()
        {
            DateTime jour = new DateTime(2023, 3, 8);
            string mag = Ligne("magasin", "nom, code_magasin", Unique("LV"), 62);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 4);
            string cb = Unique("cb").Substring(0, 6);
            string carte = Ligne("reglement", "type_reg, libelle", cb, "Carte");
            string remise = Ligne("reglement", "flag, type_reg, libelle", (int)RepCommon.ComportementReglement.Remise, Unique("rm").Substring(0, 6), "Remise");
            string depot = Ligne("reglement", "flag, type_reg, libelle", (int)RepCommon.ComportementReglement.RemiseBanque, Unique("rb").Substring(0, 6), "Remise en banque");
            string t = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            Ligne("detvte", "no_ligvte, qt_vte, pv, pvt", long.Parse(t), 1, 28m, 28m);
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t), long.Parse(carte), 20m);
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t), long.Parse(remise), 3m);
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t), long.Parse(depot), 5m);

            Form f = Ouvrir(_Principale, "&Journées de ventes");
            Browse.Browse jours = (Browse.Browse)Essai.Champ(f, "browse1");
            Browse.Browse debits = (Browse.Browse)Essai.Champ(f, "browse2");
            jours.Selected = Rang(jours, entvte);
            int l = Rang(debits, t);
            int rg1 = ((Browse.BrowseColumnHeader)Essai.Champ(f, "bRg1")).Index;
            int rg2 = ((Browse.BrowseColumnHeader)Essai.Champ(f, "bRg2")).Index;
            Assert.True(Essai.Attendre(() => Convert.ToString(((object[])debits.Items[l].data[rg1].Donnees)[0]) == cb));
            Assert.Equal(20m, Convert.ToDecimal(((object[])debits.Items[l].data[rg1].Donnees)[1]));
            Assert.Equal("", Convert.ToString(((object[])debits.Items[l].data[rg2].Donnees)[0]));
        }

        /// <summary>Runs Action with this till's token on the shop Magasin (the till keeps its number).</summary>
        private static void SurLeMagasin(string Magasin, Action Action)
        {
            string avant = LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin;
            LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin = Magasin;
            try
            {
                Action();
            }
            finally
            {
                LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin = avant;
            }
        }

        /// <summary>The record window of a ModifVente that is open, once it has shown.</summary>
        private static global::Ventes.ModifVente FicheOuverte()
        {
            global::Ventes.ModifVente fiche = null;
            Essai.Attendre(() => (fiche = Application.OpenForms.OfType<IBrowseRecordFormTemplateContainer>().Select(c => c.GetContain()).OfType<global::Ventes.ModifVente>().FirstOrDefault()) != null
                                 && ((Control)fiche).FindForm().Visible);
            return fiche;
        }

        /// <summary>
        /// Today's day for this till, when none exists: AutoVente offers its creation with today's
        /// date, this till's shop and number; the licence (no date of validity) refuses to save it
        /// and no day is written.
        /// </summary>
        [Fact]
        public void TodaysDayIsOfferedForCreationAndTheLicenceDateCheckRefusesIt()
        {
            string mag = Ligne("magasin", "nom, code_magasin", Unique("AV"), 62);
            SurLeMagasin(mag, delegate
            {
                Form f = Ouvrir(_Principale, "&Caisse du jour");
                Assert.IsType<global::Ventes.AutoVente>(f);
                global::Ventes.ModifVente fiche = FicheOuverte();
                Assert.NotNull(fiche);
                Assert.Equal(DateTime.Today, ((AvForm.AvDate)Essai.Champ(fiche, "vDate")).Date.Date);
                Assert.Equal(mag, ((AvTextBox.AvRechFile)Essai.Champ(fiche, "vMag")).Choix);
                Assert.Equal(LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse, ((LienSGBDM.UIs.SchemaNumericUpDown)Essai.Champ(fiche, "vCaisse")).ValueInt);

                Assert.False(fiche.Save());
                Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM entvte WHERE no_magasin = @p0", long.Parse(mag))));
                ((Control)fiche).FindForm().Dispose();
            });
        }

        /// <summary>
        /// Behind the licence's date check, the creation of a day (ModifVente's writing step, as
        /// Save runs it): the day lands with its date, shop and till, its cash float for the shop's
        /// currency, and the float in the application log.
        /// </summary>
        [Fact]
        public void NewDayIsWrittenWithItsCashFloatInTheShopsCurrency()
        {
            DateTime debut = DateTime.UtcNow.AddSeconds(-1);
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", Unique("MV"), 63, long.Parse(monnaie));
            SurLeMagasin(mag, delegate
            {
                Form f = Ouvrir(_Principale, "&Caisse du jour");
                global::Ventes.ModifVente fiche = FicheOuverte();
                ((LienSGBDM.UIs.SchemaNumericUpDown)Essai.Champ(fiche, "vFond_Caisse")).Value = 153m;
                ((Control)Essai.Champ(fiche, "vLibelle")).Text = "Ouverture";
                fiche.GetType().GetField("_No_Magasin", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(fiche, mag);

                Ecrire(fiche);
                ((Control)fiche).FindForm().Dispose();
            });

            long entvte = Convert.ToInt64(BaseEssai.Sql("SELECT no_entvte FROM entvte WHERE no_magasin = @p0 AND date_vte = @p1 AND caisse = @p2 AND libelle = 'Ouverture'",
                long.Parse(mag), DateTime.Today, LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse));
            Assert.Equal(153m, BaseEssai.Sql("SELECT fondcaisse FROM gestioncaisse WHERE no_entvte = @p0 AND no_monnaies = @p1", entvte, long.Parse(monnaie)));
            Assert.True(Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM detlog WHERE message LIKE '%153%' AND message LIKE '%Euro%' AND datetime >= @p0", debut)) >= 1);
        }

        /// <summary>
        /// What Save does once the checks pass (the licence's date check refuses every day):
        /// PrepareSaving, then WritingData in a background job.
        /// </summary>
        private static void Ecrire(global::Ventes.ModifVente Fiche)
        {
            System.Reflection.BindingFlags bf = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            object instruction = typeof(global::Ventes.ModifVente).GetMethod("PrepareSaving", bf).Invoke(Fiche, new object[] { false });
            using (TemplateObjet.ProgressTraitment t = new TemplateObjet.ProgressTraitment())
            {
                t.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
                {
                    typeof(global::Ventes.ModifVente).GetMethod("WritingData", bf).Invoke(Fiche, new object[] { Source, instruction });
                };
                t.Execute(null);
            }
        }

        /// <summary>
        /// A day opened from the list ("Modifier"): its label and cash float are shown, the date,
        /// shop, till and float locked; the licence refuses to save it, and behind that check the
        /// changed label is written on the day.
        /// </summary>
        [Fact]
        public void DayOpenedFromTheListShowsItsFloatLockedAndItsNewLabelIsWritten()
        {
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", Unique("MD"), 65, long.Parse(monnaie));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse, libelle", long.Parse(mag), new DateTime(2023, 5, 2), 5, "Avant");
            Ligne("gestioncaisse", "no_entvte, no_monnaies, fondcaisse", long.Parse(entvte), long.Parse(monnaie), 80m);

            Form f = Ouvrir(_Principale, "&Journées de ventes");
            Browse.Browse jours = (Browse.Browse)Essai.Champ(f, "browse1");
            jours.Selected = Rang(jours, entvte);
            jours.Modification();
            global::Ventes.ModifVente fiche = FicheOuverte();
            Control libelle = (Control)Essai.Champ(fiche, "vLibelle");
            Assert.True(Essai.Attendre(() => libelle.Text == "Avant"));
            LienSGBDM.UIs.SchemaNumericUpDown fond = (LienSGBDM.UIs.SchemaNumericUpDown)Essai.Champ(fiche, "vFond_Caisse");
            Assert.Equal(80m, fond.Value);
            Assert.False(fond.Enabled);
            Assert.False(((Control)Essai.Champ(fiche, "vDate")).Enabled);
            Assert.False(((Control)Essai.Champ(fiche, "vMag")).Enabled);

            libelle.Text = "Apres";
            Assert.False(fiche.Save());
            Assert.Equal("Avant", BaseEssai.Sql("SELECT libelle FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
            Ecrire(fiche);
            Assert.Equal("Apres", BaseEssai.Sql("SELECT libelle FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
            Assert.Equal(80m, BaseEssai.Sql("SELECT fondcaisse FROM gestioncaisse WHERE no_entvte = @p0", long.Parse(entvte)));
            ((Control)fiche).FindForm().Dispose();
        }

        /// <summary>
        /// Today's day for this till, when it exists: AutoVente opens the point of sale on it.
        /// </summary>
        [Fact]
        public void TodaysDayForThisTillOpensThePointOfSale()
        {
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", Unique("AO"), 64, long.Parse(monnaie));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), DateTime.Today, LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse);
            // The end-of-transaction payment type (the point of sale refuses to start without one).
            Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.NumTicket | RepCommon.ComportementReglement.IndexeConfirm), long.Parse(monnaie), Unique("FT"), "Fin de transaction");
            // The sale's settings name the default tax (the point of sale refuses to start without one).
            string taxeAvant = quaveZa.ParamVente.OptionVente.TaxeVenteDefaut;
            quaveZa.ParamVente.OptionVente.TaxeVenteDefaut = Ligne("groupe_taxe", "libelle", Unique("TVA"));
            SurLeMagasin(mag, delegate
            {
                Form f = Ouvrir(_Principale, "&Caisse du jour");
                global::Ventes.IVentes vente = null;
                try
                {
                    Assert.True(Essai.Attendre(() => (vente = Application.OpenForms.OfType<global::Ventes.IVentes>().FirstOrDefault()) != null && vente.GetForm().Visible));
                    Assert.Equal(entvte, ((global::Ventes.OVentes)Essai.Champ(vente, "_OVentes")).InfoVente.No_EntVte);
                }
                finally
                {
                    if (vente != null)
                        vente.GetForm().Dispose();
                    quaveZa.ParamVente.OptionVente.TaxeVenteDefaut = taxeAvant;
                }
            });
        }
    }
}
