namespace LoadResources
{
    public static partial class LoadPack
    {
        /// <summary>Le texte traduit, dont les {0}, {1}... prennent les valeurs Args (s'il y en a).</summary>
        public static string Translate(string text, params object[] Args)
        {
            string t = Translate(text);
            return Args == null || Args.Length == 0 ? t : string.Format(t, Args);
        }
    }
}
