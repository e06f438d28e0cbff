using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using LoadResources;
using TemplateObjet;

namespace DesignProgress
{
    /// <summary>
    /// Un traitement : TraitmentProc fait le travail, TraitmentComplete reçoit son issue (l'erreur
    /// éventuelle, que le gestionnaire marque traitée). BeginExecute le lance sur un fil de travail
    /// avec une petite fenêtre de progression ; Execute le lance tout de suite, dans le traitement
    /// parent.
    /// </summary>
    public class Traitment
    {
        public delegate void TraitmentEventHandler(Traitment Source, ProgressStats Stats);
        public delegate void TraitmentCompleteEventHandler(Traitment Source, Exception Error, ref bool ExceptionHandled);

        /// <summary>Le travail du traitement.</summary>
        public event TraitmentEventHandler TraitmentProc;
        /// <summary>Fin du traitement, avec l'erreur éventuelle (null si tout s'est bien passé).</summary>
        public event TraitmentCompleteEventHandler TraitmentComplete;
        /// <summary>Levé sur le fil de la fenêtre après un travail réussi, avant TraitmentComplete.</summary>
        public event TraitmentEventHandler GraphicProc;

        /// <summary>Titre de la fenêtre de progression.</summary>
        public string Title;

        private readonly ProgressStats _Stats = new ProgressStats();
        private Traitment _Parent;
        private Control _GraphicsInvokeControl;
        private object _ContextData;
        private object[] _ContextDatas;
        private volatile bool _CancelRequested;
        private volatile ProgressStats.TEndResult _Result = ProgressStats.TEndResult.EnCours;
        private ProgressWindow _Window;

        public Traitment()
        {
            Title = LoadPack.Translate("Traitement en cours...");
        }

        public Traitment(string title)
        {
            Title = title;
        }

        /// <summary>Avancement ; un traitement lancé dans un parent partage celui du parent, sauf s'il a déclaré ses propres étapes.</summary>
        public ProgressStats Stats
        {
            get { return _Parent != null && _Stats.Steps.Count == 0 ? _Parent.Stats : _Stats; }
        }

        /// <summary>Traitement dans lequel celui-ci a été lancé par Execute.</summary>
        public Traitment Parent
        {
            get { return _Parent; }
        }

        /// <summary>Données confiées au traitement ; à défaut, les arguments du lancement.</summary>
        public object ContextData
        {
            get { return _ContextData ?? _ContextDatas; }
            set { _ContextData = value; }
        }

        /// <summary>Arguments donnés à Execute / BeginExecute ; à défaut, ContextData s'il est un tableau.</summary>
        public object[] ContextDatas
        {
            get { return _ContextDatas ?? (_ContextData as object[]); }
            set { _ContextDatas = value; }
        }

        /// <summary>Résultat rendu par le traitement à son appelant.</summary>
        public object ContextReturnData { get; set; }

        /// <summary>ContextReturnData vu comme tableau.</summary>
        public object[] ContextReturnDatas
        {
            get { return ContextReturnData as object[]; }
        }

        /// <summary>Fenêtre qui a lancé le traitement (ou celle du parent).</summary>
        public Control GraphicsInvokeControl
        {
            get { return _GraphicsInvokeControl ?? (_Parent != null ? _Parent.GraphicsInvokeControl : null); }
            set { _GraphicsInvokeControl = value; }
        }

        /// <summary>Issue du traitement.</summary>
        public ProgressStats.TEndResult Result
        {
            get { return _Result; }
        }

        /// <summary>Vrai si l'annulation a été demandée (ici ou dans un parent).</summary>
        public bool CancelRequested
        {
            get { return _CancelRequested || (_Parent != null && _Parent.CancelRequested); }
        }

        public Form GetForm()
        {
            Control c = GraphicsInvokeControl;
            return c == null ? null : (c as Form ?? c.FindForm());
        }

        /// <summary>Demande l'annulation ; elle prend effet au prochain CancelCheck.</summary>
        public void Cancel()
        {
            _CancelRequested = true;
        }

        /// <summary>Demande l'annulation sans l'attendre et ferme la fenêtre de progression.</summary>
        public void BeginCancel()
        {
            _CancelRequested = true;
            CloseProgressWindow();
        }

        /// <summary>Lève OperationCanceledException si l'annulation a été demandée.</summary>
        public void CancelCheck()
        {
            if (CancelRequested)
                throw new CancelException(LoadPack.Translate("Traitement annulé par l'utilisateur"));
        }

        /// <summary>Le travail : lève TraitmentProc.</summary>
        protected virtual void OnTraitmentProc(ProgressStats Stats)
        {
            TraitmentProc?.Invoke(this, Stats);
        }

        /// <summary>Lève TraitmentComplete ; rend vrai si l'erreur a été traitée.</summary>
        protected virtual bool OnTraitmentComplete(Exception Error)
        {
            bool handled = false;
            TraitmentComplete?.Invoke(this, Error, ref handled);
            return handled;
        }

        private Exception Run()
        {
            _Result = ProgressStats.TEndResult.EnCours;
            try
            {
                OnTraitmentProc(Stats);
                _Result = ProgressStats.TEndResult.Termine;
                return null;
            }
            catch (Exception ex)
            {
                _Result = ex is OperationCanceledException ? ProgressStats.TEndResult.Annule : ProgressStats.TEndResult.Erreur;
                return ex;
            }
        }

        /// <summary>
        /// Lance le traitement tout de suite, sur ce fil, dans le traitement parent (dont il partage
        /// l'avancement et l'annulation). Une erreur que TraitmentComplete ne traite pas est relevée.
        /// </summary>
        public virtual void Execute(Traitment parent, params object[] context)
        {
            _Parent = parent;
            if (context != null && context.Length > 0) _ContextDatas = context;
            Exception error = Run();
            if (error == null) GraphicProc?.Invoke(this, Stats);
            if (!OnTraitmentComplete(error) && error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Lance le traitement sur un fil de travail. Avec une fenêtre, une petite fenêtre de
        /// progression s'ouvre et TraitmentComplete est levé sur le fil de la fenêtre.
        /// </summary>
        public virtual void BeginExecute(Form form, params object[] context)
        {
            _Parent = null;
            _CancelRequested = false;
            _GraphicsInvokeControl = form;
            if (context != null && context.Length > 0) _ContextDatas = context;
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
                _Window = new ProgressWindow(this);
                _Window.Show(form);
            }
            Thread worker = new Thread(delegate()
            {
                Exception error = Run();
                if (form != null && form.IsHandleCreated && !form.IsDisposed)
                {
                    try
                    {
                        form.BeginInvoke(new MethodInvoker(delegate { Complete(error); }));
                        return;
                    }
                    catch (InvalidOperationException) { }
                }
                Complete(error);
            });
            worker.IsBackground = true;
            worker.Name = Title;
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start();
        }

        private void Complete(Exception error)
        {
            CloseProgressWindow();
            if (error == null && GraphicProc != null)
            {
                try { GraphicProc(this, Stats); }
                catch (Exception ex) { error = ex; }
            }
            if (OnTraitmentComplete(error) || error == null) return;
            if (error is OperationCanceledException) return;
            Trace.TraceError("{0} : {1}", Title, error);
            Form f = GetForm();
            if (f != null && !f.IsDisposed)
                MessageBox.Show(f, error.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Ferme la fenêtre de progression (le traitement continue).</summary>
        public void CloseProgressWindow()
        {
            ProgressWindow w = _Window;
            _Window = null;
            if (w == null || w.IsDisposed) return;
            if (w.InvokeRequired) w.BeginInvoke(new MethodInvoker(w.Close));
            else w.Close();
        }
    }
}
