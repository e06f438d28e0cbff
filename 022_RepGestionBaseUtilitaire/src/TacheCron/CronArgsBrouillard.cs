using System;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Arguments du brouillard de caisse.
    /// </summary>
    public class CronArgsBrouillard
    {
        /// <summary>
        /// Ce que le brouillard de caisse ajoute aux totaux par règlement.
        /// </summary>
        [Flags]
        public enum BrouillardOptions
        {
            /// <summary>Totaux par caisse.</summary>
            Bdd_Caisse = 1,
            /// <summary>Client de chaque débit.</summary>
            Bdd_CodeClient = 2,
            /// <summary>Récapitulatif Z.</summary>
            HasZA4 = 4,
            /// <summary>Totaux par vendeur.</summary>
            DetailVendeur = 8,
            /// <summary>Écritures comptables des règlements.</summary>
            ExportComptable = 16,
            /// <summary>Ce que montre le brouillard des ventes d'une caisse : tout sauf les écritures comptables.</summary>
            Ventes = Bdd_Caisse | Bdd_CodeClient | HasZA4 | DetailVendeur,
            /// <summary>Toutes les options.</summary>
            All = Ventes | ExportComptable
        }
    }
}
