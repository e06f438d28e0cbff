using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Article
    /// </summary>
    public class LArticle : AArticle
    {
        /// <summary>
        /// Marked NonWrited, so the size list is read with the article but never written back.
        /// </summary>
        [NonWrited]
        internal TLibTaille _LibTaille = new TLibTaille();

        /// <summary>
        /// Espace mémoire de liste des tailles
        /// </summary>
        public TLibTaille LibTaille { get { return _LibTaille; } }

        /// <summary>
        /// Adds only the size list to the generated article fields.
        /// </summary>
        public LArticle() : base() { }
    }
}
