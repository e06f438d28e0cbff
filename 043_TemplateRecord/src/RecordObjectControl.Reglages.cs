using System;

namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Levé avant que la fenêtre de la saisie n'enregistre ses réglages (XML).</summary>
        public event EventHandler AvantSauvegardXml;
        /// <summary>Levé après que la fenêtre de la saisie a relu ses réglages (XML).</summary>
        public event EventHandler ApresLectureXml;

        /// <summary>La saisie a été validée (la liste qui l'a ouverte se reconstruit).</summary>
        protected bool _ValidatedRecord
        {
            get { return _RecordValidated; }
            set { _RecordValidated = value; }
        }

        /// <summary>Relaie à la saisie l'événement AvantSauvegardXml de sa fenêtre.</summary>
        protected void RecordObjectControl_AvantSauvegardXml(object sender, EventArgs e)
        {
            if (AvantSauvegardXml != null) AvantSauvegardXml(this, e);
        }

        /// <summary>Relaie à la saisie l'événement ApresLectureXml de sa fenêtre.</summary>
        protected void RecordObjectControl_ApresLectureXml(object sender, EventArgs e)
        {
            if (ApresLectureXml != null) ApresLectureXml(this, e);
        }

        /// <summary>Appelée au premier affichage de la fenêtre de la saisie.</summary>
        protected virtual void OnFirstShow()
        {
        }
    }
}
