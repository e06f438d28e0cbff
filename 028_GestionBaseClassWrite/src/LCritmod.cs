using System;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Critmod
    /// </summary>
    public class LCritmod : ACritmod
    {
        /// <summary>
        /// Model and levels are NonWrited: they are read with the model criterion but never saved
        /// through it.
        /// </summary>
        [NonWrited]
        internal LModele _Modele = new LModele();
        [NonWrited]
        internal LNiveau1 _Niveau1 = new LNiveau1();
        [NonWrited]
        internal LNiveau2 _Niveau2 = new LNiveau2();
        [NonWrited]
        internal LNiveau3 _Niveau3 = new LNiveau3();
        [NonWrited]
        internal LNiveau4 _Niveau4 = new LNiveau4();

        /// <summary>
        /// Espace mémoire de liste de Niveau1
        /// </summary>
        public LNiveau1 Niveau1 { get { return _Niveau1; } }
        /// <summary>
        /// Espace mémoire de liste de Niveau2
        /// </summary>
        public LNiveau2 Niveau2 { get { return _Niveau2; } }
        /// <summary>
        /// Espace mémoire de liste de Niveau3
        /// </summary>
        public LNiveau3 Niveau3 { get { return _Niveau3; } }
        /// <summary>
        /// Espace mémoire de liste de Niveau4
        /// </summary>
        public LNiveau4 Niveau4 { get { return _Niveau4; } }
        /// <summary>
        /// Espace mémoire de liste de Modele
        /// </summary>
        public LModele Modele { get { return _Modele; } }

        /// <summary>
        /// Récupérer les informations d'un enssemble critmod, mod, niveau 1., 2., 3., 4
        /// De code barre
        /// </summary>
        public static LCritmod CreateOnCritmod(string No_Critmod, string No_Pays, DateTime Date_Vte, SQLDirectReader Source)
        {
            LCritmod CJ = new LCritmod();
            CJ.Traitment = Source;
            // The tax reference has to be set before Read so the model tax group is taken for that
            // country and sale date.
            CJ._Modele._Groupe_Taxe.Pays_Ref = No_Pays;
            CJ._Modele._Groupe_Taxe.Date_Ref = Date_Vte;
            // The number is quoted as a literal with single quotes doubled; null is read as empty.
            CJ.Read(string.Format("critmod.no_critmod = '{0}'", (No_Critmod ?? "").Replace("'", "''")));
            return CJ;
        }
    }
}
