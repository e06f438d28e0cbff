/*
 * A quantity-entry list with store and level columns, supplier catalogue, purchase and retail
 * price columns, a computed Total column and a totals line. The constructor sets the column
 * formatters and registers the input controls. The edit handler then recomputes each row's Total
 * from the columns placed after Total. For rows tagged 4 it also fills the totals line with
 * quantities and price-weighted sums. The SystemeMetrique, Taille and TailleConvert setters push
 * unit settings into the shared quantity and money controls, which GetQte and the price formatters
 * use for their conversions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using Listes;
using AvTextBox;
using RepCommon;
using Parametre;

namespace Mouvements.SaisieLignes
{
	partial class BrowseQte : Listes.ListeAvecBouton
	{
		#region Champs privés
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Converts purchase-side amounts: _AfficherPa uses it for display, and the edit handler
		/// uses its inverse for both the PA and PCF totals.
		/// </summary>
		private AvTextBox.AvRControlMonetaire _AvRControlMonetairePa = new AvTextBox.AvRControlMonetaire();
		private Listes.BColumnHeader bQteMagasin;
		private Listes.BColumnHeader bQteNiveau;
		/// <summary>
		/// Converts retail amounts; its Taille is never set directly but recomputed from BasePv
		/// times TailleConvert in the property setters.
		/// </summary>
		private AvTextBox.AvRControlMonetaire _AvRControlMonetairePv = new AvTextBox.AvRControlMonetaire();
		private Listes.BColumnHeader bQtePCF;
		private Listes.BColumnHeader bQteMultiNet;
		private Listes.BColumnHeader bQtePVTTC;
		private Listes.BColumnHeader bQtePA;
		private Listes.BColumnHeader bQteMultiBrut;
		private Listes.BColumnHeader bQteNbColis;
		/// <summary>
		/// Its Index is the boundary: every column with a greater index is treated as a quantity
		/// column, summed per row and auto-totalled.
		/// </summary>
		public Listes.BColumnHeader bQteTotal;
		public Listes.BColumnHeader bQteInfo;
		private Listes.BColumnHeader bQteDerPA;
		internal Listes.CouleurAnalyse _CouleurAnalyse = new Listes.CouleurAnalyse();
		/// <summary>
		/// Holds the unit system returned by SystemeMetrique and drives the quantity text built by
		/// GetQte.
		/// </summary>
		private Listes.AvRControlQte _AvRControlQte = new Listes.AvRControlQte();

		#endregion Champs privés

		#region Constructeur

		public BrowseQte()
		{
			//Initialisatione design
			InitializeComponent();

			// The last-purchase-price column gets the purchase-price format and formatter, then
			// starts hidden.
			Browse.AutoFormat.ForceFormat(bQteDerPA, Browse.FormatHeaderType.Monetaire_HT_Entete_PA, new string[] { "" });
			bQteDerPA.procStyle = _AfficherPa;
			bQteDerPA.Cacher();
			FenetrePop = false;

			//Formatage des Entêtes
			Browse.AutoFormat.ForceFormat(bQteMagasin, Browse.FormatHeaderType.Magasins, new string[] { "" });
			// A non-negative b[1] is formatted as a store by PMagasin; otherwise b[2] is shown as
			// plain text, e.g. b[1] = -1 displays b[2].ToString().
			bQteMagasin.procStyle = delegate (TemplateObjet.ParamsControl.IParamsValues a, IDonneeTransform d, object[] b)
			{ return Convert.ToInt32(b[1]) >= 0 ? RepCommon.ProcedureFormatage.PMagasin(a, d, b) : b[2].ToString(); };

			Browse.AutoFormat.ForceFormat(bQteNiveau, Browse.FormatHeaderType.Niveau, new string[] { "", "", "", "" });

			Browse.AutoFormat.ForceFormat(bQtePCF, Browse.FormatHeaderType.Monetaire_HT_Entete_PA, new string[] { "" });
			bQtePCF.procStyle = this._AfficherPa;

			Browse.AutoFormat.ForceFormat(bQtePA, Browse.FormatHeaderType.Monetaire_HT_Entete_PA, new string[] { "" });
			bQtePA.procStyle = this._AfficherPa;

			Browse.AutoFormat.ForceFormat(bQtePVTTC, Browse.FormatHeaderType.Monetaire_HT_Entete_PA, new string[] { "" });
			bQtePVTTC.procStyle = this._AfficherPv;

			//Informations
			Browse.AutoFormat.ForceFormat(bQteInfo, Browse.FormatHeaderType.Informartion, new string[] { "" });
			// Shows only the second element of the cell data as text.
			bQteInfo.procStyle = delegate (IParamsValues a, RepCommon.IDonneeTransform d, object[] b)
			{ return Convert.ToString(b[1]); };

			bQteTotal.FormatChamp = (Alignement.Integer | Alignement.doubleAligne);
			bQteTotal.procStyle = RepCommon.ProcedureFormatage.PSaisieMetrique;

			// The quantity control rejects negative input; the colis control registered last has
			// zero decimals.
			_AvRControlQte.NegatifAutorise = false;
			ControlSaisies.Add(_AvRControlQte);
			ControlSaisies.Add(_AvRControlMonetairePa);
			ControlSaisies.Add(new AvRControlNumerique(2));
			ControlSaisies.Add(_AvRControlMonetairePv);
			ControlSaisies.Add(_AvRColis);

			// After the list is built, the quantity columns are flagged for auto-totals; each cell
			// edit triggers a full recomputation.
			ApresConstructionListe += new EventBrowse(BrowseQte_ApresConstructionListe);
			EvColonneEdit += new PEdit(BrowseQte_EvColonneEdit);
			_LongTime = false;

			//Couleur des lignes
			_CouleurAnalyse.InitList(this, 2, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 9);
		}

		#endregion Constructeur

		#region Interne

		/// <summary>
		/// Reader[0] must be a boxed decimal or the cast throws; it is converted through the
		/// purchase control, and Reader[1] is passed through unchanged to PPrix.
		/// </summary>
		private string _AfficherPa(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			return RepCommon.ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { _AvRControlMonetairePa.GetConvertion((decimal)Reader[0]), Reader[1] });
		}

		/// <summary>
		/// Same as _AfficherPa but converts through the retail control.
		/// </summary>
		private string _AfficherPv(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
		{
			return RepCommon.ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { _AvRControlMonetairePv.GetConvertion((decimal)Reader[0]), Reader[1] });
		}

		private AvTextBox.AvRControlNumerique _AvRColis = new AvRControlNumerique(0);

		/// <summary>
		/// Example: a row tagged 4 with 3 and 2 in the two columns after Total and a PV value of 10
		/// gets Total 5 and adds 50 to TotalNet.
		/// </summary>
		private void BrowseQte_EvColonneEdit(object sender, EventArgsEdit e)
		{
			decimal TotalNet = 0;
			decimal TotalBrut = 0;
			decimal TotalPA = 0;
			int TotalQte = 0;
			Dictionary<int, int> QteNiveau = new Dictionary<int, int>();
			object Unite = null;

			foreach (BListViewItem b in Items)
			{
				// Row Tag must be an int; only rows tagged 4 feed the totals line, but every row
				// gets its own Total.
				int a = (int)b.Tag;
				int Total = 0;
				foreach (BColumnHeader v in Columns)
					if (v.Index > bQteTotal.Index && v.Index < Columns.Count)
					{
						// The first element of the cell data is parsed as an integer, so
						// non-integer text throws FormatException.
						int Qte = int.Parse(((Object[])b.data[v.Index].Donnees)[0].ToString());
						Total += Qte;

						if (a == 4)
						{
							if (!QteNiveau.ContainsKey(v.Index))
							{
								QteNiveau.Add(v.Index, Qte);
							}
							else
							{
								// Per-column sums are kept by column index and written straight
								// into the totals line.
								QteNiveau[v.Index] += Qte;
							}
						}
					}
				b.data[bQteTotal.Index].donnee = GetQte(Total);
				if (a == 4)
				{
					TotalQte += Total;
					// Stored prices are multiplied by the row total here, and the sums are
					// converted back with GetConvertionInverce when the totals line is written.
					TotalNet += decimal.Parse(((Object[])(b.data[bQtePVTTC.Index].donnee))[0].ToString()) * (decimal)(Total);
					TotalBrut += decimal.Parse(((Object[])(b.data[bQtePCF.Index].donnee))[0].ToString()) * (decimal)Total;
					TotalPA += decimal.Parse(((Object[])(b.data[bQtePA.Index].donnee))[0].ToString()) * (decimal)Total;
					// The unit comes from the PCF cell of the last row tagged 4; it stays null if
					// no row has that tag.
					Unite = ((Object[])(b.data[bQtePCF.Index].donnee))[1];
				}
			}
			// Totals are only written when a totals line exists.
			if (donneeTotal != null)
			{
				donneeTotal.data[bQteTotal.Index].donnee = GetQte(TotalQte);
				donneeTotal.data[bQtePVTTC.Index].donnee = new object[] { _AvRControlMonetairePv.GetConvertionInverce(TotalNet), Unite };
				donneeTotal.data[bQtePA.Index].donnee = new object[] { _AvRControlMonetairePa.GetConvertionInverce(TotalPA), Unite };
				donneeTotal.data[bQtePCF.Index].donnee = new object[] { _AvRControlMonetairePa.GetConvertionInverce(TotalBrut), Unite };

				foreach (KeyValuePair<int, int> k in QteNiveau)
				{
					donneeTotal.data[k.Key].donnee = GetQte(k.Value);
				}

			}


		}

		private void BrowseQte_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			foreach (BColumnHeader v in Columns)
			{
				if (v.Index > bQteTotal.Index && v.Index < Columns.Count) v.AutoTotal = true;
			}
		}
		#endregion Interne

		#region Utilitaires publiques
		/// <summary>
		/// Turns editing on or off for the catalogue, purchase, multiplier and retail price columns
		/// together.
		/// </summary>
		public void EditPrix(bool Edit)
		{
			bQtePCF.ColonneEdit = Edit;
			bQtePA.ColonneEdit = Edit;
			bQtePCF.ColonneEdit = Edit;
			bQteMultiNet.ColonneEdit = Edit;
			bQtePVTTC.ColonneEdit = Edit;
			bQteMultiBrut.ColonneEdit = Edit;
		}

		/// <summary>
		/// 1 puts level before store and 2 puts store before level, showing the leading column if
		/// hidden; then PCF, MultiNet and PVTTC take positions 2 to 4. Any other value moves
		/// nothing, and finally still calls EndUpdate.
		/// </summary>
		public void AutoTrie(int Index)
		{

			BeginUpdate();
			try
			{
				int i = 0;
				switch (Index)
				{
					case 1:
						if (bQteNiveau.IsCacher()) bQteNiveau.Montrer();
						bQteNiveau.PosIndex = i++;
						bQteMagasin.PosIndex = i++;
						break;
					case 2:
						if (bQteMagasin.IsCacher()) bQteMagasin.Montrer();
						bQteMagasin.PosIndex = i++;
						bQteNiveau.PosIndex = i++;
						break;
					default:
						return;
				}

				bQtePCF.PosIndex = i++;
				bQteMultiNet.PosIndex = i++;
				bQtePVTTC.PosIndex = i++;

			}
			finally
			{
				EndUpdate();
			}

		}

		/// <summary>
		/// Returns the raw quantity paired with its display text, e.g. 5 gives {5, text from
		/// AfficheQte for the inverse conversion of 5}.
		/// </summary>
		public object[] GetQte(int Qte)
		{
			return new object[] { Qte, ConvertionMetrique.AfficheQte(this._AvRControlQte.SystemeMetrique, this._AvRControlQte.GetConvertionInverce(Qte), this._AvRControlQte.Taille) };
		}

		#endregion Utilitaires publiques

		#region Utilitaires publiques


		/// <summary>
		/// The setter applies the system to all three controls and rederives the retail Taille with
		/// the current TailleConvert.
		/// </summary>
		public SystemeMetrique SystemeMetrique
		{
			set
			{
				_AvRControlQte.SystemeMetrique = value;
				_AvRControlMonetairePv.SystemeMetrique = value;
				_AvRControlMonetairePa.SystemeMetrique = value;

				_AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(value, TailleConvert) * TailleConvert;
			}
			get { return _AvRControlQte.SystemeMetrique; }
		}

		/// <summary>
		/// Only the quantity and purchase controls take Taille directly.
		/// </summary>
		public int Taille
		{
			set
			{
				_AvRControlQte.Taille = value;
				_AvRControlMonetairePa.Taille = value;
			}
			get { return _AvRControlQte.Taille; }
		}

		/// <summary>
		/// Changing it also recomputes the retail Taille from the current unit system.
		/// </summary>
		public int TailleConvert
		{
			set
			{
				_AvRControlQte.TailleConvert = value;
				_AvRControlMonetairePv.TailleConvert = value;
				_AvRControlMonetairePa.TailleConvert = value;

				_AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(SystemeMetrique, value) * value;
			}
			get { return _AvRControlQte.TailleConvert; }
		}

		#endregion Utilitaires publiques

		#region Dispose
		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing is true; the base class is
			// always called.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		#endregion Dispose

		#region Génèré par le composant Design
		/// <summary> 
		/// Méthode pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code
		/// </summary>
		private void InitializeComponent()
		{
			this.bQteMagasin = new Listes.BColumnHeader();
			this.bQteNiveau = new Listes.BColumnHeader();
			this.bQtePCF = new Listes.BColumnHeader();
			this.bQteMultiNet = new Listes.BColumnHeader();
			this.bQtePVTTC = new Listes.BColumnHeader();
			this.bQtePA = new Listes.BColumnHeader();
			this.bQteDerPA = new Listes.BColumnHeader();
			this.bQteMultiBrut = new Listes.BColumnHeader();
			this.bQteNbColis = new Listes.BColumnHeader();
			this.bQteTotal = new Listes.BColumnHeader();
			this.bQteInfo = new Listes.BColumnHeader();
			this.SuspendLayout();
			//
			// bQteNbColis
			//
			this.bQteNbColis.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNbColis.ColForeColor = System.Drawing.Color.Black;
			this.bQteNbColis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNbColis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteNbColis.IconPackImg = null;
			this.bQteNbColis.ImageIndex = 0;
			this.bQteNbColis.ListView = this;
			this.bQteNbColis.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteNbColis.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNbColis.Text = "Colis";
			this.bQteNbColis.Width = 75;
			this.bQteNbColis.InfoToolTip = "Nombre de colis";
			this.bQteNbColis.AutoTotal = true;
			this.bQteNbColis.TypeSaisie = EModeSaisie.Numerique;
			this.bQteNbColis.ColonneEdit = true;
			this.bQteNbColis.FormatChamp = (Alignement.Integer);
			//
			// bQteInfo
			//
			this.bQteInfo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteInfo.ColForeColor = System.Drawing.Color.Black;
			this.bQteInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteInfo.IconPackImg = null;
			this.bQteInfo.ImageIndex = 0;
			this.bQteInfo.ListView = this;
			this.bQteInfo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteInfo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteInfo.Text = "Type";
			this.bQteInfo.Width = 75;
			this.bQteInfo.InfoToolTip = "Type d\'information sur la ligne";
			this.bQteInfo.AutoTotal = true;
			this.bQteInfo.TypeSaisie = EModeSaisie.Numerique;
			this.bQteInfo.ColonneEdit = false;
			this.bQteInfo.FormatChamp = (Alignement.Float | Alignement.doubleAligne);
			//
			// bQteMagasin
			//
			this.bQteMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bQteMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteMagasin.IconPackImg = null;
			this.bQteMagasin.ImageIndex = 0;
			this.bQteMagasin.ListView = this;
			this.bQteMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMagasin.Text = "Magasins";
			this.bQteMagasin.VideSiDouble = true;
			this.bQteMagasin.Width = 75;
			//
			// bQteNiveau
			//
			this.bQteNiveau.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNiveau.ColForeColor = System.Drawing.Color.Black;
			this.bQteNiveau.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNiveau.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteNiveau.IconPackImg = null;
			this.bQteNiveau.ImageIndex = 0;
			this.bQteNiveau.ListView = this;
			this.bQteNiveau.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteNiveau.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteNiveau.Text = "Niveau1";
			this.bQteNiveau.VideSiDouble = true;
			this.bQteNiveau.Width = 75;
			//
			// bQtePCF
			//
			this.bQtePCF.AutoTrie = false;
			this.bQtePCF.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bQtePCF.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePCF.ColForeColor = System.Drawing.Color.Black;
			this.bQtePCF.ColonneEdit = true;
			this.bQtePCF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePCF.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQtePCF.IconPackImg = null;
			this.bQtePCF.InfoToolTip = "Prix catalogue fournisseur hors taxes";
			this.bQtePCF.ListView = this;
			this.bQtePCF.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQtePCF.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePCF.Text = "P.C.F.H.T.";
			this.bQtePCF.TypeSaisie = EModeSaisie.Monetaire;
			this.bQtePCF.Width = 55;
			//
			// bQteMultiNet
			//
			this.bQteMultiNet.AutoTrie = false;
			this.bQteMultiNet.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bQteMultiNet.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiNet.ColForeColor = System.Drawing.Color.Black;
			this.bQteMultiNet.ColonneEdit = true;
			this.bQteMultiNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiNet.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteMultiNet.FormatChamp = (Alignement.Float);
			this.bQteMultiNet.IconPackImg = null;
			this.bQteMultiNet.ListView = this;
			this.bQteMultiNet.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteMultiNet.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiNet.Text = "Multiplicateur";
			this.bQteMultiNet.TypeSaisie = EModeSaisie.MonetaireOrigine;
			this.bQteMultiNet.Width = 55;
			//
			// bQtePVTTC
			//
			this.bQtePVTTC.AutoTrie = false;
			this.bQtePVTTC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bQtePVTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePVTTC.ColForeColor = System.Drawing.Color.Black;
			this.bQtePVTTC.ColonneEdit = true;
			this.bQtePVTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePVTTC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQtePVTTC.IconPackImg = null;
			this.bQtePVTTC.ListView = this;
			this.bQtePVTTC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQtePVTTC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePVTTC.Text = "PV Boutique";
			this.bQtePVTTC.TypeSaisie = EModeSaisie.MonetaireTTC;
			this.bQtePVTTC.Width = 55;
			//
			// bQtePA
			//
			this.bQtePA.AutoTrie = false;
			this.bQtePA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePA.ColForeColor = System.Drawing.Color.Black;
			this.bQtePA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQtePA.IconPackImg = null;
			this.bQtePA.InfoToolTip = "Prix d\'achat hors taxes";
			this.bQtePA.ListView = this;
			this.bQtePA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQtePA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQtePA.Text = "P.A.H.T.";
			this.bQtePA.TypeSaisie = EModeSaisie.Monetaire;
			this.bQtePA.Width = 55;
			//
			// bQteDerPA
			//
			this.bQteDerPA.AutoTrie = false;
			this.bQteDerPA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteDerPA.ColForeColor = System.Drawing.Color.Black;
			this.bQteDerPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteDerPA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteDerPA.IconPackImg = null;
			this.bQteDerPA.InfoToolTip = "Dernier prix d\'achat hors taxes en date de valeur";
			this.bQteDerPA.ListView = this;
			this.bQteDerPA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteDerPA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteDerPA.Text = "Dernier P.A.H.T.";
			this.bQteDerPA.TypeSaisie = EModeSaisie.Monetaire;
			this.bQteDerPA.Width = 55;
			//
			// bQteMultiBrut
			//
			this.bQteMultiBrut.AutoTrie = false;
			this.bQteMultiBrut.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiBrut.ColForeColor = System.Drawing.Color.Black;
			this.bQteMultiBrut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiBrut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteMultiBrut.FormatChamp = (Alignement.Float);
			this.bQteMultiBrut.IconPackImg = null;
			this.bQteMultiBrut.ListView = this;
			this.bQteMultiBrut.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteMultiBrut.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteMultiBrut.Text = "Multiplicateur Brut";
			this.bQteMultiBrut.TypeSaisie = EModeSaisie.MonetaireOrigine;
			this.bQteMultiBrut.Width = 70;
			//
			// bQteTotal
			//
			this.bQteTotal.AutoTrie = false;
			this.bQteTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteTotal.ColForeColor = System.Drawing.Color.Black;
			this.bQteTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQteTotal.FormatChamp = (Alignement.Integer);
			this.bQteTotal.IconPackImg = null;
			this.bQteTotal.ListView = this;
			this.bQteTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQteTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQteTotal.Text = "Total";
			this.bQteTotal.Width = 50;
			//
			// BrowseQte
			//
			this.Columns.AddRange(new Listes.BColumnHeader[] { this.bQteMagasin, this.bQteNiveau, this.bQtePCF, this.bQteMultiBrut, this.bQtePA, this.bQteMultiNet, this.bQtePVTTC, this.bQteDerPA, this.bQteNbColis, this.bQteInfo, this.bQteTotal });
			this.TailleHeader = 20;
			this.Tailleligne = 18;
			this.TailleSupHeader = 20;
			this.LigneTotal = true;
			this.ResumeLayout(false);
		}

		#endregion Génèré par le composant Design

		/// <summary>
		/// Read-only accessors let callers configure these columns from outside.
		/// </summary>
		public Listes.BColumnHeader QteDerPA
		{
			get { return bQteDerPA; }
		}

		public Listes.BColumnHeader QtePA
		{
			get { return bQtePA; }
		}

		public Listes.BColumnHeader QteNbColis
		{
			get { return bQteNbColis; }
		}

		public Listes.BColumnHeader QtePCF
		{
			get { return bQtePCF; }
		}
		public Listes.BColumnHeader QteMultiNet
		{
			get { return bQteMultiNet; }
		}

		public Listes.BColumnHeader QteMultiBrut
		{
			get { return bQteMultiBrut; }
		}

		public Listes.BColumnHeader QtePVTTC
		{
			get { return bQtePVTTC; }
		}
	}
}
