using GestionBase.ClassWrite.StuctureTable;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Article créé avec ses prix (achat hors coefficient, achat, vente) quand un bon passe dans
    /// un magasin qui n'a pas encore l'article du modèle dans la taille.
    /// </summary>
    public class RArticle : AArticle
    {
        internal decimal _C_PA = 0;
        internal decimal _C_PA_HC = 0;

        public decimal PA
        {
            get { return _C_PA; }
            set
            {
                if (_C_PA != value)
                {
                    _C_PA = value;
                    _Modifier = true;
                }
            }
        }

        public decimal PA_HC
        {
            get { return _C_PA_HC; }
            set
            {
                if (_C_PA_HC != value)
                {
                    _C_PA_HC = value;
                    _Modifier = true;
                }
            }
        }
    }
}
