using System.Collections.Generic;
using System.Linq;

namespace AvTextBox
{
    /// <summary>
    /// Restriction d'un AvMagasin aux magasins d'un bon, donnés par leur numéro.
    /// </summary>
    public static class AvMagasinNumeros
    {
        /// <summary>
        /// Ne propose que les magasins NoMagasins ; Evenement : DataChanged est levé quand le choix
        /// change (sinon il ne l'est pas).
        /// </summary>
        public static void SetActivity(this AvMagasin Controle, IEnumerable<long> NoMagasins, bool Evenement)
        {
            string avant = Controle.Choix;
            Controle.SetActivity((NoMagasins ?? new long[0]).Select(n => n.ToString()));
            if (Evenement && Controle.Choix != avant) Controle.SetNoMagasin(Controle.Choix, true);
        }

        /// <summary>Comme SetActivity, les magasins donnés par leur clé.</summary>
        public static void SetActivity(this AvMagasin Controle, IEnumerable<string> NoMagasins, bool Evenement)
        {
            Controle.SetActivity((NoMagasins ?? new string[0]).Select(s => System.Convert.ToInt64(s)), Evenement);
        }

        /// <summary>Choisit le magasin du poste (celui du service courant), sans lever DataChanged.</summary>
        public static void SetHome(this AvMagasin Controle)
        {
            LienSGBDM.ReplicateurLocal r = LienSGBDM.SGBDM.Replicateur;
            if (r != null && r.CurrentService != null && r.CurrentService.NoMagasin != "")
                Controle.SetNoMagasin(r.CurrentService.NoMagasin, false);
        }
    }
}
