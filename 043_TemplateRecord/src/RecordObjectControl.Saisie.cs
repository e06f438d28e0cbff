namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Enregistre la saisie (les en-têtes de mouvements la surchargent pour ouvrir leurs lignes).</summary>
        public virtual void SaveData()
        {
            Save();
        }
    }
}
