using System;
using System.Data;
using IOLicence;

namespace Parametre
{
    /// <summary>
    /// Le profil d'un utilisateur (table profil) : son numéro et ses droits. La connexion n'est pas reconstruite :
    /// l'utilisateur est celui que nomment les réglages.
    /// </summary>
    public class Profil
    {
        public string Utilisateur = "";
        /// <summary>Numéro du profil ("" : pas de profil).</summary>
        public string No_Profil = "";
        /// <summary>Numéro du magasin du profil ("" : aucun).</summary>
        public string No_Magasin = "";
        public Rights Rights = new Rights();

        /// <summary>Lit le profil (hors quarantaine) de l'utilisateur de ce nom ; sans profil, il n'a aucun droit.</summary>
        public static Profil Charger(IDbConnection Connexion, string Utilisateur)
        {
            Profil u = new Profil();
            u.Utilisateur = Utilisateur;
            using (IDbCommand cmd = Connexion.CreateCommand())
            {
                cmd.CommandText = "SELECT no_profil, rights, no_magasin FROM profil WHERE quarantaine = 0 AND lower(utilisateur) = lower(@nom) ORDER BY no_profil LIMIT 1";
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "nom";
                p.Value = Utilisateur;
                cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        u.No_Profil = Convert.ToString(r.GetValue(0));
                        u.Rights = Rights.FromString(r.IsDBNull(1) ? "" : r.GetString(1), false);
                        u.No_Magasin = r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2));
                    }
                }
            }
            return u;
        }
    }
}
