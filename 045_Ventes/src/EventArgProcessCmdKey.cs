using System;
using System.Windows.Forms;

namespace Ventes
{
    /// <summary>
    /// Une touche reçue par la fenêtre de vente, passée à OVentes ; Traiter à vrai arrête la touche.
    /// </summary>
    public class EventArgProcessCmdKey : EventArgs
    {
        public readonly Keys Keys;
        public bool Traiter = false;

        public EventArgProcessCmdKey(Keys Keys)
        {
            this.Keys = Keys;
        }
    }
}
