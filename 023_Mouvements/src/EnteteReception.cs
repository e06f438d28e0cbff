/*
 * Provides the header screen of a stock movement: the user picks a movement type, a supplier, a
 * date, stores and currency or cost settings, then the screen saves the header and opens the
 * matching line-entry window. The constructor limits the type list to the user's rights. Construct
 * copies the header held by _DatasCdeRec.MetierEntrer into the controls. The type combo's handler
 * then enables or resets fields through IsFournisseur, IsMonnaies and IsCoef. SaveData runs
 * CheckData, writes the controls back, saves, and either closes or hands _DatasCdeRec to the next
 * screen, so Construct (or SetBrowseContext) must set _DatasCdeRec before any handler uses it.
 */
using LanveTo;
using AvForm;
using AvTextBox;
using Browse;
using DesignProgress;
using Filters;
using IOLicence;
using Listes;
using LoadResources;
using LienSGBDM;
using LienSGBDM.UIs;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using TemplateRecord;
using VegaControl;
using RepCommon;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using System.Collections.Generic;
using Mouvements.Utilitaires;
using System.Linq;

namespace Mouvements
{
	/// <summary>
	/// entête de réception
	/// </summary>
	/// <seealso cref="RecordEnteteControl" />
	internal class EnteteReception : RecordEnteteControl
	{
		/// <summary>
		/// Contient les datas utilisées par le contrôle
		/// </summary>
		private DatasCdeRec _DatasCdeRec;

		private System.ComponentModel.IContainer components;
		private Browse.BrowseColumnHeader browseColumnHeader1;
		private Browse.BrowseColumnHeader browseColumnHeader2;
		private LienSGBDM.UIs.SchemaNumericUpDown vNumericUpDownCoeffPA;
		private LienSGBDM.UIs.SchemaNumericUpDown vNumericUpDownFGestion;
		private VegaControl.VLabel vLabelCoeffPA;
		private VegaControl.VLabel vLabelFGestion;
		private VegaControl.VGroupBox vGroupBoxMonnaies;
		private AvTextBox.AvRechFile avRechFileMonnaieSecond;
		private LienSGBDM.UIs.SchemaTextBox vTextBoxLibelle;
		private VegaControl.VLabel vLabelLibelle;
		private AvForm.AvDate avDateRec;
		private VegaControl.VLabel vLabelDateRec;
		private AvTextBox.AvRechFile avRechFileFournisseur;
		private VegaControl.VLabel vLabelCodeFourn;
		private VegaControl.AvComboBoxEnum vComboBoxTypeRec;
		private VegaControl.VLabel vLabelTypeRec;
		private LanveTo.AvMultiMag avMultiMag1;
		private CartoucheBon cartoucheBon1;
		private VegaControl.VGroupBox vGroupBoxTypeRec;
		private VegaControl.VCheckBox vCheckBoxSecMonnaie;
		private VegaControl.VSeparator vSeparator1;
		private VegaControl.VButton vCal;
		/// <summary>
		/// Checked means the coefficient field and its button are disabled, and SaveData then
		/// stores ActiveCoefPA as false; the value is kept in user parameters under the "PA" key.
		/// </summary>
		private VegaControl.VCheckBox vCheckBox2;
		/// <summary>
		/// SaveData stores CoefNet as the negation of this box; the value is kept in user
		/// parameters under the "BRUT" key.
		/// </summary>
		private VegaControl.VCheckBox vCheckBox1;
		/// <summary>
		/// Holds the memo: it is filled line by line from the stored memo and written back through
		/// its Text.
		/// </summary>
		private VegaControl.VTextBox vTextBox1;

		/// <summary>
		/// Constructeur de la class
		/// </summary>
		public EnteteReception()
		{
			//configuration de InitializeComponent
			InitializeComponent();
		    // Each rights group adds its own movement types, so the combo offers only what the
		    // user may create; a user with the reception and price-change rights only gets five
		    // types: ReceptionStd, ArrivageImmobilisation, ReceptionCFournisseur, ChangementPrix
		    // and ChangementTarifs.
		    List<object> Filtre = new List<object>();
            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_RECEPTION))
            {
                Filtre.Add(TypeMvt.ReceptionStd);
                Filtre.Add(TypeMvt.ArrivageImmobilisation);
                Filtre.Add(TypeMvt.ReceptionCFournisseur);
            }

            // The groups are tested one after another, so one user can hold several of them and
            // the list is their union; no type is added by two groups.
            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_CORRECTIONS))
            {
                Filtre.Add(TypeMvt.CorrectionStock);
            }

            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_CHGTPRIX))
            {
                Filtre.Add(TypeMvt.ChangementPrix);
                Filtre.Add(TypeMvt.ChangementTarifs);
            }

            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_TARIFICATIONS))
            {
                Filtre.Add(TypeMvt.Tarification);
            }

            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_DEMETIQUETTES))
            {
                Filtre.Add(TypeMvt.DemandesEtiquettes);
            }

            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_RETFOURNISSEUR))
            {
                Filtre.Add(TypeMvt.RetourFournisseur);
                Filtre.Add(TypeMvt.RetourC);
            }

            if (SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.RIGHT_INVENTAIRE))
            {
                Filtre.Add(TypeMvt.RepriseSt);
            }

            // This rights filter holds for a new header; Construct narrows it again when the
            // header already has a number.
            vComboBoxTypeRec.Filter(Filtre.ToArray());

		}

		/// <summary>
		/// Retourne le titre a utilisé à la création
		/// </summary>
		/// <returns>le titre pour la création</returns>
		protected override string GetTitleOnCreate()
		{
			return "Création d'une réception";
		}

		/// <summary>
		/// Retourne le titre a utilisé à la modification
		/// </summary>
		/// <returns>le titre pour la modification</returns>
		protected override string GetTitleOnUpdate()
		{
			return "Modification d'une réception";
		}

		/// <summary>
		/// Initialise le contrôle
		/// </summary>
		protected override void Construct()
		{
			// _DatasContainer is assumed to hold a DatasCdeRec; the cast throws if it holds
			// another type, and every handler below relies on this field once it is set here.
			_DatasCdeRec = (DatasCdeRec)_DatasContainer;

            // An existing header keeps its stored type: the combo is narrowed to that one value,
            // so the type cannot be switched after creation.
            if (_DatasCdeRec.MetierEntrer.GetOneNoEntete() != null)
			{
                vComboBoxTypeRec.Filter(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType()); //on met le bon filtre
			}

		    // Starts from the stores that the business object already reports; SaveData later
		    // replaces this array with the stores ticked in the grid.
		    _DatasCdeRec.ListeMagasinsMinimum = _DatasCdeRec.MetierEntrer.Magasins().ToArray(); //on gérère la liste des magasins minimum actifs (= magasins avec des mouvements en cours

            //on charge le cartouche
            cartoucheBon1.SetCartoucheBon(_DatasCdeRec.MetierEntrer.GetOneCodeEnt().ToString(), _DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(), MetierMvt.TypeRealMvt.StdNonSpe);

			//Textes
			vTextBoxLibelle.Text = _DatasCdeRec.MetierEntrer.GetAllLibelle();
			// The memo is split on both CRLF and bare LF, so either line-ending form gives one
			// entry per line, e.g. "a\nb" becomes two lines; with no memo the ?. leaves null.
			vTextBox1.Lines = _DatasCdeRec.MetierEntrer.GetAllMemo()?.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

			//combo
		    avRechFileFournisseur.NextGenChoix = _DatasCdeRec.MetierEntrer.GetAllNoFournisseur();
			// The date is loaded before the type. Selecting the type below fires
			// SelectedIndexChanged, which can reset the supplier and currency pickers just filled
			// when the stored type does not use them.
			avDateRec.Date = _DatasCdeRec.MetierEntrer.GetAllDateEnt();
		    vComboBoxTypeRec.SelectedItem = _DatasCdeRec.MetierEntrer.GetAllMvtFlagType(); //on selectionne le type
		    avRechFileMonnaieSecond.NextGenChoix = _DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie();

			// These values are loaded after the type on purpose: for non-coefficient types the
			// type handler forces 1 and 0, and the stored values then replace them.
			vNumericUpDownCoeffPA.Value = (Decimal)_DatasCdeRec.MetierEntrer.GetAllCoefPa();
			vNumericUpDownFGestion.Value = (Decimal)_DatasCdeRec.MetierEntrer.GetAllFrais();
			// The date stays editable only while the header is ENCOURS; SaveData writes the date
			// back under the same condition.
			if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.ENCOURS)
			{
				avDateRec.Enabled = false;
			}


			// A non-empty _Reference locks the currency group, the type, the supplier and the
			// coefficient, so only the libellé, memo, date and stores can still change.
			if (_Reference != String.Empty)
			{
				vGroupBoxMonnaies.Enabled = false;
                vComboBoxTypeRec.Enabled = false;
                vLabelTypeRec.Enabled = false;
                avRechFileFournisseur.Enabled = false;
                vLabelCodeFourn.Enabled = false;
				vLabelDateRec.Enabled = false;
				vCal.Enabled = false;
				vNumericUpDownCoeffPA.Enabled = false;
				
			}

			// A header flagged as a cancellation also keeps its date fixed, whatever its update
			// state.
			if (_DatasCdeRec.MetierEntrer.GetAllAnnulation()) //annulation
			{
				
				avDateRec.Enabled = false;
			}

			// The store grid is constrained to the header's stores; avMultiMag1_BrowseGenerated
			// completes this once the grid's list exists.
			avMultiMag1.ForceMagasin(_DatasCdeRec.MetierEntrer.Magasins());
		}

		/// <summary>
		/// lorsque la case pour calculer coef est cochée
		/// </summary>
		private void vCheckBox2_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is also called from the type handler, so the checkbox can override the
			// enabling done there; when the box is unchecked, a non-empty _Reference still keeps
			// both controls disabled.
			if (vCheckBox2.Checked) //on ne veut pas le calcul du pa
			{
				vCal.Enabled = false;
				vNumericUpDownCoeffPA.Enabled = false;
			}
			else
			{
				if (_Reference != String.Empty)
				{
					vCal.Enabled = false;
					vNumericUpDownCoeffPA.Enabled = false;
				}
				else
				{
					vNumericUpDownCoeffPA.Enabled = true;
					vCal.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Fonction appelée lorsque la liste des magasins est générée
		/// </summary>
		/// <param name="sender">l'objet qui a provoqué l'évenement</param>
		/// <param name="e">paramètre d'évènement</param>
		private void avMultiMag1_BrowseGenerated(object sender, EventArgs e)
		{
			// Runs each time the grid rebuilds its list. With a reference, the stored stores are
			// reselected when there are any, and the grid is locked once the header has left
			// ENCOURS.
			if (_Reference != String.Empty)
			{
                if(_DatasCdeRec.ListeMagasins.Length != 0)
				    avMultiMag1.IncludeListMags(_DatasCdeRec.ListeMagasins.ToList());

				if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.ENCOURS)
				{
					avMultiMag1.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Modifie le type de réception
		/// </summary>
		private void vComboBoxTypeRec_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A type the list does not hold (a new slip's type 0) leaves the combo without choice.
			if (!(vComboBoxTypeRec.SelectedItem is TypeMvt)) return;
			if (IsFournisseur((TypeMvt)vComboBoxTypeRec.SelectedItem))
			{
				avRechFileFournisseur.Enabled = true;
			}
			else
			{
				// A type without a supplier resets the picker's choice as well as disabling it, so
				// SaveData then finds an empty Choix and stores a null supplier.
				avRechFileFournisseur.ResetObject();
				avRechFileFournisseur.Enabled = false;
			}

			if (IsMonnaies((TypeMvt)vComboBoxTypeRec.SelectedItem))
			{
				// The secondary-currency picker opens only when the type allows currencies and the
				// box is already checked; otherwise only the box itself is enabled.
				if (vCheckBoxSecMonnaie.Checked)
				{
					avRechFileMonnaieSecond.Enabled = true;
				}
				vCheckBoxSecMonnaie.Enabled = true;
			}
			else
			{
				avRechFileMonnaieSecond.ResetObject();
				avRechFileMonnaieSecond.Enabled = false;
				vCheckBoxSecMonnaie.Enabled = false;
			}

			// Coefficient types enable both numbers, then replay the vCheckBox2 rule so that a
			// checked box or a locked reference disables the coefficient again.
			if (IsCoef((TypeMvt)vComboBoxTypeRec.SelectedItem))
			{
			    vNumericUpDownCoeffPA.Enabled = true;
			    vNumericUpDownFGestion.Enabled = true;
			    vCheckBox2_CheckedChanged(this, EventArgs.Empty);
			}
			else
			{
				// Types without a coefficient get the neutral values: coefficient 1 and fees 0;
				// e.g. DemandesEtiquettes shows 1 and 0, both greyed out.
				vNumericUpDownCoeffPA.Value = 1;
			    vNumericUpDownCoeffPA.Enabled = false;
			    vNumericUpDownFGestion.Value = 0;
			    vNumericUpDownFGestion.Enabled = false;
			}
		}

		/// <summary>
		/// Vérifie si les datas sont bonnes
		/// </summary>
		/// <returns>true si toutes les valeurs sont correctes, sinon false</returns>
		protected override bool CheckData()
		{
			// Bool only ever changes from true to false, so every check below runs even after an
			// earlier one fails, and the result is true only if all of them pass.
			Boolean Bool = true;

			if (IsFournisseur((TypeMvt)vComboBoxTypeRec.SelectedItem))
			{
			    if (!avRechFileFournisseur.CheckMustExist()) Bool = false;
			}

			// Unlike CheckMustExist, a true return from ControlSaisie counts as a failure. Its
			// argument is true only for the correction and return types, e.g. CorrectionStock
			// passes true and ReceptionStd passes false.
			if (avMultiMag1.ControlSaisie((vComboBoxTypeRec.SelectedItem is TypeMvt Type) &&
                ((Type == TypeMvt.CorrectionStock) ||
                (Type == TypeMvt.RetourC) ||
                (Type == TypeMvt.RetourFournisseur)||
                (Type == TypeMvt.CorrectionStockSpeciale)||
                (Type == TypeMvt.RetourAutofacturationFournisseur)
                ))) Bool = false;
            if (!cartoucheBon1.avRechFileCollection.CheckMustExist(true)) Bool = false;
            // The secondary currency is checked only when its box is ticked, whatever the type.
            if (vCheckBoxSecMonnaie.Checked)
            {
                if (!avRechFileMonnaieSecond.CheckMustExist()) Bool = false;
            }
            return Bool;
        }

		/// <summary>
		/// Sauvegarde les informations.
		/// </summary>
		/// <overloads>Sauvegarde les informations.
		/// </overloads>
		public override void SaveData()
		{
			//calcul des datas
			if (!CheckData()) return;

			//Affectation des Datas
			_DatasCdeRec.MetierEntrer.SetAllLibelle(vTextBoxLibelle.Text);
			// Libellé and memo are written for every save, including the case where the window
			// just closes afterwards.
			_DatasCdeRec.MetierEntrer.SetAllMemo(vTextBox1.Text);

            // The date is written only while the header is ENCOURS, matching the lock applied in
            // Construct.
            if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() == OpMaj.ENCOURS)
            {
                _DatasCdeRec.MetierEntrer.SetAllDateEnt(avDateRec.Date);
            }
			
			//sauvegarde
			SGBDM.Action(FindForm(), (c) =>
			{
				// The header is saved before the branch below, so it is stored even when the
				// window then closes without opening line entry.
				_DatasCdeRec.MetierEntrer.SauveEntete(c);
			});

			//on redefinie l'entete

            if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.ENCOURS
                 || !ListeMouvements.TestDroit((TypeMvt)vComboBoxTypeRec.SelectedItem)) //si validé ou aucun droit par le type => Appuie validé
            {
                // Reached when the header is no longer ENCOURS, or when ListeMouvements.TestDroit
                // refuses the selected type: the record counts as validated, the calling list is
                // regenerated if there is one, and the window closes.
                _ValidatedRecord = true;
                _DatasCdeRec.toUpdate?.browseRec.GeneListe();
                GetWindow()?.Close();
            }
            else
            {
                // A header still holding the default type skips this filter. The thirteen listed
                // types continue to line entry; any other stored type regenerates the list and
                // closes here.
                if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() != default(TypeMvt))
                {
                    switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType()) //traitement à l'aide du type
                    {
                            case TypeMvt.ArrivageImmobilisation:
                            case TypeMvt.ReceptionStd:
                            case TypeMvt.ReceptionCFournisseur:
                            case TypeMvt.CorrectionStock:
                            case TypeMvt.CorrectionStockSpeciale:
                            case TypeMvt.ChangementPrix:
                            case TypeMvt.RetourFournisseur:
                            case TypeMvt.DemandesEtiquettes:
                            case TypeMvt.RetourAutofacturationFournisseur:
                            case TypeMvt.ChangementTarifs:
                            case TypeMvt.Tarification:
                            case TypeMvt.RepriseSt:
                            case TypeMvt.RetourC:
                                break;
                            default:
                             {
                                _DatasCdeRec.toUpdate?.browseRec.GeneListe();
                                _ValidatedRecord = true;
                                GetWindow()?.Close();
                                return;
                             }
                                
                    }
                }
                // From here on the header is rebuilt from the controls before the line-entry
                // screen receives _DatasCdeRec.
                _DatasCdeRec.MetierEntrer.SetAllNoCollection(Convert.ToInt64(cartoucheBon1.No_Collection));
				// The grid selection becomes the minimum store list, and AddEntete is then called
				// once for each selected store number.
				_DatasCdeRec.ListeMagasinsMinimum = avMultiMag1.GetNoMagains().ToArray();

                IEnumerable<long> Mags = avMultiMag1.GetNoMagains();
                foreach (long Num in Mags)
                {
                    _DatasCdeRec.MetierEntrer.AddEntete(Num, null);
                }

                // An empty choice is stored as null, not as an empty code; the supplier below
                // follows the same rule.
                if (avRechFileMonnaieSecond.Choix == "")
                    _DatasCdeRec.MetierEntrer.SetAllNoDoubleMonnaie(null);
                else
				    _DatasCdeRec.MetierEntrer.SetAllNoDoubleMonnaie(avRechFileMonnaieSecond.NextGenChoix);

                _DatasCdeRec.MetierEntrer.SetAllNoEntech(null);
				
				if (avRechFileFournisseur.Choix == "")
					_DatasCdeRec.MetierEntrer.SetAllNoFournisseur(null);
				else
				    _DatasCdeRec.MetierEntrer.SetAllNoFournisseur(avRechFileFournisseur.NextGenChoix);
				_DatasCdeRec.MetierEntrer.SetAllLibelle(vTextBoxLibelle.Text);
				_DatasCdeRec.MetierEntrer.SetAllMemo(vTextBox1.Text);
				// The date is written unconditionally here because this branch is reached only
				// while the header is ENCOURS.
				_DatasCdeRec.MetierEntrer.SetAllDateEnt(avDateRec.Date);
				_DatasCdeRec.MetierEntrer.SetAllFlagType((TypeMvt)vComboBoxTypeRec.SelectedItem);
				_DatasCdeRec.MetierEntrer.SetAllFrais((Decimal)vNumericUpDownFGestion.Value);
			    _DatasCdeRec.MetierEntrer.SetAllCoefPa((Decimal)vNumericUpDownCoeffPA.Value);

			    // Both flags are the negation of their checkboxes: with vCheckBox2 unchecked
			    // ActiveCoefPA is true, and with vCheckBox1 unchecked CoefNet is true.
			    _DatasCdeRec.ActiveCoefPA = !vCheckBox2.Checked;
			    _DatasCdeRec.CoefNet = !vCheckBox1.Checked;
				_DatasCdeRec.MagMonnaies = avMultiMag1.GetListMagMonnnaies();

				// The next screen is owned by the owner of this window, so it outlives this
				// window's Close; with no window F stays null.
				Form F = null;
				if (GetWindow() != null)
				{
					F = GetWindow().Owner;
				}

				//choix de l'écran à afficher suivant le type
				
				switch ( _DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
				{
					// These types, the receptions, tariffs, labels, stock takes and price changes,
					// use the SaisieCdeRec entry when _Reference is empty, and LignesReception
					// otherwise.
					case TypeMvt.ReceptionStd:
					case TypeMvt.ArrivageImmobilisation:
                    case TypeMvt.ReceptionCFournisseur:
					case TypeMvt.Tarification:
					case TypeMvt.DemandesEtiquettes:
					case TypeMvt.RepriseSt:
					case TypeMvt.ChangementPrix:
					case TypeMvt.ChangementTarifs:
						{
							if (_Reference == String.Empty)
							{
								// The new window is created and titled through TextType before
								// this one closes, then shown owned by F.
								VForm Forme = new SaisieCdeRec(_DatasCdeRec).CreateRecordWindow(F);
								Forme.Text = TextType(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
								GetWindow().Close();
								Forme.ShowOwned(F);
							}
							else
							{
								// Any exception thrown while building or showing LignesReception
								// is swallowed, so this header window still closes.
								try
								{
									new LignesReception(_DatasCdeRec, false).ShowOwned(F);
                                }
                                catch { }

                                GetWindow().Close();
                                    
                            }

						}

						break;
                    // Correction and return types use SaisieAjustement instead, with the same
                    // reference rule and the same window order.
                    case TypeMvt.CorrectionStock:
                    case TypeMvt.CorrectionStockSpeciale:
                    case TypeMvt.RetourFournisseur:
                    case TypeMvt.RetourAutofacturationFournisseur:
                    case TypeMvt.RetourC:
                        {

                            if (_Reference == String.Empty)
                            {
                                VForm Forme = new SaisieAjustement(_DatasCdeRec).CreateRecordWindow(F);
                                Forme.Text = TextType(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
                                GetWindow().Close();
                                Forme.ShowOwned(F);
                            }
                            else
                            {
                                try
                                {
                                    new LignesReception(_DatasCdeRec, false).ShowOwned(F);
                                }
                                catch { }

                                GetWindow().Close();
                            }

                        }

                        break;

                    // Reached by a type not handled above, e.g. a header that still holds the
                    // default type: it is marked validated and closed.
                    default:
                        _ValidatedRecord = true;
                        GetWindow().Close();
						break;
				}
					
			}
		}

		/// <summary>
		/// fonction appeler lorsque la case pour prendre une second monnaie est modifier
		/// </summary>
		private void vCheckBoxSecMonnaie_CheckedChanged(object sender, EventArgs e)
		{
			// The picker simply follows the box. CheckData validates the currency whenever the box
			// is checked, even if the picker is disabled.
			if (vCheckBoxSecMonnaie.Checked)
			{
				avRechFileMonnaieSecond.Enabled = true;
			}
			else
			{
				avRechFileMonnaieSecond.Enabled = false;
			}
		}

		/// <summary>
		/// fonction d'obtention d'un texte en fonction d'un type de mouvement
		/// </summary>
		/// <param name="TypeMvt">Le type de mouvement</param>
		/// <returns>le texte associé au type</returns>
		public static String TextType(TypeMvt TypeMvt)
		{
			// The type groups match the screens chosen in SaveData; e.g. RetourC and
			// RetourFournisseur share one title, and any unlisted type gets an empty, untranslated
			// string.
			switch (TypeMvt)
			{
				case TypeMvt.ReceptionStd:
				case TypeMvt.ArrivageImmobilisation:
                case TypeMvt.ReceptionCFournisseur:
					return LoadPack.Translate("Saisie des réceptions directes");

				case TypeMvt.Tarification:
					return LoadPack.Translate("Saisie des tarifications");

				case TypeMvt.CorrectionStock:
				case TypeMvt.CorrectionStockSpeciale:
					return LoadPack.Translate("Saisie des corrections de stock");

				case TypeMvt.RetourFournisseur:
				case TypeMvt.RetourAutofacturationFournisseur:
				case TypeMvt.RetourC:
					return LoadPack.Translate("Saisie des retours fournisseur");

				case TypeMvt.ChangementPrix:
					return LoadPack.Translate("Saisie des changements de prix");

				case TypeMvt.DemandesEtiquettes:
					return LoadPack.Translate("Saisie des demandes d'étiquettes");

                case TypeMvt.ChangementTarifs:
                    return LoadPack.Translate("Saisie des changements de tarification (PCF, PA et PV)");

                case TypeMvt.RepriseSt:
					return LoadPack.Translate("Saisie des reprises de stocks");

				default:
					return "";
			}
		}

		/// <summary>
		/// fonction d'obtention d'un bool afin de savoir si une type est ou non relié à un fournisseur
		/// </summary>
		/// <param name="TypeMvt">Le type à tester</param>
		/// <returns>true si oui, sinon false</returns>
		public static Boolean IsFournisseur(TypeMvt TypeMvt)
		{
			// The named cases decide first. Any other type is judged by its numeric value: values
			// from 128 to 255 inclusive return false, and all others return true, e.g. 130 gives
			// false and 5 gives true.
			switch(TypeMvt)
			{
					case TypeMvt.CorrectionStock:
					case TypeMvt.CorrectionStockSpeciale:
					case TypeMvt.RepriseSt:
					case TypeMvt.ChangementPrix:
					case TypeMvt.DemandesEtiquettes:
                    case TypeMvt.ChangementTarifs:
                        return false;

					case TypeMvt.RetourFournisseur:
					case TypeMvt.RetourAutofacturationFournisseur:
					case TypeMvt.RetourC:
					return true;
			}
			if (((short)TypeMvt >= 128) && ((short)TypeMvt <= 255))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// fonction d'obtention d'un bool afin de savoir si une type permet ou non de vendre dans des monnaies étrangères
		/// </summary>
		/// <param name="TypeMvt">Le type à tester</param>
		/// <returns>true si oui, sinon false</returns>
		public static Boolean IsMonnaies(TypeMvt TypeMvt)
		{
			// Corrections and returns cannot use a secondary currency; every other type, unlisted
			// ones included, can.
			switch (TypeMvt)
			{
				case TypeMvt.CorrectionStock:
				case TypeMvt.CorrectionStockSpeciale:
				case TypeMvt.RetourFournisseur:
				case TypeMvt.RetourAutofacturationFournisseur:
				case TypeMvt.RetourC:
					return false;
			}
			return true;
		}

		/// <summary>
		/// fonction d'obtention d'un bool afin de savoir si une type permet ou non de calculer les pa à partir d'un coef
		/// </summary>
		/// <param name="TypeMvt">Le type à tester</param>
		/// <returns>true si oui, sinon false</returns>
		public static Boolean IsCoef(TypeMvt TypeMvt)
		{
			// Same list as IsMonnaies plus DemandesEtiquettes; the type handler uses a false
			// result to force coefficient 1 and fees 0.
			switch (TypeMvt)
			{
				case TypeMvt.CorrectionStock:
				case TypeMvt.CorrectionStockSpeciale:
				case TypeMvt.RetourFournisseur:
				case TypeMvt.RetourAutofacturationFournisseur:
				case TypeMvt.RetourC:
                case TypeMvt.DemandesEtiquettes:
					return false;
			}
			return true;
		}

		/// <summary>
		/// fonction d'obtention d'un bool afin de savoir si une type permet ou non de creer un modele de type
		/// </summary>
		/// <param name="TypeMvt">Le type à tester</param>
		/// <returns>true si oui, sinon false</returns>
		public static Boolean IsCreateModele(TypeMvt TypeMvt)
		{
			// Only label requests and the two price-change types answer false; every other type,
			// unlisted ones included, answers true.
			switch (TypeMvt)
			{
                case TypeMvt.DemandesEtiquettes:
                case TypeMvt.ChangementPrix:
                case TypeMvt.ChangementTarifs:
                    return false;
			}
			return true;
		}

		/// <summary>
		/// fonction appeler lorsque l'on clique sur le bouton pour calculer les marges
		/// </summary>
		private void vCal_Click(object sender, EventArgs e)
		{
            // The dialog is shown without waiting for it, so its result is handled in
            // ApresParentReactive. Only OK copies the coefficient and the values back, and
            // TagValeurs is passed by ref so GetValues can replace it.
            CalCulCoef Calcul = new CalCulCoef();
            Calcul.ApresParentReactive += (sender2, e2) =>
            {
                if (Calcul.DialogResult == DialogResult.OK)
                {
                    vNumericUpDownCoeffPA.Value = Calcul.Coef;
                    _DatasCdeRec.Values = Calcul.GetValues(ref _DatasCdeRec.TagValeurs);
                }
            };
            // The previous values are passed in before showing, so reopening the dialog starts
            // from the last accepted entries.
            Calcul.SetValues(_DatasCdeRec.Values);
            Calcul.ShowOwned(FindForm());
		}

		/// <summary>
		/// change les parametres du browse context
		/// </summary>
		public override void SetBrowseContext(Object Data)
		{
			// The base class handles the context first. The filter component is taken from the
			// fifth element of the parameter array only when it has that type, and _DatasCdeRec is
			// taken from the container here when this runs before Construct.
			base.SetBrowseContext(Data);
			if (Data != null)
			{
				Object[] ParamList = Data as Object[];

				if (ParamList.Length >= 5)
				{
					if (ParamList[4] is FilterComponent)
					{
						if (_DatasCdeRec == null)
						{
							_DatasCdeRec = (DatasCdeRec)_DatasContainer;
						}
						_DatasCdeRec.FilterComponent = (FilterComponent)ParamList[4];
					}
				}
			}
		}


		/// <summary>
		/// fonction appeler une fois que le fichier XML est lue
		/// </summary>
		private void EnteteReception_ApresLectureXml(object sender, EventArgs e)
		{

			// Both flags default to false when the user has never saved them; setting vCheckBox2
			// fires its handler, which re-applies the coefficient enabling.
			vCheckBox1.Checked = (Boolean)Parametre.CurrentUser.ConfortParams.GetParam("saisie type pa", "BRUT", false);
			vCheckBox2.Checked = (Boolean)Parametre.CurrentUser.ConfortParams.GetParam("saisie type pa", "PA", false);
		}
		
		/// <summary>
		/// fonction appeler avant l'écriture du fichier XML
		/// </summary>
		private void EnteteReception_AvantSauvegardXml(object sender, EventArgs e)
		{
			// Writes the same two keys read in EnteteReception_ApresLectureXml, so the checkbox
			// choices carry over to the next opening.
			Parametre.CurrentUser.ConfortParams.SetParam("saisie type pa", "BRUT", vCheckBox1.Checked);
			Parametre.CurrentUser.ConfortParams.SetParam("saisie type pa", "PA", vCheckBox2.Checked);
		}

		/// <summary>
		/// Libère les ressources utilisées
		/// </summary>
		/// <param name="disposing">true pour libérer les ressources managées</param>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit dispose and only when it exists; the
			// base class is disposed in every case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur
		/// </summary>
		private void InitializeComponent()
		{
			this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
			this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
			this.vNumericUpDownCoeffPA = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vNumericUpDownFGestion = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vLabelCoeffPA = new VegaControl.VLabel();
			this.vLabelFGestion = new VegaControl.VLabel();
			this.vGroupBoxMonnaies = new VegaControl.VGroupBox();
			this.vCal = new VegaControl.VButton();
			this.vSeparator1 = new VegaControl.VSeparator();
			this.vCheckBoxSecMonnaie = new VegaControl.VCheckBox();
			this.avRechFileMonnaieSecond = new AvTextBox.AvRechFile();
			this.vCheckBox2 = new VegaControl.VCheckBox();
			this.vCheckBox1 = new VegaControl.VCheckBox();
			this.vTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabelLibelle = new VegaControl.VLabel();
			this.avDateRec = new AvForm.AvDate();
			this.vLabelDateRec = new VegaControl.VLabel();
			this.avRechFileFournisseur = new AvTextBox.AvRechFile();
			this.vLabelCodeFourn = new VegaControl.VLabel();
			this.vLabelTypeRec = new VegaControl.VLabel();
			this.vComboBoxTypeRec = new VegaControl.AvComboBoxEnum();
			this.avMultiMag1 = new LanveTo.AvMultiMag();
			this.cartoucheBon1 = new CartoucheBon();
			this.vGroupBoxTypeRec = new VegaControl.VGroupBox();
			this.vTextBox1 = new VegaControl.VTextBox();
			this.vGroupBoxMonnaies.SuspendLayout();
			this.vGroupBoxTypeRec.SuspendLayout();
			this.SuspendLayout();
			// 
			// TableSchema
			// 
			this.TableSchema.Table = "entmvt";
			// 
			// browseColumnHeader1
			// 
			this.browseColumnHeader1.AutoGt = true;
			this.browseColumnHeader1.ChampSQL = "nom";
			this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader1.ColForeColor = System.Drawing.SystemColors.WindowText;
			this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.browseColumnHeader1.IconPackImg = null;
			this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader1.Width = 95;
			// 
			// browseColumnHeader2
			// 
			this.browseColumnHeader2.AutoGt = true;
			this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader2.ColForeColor = System.Drawing.SystemColors.WindowText;
			this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.browseColumnHeader2.IconPackImg = null;
			this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeader2.Width = 150;
			// 
			// vNumericUpDownCoeffPA
			// 
			this.vNumericUpDownCoeffPA.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownCoeffPA.Champs = "coef_pa";
			this.vNumericUpDownCoeffPA.FileSchema = this.TableSchema;
			this.vNumericUpDownCoeffPA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownCoeffPA.Location = new System.Drawing.Point(133, 112);
			this.vNumericUpDownCoeffPA.Name = "vNumericUpDownCoeffPA";
			this.vNumericUpDownCoeffPA.Size = new System.Drawing.Size(78, 20);
			this.vNumericUpDownCoeffPA.TabIndex = 6;
			this.vNumericUpDownCoeffPA.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// vNumericUpDownFGestion
			// 
			this.vNumericUpDownFGestion.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownFGestion.Champs = "frais";
			this.vNumericUpDownFGestion.FileSchema = this.TableSchema;
			this.vNumericUpDownFGestion.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownFGestion.Location = new System.Drawing.Point(133, 86);
			this.vNumericUpDownFGestion.Name = "vNumericUpDownFGestion";
			this.vNumericUpDownFGestion.Size = new System.Drawing.Size(101, 20);
			this.vNumericUpDownFGestion.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vNumericUpDownFGestion, "Frais de gestion (Cette valeur n'existe qu'a titre indicatif et n'entre dans aucun calcul)");
			// 
			// vLabelCoeffPA
			// 
			this.vLabelCoeffPA.AutoSize = true;
			this.vLabelCoeffPA.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCoeffPA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCoeffPA.Location = new System.Drawing.Point(6, 116);
			this.vLabelCoeffPA.Name = "vLabelCoeffPA";
			this.vLabelCoeffPA.Size = new System.Drawing.Size(109, 13);
			this.vLabelCoeffPA.TabIndex = 5;
			this.vLabelCoeffPA.Text = "&Coefficient sur PA HT";
			// 
			// vLabelFGestion
			// 
			this.vLabelFGestion.AutoSize = true;
			this.vLabelFGestion.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelFGestion.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelFGestion.Location = new System.Drawing.Point(6, 88);
			this.vLabelFGestion.Name = "vLabelFGestion";
			this.vLabelFGestion.Size = new System.Drawing.Size(81, 13);
			this.vLabelFGestion.TabIndex = 3;
			this.vLabelFGestion.Text = "Fra&is de gestion";
			// 
			// vGroupBoxMonnaies
			// 
			this.vGroupBoxMonnaies.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxMonnaies.Controls.Add(this.vCal);
			this.vGroupBoxMonnaies.Controls.Add(this.vSeparator1);
			this.vGroupBoxMonnaies.Controls.Add(this.vCheckBoxSecMonnaie);
			this.vGroupBoxMonnaies.Controls.Add(this.vNumericUpDownCoeffPA);
			this.vGroupBoxMonnaies.Controls.Add(this.vNumericUpDownFGestion);
			this.vGroupBoxMonnaies.Controls.Add(this.vLabelCoeffPA);
			this.vGroupBoxMonnaies.Controls.Add(this.vLabelFGestion);
			this.vGroupBoxMonnaies.Controls.Add(this.avRechFileMonnaieSecond);
			this.vGroupBoxMonnaies.Location = new System.Drawing.Point(334, 0);
			this.vGroupBoxMonnaies.Name = "vGroupBoxMonnaies";
			this.vGroupBoxMonnaies.Size = new System.Drawing.Size(240, 136);
			this.vGroupBoxMonnaies.TabIndex = 3;
			this.vGroupBoxMonnaies.TabStop = false;
			this.vGroupBoxMonnaies.Text = "Monnaie et frais";
			// 
			// vCal
			// 
			this.vCal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vCal.IconSize = 32;
			this.vCal.ImageFromIconPack = "paramCalc16";
			this.vCal.Location = new System.Drawing.Point(213, 112);
			this.vCal.MultiLineLabel = true;
			this.vCal.Name = "vCal";
			this.vCal.Size = new System.Drawing.Size(21, 21);
			this.vCal.TabIndex = 11;
			this.vToolTip.SetToolTip(this.vCal, "Calcule les coefficients sur prix d'achat en fonction de certains paramètres");
			this.vCal.UseVisualStyleBackColor = true;
			this.vCal.Click += new System.EventHandler(this.vCal_Click);
			// 
			// vSeparator1
			// 
			this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
			this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
			this.vSeparator1.InverseColor = true;
			this.vSeparator1.Location = new System.Drawing.Point(9, 70);
			this.vSeparator1.Name = "vSeparator1";
			this.vSeparator1.Size = new System.Drawing.Size(225, 10);
			this.vSeparator1.TabIndex = 2;
			this.vSeparator1.TabStop = false;
			// 
			// vCheckBoxSecMonnaie
			// 
			this.vCheckBoxSecMonnaie.AutoSize = true;
			this.vCheckBoxSecMonnaie.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBoxSecMonnaie.ImageFromIconPack = null;
			this.vCheckBoxSecMonnaie.Location = new System.Drawing.Point(9, 19);
			this.vCheckBoxSecMonnaie.Name = "vCheckBoxSecMonnaie";
			this.vCheckBoxSecMonnaie.Size = new System.Drawing.Size(176, 17);
			this.vCheckBoxSecMonnaie.TabIndex = 0;
			this.vCheckBoxSecMonnaie.Text = "&Utiliser une monnaie secondaire";
			this.vCheckBoxSecMonnaie.UseVisualStyleBackColor = true;
			this.vCheckBoxSecMonnaie.CheckedChanged += new System.EventHandler(this.vCheckBoxSecMonnaie_CheckedChanged);
			// 
			// avRechFileMonnaieSecond
			// 
			this.avRechFileMonnaieSecond.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avRechFileMonnaieSecond.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileMonnaieSecond.Enabled = false;
			this.avRechFileMonnaieSecond.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileMonnaieSecond.IgnoreRef = "";
			this.avRechFileMonnaieSecond.Location = new System.Drawing.Point(75, 43);
			this.avRechFileMonnaieSecond.MaxLength = 32767;
			this.avRechFileMonnaieSecond.Name = "avRechFileMonnaieSecond";
			this.avRechFileMonnaieSecond.Size = new System.Drawing.Size(159, 23);
			this.avRechFileMonnaieSecond.TabIndex = 1;
			this.avRechFileMonnaieSecond.TableToUse = AvTextBox.AvRechFile.table.monnaies;
			// 
			// vCheckBox2
			// 
			this.vCheckBox2.AutoSize = true;
			this.vCheckBox2.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox2.ImageFromIconPack = null;
			this.vCheckBox2.Location = new System.Drawing.Point(337, 142);
			this.vCheckBox2.Name = "vCheckBox2";
			this.vCheckBox2.Size = new System.Drawing.Size(154, 17);
			this.vCheckBox2.TabIndex = 14;
			this.vCheckBox2.Text = "Saisir le PA en plus du PCF";
			this.vToolTip.SetToolTip(this.vCheckBox2, "Permet de saisir le prix d'achat en plus du prix catalogue fournisseur");
			this.vCheckBox2.UseVisualStyleBackColor = true;
			this.vCheckBox2.CheckedChanged += new System.EventHandler(this.vCheckBox2_CheckedChanged);
			// 
			// vCheckBox1
			// 
			this.vCheckBox1.AutoSize = true;
			this.vCheckBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckBox1.ImageFromIconPack = null;
			this.vCheckBox1.Location = new System.Drawing.Point(337, 165);
			this.vCheckBox1.Name = "vCheckBox1";
			this.vCheckBox1.Size = new System.Drawing.Size(190, 17);
			this.vCheckBox1.TabIndex = 13;
			this.vCheckBox1.Text = "Calcule le PV sur le coefficient brut";
			this.vToolTip.SetToolTip(this.vCheckBox1, "Force le calcul du prix de vente sur le coefficient brut au lieu du coefficient net");
			this.vCheckBox1.UseVisualStyleBackColor = true;
			// 
			// vTextBoxLibelle
			// 
			this.vTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxLibelle.Champs = "libelle";
			this.vTextBoxLibelle.FileSchema = this.TableSchema;
			this.vTextBoxLibelle.ForceColor = false;
			this.vTextBoxLibelle.Location = new System.Drawing.Point(120, 100);
			this.vTextBoxLibelle.Name = "vTextBoxLibelle";
			this.vTextBoxLibelle.Size = new System.Drawing.Size(205, 20);
			this.vTextBoxLibelle.SupportTransparency = false;
			this.vTextBoxLibelle.TabIndex = 7;
			this.vTextBoxLibelle.TextInterieur = "";
			// 
			// vLabelLibelle
			// 
			this.vLabelLibelle.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelLibelle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelLibelle.Location = new System.Drawing.Point(7, 99);
			this.vLabelLibelle.Name = "vLabelLibelle";
			this.vLabelLibelle.Size = new System.Drawing.Size(107, 21);
			this.vLabelLibelle.TabIndex = 6;
			this.vLabelLibelle.Text = "&Libellé";
			this.vLabelLibelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// avDateRec
			// 
			this.avDateRec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avDateRec.BackColor = System.Drawing.SystemColors.Control;
			this.avDateRec.DateMin = null;
			this.avDateRec.LimiteDate = true;
			this.avDateRec.LimiteDateEx = true;
			this.avDateRec.Location = new System.Drawing.Point(120, 73);
			this.avDateRec.MinimumSize = new System.Drawing.Size(0, 22);
			this.avDateRec.Name = "avDateRec";
			this.avDateRec.Size = new System.Drawing.Size(205, 22);
			this.avDateRec.TabIndex = 5;
			// 
			// vLabelDateRec
			// 
			this.vLabelDateRec.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelDateRec.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelDateRec.Location = new System.Drawing.Point(7, 73);
			this.vLabelDateRec.Name = "vLabelDateRec";
			this.vLabelDateRec.Size = new System.Drawing.Size(107, 21);
			this.vLabelDateRec.TabIndex = 4;
			this.vLabelDateRec.Text = "&Date de réception";
			this.vLabelDateRec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// avRechFileFournisseur
			// 
			this.avRechFileFournisseur.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avRechFileFournisseur.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileFournisseur.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileFournisseur.IgnoreRef = "";
			this.avRechFileFournisseur.Location = new System.Drawing.Point(120, 46);
			this.avRechFileFournisseur.MaxLength = 32767;
			this.avRechFileFournisseur.Name = "avRechFileFournisseur";
			this.avRechFileFournisseur.Size = new System.Drawing.Size(205, 23);
			this.avRechFileFournisseur.TabIndex = 3;
			this.avRechFileFournisseur.TableToUse = AvTextBox.AvRechFile.table.fournisseurs;
			// 
			// vLabelCodeFourn
			// 
			this.vLabelCodeFourn.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCodeFourn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCodeFourn.Location = new System.Drawing.Point(7, 46);
			this.vLabelCodeFourn.Name = "vLabelCodeFourn";
			this.vLabelCodeFourn.Size = new System.Drawing.Size(107, 21);
			this.vLabelCodeFourn.TabIndex = 2;
			this.vLabelCodeFourn.Text = "&Fournisseur";
			this.vLabelCodeFourn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vLabelTypeRec
			// 
			this.vLabelTypeRec.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelTypeRec.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelTypeRec.Location = new System.Drawing.Point(6, 19);
			this.vLabelTypeRec.Name = "vLabelTypeRec";
			this.vLabelTypeRec.Size = new System.Drawing.Size(108, 21);
			this.vLabelTypeRec.TabIndex = 0;
			this.vLabelTypeRec.Text = "&Type de réception";
			this.vLabelTypeRec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// vComboBoxTypeRec
			// 
			this.vComboBoxTypeRec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vComboBoxTypeRec.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.vComboBoxTypeRec.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.vComboBoxTypeRec.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.vComboBoxTypeRec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vComboBoxTypeRec.DropDownWidth = 354;
			this.vComboBoxTypeRec.Enumeration = "RepCommon.TypeMvt, RepCommon";
			this.vComboBoxTypeRec.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxTypeRec.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxTypeRec.FormattingEnabled = true;
			this.vComboBoxTypeRec.Location = new System.Drawing.Point(120, 19);
			this.vComboBoxTypeRec.Name = "vComboBoxTypeRec";
			this.vComboBoxTypeRec.Size = new System.Drawing.Size(205, 21);
			this.vComboBoxTypeRec.SortMode = VegaControl.TypeTriEnum.Alphabetique;
			this.vComboBoxTypeRec.TabIndex = 1;
			this.vComboBoxTypeRec.SelectedIndexChanged += new System.EventHandler(this.vComboBoxTypeRec_SelectedIndexChanged);
			// 
			// avMultiMag1
			// 
			this.avMultiMag1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avMultiMag1.BackColor = System.Drawing.SystemColors.Control;
			this.avMultiMag1.LiaisonFiltre = null;
			this.avMultiMag1.Location = new System.Drawing.Point(0, 295);
			this.avMultiMag1.Name = "avMultiMag1";
			this.avMultiMag1.Size = new System.Drawing.Size(574, 305);
			this.avMultiMag1.TabIndex = 2;
			this.avMultiMag1.BrowseGenerated += new System.EventHandler(this.avMultiMag1_BrowseGenerated);
			// 
			// cartoucheBon1
			// 
			this.cartoucheBon1.BackColor = System.Drawing.SystemColors.Control;
			this.cartoucheBon1.Location = new System.Drawing.Point(0, 0);
			this.cartoucheBon1.Name = "cartoucheBon1";
			this.cartoucheBon1.Size = new System.Drawing.Size(331, 47);
			this.cartoucheBon1.TabIndex = 0;
			// 
			// vGroupBoxTypeRec
			// 
			this.vGroupBoxTypeRec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxTypeRec.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxTypeRec.Controls.Add(this.vTextBoxLibelle);
			this.vGroupBoxTypeRec.Controls.Add(this.vLabelTypeRec);
			this.vGroupBoxTypeRec.Controls.Add(this.vLabelLibelle);
			this.vGroupBoxTypeRec.Controls.Add(this.vComboBoxTypeRec);
			this.vGroupBoxTypeRec.Controls.Add(this.avDateRec);
			this.vGroupBoxTypeRec.Controls.Add(this.vLabelCodeFourn);
			this.vGroupBoxTypeRec.Controls.Add(this.vLabelDateRec);
			this.vGroupBoxTypeRec.Controls.Add(this.avRechFileFournisseur);
			this.vGroupBoxTypeRec.Location = new System.Drawing.Point(0, 53);
			this.vGroupBoxTypeRec.Name = "vGroupBoxTypeRec";
			this.vGroupBoxTypeRec.Size = new System.Drawing.Size(331, 128);
			this.vGroupBoxTypeRec.TabIndex = 0;
			this.vGroupBoxTypeRec.TabStop = false;
			this.vGroupBoxTypeRec.Text = "Réception";
			// 
			// vTextBox1
			// 
			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(0, 187);
			this.vTextBox1.Multiline = true;
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.vTextBox1.Size = new System.Drawing.Size(574, 102);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 1;
			this.vTextBox1.TextInterieur = "";
			this.vTextBox1.WordWrap = false;
			// 
			// EnteteReception
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vTextBox1);
			this.Controls.Add(this.vCheckBox2);
			this.Controls.Add(this.vGroupBoxTypeRec);
			this.Controls.Add(this.vCheckBox1);
			this.Controls.Add(this.cartoucheBon1);
			this.Controls.Add(this.avMultiMag1);
			this.Controls.Add(this.vGroupBoxMonnaies);
			this.MaximumSize = new System.Drawing.Size(574, 10000);
			this.MinimumSize = new System.Drawing.Size(574, 522);
			this.Name = "EnteteReception";
			this.Size = new System.Drawing.Size(574, 600);
			this.AvantSauvegardXml += new System.EventHandler(this.EnteteReception_AvantSauvegardXml);
			this.ApresLectureXml += new System.EventHandler(this.EnteteReception_ApresLectureXml);
			this.vGroupBoxMonnaies.ResumeLayout(false);
			this.vGroupBoxMonnaies.PerformLayout();
			this.vGroupBoxTypeRec.ResumeLayout(false);
			this.vGroupBoxTypeRec.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
