/*
 * Enumerations whose Description attributes carry French display labels for name-order and
 * phone-format choices.
 */
using System.ComponentModel;

namespace RepCommon.Formats
{
    public enum TypeMembre { [Description ("Nom et prénom")] NomPremom, [Description ("Prénom et nom" )]  PrenomNom, [Description ("Non concerné")] NonConcerne}
    public enum TypePhone { [Description("Français")] Francais, [Description("International")] International }

   
}
