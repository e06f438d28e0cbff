using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Listes;
using norteRo.Metier.Mouvement;
using TemplateRecord;
using Xunit;
using static Tests.Screens.Essai;

namespace Tests.Mouvements
{
    /// <summary>
    /// Rules of the line entry of receipts (SaisieCdeRec) shown beside the grids: the
    /// profitability panel (InfosRentabilite).
    /// </summary>
    [Collection("UiLists")]
    public class SaisieCdeRecRulesTests
    {
        private const BindingFlags Statique = BindingFlags.Static | BindingFlags.NonPublic;

        /// <summary>Runs the line entry of SaisieCdeRecTests (its data set and its helper Bon) for a receipt.</summary>
        private static void Reception(Action<RecordObjectControl, BListView> Entree)
        {
            object jeu = Activator.CreateInstance(typeof(SaisieCdeRecTests).GetNestedType("Jeu", BindingFlags.NonPublic), true);
            Action<RecordObjectControl> type = e => ((ComboBox)Champ(e, "vComboBoxTypeRec")).SelectedItem = RepCommon.TypeMvt.ReceptionStd;
            try
            {
                typeof(SaisieCdeRecTests).GetMethod("Bon", Statique).Invoke(null, new object[] { jeu, "Rec", "EnteteReception", type, Entree });
            }
            catch (TargetInvocationException x)
            {
                throw x.InnerException;
            }
        }

        /// <summary>
        /// Types Valeur in a cell of the grid's first row: the cell's editor opens on the cell's
        /// value and the number is typed in it (the focus first on the save button, as in SaisieCdeRecTests).
        /// </summary>
        private static void Saisir(RecordObjectControl Saisie, BListView Grille, BColumnHeader Colonne, decimal Valeur)
        {
            ((Control)Champ(Saisie.FindForm(), "vButtonOk")).Focus();
            Assert.True(Grille.EditCase(0, Colonne.Index));
            ((NumericUpDown)Grille.ControlSaisies[Colonne.TypeSaisie].Control).Value = Valeur;
            Grille.ValideSaisie();
        }

        /// <summary>The number before the unit of a panel figure ("150 %", "60 €").</summary>
        private static decimal Chiffre(Control Panneau, string Label)
        {
            return decimal.Parse(((Control)Champ(Panneau, Label)).Text.Split(' ')[0]);
        }

        /// <summary>
        /// 4 pieces of size M received at a supplier price of 10 and sold 25 (no tax on the model's
        /// group) make the colour's panel show a margin of 4 × (25 - 10) = 60, a markup rate of
        /// 60 / 40 = 150 % and a margin rate of 60 / 100 = 60 %, once its tab is opened.
        /// </summary>
        [Fact]
        public void LeTableauDeRentabiliteSuitLesPrixSaisis()
        {
            Reception(delegate (RecordObjectControl saisie, BListView qte)
            {
                List<BColumnHeader> tailles = (List<BColumnHeader>)Champ(saisie, "_ListeTailleQte");
                MetierEntrer.Ligne ligne = (MetierEntrer.Ligne)qte.Items[0].data[0].Tag;
                Saisir(saisie, qte, tailles[1], 4);
                Assert.True(Attendre(() => ligne.GetDetails().Exists(d => d.Qte == 4)));
                Saisir(saisie, qte, (BColumnHeader)qte.GetType().GetProperty("QtePCF").GetValue(qte), 10m);
                Saisir(saisie, qte, (BColumnHeader)qte.GetType().GetProperty("QtePVTTC").GetValue(qte), 25m);
                // The user picks the store's row, then opens the panel's tab, which fills it.
                qte.Selected = -1;
                qte.Selected = 0;
                ((TabControl)Champ(saisie, "vTabSaisie")).SelectedTab = (TabPage)Champ(saisie, "vTabPageInfoRenta");
                Control panneau = (Control)Champ(saisie, "vInfosRenta");
                Assert.True(Attendre(() => Chiffre(panneau, "vLabMarge") == 60m));
                Assert.Equal(150m, Chiffre(panneau, "vLabTxMarge"));
                Assert.Equal(60m, Chiffre(panneau, "vLabTxMarque"));
            });
        }
    }
}
