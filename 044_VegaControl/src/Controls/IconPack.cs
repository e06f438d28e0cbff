using System.Drawing;
using LoadResources;

namespace VegaControl
{
    /// <summary>
    /// Images du pack d'icônes, par nom, à la taille demandée (LoadPack.Images).
    /// </summary>
    internal static class IconPack
    {
        internal static Image Get(string name, int size)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            Image img = LoadPack.Images(name);
            if (img == null || size <= 0 || (img.Width == size && img.Height == size))
                return img;
            return new Bitmap(img, new Size(size, size));
        }
    }
}
