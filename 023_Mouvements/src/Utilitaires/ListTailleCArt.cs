using System;
using System.Collections.Generic;
using GestionBase;
using GestionBase.ClassWrite;

namespace Mouvements.Utilitaires
{
    /// <summary>
    /// Liste des articles en fonction de la taille
    /// </summary>
    class ListTailleCArt
    {
        /// <summary>
        /// Dictionnaire des tailles et articles 
        /// </summary>
        public readonly Dictionary<String, CArticle> TailleArt = new Dictionary<String, CArticle>();

        public readonly Dictionary<String, CArticle> Articles = new Dictionary<String, CArticle>();

        /// <summary>
        /// Critère de lecture du mvt
        /// </summary>
        public GestionBase.ClassWrite.SCritMod Critmod;
        /// <summary>
        /// Magasin du mouvement
        /// </summary>
        public CMagasin Magasin;
        /// <summary>
        /// Ligne de commande liée au mvt
        /// </summary>
        public TLigCde LigCde;
        /// <summary>
        /// Ligne du mouvement
        /// </summary>
        public TLigMvt LigMvt;

        /// <summary>
        /// quantité en colie (si VTe)
        /// </summary>
        public int QteColis = 0;


        public void Add(String no_libTaille, CArticle article)
        {
            // Both dictionaries are changed under one lock on the instance, so a concurrent Add
            // cannot interleave between the two inserts.
            lock (this)
            {
                // A null article is dropped silently and adds no size key.
                if (article != null)
                {
                    // Adding the size key first means a duplicate size throws before anything is
                    // stored. A duplicate article number throws only after the size entry is
                    // already in place.
                    TailleArt.Add(no_libTaille, article);
                    // Articles with a null or empty number are kept only in TailleArt, so Articles
                    // can hold fewer entries than TailleArt.
                    if (article.No_Article != "" && article.No_Article != null)
                    {
                        Articles.Add(article.No_Article, article);
                    }
                }
            }
        }

        public bool ContainsArt(CArticle article)
        {
          // This scans every value and compares with CArticle's own equality.
          return  TailleArt.ContainsValue(article);
        }

        public bool ContainsKey(String no_libTaille)
        {
            return TailleArt.ContainsKey(no_libTaille);
        }


    }
}
