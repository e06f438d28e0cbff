/*
 * Groups values in public, mutable fields with no methods or checks; every string field starts
 * empty rather than null.
 */
using System;
using RepCommon;
using sydaZo;
using sydaZo.GestionCdes;
using quaveZa;
using GestionBase;

namespace GestionVteBis.Reservation
{
    class DonneeReservation
    {
        /// <summary>
        /// Qte has no initializer, so it starts at 0.
        /// </summary>
        public int Qte;
        public string Code_Modele = "";
        public string Niveau1 = "";
        public string Niveau2 = "";
        public string Niveau3 = "";
        public string Niveau4 = "";
        public string Cat1 = "";
        public string Cat2 = "";
        public string Cat3 = "";
        public string Cat4 = "";
        public string Marque = "";
        public string RFS = "";
        public string LibRFS = "";
        public string Collection = "";
        public string Taille = "";

        public decimal Pv = 0;
        public decimal Pvu = 0;
        public SystemeMetrique SystemeMetrique;
        /// <summary>
        /// Both line references start null, so callers must check them before use.
        /// </summary>
        public DetailLigneCommandeClient DetailLigneCommandeClient = null;
        public LigneCommandeClient LigneCommandeClient = null;
        /// <summary>
        /// Nullable, so an absent value stays distinct from 0.
        /// </summary>
        public int? coderef = null;
        public int? ccoderef = null;
        /// <summary>
        /// DatePre cannot be null, so it starts at DateTime.MinValue.
        /// </summary>
        public DateTime DatePre = DateTime.MinValue;

        public string No_LibTaille = "";
        public string No_CritMod = "";
        public string No_Modele = "";
        public string No_DetRes = "";


        /// <summary>
        /// Both start at 1 rather than 0.
        /// </summary>
        public int tailleenvente = 1;
        public int tailleenachat = 1;
    }
}
