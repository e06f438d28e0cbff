using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ImpressionDirect
{
    /// <summary>
    /// Imprimante ESC/POS : les codes de commande et l'écriture vers le port. Entre Open et Close
    /// tout est gardé en mémoire, puis ajouté d'un bloc au fichier du port.
    /// </summary>
    public class CodePos
    {
        public static readonly byte[] InitPrint = { 0x1B, 0x40 };
        public static readonly byte[] SelectTicket = { 0x1B, 0x63, 0x30, 0x02 };
        public static readonly byte[] SelectBandeCaisse = { 0x1B, 0x63, 0x30, 0x01 };
        public static readonly byte[] SelectFacturette = { 0x1B, 0x63, 0x30, 0x04 };
        public static readonly byte[] FontANormal = { 0x1B, 0x21, 0x00 };
        public static readonly byte[] FontBNormal = { 0x1B, 0x21, 0x01 };
        public static readonly byte[] FontAGrasX2Y2 = { 0x1B, 0x21, 0x38 };
        public static readonly byte[] FontBGrasX2 = { 0x1B, 0x21, 0x29 };
        public static readonly byte[] Centrer = { 0x1B, 0x61, 0x01 };
        public static readonly byte[] Gauche = { 0x1B, 0x61, 0x00 };
        public static readonly byte[] SautLigne = { 0x0A };
        public static readonly byte[] RetourLigne = { 0x0D, 0x0A };
        public static readonly byte[] EjectPaper = { 0x0C };
        public static readonly byte[] Coupe = { 0x1D, 0x56, 0x42, 0x00 };
        public static readonly byte[] OuvreTiroir = { 0x1B, 0x70, 0x00, 0x19, 0xFA };
        /// <summary>
        /// Table de caractères WPC1252 (le texte est écrit en Latin-1).
        /// </summary>
        public static readonly byte[] CodePage1252 = { 0x1B, 0x74, 0x10 };

        private static readonly Encoding _Encodage = Encoding.GetEncoding(28591);

        private PortImpression _Port;
        private MemoryStream _Tampon;

        /// <summary>
        /// Port de l'impression ; à défaut celui que donne PortParDefaut.
        /// </summary>
        public PortImpression Port
        {
            get { return _Port ?? PortParDefaut; }
            set { _Port = value; }
        }

        /// <summary>
        /// Port pris quand aucun n'est donné : l'imprimante ticket.
        /// </summary>
        protected virtual PortImpression PortParDefaut
        {
            get { return ParamIDirect.OptionIDirect.PortTicket; }
        }

        public bool IsPort()
        {
            return Port != null && Port.IsParametrage;
        }

        public void Open()
        {
            _Tampon = new MemoryStream();
        }

        /// <summary>
        /// Envoie au port ce qui a été écrit depuis Open.
        /// </summary>
        public void Close()
        {
            if (_Tampon == null)
                return;
            byte[] octets = _Tampon.ToArray();
            _Tampon = null;
            if (octets.Length > 0)
                Port.Envoyer(octets);
        }

        public void Command(byte[] Code)
        {
            if (_Tampon == null)
                throw new InvalidOperationException("Port non ouvert");
            _Tampon.Write(Code, 0, Code.Length);
        }

        public void CommandCodePage()
        {
            Command(CodePage1252);
        }

        public void Write(string Texte)
        {
            Command(_Encodage.GetBytes(Texte ?? ""));
        }

        public void WriteLn(string Texte)
        {
            Write(Texte);
            Command(SautLigne);
        }

        /// <summary>
        /// Écrit le texte coupé en lignes d'au plus Largeur caractères (aux espaces si possible).
        /// </summary>
        public void WriteLn(string Texte, int Largeur)
        {
            foreach (string ligne in Decoupe(Texte, Largeur))
                WriteLn(ligne);
        }

        public static List<string> Decoupe(string Texte, int Largeur)
        {
            List<string> lignes = new List<string>();
            foreach (string paragraphe in (Texte ?? "").Split('\n'))
            {
                string reste = paragraphe.TrimEnd('\r');
                while (Largeur > 0 && reste.Length > Largeur)
                {
                    int coupe = reste.LastIndexOf(' ', Largeur);
                    if (coupe <= 0)
                        coupe = Largeur;
                    lignes.Add(reste.Substring(0, coupe).TrimEnd());
                    reste = reste.Substring(coupe).TrimStart();
                }
                lignes.Add(reste);
            }
            return lignes;
        }

        /// <summary>
        /// Avance le papier et coupe le ticket.
        /// </summary>
        public void CutTicket()
        {
            Command(Coupe);
        }

        /// <summary>
        /// Code barre CODE128 centré, le code lisible dessous.
        /// </summary>
        public void PrintCodeBarre(string Code)
        {
            byte[] donnee = _Encodage.GetBytes("{B" + (Code ?? ""));
            Command(Centrer);
            Command(new byte[] { 0x1D, 0x68, 0x50 });
            Command(new byte[] { 0x1D, 0x48, 0x02 });
            Command(new byte[] { 0x1D, 0x6B, 0x49, (byte)donnee.Length });
            Command(donnee);
            Command(SautLigne);
        }
    }
}
