/*
 * Edits the settings of a scheduled Pririfen export, held as XML. LoadFromString deserializes a
 * CronArgsPririfen and fills the controls from it. SaveToString validates the controls and writes
 * them back into that same object before serializing it, so it depends on LoadFromString having
 * run first. The destination is edited through a SendWorkControl limited to file, FTP and e-mail.
 * The store grid supplies both the stores to export and each store's Pririfen code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using CronDesigner.LocalControls;
using LoadResources;
using obraVel;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using TemplateObjet.API;
using VegaControl;

namespace Pririfen
{
    /// <summary>
    /// Réglages de l'exportation Pririfen (CronArgsPririfen) : la destination, les fichiers à produire, le
    /// fournisseur des articles, la période des ventes et les magasins exportés avec leur code.
    /// </summary>
    public class ArgsPririfen : VUserControl, ICronConfControl
    {
        /// <summary>
        /// Created by LoadFromString and changed in place by SaveToString. Fields the chosen
        /// destination does not touch keep their loaded values, for example the e-mail address when
        /// file is chosen.
        /// </summary>
        private CronArgsPririfen _CronArgsPririfen = null;
        private readonly VPanel vPanel1 = new VPanel();
        private readonly SendWorkControl sendWorkControl1 = new SendWorkControl();
        private readonly VCheckBox chkMagasin = new VCheckBox();
        private readonly VCheckBox chkArticle = new VCheckBox();
        private readonly VCheckBox chkVente = new VCheckBox();
        private readonly AvRechFile avFournisseur = new AvRechFile();
        private readonly NumericUpDown numNbJours = new NumericUpDown();
        private readonly VTextBox txtDate = new VTextBox();
        private readonly GrilleMagasins grilleMagasins = new GrilleMagasins(true);

        public ArgsPririfen()
        {
            vPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vPanel1.Location = new Point(10, 13);
            vPanel1.Size = new Size(685, 771);
            sendWorkControl1.Location = new Point(3, 3);
            vPanel1.Controls.Add(sendWorkControl1);
            int y = sendWorkControl1.Bottom + 8;
            chkMagasin.Text = LoadPack.Translate("Exporter les magasins");
            chkArticle.Text = LoadPack.Translate("Exporter les articles");
            chkVente.Text = LoadPack.Translate("Exporter les ventes");
            foreach (VCheckBox c in new[] { chkMagasin, chkArticle, chkVente })
            {
                c.Location = new Point(3, y);
                c.Width = 250;
                vPanel1.Controls.Add(c);
                y += 23;
            }
            avFournisseur.TableToUse = AvRechFile.table.fournisseurs;
            // The Minimum stays at the NumericUpDown default of 0, so the range is 0 to 3650 days.
            numNbJours.Maximum = 3650;
            Ligne(ref y, "Fournisseur des articles", avFournisseur);
            Ligne(ref y, "Nombre de jours de ventes", numNbJours);
            Ligne(ref y, "Jusqu'au (<TODAY> : aujourd'hui)", txtDate);
            grilleMagasins.Location = new Point(3, y + 4);
            grilleMagasins.Size = new Size(500, 250);
            vPanel1.Controls.Add(grilleMagasins);
            Controls.Add(vPanel1);
            // Les trois destinations que l'enregistrement sait écrire.
            sendWorkControl1.ConsiderOnly(SendWorkMethods.File | SendWorkMethods.FTP | SendWorkMethods.EMail);
            Name = "ArgsPririfen";
            Size = new Size(707, 800);
        }

        /// <summary>
        /// Puts a translated label at x=3 and the input at x=219, 176 pixels wide, then moves y
        /// down 27 pixels. For example, y=100 places the label at 103, and the next line starts at
        /// 127.
        /// </summary>
        private void Ligne(ref int y, string Libelle, Control Saisie)
        {
            vPanel1.Controls.Add(new VLabel { Text = LoadPack.Translate(Libelle), Location = new Point(3, y + 3), Size = new Size(210, 21) });
            Saisie.Location = new Point(219, y);
            Saisie.Width = 176;
            vPanel1.Controls.Add(Saisie);
            y += 27;
        }

        /// <summary>Un XML illisible ou vide donne les réglages par défaut.</summary>
        public void LoadFromString(string XML)
        {
            _CronArgsPririfen = SerializableXml<CronArgsPririfen>.LoadFromXML(XML);
            if (_CronArgsPririfen == null)
                _CronArgsPririfen = new CronArgsPririfen();
            // "ftp" et "pftp" s'ouvrent en FTP ; tout autre protocole en message électronique.
            switch (_CronArgsPririfen.URL.Protocol)
            {
                case "file":
                    sendWorkControl1.SelectedMethod = SendWorkMethods.File;
                    sendWorkControl1.FilePath = _CronArgsPririfen.URL.Path;
                    break;
                case "ftp":
                case "pftp":
                    sendWorkControl1.SelectedMethod = SendWorkMethods.FTP;
                    break;
                default:
                    sendWorkControl1.SelectedMethod = SendWorkMethods.EMail;
                    sendWorkControl1.EMail = _CronArgsPririfen.EmailAddress;
                    sendWorkControl1.Subject = _CronArgsPririfen.EmailSubject;
                    break;
            }
            // The stored URL is handed to the control whatever the protocol.
            sendWorkControl1.URLAddress = _CronArgsPririfen.URL;
            chkMagasin.Checked = _CronArgsPririfen.ExportMagasin;
            chkArticle.Checked = _CronArgsPririfen.ExportArticle;
            chkVente.Checked = _CronArgsPririfen.ExportVente;
            avFournisseur.Choix = _CronArgsPririfen.No_Fournisseur;
            // Assigning a NumericUpDown value outside Minimum..Maximum throws, so the stored count
            // is clamped first: 5000 becomes 3650 and -2 becomes 0.
            numNbJours.Value = Math.Max(numNbJours.Minimum, Math.Min(numNbJours.Maximum, _CronArgsPririfen.NbJours));
            txtDate.Text = _CronArgsPririfen.Date;
            // Stores listed in ListeMagasin come up checked, and each store takes its code from
            // MappingMagasin.
            grilleMagasins.Charger(_CronArgsPririfen.ListeMagasin, _CronArgsPririfen.MappingMagasin);
        }

        public void PostData(string NoProfil)
        {
        }

        /// <summary>"" (rien n'est repris) si le fournisseur est inconnu, la date illisible ou aucun magasin coché.</summary>
        public string SaveToString()
        {
            // Commits a cell still in edit, so Choisis and Mapping read the value typed last.
            grilleMagasins.EndEdit();
            // All three checks run before returning, so each failing control gets its own hot
            // spot.
            bool bError = false;
            // Sans fournisseur, tous les articles sont exportés.
            if (!avFournisseur.CheckMustExist(false))
                bError = true;
            string date = txtDate.Text.Trim();
            // La date est lue comme la tâche la lit.
            if (date != "" && date != "<TODAY>")
            {
                try
                {
                    // Only the parse is tested; the result is discarded, and the text is stored as
                    // typed.
                    FormatDate.GetDate(date);
                }
                catch (FormatException)
                {
                    new VCtrlHotSpot(txtDate, LoadPack.Translate("Date invalide"));
                    bError = true;
                }
            }
            if (grilleMagasins.Choisis().Count == 0)
            {
                new VCtrlHotSpot(grilleMagasins, LoadPack.Translate("Aucun magasin à exporter"));
                bError = true;
            }
            // Returning "" leaves _CronArgsPririfen untouched, so nothing from this attempt is
            // kept.
            if (bError) return "";

            switch (sendWorkControl1.SelectedMethod)
            {
                case SendWorkMethods.File:
                    // For a file destination only the protocol and the path change, with
                    // backslashes turned into slashes (C:\out becomes C:/out). For FTP the
                    // control's whole URL replaces the stored one.
                    _CronArgsPririfen.URL.Protocol = "file";
                    _CronArgsPririfen.URL.Path = sendWorkControl1.FilePath.Replace('\\', '/');
                    break;
                case SendWorkMethods.FTP:
                    _CronArgsPririfen.URL = sendWorkControl1.URLAddress;
                    break;
                case SendWorkMethods.EMail:
                    _CronArgsPririfen.URL.Protocol = "email";
                    _CronArgsPririfen.EmailAddress = sendWorkControl1.EMail;
                    _CronArgsPririfen.EmailSubject = sendWorkControl1.Subject;
                    break;
            }
            _CronArgsPririfen.ExportMagasin = chkMagasin.Checked;
            _CronArgsPririfen.ExportArticle = chkArticle.Checked;
            _CronArgsPririfen.ExportVente = chkVente.Checked;
            _CronArgsPririfen.No_Fournisseur = avFournisseur.Choix;
            _CronArgsPririfen.NbJours = (int)numNbJours.Value;
            // An empty date is stored as <TODAY>, the marker the label offers.
            _CronArgsPririfen.Date = date == "" ? "<TODAY>" : date;
            _CronArgsPririfen.ListeMagasin = grilleMagasins.Choisis();
            _CronArgsPririfen.MappingMagasin = grilleMagasins.Mapping();
            return _CronArgsPririfen.ToXml();
        }
    }
}
