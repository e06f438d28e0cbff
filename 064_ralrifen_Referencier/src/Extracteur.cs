using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ralrifen_Referencier.Utilitaire
{
    /// <summary>Décompression des fichiers reçus.</summary>
    public static class Extracteur
    {
        /// <summary>
        /// Décompresse dans le dossier les archives zip de la liste (fichiers du dossier), sans leurs
        /// sous-dossiers, et les supprime.
        /// </summary>
        public static void DecompressionLocal(string Dossier, Dictionary<string, string> Fichiers, string MotDePasse)
        {
            foreach (string f in new List<string>(Fichiers.Keys))
            {
                if (!f.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) continue;
                string chemin = Path.Combine(Dossier, f);
                using (ZipFile zip = new ZipFile(chemin))
                {
                    if (!string.IsNullOrEmpty(MotDePasse)) zip.Password = MotDePasse;
                    foreach (ZipEntry e in zip)
                    {
                        if (!e.IsFile) continue;
                        using (Stream s = zip.GetInputStream(e))
                        using (FileStream d = File.Create(Path.Combine(Dossier, Path.GetFileName(e.Name))))
                            s.CopyTo(d);
                    }
                }
                File.Delete(chemin);
            }
        }
    }

    /// <summary>Opérations sur les dossiers.</summary>
    public static class IOPlus
    {
        /// <summary>Vide le dossier : ses fichiers et ses sous-dossiers.</summary>
        public static void DeleteDossier(string Dossier)
        {
            DirectoryInfo d = new DirectoryInfo(Dossier);
            foreach (FileInfo f in d.GetFiles()) f.Delete();
            foreach (DirectoryInfo s in d.GetDirectories()) s.Delete(true);
        }
    }
}
