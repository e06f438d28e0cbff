using System.ComponentModel;

namespace LanveTo
{
    public partial class ControlCode
    {
        /// <summary>Valide la saisie (événement Validating) : vrai si un code numérique est saisi et accepté.</summary>
        public bool OnValidating()
        {
            long v;
            if (!long.TryParse(Text.Trim(), out v) || v <= 0) return false;
            CancelEventArgs e = new CancelEventArgs();
            base.OnValidating(e);
            return !e.Cancel;
        }
    }
}
