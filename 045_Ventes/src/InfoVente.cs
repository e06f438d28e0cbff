/*
 * Holds the context of one sale as plain public fields with no behaviour: sale, till and store
 * identifiers, currency data, date, seller, member and card, several TReglement references and two
 * status flags.
 */
using System;

namespace Ventes
{
    public class InfoVente
    {
        public string No_EntVte;
        public int Caisse;
        public int Code_Magasin;
        public quaveZa.ParamVente OptionsVente = null;

        public string NomMagasin;
        public string VilleMagasin;
        public string NomSociete;
        public string No_Magasin = "";
        public string NomMonnaies;

        /// <summary>
        /// Empty until set; AideClient passes it to OBons.CreateToMembre when reading a member's
        /// bons.
        /// </summary>
        public string No_Monnaies = "";
        public string No_Pays = "";
        /// <summary>
        /// Stays DateTime.MinValue until set; AideClient uses it for the OComptes and OBons reads,
        /// so it should be filled before that form searches.
        /// </summary>
        public DateTime Date_Vte = DateTime.MinValue;
        public GestionBase.ClassWrite.LVendeur Vendeur = null;
        public string SymboleMonetaire = "";
        public string No_Caissier = "";
        /// <summary>
        /// Null until a member is attached to the sale; AideClient returns a number and does not
        /// set it.
        /// </summary>
        public GestionBase.ClassWrite.LMembre Membre = null;
        public GestionBase.ClassWrite.LMonnaies Monnaie = null;
        public GestionBase.ClassWrite.LMonnaies SDMonnaie = null;
        public string OrdreCheque;
        public string No_Double_Monnaie;
        public GestionBase.ClassWrite.LGroupe_Taxe TaxeDefaut = null;

        public GestionBase.ClassWrite.LCarte Carte = null;
        public OComptes OComptes = null;
        public OBons OBons = null;
        public GestionBase.ClassWrite.TReglement ReglementES = null;
        public GestionBase.ClassWrite.TReglement ReglementRF = null;
        public GestionBase.ClassWrite.TReglement ReglementRA = null;
        public GestionBase.ClassWrite.TReglement ReglementCPP = null;
        public GestionBase.ClassWrite.TReglement ReglementRGC = null;
        public GestionBase.ClassWrite.TReglement ReglementAC = null;
        public GestionBase.ClassWrite.TReglement ReglementAR = null;
        public norteRo.Metier.Vente.MetierTicketService.GestionVente MetierTicketServiceGestionVente = null;
        public GestionBase.ClassWrite.TParamChAuto ParamChAuto = null;
        public int MinPoint = 0;
        public bool Cloture = false;
        public bool FinDejournee = false;
    }
}
