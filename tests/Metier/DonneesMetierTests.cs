/*
 * Reads business records through the data layer after seeding them with BaseEssai.Sql. Carriers
 * are read through InfosTransporteur, a referencer setting through TParam_Referencier fed by an
 * SQLDirectReader callback, and an enum parameter through the SEnum editor. Numbers read back are
 * compared as strings against the seeded columns.
 */
using System;
using System.Linq;
using InfosReaders;
using LienSGBDM;
using ralrifen_Referencier.Common;
using Referencier.Objects;
using Referencier.Parametrages;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Metier
{
    public class DonneesMetierTests
    {
        /// <summary>
        /// Inserts a carrier with fixed site 7, sub-family 8 and web-service settings
        /// '&lt;ws/&gt;', and returns its new number. The caller picks the type and the quarantine
        /// flag.
        /// </summary>
        private static long Transporteur(string Nom, int Type, int Quarantaine)
        {
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO si_transporteur (nom, no_si_site, no_sous_famille, type_transporteur, webservicecfg, quarantaine) VALUES (@p0, 7, 8, @p1, '<ws/>', @p2) RETURNING no_si_transporteur", Nom, Type, Quarantaine));
        }

        /// <summary>
        /// A carrier is read by its number with all its columns; CreateForPays gives the carriers
        /// that have a grid for one of the countries, leaving out quarantined carriers and grids.
        /// </summary>
        [Fact]
        public void CarriersAreReadByNumberAndByCountry()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long pays = Convert.ToInt64(BaseEssai.Sql("INSERT INTO pays (pays) VALUES (@p0) RETURNING no_pays", "pays " + s));
            long actif = Transporteur("Rapide " + s, 1, 0);
            // Of the three carriers given a grid for this country, only actif should qualify:
            // ecarte is quarantined itself, and grilleEcartee has only a quarantined grid.
            long ecarte = Transporteur("Ecarte " + s, 0, 1);
            long grilleEcartee = Transporteur("Sans grille " + s, 0, 0);
            BaseEssai.Sql("INSERT INTO si_grille_fports (no_si_transporteur, no_pays) VALUES (@p0, @p1)", actif, pays);
            BaseEssai.Sql("INSERT INTO si_grille_fports (no_si_transporteur, no_pays) VALUES (@p0, @p1)", ecarte, pays);
            BaseEssai.Sql("INSERT INTO si_grille_fports (no_si_transporteur, no_pays, quarantaine) VALUES (@p0, @p1, 1)", grilleEcartee, pays);

#pragma warning disable 612, 618
            InfosTransporteur t = InfosTransporteur.CreateFromNo(new ProgressTraitment(), SqlConnectionsPool.Default, actif.ToString());
            Assert.Equal(actif.ToString(), t.NoTransporteur);
            Assert.Equal("Rapide " + s, t.Nom);
            Assert.Equal("7", t.NoSite);
            Assert.Equal("8", t.NoSousFamille);
            // The stored type 1 is expected to come back as TypeTransporteur.WebService.
            Assert.Equal(sydaZo.Parametrage.TypeTransporteur.WebService, t.TypeTransporteur);
            Assert.Equal("<ws/>", t.WebserviceParams);
            // An unknown number gives null rather than an exception.
            Assert.Null(InfosTransporteur.CreateFromNo(new ProgressTraitment(), SqlConnectionsPool.Default, "-1"));

            InfosTransporteur[] parPays = InfosTransporteur.CreateForPays(new ProgressTraitment(), SqlConnectionsPool.Default, pays.ToString());
            // The country is new, so exactly one carrier number is expected.
            Assert.Equal(new[] { actif.ToString() }, parPays.Select(x => x.NoTransporteur).ToArray());
#pragma warning restore 612, 618
        }

        /// <summary>
        /// A referencer setting row is read by TParam_Referencier; SEnum edits the value of the
        /// parameter it is given: the value shows in its list, and the choice made there is written
        /// back into the parameter when its data is read.
        /// </summary>
        [Fact]
        public void ReferencerSettingIsReadAndSEnumEditsAParameter()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long no = Convert.ToInt64(BaseEssai.Sql("INSERT INTO param_referencier (no_fournisseur, libelle, donneexml) VALUES (77, @p0, '<x/>') RETURNING no_param_referencier", "ref " + s));
            TParam_Referencier p = null;
            SQLDirectReader lecteur = new SQLDirectReader(SqlConnectionsPool.Default);
            // p is set only inside the callback, which Execute raises with the reader. If the
            // callback never fires, p stays null and the next assertion throws.
            lecteur.RawTraitement += delegate(SQLDirectReader Reader) { p = TParam_Referencier.CreateOnReferencier(no.ToString(), Reader); };
            lecteur.Execute(new ProgressTraitment());
            Assert.True(p.ReadOk());
            Assert.Equal("ref " + s, p.Libelle);
            Assert.Equal("77", p.No_Fournisseur);
            Assert.Equal("<x/>", p.DonneeXml);

            InfoParam param = new InfoParam { Donnee = TType_Bon.Avoir };
            SEnum edition = new SEnum(typeof(TType_Bon));
            // Donnee is handed an array holding the parameter, and the combo then shows the
            // parameter's current value.
            edition.Donnee = new object[] { param };
            Assert.Equal(TType_Bon.Avoir, edition.ComboBox.SelectedItem);
            edition.ComboBox.SelectedItem = TType_Bon.Arrhes;
            // Reading Donnee gives back the same parameter instance, now holding the value picked
            // in the combo.
            object[] lu = (object[])edition.Donnee;
            Assert.Same(param, lu[0]);
            Assert.Equal(TType_Bon.Arrhes, param.Donnee);
        }
    }
}
