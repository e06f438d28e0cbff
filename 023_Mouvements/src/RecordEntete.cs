/*
 * Provides the edit window for a movement header and the control that drives it.
 * RecordEnteteControl creates a RecordEnteteContainer owned by the parent form. It reads the
 * browse parameters into a DatasCdeRec container, loads the header, and then calls Construct to
 * fill the control. InfoSaisieCdeRec and InfoCritere only hold entry settings and up to three
 * level criteria for other code to use.
 */
using System;
using LanveTo.GrilleNiveau;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mouvements.Utilitaires;

using TemplateObjet;
using TemplateRecord;
using AvForm;
using norteRo.Metier.Mouvement;


namespace Mouvements
{
    public class RecordEnteteContainer : RecordStdObjectContainer
    {
        #region Constructeurs
        public RecordEnteteContainer( ) : base()
		{
		}
		public RecordEnteteContainer( RecordObjectControl Child ): base( Child )
		{
		}
        public override void InitGetBack()
        {
            // The auto-return checkbox is hidden here, so this window never offers going back to a
            // blank creation page after validation.
            vCheckBox_AutoGetBack.Visible = false;
        }
		#endregion
		#region Conception du composant
		/// <summary>
		/// Méthode requise pour la conception - ne pas modifier
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void   InitializeComponent(  )
		{
			this.vPanelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// vButtonOk
			// 					
			this.vButtonOk.Location = new System.Drawing.Point(303, 4);
			this.vToolTip.SetToolTip(this.vButtonOk, @"Valide les modifications et ferme la fenêtre");
			// 
			// vButtonCancel
			// 
			this.vButtonCancel.Location = new System.Drawing.Point(384, 4);
			this.vToolTip.SetToolTip(this.vButtonCancel, @"Annule la modification des données et revient aux valeurs précédentes");
			// 
			// vCheckBox_AutoGetBack
			// 
			this.vToolTip.SetToolTip(this.vCheckBox_AutoGetBack, @"Ordonne au programme de revenir sur une page de création vierge après la validation de celle-ci");
			// 
			// vPanelBottom
			// 
			this.vPanelBottom.Size = new System.Drawing.Size(471, 39);
			this.vToolTip.SetToolTip(this.vPanelBottom, "");
			//
			//RecordEnteteContainer
			//
            this.ClientSize = new Size(471,172);
			this.Name = "RecordEnteteContainer";
			this.vToolTip.SetToolTip(this, "");
			this.vPanelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
    }
    #region RecordObjectControl
    class RecordEnteteControl : TemplateRecord.RecordObjectControl
    {
        protected DatasContainer _DatasContainer;

        public RecordEnteteControl() : base() { }



        public override VForm CreateRecordWindow(Form Parent)
        {
            RecordEnteteContainer Window = new RecordEnteteContainer(this);
            Window.Owner = Parent;
            (GetWindow() as Form).Shown += RecordObjectControl_Shown;
            (GetWindow() as ThemeForm).AvantSauvegardXml += RecordObjectControl_AvantSauvegardXml;
            (GetWindow() as ThemeForm).ApresLectureXml += RecordObjectControl_ApresLectureXml;
            return Window;
        }
        void RecordObjectControl_Shown(object sender, System.EventArgs e)
        {
            OnFirstShow();
        }

        public override void SetBrowseContext(object Data)
        {
            base.SetBrowseContext(Data);

            // Data must be an object array with at least four entries. Entry 0 is the movement
            // type, 1 is a collection number or an empty string, and 3 is the movement list to
            // update. Entry 4 is an optional filter, and entry 2 is not read here.
            object[] param = Data as object[];

            VForm Window = GetWindow();
            _DatasContainer = new DatasCdeRec(
                new LienSGBDM.ContexteFrontEnd(
                    new TemplateObjet.ProgressTraitment()
                ),
                (MetierMvt.TypeRealMvt)param[0],
                null
            );

            ParentResizable = true;
            // An empty string skips setting the collection number. Otherwise the value is
            // converted to Int64, so "42" becomes 42.
            if (param[1].ToString() != "")
            {
                _DatasContainer.MetierEntrer.SetAllNoCollection(System.Convert.ToInt64(param[1]));
            }
            _DatasContainer.toUpdate = (ListeMouvements)param[3];
            // When a fifth entry is missing or null, the filter is set to null instead of keeping
            // any earlier value.
            if (param.Length >= 5 && param[4] != null) _DatasContainer.FilterComponent = (Filters.FilterComponent)param[4];
            else _DatasContainer.FilterComponent = null;

            // ModifFull is copied from the list only when one was passed, so LoadingData later
            // uses that flag.
            if (_DatasContainer.toUpdate != null) _DatasContainer.MetierEntrer.ModifFull = _DatasContainer.toUpdate._ModifFull;
        }
        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            Construct();
        }
        protected override object LoadingData(DesignProgress.Traitment ReadingTraitment)
        {
            DatasCdeRec DC = (DatasCdeRec)_DatasContainer;
            // With no multi-header number, the header is loaded by _Reference and the flag is
            // false. If GetAllEntMulti returns 7, header 7 is loaded instead and the flag is true.
            if (!DC.MetierEntrer.GetAllEntMulti().HasValue)
                DC.LoadDataEntete(
                    new LienSGBDM.ContexteFrontEnd(
                        (TemplateObjet.ProgressTraitment)ReadingTraitment
                    ),
                    _DatasContainer.TypeEntete,
                    System.Convert.ToInt64(_Reference),
                    false,
                    _DatasContainer.MetierEntrer.ModifFull
                );
            else
                DC.LoadDataEntete(
                        new LienSGBDM.ContexteFrontEnd(
                            (TemplateObjet.ProgressTraitment)ReadingTraitment
                        ),
                        _DatasContainer.TypeEntete,
                        System.Convert.ToInt64(DC.MetierEntrer.GetAllEntMulti()),
                        true,
                        _DatasContainer.MetierEntrer.ModifFull
                    );
            // The base load runs only after the header is in the container, so the base result
            // comes from filled data.
            return base.LoadingData(ReadingTraitment);
        }

        protected override void DataLoaded(object LoadedData)
        {
            base.DataLoaded(LoadedData);
            // Construct runs both here and when creation opens, so overrides must work in either
            // state.
            Construct();
        }

        /// <summary>
        /// Affectation des données au control
        /// </summary>
        protected virtual void Construct()
        {
        }
    }


	#endregion

	#region InfoSaisieCdeRec
	class InfoSaisieCdeRec
	{

        public Dictionary<string, CMagasin> DicMagasins;
        public MetierEntrer MetierEntrer;
        /// <summary>
        /// Returns null while MetierEntrer is unset, so callers must check before use.
        /// </summary>
        public MetierModele Modele
        {
            get
            {
                if (this.MetierEntrer !=null) return this.MetierEntrer.MetierModele; 
                else return null; 
            }
        }
        /// <summary>
        /// The purchase-price coefficient starts at zero while its use is switched on.
        /// </summary>
        public decimal CoefPA = 0;
        public bool ActiveCoefPA = true;
        public bool MaxStock = false;
        public bool Qte_StockQte = false;
    }
	#endregion

	#region InfoCritère
	/// <summary>
	/// Each of the three levels pairs a label, empty by default, with a number that stays null
	/// until a level is chosen.
	/// </summary>
	class InfoCritere
	{
		public string LNiveau_1 = "";
		public long? NoNiveau_1 = null;
		public string LNiveau_2 = "";
		public long? NoNiveau_2 = null;
		public string LNiveau_3 = "";
		public long? NoNiveau_3 = null;
		public Dictionary< string , GNiveau > DicGNiveau;
	}
	#endregion
}
