using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using Listes;
using LoadResources;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre de saisie d'un enregistrement (contrôle posé dans un RecordStdObjectContainer) :
    /// LoadData ouvre en création (référence vide) ou charge la référence (LoadingData puis
    /// DataLoaded) ; Save prépare (PrepareData, CheckData, PrepareSaving) puis écrit (WritingData) ;
    /// Delete supprime (DeletingData).
    /// </summary>
    public partial class RecordObjectControl : VegaControl.VUserControl, IBrowseRecordFormTemplate
    {
        [Description("Evènement généré lorsque une nouvelle donnée enregistré correctement en création ou modification")]
        public event EventHandler AfterEnregistrement;
        [Description("Evènement généré lorsque une nouvelle donnée a été créée correctement")]
        public event EventHandler AfterCreation;

        /// <summary>Référence de l'enregistrement ("" en création).</summary>
        protected object _Reference = "";
        protected object _BrowseContext = null;
        protected IContainer components = null;
        private RecordStdObjectContainer _Window = null;
        private bool _IsInCreation = true;
        private bool _RecordValidated = false;
        private bool _Again = false;

        public RecordObjectControl()
        {
            components = new Container();
        }

        /// <summary>La fenêtre se ferme après un enregistrement réussi.</summary>
        [DefaultValue(true)]
        public bool CloseWindowAfterSave { get; set; } = true;

        /// <summary>La fenêtre qui contient le contrôle peut être redimensionnée.</summary>
        public bool ParentResizable { get; set; }

        [Browsable(false)]
        public bool IsInCreation { get { return _IsInCreation; } }

        [Browsable(false)]
        public object Reference { get { return _Reference; } }

        public RecordStdObjectContainer GetWindow()
        {
            if (_Window == null) CreateRecordWindow(null);
            return _Window;
        }

        /// <summary>La fenêtre qui contient le contrôle (donnée par la fenêtre à sa création).</summary>
        internal void AttacheFenetre(RecordStdObjectContainer Fenetre)
        {
            _Window = Fenetre;
        }

        #region IBrowseRecordFormTemplate
        /// <summary>Crée la fenêtre qui contient la saisie, détenue par Parent.</summary>
        public virtual AvForm.VForm CreateRecordWindow(Form Parent)
        {
            RecordStdObjectContainer fenetre = new RecordStdObjectContainer(this);
            if (Parent != null) fenetre.Owner = Parent;
            return fenetre;
        }

        public virtual void SetBrowseContext(object Data)
        {
            _BrowseContext = Data;
        }

        public virtual void SetAgainFlag(bool Again)
        {
            _Again = Again;
        }

        public virtual bool GetIfRecordValidated()
        {
            return _RecordValidated;
        }

        public virtual bool GetIfWantToBeRecalled()
        {
            return _Again;
        }

        public virtual object GetActiveReference()
        {
            return _Reference;
        }

        /// <summary>
        /// Ouvre en création (Ref vide) ou charge l'enregistrement Ref, puis montre la fenêtre.
        /// Clone : charge Ref puis l'ouvre en création d'une copie.
        /// </summary>
        public virtual void LoadData(object Ref, bool Clone = false, string NamePluginsAddons = "")
        {
            _Reference = Ref ?? "";
            _RecordValidated = false;
            RecordStdObjectContainer fenetre = GetWindow();
            if (Convert.ToString(_Reference) == "")
            {
                _IsInCreation = true;
                OnOpeningCreation();
                fenetre.Text = GetTitleOnCreate();
            }
            else
            {
                _IsInCreation = false;
                OnOpeningUpdate();
                object donnee = null;
                using (ProgressTraitment t = new ProgressTraitment())
                {
                    t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats) { donnee = LoadingData(Source); };
                    t.Execute(null);
                }
                DataLoaded(donnee);
                fenetre.Text = GetTitleOnUpdate();
                if (Clone)
                {
                    _Reference = "";
                    _IsInCreation = true;
                }
            }
            if (!fenetre.Visible && !fenetre.IsDisposed) fenetre.ShowOwned(fenetre.Owner);
        }
        #endregion

        #region Méthodes à surcharger
        protected virtual void OnOpeningCreation()
        {
        }

        protected virtual void OnOpeningUpdate()
        {
        }

        /// <summary>Table de l'enregistrement saisi.</summary>
        protected virtual string GetSQLTableName()
        {
            return "";
        }

        protected virtual string GetTitleOnCreate()
        {
            return LoadPack.Translate("Création");
        }

        protected virtual string GetTitleOnUpdate()
        {
            return LoadPack.Translate("Modification");
        }

        /// <summary>Lit l'enregistrement _Reference ; le résultat est passé à DataLoaded.</summary>
        protected virtual object LoadingData(Traitment ReadingTraitment)
        {
            return null;
        }

        protected virtual void DataLoaded(object LoadedData)
        {
        }

        /// <summary>Reporte la saisie dans les données avant le contrôle.</summary>
        protected virtual void PrepareData()
        {
        }

        /// <summary>Contrôle la saisie ; false arrête l'enregistrement.</summary>
        protected virtual bool CheckData()
        {
            return true;
        }

        /// <summary>Prépare l'enregistrement ; le résultat est passé à WritingData. Cancel : la fenêtre reste ouverte.</summary>
        protected virtual object PrepareSaving(ref bool Cancel)
        {
            return null;
        }

        protected virtual void WritingData(Traitment WritingTraitment, object Data)
        {
        }

        protected virtual void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
        }

        /// <summary>La saisie a des changements non enregistrés.</summary>
        public virtual bool ContainHasBeenModified()
        {
            return false;
        }
        #endregion

        #region Actions
        /// <summary>Enregistre : prépare, contrôle, écrit, puis ferme la fenêtre (sauf Cancel).</summary>
        public virtual bool Save()
        {
            PrepareData();
            if (!CheckData()) return false;
            bool cancel = false;
            object donnee = PrepareSaving(ref cancel);
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats) { WritingData(Source, donnee); };
                t.Execute(null);
            }
            _RecordValidated = true;
            if (AfterEnregistrement != null) AfterEnregistrement(this, EventArgs.Empty);
            if (_IsInCreation && AfterCreation != null) AfterCreation(this, EventArgs.Empty);
            if (!cancel && _Again && _Window != null && !_Window.IsDisposed)
            {
                _Again = false;
                LoadData("");
            }
            else if (!cancel && CloseWindowAfterSave && _Window != null && !_Window.IsDisposed) _Window.Kill();
            return true;
        }

        /// <summary>Supprime les enregistrements donnés par leurs références (et marques de quarantaine).</summary>
        public virtual void DeleteData(object[] References, object[] Quarantaine)
        {
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats) { DeletingData(Source, References, Quarantaine ?? new object[References.Length]); };
                t.Execute(null);
            }
            _RecordValidated = true;
        }
        #endregion
    }

    /// <summary>
    /// Fenêtre qui contient une saisie : le contrôle, et les boutons Enregistrer et Fermer ; fermer
    /// avec des changements non enregistrés demande confirmation.
    /// </summary>
    public class RecordStdObjectContainer : AvForm.VForm, IBrowseRecordFormTemplateContainer
    {
        private readonly RecordObjectControl _Contain;

        /// <summary>Modules ajoutés (plug-ins) prévenus des enregistrements.</summary>
        public readonly List<object> LoadedAddons = new List<object>();

        /// <summary>Le bas de la fenêtre : Enregistrer, Fermer, retour à une page de création vierge.</summary>
        protected VegaControl.VPanel vPanelBottom;
        protected VegaControl.Templates.VButtonTemplate vButtonOk;
        protected VegaControl.Templates.VButtonTemplate vButtonCancel;
        /// <summary>Coché en création : après l'enregistrement la fenêtre revient à une page de création vierge.</summary>
        protected VegaControl.VCheckBox vCheckBox_AutoGetBack;

        /// <summary>Fenêtre sans saisie (conception des fenêtres dérivées).</summary>
        public RecordStdObjectContainer()
        {
            vPanelBottom = new VegaControl.VPanel { Name = "vPanelBottom", Dock = DockStyle.Bottom, Height = 34 };
            vButtonOk = new VegaControl.Templates.VButtonTemplate { Name = "vButtonOk", Text = LoadPack.Translate("&Enregistrer"), Size = new Size(90, 24), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            vButtonCancel = new VegaControl.Templates.VButtonTemplate { Name = "vButtonCancel", Text = LoadPack.Translate("&Fermer"), Size = new Size(90, 24), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            vCheckBox_AutoGetBack = new VegaControl.VCheckBox { Name = "vCheckBox_AutoGetBack", Text = LoadPack.Translate("Nouvelle saisie après l'enregistrement"), AutoSize = true, Location = new Point(6, 8), Visible = false };
            vPanelBottom.Controls.Add(vButtonOk);
            vPanelBottom.Controls.Add(vButtonCancel);
            vPanelBottom.Controls.Add(vCheckBox_AutoGetBack);
            vButtonCancel.Location = new Point(vPanelBottom.Width - vButtonCancel.Width - 6, 5);
            vButtonOk.Location = new Point(vButtonCancel.Left - vButtonOk.Width - 6, 5);
            vButtonOk.Click += delegate { Enregistre(); };
            vButtonCancel.Click += delegate { Close(); };
            Controls.Add(vPanelBottom);
            StartPosition = FormStartPosition.CenterParent;
            ControlFermeture += Container_ControlFermeture;
        }

        public RecordStdObjectContainer(RecordObjectControl Contain)
            : this()
        {
            _Contain = Contain;
            if (Contain == null) return;
            Contain.AttacheFenetre(this);
            Contain.Dock = DockStyle.Fill;
            ClientSize = new Size(Math.Max(Contain.Width, 200), Contain.Height + vPanelBottom.Height);
            Controls.Add(Contain);
            Contain.BringToFront();
            FormBorderStyle = Contain.ParentResizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
        }

        /// <summary>Montre le choix du retour à une page vierge quand la saisie est une création.</summary>
        public virtual void InitGetBack()
        {
            vCheckBox_AutoGetBack.Visible = _Contain != null && _Contain.IsInCreation;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitGetBack();
        }

        /// <summary>Enregistre la saisie ; en création avec le retour coché, la fenêtre rouvre une page vierge.</summary>
        private void Enregistre()
        {
            if (_Contain == null) return;
            _Contain.SetAgainFlag(vCheckBox_AutoGetBack.Visible && vCheckBox_AutoGetBack.Checked && _Contain.IsInCreation);
            _Contain.SaveData();
        }

        public IBrowseRecordFormTemplate GetContain()
        {
            return _Contain;
        }

        /// <summary>Fermer avec des changements non enregistrés demande s'il faut les enregistrer.</summary>
        private void Container_ControlFermeture(object sender, FormClosingEventArgs e)
        {
            if (_Contain == null || e.CloseReason != CloseReason.UserClosing || !_Contain.ContainHasBeenModified()) return;
            DialogResult r = MessageBox.Show(this, LoadPack.Translate("Voulez-vous enregistrer les modifications ?"), Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (r == DialogResult.Cancel) e.Cancel = true;
            else if (r == DialogResult.Yes && !_Contain.Save()) e.Cancel = true;
        }
    }
}
