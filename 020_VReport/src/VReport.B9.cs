#if B9_PARTIAL
// Compiled once VReport is declared partial (ask of B9 to the lead): UIEtiquettesEdit names its sheets through VReport.
namespace VReport
{
    public partial class VReport
    {
        /// <summary>Donne son titre à l'état.</summary>
        public void SetName(string Nom)
        {
            Titre = Nom ?? "";
        }
    }
}
#endif
