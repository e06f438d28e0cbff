namespace Parametrage.Jumelage.Configurations
{
    /// <summary>
    /// Interface commune aux Configurations activables
    /// </summary>
    interface IAppConfigurator
    {
        /// <summary>
        /// Takes the text produced by SaveConfiguration and restores the settings.
        /// </summary>
        void LoadConfiguration(string configuration);
        string SaveConfiguration();
    }
}
