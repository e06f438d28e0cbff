using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TemplateObjet;

namespace VegaControl
{
    /// <summary>
    /// Contrôle utilisateur : UpdateIU(UserConfort) lui donne les réglages de confort de sa
    /// fenêtre, UpdateIU() les applique et les passe aux VUserControl qu'il contient.
    /// </summary>
    public class VUserControl : UserControl
    {
        private IContainer components;
        protected VTooltip vToolTip;
        private UserConfort _UserConfort;

        public VUserControl()
        {
            components = new Container();
            vToolTip = new VTooltip(components);
        }

        /// <summary>Les réglages de confort reçus de la fenêtre (null avant le premier UpdateIU).</summary>
        protected UserConfort UserConfort
        {
            get { return _UserConfort; }
        }

        /// <summary>Reçoit les réglages de confort de la fenêtre puis les applique (UpdateIU()).</summary>
        public virtual void UpdateIU(UserConfort UserConfort)
        {
            _UserConfort = UserConfort;
            UpdateIU();
        }

        /// <summary>Applique les réglages aux VUserControl contenus.</summary>
        public virtual void UpdateIU()
        {
            foreach (VUserControl c in Enfants(this))
                c.UpdateIU(_UserConfort);
        }

        /// <summary>Les VUserControl contenus, sans descendre dans ceux-ci.</summary>
        public static IEnumerable<VUserControl> Enfants(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                if (c is VUserControl)
                    yield return (VUserControl)c;
                else
                    foreach (VUserControl e in Enfants(c))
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
