using RepCommon;
using RepMetier;

namespace norroZo.IMail
{
    /// <summary>
    /// Documents déposés par un client internet : ses pièces jointes arrivent par blocs
    /// (piece_jointe_data) et nb_block compte les blocs reçus.
    /// </summary>
    internal static class DocumentInternetClient
    {
        internal static class DocumentInternetHelperAttachment
        {
            /// <summary>
            /// Comportement des colonnes que tient le dépôt par blocs : nb_block est lu, jamais écrit
            /// par la pièce jointe.
            /// </summary>
            public static void ComportementHandler(TComportement Comportement)
            {
                Comportement.Force(TypeRW.Read, "nb_block");
            }
        }
    }
}
