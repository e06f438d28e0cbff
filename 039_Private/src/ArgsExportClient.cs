/*
 * Edits the settings of a scheduled client-export task: where the result is sent (e-mail, local
 * file or FTP) and the export codes. LoadFromString turns the stored XML into a
 * CronArgsExportClient field and pushes its values into sendWorkControl1 and textBox1.
 * SaveToString reads the controls back into that same object and returns it as XML, so
 * LoadFromString must run first, since the field is null until then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using AvForm;
using CronDesigner.LocalControls;
using RepGestionBase.Utilitaire;
using RepGestionBase.Utilitaire.TacheCron;
using torbeZo;
using melbeRia;
using TemplateObjet;
using VegaControl;
using GestionBase.ClassWrite;

namespace Private
{
    public partial class ArgsExportClient : VegaControl.VUserControl, RepGestionBase.Utilitaire.TacheCron.ICronConfControl
    {
        #region Constructeur
        public ArgsExportClient()
        {
            InitializeComponent();
            // Limits the send control to the three methods that LoadFromString and SaveToString
            // map to and from a protocol.
            sendWorkControl1.ConsiderOnly(SendWorkMethods.EMail | SendWorkMethods.File | SendWorkMethods.FTP);
        }
        #endregion

        public void LoadFromString(string XML)
        {
            _CronArgsExportClient = SerializableXml<CronArgsExportClient>.LoadFromXML(XML);
            // A null deserialization result is replaced by a default object, so this method and
            // SaveToString still have an object to read and write.
            if (_CronArgsExportClient == null)
                _CronArgsExportClient = new CronArgsExportClient();
            // Picks the method from the stored protocol: "ftp" and "pftp" both select FTP, "file"
            // also restores the path, and "email" or any other value, even an empty one, falls
            // back to e-mail with the stored address and subject.
            switch (_CronArgsExportClient.URL.Protocol)
            {
                case "ftp":
                case "pftp":
                    sendWorkControl1.SelectedMethod = SendWorkMethods.FTP;
                    break;
                case "file":
                    sendWorkControl1.SelectedMethod = SendWorkMethods.File;
                    sendWorkControl1.FilePath = _CronArgsExportClient.URL.Path;
                    break;
                case "email":
                default:                    
                    sendWorkControl1.SelectedMethod = SendWorkMethods.EMail;
                    sendWorkControl1.EMail = _CronArgsExportClient.EmailAddress;
                    sendWorkControl1.Subject = _CronArgsExportClient.EmailSubject;
                    break;
            }
           
            // The full URL is given to the control in every branch, so FTP settings are restored
            // here rather than in the switch.
            sendWorkControl1.URLAddress = _CronArgsExportClient.URL;
            // Export codes follow the tooltip's form, for example 999905;999906;999907 or a single
            // 9999.
            textBox1.Text = _CronArgsExportClient.EncodageSupport;
        }

        public void PostData(string NoProfil)
        {

        }

        public string SaveToString()
        {
            // Any open hotspot is closed and its reference cleared before the values are read
            // back.
            if (_VCtrlHotSpot1 != null)
                _VCtrlHotSpot1.Close();
            _VCtrlHotSpot1 = null;
            if (_VCtrlHotSpot2 != null)
                _VCtrlHotSpot2.Close();
            _VCtrlHotSpot2 = null;
            // File and EMail only change the protocol and their own fields on the existing URL
            // object, while FTP replaces the whole URL with the control's.
            switch (sendWorkControl1.SelectedMethod)
            {
                case SendWorkMethods.File:
                    _CronArgsExportClient.URL.Protocol = "file";
                    _CronArgsExportClient.URL.Path = sendWorkControl1.FilePath;
                    break;
                case SendWorkMethods.FTP:
                    _CronArgsExportClient.URL = sendWorkControl1.URLAddress;
                    break;
                case SendWorkMethods.EMail:
                    _CronArgsExportClient.URL.Protocol = "email";
                    _CronArgsExportClient.EmailAddress = sendWorkControl1.EMail;
                    _CronArgsExportClient.EmailSubject = sendWorkControl1.Subject;
                    break;
            }            
            // Trimmed, so " 9999 " is stored as "9999".
            _CronArgsExportClient.EncodageSupport = textBox1.Text.Trim();
            return _CronArgsExportClient.ToXml();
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
        private CronArgsExportClient _CronArgsExportClient = null;
        SendWorkControl sendWorkControl1;
        private System.ComponentModel.IContainer components = null;
        VTooltip toolTip1;
        VTextBox textBox1;
        VLabel label1;
        #endregion

        #region Fonctions code généré par le designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vPanel1 = new VegaControl.VPanel();
            this.sendWorkControl1 = new CronDesigner.LocalControls.SendWorkControl();
            this.label1 = new VegaControl.VLabel();
            this.toolTip1 = new VegaControl.VTooltip();
            this.textBox1 = new VegaControl.VTextBox();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.textBox1);
            this.vPanel1.Controls.Add(this.label1);
            this.vPanel1.Controls.Add(this.sendWorkControl1);
            this.vPanel1.Location = new System.Drawing.Point(10, 13);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(685, 676);
            this.vPanel1.TabIndex = 2;
            // 
            //sendWorkControl1
            this.sendWorkControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
            this.sendWorkControl1.AutoName = true;
            this.sendWorkControl1.BackColor = System.Drawing.SystemColors.Control;
            this.sendWorkControl1.Compression = true;
            this.sendWorkControl1.Destinataires = "";
            this.sendWorkControl1.EMail = "";
            this.sendWorkControl1.Filename = "Automatique";
            this.sendWorkControl1.FilePath = "";
            this.sendWorkControl1.Location = new System.Drawing.Point(0, 0);
            this.sendWorkControl1.Name = "sendWorkControl1";
            this.sendWorkControl1.SaisieFilename = false;
            this.sendWorkControl1.SelectedMethod = RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.FTP;
            this.sendWorkControl1.Size = new System.Drawing.Size(369, 340);
            this.sendWorkControl1.Subject = "";
            this.sendWorkControl1.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 349);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 28;
            this.label1.Text = "Codes d\'exportations";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(182, 346);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(187, 20);
            this.textBox1.TabIndex = 29;
            this.toolTip1.SetToolTip(this.textBox1, "Ex : 999905;999906;999907 ou 9999");
            // 
            // ArgsExportClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.vPanel1);
            this.Name = "ArgsExportClient";
            this.Size = new System.Drawing.Size(707, 700);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
