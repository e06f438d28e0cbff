using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Browse;
using IOLicence;
using LienSGBDM;
using Listes;
using LoadResources;
using Mouvements.Utilitaires;
using norteRo.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements
{
    public partial class ListeMouvements : TelleLio.Lieur.IFormLier
    {
        /// <summary>
        /// Colonne d'une liste : titre, champ lu, format.
        /// </summary>
        private static BrowseColumnHeader Col(string Texte, string Champ, ColumnCasing Format = ColumnCasing.Texte, bool Total = false)
        {
            BrowseColumnHeader c = new BrowseColumnHeader();
            c.Text = LoadPack.Translate(Texte);
            c.ChampSQL = Champ;
            c.FormatChamp = Format;
            c.AutoTotal = Total;
            if (Format != ColumnCasing.Texte && Format != ColumnCasing.Date) c.ColAlign = ContentAlignment.MiddleRight;
            return c;
        }

        private static BStyle Style(Color Fond)
        {
            BStyle s = new BStyle();
            s.BackColor = Fond;
            return s;
        }

        private static Browse.Browse Liste(string Table, string Reference, string Colonnes, params BrowseColumnHeader[] Cols)
        {
            Browse.Browse b = new Browse.Browse();
            b.Dock = DockStyle.Fill;
            b.SqlAddTable = Table;
            b.SqlChampDeReference = Reference;
            b.SqlAddColSelect = Colonnes;
            b.MultiSelect = true;
            foreach (BrowseColumnHeader c in Cols) b.Columns.Add(c);
            // Après les colonnes : la ligne des totaux prend le nombre de colonnes du moment.
            b.LigneTotal = true;
            return b;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            imageList1 = new ImageList(components);
            imageMenu = new ImageList(components);
            imageMenu.ImageSize = new Size(32, 32);

            #region Commandes fournisseurs
            bColumnCdeCol = Col("Etat", "e.maj", ColumnCasing.ImageIndex);
            bColumnCdeNoCom = Col("N° de bon", "e.code_ent", ColumnCasing.Entier);
            bColumnCdeCodeEntCde = Col("Bon lié", "", ColumnCasing.Entier);
            bColumnCdeDate = Col("Date", "e.date_ent", ColumnCasing.Date);
            bColumnCdeMag = Col("Magasin", "m.nom");
            bColumnCdeFourn = Col("Fournisseur", "f.nom");
            bColumnCdeType = Col("Type", "e.flag_type", ColumnCasing.Entier);
            bColumnCdeLib = Col("Libellé", "e.libelle");
            bColumnCdeQtCom = Col("Commandée", "t.qt_cde", ColumnCasing.Quantite, true);
            bColumnCdeQtRest = Col("Reste", "t.qt_cde - t.qt_liv - t.qt_ann", ColumnCasing.Quantite, true);
            bColumnCdeQtRec = Col("Reçue", "t.qt_liv", ColumnCasing.Quantite, true);
            bColumnCdeQtAnn = Col("Annulée", "t.qt_ann", ColumnCasing.Quantite, true);
            bColumnCdePa = Col("P.A. reçu", "t.pa_liv", ColumnCasing.Monetaire, true);
            bColumnCdePaRest = Col("P.A. reste", "t.pa_cde - t.pa_liv - t.pa_ann", ColumnCasing.Monetaire, true);
            bColumnCdePaTheo = Col("P.A. commandé", "t.pa_cde", ColumnCasing.Monetaire, true);
            bColumnCdePvTheo = Col("P.V.T.T.C.", "t.pv_cde", ColumnCasing.Monetaire, true);
            bColumnCdePvHTTheo = Col("P.V.H.T.", "t.pvht_cde", ColumnCasing.Monetaire, true);
            bColumnCdeSymb2 = Col("Monnaie", "m.symbole");
            bCoefCde = Col("Coef.", "e.coef_pa", ColumnCasing.Decimal);
            bTagCdeCRC = Col("Tag", "e.tag");
            bCdeEtiquette = Col("Etiquettes", "e.etiquette", ColumnCasing.Entier);
            bCdeNote = Col("Note", "e.note");
            browseCde = Liste("entcde AS e LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin) "
                + "LEFT JOIN fournisseur AS f ON (f.no_fournisseur = e.no_fournisseur) "
                + "LEFT JOIN (SELECT l.no_entcde, SUM(d.qt_cde) AS qt_cde, SUM(d.qt_liv) AS qt_liv, SUM(d.qt_ann) AS qt_ann, "
                + "SUM(d.qt_cde * d.pa) AS pa_cde, SUM(d.qt_liv * d.pa) AS pa_liv, SUM(d.qt_ann * d.pa) AS pa_ann, "
                + "SUM(d.qt_cde * d.pv) AS pv_cde, SUM(d.qt_cde * d.pv_ht) AS pvht_cde "
                + "FROM ligcde AS l JOIN detcde AS d ON (d.no_ligcde = l.no_ligcde) GROUP BY l.no_entcde) AS t ON (t.no_entcde = e.no_entcde)",
                "e.no_entcde", "e.no_collection, e.no_magasin, e.entmulti, e.annulation, e.code_ent",
                bColumnCdeCol, bColumnCdeNoCom, bColumnCdeCodeEntCde, bColumnCdeDate, bColumnCdeMag, bColumnCdeFourn,
                bColumnCdeType, bColumnCdeLib, bColumnCdeQtCom, bColumnCdeQtRest, bColumnCdeQtRec, bColumnCdeQtAnn,
                bColumnCdePa, bColumnCdePaRest, bColumnCdePaTheo, bColumnCdePvTheo, bColumnCdePvHTTheo, bColumnCdeSymb2,
                bCoefCde, bTagCdeCRC, bCdeEtiquette, bCdeNote);
            browseCde.SqlAddOrder = "e.date_ent DESC, e.code_ent DESC";
            #endregion

            #region Lignes de commandes
            bColumnLigCdeCodeLigne = Col("Ligne", "l.code_ligne", ColumnCasing.Entier);
            bColumnLigCdeCodeMod = Col("Modèle", "m.code_modele");
            bCodeRefcde = Col("Référence", "m.reference");
            bColumnLigCdeLibMod = Col("Libellé", "m.libelle");
            bColumnLigCdeLibCrit = Col("Critère", "c.libelle");
            bColumnLigCdeRFS = Col("Sous-famille", "rfs.libelle");
            bColumnLigCdeMarque = Col("Marque", "mf.libelle");
            bColumnLigCdeCat1 = Col("Catégorie 1", "c1.libelle");
            bColumnLigCdeCat2 = Col("Catégorie 2", "c2.libelle");
            bColumnLigCdeCat3 = Col("Catégorie 3", "c3.libelle");
            bColumnLigCdeCat4 = Col("Catégorie 4", "c4.libelle");
            bColumnLigCdeSaison = Col("Saison", "s.libelle");
            bColumnLigCdeCollection = Col("Collection", "col.libelle");
            bColumnLigCdeDateLiv = Col("Livraison", "l.date_liv", ColumnCasing.Date);
            bColumnLigCdeQtCde = Col("Commandée", "(SELECT SUM(d.qt_cde) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Quantite, true);
            bColumnLigCdeQtRest = Col("Reste", "(SELECT SUM(d.qt_cde - d.qt_liv - d.qt_ann) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Quantite, true);
            bColumnLigCdeQtRLiv = Col("Reçue", "(SELECT SUM(d.qt_liv) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Quantite, true);
            bColumnLigCdeQtAnn = Col("Annulée", "(SELECT SUM(d.qt_ann) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Quantite, true);
            bColumnLigCdePa = Col("P.A.", "(SELECT SUM(d.qt_cde * d.pa) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Monetaire, true);
            bColumnLigCdePv = Col("P.V.T.T.C.", "(SELECT SUM(d.qt_cde * d.pv) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Monetaire, true);
            bColumnLigCdePvHt = Col("P.V.H.T.", "(SELECT SUM(d.qt_cde * d.pv_ht) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Monetaire, true);
            bPamcde = Col("P.A. moyen", "(SELECT sdiv(SUM(d.qt_cde * d.pa), SUM(d.qt_cde)) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Monetaire);
            bPvmcde = Col("P.V. moyen", "(SELECT sdiv(SUM(d.qt_cde * d.pv), SUM(d.qt_cde)) FROM detcde AS d WHERE d.no_ligcde = l.no_ligcde)", ColumnCasing.Monetaire);
            bligcdetag = Col("Tag", "l.tag");
            browseLigCde = Liste("ligcde AS l " + JointuresModele("l") + " LEFT JOIN entcde AS e ON (e.no_entcde = l.no_entcde) LEFT JOIN magasin AS mag ON (mag.no_magasin = e.no_magasin)",
                "l.no_ligcde", "l.no_critmod",
                bColumnLigCdeCodeLigne, bColumnLigCdeCodeMod, bCodeRefcde, bColumnLigCdeLibMod, bColumnLigCdeLibCrit, bColumnLigCdeRFS,
                bColumnLigCdeMarque, bColumnLigCdeCat1, bColumnLigCdeCat2, bColumnLigCdeCat3, bColumnLigCdeCat4, bColumnLigCdeSaison,
                bColumnLigCdeCollection, bColumnLigCdeDateLiv, bColumnLigCdeQtCde, bColumnLigCdeQtRest, bColumnLigCdeQtRLiv,
                bColumnLigCdeQtAnn, bColumnLigCdePa, bColumnLigCdePv, bColumnLigCdePvHt, bPamcde, bPvmcde, bligcdetag);
            browseLigCde.SqlAddWhere = "FALSE";
            browseLigCde.SqlAddOrder = "l.code_ligne";
            #endregion

            #region Réceptions
            bColumnRecColl = Col("Etat", "e.maj", ColumnCasing.ImageIndex);
            bColumnRecCodeEnt = Col("N° de bon", "e.code_ent", ColumnCasing.Entier);
            bColumnRecCodeEntCde = Col("Commande", "", ColumnCasing.Entier);
            bColumnRecDateLiv = Col("Date", "e.date_ent", ColumnCasing.Date);
            bColumnRecMag = Col("Magasin", "mag.nom");
            bColumnRecFourn = Col("Fournisseur", "f.nom");
            bColumnRecType = Col("Type", "e.flag_type", ColumnCasing.Entier);
            bColumnRecLib = Col("Libellé", "e.libelle");
            bColumnRecFrais = Col("Frais", "e.frais", ColumnCasing.Monetaire, true);
            bColumnRecQtLiv = Col("Quantité", "t.qt_liv", ColumnCasing.Quantite, true);
            bColumnRecPa = Col("P.A.", "t.pa", ColumnCasing.Monetaire, true);
            bColumnRecPv = Col("P.V.T.T.C.", "t.pv", ColumnCasing.Monetaire, true);
            bColumnRecPvHT = Col("P.V.H.T.", "t.pvht", ColumnCasing.Monetaire, true);
            bColumnRecCoeff = Col("Coef.", "e.coef_pa", ColumnCasing.Decimal);
            bColumnRecSymb2 = Col("Monnaie", "mag.symbole");
            bColumnRecEcheance = Col("Echéances", "(SELECT CASE WHEN COUNT(*) = 0 THEN 6 WHEN SUM(ec.regle) >= SUM(ec.montant) THEN 5 "
                + "WHEN MIN(ec.date_ech) < now() THEN 3 ELSE 4 END FROM echeance AS ec WHERE ec.no_entmvt = e.no_entmvt)", ColumnCasing.ImageIndex);
            bTagMvt = Col("Tag", "e.tag");
            bRecTagCde = Col("Tag commande", "(SELECT ecde.tag FROM entcde AS ecde WHERE ecde.no_entcde = e.no_entcde)");
            bRecTagCRC = Col("Bon technique", "e.no_entech", ColumnCasing.Entier);
            bFrais = Col("Frais de ligne", "t.frais", ColumnCasing.Monetaire, true);
            bCoefPaTaxe = Col("Coef. taxe", "e.coef_pa", ColumnCasing.Decimal);
            bRecEtiquette = Col("Etiquettes", "e.etiquette", ColumnCasing.Entier);
            bPrixModif = Col("Prix modifiés", "e.prixmodif", ColumnCasing.Entier);
            bRecNote = Col("Note", "e.note");
            browseRec = Liste("entmvt AS e LEFT JOIN magasin AS mag ON (mag.no_magasin = e.no_magasin) "
                + "LEFT JOIN fournisseur AS f ON (f.no_fournisseur = e.no_fournisseur) "
                + "LEFT JOIN (SELECT l.no_entmvt, SUM(d.qt_liv) AS qt_liv, SUM(d.qt_liv * d.pa) AS pa, SUM(d.qt_liv * d.pv) AS pv, "
                + "SUM(d.qt_liv * d.pv_ht) AS pvht, SUM(d.frais) AS frais "
                + "FROM ligmvt AS l JOIN detmvt AS d ON (d.no_ligmvt = l.no_ligmvt) GROUP BY l.no_entmvt) AS t ON (t.no_entmvt = e.no_entmvt)",
                "e.no_entmvt", "e.no_collection, e.no_magasin, e.entmulti, e.annulation, e.flag_type, e.code_ent",
                bColumnRecColl, bColumnRecCodeEnt, bColumnRecCodeEntCde, bColumnRecDateLiv, bColumnRecMag, bColumnRecFourn,
                bColumnRecType, bColumnRecLib, bColumnRecFrais, bColumnRecQtLiv, bColumnRecPa, bColumnRecPv, bColumnRecPvHT,
                bColumnRecCoeff, bColumnRecSymb2, bColumnRecEcheance, bTagMvt, bRecTagCde, bRecTagCRC, bFrais, bCoefPaTaxe,
                bRecEtiquette, bPrixModif, bRecNote);
            browseRec.SqlAddOrder = "e.date_ent DESC, e.code_ent DESC";
            #endregion

            #region Lignes de réceptions
            bColumnLigRecCodeLig = Col("Ligne", "l.code_ligne", ColumnCasing.Entier);
            bColumnLigRecLigCde = Col("Ligne de commande", "lcde.code_ligne", ColumnCasing.Entier);
            bColumnLigRecCodeMod = Col("Modèle", "m.code_modele");
            bCodeRefrec = Col("Référence", "m.reference");
            bColumnLigRecLibMod = Col("Libellé", "m.libelle");
            bColumnLigRecLibCrit = Col("Critère", "c.libelle");
            bColumnLigRecMarque = Col("Marque", "mf.libelle");
            bColumnLigRecRFS = Col("Sous-famille", "rfs.libelle");
            bColumnLigRecCat1 = Col("Catégorie 1", "c1.libelle");
            bColumnLigRecCat2 = Col("Catégorie 2", "c2.libelle");
            bColumnLigRecCat3 = Col("Catégorie 3", "c3.libelle");
            bColumnLigRecCat4 = Col("Catégorie 4", "c4.libelle");
            bColumnLigRecSaison = Col("Saison", "s.libelle");
            bColumnLigRecColl = Col("Collection", "col.libelle");
            bColumnLigRecQtLiv = Col("Quantité", "(SELECT SUM(d.qt_liv) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Quantite, true);
            bColumnLigRecPa = Col("P.A.", "(SELECT SUM(d.qt_liv * d.pa) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Monetaire, true);
            bColumnLigRecPv = Col("P.V.T.T.C.", "(SELECT SUM(d.qt_liv * d.pv) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Monetaire, true);
            bColumnLigRecPvHT = Col("P.V.H.T.", "(SELECT SUM(d.qt_liv * d.pv_ht) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Monetaire, true);
            bPamrec = Col("P.A. moyen", "(SELECT sdiv(SUM(d.qt_liv * d.pa), SUM(d.qt_liv)) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Monetaire);
            bPvmrec = Col("P.V. moyen", "(SELECT sdiv(SUM(d.qt_liv * d.pv), SUM(d.qt_liv)) FROM detmvt AS d WHERE d.no_ligmvt = l.no_ligmvt)", ColumnCasing.Monetaire);
            bligmvttag = Col("Tag", "l.tag");
            browseLigRec = Liste("ligmvt AS l " + JointuresModele("l") + " LEFT JOIN ligcde AS lcde ON (lcde.no_ligcde = l.no_ligcde) "
                + "LEFT JOIN entmvt AS e ON (e.no_entmvt = l.no_entmvt) LEFT JOIN magasin AS mag ON (mag.no_magasin = e.no_magasin)",
                "l.no_ligmvt", "l.no_critmod",
                bColumnLigRecCodeLig, bColumnLigRecLigCde, bColumnLigRecCodeMod, bCodeRefrec, bColumnLigRecLibMod, bColumnLigRecLibCrit,
                bColumnLigRecMarque, bColumnLigRecRFS, bColumnLigRecCat1, bColumnLigRecCat2, bColumnLigRecCat3, bColumnLigRecCat4,
                bColumnLigRecSaison, bColumnLigRecColl, bColumnLigRecQtLiv, bColumnLigRecPa, bColumnLigRecPv, bColumnLigRecPvHT,
                bPamrec, bPvmrec, bligmvttag);
            browseLigRec.SqlAddWhere = "FALSE";
            browseLigRec.SqlAddOrder = "l.code_ligne";
            #endregion

            #region Transferts, commandes internes, devis, commandes clients, rétrocessions
            bTraCollection = Col("Etat", "mm.maj", ColumnCasing.ImageIndex);
            // Deux champs lus (code, genre) : la colonne reçoit un tableau, pas un nombre à cumuler.
            bTraCodeEnt = Col("N° de bon", "");
            bEntete = Col("Entête", "", ColumnCasing.Entier);
            bTraDate = Col("Date", "mm.date_ent", ColumnCasing.Date);
            bTraDateValidation = Col("Validation", "mm.date_validation", ColumnCasing.Date);
            bTraSousType = Col("Sous-type", "mm.soustype");
            bTraLibelle = Col("Libellé", "mm.libelle");
            bTraMagasin = Col("Magasins émetteurs", "m.nom");
            bTraMagasinLien = Col("Magasins récepteurs", "ml.nom");
            bTraFournisseur = Col("Fournisseur", "fo.nom");
            bTraQtCde = Col("Demandée", "t.qt_cde", ColumnCasing.Quantite, true);
            bTraQtMvt = Col("Transférée", "t.qt_mvt", ColumnCasing.Quantite, true);
            bTraQtAnn = Col("Annulée", "t.qt_ann", ColumnCasing.Quantite, true);
            bTraPaCde = Col("P.A.", "t.pa_cde", ColumnCasing.Monetaire, true);
            bTraPvTtcCde = Col("P.C.T.T.C.", "t.pvttc_cde", ColumnCasing.Monetaire, true);
            bTraPvHtCde = Col("P.C.H.T.", "t.pvht_cde", ColumnCasing.Monetaire, true);
            bTraPaMvt = Col("P.A.", "t.pa_mvt", ColumnCasing.Monetaire, true);
            bTraPvTtcMvt = Col("P.C.T.T.C. Boutique", "t.pvttc_mvt", ColumnCasing.Monetaire, true);
            bTraPvhtMvt = Col("P.C.H.T. Boutique", "t.pvht_mvt", ColumnCasing.Monetaire, true);
            bTraLien = Col("Bons liés", "");
            bCFacture = Col("Facture", "NULL");
            bCoef = Col("Coef.", "mm.coef_pa", ColumnCasing.Decimal);
            bTraAncien = Col("Ancien n°", "mm.no_ancien", ColumnCasing.Entier);
            bTraTag = Col("Tag", "mm.tag");
            bTag = Col("Tag des lignes", "(SELECT MAX(ll.tag) FROM mvtlig AS ll WHERE ll.no_mvtmagasin = mm.no_mvtmagasin)");
            bTraEtiquette = Col("Etiquettes", "mm.etiquette", ColumnCasing.Entier);
            browseTra = Liste("mvtmagasin AS mm LEFT JOIN magasin AS m ON (m.no_magasin = mm.no_magasin) "
                + "LEFT JOIN magasin AS ml ON (ml.no_magasin = mm.no_magasinlien) "
                + "LEFT JOIN fournisseur AS fo ON (fo.no_fournisseur = mm.no_fournisseur) "
                + "LEFT JOIN (SELECT l.no_mvtmagasin, SUM(d.qt_cde) AS qt_cde, SUM(d.qt_mvt) AS qt_mvt, SUM(d.qt_ann) AS qt_ann, "
                + "SUM(d.qt_cde * d.paht) AS pa_cde, SUM(d.qt_cde * d.pvttc) AS pvttc_cde, SUM(d.qt_cde * d.pvht) AS pvht_cde, "
                + "SUM(d.qt_mvt * d.paht) AS pa_mvt, SUM(d.qt_mvt * d.pvttc) AS pvttc_mvt, SUM(d.qt_mvt * d.pvht) AS pvht_mvt "
                + "FROM mvtlig AS l JOIN mvtdet AS d ON (d.no_mvtlig = l.no_mvtlig) GROUP BY l.no_mvtmagasin) AS t ON (t.no_mvtmagasin = mm.no_mvtmagasin)",
                "mm.no_mvtmagasin", "mm.no_collection, mm.no_magasin, mm.no_magasinlien, mm.typeent, mm.annulation, mm.no_mvtent, mm.soustype, "
                + "mm.no_entcde, mm.maj, mm.code_ent, (SELECT MAX(fa.no_magasin) FROM facture AS fa WHERE fa.no_mvtmagasin = mm.no_mvtmagasin), "
                + "(SELECT MAX(fa.no_facture) FROM facture AS fa WHERE fa.no_mvtmagasin = mm.no_mvtmagasin)",
                bTraCollection, bTraCodeEnt, bEntete, bTraDate, bTraDateValidation, bTraSousType, bTraLibelle, bTraMagasin,
                bTraMagasinLien, bTraFournisseur, bTraQtCde, bTraQtMvt, bTraQtAnn, bTraPaCde, bTraPvTtcCde, bTraPvHtCde, bTraPaMvt,
                bTraPvTtcMvt, bTraPvhtMvt, bTraLien, bCFacture, bCoef, bTraAncien, bTraTag, bTag, bTraEtiquette);
            browseTra.SqlAddOrder = "mm.date_ent DESC, mm.code_ent DESC";
            bTraSousType.procStyle = MetierMvt.PSousType;
            #endregion

            #region Lignes des transferts
            bLigTraCodeLig = Col("Ligne", "l.code_ligne", ColumnCasing.Entier);
            bLigTraCodeMod = Col("Modèle", "m.code_modele");
            bCodeReftra = Col("Référence", "m.reference");
            bLigTraLibMod = Col("Libellé", "m.libelle");
            bLigTraLibCrit = Col("Critère", "c.libelle");
            bLigTraRFS = Col("Sous-famille", "rfs.libelle");
            bLigTraMarque = Col("Marque", "mf.libelle");
            bLigTraCat1 = Col("Catégorie 1", "c1.libelle");
            bLigTraCat2 = Col("Catégorie 2", "c2.libelle");
            bLigTraCat3 = Col("Catégorie 3", "c3.libelle");
            bLigTraCat4 = Col("Catégorie 4", "c4.libelle");
            bLigTraSaison = Col("Saison", "s.libelle");
            bLigTraCol = Col("Collection", "col.libelle");
            bLigTraQtCde = Col("Demandée", "(SELECT SUM(d.qt_cde) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Quantite, true);
            bLigTraQtMvt = Col("Transférée", "(SELECT SUM(d.qt_mvt) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Quantite, true);
            bLigTraQtAnn = Col("Annulée", "(SELECT SUM(d.qt_ann) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Quantite, true);
            bLigTraPaCde = Col("P.A.", "(SELECT SUM(d.qt_cde * d.paht) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bLigTraPvTtcCde = Col("P.C.T.T.C.", "(SELECT SUM(d.qt_cde * d.pvttc) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bLigTraPvHtCde = Col("P.C.H.T.", "(SELECT SUM(d.qt_cde * d.pvht) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bLigTraPaMvt = Col("P.A.", "(SELECT SUM(d.qt_mvt * d.paht) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bLigTraPvTtcMvt = Col("P.C.T.T.C. Boutique", "(SELECT SUM(d.qt_mvt * d.pvttc) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bLigTraPvhtMvt = Col("P.C.H.T. Boutique", "(SELECT SUM(d.qt_mvt * d.pvht) FROM mvtdet AS d WHERE d.no_mvtlig = l.no_mvtlig)", ColumnCasing.Monetaire, true);
            bMvtligtag = Col("Tag", "l.tag");
            browseLigTra = Liste("mvtlig AS l " + JointuresModele("l") + " LEFT JOIN mvtmagasin AS mm ON (mm.no_mvtmagasin = l.no_mvtmagasin) "
                + "LEFT JOIN magasin AS ma ON (ma.no_magasin = mm.no_magasin)",
                "l.no_mvtlig", "l.no_critmod",
                bLigTraCodeLig, bLigTraCodeMod, bCodeReftra, bLigTraLibMod, bLigTraLibCrit, bLigTraRFS, bLigTraMarque, bLigTraCat1,
                bLigTraCat2, bLigTraCat3, bLigTraCat4, bLigTraSaison, bLigTraCol, bLigTraQtCde, bLigTraQtMvt, bLigTraQtAnn,
                bLigTraPaCde, bLigTraPvTtcCde, bLigTraPvHtCde, bLigTraPaMvt, bLigTraPvTtcMvt, bLigTraPvhtMvt, bMvtligtag);
            browseLigTra.SqlAddWhere = "FALSE";
            browseLigTra.SqlAddOrder = "l.code_ligne";
            #endregion

            #region Styles
            bStyleCdeAucun = Style(SystemColors.Window); bStyleCdePartiel = Style(Color.LightYellow); bStyleCdeTotal = Style(Color.Honeydew); bStyleCdeAnn = Style(Color.MistyRose);
            bStyleRecAucun = Style(SystemColors.Window); bStyleRecPartiel = Style(Color.LightYellow); bStyleRecTotal = Style(Color.Honeydew); bStyleRecAnn = Style(Color.MistyRose);
            bStyleTraAucun = Style(SystemColors.Window); bStyleTraPartiel = Style(Color.LightYellow); bStyleTraTotal = Style(Color.Honeydew); bStyleTraAnn = Style(Color.MistyRose);
            bStyleEcheancePartiel = Style(Color.LightYellow); bStyleEcheanceRetard = Style(Color.MistyRose); bStyleEcheanceReglee = Style(Color.Honeydew); bStyleEcheanceNope = Style(SystemColors.Window);
            bStyle1 = Style(SystemColors.Window); bStyle2 = Style(SystemColors.Window); bStyle3 = Style(SystemColors.Window);
            bStyle4 = Style(SystemColors.Window); bStyle5 = Style(SystemColors.Window); bStyle6 = Style(SystemColors.Window);
            bStyle7 = Style(SystemColors.Window); bStyle8 = Style(SystemColors.Window); bStyle9 = Style(SystemColors.Window);
            foreach (Browse.Browse b in new[] { browseCde, browseRec, browseTra })
            {
                b.SmallImageList = imageList1;
            }
            browseCde.StyleCase.Add(bStyleCdeAucun); browseCde.StyleCase.Add(bStyleCdePartiel); browseCde.StyleCase.Add(bStyleCdeTotal); browseCde.StyleCase.Add(bStyleCdeAnn);
            browseRec.StyleCase.Add(bStyleRecAucun); browseRec.StyleCase.Add(bStyleRecPartiel); browseRec.StyleCase.Add(bStyleRecTotal); browseRec.StyleCase.Add(bStyleRecAnn);
            browseTra.StyleCase.Add(bStyleTraAucun); browseTra.StyleCase.Add(bStyleTraPartiel); browseTra.StyleCase.Add(bStyleTraTotal); browseTra.StyleCase.Add(bStyleTraAnn);
            #endregion

            #region Boutons, panneaux et choix du genre de bons
            vButtonCreateCde = Bouton(VButtonTemplateType.Creer); vButtonModifyCde = Bouton(VButtonTemplateType.Modifier);
            vButtonCreateRec = Bouton(VButtonTemplateType.Creer); vButtonModifyRec = Bouton(VButtonTemplateType.Modifier);
            vButtonCreateTra = Bouton(VButtonTemplateType.Creer); vButtonModifyTra = Bouton(VButtonTemplateType.Modifier);
            vButtonFermer = Bouton(VButtonTemplateType.Fermer);
            vButtonFermer.Click += delegate { Close(); };
            browseCde.BCreer = vButtonCreateCde; browseCde.BModifier = vButtonModifyCde;
            browseRec.BCreer = vButtonCreateRec; browseRec.BModifier = vButtonModifyRec;
            browseTra.BCreer = vButtonCreateTra; browseTra.BModifier = vButtonModifyTra;
            // Un bon existant s'ouvre sur son entête, qui ouvre ensuite ses lignes (RecordEnteteControl.SetBrowseContext).
            browseCde.TypeFormSaisie = "Mouvements.EnteteCommande, Mouvements";
            browseRec.TypeFormSaisie = "Mouvements.EnteteReception, Mouvements";
            browseCde.EventModification += delegate(object s, BrowseEventDataArgs a) { a.BrowseContext = new object[] { MetierMvt.TypeRealMvt.Commande, CollectionChoisie, null, this, browseCde.CurrentFilter }; };
            browseRec.EventModification += delegate(object s, BrowseEventDataArgs a) { a.BrowseContext = new object[] { MetierMvt.TypeRealMvt.Reception, CollectionChoisie, null, this, browseRec.CurrentFilter }; };
            // Un nouveau bon fournisseur passe par son entête, qui ouvre ensuite la saisie des lignes.
            browseCde.EventCreation += delegate(object s, BrowseEventDataArgs a) { a.Cancel = true; SaisieEntete(browseCde, "Mouvements.EnteteCommande, Mouvements", MetierMvt.TypeRealMvt.Commande); };
            browseRec.EventCreation += delegate(object s, BrowseEventDataArgs a) { a.Cancel = true; SaisieEntete(browseRec, "Mouvements.EnteteReception, Mouvements", MetierMvt.TypeRealMvt.Reception); };
            // Les bons de mvtmagasin se créent et se modifient dans l'assistant des mouvements.
            browseTra.EventCreation += delegate(object s, BrowseEventDataArgs a) { a.Cancel = true; SaisieMouvement("", false); };
            browseTra.EventModification += delegate(object s, BrowseEventDataArgs a) { a.Cancel = true; SaisieMouvement(Convert.ToString(a.ChampDeSelection), false); };

            vButtonAutomateCde = BoutonTexte("Utilitaires"); vButtonAutomateRec = BoutonTexte("Utilitaires"); vAutoTra = BoutonTexte("Utilitaires");
            vButtonAutomateCde.Click += delegate { _MAutoCdeShow(vButtonAutomateCde, _MCde); };
            vButtonAutomateRec.Click += delegate { _MAutoCdeShow(vButtonAutomateRec, _MRec); };
            vAutoTra.Click += delegate { _MAutoCdeShow(vAutoTra, _MTra); };
            vButtonRecCde = BoutonTexte("Réception sur commande");
            vButtonRecCde.Click += delegate { _ReceptCommande_Click(vButtonRecCde, EventArgs.Empty); };
            vButtonEtiqRec = BoutonTexte("Etiquettes"); vButtonEtiqTra = BoutonTexte("Etiquettes"); vButtonEtiqCde = BoutonTexte("Etiquettes");
            vButtonEtqTraLig = BoutonTexte("Etiquettes des lignes");
            vButtonBonsCde = BoutonTexte("Bons"); vButtonBonsRec = BoutonTexte("Bons"); vButtonBonsTra = BoutonTexte("Bons");
            vButtonMajTra = BoutonTexte("Mise à jour"); vTravau = BoutonTexte("Travaux"); vBMajCde = BoutonTexte("Mise à jour"); vBMajRec = BoutonTexte("Mise à jour");
            vModifFull = BoutonTexte("Modification complète");
            vModifFull.Click += delegate { _ModifFull = !_ModifFull; vModifFull.Text = LoadPack.Translate(_ModifFull ? "Modification complète active" : "Modification complète"); };

            vContextMenuBonTra = new VContextMenu();
            vMenuItemEditBon = new VMenuItem(LoadPack.Translate("Edition du bon"));
            vMenuItemSep = new VMenuItem("-");
            vMenuItemEditAnnul = new VMenuItem(LoadPack.Translate("Edition des annulations"));
            vMenuItemEditPreuve = new VMenuItem(LoadPack.Translate("Edition de la preuve de livraison"));
            vMenuItemReliquats = new VMenuItem(LoadPack.Translate("Edition des reliquats"));
            vContextMenuBonTra.MenuItems.AddRange(new MenuItem[] { vMenuItemEditBon, vMenuItemSep, vMenuItemEditAnnul, vMenuItemEditPreuve, vMenuItemReliquats });
            // Mise à jour des transferts, éditions des bons et des étiquettes des bons choisis.
            vButtonMajTra.Click += delegate { _MajTra_Click(); };
            vBMajCde.Click += delegate { MiseAJour(browseCde, MetierMvt.TypeRealMvt.Cde); };
            vBMajRec.Click += delegate { MiseAJour(browseRec, MetierMvt.TypeRealMvt.Reception); };
            vButtonBonsTra.Click += delegate { _MAutoCdeShow(vButtonBonsTra, vContextMenuBonTra); };
            vMenuItemEditBon.Click += delegate { EditionBons(new Editions.UIBonsTraEdit(), browseTra, 9); };
            vButtonBonsCde.Click += delegate { EditionBons(new Editions.UIBonsCdeEdit(), browseCde, 4); };
            vButtonBonsRec.Click += delegate { EditionBons(new Editions.UIBonsLivEdit(), browseRec, 5); };
            vButtonEtiqCde.Click += delegate { EditionEtiquettes(new Etiquettes.UIEtiquettesMvtCde(), MetierMvt.TypeRealMvt.CDE_ACHAT, browseCde, null); };
            vButtonEtiqRec.Click += delegate { EditionEtiquettes(new Etiquettes.UIEtiquettesMvtRec(), MetierMvt.TypeRealMvt.REC_ACHAT, browseRec, null); };
            vButtonEtiqTra.Click += delegate { EditionEtiquettes(new Etiquettes.UIEtiquettesMvtTra(), MetierMvt.TypeRealMvt.TRANSFERT, browseTra, null); };
            vButtonEtqTraLig.Click += delegate { EditionEtiquettes(new Etiquettes.UIEtiquettesMvtTra(), MetierMvt.TypeRealMvt.TRANSFERT, browseLigTra, browseLigTra.GetSelectedNoInterne()); };

            reActivationCde = new ReActivation(browseCde);
            reActivationRec = new ReActivation(browseRec);
            reActivationTra = new ReActivation(browseTra);

            vSplitContainerCde = Separe(browseCde, browseLigCde);
            vSplitContainerRec = Separe(browseRec, browseLigRec);
            vSplitContainerTra = Separe(browseTra, browseLigTra);
            vRetractGroup21 = new VRetractGroup2(); vRetractGroup22 = new VRetractGroup2(); vRetractGroup23 = new VRetractGroup2();
            vPanelCde = Panneau(vSplitContainerCde, vButtonCreateCde, vButtonModifyCde, vButtonRecCde, vButtonAutomateCde, vBMajCde, vButtonBonsCde, vButtonEtiqCde);
            vPanelRecep = Panneau(vSplitContainerRec, vButtonCreateRec, vButtonModifyRec, vButtonAutomateRec, vBMajRec, vButtonBonsRec, vButtonEtiqRec);
            vPanelTra = Panneau(vSplitContainerTra, vButtonCreateTra, vButtonModifyTra, vAutoTra, vButtonMajTra, vTravau, vButtonBonsTra, vButtonEtiqTra, vButtonEtqTraLig);

            vrCommandeFournisseur = Choix("Commandes fournisseurs"); vrReceptionFournisseur = Choix("Réceptions fournisseurs");
            vrCommandInterne = Choix("Préparations de transferts ou commandes internes");
            vrEmissionTra = Choix("Transferts de marchandises"); vrReceptionTra = Choix("Réceptions ou contrôles de transferts");
            vrDevis = Choix("Devis"); vrCommandeClient = Choix("Commandes clients"); vrRetroCession = Choix("Rétrocessions");
            vSeparator1 = new VSeparator(); vSeparator2 = new VSeparator(); vSeparator3 = new VSeparator();
            avCollection1 = new AvTextBox.AvCollection();
            avCollection1.Checked = true;
            avCollection1.Dock = DockStyle.Top;
            avCollection1.DataChanged += delegate { RefreshBrowse(); };

            vPanelAction = new VPanelMetro();
            vPanelAction.Dock = DockStyle.Left;
            vPanelAction.Width = 230;
            Control[] gauche = { vrCommandeFournisseur, vrReceptionFournisseur, vSeparator1, vrCommandInterne, vrEmissionTra, vrReceptionTra,
                                 vSeparator2, vrDevis, vrCommandeClient, vrRetroCession, vSeparator3, avCollection1, vModifFull, vButtonFermer };
            for (int i = gauche.Length - 1; i >= 0; i--)
            {
                gauche[i].Dock = DockStyle.Top;
                vPanelAction.Controls.Add(gauche[i]);
            }

            SuspendLayout();
            Controls.Add(vPanelCde);
            Controls.Add(vPanelRecep);
            Controls.Add(vPanelTra);
            Controls.Add(vPanelAction);
            ClientSize = new Size(1100, 650);
            Name = "ListeMouvements";
            ResumeLayout(false);

            browseCde.SelectedIndexChanged += delegate { Lignes(browseCde, browseLigCde, "l.no_entcde"); };
            browseRec.SelectedIndexChanged += delegate { Lignes(browseRec, browseLigRec, "l.no_entmvt"); };
            browseTra.SelectedIndexChanged += delegate { Lignes(browseTra, browseLigTra, "l.no_mvtmagasin"); };
            #endregion
        }

        /// <summary>Jointures des tables d'un modèle depuis la ligne d'alias L.</summary>
        private static string JointuresModele(string L)
        {
            return "LEFT JOIN critmod AS c ON (c.no_critmod = " + L + ".no_critmod) "
                + "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) "
                + "LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = c.no_niveau1) LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = c.no_niveau2) "
                + "LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = c.no_niveau3) LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = c.no_niveau4) "
                + "LEFT JOIN categorie1 AS c1 ON (c1.no_categorie1 = m.no_categorie1) LEFT JOIN categorie2 AS c2 ON (c2.no_categorie2 = m.no_categorie2) "
                + "LEFT JOIN categorie3 AS c3 ON (c3.no_categorie3 = m.no_categorie3) LEFT JOIN categorie4 AS c4 ON (c4.no_categorie4 = m.no_categorie4) "
                + "LEFT JOIN saison AS s ON (s.no_saison = m.no_saison) LEFT JOIN collection AS col ON (col.no_collection = m.no_collection) "
                + "LEFT JOIN sous_famille AS rfs ON (rfs.no_sous_famille = m.no_sous_famille) LEFT JOIN marque AS mf ON (mf.no_marque = m.no_marque)";
        }

        private static VButtonTemplate Bouton(VButtonTemplateType Type)
        {
            VButtonTemplate b = new VButtonTemplate();
            b.ButtonTemplate = Type;
            b.Dock = DockStyle.Left;
            return b;
        }

        private static VButton BoutonTexte(string Texte)
        {
            VButton b = new VButton();
            b.Text = LoadPack.Translate(Texte);
            b.Dock = DockStyle.Left;
            b.AutoSize = true;
            return b;
        }

        private VRadioButton Choix(string Texte)
        {
            VRadioButton r = new VRadioButton();
            r.Text = LoadPack.Translate(Texte);
            r.Height = 40;
            r.ImageList = imageMenu;
            r.ImageAlign = ContentAlignment.MiddleLeft;
            r.TextImageRelation = TextImageRelation.ImageBeforeText;
            r.CheckedChanged += delegate
            {
                if (r.Checked && r.Tag != null && (MetierMvt.TypeRealMvt)r.Tag != _WinShow)
                    CurrentShow = (MetierMvt.TypeRealMvt)r.Tag;
            };
            return r;
        }

        private static VSplitContainer Separe(Control Haut, Control Bas)
        {
            VSplitContainer s = new VSplitContainer();
            s.Orientation = Orientation.Horizontal;
            s.Dock = DockStyle.Fill;
            s.Panel1.Controls.Add(Haut);
            s.Panel2.Controls.Add(Bas);
            s.SplitterDistance = 300;
            return s;
        }

        private static VPanel Panneau(Control Centre, params Control[] Boutons)
        {
            VPanel p = new VPanel();
            p.Dock = DockStyle.Fill;
            p.Visible = false;
            Panel barre = new Panel();
            barre.Dock = DockStyle.Top;
            barre.Height = 36;
            for (int i = Boutons.Length - 1; i >= 0; i--) barre.Controls.Add(Boutons[i]);
            p.Controls.Add(Centre);
            p.Controls.Add(barre);
            return p;
        }

        private void _MAutoCdeShow(Control Bouton, VContextMenu Menu)
        {
            if (Menu != null) Menu.Show(Bouton, new Point(0, Bouton.Height));
        }

        /// <summary>Montre dans Lignes les lignes du bon sélectionné dans Entetes.</summary>
        private static void Lignes(Browse.Browse Entetes, Browse.Browse Lignes, string Champ)
        {
            object no = Entetes.ChampDeReference;
            Lignes.SqlAddWhere = no == null ? "FALSE" : Champ + " = " + Convert.ToInt64(no);
            Lignes.GeneListe();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Relit la liste du genre affiché, sur la collection choisie (toutes quand la case est cochée).
        /// </summary>
        public void RefreshBrowse()
        {
            if (browseCde == null) return;
            string collection = "";
            if (!avCollection1.Checked && !string.IsNullOrEmpty(avCollection1.Choix))
                collection = Convert.ToInt64(avCollection1.Choix).ToString();
            // Le modèle choisi (SelectModele) : seuls les bons qui en ont une ligne.
            string modele = ForceCondition == "" ? "" : "EXISTS (SELECT 1 FROM {0} AS lm WHERE lm.{1} = {2} AND lm.no_critmod = " + ForceCondition + ")";
            switch (_WinShow)
            {
                case MetierMvt.TypeRealMvt.NONE:
                    return;
                case MetierMvt.TypeRealMvt.Commande:
                    browseCde.SqlAddWhere = Et(collection == "" ? "" : "e.no_collection = " + collection, string.Format(modele, "ligcde", "no_entcde", "e.no_entcde"));
                    browseCde.GeneListe();
                    break;
                case MetierMvt.TypeRealMvt.Reception:
                    browseRec.SqlAddWhere = Et(collection == "" ? "" : "e.no_collection = " + collection, string.Format(modele, "ligmvt", "no_entmvt", "e.no_entmvt"));
                    browseRec.GeneListe();
                    break;
                default:
                    browseTra.SqlAddWhere = Et("(mm.typeent & " + (int)_WinShow + ") <> 0"
                        + (collection == "" ? "" : " AND mm.no_collection = " + collection), string.Format(modele, "mvtlig", "no_mvtmagasin", "mm.no_mvtmagasin"));
                    browseTra.GeneListe();
                    break;
            }
        }

        private static string Et(string A, string B)
        {
            return A == "" ? B : B == "" ? A : A + " AND " + B;
        }

        /// <summary>
        /// Un écran de sélection de modèles (PluginSelectModele, par TelleLio.Lieur.LieurFiche) ouvre
        /// la liste sur ce modèle : elle ne montre que les bons qui en ont une ligne, et la saisie des
        /// mouvements qu'elle ouvre part de ce modèle (ParamListeMouvements d'un seul critère).
        /// </summary>
        public void SelectModele(string No_CritMod)
        {
            _ParamListeMouvements = new ParamListeMouvements(No_CritMod);
            ForceCondition = Convert.ToInt64(No_CritMod).ToString();
            RefreshBrowse();
        }

        private PlugIns.PluginEntry _PluginEntry;

        /// <summary>
        /// L'entrée de plug-in qui ouvre la liste (donnée par PluginMenus.Ouvrir) ; une saisie rapide
        /// (TransfertDirect, TransfertCdeInterne) ouvre, dès la liste montrée, la saisie d'un nouveau
        /// mouvement du genre de la liste.
        /// </summary>
        public PlugIns.PluginEntry PluginEntry
        {
            get { return _PluginEntry; }
            set
            {
                _PluginEntry = value;
                if (value is PlugIns.TransfertDirect || value is PlugIns.TransfertCdeInterne)
                    Shown += delegate { SaisieMouvement("", false); };
            }
        }

        #region Icônes d'état des bons

        /// <summary>Icône et style d'une ligne selon sa mise à jour (maj), ses quantités et son annulation.</summary>
        private void Etat(BListViewItem Item, int Colonne, object Maj, decimal Cde, decimal Fait, bool Annule)
        {
            int maj = Maj == null ? 0 : Convert.ToInt32(Maj);
            int icone;
            int style;
            if (Annule) { icone = 10; style = 3; }
            else if (maj == (int)OpMaj.ENCOURS) { icone = 1; style = 0; }
            else if (maj == (int)OpMaj.None) { icone = 0; style = 0; }
            else if (Cde > 0 && Fait < Cde) { icone = 8; style = 1; }
            else { icone = 2; style = 2; }
            Item.data[Colonne].donnee = icone;
            // Apparence 0 : normale, 1 : grisée, 2 et plus : StyleCase[Apparence - 2].
            foreach (BListViewModule m in Item.data) if (m != null) m.Apparence = style + 2;
        }

        private static decimal Dec(object V)
        {
            return V == null || V is DBNull ? 0m : Convert.ToDecimal(V);
        }

        private static bool Vrai(object V)
        {
            return V != null && !(V is DBNull) && Convert.ToBoolean(V);
        }

        private void IconMajCde(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] Cols, BListViewItemCollection Items, BListViewItem Item)
        {
            _EtatMajIconesCde = l;
            Etat(Item, bColumnCdeCol.Index, Item.data[bColumnCdeCol.Index].donnee, Dec(Item.data[bColumnCdeQtCom.Index].donnee),
                 Dec(Item.data[bColumnCdeQtRec.Index].donnee) + Dec(Item.data[bColumnCdeQtAnn.Index].donnee), Vrai(Item.CustomData[3]));
        }

        private void IconMajRec(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] Cols, BListViewItemCollection Items, BListViewItem Item)
        {
            _EtatMajIconesRec = l;
            Etat(Item, bColumnRecColl.Index, Item.data[bColumnRecColl.Index].donnee, 0m, 0m, Vrai(Item.CustomData[3]));
        }

        private void IconMajTra(System.Data.IDataReader Reader, int l, BrowseColumnHeader[] Cols, BListViewItemCollection Items, BListViewItem Item)
        {
            _EtatMajIconesTra = l;
            Etat(Item, bTraCollection.Index, Item.data[bTraCollection.Index].donnee, Dec(Item.data[bTraQtCde.Index].donnee),
                 Dec(Item.data[bTraQtMvt.Index].donnee) + Dec(Item.data[bTraQtAnn.Index].donnee), Vrai(Item.CustomData[4]));
        }
        #endregion

        #region Actions des menus

        /// <summary>
        /// Lance Travail en tâche de fond avec sa fenêtre de progression, puis relit la liste.
        /// </summary>
        private void Lance(Action<TemplateObjet.ProgressTraitment> Travail, Browse.Browse Liste)
        {
            TemplateObjet.ProgressTraitment t = new TemplateObjet.ProgressTraitment();
            t.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                Travail((TemplateObjet.ProgressTraitment)Source);
            };
            t.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool Handled)
            {
                if (Error == null) Liste.GeneListe();
            };
            if (IsHandleCreated && Visible) t.BeginExecute(this);
            else t.Execute(null);
        }

        /// <summary>Bon sélectionné et s'il est multiple (entmulti renseigné), null sans sélection.</summary>
        private string Selection(Browse.Browse Liste, out bool Multi)
        {
            Multi = false;
            object no = Liste.ChampDeReference;
            if (no == null) return null;
            object multi = Liste.GetCustomData(2);
            Multi = multi != null && Convert.ToString(multi) != "" && Convert.ToString(multi) != "0";
            return Multi ? Convert.ToString(multi) : Convert.ToString(no);
        }

        private bool Confirme(string Question)
        {
            return MessageBox.Show(this, LoadPack.Translate(Question), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private void _AnnCde_Click(object sender, EventArgs e)
        {
            bool multi;
            string no = Selection(browseCde, out multi);
            if (no == null || !Confirme("Annuler ce bon ?")) return;
            Lance(s => AddUtilitaires.AnnulationCde(s, no, multi), browseCde);
        }

        private void _AnnRec_Click(object sender, EventArgs e)
        {
            bool multi;
            string no = Selection(browseRec, out multi);
            if (no == null || !Confirme("Annuler ce bon ?")) return;
            Lance(s => AddUtilitaires.AnnulationBL(s, no, multi), browseRec);
        }

        private void _AnnTra_Click(object sender, EventArgs e)
        {
            object no = browseTra.ChampDeReference;
            if (no == null || !Confirme("Annuler ce bon ?")) return;
            long n = Convert.ToInt64(no);
            Lance(s =>
            {
                RepGestionBase.Replication.Instructions i = new RepGestionBase.Replication.Instructions();
                // Comme l'annulation d'une réception (AddUtilitaires.GenerationBL) reprend son stock, celle
                // d'un transfert mis à jour rend les pièces transférées du magasin récepteur à l'émetteur.
                SQLRead(s, "SELECT a.no_article, SUM(d.qt_mvt) * CASE WHEN a.no_magasin = mm.no_magasin THEN 1 ELSE -1 END "
                    + "FROM mvtmagasin AS mm JOIN mvtlig AS l ON (l.no_mvtmagasin = mm.no_mvtmagasin) JOIN mvtdet AS d ON (d.no_mvtlig = l.no_mvtlig) "
                    + "JOIN article AS ad ON (ad.no_article = d.no_article) JOIN article AS a ON (a.no_critmod = ad.no_critmod "
                    + "AND a.no_libtaille IS NOT DISTINCT FROM ad.no_libtaille AND a.no_magasin IN (mm.no_magasin, mm.no_magasinlien)) "
                    + "WHERE mm.no_mvtmagasin = @p0 AND mm.no_magasin <> mm.no_magasinlien AND COALESCE(mm.maj, 0) > 0 AND NOT COALESCE(mm.annulation, false) "
                    + "AND (mm.typeent & @p1) <> 0 "
                    + "GROUP BY a.no_article, a.no_magasin, mm.no_magasin HAVING SUM(d.qt_mvt) <> 0",
                    r => i.Add(new RepGestionBase.Replication.InstMajArticle(Convert.ToString(r.GetValue(0)), true, new RepGestionBase.Replication.Field("stock", Convert.ToInt32(r.GetValue(1))))),
                    n, (int)(MetierMvt.TypeRealMvt.TRANSFERT | MetierMvt.TypeRealMvt.RTR_TRANSF));
                // Le transfert écrit fait à la clôture (no_mvtent) passe en quarantaine : il n'est plus facturé.
                SQLRead(s, "SELECT e.no_enttra FROM mvtmagasin AS mm JOIN enttra AS e ON (e.no_enttra = mm.no_mvtent) WHERE mm.no_mvtmagasin = @p0",
                    r => i.Add(new RepGestionBase.Replication.InstructionQuarantaine("enttra", Convert.ToString(r.GetValue(0)), (int)RepCommon.Quarantaine.Supprime)), n);
                i.Add(new RepGestionBase.Replication.InstructionUpdate("mvtmagasin",
                    new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("annulation", true) }, Convert.ToString(n)));
                RepClient.RepMessage msg = SGBDM.SendToReplicateur(s, i);
                if (msg.AnswerCode != RepClient.RepAnswerStatus.Succeed) throw new RepGestionBase.RepException(msg);
            }, browseTra);
        }

        /// <summary>
        /// Annule ce qui reste à faire des lignes du bon (quantité annulée = demandée - faite) ;
        /// Recredite : les pièces annulées reviennent au stock du magasin émetteur (mm.no_magasin).
        /// </summary>
        private void Reliquats(Browse.Browse Liste, string TableDet, string TableLig, string ChampLig, string ChampEnt, string Reste, bool Recredite = false)
        {
            object no = Liste.ChampDeReference;
            if (no == null || !Confirme(Recredite ? "Recréditer les reliquats de ce bon dans le magasin émetteur ?" : "Annuler les reliquats de ce bon ?")) return;
            long n = Convert.ToInt64(no);
            Lance(s =>
            {
                RepGestionBase.Replication.Instructions i = new RepGestionBase.Replication.Instructions();
                Dictionary<string, decimal> stocks = new Dictionary<string, decimal>();
                string sql = "SELECT d.no_" + TableDet + ", " + Reste + ", COALESCE(d.qt_ann, 0)"
                    + (Recredite ? ", a2.no_article, COALESCE(a2.stock, 0)" : "")
                    + " FROM " + TableDet + " AS d JOIN " + TableLig + " AS l ON (l." + ChampLig + " = d." + ChampLig + ") "
                    + (Recredite ? "JOIN mvtmagasin AS mm ON (mm.no_mvtmagasin = l.no_mvtmagasin) LEFT JOIN article AS a ON (a.no_article = d.no_article) "
                        + "LEFT JOIN article AS a2 ON (a2.no_critmod = a.no_critmod AND a2.no_libtaille IS NOT DISTINCT FROM a.no_libtaille AND a2.no_magasin = mm.no_magasin) " : "")
                    + "WHERE l." + ChampEnt + " = @p0 AND " + Reste + " - COALESCE(d.qt_ann, 0) > 0";
                SQLRead(s, sql, r =>
                {
                    decimal reste = Convert.ToDecimal(r.GetValue(1));
                    i.Add(new RepGestionBase.Replication.InstructionUpdate(TableDet,
                        new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("qt_ann", Convert.ToInt32(reste)) }, Convert.ToString(r.GetValue(0))));
                    if (Recredite && !r.IsDBNull(3))
                    {
                        string article = Convert.ToString(r.GetValue(3));
                        decimal stock;
                        if (!stocks.TryGetValue(article, out stock)) stock = Convert.ToDecimal(r.GetValue(4));
                        stocks[article] = stock + reste - Convert.ToDecimal(r.GetValue(2));
                    }
                }, n);
                foreach (KeyValuePair<string, decimal> a in stocks)
                    i.Add(new RepGestionBase.Replication.InstructionUpdate("article",
                        new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("stock", Convert.ToInt32(a.Value)) }, a.Key));
                if (i.Count > 0) SGBDM.SendToReplicateur(s, i);
            }, Liste);
        }

        /// <summary>Lit Sql (valeurs en paramètres @p0, @p1 ...) et passe chaque ligne à Ligne.</summary>
        private static void SQLRead(DesignProgress.Traitment Source, string Sql, Action<System.Data.IDataReader> Ligne, params object[] Valeurs)
        {
            RepGestionSQL.SQLDirectReader r = new RepGestionSQL.SQLDirectReader(SGBDM.ListeConnexions);
            r.RawTraitement += delegate(RepGestionSQL.SQLDirectReader Reader)
            {
                using (System.Data.IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = Sql;
                    RepGestionSQL.SQLDirectReader.Parametres(cmd, Valeurs);
                    using (System.Data.IDataReader rd = cmd.ExecuteReader())
                        while (rd.Read()) Ligne(rd);
                }
            };
            r.Execute(Source);
        }

        private void _AnnCdeReliquat_Click(object sender, EventArgs e)
        {
            Reliquats(browseCde, "detcde", "ligcde", "no_ligcde", "no_entcde", "d.qt_cde - d.qt_liv");
        }

        private void _AnnTraReliquat_Click(object sender, EventArgs e)
        {
            Reliquats(browseTra, "mvtdet", "mvtlig", "no_mvtlig", "no_mvtmagasin", "d.qt_cde - d.qt_mvt");
        }

        private void _AnnTraReliquatAvoir_Click(object sender, EventArgs e)
        {
            Reliquats(browseTra, "mvtdet", "mvtlig", "no_mvtlig", "no_mvtmagasin", "d.qt_cde - d.qt_mvt", true);
        }

        /// <summary>Changement de collection ou de magasin d'une commande ou d'une réception.</summary>
        private void Changement(Browse.Browse Liste, MetierMvt.TypeRealMvt Type, bool Commande)
        {
            bool multi;
            string no = Selection(Liste, out multi);
            if (no == null) return;
            ChangementDeX f = new ChangementDeX();
            f.SetOption(Type, Convert.ToInt64(Liste.GetCustomData(0) ?? 0L), Convert.ToInt64(Liste.GetCustomData(1) ?? 0L));
            if (f.ShowDialog(this) != DialogResult.OK) return;
            Lance(s =>
            {
                if (Commande)
                {
                    if (f.IsCollection) AddUtilitaires.ChangmentDeCollectionCde(s, no, multi, f.No_Collection.ToString());
                    if (f.IsMagasin) AddUtilitaires.ChangmentDeMagasinCde(s, no, multi, f.No_Magasin.ToString());
                }
                else
                {
                    if (f.IsCollection) AddUtilitaires.ChangmentDeCollectionBL(s, no, multi, f.No_Collection.ToString());
                    if (f.IsMagasin) AddUtilitaires.ChangmentDeMagasinRec(s, no, f.No_Magasin.ToString());
                }
            }, Liste);
        }

        private void _ColCde_Click(object sender, EventArgs e) { Changement(browseCde, MetierMvt.TypeRealMvt.Commande, true); }

        private void _ColRec_Click(object sender, EventArgs e) { Changement(browseRec, MetierMvt.TypeRealMvt.Reception, false); }

        /// <summary>Change la collection, les magasins, le sous-type ou le coefficient d'un transfert.</summary>
        private void _ColTra_Click(object sender, EventArgs e)
        {
            object no = browseTra.ChampDeReference;
            if (no == null) return;
            ChangementDeX f = new ChangementDeX();
            // Le dialogue met No_MagasinLien dans la case « émetteur » : l'émetteur est ici mm.no_magasin.
            f.SetOption((MetierMvt.TypeRealMvt)Convert.ToInt32(browseTra.GetCustomData(3) ?? 0), Convert.ToInt64(browseTra.GetCustomData(0) ?? 0L),
                Convert.ToInt64(browseTra.GetCustomData(2) ?? 0L), Convert.ToInt64(browseTra.GetCustomData(1) ?? 0L));
            if (f.ShowDialog(this) != DialogResult.OK) return;
            long n = Convert.ToInt64(no);
            List<RepGestionBase.Replication.Field> champs = new List<RepGestionBase.Replication.Field>();
            if (f.IsCollection) champs.Add(new RepGestionBase.Replication.Field("no_collection", f.No_Collection));
            if (f.IsMagasin) champs.Add(new RepGestionBase.Replication.Field("no_magasin", f.No_Magasin));
            if (f.IsMagasinLien) champs.Add(new RepGestionBase.Replication.Field("no_magasinlien", f.No_MagasinLien));
            if (f.IsTypeBon) champs.Add(new RepGestionBase.Replication.Field("soustype", (int)f.TypeUniversalMvt));
            if (champs.Count == 0) return;
            Lance(s =>
            {
                RepGestionBase.Replication.Instructions i = new RepGestionBase.Replication.Instructions();
                i.Add(new RepGestionBase.Replication.InstructionUpdate("mvtmagasin", champs.ToArray(), Convert.ToString(n)));
                SGBDM.SendToReplicateur(s, i);
            }, browseTra);
        }

        private void _CoefTra_Click(object sender, EventArgs e)
        {
            object no = browseTra.ChampDeReference;
            if (no == null) return;
            ChangementCoef f = new ChangementCoef();
            if (f.ShowDialog(this) != DialogResult.OK) return;
            long n = Convert.ToInt64(no);
            decimal coef = f.Coef;
            Lance(s =>
            {
                RepGestionBase.Replication.Instructions i = new RepGestionBase.Replication.Instructions();
                i.Add(new RepGestionBase.Replication.InstructionUpdate("mvtmagasin",
                    new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("coef_pa", coef) }, Convert.ToString(n)));
                SGBDM.SendToReplicateur(s, i);
            }, browseTra);
        }

        private void _CloneCde_Click(object sender, EventArgs e)
        {
            bool multi;
            string no = Selection(browseCde, out multi);
            if (no == null) return;
            string col = Convert.ToString(browseCde.GetCustomData(0));
            Lance(s => AddUtilitaires.GenerationCde(s, no, multi, AddUtilitaires.TypeChangement.Collection, col), browseCde);
        }

        private void _CloneRec_Click(object sender, EventArgs e)
        {
            bool multi;
            string no = Selection(browseRec, out multi);
            if (no == null) return;
            string col = Convert.ToString(browseRec.GetCustomData(0));
            Lance(s => AddUtilitaires.GenerationBL(s, no, multi, false, false, AddUtilitaires.TypeChangement.Collection, false, col), browseRec);
        }

        private void _CloneTra_Click(object sender, EventArgs e)
        {
            object no = browseTra.ChampDeReference;
            if (no != null) SaisieMouvement(Convert.ToString(no), true);
        }

        /// <summary>La collection choisie, celle de l'utilisateur quand « toutes » est cochée.</summary>
        private string CollectionChoisie
        {
            get { return avCollection1.Checked ? Parametre.CurrentUser.Params.LocalComportement.CollectionDefaut : avCollection1.Choix; }
        }

        /// <summary>
        /// Ouvre l'écran d'entête Ecran (chargé par son nom) sur un nouveau bon du genre Type de la
        /// collection choisie, avec le filtre de la liste ; la liste est relue au retour.
        /// </summary>
        private void SaisieEntete(Browse.Browse Liste, string Ecran, MetierMvt.TypeRealMvt Type)
        {
            IBrowseRecordFormTemplate fiche = (IBrowseRecordFormTemplate)Activator.CreateInstance(System.Type.GetType(Ecran, true));
            AvForm.VForm fenetre = fiche.CreateRecordWindow(FindForm());
            fiche.SetBrowseContext(new object[] { Type, CollectionChoisie, null, this, Liste.CurrentFilter });
            fenetre.ApresParentReactive += delegate { Liste.GeneListe(); };
            fiche.LoadData("", false, "");
        }

        /// <summary>
        /// Ouvre l'assistant des mouvements (Mvt.SaisieMvt) sur le bon No ("" : nouveau bon du genre
        /// affiché, dans la collection choisie) ; Clone : en copie. La liste est relue au retour.
        /// </summary>
        private void SaisieMouvement(string No, bool Clone)
        {
            Mvt.SaisieMvt imp = new Mvt.SaisieMvt();
            imp.Owner = FindForm();
            imp.ApresParentReactive += delegate { browseTra.GeneListe(); };
            imp.SetBrowseContext(new Mvt.SaisieMvt.ParamSaisieMvt(CollectionChoisie, _WinShow, _ParamListeMouvements));
            imp.LoadData(No, Clone, "");
        }

        /// <summary>
        /// Ouvre la mise à jour du transfert (MAJTransfert) de l'entête (no_mvtent) du mouvement
        /// choisi ; la liste est relue au retour.
        /// </summary>
        private void _MajTra_Click()
        {
            object ent = browseTra.SelectValide() ? browseTra.GetCustomData(5) : null;
            if (ent == null || ent is DBNull) return;
            MAJTransfert f = new MAJTransfert(Convert.ToString(ent));
            f.ApresParentReactive += delegate { browseTra.GeneListe(); };
            f.ShowOwned(FindForm());
        }

        /// <summary>
        /// « Mise à jour » d'une commande ou d'une réception : ouvre les lignes du bon choisi
        /// (LignesCommande, LignesReception), dont « Clôturer » le met à jour ; la liste est relue au retour.
        /// </summary>
        private void MiseAJour(Browse.Browse Liste, MetierMvt.TypeRealMvt Type)
        {
            if (!Liste.SelectValide()) return;
            long no = Convert.ToInt64(Liste.ChampDeReference);
            DatasCdeRec datas = null;
            SGBDM.Action(FindForm(), c => { datas = DatasCdeRec.LoadEntete(c, Type, no, false, _ModifFull); }, t =>
            {
                datas.toUpdate = this;
                AvForm.VForm f = Type == MetierMvt.TypeRealMvt.Cde ? (AvForm.VForm)new LignesCommande(datas, no.ToString(), false) : new LignesReception(datas, false);
                f.ApresParentReactive += delegate { Liste.GeneListe(); };
                f.ShowOwned(FindForm());
            }, null, true);
        }

        /// <summary>Ouvre l'édition des bons sur les bons choisis (leur numéro : colonne ajoutée Code) de la collection choisie.</summary>
        private void EditionBons(Editions.UIBonsEdit Fenetre, Browse.Browse Liste, int Code)
        {
            List<object[]> bons = new List<object[]>();
            foreach (int l in Liste.GetMultiSelect()) bons.Add(new object[] { Liste.GetCustomData(l, Code) });
            Fenetre.PreSelect(CollectionChoisie, bons.ToArray());
            Fenetre.ShowOwned(FindForm());
        }

        /// <summary>Ouvre l'édition des étiquettes des bons choisis (ou de leurs lignes Lignes) de la liste.</summary>
        private void EditionEtiquettes(Etiquettes.UIEtiquettesMvt Fenetre, MetierMvt.TypeRealMvt Type, Browse.Browse Liste, string[] Lignes)
        {
            Fenetre.ShowOwned(FindForm());
            Fenetre.SetBons(Type, Liste, Lignes == null ? Liste.GetSelectedNoInterne() : browseTra.GetSelectedNoInterne(), Lignes);
        }

        private void _CdeChangeDate_Click(object sender, EventArgs e)
        {
            List<long> l = new List<long>();
            foreach (string s in browseCde.GetSelectedNoInterne()) l.Add(Convert.ToInt64(s));
            if (l.Count == 0) return;
            ChangeDateCde f = new ChangeDateCde();
            f.SetEnt(l);
            f.ApresParentReactive += delegate { browseCde.GeneListe(); };
            f.ShowOwned(FindForm());
        }

        /// <summary>
        /// Réception sur commande (ReceptionSurCommande.LignesRepCde) de la commande choisie : son
        /// entête (EntRC) la reprend, ses restes sont reçus (RecepCommande) ; les listes sont relues au retour.
        /// </summary>
        private void _ReceptCommande_Click(object sender, EventArgs e)
        {
            if (!browseCde.SelectValide()) return;
            ReceptionSurCommande.LignesRepCde f = new ReceptionSurCommande.LignesRepCde();
            f.No_Collection = Convert.ToString(browseCde.GetCustomData(0));
            f.Code_EntCde = Convert.ToInt64(browseCde.GetCustomData(4));
            f.CreateRecordWindow(FindForm());
            f.SetBrowseContext(new object[] { null, f.No_Collection, "" });
            f.ApresParentReactive += delegate { browseCde.GeneListe(); browseRec.GeneListe(); };
            f.LoadData("", false, "");
        }

        private void _EcheancierRec_Click(object sender, EventArgs e)
        {
            browseRec.Modification();
        }

        private void _MCde_Popup(object sender, EventArgs e)
        {
            bool sel = browseCde.SelectValide();
            foreach (MenuItem m in new MenuItem[] { _AnnCde, _AnnCdeReliquat, _ColCde, _CloneCde, _CdeChangeDate, _ReceptCommande, _ColCdeTra, _ColCdePreTra })
                m.Enabled = sel;
        }

        private void _MRec_Popup(object sender, EventArgs e)
        {
            bool sel = browseRec.SelectValide();
            foreach (MenuItem m in new MenuItem[] { _AnnRec, _ColRec, _CloneRec, _PrixRec, _EcheancierRec })
                m.Enabled = sel;
        }

        private void _MTra_Popup(object sender, EventArgs e)
        {
            bool sel = browseTra.SelectValide();
            foreach (MenuItem m in new MenuItem[] { _AnnTra, _AnnTraReliquat, _AnnTraReliquatAvoir, _ColTra, _CloneTra, _CoefTra })
                m.Enabled = sel;
        }

        private void MBrowse_PopupCde(object sender, EventArgs e) { _MCde_Popup(sender, e); }

        private void MBrowse_PopupMvt(object sender, EventArgs e) { _MRec_Popup(sender, e); }

        private void MBrowse_PopupTra(object sender, EventArgs e) { _MTra_Popup(sender, e); }
        #endregion
    }

    /// <summary>
    /// Relit une liste quand sa fenêtre redevient active après une saisie : les saisies s'ouvrent
    /// par ShowOwned, qui désactive la fenêtre de la liste jusqu'à leur fermeture (une fille MDI
    /// ne reçoit pas Enter au retour).
    /// </summary>
    public class ReActivation
    {
        private readonly Browse.Browse _Liste;

        public ReActivation(Browse.Browse Liste)
        {
            _Liste = Liste;
            _Liste.EnabledChanged += delegate
            {
                if (_Liste.Enabled && _Liste.Visible) _Liste.GeneListe();
            };
        }
    }
}
