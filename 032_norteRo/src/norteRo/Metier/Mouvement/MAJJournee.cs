using System.Data;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using TemplateObjet;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Remise à jour des journées de ventes choisies par ParameCaisse (magasins, caisses, dates), comme le
    /// traitement MAJVTE : les détails pas encore reportés le sont, puis chaque journée compte ses détails.
    /// </summary>
    public class MAJJournee
    {
        private readonly ProgressTraitment _Traitment;
        private readonly RepEnvironment _Environment;
        private readonly ParameCaisse _Parame;

        /// <param name="SqlConnection">Connexion de l'appelant (la remise à jour lit et écrit par le contexte du service)</param>
        public MAJJournee(ProgressTraitment Traitment, RepEnvironment Environment, IDbConnection SqlConnection, ParameCaisse Parame)
        {
            _Traitment = Traitment;
            _Environment = Environment;
            _Parame = Parame;
        }

        /// <summary>
        /// Remet les journées à jour. Ce ne sont que des mises à jour : aucun numéro nouveau n'est rendu.
        /// </summary>
        public NoReturns MettreAJour()
        {
            NetworkLayer.Comm.VNWDaemon daemon = _Environment != null ? _Environment.Daemon : null;
            RepGestionSQL.ISqlConnectionsPool pool = daemon != null ? (RepGestionSQL.ISqlConnectionsPool)daemon.SqlPool : RepGestionSQL.SqlConnectionsPool.Default;
            using (ContexteReplicateur ctx = new ContexteReplicateur(_Traitment, pool) { Daemon = daemon })
                new MAJVentes(ctx, _Parame).MettreAJour();
            return new NoReturns();
        }
    }
}
