/*
 * Prints a sale ticket on the ticket printer. It writes the store header, an identification line,
 * then each non-quarantined line in Ordre sequence, the discounts subtracted, the total in large
 * font, the payments, an optional VAT table, and finally the footer and cut. Every amount goes
 * through OptionVente.ToConvert and is formatted with the currency set by FormatMonnaie. VAT
 * totals per rate are gathered while the lines are printed. The port is checked first and closed
 * in finally.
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
    /// Ticket de vente : en-tête du magasin, lignes (triées par Ordre), remises, total,
    /// règlements, détail de TVA en option, pied et coupe. donnees : TLigVte, OptionVente.
    /// </summary>
    public class TicketVente : TEpson, IEditPort
    {
        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print((TLigVte)donnees[0], (OptionVente)donnees[1]);
        }

        private void _Print(TLigVte LigVte, OptionVente OptionVente)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB;
            // This must run before any amount is written, since it sets the symbol and decimals
            // that every WriteSomme and "{0:c}" uses.
            FormatMonnaie(OptionVente);
            try
            {
                Open();
                TicketEpson.DebutTicket(this, OptionVente);

                Command(CodePos.Centrer);
                if (OptionVente.Duplicata)
                    WriteLn(LoadPack.Translate("DUPLICATA"));
                // The line reads vendor, store, till, debit, the sale date, then the time of
                // printing, not the time of the sale. For example, vendor 7, store 12, till 3 and
                // debit 4507 give "V7M12C3D4507" followed by the date and time.
                WriteLn(LoadPack.StringLangFormat(OptionVente.Culture, "V{4}M{0}C{1}D{3} {2:d} {5:t}", OptionVente.Code_Magasin, OptionVente.Caisse,
                                                  OptionVente.Date_Vte, LigVte.N_Debit, OptionVente.Code_Vendeur, DateTime.Now));
                Command(CodePos.Gauche);
                SeparateurTiketB();

                List<TDetVte> lignes = new List<TDetVte>();
                foreach (TDetVte d in LigVte.DetVtes)
                    if (d.Quarantaine != TypeQuarantaine.Quarantaine)
                        lignes.Add(d);
                // Sorting happens after quarantined lines are removed. Ordre may query brand names
                // for the lines kept.
                lignes.Sort(Ordre(lignes));

                decimal total = 0;
                int articles = 0;
                Dictionary<decimal, cTva> tva = new Dictionary<decimal, cTva>();
                foreach (TDetVte d in lignes)
                {
                    string lib = "";
                    // The label comes from the model when the model reads, otherwise from the
                    // sub-family, otherwise it is empty.
                    if (d.Critmod.ReadOk() && d.Critmod.Modele.ReadOk())
                        lib = d.Critmod.Modele.Libelle;
                    else if (d.Sous_Famille.ReadOk())
                        lib = d.Sous_Famille.Libelle;
                    WriteLn(((d.Code ?? "") + " " + (lib ?? "")).Trim(), largeur);
                    // SansPrix hides only the price line. The total, the article count and the VAT
                    // still accumulate.
                    if (!OptionVente.SansPrix)
                        WriteSomme(LoadPack.StringFormat("   {0} x {1}", d.QT_Vte, string.Format(_NumberFormatInfo, "{0:c}", OptionVente.ToConvert(d.PV))), OptionVente.ToConvert(d.PVT), largeur);
                    total += OptionVente.ToConvert(d.PVT);
                    // This counts quantities, not lines: three lines of 2, 1 and 1 give "4
                    // article(s)".
                    articles += d.QT_Vte;
                    // VAT is grouped by the Taxe1 rate. Its HT and TTC sums come from the "Reel"
                    // prices, not from PVT.
                    if (!tva.ContainsKey(d.Taxe1))
                        tva.Add(d.Taxe1, new cTva(d.Taxe1));
                    tva[d.Taxe1].HT += OptionVente.ToConvert(d.PVHT_Reel);
                    tva[d.Taxe1].TTC += OptionVente.ToConvert(d.PVTTC_Reel);
                }

                // Discounts are printed as negative amounts and subtracted from the total. The
                // list is kept so those same payments are skipped in the payment section.
                List<TModReg> remises = LigVte.ModRegs.RechercherRemises();
                foreach (TModReg r in remises)
                {
                    if (r.Quarantaine == TypeQuarantaine.Quarantaine)
                        continue;
                    WriteSomme(r.Reglement.Libelle, -OptionVente.ToConvert(r.Rg), largeur);
                    total -= OptionVente.ToConvert(r.Rg);
                }

                SeparateurTiketB();
                Command(CodePos.FontAGrasX2Y2);
                // TOTAL is in double-width font, so the width is half the font A width: 48 columns
                // give 24.
                WriteSomme(LoadPack.Translate("TOTAL"), total, ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA / 2);
                Command(CodePos.FontBNormal);
                WriteLn(LoadPack.StringFormat("{0} article(s)", articles));
                Command(CodePos.SautLigne);

                foreach (TModReg r in LigVte.ModRegs)
                {
                    // Quarantined payments and the discounts already shown above are left out.
                    if (r.Quarantaine == TypeQuarantaine.Quarantaine || remises.Contains(r))
                        continue;
                    string lib = r.Reglement.ReadOk() ? r.Reglement.Libelle : "";
                    WriteSomme(lib, OptionVente.ToConvert(r.Rg), largeur);
                }

                // The VAT amount shown is TTC minus HT. For example, HT 100 and TTC 120 show VAT
                // 20.
                if (OptionVente.TVA && tva.Count > 0)
                {
                    SeparateurTiketB();
                    foreach (cTva t in tva.Values)
                        WriteLn(LoadPack.StringFormat("TVA {0:0.##}% HT {1} TVA {2} TTC {3}", t.Taux,
                                                      string.Format(_NumberFormatInfo, "{0:c}", t.HT),
                                                      string.Format(_NumberFormatInfo, "{0:c}", t.TTC - t.HT),
                                                      string.Format(_NumberFormatInfo, "{0:c}", t.TTC)), largeur);
                }

                SeparateurTiketB();
                TicketEpson.FinTicket(this, OptionVente);
                CutTicket();
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// L'ordre des lignes : par groupe, puis selon le regroupement des réglages (TDetVteComparer :
        /// libellé de la marque ou de la sous-famille), puis TDetVteEdit.
        /// </summary>
        private static Comparison<TDetVte> Ordre(List<TDetVte> Lignes)
        {
            // With no grouping set, lines are ordered by TDetVteEdit alone.
            TDetVteEdit edit = new TDetVteEdit();
            TypeRegroupementTicket tri = ParamIDirect.OptionIDirect.RegroupementTicket;
            if (tri == TypeRegroupementTicket.Aucun)
                return edit.Compare;
            Dictionary<string, string> marques = new Dictionary<string, string>();
            // When grouping by brand, each distinct brand number is looked up once and cached,
            // with an empty name when no row is found.
            foreach (TDetVte d in Lignes)
                if (tri == TypeRegroupementTicket.Marque && d.Critmod.ReadOk() && d.Critmod.Modele.ReadOk() && !marques.ContainsKey(d.Critmod.Modele.No_Marque))
                {
                    List<object[]> l = Lecture.Lignes("SELECT libelle FROM marque WHERE no_marque::text = @p0", d.Critmod.Modele.No_Marque);
                    marques.Add(d.Critmod.Modele.No_Marque, l.Count > 0 ? Lecture.Texte(l[0][0]) : "");
                }
            TDetVteComparer comparer = new TDetVteComparer(tri, marques);
            // Lines that are equal under the grouping are then ordered by TDetVteEdit.
            return delegate (TDetVte x, TDetVte y)
            {
                int c = comparer.Compare(x, y);
                return c != 0 ? c : edit.Compare(x, y);
            };
        }
    }
}
