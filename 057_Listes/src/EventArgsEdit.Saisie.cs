namespace Listes
{
    public partial class EventArgsEdit
    {
        /// <summary>Numéro du message qui dit pourquoi la valeur est refusée (0 : aucun).</summary>
        public int NoError;
    }
}
