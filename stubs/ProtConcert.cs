// STAND-IN for the card-payment terminal spoken to through the Concert protocol (ProtConcert): no
// terminal is attached to these machines. Compiled into Ventes (see 045_Ventes/Ventes.csproj).
// The stand-in terminal is always there and accepts every payment: it answers the amount it is
// asked, at once, without a dialog; each exchange is written to the trace.
using System;
using System.Windows.Forms;

namespace ProtConcert
{
    /// <summary>
    /// État d'un paiement au terminal.
    /// </summary>
    public enum StatTpe
    {
        EnCours = 0,
        Valide = 1,
        Echec = 2
    }

    /// <summary>
    /// Réponse du terminal : l'état et le montant accordé.
    /// </summary>
    public class EventArgsTPE : EventArgs
    {
        public StatTpe CodeTpe = StatTpe.EnCours;
        public decimal Montant = 0;
    }

    /// <summary>
    /// Le port du terminal (ici, la réponse immédiate du terminal de remplacement).
    /// </summary>
    public class PortTpe
    {
        /// <summary>
        /// Demande un paiement ; le terminal répond le montant demandé.
        /// </summary>
        public decimal Demande(decimal Montant, int Caisse, string CodeMonnaie)
        {
            System.Diagnostics.Trace.TraceInformation("TPE (stand-in) caisse {0} : {1} {2} accordé", Caisse, Montant, CodeMonnaie);
            return Montant;
        }
    }

    /// <summary>
    /// Un paiement au terminal : Run envoie la demande et rend la réponse au gestionnaire donné,
    /// avec pour émetteur l'échange (CommunicationTpe).
    /// </summary>
    public class Tpe
    {
        private readonly decimal _Montant;
        private readonly int _Caisse;
        private readonly string _CodeMonnaie;
        private readonly PortTpe _Port;
        private readonly Form _Owner;
        private readonly EventHandler<EventArgsTPE> _ApresParentReactive;

        public Tpe(decimal Montant, int Caisse, string CodeMonnaie, PortTpe Port, Form Owner, EventHandler<EventArgsTPE> ApresParentReactive, RepMetier.MsgLog.UMsgLogCSTRights Log)
        {
            _Montant = Montant;
            _Caisse = Caisse;
            _CodeMonnaie = CodeMonnaie;
            _Port = Port;
            _Owner = Owner;
            _ApresParentReactive = ApresParentReactive;
        }

        public void Run()
        {
            CommunicationTpe.CommunicationTpe Echange = new CommunicationTpe.CommunicationTpe(_Owner);
            EventArgsTPE Reponse = new EventArgsTPE();
            Reponse.Montant = _Port.Demande(_Montant, _Caisse, _CodeMonnaie);
            Reponse.CodeTpe = Reponse.Montant == _Montant ? StatTpe.Valide : StatTpe.Echec;
            if (_ApresParentReactive != null) _ApresParentReactive(Echange, Reponse);
        }
    }
}

namespace ProtConcert.CommunicationTpe
{
    /// <summary>
    /// Un échange avec le terminal (sa fenêtre, que le terminal de remplacement n'ouvre pas).
    /// </summary>
    public class CommunicationTpe
    {
        public readonly Form Owner;
        public bool Ferme = false;

        public CommunicationTpe(Form Owner)
        {
            this.Owner = Owner;
        }

        public void CloseFrom()
        {
            Ferme = true;
        }
    }
}

namespace ProtConcert.OptionTPE
{
    /// <summary>
    /// Réglages du terminal de la caisse : le terminal de remplacement est actif.
    /// </summary>
    public static class OptionTpe
    {
        public static bool Actif = true;
        public static string CodeMonnaie = "978";
        public static TpePort TpePort = new TpePort();
    }

    /// <summary>
    /// Le port où le terminal est branché.
    /// </summary>
    public class TpePort
    {
        public PortTpe CreatePort()
        {
            return new PortTpe();
        }
    }
}
