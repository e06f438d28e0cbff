/*
 * Prints two receipts on the port printer from a FiltreVentes: a Z summary of sales and an
 * itemized sales listing. Each Print checks the port and builds a currency format with no symbol
 * and no group separator, using the user's number of decimals. It runs its main SQL queries, opens
 * the port and writes a header, a body and a footer between DebutTicket and FinTicket, then cuts
 * the paper. Close runs in finally, so the port is released even when writing throws. Three
 * booleans add optional Z sections: cash float and bank deposits, cash remittances, and vouchers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LoadResources;
using logger;
using Port;
using TemplateObjet;

namespace ImpressionDirect.Ticket
{
    /// <summary>
    /// Ticket Z : nombre de tickets et d'articles, chiffre d'affaires, totaux par règlement ;
    /// en option fond de caisse et remises en banque, remises espèces, bons.
    /// donnees : FiltreVentes, SortieBanque, Bons, RemiseEspece.
    /// </summary>
    public class TicketZ : TEpson, IEditPort
    {
        /// <summary>
        /// donnees must hold, in this order, the FiltreVentes and three bools (SortieBanque, Bons,
        /// RemiseEspece). A wrong type throws InvalidCastException, and a shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print((FiltreVentes)donnees[0], (bool)donnees[1], (bool)donnees[2], (bool)donnees[3]);
        }

        private void _Print(FiltreVentes Filtre, bool SortieBanque, bool Bons, bool RemiseEspece)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            // Character width of a font B line. Every aligned label and amount on this receipt is
            // laid out within it.
            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB;
            // The culture's NumberFormatInfo can be read-only, so it is cloned to get a writable
            // copy that leaves the shared culture unchanged.
            _NumberFormatInfo = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
            _NumberFormatInfo.CurrencySymbol = "";
            _NumberFormatInfo.CurrencyGroupSeparator = "";
            _NumberFormatInfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

            // Filtre.Where appends its parameter values to v and returns a clause that refers to
            // them in order. Each query therefore gets a fresh list, and v is rebuilt before every
            // Where call below.
            List<object> v = new List<object>();
            string where = Filtre.Where(v, false);
            // Returns one aggregate row: distinct sale lines (the ticket count), total quantity
            // and total pvt, with quarantined details left out. The LEFT JOIN keeps lines that
            // have no detail, and coalesce turns empty sums into 0. [0] takes that single row,
            // which an ungrouped aggregate always returns.
            object[] ventes = Lecture.Lignes("SELECT count(DISTINCT l.no_ligvte), coalesce(sum(d.qt_vte), 0), coalesce(sum(d.pvt), 0) FROM entvte AS e " +
                                             "JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) LEFT JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) WHERE " + where, v.ToArray())[0];

            v = new List<object>();
            where = Filtre.Where(v, false);
            // Returns one row per payment label with the count and sum of non-quarantined modreg
            // rows. Because reglement is LEFT JOINed, payments with no matching reglement fall
            // together under a null label.
            List<object[]> reglements = Lecture.Lignes("SELECT r.libelle, count(*), sum(m.rg) FROM entvte AS e JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) " +
                                                       "JOIN modreg AS m ON (m.no_ligvte = l.no_ligvte AND m.quarantaine = 0) LEFT JOIN reglement AS r ON (r.no_reglement = m.no_reglement) " +
                                                       "WHERE " + where + " GROUP BY r.libelle ORDER BY r.libelle", v.ToArray());

            Open();
            try
            {
                OptionVente ov = new OptionVente();
                // The shop number goes to the header only when the filter covers exactly one shop;
                // otherwise it is an empty string.
                ov.No_Magasin = Filtre.Magasins.Count == 1 ? Filtre.Magasins[0] : "";
                TicketEpson.DebutTicket(this, ov);

                Command(CodePos.Centrer);
                Command(CodePos.FontAGrasX2Y2);
                WriteLn(LoadPack.Translate("Ticket Z"));
                Command(CodePos.FontBNormal);
                WriteLn(Filtre.Description(), largeur);
                WriteLn(LoadPack.StringLangFormat(LoadPack.CurrentCulture, "Edité le {0:d} à {0:t}", DateTime.Now));
                Command(CodePos.Gauche);
                SeparateurTiketB();

                WriteLn(TEpson.Aligne(LoadPack.Translate("Nombre de tickets"), Lecture.Texte(ventes[0]), largeur));
                WriteLn(TEpson.Aligne(LoadPack.Translate("Nombre d'articles"), Lecture.Texte(ventes[1]), largeur));
                WriteSomme(LoadPack.Translate("Chiffre d'affaires"), Lecture.Montant(ventes[2]), largeur);
                SeparateurTiketB();

                // The total is summed from the printed rows, so it always equals the lines shown:
                // 120.00 + 30.50 gives 150.50. It can differ from the turnover, which comes from
                // detvte rather than modreg.
                decimal total = 0;
                foreach (object[] r in reglements)
                {
                    WriteSomme(LoadPack.StringFormat("{0} ({1})", Lecture.Texte(r[0]), r[1]), Lecture.Montant(r[2]), largeur);
                    total += Lecture.Montant(r[2]);
                }
                WriteSomme(LoadPack.Translate("Total des règlements"), total, largeur);

                // Both options read the same gestioncaisse query, so it runs once when either
                // option is set.
                if (SortieBanque || RemiseEspece)
                {
                    v = new List<object>();
                    where = Filtre.Where(v, false);
                    // Sums of fondcaisse and remiseespece over the filtered sales; each is 0 when
                    // no gestioncaisse row matches.
                    object[] caisse = Lecture.Lignes("SELECT coalesce(sum(g.fondcaisse), 0), coalesce(sum(g.remiseespece), 0) FROM entvte AS e " +
                                                     "JOIN gestioncaisse AS g ON (g.no_entvte = e.no_entvte) WHERE " + where, v.ToArray())[0];
                    SeparateurTiketB();
                    if (SortieBanque)
                    {
                        WriteSomme(LoadPack.Translate("Fond de caisse"), Lecture.Montant(caisse[0]), largeur);
                        v = new List<object>();
                        where = Filtre.Where(v, false);
                        // Prints one bank deposit line per payment label, taken from
                        // remiseaveugle.
                        foreach (object[] r in Lecture.Lignes("SELECT r.libelle, sum(a.montant) FROM entvte AS e JOIN remiseaveugle AS a ON (a.no_entvte = e.no_entvte) " +
                                                              "LEFT JOIN reglement AS r ON (r.no_reglement = a.no_reglement) WHERE " + where + " GROUP BY r.libelle ORDER BY r.libelle", v.ToArray()))
                            WriteSomme(LoadPack.StringFormat("Remise en banque {0}", Lecture.Texte(r[0])), Lecture.Montant(r[1]), largeur);
                    }
                    if (RemiseEspece)
                        WriteSomme(LoadPack.Translate("Remise espèces"), Lecture.Montant(caisse[1]), largeur);
                }

                if (Bons)
                {
                    v = new List<object>();
                    where = Filtre.Where(v, false);
                    // count(m.no_bon) skips null voucher numbers, and the CASE adds rg only when a
                    // voucher is set. For example, rows (bon 5, 10) and (null, 20) give a count of
                    // 1 and an amount of 10.
                    object[] bons = Lecture.Lignes("SELECT count(m.no_bon), coalesce(sum(CASE WHEN m.no_bon IS NULL THEN 0 ELSE m.rg END), 0) FROM entvte AS e " +
                                                   "JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) JOIN modreg AS m ON (m.no_ligvte = l.no_ligvte AND m.quarantaine = 0) WHERE " + where, v.ToArray())[0];
                    SeparateurTiketB();
                    WriteSomme(LoadPack.StringFormat("Bons ({0})", bons[0]), Lecture.Montant(bons[1]), largeur);
                }

                SeparateurTiketB();
                TicketEpson.FinTicket(this, ov);
                CutTicket();
            }
            finally
            {
                // The port is released even if a query or a write inside try throws.
                Close();
            }
        }
    }

    /// <summary>
    /// Édition des ventes : une ligne par article vendu (code, libellé en option, quantité, total), puis le total.
    /// donnees : FiltreVentes, EditLibelle.
    /// </summary>
    public class EditionVentes : TEpson, IEditPort
    {
        /// <summary>
        /// donnees must hold the FiltreVentes first and then a bool that says whether model labels
        /// are printed.
        /// </summary>
        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            FiltreVentes filtre = (FiltreVentes)donnees[0];
            bool libelle = (bool)donnees[1];
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB;
            _NumberFormatInfo = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
            _NumberFormatInfo.CurrencySymbol = "";
            _NumberFormatInfo.CurrencyGroupSeparator = "";
            _NumberFormatInfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

            List<object> v = new List<object>();
            string where = filtre.Where(v, true);
            // Returns one row per non-quarantined detail, ordered by sale date, then n_debit, then
            // detail id. The model label is reached through critmod and modele, and is '' when
            // either is missing.
            List<object[]> lignes = Lecture.Lignes("SELECT l.n_debit, d.code, coalesce(m.libelle, ''), d.qt_vte, d.pvt FROM entvte AS e JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) " +
                                                   "JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) LEFT JOIN critmod AS c ON (c.no_critmod = d.no_critmod) " +
                                                   "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE " + where + " ORDER BY e.date_vte, l.n_debit, d.no_detvte", v.ToArray());
            Open();
            try
            {
                OptionVente ov = new OptionVente();
                ov.No_Magasin = filtre.Magasins.Count == 1 ? filtre.Magasins[0] : "";
                TicketEpson.DebutTicket(this, ov);
                Command(CodePos.Centrer);
                WriteLn(LoadPack.Translate("Edition des ventes"));
                WriteLn(filtre.Description(), largeur);
                Command(CodePos.Gauche);
                SeparateurTiketB();
                decimal total = 0;
                int qte = 0;
                foreach (object[] l in lignes)
                {
                    // Builds the row text from n_debit and code, then the model label when it is
                    // requested and not empty, then " x" and the quantity. For example: "12 ABC
                    // Robe x2".
                    string lib = Lecture.Texte(l[0]) + " " + Lecture.Texte(l[1]);
                    if (libelle && Lecture.Texte(l[2]) != "")
                        lib += " " + Lecture.Texte(l[2]);
                    WriteSomme(lib + " x" + l[3], Lecture.Montant(l[4]), largeur);
                    total += Lecture.Montant(l[4]);
                    // Convert.ToInt32 rounds a fractional quantity to the nearest integer, with
                    // ties going to the even number.
                    qte += Convert.ToInt32(l[3]);
                }
                SeparateurTiketB();
                WriteSomme(LoadPack.StringFormat("Total ({0} articles)", qte), total, largeur);
                TicketEpson.FinTicket(this, ov);
                CutTicket();
            }
            finally
            {
                Close();
            }
        }
    }
}
