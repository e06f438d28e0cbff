using System;
using GestionBase.ClassWrite;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>The member of a sale (GestionBase.ClassWrite.LMembre.CreateToVente).</summary>
    public class MembreVenteTests
    {
        /// <summary>
        /// A day's ticket paid with a member's card gives that member from the day's header and the
        /// ticket's debit number; the day's ticket without a card gives no member.
        /// </summary>
        [Fact]
        public void TicketWithACardGivesItsMember()
        {
            string nom = Unique("client");
            long membre = Convert.ToInt64(BaseEssai.Sql("INSERT INTO membre (nom) VALUES (@p0) RETURNING no_membre", nom));
            long carte = Convert.ToInt64(BaseEssai.Sql("INSERT INTO carte (no_membre) VALUES (@p0) RETURNING no_carte", membre));
            long entvte = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entvte (date_vte, caisse) VALUES (@p0, 2) RETURNING no_entvte", new DateTime(2024, 6, 3)));
            BaseEssai.Sql("INSERT INTO ligvte (no_entvte, n_debit, no_carte) VALUES (@p0, 4, @p1)", entvte, carte);
            BaseEssai.Sql("INSERT INTO ligvte (no_entvte, n_debit) VALUES (@p0, 5)", entvte);

            LMembre lu = Lire(s => LMembre.CreateToVente(entvte.ToString(), "4", s));
            Assert.Equal(membre.ToString(), lu.No_Interne);
            Assert.Equal(nom, lu.Nom);
            Assert.False(Lire(s => LMembre.CreateToVente(entvte.ToString(), "5", s)).ReadOk());
        }
    }
}
