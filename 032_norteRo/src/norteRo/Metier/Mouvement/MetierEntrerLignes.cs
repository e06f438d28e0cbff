using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RepGestionBase;
using RepGestionBase.Replication;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Lectures et ajouts de détails d'une ligne de bon d'entrée tels que les écrans de saisie
    /// les font (SaisieAjustement, SaisieCdeRec).
    /// </summary>
    public static class MetierEntrerLignes
    {
        /// <summary>Le détail de la taille No_LibTaille de la ligne (null s'il n'y en a pas).</summary>
        public static MetierEntrer.Detail GetDetail(this MetierEntrer.Ligne Ligne, long No_LibTaille)
        {
            return Ligne.GetDetails().FirstOrDefault(d => d.No_LibTaille == No_LibTaille);
        }

        /// <summary>
        /// Le détail de la taille (créé s'il manque), avec les prix et la quantité donnés (null :
        /// inchangés).
        /// </summary>
        public static MetierEntrer.Detail AddDetail(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte, long? No_Article, long No_LibTaille,
            decimal? PCF, decimal? PA, decimal? PV, int? Qte)
        {
            MetierEntrer.Detail d = Ligne.AddDetail(Contexte, No_Article, No_LibTaille);
            if (PCF.HasValue) d.PCF = PCF.Value;
            if (PA.HasValue) d.PA = PA.Value;
            if (PV.HasValue) d.PV = PV.Value;
            if (Qte.HasValue) d.Qte = Qte.Value;
            return d;
        }

        private static readonly ConditionalWeakTable<MetierEntrer.Ligne, MagicNumber> _Ids = new ConditionalWeakTable<MetierEntrer.Ligne, MagicNumber>();

        /// <summary>Identité de la ligne en mémoire (un MagicNumber, le même à chaque appel).</summary>
        public static object GetId(this MetierEntrer.Ligne Ligne)
        {
            return _Ids.GetValue(Ligne, l => MagicNumber.CreateMagic());
        }

        /// <summary>La taille du modèle que porte le détail (null si la grille ne l'a pas).</summary>
        public static MetierModele.Taille GetTaille(this MetierEntrer.Detail Detail)
        {
            return Detail.MetierEntrer.Tailles.FirstOrDefault(t => t.No_LibTaille == Detail.No_LibTaille);
        }

        #region Coefficients
        /// <summary>Coefficient brut : PV sur PCF, à 2 décimales (0 sans PCF).</summary>
        public static decimal MultBrut(this MetierEntrer.Detail Detail)
        {
            return Detail.PCF != 0 ? Math.Round(Detail.PV / Detail.PCF, 2) : 0;
        }

        /// <summary>Type 1 : la première monnaie, sinon la seconde.</summary>
        public static decimal MultBrut(this MetierEntrer.Detail Detail, int Type)
        {
            if (Type == 1) return Detail.MultBrut();
            return Detail.PCF2 != 0 ? Math.Round(Detail.PV2 / Detail.PCF2, 2) : 0;
        }

        /// <summary>Coefficient net : PV sur PA, à 2 décimales (0 sans PA).</summary>
        public static decimal MultNet(this MetierEntrer.Detail Detail)
        {
            return Detail.PA != 0 ? Math.Round(Detail.PV / Detail.PA, 2) : 0;
        }

        public static decimal MultNet(this MetierEntrer.Detail Detail, int Type)
        {
            if (Type == 1) return Detail.MultNet();
            return Detail.PA2 != 0 ? Math.Round(Detail.PV2 / Detail.PA2, 2) : 0;
        }

        /// <summary>Coefficient net par le coefficient d'achat : PV sur PCF, divisé par CoefPA.</summary>
        public static decimal MultNet(this MetierEntrer.Detail Detail, decimal CoefPA)
        {
            return CoefPA != 0 && Detail.PCF != 0 ? Math.Round(Detail.PV / Detail.PCF / CoefPA, 2) : 0;
        }

        public static decimal MultNet(this MetierEntrer.Detail Detail, decimal CoefPA, int Type)
        {
            if (Type == 1) return Detail.MultNet(CoefPA);
            return CoefPA != 0 && Detail.PCF2 != 0 ? Math.Round(Detail.PV2 / Detail.PCF2 / CoefPA, 2) : 0;
        }
        #endregion

        #region Moyennes des prix de la ligne
        private static decimal Moyenne(IEnumerable<decimal> Valeurs)
        {
            List<decimal> l = Valeurs.Where(v => v != 0).ToList();
            return l.Count == 0 ? 0 : l.Sum() / l.Count;
        }

        /// <summary>Moyenne des PA non nuls des tailles (Type 1 : première monnaie, sinon la seconde).</summary>
        public static decimal GetAveragePA(this MetierEntrer.Ligne Ligne, int Type = 1)
        {
            return Moyenne(Ligne.GetDetails().Select(d => Type == 1 ? d.PA : d.PA2));
        }

        public static decimal GetAveragePCF(this MetierEntrer.Ligne Ligne, int Type = 1)
        {
            return Moyenne(Ligne.GetDetails().Select(d => Type == 1 ? d.PCF : d.PCF2));
        }

        public static decimal GetAveragePV(this MetierEntrer.Ligne Ligne, int Type = 1)
        {
            return Moyenne(Ligne.GetDetails().Select(d => Type == 1 ? d.PV : d.PV2));
        }
        #endregion

        #region Report des quantités et des prix
        /// <summary>Les lignes du bon visées : même magasin (Magasin), même article (Critere), ou toutes.</summary>
        private static List<MetierEntrer.Ligne> Cibles(MetierEntrer.Ligne Ligne, ContexteMetier Contexte, bool TousMagasins, bool TousCriteres)
        {
            MetierEntrer m = Ligne.MetierEntrer;
            List<long> magasins = TousMagasins ? m.Magasins() : new List<long> { Ligne.No_Magasin };
            List<long> criteres = TousCriteres && m.MetierModele.ReadOk()
                ? m.MetierModele.GetCritMods().Where(c => c.No_CritMod.HasValue && c.Quarantaine != RepCommon.TypeQuarantaine.Quarantaine).Select(c => c.No_CritMod.Value).ToList()
                : new List<long> { Ligne.No_CritMod ?? 0 };
            List<MetierEntrer.Ligne> l = new List<MetierEntrer.Ligne>();
            foreach (long mag in magasins)
                foreach (long crit in criteres)
                {
                    if (crit == 0) continue;
                    MetierEntrer.Ligne cible = m.GetLignes(mag, crit, null).FirstOrDefault() ?? m.AddLigne(mag, crit);
                    if (cible != Ligne) l.Add(cible);
                }
            return l;
        }

        private static void CopieQtes(MetierEntrer.Ligne Source, MetierEntrer.Ligne Cible, ContexteMetier Contexte)
        {
            foreach (MetierEntrer.Detail d in Source.GetDetails())
                Cible.AddDetail(Contexte, null, d.No_LibTaille).Qte = d.Qte;
        }

        /// <summary>Les quantités de la ligne pour le même article dans tous les magasins du bon.</summary>
        public static void AppliqueLigneQteAllMag(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte)
        {
            foreach (MetierEntrer.Ligne l in Cibles(Ligne, Contexte, true, false)) CopieQtes(Ligne, l, Contexte);
        }

        /// <summary>Les quantités de la ligne pour tous les articles du modèle dans son magasin.</summary>
        public static void AppliqueLigneQteAllCrit(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte)
        {
            foreach (MetierEntrer.Ligne l in Cibles(Ligne, Contexte, false, true)) CopieQtes(Ligne, l, Contexte);
        }

        /// <summary>Les quantités de la ligne pour tous les articles dans tous les magasins.</summary>
        public static void AppliqueLigneQteAllMagCrit(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte)
        {
            foreach (MetierEntrer.Ligne l in Cibles(Ligne, Contexte, true, true)) CopieQtes(Ligne, l, Contexte);
        }

        /// <summary>Les quantités de la ligne dans les lignes (tous articles, tous magasins) encore vides.</summary>
        public static void AppliqueLigneQteAllVide(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte)
        {
            foreach (MetierEntrer.Ligne l in Cibles(Ligne, Contexte, true, true))
                if (l.GetDetails().All(d => d.Qte == 0)) CopieQtes(Ligne, l, Contexte);
        }

        /// <summary>
        /// Les prix du détail Reference (sinon du premier détail prix de la ligne) dans les lignes
        /// visées ; PrixDiff : seulement aux tailles de rang supérieur ou égal au sien.
        /// </summary>
        private static void CopiePrix(MetierEntrer.Ligne Ligne, ContexteMetier Contexte, MetierEntrer.Detail Reference, bool PrixDiff, IEnumerable<MetierEntrer.Ligne> Cibles, bool SeulementVides)
        {
            MetierEntrer.Detail r = Reference ?? Ligne.GetDetails().FirstOrDefault(d => d.PA != 0 || d.PCF != 0 || d.PV != 0);
            if (r == null) return;
            MetierModele.Taille tr = r.GetTaille();
            int ordre = tr == null ? 0 : tr.OrdreTaille;
            foreach (MetierEntrer.Ligne l in Cibles)
                foreach (MetierModele.Taille t in Ligne.MetierEntrer.Tailles)
                {
                    if (!t.No_LibTaille.HasValue || (PrixDiff && t.OrdreTaille < ordre)) continue;
                    MetierEntrer.Detail d = l.AddDetail(Contexte, null, t.No_LibTaille.Value);
                    if (SeulementVides && (d.PA != 0 || d.PCF != 0)) continue;
                    d.PCF = r.PCF; d.PA = r.PA; d.PV = r.PV;
                    d.PCF2 = r.PCF2; d.PA2 = r.PA2; d.PV2 = r.PV2;
                }
        }

        public static void AppliqueLignePrixAllMag(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte, MetierEntrer.Detail Reference, bool PrixDiff)
        {
            CopiePrix(Ligne, Contexte, Reference, PrixDiff, Cibles(Ligne, Contexte, true, false).Concat(new[] { Ligne }), false);
        }

        public static void AppliqueLignePrixAllCrit(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte, MetierEntrer.Detail Reference, bool PrixDiff)
        {
            CopiePrix(Ligne, Contexte, Reference, PrixDiff, Cibles(Ligne, Contexte, false, true).Concat(new[] { Ligne }), false);
        }

        public static void AppliqueLignePrixAllCritMag(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte, MetierEntrer.Detail Reference, bool PrixDiff)
        {
            CopiePrix(Ligne, Contexte, Reference, PrixDiff, Cibles(Ligne, Contexte, true, true).Concat(new[] { Ligne }), false);
        }

        /// <summary>Les prix de la ligne dans les détails sans prix (tous articles, tous magasins).</summary>
        public static void AppliqueLignePrixVide(this MetierEntrer.Ligne Ligne, ContexteMetier Contexte)
        {
            CopiePrix(Ligne, Contexte, null, false, Cibles(Ligne, Contexte, true, true).Concat(new[] { Ligne }), true);
        }
        #endregion
    }
}
