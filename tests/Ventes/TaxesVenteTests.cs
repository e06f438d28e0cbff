using System;
using GestionBase.ClassWrite;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// What the point of sale reads when it opens (OVentes._Run): the default tax group with the
    /// taxes in force in the shop's country on the sale date, and the currency at its parity.
    /// </summary>
    public class TaxesVenteTests
    {
        /// <summary>
        /// A group with a rate for two countries, changed on 1 March in the first: read on 15
        /// February for the first country it holds only that country's rate then in force.
        /// </summary>
        [Fact]
        public void DefaultTaxGroupHoldsTheCountrysRateInForceOnTheSaleDate()
        {
            string pays = Ligne("pays", "pays", Unique("FR"));
            string autre = Ligne("pays", "pays", Unique("BE"));
            string groupe = Ligne("groupe_taxe", "libelle", Unique("TVA"));
            string t1 = Ligne("tauxtaxe", "libelle, taux", "ancien", 19.6m);
            string t2 = Ligne("tauxtaxe", "libelle, taux", "nouveau", 20m);
            string t3 = Ligne("tauxtaxe", "libelle, taux", "autre", 21m);
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(pays), 1, new DateTime(2020, 1, 1), long.Parse(t1));
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(pays), 1, new DateTime(2024, 3, 1), long.Parse(t2));
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(autre), 1, new DateTime(2020, 1, 1), long.Parse(t3));

            LGroupe_Taxe avant = Lire(s => LGroupe_Taxe.CreateOnGroupe_Taxe(groupe, pays, new DateTime(2024, 2, 15), s));
            LGroupe_Taxe apres = Lire(s => LGroupe_Taxe.CreateOnGroupe_Taxe(groupe, pays, new DateTime(2024, 3, 15), s));

            Assert.True(avant.ReadOk());
            GestionBase.ClassRead.LTaxe taxe = Assert.Single(avant.Taxes);
            Assert.Equal(19.6m, taxe.TauxTaxe.Taux);
            Assert.Equal(20m, Assert.Single(apres.Taxes).TauxTaxe.Taux);
        }
    }
}
