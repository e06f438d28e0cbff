/*
 * Edits the settings of a scheduled client-import task, which consist only of a URL edited through
 * an FTPConfigurator. LoadFromString deserializes the stored XML into a CronArgsImportClient field
 * and shows its URL. SaveToString copies the edited URL back into that object and returns it as
 * XML, so it relies on LoadFromString having run first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CronDesigner.LocalControls;
using RepGestionBase.Utilitaire.TacheCron;
using melbeRia;
using TemplateObjet;
using VegaControl;
using AvForm;

namespace Private
{
    public partial class ArgsImportClient : VegaControl.VUserControl, RepGestionBase.Utilitaire.TacheCron.ICronConfControl
    {
        #region Constructeur
        public ArgsImportClient()
        {
            InitializeComponent();            
        }
        #endregion

        public void LoadFromString(string XML)
        {
            _CronArgsImportClient = SerializableXml<CronArgsImportClient>.LoadFromXML(XML);
            // A null deserialization result is replaced by a default object, so the control can
            // still show and save a URL.
            if (_CronArgsImportClient == null)
                _CronArgsImportClient = new CronArgsImportClient();
            ftpConfigurator1.URL = _CronArgsImportClient.URL;            
        }

        public void PostData(string NoProfil)
        {
                      
        }

        public string SaveToString()
        {
            // Closes and forgets any hotspot before the URL is read back; the other values of the
            // stored object are serialized unchanged.
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
            if (_VCtrlHotSpot2 != null)
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;
            _CronArgsImportClient.URL = ftpConfigurator1.URL;                        
            return _CronArgsImportClient.ToXml();
        }

        #region Code généré par le Concepteur Windows Forms

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Variables code généré par le designer
        
        private VPanel vPanel1;
        
        private AvForm.VCtrlHotSpot _VCtrlHotSpot1 = null;
        private AvForm.VCtrlHotSpot _VCtrlHotSpot2 = null;
        private CronArgsImportClient _CronArgsImportClient = null;        

        private System.ComponentModel.IContainer components = null;
        private VTooltip vTooltip1;
        private FTPConfigurator ftpConfigurator1;
        #endregion

        #region Fonctions code généré par le designer
        private void InitializeComponent()
        {
            this.vPanel1 = new VegaControl.VPanel();
            this.ftpConfigurator1 = new CronDesigner.LocalControls.FTPConfigurator();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.ftpConfigurator1);
            this.vPanel1.Location = new System.Drawing.Point(10, 13);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(685, 671);
            this.vPanel1.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // ftpConfigurator1
            // 
            this.ftpConfigurator1.BackColor = System.Drawing.SystemColors.Control;
            this.ftpConfigurator1.Location = new System.Drawing.Point(3, 3);
            this.ftpConfigurator1.Name = "ftpConfigurator1";
            this.ftpConfigurator1.Size = new System.Drawing.Size(392, 144);
            this.ftpConfigurator1.TabIndex = 28;
            this.vTooltip1.SetToolTip(this.ftpConfigurator1, "");
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            // 
            // ArgsImportClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.vPanel1);
            this.Name = "ArgsPririfenClient";
            this.Size = new System.Drawing.Size(707, 700);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
