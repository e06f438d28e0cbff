/*
 * A button action that runs the movement save through a Traitment job, passes the reference from
 * RetourRef to SetNo, and on success calls ForceNew on the MvtChoix block and clicks it.
 */
using System;
using DesignProgress;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using RepMetier;
using TemplateObjet;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;

namespace Mouvements.Mvt
{
	internal class NextMVTTra : ActionSimple<MetierMvt>
	{
		private readonly ParametreIBlock _MvtChoix;

		public NextMVTTra(ParametreIBlock MvtChoix)
		{
			_MvtChoix = MvtChoix;
			// Each click builds a new Traitment whose process handler saves through a front-end
			// context made from the progress source.
			EvActionBouton += delegate
			{
				Traitment traitment = new Traitment();
				traitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
				{
					ContexteFrontEnd contexte = new ContexteFrontEnd((ProgressTraitment)Source);
					((CMetier)(object)base.Metier).Sauvegarde((ContexteMetier)contexte, true);
					_GetMetier.SetNo(((CMetier)(object)base.Metier).RetourRef());
				};
				traitment.TraitmentComplete += OnTraitmentComplete;
				// The job is parented to the owning form, or to _GetMetier when it is a Form, with
				// no arguments.
				traitment.BeginExecute(FindForm() ?? _GetMetier as System.Windows.Forms.Form, Array.Empty<object>());
			};
		}

		/// <summary>
		/// Runs after the background save ends. On an error the current movement is kept and
		/// ExceptionHandled is left unchanged.
		/// </summary>
		private void OnTraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error != null)
			{
				return;
			}
			((MvtChoix)(object)_MvtChoix.Block).ForceNew();
			_MvtChoix.PerformClick();
		}
	}
}
