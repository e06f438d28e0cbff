using RepCommon;

namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Formats des cases des grilles de saisie : entier, décimal ; doubleAligne (alignement sur la
    /// virgule) n'ajoute rien au format.
    /// </summary>
    static class Alignement
    {
        public const ColumnCasing Integer = ColumnCasing.Entier;
        public const ColumnCasing Float = ColumnCasing.Decimal;
        public const ColumnCasing doubleAligne = ColumnCasing.Alpha;
    }
}
