/*
 * Offers three radio buttons that choose how a task's result is sent (to a folder, over FTP or by
 * e-mail), above the inputs each method needs, plus a file name box and a compression box.
 * Actualiser is the one place that enables inputs. It runs whenever a button changes and whenever
 * AutoName or SaisieFilename is set, and it enables the inputs of the checked method. FTP is
 * checked at construction, and SelectedMethod falls back to FTP when neither of the other two
 * buttons is checked. Text properties map null to an empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using NetworkLayer.Utilitaires;
using RepGestionBase.Utilitaire.TacheCron;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Choix de l'envoi du résultat d'une tâche : dans un dossier, sur un serveur FTP ou par courriel,
    /// avec ou sans compression.
    /// </summary>
    public class SendWorkControl : UserControl
    {
        internal readonly RadioButton ParFichier = new RadioButton();
        internal readonly RadioButton ParFTP = new RadioButton();
        internal readonly RadioButton ParMail = new RadioButton();
        internal readonly VTextBox Dossier = new VTextBox();
        internal readonly FTPConfigurator Ftp = new FTPConfigurator();
        internal readonly VTextBox Adresse = new VTextBox();
        internal readonly VTextBox Sujet = new VTextBox();
        internal readonly VTextBox Dest = new VTextBox();
        internal readonly VTextBox NomFichier = new VTextBox();
        internal readonly CheckBox Compresser = new CheckBox();
        /// <summary>
        /// True at start, so the file name box starts disabled.
        /// </summary>
        private bool _AutoName = true;

        public SendWorkControl()
        {
            ParFichier.Text = LoadPack.Translate("Dossier");
            ParFTP.Text = LoadPack.Translate("FTP");
            ParMail.Text = LoadPack.Translate("Courriel");
            Compresser.Text = LoadPack.Translate("Compresser (zip)");
            int y = 0;
            // Here y counts buttons, placing them 110 pixels apart on one row.
            foreach (RadioButton r in new[] { ParFichier, ParFTP, ParMail })
            {
                r.Location = new Point(3 + 110 * (y++), 3);
                r.AutoSize = true;
                r.CheckedChanged += delegate { Actualiser(); };
                Controls.Add(r);
            }
            Ligne(30, "Dossier", Dossier);
            // The FTP block sits between the folder row at 30 and the e-mail rows that start at
            // 205.
            Ftp.Location = new Point(3, 56);
            Controls.Add(Ftp);
            Ligne(205, "Adresse", Adresse);
            Ligne(230, "Sujet", Sujet);
            Ligne(255, "Destinataires", Dest);
            Ligne(280, "Nom du fichier", NomFichier);
            Compresser.Location = new Point(3, 308);
            Compresser.AutoSize = true;
            Controls.Add(Compresser);
            Size = new Size(369, 340);
            ParFTP.Checked = true;
            // Applies the enabled state for the FTP choice to every input the method toggles.
            Actualiser();
        }

        private void Ligne(int Y, string Libelle, Control Saisie)
        {
            Controls.Add(new VLabel { Text = LoadPack.Translate(Libelle), Location = new Point(3, Y + 3), AutoSize = true });
            Saisie.Location = new Point(103, Y);
            Saisie.Width = 260;
            Controls.Add(Saisie);
        }

        private void Actualiser()
        {
            Dossier.Enabled = ParFichier.Checked;
            Ftp.Enabled = ParFTP.Checked;
            // Dest and Compresser are not toggled here, so they stay usable whatever the method.
            Adresse.Enabled = Sujet.Enabled = ParMail.Checked;
            // The box is editable only when the task asks for a typed name and does not name the
            // file itself.
            NomFichier.Enabled = SaisieFilename && !AutoName;
        }

        /// <summary>Ne propose que ces façons d'envoyer.</summary>
        public void ConsiderOnly(SendWorkMethods Methodes)
        {
            // Only visibility changes; the checked button is left as it is, even if it is now
            // hidden.
            ParFichier.Visible = (Methodes & SendWorkMethods.File) != 0;
            ParFTP.Visible = (Methodes & SendWorkMethods.FTP) != 0;
            ParMail.Visible = (Methodes & SendWorkMethods.EMail) != 0;
        }

        /// <summary>La façon d'envoyer choisie.</summary>
        public SendWorkMethods SelectedMethod
        {
            // File is tested first, then EMail; FTP is the fallback, including when no button is
            // checked.
            get { return ParFichier.Checked ? SendWorkMethods.File : ParMail.Checked ? SendWorkMethods.EMail : SendWorkMethods.FTP; }
            set
            {
                // Each button is set from its own comparison. A value that matches none of them,
                // such as a combination of flags, unchecks all three, and the getter then reports
                // FTP.
                ParFichier.Checked = value == SendWorkMethods.File;
                ParMail.Checked = value == SendWorkMethods.EMail;
                ParFTP.Checked = value == SendWorkMethods.FTP;
            }
        }

        [DefaultValue("")]
        public string FilePath
        {
            // Trimmed on read, like EMail; Subject, Destinataires and Filename come back as typed.
            get { return Dossier.Text.Trim(); }
            set { Dossier.Text = value ?? ""; }
        }

        [DefaultValue("")]
        public string EMail
        {
            get { return Adresse.Text.Trim(); }
            set { Adresse.Text = value ?? ""; }
        }

        [DefaultValue("")]
        public string Subject
        {
            get { return Sujet.Text; }
            set { Sujet.Text = value ?? ""; }
        }

        [DefaultValue("")]
        public string Destinataires
        {
            get { return Dest.Text; }
            set { Dest.Text = value ?? ""; }
        }

        /// <summary>Le nom du fichier envoyé (« Automatique » quand la tâche le choisit).</summary>
        public string Filename
        {
            get { return NomFichier.Text; }
            set { NomFichier.Text = value ?? ""; }
        }

        /// <summary>L'adresse du serveur FTP saisie.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VNWURL URLAddress
        {
            get { return Ftp.URL; }
            set { Ftp.URL = value; }
        }

        public bool Compression
        {
            get { return Compresser.Checked; }
            set { Compresser.Checked = value; }
        }

        /// <summary>Vrai : la compression est imposée, la case ne se change pas.</summary>
        public bool ForceEtatCompression
        {
            // Stored as the box's inverted Enabled state; the checked value itself is not changed.
            get { return !Compresser.Enabled; }
            set { Compresser.Enabled = !value; }
        }

        /// <summary>Vrai : la tâche nomme elle-même le fichier.</summary>
        public bool AutoName
        {
            get { return _AutoName; }
            // Actualiser runs so that the file name box follows the new value.
            set { _AutoName = value; Actualiser(); }
        }

        private bool _SaisieFilename = false;
        /// <summary>Vrai : le nom du fichier se saisit.</summary>
        public bool SaisieFilename
        {
            get { return _SaisieFilename; }
            set { _SaisieFilename = value; Actualiser(); }
        }
    }
}
