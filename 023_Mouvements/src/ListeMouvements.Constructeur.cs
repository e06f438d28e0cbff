/*
 * Builds the movement-history form. It loads icon sets, legends and per-column formats for three
 * master lists (orders, receptions and transfers), each with a lines list. It also creates
 * right-click actions that open follow-up screens on the selected rows and reload the list when
 * those screens hand back control. Buttons and panels that the user's rights or licence do not
 * allow are hidden. All set-up runs in one constructor, after InitializeComponent and after a
 * check that a default collection is configured. The plug-in event replaces _ParamListeMouvements,
 * and the order-splitting actions read that field when clicked.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RepGestionBase;

using VegaControl;
using Browse;
using RepCommon;
using TelleLio;
using TelleLio.Lieur;
using logger;
using utilitaires;
using RepClient;
using norteRo.Metier.Mouvement;
using LienSGBDM;
using LoadResources;
using System.Data.Sql;
using System.Collections.Generic;
using Listes;

using PlugIns;
using AvForm;
using Mouvements.Mvt;
using Parametre;
using static norteRo.Metier.Mouvement.MetierMvt;

namespace Mouvements
{
    public partial class ListeMouvements : VForm
    {
        #region Propriétés

        private int _EtatMajIconesTra = -1;
        private int _EtatMajIconesRec = -1;
        private int _EtatMajIconesCde = -1;
        private string ForceCondition = "";
      
        #region code auto

        /// <summary>
        /// Every later step uses designer controls, so InitializeComponent must stay first. The
        /// default-collection check runs next, before any image, menu or handler is created, so a
        /// missing setting stops construction with nothing half-wired.
        /// </summary>
        public ListeMouvements() : base()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms.
            //
            InitializeComponent();                
            // The two order-splitting actions below fall back to CollectionDefaut when
            // avCollection1 is checked, so the form refuses to open while that setting is empty.
            // The exception carries the translated name of the missing item.
            if (Parametre.CurrentUser.Params.LocalComportement.CollectionDefaut == "")
            {
                throw new UEG_Exception(150994989, LoadPack.Translate("la collection"));
            }

            // The trailing numbers are the positions the images take in the list, and image
            // indexes refer to them by position. Inserting or reordering an entry shifts every
            // later index. The warning and checked icons are added twice (0 and 7, 2 and 9), so
            // each copy keeps its own index.
            imageList1.Images.Add(LoadPack.Images("IconWarning16"));        // 0
            imageList1.Images.Add(LoadPack.Images("IconCritical16"));       // 1
            imageList1.Images.Add(LoadPack.Images("IconChecked16"));        // 2
            imageList1.Images.Add((Image)LoadPack.Images("StatutEcheanceT116"));    //3
            imageList1.Images.Add((Image)LoadPack.Images("StatutEcheanceT316"));    //4
            imageList1.Images.Add((Image)LoadPack.Images("StatutEcheanceT216"));    //5
            imageList1.Images.Add((Image)LoadPack.Images("vide", 48)); //6
            imageList1.Images.Add(LoadPack.Images("IconWarning16"));        // 7
            imageList1.Images.Add(LoadPack.Images("IconNotice16"));         // 8
            imageList1.Images.Add(LoadPack.Images("IconChecked16"));        // 9
            imageList1.Images.Add(LoadPack.Images("IconError16"));          // 10

            // imageMenu receives six icons at positions 0 to 5. The type buttons further down are
            // given ImageIndex values in that same range, and three of them share position 5.
            imageMenu.Images.Add(LoadPack.Images("commande32"));            // 0
            imageMenu.Images.Add(LoadPack.Images("livraison32"));           // 1
            imageMenu.Images.Add(LoadPack.Images("receptionTransfert_32"));     // 2
            imageMenu.Images.Add(LoadPack.Images("demandeTransfert_32"));   // 3
            imageMenu.Images.Add(LoadPack.Images("emissionTransfert_32"));  // 4
            imageMenu.Images.Add(LoadPack.Images("commandeInterne_32"));           // 5

            ((BColumnHeader)bColumnCdeCol).InfoToolTip = LoadPack.Translate("?IMG<IconChecked16>"
                                                                            + "  Bons terminés"
                                                                            + "\n" + "?IMG<IconNotice16>"
                                                                            + "  Bons clôturés en attente de clôture finale"
                                                                            + "\n" + "?IMG<IconWarning16>"
                                                                            + "  Brouillons" + "\n"
                                                                            + "?IMG<IconCritical16>"
                                                                            + "  Bons indisponibles pour le moment");
            ((BColumnHeader)bColumnRecColl).InfoToolTip =
                LoadPack.Translate("?IMG<IconChecked16>"
                                   + "  Bons terminés" + "\n" + "?IMG<IconNotice16>"
                                   + "  Bons clôturés en attente de clôture finale" + "\n"
                                   + "?IMG<IconWarning16>" + "  Brouillons" + "\n"
                                   + "?IMG<IconCritical16>" + "  Bons indisponibles pour le moment");
            ((BColumnHeader)bTraCollection).InfoToolTip = LoadPack.Translate("?IMG<IconWarning16>" + "  Bon en brouillons"
                                                                             + "\n" + "?IMG<IconNotice16>"
                                                                             + "  Bons où le stock reste à valider" +
                                                                             "\n"
                                                                             + "?IMG<IconChecked16>" +
                                                                             "  Bons terminés" + "\n" +
                                                                             "?IMG<IconError16>"
                                                                             + "  Bons annulés" + "\n" +
                                                                             "?IMG<IconCritical16>"
                                                                             + "  Bons indisponibles pour le moment");
            ((BColumnHeader)bColumnRecEcheance).InfoToolTip = LoadPack.Translate("Marque le statut des échéances" +
                                                                                 "\n" + "?IMG<vide>" +
                                                                                 "  Pas d'échéance" +
                                                                                 "\n" + "?IMG<StockIdealModT1>" +
                                                                                 "  En retard" + "\n" +
                                                                                 "?IMG<StockIdealModT3>"
                                                                                 + "  Non réglées ou partiellement" +
                                                                                 "\n" + "?IMG<StockIdealModT2>" +
                                                                                 "  Réglées totalement");
            ((BColumnHeader)bColumnRecEcheance).procStyle =
                new ProcedureFormatage.PTransform(ProcedureFormatage.PCode);
            ((BColumnHeader)bColumnRecEcheance).FormatChamp = ColumnCasing.ImageIndex;

            // Each master list gets its own PTransformeGT callback on this form. Keep each one
            // paired with its list, because the three lists carry different icon legends, as the
            // tooltips above show.
            browseCde.procGT = new PTransformeGT(IconMajCde);
            browseRec.procGT = new PTransformeGT(IconMajRec);
            browseTra.procGT = new PTransformeGT(IconMajTra);

            #region Formatage des colonnes cde

            // The string array names the SQL alias or aliases that the format applies to. Alias
            // 'e' must be the order header in the list query, as the subquery further down also
            // reads e.no_entcdelien. Header amount columns use alias 'm'.
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdeNoCom, FormatHeaderType.NoCom, new string[1] { "e" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdeType, FormatHeaderType.SousTypeMvt, new string[1] { "e" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdeMag, FormatHeaderType.MvtMagasin, new string[1] { "m" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdePa, FormatHeaderType.Valeurs, new string[1] { "m" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdePaRest, FormatHeaderType.Valeurs, new string[1] {"m"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdePaTheo, FormatHeaderType.Valeurs, new string[1] {"m"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdePvTheo, FormatHeaderType.Valeurs, new string[1] {"m"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdePvHTTheo, FormatHeaderType.Valeurs, new string[1] {"m"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdeFourn, FormatHeaderType.EntFRS, new string[1] { "f" });
            // This column is formatted through alias ecde, which exists only inside the subquery
            // assigned on the next line. That subquery fetches code_ent of the order whose
            // no_entcde equals the row's no_entcdelien, which gives the code of the linked order.
            AutoFormat.ForceFormat((BColumnHeader)bColumnCdeCodeEntCde, FormatHeaderType.NoCom, new string[1]{"ecde"});
            bColumnCdeCodeEntCde.ChampSQL = "(SELECT ecde.code_ent FROM entcde AS ecde "
                                            + " WHERE e.no_entcdelien = ecde.no_entcde)";
            #endregion

            #region Formatage des colonnes lignes cde

            // Line columns use their own aliases (l, mag, c1 to c4, s, col, rfs, mf, m, c), so
            // they must match the query of the lines list, not the header list. Amount columns
            // here use 'mag' where the header uses 'm'.
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCodeLigne, FormatHeaderType.CodeLigne, new string[1] { "l" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdePa, FormatHeaderType.Valeurs, new string[1] {"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdePv, FormatHeaderType.Valeurs, new string[1] {"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdePvHt, FormatHeaderType.Valeurs, new string[1] {"mag"});
            // The Modele format takes six aliases in this order: 'm', 'n1' to 'n4', then 'c'. The
            // same six are passed for the reception and transfer lines below, so all three lists
            // must expose them.
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCodeMod, FormatHeaderType.Modele,
                new string[6] { "m", "n1", "n2", "n3", "n4", "c" });
            AutoFormat.ForceFormat((BColumnHeader)bCodeRefcde, FormatHeaderType.CodeRefMod, new string[2] {"m", "c"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCat1, FormatHeaderType.Cat1, new string[1] { "c1" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCat2, FormatHeaderType.Cat2, new string[1] { "c2" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCat3, FormatHeaderType.Cat3, new string[1] { "c3" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCat4, FormatHeaderType.Cat4, new string[1] { "c4" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeSaison, FormatHeaderType.Saison, new string[1] { "s" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeCollection, FormatHeaderType.Collection, new string[1] { "col" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeRFS, FormatHeaderType.RFS, new string[1] { "rfs" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeMarque, FormatHeaderType.Marque, new string[1] { "mf" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeLibMod, FormatHeaderType.ModeleNCB, new string[1] { "m" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigCdeLibCrit, FormatHeaderType.CritereNCB, new string[1] { "c" });
            AutoFormat.ForceFormat((BColumnHeader)bPamcde, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bPvmcde, FormatHeaderType.Valeurs, new string[] { "mag" });
            #endregion

            browseRec.GetFilterComponent().ExcludeQuarantaine.Add("entech" ); // quarantaine n'est pas utilisé 

            #region Formatage des colonnes réceptions

            // Reception header columns mostly use alias 'e', but store and amount columns use
            // 'mag'. The reception query must therefore expose the store under that alias, unlike
            // the order header, which uses 'm'.
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecCodeEnt, FormatHeaderType.NoCom, new string[1] { "e" });
            // This subquery joins on e.no_entcde rather than the no_entcdelien used for orders.
            // The reception row's own order number selects the order whose code is shown.
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecCodeEntCde, FormatHeaderType.NoCom, new string[1]{"ecde"});
            bColumnRecCodeEntCde.ChampSQL = "(SELECT ecde.code_ent FROM entcde AS ecde "
                                            + " WHERE e.no_entcde = ecde.no_entcde)";
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecMag, FormatHeaderType.MvtMagasin, new string[1] { "mag" });
            // The type column of receptions is formatted as Statut, while orders use SousTypeMvt
            // for theirs.
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecType, FormatHeaderType.Statut, new string[1] { "e" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecPa, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecPv, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecPvHT, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecFourn, FormatHeaderType.EntFRS, new string[1] { "f" });

            // The linked order line is formatted through alias 'lcde', so the reception lines
            // query must expose the order line under that name alongside its own line alias 'l'.
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCodeLig, FormatHeaderType.CodeLigne, new string[1] { "l" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecLigCde, FormatHeaderType.CodeLigne, new string[1]{"lcde"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCodeMod, FormatHeaderType.Modele,
                new string[6] { "m", "n1", "n2", "n3", "n4", "c" });
            AutoFormat.ForceFormat((BColumnHeader)bCodeRefrec, FormatHeaderType.CodeRefMod,  new string[2]{"m","c"});            
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecSaison, FormatHeaderType.Saison, new string[1] { "s" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecColl, FormatHeaderType.Collection, new string[1] { "col" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecRFS, FormatHeaderType.RFS, new string[1] { "rfs" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecMarque, FormatHeaderType.Marque, new string[1] { "mf" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecLibMod, FormatHeaderType.ModeleNCB, new string[1] { "m" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecLibCrit, FormatHeaderType.CritereNCB, new string[1] { "c" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCat1, FormatHeaderType.Cat1, new string[1] { "c1" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCat2, FormatHeaderType.Cat2, new string[1] { "c2" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCat3, FormatHeaderType.Cat3, new string[1] { "c3" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecCat4, FormatHeaderType.Cat4, new string[1] { "c4" });
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecPa, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecPv, FormatHeaderType.Valeurs, new string[]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bColumnLigRecPvHT, FormatHeaderType.Valeurs, new string[] { "mag" });
            // Freight costs share the 'mag' alias with the other reception amounts, so they are
            // formatted with the same store context.
            AutoFormat.ForceFormat((BColumnHeader)bColumnRecFrais, FormatHeaderType.Valeurs,new string[1]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bPamrec, FormatHeaderType.Valeurs, new string[1]{"mag"});
            AutoFormat.ForceFormat((BColumnHeader)bPvmrec, FormatHeaderType.Valeurs, new string[1]{"mag"});
            #endregion

            #region Formatage des colonnes transfert
            // The supplier column of transfers uses alias 'fo'. It gets its format before Cacher
            // hides it.
            AutoFormat.ForceFormat((BColumnHeader)bTraFournisseur, FormatHeaderType.EntFRS, new string[1] { "fo" });
            bTraFournisseur.Cacher();
            // ChampSQL returns two fields, code_ent and then typeent, which the formatter below
            // reads as Reader[0] and Reader[1]. Reducing it to one field would make Reader[1]
            // fail.
            AutoFormat.ForceFormat((BColumnHeader)bTraCodeEnt, FormatHeaderType.NoCom, new string[1] { "mm" });
            bTraCodeEnt.ChampSQL = "mm.code_ent, mm.typeent";
            bTraCodeEnt.procStyle = delegate(TemplateObjet.ParamsControl.IParamsValues UserParams,
                RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
            {
                // The code is formatted with PCode first. The value in Reader[1] is cast to
                // TypeRealMvt and compared with the combined flags to decide whether a 'T' goes in
                // front of the code.
                string tmp = ProcedureFormatage.PCode(UserParams, IDonneeTransform, Reader[0]);

                if ((MetierMvt.TypeRealMvt) Reader[1] == (MetierMvt.TypeRealMvt.TransEmission
                                                          | MetierMvt.TypeRealMvt.TransReception
                                                          | MetierMvt.TypeRealMvt.CommandeDuProcess
                                                          | MetierMvt.TypeRealMvt.Cde
                                                          | MetierMvt.TypeRealMvt.Mouvement))
                {
                    tmp = "T" + tmp;
                }

                return tmp;
            };
            // The header column shows mm.no_mvtent while using the NoCom format on alias 'mm', the
            // same alias as the code and sub-type columns.
            AutoFormat.ForceFormat((BColumnHeader)bEntete, FormatHeaderType.NoCom, new string[1] { "mm" });
            bEntete.ChampSQL = "mm.no_mvtent";
            AutoFormat.ForceFormat((BColumnHeader)bTraSousType, FormatHeaderType.TSousType, new string[1] { "mm" });
            // The two store columns use different aliases, 'm' for the sending side and 'ml' for
            // the receiving side. They are given translated titles that replace their designer
            // text.
            AutoFormat.ForceFormat((BColumnHeader)bTraMagasin, FormatHeaderType.MvtMagasin, new string[1] { "m" });
            bTraMagasin.Text = LoadPack.Translate("Magasins émetteurs");
            AutoFormat.ForceFormat((BColumnHeader)bTraMagasinLien, FormatHeaderType.MvtMagasin, new string[1] { "ml" });
            bTraMagasinLien.Text = LoadPack.Translate("Magasins récepteurs");
            // Transfer header amounts use alias 'm', while the transfer line amounts below use
            // 'ma'.
            AutoFormat.ForceFormat((BColumnHeader)bTraPaCde, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bTraPaMvt, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bTraPvHtCde, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bTraPvhtMvt, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bTraPvTtcCde, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bTraPvTtcMvt, FormatHeaderType.Valeurs, new string[]{"m"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCodeLig, FormatHeaderType.CodeLigne, new string[1] { "l" });
            bTraAncien.Cacher();
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPaCde, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPaMvt, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPvHtCde, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPvhtMvt, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPvTtcCde, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraPvTtcMvt, FormatHeaderType.Valeurs, new string[]{"ma"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCodeMod, FormatHeaderType.Modele,
                new string[6] { "m", "n1", "n2", "n3", "n4", "c" });
            AutoFormat.ForceFormat((BColumnHeader)bCodeReftra, FormatHeaderType.CodeRefMod,  new string[2]{"m","c"});
            AutoFormat.ForceFormat((BColumnHeader)bLigTraSaison, FormatHeaderType.Saison, new string[1] { "s" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCol, FormatHeaderType.Collection, new string[1] { "col" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraRFS, FormatHeaderType.RFS, new string[1] { "rfs" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraMarque, FormatHeaderType.Marque, new string[1] { "mf" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraLibMod, FormatHeaderType.ModeleNCB, new string[1] { "m" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraLibCrit, FormatHeaderType.CritereNCB, new string[1] { "c" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCat1, FormatHeaderType.Cat1, new string[1] { "c1" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCat2, FormatHeaderType.Cat2, new string[1] { "c2" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCat3, FormatHeaderType.Cat3, new string[1] { "c3" });
            AutoFormat.ForceFormat((BColumnHeader)bLigTraCat4, FormatHeaderType.Cat4, new string[1] { "c4" });
            bCoefPaTaxe.Cacher();
            // For each transfer row, this correlated subquery collects every other mvtmagasin
            // linked to it through mvtmagasinlien in either direction, ordered by ml.t_lastmodif.
            // It returns one array of four arrays: sub-types, codes, collection labels and a flag
            // t. The flag is -1 when both rows share code_ent and both typeent values are 64 or
            // 128. It is 0 when the link names the other row as no_mvtmagasinvers, and 1
            // otherwise. Every part is cast to character varying.
            this.bTraLien.ChampSQL = @"(SELECT array[ array_accum(info.soustype::character varying), array_accum(info.code_ent::character varying), array_accum(info.libelle), array_accum(info.t::character varying)] 
FROM (SELECT mm2.soustype ,  mm2.code_ent, c2.libelle, CASE WHEN mm.code_ent = mm2.code_ent AND (mm2.typeent = 64 or mm2.typeent = 128) AND (mm.typeent = 64 or mm.typeent = 128) 
THEN -1 ELSE (CASE WHEN ml.no_mvtmagasinvers = mm2.no_mvtmagasin THEN 0::bigint ELSE 1::bigint END ) END as t 
FROM mvtmagasin AS mm2 LEFT JOIN collection AS c2 USING(no_collection) LEFT JOIN mvtmagasinlien AS ml ON(ml.no_mvtmagasinvers = mm2.no_mvtmagasin or ml.no_mvtmagasinref = mm2.no_mvtmagasin)
WHERE (ml.no_mvtmagasinref = mm.no_mvtmagasin or ml.no_mvtmagasinvers = mm.no_mvtmagasin) and mm2.no_mvtmagasin <> mm.no_mvtmagasin  ORDER BY ml.t_lastmodif) AS info)";
            // MultiLine suits this column because the formatter below joins the linked bons with
            // line breaks.
            bTraLien.FormatChamp = ColumnCasing.MultiLine;
            bTraLien.procStyle =
                delegate(TemplateObjet.ParamsControl.IParamsValues param, RepCommon.IDonneeTransform IDonneeTransform,
                    object[] data)
                {
                    StringBuilder retour = new StringBuilder();
                    // data[0] is read as a two-dimensional string array, with the field first and
                    // the link second. When data is empty, or data[0] is not a string[,], the cell
                    // shows an empty string.
                    string[,] SoustypesCodes = data.Length > 0 ? data[0] as string[,] : null;
                    if (SoustypesCodes != null)
                    {
                        Dictionary<string, List<string>> temp = new Dictionary<string, List<string>>();

                        // GetLongLength(1) is the number of linked bons. Column i holds one link:
                        // row 0 is the sub-type, row 1 the code, row 2 the collection label and
                        // row 3 the flag.
                        for (int i = 0; i < SoustypesCodes.GetLongLength(1); i++)
                        {
                            // The collection label is the dictionary key, so lines for the same
                            // collection are grouped in first-seen order. A null label from the
                            // LEFT JOIN is grouped under an empty key.
                            string nomCollection = SoustypesCodes[2, i] ?? "";
                            if (!temp.ContainsKey(nomCollection))
                            {
                                temp.Add(nomCollection, new List<string>());
                            }

                            string fleche = "";
                            // The flag arrives as text. '0' gives →, '1' gives ←, and '-1' or any
                            // other value, null included, falls to the default and gives ↔
                            // followed by extra spaces.
                            switch (SoustypesCodes[3, i])
                            {
                                case "0":
                                    fleche = "→ ";
                                    break;
                                case "1":
                                    fleche = "← ";
                                    break;
                                default:
                                    fleche = "↔   ";
                                    break;
                            }

                            // Each entry is the arrow, the formatted sub-type, a space and the
                            // formatted code. Convert.ToInt32 and Convert.ToInt64 turn a null
                            // string into 0 and throw FormatException on text that is not numeric.
                            temp[nomCollection].Add(fleche
                                                    + MetierMvt.PSousType(param, null,
                                                        Convert.ToInt32(SoustypesCodes[0, i]))
                                                    + " " + ProcedureFormatage.PCode(param, null,
                                                        Convert.ToInt64(SoustypesCodes[1, i])));
                        }

                        // Each entry is written with a space and its collection label in upper
                        // case. Line breaks go between entries of the same collection and between
                        // collections, but none after the last one. For example, links (0, A,
                        // 'ete'), (1, B, 'ete') and (-1, C, 'hiver') give three lines: '→ A ETE',
                        // '← B ETE' and '↔   C HIVER'.
                        int indice = 0;
                        foreach (KeyValuePair<string, List<string>> item in temp)
                        {
                            int indice2 = 0;
                            foreach (string itemSousType in item.Value)
                            {
                                indice2++;
                                retour.Append(itemSousType);
                                retour.Append(" ");
                                retour.Append(item.Key.ToUpper());
                                if (indice2 < item.Value.Count)
                                {
                                    retour.AppendLine();
                                }
                            }

                            indice ++;
                            if (indice < temp.Count)
                            {
                                retour.AppendLine();
                            }
                        }

                        return retour.ToString();
                    }

                    return "";
                };
            bCFacture.procStyle =
                delegate(TemplateObjet.ParamsControl.IParamsValues param, RepCommon.IDonneeTransform IDonneeTransform,
                    object[] data)
                {
                    return "";
                };
            #endregion

            #region menu contextuel

            // Several actions exist three times with the same text (collection change, clone and
            // cancel). Each list has its own menu, and each copy has its own click handler.
            _ReceptCommande = new VMenuItem(LoadPack.Translate("Réception sur commande"));
            _ColCdeTra = new VMenuItem(
                LoadPack.Translate("Réception sur commande et éclatement par transfert"));
            _ColCdePreTra =
                new VMenuItem(LoadPack.Translate("Eclatement de commandes par demande de transfert"));
            _ColCde = new VMenuItem(LoadPack.Translate("Changement de collection, de magasins ou type d'un bon"));
            _ColRec = new VMenuItem(LoadPack.Translate("Changement de collection, de magasins ou type d'un bon"));
            _ColTra = new VMenuItem(LoadPack.Translate("Changement de collection, de magasins ou type d'un bon"));
            _CoefTra = new VMenuItem(LoadPack.Translate("Coefficient de taxe d'entrée sur le territoire"));
            _CloneTra = new VMenuItem(LoadPack.Translate("Cloner en brouillon"));
            _CloneCde = new VMenuItem(LoadPack.Translate("Cloner en brouillon"));
            _CloneRec = new VMenuItem(LoadPack.Translate("Cloner en brouillon"));
            _AnnCde = new VMenuItem(LoadPack.Translate("Annulation d'un bon"));
            _AnnRec = new VMenuItem(LoadPack.Translate("Annulation d'un bon"));
            _AnnTra = new VMenuItem(LoadPack.Translate("Annulation d'un bon"));
            _PrixRec = new VMenuItem(LoadPack.Translate("Revalorisation du stock"));
            _AnnCdeReliquat = new VMenuItem(LoadPack.Translate("Annuler les reliquats de commande"));
            _CdeChangeDate = new VMenuItem(LoadPack.Translate("Changement des dates prévisionnelles"));
            _AnnTraReliquat =
                new VMenuItem(LoadPack.Translate("Annuler les reliquats de transfert" +
                                                 " (Attention, les pièces seront détruites)"));
            _AnnTraReliquatAvoir =
                new VMenuItem(LoadPack.Translate("Recréditer les reliquats de transfert" +
                                                 " dans le magasin émetteur"));

            // Most items call named handler methods of this form. The three items that open
            // another screen use inline delegates instead.
            _ReceptCommande.Click += new EventHandler(_ReceptCommande_Click);
            _AnnCde.Click += new EventHandler(_AnnCde_Click);
            _AnnRec.Click += new EventHandler(_AnnRec_Click);
            _AnnTra.Click += new EventHandler(_AnnTra_Click);
            // The selection is read when the item is clicked, not when the menu is built. The
            // reload handler is attached before ShowOwned, so browseRec reloads once Valorisation
            // hands control back to its owner.
            _PrixRec.Click += new EventHandler( delegate(object sender, EventArgs e)
                                                {
                                                    Valorisation frmValorisation = new Valorisation();
                                                    frmValorisation.ApresParentReactive += delegate(object s, EventArgs a)
                                                                                           {
                                                                                               browseRec.GeneListe();
                                                                                           };

                                                    string[] test = browseRec.GetSelectedNoInterne();
                                                    
                                                    frmValorisation.Setbon(test);
                                                
                                                    frmValorisation.ShowOwned(FindForm());
                                                }
                            );
            // Opens SaisieMvt on the selected order rows in ColCdeFournisseurEtTra mode. The
            // collection is CollectionDefaut when avCollection1 is checked, and its current choice
            // otherwise. Owner and the reload handler are set first, and SetBrowseContext must
            // come before LoadData.
            _ColCdeTra.Click += new EventHandler(delegate(object sender, EventArgs e)
                                                 {
                                                     SaisieMvt imp = new SaisieMvt();
                                                     imp.Owner = FindForm();
                                                     imp.ApresParentReactive += delegate(object s, EventArgs a)
                                                                                {
                                                                                    browseCde.GeneListe();
                                                                                };

                                                     string[] test = browseCde.GetSelectedNoInterne();
                                                     imp.SetBrowseContext
                                                     (new SaisieMvt.ParamSaisieMvt
                                                          (avCollection1.Checked
                                                               ? Parametre.CurrentUser.Params.LocalComportement
                                                                 .CollectionDefaut
                                                               : avCollection1.Choix,
                                                           TypeUniversalMvt.ColCdeFournisseurEtTra, this._ParamListeMouvements,
                                                           test));

                                                     imp.LoadData("", false, "");
                                                 }
                            );

            // Follows the same steps as the previous action, but with TransEmissionDepuisCde_Sans
            // as the mode. Both actions read this._ParamListeMouvements when clicked, so they pass
            // any filter set later by the plug-in event.
            _ColCdePreTra.Click +=
                new EventHandler(
                    delegate(object sender, EventArgs e)
                    {
                        SaisieMvt imp = new SaisieMvt();
                        imp.Owner = FindForm();
                        imp.ApresParentReactive += delegate(object s, EventArgs a)
                                                   {
                                                       browseCde.GeneListe();
                                                   };

                        string[] test = browseCde.GetSelectedNoInterne();
                        imp.SetBrowseContext
                        (new SaisieMvt.ParamSaisieMvt
                             (avCollection1.Checked
                                  ? Parametre.CurrentUser.Params.LocalComportement.CollectionDefaut
                                  : avCollection1.Choix,
                              TypeUniversalMvt.TransEmissionDepuisCde_Sans, this._ParamListeMouvements, test));

                        imp.LoadData("", false, "");
                    }
                );

            _ColCde.Click += new EventHandler(this._ColCde_Click);
            _ColRec.Click += new EventHandler(this._ColRec_Click);
            _ColTra.Click += new EventHandler(this._ColTra_Click);
            _CoefTra.Click += new EventHandler(this._CoefTra_Click);
            _CloneTra.Click += new EventHandler(this._CloneTra_Click);
            _AnnTraReliquat.Click += new EventHandler(_AnnTraReliquat_Click);
            _AnnTraReliquatAvoir.Click += new EventHandler(_AnnTraReliquatAvoir_Click);
            _AnnCdeReliquat.Click += new EventHandler(_AnnCdeReliquat_Click);
            _CdeChangeDate.Click += new EventHandler(_CdeChangeDate_Click);
            _CloneCde.Click += new EventHandler(_CloneCde_Click);
            _CloneRec.Click += new EventHandler(_CloneRec_Click);
            // The schedule action is created after the others and goes last in the reception menu,
            // after a separator.
            this._EcheancierRec = new VMenuItem(LoadPack.Translate("Echéancier"));
            this._EcheancierRec.Click += new EventHandler(_EcheancierRec_Click);

            // Items appear in the order given to AddRange, and the "-" entries separate groups.
            // The order menu puts cancel, collection, clone and date actions first, then
            // reception, then the two splitting actions, each in its own group.
            _MCde = new VContextMenu();
            _MRec = new VContextMenu();
            _MTra = new VContextMenu();
            _MCde.MenuItems.AddRange(new VMenuItem[] {_AnnCde, _AnnCdeReliquat, _ColCde, _CloneCde, _CdeChangeDate,
                                                      new VMenuItem("-"), 
                                                      _ReceptCommande, new VMenuItem("-"), 
                                                      _ColCdeTra, new VMenuItem("-"),
                                                      _ColCdePreTra});
            _MRec.MenuItems.AddRange(new VMenuItem[] {_AnnRec, _ColRec, _CloneRec, new VMenuItem("-"),
                                                      _PrixRec, new VMenuItem("-"),_EcheancierRec });
            _MTra.MenuItems.AddRange(new VMenuItem[] {_AnnTra,_AnnTraReliquat,_AnnTraReliquatAvoir, _ColTra, _CloneTra, _CoefTra});

            _MCde.Popup += new System.EventHandler(_MCde_Popup);
            _MRec.Popup += new System.EventHandler(_MRec_Popup);
            _MTra.Popup += new System.EventHandler(_MTra_Popup);

            // Each list gets a Utilitaires item into which its context menu is merged. The same
            // popup handler is attached to that item as to the context menu, so both open through
            // one handler.
            _MAutoCde = new VMenuItem(LoadPack.Translate("Utilitaires"));
            _MAutoMvt = new VMenuItem(LoadPack.Translate("Utilitaires"));
            _MAutoTra = new VMenuItem(LoadPack.Translate("Utilitaires"));

            // The built-in menu of each list has its own popup handler, separate from the three
            // context-menu handlers above.
            browseCde.MBrowse.Popup += new EventHandler(this.MBrowse_PopupCde);
            browseRec.MBrowse.Popup += new System.EventHandler(this.MBrowse_PopupMvt);
            browseTra.MBrowse.Popup += new System.EventHandler(this.MBrowse_PopupTra);

            _MAutoCde.MergeMenu(_MCde); _MAutoCde.Popup += new System.EventHandler(_MCde_Popup);
            _MAutoMvt.MergeMenu(_MRec); _MAutoMvt.Popup += new System.EventHandler(_MRec_Popup);
            _MAutoTra.MergeMenu(_MTra); _MAutoTra.Popup += new System.EventHandler(_MTra_Popup);

            // Each list gets its own set of filter ids passed to AddImpossibleExtraction.
            // Receptions also pass Date.Mouvement, and transfers pass four store-related ids.
            this.browseCde.CurrentFilter.AddImpossibleExtraction(new[] { "collection" });
            this.browseRec.CurrentFilter.AddImpossibleExtraction(new[] {"collection", "Date.Mouvement"});
            this.browseTra.CurrentFilter.AddImpossibleExtraction(new[] {"collection", "MagasinRecepteur", "MagasinEmetteur", "MagasinC", "MagasinD"});
            #endregion

            #region gestion lieur de fiche

            // Each lines list gets its own lieur, all created with 0 as the second argument. The
            // invoice lieur is attached to the transfer list through bCFacture's column index.
            _LieurCde = GenericLieurFiche.CreateForAddCol(browseLigCde, 0);
            _LieurRec = GenericLieurFiche.CreateForAddCol(browseLigRec, 0);
            _LieurTra = GenericLieurFiche.CreateForAddCol(browseLigTra, 0);

            _LieuFact = new TelleLio.Lieur.LieurFacture(browseTra, bCFacture.Index, 11, 10,
                MetierFacture.TypeFacture.Transfert);
            #endregion

            #region gestion panel

            /* ici on masque les panels non nécessaires (pour cause de droits insuffisants ou de no para )
             */
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoCommandeFournisseur))
            {
                // Without the order-history right, both the order panel and its type button are
                // hidden.
                vPanelCde.Visible = false;
                vrCommandeFournisseur.Visible = false;
            }

            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoreceptionFournisseur))
            {
                vPanelRecep.Visible = false;
                vrReceptionFournisseur.Visible = false;
            }

            // boutonsMasques counts the hidden button groups of the transfer panel: the
            // emission/reception pair and the internal-order button. The panel and its separator
            // are hidden only when both are counted. For example, a licence with one store hides
            // both groups, because each test also passes when Magasins <= 1.
            int boutonsMasques = 0;
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoReceptionTransfert)
                || !SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoEmissionTransfert)
                || SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
            {
                vrEmissionTra.Visible = false;
                vrReceptionTra.Visible = false;
                boutonsMasques++;
            }

            // By C# precedence, this reads as: no incoming and no outgoing internal-order right,
            // or one store or fewer, or no multi-store right. Either one of the two direction
            // rights is enough to keep the button when the store conditions hold.
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CommandInterneEntrant)
                && !SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CommandInterneSortant)
                || (SGBDM.Replicateur.CurrentLicence.Magasins <= 1 ||
                    !SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CommandInterneMultiMagasin)))
            {
                vrCommandInterne.Visible = false;
                boutonsMasques++;
            }

            if (boutonsMasques == 2)
            {
                vSeparator2.Visible = false;
                vPanelTra.Visible = false;
            }

            #endregion

            // Without this right, the reception-from-order button stays visible but is disabled
            // rather than hidden.
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(
                    IOLicence.CSTRights.CommandeFournisseurModificationDeReceptionDeCommande))
            {
                vButtonRecCde.Enabled = false;
            }
            
            // Each type button carries its TypeRealMvt in Tag and its icon position in ImageIndex.
            // The quote, customer-order and retrocession buttons share icon 5.
            vrCommandeFournisseur.Tag = MetierMvt.TypeRealMvt.Cde;
            vrReceptionFournisseur.Tag = MetierMvt.TypeRealMvt.Mouvement;
            vrReceptionTra.Tag = MetierMvt.TypeRealMvt.TransEmission;
            vrCommandInterne.Tag = MetierMvt.TypeRealMvt.CommandeDuProcess;
            vrEmissionTra.Tag = MetierMvt.TypeRealMvt.TransReception;
            vrDevis.Tag = MetierMvt.TypeRealMvt.Devis;
            vrCommandeClient.Tag = MetierMvt.TypeRealMvt.BonCommande;
            vrRetroCession.Tag = MetierMvt.TypeRealMvt.BonRetrocession;
            vrCommandeFournisseur.ImageIndex = 0;
            vrReceptionFournisseur.ImageIndex = 1;
            vrReceptionTra.ImageIndex = 2;
            vrCommandInterne.ImageIndex = 3;
            vrEmissionTra.ImageIndex = 4;
            vrDevis.ImageIndex = 5;
            vrCommandeClient.ImageIndex = 5;
            vrRetroCession.ImageIndex = 5;

            // The Magasin filter id is excluded from the transfer lines list's filter.
            browseLigTra.CurrentFilter.ExcludeId.Add("Magasin");

            // ParamPlug is unpacked as an object[] holding a PluginSelectList.TypeParam first and
            // a FilterComponent second. Only TypeParam.Tout replaces _ParamListeMouvements; any
            // other value leaves it unchanged. A null ParamPlug does nothing, and a value of
            // another shape throws InvalidCastException.
            EvPlugIn += new EventHandler( delegate(object sender, EventArgs e)
                                          {
                                              if (ParamPlug != null)
                                              {
                                                   object[] temp = (object[]) ParamPlug;

                                                   if ((PluginSelectList.TypeParam)temp[0] != PluginSelectList.TypeParam.Tout)
                                                       return;

                                                   _ParamListeMouvements = new ParamListeMouvements((Filters.FilterComponent)temp[1]);                                                  
                                              }
                                          }
                            );            
            // The quote and customer-order buttons first need the Gestion_Negoce licence option,
            // then each needs its own viewing right. Retrocession, checked next, depends on a
            // right alone.
            if (! SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.Gestion_Negoce))
            {
                vrDevis.Visible = false;
                vrCommandeClient.Visible = false;
            }
            else
            {
                if (! SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoCommandeDevis))
                {
                    vrDevis.Visible = false;
                }

                if (! SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoCommandeClient ))
                {
                    vrCommandeClient.Visible = false;
                }   
            }

            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.VisualiserHistoRetrocession))
            {
                vrRetroCession.Visible = false;
            }

            vSeparator3.Visible = vrDevis.Visible | vrCommandeClient.Visible | vrRetroCession.Visible;
            // The note columns of receptions and orders start hidden.
            bRecNote.Cacher();
            bCdeNote.Cacher();

            
            // Each list gets the same default layout string in both OrderDefault slots, so it
            // starts from the same layout whichever slot is used.
            browseCde.OrderDefault[0] =
                @"18;0;75;0;1;75;-1;2;75;1;3;75;-1;4;55;-1;5;75;-1;6;75;-1;7;75;-1;8;75;-1;9;75;-1;10;75;-1;11;75;-1;12;75;-1;13;75;-1;14;55;-1;15;55;-1;16;75;-1;17;60;-1;";
            browseCde.OrderDefault[1] =
                @"18;0;75;0;1;75;-1;2;75;1;3;75;-1;4;55;-1;5;75;-1;6;75;-1;7;75;-1;8;75;-1;9;75;-1;10;75;-1;11;75;-1;12;75;-1;13;75;-1;14;55;-1;15;55;-1;16;75;-1;17;60;-1;";
            browseRec.OrderDefault[0] =
                @"17;0;60;-1;1;65;0;2;75;-1;3;75;0;4;75;-1;5;75;-1;6;75;-1;7;40;-1;8;45;-1;9;55;-1;10;75;-1;11;55;-1;12;55;-1;13;55;-1;14;55;-1;15;65;-1;16;60;-1;";
            browseRec.OrderDefault[1] =
                @"17;0;60;-1;1;65;0;2;75;-1;3;75;0;4;75;-1;5;75;-1;6;75;-1;7;40;-1;8;45;-1;9;55;-1;10;75;-1;11;55;-1;12;55;-1;13;55;-1;14;55;-1;15;65;-1;16;60;-1;";
            browseTra.OrderDefault[0] =
                @"22;0;75;0;1;75;-1;2;75;0;3;90;-1;4;90;-1;5;50;-1;6;75;-1;7;75;-1;8;75;-1;9;75;-1;10;60;-1;11;60;-1;12;60;-1;13;60;-1;14;60;-1;15;60;-1;16;60;-1;17;60;-1;18;60;-1;19;90;-1;20;60;-1;21;0;-1;";
            browseTra.OrderDefault[1] =
                @"22;0;75;0;1;75;-1;2;75;0;3;90;-1;4;90;-1;5;50;-1;6;75;-1;7;75;-1;8;75;-1;9;75;-1;10;60;-1;11;60;-1;12;60;-1;13;60;-1;14;60;-1;15;60;-1;16;60;-1;17;60;-1;18;60;-1;19;90;-1;20;60;-1;21;0;-1;";
          
        }
    
        #endregion

        #endregion
    }
}
