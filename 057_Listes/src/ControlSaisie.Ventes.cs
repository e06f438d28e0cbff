using System;

namespace Listes
{
    public partial class ControlSaisie
    {
        /// <summary>La zone de saisie perd le focus.</summary>
        public event EventHandler LostFocus
        {
            add { Control.LostFocus += value; }
            remove { Control.LostFocus -= value; }
        }

        /// <summary>
        /// Contrôle la saisie avant que la case la prenne : faux la refuse. Par défaut, la zone
        /// elle-même décide (CausesValidation et son événement Validating).
        /// </summary>
        public virtual bool OnValidating()
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            System.Reflection.MethodInfo m = typeof(System.Windows.Forms.Control).GetMethod("OnValidating",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (Control.CausesValidation && m != null) m.Invoke(Control, new object[] { e });
            return !e.Cancel;
        }
    }

    /// <summary>Zone de saisie qui sait revenir à sa valeur par défaut (saisie abandonnée).</summary>
    public interface iDefaut
    {
        void Defaut();
    }
}
