using System;
using System.Globalization;
using System.Text;
using RepCommon.Formats;
using TemplateObjet.ParamsControl;

namespace RepCommon
{
    /// <summary>
    /// Donnée qu'une procédure de formatage reçoit avec les valeurs (la colonne qui affiche).
    /// </summary>
    public interface IDonneeTransform
    {
    }

    /// <summary>
    /// Procédures qui mettent en texte les valeurs d'une ligne (magasin, code, membre, prix...)
    /// selon les paramètres de l'utilisateur.
    /// </summary>
    public static class ProcedureFormatage
    {
        /// <summary>
        /// Met en texte les valeurs d'une ligne.
        /// </summary>
        public delegate string PTransform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader);

        private static CultureInfo Culture(IParamsValues UserParams)
        {
            CultureInfo c = UserParams == null ? null : UserParams.ProfilCulture;
            return c ?? CultureInfo.CurrentCulture;
        }

        private static string Texte(object[] Reader, int i)
        {
            if (Reader == null || i >= Reader.Length || Reader[i] == null || Reader[i] is DBNull) return "";
            return Convert.ToString(Reader[i], CultureInfo.InvariantCulture).Trim();
        }

        private static string Joindre(string Separateur, params string[] Parties)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string p in Parties)
            {
                if (string.IsNullOrEmpty(p)) continue;
                if (sb.Length > 0) sb.Append(Separateur);
                sb.Append(p);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Numéro de bon ou code (première valeur).
        /// </summary>
        public static string PCode(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            return Texte(Reader, 0);
        }

        public static string PCode(IParamsValues UserParams, string Code)
        {
            return PCode(UserParams, null, Code);
        }

        public static string PCode(IParamsValues UserParams, long Code)
        {
            return PCode(UserParams, null, Code);
        }

        /// <summary>
        /// Magasin: code, nom, ville, société -> "code - nom".
        /// </summary>
        public static string PMagasin(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            return Joindre(" - ", Texte(Reader, 0), Texte(Reader, 1));
        }

        /// <summary>
        /// Comme PMagasin, à partir des textes code, nom, ville, société.
        /// </summary>
        public static string NomMagasin(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            return PMagasin(UserParams, IDonneeTransform, Reader);
        }

        /// <summary>
        /// Colonnes SQL lues pour PMagasin (code, nom, ville, société) sur l'alias du magasin.
        /// </summary>
        public static string ChampSqlMagasin(string[] Alias)
        {
            return string.Format("{0}.code_magasin, {0}.nom, {0}.ville, {0}.t_nomsociete", Alias[0]);
        }

        /// <summary>
        /// Membre: nom et prénom dans l'ordre choisi par le paramètre TypeMembre.
        /// </summary>
        public static string PMembre(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            string Nom = Texte(Reader, 0), Prenom = Texte(Reader, 1);
            TypeMembre Ordre = UserParams != null && UserParams.Comportement != null
                ? (TypeMembre)UserParams.Comportement.TypeMembre : TypeMembre.NomPremom;
            return Ordre == TypeMembre.PrenomNom ? Joindre(" ", Prenom, Nom) : Joindre(" ", Nom, Prenom);
        }

        /// <summary>
        /// Vendeur: code, nom, prénom -> "code - nom prénom".
        /// </summary>
        public static string NomVendeur(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            object[] Nom = Reader == null || Reader.Length < 2 ? new object[0] : new object[] { Reader[1], Reader.Length > 2 ? Reader[2] : null };
            return Joindre(" - ", Texte(Reader, 0), PMembre(UserParams, IDonneeTransform, Nom));
        }

        /// <summary>
        /// Sous-famille: code RFS et libellé.
        /// </summary>
        public static string PSousFamille(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            return Joindre(" - ", Texte(Reader, 0), Texte(Reader, 1));
        }

        /// <summary>
        /// Taille (libellé).
        /// </summary>
        public static string PTaille(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            return Texte(Reader, 0);
        }

        /// <summary>
        /// Prix: montant (arrondi au nombre de décimales du profil) et symbole monétaire.
        /// </summary>
        public static string PPrix(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
            int Decimales = UserParams != null && UserParams.Comportement != null ? UserParams.Comportement.TailleDecimal : 2;
            decimal Montant = Convert.ToDecimal(Reader[0], CultureInfo.InvariantCulture);
            return Joindre(" ", Montant.ToString("N" + Decimales, Culture(UserParams)), Texte(Reader, 1));
        }

        /// <summary>
        /// Comme PPrix, mais vide pour un montant nul.
        /// </summary>
        public static string PPrixVide(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull
                || Convert.ToDecimal(Reader[0], CultureInfo.InvariantCulture) == 0) return "";
            return PPrix(UserParams, IDonneeTransform, Reader);
        }

        /// <summary>
        /// Quantité saisie: sans zéros inutiles après la virgule (3 décimales au plus).
        /// </summary>
        public static string PSaisieMetrique(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
            decimal Qte = Convert.ToDecimal(Reader[0], CultureInfo.InvariantCulture);
            return Qte.ToString("#,##0.###", Culture(UserParams));
        }
    }
}
