namespace TemplateObjet
{
    /// <summary>
    /// Genres d'affectation qu'une tâche planifiée déclare à son entrée (PluginCronTache.FakeType).
    /// </summary>
    public static class AffectationTacheFakeType
    {
        public const string constFAKE_TYPE_CA = "CA";
    }
}
