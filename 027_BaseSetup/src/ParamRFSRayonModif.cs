/*
 * A WinForms record screen for creating or editing a "rayon" row, built on RecordMetier overrides.
 * Creation or loading sets _MetierRayon, DataLoaded copies its code, label and HS code into the
 * three text boxes, and each box's TextChanged handler writes edits back into it. CheckData
 * delegates validation to that object and marks the failing box. References carry an "R" prefix in
 * use, which LoadData and DeletingData strip before calling the base class and WritingData
 * restores after saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using norteRo.Metier.BaseSetup;
using VegaControl;
using AvForm;
using AvForm.FormFlottante;
using DesignProgress;
using LienSGBDM;
using LienSGBDM.UIs;
using LoadResources;
using Parametre;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;
using TemplateRecord;
using logger;

namespace BaseSetup
{
	public partial class ParamRFSRayonModif : RecordMetier
	{
		#region Variables locales
		#endregion

		#region Constructeur de classe
		public ParamRFSRayonModif()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Generate Code
		#endregion

		#region Methodes de SAISIE

		protected override string GetSQLTableName()
		{
			return "rayon";
		}
		
		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un nouveau rayon");
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Mise à jour d'un rayon");
		}

		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation ();
			vGroupMain.Text = LoadPack.Translate("Nouveau rayon");
		}

		protected override CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
		{
			// Loads the existing row by the stripped reference text, passing the plugins gathered
			// from the tab forms.
			_MetierRayon = MetierRayon.LoadFromRayon(new ContexteFrontEnd(LoadingTraitment),Convert.ToString(_Reference), _RecherchePluginMetier());
			return _MetierRayon;
		}

		protected override CMetier CreationMetier()
		{
			_MetierRayon = new MetierRayon(_RecherchePluginMetier());
			return _MetierRayon;
		}

		protected override void PrepareData()
		{
			base.PrepareData ();
		}

		protected override void DataLoaded(object LoadedData)
		{
			//Sert a permettre d'afficher le nom du rayon dans le titre
			vGroupMain.Text += " " + _MetierRayon.GetRayonLibelle();
			// Each assignment raises the box's TextChanged handler, which writes the same value
			// back into _MetierRayon.
			vTextBoxCodeR.Text = _MetierRayon.GetRayonCodeRayon();
			vTextBoxRayon.Text = _MetierRayon.GetRayonLibelle();
			schemaTextBoxCodeDouane.Text = _MetierRayon.GetRayonHSCode();
			// A non-empty reference means an existing record, so its code is locked against
			// editing.
			if(_Reference.ToString()!="")
			{
				vTextBoxCodeR.Enabled=false;
			}
		}

		protected override bool CheckData()
		{
			return _MetierRayon.CheckData(new ContexteFrontEnd(new ProgressTraitment(null)), delegate(object sender, RepMetier.CMetier.CheckDataEventArgs e)
			{
				// Error 1 marks the label box and error 2 the code box; other codes show nothing
				// here.
				switch(e.Erreur)
				{
						/// - 1 : The field libelle is mandatory
						/// - 2 : The field Rayon is mandatory
					case 1:
						new VCtrlHotSpot(vTextBoxRayon ,LoadPack.Translate("Champ obligatoire")+" : "+LoadPack.Translate("Rayon")); break;
					case 2:
						new VCtrlHotSpot(vTextBoxCodeR ,LoadPack.Translate("Champ obligatoire")+" : "+LoadPack.Translate("Code rayon")); break;

				}
			});
		}

		protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
		{
			//Transforme les references de formule pour les supprimer
			List<object> TabFormule = new List<object>();
			for(int i=0; i<reference.Length; i++)
			{
				// Only strings starting with 'R' are kept; all other references are left out of
				// the deletion.
				if(reference[i] is string && ((string)reference[i])[0] == 'R')
				{
					// TrimStart drops every leading 'R' or 'F', so "R12" and "RF12" both become
					// "12".
					TabFormule.Add(((string)reference[i]).TrimStart(new char[]{'R','F'}));
				}
			}
			base.DeletingData (DeleteTraitment, TabFormule.ToArray(), Quarantaine);
		}

		public override void LoadData(object Ref, bool Clone = false, string NamePluginsAddons = "")
		{
			//Traite les references soit FRA soit R
			Ref = Ref.ToString().TrimStart(new char[]{'R','F'});
			base.LoadData (Ref, Clone, NamePluginsAddons);
		}

		private List<PluginMetier> _RecherchePluginMetier()
		{
			List<PluginMetier> retour = new List<PluginMetier>();
			// Only tab forms implementing IPluginMetier contribute plugins; with none the list is
			// empty.
			foreach(TabForm f in vContainer.TabForms)
			{
				if(f is IPluginMetier)
				{
					retour.AddRange(((IPluginMetier)f).PluginMetiers);
				}
			}
			return retour;
		}

		protected override void WritingData(Traitment WritingTraitment, object Data)
		{
			//Mode design
			if(Params.DesignMode)
			{
				// In design mode nothing is written and _Reference keeps its prefix state.
				return;
			}
			base.WritingData (WritingTraitment, Data);

			// Makes a single "R" prefix: "12" and "R12" both give "R12".
			_Reference = "R" + Convert.ToString(_Reference).TrimStart('R');

		}
		#endregion

		#region Events
		private void vTextBoxRayon_TextChanged(object sender, EventArgs e)
		{
			// Relies on _MetierRayon being set before the box text changes.
			_MetierRayon.SetRayonLibelle(vTextBoxRayon.Text);
		}

		private void vTextBoxCodeR_TextChanged(object sender, EventArgs e)
		{
			_MetierRayon.SetRayonCodeRayon(vTextBoxCodeR.Text);
		}

		protected MetierRayon _MetierRayon;

		private void schemaTextBoxCodeDouane_TextChanged(object sender, EventArgs e)
		{
			_MetierRayon.SetRayonHSCode(schemaTextBoxCodeDouane.Text);
		}
		#endregion
	}
}
