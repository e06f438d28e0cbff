using System;
using System.Windows.Forms;
using Listes;

namespace AvTextBox
{
    /// <summary>
    /// Saisie d'une case par une zone de recherche (AvRechFile : la clé retenue et son texte) ou par
    /// toute autre zone (son texte).
    /// </summary>
    public class AvRControlSaisie : ControlSaisie
    {
        public AvRControlSaisie(Control Control)
            : base(Control)
        {
        }

        public override object Donnee
        {
            get
            {
                AvRechFile rech = Control as AvRechFile;
                if (rech == null) return base.Donnee;
                return rech.Choix == "" ? null : new object[] { rech.Choix, rech.Text };
            }
            set
            {
                object o = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                AvRechFile rech = Control as AvRechFile;
                if (rech == null)
                    base.Donnee = o;
                else
                    rech.Choix = (o == null || o is DBNull) ? "" : Convert.ToString(o);
            }
        }
    }
}
