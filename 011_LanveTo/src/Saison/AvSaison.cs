using System;
using System.Windows.Forms;
using LanveTo.GrilleNiveau;
using LoadResources;
using VegaControl;

namespace LanveTo.Saison
{
    /// <summary>
    /// Bouton « Change toutes les saisons » : choisit une saison et lève EvChangement ;
    /// NoSaison et Libelle donnent le choix.
    /// </summary>
    public class AvSaison : VButton
    {
        public event EventHandler EvChangement;

        /// <summary>La saison choisie (null : aucune).</summary>
        public long? NoSaison { get; private set; }

        public string Libelle { get; private set; } = "";

        /// <summary>Le bouton lui-même (les bulles d'aide s'y accrochent).</summary>
        public Control Button
        {
            get { return this; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            long? no;
            string libelle;
            if (!ChoixFiche.Choisir(FindForm(), "saison", LoadPack.Translate("Saison"), out no, out libelle))
                return;
            NoSaison = no;
            Libelle = libelle;
            if (EvChangement != null)
                EvChangement(this, EventArgs.Empty);
        }
    }
}
