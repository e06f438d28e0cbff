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
