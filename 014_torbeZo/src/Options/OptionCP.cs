using System;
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
    }
}
