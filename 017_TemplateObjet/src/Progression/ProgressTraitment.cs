using System;
using System.Windows.Forms;
using LoadResources;
using logger;

namespace TemplateObjet
{
    /// <summary>
    /// Traitement qui tient un journal (Logs) : les tâches, lectures SQL et contextes métier
    /// écrivent dans ce journal ce qu'elles font.
    /// </summary>
    public class ProgressTraitment : DesignProgress.Traitment, ILoggableTraitment, IDisposable
    {
        private readonly string _ID = Guid.NewGuid().ToString("N");
        private ULog _Logs;

        public ProgressTraitment()
            : this((ULog)null)
        {
        }

        /// <summary>Traitement écrivant dans logs (un journal en mémoire si null).</summary>
        public ProgressTraitment(ULog logs)
        {
            _Logs = logs;
        }

        public ProgressTraitment(LString title, Control graphicsInvokeControl, ULog logs)
            : base(title == null ? LoadPack.Translate("Traitement en cours...") : title.ToString())
        {
            _Logs = logs;
            GraphicsInvokeControl = graphicsInvokeControl;
        }

        /// <summary>Journal du traitement ; à défaut celui du traitement parent, sinon un journal en mémoire.</summary>
        public ULog Logs
        {
            get
            {
                if (_Logs == null)
                {
                    ProgressTraitment p = Parent as ProgressTraitment;
                    _Logs = p != null ? p.Logs : new ULog();
                }
                return _Logs;
            }
        }

        /// <summary>Ouvre dans le journal un processus nommé, fermé par Dispose.</summary>
        public LogProcess UseLog(string Name)
        {
            return Logs.DoAndLog(Name);
        }

        /// <summary>Identifiant unique du traitement.</summary>
        public string ID
        {
            get { return _ID; }
        }

        /// <summary>Vrai si l'étape en cours peut être annulée.</summary>
        public bool CanUserCancel
        {
            get { return Stats.CurrentStep != null && Stats.CurrentStep.Annulable; }
        }

        public override string ToString()
        {
            return _ID;
        }

        /// <summary>Fin du traitement : demande l'arrêt de ce qui tourne encore et ferme sa fenêtre.</summary>
        public virtual void Dispose()
        {
            Cancel();
            CloseProgressWindow();
        }
    }
}
