/*
 * A dialog moves the expected reception date of a batch of records from one date to another. The
 * caller hands over the record ids through SetEnt before the dialog is used. On OK, the two dates,
 * an optional extra filter and those ids go to MetierEntrer.ChangementDateMassif through
 * SGBDM.Action, and a translated message follows. The filter button edits the form's filter
 * component.
 */
using AvForm;
using DesignProgress;
using ExtractionWindow;
using Filters;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using RepGestionBase;

namespace Mouvements
{
	public class ChangeDateCde : VForm
	{
		private List<long> _ListEnt;

		private IContainer components;

		private VButtonTemplate vAnnuler;

		private VButtonTemplate vOk;

		private AvDate avDate1;

		private AvDate avDate2;

		private FiltreBouton filtreBouton1;

		private VLabel vLabel1;

		private VLabel vLabel2;

		private VLabel vLabel3;

		private FrontEndFilterComponent frontEndFilterComponent1;

		public ChangeDateCde()
		{
			InitializeComponent();
			// Limits the extra filter to criteria over modele left-joined with critmod, so the
			// filter can only narrow records by model data.
			frontEndFilterComponent1.FilterQuery("FROM modele LEFT JOIN critmod USING(no_modele)");
		}

		private void vAnnuler_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void vOk_Click(object sender, EventArgs e)
		{
			// If SetEnt was never called, OK does nothing and shows no message.
			if (_ListEnt == null)
			{
				return;
			}
			// Taking .Date drops any time part, so only the calendar day is compared and written.
			DateTime oldDate = avDate1.Date.Date;
			DateTime newdate = avDate2.Date.Date;
            // The dates and filter are copied into locals, so the delegates capture these values
            // rather than reading the controls themselves.
            string filtre = frontEndFilterComponent1.XMLFilter;
			SGBDM.Action(FindForm(), delegate (ContexteFrontEnd c)
			{
				MetierEntrer.ChangementDateMassif(c, oldDate, _ListEnt, filtre, newdate);
			}, delegate (Traitment t)
			{
				MessageBox.Show(FindForm(), LoadPack.Translate("Traitement terminé"));
			});
		}

		internal void SetEnt(List<long> listent)
		{
			_ListEnt = listent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vOk = new VegaControl.Templates.VButtonTemplate();
			this.avDate1 = new AvForm.AvDate();
			this.avDate2 = new AvForm.AvDate();
			this.filtreBouton1 = new ExtractionWindow.FiltreBouton();
			this.vLabel1 = new VegaControl.VLabel();
			this.vLabel2 = new VegaControl.VLabel();
			this.vLabel3 = new VegaControl.VLabel();
			this.frontEndFilterComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
			this.SuspendLayout();
			// 
			// vAnnuler
			// 
			this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
			this.vAnnuler.Location = new System.Drawing.Point(387, 91);
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.TabIndex = 0;
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
			// 
			// vOk
			// 
			this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
			this.vOk.Location = new System.Drawing.Point(306, 91);
			this.vOk.Name = "vOk";
			this.vOk.TabIndex = 1;
			this.vOk.UseVisualStyleBackColor = true;
			this.vOk.Click += new System.EventHandler(this.vOk_Click);
			// 
			// avDate1
			// 
			this.avDate1.BackColor = System.Drawing.SystemColors.Control;
			this.avDate1.DateMin = null;
			this.avDate1.Location = new System.Drawing.Point(116, 23);
			this.avDate1.Name = "avDate1";
			this.avDate1.Size = new System.Drawing.Size(101, 21);
			this.avDate1.TabIndex = 2;
			// 
			// avDate2
			// 
			this.avDate2.BackColor = System.Drawing.SystemColors.Control;
			this.avDate2.DateMin = null;
			this.avDate2.Location = new System.Drawing.Point(360, 23);
			this.avDate2.Name = "avDate2";
			this.avDate2.Size = new System.Drawing.Size(101, 21);
			this.avDate2.TabIndex = 3;
			// 
			// filtreBouton1
			// 
			this.filtreBouton1.BackColor = System.Drawing.SystemColors.Control;
			this.filtreBouton1.ButtonType = ExtractionWindow.FiltreBouton.FilterButtonType.Secondary;
			this.filtreBouton1.FilterComponent = this.frontEndFilterComponent1;
			this.filtreBouton1.Location = new System.Drawing.Point(116, 50);
			this.filtreBouton1.Name = "filtreBouton1";
			this.filtreBouton1.Size = new System.Drawing.Size(97, 33);
			this.filtreBouton1.TabIndex = 4;
			// 
			// vLabel1
			// 
			this.vLabel1.Location = new System.Drawing.Point(10, 21);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(100, 23);
			this.vLabel1.TabIndex = 5;
			this.vLabel1.Text = "Date actuelle";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vLabel2
			// 
			this.vLabel2.Location = new System.Drawing.Point(272, 21);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(82, 23);
			this.vLabel2.TabIndex = 6;
			this.vLabel2.Text = "Nouvelle date";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vLabel3
			// 
			this.vLabel3.Location = new System.Drawing.Point(10, 50);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(100, 33);
			this.vLabel3.TabIndex = 7;
			this.vLabel3.Text = "Filtre additionnel";
			this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frontEndFilterComponent1
			// 
			this.frontEndFilterComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.None;
			this.frontEndFilterComponent1.Name_OwnedFilter = "";
			this.frontEndFilterComponent1.No_OwnedFilter = "";
			this.frontEndFilterComponent1.XMLFilter = "";
			// 
			// ChangeDateCde
			// 
			this.AcceptButton = this.vOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vAnnuler;
			this.ClientSize = new System.Drawing.Size(474, 126);
			this.Controls.Add(this.vLabel3);
			this.Controls.Add(this.vLabel2);
			this.Controls.Add(this.vLabel1);
			this.Controls.Add(this.filtreBouton1);
			this.Controls.Add(this.avDate2);
			this.Controls.Add(this.avDate1);
			this.Controls.Add(this.vOk);
			this.Controls.Add(this.vAnnuler);
			this.Name = "ChangeDateCde";
			this.Text = "Change une date prévisionnelle de réception par une autre date";
			this.ResumeLayout(false);

		}
	}
}
