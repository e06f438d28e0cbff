using System.ComponentModel;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Gravité d'une ligne du journal (colonne detlog.type) ; un journal prend la plus haute de ses lignes.
    /// </summary>
    public enum Typeligne
    {
        Normal = 0,
        Avertissement = 1,
        Erreur = 2
    }

    /// <summary>
    /// Forme du message d'une ligne du journal (colonne detlog.typemessage) : texte, ou message XML
    /// (MsgSerialliseur).
    /// </summary>
    public enum TypeMessage
    {
        Texte = 0,
        Debit = 1,
        Info = 2
    }

    /// <summary>
    /// Genre d'un journal (colonne logapplicatif.type).
    /// </summary>
    public enum TypeLogApplicatif
    {
        [Description("Inconnue")]
        Inconnue = 0,
        [Description("Débit")]
        Debit = 1,
        [Description("Information")]
        Information = 2,
        [Description("Autorisation")]
        LogAutorisation = 3,
        [Description("Message")]
        msg = 4
    }

    /// <summary>
    /// Ligne ou message du journal qui s'exporte en lignes CSV.
    /// </summary>
    public interface IMsgHtml
    {
    }
}
