using System;

namespace EditionsSpec.Etiquettes
{
    /// <summary>
    /// Options de calcul d'une planche d'étiquettes.
    /// </summary>
    [Flags]
    public enum PlancheEtiquettesOptions
    {
        None = 0,
        /// <summary>Une étiquette portant le modèle avant chaque changement de modèle.</summary>
        EtiquettesIntercalaires = 1,
        /// <summary>Les champs de code barre ne sont pas imprimés.</summary>
        SuppressionCodeBarre = 2,
        /// <summary>Les champs de second prix ne sont pas imprimés.</summary>
        SuppressionSecondPrix = 4,
        /// <summary>Une ligne de planche neuve à chaque changement de modèle.</summary>
        SautPage = 8,
        /// <summary>Prix en monnaie secondaire et second prix en monnaie principale intervertis.</summary>
        InterversionMonnaie = 16
    }
}
