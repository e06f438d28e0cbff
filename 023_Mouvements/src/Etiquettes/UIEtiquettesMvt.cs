/*
 * Shows a BonsQuickSelector beside an EtiquettesEditControl and sets up the edit control in one of
 * two ways: SetBons passes an explicit list, vouchers and lines, or, just before each edit, the
 * control is filled from the selector's current movement type and XML filter. The subclasses only
 * preset the selector's movement type.
 */
using System.Windows.Forms;

namespace Mouvements.Etiquettes
{
    public partial class UIEtiquettesMvt : AvForm.VForm
    {
        public UIEtiquettesMvt()
        {
            InitializeComponent();
            // The handler reads the selector each time it runs, so a type or filter changed after
            // construction is used on the next edit. The list, voucher and line arguments are null
            // here.
            etiquettesEditControl1.BeforeEdit += () =>
            {
                etiquettesEditControl1.Init(this.bonsQuickSelector1.SelectedTypeMvt, this.FindForm(), null, null, null, this.bonsQuickSelector1.XMLFilterChoosed,null);
            };
        }

        /// <summary>
        /// Both arrays default to null, so callers may pass only the type and the list.
        /// </summary>
        public void SetBons(norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt typeBon, Listes.ListeAvecBouton liste, string[] bons = null, string[] lignes = null)
        {
            this.etiquettesEditControl1.Init(typeBon, this.FindForm(), liste, bons, lignes);
        }
    }

    /// <summary>
    /// The base constructor has already run InitializeComponent, so this assignment replaces the
    /// default(TypeRealMvt) the designer set.
    /// </summary>
    class UIEtiquettesMvtCde : UIEtiquettesMvt
    {
        public UIEtiquettesMvtCde() : base()
        {
            this.bonsQuickSelector1.SelectedTypeMvt = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.CDE_ACHAT;
        }
    }

    class UIEtiquettesMvtRec : UIEtiquettesMvt
    {
        public UIEtiquettesMvtRec()
            : base()
        {
            this.bonsQuickSelector1.SelectedTypeMvt = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.REC_ACHAT;
        }
    }

    class UIEtiquettesMvtTra : UIEtiquettesMvt
    {
        public UIEtiquettesMvtTra()
            : base()
        {
            this.bonsQuickSelector1.SelectedTypeMvt = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.TRANSFERT;
        }
    }
}
