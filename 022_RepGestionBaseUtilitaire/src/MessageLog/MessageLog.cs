/*
 * Serializable audit-log messages for cash-register events, each turned into one
 * semicolon-separated CSV line. Each message type overrides ToStringForCSV, which receives the
 * event time, line type and header text from its caller. Each override builds the same leading
 * block: a record code, the local timestamp, the first character of the line type and the header.
 * Then it appends fields specific to that event. MsgSerialliseur wraps any MsgHtml so it can be
 * XML-serialized, and its XmlInclude list names the concrete message types the serializer can
 * handle. Warning 0612 (use of an obsolete member) is disabled around the file because every type
 * here is marked [Obsolete] and they refer to one another.
 */
#pragma warning disable 0612
using System.Collections.Generic;
using System.Text;
using System;
using System.Xml.Serialization;
using IOLicence;
using TemplateObjet.API;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire.MessageLog
{
    /// <summary>
    /// XmlSerializer only sees the declared type of Msg (MsgHtml), so each concrete subtype that
    /// may sit in that field must be listed here; a message type missing from this list fails when
    /// it is serialized.
    /// </summary>
    [Obsolete]
    [XmlInclude(typeof(MsgLogin))]
    [XmlInclude(typeof(MsgDebit))]
    [XmlInclude(typeof(MsgLogin.MsgFondCaisse))]
    [XmlInclude(typeof(MsgLogin.MsgRemiseBanque))]
    [XmlInclude(typeof(MsgLogin.MsgDateVte))]
    [XmlInclude(typeof(MsgLogin.MsgOrdre))]
    [XmlInclude(typeof(MsgLogin.MsgEnAveugle))]
    [XmlInclude(typeof(MsgLogin.MsgErreurEnAveugle))]
    [XmlInclude(typeof(MsgLogin.MsgConnectSystem))]
    [XmlInclude(typeof(MsgLogin.MsgModeRevue))]
    public class MsgSerialliseur : SerializableXml<MsgSerialliseur>, IMsgHtml
    {
        /// <summary>
        /// Public field so XmlSerializer writes it; it holds any message subtype registered above.
        /// </summary>
        public MsgHtml Msg;
        public List<string> ToStringForCSV(IParamsValues UserParams
            , DateTime datetime, Typeligne typeligne, string entete)
        {
            // With no wrapped message the result is an empty list rather than null, so callers can
            // iterate it without a null check.
            if (Msg != null)
                return Msg.ToStringForCSV(UserParams, datetime, typeligne, entete);
            return new List<string>();
        }
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object when
        /// reading XML; the nested message classes below keep one for the same reason.
        /// </summary>
        public MsgSerialliseur() { }
        public MsgSerialliseur(MsgHtml Msg)
            : base()
        {
            this.Msg = Msg;
        }
    }

    /// <summary>
    /// Login or rights event for a user at a given store and till, logged as a "U" record.
    /// </summary>
    [Obsolete]
    public class  MsgLogin : MsgHtml,ICloneable
    {
        public CSTRights CSTRights;
        public int CodeMagasin;
        public int Caisse;
        public bool Nofication;
        public string Nom = "";
        public DateTime Date = DateTime.MinValue;
        public MsgHtml Msg;
        public string No_Profil = "";

        public MsgLogin() : base() { }
        public MsgLogin(string Nom, CSTRights CSTRights)
            : base()
        {
            this.Nom = Nom;
            this.CSTRights = CSTRights;
        }

       public override List<string> ToStringForCSV(IParamsValues UserParams
            , DateTime datetime, Typeligne typeligne, string entete)
        {
            var Ret = new List<string>();

            var sb = new StringBuilder();
            sb.Append("U;");
            // Common header: "yyyyMMdd" gives eight digits, and "T" appends the culture's long
            // time. Then come the first letter of the Typeligne name and the caller's header.
            // ToLocalTime treats an Unspecified-kind time as UTC and shifts it, while a Local-kind
            // time is left unchanged.
            sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
            sb.Append(Nom);
            sb.Append(";");
            string r;
            // A plain system connection gets translated fixed text, and every other right is
            // written through ReturnDescription.
            if (this.CSTRights == CSTRights.Connexion)
                r = LoadResources.LoadPack.Translate("Connexion au système");
            else
                r = this.CSTRights.ReturnDescription();
            sb.Append(r);
            sb.Append(";");
            // Date keeps DateTime.MinValue unless it is set, which prints as 00010101. The store
            // code is written twice, once inside the bracketed token and once bare. With
            // CodeMagasin 12 and Caisse 3 this gives "[(MAG 12)];12;3;".
            sb.AppendFormat("{0:yyyyMMdd};[(MAG {1})];{1};{2};", this.Date, CodeMagasin
                , Caisse);
            Ret.Add(sb.ToString());
          
            return Ret;
        }
       private string _NotificationJournee()
       {
           if (this.Nofication)
               return LoadResources.LoadPack.StringFormat(" sur la journée de vente du {0:d} [(MAG {1})] caisse {2}"
                   , Date, CodeMagasin, Caisse);
           else
               return "";
       }

       /// <summary>
       /// Delegates the copy to AutoObject.StaticClone, so how deep the copy goes depends on that
       /// helper.
       /// </summary>
       public object Clone()
       {
           return TemplateObjet.AutoObject.StaticClone(this);
       }



        [Obsolete]
        public class MsgFondCaisse : MsgHtml
        {
            public decimal NewFondCaisse;
            public decimal OldFondCaisse;
            public string Monnaies;

            public MsgFondCaisse() : base()
            {
            }
            public MsgFondCaisse(decimal NewFondCaisse, decimal OldFondCaisse, string Monnaies)
                : base()
            {
                this.NewFondCaisse = NewFondCaisse;
                this.OldFondCaisse = OldFondCaisse;
                this.Monnaies = Monnaies;
            }

            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                sb.Append("F;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                // A non-zero previous float writes "C;" and a zero one writes "M;". For example,
                // new 150 and old 100 give "C;150;100;", while new 150 and old 0 give "M;150;0;".
                if (this.OldFondCaisse != 0)
                    sb.Append("C;");
                else
                    sb.Append("M;");
                // decimal.ToString uses the current culture, so the decimal separator in the file
                // follows the machine's settings.
                sb.Append(this.NewFondCaisse.ToString());
                sb.Append(";");
                sb.Append(this.OldFondCaisse.ToString());
                sb.Append(";");
                // Monnaies must be non-null here because ToUpper is called on it directly. The
                // currency is written upper-cased inside the bracketed SYM token.
                sb.AppendFormat("[(SYM {0})];", Monnaies.ToUpper());
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgDateVte : MsgHtml
        {
            public DateTime NewDate;
            public DateTime OldDate;
            public MsgDateVte() : base()
            {
            }
            public MsgDateVte(DateTime NewDate, DateTime OldDate)
                : base()
            {
                this.NewDate = NewDate;
                this.OldDate = OldDate;               
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                sb.Append("MD;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                // Only the new sale date is written after the header.
                sb.AppendFormat("{0:yyyyMMdd};", this.NewDate);
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgModeRevue : MsgHtml
        {
            public int NUR_Source;
            public int NUR_Destination;
            public MsgModeRevue() : base()
            {
            }
            public MsgModeRevue(int NUR_Source, int NUR_Destination)
                : base()
            {
                this.NUR_Destination = NUR_Destination;
                this.NUR_Source = NUR_Source;
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                // The record carries only the common header. NUR_Source and NUR_Destination stay
                // on the object for XML serialization but do not reach the CSV line.
                sb.Append("MR;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgOrdre : MsgHtml
        {
            public string NewOrdre;
            public string OldOrdre;
            public string RaisonSociale;
            public string No_Societe;
            public MsgOrdre() : base()
            {
            }
            public MsgOrdre(string NewOrdre, string OldOrdre)
                : base()
            {
                this.NewOrdre = NewOrdre;
                this.OldOrdre = OldOrdre;
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                sb.Append("O;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                // Old order, new order and company name each pass through FormatString.Style
                // before being appended. The two-argument constructor leaves RaisonSociale
                // unassigned, so the object then passes null to Style. No_Societe is not written
                // to the line.
                sb.Append(FormatString.Style(this.OldOrdre));
                sb.Append(";");
                sb.Append(FormatString.Style(this.NewOrdre));
                sb.Append(";");
                sb.Append(FormatString.Style(this.RaisonSociale));
                sb.Append(";");
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgRemiseBanque : MsgHtml
        {
            public decimal NewRemiseBanque;
            public decimal OldRemiseBanque;
            public string Monnaies;
            public MsgRemiseBanque() : base()
            {
            }
            public MsgRemiseBanque(decimal NewRemiseBanque, decimal OldRemiseBanque, string Monnaies)
                : base()
            {
                this.NewRemiseBanque = NewRemiseBanque;
                this.OldRemiseBanque = OldRemiseBanque;
                this.Monnaies = Monnaies;
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                // Same layout as the cash-float record but with code "B": "C;" when the previous
                // bank deposit is non-zero, otherwise "M;".
                sb.Append("B;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                if (this.OldRemiseBanque != 0)
                    sb.Append("C;");
                else
                    sb.Append("M;");
                sb.Append(this.NewRemiseBanque.ToString());
                sb.Append(";");
                sb.Append(this.OldRemiseBanque.ToString());
                sb.Append(";");
                // As with the cash float, Monnaies must be non-null before ToUpper runs.
                sb.AppendFormat("[(SYM {0})];", Monnaies.ToUpper());
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgEnAveugle : MsgHtml
        {
            public decimal NewRemiseBanque;
            public decimal OldRemiseBanque;
            public string Reglement;
            public string Monnaies;
            public MsgEnAveugle() : base()
            {
            }
            public MsgEnAveugle(decimal NewRemiseBanque, decimal OldRemiseBanque,
                string Reglement, string Monnaies)
                : base()
            {
                this.NewRemiseBanque = NewRemiseBanque;
                this.OldRemiseBanque = OldRemiseBanque;
                this.Reglement = Reglement;
                this.Monnaies = Monnaies;
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                // Blind-count record "BA", using the same C/M rule and amount order as the bank
                // deposit.
                sb.Append("BA;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                if (this.OldRemiseBanque != 0)
                    sb.Append("C;");
                else
                    sb.Append("M;");
                sb.Append(this.NewRemiseBanque.ToString());
                sb.Append(";");
                sb.Append(this.OldRemiseBanque.ToString());
                sb.Append(";");
                // Monnaies must be non-null here. Reglement goes after the currency token, so this
                // line has one more field than the "B" record.
                sb.AppendFormat("[(SYM {0})];", Monnaies.ToUpper());
                sb.Append(FormatString.Style(this.Reglement));
                sb.Append(";");
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgConnectSystem : MsgHtml
        {
            public string Host = "";
            public int Port;
            public TokenKind TK;
            public TokenKind UTK;
            public int NUR;
            public string ConnectPoint = "";
            
            public MsgConnectSystem() : base()
            {
            }
            public MsgConnectSystem(string Host, int Port, TokenKind TK, TokenKind UTK, int NUR, string ConnectPoint)
                : base()
            {
                this.Host = Host;
                this.Port = Port;
                this.TK = TK;
                this.UTK = UTK;
                this.ConnectPoint = ConnectPoint;
                this.NUR = NUR;
            }
            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();

                // Connection record. Its fields are NUR, connection point, host, port, then the
                // two token kinds.
                sb.Append("CO;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                // Append(int) writes the plain digits, and Host and ConnectPoint default to empty
                // strings, so an object left unset still produces empty fields rather than missing
                // ones.
                sb.Append(NUR);
                sb.Append(";");
                sb.Append(ConnectPoint);
                sb.Append(";");
                sb.Append(Host);
                sb.Append(";");
                sb.Append(Port);
                sb.Append(";");
                // UTK is written before TK, which is the reverse of the constructor's parameter
                // order. Appending an enum writes its member name through ToString.
                sb.Append(UTK);
                sb.Append(";");
                sb.Append(TK);
                sb.Append(";");
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
        [Obsolete]
        public class MsgErreurEnAveugle : MsgHtml
        {
            public int Cpt;

            public MsgErreurEnAveugle() : base()
            {
            }

            public MsgErreurEnAveugle(int Cpt)
                : base()
            {
                this.Cpt = Cpt;
            }

            public override List<string> ToStringForCSV(IParamsValues UserParams
                , DateTime datetime, Typeligne typeligne, string entete)
            {
                var Ret = new List<string>();

                var sb = new StringBuilder();
                sb.Append("CA;");
                sb.AppendFormat("{0:yyyyMMdd} {0:T};{1};{2};", datetime.ToLocalTime(), typeligne.ToString()[0], entete);
                // The counter is written as an integer after the header. For example, Cpt 2 gives
                // "...;2;".
                sb.Append(this.Cpt.ToString());
                sb.Append(";");
                Ret.Add(sb.ToString());

                return Ret;
            }
        }
    }
}
#pragma warning restore 0612
