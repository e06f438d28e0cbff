using System;
using System.Reflection;
using RepCommon;
using TemplateObjet.ParamsControl.TypeParametre;

namespace evroBex
{
    /// <summary>
    /// Masque d'affichage des lignes de vente lu sur les options de vente de l'utilisateur : le
    /// jeu d'options de la caisse (quaveZa.ParamVente, rangé sous la même clé) le porte. Sans objet
    /// dès qu'OptionsVente porte lui-même ce champ.
    /// </summary>
    internal static class OptionsVenteAffichage
    {
        extension(OptionsVente Options)
        {
            public TypeAffichageVte TypeAffichageVte
            {
                get
                {
                    FieldInfo f = Options.GetType().GetField("TypeAffichageVte", BindingFlags.Public | BindingFlags.Instance);
                    return f == null ? RepCommon.TypeAffichageVte.Aucun : (TypeAffichageVte)Convert.ToInt32(f.GetValue(Options));
                }
            }
        }
    }
}
