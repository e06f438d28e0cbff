using RepGestionSQL;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Liste des détails de Vente
    /// </summary>
    public class TDetVtes : TClassWrites<TDetVte>
    {
        /// <summary>
        /// A typed list of sales lines with no behaviour of its own.
        /// </summary>
        public TDetVtes() : base() { }
    }
}
