using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using GestionBase.ClassWrite;
using ImpressionDirect;
using ImpressionDirect.Afficheur;
using LoadResources;
using Port;
using RepCommon;
using RepGestionBase;
using torbeZo;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Impression
{
    /// <summary>
    /// Sale tickets (030): the ticket of a saved sale and the prepaid-card ticket, in the ticket printer's file.
    /// </summary>
    public class TicketsTests : IDisposable
    {
        private readonly string _Dossier = Path.Combine(Path.GetTempPath(), "a8-" + Guid.NewGuid().ToString("N"));
        private readonly OptionsIDirect _Avant;

        public TicketsTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
            _Avant = ParamIDirect.OptionIDirect;
            OptionsIDirect o = new OptionsIDirect();
            o.PortTicket.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortBand.SetFichier(Path.Combine(_Dossier, "bande.prn"));
            o.PortTiroir.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortAfficheur.SetFichier(Path.Combine(_Dossier, "afficheur.txt"));
            ParamIDirect.OptionIDirect = o;
        }

        public void Dispose()
        {
            ParamIDirect.OptionIDirect = _Avant;
            if (Directory.Exists(_Dossier))
                Directory.Delete(_Dossier, true);
        }

        private string Fichier(string nom)
        {
            string f = Path.Combine(_Dossier, nom);
            return File.Exists(f) ? Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(f)) : "";
        }

        private static string Montant(decimal m)
        {
            return m.ToString("0.00", LoadPack.CurrentCulture.NumberFormat);
        }

        /// <summary>
        /// A sale saved through the replicator with its lines and payment, read back as the till does.
        /// </summary>
        private static TLigVte Vente(string Magasin, string EntVte, DateTime Jour, string Reglement, decimal Rg, params TDetVte[] Details)
        {
            TLigVte.TInfoEntete entete = new TLigVte.TInfoEntete(Jour, Magasin, 1, 1, "16384");
            TLigVte.TOptionMaj option = new TLigVte.TOptionMaj(false, false, false, Jour, 2);
            TLigVte ligne = new TLigVte(entete, option);
            ligne.No_EntVte = EntVte;
            ligne.SetCarte(Assert.Single(Lire(s => LCartes.CreateOnCarte(Tests.Tables.VenteTests.Carte(new TFidelite(), Magasin, 0m), s))));
            foreach (TDetVte d in Details)
                ligne.DetVtes.Add(d);
            TModReg reg = new TModReg();
            reg.SetReglement(Lire(s => TReglement.CreateOnReglement(Reglement, Jour, s)));
            reg.Rg = Rg;
            reg.Date_Reg = Jour;
            ligne.ModRegs.Add(reg);
            string no = Envoie(ligne.InstructionWrite()).ReturnNo_Interne("ligvte");
            return Lire(s => TLigVte.CreateOnLigVte(no, "%nil%", entete, option, s));
        }

        private static TDetVte Detail(string Code, decimal Pv, int Qte)
        {
            TDetVte d = Tests.Tables.VenteTests.Detail(Pv, Qte);
            d.Code = Code;
            return d;
        }

        /// <summary>
        /// The sale ticket: the shop's name and address from table magasin, each line with its
        /// quantity and total, the total and the payment, then the paper cut; its copy goes on the journal tape.
        /// </summary>
        [Fact]
        public void SaleTicketPrintedToTheTicketFileWithItsCopyOnTheJournalTape()
        {
            DateTime jour = new DateTime(2024, 9, 2);
            string nom = Unique("Boutique");
            string magasin = Ligne("magasin", "nom, code_magasin, adresse1, code_postal, ville", nom, 12, "3 rue des Lilas", "69001", "Lyon");
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ESP"), "Especes", (int)ComportementReglement.Espece);
            TLigVte vente = Vente(magasin, entvte, jour, especes, 30m, Detail("PULL01", 12.5m, 2), Detail("BONNET", 5m, 1));

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.Code_Magasin = 12;
            ov.Caisse = 1;
            ov.Date_Vte = jour;
            ov.SymboleMonnaies = "EUR";
            ImpressionVente.EditionTicketVente(vente, ov, PortDef.Ticket.TicketVente);

            string ticket = Fichier("ticket.prn");
            Assert.StartsWith("\x1B@", ticket);
            Assert.Contains(nom, ticket);
            Assert.Contains("3 rue des Lilas", ticket);
            Assert.Contains("69001 Lyon", ticket);
            Assert.Matches(@"PULL01\n +2 x \D*" + Regex.Escape(Montant(12.5m)) + @"\D* +\D*" + Regex.Escape(Montant(25m)), ticket);
            Assert.Matches(@"BONNET\n +1 x \D*" + Regex.Escape(Montant(5m)), ticket);
            Assert.Matches(@"TOTAL +\D*" + Regex.Escape(Montant(30m)), ticket);
            Assert.Matches(@"3 article\(s\)", ticket);
            Assert.Matches(@"\nEspeces +\D*" + Regex.Escape(Montant(30m)), ticket);
            Assert.Contains("EUR", ticket);
            Assert.EndsWith("\x1DVB\0", ticket);

            string bande = Fichier("bande.prn");
            Assert.Contains("\x1B" + "c0\x01", bande);
            Assert.Contains("M12C1D1", bande);
            Assert.Contains("BONNET x1", bande);
        }

        /// <summary>
        /// The prepaid-card ticket: the card title, its value, its validity, the return code and the
        /// card's barcode, then the paper cut.
        /// </summary>
        [Fact]
        public void PrepaidCardTicketShowsValueValidityAndBarcode()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            OptionCPXml xml = new OptionCPXml();
            xml.OptionCP = new OptionCP { TypeValidite = Validite.Offset, NombreDeJour = 30 };
            string param = Ligne("cp_param", "libelle, paramobject", Unique("cadeau"), xml.ToXml());
            Scalaire("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", long.Parse(param), long.Parse(magasin));
            DateTime jour = new DateTime(2024, 9, 5);
            TCP_Param lu = Lire(s => TCP_Param.CreateCP_Param(param, s));
            TCP_Carte carte = TCP_Carte.CreateCP_Carte(lu.OptionCarte, param, 50m, jour, jour, "98ab", "", null);
            string no = Envoie(carte.InstructionWrite()).ReturnNo_Interne("cp_carte");
            TCP_Carte relue = Lire(s => TCP_Carte.CreateCP_Carte(no, s));

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.SymboleMonnaies = "EUR";
            ParamIDirect.OptionIDirect.TitreCP_Carte = "Carte cadeau";
            ParamIDirect.OptionIDirect.PortTicket.TicketCartePrePayer(relue, null, ov, null);

            string ticket = Fichier("ticket.prn");
            Assert.Contains("Carte cadeau", ticket);
            Assert.Contains(Montant(50m), ticket);
            Assert.Contains(LoadPack.StringFormat("Valable du {0:d} au {1:d}", jour, jour.AddDays(30)), ticket);
            Assert.Contains("\x1Dk\x49", ticket);
            Assert.Contains("{B" + relue.CodeBarre.Code, ticket);
            Assert.EndsWith("\x1DVB\0", ticket);
        }
    }
}
