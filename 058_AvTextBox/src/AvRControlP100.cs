namespace AvTextBox
{
    /// <summary>Saisie d'un pourcentage (0 à 100, deux décimales) dans une case de liste.</summary>
    public class AvRControlP100 : AvRControlNumerique
    {
        public AvRControlP100()
            : base(2)
        {
            AvNumerique.Minimum = 0;
            AvNumerique.Maximum = 100;
        }
    }
}
