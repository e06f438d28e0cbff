/*
 * Shows transfer rows for several stores and line types in an editable grid. The grid has one
 * column per size, a total, percentage and quantity distribution columns, and hidden per-type
 * total columns. Cell edits, clicks and drag and drop become quantity changes on the underlying
 * MvtTransfert objects. Two instances can be linked through _BrowseTitre and _BrowseListe: display
 * flags, column widths and column positions set on one are copied to the other, and after each
 * click change every linked view is regenerated. Cell edits run the business call on a background
 * Traitment, then RefreshLigne redraws the edited row and its neighbours and recomputes the total
 * row with CalCulTotal. UpdateIU must run before widths are synchronised, and AfficheGt must run
 * before any size column shows.
 */
using System;
using VegaControl;
using LoadResources;
using System.Collections.Generic;
using LienSGBDM;
using DesignProgress;
using TemplateObjet;
using RepGestionBase;
using System.Windows.Forms;
using System.ComponentModel;
using RepMetier;
using Listes;
using System.Runtime.InteropServices;
using System.Threading;
using static Listes.CouleurAnalyse;
using static Mouvements.Mvt.BrowseTransfert;
using RepCommon;
using Browse;
using static norteRo.Metier.Mouvement.MetierMvt;
using Metier = norteRo.Metier.Mouvement.MetierMvt;


namespace Mouvements.Mvt
{
	/// <summary>
	/// Grid of Metier.MvtTransfert rows; each row's Tag is its data object, which every handler
	/// reads back to act on the business layer.
	/// </summary>
	internal class BrowseTransfert : BrowseMem<Metier.MvtTransfert>
	{
		/// <summary>
		/// When false, rows are coloured only if their check box is checked; see the end of the row
		/// callback.
		/// </summary>
		internal bool _Color = true;
		/// <summary>
		/// Applies the row and cell colours chosen by GetTypeCouleur.
		/// </summary>
		internal CouleurAnalyse _CouleurAnalyse = new CouleurAnalyse();
		/// <summary>
		/// Size columns in size order: entry i shows size number i + 1 and gets its header and
		/// MvtTaille tag from AfficheGt.
		/// </summary>
		List<BColumnHeader> _ListeTaille = new List<BColumnHeader>();
		/// <summary>
		/// Hidden read-only columns, one per line type, each tagged with that type and filled from
		/// Analyse rows and, in click mode, from stock rows.
		/// </summary>
		List<BColumnHeader> _ListeTotal = new List<BColumnHeader>();
		/// <summary>
		/// Both quantity editors are registered in ControlSaisies, and the unit and size settings
		/// below are kept equal on the two.
		/// </summary>
		AvRControlQte _AvRControlQte = new AvRControlQte();
		AvRControlQte _AvRControlQteTotal = new AvRControlQte();
		/// <summary>
		/// Size list last passed to AfficheGt.
		/// </summary>
		internal List<MvtTaille> _Tailles = new List<MvtTaille>();
		/// <summary>
		/// Bit flags of the line types to show; this default shows StockApres and StockReste until
		/// UpdateIU loads the saved value.
		/// </summary>
		Metier.MvtTransfert.TypeLigneAffiche _TypeLigneAffiche = Metier.MvtTransfert.TypeLigneAffiche.StockApres | Metier.MvtTransfert.TypeLigneAffiche.StockReste;

		/// <summary>
		/// On the primary view (no _BrowseListe), a change is saved under AffichageListe3,
		/// announced by EvModifAffichage and passed on to _BrowseTitre. On a secondary view it is
		/// passed to _BrowseListe, which then does the saving. The inequality checks stop two
		/// linked views from setting each other endlessly.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public Metier.MvtTransfert.TypeLigneAffiche TypeLigneAffiche
		{
            get { return _TypeLigneAffiche; }
            set
			{
				_TypeLigneAffiche = value;
				if(!Parametre.Params.DesignMode && _BrowseListe==null)
				{
					_UserConfort.SauvParam("AffichageListe3", (int)_TypeLigneAffiche);
					if(EvModifAffichage!=null)
                    {
						EvModifAffichage(this, EventArgs.Empty);
                    }
					if(_BrowseTitre != null && _BrowseTitre.TypeLigneAffiche != value)
                    {
						_BrowseTitre.TypeLigneAffiche = value;
                    }
				}
				else if(_BrowseListe != null && _BrowseListe.TypeLigneAffiche != value)
                {
					_BrowseListe.TypeLigneAffiche = value;
				}
            }
        }

		bool _SansSaisie;

		/// <summary>
		/// Hides the input row in click-transfer mode; it is saved under SansSaisie and shared
		/// between linked views the same way as TypeLigneAffiche.
		/// </summary>
		public bool SansSaisie
		{
			get { return _SansSaisie; }
			set { _SansSaisie = value;
				// Unlike TypeLigneAffiche, saving and propagation are also skipped while
				// _UserConfort is null.
				if (!Parametre.Params.DesignMode && _BrowseListe == null && _UserConfort != null)
				{
					_UserConfort.SauvParam("SansSaisie", SansSaisie);
					if (EvModifAffichage != null)
					{
						EvModifAffichage(this, EventArgs.Empty);
					}
					if (_BrowseTitre != null && _BrowseTitre.SansSaisie != value)
					{
						_BrowseTitre.SansSaisie = value;
					}
				}
				else if (_BrowseListe != null && _BrowseListe.SansSaisie != value)
				{
					_BrowseListe.SansSaisie = value;
				}
			}
		}

		/// <summary>
		/// Unit system read from the size editor and written to both quantity editors.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public RepCommon.SystemeMetrique SystemeMetrique
		{
			get { return _AvRControlQte.SystemeMetrique; }
			set
			{
				_AvRControlQte.SystemeMetrique = value;
				_AvRControlQteTotal.SystemeMetrique = value;
			}
		}

		long _No_MagasinEmetteur;

		/// <summary>
		/// Store whose rows without NoMagasinLien are shown checked by the row callback.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public long No_MagasinEmetteur
		{
			get { return _No_MagasinEmetteur; }
			set { _No_MagasinEmetteur = value; }
		}

		/// <summary>
		/// Size setting read from the size editor and written to both quantity editors;
		/// TailleConvert below works the same way.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public int Taille
		{
			get { return _AvRControlQte.Taille; }
			set
			{
				_AvRControlQte.Taille = value;
				_AvRControlQteTotal.Taille = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public int TailleConvert
		{
			get { return _AvRControlQte.TailleConvert; }
			set
			{
				_AvRControlQte.TailleConvert = value;
				_AvRControlQteTotal.TailleConvert = value;
			}
		}

		/// <summary>
		/// Builds the fixed columns first. In run mode it then adds one size column per configured
		/// size and one hidden total column per listed line type, then wires all handlers. The five
		/// fixed columns come first, so size columns start at index 5, which SelectionLigne relies
		/// on.
		/// </summary>
		public BrowseTransfert()
		{
			InitializeComponent();
			AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Souligne);
			ControlSaisies.Add(_AvRControlQte);
			// The percentage editor is registered between the two quantity editors.
			ControlSaisies.Add(new AvTextBox.AvRControlP100());
			ControlSaisies.Add(_AvRControlQteTotal);
			// Both distribution columns start hidden.
			bRepartitionP100.Cacher();
			bRepartitionQte.Cacher();
			this.HyperSelection = false;
			this.ActiveSelection = false;
			LigneTotal = true;

			// Cursors labelled +1 and -1 for the initial step QteP of 1.
			cursorp = DessinCursor(System.Windows.Forms.Cursors.Arrow, 1);
			cursorm = DessinCursor(System.Windows.Forms.Cursors.Arrow, -1);
			if (!Parametre.Params.DesignMode)
			{
				BeginUpdate();
				try
				{
					// Size columns are editable, formatted by PAnalyse and marked TypeSaisie 1,
					// which ValideChampSaisie handles as a per-size quantity.
					for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
					{
						BColumnHeader t = CreateColTaille();
						t.NonVisible = false;
						t.ColonneEdit = true;
						t.FormatChamp = ColumnCasing.MetriqueSimple;
						t.procStyle = new ProcedureFormatage.PTransform(PAnalyse);
						t.TypeSaisie = 1;
						this.Columns.Add(t);
						_ListeTaille.Add(t);
					}
					bTotal.FormatChamp = ColumnCasing.MetriqueSimple;
					bTotal.procStyle = new ProcedureFormatage.PTransform(PAnalyse);
					bRepartitionQte.FormatChamp = ColumnCasing.MetriqueSimple;
					bRepartitionQte.procStyle = new ProcedureFormatage.PTransform(ProcedureFormatage.PSaisieMetrique);
					// One hidden total column per type, added after the size columns; RemiseStock
					// has a column here but no case in GetTypeCouleur, so it gets the default
					// colour.
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.Vente);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.PerfVentes);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.Livraison);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.Commande);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.StockReste);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.StockApres);
					_ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche.RemiseStock);
					
				}
				finally
				{
					EndUpdate();
				}
				// La ligne de total, faite avant les colonnes des tailles, prend toutes les colonnes.
				donneeTotal = new BListViewItem(Columns.Count);
			}
			// Fills one grid row from its data object; the base class calls it, and
			// OnAppelLigneParLigne calls it again when RefreshLigne redraws single rows.
			AppelLigneParLigne += delegate (List<Metier.MvtTransfert> Liste, Metier.MvtTransfert DonneeDansListe, BListViewItem Ligne)
			{
				// The check mark is reset first so a rebuilt row drops an earlier mark; only rows
				// of the sending store with no NoMagasinLien get it back.
				Ligne.data[0].Check = System.Windows.Forms.CheckState.Unchecked;
				if (DonneeDansListe.NoMagasinLien == null && DonneeDansListe.NoMagasin == No_MagasinEmetteur)
				{
					Ligne.data[0].Check = System.Windows.Forms.CheckState.Checked;
				}
				Ligne.data[bMagasin.Index].donnee = DonneeDansListe.NomMagasin;
				Ligne.data[bLibelle.Index].donnee = DonneeDansListe.Libelle;
				// Sales performance rows show performance values per size; every other type shows
				// metric quantities. Size i + 1 goes into size column i, and the count check keeps
				// the loop within the created columns.
				if (DonneeDansListe.TypeDeLigne != Metier.MvtTransfert.TypeLigneAffiche.PerfVentes)
				{
					for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
					{
						if (i < _ListeTaille.Count)
						{
							Ligne.data[_ListeTaille[i].Index].donnee = DonneeDansListe.GetQuantiteMetrique(i + 1);
						}
					}
					Ligne.data[bTotal.Index].donnee = DonneeDansListe.GetQuantiteMetriqueTotal();
				}
				else
				{
					for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
					{
						if (i < _ListeTaille.Count)
						{
							Ligne.data[_ListeTaille[i].Index].donnee = DonneeDansListe.GetPerfVte(i + 1);
						}
					}
					Ligne.data[bTotal.Index].donnee = DonneeDansListe.GetPerfVteTotal();
				}
				// Extra slot past the last column holding a type-store key; a type value of 8 for
				// store 12 gives "8-12".
				Ligne.data[this.Columns.Count].donnee = string.Format("{0}-{1}", (Int32)DonneeDansListe.TypeDeLigne, DonneeDansListe._No_Magasin);
				// Every handler reads the data object back from this Tag.
				Ligne.Tag = DonneeDansListe;
				if (_Color)
				{
					_CouleurAnalyse.AffectCouleur(Ligne, GetTypeCouleur(DonneeDansListe.TypeDeLigne));
				}
				// Analyse rows are the input rows: their colour depends on whether they can be
				// edited and on click mode, empty distribution cells get zero defaults, and the
				// hidden total columns are filled from them.
				if (DonneeDansListe.TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.Analyse)
				{
					if (DonneeDansListe.Modifiable)
					{
						if (TransfertParClique)
						{
							if (_Color)
							{
								_CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.AnalyseTraParClique);
							}
							Ligne.data[bRepartitionP100.Index].Apparence = 0;
							Ligne.data[bRepartitionQte.Index].Apparence = 0;
						}
						else
						{
							if (_Color)
							{
								_CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.Saisissable);
							}
						}
						// Defaults give the distribution cells a value before any edit: zero
						// percent, and a {0, ""} pair, the value-and-marker shape that PAnalyse
						// reads.
						if (Ligne.data[bRepartitionP100.Index].donnee == null)
						{
							Ligne.data[bRepartitionP100.Index].donnee = 0m;
						}
						if (Ligne.data[bRepartitionQte.Index].donnee == null)
						{
							Ligne.data[bRepartitionQte.Index].donnee = new object[] { 0, "" };
						}
					}
					else
					{
						if (_Color)
						{
							_CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.NonSaisissable);
						}
					}
					foreach (BColumnHeader b in _ListeTotal)
					{
						Metier.MvtTransfert.TypeLigneAffiche Type = (Metier.MvtTransfert.TypeLigneAffiche)b.Tag;
						// Each Analyse row rewrites the header text of the total columns, so the
						// last such row drawn sets them.
						b.Text = DonneeDansListe.GetLibelle(Type);
						Ligne.data[b.Index].donnee= DonneeDansListe.GetQuantiteMetriqueTotal(Type);
						if (_Color)
						{
							_CouleurAnalyse.AffectCouleur(Ligne, b, GetTypeCouleur(Type));
						}
					}
				}
				else if (TransfertParClique && DonneeDansListe.TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApres && _SansSaisie)
				{
					// In click mode with the input row hidden, the StockApres row carries the
					// per-type totals in place of the Analyse row.
					foreach (BColumnHeader b in _ListeTotal)
					{
						Metier.MvtTransfert.TypeLigneAffiche Type = (Metier.MvtTransfert.TypeLigneAffiche)b.Tag;
						b.Text = DonneeDansListe.GetLibelle(Type);
						Ligne.data[b.Index].donnee = DonneeDansListe.GetQuantiteMetriqueTotal(Type);
						// Here a checked row is coloured even when _Color is off.
						if (_Color || Ligne.data[0].Check== System.Windows.Forms.CheckState.Checked)
						{
							_CouleurAnalyse.AffectCouleur(Ligne, b, GetTypeCouleur(Type));
						}
					}
				}
				else if (TransfertParClique && DonneeDansListe.TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI && _SansSaisie && (_TypeLigneAffiche&Metier.MvtTransfert.TypeLigneAffiche.StockApres)!= Metier.MvtTransfert.TypeLigneAffiche.StockApres)
				{
					// Same for StockSansQCI rows, but only when StockApres rows are not shown, so
					// the totals sit on one row type.
					foreach (BColumnHeader b in _ListeTotal)
					{
						Metier.MvtTransfert.TypeLigneAffiche Type = (Metier.MvtTransfert.TypeLigneAffiche)b.Tag;
						b.Text = DonneeDansListe.GetLibelle(Type);
						Ligne.data[b.Index].donnee = DonneeDansListe.GetQuantiteMetriqueTotal(Type);
						if (_Color || Ligne.data[0].Check == System.Windows.Forms.CheckState.Checked)
						{
							_CouleurAnalyse.AffectCouleur(Ligne, b, GetTypeCouleur(Type));
						}
					}
				}
				// With colouring off, a checked row still gets its type colour.
				if (!_Color && Ligne.data[0].Check==System.Windows.Forms.CheckState.Checked)
				{
					_CouleurAnalyse.AffectCouleur(Ligne, GetTypeCouleur(DonneeDansListe.TypeDeLigne));
				}
			};
			// Selection changes steer the cursor to an editable row; see SelectionLigne.
			SelectedIndexChanged += SelectionLigne;
			EvColonneEdit += delegate (object sender, EventArgsEdit e)
			{
				// Cells accept input only on rows whose data is modifiable.
				Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[e.Ligne].Tag;
                e.Valide = mvttransfert.Modifiable;
				return;
			};
			ValideChampSaisie += delegate (object sender, EventArgsEdit e)
			{
				Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[e.Ligne].Tag;
				// TypeSaisie tells which kind of column was edited: 1 a size cell, 2 the
				// percentage distribution, 3 the quantity distribution.
				if (e.Column.TypeSaisie == 1)
				{
					MvtTaille mvttaille = (MvtTaille)e.Column.Tag;
					object[] saisie = (object[])e.ControlSaisie.Donnee;
					Form frm = FindForm();
					// Nothing runs when the entered quantity equals the stored one for that size;
					// saisie[0] is the quantity from the editor's value pair.
					if (Convert.ToInt32(saisie[0]) != mvttransfert.GetQuantite(mvttaille.Ordre))
					{
						// Cleared before the job starts, because the completion handler refreshes
						// only while TagFin stays false.
						TagFin = false;
						DesignProgress.Traitment t = new DesignProgress.Traitment();
						t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
						{
							// The worker pulses under the row's lock so that the UI thread,
							// waiting below, resumes only once the job has actually started.
							// SetQuantite then runs under the Metier lock alone.
							lock (mvttransfert)
							{
								Monitor.Pulse(mvttransfert);
							}
							lock (mvttransfert.Metier)
							{
								saisie = mvttransfert.SetQuantite(new ContexteFrontEnd(Source), mvttaille.Ordre, saisie);
							}
						};
						t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
						{
							// The refresh runs under the same Metier lock as the update, and only
							// when the update succeeded and the control still sits on a form.
							lock (mvttransfert.Metier)
							{
								if (Error == null && FindForm() != null && !TagFin)
								{
									RefreshLigne(e.Ligne);
									if (_BrowseTitre != this && _BrowseTitre != null)
									{
										_BrowseTitre.GeneListeNonThread();
									}
								}
							}
						};
						// BeginExecute and Wait both run under the row lock, so the worker's pulse
						// cannot arrive before the UI thread is waiting.
						lock (mvttransfert)
						{
							t.BeginExecute(frm, new Object[] { });
							Monitor.Wait(mvttransfert);
						}
					}
				}
				else if (e.Column.TypeSaisie == 2)
				{
					if (mvttransfert.Modifiable)
					{
						// Percentage distribution: the quantity distribution cell is zeroed first
						// so only one distribution mode holds a value, then SetStockPourcentage
						// runs in the background.
						decimal p100 = Convert.ToDecimal(e.ControlSaisie.Donnee);
						((object[])Items[e.Ligne].data[bRepartitionQte.Index].Donnees)[0] = 0;
						DesignProgress.Traitment t = new DesignProgress.Traitment();
						t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
						{
							mvttransfert.SetStockPourcentage(new ContexteFrontEnd(t), p100);
						};
						t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
						{
							// Unlike the size case, this refresh runs whatever the outcome of the
							// job.
							RefreshLigne(e.Ligne);
						};
						t.BeginExecute(FindForm(), new Object[] { });
					}
				}
				else if (e.Column.TypeSaisie == 3)
				{
					if (mvttransfert.Modifiable)
					{
						// Quantity distribution mirrors the percentage case: the percentage cell
						// is zeroed before SetStockQuantite runs.
						int qtetotal = Convert.ToInt32(((object[])e.ControlSaisie.Donnee)[0]);
						Items[e.Ligne].data[bRepartitionP100.Index].Donnee = 0m;
						DesignProgress.Traitment t = new DesignProgress.Traitment();
						t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
						{
							mvttransfert.SetStockQuantite(new ContexteFrontEnd(t), qtetotal);
						};
						t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
						{
							RefreshLigne(e.Ligne);
						};
						t.BeginExecute(FindForm(), new Object[] { });
					}
				}
				return;
			};
			ApresConstructionListe += delegate (object sender, EventBrowseArgs e)
						{
							// The total row is recomputed after each full build of the list.
							CalCulTotal();
							return;
						};
			EvCheckBoxChange += delegate (object sender, EventArgsCheckBox e)
			{
				// Toggling a check box regenerates the whole list.
				GeneListeNonThread();
				return;
			};
			ChangeColonneDePlace += delegate (object sender, EventArgsColonneChange e)
			{
				// Moving a column here moves it in the linked view too.
				MajColonne();
				return;
			};
			// Resizing a column copies widths to both linked views; showing or hiding one does the
			// same below.
			EventResizeColonne += delegate (object sender, EventArgs e)
			{

				if (_BrowseListe != null)
				{
					RefreshColonne(_BrowseListe);
				}
				if (_BrowseTitre != null)
				{
					RefreshColonne(_BrowseTitre);
				}
				return;
			};
			EvVisibleColonne += delegate(object sender, EventArgs e)
            {

                if (_BrowseListe != null)
                {
                    RefreshColonne(_BrowseListe);
                }
                if (_BrowseTitre != null)
                {
                    RefreshColonne(_BrowseTitre);
                }
                return;
            };
            // After saved columns are restored here, their widths go to the title view.
            ApresRestaureColonnes += delegate(object sender, EventArgs e)
            {
				if (_BrowseTitre != null)
				{
					RefreshColonne(_BrowseTitre);
				}
				return;
            };
            // Resetting columns to default here makes both linked views restore theirs.
            ApresDefautColonne += delegate(object sender, EventArgs e)
            {

                if (_BrowseTitre != null)
                {
                    this._BrowseTitre.RestaureColonnes();
                }
				if (_BrowseListe != null)
				{
					this._BrowseListe.RestaureColonnes();
				}
				return;
            };
			// Keeps the standard context menu so it can be put back after being removed over size
			// cells.
			_SavMBrowse = MBrowse;
			this.PanelPrincipal.MouseMove += delegate (object sender, MouseEventArgs e)
			{
				{ 
					// In click mode without an input box, a right click on a size cell subtracts
					// quantity, so the context menu is removed over those cells and restored
					// elsewhere.
					if(TransfertParClique && !SaisieBox)
                    {
						int li = PreSelect;
						int col = PrePosColSelect;
						if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
						{
							return;
						}
						Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
						if (this.Columns[col].TypeSaisie != 1)
                        {
							this.ContextMenu = _SavMBrowse;
                        }
						else
                        {
							this.ContextMenu = null;
                        }
					}
					else
                    {
						this.ContextMenu = _SavMBrowse;
					}




				// Mouse-held transfers act only in click mode while the title view exists and is
				// hidden.
				if (TransfertParClique && _BrowseTitre!=null && !_BrowseTitre.Visible)
				{
					// Moving with the middle button held sets each crossed row's quantity, for the
					// size column picked at MouseDown (ColRef), to QteP. oldLigne keeps the same
					// row from being set again while the mouse stays on it.
					if (e.Button == System.Windows.Forms.MouseButtons.Middle)
					{
						int li = PreSelect;
						int col = PrePosColSelect;
						if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
						{
							return;
						}
						Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
						// The row data's own Tag, itself a MvtTransfert, is the object that gets
						// changed.
						mvttransfert = (Metier.MvtTransfert)mvttransfert.Tag;
						if (ColRef == col && oldLigne != mvttransfert)
						{
							oldLigne = mvttransfert;
							MvtTaille mvttaille =Columns[col].Tag as MvtTaille;
							if (mvttaille == null)
							{
								return;
							}
							SGBDM.Action(FindForm(), delegate (ContexteFrontEnd c)
							{
								mvttransfert.SetQuantite(c, mvttaille.Ordre, QteP, false);
							}, delegate (Traitment t)
							{
								// After the action, this view and both linked views are
								// regenerated.
								TagFin = false;
								GeneListeNonThread();
								if (_BrowseListe != null)
								{
									_BrowseListe.GeneListeNonThread();
								}
								if (_BrowseTitre != null)
								{
									_BrowseTitre.GeneListeNonThread();
								}
							});
						}
					}
					// Moving with left or right held starts a drag of the row data and size, with
					// sense +1 or -1; DragDrop applies it using the QteP current at drop time.
					if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						int li = PreSelect;
						int col = PrePosColSelect;
						if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
						{
							return;
						}
						Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
						mvttransfert = (Metier.MvtTransfert)mvttransfert.Tag;
						MvtTaille mvttaille = Columns[col].Tag as MvtTaille;
						if (mvttaille == null)
						{
							return;
						}
						if (e.Button == System.Windows.Forms.MouseButtons.Left)
						{
							// The cursor field is what GiveFeedback shows during the drag.
							cursor = cursorp;
							this.DoDragDrop(new DragTransfert(mvttransfert, mvttaille.Ordre, 1), DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
						}
						else if (e.Button == System.Windows.Forms.MouseButtons.Right)
						{
							cursor = cursorm;
							this.DoDragDrop(new DragTransfert(mvttransfert, mvttaille.Ordre, -1), DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
						}
					}
				}
				};
			};
			this.MouseDown += delegate (object sender, MouseEventArgs e)
			{
				int li = PreSelect;
				int col = PrePosColSelect;
				if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
				{
					return;
				}
				Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
				// A middle press starts a sweep: oldLigne is cleared so the first row counts,
				// ColRef fixes the size column, and EvModifMagasin reports the row.
				if (e.Button == System.Windows.Forms.MouseButtons.Middle)
				{
					oldLigne = null;
					ColRef = col;
					if (EvModifMagasin != null)
					{
						EvModifMagasin(mvttransfert, EventArgs.Empty);
					}
				}
			};
			// Shows the quantity cursor instead of the standard drag cursors.
			this.GiveFeedback += delegate (object sender, GiveFeedbackEventArgs e)
			{
				e.UseDefaultCursors = false;
				Cursor.Current = cursor;
			};
			// Only DragTransfert payloads are accepted, always as a move.
			this.DragEnter += delegate (object sender, DragEventArgs e)
			{
				if (e.Data.GetDataPresent(typeof(DragTransfert)))
				{

					e.Effect = DragDropEffects.Move;
				}
			};
			this.DragDrop += delegate (object sender, DragEventArgs e)
			{
				if (e.Data.GetDataPresent(typeof(DragTransfert)))
				{
					DragTransfert Params = e.Data.GetData(typeof(DragTransfert)) as DragTransfert;
					if (Params == null)
					{
						return;
					}
					PreSelectCalcule();
					int li = PreSelect;
					int col = PrePosColSelect;
					if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
					{
						return;
					}
					Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
					// The change goes to the Analyse row that links the dragged row's store to the
					// drop row's store for the drop row's NoCritmod; when there is none, the drop
					// does nothing.
					Metier.MvtTransfert mvttra = Params.MvtTransfert.Metier.GetTransfert(Params.MvtTransfert.NoMagasin, mvttransfert.NoMagasin, mvttransfert.NoCritmod, Metier.MvtTransfert.TypeLigneAffiche.Analyse);
					if (mvttra == null)
                    {
						return;
                    }
					SGBDM.Action(FindForm(), delegate (ContexteFrontEnd c)
					{
						// Example: a right drag (Sens -1) with QteP 3 adds -3 to size Order.
						mvttra.AddQuantite(c, Params.Order, QteP * Params.Sens);
					}, delegate (Traitment t)
					{
						TagFin = false;
						GeneListeNonThread();
						if (_BrowseListe != null)
						{
							_BrowseListe.GeneListeNonThread();
						}
						if (_BrowseTitre != null)
						{
							_BrowseTitre.GeneListeNonThread();
						}
					});

				}
			};
			this.DragLeave += delegate (object sender, EventArgs e)
			{

				// Restores the standard cursor when a drag leaves the grid.
				Cursor.Current = Cursors.Default;
			};
			this.DragOver += delegate (object sender, DragEventArgs e)
			{
				if (e.Data.GetDataPresent(typeof(DragTransfert)))
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			};




			this.MouseUp += delegate (object sender, MouseEventArgs e)
			{
				int li = PreSelect;
				int col = PrePosColSelect;
				if (li < 0 || li >= Items.Count || col < 0 || col >= Columns.Count)
				{
					return;
				}
				Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[li].Tag;
				// A release on the store column only reports the row through EvModifMagasin and
				// changes no quantity.
				if (col == bMagasin.PosIndex)
				{
					if (EvModifMagasin != null)
					{
						EvModifMagasin(mvttransfert, EventArgs.Empty);
						return;
					}
				}
				else if (TransfertParClique)
				{
					// The side mouse buttons change the step QteP, never below 1. They redraw both
					// cursors and relabel the check box without touching any row.
					if (e.Button == System.Windows.Forms.MouseButtons.XButton1)
					{
						QteP++;

						cursorp = DessinCursor(System.Windows.Forms.Cursors.Arrow, QteP);
						cursorm = DessinCursor(System.Windows.Forms.Cursors.Arrow, -QteP);
						BontonLibelle();
						return;
					}
					if (e.Button == System.Windows.Forms.MouseButtons.XButton2)
					{
						QteP--;
						if (QteP < 1)
						{
							QteP = 1;
						}
						cursorp = DessinCursor(System.Windows.Forms.Cursors.Arrow, QteP);
						cursorm = DessinCursor(System.Windows.Forms.Cursors.Arrow, -QteP);
						BontonLibelle();
						return;
					}
					if (this.Columns[col].TypeSaisie != 1)
					{
						return;
					}
					// Only size columns (TypeSaisie 1) tagged with a MvtTaille take click
					// quantities, and the change goes to the row data's Tag object.
					mvttransfert = (Metier.MvtTransfert)mvttransfert.Tag;
					MvtTaille mvttaille = this.Columns[col].Tag as MvtTaille;
					if (mvttaille == null)
					{
						return;
					}
					// Left adds QteP and right removes it; other buttons leave qte at 0, so
					// nothing runs. Example: with QteP 2, a right click gives -2.
					int qte = 0;
					if (e.Button == System.Windows.Forms.MouseButtons.Left)
					{
						qte += QteP;
					}
					else if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						qte -= QteP;
					}

					if (qte != 0)
					{
						SGBDM.Action(FindForm(), delegate (ContexteFrontEnd c)
						{
							mvttransfert.AddQuantite(c, mvttaille.Ordre, qte);
						}, delegate (Traitment t)
						{
							TagFin = false;
							GeneListeNonThread();
							if (_BrowseListe != null)
							{
								_BrowseListe.GeneListeNonThread();
							}
							if (_BrowseTitre != null)
							{
								_BrowseTitre.GeneListeNonThread();
							}
						});

					}

				}
			};
			this.ApresConstructionListe += delegate (object sender, EventBrowseArgs e)
				{

				};
			// The numeric keypad plus and minus keys change the step QteP the same way as the side
			// mouse buttons.
			this.KeyDown += new KeyEventHandler(delegate (object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Add)
				{
					QteP++;
					cursorp = DessinCursor(System.Windows.Forms.Cursors.Arrow, QteP);
					cursorm = DessinCursor(System.Windows.Forms.Cursors.Arrow, -QteP);
					BontonLibelle();
					return;
				}
				if (e.KeyCode == Keys.Subtract)
				{
					QteP--;
					if (QteP < 1)
					{
						QteP = 1;
					}
					cursorp = DessinCursor(System.Windows.Forms.Cursors.Arrow, QteP);
					cursorm = DessinCursor(System.Windows.Forms.Cursors.Arrow, -QteP);
					BontonLibelle();
				}
			});
			_CouleurAnalyse.InitList(this, 1, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 4);
		}
		/// <summary>
		/// Win32 calls that BitmapToCursor uses to turn a drawn bitmap into a cursor.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO piconinfo);
		[DllImport("user32.dll")]
		private static extern IntPtr CreateIconIndirect([In] ref ICONINFO piconinfo);
		/// <summary>
		/// Size column picked by the last middle-button press for sweep setting; -1 before any
		/// press.
		/// </summary>
		private int ColRef = -1;
		/// <summary>
		/// Step quantity of click transfers, kept at 1 or more by every handler that lowers it.
		/// </summary>
		private int QteP = 1;
		/// <summary>
		/// Returns a copy of refCursor labelled with the signed quantity.
		/// </summary>
		private System.Windows.Forms.Cursor DessinCursor(System.Windows.Forms.Cursor refCursor, int Qte)
		{
			// Sans user32 (Mono) ou sans image du curseur, le curseur de référence sert tel quel.
			try { return DessinCursorQte(refCursor, Qte); }
			catch (Exception) { return refCursor; }
		}

		/// <summary>
		/// Draws the reference cursor onto a bitmap of its size and writes the signed quantity in a
		/// white boxed label at the bottom-right corner, keeping the original hot spot. The format
		/// gives "+3" for 3 and "-3" for -3.
		/// </summary>
		private System.Windows.Forms.Cursor DessinCursorQte(System.Windows.Forms.Cursor refCursor, int Qte)
		{
			System.Drawing.Point HS = new System.Drawing.Point(refCursor.HotSpot.X, refCursor.HotSpot.Y);
			System.Drawing.Size sz = new System.Drawing.Size(refCursor.Size.Width, refCursor.Size.Height);
			System.Drawing.Bitmap cursorBmp = new System.Drawing.Bitmap(sz.Width, sz.Height);
			System.Drawing.Graphics DC = System.Drawing.Graphics.FromImage(cursorBmp);
			refCursor.Draw(DC, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), sz));
			String Aff = string.Format("{0:+#;-#;+#}", Qte);
			System.Drawing.Font Font = new System.Drawing.Font(this.Font.Name, 11);
			System.Drawing.SizeF size = DC.MeasureString(Aff, Font);
			DC.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), sz.Width - size.Width, sz.Height - size.Height, size.Width, size.Height);
			DC.DrawString(Aff, Font, new System.Drawing.SolidBrush(System.Drawing.Color.Black), new System.Drawing.PointF(sz.Width - size.Width, sz.Height - size.Height));
			DC.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), sz.Width - size.Width, sz.Height - size.Height, size.Width - 1, size.Height - 1);
			DC.Dispose();
			return BitmapToCursor(cursorBmp, HS.X, HS.Y);
		}
		/// <summary>
		/// Check box whose label BontonLibelle keeps in step with QteP.
		/// </summary>
		public VCheckBox ParClique;
		/// <summary>
		/// When the box is checked, the label shows the active text with QteP (for example 2 after
		/// one step up); otherwise it shows the inactive text. Does nothing without a check box.
		/// </summary>
		public void BontonLibelle()
		{
			if(ParClique!=null)
            {
				if(ParClique.Checked)
                {
					ParClique.Text = LoadPack.StringFormat("Par clic activé ({0}) ", QteP);
				}
				else
				{
					ParClique.Text = LoadPack.Translate("Par clic désactivé ");
				}
			}
		}
		/// <summary>
		/// Copies this view's column display order to a linked view: each column here gives its
		/// PosIndex to the column with the same Index there. Skipped while this view is hidden.
		/// _BrowseListe takes precedence, and _BrowseTitre is updated only while it is hidden.
		/// </summary>
		private void MajColonne()
		{
			if(!Visible)
			{
				return;
			}
			if (_BrowseListe!=null)
			{
				// p is sorted by Index so that p[k] is the column whose Index is k, which needs
				// indices to run from 0 without gaps.
				List<BColumnHeader> p = new List<BColumnHeader>();
				List<BColumnHeader> o = new List<BColumnHeader>();
				foreach (BColumnHeader Col in _BrowseListe.Columns)
				{
					p.Add(Col);
				}
				foreach (BColumnHeader Col in this.Columns)
				{
					o.Add(Col);
				}
				p.Sort(delegate(BColumnHeader x, BColumnHeader y)
				{
					return x.Index.CompareTo(y.Index);
				});
				// o is sorted by display position, so positions are copied from left to right.
				o.Sort(delegate (BColumnHeader x, BColumnHeader y)
				{
					return x.PosIndex.CompareTo(y.PosIndex);
				});
				_BrowseListe.BeginUpdate();
				try
				{
					foreach (BColumnHeader p2 in o)
					{
						p[p2.Index].PosIndex = p2.PosIndex;
					}
				}
				finally
				{
					_BrowseListe.EndUpdate();
				}
				return;
			}
			if (_BrowseTitre!=null && !_BrowseTitre.Visible)
			{

				List<BColumnHeader> p = new List<BColumnHeader>();
				List<BColumnHeader> o = new List<BColumnHeader>();
				foreach (BColumnHeader Col in _BrowseTitre.Columns)
				{
					p.Add(Col);
				}
				foreach (BColumnHeader Col in this.Columns)
				{
					o.Add(Col);
				}
				p.Sort(delegate(BColumnHeader x, BColumnHeader y)
				{
					return x.Index.CompareTo(y.Index);
				});
				o.Sort(delegate (BColumnHeader x, BColumnHeader y)
				{
					return x.PosIndex.CompareTo(y.PosIndex);
				});
				_BrowseTitre.BeginUpdate();
				try
				{
					foreach (BColumnHeader p2 in o)
					{
						p[p2.Index].PosIndex = p2.PosIndex;
					}
				}
				finally
				{
					_BrowseTitre.EndUpdate();
				}
			}
		}
		/// <summary>
		/// Maps a line type to its colour; types without a case, Analyse and RemiseStock among
		/// them, get Saisissable.
		/// </summary>
		private CouleurAnalyse.InfoCouleur GetTypeCouleur(Metier.MvtTransfert.TypeLigneAffiche Type)
		{
			switch (Type)
			{
				case Metier.MvtTransfert.TypeLigneAffiche.Commande:return CouleurAnalyse.InfoCouleur.Cde;
				case Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne: return CouleurAnalyse.InfoCouleur.Qci;
					case Metier.MvtTransfert.TypeLigneAffiche.Livraison: return CouleurAnalyse.InfoCouleur.Liv;
				case Metier.MvtTransfert.TypeLigneAffiche.PerfVentes: return CouleurAnalyse.InfoCouleur.PerfVentes;
				case Metier.MvtTransfert.TypeLigneAffiche.Vente: return CouleurAnalyse.InfoCouleur.Vente;
				case Metier.MvtTransfert.TypeLigneAffiche.StockReste: return CouleurAnalyse.InfoCouleur.StockReste;
				case Metier.MvtTransfert.TypeLigneAffiche.StockApres: return CouleurAnalyse.InfoCouleur.StockApres;
				case Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI: return CouleurAnalyse.InfoCouleur.StockSansQci;
				case Metier.MvtTransfert.TypeLigneAffiche.AnalyseCumul: return CouleurAnalyse.InfoCouleur.Analyse;
				case Metier.MvtTransfert.TypeLigneAffiche.StockDisponible: return CouleurAnalyse.InfoCouleur.StockDisponible;
				case Metier.MvtTransfert.TypeLigneAffiche.Commande2: return CouleurAnalyse.InfoCouleur.Cde2;
				case Metier.MvtTransfert.TypeLigneAffiche.StockApresSansRetour: return CouleurAnalyse.InfoCouleur.StockApresSansRetour;
			}
			return CouleurAnalyse.InfoCouleur.Saisissable;
		}
		/// <summary>
		/// Adds one hidden, read-only total column tagged with its type; the row callback reads the
		/// tag to fetch that type's total and header text.
		/// </summary>
		private void _ColonneTotal(Metier.MvtTransfert.TypeLigneAffiche TypeLigneAffiche)
		{
			BColumnHeader colTaille = this.CreateColTaille();
			colTaille.NonVisible = false;
			colTaille.ColonneEdit = false;
			colTaille.FormatChamp = ColumnCasing.MetriqueSimple;
			colTaille.procStyle = new ProcedureFormatage.PTransform(PAnalyse);
			colTaille.Width = 80;
			colTaille.Cacher();
			colTaille.Tag = TypeLigneAffiche;
			this.Columns.Add(colTaille);
			_ListeTotal.Add(colTaille);
		}
		/// <summary>
		/// Reader[0] is the value and Reader[1] a marker. With "%", the value is shown as a
		/// percentage and left blank when zero, so 0.25 shows as 25 % in the culture's format;
		/// otherwise the standard metric formatter is used.
		/// </summary>
		private string PAnalyse(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
		{
			if (Reader[1].Equals("%"))
			{
				if (Math.Abs(Convert.ToDecimal(Reader[0])) == 0.0M)
				{
					return "";
				}
				return string.Format("{0:p}", Reader[0]);
			}
			return ProcedureFormatage.PSaisieMetrique(UserParams, IDonneeTransform, Reader);
		}

		/// <summary>
		/// Fixed columns, added in the order bMagasin, bLibelle, bTotal, bRepartitionP100,
		/// bRepartitionQte, so they hold indices 0 to 4.
		/// </summary>
		BColumnHeader bMagasin;
		BColumnHeader bTotal;
		BColumnHeader bLibelle;
		BColumnHeader bRepartitionP100;
		BColumnHeader bRepartitionQte;
		/// <summary>
		/// Set by UpdateIU; until then RefreshColonne does nothing.
		/// </summary>
		bool testinit = false;
		/// <summary>
		/// Blocks RefreshColonne while it runs and while AfficheGt rebuilds the size columns.
		/// </summary>
		bool reentrance;
		/// <summary>
		/// Copies this view's column widths to Liste, matching columns by Index, and opens an
		/// update block only when at least one width differs.
		/// </summary>
		private void RefreshColonne(BListView Liste)
		{
			if (!testinit || reentrance)
			{
				return;
			}
			bool modif = false;
			reentrance = true;
			try
			{
				foreach (BColumnHeader col in this.Columns)
				{
					if (Liste.ColumnsIndex[col.Index].Width != col.Width)
					{
						modif = true;
						break;
					}
				}
				if (modif)
				{
					Liste.BeginUpdate();
					try
					{
						foreach (BColumnHeader col in this.Columns)
						{
							if (Liste.ColumnsIndex[col.Index].Width != col.Width)
							{
								Liste.ColumnsIndex[col.Index].Width = col.Width;
							}
						}
					}
					finally
					{
						Liste.EndUpdate();
					}

				}
			}
			finally
			{
				reentrance = false;
			}
		}
		/// <summary>
		/// Redraws after an edit. In the visible title view it redraws every row of type Commande,
		/// Analyse, StockApres, StockSansQCI, StockDisponible or StockApresSansRetour whose index
		/// also exists here. Here it redraws the edited row and rows of the listed types from ten
		/// above to four below, then the total row and the price view. Example: for Ligne 12, rows
		/// 2 to 16 other than 12 are checked.
		/// </summary>
		public void RefreshLigne(int Ligne)
		{
            // Serialises concurrent refreshes of this view.
            lock (this)
            {
                Metier.MvtTransfert.TypeLigneAffiche TypeDeLigne;

				if (_BrowseTitre != null && _BrowseTitre.Visible)
				{
                    for (int i = 0; i < _BrowseTitre.Items.Count; i++)
                    {
                        if (i < this.Items.Count)
                        {
                            TypeDeLigne = ((Metier.MvtTransfert)_BrowseTitre.Items[i].Tag).TypeDeLigne;
                            if (TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.Commande ||
                                TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.Analyse ||
                                TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApres ||
                                TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI ||
                                TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockDisponible ||
                                TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApresSansRetour)
                            {
                                _BrowseTitre.OnAppelLigneParLigne(i);
                            }
                        }
                    }
                    _BrowseTitre.Invalidate();
                }
                OnAppelLigneParLigne(Ligne);
                for (int i = -10; i <= 4; i++)
                {
                    if (Ligne + i >= 0 && Ligne + i < Items.Count && i != 0)
                    {
                        TypeDeLigne = ((Metier.MvtTransfert)Items[Ligne + i].Tag).TypeDeLigne;
                        if (TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.Commande ||
                            TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApres ||
                            TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI ||
                            TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockDisponible ||
                            TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApresSansRetour)
                        {
                            this.OnAppelLigneParLigne(Ligne + i);
                        }
                    }
                }
                CalCulTotal();
                Invalidate();
                if (_BrowsePrixTra != null)
                {
                    _BrowsePrixTra.GeneListeNonThread();
                }
            }
		}

		/// <summary>
		/// Turning click mode on removes the input box and turning it off restores it; setting the
		/// same value again does nothing.
		/// </summary>
		public bool TransfertParClique
		{
            get { return _TransfertParClique; }
			set
			{
				if (_TransfertParClique != value)
				{
					_TransfertParClique = value;
					this.SaisieBox = !value;
				}
			}
		}

		/// <summary>
		/// Builds the total row from quantities per size of modifiable rows. It sums the linked
		/// view's rows (the title view's when both links exist), plus this view's own rows whenever
		/// the linked view is not this one, including when there is none. Example: two modifiable
		/// rows with 2 and 3 in size 1 give 5 in that column, which is also added to the grand
		/// total.
		/// </summary>
		private void CalCulTotal()
		{
			int total = 0;
			int[] qtepertaille = new int[Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille];
			bool lefromparliste = false;
			BListView ListeAffichage = this;
			// The total row filled is the title view's while that view is visible.
			if (_BrowseTitre != null && _BrowseTitre.Visible)
			{
				ListeAffichage = _BrowseTitre;
			}
			BrowseTransfert bt = null;
			if (_BrowseListe != null)
			{
				bt = _BrowseListe;
			}
			if (_BrowseTitre != null)
			{
				bt = _BrowseTitre;
			}
			if (bt != null && Liste.Count > 0)
			{
				foreach (Metier.MvtTransfert mvttra in bt.Liste)
				{
					if (mvttra.Modifiable)
					{
						for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
						{
							qtepertaille[i] += mvttra.GetQuantite(i + 1);
						}
					}
				}
			}
			if (Liste.Count > 0 && bt != this)
			{
				lefromparliste = true;
				foreach (Metier.MvtTransfert mvttra in base.Liste)
				{
					if (mvttra.Modifiable)
					{
						for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
						{
							qtepertaille[i] += mvttra.GetQuantite(i + 1);
						}
					}
				}
			}
			// With no rows here, or when the linked view is this one, every total cell is set to a
			// zero pair instead.
			if (lefromparliste)
			{
				for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
				{
					total += qtepertaille[i];
					// The first row's data converts the summed quantity into a metric cell value.
					ListeAffichage.donneeTotal.data[_ListeTaille[i].Index].donnee = Liste[0].GetValeurMetrique(qtepertaille[i]);
				}
				ListeAffichage.donneeTotal.data[bTotal.Index].donnee = Liste[0].GetValeurMetrique(total);
				ListeAffichage.donneeTotal.data[bRepartitionQte.Index].donnee = new object[] { 0, "" };
			}
			else if (ListeAffichage.donneeTotal != null)
			{
				for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
				{
					total += qtepertaille[i];
					ListeAffichage.donneeTotal.data[_ListeTaille[i].Index].donnee = new object[] { 0, "" };
				}
				ListeAffichage.donneeTotal.data[bTotal.Index].donnee = new object[] { 0, "" };
				ListeAffichage.donneeTotal.data[bRepartitionQte.Index].donnee = new object[] { 0, "" };
			}
		}
		/// <summary>
		/// After the base load, hides the size columns until AfficheGt shows them, then builds the
		/// context menu entries. Most entries act through the enclosing BSaisieQteMVTTra found by
		/// RechercheParent and do nothing without one.
		/// </summary>
		protected override void LoadBrowse()
		{
			base.LoadBrowse();
			foreach (BColumnHeader Col in _ListeTaille)
			{
				Col.NonVisible = true;
			}
			_Annuler = new VMenuItem(LoadPack.Translate("Annuler la saisie"));
			_Annuler.Click += delegate (object sender, EventArgs e)
			{
				if (EvAnnule != null)
				{
					EvAnnule(sender, e);
				}
			};
			_StockReste = new VMenuItem(LoadPack.Translate("Tout le stock du magasin émetteur restant"));
			_StockReste.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.Allstock();
				}
			};
			_Supp = new VMenuItem(LoadPack.Translate("Supprimer"));
			_Supp.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.Supp();
				}
			};
			_SuppAll = new VMenuItem(LoadPack.Translate("Supprimer tout"));
			_SuppAll.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.SuppAll();
				}

			};
			_QteGrille = new VMenuItem(LoadPack.Translate("Grilles quantitatives"));
			_QteGrille.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.SelectGrille(this);
				}
			};
			_Copier = new VMenuItem(LoadPack.Translate("Copier"));
			_Copier.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.Copier(this);
				}
			};
			_Coller = new VMenuItem(LoadPack.Translate("Coller"));
			_Coller.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.Coller(this);
				}
			};
			_Identique = new VMenuItem(LoadPack.Translate("Identique"));
			_Identique.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.Identique(this);
				}
			};
			_LigneCde = new VMenuItem(LoadPack.Translate("Ligne de commandes"));
			_LigneCde.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.LigneCde(this);
				}
			};
			_AllCde = new VMenuItem(LoadPack.Translate("Toutes les commandes"));
			_AllCde.Click += delegate (object sender, EventArgs e)
			{
				BSaisieQteMVTTra box = RechercheParent();
				if (box != null)
				{
					box.AllCde();
				}
			};
			VMenuItem _SepGrille = new VMenuItem("-");
			VMenuItem _SepAfficher = new VMenuItem("-");
			_Afficher = new VMenuItem(LoadPack.Translate("Afficher"));
			// The ticks reflect the current flags each time the submenu opens.
			_Afficher.Popup += delegate (object sender, EventArgs e)
			{
				_AfficherCde.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Commande) == Metier.MvtTransfert.TypeLigneAffiche.Commande;
				_AfficherQCI.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne) == Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne;
				_AfficherLiv.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Livraison) == Metier.MvtTransfert.TypeLigneAffiche.Livraison;
				_AfficherPerfVte.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.PerfVentes) == Metier.MvtTransfert.TypeLigneAffiche.PerfVentes;
				_AfficherVte.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Vente) == Metier.MvtTransfert.TypeLigneAffiche.Vente;
				_AfficherStock.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockReste) == Metier.MvtTransfert.TypeLigneAffiche.StockReste;
				_AfficherStockApres.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockApres) == Metier.MvtTransfert.TypeLigneAffiche.StockApres;
				_AfficherStockSansQCI.Checked = (_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI) == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI;
				_AfficherSaisie.Checked = _SansSaisie;
			};
			_AfficherSaisie = new VMenuItem(LoadPack.Translate("Ne pas afficher la ligne de saisie en transfert par clic"));
			_AfficherSaisie.ActiveChecked = true;
			_AfficherSaisie.Click += delegate (object sender, EventArgs e)
			{
				SansSaisie = !SansSaisie;
			};
			_AfficherCde = new VMenuItem(LoadPack.Translate("Commandes fournisseur, commande interne + et transit +"));
			_AfficherCde.ActiveChecked = true;
			_AfficherCde.Click += delegate (object sender, EventArgs e)
			{
				// Each display entry toggles one flag with XOR through the TypeLigneAffiche
				// setter, so the change is saved and shared with the linked view.
				TypeLigneAffiche = TypeLigneAffiche^ Metier.MvtTransfert.TypeLigneAffiche.Commande;
			};
			_AfficherQCI = new VMenuItem(LoadPack.Translate("Commandes internes -"));
			_AfficherQCI.ActiveChecked = true;
			_AfficherQCI.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne;
			};
			_AfficherLiv = new VMenuItem(LoadPack.Translate("Réceptions"));
			_AfficherLiv.ActiveChecked = true;
			_AfficherLiv.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Livraison;
			};
			_AfficherPerfVte = new VMenuItem(LoadPack.Translate("Performance de ventes"));
			_AfficherPerfVte.ActiveChecked = true;
			_AfficherPerfVte.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.PerfVentes;
			};
			_AfficherVte = new VMenuItem(LoadPack.Translate("Ventes"));
			_AfficherVte.ActiveChecked = true;
			_AfficherVte.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Vente;
			};
			_AfficherStock = new VMenuItem(LoadPack.Translate("Stock en cours"));
			_AfficherStock.ActiveChecked = true;
			_AfficherStock.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockReste;
			};
			_AfficherStockApres = new VMenuItem(LoadPack.Translate("Stock après"));
			_AfficherStockApres.ActiveChecked = true;
			_AfficherStockApres.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockApres;
			};
			_AfficherStockSansQCI = new VMenuItem(LoadPack.Translate("Stock tous mouvements"));
			_AfficherStockSansQCI.ActiveChecked = true;
			_AfficherStockSansQCI.Click += delegate (object sender, EventArgs e)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI;
			};
			_Afficher.MenuItems.AddRange(new MenuItem[] { _AfficherCde, _AfficherQCI, _AfficherLiv, _AfficherPerfVte, _AfficherVte, _AfficherStock, _AfficherStockApres, _AfficherStockSansQCI, _AfficherSaisie });
			MBrowse.MenuItems.AddRange(new VMenuItem[] { _SepAfficher, _Copier, _Coller, _StockReste, _QteGrille, _Identique, _Annuler, _Supp, _SuppAll, _LigneCde, _AllCde, _Afficher, _SepGrille });
			// Each item is moved to the top in turn, so the new items end above the standard ones
			// in reverse order, from _SepAfficher down to _SepGrille.
			_SepGrille.Index = 0;
			_Afficher.Index = 0;
			_SuppAll.Index = 0;
			_Supp.Index = 0;
			_Annuler.Index = 0;
			_Identique.Index = 0;
			_QteGrille.Index = 0;
			_StockReste.Index = 0;
			_Coller.Index = 0;
			_Copier.Index = 0;
			_LigneCde.Index = 0;
			_AllCde.Index = 0;
			_SepAfficher.Index = 0;
			// Editing entries are hidden on a secondary view (one with _BrowseListe) unless the
			// first row's Metier reports IsRecCdeParTra; the order entries show only in that case.
			// With no rows, the flag stays false.
			MBrowse.Popup += delegate (object sender, EventArgs e)
			{
				bool themereel = false;
				if (this.Items.Count > 0)
				{
					themereel = ((Metier.MvtTransfert)Items[0].Tag).Metier.IsRecCdeParTra(null);
				}
				if (_BrowseListe != null && !themereel)
				{
					_Annuler.Visible =
						_StockReste.Visible =
						_Supp.Visible =
						_SuppAll.Visible =
						_QteGrille.Visible =
						_Copier.Visible =
						_Coller.Visible =
						_Identique.Visible = false;
				}
				else
				{
					_Annuler.Visible =
						_StockReste.Visible =
						_Supp.Visible =
						_SuppAll.Visible =
						_QteGrille.Visible =
						_Copier.Visible =
						_Coller.Visible =
						_Identique.Visible = true;

				}
				_LigneCde.Visible =
					_AllCde.Visible = themereel;

			};
		}
		/// <summary>
		/// Reruns the row callback for one row from its Tag data.
		/// </summary>
		private void OnAppelLigneParLigne(int ligne)
		{
			Metier.MvtTransfert data = (Metier.MvtTransfert)Items[ligne].Tag;
			base.OnAppelLigneParLigne(Liste, data, Items[ligne]);
		}
		private void InitializeComponent()
		{
			this.bMagasin = new BColumnHeader();
			this.bTotal = new BColumnHeader();
			this.bLibelle = new BColumnHeader();
			this.bRepartitionP100 = new BColumnHeader();
			this.bRepartitionQte = new BColumnHeader();
			this.Columns.AddRange(new BColumnHeader[] { this.bMagasin, this.bLibelle, this.bTotal, this.bRepartitionP100, this.bRepartitionQte });
			// 
			// bMagasin
			// 
			this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMagasin.IconPackImg = null;
			this.bMagasin.ListView = this;
			this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.VideSiDouble = true;
			this.bMagasin.Width = 90;
			this.bMagasin.AutoTrie = false;
			// 
			// bTotal
			// 
			this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTotal.ColForeColor = System.Drawing.Color.Black;
			this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bTotal.IconPackImg = null;
			this.bTotal.ListView = this;
			this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bTotal.Text = "Total";
			this.bTotal.Width = 60;
			this.bTotal.FormatChamp = ColumnCasing.Metrique;
			this.bTotal.AutoTrie = false;
			// 
			// bLibelle
			// 
			this.bLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelle.ColForeColor = System.Drawing.Color.Black;
			this.bLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibelle.IconPackImg = null;
			this.bLibelle.ListView = this;
			this.bLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibelle.Width = 120;
			this.bLibelle.AutoTrie = false;
			this.bLibelle.FormatChamp = ColumnCasing.Normal;
			// 
			// bRepartitionP100
			// 
			this.bRepartitionP100.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionP100.ColForeColor = System.Drawing.Color.Black;
			this.bRepartitionP100.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionP100.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRepartitionP100.IconPackImg = null;
			this.bRepartitionP100.ListView = this;
			this.bRepartitionP100.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bRepartitionP100.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionP100.Text = "Répartition en %";
			this.bRepartitionP100.AutoTrie = false;
			this.bRepartitionP100.Width = 80;
			this.bRepartitionP100.ColonneEdit = true;
			this.bRepartitionP100.TypeSaisie = 2;
			this.bRepartitionP100.FormatChamp = ColumnCasing.Pourcentage;
			// 
			// bRepartitionQte
			// 
			this.bRepartitionQte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionQte.ColForeColor = System.Drawing.Color.Black;
			this.bRepartitionQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionQte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRepartitionQte.IconPackImg = null;
			this.bRepartitionQte.ListView = this;
			this.bRepartitionQte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bRepartitionQte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRepartitionQte.Text = "Répartition en quantité";
			this.bRepartitionQte.AutoTrie = false;
			this.bRepartitionQte.Width = 80;
			this.bRepartitionQte.ColonneEdit = true;
			this.bRepartitionQte.TypeSaisie = 3;
			// 
			// BrowseTransfert
			// 
			this.ColumnMove = true;
			this.HeaderCliquable = false;
			this.HyperSelection = false;
			this.SaisieBox = true;
			this.UneLigneSur_2 = false;
		}
		/// <summary>
		/// Gives each size column its MvtTaille and upper-cased label. An empty label hides the
		/// column. With ADispo, a Dispo of -1 or more shows the column with image Dispo + 3 (so -1
		/// gives 2) and an availability tooltip, and a lower Dispo hides it. Without ADispo the
		/// column shows with no image. Tailles needs at least NombreMaxTaille entries.
		/// </summary>
		public void AfficheGt(List<MvtTaille> Tailles)
		{
			reentrance = true;
			BeginUpdate();
			try
			{
				for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
				{
					string taille = Tailles[i].libTaille;
					_ListeTaille[i].Tag = Tailles[i];
					_ListeTaille[i].Text = taille.ToUpper();
					if (taille == "")
					{
						_ListeTaille[i].NonVisible = true;
						_ListeTaille[i].ColonneEdit = false;
					}
					else
					{
						if (Tailles[i].ADispo)
						{
							if ((int)Tailles[i].Dispo >= -1)
							{
								_ListeTaille[i].ImageIndex = (int)Tailles[i].Dispo + 3;
								_ListeTaille[i].NonVisible = false;
								_ListeTaille[i].ColonneEdit = true;
								_ListeTaille[i].Montrer();
								_ListeTaille[i].InfoToolTip = ListeAvecBouton.ChampsGrille.InfoBulle((int)Tailles[i].DispoVrac, (int)Tailles[i].DispoPack, Tailles[i].DateDispoVrac, Tailles[i].DateDispoPack, Tailles[i].DateMEP,Tailles[i].VracTaille);
							}
							else
							{
								_ListeTaille[i].ImageIndex = -1;
								_ListeTaille[i].NonVisible = true;
								_ListeTaille[i].ColonneEdit = false;
								_ListeTaille[i].Cacher();
							}
						}
						else
						{
							_ListeTaille[i].NonVisible = false;
							_ListeTaille[i].ColonneEdit = true;
							_ListeTaille[i].ImageIndex = -1;
							_ListeTaille[i].Montrer();
						}
					}
				}
			}
			finally
			{
				// reentrance is released before widths and positions are copied to the linked
				// views, since RefreshColonne returns at once while it is set.
				reentrance = false;
				this.EndUpdate();
				if (_BrowseListe != null)
				{
					RefreshColonne(_BrowseListe);
				}
				MajColonne();
			}

			// Stored only after the loop completes; if the loop throws, the previous list stays.
			_Tailles = Tailles;
		}

		/// <summary>
		/// Restores the saved display flags, defaulting to StockApres, Analyse and StockReste, and
		/// always adds Analyse so input rows cannot be hidden. Only then enables width
		/// synchronisation and restores SansSaisie.
		/// </summary>
		public override void UpdateIU(UserConfort UserConfort)
		{
			base.UpdateIU(UserConfort);
			this.TypeLigneAffiche = ((Metier.MvtTransfert.TypeLigneAffiche)UserConfort.LoadParam("AffichageListe3", (int)(Metier.MvtTransfert.TypeLigneAffiche.StockApres | Metier.MvtTransfert.TypeLigneAffiche.Analyse | Metier.MvtTransfert.TypeLigneAffiche.StockReste))) | Metier.MvtTransfert.TypeLigneAffiche.Analyse;
			testinit = true;
			this.SansSaisie = (bool)UserConfort.LoadParam("SansSaisie", false);
		}

		/// <summary>
		/// Shows one more line type: the first hidden one in the order StockApres, StockReste,
		/// StockSansQCI, CommandeInterne, Commande, Livraison, PerfVentes, Vente. Example: with
		/// StockApres and StockReste shown, StockSansQCI is added. Does nothing when all are shown.
		/// </summary>
		public void AddAffiche()
		{
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockApres) != Metier.MvtTransfert.TypeLigneAffiche.StockApres)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockApres;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockReste) != Metier.MvtTransfert.TypeLigneAffiche.StockReste)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockReste;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI) != Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne) != Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Commande) != Metier.MvtTransfert.TypeLigneAffiche.Commande)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Commande;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Livraison) != Metier.MvtTransfert.TypeLigneAffiche.Livraison)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Livraison;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.PerfVentes) != Metier.MvtTransfert.TypeLigneAffiche.PerfVentes)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.PerfVentes;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Vente) != Metier.MvtTransfert.TypeLigneAffiche.Vente)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Vente;
				return;
			}
		}

		/// <summary>
		/// Hides one line type, taking them in the reverse order of AddAffiche; Analyse is never
		/// removed. Example: with StockApres, StockReste and Vente shown, Vente goes first.
		/// </summary>
		public void SupAffiche()
		{
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Vente) == Metier.MvtTransfert.TypeLigneAffiche.Vente)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Vente;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.PerfVentes) == Metier.MvtTransfert.TypeLigneAffiche.PerfVentes)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.PerfVentes;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Livraison) == Metier.MvtTransfert.TypeLigneAffiche.Livraison)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Livraison;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.Commande) == Metier.MvtTransfert.TypeLigneAffiche.Commande)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.Commande;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne) == Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.CommandeInterne;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI) == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockReste) == Metier.MvtTransfert.TypeLigneAffiche.StockReste)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockReste;
				return;
			}
			if ((_TypeLigneAffiche & Metier.MvtTransfert.TypeLigneAffiche.StockApres) == Metier.MvtTransfert.TypeLigneAffiche.StockApres)
			{
				TypeLigneAffiche = TypeLigneAffiche ^ Metier.MvtTransfert.TypeLigneAffiche.StockApres;
				return;
			}
		}
		/// <summary>
		/// Sets both CheckBox and CheckRond on the store column.
		/// </summary>
		public void SetCheck(bool check)
		{
			this.bMagasin.CheckBox = check;
			this.bMagasin.CheckRond = check;
		}

		/// <summary>
		/// Walks up the parent chain, starting above this control, to the first BSaisieQteMVTTra;
		/// returns null when there is none.
		/// </summary>
		private BSaisieQteMVTTra RechercheParent()
		{
			Control parent = this;
			while (parent.Parent != null)
			{
				parent = parent.Parent;
				if (parent is BSaisieQteMVTTra)
				{
					return parent as BSaisieQteMVTTra;
				}
			}
			return null;
		}
		/// <summary>
		/// Outside click mode, moves the selection to an editable cell. A StockSansQCI row steps up
		/// one row, and a StockApres row steps up one more. Any other non-modifiable row jumps to
		/// the next modifiable row below. Example: a StockSansQCI row under a StockApres row under
		/// an Analyse row moves two rows up.
		/// </summary>
		void SelectionLigne(object sender, EventArgs e)
		{
			if (!TransfertParClique)
			{
				int PreSelect = base.Selected;
				PreSelect = PreSelect < 0 ? 0 : PreSelect;
				if (Items.Count > 0)
				{

					bool different = false;
					Metier.MvtTransfert mvttransfert = (Metier.MvtTransfert)Items[PreSelect].Tag;
					if (mvttransfert.TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockSansQCI)
					{
						PreSelect--;
						different = true;
						mvttransfert = (Metier.MvtTransfert)Items[PreSelect].Tag;
					}
					if (mvttransfert.TypeDeLigne == Metier.MvtTransfert.TypeLigneAffiche.StockApres)
					{
						different = true;
						PreSelect--;
						mvttransfert = (Metier.MvtTransfert)Items[PreSelect].Tag;
					}
					if (!different && !mvttransfert.Modifiable)
					{
						for (int i = PreSelect + 1; i < Items.Count; i++)
						{

							mvttransfert = (Metier.MvtTransfert)Items[i].Tag;
							if (mvttransfert.Modifiable)
							{
								PreSelect = i;
								different = true;
								break;
							}
						}
					}
					// When the selection moved, the column becomes at least 5, the first size
					// column; otherwise a focused grid opens its first cell for editing.
					if (different)
					{
						ColSelect = PreColSelect < 5 ? 5 : PreColSelect;
						Selected = PreSelect;
					}
					else
					{
						if (Focused)
						{
							EditPremiereCase();
						}
					}
				}
			}
		}
		/// <summary>
		/// Raised after a display setting changes on the primary view.
		/// </summary>
		public event EventHandler EvModifAffichage;
		/// <summary>
		/// Raised by the cancel menu entry.
		/// </summary>
		public event EventHandler EvAnnule;
		/// <summary>
		/// Raised, with the row data as sender, on a store column release or a middle press.
		/// </summary>
		public event EventHandler EvModifMagasin;
		/// <summary>
		/// Cleared before each change; ValideChampSaisie's completion refreshes only while it is
		/// false.
		/// </summary>
		public bool TagFin;


		private bool _TransfertParClique;
		/// <summary>
		/// Cursors labelled with +QteP and -QteP, redrawn whenever the step changes.
		/// </summary>
		Cursor cursorp;
		Cursor cursorm;
		/// <summary>
		/// Cursor shown during a drag, chosen by the mouse button that started it.
		/// </summary>
		Cursor cursor = Cursors.Arrow;
		/// <summary>
		/// Last row set during a middle-button sweep.
		/// </summary>
		MvtTransfert oldLigne;
		/// <summary>
		/// Layout passed to GetIconInfo and CreateIconIndirect.
		/// </summary>
		private struct ICONINFO
		{
			public bool fIcon; // Specifies whether this structure defines an icon or a cursor. A value of TRUE specifies 
			public Int32 xHotspot; // Specifies the x-coordinate of a cursor's hot spot. If this structure defines an icon, the hot 
			public Int32 yHotspot; // Specifies the y-coordinate of the cursor's hot spot. If this structure defines an icon, the hot 
			public IntPtr hbmMask; // (HBITMAP) Specifies the icon bitmask bitmap. If this structure defines a black and white icon, 
			public IntPtr hbmColor; // (HBITMAP) Specifies the icon color bitmap. This member can be optional if this 
		}

		/// <summary>
		/// Reads the icon info of the bitmap's icon handle, replaces the hot spot, marks it as a
		/// cursor and builds a new cursor from it.
		/// </summary>
		private System.Windows.Forms.Cursor BitmapToCursor(System.Drawing.Bitmap bmp, Int32 hot_x, Int32 hot_y)
		{
			ICONINFO tmp = new ICONINFO();

			GetIconInfo(bmp.GetHicon(), out tmp);
			tmp.xHotspot = hot_x;
			tmp.yHotspot = hot_y;
			tmp.fIcon = false;
			return new System.Windows.Forms.Cursor(CreateIconIndirect(ref tmp));
		}

		/// <summary>
		/// Price view regenerated at the end of each RefreshLigne.
		/// </summary>
		internal Mouvements.SaisieLignes.BrowsePrixTra _BrowsePrixTra;
		/// <summary>
		/// Linked views that share display flags, widths and positions with this one; either may be
		/// null.
		/// </summary>
		internal BrowseTransfert _BrowseTitre;
		internal BrowseTransfert _BrowseListe;
		VContextMenu _SavMBrowse;
		private VMenuItem _StockReste;
		private VMenuItem _QteGrille;
		private VMenuItem _Copier;
		private VMenuItem _Coller;
		private VMenuItem _Identique;
		private VMenuItem _Annuler;
		private VMenuItem _Supp;
		private VMenuItem _SuppAll;
		private VMenuItem _LigneCde;
		private VMenuItem _AllCde;
		private VMenuItem _Afficher;
		private VMenuItem _AfficherSaisie;
		private VMenuItem _AfficherCde;
		private VMenuItem _AfficherQCI;
		private VMenuItem _AfficherLiv;
		private VMenuItem _AfficherPerfVte;
		private VMenuItem _AfficherVte;
		private VMenuItem _AfficherStock;
		private VMenuItem _AfficherStockApres;
		private VMenuItem _AfficherStockSansQCI;
		/// <summary>
		/// Drag payload: the row data, the size Order and the sense, +1 or -1.
		/// </summary>
		class DragTransfert
		{
			public readonly Metier.MvtTransfert MvtTransfert;
			public readonly int Order;
			public readonly int Sens;

			public DragTransfert()
			{ }
			public DragTransfert(Metier.MvtTransfert MvtTransfert, int Order,int Sens)
			{
				this.MvtTransfert = MvtTransfert;
				this.Order = Order;
				this.Sens = Sens;
			}
		}
    }
}
