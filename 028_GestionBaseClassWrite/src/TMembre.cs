/*
 * Reads or builds a member record whose cards sit in a separate collection. One factory loads a
 * member by number through the given reader; the other returns a new member already holding one
 * new card.
 */
using System;
using System.Data.SqlClient;
using TemplateObjet;
using RepCommon;
using GestionBase.ClassRead;
using RepGestionSQL;
using GestionBase.ClassWrite.StuctureTable;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Document : Membre
    /// @version 5.1.0
	/// </summary>

    public sealed class TMembre:AMembre
    {
        internal TCartes _Cartes = new TCartes();
        public TMembre()
        {
            Jointure = "RIGHT";
        }
        public TCartes Cartes
        {
            get
            {
                return _Cartes;
            }
        }
        public static TMembre CreateMembre(string No_Membre, SQLDirectReader Source)
        {
            TMembre Cta = new TMembre();
            Cta.Traitment = Source;
            // Quotes are doubled so the number stays inside the SQL literal; a null number gives
            // the filter membre.no_membre = ''.
            Cta.Read("membre.no_membre = '" + (No_Membre ?? "").Replace("'", "''") + "'");
            return Cta;
        }
        /// <summary>
        /// Create a new membre
        /// </summary>
        /// <returns></returns>
        public static TMembre CreateMembre()
        {
            // The initializer adds one new card to the existing _Cartes collection instead of
            // replacing it.
            return new TMembre() { _Cartes = { TCarte.CreateCarte() } };
        }
    }
    
}
