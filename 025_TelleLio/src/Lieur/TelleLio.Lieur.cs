namespace TelleLio.Lieur
{
    /// <summary>
    /// Interface de liation entre Form
    /// </summary>
    public interface IFormLier
    {
        void SelectModele(string No_CritMod);
        /// <summary>
        /// Lets a caller check whether the linked window was closed before calling SelectModele on
        /// it.
        /// </summary>
        bool IsDisposed { get; }
    }
}
