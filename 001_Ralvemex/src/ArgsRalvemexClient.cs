/*
 * Turns a scheduled task's serialized arguments into settings on a send-work control and back
 * again. LoadFromString parses the XML into the argument object, or makes a new default one when
 * parsing yields null. It picks the send method from the URL protocol and copies the path, email
 * fields, URL and compression into the control. SaveToString reads the control back into that same
 * object and returns it as XML, so it must run after LoadFromString has created the object.
 * PostData does nothing.
 */
using System;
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
	public partial class ArgsRalvemexClient : VUserControl, RepGestionBase.Utilitaire.TacheCron.ICronConfControl
	{
		/// <summary>
		/// Argument object shared by LoadFromString and SaveToString; it stays null until
		/// LoadFromString runs.
		/// </summary>
		private evleNex.CronArgsRalvemexClient _CronArgsRalvemexClient = null;

		private VCtrlHotSpot _VCtrlHotSpot1 = null;
		private VCtrlHotSpot _VCtrlHotSpot2 = null;

		/// <summary>
		/// Constructeur appelle par Designer Windows
		/// </summary>
		public ArgsRalvemexClient()
		{
			InitializeComponent();
            // Limits the control to the File, FTP and EMail methods, the same three that the
            // switches in LoadFromString and SaveToString map.
            this.sendWorkControl1.ConsiderOnly(RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.File | RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.FTP | RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.EMail);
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
            
            _CronArgsRalvemexClient = TemplateObjet.SerializableXml<evleNex.CronArgsRalvemexClient>.LoadFromXML(XML);
            // A null result from LoadFromXML falls back to a new default object, so the protocol
            // switch below always has an object to read.
            if(_CronArgsRalvemexClient == null)
                _CronArgsRalvemexClient = new evleNex.CronArgsRalvemexClient();

            // "ftp" and "pftp" only select the FTP method; the control gets the full FTP address
            // through URLAddress after the switch. Any other protocol, including an unknown one,
            // is handled as email.
            switch (_CronArgsRalvemexClient.URL.Protocol)
            {
                case "file":
                    sendWorkControl1.SelectedMethod = RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.File;
                    this.sendWorkControl1.FilePath = _CronArgsRalvemexClient.URL.Path;
                    break;
                case "ftp":
                case "pftp":
                    sendWorkControl1.SelectedMethod = RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.FTP;
                    break;
                case "email":
                default:
                    sendWorkControl1.SelectedMethod = RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.EMail;
                    this.sendWorkControl1.EMail = _CronArgsRalvemexClient.EmailAddress;
                    this.sendWorkControl1.Subject = _CronArgsRalvemexClient.EmailSubject;
                    break;
            }

            // The URL is handed to the control for every protocol, not only for FTP.
            sendWorkControl1.URLAddress = this._CronArgsRalvemexClient.URL;

            sendWorkControl1.Compression = this._CronArgsRalvemexClient.Compression;

        }

        /// <summary>
        /// Environnement passé
        /// </summary>
        public void PostData(string NoProfil)
        {

        }

        private System.ComponentModel.IContainer components = null;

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


            // Only the FTP branch replaces the URL object. The file and email branches change
            // Protocol, and Path for file, in place, so the other URL fields loaded earlier are
            // kept.
            switch ( this.sendWorkControl1.SelectedMethod )
            {
                case RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.File:
                    _CronArgsRalvemexClient.URL.Protocol = "file";
				    // Backslashes become forward slashes, so C:\out\x is stored as C:/out/x.
				    _CronArgsRalvemexClient.URL.Path = sendWorkControl1.FilePath.Replace('\\','/');
                    break;

                case RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.FTP:
                    _CronArgsRalvemexClient.URL = sendWorkControl1.URLAddress;
                    break;

                case RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.EMail:
                    _CronArgsRalvemexClient.URL.Protocol = "email";
                    _CronArgsRalvemexClient.EmailAddress = sendWorkControl1.EMail;
                    _CronArgsRalvemexClient.EmailSubject = sendWorkControl1.Subject;
                    break;

            }

            // Compression is saved whatever send method is selected.
            _CronArgsRalvemexClient.Compression = sendWorkControl1.Compression;

            /// Renvoi des arguments
            return _CronArgsRalvemexClient.ToXml();
        }

		#endregion
	}
}
