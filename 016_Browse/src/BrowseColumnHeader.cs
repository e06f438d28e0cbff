using System.ComponentModel;
using Listes;

namespace Browse
{
    /// <summary>Colonne d'une liste SQL ; AutoFormat.ForceFormat lui donne un format type.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BrowseColumnHeader : BColumnHeader
    {
        /// <summary>Format type posé par AutoFormat.ForceFormat.</summary>
        public FormatHeaderType ForceFormat { get; set; } = FormatHeaderType.Defaut;
    }
}
