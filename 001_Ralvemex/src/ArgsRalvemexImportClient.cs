/*
 * Edits the arguments of a scheduled import task: an FTP URL, a store and a card type.
 * LoadFromString parses the XML into the argument object, or a new default one on a null result,
 * and fills the FTP configurator and both pickers. SaveToString checks both pickers. Only if both
 * pass does it write the values back into the object created by LoadFromString and return that
 * object as XML.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ralvemex;
using AvTextBox;
using Browse;
using VegaControl;
using AvForm;
using AvForm.VirtualForms;

namespace Ralvemex
{
	/// <summary>
	/// Description résumée de ArgsFin.
	/// </summary>
	public partial class ArgsRalvemexImportClient : VUserControl, RepGestionBase.Utilitaire.TacheCron.ICronConfControl
	{
        /// <summary>
        /// Held between LoadFromString and SaveToString; it is null until LoadFromString runs.
        /// </summary>
        private evleNex.CronArgsRalvemexImportClient _CronArgsRalvemexImportClient = null;

		private VCtrlHotSpot _VCtrlHotSpot1 = null;
		private VCtrlHotSpot _VCtrlHotSpot2 = null;

		/// <summary>
		/// Constructeur appelle par Designer Windows
		/// </summary>
		public ArgsRalvemexImportClient()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer générées par Visual Studio

		#endregion

		#region Interface IParentForm

        /// <summary>
        /// Environnement passé en chaîne de caractère
        /// </summary>
        public void LoadFromString(string XML)
        {
            _CronArgsRalvemexImportClient = TemplateObjet.SerializableXml<evleNex.CronArgsRalvemexImportClient>.LoadFromXML(XML);
            if (_CronArgsRalvemexImportClient == null)
                _CronArgsRalvemexImportClient = new evleNex.CronArgsRalvemexImportClient();

            this.ftpConfigurator1.URL = _CronArgsRalvemexImportClient.URL;
            avMagasin.Choix = _CronArgsRalvemexImportClient.No_Magasin;
            avCarte.Choix = _CronArgsRalvemexImportClient.No_Type_Carte;
        }

        /// <summary>
        /// Environnement passé
        /// </summary>
        public void PostData(string NoProfil)
        {

        }

        /// <summary>
        /// Environnement renvoyé
        /// </summary>
        public string SaveToString()
        {
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
            if (_VCtrlHotSpot2 != null)
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;

                        
            // Both pickers are checked even when the first fails, so CheckMustExist(true) always
            // runs on each of them.
            bool bError = false;

            if (!this.avMagasin.CheckMustExist(true))
                bError = true;

            if (!this.avCarte.CheckMustExist(true))
                bError = true;

            // On failure an empty string is returned instead of XML, and the argument object is
            // left as it was loaded.
            if (bError) return "";
            

            // The URL is replaced as a whole by the configurator's value.
            this._CronArgsRalvemexImportClient.URL = this.ftpConfigurator1.URL;
            this._CronArgsRalvemexImportClient.No_Magasin = avMagasin.Choix;
            this._CronArgsRalvemexImportClient.No_Type_Carte = avCarte.Choix;
         

            /// Renvoi des arguments
            return _CronArgsRalvemexImportClient.ToXml();
        }


		#endregion
	}
}
