namespace Browse
{
    public partial class Browse
    {
        /// <summary>La liste n'offre pas son bouton de filtre (réglage du concepteur).</summary>
        public bool DesActiveFiltre { get; set; }
        /// <summary>Lignes lues sans doublon (réglage du concepteur ; une liste groupée l'est déjà).</summary>
        public bool SqlUseDistinct { get; set; }
    }
}
