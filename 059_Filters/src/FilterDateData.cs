namespace Filters
{
    /// <summary>Mode d'un filtre de dates.</summary>
    public enum FilterDateData
    {
        /// <summary>Aucune condition de date.</summary>
        None = 0,
        /// <summary>Du premier au dernier jour (compris).</summary>
        Interval = 1
    }
}
