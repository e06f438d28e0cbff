using System;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Vendeur
    /// </summary>
    public class LVendeur : TClassWrite
    {
        internal int _C_Code_Vendeur;
        /// <summary>
        /// Code Barre du Vendeur
        /// </summary>
        public int Code_Vendeur { get { return _C_Code_Vendeur; } set { if (_C_Code_Vendeur != value) { _C_Code_Vendeur = value; _Modifier = true; } } }

        internal string _C_Nom = "";
        /// <summary>
        /// Nom du vendeur
        /// </summary>
        public string Nom { get { return _C_Nom; } set { if (_C_Nom != value) { _C_Nom = value; _Modifier = true; } } }

        internal string _C_Prenom = "";
        /// <summary>
        /// Prénom du vendeur
        /// </summary>
        public string Prenom { get { return _C_Prenom; } set { if (_C_Prenom != value) { _C_Prenom = value; _Modifier = true; } } }

        internal string _I_No_Vendeur = "";

        /// <summary>
        /// Récupérer les informations d'un Vendeur par son numero
        /// </summary>
        /// <param name="No_Vendeur">Le numéro du vendeur</param>
        /// <param name="Source">La source</param>
        public static LVendeur CreateOnVendeur(string No_Vendeur, SQLDirectReader Source)
        {
            LVendeur LT = new LVendeur();
            LT.Traitment = Source;
            LT.Read(string.Format("vendeur.no_vendeur = '{0}'", (No_Vendeur ?? "").Replace("'", "''")));
            return LT;
        }
        /// <summary>
        /// Récupérer les informations d'un vendeur par saisie
        /// </summary>
        public static LVendeur CreateOnSaisie(object[] Donnees)
        {
            // Donnees order is code, last name, first name, number; index 3 must be a string and
            // index 0 must convert to an integer, or the cast throws.
            LVendeur LT = new LVendeur()
            {
                _I_No_Vendeur = (string)Donnees[3],
                _C_Code_Vendeur = Convert.ToInt32(Donnees[0]),
                _C_Nom = (string)Donnees[1],
                _C_Prenom = (string)Donnees[2]
            };
            return LT;
        }
        public LVendeur() : base() { }

        /// <summary>Numéro du vendeur.</summary>
        public string No_Vendeur { get { return _I_No_Vendeur; } }

        /// <summary>Nom affiché du vendeur : nom et prénom.</summary>
        public string Nom_Vendeur { get { return (_C_Nom + " " + _C_Prenom).Trim(); } }
    }
}
