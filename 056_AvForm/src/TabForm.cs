using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

namespace AvForm.FormFlottante
{
    /// <summary>
    /// Onglet d'un ConteneurTabForm qui peut sortir dans sa propre fenêtre (flottant, à la
    /// taille FormSize) et y revenir (encré). Le conteneur lui donne son contrôle de contexte
    /// par ContextControlChanged.
    /// </summary>
    public class TabForm : VUserControl
    {
        public delegate void EventMoveEncrage(object sender, EventArgs e);

        /// <summary>Le conteneur de l'onglet a été créé (une fois).</summary>
        public event EventHandler EvLoadConteneur;
        /// <summary>L'onglet est revenu dans son conteneur.</summary>
        public event EventMoveEncrage EventEncrage;
        /// <summary>L'onglet est sorti dans sa fenêtre.</summary>
        public event EventMoveEncrage EventFlottant;

        private string _Titre = "";
        private Size _FormSize = new Size(400, 300);
        private Size _FormMinimumSize = Size.Empty;
        private Form _Fenetre;
        private TabPage _Page;
        private int _IndexPage;

        /// <summary>Libellé de l'onglet et titre de la fenêtre flottante.</summary>
        public string Titre
        {
            get { return _Titre; }
            set
            {
                _Titre = value ?? "";
                if (_Page != null) _Page.Text = _Titre;
                if (_Fenetre != null) _Fenetre.Text = _Titre;
            }
        }

        /// <summary>Taille de la fenêtre flottante.</summary>
        public Size FormSize
        {
            get { return _FormSize; }
            set { _FormSize = value; }
        }

        public int FormWidth
        {
            get { return _FormSize.Width; }
            set { _FormSize.Width = value; }
        }

        public int FormHeight
        {
            get { return _FormSize.Height; }
            set { _FormSize.Height = value; }
        }

        public Size FormMinimumSize
        {
            get { return _FormMinimumSize; }
            set { _FormMinimumSize = value; }
        }

        /// <summary>Vrai quand l'onglet est dans sa propre fenêtre.</summary>
        public bool Flottant
        {
            get { return _Fenetre != null; }
        }

        /// <summary>Le dernier contrôle de contexte reçu.</summary>
        public Control ContextControl { get; private set; }

        /// <summary>Vrai si l'onglet était visible (choisi ou flottant) au dernier changement de contexte.</summary>
        public bool IsVisible { get; private set; }

        /// <summary>Nom sous lequel l'onglet garde ses réglages.</summary>
        public string NomDeSauveGarde { get; set; }

        /// <summary>
        /// Le contexte (contrôle hôte) ou la visibilité de l'onglet a changé.
        /// </summary>
        public virtual void ContextControlChanged(Control ContextControl, bool IsVisible)
        {
            this.ContextControl = ContextControl;
            this.IsVisible = IsVisible;
        }

        /// <summary>Sort l'onglet dans sa fenêtre.</summary>
        public void Flotter()
        {
            if (_Fenetre != null)
                return;
            _Page = Parent as TabPage;
            Form owner = FindForm();
            _Fenetre = new Form();
            _Fenetre.Text = _Titre;
            _Fenetre.ShowInTaskbar = false;
            _Fenetre.StartPosition = FormStartPosition.CenterParent;
            _Fenetre.ClientSize = _FormSize;
            if (!_FormMinimumSize.IsEmpty)
                _Fenetre.MinimumSize = _FormMinimumSize;
            if (_Page != null)
                _Page.Controls.Remove(this);
            Dock = DockStyle.Fill;
            _Fenetre.Controls.Add(this);
            _Fenetre.FormClosing += Fenetre_FormClosing;
            if (owner != null)
                _Fenetre.Show(owner);
            else
                _Fenetre.Show();
            if (_Page != null && _Page.Parent is TabControl && ((TabControl)_Page.Parent).TabPages.Contains(_Page))
            {
                _IndexPage = ((TabControl)_Page.Parent).TabPages.IndexOf(_Page);
                ((TabControl)_Page.Parent).TabPages.Remove(_Page);
            }
            if (EventFlottant != null)
                EventFlottant(this, EventArgs.Empty);
        }

        /// <summary>Ramène l'onglet dans son conteneur.</summary>
        public void Encrer()
        {
            if (_Fenetre == null)
                return;
            Form f = _Fenetre;
            _Fenetre = null;
            f.FormClosing -= Fenetre_FormClosing;
            f.Controls.Remove(this);
            if (_Page != null)
            {
                _Page.Controls.Add(this);
                ConteneurTabForm c = Conteneur;
                if (c != null && !c.TabPages.Contains(_Page))
                    c.TabPages.Insert(Math.Min(_IndexPage, c.TabPages.Count), _Page);
            }
            f.Close();
            if (EventEncrage != null)
                EventEncrage(this, EventArgs.Empty);
        }

        /// <summary>Le conteneur de l'onglet (aussi quand il flotte).</summary>
        internal ConteneurTabForm Conteneur { get; set; }

        private bool _ConteneurCharge;

        /// <summary>Lève EvLoadConteneur à la création du conteneur, une seule fois.</summary>
        internal void ConteneurCharge()
        {
            if (_ConteneurCharge)
                return;
            _ConteneurCharge = true;
            if (EvLoadConteneur != null)
                EvLoadConteneur(this, EventArgs.Empty);
        }

        internal TabPage Page
        {
            get { return _Page ?? Parent as TabPage; }
            set { _Page = value; }
        }

        private void Fenetre_FormClosing(object sender, FormClosingEventArgs e)
        {
            Encrer();
        }
    }

    /// <summary>
    /// Onglets qui portent des TabForm ; un double clic sur un onglet le sort dans sa fenêtre.
    /// ContextControl est transmis à chaque TabForm, avec sa visibilité, à chaque changement.
    /// </summary>
    public class ConteneurTabForm : TabControl
    {
        private readonly List<TabForm> _Flottants = new List<TabForm>();
        private Control _ContextControl;

        /// <summary>Les TabForm du conteneur, dans leurs onglets ou flottants.</summary>
        public IEnumerable<TabForm> TabForms
        {
            get
            {
                foreach (TabPage p in TabPages)
                    foreach (Control c in p.Controls)
                        if (c is TabForm)
                            yield return (TabForm)c;
                foreach (TabForm f in _Flottants.ToArray())
                    yield return f;
            }
        }

        /// <summary>Ajoute un onglet pour le TabForm.</summary>
        public TabPage AddTabForm(TabForm Form)
        {
            TabPage p = new TabPage(Form.Titre);
            Form.Dock = DockStyle.Fill;
            p.Controls.Add(Form);
            TabPages.Add(p);
            Lier(Form, p);
            return p;
        }

        /// <summary>Le contrôle de contexte donné aux TabForm.</summary>
        public Control ContextControl
        {
            get { return _ContextControl; }
            set { _ContextControl = value; Notifier(); }
        }

        /// <summary>Redonne le contexte et la visibilité à chaque TabForm.</summary>
        public void Notifier()
        {
            foreach (TabForm f in TabForms)
            {
                Lier(f, f.Page);
                f.ContextControlChanged(_ContextControl, f.Flottant || (SelectedTab != null && f.Parent == SelectedTab));
            }
        }

        private void Lier(TabForm f, TabPage p)
        {
            if (f.Conteneur == this)
                return;
            f.Conteneur = this;
            f.Page = p;
            f.EventFlottant += delegate { _Flottants.Add(f); };
            f.EventEncrage += delegate { _Flottants.Remove(f); Notifier(); };
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (TabForm f in TabForms)
            {
                Lier(f, f.Page);
                f.ConteneurCharge();
            }
            Notifier();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Notifier();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            for (int i = 0; i < TabCount; i++)
            {
                if (!GetTabRect(i).Contains(e.Location))
                    continue;
                foreach (Control c in TabPages[i].Controls)
                    if (c is TabForm)
                    {
                        Lier((TabForm)c, TabPages[i]);
                        ((TabForm)c).Flotter();
                        return;
                    }
            }
        }
    }
}
