using TemplateObjet;

namespace RepGestionBase.Replication
{
    public partial class RepJob
    {
        /// <summary>
        /// Chemin d'un lot vers les autres sites (file non reconstruite : le lot est appliqué à la base locale).
        /// </summary>
        public enum OperationWay
        {
            /// <summary>Vers les sites que désignent les critères du lot (ses magasins).</summary>
            CritereWay
        }
    }

    /// <summary>
    /// L'envoi d'un lot par un chemin, tel que les importations Ralvemex (033) le demandent.
    /// </summary>
    public static class OperationChemin
    {
        extension(Operation Ope)
        {
            /// <summary>
            /// Applique le lot par le contexte (dans sa transaction s'il en a ouvert une) et rend les numéros écrits ;
            /// le chemin ordonnait la diffusion vers les autres sites, qui n'est pas reconstruite.
            /// </summary>
            /// <param name="Traitment">Progression (null : celle du contexte)</param>
            public NoReturns TraitementOperation(ContexteReplicateur ctx, ProgressTraitment Traitment, RepJob.OperationWay Chemin)
            {
                return Ope.TraitementOperation(ctx);
            }
        }
    }
}
