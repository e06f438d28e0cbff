/*
 * Holds the header data of one movement as public, mutable fields with no behaviour of its own,
 * apart from the derived PaCde flag. The object links order header identifiers (No_EntCde,
 * Code_EntCde) with movement header identifiers (No_EntMvt, Code_EntMvt), and adds stores,
 * supplier, costs and flags.
 */
using System;
using System.Collections.Generic;
using norteRo.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Mouvements.ReceptionSurCommande
{
    class TEntCdeMvt
    {
        public string EntMultiCde = "";
        public string No_EntCde = "";
        public string Libelle = "";
        public DateTime DateMvt = DateTime.MinValue;
        public string EntMulti = "";
        public string No_EntMvt = "";
        public string No_Collection = "";
        public string No_Fournisseur = "";
        public TypeCde TypeCde;
        public string LibelleCde = "";
        public string Memo = "";
        public TSaisieRecCde AllMagasin;        //Gestion de tous les magasins
        public string No_MagasinCde = "";
        public string No_MagasinRec = "";
        /// <summary>
        /// Read from the current user's parameters when the object is constructed, so
        /// Parametre.CurrentUser must already be set at that point.
        /// </summary>
        public Arrondi Arrondi = Parametre.CurrentUser.Params.LocalComportement.Arrondi;
        public decimal Frais = 0;
        public decimal CoefPa = 0;
        /// <summary>
        /// Starts null; a caller must assign a list before adding store numbers.
        /// </summary>
        public List<string> ListMag = null;
        public long Code_EntCde = 0;
        public long Code_EntMvt = 0;
        public List<string> ListEclatement = null;
        public bool ActiveCoefPA = false;
        public bool CoefNet = false;
        public bool PCFPA = false;

        public bool PaCde
        {
            // True only when both ActiveCoefPA and PCFPA are false; for example, ActiveCoefPA
            // false with PCFPA true gives false.
            get
            {
                return !ActiveCoefPA && !PCFPA;
            }
        }
        public MetierEntrer MetierEntrer = null;
    }
}
