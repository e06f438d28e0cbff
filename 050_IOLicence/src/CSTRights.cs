/*
 * Keeps a fixed registry of user rights, each identified by a code string. Every public static
 * field is built through D, which creates the object and stores it in _ParCode under its code;
 * FromCode uses that to map a code back to the same object, and Tous to list them all. Rights
 * compare by code ignoring case, through Equals, GetHashCode and the == and != operators, because
 * an instance read back through IXmlSerializable is a fresh object, not the registered field. The
 * nested Mouvement and Uti_Sensible classes register their codes only when their own static
 * initialisation runs, and FromCode forces that before each lookup.
 */
using System;
using System.Collections.Generic;

namespace IOLicence
{
    /// <summary>
    /// Un droit d'utilisateur. Chaque droit porte son nom de code ; les profils (table profil, colonne rights)
    /// les listent par ce nom (voir <see cref="Rights.FromString"/>).
    /// </summary>
    public sealed class CSTRights : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// This is declared above every field that calls D because static field initialisers run in
        /// text order: placed below them, it would still be null at the first D call, which would
        /// throw. The comparer ignores case, so FromCode("mesdevis") finds MESDEVIS, and two codes
        /// differing only by case would share one key.
        /// </summary>
        private static readonly Dictionary<string, CSTRights> _ParCode = new Dictionary<string, CSTRights>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Nom de code du droit (p. ex. "MESDEVIS", "Mouvement.DecoteEtVisu").</summary>
        public string Code { get; private set; }

        /// <summary>Pour la lecture XML des messages qui portent un droit (MsgLogin).</summary>
        private CSTRights()
        {
        }

        /// <summary>
        /// Used only by D. The parameterless constructor leaves Code null until ReadXml fills it.
        /// </summary>
        private CSTRights(string Code)
        {
            this.Code = Code;
        }

        /// <summary>
        /// Creates a right and registers it under its code. The indexer overwrites without error,
        /// so for a repeated code, or one differing only by case, FromCode returns the last object
        /// registered, while the earlier field keeps its own object; the two still compare equal by
        /// code. AUCUN below reuses Aucun instead of calling D, so both names denote one object.
        /// </summary>
        private static CSTRights D(string Code)
        {
            CSTRights r = new CSTRights(Code);
            _ParCode[Code] = r;
            return r;
        }

        /// <summary>Aucun droit requis.</summary>
        public static readonly CSTRights Aucun = D("Aucun");
        /// <summary>Autre écriture de <see cref="Aucun"/>.</summary>
        public static readonly CSTRights AUCUN = Aucun;

        /// <summary>
        /// Each field's code matches its name, apart from AUCUN and the nested classes, whose codes
        /// carry the class name as a prefix. Codes are whole strings: a code and its _NO
        /// counterpart, or ANNULER_DEBIT_EN_ATTENTE and AnnulDebitAttente, are separate rights that
        /// never compare equal. A new right needs only a new D line; FromCode and Tous pick it up
        /// with no other change.
        /// </summary>
        public static readonly CSTRights ACCESMAGRAT_ILLIMITE_0201 = D("ACCESMAGRAT_ILLIMITE_0201");
        public static readonly CSTRights ACCES_MODIFICATION_BONS = D("ACCES_MODIFICATION_BONS");
        public static readonly CSTRights ANNULER_DEBIT_EN_ATTENTE = D("ANNULER_DEBIT_EN_ATTENTE");
        public static readonly CSTRights ANNULER_DEBIT_EN_ATTENTE_NO = D("ANNULER_DEBIT_EN_ATTENTE_NO");
        public static readonly CSTRights AlerteStockNegatif = D("AlerteStockNegatif");
        public static readonly CSTRights AnnulDebitAttente = D("AnnulDebitAttente");
        public static readonly CSTRights AnnulDebitAttenteSans = D("AnnulDebitAttenteSans");
        public static readonly CSTRights AvoirChange = D("AvoirChange");
        public static readonly CSTRights AvoirConsult = D("AvoirConsult");
        public static readonly CSTRights BLCardsSaisieAvoirRetour = D("BLCardsSaisieAvoirRetour");
        public static readonly CSTRights CASurMarge = D("CASurMarge");
        public static readonly CSTRights CBI_Consult = D("CBI_Consult");
        public static readonly CSTRights CBI_SetValue = D("CBI_SetValue");
        public static readonly CSTRights CODE_BARRE_INCONNU = D("CODE_BARRE_INCONNU");
        public static readonly CSTRights CODE_BARRE_INCONNU_NO = D("CODE_BARRE_INCONNU_NO");
        public static readonly CSTRights COMMUN_ALLSHOPS = D("COMMUN_ALLSHOPS");
        public static readonly CSTRights CaisseDateDev = D("CaisseDateDev");
        public static readonly CSTRights CaisseDateFin = D("CaisseDateFin");
        public static readonly CSTRights CaissePanneFCAccept = D("CaissePanneFCAccept");
        public static readonly CSTRights CaissePanneFCRefus = D("CaissePanneFCRefus");
        public static readonly CSTRights CanTransfStock = D("CanTransfStock");
        public static readonly CSTRights CartPriv_Consult = D("CartPriv_Consult");
        public static readonly CSTRights CartPriv_SetValue = D("CartPriv_SetValue");
        public static readonly CSTRights Change_Monnaie_Consult = D("Change_Monnaie_Consult");
        public static readonly CSTRights Change_Monnaie_SetValue = D("Change_Monnaie_SetValue");
        public static readonly CSTRights CoCdFDocumCom = D("CoCdFDocumCom");
        public static readonly CSTRights CommandInterneEntrant = D("CommandInterneEntrant");
        public static readonly CSTRights CommandInterneMultiMagasin = D("CommandInterneMultiMagasin");
        public static readonly CSTRights CommandInterneSortant = D("CommandInterneSortant");
        public static readonly CSTRights CommandeFournisseurModificationDeReceptionDeCommande = D("CommandeFournisseurModificationDeReceptionDeCommande");
        public static readonly CSTRights Connexion = D("Connexion");
        public static readonly CSTRights CtrlPaiementPartiel_Consult = D("CtrlPaiementPartiel_Consult");
        public static readonly CSTRights CtrlPaiementPartiel_SetValue = D("CtrlPaiementPartiel_SetValue");
        public static readonly CSTRights DROIT_BON_AJUSTEMENT_STOCK = D("DROIT_BON_AJUSTEMENT_STOCK");
        public static readonly CSTRights DROIT_BON_CREATION_MODELE = D("DROIT_BON_CREATION_MODELE");
        public static readonly CSTRights DROIT_BON_DEMANDE_ETIQUETTES = D("DROIT_BON_DEMANDE_ETIQUETTES");
        public static readonly CSTRights DROIT_BON_PRIX = D("DROIT_BON_PRIX");
        public static readonly CSTRights DROIT_BON_RECEPTIONS = D("DROIT_BON_RECEPTIONS");
        public static readonly CSTRights DROIT_BON_RETOURS_FOURNISSEUR = D("DROIT_BON_RETOURS_FOURNISSEUR");
        public static readonly CSTRights DROIT_BON_STOCK_INITIAL = D("DROIT_BON_STOCK_INITIAL");
        public static readonly CSTRights DROIT_BON_TRANSFERTS_FOURNISSEURS = D("DROIT_BON_TRANSFERTS_FOURNISSEURS");
        public static readonly CSTRights DevisSaisieAvoirRetour = D("DevisSaisieAvoirRetour");
        public static readonly CSTRights Devise_Consult = D("Devise_Consult");
        public static readonly CSTRights Devise_Modif = D("Devise_Modif");
        public static readonly CSTRights Drt_UpdDataVente = D("Drt_UpdDataVente");
        public static readonly CSTRights Eav_ImprimerPrepasInfos = D("Eav_ImprimerPrepasInfos");
        public static readonly CSTRights Eav_RecevoirPrepasInfos = D("Eav_RecevoirPrepasInfos");
        public static readonly CSTRights EmissionTransfertDepot = D("EmissionTransfertDepot");
        public static readonly CSTRights EmissionTransfertRetourMag = D("EmissionTransfertRetourMag");
        public static readonly CSTRights EmissionTransfertServiceMag = D("EmissionTransfertServiceMag");
        public static readonly CSTRights EmissionTransfertToutDepot = D("EmissionTransfertToutDepot");
        public static readonly CSTRights EntreeEditerBon = D("EntreeEditerBon");
        public static readonly CSTRights EntreeReceptions = D("EntreeReceptions");
        public static readonly CSTRights Ferme = D("Ferme");
        public static readonly CSTRights Forfait_Consult = D("Forfait_Consult");
        public static readonly CSTRights Forfait_Modif = D("Forfait_Modif");
        public static readonly CSTRights FraisApproche = D("FraisApproche");
        public static readonly CSTRights GestProd = D("GestProd");
        public static readonly CSTRights GestRetourMair = D("GestRetourMair");
        public static readonly CSTRights GestionNF525_Admin_Auditeur = D("GestionNF525_Admin_Auditeur");
        public static readonly CSTRights GestionStock = D("GestionStock");
        public static readonly CSTRights GestionVte_ForceApresRelacheModWrite = D("GestionVte_ForceApresRelacheModWrite");
        public static readonly CSTRights GestionVte_ModhistoWrite = D("GestionVte_ModhistoWrite");
        public static readonly CSTRights Infini = D("Infini");
        public static readonly CSTRights MESCDECLIENT = D("MESCDECLIENT");
        public static readonly CSTRights MESDEVIS = D("MESDEVIS");
        public static readonly CSTRights METTRE_DEBIT_EN_ATTENTE = D("METTRE_DEBIT_EN_ATTENTE");
        public static readonly CSTRights METTRE_DEBIT_EN_ATTENTE_NO = D("METTRE_DEBIT_EN_ATTENTE_NO");
        public static readonly CSTRights MODIFIER_LES_PRIX_DE_VENTE_DANS_LES_TICKETS = D("MODIFIER_LES_PRIX_DE_VENTE_DANS_LES_TICKETS");
        public static readonly CSTRights MODIFIER_LES_PRIX_DE_VENTE_UNITAIRES_DANS_LES_TICKETS = D("MODIFIER_LES_PRIX_DE_VENTE_UNITAIRES_DANS_LES_TICKETS");
        public static readonly CSTRights Magasin_Reception = D("Magasin_Reception");
        public static readonly CSTRights ModeIndependant = D("ModeIndependant");
        public static readonly CSTRights ModeON = D("ModeON");
        public static readonly CSTRights ModeSSFICHIERS = D("ModeSSFICHIERS");
        public static readonly CSTRights ModificationClientVisible = D("ModificationClientVisible");
        public static readonly CSTRights Monnaie_Rendu_Consult = D("Monnaie_Rendu_Consult");
        public static readonly CSTRights Monnaie_Rendu_SetValue = D("Monnaie_Rendu_SetValue");
        public static readonly CSTRights Mouvement_Achat_Commande = D("Mouvement_Achat_Commande");
        public static readonly CSTRights Mouvement_Achat_Facture = D("Mouvement_Achat_Facture");
        public static readonly CSTRights Mouvements_SAISIE = D("Mouvements_SAISIE");
        public static readonly CSTRights OfflineStockNegatif = D("OfflineStockNegatif");
        public static readonly CSTRights PAS_D_ARTICLE_MAIS_ARTICLE_LIERER = D("PAS_D_ARTICLE_MAIS_ARTICLE_LIERER");
        public static readonly CSTRights PAS_D_ARTICLE_MAIS_ARTICLE_LIERER_NO = D("PAS_D_ARTICLE_MAIS_ARTICLE_LIERER_NO");
        public static readonly CSTRights PAS_EN_ARTICLE = D("PAS_EN_ARTICLE");
        public static readonly CSTRights PAS_EN_ARTICLE_NO = D("PAS_EN_ARTICLE_NO");
        public static readonly CSTRights PRIX_DE_VENTE_LIBRE = D("PRIX_DE_VENTE_LIBRE");
        public static readonly CSTRights PRIX_DE_VENTE_LIBRE_NO = D("PRIX_DE_VENTE_LIBRE_NO");
        public static readonly CSTRights Permanent = D("Permanent");
        public static readonly CSTRights PouvoirFCAAccept = D("PouvoirFCAAccept");
        public static readonly CSTRights PouvoirFCARefus = D("PouvoirFCARefus");
        public static readonly CSTRights PrixCatalogueFournisseur = D("PrixCatalogueFournisseur");
        public static readonly CSTRights PvDepositaire_Change = D("PvDepositaire_Change");
        public static readonly CSTRights PvDepositaire_Consult = D("PvDepositaire_Consult");
        public static readonly CSTRights QUESTION_VENTE_ARTICLE = D("QUESTION_VENTE_ARTICLE");
        public static readonly CSTRights QUESTION_VENTE_QUARANTAINE = D("QUESTION_VENTE_QUARANTAINE");
        public static readonly CSTRights QUESTION_VENTE_RUPTURE = D("QUESTION_VENTE_RUPTURE");
        public static readonly CSTRights QUESTION_VENTE_SOUS_FAMILLE = D("QUESTION_VENTE_SOUS_FAMILLE");
        public static readonly CSTRights RCV_Consult = D("RCV_Consult");
        public static readonly CSTRights RCV_Modif = D("RCV_Modif");
        public static readonly CSTRights REMISES__SAISIE_LIBELLE_OBLIGATOIRE = D("REMISES__SAISIE_LIBELLE_OBLIGATOIRE");
        public static readonly CSTRights REPGESTION_BASE_UTILITAIRE_MAJRECCDEBAR = D("REPGESTION_BASE_UTILITAIRE_MAJRECCDEBAR");
        public static readonly CSTRights RIGHT_CHGTPRIX = D("RIGHT_CHGTPRIX");
        public static readonly CSTRights RIGHT_CORRECTIONS = D("RIGHT_CORRECTIONS");
        public static readonly CSTRights RIGHT_DEMETIQUETTES = D("RIGHT_DEMETIQUETTES");
        public static readonly CSTRights RIGHT_INVENTAIRE = D("RIGHT_INVENTAIRE");
        public static readonly CSTRights RIGHT_RECEPTION = D("RIGHT_RECEPTION");
        public static readonly CSTRights RIGHT_RETFOURNISSEUR = D("RIGHT_RETFOURNISSEUR");
        public static readonly CSTRights RIGHT_TARIFICATIONS = D("RIGHT_TARIFICATIONS");
        public static readonly CSTRights RRA_Consult = D("RRA_Consult");
        public static readonly CSTRights RRA_Modif = D("RRA_Modif");
        public static readonly CSTRights RRC_Consult = D("RRC_Consult");
        public static readonly CSTRights RRC_Fid_Consult = D("RRC_Fid_Consult");
        public static readonly CSTRights RRC_Fid_End = D("RRC_Fid_End");
        public static readonly CSTRights RRC_Monnaie_Consult = D("RRC_Monnaie_Consult");
        public static readonly CSTRights RRC_Monnaie_SetValue = D("RRC_Monnaie_SetValue");
        public static readonly CSTRights RRC_Releve_Change = D("RRC_Releve_Change");
        public static readonly CSTRights RRC_Releve_Consul = D("RRC_Releve_Consul");
        public static readonly CSTRights RRD_Change = D("RRD_Change");
        public static readonly CSTRights RRD_Consult = D("RRD_Consult");
        public static readonly CSTRights RRR_Change = D("RRR_Change");
        public static readonly CSTRights RRR_Consult = D("RRR_Consult");
        public static readonly CSTRights RRT_Change = D("RRT_Change");
        public static readonly CSTRights RRT_Consult = D("RRT_Consult");
        public static readonly CSTRights R_Regle_Cheque_Consult = D("R_Regle_Cheque_Consult");
        public static readonly CSTRights R_Regle_Cheque_Modif = D("R_Regle_Cheque_Modif");
        public static readonly CSTRights RegleCerfaConsult = D("RegleCerfaConsult");
        public static readonly CSTRights RegleCerfaModif = D("RegleCerfaModif");
        public static readonly CSTRights Reglement_CarteCredit_Consult = D("Reglement_CarteCredit_Consult");
        public static readonly CSTRights Reglement_CarteCredit_SetValue = D("Reglement_CarteCredit_SetValue");
        public static readonly CSTRights Reglement_CarteDebit_Consult = D("Reglement_CarteDebit_Consult");
        public static readonly CSTRights Reglement_CarteDebit_SetValue = D("Reglement_CarteDebit_SetValue");
        public static readonly CSTRights Reglement_Identification_Consult = D("Reglement_Identification_Consult");
        public static readonly CSTRights Reglement_Identification_Modif = D("Reglement_Identification_Modif");
        public static readonly CSTRights RembEsp_Consul = D("RembEsp_Consul");
        public static readonly CSTRights RembEsp_NonChange = D("RembEsp_NonChange");
        public static readonly CSTRights Rend_Esp_Change = D("Rend_Esp_Change");
        public static readonly CSTRights Rend_Esp_Consult = D("Rend_Esp_Consult");
        public static readonly CSTRights RenduCerfaConsult = D("RenduCerfaConsult");
        public static readonly CSTRights RenduCerfaModif = D("RenduCerfaModif");
        public static readonly CSTRights Rendu_Cheque_Consult = D("Rendu_Cheque_Consult");
        public static readonly CSTRights Rendu_Cheque_SetValue = D("Rendu_Cheque_SetValue");
        public static readonly CSTRights Rendu_RCV_Consult = D("Rendu_RCV_Consult");
        public static readonly CSTRights Rendu_RCV_Modif = D("Rendu_RCV_Modif");
        public static readonly CSTRights Rendu_RRT_Change = D("Rendu_RRT_Change");
        public static readonly CSTRights Rendu_RRT_Consult = D("Rendu_RRT_Consult");
        public static readonly CSTRights Rendu_Releve_Change = D("Rendu_Releve_Change");
        public static readonly CSTRights Rendu_Releve_Consult = D("Rendu_Releve_Consult");
        public static readonly CSTRights Rendu_Residence_Consult = D("Rendu_Residence_Consult");
        public static readonly CSTRights Rendu_Residence_Modif = D("Rendu_Residence_Modif");
        public static readonly CSTRights Residence_Consult = D("Residence_Consult");
        public static readonly CSTRights Residence_Modif = D("Residence_Modif");
        public static readonly CSTRights Right_Can_Choose_Every_Mag = D("Right_Can_Choose_Every_Mag");
        public static readonly CSTRights Right_MaintenanceAvencee = D("Right_MaintenanceAvencee");
        public static readonly CSTRights SAISIE_VENTE_ARTICLE = D("SAISIE_VENTE_ARTICLE");
        public static readonly CSTRights SAISIE_VENTE_QUARANTAINE = D("SAISIE_VENTE_QUARANTAINE");
        public static readonly CSTRights SAISIE_VENTE_RUPTURE = D("SAISIE_VENTE_RUPTURE");
        public static readonly CSTRights SAISIE_VENTE_SOUS_FAMILLE = D("SAISIE_VENTE_SOUS_FAMILLE");
        public static readonly CSTRights STOCK_INSUFFISNT = D("STOCK_INSUFFISNT");
        public static readonly CSTRights STOCK_INSUFFISNT_NO = D("STOCK_INSUFFISNT_NO");
        public static readonly CSTRights Supprime = D("Supprime");
        public static readonly CSTRights V = D("V");
        public static readonly CSTRights Vente_Fast = D("Vente_Fast");
        public static readonly CSTRights Vente_Fast_Stock_Negatif = D("Vente_Fast_Stock_Negatif");
        public static readonly CSTRights Vente_Force = D("Vente_Force");
        public static readonly CSTRights Vente_Force_Stock_Negatif = D("Vente_Force_Stock_Negatif");
        public static readonly CSTRights VersementPartiel_Change = D("VersementPartiel_Change");
        public static readonly CSTRights VersementPartiel_Consult = D("VersementPartiel_Consult");
        public static readonly CSTRights Versement_Monnaie_Consult = D("Versement_Monnaie_Consult");
        public static readonly CSTRights Versement_Monnaie_SetValue = D("Versement_Monnaie_SetValue");
        public static readonly CSTRights VisualiserHistoCommandeClient = D("VisualiserHistoCommandeClient");
        public static readonly CSTRights VisualiserHistoCommandeDevis = D("VisualiserHistoCommandeDevis");
        public static readonly CSTRights VisualiserHistoCommandeFournisseur = D("VisualiserHistoCommandeFournisseur");
        public static readonly CSTRights VisualiserHistoEmissionTransfert = D("VisualiserHistoEmissionTransfert");
        public static readonly CSTRights VisualiserHistoReceptionTransfert = D("VisualiserHistoReceptionTransfert");
        public static readonly CSTRights VisualiserHistoRetrocession = D("VisualiserHistoRetrocession");
        public static readonly CSTRights VisualiserHistoreceptionFournisseur = D("VisualiserHistoreceptionFournisseur");
        public static readonly CSTRights WriteReceptionEnAttente = D("WriteReceptionEnAttente");
        public static readonly CSTRights accesGable = D("accesGable");
        public static readonly CSTRights accesGetstockEditBonMvt = D("accesGetstockEditBonMvt");
        public static readonly CSTRights accesGetstockEtiquetteMvt = D("accesGetstockEtiquetteMvt");
        public static readonly CSTRights accesGetstockTransfert = D("accesGetstockTransfert");
        public static readonly CSTRights accesGetstockTransfertSgbdm = D("accesGetstockTransfertSgbdm");
        public static readonly CSTRights accesGetstockValorisation = D("accesGetstockValorisation");
        /// <summary>
        /// All static field initialisers of CSTRights run before _ParCode is first read, so every
        /// top-level code above is registered by the time FromCode looks one up.
        /// </summary>
        public static readonly CSTRights replication_utilitaire = D("replication_utilitaire");

        /// <summary>Droits des mouvements de stock.</summary>
        public static class Mouvement
        {
            /// <summary>
            /// Its code carries the "Mouvement." prefix, so it cannot meet a top-level code.
            /// Calling D from here initialises CSTRights first, so _ParCode exists. The entry
            /// appears only when Mouvement's own initialisation runs, on first use of this field or
            /// on the forced run in FromCode.
            /// </summary>
            public static readonly CSTRights DecoteEtVisu = D("Mouvement.DecoteEtVisu");
        }

        /// <summary>Droits des utilitaires sensibles.</summary>
        public static class Uti_Sensible
        {
            /// <summary>
            /// These follow the same pattern as Mouvement: both codes start with "Uti_Sensible."
            /// and join _ParCode only once this class is initialised.
            /// </summary>
            public static readonly CSTRights BON_MARCHANDISES_EPUISVALIDE = D("Uti_Sensible.BON_MARCHANDISES_EPUISVALIDE");
            public static readonly CSTRights BON_MARCHANDISES_EPUISVALIDE_SANSAUTORISATION = D("Uti_Sensible.BON_MARCHANDISES_EPUISVALIDE_SANSAUTORISATION");
        }

        /// <summary>Le droit de ce nom de code, ou null s'il n'existe pas.</summary>
        public static CSTRights FromCode(string Code)
        {
            // Nested classes are initialised on first use: touch them so that their codes are known.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Mouvement).TypeHandle);
            // The runtime runs a type's initialiser at most once, so after the first lookup these
            // calls cost only a check.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Uti_Sensible).TypeHandle);
            CSTRights r;
            // Trim lets padded input match, so FromCode("  MESDEVIS ") returns MESDEVIS. Case is
            // ignored through the dictionary's comparer, and an unknown code yields null. A null
            // Code throws NullReferenceException at Trim, before any lookup.
            return _ParCode.TryGetValue(Code.Trim(), out r) ? r : null;
        }

        /// <summary>Tous les droits connus (sauf <see cref="Aucun"/>).</summary>
        public static IEnumerable<CSTRights> Tous()
        {
            // This call is made only for its side effect of forcing the nested classes'
            // initialisation, so that their three rights appear in the list. As an iterator body,
            // this runs on the first MoveNext, not when Tous is called. The order follows
            // _ParCode's enumeration, which Dictionary does not guarantee.
            FromCode("Aucun");
            // r != Aucun uses the overloaded operator, so it compares codes ignoring case. AUCUN
            // is the same object and has no entry of its own, so "Aucun" is skipped once.
            foreach (CSTRights r in _ParCode.Values)
                if (r != Aucun) yield return r;
        }

        /// <summary>Le libellé du droit : son nom de code (aucun texte n'est inventé).</summary>
        public string ReturnDescription()
        {
            // Returns the raw code, for example "Mouvement.DecoteEtVisu" for the nested right, or
            // null for an instance whose ReadXml has not run.
            return Code;
        }

        public override string ToString()
        {
            // Same as ReturnDescription, so string formatting and debugger views show the code.
            return Code;
        }

        // A right read back from XML is another object: rights compare by their code.
        public override bool Equals(object obj)
        {
            // A null or non-CSTRights argument fails the cast and gives false. Codes compare
            // ignoring case, so a right read from XML as "mesdevis" equals MESDEVIS even though it
            // is a different object.
            CSTRights r = obj as CSTRights;
            return r != null && string.Equals(r.Code, Code, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Hashes with the same comparer as Equals, so equal rights share a hash and work as
            // keys in hash-based collections. The ?? "" keeps an instance with a null Code, as the
            // parameterless constructor leaves it, from throwing.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Code ?? "");
        }

        public static bool operator ==(CSTRights a, CSTRights b)
        {
            // ReferenceEquals first settles two cases as true: the same object, and both null. If
            // only a is null the result is false; otherwise Equals decides, and it returns false
            // for a null b. Writing a == null here would recurse into this operator.
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(CSTRights a, CSTRights b)
        {
            // Defined through == so the two operators never disagree.
            return !(a == b);
        }

        /// <summary>
        /// IXmlSerializable expects this method to return null; no schema is published for a right.
        /// </summary>
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Reads the text of the current element and moves past its end tag. The result is a
            // new object outside _ParCode, not the registered field, and it equals that field only
            // through the code comparison above. So compare with == or Equals, not
            // ReferenceEquals.
            Code = reader.ReadElementContentAsString();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes only the code as text; the serializer writes the enclosing element, which
            // ReadXml then reads back. Round trip: MESDEVIS is written as the element text
            // MESDEVIS, read back with Code "MESDEVIS", and compares equal to CSTRights.MESDEVIS.
            writer.WriteString(Code);
        }
    }
}
