/*
 * Dialog that collects slip edition settings on one tab and record filters on another, then either
 * previews the report or saves the same settings as a scheduled task. The base dialog holds the
 * controls and the button logic. It leaves the slip type to InitTypeBon and the report object to
 * CreateBon, and both are empty in the base. UIBonsLivEdit fills in both hooks for reception
 * slips. The shared extract component is both the configurator's filter source and the origin of
 * the filter copied into the report or task, so both buttons read the filters tab as it stands
 * when clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using RepCommon;

using LienSGBDM;
using logger;
using System.Linq;
using AvForm;
using VegaControl;
using VReport;

namespace Mouvements.Editions
{
	/// <summary>
	/// Base edition dialog; used alone, its Editer button never previews because CreateBon returns
	/// null.
	/// </summary>
	class UIBonsEdit : VForm
	{
		private System.ComponentModel.IContainer components;
		private VegaControl.Templates.VButtonTemplate vAnnuler;
		private VegaControl.Templates.VButtonTemplate vEdition;
		private AvForm.FormFlottante.ConteneurTabForm conteneurTabForm1;
		private VegaControl.VTabPage tabPage1;
		private VegaControl.VTabPage tabPage2;
		private ExtractionWindow.FiltersControl filtersControl1;
		private ExtractionWindow.FrontEndFilterComponent extractComponent1;
		protected CronDesigner.LocalControls.BonEditConfigurator bonEditConfigurator1;
		private VegaControl.Templates.VButtonTemplate vButtonTemplate3;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vEdition = new VegaControl.Templates.VButtonTemplate();
			this.conteneurTabForm1 = new AvForm.FormFlottante.ConteneurTabForm();
			this.tabPage1 = new VegaControl.VTabPage();
			this.bonEditConfigurator1 = new CronDesigner.LocalControls.BonEditConfigurator();
			this.tabPage2 = new VegaControl.VTabPage();
			this.filtersControl1 = new ExtractionWindow.FiltersControl();
			this.extractComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
			this.vButtonTemplate3 = new VegaControl.Templates.VButtonTemplate();
			this.conteneurTabForm1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// vAnnuler
			// 
			this.vAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vAnnuler.ButtonTemplate = ((VegaControl.Templates.VButtonTemplateType)(2));
			this.vAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vAnnuler.IconSize = 32;
			this.vAnnuler.Image = null;
			this.vAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vAnnuler.ImageFromIconPack = "Annuler";
			this.vAnnuler.Location = new System.Drawing.Point(569, 500);
			this.vAnnuler.MultiLineLabel = true;
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.Size = new System.Drawing.Size(75, 23);
			this.vAnnuler.TabIndex = 6;
			this.vAnnuler.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vButtonTemplate1_Click);
			// 
			// vEdition
			// 
			this.vEdition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vEdition.ButtonTemplate = ((VegaControl.Templates.VButtonTemplateType)(11));
			this.vEdition.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vEdition.IconSize = 32;
			this.vEdition.Image = null;
			this.vEdition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vEdition.ImageFromIconPack = "imprimer";
			this.vEdition.Location = new System.Drawing.Point(488, 500);
			this.vEdition.MultiLineLabel = true;
			this.vEdition.Name = "vEdition";
			this.vEdition.Size = new System.Drawing.Size(75, 23);
			this.vEdition.TabIndex = 5;
			this.vEdition.Text = "&Editer";
			this.vToolTip.SetToolTip(this.vEdition, "Valide les modifications et prépare l'impression des informations");
			this.vEdition.UseVisualStyleBackColor = true;
			this.vEdition.Click += new System.EventHandler(this.vButtonTemplate2_Click);
			// 
			// conteneurTabForm1
			// 
			this.conteneurTabForm1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.conteneurTabForm1.Controls.Add(this.tabPage1);
			this.conteneurTabForm1.Controls.Add(this.tabPage2);
			this.conteneurTabForm1.Location = new System.Drawing.Point(12, 12);
			this.conteneurTabForm1.Name = "conteneurTabForm1";
			this.conteneurTabForm1.SelectedIndex = 0;
			this.conteneurTabForm1.Size = new System.Drawing.Size(634, 479);
			this.conteneurTabForm1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.conteneurTabForm1, "");
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.bonEditConfigurator1);
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(626, 452);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Paramétrage général";
			this.vToolTip.SetToolTip(this.tabPage1, "");
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// bonEditConfigurator1
			// 
			this.bonEditConfigurator1.BackColor = System.Drawing.SystemColors.Control;
			this.bonEditConfigurator1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bonEditConfigurator1.Filters = null;
			this.bonEditConfigurator1.Location = new System.Drawing.Point(3, 3);
			this.bonEditConfigurator1.Name = "bonEditConfigurator1";
			this.bonEditConfigurator1.NoCollection = "";
			this.bonEditConfigurator1.SelectedBons = new RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon[0];
			this.bonEditConfigurator1.SelectTypeBon = false;
			this.bonEditConfigurator1.Size = new System.Drawing.Size(620, 446);
			this.bonEditConfigurator1.TabIndex = 0;
			this.bonEditConfigurator1.TBon = RepCommon.TypeBon.Commande;
			this.bonEditConfigurator1.TEditionBon = ((RepGestionBase.Utilitaire.TacheCron.CronArgsBon.TypeEditionBon)(0));
			this.vToolTip.SetToolTip(this.bonEditConfigurator1, "");
			this.bonEditConfigurator1.TraPrixHT = false;
			this.bonEditConfigurator1.TraPrixRec = false;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.filtersControl1);
			this.tabPage2.Location = new System.Drawing.Point(4, 23);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(626, 452);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Filtres";
			this.vToolTip.SetToolTip(this.tabPage2, "");
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// filtersControl1
			// 
			this.filtersControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
			this.filtersControl1.ExtractComponent = this.extractComponent1;
			this.filtersControl1.Location = new System.Drawing.Point(6, 6);
			this.filtersControl1.MinimumSize = new System.Drawing.Size(507, 135);
			this.filtersControl1.Name = "filtersControl1";
			this.filtersControl1.Size = new System.Drawing.Size(617, 446);
			this.filtersControl1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.filtersControl1, "");
			// 
			// extractComponent1
			// 
			this.extractComponent1.IncludeQuarantineDatas = ((Filters.Extractor.Filters.QuarantineState)(0));
			this.extractComponent1.Name_OwnedFilter = "";
			this.extractComponent1.No_OwnedFilter = "";
			this.extractComponent1.XMLFilter = "";
			// 
			// vButtonTemplate3
			// 
			this.vButtonTemplate3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplate3.ButtonTemplate = ((VegaControl.Templates.VButtonTemplateType)(12));
			this.vButtonTemplate3.IconSize = 32;
			this.vButtonTemplate3.Image = null;
			this.vButtonTemplate3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplate3.Location = new System.Drawing.Point(390, 500);
			this.vButtonTemplate3.MultiLineLabel = true;
			this.vButtonTemplate3.Name = "vButtonTemplate3";
			this.vButtonTemplate3.Size = new System.Drawing.Size(92, 23);
			this.vButtonTemplate3.TabIndex = 7;
			this.vButtonTemplate3.Text = "&Programmer";
			this.vToolTip.SetToolTip(this.vButtonTemplate3, "Transforme cette demande en tâche automatique");
			this.vButtonTemplate3.UseVisualStyleBackColor = true;
			this.vButtonTemplate3.Click += new System.EventHandler(this.vButtonTemplate3_Click);
			// 
			// UIBonsEdit
			// 
			this.AcceptButton = this.vEdition;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.vAnnuler;
			this.ClientSize = new System.Drawing.Size(656, 535);
			this.Controls.Add(this.vButtonTemplate3);
			this.Controls.Add(this.conteneurTabForm1);
			this.Controls.Add(this.vEdition);
			this.Controls.Add(this.vAnnuler);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(662, 567);
			this.Name = "UIBonsEdit";
			this.Text = "Editions des bons";
			this.vToolTip.SetToolTip(this, "");
			this.Shown += new System.EventHandler(this.UIBonsCdeEdit_Shown);
			this.conteneurTabForm1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Filters is linked after InitializeComponent, which sets it to null, so the configurator
		/// and the filters tab share one component. InitTypeBon runs last so an override can
		/// replace designer defaults such as TBon = Commande.
		/// </summary>
		public UIBonsEdit()
		{
			InitializeComponent();
			bonEditConfigurator1.Filters = extractComponent1;
			InitTypeBon();
		}

		/// <summary>
		/// Each element of SelectedBons must itself be an object[] whose first item is a slip
		/// number, else the foreach cast or ToString throws; for example {{"B12"},{"B13"}} gives
		/// two ranges. An empty array leaves no selection, which the Editer button then refuses.
		/// </summary>
		public void PreSelect(string NoCollection, object[] SelectedBons)
		{
			bonEditConfigurator1.NoCollection = NoCollection;

			List<RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon> l = new List<RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon>();
			foreach (object[] p in SelectedBons)
			{
				l.Add(new RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon(p[0].ToString()));
			}

			bonEditConfigurator1.SelectedBons = l.ToArray();
		}

		/// <summary>
		/// Hook for subclasses to set the slip type and title; empty here.
		/// </summary>
		protected virtual void InitTypeBon()
		{
		}

		private void vButtonTemplate1_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Reads the two per-user price flags only outside design mode. Running on Shown means
		/// these values replace the designer's false defaults each time the dialog opens.
		/// </summary>
		private void UIBonsCdeEdit_Shown(object sender, EventArgs e)
		{
			bonEditConfigurator1.Focus();

            if (!Parametre.Params.DesignMode)
            {
                bonEditConfigurator1.TraPrixHT = Parametre.CurrentUser.Params.GetBool("BTI_MPPV");
                bonEditConfigurator1.TraPrixRec = Parametre.CurrentUser.Params.GetBool("BTI_PrixRec");
            }
		}

		/// <summary>
		/// Returns the report object for the current selection; a null result makes the Editer
		/// button skip the preview silently.
		/// </summary>
		protected virtual EditionsSpec.Bons.Bons CreateBon(TemplateObjet.ParamsControl.IParamsValues UserParam, Filters.FilterComponent Filters, string NoCollection, RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon[] NoBons)
		{
			return null;
		}


		private void vButtonTemplate2_Click(object sender, EventArgs e)
		{
			// Refuses to print with no slip selected: the translated error is logged and shown.
			if (bonEditConfigurator1.SelectedBons.Length == 0)
			{
				logger.PolarisLogs.logs.AddError(new Exception(LoadResources.LoadPack.Translate("Vous devez choisir des bons à éditer !")));
				MessageBox.Show(this.FindForm(), LoadResources.LoadPack.Translate("Vous devez choisir des bons à éditer !"), LoadResources.LoadPack.Translate("Avertissement"));
				return;
			}

			// Only reached with at least one selected slip.
			EditionsSpec.Bons.Bons b = CreateBon(Parametre.CurrentUser.Params, extractComponent1, bonEditConfigurator1.NoCollection, bonEditConfigurator1.SelectedBons);
			if (b != null)
			{
                // Raw filter, edition parameters and edition type are copied onto the report after
                // it is built, before preview.
                b.Filter.RAWFilter = extractComponent1.RAWFilter;
				b.Params = bonEditConfigurator1.ParamEdition;
				b.TypeBon = bonEditConfigurator1.TEditionBon;
				LienSGBDM.Impressions.VReporter.BuildAndPreview(this, b, LoadResources.LoadPack.CurrentCulture);
			}
		}

		/// <summary>
		/// Saves the configurator state into task arguments instead of printing, so scheduled runs
		/// reuse this dialog's settings.
		/// </summary>
		private void vButtonTemplate3_Click(object sender, EventArgs e)
		{
            RepGestionBase.Utilitaire.TacheCron.CronArgsBon ca = new RepGestionBase.Utilitaire.TacheCron.CronArgsBon();
            bonEditConfigurator1.SaveTo(ca);

			// Task report name is the translated description of the slip type with the literal
			// suffix "-{y}-{m}-{d}-{h}-{i}" appended as-is.
			ca.ReportOptions.Name = LoadResources.LoadPack.StringFormat("Bons de {0}", TemplateObjet.EnumDescription.ReturnDescription(ca.TBon)) + "-{y}-{m}-{d}-{h}-{i}";
			ca.ReportOptions.Filters = extractComponent1.XMLFilter;

			// The filter is stored as XML so the task can rebuild it without this form.
			CronDesigner.CronTab.CreateNewCronTask(this, PlugIns.PluginManager.DefaultManager.SearchCronTaskByEntryName("EditionsSpec|EditionsSpec.Cron.EditBon"), ca.ToXml());

		}
	}

	/// <summary>
	/// Reception slip variant: movement slip type and BonsLivraison report.
	/// </summary>
	internal class UIBonsLivEdit : UIBonsEdit
	{
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			this.bonEditConfigurator1.SelectedBons = new RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon[0];
			this.bonEditConfigurator1.Size = new System.Drawing.Size(620, 438);
			this.vToolTip.SetToolTip(this.bonEditConfigurator1, "");
			this.ClientSize = new System.Drawing.Size(656, 527);
			this.MinimumSize = new System.Drawing.Size(662, 559);
			this.Name = "UIBonsLivEdit";
			this.vToolTip.SetToolTip(this, "");
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		
		protected override void InitTypeBon()
		{
			bonEditConfigurator1.TBon = TypeBon.Mouvement;
			this.Text = LoadResources.LoadPack.Translate("Edition des bons de réception");
		}


		/// <summary>
		/// Builds a reception slip report from the arguments, so Editer always reaches the preview.
		/// </summary>
		protected override EditionsSpec.Bons.Bons CreateBon(TemplateObjet.ParamsControl.IParamsValues UserParam, Filters.FilterComponent Filters, string NoCollection, RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon[] NoBons)
		{
			EditionsSpec.Bons.Bons b = new EditionsSpec.Bons.BonsLivraison(UserParam, Filters, NoCollection, NoBons);
		  return b;
		}
	}
}
