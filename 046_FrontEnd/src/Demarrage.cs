using System.Data;
using norroZo.Parametre;
using Parametre;
using PlugIns;
using quaveZa;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace FrontEnd
{
    /// <summary>
    /// L'utilisateur du front end au démarrage : son profil et ses droits, puis ses paramètres.
    /// </summary>
    public static class Demarrage
    {
        /// <summary>
        /// Lit le profil de l'utilisateur nommé (CurrentUser.Profil), puis ses paramètres communs, du
        /// poste, de son magasin et de son profil avec ceux que déclarent les plug-ins chargés
        /// (CurrentUser.Params) ; les options de vente de la caisse en découlent et les plug-ins les
        /// reçoivent.
        /// </summary>
        public static Profil ChargerUtilisateur(ISqlConnectionsPool Pool, string UserName, PluginManager Manager)
        {
            Profil profil;
            IDbConnection c = Pool.GetConnection();
            try
            {
                profil = Profil.Charger(c, UserName);
            }
            finally
            {
                Pool.ReleaseConnection(c);
            }
            CurrentUser.Profil = profil;
            ParamsSet set = ParametresUtilisateur.Jeu(Manager, new Param(ParamVente.Cle, new ParamVente(), ParamLocation.Magasin));
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), Pool))
                CurrentUser.Params = ParametresUtilisateur.Charger(ctx, Manager.Licence, set, profil.No_Magasin, profil.No_Profil);
            ParamVente.Charger(CurrentUser.Params);
            Manager.ApplyOptions(CurrentUser.Params);
            return profil;
        }
    }
}
