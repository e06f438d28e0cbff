/*
 * Lets the user revalue stock prices, from choosing the models to applying the new prices. The
 * user picks models by one of four modes: a scanned code, a model filter, the models of one
 * movement document ("bon"), or the models already being edited. CalculWhere and
 * _FinCalWhereModele turn that choice into the where clause of the model list. Selecting a model
 * makes CalculWhereMouvement fill the movement list. Typed prices and checked movements are stored
 * in the shared _ValorisationKilometre, which a one-second timer saves to the database. The apply
 * button then pushes all saved prices through ApplicationDePrix.
 */
using AvForm;
using Browse;
using DesignProgress;
using ExtractionWindow;
using Filters.Extractor;
using LienSGBDM;
using Listes;
using norteRo;
using norteRo.QueVeuxTu;
using RepClient;
using RepCommon;
using RepGestionBase;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using VegaControl;
using norteRo.Metier.Mouvement.Entrer;
using LectureCodeBarres;
using PlugIns;
using AvTextBox;
using TelleLio;

namespace Mouvements
{
    /// <summary>Window that lets the user revalue the stock prices of models and their movements</summary>
    public partial class Valorisation : VForm, TelleLio.Lieur.IFormLier
    {
        #region Variable

        /// <summary>
        /// Last where clause applied to the model list. _FinCalWhereModele compares against it so
        /// the list only reloads when the clause changes, and AppelAutoValorisation passes it on as
        /// the current model selection.
        /// </summary>
        string oldWhere = "";
        /// <summary>
        /// Holds every pending price and movement entry for the current user's profile; all
        /// database saves, counts and applies go through it.
        /// </summary>
        private ValorisationKilometre _ValorisationKilometre;
        /// <summary>
        /// Re-entrancy guard for CalculWhere, whose control updates can raise events that call it
        /// again.
        /// </summary>
        private bool _Entrance = false;
        /// <summary>
        /// True while bMouvement_ApresConstructionListe sets check marks, so
        /// bMouvement_EvMultiSelectCheckChange ignores those changes.
        /// </summary>
        bool _costructionCheck = false;

        #endregion

        #region Constructor

        public Valorisation()
        {
            InitializeComponent();

            // Extra values carried by each row, read later through GetCustomData: index 0 is the
            // size entry, 1 the model criterion, 2 the size label.
            bModeleV.SqlAddColSelect = $"dt.no_dispotaille, c.no_critmod, lt.no_libtaille";
            // Row key joins criterion and size, with 0 when there is no size; criterion 42 without
            // size gives "42-0".
            bModeleV.SqlChampDeReference = $"c.no_critmod || '-'|| COALESCE(dt.no_dispotaille, 0)";
            // Sizes are joined only for criteria where c.pm is true. Valorisation rows are limited
            // to the current profile and match either the exact size or no size.
            bModeleV.SqlAddTable = $@"modele as m
LEFT JOIN categorie1 as c1 USING(no_categorie1)
LEFT JOIN categorie2 as c2 USING(no_categorie2)
LEFT JOIN categorie3 as c3 USING(no_categorie3)
LEFT JOIN categorie4 as c4 USING(no_categorie4)
LEFT JOIN critmod as c USING(no_modele)
LEFT JOIN niveau1 as n1 USING(no_niveau1)
LEFT JOIN niveau2 as n2 USING(no_niveau2)
LEFT JOIN niveau3 as n3 USING(no_niveau3)
LEFT JOIN niveau4 as n4 USING(no_niveau4)
LEFT JOIN classification as rfs USING(no_classification)
LEFT JOIN marque as ma USING(no_marque)
LEFT JOIN dispotaille as dt ON(dt.no_critmod = c.no_critmod and c.pm)
LEFT JOIN libtaille as lt USING(no_libtaille)
LEFT JOIN valorisation as v ON(v.no_critmod = c.no_critmod and (v.no_dispotaille is null or v.no_dispotaille = dt.no_dispotaille) and v.no_profil = {Parametre.CurrentUser.Params.No_Profil})";


            Browse.AutoFormat.ForceFormat(this.bModele, FormatHeaderType.BModele, "m", "n1", "n2", "n3", "n3", "c");
            Browse.AutoFormat.ForceFormat(this.bCategorie1, FormatHeaderType.BCategorie1, "c1");
            Browse.AutoFormat.ForceFormat(this.bCategorie2, FormatHeaderType.BCategorie2, "c2");
            Browse.AutoFormat.ForceFormat(this.bCategorie3, FormatHeaderType.BCategorie3, "c3");
            Browse.AutoFormat.ForceFormat(this.bCategorie4, FormatHeaderType.BCategorie4, "c4");
            Browse.AutoFormat.ForceFormat(this.bClassification, FormatHeaderType.BRangFamille, "rfs");
            Browse.AutoFormat.ForceFormat(this.bMarque, FormatHeaderType.BMarque, "ma");
            Browse.AutoFormat.ForceFormat(this.bLibtaille, FormatHeaderType.BLibtaille, "lt");
            // Size cells are rendered by _Transformtaille, which blanks rows that have no size.
            bLibtaille.procStyle = _Transformtaille;


            // Descriptive columns start hidden; the user can show them.
            bCategorie1.Cacher();
            bCategorie2.Cacher();
            bCategorie3.Cacher();
            bCategorie4.Cacher();
            bClassification.Cacher();
            bMarque.Cacher();
            bLibelleModele.Cacher();
            bLibelleCrit.Cacher();

            // Applies the initial mode state before the form is shown.
            CalculWhere();

            //Set limit TextBox
            AvRControlNumerique avRControlNumerique = new AvRControlNumerique()
            {
                AvNumerique =
                {
                    Minimum = 0,
                    Maximum = 999999,
                    DecimalPlaces = 2,
                }
            };
            // Typed prices are limited to 0 through 999999 with two decimals.
            bModeleV.ControlSaisies.Add(avRControlNumerique);
            // Uses the same m and c aliases as the model list, so the filter's SQL fits into
            // bModeleV.SqlAddWhere.
            frontEndFilterComponentModele.FilterQuery("FROM modele as m LEFT JOIN critmod as c USING(no_modele)");


            // Built on the movement list's own tables so the bon filter's SQL can be appended in
            // GetWhereBon.
            frontEndFilterComponentBon.FilterQuery($"FROM {bMouvement.SqlAddTable}");

            _ValorisationKilometre = new ValorisationKilometre(Convert.ToInt64(Parametre.CurrentUser.Params.No_Profil));

            // A plug-in call passes an object array: element 0 is the parameter type and element 1
            // a filter component. Only the Filter type is handled; its XML filter is copied into
            // the model filter.
            EvPlugIn += (sender, e) =>
            {
                if (ParamPlug != null)
                {
                    object[] parametres = (object[])ParamPlug;
                    if ((PluginSelectList.TypeParam)parametres[0] != PluginSelectList.TypeParam.Filter)
                        return;
                    frontEndFilterComponentModele.XMLFilter = ((Filters.FilterComponent)parametres[1]).XMLFilter;
                    // Switching to filter mode makes vRFiltre_CheckedChanged recompute the model
                    // list.
                    vRFiltre.Checked = true;
                }
            };

            _ControlSaisiePV();
        }

        /// <summary>
        /// Each PV price column is shown only when its option is chosen. vRSansPV is checked by
        /// default, which leaves both columns hidden.
        /// </summary>
        private void _ControlSaisiePV()
        {
            bvPvHT.NonVisible = !vOkPVHT.Checked;
            bvPvTTC.NonVisible = !vOkPVTTC.Checked;
            bvPvHT.Montrer();
            bvPvTTC.Montrer();
        }

        /// <summary>
        /// Returns an empty cell when the row has fewer than two values or no size value; otherwise
        /// uses the standard size formatting.
        /// </summary>
        private string _Transformtaille(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            if (Reader.Length < 2 || Reader[0] == null || Reader[0] == DBNull.Value)
                return "";

            return ProcedureFormatage.PTaille(UserParams, IDonneeTransform, Reader);
        }


        #endregion

        #region Connection form variable
        /// <summary>
        /// Builds the model-list where clause from the selected mode. no_critmod is used only in
        /// model-by-model mode. The modele, encours and bon branches each overwrite SqlAddWhere,
        /// and _FinCalWhereModele then handles filter mode and reloads.
        /// </summary>
        private void CalculWhere(long? no_critmod = null)
        {
            if (_Entrance)
                return;
            try
            {
                _Entrance = true;
                controlCode1.Enabled = vRModele.Checked;
                filtreBoutonModele.Enabled = vRFiltre.Checked;
                // The bon search box and the linked-bons box are usable only in bon mode;
                // vCheckAllMagasin_CheckedChanged relies on this Enabled state.
                avRechFileBon.Enabled = vCheckAllMagasin.Enabled = vRBon.Checked;

                // The first else belongs to the inner if and the second to the outer one. Model
                // mode with no criterion gives "false", an empty list until a code is read.
                // CalculWhere(42) gives "c.no_critmod = 42". Any other mode clears the code box.
                if (vRModele.Checked)
                    if (no_critmod == null)
                        bModeleV.SqlAddWhere = "false";
                    else
                        bModeleV.SqlAddWhere = $"c.no_critmod = {no_critmod}";
                else
                    controlCode1.Text = "";

                // Because the list's valorisation join is limited to the current profile, this
                // keeps the models this profile has pending prices for.
                if (vREncours.Checked)
                    bModeleV.SqlAddWhere = $"v.no_critmod is not null";

                if (vRBon.Checked)
                {
                    if (avRechFileBon.NextGenChoix != null)
                    {
                        // Keeps models found on any line of any movement that shares the chosen
                        // bon's entmulti value.
                        bModeleV.SqlAddWhere = $"c.no_critmod IN(SELECT distinct no_critmod FROM ligmvt LEFT JOIN entmvt USING(no_entmvt) WHERE  entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt = {avRechFileBon.NextGenChoix}))";


                        // With linked bons, every movement sharing that entmulti is registered.
                        // The query runs through SGBDM.Action, and the list is refreshed again in
                        // its completion callback once the bons are added.
                        if (this.vCheckAllMagasin.Checked)
                        {
                            List<long> listbon = new List<long>();
                            SGBDM.Action(this.FindForm(), (c) =>
                            {
                                listbon.AddRange(c.SqlList<long>($"SELECT distinct no_entmvt FROM entmvt WHERE  entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt = {avRechFileBon.NextGenChoix})"));
                            }, (t) =>
                            {
                                foreach (long item in listbon)
                                {
                                    _ValorisationKilometre.AddBon(item);
                                }
                                _FinCalWhereModele();
                            });
                        }
                        else
                        {
                            // Without linked bons, only the chosen bon is registered.
                            _ValorisationKilometre.AddBon((long)avRechFileBon.NextGenChoix);
                        }
                    }
                    else
                    {
                        // Bon mode with nothing chosen shows an empty list.
                        bModeleV.SqlAddWhere = "false";
                    }
                }
                _FinCalWhereModele();
            }
            finally
            {
                // Always released, so an exception does not block later recalculations.
                _Entrance = false;
            }
        }

        /// <summary>
        /// In filter mode, the filter's SQL is used only when the filter button reports an active
        /// filter and the SQL is non-empty; otherwise the list is empty. The automation button is
        /// enabled only for a clause other than "false" or empty.
        /// </summary>
        private void _FinCalWhereModele()
        {
            if (vRFiltre.Checked)
            {
                if (frontEndFilterComponentModele.SQLFilter != "" && filtreBoutonModele.IsFiltre)
                    bModeleV.SqlAddWhere = $"{frontEndFilterComponentModele.SQLFilter}";
                else
                    bModeleV.SqlAddWhere = "false";
            }

            if (oldWhere != bModeleV.SqlAddWhere)
            {
                oldWhere = bModeleV.SqlAddWhere;
                if (oldWhere != "false" && oldWhere != "")
                {
                    vBot.Enabled = true;
                }
                else
                {
                    vBot.Enabled = false;
                }
                // Reloads only on a change, so repeated calls with the same result, for example
                // from several radio events, do not reload the list.
                bModeleV.GeneListe();
            }


        }

        /// <summary>
        /// Each model selection reloads the movement list for that model.
        /// </summary>
        private void bModeleV_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalculWhereMouvement();
        }

        /// <summary>
        /// Base movement condition: not quarantined, not cancelled, certain flag_type values
        /// excluded, and dated after the user's LimitDateExercice. The bon filter is added only
        /// when active and non-empty. AutoValorisation receives the same clause.
        /// </summary>
        public string GetWhereBon()
        {
            string str = $"e.quarantaine = 0 and (e.flag_type < 127 and e.flag_type <> 63) and e.annulation = false and e.date_ent > '{StringSQL.FormatSQLDate(Parametre.CurrentUser.Params.GetDateTime("LimitDateExercice"))}'";
            if (filtreBoutonBon.IsFiltre && frontEndFilterComponentBon.SQLFilter != "")
                str += $" and {frontEndFilterComponentBon.SQLFilter}";

            return str;
        }
        #endregion

        #region Modification Filtre

        #region Calcul
        /// <summary>
        /// Reads custom values 1 (criterion) and 2 (size label) of the selected model row.
        /// Criterion 42 with label 7 appends " and l.no_critmod = 42 and lt.no_libtaille = 7". With
        /// no valid selection the list is empty.
        /// </summary>
        private void CalculWhereMouvement()
        {
            if (bModeleV.SelectValide())
            {
                long? noCritmod = (long?)bModeleV.GetCustomData(1);
                object noDispotaille = bModeleV.GetCustomData(2);
                bMouvement.SqlAddWhere = $"{GetWhereBon()}";
                if (noDispotaille != null && noDispotaille != DBNull.Value)
                {
                    bMouvement.SqlAddWhere += $" and l.no_critmod = {noCritmod} and lt.no_libtaille = {(Int64)noDispotaille}";
                }
                else
                {
                    bMouvement.SqlAddWhere += $" and l.no_critmod = {noCritmod}";
                }
            }
            else bMouvement.SqlAddWhere = $"false";
            bMouvement.GeneListe();
        }

        #endregion

        #region Interface

        private void vRModele_CheckedChanged(object sender, EventArgs e) => CalculWhere();

        private void vRFiltre_CheckedChanged(object sender, EventArgs e) => CalculWhere();

        #endregion

        #endregion

        #region Modification Bon

        private void vRBon_CheckedChanged(object sender, EventArgs e) => CalculWhere();

        #endregion

        #region Mise a encours
        private void vREncours_CheckedChanged(object sender, EventArgs e) => CalculWhere();

        #endregion

        #region Filter

        private void filtreBoutonModele_SelectedFilter(object sender, EventArgs e) => CalculWhere();

        private void avRechFileBon_AvNonValidated(object sender, EventArgs e) => CalculWhere();

        private void avRechFileBon_DataValidated(object sender, EventArgs e) => CalculWhere();

        /// <summary>
        /// The code reader returns the article found; its criterion restricts the list in
        /// model-by-model mode.
        /// </summary>
        private void controlCode1_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            RetourArticle retourArticle = (RetourArticle)e.Parametre;
            CalculWhere(retourArticle.No_CritMod);
        }
        #endregion

        #region Documentation

        /// <summary>
        /// Opens the online documentation page through the system shell.
        /// </summary>
        private void vLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.editeur.example/doc/NF18368_%E2%80%94_Revalorisation_du_stock");
        }
        
        #endregion

        #region Sauvegarde De Donnée

        /// <summary>
        /// The bon filter only affects the movement list, so the model list is left as is.
        /// </summary>
        private void filtreBoutonBon_SelectedFilter(object sender, EventArgs e) => CalculWhereMouvement();

        #endregion

        #region ValideChampSaisie

        /// <summary>
        /// Records a price only when the validated entry differs from the value shown. Custom value
        /// 0 is the size and 1 the criterion, and the edited column sets the price type, defaulting
        /// to PA. For example, a PA shown as 10.00 and typed as 12.50 calls AddVks with type Pa and
        /// 12.50; retyping 10.00 records nothing.
        /// </summary>
        private void bModeleV_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            if (e.Valide)
            {
                decimal prix = Convert.ToDecimal(e.ControlSaisie.Donnee);
                decimal ldata = Convert.ToDecimal(bModeleV.Items[e.Ligne].data[e.Column.Index].donnee);
                if (prix != ldata)
                {
                    long nocritmod = (long)bModeleV.GetCustomData(e.Ligne, 1);
                    long? noDispotaille = bModeleV.GetCustomData(e.Ligne, 0) == null || bModeleV.GetCustomData(e.Ligne, 0) == DBNull.Value ? null : (long?)bModeleV.GetCustomData(e.Ligne, 0);
                    ValorisationKilometre.TypeP leType = ValorisationKilometre.TypeP.Pa;
                    if (e.Column == bPa) leType = ValorisationKilometre.TypeP.Pa;
                    else if (e.Column == bPcf) leType = ValorisationKilometre.TypeP.PCF;
                    else if (e.Column == bvPvHT) leType = ValorisationKilometre.TypeP.PVHT;
                    else if (e.Column == bvPvTTC) leType = ValorisationKilometre.TypeP.PVTTC;

                    _ValorisationKilometre.AddVks(nocritmod, noDispotaille, leType, prix);
                }
            }
        }
        #endregion

        #region Sauvegarde En Déconnectée

        

        /// <summary>
        /// Runs every second while the timer is on. It saves pending entries only when there are
        /// some and the form is enabled and not disposed. It then refreshes the pending count and
        /// the known movements.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (_ValorisationKilometre.IsASauvegarde && Enabled && !IsDisposed)
            {
                long cpt = 0;
                SGBDM.Action(FindForm(), (c) =>
                {
                    _ValorisationKilometre.Sauvegarde(c);
                    cpt = _ValorisationKilometre.CptValorisation(c);
                    _ValorisationKilometre.LoadMouvement(c);
                }, (t) =>
                {
                    afficheCompter(cpt);
                });
            }

        }

        private void afficheCompter(long compteur)
        {
            // A count of 5 is shown as "(5)".
            vCompteur.Text = $"({compteur})";
        }


        #endregion

        /// <summary>
        /// On opening, shows the pending count and loads the movements already known for this
        /// profile.
        /// </summary>
        private void Valorisation_Load(object sender, EventArgs e)
        {
            long cpt = 0;
            SGBDM.Action(this.FindForm(), (c) =>
            {
                cpt = _ValorisationKilometre.CptValorisation(c);
                _ValorisationKilometre.LoadMouvement(c);
            }, (t) =>
            {
                afficheCompter(cpt);
            });



        }

        /// <summary>
        /// Refreshes only the pending count, without saving.
        /// </summary>
        private void CptValorisation()
        {
            long cpt = 0;
            SGBDM.Action(this.FindForm(), (c) =>
            {
                cpt = _ValorisationKilometre.CptValorisation(c);
            }, (t) =>
            {
                afficheCompter(cpt);
            });
        }




        /// <summary>
        /// Sets check marks from the loaded rows using custom values 0, 3, 4 and 5. A row whose
        /// value 0 is present is checked when value 5 is 0, and otherwise keeps its mark.
        /// Otherwise, a row whose value 3 is empty and whose movement is known to
        /// _ValorisationKilometre is checked. Every other row is unchecked.
        /// </summary>
        private void bMouvement_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            bool coche = false;
            _costructionCheck = true;
            try
            {
                foreach (BListViewItem item in bMouvement.Items)
                {
                    object noValorisationlien = bMouvement.GetCustomData(item, 0);
                    object noMaj = bMouvement.GetCustomData(item, 3);
                    long noEntmvt = (long)bMouvement.GetCustomData(item, 4);
                    int quarantaine = (int)bMouvement.GetCustomData(item, 5);
                    if (noValorisationlien != null && noValorisationlien != DBNull.Value)
                    {
                        if (quarantaine == 0)
                        {
                            bMouvement.AddMultiCheck(item);
                        }
                    }
                    else if (((noMaj == null || noMaj == DBNull.Value) && _ValorisationKilometre.IsMouvement(noEntmvt)))
                    {
                        bMouvement.AddMultiCheck(item);
                        coche = true;
                    }
                    else
                    {
                        bMouvement.RemoveMultiCheck(item);
                    }
                }
            }
            finally
            {
                _costructionCheck = false;
                // Rows checked automatically are recorded once through the change handler, after
                // the guard is cleared.
                if (coche)
                    bMouvement_EvMultiSelectCheckChange(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rebuilds the stored movement lines for the selected model and size. Every displayed
        /// movement is removed, then each checked one is added back. With 3 rows and 2 checked,
        /// this makes 3 removals and 2 additions, so unchecks take effect.
        /// </summary>
        private void bMouvement_EvMultiSelectCheckChange(object sender, EventArgs e)
        {
            if (_costructionCheck)
                return;

            long noCritmod = (long)bModeleV.GetCustomData(1);
            long? noDispotaille = bModeleV.GetCustomData(0) == null || bModeleV.GetCustomData(0) == DBNull.Value ? null : (long?)bModeleV.GetCustomData(0);


            foreach (BListViewItem item in bMouvement.Items)
            {
                long? noMouvement = Convert.ToInt64(bMouvement.GetNoReference(item));
                _ValorisationKilometre.RemoveLigneVks(noCritmod, noDispotaille, noMouvement);
            }

            foreach (BListViewItem item in bMouvement.GetMultiSelectCheck())
            {
                long? noMouvement = Convert.ToInt64(bMouvement.GetNoReference(item));
                _ValorisationKilometre.AddLigneVks(noCritmod, noDispotaille, noMouvement);
            }


        }

        /// <summary>
        /// Replaces the model filter with the given bons and registers each one. Checking vRFiltre
        /// recomputes the list only if it was not already checked, since an unchanged Checked value
        /// raises no event.
        /// </summary>
        public void Setbon(string[] listedebon)
        {
            frontEndFilterComponentModele.ResetFilter();
            foreach (var bon in listedebon)
            {
                frontEndFilterComponentModele.Include("Modele", "Receptions", "Entmvt", bon);
                _ValorisationKilometre.AddBon(bon);
            }
            vRFiltre.Checked = true;
        }

        /// <summary>
        /// Opened on a model (PluginSelectModele, by TelleLio.Lieur.LieurFiche): model-by-model
        /// mode, the list shows only that model's rows.
        /// </summary>
        public void SelectModele(string No_CritMod)
        {
            // Checking the radio already runs CalculWhere with no criterion, which gives an empty
            // list; the second call then applies the criterion.
            vRModele.Checked = true;
            CalculWhere(Convert.ToInt64(No_CritMod));
        }

        /// <summary>
        /// After confirmation, saves pending entries and then purges this profile's input. The
        /// callback resets the selection and refreshes both lists, the count and the where clause.
        /// </summary>
        private void vDeleteAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate("Voulez-vous réellement annuler tous vos saisies?"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            SGBDM.Action(FindForm(), (c) =>
            {
                _ValorisationKilometre.Sauvegarde(c);
                _ValorisationKilometre.PurgeSaisie(c);
            }, (t) =>
            {
                bModeleV.Selected = -1;
                bModeleV.GeneListe();
                bMouvement.GeneListe();
                CptValorisation();
                CalculWhere();
            });

        }

        private void vButtonApplique_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate("Appliquer tous les changements de prix de TOUS LES MODÈLES saisis ?\nLe programme recalculera la marge, la valorisation des retours fournisseurs, des transferts...\nLes factures déjà émises ne seront pas modifiées."), LoadResources.LoadPack.Translate("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            TemplateObjet.API.ULogInfo uloginfo = null;
            // Sale prices are applied only when one of the two PV entry options is chosen.
            bool modifpv = vOkPVHT.Checked || vOkPVTTC.Checked;
            SGBDM.Action(FindForm(), (c) =>
            {
                _ValorisationKilometre.Sauvegarde(c);
                // Pending entries are saved first so the apply step sees them. A returned log is
                // shown in the journal viewer once the form has refreshed.
                uloginfo = _ValorisationKilometre.ApplicationDePrix(c, modifpv);
            }, (t) =>
            {
                bModeleV.Selected = -1;
                bModeleV.GeneListe();
                bMouvement.GeneListe();
                CptValorisation();
                CalculWhere();
                if (uloginfo != null) Journal.ViewJournal(uloginfo, FindForm(), false, false, true);
            });

        }

        private void vButtonFermer_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Tells the pending-price store whether zero purchase prices are accepted.
        /// </summary>
        private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            _ValorisationKilometre.OKPAZero = vZPA.Checked;
        }

        /// <summary>
        /// Restored column settings could change column visibility, so PV visibility is applied
        /// again from the options.
        /// </summary>
        private void bModeleV_ApresRestaureColonnes(object sender, EventArgs e)
        {
            _ControlSaisiePV();
        }

        /// <summary>
        /// Reads this user's saved options under "saisieprix", with defaults false, false and true.
        /// Setting the PV options also updates the columns through their handlers.
        /// </summary>
        private void Valorisation_ApresLectureXml(object sender, EventArgs e)
        {
            vOkPVHT.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("saisieprix", "vOkPVHT", false);
            vOkPVTTC.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("saisieprix", "vOkPVTTC", false);
            vCheckAllMagasin.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("saisieprix", "vCheckAllMagasin", true);
        }

        /// <summary>
        /// Stores the same three options under the same keys.
        /// </summary>
        private void Valorisation_AvantSauvegardXml(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam("saisieprix", "vOkPVHT", vOkPVHT.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam("saisieprix", "vOkPVTTC", vOkPVTTC.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam("saisieprix", "vCheckAllMagasin", vCheckAllMagasin.Checked);
        }

        /// <summary>
        /// Saves pending entries before opening the automation window, so it works from current
        /// data.
        /// </summary>
        private void vBot_Click(object sender, EventArgs e)
        {
            if (_ValorisationKilometre.IsASauvegarde)
                SGBDM.Action(FindForm(), (c) =>
                {
                    _ValorisationKilometre.Sauvegarde(c);
                    _ValorisationKilometre.LoadMouvement(c);
                }, (t) =>
                {
                    AppelAutoValorisation();
                });
            else
                AppelAutoValorisation();

        }

        /// <summary>
        /// Gives the automation window the shared store, the base movement condition, the current
        /// model where clause and the PV options. When it returns control, the model list and count
        /// are refreshed.
        /// </summary>
        private void AppelAutoValorisation()
        {
            AutoValorisation auto = new AutoValorisation(_ValorisationKilometre, GetWhereBon(), oldWhere, vOkPVTTC.Checked, vOkPVHT.Checked);
            auto.ApresParentReactive += (sender, e) =>
            {
                bModeleV.GeneListe();
                CptValorisation();
            };
            auto.ShowOwned(FindForm());
        }

        private void vOkPVTTC_CheckedChanged(object sender, EventArgs e)
        {
            _ControlSaisiePV();
        }

        private void vOkPVHT_CheckedChanged(object sender, EventArgs e)
        {
            _ControlSaisiePV();
        }

        private void vRSansPV_CheckedChanged(object sender, EventArgs e)
        {
            _ControlSaisiePV();
        }
        

        /// <summary>
        /// Recomputes only while the box is enabled, which CalculWhere allows only in bon mode.
        /// Loading saved options while the box is disabled therefore triggers no query.
        /// </summary>
        private void vCheckAllMagasin_CheckedChanged(object sender, EventArgs e)
        {
            if (vCheckAllMagasin.Enabled)
                CalculWhere();
        }

        /// <summary>
        /// Tells the pending-price store whether zero sale prices are accepted.
        /// </summary>
        private void vZPV_CheckedChanged(object sender, EventArgs e)
        {
            _ValorisationKilometre.OKPVZero = vZPV.Checked;
        }
    }



}
