using System;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using Parametre;
using AvForm;
using Listes;
using TemplateObjet;
using RepCommon;
using RepGestionSQL;
using LienSGBDM;
using DesignProgress;
using RepGestionBase;
using RepMetier;
using Browse;
using logger;
using ExtractionWindow;
using TemplateObjet.API;

namespace Mouvements.Utilitaires
{
    public partial class CalCulCoef : VForm
    {

        #region General

        /// <summary>
        /// Recomputed from the grid on every read.
        /// </summary>
        public decimal Coef
        {
            get
            {
                return brouseCalcul1.CalculCoef();
            }
        }

        public CalCulCoef()
        {
            InitializeComponent();
        }

        private void vAnnule_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Values are assigned by position, with entry 0 being the total. More entries than the
        /// five rows would go out of range.
        /// </summary>
        public void SetValues(decimal[] Values)
        {
            if (Values == null)
                return;
            for (int i = 0; i < Values.Length; i++)
            {
                brouseCalcul1.Liste[i].Saisie = Values[i];
            }
        }

        public decimal[] GetValues(ref int tagvalue)
        {
            decimal[] q = new decimal[brouseCalcul1.Liste.Count];
            // Bit 2i is set when row i is shown and bit 2i+1 when it is subtracted. Example: all
            // five rows shown with rows 1 and 2 subtracted gives 1+4+16+64+256 + 8+32 = 381.
            tagvalue = 0;
            for (int i = 0; i < brouseCalcul1.Liste.Count; i++)
            {
                q[i] = brouseCalcul1.Liste[i].Saisie;

                // q contient les montants Libellé1 .. 5
                // tagvalue contient un stockage binaire sur 10 bits :
                // exemple : (b1)(n1)(b2)(n2)(b3)(n3)(b4)(n4)(b5)(n5)
                // avec b-*  = boolean pour afficher une ligne
                // avec n-*  = boolean pour annuler la valeur avant de faire le calcul
                // tag = n5 n4 n3 n2 n1 b5 b4 b3 b2 b1
                // exemple Annulé 2 & 3 Afficher toutes les lignes 10 0110101

                if (brouseCalcul1.Liste[i].Negatif)  // Si le nombre est annulé le mettre en négatif
                    tagvalue += 1 << (i * 2 + 1);

                if (brouseCalcul1.Liste[i].Afficher)    // Si il est visible alors on compte, changement de 0 à 1 sur le caractère
                    tagvalue += 1 << (i * 2);

            }

            return q;
        }
        #endregion

    }
}
