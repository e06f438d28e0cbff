using System.ComponentModel;
using Listes;

namespace Browse
{
    /// <summary>Colonne d'une liste SQL ; AutoFormat.ForceFormat lui donne un format type.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BrowseColumnHeader : BColumnHeader
    {
        /// <summary>Format type posé par AutoFormat.ForceFormat.</summary>
        public FormatHeaderType FormatForce { get; set; } = FormatHeaderType.Defaut;

        /// <summary>Pose sur la colonne le format du type (AutoFormat.ForceFormat ; Alias[0] : table d'alias).</summary>
        public void ForceFormat(FormatHeaderType Type, params string[] Alias)
        {
            AutoFormat.ForceFormat(this, Type, Alias);
        }
    }
}
