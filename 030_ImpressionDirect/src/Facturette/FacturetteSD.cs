/*
 * Prints an invoice slip for a sale on the Epson slip station, placing text on the form with fixed
 * line feeds and space indents. _Print overrides the FacturetteEpson entry point: it opens the
 * port, reads the store row through an SQL reader whose rows go to Read_DatasTraitment, builds a
 * currency NumberFormatInfo, then prints the date, member name, one line per article, deducted
 * returns, the payment list, the total and the sale number before ejecting the slip. Totals and
 * the article count are accumulated while the article lines are written, and the later padding and
 * payment list depend on them, so the order of the loops matters. The port is closed in a finally
 * block even when printing throws.
 */
using GestionBase.ClassWrite;
using Port;
using System;
using System.Collections.Generic;
using System.Globalization;
using TemplateObjet;
using TemplateObjet.API;
using LoadResources;
using logger;
using LienSGBDM;
using RepGestionSQL;
using RepCommon;
using Parametre;

namespace ImpressionDirect.Facturette
{
    public class FacturetteSD : FacturetteEpson
    {
        /// <summary>
        /// Only the behaviour bits covered by this mask are compared with
        /// ComportementReglementRetour to recognise return-type payments in _Print.
        /// </summary>
        private const int MasqueComportementReglement = 0x7F80000;
        private const int ComportementReglementRetour = 0x580000;

        public FacturetteSD()
        {
        }

        protected override void _Print(TLigVte LigVte, OptionVente OptionVente)
        {
            // The port is checked before Open and outside the try, so an unavailable port throws
            // without Close being called.
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                // The store number is embedded in the SQL text with each single quote doubled so
                // it stays inside the string literal; the "" + concatenation turns a null
                // No_Magasin into an empty string.
                SQLDirectReader SQLDirectReader = new SQLDirectReader((ISqlConnectionsPool)SGBDM.ListeConnexions
                                                                     , string.Format(@"SELECT m.no_magasin, m.nom, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, m.tel1, m.fax, m.Mail1, m.web1, p.pays, p.province FROM magasin AS m LEFT JOIN pays AS p ON(p.no_pays = m.no_pays) WHERE m.no_magasin = '{0}'", ("" + OptionVente.No_Magasin).Replace("'", "''")));
                // The handler is attached before Execute so the rows it delivers reach
                // Read_DatasTraitment.
                SQLDirectReader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(Read_DatasTraitment);
                SQLDirectReader.Execute(Source);

                //conversion devise
                if (OptionVente.Devise == null)
                {
                    // Without a sale currency object the symbol comes from SymboleMonnaies;
                    // otherwise the currency's own symbol is used.
                    _Symbole = OptionVente.SymboleMonnaies.Trim();
                }
                else
                {
                    _Symbole = OptionVente.Devise.Symbole.Trim();
                }

                // Clone gives a writable copy, so setting the symbol, group separator and decimal
                // count below leaves the culture's own format untouched, which can be read-only;
                // with the empty group separator an amount such as 1234.5 prints with no thousands
                // separator.
                _NumberFormatInfo = (NumberFormatInfo)OptionVente.Culture.NumberFormat.Clone();
                _NumberFormatInfo.CurrencySymbol = _Symbole.Trim();
                _NumberFormatInfo.CurrencyGroupSeparator = "";
                _NumberFormatInfo.CurrencyDecimalDigits = CurrentUser.Params.Comportement.TailleDecimal;


                // Per-rate tax buckets keyed by Taxe1; each article adds its converted TTC and HT
                // amounts to the bucket for its rate.
                Dictionary<decimal, cTva> DicTva = new Dictionary<decimal, cTva>();

                Command(CodePos.InitPrint);


                CommandCodePage();

                Command(CodePos.SelectFacturette);

                Command(CodePos.FontBNormal);

                // NbLigneDebut line feeds set the top margin before anything is printed.
                for (int i = 0; i < ParamIDirect.OptionIDirect.NbLigneDebut; i++)
                {
                    Command(CodePos.RetourLigne);
                }

                List<string> _NomPrenom = new List<string>();
                List<string> _Adresse = new List<string>();

                LMembre cm = LigVte.Carte.Membre;

                // A name line is built only when TestChamp accepts the surname or first name; it
                // is the upper-cased Ident followed by the formatted member name, trimmed.
                if (base.TestChamp(cm.Nom) || base.TestChamp(cm.Prenom))
                {
                    string s = cm.Ident.ToUpper() + " "
                    + RepCommon.ProcedureFormatage.PMembre(CurrentUser.Params, null, cm.Nom, cm.Prenom);
                    _NomPrenom.Add(s.Trim());
                }

                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);

                // Only placeholder {2} appears in the pattern, so this prints just the sale date
                // in the sale culture's short date format, indented 30 columns; the other
                // arguments are not shown.
                Write(LoadPack.StringLangFormat(OptionVente.Culture, "                              {2:d}",
                                                                          OptionVente.Code_Magasin,
                                                                          OptionVente.Caisse,
                                                                          OptionVente.Date_Vte, RepCommon.ProcedureFormatage.PCode(CurrentUser.Params, null, Convert.ToInt64(LigVte.N_Debit))
                                                                          , LigVte.Vendeur.Code_Vendeur, DateTime.Now));

                Command(CodePos.SautLigne);
                string line = "";

                // Slips narrower than 60 font-B columns get the name lines as they are; wider ones
                // get each name indented 30 columns and followed by the member's Tel2.
                if (ParamIDirect.OptionIDirect.InformationEpson.LargeurFacturette.PoliceB < 60)
                {
                    foreach (string s in _NomPrenom)
                    {
                        Write(s);
                    }
                }
                else
                {
                    string ligne = "";
                    string aline = "";
                    for (int i = 0; i < Math.Max(_Adresse.Count, _NomPrenom.Count); i++)
                    {
                        if (i < _NomPrenom.Count)
                            line = _NomPrenom[i];

                        // Names longer than 27 characters are cut to 27; shorter ones are padded
                        // so Tel2 lands at a fixed column, e.g. a 10-character name gets 18 spaces
                        // as n runs from 10 to 27.
                        if (line.Length > 27)
                            aline = line.Remove(27, line.Length - 27);
                        else
                        {
                            aline = line;
                            for (int n = line.Length; n <= 27; n++)
                            {
                                aline += " ";
                            }
                        }
                        ligne = aline + "    " + cm.Tel2;
                        Write("                              " + ligne);
                    }


                }

                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);

                decimal tot_HT = 0;
                int tot_QTArt = 0;
                foreach (TDetVte VTDetVte in LigVte.DetVtes)
                {
                    // Quarantined lines are left out of the article count, the printed list and
                    // every total.
                    if (VTDetVte.Quarantaine == TypeQuarantaine.Quarantaine)
                        continue;

                    // Only positive quantities are counted: a readable Critmod whose model unit is
                    // not Quantite adds one per line, otherwise the quantity is added, so three
                    // units of a counted article add 3 while a line sold by another unit adds 1.
                    if (VTDetVte.QT_Vte > 0)
                    {
                        if (VTDetVte.Critmod.ReadOk())
                        {
                            if (VTDetVte.Critmod.Modele.Unite != SystemeMetrique.Quantite)
                                tot_QTArt++;
                            else
                                tot_QTArt += VTDetVte.QT_Vte;
                        }
                        else
                            tot_QTArt += VTDetVte.QT_Vte;
                    }

                    if (VTDetVte.QT_Vte * VTDetVte.PV > VTDetVte.PVT)
                    {
                        Write("                            " + ParamIDirect.ReturnLibelleArticle(VTDetVte));
                    }
                    else
                    {
                        Write("                            " + ParamIDirect.ReturnLibelleArticle(VTDetVte));
                    }
                    Command(CodePos.SautLigne);

                    // tot_HT sums the converted PVT of each line, while the rate bucket receives
                    // PVTTC_Reel and PVHT_Reel.
                    tot_HT += OptionVente.ToConvert(VTDetVte.PVT);
                    if (!DicTva.ContainsKey(VTDetVte.Taxe1))
                    {
                        DicTva.Add(VTDetVte.Taxe1, new cTva(VTDetVte.Taxe1));
                    }
                    cTva t = DicTva[VTDetVte.Taxe1];
                    t.TTC += OptionVente.ToConvert(VTDetVte.PVTTC_Reel);
                    t.HT += OptionVente.ToConvert(VTDetVte.PVHT_Reel);
                }

                // Discounts from RechercherRemises are subtracted from the total and kept in rems
                // so they are left out of the payment list printed later.
                List<TModReg> rems = LigVte.ModRegs.RechercherRemises();
                foreach (TModReg VTModReg in rems)
                {
                    tot_HT -= OptionVente.ToConvert(VTModReg.Rg);
                }

                // Return payments are deducted only when RbRemise is on and the sale date is on or
                // after the activation date, both compared without their time part.
                if(CurrentUser.Params.Comportement.RbRemise && CurrentUser.Params.Comportement.DateDActivation.Date <= OptionVente.Date_Vte.Date)
                {
                    foreach (TModReg VTModReg in LigVte.ModRegs)
                    {
                        // A payment counts as a return when its masked behaviour bits equal the
                        // return pattern and it is not quarantined; it is printed with a negative
                        // amount, subtracted from the total and added to rems.
                        if (((int)VTModReg.Reglement.ComportementReglement & MasqueComportementReglement) == ComportementReglementRetour && VTModReg.Quarantaine == 0)
                        {
                            tot_HT -= OptionVente.ToConvert(VTModReg.Rg);
                            WriteSommeFacturetteB(TemplateObjet.API.FormatString.Style(VTModReg.Reglement.LibelleCourt), -OptionVente.ToConvert(VTModReg.Rg));
                            rems.Add(VTModReg);
                        }
                    }
                }


                Command(CodePos.FontBNormal);

                // Pads short slips: with i running from tot_QTArt to 6 the loop feeds 7 -
                // tot_QTArt lines, e.g. 2 articles give 5 feeds and 7 or more give none, so the
                // following lines sit lower on short sales.
                for (int i = tot_QTArt; i <= 6; i++)
                {
                    Command(CodePos.SautLigne);
                }

                string reglement = "";

                foreach (TModReg VTModReg in LigVte.ModRegs)
                {
                    if (VTModReg.Quarantaine == TypeQuarantaine.Quarantaine)
                        continue;

                    // Payments already in rems, discounts and deducted returns alike, are skipped;
                    // the rest are joined with ", ".
                    if (rems.IndexOf(VTModReg) < 0)
                    {
                        if (reglement.Length > 0)
                        {
                            reglement += ", ";
                        }

                        reglement += string.Format(FormatString.Style(VTModReg.Reglement.LibelleCourt));
                    }
                }

                // Pads the list to 53 characters as i runs from its length to 52, so whatever
                // follows starts at a fixed column; a longer list is left as it is.
                for (int i = reglement.Length; i <= 52; i++)
                {
                    reglement += " ";
                }

                // line still holds the last name set in the wide-layout loop, or is empty for
                // narrow slips, so it is printed after the padded payment list.
                Write("   " + reglement + line);

                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);
                // The total uses the currency format built above and is indented 56 columns.
                Write("                                                        " + string.Format(this._NumberFormatInfo, "{0:c}", tot_HT));

                Command(CodePos.SautLigne);
                Command(CodePos.SautLigne);

                // The sale number is PCode applied to N_Debit; it is printed in double-size bold
                // once the dash trimming below has run.
                string num1 = LoadPack.StringLangFormat(OptionVente.Culture, "{0}", RepCommon.ProcedureFormatage.PCode(CurrentUser.Params, null, Convert.ToInt64(LigVte.N_Debit)));

                Command(CodePos.FontBGrasX2);

                // This removes everything up to 2 characters after the first dash; a number
                // without a dash is printed whole.
                num1 = num1.IndexOf("-") < 0 ? num1 : num1.Remove(0, Math.Min(num1.Length, num1.IndexOf("-") + 3));
                Write("                            " + num1);

                // EjectPaper releases the slip once the sale number is printed.
                Command(CodePos.EjectPaper);
            }
            finally
            {
                Close();
            }
        }
    }
}
