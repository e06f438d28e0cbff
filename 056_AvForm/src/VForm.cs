using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PlugIns;
using TemplateObjet;
using VegaControl;

namespace AvForm
{
    /// <summary>
    /// Fenêtre de l'application. Ses réglages (taille, position, état, orientation des
    /// VSplitContainer marqués SavOrientation, ParamUser) sont gardés dans les réglages de
    /// confort de l'utilisateur courant (Parametre.CurrentUser.ConfortParams), sous
    /// NomDeSauveGarde, et relus à l'ouverture. ShowOwned l'ouvre sans bloquer, sa fenêtre
    /// parente désactivée jusqu'à sa fermeture (ApresParentReactive).
    /// </summary>
    public partial class VForm : ThemeForm
    {
        private IContainer components;
        public VTooltip vToolTip;
        private UserConfort _UserConfort;
        private Form _Parent;
        private bool _Kill;
        private bool _Lu;
        private Parametre.UtilisateurParam _Confort;

        /// <summary>Après la fermeture d'une fenêtre ouverte par ShowOwned, sa parente réactivée.</summary>
        public event EventHandler ApresParentReactive;
        /// <summary>À la fermeture (sauf Kill) : peut l'annuler.</summary>
        public event FormClosingEventHandler ControlFermeture;

        public VForm()
        {
            components = new Container();
            vToolTip = new VTooltip(components);
        }

        /// <summary>
        /// Les réglages de confort que la fenêtre passe à ses contrôles (UpdateIU), gardés pour
        /// l'utilisateur courant à côté de ses autres réglages de confort.
        /// </summary>
        public UserConfort UserConfort
        {
            get
            {
                if (_UserConfort == null && !Parametre.Params.DesignMode)
                    _UserConfort = new UserConfort(NomDeSauveGarde, FichierConfort(Parametre.CurrentUser.Profil.Utilisateur, NomDeSauveGarde));
                return _UserConfort;
            }
        }

        /// <summary>Le fichier des réglages de confort des contrôles d'une fenêtre pour un utilisateur.</summary>
        private static string FichierConfort(string Utilisateur, string Nom)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Local", "confort", NomDeFichier(Utilisateur), NomDeFichier(Nom) + ".IU.xml");
        }

        private static string NomDeFichier(string Nom)
        {
            string s = string.IsNullOrEmpty(Nom) ? "_" : Nom;
            foreach (char c in Path.GetInvalidFileNameChars())
                s = s.Replace(c, '_');
            return s;
        }

        /// <summary>Objet de réglages de la fenêtre, gardé en XML (relu du type de DefautParamUser).</summary>
        public object ParamUser { get; set; }

        /// <summary>Réglages par défaut ; donne aussi le type de ParamUser.</summary>
        public object DefautParamUser { get; set; }

        /// <summary>L'entrée de plug-in qui a ouvert la fenêtre.</summary>
        public PluginEntry PluginEntry { get; set; }

        /// <summary>Le contrôle qui prend le focus à l'affichage.</summary>
        public Control FocusControl { get; set; }

        /// <summary>Ouvre la fenêtre sans bloquer ; Parent est désactivée jusqu'à sa fermeture.</summary>
        public void ShowOwned(Form Parent)
        {
            _Parent = Parent;
            if (Parent != null && !Parent.IsDisposed)
            {
                Owner = Parent;
                // Centrée sur la parente, sauf si l'utilisateur a gardé une position (relue au chargement).
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Parent.Left + (Parent.Width - Width) / 2, Parent.Top + (Parent.Height - Height) / 2);
                Parent.Enabled = false;
            }
            // Fenêtre non modale : un bouton à DialogResult ne la ferme pas, elle reste ouverte jusqu'à ce que son code la ferme.
            Show();
        }

        /// <summary>Ferme la fenêtre sans passer par ControlFermeture.</summary>
        public void Kill()
        {
            _Kill = true;
            if (!IsDisposed)
                Close();
        }

        /// <summary>Passe les réglages de confort aux VUserControl de la fenêtre.</summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
            if (UserConfort != null)
                _UserConfort = UserConfort;
            UpdateIU();
        }

        /// <summary>Applique les réglages aux VUserControl de la fenêtre.</summary>
        public virtual void UpdateIU()
        {
            foreach (VUserControl c in VUserControl.Enfants(this))
                c.UpdateIU(_UserConfort);
        }

        /// <summary>
        /// Relit les réglages que l'utilisateur courant a gardés sous NomDeSauveGarde : taille,
        /// position, état, séparateurs, ParamUser ; puis lève ApresLectureXml.
        /// </summary>
        private void LireReglages()
        {
            // Les réglages restent ceux de l'utilisateur qui a ouvert la fenêtre.
            Parametre.UtilisateurParam p = _Confort = Parametre.CurrentUser.ConfortParams;
            string nom = NomDeSauveGarde;
            _Lu = true;
            if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                Size taille = p.GetParam(nom, "Taille", Size);
                Size = new Size(Math.Max(taille.Width, MinimumSize.Width), Math.Max(taille.Height, MinimumSize.Height));
            }
            Point position = p.GetParam(nom, "Position", new Point(int.MinValue, int.MinValue));
            if (SauvePos && position.X != int.MinValue && Array.Exists(Screen.AllScreens, s => s.WorkingArea.Contains(position)))
            {
                StartPosition = FormStartPosition.Manual;
                Location = position;
            }
            if (p.GetParam(nom, "Etat", FormWindowState.Normal) == FormWindowState.Maximized && MaximizeBox)
                WindowState = FormWindowState.Maximized;
            foreach (Control c in Tous(this))
            {
                VSplitContainer s = c as VSplitContainer;
                if (s == null || !s.SavOrientation || string.IsNullOrEmpty(s.Name))
                    continue;
                s.Orientation = p.GetParam(nom, s.Name + ".Orientation", s.Orientation);
                int d = p.GetParam(nom, s.Name + ".Distance", s.SplitterDistance);
                if (d > 0 && d < (s.Orientation == Orientation.Vertical ? s.Width : s.Height))
                    s.SplitterDistance = d;
            }
            ParamUser = DefautParamUser;
            string xml = p.GetParam(nom, "ParamUser", "");
            if (DefautParamUser != null && xml.Length > 0)
            {
                try
                {
                    ParamUser = new System.Xml.Serialization.XmlSerializer(DefautParamUser.GetType()).Deserialize(new StringReader(xml));
                }
                catch (InvalidOperationException ex)
                {
                    logger.ULog.AppLog.Warning(ex, nom);
                }
            }
            OnApresLectureXml(EventArgs.Empty);
        }

        /// <summary>Lève AvantSauvegardXml puis garde les réglages de la fenêtre pour l'utilisateur courant.</summary>
        private void SauverReglages()
        {
            Parametre.UtilisateurParam p = _Confort ?? Parametre.CurrentUser.ConfortParams;
            string nom = NomDeSauveGarde;
            OnAvantSauvegardXml(EventArgs.Empty);
            Rectangle r = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            p.SetParam(nom, "Taille", r.Size);
            if (SauvePos) p.SetParam(nom, "Position", r.Location);
            p.SetParam(nom, "Etat", WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState);
            foreach (Control c in Tous(this))
            {
                VSplitContainer s = c as VSplitContainer;
                if (s == null || !s.SavOrientation || string.IsNullOrEmpty(s.Name))
                    continue;
                p.SetParam(nom, s.Name + ".Orientation", s.Orientation);
                p.SetParam(nom, s.Name + ".Distance", s.SplitterDistance);
            }
            if (ParamUser != null)
                p.SetParam(nom, "ParamUser", SerializableXml.ToXml(ParamUser, ParamUser.GetType()));
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!Parametre.Params.DesignMode)
            {
                LireReglages();
                UpdateIU(UserConfort);
            }
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (FocusControl != null && FocusControl.CanFocus)
                FocusControl.Focus();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_Kill && ControlFermeture != null)
                ControlFermeture(this, e);
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_Lu && !Parametre.Params.DesignMode)
                SauverReglages();
            base.OnFormClosed(e);
            if (_Parent != null && !_Parent.IsDisposed)
            {
                _Parent.Enabled = true;
                _Parent.Activate();
            }
            if (_Parent != null && ApresParentReactive != null)
                ApresParentReactive(this, EventArgs.Empty);
            _Parent = null;
        }

        private static IEnumerable<Control> Tous(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control e in Tous(c))
                    yield return e;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
