using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using IOLicence;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Filtre des pages de journal : les balises "[(GENRE valeur)]" que posent les messages deviennent
    /// des libellés lus dans la base (MAG : le magasin de ce code, PROFIL : l'utilisateur du profil) ou
    /// leur valeur ; les liens de la page s'ouvrent hors de la page.
    /// </summary>
    public class FilterBalise
    {
        private static readonly Regex _Balise = new Regex(@"\[\((\w+) ([^)\]]*)\)\]");
        private readonly Dictionary<string, string> _Magasins = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _Profils = new Dictionary<string, string>();
        private readonly string _Dossier;

        /// <summary>
        /// Lit les libellés avec la connexion du lecteur en cours ; Dossier est celui du programme, où
        /// se trouvent les fichiers que nomment les liens relatifs.
        /// </summary>
        public FilterBalise(SQLDirectReader Reader, IParamsValues UserParams, Rights Rights, string Dossier)
        {
            _Dossier = Dossier ?? "";
            _Lire(Reader, "SELECT code_magasin, nom FROM magasin", _Magasins);
            _Lire(Reader, "SELECT no_profil, utilisateur FROM profil", _Profils);
        }

        private static void _Lire(SQLDirectReader Reader, string SQL, Dictionary<string, string> Libelles)
        {
            SQLDirectReader dr = new SQLDirectReader(Reader.SQLConnection, SQL);
            dr.DatasTraitment += delegate(SQLDirectReader r, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                {
                    if (Result.DataReader.IsDBNull(0)) continue;
                    Libelles[Convert.ToString(Result.DataReader.GetValue(0))] = Result.DataReader.IsDBNull(1) ? "" : Convert.ToString(Result.DataReader.GetValue(1));
                }
            };
            dr.Execute(Reader);
        }

        /// <summary>
        /// La page avec ses balises remplacées.
        /// </summary>
        public string Changement(string Html)
        {
            if (string.IsNullOrEmpty(Html)) return Html ?? "";
            return _Balise.Replace(Html, delegate(Match m)
            {
                string genre = m.Groups[1].Value.ToUpperInvariant(), valeur = m.Groups[2].Value.Trim();
                string libelle;
                if (genre == "MAG")
                    return _Magasins.TryGetValue(valeur, out libelle) && libelle != "" ? valeur + " " + WebUtility.HtmlEncode(libelle) : valeur;
                if (genre == "PROFIL")
                    return _Profils.TryGetValue(valeur, out libelle) && libelle != "" ? WebUtility.HtmlEncode(libelle) : valeur;
                return valeur;
            });
        }

        /// <summary>
        /// Ouvre hors de la page le lien choisi (site, courrier, fichier ; un fichier relatif est cherché
        /// dans le dossier du programme).
        /// </summary>
        public void GestionHyperLiens(Uri Lien)
        {
            if (Lien == null) return;
            string cible;
            if (Lien.IsAbsoluteUri && (Lien.Scheme == Uri.UriSchemeHttp || Lien.Scheme == Uri.UriSchemeHttps || Lien.Scheme == Uri.UriSchemeMailto))
                cible = Lien.AbsoluteUri;
            else if (Lien.IsAbsoluteUri && Lien.IsFile)
                cible = Lien.LocalPath;
            else if (!Lien.IsAbsoluteUri)
                cible = Path.Combine(_Dossier, Uri.UnescapeDataString(Lien.OriginalString));
            else
                return;
            try
            {
                Process.Start(cible);
            }
            catch (Exception e)
            {
                logger.ULog.AppLog.Error(e);
            }
        }
    }
}
