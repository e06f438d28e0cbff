/*
 * Loads model price data when the user picks a model in the search-criteria control. The chosen
 * criterion is remembered so that picking the same model again does nothing. Otherwise the
 * criterion is handed to a background Traitment, whose processing step runs an SQL direct reader.
 * The reader's raw callback then builds a TModele from that criterion and the reader. The Apply
 * button only forwards to the criteria control's OnSuivant.
 */
using System;
using System.Windows.Forms;
using AvForm;
using System.Windows.Forms.VisualStyles;
using VegaControl;
using VegaControl.Templates;
using GestionBase.ClassWrite;
using DesignProgress;
using RepGestionSQL;
using TemplateObjet;
using LienSGBDM;
using LoadResources;

namespace Mouvements
{
    internal partial class ModifPrixModeles : VForm
    {
        /// <summary>
        /// Holds the last criterion that was handled, so reselecting the same model starts no new
        /// load.
        /// </summary>
        private string _PreviousNoModele = "";

        public ModifPrixModeles()
        {
            InitializeComponent();
        }

        private void avListeRecherCriteres1_EvNewSelectModele(object sender, EventArgs e)
        {
            string CritMod = avListeRecherCriteres1.Choix;
            if (this._PreviousNoModele == CritMod) return;
            this._PreviousNoModele = CritMod;
            Traitment traitment = new Traitment();
            // The criterion travels as ContextData, from the Traitment to the reader and on to the
            // raw callback, so no form field is needed to pass it.
            traitment.ContextData = CritMod;
            traitment.TraitmentProc += new Traitment.TraitmentEventHandler(this.setManagePrix_TraitmentProc);
            traitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(this.setManagePrix_TraitmentComplete);
            traitment.BeginExecute(this.FindForm());
        }

        private void setManagePrix_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            SQLDirectReader sqlDirectReader = new SQLDirectReader(SGBDM.ListeConnexions);
            // Copied so readerManagePrix_RawTraitement can read the criterion back from the
            // reader.
            sqlDirectReader.ContextData = Source.ContextData;
            sqlDirectReader.RawTraitement += new SQLDirectReader.RawTraitementEventHandler(this.readerManagePrix_RawTraitement);
            sqlDirectReader.Execute(Source);
        }

        private void readerManagePrix_RawTraitement(SQLDirectReader Reader)
        {
            TModele modele = TModele.CreateModeleOnCritmod((string)Reader.ContextData, Reader);
        }

        private void setManagePrix_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
        }

        private void vButtonAppliquer_Click(object sender, EventArgs e)
        {
            this.avListeRecherCriteres1.OnSuivant();
        }

        private void vButtonFermer_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns true only when the user answers Yes to losing unsaved modifications.
        /// </summary>
        private bool PleaseChangeModele()
        {
            if (MessageBox.Show(this, LoadPack.Translate("Vous avez modifié des données ! Si vous annulez maintenant, vous allez perdre ces modifications. Souhaitez-vous continuer ?"), LoadPack.Translate("Attention !"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                return true;
            else
                return false;
        }
    }
}
