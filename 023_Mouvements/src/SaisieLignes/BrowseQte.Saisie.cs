namespace Mouvements.SaisieLignes
{
    partial class BrowseQte
    {
        /// <summary>Genre d'une ligne de la grille (Tag de la ligne) : seule la ligne de saisie se change.</summary>
        public enum CTag
        {
            Commandes = 0,
            CommandesClients = 1,
            Ventes = 2,
            Stocks = 3,
            Active = 4
        }

        /// <summary>Abandonne la saisie en cours : la case se relit depuis la ligne refaite.</summary>
        public void ForceRelectureSaisie()
        {
            AnnuleSaisie();
        }
    }
}
