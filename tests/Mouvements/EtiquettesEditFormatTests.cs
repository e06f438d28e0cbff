using System;
using System.Collections.Generic;
using System.Globalization;
using EditionsSpec.Etiquettes;
using EditionsSpec.TravailPrepare;
using RepCommon;
using RepGestionSQL;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Label formats (table etiquette) and the sheets the label screen builds from slip lines with them.
    /// </summary>
    public class EtiquettesEditFormatTests
    {
        [Fact]
        public void PreparedJobCountsLabelsAndSeparatorsAndDropsBarcodesWhenAsked()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long eti = Convert.ToInt64(BaseEssai.Sql("INSERT INTO etiquette (libelle, typeetiquette, normal) VALUES (@p0, 0, @p1) RETURNING no_etiquette", "G" + cle, "Code modele\nTaille\nCode barre"));
            long a = EtiquettesTests.Article("G" + cle, 7m);
            long ent = EtiquettesTests.Reception(a, 2);
            string ligne = Convert.ToString(BaseEssai.Sql("SELECT no_ligmvt FROM ligmvt WHERE no_entmvt = @p0", ent));

            VReport.Etiquette.Etiquettes format = ConfigurationPlanche.LoadEtiquetteFormat(null, SqlConnectionsPool.Default, eti.ToString(), true);
            ConfigurationPlanche c = new ConfigurationPlanche();
            c.ConstructPlancheLigneBons(null, SqlConnectionsPool.Default, format.Normal, TypeBon.Mouvement, null, new[] { ligne });
            c.CalculOptions = PlancheEtiquettesOptions.EtiquettesIntercalaires;
            int nb, inter;
            TravailImpressionPreparee t = c.GetTravailPrepare(null, SqlConnectionsPool.Default, out nb, out inter, 2);

            Assert.Equal(2, nb);
            Assert.Equal(1, inter);
            Assert.Equal(new List<string> { "* Pull G" + cle + " G" + cle, "G" + cle + " XL " + a, "G" + cle + " XL " + a }, t.Cases);
            Assert.Equal(t.Cases, TravailImpressionPreparee.LoadFromXML(t.ToXml()).Cases);

            c.CalculOptions = PlancheEtiquettesOptions.SuppressionCodeBarre;
            VReport.VReport r = ((VReport.IVReportBuilder)c.CreatePlanche(SqlConnectionsPool.Default)).Build(CultureInfo.InvariantCulture);
            Assert.Equal(new[] { "G" + cle + " XL", "G" + cle + " XL", "" }, Assert.Single(Assert.Single(r.Tables).Lignes));
        }
    }
}
