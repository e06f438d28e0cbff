/*
 * Holds one parameter record made of a supplier number, a label and XML data, and tracks whether
 * any of them has changed. The setters raise the inherited _Modifier flag. CreateOnReferencier
 * builds an instance, attaches the given SQL reader, then calls Read with a condition on the
 * parameter identifier.
 */
using GestionBase;
using GestionBase.ClassWrite;
using LienSGBDM;
using RepGestionSQL;

using System;

using System.Windows.Forms;

using System.Data.OleDb;

namespace Referencier.Parametrages
{
    public class TParam_Referencier : GestionBase.ClassWrite.TClassWrite
    {
        #region PROPRIETES
        internal string _C_No_Fournisseur;
        public string No_Fournisseur
        {
            get
            {
                return _C_No_Fournisseur;
            }
            set
            {
                // Comparing first means assigning an equal value, including null over null, leaves
                // _Modifier as it was, so only a real change marks the record modified.
                if (_C_No_Fournisseur != value)
                {
                    _C_No_Fournisseur = value;
                    _Modifier = true;
                }
            }
        }

        internal string _C_Libelle;
        public string Libelle
        {
            get
            {
                return _C_Libelle;
            }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        internal string _C_DonneeXml;
        public string DonneeXml
        {
            get
            {
                return _C_DonneeXml;
            }
            set
            {
                if (_C_DonneeXml != value)
                {
                    _C_DonneeXml = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null; no code in this class assigns it.
        /// </summary>
        internal string _I_No_Param_Referencier = "";

        #endregion


        #region CONSTRUCTEUR
        public TParam_Referencier()
        {
        }
        #endregion

        #region FONCTIONS D'ACCES EXTERNE
        public static TParam_Referencier CreateOnReferencier(string No_Param_Referencier, RepGestionSQL.SQLDirectReader Traitment)
        {
            TParam_Referencier Element = new TParam_Referencier();
            Element.Traitment = Traitment;
            // A null identifier becomes an empty string and each quote is doubled, so l'usine
            // becomes 'l''usine' and stays one SQL string literal.
            Element.Read(string.Format("param_referencier.no_param_referencier = '{0}'", (No_Param_Referencier ?? "").Replace("'", "''")));
            return Element;
        }
        #endregion
    }
}
