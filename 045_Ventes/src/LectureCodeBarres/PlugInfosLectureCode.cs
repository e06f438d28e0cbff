using PlugIns;

namespace LectureCodeBarres
{
    /// <summary>La lecture des codes-barres d'articles à la caisse.</summary>
    public class PlugInfosLectureCode : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new PluginLectureCode(typeof(PluginCodeArticle)) };
        }
    }
}
