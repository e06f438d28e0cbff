using System;
using System.Collections.Generic;
using System.Globalization;
using GestionBase.ClassWrite;
using LienSGBDM;
using Port;
using RepGestionSQL;
using TemplateObjet;

namespace ImpressionDirect
{
    /// <summary>
    /// Ticket sur imprimante Epson : symbole et format des montants, séparateurs.
    /// </summary>
    public class TEpson : CodePos
    {
        protected string _Symbole = "";
        protected NumberFormatInfo _NumberFormatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();

        /// <summary>
        /// Ligne de tirets sur la largeur du ticket en police B.
        /// </summary>
        protected void SeparateurTiketB()
        {
            WriteLn(new string('-', ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB));
        }

        /// <summary>
        /// Libellé à gauche, montant à droite, sur Largeur caractères.
        /// </summary>
        protected void WriteSomme(string Libelle, decimal Montant, int Largeur)
        {
            WriteLn(Aligne(Libelle, string.Format(_NumberFormatInfo, "{0:c}", Montant), Largeur));
        }

        public static string Aligne(string Gauche, string Droite, int Largeur)
        {
            Gauche = Gauche ?? "";
            int place = Largeur - Droite.Length - 1;
            if (place < 1)
                place = 1;
            if (Gauche.Length > place)
                Gauche = Gauche.Substring(0, place);
            return Gauche.PadRight(place) + " " + Droite;
        }

        /// <summary>
        /// Symbole et format des montants d'une vente.
        /// </summary>
        protected void FormatMonnaie(OptionVente OptionVente)
        {
            _Symbole = (OptionVente.Devise != null ? OptionVente.Devise.Symbole : OptionVente.SymboleMonnaies) ?? "";
            _NumberFormatInfo = (NumberFormatInfo)OptionVente.Culture.NumberFormat.Clone();
            _NumberFormatInfo.CurrencySymbol = _Symbole.Trim();
            _NumberFormatInfo.CurrencyGroupSeparator = "";
            _NumberFormatInfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;
        }
    }

    /// <summary>
    /// Impression sur la bande de contrôle (bande caisse) : port PortBand.
    /// </summary>
    public class BCaisseEpson : TEpson
    {
        protected override PortImpression PortParDefaut
        {
            get { return ParamIDirect.OptionIDirect.PortBand; }
        }

        /// <summary>
        /// Début d'une écriture sur la bande : séparateur, date et heure.
        /// </summary>
        protected void DebutActionBandeB()
        {
            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurBande.PoliceB;
            WriteLn(new string('-', largeur));
            WriteLn(LoadResources.LoadPack.StringLangFormat(LoadResources.LoadPack.CurrentCulture, "{0:d} {0:T}", DateTime.Now));
        }
    }

    /// <summary>
    /// Facturette (bordereau) imprimée sur la station facturette de l'imprimante ticket.
    /// donnees : la vente (TLigVte) puis ses options (OptionVente).
    /// </summary>
    public abstract class FacturetteEpson : TEpson, IEditPort
    {
        protected ProgressTraitment Source;

        /// <summary>
        /// Magasin lu par Read_DatasTraitment : nom, adresses, code postal, ville, tél., fax, mail, web, pays, province.
        /// </summary>
        protected List<string> _InfoMagasin = new List<string>();

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            Source = Traitment;
            _Print((TLigVte)donnees[0], (OptionVente)donnees[1]);
        }

        protected abstract void _Print(TLigVte LigVte, OptionVente OptionVente);

        protected void Read_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            while (SqlDataResult.DataReader.Read())
            {
                _InfoMagasin.Clear();
                for (int i = 1; i < SqlDataResult.DataReader.FieldCount; i++)
                    _InfoMagasin.Add(SqlDataResult.DataReader.IsDBNull(i) ? "" : Convert.ToString(SqlDataResult.DataReader.GetValue(i)));
            }
        }

        /// <summary>
        /// Vrai si le champ a une valeur.
        /// </summary>
        protected bool TestChamp(string Champ)
        {
            return !string.IsNullOrWhiteSpace(Champ) && Champ != "%nil%";
        }

        protected void WriteSommeFacturetteB(string Libelle, decimal Montant)
        {
            WriteSomme(Libelle, Montant, ParamIDirect.OptionIDirect.InformationEpson.LargeurFacturette.PoliceB);
        }
    }

    /// <summary>
    /// Montants d'un taux de TVA.
    /// </summary>
    public class cTva
    {
        public decimal Taux;
        public decimal HT;
        public decimal TTC;

        public cTva(decimal Taux)
        {
            this.Taux = Taux;
        }
    }

    /// <summary>
    /// En-tête et pied des tickets.
    /// </summary>
    public static class TicketEpson
    {
        /// <summary>
        /// Magasin du dernier ticket commencé.
        /// </summary>
        public class InfoTicket
        {
            public string No_Magasin = "";
        }

        public static InfoTicket _InfoTicket = new InfoTicket();

        /// <summary>
        /// Initialise l'imprimante et écrit l'en-tête : nom du magasin, adresse et téléphone lus dans la table magasin.
        /// </summary>
        public static void DebutTicket(CodePos Port, OptionVente OptionVente)
        {
            Port.Command(CodePos.InitPrint);
            Port.CommandCodePage();
            Port.Command(CodePos.SelectTicket);

            string nom = OptionVente.NomMagasin;
            List<string> adresse = new List<string>();
            if (!string.IsNullOrEmpty(OptionVente.No_Magasin))
            {
                foreach (object[] l in Lecture.Lignes("SELECT nom, adresse1, adresse2, adresse3, code_postal, ville, tel1 FROM magasin WHERE no_magasin = @p0",
                                                       Convert.ToInt64(OptionVente.No_Magasin)))
                {
                    if (string.IsNullOrEmpty(nom))
                        nom = Lecture.Texte(l[0]);
                    for (int i = 1; i <= 3; i++)
                        if (Lecture.Texte(l[i]) != "")
                            adresse.Add(Lecture.Texte(l[i]));
                    string ville = (Lecture.Texte(l[4]) + " " + Lecture.Texte(l[5])).Trim();
                    if (ville != "")
                        adresse.Add(ville);
                    if (Lecture.Texte(l[6]) != "")
                        adresse.Add(LoadResources.LoadPack.StringFormat("Tél. : {0}", Lecture.Texte(l[6])));
                }
            }

            Port.Command(CodePos.Centrer);
            if (!string.IsNullOrEmpty(nom))
            {
                Port.Command(CodePos.FontAGrasX2Y2);
                Port.WriteLn(nom.Trim());
            }
            Port.Command(CodePos.FontBNormal);
            foreach (string s in adresse)
                Port.WriteLn(s);
            Port.Command(CodePos.SautLigne);

            _InfoTicket = new InfoTicket();
            _InfoTicket.No_Magasin = OptionVente.No_Magasin ?? "";
        }

        /// <summary>
        /// Pied du ticket : le message de fin de ticket des réglages, puis l'avance papier.
        /// </summary>
        public static void FinTicket(CodePos Port, OptionVente OptionVente)
        {
            Port.Command(CodePos.FontBNormal);
            Port.Command(CodePos.Centrer);
            if (!string.IsNullOrEmpty(ParamIDirect.OptionIDirect.MessageDeFinDeTicket))
                foreach (string s in ParamIDirect.OptionIDirect.MessageDeFinDeTicket.Split('\n'))
                    Port.WriteLn(s.TrimEnd('\r'));
            for (int i = 0; i < ParamIDirect.OptionIDirect.NbLigneFin; i++)
                Port.Command(CodePos.SautLigne);
        }
    }

    /// <summary>
    /// Lectures SQL des impressions (valeurs en paramètres @p0, @p1 ...).
    /// </summary>
    internal static class Lecture
    {
        public static List<object[]> Lignes(string Requete, params object[] Valeurs)
        {
            return SQLDirectReader.Lignes(SGBDM.ListeConnexions, Requete, Valeurs);
        }

        public static string Texte(object o)
        {
            return o == null || o is DBNull ? "" : Convert.ToString(o).Trim();
        }

        public static decimal Montant(object o)
        {
            return o == null || o is DBNull ? 0 : Convert.ToDecimal(o);
        }
    }
}
