using InfosReaders;

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        private static InfosMagasins _Magasins;

        /// <summary>
        /// Les magasins de la base (lus à la première demande ; null les fait relire).
        /// </summary>
        public static InfosMagasins Magasins
        {
            get
            {
                lock (_Lock)
                {
                    if (_Magasins == null)
                        _Magasins = InfosMagasin.CreateFromBase(null, ListeConnexions, null);
                    return _Magasins;
                }
            }
            set
            {
                lock (_Lock)
                    _Magasins = value;
            }
        }
    }
}
