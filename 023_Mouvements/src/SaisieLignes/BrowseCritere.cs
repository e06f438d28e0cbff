/*
 * Shows a list of criteria (CritMod) in a browse grid, with extra columns built from up to 40
 * configurable properties read from the current user's parameters. The constructor registers a
 * per-row callback that fills twelve fixed cells, then one cell per shown property, then a
 * quarantine cell. colonne walks the same 40 property numbers with the same two parameter tests,
 * adding one header and, for most types, one editing control into ControlSaisies. Cells and
 * headers line up only because both loops skip and order properties the same way, so a change to
 * one loop's tests must be made in the other.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using static norteRo.Metier.Mouvement.MetierModele;
using ExtractionWindow;
using Listes;
using Browse;
using RepCommon;
using InfosReaders;
using static TemplateObjet.ParamsControl.LocalComportement;
using static TemplateObjet.ParamsControl.PreParamsComportement;
using TemplateObjet.ParamsControl;
using TemplateObjet.API;
using AvTextBox;
using logger;
namespace Mouvements.SaisieLignes
{
    partial class BrowseCritere : BrowseMem<CritMod>
    {
        /// <summary>
        /// Sets up the grid and the callback that turns each CritMod into a row's cell values.
        /// </summary>
        public BrowseCritere()
            : base()
        {
            // Each row carries the criterion's quarantine in the cell after the data (below).
            Quarantaine = true;
            // Runs once per row. Cells 0 to 11 are fixed data; property cells follow in the order
            // the columns were added.
            AppelLigneParLigne += delegate(List<CritMod> Liste, CritMod DonneeDansListe, Listes.BListViewItem Ligne)
            {
                CritMod Crit = DonneeDansListe;
                Ligne.data[0].donnee = Crit.Libelle;
                Ligne.data[1].donnee = Crit.GetNiveau(1);
                Ligne.data[2].donnee = Crit.GetNiveau(2);
                Ligne.data[3].donnee = Crit.GetNiveau(3);
                Ligne.data[4].donnee = Crit.GetNiveau(4);
                Ligne.data[5].donnee = Crit.GetSaison();
                Ligne.data[6].donnee = Crit.Pm;
                // The Pm cell holds both the raw value and a check state so it can be shown as a
                // checkbox.
                if (Crit.Pm) Ligne.data[6].Check = System.Windows.Forms.CheckState.Checked;
                else Ligne.data[6].Check = System.Windows.Forms.CheckState.Unchecked;

                Ligne.data[7].donnee = Crit.Premiere_Date_Liv;
                Ligne.data[8].donnee = Crit.Derniere_Date_Liv;
                Ligne.data[9].donnee = Crit.PerDateVte;
                Ligne.data[10].donnee = Crit.DerDateVte;
                Ligne.data[11].donnee = Crit.Zonage;

                // Counts only the properties actually shown, so the first shown property goes to
                // cell 12. For example, if only properties 3 and 7 are in use and shown, 3 lands
                // in cell 12 and 7 in cell 13.
                byte LineCount = 1;
                for (byte i = 1; i <= 40; i++)
                {
                    // A value of -1 marks the property as unused; such properties get no cell here
                    // and no header in colonne.
                    if (Parametre.CurrentUser.Params.GetInt32("ParamsCritUsePropriete" + i) != -1)
                    {
                        if (Parametre.CurrentUser.Params.GetBool("ParamsCritLivPropriete" + i))
                        {
                            switch ((LocalComportement.TypePropriete)Parametre.CurrentUser.Params.GetInt32("ParamsCritTypePropriete" + i))
                            {
                                case LocalComportement.TypePropriete.Booleen:

                                    // Only the string "1" counts as true; anything else, including
                                    // an empty or null value, leaves the box unchecked.
                                    if (DonneeDansListe.GetCritPropriete(i) == "1")
                                        Ligne.data[11 + LineCount].Check = System.Windows.Forms.CheckState.Checked;
                                    else Ligne.data[11 + LineCount].Check = System.Windows.Forms.CheckState.Unchecked;

                                    break;
                                case LocalComportement.TypePropriete.Table:
                                    string ColumnValue = DonneeDansListe.GetCritPropriete(i);
                                    // Stored as a two-element array of the same value;
                                    // FormatColumns styles the first element for display.
                                    Ligne.data[11 + LineCount].donnee = new object[] { ColumnValue, ColumnValue };
                                    break;
                                case LocalComportement.TypePropriete.Date:
                                    string Data = DonneeDansListe.GetCritPropriete(i);
                                    // An empty or null date leaves the cell untouched, and a
                                    // string that cannot be read as a date is ignored by the empty
                                    // catch.
                                    if (Data != "" && Data != null)
                                    {
                                        try
                                        {
                                            Ligne.data[11 + LineCount].donnee = System.Convert.ToDateTime(Data);
                                        }
                                        catch { }
                                    }
                                    break;
                                // Text, numeric, real and combo properties are placed as the raw
                                // string returned for the criterion.
                                default:
                                    Ligne.data[11 + LineCount].donnee = DonneeDansListe.GetCritPropriete(i);
                                    break;
                            }
                            LineCount++;
                        }
                    }
                }
                // The quarantine value goes in the cell past the last column, as the enum's
                // integer value in text form.
                Ligne.data[Columns.Count + 1].donnee =((int) Crit.Quarantaine).ToString();
            };
          
        }
        /// <summary>
        /// Style procedure for Table-type columns: takes the first element of the cell's value, the
        /// pair built in the row callback, and formats it with FormatString.Style.
        /// </summary>
        public string FormatColumns(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        { 
            return FormatString.Style((string)Reader[0]);
        }


        /// <summary>
        /// Adds one column per property that is in use and flagged to show, picking the cell format
        /// and the editing control from the property's type.
        /// </summary>
        public void colonne()
        {
            IParamsValues UserParams = Parametre.CurrentUser.Params;
            // isMod is never set to true here, so every key below resolves to its "Crit" form.
            bool isMod = false; 
            for (int i = 1; i <= 40; i++)
            {
                if (UserParams.GetInt32("Params" + (isMod ? "Mod" : "Crit") + "UsePropriete" + i) != -1)
                {
                    if (Parametre.CurrentUser.Params.GetBool("ParamsCritLivPropriete" + i))
                    {
                        BrowseColumnHeader header = new BrowseColumnHeader();
                        // Copies i because the loop variable is shared by all iterations; the
                        // delegate added at the end captures this copy so each column keeps its
                        // own property number.
                        int index = i;
                        Columns.ListView.Columns.Add(header);
                        header.ListView = this;
                        header.Text = UserParams.GetString("Params" + (isMod ? "Mod" : "Crit") + "NamePropriete" + i);
                        header.Width = 90;
                        // The property number is kept on the header so the column can be traced
                        // back to its parameters.
                        header.Tag = i;
                        LocalComportement.TypePropriete TypePropriete = (LocalComportement.TypePropriete)UserParams.GetInt32("Params" + (isMod ? "Mod" : "Crit") + "TypePropriete" + i);
                        switch (TypePropriete)
                        {
                            case LocalComportement.TypePropriete.Booleen:
                                header.FormatChamp = ColumnCasing.None;
                                header.AutoTrie = false;
                                header.CheckBox = true;
                                header.ColAlign = ContentAlignment.MiddleCenter;
                                header.CheckAlign = ContentAlignment.MiddleCenter;

                                break;
                            case LocalComportement.TypePropriete.Table:
                                header.FormatChamp = ColumnCasing.Style;
                                header.procStyle = new ProcedureFormatage.PTransform(FormatColumns);
                                AvRechFile AvRF1 = new AvRechFile();
                                // Enum.Parse throws if AvRechFile.table has no member named
                                // CritPropriete followed by this number.
                                AvRF1.TableToUse = (AvRechFile.table)Enum.Parse(typeof(AvRechFile.table), "CritPropriete" + i);
                                ControlSaisies.Add(new AvRControlSaisie(AvRF1));
                                // TypeSaisie is the position in ControlSaisies of the control just
                                // added, so it must be read after the Add.
                                header.TypeSaisie = ControlSaisies.Count - 1;
                                header.ColonneEdit = true;
                                break;
                            case LocalComportement.TypePropriete.Texte:
                            case LocalComportement.TypePropriete.TexteObligatoire:
                                header.FormatChamp = ColumnCasing.Text;
                                // Text columns point at entry 0 of ControlSaisies instead of
                                // adding a control of their own.
                                header.TypeSaisie = 0;
                                header.ColonneEdit = true;
                                break;
                            case LocalComportement.TypePropriete.Reel:
                                header.FormatChamp = ColumnCasing.PDecimal;
                                AvRControlNumerique num3 = new AvRControlNumerique();
                                // Real values are limited to plus or minus 100,000,000 with two
                                // decimal places.
                                num3.AvNumerique.Maximum = 100000000;
                                num3.AvNumerique.Minimum = -100000000;
                                num3.AvNumerique.DecimalPlaces = 2;
                                ControlSaisies.Add(num3);
                                header.TypeSaisie = ControlSaisies.Count - 1;
                                header.ColonneEdit = true;
                                break;
                            case LocalComportement.TypePropriete.Numerique:
                                header.FormatChamp = ColumnCasing.PInteger;
                                AvRControlNumerique num = new AvRControlNumerique();
                                num.AvNumerique.Maximum = 100000000;
                                num.AvNumerique.Minimum = -100000000;
                                num.AvNumerique.DecimalPlaces = 0;
                                ControlSaisies.Add(num);
                                header.TypeSaisie = ControlSaisies.Count - 1;
                                header.ColonneEdit = true;
                                break;
                            case LocalComportement.TypePropriete.Combo:
                                header.FormatChamp = ColumnCasing.Text;
                                AvRComboBox Comb_saison = new AvRComboBox();
                                Comb_saison.Clear();
                                // The combo's choices come from one parameter split on '|', so
                                // "A|B|C" gives three entries.
                                foreach (string Comb in Parametre.CurrentUser.Params.GetString("Params" + (isMod ? "Mod" : "Crit") + "FormulePropriete" + i).Split( '|'))
                                    Comb_saison.Add(Comb);
                                ControlSaisies.Add(Comb_saison);
                                header.TypeSaisie = ControlSaisies.Count - 1;
                                header.ColonneEdit = true;
                                break;
                            case LocalComportement.TypePropriete.Date:
                                header.FormatChamp = ColumnCasing.PDateTime;
                                AvRControlDate avrd = new AvRControlDate();
                                ControlSaisies.Add(avrd);
                                header.TypeSaisie = ControlSaisies.Count - 1;
                                header.ColonneEdit = true;
                                break;
                        }
                        // Applies the property's usage type to the column now, and the delegate
                        // below applies it again each time Comportement fires, reading the usage
                        // parameter fresh each time.
                        AutoFormat.PDisplay(header, (TypeUtilisation)UserParams.GetInt32("Params" + (isMod ? "Mod" : "Crit") + "UsePropriete" + i));
                        header.Comportement += delegate { AutoFormat.PDisplay(header, (TypeUtilisation)UserParams.GetInt32("Params" + (isMod ? "Mod" : "Crit") + "UsePropriete" + index)); };
                    }
                }
            }
        }
    }
}
