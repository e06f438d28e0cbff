/*
 * Orders sale detail lines for a printed ticket. Lines are first ordered by their GroupeEdit
 * value, and only lines in the same group are then ordered by brand label or by sub-family label,
 * as chosen by Sort. Brand labels come from the dictionary passed to the constructor, looked up by
 * each model's No_Marque. Sort can be changed after construction and is read on every comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.StuctureTable;

namespace ImpressionDirect.Ticket
{
    /// <summary>
    /// Comparer pour trier les articles
    /// </summary>
    public class TDetVteComparer : IComparer<TDetVte>
    {
        private TypeRegroupementTicket _sort;
        /// <summary>
        /// Comment trie-t-on les articles ?
        /// </summary>
        public TypeRegroupementTicket Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        /// <summary>
        /// Maps No_Marque to brand label. The Marque case indexes it directly, so the brand of
        /// every readable model must be a key or the lookup throws.
        /// </summary>
        private Dictionary<string, string> _marques;
        /// <summary>
        /// Constructeur du comparer
        /// </summary>
        /// <param name="sort">Type de tri sur les articles</param>
        /// <param name="marques">Liste des marques, clés : No_Systeme, valeurs :libellés</param>
        public TDetVteComparer(TypeRegroupementTicket sort, Dictionary<string, string> marques)
        {
            _sort = sort;
            _marques = marques;
        }

        #region IComparer<TDetVte> Members

        /// <summary>
        /// Comparaison des deux articles
        /// </summary>
        public int Compare(TDetVte det1, TDetVte det2)
        {
            if (det1.GroupeEdit == det2.GroupeEdit)
            {
                switch (_sort)
                {
                    case TypeRegroupementTicket.Marque:
                        if (det1.Critmod.ReadOk() && det1.Critmod.Modele.ReadOk() && det2.Critmod.ReadOk() && det2.Critmod.Modele.ReadOk())
                            return _marques[((AModele)det1.Critmod.Modele).No_Marque].CompareTo(_marques[((AModele)det2.Critmod.Modele).No_Marque]);

                        // When only det1 has a readable model, it sorts after det2, so lines
                        // without brand information come first.
                        if (det1.Critmod.ReadOk() && det1.Critmod.Modele.ReadOk())
                            return 1;
                        if (det2.Critmod.ReadOk() && det2.Critmod.Modele.ReadOk())
                            return -1;
                        return 0;
                    case TypeRegroupementTicket.RFS:
                        if (det1.Sous_Famille.ReadOk() && det2.Sous_Famille.ReadOk())
                            return ((ASous_Familles)det1.Sous_Famille).Libelle.CompareTo(((ASous_Familles)det2.Sous_Famille).Libelle);

                        // Lines with no readable sub-family come first, in the same way as in the
                        // brand case.
                        if (det1.Sous_Famille.ReadOk())
                            return 1;
                        if (det2.Sous_Famille.ReadOk())
                            return -1;
                        return 0;
                    // Aucun leaves lines of one group equal, so their order within the group
                    // depends on the sort algorithm used.
                    case TypeRegroupementTicket.Aucun:
                        return 0;
                    default:
                        // Any other Sort value throws, but only when the two lines share a group.
                        throw new NotImplementedException("Type de tri inconnu");
                }
            }

            // For lines in different groups, the group values alone decide the order, whatever
            // Sort is.
            return det1.GroupeEdit.CompareTo(det2.GroupeEdit);
        }

        #endregion
    }

}
