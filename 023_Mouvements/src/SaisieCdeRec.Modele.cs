/*
 * Handles the line-entry screen's loading, saving of user preferences, and the choice or creation
 * of the model whose lines are entered. A chosen code goes through _ValidationModele to load the
 * model. A typed new code goes through _NouveauModele to start one. Both lead to _Affichage, which
 * copies the model into the fields, and to _DeverrouilleSaisie, which opens entry once the model
 * is complete. Changes to the model and its criteria are made under MutexObj. Database work goes
 * through SGBDM.Action as a worker lambda followed by a screen update. The static _DernierModele
 * holds the last created model's parameters and criteria, and "same parameters" and "same
 * criteria" reapply them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AvTextBox;
using DesignProgress;
using LienSGBDM;
using Listes;
using Mouvements.SaisieLignes;
using Mouvements.Utilitaires;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierModele;
using static norteRo.Metier.Mouvement.MetierEntrer;
using static norteRo.Metier.Mouvement.MetierMvt;
using RepCommon;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using TemplateRecord;

namespace Mouvements
{
    /// <summary>
    /// Saisie des lignes : les événements que le concepteur relie (chargement, réglages de
    /// l'utilisateur, modèle, critères, grilles) et l'état de l'écran qu'ils tiennent à jour.
    /// </summary>
    internal partial class SaisieCdeRec : RecordMetier
    {
        /// <summary>Groupe des réglages de l'utilisateur (ConfortParams) de cet écran.</summary>
        private const string ParamsSaisie = "SaisirCdeRec+Ligne";

        /// <summary>
        /// Paramètres et critères du dernier modèle créé, repris par « Mêmes paramètres » et
        /// « Mêmes critères » pour le modèle suivant (communs aux écrans ouverts).
        /// </summary>
        private static SauvegardeModele _DernierModele = new SauvegardeModele();

        /// <summary>Arrondi des prix calculés (celui de l'onglet Arrondi).</summary>
        private Arrondi _Arrondi
        {
            // Read from the Arrondi tab's control on each access, so the current tab setting is
            // always the one used.
            get { return controlArrondi1.Arrondi; }
        }

        #region Chargement et réglages

        /// <summary>
        /// Does nothing in the designer. Otherwise it sets the initial view state and hooks
        /// DataWrited so that a model created here is remembered after a write. It then picks the
        /// model to show: the one already used by the edited line group, or none, with focus on the
        /// selector.
        /// </summary>
        private void SaisieCommande_Load_Main(object sender, EventArgs e)
        {
            if (DesignMode || Parametre.Params.DesignMode)
                return;

            vSplitPhoto.Panel2Collapsed = !vCheckPhoto.Checked;
            // Both "same" boxes stay disabled until _RetientModele has stored a model, which sets
            // Premier to false.
            vCheckBoxMemeParam.Enabled = !_DernierModele.Premier;
            vCheckBoxMemeCrite.Enabled = !_DernierModele.Premier;
            // Falls back to VieTotal when nothing valid is selected, so the cast on the next line
            // cannot fail.
            if (!(vModeleSuivie.SelectedItem is ModeleSuivi))
                vModeleSuivie.SelectedItem = ModeleSuivi.VieTotal;
            // The reference date is used only by the Chronologie follow-up mode.
            avDateRef.Enabled = (ModeleSuivi)vModeleSuivie.SelectedItem == ModeleSuivi.Chronologie;
            _DefAutoScrollMinSize();
            vTabSaisie.SelectedTab = vTabQte;
            // Un modèle créé puis écrit sert de modèle type au suivant.
            DataWrited += delegate (RecordObjectControl Source, RecordObjectControl.DataWritedEventArgs Args)
            {
                // Only a write made in creation mode with _Erreur_w false records the model for
                // the next one.
                if (_bCreationModele && !_Erreur_w)
                    _RetientModele();
            };

            // Modification d'une ligne : le modèle est celui des lignes du même regroupement.
            if (_LigMulti != "" && _DatasCdeRec != null)
            {
                // Copied into locals so the worker lambda uses the values taken at this point.
                string ligmulti = _LigMulti;
                string table = GetSQLTableName();
                long? no_modele = null;
                SGBDM.Action(FindForm(), c =>
                {
                    using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                    {
                        // The table name is concatenated and the group key is passed as a
                        // parameter. LIMIT 1 takes a single line, because the group shares one
                        // model.
                        cmd.CommandText = "SELECT cm.no_modele FROM " + table + " AS l JOIN critmod AS cm ON (cm.no_critmod = l.no_critmod) WHERE l.ligmulti = @ligmulti LIMIT 1";
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = "@ligmulti";
                        p.Value = ligmulti;
                        cmd.Parameters.Add(p);
                        object o = cmd.ExecuteScalar();
                        // No row gives null and a NULL column gives DBNull. Both leave no_modele
                        // empty, so the follow-up focuses the selector instead.
                        if (o != null && !(o is DBNull))
                            no_modele = Convert.ToInt64(o);
                    }
                }, t =>
                {
                    if (no_modele.HasValue)
                        avSelectModele1.Choix = no_modele.Value.ToString();
                    else
                        avSelectModele1.Focus();
                });
            }
            else
                avSelectModele1.Focus();
        }

        /// <summary>
        /// Each preference is read with the control's current value as its default, so a key never
        /// saved keeps the designer value. The key names must match those in
        /// SaisieCdeRec_AvantSauvegardXml.
        /// </summary>
        private void SaisieCdeRec_ApresLectureXml(object sender, EventArgs e)
        {
            vCheckPhoto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "Photo", vCheckPhoto.Checked);
            vCheckGratuit.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "Gratuit", vCheckGratuit.Checked);
            vCheckBoxInfoCommandes.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "InfoCommandes", vCheckBoxInfoCommandes.Checked);
            vCheckBoxInfoCdeCli.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "InfoCdeCli", vCheckBoxInfoCdeCli.Checked);
            vCheckBoxInfoVentes.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "InfoVentes", vCheckBoxInfoVentes.Checked);
            vCheckBoxInfoStocks.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "InfoStocks", vCheckBoxInfoStocks.Checked);
            _IsTotal = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteTotal", _IsTotal);
            _IsCde = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteCde", _IsCde);
            _IsCdeCli = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteCdeCli", _IsCdeCli);
            _IsVte = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteVte", _IsVte);
            _IsStock = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteStock", _IsStock);
            _QteIdent = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteIdent", _QteIdent);
            _QteCritMod = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteCritMod", _QteCritMod);
            _QteMagasin = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QteMagasin", _QteMagasin);
            _QtePrixDiff = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "QtePrixDiff", _QtePrixDiff);
            _PvModif = (bool)Parametre.CurrentUser.ConfortParams.GetParam(ParamsSaisie, "PvModif", _PvModif);
            // The photo panel is realigned with the restored checkbox.
            vSplitPhoto.Panel2Collapsed = !vCheckPhoto.Checked;
        }

        /// <summary>
        /// Writes the same keys in the same group as the read handler. A key added to only one of
        /// the two handlers does not round-trip between sessions.
        /// </summary>
        private void SaisieCdeRec_AvantSauvegardXml(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "Photo", vCheckPhoto.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "Gratuit", vCheckGratuit.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "InfoCommandes", vCheckBoxInfoCommandes.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "InfoCdeCli", vCheckBoxInfoCdeCli.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "InfoVentes", vCheckBoxInfoVentes.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "InfoStocks", vCheckBoxInfoStocks.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteTotal", _IsTotal);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteCde", _IsCde);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteCdeCli", _IsCdeCli);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteVte", _IsVte);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteStock", _IsStock);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteIdent", _QteIdent);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteCritMod", _QteCritMod);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QteMagasin", _QteMagasin);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "QtePrixDiff", _QtePrixDiff);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamsSaisie, "PvModif", _PvModif);
        }

        /// <summary>
        /// Prépare l'écran après SetBrowseContext : les magasins et la monnaie de la saisie, les
        /// colonnes de prix et de taxes selon le type de bon.
        /// </summary>
        private void _InitDataCdeRec()
        {
            // Copies the purchase-price coefficient switch and values from the entry data into the
            // screen's shared info.
            _InfoSaisieCdeRec.ActiveCoefPA = _DatasCdeRec.ActiveCoefPA;
            _InfoSaisieCdeRec.CoefPA = _DatasCdeRec.MetierEntrer.GetAllCoefPa();
            // Les magasins du bon (nom, ville, monnaies à la date du bon) que les grilles affichent.
            long? seconde = _DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie();
            DateTime date = _DatasCdeRec.MetierEntrer.GetAllDateEnt();
            // The stores of the document are loaded at the document date into DicMagasins, which
            // the grids read.
            SGBDM.Action(FindForm(), c => _InfoSaisieCdeRec.DicMagasins = CMagasin.LoadMagasins(c, _DatasCdeRec.MetierEntrer.Magasins(), date,
                seconde.HasValue ? norteRo.Metier.BaseSetup.MetierMonnaiesParites.LoadFromParite(c, seconde.Value, date) : null), null, null, true);
            // The cached stores, criteria filter and store filter are cleared so they are rebuilt
            // against the new data.
            _Magasins = null;
            _FilterCrit = null;
            _FilterNoMag = "";
            _Refrech = true;
        }

        /// <summary>
        /// Montre ce que le type de bon permet de saisir : les prix (commandes, réceptions sauf
        /// renforts), les codes barres (pas en commande), la création de modèle.
        /// </summary>
        private void _CommentSaisir()
        {
            bool commande = _DatasCdeRec.TypeEntete == TypeRealMvt.Commande;
            // Price and profitability tabs are removed when _IsPrix says prices are not entered
            // for this document type.
            if (!_IsPrix())
            {
                vTabSaisie.TabPages.Remove(vTabPrix);
                vTabSaisie.TabPages.Remove(vTabPageInfoRenta);
            }
            // Orders lose the barcode tab, and only orders show the date panel.
            if (commande)
                vTabSaisie.TabPages.Remove(vTabGencods);
            vCheckBoxCreateModele.Visible = _IsCreateModele();
            vPanelFlowDate.Visible = commande;
        }

        #endregion

        #region Modèle

        /// <summary>Le modèle choisi : chargement de ses lignes, sinon proposition de création.</summary>
        private void _ValidationModele()
        {
            // An empty choice means no existing model, so the creation path in
            // _ControlCreatemodele takes over.
            if (avSelectModele1.Choix == "")
            {
                _ControlCreatemodele();
                return;
            }
            _Refrech = false;
            SelectionModele selection = new SelectionModele { Saisie = this, no_modele = avSelectModele1.Choix };
            // Same fallback to VieTotal as at load, in case the follow-up list holds no valid
            // item.
            ModeleSuivi suivi = vModeleSuivie.SelectedItem is ModeleSuivi ? (ModeleSuivi)vModeleSuivie.SelectedItem : ModeleSuivi.VieTotal;
            ChargementModele chargement = new ChargementModele { Selection = selection, ms = suivi, dateref = avDateRef.Date.Date };
            // chargement.Charge does the database work and chargement.Applique the follow-up.
            // selection.ReinitialiseSurErreur is passed as the third handler.
            SGBDM.Action(FindForm(), chargement.Charge, chargement.Applique, selection.ReinitialiseSurErreur);
            // A loaded model is not being created, so the create box is cleared and modification
            // is offered.
            vCheckBoxCreateModele.Checked = false;
            vButtonModifyModele.Enabled = true;
        }

        /// <summary>Commence un nouveau modèle (code tapé dans la sélection), avec un premier critère.</summary>
        private void _NouveauModele()
        {
            // The reset and the first criteria are made under MutexObj, the lock every criteria
            // change in this file uses.
            lock (MutexObj)
            {
                _DatasCdeRec.MetierEntrer.RazModele();
                _InfoSaisieCdeRec.Modele.SetModeleCode_Modele(avSelectModele1.ModeleText);
                _bCreationModele = true;
                OldRFS = null;
                // With "same criteria" checked, the remembered criteria are copied first. A
                // default criterion with the current default season is added only if that leaves
                // none. For example, a remembered model with 3 criteria gives 3 criteria and no
                // default one.
                if (vCheckBoxMemeCrite.Checked && !_DernierModele.Premier)
                    _AppliqueCriteres(_DernierModele);
                if (_InfoSaisieCdeRec.Modele.GetCritMods().Count == 0)
                    _InfoSaisieCdeRec.Modele.AddCritMod().SetSaison(_No_Saison, _DefSeasonName);
            }
            // The store set is rebuilt for the new model. The remembered parameters are then
            // applied when "same parameters" is checked.
            _Magasins = new CMagasins(_InfoSaisieCdeRec);
            if (vCheckBoxMemeParam.Checked && !_DernierModele.Premier)
                _AppliqueParametres(_DernierModele);
        }

        /// <summary>Reporte le modèle en cours sur les zones de l'écran et ouvre ce qui peut se saisir.</summary>
        private void _Affichage()
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // With no model there is nothing to show, and entry stays as it was.
            if (modele == null)
                return;
            bool creation = modele.IsCreation();

            schemaTextBoxLibModele.Text = modele.GetModeleLibelle();
            schemaZone.Text = modele.GetModeleZonage();
            // For a model being created, the lookup fields keep what the user typed, and only a
            // read model overwrites them. OldRFS records the sub-family so a later validation of
            // the same value is ignored.
            if (!creation)
            {
                avRechMarque.Choix = Convert.ToString(modele.GetModeleMarque());
                avRechFileRFS.Choix = Convert.ToString(modele.GetModeleSous_Famille());
                avRechFileTVA.Choix = Convert.ToString(modele.GetModeleGroupeTaxe());
                avRechFileGT.Choix = Convert.ToString(modele.GetModeleGrilleTaille());
                avRechFileEtiquette.Choix = Convert.ToString(modele.GetModeleEtiquette());
                avRechFileCat1.Choix = Convert.ToString(modele.GetModeleCategorie(1));
                avRechFileCat2.Choix = Convert.ToString(modele.GetModeleCategorie(2));
                avRechFileCat3.Choix = Convert.ToString(modele.GetModeleCategorie(3));
                avRechFileCat4.Choix = Convert.ToString(modele.GetModeleCategorie(4));
                OldRFS = modele.GetModeleSous_Famille();
                _Marque = avRechMarque.Choix;
            }
            // Les zones du modèle ne se changent qu'à sa création.
            foreach (Control c in vFlowPanelInfosModele.Controls)
                c.Enabled = creation;
            // The panel itself stays enabled while its children follow the creation state.
            vFlowPanelInfosModele.Enabled = true;
            vCheckBoxCreateModele.Enabled = _IsCreateModele();
            vButtonTemplateCreate.Enabled = creation;
            vButtonTemplateDelete.Enabled = creation;

            // The criteria grid is rebound to the model's list, then the manual criteria control
            // and the size columns follow. Entry is unlocked last, once the model is checked.
            browseCriteres.Liste = modele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            _BuildColumns(_ListeTailleQte.ToArray());
            _DeverrouilleSaisie();
        }

        /// <summary>
        /// Ouvre les critères et les quantités quand le modèle a ce qu'il faut pour exister : une
        /// grille de tailles, une sous-famille et un groupe de taxes (un modèle lu les a).
        /// </summary>
        private void _DeverrouilleSaisie()
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // For example, a new model with a size grid and a sub-family but no tax group gives
            // false, and entry stays closed until a tax group is validated. A model read from the
            // database always gives true.
            bool ok = modele != null
                && (!modele.IsCreation()
                    || (modele.GetModeleGrilleTaille().HasValue && modele.GetModeleSous_Famille().HasValue && modele.GetModeleGroupeTaxe().HasValue));
            vBlock2.Panel2.Enabled = ok;
            vTabSaisie.Enabled = ok;
            vSplitPhoto.Enabled = ok;
        }

        private void vCheckBoxCreateModele_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking, or a call while a creation is already running, does nothing. Unchecking
            // by code below re-enters here and stops at this test.
            if (!vCheckBoxCreateModele.Checked || _bCreationModele)
                return;
            // Creation is refused when not allowed or when no code was typed. The box is then
            // unchecked and focus goes back to the selector.
            if (!_IsCreateModele() || avSelectModele1.ModeleText == "")
            {
                vCheckBoxCreateModele.Checked = false;
                avSelectModele1.Focus();
                return;
            }
            avSelectModele1.ResetObject();
            _NouveauModele();
            _Affichage();
        }

        private void vButtonReloadModele_Click(object sender, EventArgs e)
        {
            // The current model is cleared, then the same choice is read again from the database.
            if (avSelectModele1.Choix != "")
            {
                _DatasCdeRec.MetierEntrer.RazModele();
                _ValidationModele();
            }
            else
                _ControlCreatemodele();
        }

        /// <summary>Ouvre les zones du modèle lu pour en corriger les paramètres.</summary>
        private void vButtonModifyModele_Click(object sender, EventArgs e)
        {
            // Only a model read from the database can be opened. ModifFull marks the entry data as
            // fully modified.
            if (_InfoSaisieCdeRec.Modele == null || _InfoSaisieCdeRec.Modele.IsCreation())
                return;
            foreach (Control c in vFlowPanelInfosModele.Controls)
                c.Enabled = true;
            _DatasCdeRec.MetierEntrer.ModifFull = true;
        }

        private void avRechFileGT_DataValidated(object sender, EventArgs e)
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // A grid change matters only for a model being created.
            if (modele == null || !modele.IsCreation())
                return;
            // Taken on the screen side, before the database action runs.
            long? grille = avRechFileGT.NextGenChoix;
            SGBDM.Action(FindForm(), c =>
            {
                lock (MutexObj)
                {
                    modele.SetModeleGrilleTaille(c, grille);
                }
            }, t =>
            {
                // The number of sizes may have changed, so the size columns are rebuilt and the
                // price, info and quantity grids are regenerated.
                _BuildColumns(_ListeTailleQte.ToArray());
                browsePrix.GeneListeNonThread();
                browseInfos.GeneListeNonThread();
                browseQte.GeneListeNonThread();
                _DeverrouilleSaisie();
            });
        }

        /// <summary>La sous-famille d'un nouveau modèle ; elle propose son groupe de taxes et sa saison.</summary>
        private void avRechFileRFS_DataValidated(object sender, EventArgs e)
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            if (modele == null || !modele.IsCreation())
                return;
            long? rfs = avRechFileRFS.NextGenChoix;
            // Validating the same sub-family again does nothing, so seasons and the tax group are
            // not proposed twice.
            if (rfs == OldRFS)
                return;
            OldRFS = rfs;
            modele.SetModeleSous_Famille(rfs);
            // A cleared sub-family only rechecks whether entry can stay open.
            if (!rfs.HasValue)
            {
                _DeverrouilleSaisie();
                return;
            }
            long? taxe = null;
            long? saison = null;
            string libelle = "";
            SGBDM.Action(FindForm(), c =>
            {
                // The sub-family's default tax group. Entier turns NULL or 0 into null.
                taxe = Entier(c.SQLReader("SELECT no_groupe_taxe FROM sous_famille WHERE no_sous_famille = " + rfs.Value));
                // _CalQuery with type 0 returns the sub-family's row, with the season number in
                // column 4 and its label in column 5. Only the first non-null season is kept.
                c.SQLReader(_CalQuery("sous_famille", rfs.Value, 0), r =>
                {
                    if (!saison.HasValue && !r.DataReader.IsDBNull(4))
                    {
                        saison = Convert.ToInt64(r.DataReader.GetValue(4));
                        libelle = Convert.ToString(r.DataReader.GetValue(5));
                    }
                });
            }, t =>
            {
                // The proposed tax group fills only an empty one, so a tax group already chosen
                // wins.
                if (taxe.HasValue && !modele.GetModeleGroupeTaxe().HasValue)
                {
                    avRechFileTVA.ChoixNo = taxe.Value;
                    modele.SetModeleGroupeTaxe(taxe);
                }
                if (saison.HasValue)
                {
                    // The season becomes the default for criteria added later. It is set only on
                    // unsaved criteria that have no season, and criteria with a season keep
                    // theirs.
                    _No_Saison = saison;
                    _DefSeasonName = libelle;
                    foreach (CritMod critmod in modele.GetCritMods())
                        if (!critmod.IsPrimaryKey && !critmod.No_Saison.HasValue)
                            critmod.SetSaison(saison, libelle);
                    browseCriteres.GeneListeNonThread();
                }
                _DeverrouilleSaisie();
            });
        }

        private void avRechFileTVA_DataValidated(object sender, EventArgs e)
        {
            // The tax group updates the model only during creation. The unlock check always runs.
            if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation())
                _InfoSaisieCdeRec.Modele.SetModeleGroupeTaxe(avRechFileTVA.NextGenChoix);
            _DeverrouilleSaisie();
        }

        /// <summary>
        /// La saison par défaut d'une fiche de la hiérarchie (Table : sous_famille) : colonne 4 son
        /// numéro, colonne 5 son libellé ; Type classe la ligne (ORDER BY type).
        /// </summary>
        private string _CalQuery(string Table, long No, int Type)
        {
            // For example, _CalQuery("sous_famille", 12, 0) selects 0 AS type, t.no_sous_famille,
            // 0, 0, t.no_saison and s.libelle where t.no_sous_famille = 12. The two zero columns
            // keep the season at index 4 and its label at index 5. Table is concatenated into the
            // SQL and the column name.
            return "SELECT * FROM (SELECT " + Type + " AS type, t.no_" + Table + ", 0, 0, t.no_saison, s.libelle FROM " + Table
                + " AS t LEFT JOIN saison AS s ON (s.no_saison = t.no_saison) WHERE t.no_" + Table + " = " + No + ") AS q";
        }

        private void vFlowPanelInfosModele_Resize(object sender, EventArgs e)
        {
            // The scroll area is recomputed because the wrapping of the model info panel changes
            // with its width.
            _DefAutoScrollMinSize();
        }

        #endregion

        #region Modèles type (mêmes paramètres, mêmes critères)

        /// <summary>Garde les paramètres et critères du modèle créé pour le modèle suivant.</summary>
        private void _RetientModele()
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // With no model nothing is remembered, and the previous snapshot stays.
            if (modele == null)
                return;
            // The snapshot is filled completely and then assigned to the static field in one step.
            // Values are kept as the controls' choice strings. Premier set to false enables the
            // "same" boxes on the next load.
            SauvegardeModele s = new SauvegardeModele();
            s.Premier = false;
            s.No_Marque = avRechMarque.Choix;
            s.No_Sous_Famille = avRechFileRFS.Choix;
            s.Categorie1 = avRechFileCat1.Choix;
            s.Categorie2 = avRechFileCat2.Choix;
            s.Categorie3 = avRechFileCat3.Choix;
            s.Categorie4 = avRechFileCat4.Choix;
            s.No_Groupe_Taxe = avRechFileTVA.Choix;
            s.No_Grille_Taille = avRechFileGT.Choix;
            s.No_Etiquette = avRechFileEtiquette.Choix;
            s._No_Saison = Convert.ToString(_No_Saison);
            s._DefSeasonName = _DefSeasonName ?? "";
            // Every criterion of the model is copied, with its levels and season as strings (null
            // becomes an empty string).
            foreach (CritMod c in modele.GetCritMods())
            {
                s.Criteres.Add(new SauvegardeCritere
                {
                    PM = c.Pm,
                    Libelle = c.Libelle,
                    Niveau1 = Convert.ToString(c.No_Niveau1),
                    Niveau2 = Convert.ToString(c.No_Niveau2),
                    Niveau3 = Convert.ToString(c.No_Niveau3),
                    Niveau4 = Convert.ToString(c.No_Niveau4),
                    No_Saison = Convert.ToString(c.No_Saison),
                    Saison = c.Saison
                });
            }
            _DernierModele = s;
        }

        private void _AppliqueParametres(SauvegardeModele s)
        {
            // The controls are set first, then the model takes their NextGenChoix. The model
            // therefore gets the values the controls accepted.
            avRechMarque.Choix = s.No_Marque;
            avRechFileRFS.Choix = s.No_Sous_Famille;
            avRechFileCat1.Choix = s.Categorie1;
            avRechFileCat2.Choix = s.Categorie2;
            avRechFileCat3.Choix = s.Categorie3;
            avRechFileCat4.Choix = s.Categorie4;
            avRechFileTVA.Choix = s.No_Groupe_Taxe;
            avRechFileGT.Choix = s.No_Grille_Taille;
            avRechFileEtiquette.Choix = s.No_Etiquette;
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            modele.SetModeleMarque(avRechMarque.NextGenChoix);
            modele.SetModeleSous_Famille(avRechFileRFS.NextGenChoix);
            modele.SetModeleGroupeTaxe(avRechFileTVA.NextGenChoix);
            modele.SetModeleEtiquette(avRechFileEtiquette.NextGenChoix);
            modele.SetModeleCategorie(1, avRechFileCat1.NextGenChoix, avRechFileCat1.Text);
            modele.SetModeleCategorie(2, avRechFileCat2.NextGenChoix, avRechFileCat2.Text);
            modele.SetModeleCategorie(3, avRechFileCat3.NextGenChoix, avRechFileCat3.Text);
            modele.SetModeleCategorie(4, avRechFileCat4.NextGenChoix, avRechFileCat4.Text);
            OldRFS = avRechFileRFS.NextGenChoix;
            // Entier maps an empty or "0" string back to null. For example, a model remembered
            // without a season gives a null _No_Saison.
            _No_Saison = Entier(s._No_Saison);
            _DefSeasonName = s._DefSeasonName;
            _Marque = s.No_Marque;
            // La grille de tailles relit ses tailles.
            avRechFileGT_DataValidated(avRechFileGT, EventArgs.Empty);
        }

        private void _AppliqueCriteres(SauvegardeModele s)
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // Unsaved criteria are removed from a copy (ToList), because the list is changed
            // during the loop. Written criteria are kept, and each remembered criterion is added
            // after them.
            foreach (CritMod c in modele.GetCritMods().Where(c => !c.IsPrimaryKey).ToList())
                modele.RemoveCritMod(c);
            foreach (SauvegardeCritere sc in s.Criteres)
            {
                CritMod c = modele.AddCritMod();
                c.SetLibelle(sc.Libelle);
                c.SetNiveau(1, Entier(sc.Niveau1), "");
                c.SetNiveau(2, Entier(sc.Niveau2), "");
                c.SetNiveau(3, Entier(sc.Niveau3), "");
                c.SetNiveau(4, Entier(sc.Niveau4), "");
                c.SetSaison(Entier(sc.No_Saison), sc.Saison);
                c.SetPrixDif(sc.PM);
            }
        }

        private void vCheckBoxMemeParam_CheckedChanged(object sender, EventArgs e)
        {
            // Applied only to a model being created, and only once a model has been remembered.
            // Unchecking does not undo what was applied.
            if (vCheckBoxMemeParam.Checked && !_DernierModele.Premier && _InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation())
            {
                _AppliqueParametres(_DernierModele);
                _DeverrouilleSaisie();
            }
        }

        private void vCheckBoxMemeCrite_CheckedChanged(object sender, EventArgs e)
        {
            if (vCheckBoxMemeCrite.Checked && !_DernierModele.Premier && _InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation())
            {
                // The criteria are replaced under the lock, then the grid and the manual criteria
                // control are rebound to the new list.
                lock (MutexObj)
                {
                    _AppliqueCriteres(_DernierModele);
                }
                browseCriteres.Liste = _InfoSaisieCdeRec.Modele.GetCritMods();
                browseCriteres.GeneListeNonThread();
                avCritereManuel1.ListCriteres(browseCriteres.Liste);
            }
        }

        #endregion

        #region Critères

        /// <summary>Ajoute un critère au modèle en création (saison par défaut de la sous-famille).</summary>
        private void vButtonTemplateCreate_Click(object sender, EventArgs e)
        {
            MetierModele modele = _InfoSaisieCdeRec.Modele;
            // Criteria can be added only to a model being created.
            if (modele == null || !modele.IsCreation())
                return;
            CritMod c;
            lock (MutexObj)
            {
                // The new criterion gets the current default season. After the grid is rebound,
                // its row is selected and its first cell opened for entry.
                c = modele.AddCritMod();
                c.SetSaison(_No_Saison, _DefSeasonName);
            }
            browseCriteres.Liste = modele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            SelectList(c);
            browseCriteres.EditPremiereCase();
        }

        /// <summary>Retire le critère sélectionné s'il n'est pas encore écrit.</summary>
        private void vButtonTemplateDelete_Click(object sender, EventArgs e)
        {
            if (!browseCriteres.SelectValide())
                return;
            CritMod c = (CritMod)browseCriteres.ChampDeReference;
            // A written criterion (IsPrimaryKey) cannot be removed.
            if (c == null || c.IsPrimaryKey)
                return;
            lock (MutexObj)
            {
                _InfoSaisieCdeRec.Modele.RemoveCritMod(c);
            }
            browseCriteres.Liste = _InfoSaisieCdeRec.Modele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            // The quantity and price grids are regenerated because their rows follow the criteria.
            browseQte.GeneListeNonThread();
            browsePrix.GeneListeNonThread();
        }

        /// <summary>Sélectionne dans la grille des critères la ligne du critère CritMod.</summary>
        private void SelectList(CritMod CritMod)
        {
            if (CritMod == null)
                return;
            for (int i = 0; i < browseCriteres.Items.Count; i++)
            {
                CritMod c = browseCriteres.GetChampDeReference(i) as CritMod;
                // The row is matched on MagicCritMod.Magic and the first match is selected. With
                // no match the selection is left unchanged.
                if (c != null && c.MagicCritMod.Magic == CritMod.MagicCritMod.Magic)
                {
                    browseCriteres.Selected = i;
                    return;
                }
            }
        }

        private void browseCriteres_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // Modification d'une ligne : le critère de la ligne est sélectionné une fois.
            if (_Filter_crit_from_modif != "")
            {
                // The criterion of the edited line is found by label, and the first match wins.
                // The filter is then cleared so later regenerations do not reselect it.
                for (int i = 0; i < browseCriteres.Items.Count; i++)
                {
                    CritMod c = browseCriteres.GetChampDeReference(i) as CritMod;
                    if (c != null && c.Libelle == _Filter_crit_from_modif)
                    {
                        browseCriteres.Selected = i;
                        break;
                    }
                }
                _Filter_crit_from_modif = "";
            }
            if (_Filter_mag_from_modif != "")
            {
                // The store filter from the edited line is taken over once, then cleared the same
                // way.
                _FilterNoMag = _Filter_mag_from_modif;
                _Filter_mag_from_modif = "";
            }
        }

        /// <summary>Seuls les critères pas encore écrits se changent (le prix par taille a son bouton).</summary>
        private void browseCriteres_CanEditLine(object sender, EventArgsEdit e)
        {
            // Rows with no CritMod, or with a written criterion, are read-only.
            CritMod c = browseCriteres.GetChampDeReference(e.Ligne) as CritMod;
            if (c == null || c.IsPrimaryKey)
                e.Valide = false;
        }

        /// <summary>Les cases suivent l'ordre des colonnes : la grille se refait.</summary>
        private void browseCriteres_ChangeColonneDePlace(object sender, EventArgsColonneChange e)
        {
            browseCriteres.GeneListeNonThread();
        }

        private void browseCriteres_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            _ChangePrixDiff();
        }

        /// <summary>
        /// Une case de la grille des critères saisie : libellé (0), niveaux (1 à 4), saison (5),
        /// propriétés ; la valeur va dans le critère, puis les grilles se refont.
        /// </summary>
        private void _SasisiCritere(int Ligne, int Colonne)
        {
            CritMod c = browseCriteres.GetChampDeReference(Ligne) as CritMod;
            if (c == null || c.IsPrimaryKey)
                return;
            // The cell holds either an object[] of number and label from a lookup, or a plain
            // value. For example, {"15","Coton"} gives number 15 and label "Coton", while a plain
            // "15" gives "15" for both.
            object donnee = browseCriteres.Items[Ligne].data[Colonne].donnee;
            object[] valeur = donnee as object[];
            string no = valeur != null && valeur.Length > 0 ? Convert.ToString(valeur[0]) : Convert.ToString(donnee);
            string libelle = valeur != null && valeur.Length > 1 ? Convert.ToString(valeur[1]) : no;
            lock (MutexObj)
            {
                // Colonne is passed as the level number itself, so levels must stay in data
                // columns 1 to 4. Other columns change nothing here.
                if (Colonne == 0)
                    c.SetLibelle(Convert.ToString(donnee));
                else if (Colonne >= 1 && Colonne <= 4)
                    c.SetNiveau(Colonne, Entier(no), libelle);
                else if (Colonne == 5)
                    c.SetSaison(Entier(no), libelle);
            }
            browseCriteres.GeneListeNonThread();
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browseQte.GeneListeNonThread();
            browsePrix.GeneListeNonThread();
        }

        /// <summary>
        /// Le niveau N (1 à 4) choisi par le bouton de sa colonne, ou la saison (N = 0), pour tous
        /// les critères pas encore écrits ; les grilles se refont.
        /// </summary>
        private void _ChangeGrilleNiveau(int N, long? No, string Libelle)
        {
            if (_InfoSaisieCdeRec.Modele == null)
                return;
            // Every unsaved criterion takes the new value. N of 0 stands for the season.
            lock (MutexObj)
            {
                foreach (CritMod c in _InfoSaisieCdeRec.Modele.GetCritMods())
                {
                    if (c.IsPrimaryKey)
                        continue;
                    if (N == 0)
                        c.SetSaison(No, Libelle);
                    else
                        c.SetNiveau(N, No, Libelle);
                }
            }
            // A season chosen this way also becomes the default for criteria added later.
            if (N == 0)
            {
                _No_Saison = No;
                _DefSeasonName = Libelle;
            }
            browseCriteres.Liste = _InfoSaisieCdeRec.Modele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browseQte.GeneListeNonThread();
        }

        private void avGrilleNiveau1_EvChangement(object sender, EventArgs e) { _ChangeGrilleNiveau(1, avGrilleNiveau1.NoNiveau, avGrilleNiveau1.Libelle); }
        private void avGrilleNiveau2_EvChangement(object sender, EventArgs e) { _ChangeGrilleNiveau(2, avGrilleNiveau2.NoNiveau, avGrilleNiveau2.Libelle); }
        private void avGrilleNiveau3_EvChangement(object sender, EventArgs e) { _ChangeGrilleNiveau(3, avGrilleNiveau3.NoNiveau, avGrilleNiveau3.Libelle); }
        private void avGrilleNiveau4_EvChangement(object sender, EventArgs e) { _ChangeGrilleNiveau(4, avGrilleNiveau4.NoNiveau, avGrilleNiveau4.Libelle); }

        /// <summary>« Change toutes les saisons ».</summary>
        private void avGrilleSaison1_EvChangement(object sender, EventArgs e)
        {
            _ChangeGrilleNiveau(0, avGrilleSaison1.NoSaison, avGrilleSaison1.Libelle);
        }

        /// <summary>Une recherche de niveau, saison ou marque validée dans la grille des critères.</summary>
        private void avNiveau_AvValidated(object sender, EventArgs e)
        {
            if (browseCriteres.SelectValide())
                browseCriteres.Invalidate();
        }

        /// <summary>Les boutons des grilles de niveaux suivent le bord droit du titre de leur colonne.</summary>
        private void _PlaceBouton(BColumnHeader Colonne, Control Bouton)
        {
            if (Colonne == null || Bouton == null || Colonne.ListView == null)
                return;
            // x sums the widths of the visible columns to the left of the target. For example,
            // visible widths of 60 and 100 before a column of 120, with a button 20 wide, give
            // Left = 160 + 120 - 20 = 260.
            int x = 0;
            foreach (BColumnHeader c in Colonne.ListView.Columns)
            {
                if (c == Colonne)
                    break;
                if (!c.NonVisible)
                    x += c.Width;
            }
            Bouton.Top = 0;
            Bouton.Left = x + Colonne.Width - Bouton.Width;
            // The button is hidden along with its column.
            Bouton.Visible = !Colonne.NonVisible;
        }

        private void Control_SizeChanged1(object sender, EventArgs e) { _PlaceBouton(bNiveau1, avGrilleNiveau1); }
        private void Control_SizeChanged2(object sender, EventArgs e) { _PlaceBouton(bNiveau2, avGrilleNiveau2); }
        private void Control_SizeChanged3(object sender, EventArgs e) { _PlaceBouton(bNiveau3, avGrilleNiveau3); }
        private void Control_SizeChanged4(object sender, EventArgs e) { _PlaceBouton(bNiveau4, avGrilleNiveau4); }
        private void Control_SizeChangedSaison(object sender, EventArgs e) { _PlaceBouton(bSaison, avGrilleSaison1); }

        /// <summary>Libellé d'un niveau ou d'une saison dans la grille des critères.</summary>
        private string _TransformNiveau(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            // Returns the first reader value as text, or an empty string when there is none, or
            // when it is null or DBNull.
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull)
                return "";
            return Convert.ToString(Reader[0]);
        }

        #endregion

        #region Grilles des quantités

        private void _ConstructionBrowseQte(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            // The sorted rows are built by _LigneQtes.
            _LigneQtes(ItemsTrie);
        }

        /// <summary>
        /// Titres des colonnes de tailles : une par taille de la grille du modèle, les autres
        /// cachées ; la même chose pour la grille des informations.
        /// </summary>
        private void _BuildColumns(BColumnHeader[] Colonnes)
        {
            // For example, with 3 sizes and 20 columns, columns 0 to 2 take the size labels and
            // the Taille in Tag, and are shown only if IsLibelle is set. Columns 3 to 19 are
            // blanked and hidden. With no model, every column is hidden.
            List<Taille> tailles = _InfoSaisieCdeRec.Modele != null ? _InfoSaisieCdeRec.Modele.GetTaillesEncours() : new List<Taille>();
            for (int i = 0; i < Colonnes.Length; i++)
            {
                bool montre = i < tailles.Count && tailles[i].IsLibelle;
                Colonnes[i].Text = i < tailles.Count ? tailles[i].LibTaille : "";
                Colonnes[i].Tag = i < tailles.Count ? tailles[i] : null;
                Colonnes[i].NonVisible = !montre;
                // The info grid's column at the same index mirrors the title, tag and visibility.
                if (_ListeTailleInfos != null && i < _ListeTailleInfos.Length)
                {
                    _ListeTailleInfos[i].Text = Colonnes[i].Text;
                    _ListeTailleInfos[i].Tag = Colonnes[i].Tag;
                    _ListeTailleInfos[i].NonVisible = !montre;
                }
            }
        }

        private void browseQte_ApresGenerationList(object sender, EventArgs e)
        {
            // Each time the quantity grid is generated, the profitability info is reloaded when
            // entry data exists.
            if (_DatasCdeRec != null)
                _LoadInfoRentaMvt();
        }

        private void browseQtemenuItemAnnulTrie_Click(object sender, EventArgs e)
        {
            browseQte.GeneListeNonThread();
        }

        private void browseInfosmenuItemAnnulTrie_Click(object sender, EventArgs e)
        {
            browseInfos.GeneListeNonThread();
        }

        /// <summary>
        /// Grille quantitative choisie (menu « Grilles quantitatives ») : ses quantités par rang de
        /// taille vont dans la ligne sélectionnée.
        /// </summary>
        private void ParamGestionQtes_OnSelect(object sender, BrowseEventDataArgs e)
        {
            // Without a selected row nothing is applied.
            if (!browseQte.SelectValide())
                return;
            // The line is carried in the Tag of the row's first cell.
            Ligne ligne = (Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
            long no_grille = Convert.ToInt64(e.ChampDeSelection);
            List<Taille> tailles = _InfoSaisieCdeRec.Modele.GetTaillesEncours();
            int select = browseQte.Selected;
            SGBDM.Action(FindForm(), c =>
            {
                List<KeyValuePair<int, int>> qtes = new List<KeyValuePair<int, int>>();
                using (IDbCommand cmd = c.SqlConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT ordre, qt_liv FROM liste_grille_qte WHERE no_grille_qte = @g ORDER BY ordre";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "@g";
                    p.Value = no_grille;
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            qtes.Add(new KeyValuePair<int, int>(Convert.ToInt32(r.GetValue(0)), Convert.ToInt32(r.GetValue(1))));
                }
                lock (MutexObj)
                {
                    foreach (KeyValuePair<int, int> q in qtes)
                    {
                        // Each rank is matched to the model size with the same OrdreTaille. For
                        // example, rank 2 with quantity 5 gives that size's detail a quantity of
                        // 5. Ranks with no size, or sizes with no No_LibTaille, are skipped.
                        Taille taille = tailles.FirstOrDefault(t => t.OrdreTaille == q.Key);
                        if (taille != null && taille.No_LibTaille.HasValue)
                            ligne.AddDetail(c, null, taille.No_LibTaille.Value).Qte = q.Value;
                    }
                }
            }, t =>
            {
                browseQte.GeneListeNonThread();
                // The selection is restored after regeneration, and the cost is recomputed for the
                // new quantities.
                browseQte.Selected = select;
                _RecalculPrixRevientQte();
                browseQte.EditPremiereCase();
            });
        }

        #endregion

        private static long? Entier(object Valeur)
        {
            long n;
            if (Valeur == null || Valeur is DBNull)
                return null;
            // 0 counts as no value. For example, "42" gives 42, while "0", "abc" or an empty
            // string give null.
            return long.TryParse(Convert.ToString(Valeur), out n) && n != 0 ? n : (long?)null;
        }
    }
}
