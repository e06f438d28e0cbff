/*
 * Holds five editable amount rows in a grid and turns them into a coefficient. The constructor
 * wires the grid callbacks and creates the rows. UpdateIU then loads the label, visibility and
 * sign of rows two to five from user settings and rebuilds the grid. Each displayed line carries
 * its DonneeCalcul in a hidden cell past the last column, which is how an edit reaches Saisie
 * before CalculCoef reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Listes;
using Parametre;

namespace Mouvements.Utilitaires
{
    public class BrouseCalcul : BrowseMem<BrouseCalcul.DonneeCalcul>
    {
        #region Class Privée
        /// <summary>
        /// One grid row: Saisie is the entered amount, Negatif makes CalculCoef subtract it, and
        /// Afficher both shows the row and includes it in the sum.
        /// </summary>
        public class DonneeCalcul
        {
            public decimal Saisie = 0;
            public bool Negatif = false;
            public string Libelle = "";
            public bool Afficher = true;

        }
        #endregion

        #region BrouseCalcul, UpdateIU, Modification
        public BrouseCalcul()
        {
            AppelLigneParLigne += new TAppelLigneParLigne(BrouseCalcul_AppelLigneParLigne);

            ValideChampSaisie += new PEdit(BrouseCalcul_ValideChampSaisie);

            ControleLigneParLigne += new TControleLigneParLigne(BrouseCalcul_ControleLigneParLigne);
            ControlSaisies.Add(new AvTextBox.AvRControlNumerique());

            // In the designer no rows are created, so Liste stays unset there; row 0's label is
            // set only here and _Modification never overwrites it.
            if (!Parametre.Params.DesignMode)
            {
                List<DonneeCalcul> objlst = new List<DonneeCalcul>();
                for (int i = 0; i < 5; i++)
                {
                    objlst.Add(new DonneeCalcul());
                }
                Liste = objlst;
                Liste[0].Libelle = LoadResources.LoadPack.Translate("Montant total de tous les articles");
            }

        }

        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode)
                return;

            base.UpdateIU(UserConfort);
            _Modification();
            if (Liste != null)
            {
                // Drops any edit in progress before the grid is regenerated from the refreshed
                // rows.
                AnnuleSaisie();
                GeneListeNonThread();
            }
        }

        private void _Modification()
        {
            // i runs 2..5 to match the setting key suffixes while writing Liste[1]..Liste[4], so
            // row 0 keeps its defaults (shown, positive); keys are lowercased before lookup.
            for (int i = 2; i <= 5; i++)
            {
                Liste[i - 1].Afficher = Parametre.CurrentUser.Params.GetBool(string.Format("ParamUtiliserValeur{0}", i).ToLower());
                Liste[i - 1].Negatif = Parametre.CurrentUser.Params.GetBool(string.Format("ParamNegatifValeur{0}", i).ToLower());
                Liste[i - 1].Libelle = Parametre.CurrentUser.Params.GetString(string.Format("ParamNomValeur{0}", i).ToLower());
            }
        }

        #endregion

        #region Gestion Delegate et Calcul Coef

        // Gère si les lignes à afficher (selon le paramétrage utilisateur)
        void BrouseCalcul_ControleLigneParLigne(List<DonneeCalcul> Liste, DonneeCalcul DonneeDansListe, ref bool AfficherLigne)
        {
            AfficherLigne = DonneeDansListe.Afficher;
        }

        // Gère le déplacement de la nouvelle valeur dans sous indicateur
        void BrouseCalcul_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            ((DonneeCalcul)Items[e.Ligne].data[Columns.Count].donnee).Saisie = Convert.ToDecimal(e.ControlSaisie.Donnee);

        }

        // Permet d'afficher les valeurs des données dans la grille
        void BrouseCalcul_AppelLigneParLigne(List<DonneeCalcul> Liste, DonneeCalcul DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Libelle;
            Ligne.data[1].donnee = DonneeDansListe.Saisie;
            // Index Columns.Count is one past the visible columns; it holds the row object so
            // BrouseCalcul_ValideChampSaisie can write the edited amount back into it.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
        }

        // Calcul le coefficient
        public decimal CalculCoef()
        {

            // Row 0 is both the divisor and part of the sum. Example: row 0 = 100, row 1 = 20
            // positive, row 2 = 10 negative, others hidden or zero: value = 100 + 20 - 10 = 110,
            // result 1.1; a zero row 0 gives 1.
            decimal valeur = Liste[0].Saisie;
            decimal value;
            value = 0;
            foreach (BrouseCalcul.DonneeCalcul p in Liste)
            {
                if (p.Afficher)
                {
                    if (p.Negatif)
                        value -= p.Saisie;
                    else
                        value += p.Saisie;
                }
            }
            if (valeur != 0)
                return value / valeur;
            else
                return 1;
        }
        #endregion
    }
}
