/*
 * Describes stock movements between shops as two enums and turns their values into lists and
 * labels. In TypeRealMvt, the values below 0x10000 are single bits of the typeent column, and each
 * group of aliases shares one bit. In TypeUniversalMvt, the bits from 16 upward of each sub-type
 * repeat those genre bits. GetTypeDefaut shifts each sub-type right by 16 and masks it with the
 * requested genre. GetDescriptions joins the results of GetTypeDefaut for tooltips, and PSousType
 * turns a soustype value read from the database into its label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using RepCommon;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Mouvement de stock entre magasins (table mvtmagasin) : genres (TypeRealMvt, colonne typeent)
    /// et sous-types (TypeUniversalMvt, colonne soustype).
    /// </summary>
    public partial class MetierMvt
    {
        /// <summary>
        /// Genre d'un mouvement. Les premières valeurs sont les bits de mvtmagasin.typeent ; les
        /// orthographes d'un même genre (listes, modules d'extension) pointent sur la même valeur.
        /// </summary>
        [Flags]
        public enum TypeRealMvt
        {
            /// <summary>
            /// With NONE the mask in GetTypeDefaut is zero, so the list of sub-types comes back
            /// empty.
            /// </summary>
            NONE = 0,
            [Description("Commandes fournisseurs")] Cde = 1,
            /// <summary>
            /// Aliases share the value of Cde, so for the value 1 Enum.ToString may return any of
            /// these names; code must compare values, not names.
            /// </summary>
            [Description("Commandes fournisseurs")] Commande = Cde,
            [Description("Commandes fournisseurs")] COMMANDE = Cde,
            [Description("Commandes fournisseurs")] CDE_ACHAT = Cde,
            [Description("Commandes fournisseurs")] CdeClient = Cde,
            [Description("Commandes fournisseurs")] BonReception = Cde,
            [Description("Réceptions fournisseurs")] Mouvement = 2,
            [Description("Réceptions fournisseurs")] Reception = Mouvement,
            [Description("Réceptions fournisseurs")] RECEPTION = Mouvement,
            [Description("Réceptions fournisseurs")] REC_ACHAT = Mouvement,
            [Description("Réceptions fournisseurs")] EntrerMvt = Mouvement,
            [Description("Préparations de transferts ou commandes internes")] CommandeDuProcess = 4,
            [Description("Préparations de transferts ou commandes internes")] Vente = CommandeDuProcess,
            [Description("Préparations de transferts ou commandes internes")] C_TRANSF = CommandeDuProcess,
            [Description("Réceptions ou contrôles de transferts")] TransEmission = 64,
            [Description("Réceptions ou contrôles de transferts")] TraTransfert = TransEmission,
            [Description("Réceptions ou contrôles de transferts")] RTR_TRANSF = TransEmission,
            [Description("Transferts de marchandises")] TransReception = 128,
            [Description("Transferts de marchandises")] TraCession = TransReception,
            [Description("Transferts de marchandises")] TRANSFERT = TransReception,
            [Description("Devis")] Devis = 256,
            [Description("Devis")] V_GROS = Devis,
            [Description("Commandes clients")] BonCommande = 512,
            [Description("Commandes clients")] Cmd = BonCommande,
            [Description("Commandes clients")] CdeCli = BonCommande,
            [Description("Rétrocessions")] BonRetrocession = 1024,
            [Description("Rétrocessions")] RetroCession = BonRetrocession,
            // Genres de la saisie des mouvements (assistant), hors des bits de typeent.
            StdNonSpe = 0x10000,
            Annulation = 0x10001,
            Trans_sortie = 0x10002, TransfertSortie = Trans_sortie,
            Inventaire = 0x10003,
            Sortie = 0x10004,
            Transfert = 0x10005,
            Contre_marque = 0x10006,
            Reproduction = 0x10007,
            Bon_Ind = 0x10008,
            Bon_Ind_Ret = 0x10009,
            Bon_Ind_AR = 0x1000A,
            Entree = 0x1000B,
            Retour = 0x1000C,
            RetourV = 0x1000D,
            TransfertEntree = 0x1000E,
            TransfertEntreeSortie = 0x1000F,
            StatistiqueDsdSortTransfert = 0x10010,
            StatistiqueDsdRecetteTransfert = 0x10011,
            StatistiqueDsdPerteTransfert = 0x10012,
            ENT_VEN_VENTE = 0x10013,
            ENT_VEN_REINIT = 0x10014,
            ENT_VEN_INVENTAIRE = 0x10015,
            ENT_ENT_ACHAT = 0x10016,
            ENT_ENT_REINIT = 0x10017,
            ENT_ENT_INVENTAIRE = 0x10018,
            ENT_TRA_REINIT = 0x10019,
            ENT_TRA_INVENTAIRE = 0x1001A,
            ENT_STO_BASE = 0x1001B,
            ENT_STO_BASE_ACHAT = 0x1001C,
            ENT_STO_BASE_VENTE = 0x1001D,
            SortieRetrocession = 0x1001E,
            // Sortie d'un magasin vers un autre : le genre des transferts de marchandises (typeent), que la page des types de l'assistant lit ainsi.
            [Description("Transferts de marchandises")] SortieMagasin = TransReception,
            SortieDepotAchat = 0x10020,
            SortieDepot = 0x10021,
            ReceptionMultiple = 0x10022,
            Reappro = 0x10023,
            Normal = 0x10024,
            MVT_TRANSFERTTAILLECOULEUR = 0x10025,
            MVT_TRANSFERT = 0x10026,
            MVT_GESTIONCENTRALE = 0x10027,
            InterventionInterne = 0x10028,
            EntreeMagasin = 0x10029,
            EntreeDepot = 0x1002A,
            AchatHorsReappro = 0x1002B
        }

        /// <summary>
        /// Sous-type d'un mouvement (mvtmagasin.soustype) : bits 16 et plus = genres (typeent) où il
        /// s'emploie ; bit 0x1000 = coefficient de taxe d'entrée sur le territoire.
        /// </summary>
        public enum TypeUniversalMvt
        {
            /// <summary>
            /// 0x10001 shifted right by 16 is 1, so this sub-type belongs to the Cde genre only.
            /// </summary>
            [Description("Achat avec création")] AchatCreation = 0x10001,
            /// <summary>
            /// 0xC30001 &gt;&gt; 16 = 0xC3 = 128 + 64 + 2 + 1, so the sub-type is listed for
            /// TransReception, TransEmission, Mouvement and Cde.
            /// </summary>
            [Description("Réception sur commande et éclatement par transfert")] ColCdeFournisseurEtTra = 0xC30001,
            /// <summary>
            /// 0x40001 &gt;&gt; 16 = 4: every sub-type from here to 0x40009 belongs to
            /// CommandeDuProcess; the low bits only number them.
            /// </summary>
            [Description("Commande interne")] CommandeInterne = 0x40001,
            [Description("Commande interne de rétrocession")] CommandeInterneRetro = 0x40002,
            [Description("Demande de stock")] DemandeStock = 0x40003,
            [Description("Demande de stock en rétrocession")] DemandeStockRetro = 0x40004,
            [Description("Demande de stock en rétrocession sur commande")] DemandeStockRetroCde = 0x40005,
            [Description("Réservation de commande sur site")] ReservationCdeSite = 0x40006,
            [Description("Réapprovisionnement des ventes")] ReapproVente = 0x40007,
            [Description("Ordres statistiques")] Statordres = 0x40008,
            [Description("Eclatement de commandes par demande de transfert")] TransEmissionDepuisCde_Sans = 0x40009,
            /// <summary>
            /// 0xC00001 &gt;&gt; 16 = 0xC0 = 192, so the sub-types in 0xC0xxxx appear under both
            /// TransEmission (64) and TransReception (128).
            /// </summary>
            [Description("Transfert direct")] TransfertDirect = 0xC00001,
            [Description("Transfert direct négatif")] TransfertDirectNeg = 0xC00002,
            [Description("Vente par transfert")] VenteTransfert = 0xC00003,
            [Description("Transfert de vente")] TransfertVente = 0xC00004,
            [Description("Retour de transfert")] RetourTransfert = 0xC00005,
            [Description("Entrée de transfert")] EntreeTransferert = 0xC00006,
            [Description("Sortie de transfert")] SortieTransferert = 0xC00007,
            [Description("Entrée rapide de transfert")] EntreeTransfertRapide = 0xC00008,
            [Description("Entrée rapide de transfert d'occasion")] EntreeTransfertRapideOccas = 0xC00009,
            [Description("Transfert d'entrée de poste")] TransfertEntreePoste = 0xC0000A,
            [Description("Transfert de sortie de poste")] TransfertSortiePoste = 0xC0000B,
            [Description("Transfert statistique")] StatistiqueTransferert = 0xC0000C,
            [Description("Transfert statistique de chiffre d'affaires")] StatistiqueCaTransfert = 0xC0000D,
            [Description("Vente de transferts avec marge")] VENTE_TRANSFERTS_MARGE = 0xC0000E,
            [Description("Vente de transferts avec marge sans mouvement de stock")] VENTE_TRANSFERTS_MARGE_SANS_MVTSTOCK = 0xC0000F,
            [Description("Rétrocession de magasin")] RetroMagasin = 0xC00010,
            [Description("Rétrocession de magasin négative")] RetroMagasinNeg = 0xC00011,
            [Description("Rétrocession de magasin avec commande")] RetroMagasinAvecCde = 0xC00012,
            [Description("Rétrocession de magasin avec commande négative")] RetroMagasinAvecCdeNeg = 0xC00013,
            [Description("Retour de marchandise")] RetourMarchandise = 0xC00014,
            [Description("Retour de marchandise négatif")] RetourMarchandiseNeg = 0xC00015,
            /// <summary>
            /// 0xC01001 combines the transfer genres (0xC0) with bit 0x1000, which the shift by 16
            /// drops, so it does not change which genres list it.
            /// </summary>
            [Description("Cession par transfert")] CessionTransfert = 0xC01001,
            [Description("Transfert inter-site")] TransfertInterSite = 0xC02000,
            /// <summary>
            /// 0x1000001 &gt;&gt; 16 = 0x100 = 256, the Devis genre.
            /// </summary>
            [Description("Devis")] Devis = 0x1000001,
            [Description("Vente en gros")] VenteEnGros = 0x1000002,
            /// <summary>
            /// 0x2000001 &gt;&gt; 16 = 0x200 = 512, the BonCommande genre.
            /// </summary>
            [Description("Commande client")] CommandeClient = 0x2000001,
            /// <summary>
            /// 0x4001001 &gt;&gt; 16 = 0x400 = 1024, the BonRetrocession genre, with bit 0x1000 as
            /// well.
            /// </summary>
            [Description("Rétrocession")] Retrocession = 0x4001001,
            [Description("Avoir de rétrocession")] RetrocessionAvoir = 0x4000002
        }

        /// <summary>
        /// Les sous-types qui s'emploient dans le genre Type.
        /// </summary>
        public static List<TypeUniversalMvt> GetTypeDefaut(TypeRealMvt Type)
        {
            List<TypeUniversalMvt> r = new List<TypeUniversalMvt>();
            // Enum.GetValues returns the values sorted by magnitude, so the list keeps ascending
            // sub-type order.
            foreach (TypeUniversalMvt t in Enum.GetValues(typeof(TypeUniversalMvt)))
            {
                // Example: for Type = TransReception (128), TransfertDirect gives 0xC0 & 128 = 128
                // and is kept, while DemandeStock gives 4 & 128 = 0 and is left out. A combined
                // Type such as Cde | Devis keeps the sub-types of both genres.
                if ((((int)t >> 16) & (int)Type & 0xFFFF) != 0 && !r.Contains(t))
                {
                    r.Add(t);
                }
            }
            return r;
        }

        /// <summary>
        /// Liste (une ligne par sous-type) des sous-types du genre Type, pour les bulles d'aide.
        /// </summary>
        public static string GetDescriptions(TypeRealMvt Type)
        {
            StringBuilder s = new StringBuilder();
            foreach (TypeUniversalMvt t in GetTypeDefaut(Type))
            {
                // A line break goes only between two descriptions, so there is no trailing break;
                // an empty list gives "".
                if (s.Length > 0) s.AppendLine();
                s.Append(EnumDescription.ReturnDescription(t));
            }
            return s.ToString();
        }

        /// <summary>
        /// Libellé du sous-type lu (mvtmagasin.soustype) ; un nombre inconnu s'affiche tel quel.
        /// </summary>
        public static string PSousType(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            // Only Reader[0] is read; a missing, null or DBNull value shows as an empty label.
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull) return "";
            // Convert.ToInt32 throws on a value that is not numeric or does not fit in an int.
            int v = Convert.ToInt32(Reader[0]);
            // IsDefined checks for an exact match, so a combination of bits shows as its number:
            // 0x40010 shows as "262160".
            if (!Enum.IsDefined(typeof(TypeUniversalMvt), v)) return v.ToString();
            return EnumDescription.ReturnDescription((TypeUniversalMvt)v);
        }
    }
}
