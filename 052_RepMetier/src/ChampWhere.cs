using System;

namespace RepMetier
{
    /// <summary>
    /// Condition de lecture d'une table d'un objet métier, repérée par son alias : le filtre
    /// (SQL écrit avec l'alias), le tri, et un complément ajouté en fin de requête (LIMIT ...).
    /// </summary>
    public class ChampWhere
    {
        public readonly string Alias;
        public readonly string Where;
        public readonly string OrderBy;
        public readonly string Complement;

        public ChampWhere(string Alias, string Where)
            : this(Alias, Where, "", "")
        {
        }

        public ChampWhere(string Alias, string Where, string OrderBy, string Complement)
        {
            this.Alias = (Alias ?? "").ToLowerInvariant();
            this.Where = Where ?? "";
            this.OrderBy = OrderBy ?? "";
            this.Complement = Complement ?? "";
        }
    }

    /// <summary>
    /// Base des vues de données rendues par les objets métier.
    /// </summary>
    public abstract class MetierData
    {
        /// <summary>
        /// Valeur d'un champ de la vue (champ public du même nom, sans tenir compte de la casse).
        /// </summary>
        public virtual object GetChamp(string Champ)
        {
            System.Reflection.FieldInfo f = GetType().GetField(Champ,
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
            if (f == null)
                throw new ArgumentException(Champ, "Champ");
            return f.GetValue(this);
        }
    }

    /// <summary>
    /// Liste des codes d'erreur que rend une vérification (ListCheckData), pour la documentation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class ErreurAttribut : Attribute
    {
        public readonly string Erreurs;

        public ErreurAttribut(string Erreurs)
        {
            this.Erreurs = Erreurs;
        }
    }
}
