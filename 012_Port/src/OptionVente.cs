/*
 * Holds the options for one sale: date, till, shop, company, currency names and symbols, the
 * duplicate and no-price flags, and the invoice, debit and seller numbers. Its second currency
 * name and symbol are cleaned by their setters, and ToConvert turns an amount into the Devise
 * currency when one is set.
 */
using System;

namespace Port
{
    public class OptionVente
    {
        public System.DateTime Date_Vte;

        public bool TVA = false;

        public int Caisse;

        public int Code_Magasin;

        public string NomMagasin;

        public string VilleMagasin;

        /// <summary>
        /// Taken from LoadPack once, when the object is created.
        /// </summary>
        public System.Globalization.CultureInfo Culture = LoadResources.LoadPack.CurrentCulture;

        public bool Duplicata = false;

        public string NomSociete;

        public string NomMonnaies;

        public string SymboleMonnaies;

        public GestionBase.ClassWrite.LMonnaies Monnaies = null;

        private string _NomMonnaies2;

        public bool SansPrix = false;

        public string NomMonnaies2
        {
            get { return _NomMonnaies2; }
            set
            {
                // Null, empty or the "%nil%" marker become the translated "Inconnue" text, and any
                // other value is trimmed, so "  Euro " is stored as "Euro".
                _NomMonnaies2
                    =
                    (String.IsNullOrEmpty(value) || (value == "%nil%"))
                    ? LoadResources.LoadPack.Translate("Inconnue")
                    : value.Trim();
            }
        }

        private string _SymboleMonnaies2;

        public string SymboleMonnaies2
        {
            get { return _SymboleMonnaies2; }
            set
            {
                // The same rule as NomMonnaies2, with "?" as the fallback.
                _SymboleMonnaies2
                    =
                    (String.IsNullOrEmpty(value) || (value == "%nil%"))
                    ? "?"
                    : value.Trim();
            }
        }

        public GestionBase.ClassWrite.LMonnaies Devise = null;

        public string No_Magasin = "";

        /// <summary>
        /// Numéro de facture, en cours d'édition, en cas de duplicata.
        /// </summary>
        public string NoFacture;

        /// <summary>
        /// Numéro de débit en cas de duplicata ou de requête sur un débit en cours. 
        /// </summary>
        public long N_Debit = 0;

        public int Code_Vendeur = 0;

        public decimal ToConvert(decimal Montant)
        {
            // With no Devise the amount comes back unchanged, and otherwise Devise converts it
            // from Monnaies, given the current user's TailleDecimal setting.
            if (Devise != null)
                return Devise.ToConvert(Montant, Monnaies, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
            else
                return Montant;
        }
    }

}
