using System.Collections.Generic;
using System.Globalization;

namespace ImpressionDirect.Afficheur
{
    /// <summary>
    /// Ce qu'une ligne de vente (ou le total) montre sur l'afficheur client.
    /// </summary>
    public class DonneeVente
    {
        public int Qte;
        public string Symbole = "";
        public decimal Prix;
        public decimal PrixTotal;
        public decimal RestTotal;
        public bool Total = false;
        public string Text = "";
    }

    /// <summary>
    /// L'afficheur client : la vente met ses lignes dans QueueVente ; Afficher, appelé toutes les
    /// 200 ms, les envoie au port dans l'ordre.
    /// </summary>
    public class GestionAfficheur
    {
        private static readonly GestionAfficheur _AfficheurEnCours = new GestionAfficheur();

        private readonly object _Envoi = new object();
        private readonly System.Threading.Timer _Minuterie;

        private GestionAfficheur()
        {
            _Minuterie = new System.Threading.Timer(delegate
            {
                try
                {
                    Afficher();
                }
                catch (System.Exception e)
                {
                    System.Diagnostics.Trace.TraceError("Afficheur : {0}", e.Message);
                }
            }, null, 200, 200);
        }

        public static GestionAfficheur AfficheurEnCours
        {
            get { return _AfficheurEnCours; }
        }

        /// <summary>
        /// Vrai pendant une vente (sinon l'afficheur reste sur son message d'accueil).
        /// </summary>
        public bool ModeVente = false;

        public readonly Queue<DonneeVente> QueueVente = new Queue<DonneeVente>();

        /// <summary>
        /// Envoie à l'afficheur les données en attente, dans l'ordre : la ligne du haut le libellé,
        /// celle du bas la quantité et le prix (ou le total et le reste à payer).
        /// </summary>
        public void Afficher()
        {
            lock (_Envoi)
                while (Envoie()) ;
        }

        /// <summary>
        /// Envoie la plus ancienne donnée en attente ; faux s'il n'y en a pas.
        /// </summary>
        private bool Envoie()
        {
            PortAfficheur port = ParamIDirect.OptionIDirect.PortAfficheur;
            DonneeVente d;
            lock (QueueVente)
            {
                if (QueueVente.Count == 0)
                    return false;
                d = QueueVente.Dequeue();
            }
            if (!ModeVente || port == null || !port.IsParametrage)
                return true;
            string bas;
            if (d.Total)
                bas = TEpson.Aligne(Montant(d.PrixTotal, d.Symbole), Montant(d.RestTotal, d.Symbole), port.Largeur);
            else
                bas = TEpson.Aligne(d.Qte + " x " + Montant(d.Prix, d.Symbole), Montant(d.PrixTotal, d.Symbole), port.Largeur);
            port.Afficher(d.Text, bas);
            return true;
        }

        private static string Montant(decimal m, string s)
        {
            return m.ToString("0.00", CultureInfo.InvariantCulture) + (s ?? "").Trim();
        }
    }
}
