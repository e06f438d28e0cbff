/*
 * Read-only view over an IParamsValues. Most properties forward to the current
 * PreParamsComportement, and Theme forwards to the theme. Three properties read keyed values
 * through GetValue and fall back to a default when the stored value is missing or of another type.
 * TypePropriete lists the kinds of free properties.
 */
using TemplateObjet.ParamsControl.TypeParametre;

namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Le comportement en vigueur pour l'utilisateur : les réglages de comportement et de thème de
    /// ses paramètres, et les options de saisie rangées sous leur propre clé.
    /// </summary>
    public class LocalComportement
    {
        /// <summary>Type d'une propriété libre (critère ou modèle).</summary>
        public enum TypePropriete
        {
            Texte,
            TexteObligatoire,
            Numerique,
            Reel,
            Booleen,
            Date,
            Table,
            Combo,
            internelle
        }

        /// <summary>
        /// Not checked for null; a null Params throws at the first property read.
        /// </summary>
        private readonly IParamsValues _Params;

        public LocalComportement(IParamsValues Params)
        {
            _Params = Params;
        }

        /// <summary>
        /// Fetches Comportement from _Params on every read, with no caching, so later changes to
        /// the values show through.
        /// </summary>
        private PreParamsComportement C
        {
            get { return _Params.Comportement; }
        }

        /// <summary>
        /// Returns the stored value only when it is a T. A missing value, a null or another type
        /// gives a fresh new T() on each call, so changes made to that default are not stored
        /// anywhere.
        /// </summary>
        private T Valeur<T>(string key) where T : new()
        {
            object v = _Params.GetValue(key);
            return v is T ? (T)v : new T();
        }

        /// <summary>
        /// Theme comes straight from _Params, not from the comportement settings.
        /// </summary>
        public PreParamsTheme Theme { get { return _Params.Theme; } }
        public bool MonnaiesSynchrone { get { return C.MonnaiesSynchrone; } }
        public int NombreMaxTaille { get { return C.NombreMaxTaille; } }
        public int TailleDecimal { get { return C.TailleDecimal; } }
        public int TailleDefaut { get { return C.TailleDefaut; } }
        public string CollectionDefaut { get { return C.CollectionDefaut; } }
        public string MonnaieDefaut { get { return C.MonnaieDefaut; } }
        public bool ADispo { get { return C.ADispo; } }
        public bool ParametreTraAvancee { get { return C.ParametreTraAvancee; } }
        public bool OptionsSaisieNegatif { get { return C.OptionsSaisieNegatif; } }
        public bool ModificationEmetteur { get { return C.ModificationEmetteur; } }
        public Arrondi Arrondi { get { return C.Arrondi; } }
        public int DiaporamaInsertPhotoMaxSize { get { return C.DiaporamaInsertPhotoMaxSize; } }
        public int USous_Famille { get { return C.USous_Famille; } }
        public int UNiveau1 { get { return C.UNiveau1; } }
        public int UNiveau2 { get { return C.UNiveau2; } }
        public int UNiveau3 { get { return C.UNiveau3; } }
        public int UNiveau4 { get { return C.UNiveau4; } }
        public int ULibModeles { get { return C.ULibModeles; } }
        public int ULibCritere { get { return C.ULibCritere; } }
        public int UCategorie1 { get { return C.UCategorie1; } }
        public int UCategorie2 { get { return C.UCategorie2; } }
        public int UCategorie3 { get { return C.UCategorie3; } }
        public int UCategorie4 { get { return C.UCategorie4; } }

        /// <summary>Coefficient appliqué automatiquement à toutes les lignes (clé optionscoefall).</summary>
        public bool OptionsCoefAll
        {
            // True only when the stored value is a boxed bool true. A missing value, or another
            // type such as the string "true", gives false.
            get { object v = _Params.GetValue("optionscoefall"); return v is bool && (bool)v; }
        }

        /// <summary>Contrôles des codes barres (clé paramcodebarres).</summary>
        public ParamCodeBarres ParamCodeBarres { get { return Valeur<ParamCodeBarres>("paramcodebarres"); } }

        /// <summary>Options de vente de la caisse (clé optionvente).</summary>
        public OptionsVente OptionVente { get { return Valeur<OptionsVente>("optionvente"); } }
    }
}
