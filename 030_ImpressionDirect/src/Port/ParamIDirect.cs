using System;
using System.IO;
using System.Xml;
using GestionBase.ClassWrite;
using RepGestionSQL;

namespace ImpressionDirect
{
    /// <summary>
    /// Réglages de l'impression directe : les ports des périphériques et les options des tickets.
    /// Les ports sont lus dans l'élément Peripheriques de Settings.xml
    /// (Ticket, BandeCaisse, Tiroir, Facturette, Afficheur, Eltron, EltronCarte, Cheque : un chemin de fichier,
    /// relatif au dossier de Settings.xml). La bande caisse, le tiroir et la facturette sont par défaut
    /// sur l'imprimante ticket.
    /// </summary>
    public class ParamIDirect
    {
        private static OptionsIDirect _OptionIDirect;
        private static readonly object _Lock = new object();

        /// <summary>
        /// Réglages en cours (lus une fois dans Settings.xml).
        /// </summary>
        public static OptionsIDirect OptionIDirect
        {
            get
            {
                lock (_Lock)
                {
                    if (_OptionIDirect == null)
                        _OptionIDirect = OptionsIDirect.Lecture();
                    return _OptionIDirect;
                }
            }
            set
            {
                lock (_Lock)
                    _OptionIDirect = value;
            }
        }

        /// <summary>
        /// Libellé d'une ligne de vente : le modèle (ou la sous-famille, sinon le code), la quantité et le total.
        /// </summary>
        public static string ReturnLibelleArticle(TDetVte DetVte)
        {
            string lib = "";
            if (DetVte.Critmod.ReadOk() && DetVte.Critmod.Modele.ReadOk())
                lib = DetVte.Critmod.Modele.Libelle;
            else if (DetVte.Sous_Famille.ReadOk())
                lib = DetVte.Sous_Famille.Libelle;
            if (string.IsNullOrWhiteSpace(lib))
                lib = DetVte.Code;
            return LoadResources.LoadPack.StringFormat("{0} x {1} {2:0.00}", DetVte.QT_Vte, (lib ?? "").Trim(), DetVte.PVT);
        }
    }

    /// <summary>
    /// Largeur d'une bande en caractères, selon la police.
    /// </summary>
    public class Largeur
    {
        public int PoliceA;
        public int PoliceB;

        public Largeur(int PoliceA, int PoliceB)
        {
            this.PoliceA = PoliceA;
            this.PoliceB = PoliceB;
        }
    }

    /// <summary>
    /// Largeurs de l'imprimante Epson.
    /// </summary>
    public class InformationEpson
    {
        public Largeur LargeurTicket = new Largeur(42, 56);
        public Largeur LargeurBande = new Largeur(42, 56);
        public Largeur LargeurFacturette = new Largeur(60, 80);
    }

    /// <summary>
    /// Ports et options d'impression.
    /// </summary>
    public class OptionsIDirect
    {
        public PortTicket PortTicket = new PortTicket();
        public PortBand PortBand = new PortBand();
        public PortTiroir PortTiroir = new PortTiroir();
        public PortAfficheur PortAfficheur = new PortAfficheur();
        public PortEltron PortEltron = new PortEltron();
        public PortEltron PortEltronCarte = new PortEltron();
        public PortCheque PortCheque = new PortCheque();

        public InformationEpson InformationEpson = new InformationEpson();

        /// <summary>
        /// Étiquettes sur l'imprimante Eltron (sinon sur planches).
        /// </summary>
        public bool EltronBon = false;
        public bool EltronCarte = false;

        public string TitreCP_Carte = LoadResources.LoadPack.Translate("Carte prépayée");
        public string MessageDeFinDeTicketCP_Carte = "";
        public bool EditeTicketCP_Carte = true;
        public string MessageDeFinDeTicket = "";

        /// <summary>
        /// Sauts de ligne avant la facturette et après le pied du ticket.
        /// </summary>
        public int NbLigneDebut = 2;
        public int NbLigneFin = 4;

        public TypeRegroupementTicket RegroupementTicket = TypeRegroupementTicket.Aucun;

        /// <summary>
        /// Lit les ports dans Settings.xml (aucun port si le fichier ou l'élément manque).
        /// </summary>
        public static OptionsIDirect Lecture()
        {
            OptionsIDirect o = new OptionsIDirect();
            string fichier;
            try
            {
                fichier = SqlSettings.Current.FileName;
            }
            catch (FileNotFoundException)
            {
                return o;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(fichier);
            XmlNode p = doc.DocumentElement.SelectSingleNode("Peripheriques");
            if (p == null)
                return o;
            string dossier = Path.GetDirectoryName(fichier);
            Func<string, string> lire = delegate (string nom)
            {
                XmlNode n = p.SelectSingleNode(nom);
                string v = n == null ? "" : n.InnerText.Trim();
                return v == "" ? "" : Path.Combine(dossier, v);
            };
            string ticket = lire("Ticket");
            o.PortTicket.SetFichier(ticket);
            o.PortBand.SetFichier(lire("BandeCaisse") != "" ? lire("BandeCaisse") : ticket);
            o.PortTiroir.SetFichier(lire("Tiroir") != "" ? lire("Tiroir") : ticket);
            o.PortAfficheur.SetFichier(lire("Afficheur"));
            o.PortEltron.SetFichier(lire("Eltron"));
            o.PortEltronCarte.SetFichier(lire("EltronCarte"));
            o.PortCheque.SetFichier(lire("Cheque"));
            o.EltronBon = o.PortEltron.IsParametrage;
            o.EltronCarte = o.PortEltronCarte.IsParametrage;
            XmlNode m = p.SelectSingleNode("MessageFinTicket");
            if (m != null)
                o.MessageDeFinDeTicket = m.InnerText.Trim();
            return o;
        }
    }
}
