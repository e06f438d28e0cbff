using System;
using System.Windows.Forms;
using LoadResources;
using VegaControl;

namespace LanveTo.GrilleNiveau
{
    /// <summary>
    /// Bouton posé dans le titre d'une colonne de niveau : choisit une fiche du niveau (Grille)
    /// et lève EvChangement ; NoNiveau et Libelle donnent le choix.
    /// </summary>
    public class AvGrilleNiveau : VButton
    {
        public enum TypeGrilleNiveau
        {
            Niveau1 = 1,
            Niveau2 = 2,
            Niveau3 = 3,
            Niveau4 = 4
        }

        public event EventHandler EvChangement;

        public TypeGrilleNiveau Grille { get; set; } = TypeGrilleNiveau.Niveau1;

        /// <summary>Le niveau choisi (null : aucun).</summary>
        public long? NoNiveau { get; private set; }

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
            if (!ChoixFiche.Choisir(FindForm(), "niveau" + (int)Grille, LoadPack.Translate("Niveau") + " " + (int)Grille, out no, out libelle))
                return;
            NoNiveau = no;
            Libelle = libelle;
            if (EvChangement != null)
                EvChangement(this, EventArgs.Empty);
        }
    }
}
