namespace Mouvements.Editions {
    partial class UIBonsCdeEdit {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // bonEditConfigurator1
            // 
            this.bonEditConfigurator1.SelectedBons = new RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon[0];
            this.bonEditConfigurator1.Size = new System.Drawing.Size(620, 440);
            this.vToolTip.SetToolTip(this.bonEditConfigurator1, "");
            // 
            // UIBonsCdeEdit
            // 
            this.ClientSize = new System.Drawing.Size(656, 529);
            this.MinimumSize = new System.Drawing.Size(662, 561);
            this.Name = "UIBonsCdeEdit";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
