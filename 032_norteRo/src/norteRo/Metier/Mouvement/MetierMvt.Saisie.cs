using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Réglages de la saisie d'un mouvement (politiques de saisie et de prix) et lignes de prix
    /// des transferts.
    /// </summary>
    public partial class MetierMvt
    {
        /// <summary>Comment se saisissent les quantités (mvtmagasin.politique).</summary>
        public enum PolitiqueDeSaisie
        {
            [Description("Saisie par magasin")] ParMagasin = 0,
            [Description("Saisie par modèle")] ParModele = 1
        }

        /// <summary>Prix de cession d'un transfert (mvtmagasin.politiquepa).</summary>
        public enum PolitiquePrixCession
        {
            [Description("Prix de base")] PrixBase = 0,
            [Description("Prix précédent")] PrixPrecedent = 1,
            [Description("Dernier prix")] DernierPrix = 2,
            [Description("Prix de la fiche d'achat")] PRIX_FICHE_ACHAT = 3,
            [Description("Prix au taux de l'euro")] PrixTauxEuro = 4,
            [Description("Prix de la fiche d'achat avec frais")] PRIX_FICHE_ACHAT_FRAIS = 5,
            [Description("Tarification")] Tarification = 6,
            [Description("Prix saisis")] Preset = 7
        }

        /// <summary>Prix de vente en boutique du magasin récepteur (mvtmagasin.politiquepv).</summary>
        public enum PolitiquePrixBoutique
        {
            [Description("Prix du magasin émetteur")] PrixEmetteur = 0,
            [Description("Prix du magasin récepteur")] PrixRecepteur = 1,
            [Description("Prix par coefficient")] Coefficient = 2
        }
            /// <summary>
        /// Une ligne de prix d'un transfert : un article (modèle, critères, taille) vers un magasin,
        /// prix de vente de l'émetteur, prix de cession et prix de vente en boutique du récepteur.
        /// </summary>
        public class MvtPrixTra
        {
            public long NoArticle;
            public object NomMagasin;
            public object Niveau1, Niveau2, Niveau3, Niveau4;
            public int PosTaille;
            public string Taille = "";
            public string SymboleE = "", SymboleR = "";
            /// <summary>Vrai : l'article a une quantité dans le mouvement, ses prix se saisissent.</summary>
            public bool IsSaisieQte;
            public decimal PVMagE;
            public decimal PAMagR;
            public decimal PvBoutiqueR;
            /// <summary>Coefficient prix de boutique / prix de cession.</summary>
            public decimal CoefMult
            {
                get { return PAMagR == 0 ? 0 : Math.Round(PvBoutiqueR / PAMagR, 4); }
                set { PvBoutiqueR = Math.Round(PAMagR * value, 2); }
            }
            /// <summary>Taux de taxe du récepteur (0,2 : 20 %).</summary>
            public decimal Taxe;
            public decimal PvBoutiqueHT
            {
                get { return Math.Round(PvBoutiqueR / (1 + Taxe), 2); }
                set { PvBoutiqueR = Math.Round(value * (1 + Taxe), 2); }
            }
            /// <summary>Coefficient prix de boutique hors taxe / prix de cession.</summary>
            public decimal CoefMultHT
            {
                get { return PAMagR == 0 ? 0 : Math.Round(PvBoutiqueHT / PAMagR, 4); }
                set { PvBoutiqueHT = Math.Round(PAMagR * value, 2); }
            }
        }
    }
}
