using System;

namespace SqlPhotosCollection.MiniPhoto
{
    /// <summary>
    /// Les photos que montre la petite fenêtre de photos : celles de l'article (critmod) en cours de
    /// saisie. Les fenêtres qui les montrent suivent EvChangement.
    /// </summary>
    public static partial class MiniPhoto
    {
        /// <summary>L'article dont les photos sont montrées ("" : aucun).</summary>
        public static string NoCritMod { get; private set; } = "";

        /// <summary>Levé quand l'article dont les photos sont montrées change.</summary>
        public static event EventHandler EvChangement;

        /// <summary>Montre les photos de l'article No_CritMod (null : aucune).</summary>
        public static void ChangePhotos(long? No_CritMod)
        {
            ChangePhotos(No_CritMod.HasValue ? No_CritMod.Value.ToString() : "");
        }

        /// <summary>Montre les photos de l'article de numéro No_CritMod ("" : aucune).</summary>
        public static void ChangePhotos(string No_CritMod)
        {
            No_CritMod = No_CritMod ?? "";
            if (No_CritMod == NoCritMod) return;
            NoCritMod = No_CritMod;
            EventHandler h = EvChangement;
            if (h != null) h(null, EventArgs.Empty);
        }
    }
}
