namespace Listes
{
    public partial class ControlSaisie
    {
        /// <summary>Redessine la zone de saisie (après un changement de Donnee).</summary>
        public void Invalidate()
        {
            Control.Invalidate();
        }
    }
}
