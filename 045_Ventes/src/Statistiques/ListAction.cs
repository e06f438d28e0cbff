/*
 * Lists the actions of the sales statistics screen, each with its Description text. TagDroit
 * attaches rights codes to an enum field. Return reads those codes back by reflection from any
 * enum value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using IOLicence;

namespace Ventes.Statistiques
{
    /// <summary>
    /// Les actions de l'écran "Statistiques et utilitaires de caisses" (liste avAction).
    /// </summary>
    public enum ListAction
    {
        [Description("Edition d'un modèle")]
        EditModele,
        [Description("Ticket Z")]
        Z,
        [Description("Brouillard de caisse")]
        Brouillard,
        [Description("Feuille de journée")]
        FeuilleJournee,
        [Description("Chiffre d'affaires")]
        CA,
        [Description("Chiffre d'affaires général")]
        CAGeneral,
        [Description("Chiffre d'affaires horaire")]
        CAHoraire,
        [Description("Etiquettes de retour")]
        EtiquetteRetour,
        [Description("Début de ticket")]
        DebutTicket,
        [Description("Mise à jour des ventes")]
        Maj
    }

    /// <summary>
    /// Les droits qu'une valeur d'énumération demande ; Return les rend (aucun sans l'attribut).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TagDroit : Attribute
    {
        /// <summary>
        /// The codes are converted once, when the attribute is built, through CSTRights.FromCode,
        /// and keep their argument order.
        /// </summary>
        public readonly CSTRights[] Droits;

        public TagDroit(params string[] Droits)
        {
            this.Droits = Array.ConvertAll(Droits, CSTRights.FromCode);
        }

        public static CSTRights[] Return(Enum Valeur)
        {
            // The field is found by the name ToString gives. A value with no named member, such as
            // (ListAction)42, gives a null field and so no rights.
            FieldInfo Champ = Valeur.GetType().GetField(Valeur.ToString());
            TagDroit Tag = Champ == null ? null : (TagDroit)Attribute.GetCustomAttribute(Champ, typeof(TagDroit));
            // Returns an empty array rather than null, so callers can loop over the result
            // directly.
            return Tag == null ? new CSTRights[0] : Tag.Droits;
        }
    }
}
