using System;
using System.Collections.Generic;
using GestionBase.ClassWrite;
using Port;
using TemplateObjet;
using ImpressionDirect.Ticket;

namespace ImpressionDirect
{
    /// <summary>
    /// L'imprimante ticket : tickets de vente, Z, éditions, carte prépayée.
    /// </summary>
    public partial class PortTicket : PortImpression
    {
        private T _Sur<T>(T Edition) where T : CodePos
        {
            Edition.Port = this;
            return Edition;
        }

        /// <summary>
        /// Ticket Z : les ventes des magasins et caisses donnés entre deux dates.
        /// </summary>
        public void PrintZ(DateTime DateDeb, DateTime DateFin, List<string> Magasins, bool ToutesCaisses, int CaisseDeb, int CaisseFin,
                           bool SortieBanque, bool Bons, bool RemiseEspece, DesignProgress.Traitment Traitment)
        {
            TicketZ z = _Sur(new TicketZ());
            z.Print(Traitment as ProgressTraitment, new FiltreVentes(DateDeb, DateFin, Magasins, ToutesCaisses, CaisseDeb, CaisseFin), SortieBanque, Bons, RemiseEspece);
        }

        /// <summary>
        /// Édition des ventes (lignes vendues), filtrée en option par heures et par numéros de débit.
        /// </summary>
        public void EditionDesVente(DateTime DateDeb, DateTime DateFin, List<string> Magasins, bool ToutesCaisses, int CaisseDeb, int CaisseFin,
                                    bool EditLibelle, bool FiltreH, DateTime HeureDeb, DateTime HeureFin, bool FiltreD, long DebitDeb, long DebitFin,
                                    DesignProgress.Traitment Traitment)
        {
            FiltreVentes f = new FiltreVentes(DateDeb, DateFin, Magasins, ToutesCaisses, CaisseDeb, CaisseFin);
            if (FiltreH)
            {
                f.HeureDeb = HeureDeb.TimeOfDay;
                f.HeureFin = HeureFin.TimeOfDay;
            }
            if (FiltreD)
            {
                f.DebitDeb = DebitDeb;
                f.DebitFin = DebitFin;
            }
            _Sur(new EditionVentes()).Print(Traitment as ProgressTraitment, f, EditLibelle);
        }
    }

    /// <summary>
    /// La bande de contrôle : fond de caisse, remises en banque, copie des ventes.
    /// </summary>
    public partial class PortBand : PortImpression
    {

        public void PrintBandeCaisse(TLigVte LigVte, OptionVente OptionVente, DesignProgress.Traitment Traitment)
        {
            BandeVente b = new BandeVente();
            b.Port = this;
            b.Print(Traitment as ProgressTraitment, LigVte, OptionVente);
        }
    }

    /// <summary>
    /// Le tiroir caisse, relié à l'imprimante ticket.
    /// </summary>
    public partial class PortTiroir : PortImpression
    {
    }

    /// <summary>
    /// L'imprimante de chèques.
    /// </summary>
    public partial class PortCheque : PortImpression
    {
        public void PrintCheque(OptionCheque OptionCheque, DesignProgress.Traitment Traitment)
        {
            ImpressionCheque.Imprimer(this, OptionCheque);
        }
    }

    /// <summary>
    /// L'imprimante d'étiquettes Eltron.
    /// </summary>
    public partial class PortEltron : PortImpression
    {
    }

    /// <summary>
    /// L'afficheur client (deux lignes de 20 caractères).
    /// </summary>
    public partial class PortAfficheur : PortImpression
    {
        public int Largeur = 20;

        /// <summary>
        /// Efface l'afficheur et écrit les deux lignes.
        /// </summary>
        public void Afficher(string Ligne1, string Ligne2)
        {
            CodePos c = new CodePos();
            c.Port = this;
            c.Open();
            c.Command(new byte[] { 0x0C });
            c.Write(Coupe(Ligne1));
            c.Command(new byte[] { 0x0D, 0x0A });
            c.Write(Coupe(Ligne2));
            c.Close();
        }

        private string Coupe(string s)
        {
            s = s ?? "";
            return s.Length > Largeur ? s.Substring(0, Largeur) : s.PadRight(Largeur);
        }
    }
}
