using System;
using GestionBase.ClassWrite;
using GestionVte.Lot.GestionPromo;
using quaveZa;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// Batch promotions of the till (029 PromFE / Promo): a plan of the day for the shop, read from
    /// the database, applied to a sale line, which is then written.
    /// </summary>
    public class PromoTests
    {
        static PromoTests()
        {
            // The till reads the user's rounding (TailleDecimal) from the user's settings.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tables.VenteTests).TypeHandle);
        }

        /// <summary>
        /// A shop, a plan running today in it, a group "2 bought: 20 %" on one article, the discount
        /// payment type (Promo); gives the shop, the article (critmod) and the discount payment type.
        /// </summary>
        private static string[] Plan(DateTime Jour, decimal Pourcentage, bool Dernier)
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            string modele = Ligne("modele", "libelle", Unique("modele"));
            string critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), Unique("art"));
            string plan = Ligne("lotplan", "libelle, datedebut, datefin", Unique("plan"), Jour.AddDays(-1), Jour.AddDays(1));
            Scalaire("INSERT INTO lotplanmagasin (no_lotplan, no_magasin) VALUES (@p0, @p1)", long.Parse(plan), long.Parse(magasin));
            string groupe = Ligne("promogroup", "no_lotplan, libelle, pourcentage, isdernier", long.Parse(plan), Unique("2 achetés"), Pourcentage, Dernier);
            Ligne("promounite", "no_promogroup, qte, filtrexml", long.Parse(groupe), 2, "");
            string remise = Ligne("reglement", "type_reg, libelle, flag", Unique("PRO"), "promotion", (int)ComportementReglement.Promo);
            return new[] { magasin, critmod, remise };
        }

        private static TDetVte Detail(string Critmod, decimal Pv, int Qte)
        {
            TDetVte d = new TDetVte();
            // An article line (not a sub-family sale) carries the barcode it was read by.
            d.Code = Critmod == null ? null : "200" + Critmod;
            d.No_Critmod = Critmod;
            d.PV = Pv;
            d.QT_Vte = Qte;
            return d;
        }

        /// <summary>
        /// Three units of the article at 10 and a line without article: the group fits once (the two
        /// dearest units, 20 at 20 %), so the line gets one discount payment of 4 spread on the promo
        /// units; written, the payment lands on the line.
        /// </summary>
        [Fact]
        public void PlanOfTheDayGivesDiscountPaymentThatLandsWithTheLine()
        {
            DateTime jour = DateTime.Today;
            string[] p = Plan(jour, 0.2m, false);
            string entvte = Ligne("entvte", "no_magasin, date_vte", long.Parse(p[0]), jour);
            TReglement remise = Lire(s => TReglement.CreateOnReglement(p[2], jour, s));

            ParamVente.OptionVente.Promotion = false;
            PromFE promo = new PromFE(jour, p[0], remise);
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate (DesignProgress.Traitment Source, ProgressStats Stats) { promo.Load(Source); };
                t.Execute(null);
            }

            TLigVte ligne = new TLigVte(new TLigVte.TInfoEntete(jour, p[0], 1, 1, "16384"), new TLigVte.TOptionMaj(false, false, false, jour, 2));
            ligne.No_EntVte = entvte;
            ligne.DetVtes.Add(Detail(p[1], 10m, 3));
            ligne.DetVtes.Add(Detail(null, 7m, 1));
            promo.SetDebit(ligne);
            promo.ValidePromo();

            TModReg reg = Assert.Single(ligne.ModRegs);
            Assert.Equal(4m, reg.Rg);
            Assert.Equal(4m, ligne.DetVtes[0].RemiseAuto);
            Assert.Equal(0m, ligne.DetVtes[1].RemiseAuto);

            string no = Envoie(ligne.InstructionWrite()).ReturnNo_Interne("ligvte");
            Assert.Equal(4m, Scalaire("SELECT sum(rg) FROM modreg WHERE no_ligvte = @p0 AND no_reglement = @p1", long.Parse(no), long.Parse(p[2])));
        }

        /// <summary>
        /// A group of two units on the same article (2 bought, and 1 more): two units sold fill
        /// only one of them, since a sold unit counts once in the group, so no discount is given;
        /// a third unit fills the group.
        /// </summary>
        [Fact]
        public void OneSoldUnitCountsForOneUnitOfTheGroupOnly()
        {
            DateTime jour = DateTime.Today;
            string[] p = Plan(jour, 0.2m, false);
            Scalaire("INSERT INTO promounite (no_promogroup, qte, filtrexml) SELECT g.no_promogroup, 1, '' FROM promogroup AS g JOIN lotplanmagasin AS m USING(no_lotplan) WHERE m.no_magasin = @p0", long.Parse(p[0]));
            TReglement remise = Lire(s => TReglement.CreateOnReglement(p[2], jour, s));

            ParamVente.OptionVente.Promotion = false;
            PromFE promo = new PromFE(jour, p[0], remise);
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate (DesignProgress.Traitment Source, ProgressStats Stats) { promo.Load(Source); };
                t.Execute(null);
            }
            TLigVte ligne = new TLigVte(new TLigVte.TInfoEntete(jour, p[0], 1, 1, "16384"), new TLigVte.TOptionMaj(false, false, false, jour, 2));
            TDetVte d = Detail(p[1], 10m, 2);
            ligne.DetVtes.Add(d);
            promo.SetDebit(ligne);
            promo.ValidePromo();
            Assert.Empty(ligne.ModRegs);
            Assert.Equal(0m, d.RemiseAuto);

            d.QT_Vte = 3;
            promo.ValidePromo();
            Assert.Equal(6m, Assert.Single(ligne.ModRegs).Rg);
        }

        /// <summary>
        /// With the till option "Promotion" the discount goes onto the sold units and no payment is
        /// kept; one unit alone does not fill the group, and the discount is taken off again.
        /// </summary>
        [Fact]
        public void PromotionOptionPutsDiscountOnUnitsAndOneUnitGivesNone()
        {
            DateTime jour = DateTime.Today;
            string[] p = Plan(jour, 0.5m, false);
            TReglement remise = Lire(s => TReglement.CreateOnReglement(p[2], jour, s));
            PromFE promo = new PromFE(jour, p[0], remise);
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate (DesignProgress.Traitment Source, ProgressStats Stats) { promo.Load(Source); };
                t.Execute(null);
            }
            TLigVte ligne = new TLigVte(new TLigVte.TInfoEntete(jour, p[0], 1, 1, "16384"), new TLigVte.TOptionMaj(false, false, false, jour, 2));
            TDetVte d = Detail(p[1], 8m, 2);
            ligne.DetVtes.Add(d);
            promo.SetDebit(ligne);
            try
            {
                ParamVente.OptionVente.Promotion = true;
                promo.ValidePromo();
                Assert.Empty(ligne.ModRegs);
                Assert.Equal(8m, d.RemiseAuto);
                Assert.True(ligne.Promo);

                d.QT_Vte = 1;
                promo.ValidePromo();
                Assert.Equal(0m, d.RemiseAuto);
            }
            finally
            {
                ParamVente.OptionVente.Promotion = false;
            }
        }
    }
}
