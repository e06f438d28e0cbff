using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;

namespace torbeZo
{
    /// <summary>
    /// Options d'une carte prépayée (cp_param.paramobject) : plafond, bonus, validité, code barre.
    /// </summary>
    [Serializable]
    public class OptionCP
    {
        public bool ValeurMax = false;
        public decimal MaxValue = 0;
        public bool ActiverBonus = false;
        public decimal P100 = 0;
        public bool ADateDebut = false;
        public DateTime DateDebut = DateTime.MinValue;
        public bool ADateFin = false;
        public DateTime DateFin = DateTime.MaxValue;
        public bool DebordementPlaton = false;
        public Validite TypeValidite = Validite.Aucune;
        public int NombreDeJour = 0;
        public string ScriptDate = "";
        public bool EncodageDefaut = true;
        public string FormatCode = "";
        public bool Rechargeable = false;
        public bool RecalculValidite = false;
        public bool ResetMontantSiRechercheDatePerime = false;
        public bool UtilisableUneFois = false;
        public bool CodePre = false;
        public string CodeDeReconnaissance = "";
        public bool DemanderDateDeb = false;
        public bool DemanderLePW = false;
        public bool ForceBarre = false;
        public bool LierAvecAcheteur = false;
    }

    /// <summary>
    /// Enveloppe XML des options d'une carte prépayée.
    /// </summary>
    [Serializable]
    public class OptionCPXml : SerializableXml<OptionCPXml>
    {
        public OptionCP OptionCP = new OptionCP();
    }

    /// <summary>
    /// Un règlement vu d'une carte interne vendue.
    /// </summary>
    public interface IModReg
    {
        decimal Rg { get; set; }
        TypeQuarantaine Quarantaine { get; set; }
        Instruction Instruction { get; }
    }

    /// <summary>
    /// Une carte prépayée vendue sur un détail : ses options, son montant, le règlement qui la paie.
    /// </summary>
    [Serializable]
    public class DonneeCarteInterne
    {
        public OptionCP Option = null;
        public string No_CP_Param = "";
        public string No_CP_Carte = "";
        public decimal Montant = 0;
        public DateTime Date_Vte = DateTime.Today;
        public DateTime DateDeb = DateTime.Today;
        public string MotDePasse = "";
        public string No_Membre = "";
        public string Code = null;
        public IModReg ModReg = null;
        public MagicNumber MagicModReg = null;
    }

    /// <summary>
    /// Options d'un paramètre de chèque cadeau automatique (paramchauto.paramobject).
    /// </summary>
    [Serializable]
    public class TOptionChAuto : SerializableXml<TOptionChAuto>
    {
        public TypeChAuto TypeChAuto = TypeChAuto.TicketMoyenReemise;
        public CalculChAuto CalculChAuto = CalculChAuto.ToutArticle;
        /// <summary>Pas de bon si le ticket a la remise paramétrée.</summary>
        public bool SansRemise = false;
        /// <summary>Pas de bon si le ticket a un cadeau ou une remise fidélité.</summary>
        public bool SansFidelite = false;
        /// <summary>Seules les lignes qui passent le filtre (XML DonneeFiltre) comptent.</summary>
        public bool Filtre = false;
        public string DonneeFiltre = "";
        /// <summary>Une ligne dont l'article est illisible compte quand même.</summary>
        public bool ArtErr = false;
        /// <summary>Le dernier palier se répète (un bon par seuil atteint).</summary>
        public bool Repeat = false;
        public List<PalierChAuto> Paliers = new List<PalierChAuto>();
        public TemplateObjet.ParamsControl.TypeParametre.Arrondi Arrondi = new TemplateObjet.ParamsControl.TypeParametre.Arrondi();

        public int NbPalier { get { return Paliers.Count; } }
    }

    /// <summary>Un palier de chèque cadeau automatique : à partir de Seuil, Remise (montant ou pourcentage).</summary>
    [Serializable]
    public class PalierChAuto
    {
        public decimal Seuil = 0;
        public decimal Remise = 0;
    }

    /// <summary>Montant du chèque cadeau automatique.</summary>
    public enum TypeChAuto
    {
        /// <summary>Montant fixe du palier atteint.</summary>
        TicketMoyenReemise = 0,
        /// <summary>Pourcentage du palier atteint.</summary>
        TicketMoyenPourcentage = 1,
        /// <summary>Somme des montants par article (critmodchauto).</summary>
        CritmodSeuilRemise = 2,
    }

    /// <summary>Lignes comptées pour le chèque cadeau automatique.</summary>
    public enum CalculChAuto
    {
        ToutArticle = 0,
        UniquementArticlePrixMarque = 1,
        TicketSansTousArticlesSolde = 2,
    }
}
