/*
 * Builds the HTML blocks for the loyalty card, the customer's accounts, their vouchers and the
 * sale alerts. Each Generation call collects label/value pairs and passes them to HTMLBloc.Bloc,
 * which returns the block's HTML lines. A block that overrides RegleCSS also gets its own style
 * when AddCSS is called.
 */
using System;
using System.Collections.Generic;
using GestionBase.ClassWrite;

namespace Ventes.HtmlFormat
{
    /// <summary>
    /// La carte de fidélité : type, validité, passages, cumul et remise.
    /// </summary>
    public class HTMLCarte : HTMLBloc
    {
        protected override string Classe
        {
            get { return "carte"; }
        }
        protected override string RegleCSS
        {
            get { return "background-color:#f8fff4;"; }
        }

        public List<string> Generation(LCarte Carte, InfoVente InfoVente, TLigVte Debit)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            // Optional lines are skipped. The type appears only when it was read. The validity
            // date appears only when it is not DateTime.MinValue, which stands for no date.
            if (Carte.TypeCarte != null && Carte.TypeCarte.ReadOk()) Lignes.Add(L("Type", Carte.TypeCarte.Libelle));
            if (Carte.Date_Validite != DateTime.MinValue) Lignes.Add(L("Validité", Carte.Date_Validite.ToString("d", LoadResources.LoadPack.CurrentCulture)));
            Lignes.Add(L("Passages", Carte.N_Passage.ToString()));
            Lignes.Add(L("Cumul", Montant(Carte.Total_Vente, InfoVente.SymboleMonetaire)));
            // The discount is shown only for a non-zero rate, with up to two decimals: 12.5 gives
            // "12.5 %" and 10 gives "10 %". No culture is passed, so the decimal separator follows
            // the thread's current culture.
            if (Carte.P_Rem != 0) Lignes.Add(L("Remise", string.Format("{0:0.##} %", Carte.P_Rem)));
            return Bloc(LoadResources.LoadPack.Translate("Carte"), Lignes);
        }
    }

    /// <summary>
    /// Les comptes du client (solde par mode de règlement).
    /// </summary>
    public class HTMLReglement : HTMLBloc
    {
        protected override string Classe
        {
            get { return "comptes"; }
        }

        public List<string> Generation(OComptes Comptes, InfoVente InfoVente)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            // Adds one line per account; the account label goes in as is, without the translation
            // that L applies.
            foreach (OComptes.Compte C in Comptes) Lignes.Add(new KeyValuePair<string, string>(C.Libelle, Montant(C.Montant, InfoVente.SymboleMonetaire)));
            return Bloc(LoadResources.LoadPack.Translate("Comptes"), Lignes);
        }
    }

    /// <summary>
    /// Les bons du client encore valables.
    /// </summary>
    public class HTMLBons : HTMLBloc
    {
        protected override string Classe
        {
            get { return "bons"; }
        }

        public List<string> Generation(OBons Bons, InfoVente InfoVente)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            foreach (TBon Bon in Bons)
            {
                string Valeur = Montant(Bon.Montant, InfoVente.SymboleMonetaire);
                // The end date is appended only when set, giving the amount, then " - ", then the
                // formatted date.
                if (Bon.Date_Validite != DateTime.MinValue)
                    Valeur += " - " + LoadResources.LoadPack.StringFormat("jusqu'au {0:d}", Bon.Date_Validite);
                Lignes.Add(new KeyValuePair<string, string>(Bon.Libelle, Valeur));
            }
            return Bloc(LoadResources.LoadPack.Translate("Bons"), Lignes);
        }
    }

    /// <summary>
    /// Les alertes de la vente : carte périmée, client débiteur, débit en attente.
    /// </summary>
    public class HTMLAlerte : HTMLBloc
    {
        protected override string Classe
        {
            get { return "alerte"; }
        }
        protected override string RegleCSS
        {
            get { return "color:#c00000;border-color:#c00000;"; }
        }

        public List<string> Generation(LCarte Carte, OComptes Comptes, InfoVente InfoVente, TLigVte Debit, decimal Total)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            // A card counts as expired only when its validity day falls strictly before the sale
            // day; a card valid until the sale day itself gives no alert. The time of day is
            // ignored on both dates.
            if (Carte != null && Carte.ReadOk() && Carte.Date_Validite != DateTime.MinValue && Carte.Date_Validite.Date < InfoVente.Date_Vte.Date)
                Lignes.Add(L("", LoadResources.LoadPack.StringFormat("Carte périmée depuis le {0:d}", Carte.Date_Validite)));
            // A negative total means the customer owes money, so a total of -25 is shown as a debt
            // of 25.00.
            if (Comptes != null && Comptes.Total < 0)
                Lignes.Add(L("Client débiteur", Montant(-Comptes.Total, InfoVente.SymboleMonetaire)));
            if (Debit != null && Debit.DebitEnAttente)
                Lignes.Add(L("", LoadResources.LoadPack.Translate("Débit en attente")));
            // With no alert, an empty list is returned so that no empty frame is drawn.
            if (Lignes.Count == 0) return new List<string>();
            return Bloc(LoadResources.LoadPack.Translate("Alertes"), Lignes);
        }
    }
}
