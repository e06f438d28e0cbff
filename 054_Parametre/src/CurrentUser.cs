using System;
using System.Collections.Generic;
using System.IO;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>L'utilisateur du programme : son profil, ses paramètres et ses réglages de confort.</summary>
    public static class CurrentUser
    {
        private static Profil _Profil = new Profil();
        private static UtilisateurParam _ConfortParams = null;

        /// <summary>Le profil de l'utilisateur (lu au démarrage du programme).</summary>
        public static Profil Profil
        {
            get { return _Profil; }
            set
            {
                _Profil = value ?? new Profil();
                _ConfortParams = null;
            }
        }

        /// <summary>Les paramètres de l'utilisateur pour son magasin et son profil (donnés au démarrage du programme).</summary>
        public static IParamsValues Params { get; set; }

        /// <summary>Les réglages de confort de l'utilisateur, gardés sur le poste.</summary>
        public static UtilisateurParam ConfortParams
        {
            get
            {
                if (_ConfortParams == null)
                    _ConfortParams = new UtilisateurParam(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Local", "confort", UtilisateurParam.NomDeFichier(_Profil.Utilisateur)));
                return _ConfortParams;
            }
        }
    }

    /// <summary>
    /// Les réglages de confort d'un utilisateur (options cochées, choix d'affichage ...) rangés par fonction
    /// (fenêtre) : un fichier XML par fonction dans le dossier de l'utilisateur.
    /// </summary>
    public class UtilisateurParam
    {
        private readonly string _Dossier;
        private readonly Dictionary<string, UserConfort> _Fonctions = new Dictionary<string, UserConfort>();

        public UtilisateurParam(string Dossier)
        {
            _Dossier = Dossier;
        }

        /// <summary>Le réglage Cle de la fonction, ou Defaut s'il n'a pas été gardé.</summary>
        public T GetParam<T>(string Fonction, string Cle, T Defaut)
        {
            object v = _Confort(Fonction).LoadParam(Cle, Defaut);
            return v is T ? (T)v : Defaut;
        }

        /// <summary>Garde le réglage Cle de la fonction.</summary>
        public void SetParam(string Fonction, string Cle, object Valeur)
        {
            _Confort(Fonction).SauvParam(Cle, Valeur);
        }

        private UserConfort _Confort(string Fonction)
        {
            lock (_Fonctions)
            {
                UserConfort c;
                if (!_Fonctions.TryGetValue(Fonction, out c))
                {
                    c = new UserConfort(Fonction, Path.Combine(_Dossier, NomDeFichier(Fonction) + ".xml"));
                    _Fonctions[Fonction] = c;
                }
                return c;
            }
        }

        /// <summary>Un nom sans caractère interdit dans un nom de fichier.</summary>
        internal static string NomDeFichier(string Nom)
        {
            string s = string.IsNullOrEmpty(Nom) ? "_" : Nom;
            foreach (char c in Path.GetInvalidFileNameChars())
                s = s.Replace(c, '_');
            return s;
        }
    }
}
