using System;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using Mouvements.Utilitaires;

namespace Mouvements
{
	/// <summary>
	/// Saisie du coefficient de taxe d'entrée sur le territoire.
	/// </summary>
	partial class ChangementCoef : AvForm.VForm
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Constructeur
		/// </summary>
		public ChangementCoef()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Read by the caller after OK; it is the spin box value, 1 unless changed.
		/// </summary>
		public decimal Coef
		{
			get
			{
				return vCoefPa.Value;
			}
		}

		private void vAnnuler_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void vOk_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private decimal[] _Values;
		private int _TagValeurs;
		/// <summary>
		/// The calculator is seeded with the inputs kept from the last accepted run, so reopening
		/// it shows them again; the coefficient and those inputs are only replaced when it closes
		/// with OK.
		/// </summary>
		private void vCal_Click(object sender, EventArgs e)
		{
			Mouvements.Utilitaires.CalCulCoef tbf = new CalCulCoef();

			tbf.ApresParentReactive += (sender2, e2) =>
			{
				if (tbf.DialogResult == DialogResult.OK)
				{
					vCoefPa.Value = tbf.Coef;
					this._Values = tbf.GetValues(ref _TagValeurs);
				}
			};
			tbf.SetValues(this._Values);
			tbf.ShowOwned(this.FindForm());
		}
	}
}
