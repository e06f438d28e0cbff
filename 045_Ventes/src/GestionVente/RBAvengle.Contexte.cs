namespace Ventes.GestionVente
{
    public partial class RBAvengle
    {
        /// <summary>
        /// Passe la vente et le modèle des messages du journal (FinJournee).
        /// </summary>
        public void SetBrowseContext(params object[] Data)
        {
            ((TemplateRecord.RecordObjectControl)this).SetBrowseContext((object)Data);
        }
    }
}
