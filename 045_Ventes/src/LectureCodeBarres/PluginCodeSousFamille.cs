using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'une sous-famille (sous_famille.code_rfs) à la caisse : la sous-famille
    /// trouvée est rendue en RetourSousFamille, vendue au rayon sans article (OVentes.AddSousFamille).
    /// </summary>
    public class PluginCodeSousFamille : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return Q.RechercheClient ? null : "SELECT no_sous_famille FROM sous_famille WHERE upper(code_rfs) = upper(@code)";
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourSousFamille { No_Sous_Famille = Convert.ToInt64(Dr.GetValue(0)) };
        }
    }
}
