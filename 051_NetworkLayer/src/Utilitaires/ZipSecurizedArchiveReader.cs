using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Lecture d'une archive ZIP (chiffrée quand Password est donné) lue dans un flux.
    /// </summary>
    public class ZipSecurizedArchiveReader : IDisposable
    {
        private readonly Stream _Source;
        private ZipFile _Zip;

        /// <summary>
        /// Mot de passe de l'archive (null : sans chiffrement).
        /// </summary>
        public string Password = null;
        /// <summary>
        /// Extrait tous les fichiers à plat dans le dossier cible, sans leurs dossiers.
        /// </summary>
        public bool SansDossier = false;

        public ZipSecurizedArchiveReader(Stream Source)
        {
            _Source = Source;
        }

        /// <summary>
        /// Extrait les fichiers de l'archive dans le dossier donné (créé au besoin).
        /// </summary>
        public void ExpandTo(string Dossier)
        {
            if (_Zip == null)
            {
                _Zip = new ZipFile(_Source, true);
            }
            _Zip.Password = Password;
            string racine = Path.GetFullPath(Dossier);
            Directory.CreateDirectory(racine);
            foreach (ZipEntry e in _Zip)
            {
                if (!e.IsFile) continue;
                string nom = e.Name.Replace('\\', '/');
                string cible = SansDossier ? Path.Combine(racine, Path.GetFileName(nom)) : Path.GetFullPath(Path.Combine(racine, nom));
                if (!cible.StartsWith(racine + Path.DirectorySeparatorChar)) throw new IOException("ZIP : nom de fichier hors du dossier " + e.Name);
                Directory.CreateDirectory(Path.GetDirectoryName(cible));
                using (Stream src = _Zip.GetInputStream(e))
                using (FileStream dst = File.Create(cible))
                    src.CopyTo(dst);
                File.SetLastWriteTime(cible, e.DateTime);
            }
        }

        public void Close()
        {
            if (_Zip != null) _Zip.Close();
            _Zip = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
