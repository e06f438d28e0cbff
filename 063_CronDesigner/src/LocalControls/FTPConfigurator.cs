/*
 * Lays out six labelled inputs for a network address and converts them to and from a VNWURL. The
 * URL getter builds a new object from the controls. The setter fills the controls from an address
 * and supplies defaults for missing parts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using NetworkLayer.Utilitaires;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Saisie d'une adresse FTP (protocole, hôte, port, utilisateur, mot de passe, chemin). Sans hôte,
    /// le chemin désigne un dossier local.
    /// </summary>
    public class FTPConfigurator : UserControl
    {
        internal readonly ComboBox Protocole = new ComboBox();
        internal readonly VTextBox Hote = new VTextBox();
        internal readonly NumericUpDown PortFtp = new NumericUpDown();
        internal readonly VTextBox Utilisateur = new VTextBox();
        internal readonly VTextBox MotDePasse = new VTextBox();
        internal readonly VTextBox Chemin = new VTextBox();

        public FTPConfigurator()
        {
            Protocole.DropDownStyle = ComboBoxStyle.DropDownList;
            Protocole.Items.AddRange(new object[] { "ftp", "pftp", "ftps", "pftps" });
            Protocole.SelectedIndex = 0;
            // The 65535 maximum keeps the value inside ushort for the cast in the URL getter, and
            // 21 is the starting port.
            PortFtp.Maximum = 65535;
            PortFtp.Value = 21;
            MotDePasse.UseSystemPasswordChar = true;
            Ligne(0, "Protocole", Protocole);
            Ligne(1, "Serveur", Hote);
            Ligne(2, "Port", PortFtp);
            Ligne(3, "Utilisateur", Utilisateur);
            Ligne(4, "Mot de passe", MotDePasse);
            Ligne(5, "Chemin", Chemin);
            Size = new Size(392, 144);
        }

        /// <summary>
        /// Rows are 23 pixels apart, with each label 3 pixels below its input so the text lines up.
        /// The Right anchor widens the inputs when the control grows.
        /// </summary>
        private void Ligne(int Rang, string Libelle, Control Saisie)
        {
            Label l = new VLabel { Text = LoadPack.Translate(Libelle), Location = new Point(3, 4 + Rang * 23), AutoSize = true };
            Saisie.Location = new Point(100, 1 + Rang * 23);
            Saisie.Width = 280;
            Saisie.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(l);
            Controls.Add(Saisie);
        }

        /// <summary>L'adresse saisie ; une nouvelle à chaque lecture.</summary>
        public VNWURL URL
        {
            get
            {
                // Host and Path are trimmed; User and Password are kept exactly as typed.
                return new VNWURL
                {
                    Protocol = Convert.ToString(Protocole.SelectedItem),
                    Host = Hote.Text.Trim(),
                    Port = (ushort)PortFtp.Value,
                    User = Utilisateur.Text,
                    Password = MotDePasse.Text,
                    Path = Chemin.Text.Trim()
                };
            }
            set
            {
                // A null address resets every field to its blank or default value.
                VNWURL u = value ?? new VNWURL();
                // An unknown or null protocol selects the first item, "ftp".
                int i = Protocole.Items.IndexOf(u.Protocol ?? "");
                Protocole.SelectedIndex = i < 0 ? 0 : i;
                Hote.Text = u.Host ?? "";
                // A port of 0 is shown as 21.
                PortFtp.Value = u.Port == 0 ? 21 : u.Port;
                Utilisateur.Text = u.User ?? "";
                MotDePasse.Text = u.Password ?? "";
                Chemin.Text = u.Path ?? "";
            }
        }
    }
}
