using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Archive ZIP écrite dans un flux, chiffrée (AES 256) quand Password est donné.
    /// </summary>
    public class ZipSecurizedArchive : IDisposable
    {
        private readonly ZipOutputStream _Zip;

        /// <summary>
        /// Mot de passe des fichiers ajoutés ensuite (null : sans chiffrement).
        /// </summary>
        public string Password
        {
            get { return _Zip.Password; }
            set { _Zip.Password = value; }
        }

        public ZipSecurizedArchive(Stream Destination)
        {
            _Zip = new ZipOutputStream(Destination);
            _Zip.IsStreamOwner = false;
            _Zip.SetLevel(6);
        }

        /// <summary>
        /// Ajoute le fichier sous le nom donné dans l'archive.
        /// </summary>
        public void AddFile(string Filename, string EntryName)
        {
            FileInfo fi = new FileInfo(Filename);
            ZipEntry e = new ZipEntry(ZipEntry.CleanName(EntryName));
            e.DateTime = fi.LastWriteTime;
            e.Size = fi.Length;
            if (!string.IsNullOrEmpty(_Zip.Password)) e.AESKeySize = 256;
            _Zip.PutNextEntry(e);
            using (FileStream src = fi.OpenRead()) src.CopyTo(_Zip);
            _Zip.CloseEntry();
        }

        public void Dispose()
        {
            _Zip.Finish();
            _Zip.Dispose();
        }
    }
}
