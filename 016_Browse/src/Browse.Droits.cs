using System.Windows.Forms;
using IOLicence;
using LienSGBDM;

namespace Browse
{
    public partial class Browse
    {
        private CSTRights _Rights;

        /// <summary>Message qui annonce la suppression d'une ligne (ce qu'elle fait sur le bon).</summary>
        public string ChaineMessage { get; set; } = "";

        /// <summary>Message qui annonce la suppression de plusieurs lignes.</summary>
        public string ChaineMessageMulti { get; set; } = "";

        /// <summary>
        /// Le droit qu'il faut pour créer, modifier ou supprimer depuis la liste : sans lui, les
        /// boutons de la liste sont grisés.
        /// </summary>
        public CSTRights Rights
        {
            get { return _Rights; }
            set
            {
                _Rights = value;
                if (value == null || SGBDM.Replicateur == null || SGBDM.Replicateur.CurrentRights == null) return;
                if (SGBDM.Replicateur.CurrentRights.ContainsAll(value)) return;
                foreach (Control b in new Control[] { BCreer, BModifier, BSupprimer })
                    if (b != null) b.Enabled = false;
            }
        }
    }
}
