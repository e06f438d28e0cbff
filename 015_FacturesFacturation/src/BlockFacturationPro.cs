/*
 * Lets the user enter an invoice through one docked panel bound to the block's invoice business
 * object. When the base reassignment event fires while the block is parented and visible, the
 * invoice's recipient type is reloaded and the panel rebound on the control's thread. Validation
 * hands any collected integer entries to the panel. Saving creates the invoice or only saves its
 * note, then prints it and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using AvForm;

using TemplateObjet;
using TemplateRecord.Block;
using LienSGBDM;
using RepGestionBase;
using norteRo.Metier.Mouvement;


namespace Factures.Facturation
{
    /// <summary>
    /// Ajout du comportement de Block Saisie
    /// </summary>
    public partial class BlockFacturationPro : VBlockSaisie, IBlockSaisie<MetierFacture>
    {
        #region Initialisation
        public BlockFacturationPro()
        {
            InitializeComponent();

            base.EvReAffectation += new EventHandler((sender, e) =>
            {
                if (this.Parent != null && this.Visible)
                {
                    // Invoke runs the refresh on the control's own thread.
                    this.Invoke(new ThreadStart(() =>
                    {
                        Metier.GetFactureTypeRecepteur();
                        panelFacturationSociete1.SetMetier(Metier, true);
                    }));
                }
            });
        }
    #endregion

        #region Propriétés
        public MetierFacture Metier
        {
            get { return (MetierFacture)this._GetMetier.Metier; }
        }
        #endregion

        #region Comportement de Block Saisie
        public override bool CheckData()
        {
            List<int> liste = new List<int>();
            // Any entry the check adds makes the save stop here.
            Metier.CheckData(new ContexteFrontEnd(new ProgressTraitment(null)), ref liste);
            if (liste.Count > 0)
            {
                Metier.GetFactureTypeRecepteur();
                panelFacturationSociete1.ShowErrors(liste);
                return false;
            }

            return true;
        }

        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            if (Metier.IsCreation())
            {
                Metier.Sauvegarde(new ContexteFrontEnd(ProgressTraitment), true);

                // Records the reference produced by the creation save on the base block.
                _GetMetier.SetNo(Metier.RetourRef());
            }
            else
                Metier.SauvegardeNote(new ContexteFrontEnd(ProgressTraitment));

            return true;
        }

        public override bool ApresEnregistrement(object[] Options)
        {
            // The owner form must be a VForm or the cast throws.
            Facturation.PrintFacture((VForm)this.FindForm().Owner,new string[] { Metier.GetFactureNoFacture().ToString()},null);
            this.FindForm().Close();

            return true;
        }
        #endregion

    }


}
