using System;
using System.Windows.Forms;
using DesignProgress;
using LienSGBDM.UIs;
using norteRo;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>Ce que cherche une zone de lecture de codes.</summary>
    public enum TypeRecherche
    {
        /// <summary>Toute réponse des lecteurs de codes.</summary>
        Libre,
        /// <summary>Les articles (et leurs modèles).</summary>
        Modele,
        /// <summary>Les articles, par leur code-barres seulement.</summary>
        ParametreModificationSeulementCodesBarres
    }

    /// <summary>
    /// Zone de saisie d'un code (lu ou tapé) : Entrée lance la recherche des lecteurs de codes
    /// (QueVeuxTuTA) ; la première réponse du genre cherché lève EvRechercheTerminee.
    /// </summary>
    public partial class ControlCode : SchemaTextBox
    {
        public TypeRecherche TypeRecherche { get; set; } = TypeRecherche.Libre;
        /// <summary>Faux : la zone se vide après la recherche.</summary>
        public bool KeepDisplay { get; set; }

        /// <summary>Une réponse a été choisie.</summary>
        public event EventHandler<EventArgsSelect> EvRechercheTerminee;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Enter || Text.Trim() == "") return;
            e.Handled = e.SuppressKeyPress = true;
            new QueVeuxTuTA().Rechercher(this, Fin, Text);
        }

        private void Fin(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (!KeepDisplay) Text = "";
            QueVeuxTuTA q = Source.ContextReturnData as QueVeuxTuTA;
            if (Error != null || q == null) return;
            RetourRecherche r = q.Informations.Find(i => TypeRecherche == TypeRecherche.Libre || i.TypeInformation == TypeInformation.Article);
            if (r != null && EvRechercheTerminee != null) EvRechercheTerminee(this, new EventArgsSelect(r));
        }
    }
}
