/*
 * Writes a copy of a sale on the control band. It prints a dated separator, a line with store,
 * till, debit and date, then each sale line and each payment with its converted amount, and
 * finally a total. Quarantined lines and payments are skipped. The port is checked before any
 * write and closed in finally.
 */
using System;
using System.Collections.Generic;
using GestionBase.ClassWrite;
using LoadResources;
using logger;
using Port;
using RepCommon;
using TemplateObjet;

namespace ImpressionDirect.Ticket
{
    /// <summary>
    /// Copie d'une vente sur la bande de contrôle : débit, total, règlements. donnees : TLigVte, OptionVente.
    /// </summary>
    public class BandeVente : BCaisseEpson, IEditPort
    {
        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            TLigVte LigVte = (TLigVte)donnees[0];
            OptionVente OptionVente = (OptionVente)donnees[1];
            // The port is checked before the currency format is set or the port is opened, so an
            // unusable port writes nothing.
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurBande.PoliceB;
            FormatMonnaie(OptionVente);
            try
            {
                Open();
                Command(CodePos.InitPrint);
                CommandCodePage();
                // The band station is selected for this copy. SelectTicket at the end switches
                // back so later tickets print on the ticket station, but that switch is skipped if
                // a write throws.
                Command(CodePos.SelectBandeCaisse);
                Command(CodePos.FontBNormal);
                DebutActionBandeB();
                // The format takes the store code, the till, then the debit ({3}) before the date
                // ({2:d}). For example, store 12, till 3 and debit 4507 give "M12C3D4507" followed
                // by the short date.
                WriteLn(LoadPack.StringLangFormat(OptionVente.Culture, "M{0}C{1}D{3} {2:d}", OptionVente.Code_Magasin, OptionVente.Caisse, OptionVente.Date_Vte, LigVte.N_Debit));
                // The total adds only the line amounts. Payments are printed but never added, so
                // Total shows what was sold, not what was paid.
                decimal total = 0;
                foreach (TDetVte d in LigVte.DetVtes)
                    if (d.Quarantaine != TypeQuarantaine.Quarantaine)
                    {
                        // Each line is labelled with its code and quantity, for example "A12 x2",
                        // with the converted line total aligned on the right.
                        WriteSomme(LoadPack.StringFormat("{0} x{1}", d.Code, d.QT_Vte), OptionVente.ToConvert(d.PVT), largeur);
                        total += OptionVente.ToConvert(d.PVT);
                    }
                foreach (TModReg r in LigVte.ModRegs)
                    if (r.Quarantaine != TypeQuarantaine.Quarantaine)
                        WriteSomme(r.Reglement.ReadOk() ? r.Reglement.Libelle : "", OptionVente.ToConvert(r.Rg), largeur);
                WriteSomme(LoadPack.Translate("Total"), total, largeur);
                Command(CodePos.SelectTicket);
            }
            finally
            {
                Close();
            }
        }
    }
}
