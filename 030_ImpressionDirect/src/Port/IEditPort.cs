using TemplateObjet;

namespace ImpressionDirect
{
    /// <summary>
    /// Une impression envoyée à un périphérique : donnees sont les objets que l'impression attend.
    /// </summary>
    public interface IEditPort
    {
        void Print(ProgressTraitment Traitment, params object[] donnees);
    }

    /// <summary>
    /// Liaison d'un périphérique. Aucun (None, NON_DEFINIT) : rien n'est paramétré.
    /// </summary>
    public enum TypeDePort
    {
        Aucun = 0,
        None = Aucun,
        NON_DEFINIT = Aucun,
        /// <summary>
        /// Fichier (ou périphérique vu comme un fichier) nommé par les réglages.
        /// </summary>
        Fichier = 1
    }

    /// <summary>
    /// Regroupement des lignes sur le ticket.
    /// </summary>
    public enum TypeRegroupementTicket
    {
        Aucun = 0,
        Marque,
        RFS
    }
}
