/*
 * Contract for the parameter values of one store and profile. Typed getters read by parameter key,
 * SetValue changes a value, and Sauvegarde persists the values within a given business context.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace TemplateObjet.ParamsControl
{
    /// <summary>Les valeurs des paramètres pour un magasin et un profil.</summary>
    public interface IParamsValues
    {
        CultureInfo ProfilCulture { get; }
        ParamsSet Set { get; }
        PreParamsTheme Theme { get; }
        PreParamsComportement Comportement { get; }
        PreParamsGraphs Graphs { get; }
        LocalComportement LocalComportement { get; }
        string No_Profil { get; }
        string No_Magasin { get; set; }
        string XmlFilter { get; }
        string Username { get; }
        IOLicence.IOLicence Licence { get; }
        bool Drafting { get; set; }
        DateTime ValidityDate { get; }

        object GetValue(string Params_Key);
        Color GetColor(string Params_Key);
        string GetString(string Params_Key);
        Font GetFont(string Params_Key);
        int GetInt32(string Params_Key);
        Int64 GetInt64(string Params_Key);
        decimal GetDecimal(string Params_Key);
        bool GetBool(string Params_Key);
        DateTime GetDateTime(string Params_Key);
        void SetValue(string Params_Key, object Params_Value);
        /// <summary>
        /// IContexteMetier declares no members; it only marks the context passed along.
        /// </summary>
        void Sauvegarde(IContexteMetier IContexteMetier);
    }
}
