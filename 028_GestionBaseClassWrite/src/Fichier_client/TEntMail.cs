/*
 * Stores the header figures of a mailing export: export and closing dates, counts of clients read,
 * selected and kept, counts of families selected and kept, a count of articles, and a revenue
 * amount. Every public setter writes its internal backing field and sets _Modifier only when the
 * new value differs from the stored one, so assigning an equal value leaves the object unmodified.
 * No write or read logic is defined here; everything beyond field storage is inherited from
 * TClassWrite.
 */
using System;


using RepCommon.TInstruction;
using RepGestionBase.Replication;
using RepCommon;
using RepGestionSQL;

namespace GestionBase.ClassWrite.Fichier_client
{
    /// <summary>
    /// Représente l'entête de la table publipostage
    /// </summary>
    public class TEntMail : TClassWrite
    {
        /// <summary>
        /// Starts empty, and no member of this class assigns it; it has no public property.
        /// </summary>
        internal string _I_No_EntMail = "";

        /// <summary>
        /// Date d'exportation de la fichier
        /// </summary>
        public DateTime Date_Exp
        {
            get { return _C_Date_Exp; }
            set
            {
                // The inequality test keeps _Modifier false on a no-op assignment; without it the
                // record would be flagged as changed whenever a caller reassigns the same date.
                if (_C_Date_Exp != value)
                {
                    _C_Date_Exp = value;
                    _Modifier = true;
                }
            }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue until a date is assigned; the closing date below uses the
        /// same default.
        /// </summary>
        internal DateTime _C_Date_Exp = DateTime.MinValue;

        /// <summary>
        /// Date de cloture de la fichier
        /// </summary>
        public DateTime Date_Clo
        {
            get { return _C_Date_Clo; }
            set
            {
                if (_C_Date_Clo != value)
                {
                    _C_Date_Clo = value;
                    _Modifier = true;
                }
            }
        }
        internal DateTime _C_Date_Clo = DateTime.MinValue;

        /// <summary>
        /// Nombre de client lus
        /// </summary>
        public int N_Cl_Lus
        {
            get { return _C_N_Cl_Lus; }
            set
            {
                if (_C_N_Cl_Lus != value)
                {
                    _C_N_Cl_Lus = value;
                    _Modifier = true;
                }
            }
        }
        /// <summary>
        /// The int counters start at 0 and accept any value, negatives included, because the
        /// setters do no range check.
        /// </summary>
        internal int _C_N_Cl_Lus;

        /// <summary>
        /// Nombre de client sélectionnés
        /// </summary>
        public int N_Cl_Sel
        {
            get { return _C_N_Cl_Sel; }
            set
            {
                if (_C_N_Cl_Sel != value)
                {
                    _C_N_Cl_Sel = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_N_Cl_Sel;

        /// <summary>
        /// Nombre de client retenus
        /// </summary>
        public int N_Cl_Ret
        {
            get { return _C_N_Cl_Ret; }
            set
            {
                if (_C_N_Cl_Ret != value)
                {
                    _C_N_Cl_Ret = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_N_Cl_Ret;

        /// <summary>
        /// Nombre de famille sélectionnées
        /// </summary>
        public int N_Fam_Sel
        {
            get { return _C_N_Fam_Sel; }
            set
            {
                if (_C_N_Fam_Sel != value)
                {
                    _C_N_Fam_Sel = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_N_Fam_Sel;

        /// <summary>
        /// Nombre de famille retenues
        /// </summary>
        public int N_Fam_Ret
        {
            get { return _C_N_Fam_Ret; }
            set
            {
                if (_C_N_Fam_Ret != value)
                {
                    _C_N_Fam_Ret = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_N_Fam_Ret;

        /// <summary>
        /// Nombre d'article sélectionnés
        /// </summary>
        public int N_Article
        {
            get { return _C_N_Article; }
            set
            {
                if (_C_N_Article != value)
                {
                    _C_N_Article = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_N_Article;

        /// <summary>
        /// Chiffre d'affaire
        /// </summary>
        public decimal Ca
        {
            get { return _C_Ca; }
            set
            {
                // Decimal equality ignores scale, so setting 10.00m over a stored 10.0m counts as
                // no change: _Modifier stays false and the stored value keeps its original scale.
                if (_C_Ca != value)
                {
                    _C_Ca = value;
                    _Modifier = true;
                }
            }
        }
        internal decimal _C_Ca;
    }
}
