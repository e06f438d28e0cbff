using System;
using System.Collections.Generic;
using RepGestionSQL;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Liste de module de réglement
    /// </summary>
    public class TModRegs : TClassWrites<TModReg>
    {
        /// <summary>
        /// Recherche un module de règlement à partir du type de réglement
        /// </summary>
        /// <param name="RC">le type réglement</param>
        /// <returns>Le module de réglement</returns>
        public TModReg RechercherRegPlus(ComportementReglement RC)
        {
            foreach (TModReg RN in this)
            {
                // Only the CompteID bits of the behaviour are compared, so other flags set on a
                // payment do not block the match; a zero amount meets both this test and the one
                // in RechercherRegMoins.
                if (((RN._Reglement.ComportementReglement & ComportementReglement.CompteID) == RC) && (RN.Rg >= 0))
                {
                    return RN;
                }
            }
            return null;
        }
        /// <summary>
        /// Recherche un module de règlement à partir du type de réglement
        /// </summary>
        /// <param name="RC">le type réglement</param>
        /// <returns>Le module de réglement</returns>
        public TModReg RechercherRegMoins(ComportementReglement RC)
        {
            // Mirror of RechercherRegPlus: the first module of the kind whose amount is zero or
            // negative.
            foreach (TModReg RN in this)
            {
                if (((RN._Reglement.ComportementReglement & ComportementReglement.CompteID) == RC) && (RN.Rg <= 0))
                {
                    return RN;
                }
            }
            return null;
        }
        /// <summary>
        /// Recherche un module de règlement à partir du type de réglement
        /// </summary>
        /// <param name="RC">le type réglement</param>
        /// <returns>Le module de réglement</returns>
        public TModReg RechercherReg(ComportementReglement RC, ComportementReglement autre)
        {
            foreach (TModReg RN in this)
            {
                // Both tests are always evaluated because the operator is a non-short-circuit &;
                // the extra flags in autre must all be present.
                if (((RN._Reglement.ComportementReglement & ComportementReglement.CompteID) == RC) & 
                    ((RN._Reglement.ComportementReglement & autre)==autre))
                {
                    return RN;
                }
            }
            return null;
        }
        /// <summary>
        /// Recherche un module de règlement à partir du type de réglement
        /// </summary>
        /// <param name="RC">le type réglement</param>
        /// <returns>Le module de réglement</returns>
        public TModReg RechercherReg(ComportementReglement RC)
        {
            foreach (TModReg RN in this)
            {
                if ((RN._Reglement.ComportementReglement & ComportementReglement.CompteID) == RC)
                {
                    return RN;
                }
            }
            return null;
        }
        /// <summary>
        /// Retourne le type de réglement correspondant à son nom
        /// </summary>
        /// <param name="Type">le nom du type</param>
        public TModReg RechercherReg(string Type)
        {
            // Exact, case-sensitive comparison on the type name; the first match wins and null
            // means none.
            foreach (TModReg TMR in this)
            {
                if (TMR._Reglement._C_Type_Reg == Type)
                {
                    return TMR;
                }
            }
            return null;
        }
        /// <summary>
        /// Rechercher le montant de remise au règlement
        /// </summary>
        /// <param name="RbRemise">Les remises sont elles calculées</param>
        /// <returns>le montant total</returns>
        public decimal RechercherRemise(bool RbRemise)
        {
            decimal Rem = 0;
            foreach (TModReg MR in this)
            {
                // Payments in quarantine never count toward the discount total.
                if (MR.Quarantaine == TypeQuarantaine.Quarantaine) continue;
                // A line is summed when it is flagged as a discount, or when its kind is LierBons
                // and discounts are computed; with RbRemise false LierBons lines count only if
                // also flagged as a discount.
                if (((MR._Reglement.ComportementReglement & ComportementReglement.EstUneRemise) != ComportementReglement.EstUneRemise) &&
                    (((MR._Reglement.ComportementReglement & ComportementReglement.CompteID) != ComportementReglement.LierBons) || !RbRemise)) continue;
                Rem += MR.Rg;
            }
            return Rem;
        }
        /// <summary>
        /// Rechercher le montant de remise au règlement qui sert de référence de calcul
        /// </summary>
        /// <returns>le montant total</returns>
        public decimal RechercherRemiseCaisse()
        {
            decimal Rem = 0;
            foreach (TModReg MR in this)
            {
                if (MR.Quarantaine == TypeQuarantaine.Quarantaine) continue;
                // Automatic purchase vouchers are left out so the till reference holds only
                // discounts entered by hand.
                if (((MR._Reglement.ComportementReglement & ComportementReglement.EstUneRemise) != ComportementReglement.EstUneRemise) ||
                    ((MR._Reglement.ComportementReglement & ComportementReglement.LierBonAchatAuto) == ComportementReglement.LierBonAchatAuto)) continue;
                Rem += MR.Rg;
            }
            return Rem;
        }
        /// <summary>
        /// Recherche le module de remise actif
        /// </summary>
        /// <param name="Remise">le type de remise</param>
        public TModReg RechercherRemise(ComportementReglement Remise)
        {
            // A kind without the discount flag returns null at once, before the list is scanned.
            if ((Remise & ComportementReglement.EstUneRemise) != ComportementReglement.EstUneRemise) return null;
            TModReg TMR = null;
            foreach (TModReg TMRs in this)
            {
                if ((TMRs._Reglement.ComportementReglement & ComportementReglement.CompteID) == (Remise & ComportementReglement.CompteID))
                {
                    TMR = TMRs;
                    break;
                }
            }
            return TMR;
        }
        /// <summary>
        /// Recherche tous les modules de règlement de type remise
        /// </summary>
        public List<TModReg> RechercherRemises(bool SansAuto = false)
        {
            List<TModReg> Mrs = new List<TModReg>();
            foreach (TModReg mr in this)
            {
                if ((mr._Reglement.ComportementReglement &
                    ComportementReglement.EstUneRemise) == ComportementReglement.EstUneRemise)
                {
                    // With SansAuto set, discounts linked to automatic purchase vouchers are left
                    // out.
                    if (!SansAuto)
                        Mrs.Add(mr);
                    else if ((mr._Reglement.ComportementReglement & ComportementReglement.LierBonAchatAuto) != ComportementReglement.LierBonAchatAuto)
                        Mrs.Add(mr);
                }
            }
            return Mrs;
        }
    }
}
