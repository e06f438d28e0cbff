using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Parametre;
using RepGestionSQL;
using DesignProgress;
using GestionBase;
using TemplateObjet;
using logger;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.Code;
using System.Resources;
using LoadResources;
using PlugIns;
using System.Reflection;
using PlugIns.Addons;

namespace TemplateRecord
{
    #region Record RecordMemTClassWrite
    /// <summary>
    /// Cette classe fournit toutes les compétences pour une window d'enregistrement sur TClassWrite et ses dérivés.
    /// </summary>
    /// <update>22/01/12</update>
    public class RecordMemTClassWrite : RecordObjectControl
    {
        [Description("Evènement généré lorsque une nouvelle donnée enregistré correctement en création ou modification")]
        [Category("Comportement")]
        [Browsable(true)]
        public new event EventHandler AfterEnregistrement;
       
        [Description("Evènement généré lorsque une nouvelle donnée a été créée correctement sur le réplicateur")]
        [Category("Comportement")]
        [Browsable(true)]
        public new event EventHandler AfterCreation;

        #region Core implementation du code de la record dérivée
        /// <summary>
        /// Routine d'implémentation de la classe
        /// </summary>
        /// <param name="TModule">Clone du modèle initiale sur lequel les changements ont été apportés</param>
        /// <remarks>Attention il ne faut pas déclencher d'exceptions, car OldModel et Model ne sont modifés uniquement a la fin de l'enregistrement. Risque de perdre les changements désirés en cas de plantage</remarks>
        /// <update>02/10/12</update>
        protected virtual void Implementation(TClassWrite TModule)
        {
            // Module de déclenchement
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "Implementation" });
        }
        #endregion

        /// <summary>
        /// Null until a record is created or loaded; PrepareSaving refuses to save while it is
        /// null.
        /// </summary>
        protected TClassWrite _ClassWrite = null; //Model a modifier
        protected TClassWrites _ClassWrites = null;

        protected bool _EnregistrementFait = false; //Permet de vérifier qu'un enregistrement a bien eu lieu.

        /// <summary>
        /// Ce module prépare les enregistrements, gère les erreurs et génère les exceptions traitées dans la routine de sauvegarde appelante
        /// </summary>
        /// <param name="Cancel">Si True cancel l'enregistrement (et la fermeture de la window)</param>
        /// <returns>Ceci sera transmis dans la fonction WritingData via le Paramètre Data</returns>
        /// <update>23/01/13</update>
        protected override object PrepareSaving(ref bool Cancel)
        {
            try
            {
                if (_ClassWrite == null) throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_SURCHARGER_CREATION, new object[] { });
                // Edits are applied to a clone so _ClassWrite stays unchanged if Implementation
                // throws; the clone is returned and reaches WritingData as Data.
                TClassWrite Tv = (TClassWrite)_ClassWrite.Clone(); // lecture clone
                Implementation(Tv);
                // When the clone does not report a create instruction, Cancel is set so the base
                // save does not close the window itself; the window is closed here directly if
                // CloseWindowAfterSave is set.
                if (!Tv.IsCreateInstruction()) // Si c'est une demande sur le réplicateur, l'opération sera effective seulement si l'init web renvoit True. Ainsi la window ne doit pas se fermer!
                {
                    Cancel = true;
                    if (CloseWindowAfterSave) GetWindow().Close();   // On ferme plus rapidement au lieu d'attendre GestionBase.ClassWrite.ClassWriteAPI terminé
                }
                return Tv;
            }
            catch (Exception e)
            {
                // Any failure cancels the save and kills the window before rethrowing, so a
                // half-applied edit is never written.
                Cancel = true;
                GetWindow().Kill();
                throw new UEG_Exception(e, (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
            }
        }
        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            // Creation builds the working model through the derived class; without an override
            // this throws.
            _ClassWrite = CreationTClassWrite();
        }

        protected virtual TClassWrite CreationTClassWrite()
        {
            // Module de déclenchement
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "CreationTClassWrite" });
        }
        /// <summary>
        /// Ce code ne doit pas propager d'exception dans la mesure ou l'interface utilisatrice ne réagira pas.
        /// L'erreur sera interceptée dans la classe appelante de LoadData
        /// </summary>
        /// <param name="ReadingTraitment"></param>
        /// <returns></returns>
        /// <update>02/10/12</update>
        protected override object LoadingData(Traitment ReadingTraitment)
        {
            // The loaded instance is kept as the model that later edits are applied to.
            _ClassWrite = ModificationTClassWrite(ReadingTraitment);
            return _ClassWrite;
        }

        protected virtual TClassWrite ModificationTClassWrite(Traitment LoadingTraitment)
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "ModificationTClassWrite" });
        }

        /// <summary>
        /// Enregistre la donnée préparée par PrepareSaving puis prévient les plugins chargés.
        /// </summary>
        /// <param name="WritingTraitment"></param>
        /// <param name="Data"></param>
        /// <update>03/01/12</update>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            // In design mode nothing is written, no plug-in is notified and no event fires.
            if (!Parametre.Params.DesignMode)
            {
                // Adding to and removing from the shared list are serialised on the list instance;
                // a null _ClassWrites would make this lock throw.
                lock ((_ClassWrites as object))
                {
                    if (IsInCreation)
                    {
                        _ClassWrites.AddClassWrite((TClassWrite)Data);
                        // After a creation the added instance becomes the reference handed to
                        // plug-ins; in modification _Reference is left as it was.
                        _Reference = (TClassWrite)Data;
                    }
                    else
                    {
                        try
                        {
                            // In modification the edits are applied again, this time directly to
                            // the loaded instance already held in the list, so the list entry
                            // changes in place rather than being replaced.
                            Implementation(_ClassWrite);
                        }
                        catch (Exception e)
                        {
                            throw new UEG_Exception(e, (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
                        }
                    }
                }
                /*** Plugin System - Engine ***/
                foreach (object f in GetWindow().LoadedAddons)
                {
                    if (f is IPluginSupportMessage)
                        (f as IPluginSupportMessage).GetPluginParentMessage((ProgressTraitment)WritingTraitment, this, PluginMessage.DataRecord, _Reference);
                }
                // Set after plug-ins are notified so ContainHasBeenModified reports no pending
                // changes once the save is done.
                _EnregistrementFait = true;
                if (AfterEnregistrement != null) AfterEnregistrement(this, EventArgs.Empty);
                // AfterCreation fires only in creation, always after AfterEnregistrement.
                if (IsInCreation && AfterCreation != null) AfterCreation(this, EventArgs.Empty);
            }
        }

        public RecordMemTClassWrite()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RecordTModules
            // 
            this.ClientSize = new System.Drawing.Size(301, 149);
            this.Name = "RecordTModules";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
            lock ((_ClassWrites as object))
            {
                // Each reference must be a TClassWrite; any other type makes the cast throw,
                // leaving earlier removals already done.
                for (int i = 0; i < reference.Length; i++)
                {
                    _ClassWrites.RemoveClassWrite((TClassWrite)reference[i]);
                }
            }
        }
        /// <summary>
        /// Vérifie s'il y a des changements sur la window, on  doit créer une copie temporaire du TClassWrite vers TClassWrite afin de tester les transformations
        /// </summary>
        /// <returns></returns>
        public override bool ContainHasBeenModified()
        {
            try
            {
                // Once a save has happened the window is treated as unchanged for the rest of its
                // life, since the flag is never reset here.
                if (_EnregistrementFait) return false; // On a pas besoin de vérifier s'il y a des champs à sauvever puis qu'on vient de le le faire!!!
                if (_ClassWrite == null) return false;
                // The check works on a clone so testing for changes leaves _ClassWrite untouched.
                TClassWrite Tv = (TClassWrite)_ClassWrite.Clone();
                Implementation(Tv);
                // A record with an empty No_Interne is a new one; it counts as modified only if
                // the edited clone reports changes. A loaded record is always treated as modified.
                if (_ClassWrite.No_Interne == "" && !Tv.IsGetModif()) // Dans le cas d'une création sans modification, rien n'est à sauvegarder
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // A failing Implementation kills the window and rethrows rather than returning a
                // guess.
                GetWindow().Kill();
                throw new UEG_Exception(e, (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
            }
        }

        /// <summary>
        /// Lets derived classes raise the events themselves outside WritingData, with the same
        /// creation rule for AfterCreation.
        /// </summary>
        protected void OnAfterEnregistrement()
        {
            if (AfterEnregistrement != null) AfterEnregistrement(this, EventArgs.Empty);
        }

        protected void OnAfterCreation()
        {
            if (IsInCreation && AfterCreation != null) AfterCreation(this, EventArgs.Empty);
        }
    }
    #endregion
}
