using System;
using System.Collections.Generic;

namespace TemplateObjet
{
    /// <summary>
    /// Une étape d'un traitement : titre, description, et si l'utilisateur peut l'annuler.
    /// </summary>
    public class ProgressStep
    {
        public string Titre;
        public string Description;
        public bool Annulable;

        public ProgressStep(string titre, string description, bool annulable = false)
        {
            Titre = titre;
            Description = description;
            Annulable = annulable;
        }
    }

    /// <summary>
    /// Avancement d'un traitement : les étapes, l'étape courante, le nombre d'éléments à faire
    /// et faits dans cette étape, et la progression générale (0 à 100) qui en découle.
    /// </summary>
    public class ProgressStats
    {
        /// <summary>Issue d'un traitement.</summary>
        public enum TEndResult
        {
            EnCours,
            Termine,
            Annule,
            Erreur
        }

        public delegate void ChangeGeneralProgressionEventHandler(ProgressStats Stats, int Pourcentage);
        public delegate void ChangeStepEventHandler(ProgressStats Stats, ProgressStep Step);

        /// <summary>Levé quand le pourcentage général change.</summary>
        public event ChangeGeneralProgressionEventHandler ChangeGeneralProgression;
        /// <summary>Levé quand l'étape courante change.</summary>
        public event ChangeStepEventHandler ChangeStep;

        private readonly List<ProgressStep> _Steps = new List<ProgressStep>();
        private readonly object _Lock = new object();
        private int _CurrentStep = -1;
        private int _NbToMake;
        private int _NbMade;
        private int _LastPercent = -1;

        public IList<ProgressStep> Steps
        {
            get { lock (_Lock) return _Steps.ToArray(); }
        }

        /// <summary>Étape courante (null avant le premier ChangeToStep).</summary>
        public ProgressStep CurrentStep
        {
            get { lock (_Lock) return _CurrentStep >= 0 && _CurrentStep < _Steps.Count ? _Steps[_CurrentStep] : null; }
        }

        /// <summary>Nombre d'éléments à faire dans l'étape courante (0 = inconnu).</summary>
        public int NbToMake
        {
            get { return _NbToMake; }
        }

        /// <summary>Nombre d'éléments faits dans l'étape courante.</summary>
        public int CurrentNbMade
        {
            get { return _NbMade; }
            set
            {
                _NbMade = value;
                Notify(false);
            }
        }

        /// <summary>Progression générale de 0 à 100.</summary>
        public int GeneralProgression
        {
            get
            {
                lock (_Lock)
                {
                    if (_Steps.Count == 0 || _CurrentStep < 0) return 0;
                    double inStep = _NbToMake > 0 ? Math.Min(1.0, Math.Max(0, _NbMade) / (double)_NbToMake) : 0;
                    return (int)((_CurrentStep + inStep) * 100 / _Steps.Count);
                }
            }
        }

        /// <summary>Ajoute une étape et rend son numéro.</summary>
        public int AddStep(ProgressStep step)
        {
            lock (_Lock)
            {
                _Steps.Add(step);
                return _Steps.Count - 1;
            }
        }

        /// <summary>Passe à l'étape donnée, avec le nombre d'éléments qu'elle traitera.</summary>
        public void ChangeToStep(int step, int nbToMake)
        {
            lock (_Lock)
            {
                if (step < 0 || step >= _Steps.Count) throw new ArgumentOutOfRangeException("step");
                _CurrentStep = step;
                _NbToMake = nbToMake;
                _NbMade = 0;
            }
            ChangeStep?.Invoke(this, CurrentStep);
            Notify(true);
        }

        /// <summary>Retire toutes les étapes ; la progression revient à zéro.</summary>
        public void ClearSteps()
        {
            lock (_Lock)
            {
                _Steps.Clear();
                _CurrentStep = -1;
                _NbToMake = 0;
                _NbMade = 0;
            }
            Notify(true);
        }

        private void Notify(bool force)
        {
            int p = GeneralProgression;
            if (!force && p == _LastPercent) return;
            _LastPercent = p;
            ChangeGeneralProgression?.Invoke(this, p);
        }
    }
}
