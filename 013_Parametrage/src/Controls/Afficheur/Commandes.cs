/*
 * Builds an XML-serializable, ordered list of display commands, with two factory presets that each
 * hold one command whose text is passed through the translation lookup. Two enums define the
 * choices for alignment or scrolling and for line handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Parametrage.Controls.Afficheur
{
    [Serializable, TypeConverter(typeof(TypeConverterXml<Commandes>))]
    public class Commandes : SerializableXml<Commandes>
    {
        public static Commandes Default()
        {
            // The collection initializer adds to the list the field already created instead of
            // replacing it, so the new command sits at index 0.
            var commandes = new Commandes { CommandeAffichages = { new CommandeAffichage() } };
            commandes.CommandeAffichages[0].Text = LoadResources.LoadPack.Translate("Test Afficheur");
            return commandes;
        }

        public static Commandes DefaultFin()
        {
            var commandes = new Commandes { CommandeAffichages = { new CommandeAffichage() } };
            commandes.CommandeAffichages[0].Text = LoadResources.LoadPack.Translate("Merci de votre visite");
            // Only these properties are set, and the rest keep the defaults of a new
            // CommandeAffichage.
            commandes.CommandeAffichages[0].TypeAffichage1 = TypeAffichage.DDroit;
            commandes.CommandeAffichages[0].Defilement1 = 250;
            commandes.CommandeAffichages[0].Temps = true;
            commandes.CommandeAffichages[0].Delay = 3000;
            return commandes;
        }
        /// <summary>
        /// Starts empty for a new instance, and both presets add exactly one entry.
        /// </summary>
        public List<CommandeAffichage> CommandeAffichages = new List<CommandeAffichage>();
    }

    /// <summary>
    /// The explicit integer values keep stored numbers stable even if the members are reordered.
    /// </summary>
    public enum TypeAffichage : int
    {
        [Description("A gauche")]
        Gauche = 0,
        [Description("A droite")]
        Droite = 1,
        [Description("Au centre")]
        Centrer = 2,
        [Description("Défilement vers la droite")]
        DDroit = 3,
        [Description("Défilement vers la gauche")]
        DGauche = 4
    }

    public enum TypeGestionLigne : int
    {
        [Description("Gestion des lignes une par une")]
        UneAUne = 0,
        [Description("Défilement vers le bas")]
        DBas = 1,
        [Description("Défilement vers le haut")]
        DHaut = 2
    }
}
