using VegaControl;

namespace Mouvements.Mvt
{
    internal partial class BEnteteAvancerMVT
    {

        private System.Boolean _NotMultiModification = true;

        public BEnteteAvancerMVT()
        {

            InitializeComponent();
            _NotMultiModification = false;
            try
            {
                this.avTravail.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+PolitiqueDeSaisie, piu-GestionStock";
                this.avCalPa.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+PolitiquePrixCession, piu-GestionStock";
                this.avCalPv.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+PolitiquePrixBoutique, piu-GestionStock";
                this.avTypeDefaut.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+TypeUniversalMvt, piu-GestionStock";
            }
            finally
            {
                _NotMultiModification = true;
            }


            this.EvReAffectation += (sender, e) =>
            {
                _NotMultiModification = false;
                try
                {
                    System.Collections.Generic.List<norteRo.Metier.Mouvement.MetierMvt.PolitiqueDeSaisie> politiquedesaisie = this.Metier.GetPolitiqueDeSaisie();
                    if (politiquedesaisie.Count == 0)
                    {
                        this.vChoixPoltique.Visible = false;
                        this.vPanelPolitique.Visible = false;
                    }
                    else
                    {
                        this.vChoixPoltique.Visible = true;
                        this.vPanelPolitique.Visible = true;
                        this.avTravail.Filter(politiquedesaisie.ToArray());
                        this.avTravail.SelectedItem = this.Metier.GetPolitiqueDeSaisieDefaut();
                    }

                    System.Collections.Generic.List<norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixCession> politiqueprixachat = this.Metier.GetPolitiquePrixCession(new LienSGBDM.ContexteFrontEnd(new TemplateObjet.ProgressTraitment()));
                    if (politiqueprixachat.Count == 0)
                    {
                        this.vChoixPa.Visible = false;
                        this.vCalculTarif.Visible = false;
                    }
                    else
                    {
                        this.vChoixPa.Visible = true;
                        this.vCalculTarif.Visible = true;
                        this.avCalPa.Filter(politiqueprixachat.ToArray());
                        this.avCalPa.SelectedItem = this.Metier.GetPolitiquePrixCessionDefaut();
                    }

                    System.Collections.Generic.List<norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixBoutique> politiqueprixboutique = this.Metier.GetPolitiquePrixBoutique();
                    if (politiqueprixboutique.Count == 0)
                    {
                        this.vChoixCalPv.Visible = false;
                        this.vPanelPv.Visible = false;
                    }
                    else
                    {
                        this.vChoixCalPv.Visible = true;
                        this.vPanelPv.Visible = true;
                        this.avCalPv.Filter(politiqueprixboutique.ToArray());
                        this.avCalPv.SelectedItem = this.Metier.GetPolitiquePrixBoutiqueDefaut();
                    }

                    if (!this.Metier.IsCreationMvtEnt())
                    {
                        this.avTravail.Enabled = false;
                        this.avCalPa.Enabled = false;
                        this.avCalPv.Enabled = false;
                    }

                    this.vCheckAvance.Checked = Parametre.CurrentUser.Params.LocalComportement.ParametreTraAvancee;
                    this.vCheckModificationEmetteur.Checked = Parametre.CurrentUser.Params.LocalComportement.ModificationEmetteur;
                    this.vCheckNegatif.Checked = Parametre.CurrentUser.Params.LocalComportement.OptionsSaisieNegatif;

                    //Type 
                    this.vTypeDefaut.Checked = this.Metier.IsTypeDefaut();
                    System.Collections.Generic.List<norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt> listetype = this.Metier.GetTypeDefaut();
                    if (listetype.Count == 0)
                    {
                        this.vTypeDefaut.Visible = false;
                        this.avTypeDefaut.Visible = false;
                    }
                    else
                    {
                        this.vTypeDefaut.Visible = true;
                        this.avTypeDefaut.Visible = true;
                        this.avTypeDefaut.Filter(listetype.ToArray());
                        this.avTypeDefaut.SelectedItem = this.Metier.GetTypeDefautDefaut();
                    }

                }
                finally
                {
                    _NotMultiModification = true;
                }
            };


            this.EvBoutonAction += (sender, e) =>
            {
                if (!this.Metier.IsCreationMvtEnt())
                {
                    e.BoutonAction = TemplateRecord.Block.BoutonAction.Duplication;
                }
            };

        }

        public norteRo.Metier.Mouvement.MetierMvt Metier
        {
            get { return (norteRo.Metier.Mouvement.MetierMvt)this._GetMetier.Metier; }
        }

        public override System.Boolean CheckData()
        {
            return this.Metier.CheckData(new LienSGBDM.ContexteFrontEnd(new TemplateObjet.ProgressTraitment()), (sender, e) =>
            {
                e.ForceValidation = true;
            });
        }


        private void avTravail_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (_NotMultiModification)
            {
                this.Metier.SetMvtEntPolitiqueDeSaisie((norteRo.Metier.Mouvement.MetierMvt.PolitiqueDeSaisie)this.avTravail.SelectedItem);
            }
        }

        private void avCalPv_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (_NotMultiModification)
            {
                this.Metier.SetMvtEntPolitiquePrixBoutique((norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixBoutique)this.avCalPv.SelectedItem);
            }
        }

        private void vAppliquer_Click(System.Object sender, System.EventArgs e)
        {
            if (this.avTravail.Visible)
            {
                Parametre.CurrentUser.Params.SetValue("optionspolitiquedesaisie", (System.Int32)this.avTravail.SelectedItem);
            }

            if (this.avCalPv.Visible)
            {
                Parametre.CurrentUser.Params.SetValue("optionspolitiqueprixboutique", (System.Int32)this.avCalPv.SelectedItem);
            }

            if (this.avCalPa.Visible)
            {
                switch (this.Metier.GetMvtEntTypeEntConfiguration())
                {
                    case norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.Entree:
                    case norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.Reappro:
                    case norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.InterventionInterne:
                        {
                            Parametre.CurrentUser.Params.SetValue("optionspolitiqueprixcession", (System.Int32)this.avCalPa.SelectedItem);
                        }
                        break;
                }

                switch (this.Metier.GetMvtEntSousTypeConfiguration())
                {
                    case norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt.ReapproVente:
                    case norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt.TransfertVente:
                        {
                            Parametre.CurrentUser.Params.SetValue("optionspolitiqueprixcessionvte", (System.Int32)this.avCalPa.SelectedItem);
                        }
                        break;
                }
            }

            if (this.vCheckAvance.Visible)
            {
                Parametre.CurrentUser.Params.SetValue("optionsparametretraavancee", this.vCheckAvance.Checked);
            }

            if (this.vCheckModificationEmetteur.Visible)
            {
                Parametre.CurrentUser.Params.SetValue("optionsmodificationemetteur", this.vCheckModificationEmetteur.Checked);
            }

            if (this.vCheckNegatif.Visible)
            {
                Parametre.CurrentUser.Params.SetValue("optionssaisienegatif", this.vCheckNegatif.Checked);
            }

            this.Metier.SetTypeDefaut(this.vTypeDefaut.Checked);
            this.Metier.SetTypeDefautDefaut((norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt)this.avTypeDefaut.SelectedItem);

            DesignProgress.Traitment Traitment = new DesignProgress.Traitment();
            Traitment.TraitmentProc += (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) => { Parametre.CurrentUser.Params.Sauvegarde(new LienSGBDM.ContexteFrontEnd(Traitment)); };
            Traitment.TraitmentComplete += (DesignProgress.Traitment Source, System.Exception Error, ref System.Boolean ExceptionHandled) =>
            {
            if(Error==null)
            {
                        AvForm.VForm vform = (AvForm.VForm)this.FindForm();
                        while (vform.PluginEntry == null) { vform = (AvForm.VForm)vform.Owner; }
                        vform.PluginEntry.ParentPlugin.Manager.ApplyOptions(Parametre.CurrentUser.Params);
            }
            };
            Traitment.BeginExecute(this.FindForm(), new System.Object[] { });
        }

        private void vCheckNegatif_Click(System.Object sender, System.EventArgs e)
        {
            if (_NotMultiModification)
            {
                this.Metier.SetNegatif(this.vCheckNegatif.Checked);
            }
        }

        private void avCalPa_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (_NotMultiModification)
            {
                this.Metier.SetMvtEntPolitiquePrixCession((norteRo.Metier.Mouvement.MetierMvt.PolitiquePrixCession)this.avCalPa.SelectedItem, new LienSGBDM.ContexteFrontEnd(new TemplateObjet.ProgressTraitment()));
            }
        }

    }
}
