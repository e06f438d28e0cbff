using System;
using DesignProgress;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using TemplateObjet;
using TemplateRecord.Block;

namespace Mouvements.Mvt
{
	/// <summary>
	/// Action qui clôture le mouvement en cours (il ne se modifie plus), l'enregistre avec ses
	/// lignes, puis ferme la fenêtre.
	/// </summary>
	internal class ClotureMVTTra : ActionSimple<MetierMvt>
	{
		public ClotureMVTTra()
		{
			EvActionBouton += delegate
			{
				System.Windows.Forms.Form form = FindForm() ?? _GetMetier as System.Windows.Forms.Form;
				Traitment traitment = new ProgressTraitment();
				traitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
				{
					ContexteFrontEnd contexte = new ContexteFrontEnd((ProgressTraitment)Source);
					Metier.Cloture();
					Metier.Sauvegarde(contexte, true);
				};
				traitment.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null && form != null) form.Close();
				};
				traitment.BeginExecute(form, Array.Empty<object>());
			};
		}
	}
}
