/*
 * Lets the user pick the kind of stock movement for a movement entry from a column of button-style
 * radio buttons, each tagged with a MetierMvt.TypeUniversalMvt value. The constructor tags the
 * buttons and fills two collections: a list that AvantEnregistrement scans to read the choice, and
 * a dictionary from type to button that AffichePaneau uses to show and preselect. Each
 * EvReAffectation either asks _GetMetier for a new business object and redraws once it is ready,
 * or redraws at once. AffichePaneau shows only the buttons allowed by the configured real type,
 * rights and licence, and on first display can pick and advance by itself. The flags _One,
 * _ForceNew and _DesactiveClique carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using norteRo.Metier.Mouvement;
using VegaControl;
using TemplateRecord.Block;
using DesignProgress;
using RepGestionBase;
using LienSGBDM;
using Parametre;

namespace Mouvements.Mvt
{
    internal partial class MvtChoix : VBlockSaisie, IBlockSaisie<MetierMvt>
    {
        /// <summary>
        /// When true, the next vRadioButtonX_Click only resets this flag instead of advancing; it
        /// is set just before a button is checked from code.
        /// </summary>
        private bool _DesactiveClique = false;
        /// <summary>
        /// Set by ForceNew so the next EvReAffectation builds a new business object even when the
        /// usual condition would not; cleared as soon as it is used.
        /// </summary>
        private bool _ForceNew = false;
        public MvtChoix() : base()
        {
            InitializeComponent();

            // AvantEnregistrement casts each listed button's Tag back to TypeUniversalMvt, so
            // every button added to _ListControle needs such a tag. The seven numbered buttons get
            // none and are not listed, so their state is never read into Metier.
            vTransDirect.Tag = MetierMvt.TypeUniversalMvt.TransfertDirect;
            _ListControle.Add(vTransDirect);
            vRetroMagasin.Tag = MetierMvt.TypeUniversalMvt.RetroMagasin;
            _ListControle.Add(vRetroMagasin);
            vRetroMagasinCde.Tag = MetierMvt.TypeUniversalMvt.RetroMagasinAvecCde;
            _ListControle.Add(vRetroMagasinCde);
            vRetourMarchandise.Tag = MetierMvt.TypeUniversalMvt.RetourMarchandise;
            _ListControle.Add(vRetourMarchandise);
            vDemandeStock.Tag = MetierMvt.TypeUniversalMvt.DemandeStock;
            _ListControle.Add(vDemandeStock);
            vCdeInterne.Tag = MetierMvt.TypeUniversalMvt.CommandeInterne;
            _ListControle.Add(vCdeInterne);
            vDemandeStockRetro.Tag = MetierMvt.TypeUniversalMvt.DemandeStockRetro;
            _ListControle.Add(vDemandeStockRetro);
            vCdeInterneRetro.Tag = MetierMvt.TypeUniversalMvt.CommandeInterneRetro;
            _ListControle.Add(vCdeInterneRetro);
            vDemandeStockRetroCde.Tag = MetierMvt.TypeUniversalMvt.DemandeStockRetroCde;
            _ListControle.Add(vDemandeStockRetroCde);
            vDevis.Tag = MetierMvt.TypeUniversalMvt.Devis;
            _ListControle.Add(vDevis);
            vCdeClient.Tag = MetierMvt.TypeUniversalMvt.CommandeClient;
            _ListControle.Add(vCdeClient);
            vRetrocession.Tag = MetierMvt.TypeUniversalMvt.Retrocession;
            _ListControle.Add(vRetrocession);
            vRetrocessionAvoir.Tag = MetierMvt.TypeUniversalMvt.RetrocessionAvoir;
            _ListControle.Add(vRetrocessionAvoir);
            vVteEnGros.Tag = MetierMvt.TypeUniversalMvt.VenteEnGros;
            _ListControle.Add(vVteEnGros);

            // Negative variants map to the same button as their positive type, so a configured
            // negative sub type still selects the right button. Dictionary.Add throws on a
            // repeated key. VenteEnGros is not a key, so it is never preselected or counted in the
            // single-choice check.
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetourMarchandise, vRetourMarchandise);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetourMarchandiseNeg, vRetourMarchandise);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.TransfertDirect, vTransDirect);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.TransfertDirectNeg, vTransDirect);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetroMagasin, vRetroMagasin);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetroMagasinNeg, vRetroMagasin);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetroMagasinAvecCde, vRetroMagasinCde);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetroMagasinAvecCdeNeg, vRetroMagasinCde);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.DemandeStock, vDemandeStock);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.CommandeInterne, vCdeInterne);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.DemandeStockRetroCde, vDemandeStockRetroCde);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.Devis, vDevis);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.CommandeClient, vCdeClient);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.Retrocession, vRetrocession);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.RetrocessionAvoir, vRetrocessionAvoir);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.DemandeStockRetro, vDemandeStockRetro);
            _DicControle.Add(MetierMvt.TypeUniversalMvt.CommandeInterneRetro, vCdeInterneRetro);

            EvReAffectation += (sender, e) =>
                {
                    // A new business object is requested either in creation mode after the first
                    // display, or when ForceNew was called. AffichePaneau then runs from
                    // NouveauMetierTermine only once the new object is ready.
                    if ((!_One && Metier.IsCreationMvtEnt()) || _ForceNew)
                    {
                        _ForceNew = false;
                        _GetMetier.NewMetier(NouveauMetierTermine);
                    }
                    else
                        AffichePaneau();
                };

            // Annuler is the only action this step offers.
            EvBoutonAction += (sender, e) => e.BoutonAction = BoutonAction.Annuler;
        }

        private void AffichePaneau()
        {
            // Everything starts hidden; each case below reveals only its own buttons, and the
            // vChoixMvt header always stays visible.
            foreach (Control c in Controls) c.Visible = false;
            vChoixMvt.Visible = true;
            MetierMvt.TypeUniversalMvt sousType = Metier.GetMvtEntSousTypeConfiguration();

            // Buttons are filtered only when creating; otherwise only the configured sub type's
            // button is shown below.
            if (Metier.IsCreationMvtEnt())
            {
                bool test = false;
                switch (Metier.GetMvtEntTypeEntConfiguration())
                {
                    case MetierMvt.TypeRealMvt.SortieMagasin:
                    case MetierMvt.TypeRealMvt.EntreeMagasin:
                        if (Metier.IsRecCdeParTra())
                        {
                            vRetroMagasinCde.Visible = true;
                            vTransDirect.Visible = false;
                            vRetroMagasin.Visible = false;
                            vRetourMarchandise.Visible = false;
                            test = true;
                        }
                        else
                        {
                            // Without the GestRetourMair right no button is revealed, but test is
                            // still true, so the show-all fallback does not apply.
                            if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.GestRetourMair))
                            {
                                vTransDirect.Visible = true;
                                vRetroMagasin.Visible = true;
                                vRetourMarchandise.Visible = true;
                            }
                            vRetroMagasinCde.Visible = false;
                            test = true;
                        }
                        break;
                    case MetierMvt.TypeRealMvt.SortieDepot:
                        if (Metier.IsRecCdeParTra())
                        {
                            vDemandeStock.Visible = false;
                            vDemandeStockRetro.Visible = false;
                            vCdeInterne.Visible = false;
                            vCdeInterneRetro.Visible = false;

                            if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CoCdFDocumCom))
                                vDemandeStockRetroCde.Visible = true;
                        }
                        else
                        {
                            if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.GestProd))
                            {
                                // When both rights are held, the later assignment makes
                                // DemandeStock the preselected type.
                                sousType = MetierMvt.TypeUniversalMvt.CommandeInterne;
                                vCdeInterne.Visible = true;
                                vCdeInterneRetro.Visible = true;
                            }
                            if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.CoCdFDocumCom))
                            {
                                vDemandeStock.Visible = true;
                                vDemandeStockRetro.Visible = true;
                                sousType = MetierMvt.TypeUniversalMvt.DemandeStock;
                            }
                        }
                        test = true;
                        break;
                    case MetierMvt.TypeRealMvt.EntreeDepot:
                        // Without the DevisCde option test stays false, so every control is shown
                        // by the fallback below.
                        if (SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.DevisCde))
                        {
                            vDevis.Visible = true;
                            test = true;
                        }
                        break;
                    case MetierMvt.TypeRealMvt.SortieDepotAchat:
                        if (SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.DevisCde))
                        {
                            vCdeClient.Visible = true;
                            test = true;
                        }
                        break;
                    case MetierMvt.TypeRealMvt.SortieRetrocession:
                        vRetrocession.Visible = true;
                        vRetrocessionAvoir.Visible = true;
                        if (SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.DevisCde))
                            vVteEnGros.Visible = true;
                        test = true;
                        break;
                }
                // No case matched, or a licence check failed: all controls are shown, including
                // the seven numbered buttons.
                if (!test) foreach (Control c in Controls) c.Visible = true;
            }

            // The configured sub type's button is forced visible even if the switch hid it. The
            // guard is raised first so that checking it does not advance.
            if (_DicControle.ContainsKey(sousType))
            {
                _DesactiveClique = true;
                _DicControle[sousType].Visible = true;
                _DicControle[sousType].Checked = true;
            }

            if (_One)
            {
                // A default type is auto-chosen only if its button ended up visible.
                if (Metier.IsTypeDefaut() && !Metier.IsRecCdeParTra())
                {
                    var d = Metier.GetTypeDefautDefaut();
                    if (_DicControle.ContainsKey(d) && _DicControle[d].Visible)
                    {
                        _DesactiveClique = true;
                        _DicControle[d].Checked = true;
                        OnEnregistrementSuivant();
                    }
                }
                else
                {
                    // Counts distinct visible buttons. A later key whose button has the same text
                    // as the first found one is not counted again. Example: RetourMarchandise and
                    // RetourMarchandiseNeg both visible through one button gives nbre 1, then 1
                    // again; one more distinct button gives 2.
                    int nbre = 0;
                    MetierMvt.TypeUniversalMvt exactChoix = 0;
                    foreach (MetierMvt.TypeUniversalMvt mouv in _DicControle.Keys)
                    {
                        if (_DicControle[mouv].Visible)
                        {
                            nbre++;
                            if (exactChoix == 0)
                                exactChoix = mouv;
                            else if (_DicControle[mouv].Text == _DicControle[exactChoix].Text)
                                nbre--;
                        }
                        // Only nbre == 1 leads to an auto-choice, so counting stops early.
                        if (nbre > 2)
                            break;
                    }

                    // exactChoix still 0 means no visible button was found.
                    if (exactChoix != 0 && nbre == 1)
                    {
                        _DesactiveClique = true;
                        _DicControle[exactChoix].Checked = true;
                        OnEnregistrementSuivant();
                    }
                }
            }

            // Later redraws do no auto-choice unless ForceNew sets _One again.
            _One = false;
            _GetMetier.PanelOnOff = false;
        }

        private List<VRadioButton> _ListControle = new List<VRadioButton>();
        private Dictionary<MetierMvt.TypeUniversalMvt, VRadioButton> _DicControle = new Dictionary<MetierMvt.TypeUniversalMvt, VRadioButton>();
        private bool _One = true;

        /// <summary>
        /// Casts the shared business object held by _GetMetier on each access.
        /// </summary>
        public MetierMvt Metier { get { return (MetierMvt)_GetMetier.Metier; } }

        /// <summary>
        /// Makes the next EvReAffectation create a new business object and repeat the first-display
        /// auto-choice.
        /// </summary>
        public void ForceNew()
        {
            _One = true;
            _ForceNew = true;
        }

        public override bool CheckData()
        {
            // The callback sets ForceValidation on every error that Metier.CheckData reports; the
            // result is whatever Metier.CheckData returns.
            return Metier.CheckData(new ContexteFrontEnd(new TemplateObjet.ProgressTraitment(null, null, null)), (s, _e) =>
            {
                var e = _e.Erreur;
                _e.ForceValidation = true;
            });
        }

        private void vRadioButtonX_Click(object sender, EventArgs e)
        {
            // A user click moves straight to the next step. A click raised by code only clears the
            // guard.
            // The chosen kind goes into the business object first: moving on does not call AvantEnregistrement.
            object[] options;
            // When AvantEnregistrement returns false, the else branch runs and the step stays
            // where it is.
            if (!_DesactiveClique && AvantEnregistrement(out options))
                OnEnregistrementSuivant();
            else
                _DesactiveClique = false;
        }

        public override bool AvantEnregistrement(out object[] Options)
        {
            foreach (VRadioButton control in _ListControle)
            {
                if (control.Checked)
                {
                    // The user's negative-entry option is applied first, so the switch below can
                    // override it to true for the listed types whatever the option says.
                    Metier.SetNegatif(Parametre.CurrentUser.Params.LocalComportement.OptionsSaisieNegatif);
                    MetierMvt.TypeUniversalMvt mouvement = (MetierMvt.TypeUniversalMvt)control.Tag;
                    switch (mouvement)
                    {
                        case MetierMvt.TypeUniversalMvt.RetroMagasinAvecCde:
                        case MetierMvt.TypeUniversalMvt.RetroMagasinAvecCdeNeg:
                        case MetierMvt.TypeUniversalMvt.CommandeInterne:
                        case MetierMvt.TypeUniversalMvt.CommandeInterneRetro:
                        case MetierMvt.TypeUniversalMvt.Devis:
                        case MetierMvt.TypeUniversalMvt.CommandeClient:
                        case MetierMvt.TypeUniversalMvt.VenteEnGros:
                        case MetierMvt.TypeUniversalMvt.Retrocession:
                            Metier.SetNegatif(true);
                            break;

                    }
                    // The chosen type goes to Metier only after the sign has been set.
                    Metier.SetMvtEntSousType(mouvement, new ContexteFrontEnd(new Traitment()));
                    if (Metier.IsRecCdeParTra())
                    {
                        // The reception-on-order panel is switched on only when this block sits in
                        // a SaisieMvt form.
                        var sm = FindForm() as SaisieMvt;
                        if (sm != null) sm._ReceptionsurCommandeParTra.Actif = true;
                    }
                    // The title follows the text of the checked button.
                    SetTitre(control.Text);
                }
            }
            return base.AvantEnregistrement(out Options);
        }

        /// <summary>
        /// The panel is redrawn only on success. On error nothing is shown and ExceptionHandled is
        /// left unchanged.
        /// </summary>
        private void NouveauMetierTermine(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                AffichePaneau();
            }
        }
    }
}
