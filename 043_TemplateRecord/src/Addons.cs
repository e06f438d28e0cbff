using TemplateObjet;

namespace PlugIns.Addons
{
    /// <summary>Message envoyé aux modules ajoutés d'une fenêtre de saisie.</summary>
    public enum PluginMessage
    {
        /// <summary>Un enregistrement vient d'être écrit.</summary>
        DataRecord = 0
    }

    /// <summary>Module ajouté qui reçoit les messages de la fenêtre de saisie qui le porte.</summary>
    public interface IPluginSupportMessage
    {
        void GetPluginParentMessage(ProgressTraitment Traitment, object Parent, PluginMessage Message, object Reference);
    }
}

namespace GestionBase.ClassWrite.Code
{
    /// <summary>Codes d'erreur des fenêtres de saisie (UEG_Exception montre le numéro).</summary>
    public enum eGestionError
    {
        ERREUR_REPLICATEUR_IMPLEMENTATION = 1,
        ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER = 2,
        ERREUR_REPLICATEUR_SURCHARGER_CREATION = 3
    }
}
