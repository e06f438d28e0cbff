namespace LoadResources
{
    /// <summary>
    /// Traduction d'un texte écrite à sa suite : "texte".Translate().
    /// </summary>
    public static class LoadPackExtensions
    {
        /// <summary>Le texte traduit (LoadPack.Translate).</summary>
        public static string Translate(this string text)
        {
            return LoadPack.Translate(text);
        }
    }
}
