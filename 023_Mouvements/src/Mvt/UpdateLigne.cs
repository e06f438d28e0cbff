/*
 * Fills an order-transfer grid from the MajCde business object, filtered by the tracking mode in
 * vModeleSuivie and the date in avDateRef. A model change on the business object, a new tracking
 * mode or a new date each rerun _CalculSaisie, which sets the grid's sizes and units and then
 * loads the rows through SGBDM.Action. Saving sets flag and raises the business object's virtual
 * save, so later reloads put the cursor in the first editable cell.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using TemplateRecord.Block;
using MajCde = norteRo.Metier.Mouvement.MetierMvt.MajCde;

namespace Mouvements.Mvt;

public partial class UpdateLigne : VBlockSaisie, IBlockSaisie<MajCde>, IBlockSaisie
{
	/// <summary>
	/// Set only by ActionEnregistrement and never reset here, so every reload after the first save
	/// refocuses the grid.
	/// </summary>
	private bool flag;

	public UpdateLigne()
	{
		InitializeComponent();
		// Items of this combo are later cast to MetierModele.ModeleSuivi?, so the enumeration must
		// name that type.
		vModeleSuivie.Enumeration = "norteRo.Metier.Mouvement.MetierModele+ModeleSuivi, piu-GestionStock";
		EvBoutonAction += delegate(object sender, EventArgBoutonAction e)
		{
			e.BoutonAction = BoutonAction.Enregistrer;
		};
		EvMetierInit += delegate(object sender, EventArgData e)
		{
			Metier.EvChangedModele += delegate(object sender2, EventArgs e2)
			{
				if (FindForm() != null && Visible)
				{
					// Defers the reload to the UI message loop, and only while the block is
					// visible on a form.
					BeginInvoke(new ThreadStart(delegate
					{
						_CalculSaisie();
					}));
				}
			};
		};
	}

	public MajCde Metier => (MajCde)(object)_GetMetier.Metier!;

	private void _CalculSaisie()
	{
		// Guards reloads triggered before a business object is attached.
		if (_GetMetier == null || Metier == null)
		{
			return;
		}
		browseTransfertCde1.AfficheGt(Metier.GetTailles());
		browseTransfertCde1.SystemeMetrique = Metier.GetModeleUnite();
		browseTransfertCde1.Taille = Metier.GetModeleTailleEnAchat();
		browseTransfertCde1.TailleConvert = Metier.GetModeleTailleEnVente();
		// Mode and date are read on the UI thread before the load delegate runs; a null mode means
		// no selection.
		MetierModele.ModeleSuivi? modele = (MetierModele.ModeleSuivi?)vModeleSuivie.SelectedItem;
		DateTime date = avDateRef.Date.Date;
		SGBDM.Action(FindForm(), delegate(ContexteFrontEnd c)
		{
			browseTransfertCde1.Liste = Metier.GetMagasinCdes(c, modele, date);
		}, delegate(DesignProgress.Traitment t)
		{
			((Listes.ListeAvecBouton)browseTransfertCde1).GeneListeNonThread();
			if (flag)
			{
				((Listes.BListView)browseTransfertCde1).Selected = 1;
				((Listes.BListView)browseTransfertCde1).ColSelect = 2;
				((Control)browseTransfertCde1).Focus();
				((Listes.BListView)browseTransfertCde1).EditPremiereCase();
			}
		}, null, true);
	}

	public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
	{
		flag = true;
		Metier.OnEvSauveVirtual();
		return false;
	}

	public override bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData)
	{
		// F3 is the key shown on the vChoixSolde caption.
		if (keyData == Keys.F3)
		{
			((Control)browseTransfertCde1).Focus();
			((Listes.BListView)browseTransfertCde1).Selected = 1;
			((Listes.BListView)browseTransfertCde1).ColSelect = 2;
			((Listes.BListView)browseTransfertCde1).EditPremiereCase();
			return true;
		}
		return base.OnProcessCmdKeyInterne(ref msg, keyData);
	}

	private void vModeleSuivie_SelectedIndexChanged(object sender, EventArgs e)
	{
		// With no selection, GetValueOrDefault yields the enum's default, so the date stays
		// disabled unless ParDate is chosen.
		avDateRef.Enabled = ((MetierModele.ModeleSuivi?)vModeleSuivie.SelectedItem).GetValueOrDefault() == MetierModele.ModeleSuivi.ParDate;
		_CalculSaisie();
	}

	private void avDateRef_DataChanged(object sender, EventArgs e)
	{
		_CalculSaisie();
	}
}
