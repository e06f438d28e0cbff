using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace torbeZo
{
    /// <summary>
    /// Action d'un type de carte.
    /// </summary>
    public enum TypeCarte
    {
        Fidelite = 0,
        Point = 1,
        Remboursement = 2,
        Remise = 3,
        /// <summary>Carte à bons (cadeaux et chèques cadeaux).</summary>
        Bon = 4,
        /// <summary>Carte consommable (crédit prépayé utilisé en règlement).</summary>
        Consummable = 5,
    }

    /// <summary>
    /// Calcul de la date de validité d'une carte (plusieurs noms pour une même règle).
    /// </summary>
    public enum Validite
    {
        Aucune = 0,
        /// <summary>Date de vente plus NbJour jours.</summary>
        NbJours = 1,
        EnJour = 1,
        Offset = 1,
        /// <summary>Date donnée par le script de date.</summary>
        InscriptionFormuletemporelle = 2,
        EnDate = 2,
        DateFixe = 2,
        /// <summary>Date fixe reprise à chaque remise à zéro.</summary>
        NbMois = 3,
        DateFix = 3,
        /// <summary>Jour de vente plus NombreDeJour.</summary>
        JourToJour = 4,
    }

    /// <summary>
    /// Ce qui déclenche l'avantage d'une carte.
    /// </summary>
    public enum Declancheur
    {
        Aucun = 0,
        Article = 1,
        Montant = 2,
        Passage = 3,
        RemiseStatut = 4,
        RemiseCarte = 5,
        Statut = 6,
    }

    /// <summary>
    /// Avantage donné par une carte de fidélité.
    /// </summary>
    public enum Avantage
    {
        Montant = 0,
        RemisePnd = 1,
        RemisePnd2 = 2,
        RemisePndPromo = 3,
        Message = 4,
        Crit_et_Code = 5,
        Commission = 6,
        PlusCommission = 7,
    }

    /// <summary>
    /// Options d'un type de carte (lues du XML de typecarte.paramobject).
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TRemise)), XmlInclude(typeof(TDeclancheur)), XmlInclude(typeof(TFidelite)), XmlInclude(typeof(TPoint))]
    public class TOptionCarte
    {
        public TypeCarte ActionCarte = TypeCarte.Remise;
        public bool Filtre = false;
        public string DonneeFiltre = "";
        public bool ArtErr = false;
        public bool SansSolde = false;
        public bool SansRemise = false;
        public Validite Validite = Validite.Aucune;
        public int NbJour = 0;
        public bool AutoModifValidite = false;
        public string ScriptDate = "";
        public bool EncodageDefaut = true;
        public string FormatCode = "";
        public Arrondi Arrondi = new Arrondi();
    }

    /// <summary>
    /// Carte de remise : pourcentage par défaut.
    /// </summary>
    [Serializable]
    public class TRemise : TOptionCarte
    {
        public decimal PourcentageDefaut = 0;
        public bool ForcerPourcentageDefaut = false;
    }

    /// <summary>
    /// Carte à paliers : le déclencheur et les compteurs.
    /// </summary>
    [Serializable]
    public class TDeclancheur : TOptionCarte
    {
        public Declancheur Declancheur = Declancheur.Aucun;
        public bool Repeat = false;
        public bool Reset = true;
        public bool NoDebitEncours = false;
        public bool CompteurStrict = false;
        public bool Cadeau = false;
        public bool Cheque = false;
    }

    /// <summary>
    /// Carte de fidélité : pour chaque palier (seuil), un montant, un pourcentage, des points cadeaux.
    /// </summary>
    [Serializable]
    public class TFidelite : TDeclancheur
    {
        public Avantage Avantage = Avantage.Montant;
        public List<decimal> Paliers = new List<decimal>();
        public List<double> ListMontant = new List<double>();
        public List<double> ListPourcentage = new List<double>();
        public List<int> PointCadeaux = new List<int>();
        public string MessageTicket = "";

        public TFidelite()
        {
            ActionCarte = TypeCarte.Fidelite;
        }

        public int NbPalier { get { return Paliers.Count; } }

        /// <summary>
        /// Le plus haut palier atteint par la valeur, -1 si aucun.
        /// </summary>
        public int ReturnPalier(decimal Valeur)
        {
            int p = -1;
            for (int i = 0; i < Paliers.Count; i++)
                if (Paliers[i] <= Valeur)
                    p = i;
            return p;
        }
    }

    /// <summary>
    /// Carte à points : pour chaque palier, [seuil, points gagnés].
    /// </summary>
    [Serializable]
    public class TPoint : TDeclancheur
    {
        public List<decimal[]> Paliers = new List<decimal[]>();
        public decimal APoint = 0;
        public bool PointFlottant = false;
        public int NMoisPointFlottant = 0;
        /// <summary>Les articles peuvent être payés en points (PointCadeaux du détail).</summary>
        public bool VenteEnPoint = false;
        /// <summary>Un ticket peut n'avoir que des lignes payées en points.</summary>
        public bool VenteUniquePoint = false;
        /// <summary>Points minimum d'une ligne payée en points.</summary>
        public int PointMin = 0;
        /// <summary>Solde minimum de la carte pour utiliser ses points.</summary>
        public int CptMin = 0;
        /// <summary>L'utilisation des cadeaux remet tout le solde de points à zéro.</summary>
        public bool ResetPoint = false;
        /// <summary>Cadeaux en montant : [montant du bon, points].</summary>
        public bool Montant = false;
        public List<decimal[]> ListMontant = new List<decimal[]>();
        /// <summary>Cadeaux en pourcentage du ticket : [taux, points].</summary>
        public bool Pourcentage = false;
        public List<decimal[]> ListPourcentage = new List<decimal[]>();

        public TPoint()
        {
            ActionCarte = TypeCarte.Point;
        }

        public int NbPalier { get { return Paliers.Count; } }

        /// <summary>
        /// Le plus haut palier dont le seuil est atteint, -1 si aucun.
        /// </summary>
        public int ReturnPalier(decimal Valeur)
        {
            int p = -1;
            for (int i = 0; i < Paliers.Count; i++)
                if (Paliers[i][0] <= Valeur)
                    p = i;
            return p;
        }
    }

    /// <summary>
    /// Enveloppe XML des options d'un type de carte.
    /// </summary>
    [Serializable]
    public class SerialiseurOption : SerializableXml<SerialiseurOption>
    {
        public TOptionCarte OptionCarte = new TOptionCarte();

        public SerialiseurOption()
        {
        }

        public SerialiseurOption(TOptionCarte OptionCarte)
        {
            this.OptionCarte = OptionCarte;
        }
    }
}
