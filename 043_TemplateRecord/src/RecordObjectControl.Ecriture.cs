using System;

namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Ce que la saisie décide après une écriture : fermer la fenêtre, rester en création.</summary>
        public class DataWritedEventArgs : EventArgs
        {
            public bool CloseWindow;
            public bool KeepInCreation;
        }

        public delegate void DataWritedEventHandler(RecordObjectControl Source, DataWritedEventArgs Args);

        private DataWritedEventHandler _DataWrited;
        private bool _DataWritedBranche;
        private bool? _CloseWindowAvantDataWrited;

        /// <summary>
        /// Après l'écriture d'un enregistrement (Save), avant la fermeture de la fenêtre : les
        /// abonnés peuvent la garder ouverte (CloseWindow) ou sortir la saisie du mode création
        /// (KeepInCreation).
        /// </summary>
        public event DataWritedEventHandler DataWrited
        {
            add
            {
                if (!_DataWritedBranche)
                {
                    _DataWritedBranche = true;
                    AfterEnregistrement += OnDataWrited;
                }
                _DataWrited += value;
            }
            remove { _DataWrited -= value; }
        }

        private void OnDataWrited(object Sender, EventArgs e)
        {
            if (_CloseWindowAvantDataWrited.HasValue)
            {
                CloseWindowAfterSave = _CloseWindowAvantDataWrited.Value;
                _CloseWindowAvantDataWrited = null;
            }
            DataWritedEventArgs a = new DataWritedEventArgs { CloseWindow = CloseWindowAfterSave, KeepInCreation = _IsInCreation };
            if (_DataWrited != null) _DataWrited(this, a);
            if (!a.KeepInCreation) _IsInCreation = false;
            if (!a.CloseWindow && CloseWindowAfterSave)
            {
                // Gardée ouverte pour cet enregistrement seulement : la valeur revient au suivant.
                _CloseWindowAvantDataWrited = CloseWindowAfterSave;
                CloseWindowAfterSave = false;
            }
        }
    }
}
