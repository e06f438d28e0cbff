namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Table saisie : ses zones (FileSchema) prennent les limites de ses colonnes.</summary>
        protected LienSGBDM.UIs.FileSchema TableSchema = new LienSGBDM.UIs.FileSchema();

        /// <summary>Enregistre la saisie (les en-têtes de mouvements la surchargent pour ouvrir leurs lignes).</summary>
        public virtual void SaveData()
        {
            Save();
        }
    }
}
