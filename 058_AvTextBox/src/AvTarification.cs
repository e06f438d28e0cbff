/*
 * Two controls driven by settings. AvTarification offers the Tarification values in a drop-down
 * that cannot be typed into, and UseA rebuilds that list with or without aucun while keeping the
 * selection if it is still there. AvCustomLabel shows, for the chosen table, the name stored in
 * the current user's behaviour settings. It applies that name when TableNumber changes and again
 * when the control is created, but never in design mode.
 */
using System;
using System.Collections.Generic;
using RepCommon;

namespace AvTextBox
{
    /// <summary>
    /// Choix de la tarification (RepCommon.Tarification) ; UseA faux retire le choix « aucun ».
    /// </summary>
    public class AvTarification : VegaControl.AvComboBoxEnum
    {
        private bool _UseA = true;

        public AvTarification()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Enumeration = typeof(Tarification).AssemblyQualifiedName;
        }

        /// <summary>Le choix « aucun » est proposé.</summary>
        public bool UseA
        {
            get { return _UseA; }
            set
            {
                _UseA = value;
                // The selection is set aside before Filter and put back only if Items still holds
                // it, so selecting aucun and then setting UseA to false leaves nothing restored.
                object choix = SelectedItem;
                List<object> valeurs = new List<object>();
                // With value true every member is kept; with false only aucun is dropped.
                foreach (Tarification t in Enum.GetValues(typeof(Tarification)))
                    if (value || t != Tarification.aucun) valeurs.Add(t);
                Filter(valeurs);
                if (choix != null && Items.Contains(choix)) SelectedItem = choix;
            }
        }
    }

    /// <summary>Libellé d'une table paramétrable (catégories, niveaux) : le nom que lui donnent les réglages.</summary>
    public class AvCustomLabel : VegaControl.VLabel
    {
        public enum table
        {
            Cat1,
            Cat2,
            Cat3,
            Cat4,
            Niveau1,
            Niveau2,
            Niveau3,
            Niveau4,
            SousFamille
        }

        private table _Table = table.Cat1;

        public table TableNumber
        {
            get { return _Table; }
            set
            {
                _Table = value;
                // The name is set outside design mode only, since Nom reads the current user's
                // settings.
                if (!Parametre.Params.DesignMode) Text = Nom(value);
            }
        }

        /// <summary>Le nom de la table dans les réglages de l'utilisateur.</summary>
        public static string Nom(table Table)
        {
            TemplateObjet.ParamsControl.PreParamsComportement c = Parametre.CurrentUser.Params.Comportement;
            switch (Table)
            {
                case table.Cat1: return c.Categorie1;
                case table.Cat2: return c.Categorie2;
                case table.Cat3: return c.Categorie3;
                case table.Cat4: return c.Categorie4;
                case table.Niveau1: return c.Niveau1;
                case table.Niveau2: return c.Niveau2;
                case table.Niveau3: return c.Niveau3;
                case table.Niveau4: return c.Niveau4;
                default: return c.Sous_Famille;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // This applies the name even when TableNumber was never assigned, so a label left at
            // the default Cat1 still gets its text.
            if (!Parametre.Params.DesignMode) Text = Nom(_Table);
        }
    }
}
