using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture d'un code-barres d'article (recherche QueVeuxTuTA de la caisse) : le code lu donne
    /// le modèle-coloris et la taille (critcode), et l'article du magasin de la recherche son stock ;
    /// chaque article trouvé est rendu en RetourArticle.
    /// </summary>
    public class PluginCodeArticle : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return Q.RechercheClient ? null : "SELECT cc.no_critmod, cc.no_libtaille, c.code, COALESCE(a.stock, 0), COALESCE(a.quarantaine, 0) FROM code AS c "
                + "JOIN critcode AS cc ON (cc.no_code = c.no_code) "
                + "LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = @mag) "
                + "WHERE upper(c.code) = upper(@code)";
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourArticle
            {
                No_CritMod = Dr.IsDBNull(0) ? (long?)null : Convert.ToInt64(Dr.GetValue(0)),
                No_LibTaille = Dr.IsDBNull(1) ? (long?)null : Convert.ToInt64(Dr.GetValue(1)),
                Code = Convert.ToString(Dr.GetValue(2)).Trim(),
                Stock = Convert.ToInt32(Dr.GetValue(3)),
                Quarantaine = (RepCommon.TypeQuarantaine)Convert.ToInt32(Dr.GetValue(4))
            };
        }
    }
}
