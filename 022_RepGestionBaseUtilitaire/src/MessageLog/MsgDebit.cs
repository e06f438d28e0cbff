/*
 * Describes one sale as a logged message and flattens it into semicolon-separated CSV rows.
 * ToStringForCSV writes a "V" header row, then a "D" row per sale line, an "R" row per payment,
 * and finally "SD" and "SR" rows for the two Sup lists, in that order. Many cells are a bracketed
 * placeholder such as "[(VEN 3)]" followed by the raw value. Line and payment profiles are printed
 * only when they differ from the sale's own. Sale-line prices use a copied culture with no
 * currency symbol or group separator, with the decimal count taken from the user settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire.MessageLog;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire.MessageLog
{
    public class MsgDebit : MsgHtml
    {
        #region Classes
        /// <summary>
        /// One sale line. A Code of "%nil%" is treated like an empty code in the output.
        /// </summary>
        public class MsgDetVte
        {
            #region variables
            public int Qte;
            public decimal PVU;
            public decimal PVT;
            public string Code = "";
            public string RFS = "";
            /// <summary>
            /// -1 when never set, and printed as such in the VEN cell.
            /// </summary>
            public int CodeVendeur = -1;
            public string No_Profil = "";
            #endregion
        }
        /// <summary>
        /// One payment. Its amount, date and code cells depend on the flags returned by
        /// GetComportementReglement.
        /// </summary>
        public class MsgReg
        {
            #region variables
            [Obsolete]
            public ComportementReglement ComportementReglement;
            public string Type_Reg = "";
            public decimal Rg;
            public decimal ValeurDevise;
            public DateTime Date_Dif = DateTime.MinValue;
            public string Code = "";
            public string Monnaies = "";
            /// <summary>
            /// When both voucher fields are set, only MsgBonEmit is written.
            /// </summary>
            public MsgBonEmit MsgBonEmit;
            public MsgBonRetour MsgBonRetour;
            public string No_Profil = "";
            public int CReglement;
            #endregion

            /// <summary>
            /// A non-zero CReglement wins and is cast to the flags enum. When CReglement is 0, the
            /// obsolete field is returned as it stands.
            /// </summary>
            public ComportementReglement GetComportementReglement()
            {
                if (CReglement == 0)
                    return ComportementReglement;
                else
                    return (ComportementReglement) CReglement;
            }
        }

        /// <summary>
        /// Voucher issued by a payment, written with marker "C".
        /// </summary>
        public class MsgBonEmit
        {
            #region variables
            public string Code = "";
            public Decimal Montant;
            public DateTime Date_Validite = DateTime.MinValue;
            public UInt32 IdInstruction;
            #endregion
        }
        /// <summary>
        /// Returned voucher, written with marker "R".
        /// </summary>
        public class MsgBonRetour
        {
            #region variables
            public string Code = "";
            public Decimal Montant;
            public DateTime Date_Validite = DateTime.MinValue;
            #endregion
        }
        #endregion


        #region Variables
        public string Nom = "";
        public string Prenom = "";
        public string Code = "";
        /// <summary>
        /// Cashier number. It is -1 when never set and is printed as-is in the header's VEN cell.
        /// </summary>
        public int Caissier = -1;
        public int Code_Magasin = -1;
        /// <summary>
        /// Sale-level profile, which lines and payments compare their own against.
        /// </summary>
        public string No_Profil = "";
        public long N_Debit;
        /// <summary>
        /// These four flags choose the status code written in the header row.
        /// </summary>
        public bool DebitEnAttente;
        public bool Annulation;
        public bool ModificationDebit;
        public bool AT;
        #endregion

        #region Propriétés
        public List<MsgReg> MsgRegs { get { return _MsgRegs; } }
        public List<MsgDetVte> MsgDetVtes { get { return _MsgDetVtes; } }
        /// <summary>
        /// Lines and payments written as SD and SR rows after all the main rows.
        /// </summary>
        public List<MsgReg> SupMsgRegs { get { return _SupMsgRegs; } }
        public List<MsgDetVte> SupMsgDetVtes { get { return _SupMsgDetVtes; } }
        #endregion

        #region Variables
        private List<MsgReg> _MsgRegs = new List<MsgReg>();
        private List<MsgDetVte> _MsgDetVtes = new List<MsgDetVte>();
        private List<MsgReg> _SupMsgRegs = new List<MsgReg>();
        private List<MsgDetVte> _SupMsgDetVtes = new List<MsgDetVte>();
        #endregion

        #region Méthodes
        public override System.Collections.Generic.List<string> ToStringForCSV(IParamsValues UserParams, DateTime datetime,
            Typeligne typeligne, string entete)
        {
            List<string> Liste = new List<string>();
            StringBuilder Ligne = new StringBuilder();
            Ligne.Append("V;");
            // The header starts with the local time of the log line, the first character of the
            // level's enum name and the prefix passed in.
            Ligne.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
            // The number as formatted by the user settings, followed by the raw number.
            Ligne.Append(ProcedureFormatage.PCode(UserParams, null, N_Debit));
            Ligne.Append(";");
            Ligne.Append(N_Debit);
            Ligne.Append(";");
            // Modified sales get 1 followed by A (cancelled), N (on hold) or C; other sales get 0
            // followed by F (cancelled), D (on hold), E (AT) or C. Cancellation wins over on hold.
            // AT counts only for unmodified sales, so Annulation with DebitEnAttente and no
            // modification gives "0;F;".
            if (ModificationDebit)
            {
                if (Annulation)
                    Ligne.Append("1;A;");
                else if (DebitEnAttente)
                    Ligne.Append("1;N;");
                else
                    Ligne.Append("1;C;");
            }
            else
            {
                if (Annulation)
                    Ligne.Append("0;F;");
                else if (DebitEnAttente)
                    Ligne.Append("0;D;");
                else if (AT)
                    Ligne.Append("0;E;");
                else
                    Ligne.Append("0;C;");
            }
            // The profile takes two columns either way: the placeholder and the value, or two
            // empty cells once the next Append runs.
            if (No_Profil != "")
                Ligne.AppendFormat(@"[(PROFIL {0})];{0}", No_Profil);
            else
                Ligne.Append(";");
            Ligne.Append(";");
            Ligne.AppendFormat(@"[(VEN {0})];{0};", Caissier);
            // The customer code is written only when it is real; "%nil%" counts as no code.
            if (Code != "" && Code != "%nil%")
                Ligne.Append(FormatString.FormatageCodeBarre(Code));
            Ligne.Append(";");
            // The member cell stays empty when both names are empty.
            if (Nom != "" || Prenom != "")
                Ligne.Append(ProcedureFormatage.PMembre(UserParams, null, Nom, Prenom));
            Ligne.Append(";");
            Ligne.AppendFormat(@"[(SYM {0}-1)];", Code_Magasin);
            Liste.Add(Ligne.ToString());

            // A copy, so the shared culture is untouched. With TailleDecimal 2, a price of 1234.5
            // prints as 1234.50 in a culture with a dot separator, with no symbol or thousands
            // separator.
            NumberFormatInfo temp = (NumberFormatInfo)LoadResources.LoadPack.CurrentCulture.NumberFormat.Clone();
            temp.CurrencySymbol = "";
            temp.CurrencyGroupSeparator = "";
            temp.CurrencyDecimalDigits = UserParams.Comportement.TailleDecimal;

            foreach (MsgDetVte detVte in _MsgDetVtes)
            {
                Ligne = new StringBuilder();
                Ligne.Append("D;");
                if (detVte.Code == "" || detVte.Code == "%nil%")
                    Ligne.Append(";");
                else
                {
                    Ligne.Append(FormatString.FormatageCodeBarre(detVte.Code));
                    Ligne.Append(";");
                }
                Ligne.AppendFormat(@"[(VEN {0})];{0};", detVte.CodeVendeur);
                Ligne.AppendFormat(@"[(RFS {0})];{0};", detVte.RFS);
                // Quantity raw; unit and total price through the trimmed currency format.
                Ligne.AppendFormat(temp, "{0};{1:c};{2:c};", detVte.Qte, detVte.PVU, detVte.PVT);
                // Printed only when set and different from the sale's profile; otherwise two empty
                // cells.
                if (detVte.No_Profil != "" && detVte.No_Profil != No_Profil)
                    Ligne.AppendFormat(@"[(PROFIL {0})];{0}", detVte.No_Profil);
                else
                    Ligne.Append(";");
                Ligne.Append(";");
                Liste.Add(Ligne.ToString());
            }
            foreach (MsgReg Reg in _MsgRegs)
            {
                Ligne = new StringBuilder();
                Ligne.Append("R;");
                // Free-currency payments get a shop-suffixed REG code; the others get the payment
                // type alone, uppercased.
                if ((Reg.GetComportementReglement() & ComportementReglement.DeviseLibre) == ComportementReglement.DeviseLibre)
                    Ligne.AppendFormat(@"[(REG {0}-{1})]", Reg.Type_Reg.ToUpper(), Code_Magasin);
                else
                    Ligne.AppendFormat(@"[(REG {0})]", Reg.Type_Reg.ToUpper());
                Ligne.Append(";");
                // Free currency uses shop suffix 2 with the currency value, coin entry uses the
                // uppercased coin code with the currency value, and the rest use shop suffix 1
                // with Rg. DeviseLibre is checked first when several flags are set.
                if ((Reg.GetComportementReglement() & ComportementReglement.DeviseLibre) == ComportementReglement.DeviseLibre)
                    Ligne.AppendFormat(@"[(SYM {0}-2)];{1};", Code_Magasin, Reg.ValeurDevise);
                else if ((Reg.GetComportementReglement() & ComportementReglement.SaisieMonnaies) == ComportementReglement.SaisieMonnaies)
                    Ligne.AppendFormat(@"[(SYM {0})];{1};", Reg.Monnaies.ToUpper(), Reg.ValeurDevise);
                else
                    Ligne.AppendFormat(@"[(SYM {0}-1)];{1};", Code_Magasin, Reg.Rg);
                // The deferred date is written only for DateReglement payments; otherwise the cell
                // is empty.
                if ((Reg.GetComportementReglement() & ComportementReglement.DateReglement) == ComportementReglement.DateReglement)
                    Ligne.AppendFormat(@"{0:yyyyMMdd};", Reg.Date_Dif);
                else
                    Ligne.Append(";");
                // Rg is written again with plain decimal formatting, not the trimmed currency
                // format used for sale-line prices.
                Ligne.Append(Reg.Rg);
                Ligne.Append(";");
                if (Reg.No_Profil != "" && Reg.No_Profil != No_Profil)
                    Ligne.AppendFormat(@"[(PROFIL {0})];{0}", Reg.No_Profil);
                else
                    Ligne.Append(";");
                Ligne.Append(";");
                // Voucher block: marker, trimmed code, amount, then validity date. A MinValue date
                // leaves the date cell empty.
                if (Reg.MsgBonEmit != null)
                {
                    Ligne.Append("C;");
                    Ligne.Append(FormatString.FormatageCodeBarre(Reg.MsgBonEmit.Code.Trim()));
                    Ligne.Append(";");
                    Ligne.Append(Reg.MsgBonEmit.Montant);
                    Ligne.Append(";");
                    if (Reg.MsgBonEmit.Date_Validite != DateTime.MinValue)
                        Ligne.AppendFormat("{0:yyyyMMdd}", Reg.MsgBonEmit.Date_Validite);
                    Ligne.Append(";");
                }
                else if (Reg.MsgBonRetour != null)
                {
                    Ligne.Append("R;");
                    Ligne.Append(FormatString.FormatageCodeBarre(Reg.MsgBonRetour.Code.Trim()));
                    Ligne.Append(";");
                    Ligne.Append(Reg.MsgBonRetour.Montant);
                    Ligne.Append(";");
                    if (Reg.MsgBonRetour.Date_Validite != DateTime.MinValue)
                        Ligne.AppendFormat("{0:yyyyMMdd}", Reg.MsgBonRetour.Date_Validite);
                    Ligne.Append(";");
                }
                else
                {
                    // Four empty cells keep the same column count as a voucher block.
                    Ligne.Append(";");
                    Ligne.Append(";");
                    Ligne.Append(";");
                    Ligne.Append(";");
                }
                Liste.Add(Ligne.ToString());
            }
            // Same layout as the D rows, under the SD marker.
            foreach (MsgDetVte detVte in _SupMsgDetVtes)
            {
                Ligne = new StringBuilder();
                Ligne.Append("SD;");
                if (detVte.Code == "" || detVte.Code == "%nil%")
                    Ligne.Append(";");
                else
                {
                    Ligne.Append(FormatString.FormatageCodeBarre(detVte.Code));
                    Ligne.Append(";");
                }
                Ligne.AppendFormat(@"[(VEN {0})];{0};", detVte.CodeVendeur);
                Ligne.AppendFormat(@"[(RFS {0})];{0};", detVte.RFS);
                Ligne.AppendFormat(temp, "{0};{1:c};{2:c};", detVte.Qte, detVte.PVU, detVte.PVT);
                if (detVte.No_Profil != "" && detVte.No_Profil != No_Profil)
                    Ligne.AppendFormat(@"[(PROFIL {0})];{0}", detVte.No_Profil);
                else
                    Ligne.Append(";");
                Ligne.Append(";");
                Liste.Add(Ligne.ToString());
            }
            // Same layout as the R rows, under the SR marker.
            foreach (MsgReg Reg in _SupMsgRegs)
            {
                Ligne = new StringBuilder();
                Ligne.Append("SR;");
                if ((Reg.GetComportementReglement() & ComportementReglement.DeviseLibre) == ComportementReglement.DeviseLibre)
                    Ligne.AppendFormat("[(REG {0}-{1})]", Reg.Type_Reg.ToUpper(), Code_Magasin);
                else
                    Ligne.AppendFormat("[(REG {0})]", Reg.Type_Reg.ToUpper());
                Ligne.Append(";");
                if ((Reg.GetComportementReglement() & ComportementReglement.DeviseLibre) == ComportementReglement.DeviseLibre)
                    Ligne.AppendFormat("[(SYM {0}-2)];{1};", Code_Magasin, Reg.ValeurDevise);
                else if ((Reg.GetComportementReglement() & ComportementReglement.SaisieMonnaies) == ComportementReglement.SaisieMonnaies)
                    Ligne.AppendFormat("[(SYM {0})];{1};", Reg.Monnaies.ToUpper(), Reg.ValeurDevise);
                else
                    Ligne.AppendFormat("[(SYM {0}-1)];{1};", Code_Magasin, Reg.Rg);
                if ((Reg.GetComportementReglement() & ComportementReglement.DateReglement) == ComportementReglement.DateReglement)
                    Ligne.AppendFormat("{0:yyyyMMdd};", Reg.Date_Dif);
                else
                    Ligne.Append(";");
                Ligne.Append(Reg.Rg);
                Ligne.Append(";");
                if (Reg.No_Profil != "" && Reg.No_Profil != No_Profil)
                    Ligne.AppendFormat(@"[(PROFIL {0})];{0}", Reg.No_Profil);
                else
                    Ligne.Append(";");
                Ligne.Append(";");
                if (Reg.MsgBonEmit != null)
                {
                    Ligne.Append("C;");
                    Ligne.Append(FormatString.FormatageCodeBarre(Reg.MsgBonEmit.Code.Trim()));
                    Ligne.Append(";");
                    Ligne.Append(Reg.MsgBonEmit.Montant);
                    Ligne.Append(";");
                    if (Reg.MsgBonEmit.Date_Validite != DateTime.MinValue)
                        Ligne.AppendFormat("{0:yyyyMMdd}",Reg.MsgBonEmit.Date_Validite);
                    Ligne.Append(";");
                }
                else if (Reg.MsgBonRetour != null)
                {
                    Ligne.Append("R;");
                    Ligne.Append(FormatString.FormatageCodeBarre(Reg.MsgBonRetour.Code.Trim()));
                    Ligne.Append(";");
                    Ligne.Append(Reg.MsgBonRetour.Montant);
                    Ligne.Append(";");
                    if (Reg.MsgBonRetour.Date_Validite != DateTime.MinValue)
                        Ligne.AppendFormat("{0:yyyyMMdd}", Reg.MsgBonRetour.Date_Validite);
                    Ligne.Append(";");
                }
                else
                {
                    Ligne.Append(";");
                    Ligne.Append(";");
                    Ligne.Append(";");
                    Ligne.Append(";");
                }
                Liste.Add(Ligne.ToString());
            }
            return Liste;
        }
        #endregion
    }
}
