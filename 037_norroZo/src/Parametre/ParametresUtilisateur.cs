using System.IO;
using PlugIns;
using TemplateObjet.ParamsControl;

namespace norroZo.Parametre
{
    /// <summary>
    /// Les paramètres de l'utilisateur au démarrage d'un programme : le jeu des paramètres connus et
    /// leurs valeurs lues pour son magasin et son profil.
    /// </summary>
    public static class ParametresUtilisateur
    {
        /// <summary>
        /// Le jeu des paramètres : ceux des réglages, ceux que les plug-ins chargés déclarent
        /// (SetParamsList) et les autres donnés.
        /// </summary>
        public static ParamsSet Jeu(PluginManager Manager, params Param[] Autres)
        {
            ParamsSet set = new ParamsSet();
            foreach (Param p in Autres)
                set.Add(p);
            if (Manager != null)
                foreach (Plugin p in Manager.Loaded)
                    p.SetParamsList(set);
            return set;
        }

        /// <summary>
        /// Lit les paramètres communs, ceux du poste (fichier local), du profil et du magasin qui sont
        /// connus ("" : niveau absent), du plus général au plus particulier.
        /// </summary>
        public static MetierParametre Charger(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsSet Set, string No_Magasin, string No_Profil)
        {
            string dossier = Path.GetDirectoryName(Path.GetFullPath(MetierParametre.PathToLocalParams));
            Directory.CreateDirectory(dossier);
            bool magasin = No_Magasin != null && No_Magasin != "";
            bool profil = No_Profil != null && No_Profil != "";
            if (magasin && profil)
                return MetierParametre.LoadFromAllMagasinProfil(Contexte, Licence, Set, No_Magasin, No_Profil);
            MetierParametre.ParamLocationParam niveaux;
            if (magasin)
                niveaux = new MetierParametre.ParamLocationParam(ParamLocation.Repertoire, ParamLocation.Local, ParamLocation.Magasin);
            else if (profil)
                niveaux = new MetierParametre.ParamLocationParam(ParamLocation.Repertoire, ParamLocation.Local, ParamLocation.Profil);
            else
                niveaux = new MetierParametre.ParamLocationParam(ParamLocation.Repertoire, ParamLocation.Local);
            return MetierParametre.LoadFromMagasinProfil(Contexte, Licence, Set, niveaux, No_Magasin ?? "", No_Profil ?? "");
        }
    }
}
