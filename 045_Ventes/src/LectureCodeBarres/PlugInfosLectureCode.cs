using PlugIns;

namespace LectureCodeBarres
{
    /// <summary>La lecture des codes à la caisse : articles, bons, clients, types de règlement, vendeurs, sous-familles.</summary>
    public class PlugInfosLectureCode : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[]
            {
                new PluginLectureCode(typeof(PluginCodeArticle)),
                new PluginLectureCode(typeof(PluginCodeBon)),
                new PluginLectureCode(typeof(PluginCodeClient)),
                new PluginLectureCode(typeof(PluginCodeReglement)),
                new PluginLectureCode(typeof(PluginCodeVendeur)),
                new PluginLectureCode(typeof(PluginCodeSousFamille))
            };
        }
    }
}
