/*
 * Provides a WinForms control for entering one line of a stock transfer between a sender store and
 * a receiver store. The control shows a three-row grid: sender stock per size, receiver stock per
 * size, and the quantities to transfer. The size columns are created in Load, so Load must run
 * before InitialiseControl. InitialiseControl then stores the WorkEnvironment and the line, calls
 * Bind to set up the size columns and store pickers, and calls RefreshDonnees, which rebuilds the
 * rows through GenererAffichage. Edits on the transfer row are checked in ValideChampSaisie and
 * applied to the line, and CheckData asks the user to confirm before the transfer is accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using AvForm;
using Listes;
using InfosReaders;
using TemplateObjet.API;
using Browse;
using AvTextBox;
using LoadResources;
using System.Drawing;
using LienSGBDM;
using piu_Transferts;
using Parametre;
using IOLicence;
using VegaControl;
using utilitaires;

namespace Mouvements.SaisieLignes.Transferts
{
	public class SaisieLigneTransfert : VUserControl
	{
		/// <summary>
		/// Set by InitialiseControl; supplies the stores, the articles per store, the size grid and
		/// IsSanitized. GenererAffichage returns early while it is null.
		/// </summary>
		private WorkEnvironment _WorkEnv;
		/// <summary>
		/// The line being edited; MagasinsChanged replaces it with a new line, so it can point to a
		/// different object after a store change.
		/// </summary>
		private ManageTransfertLigne _ManageTransfertLigne;
		/// <summary>
		/// Read in GenererAffichage to choose between raw stock (QteEnStock) and stock after the
		/// transfer in progress.
		/// </summary>
		private bool _RealQty = false;
		/// <summary>
		/// Size columns, NombreMaxTaille of them, appended after the Magasin and Total columns;
		/// allocated only in Load, and used by Bind, GenererAffichage and GetPositionColonne.
		/// </summary>
		private BColumnHeader[] _ListeTailleQte;
		/// <summary>
		/// Error hot spots created by CheckData when both pickers hold the same store;
		/// MagasinsChanged closes them once the stores differ.
		/// </summary>
		VCtrlHotSpot _ErrorEmet = null;
		VCtrlHotSpot _ErrorRec = null;

		private System.ComponentModel.IContainer components = null;
		private VegaControl.VTabControl vTabControlTransfert;
		private VegaControl.VTabPage vTabPageTransfert;
		private Listes.ListeAvecBouton listeTransferts;
		private VegaControl.VLabel vLabelMagEmet;
		private AvTextBox.AvMagasin avMagasinEmet;
		private VegaControl.VLabel vLabelMagRec;
		private AvTextBox.AvMagasin avMagasinRec;
		private Browse.BrowseColumnHeader bColMagasin;
		private Browse.BrowseColumnHeader bColTotal;
		private Listes.BStyle bStyle2;
		private Listes.BStyle bStyle3;

        /// <summary>
        /// Callers should read this again after a store change rather than keep the reference,
        /// because MagasinsChanged swaps the line.
        /// </summary>
        public ManageTransfertLigne LigneTransfertSaisie
        {
            get { return _ManageTransfertLigne; }
        }

        #region Propriétées du control

        [Category("Comportement"),
        DescriptionAttribute("Si vrai affiche les valeurs réelles du stock, si faux, affiche les quantités ajustées du transfert en cours")]
        public bool DisplayRealQty
        {
            get { return _RealQty; }
            set { _RealQty = value; }
        }

        #endregion

        #region Evenements externes du control

        public event System.EventHandler TransfertHasBeenModified;

        #endregion

        #region Construction / destruction / initialisation

        public SaisieLigneTransfert()
		{
			InitializeComponent();

			// The list calls GenererAffichage to build its rows; RefreshDonnees triggers this
			// through GeneListeNonThread.
			listeTransferts.ThreadStart = GenererAffichage;

            // mettre tous les composants en grisé à l'init.
            Griser(true);

            // activation du control pour décimal
            listeTransferts.ControlSaisies.Add(new AvRControlNumerique());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Propriétés du control

        public override void UpdateIU()
        {
            // In design mode the theme is skipped so that CurrentUser settings are never read by
            // the designer.
            if (Parametre.Params.DesignMode)
                return;

            base.UpdateIU();
            // Sender side (bStyle2, vLabelMagEmet) gets Important1 and receiver side (bStyle3,
            // vLabelMagRec) gets Important2, so each row matches its label colour.
            bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;
            bStyle3.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;

            vLabelMagEmet.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;
            vLabelMagRec.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;
        }

		#endregion

		#region Evenement du control /form

		private void SaisieLigneTransfert_Load(object sender, EventArgs e)
		{
            Rights tabRight = LienSGBDM.SGBDM.Replicateur.CurrentRights;

            // PLUS DE MANAGER OU VENDEUR, TOUS LES DROITS DE VUE SUR LES MAGASIN DE RATTACHEMENT
            if (!tabRight.ContainsAll(new IOLicence.CSTRights[] { IOLicence.CSTRights.ACCESMAGRAT_ILLIMITE_0201 }))
            {
                avMagasinEmet.SetNoMagasin(LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin);
                avMagasinEmet.Enabled = false;
            }

            if (!Parametre.Params.DesignMode)
            {
				// Only runs outside design mode; builds NombreMaxTaille size columns. With 10
				// sizes the list has 12 columns: 0 Magasin, 1 Total, 2 to 11 sizes.
				_ListeTailleQte = new BColumnHeader[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];

				for (int index = 0; index < _ListeTailleQte.Length; index++)
				{
					_ListeTailleQte[index] = new BColumnHeader();
					_ListeTailleQte[index].AutoTrie = false;
					_ListeTailleQte[index].Width = Parametre.CurrentUser.Params.Comportement.TailleDefaut;
					_ListeTailleQte[index].SauvWidth = Parametre.CurrentUser.Params.Comportement.TailleDefaut;
					_ListeTailleQte[index].TypeSaisie = 1;
					// Columns start editable here, but Bind and GenererAffichage later reset
					// editability per size.
					_ListeTailleQte[index].ColonneEdit = true;
					_ListeTailleQte[index].FormatChamp = RepCommon.ColumnCasing.ChiffreAvecSeparateurMilliers;
				}

				listeTransferts.Columns.AddRange(_ListeTailleQte);
			}
		}

		#endregion

        /// <summary>
        /// Initialise le control
        /// </summary>
        /// <param name="workEnv">Environnement global du transfert (quantité en stock, ...)</param>
        /// <param name="manageTransfertLigne">Ligne du transfert venant de l'entête à charger (contient les détails des lignes à saisir)</param>
        public void InitialiseControl(WorkEnvironment workEnv, ManageTransfertLigne manageTransfertLigne)
        {
            // Expects Load to have run, since Bind uses _ListeTailleQte.
            _WorkEnv = workEnv;

            // s'il n'y a pas de ligne on en créé une nouvelle
            if (manageTransfertLigne == null)
            {
                // With no line given, a new one is created for the stores currently chosen in the
                // two pickers.
                InfosMagasin magE = _WorkEnv.GetMagasin(avMagasinEmet.Choix);
                InfosMagasin magR = _WorkEnv.GetMagasin(avMagasinRec.Choix);
				manageTransfertLigne = _WorkEnv.ManageTransfert.CreerNouvelleLigne(magE, magR, _WorkEnv.CritMod);
            }

            _ManageTransfertLigne = manageTransfertLigne;

            // PLUS DE MANAGER OU VENDEUR, TOUS LES DROITS D'ACTION SUR LES MAGASIN DE RATTACHEMENT
            Rights tabRight = LienSGBDM.SGBDM.Replicateur.CurrentRights;
            // Same rights rule as in Load; with the right, the sender store stays changeable only
            // for a new line, and the receiver store is locked whenever an existing line is
            // modified.
            if (!tabRight.ContainsAll(new IOLicence.CSTRights[] { IOLicence.CSTRights.ACCESMAGRAT_ILLIMITE_0201 }))
            {
                avMagasinEmet.SetNoMagasin(LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin);
                avMagasinEmet.Enabled = false;
            }
            else
            {
                avMagasinEmet.Enabled = !_ManageTransfertLigne.bIsModification;
            }

            avMagasinRec.Enabled = !_ManageTransfertLigne.bIsModification;

            // afficher les infos
            Bind();
        }

        public void RetrieveMagasins()
        {
        }

        /// <summary>
        /// The argument means "grey out": true disables the whole tab control and false enables it.
        /// </summary>
        public void Griser(bool enable)
        {
            vTabControlTransfert.Enabled = !enable;
        }

		#region Construction du tableau des saisies

		/// <summary>
		/// Initialise les composants
		/// </summary>
		private void Bind()
        {
            // Layout is suspended while the columns change; RefreshDonnees runs after
            // ResumeLayout, even when the environment is not sanitized.
            this.SuspendLayout();
            try
            {
                // si la manipulation est possible 
                if (_WorkEnv.IsSanitized)
                {
                    // activer les composants
                    Griser(false);

                    // Columns are set before the stores. SetNoMagasin then sets the line's own
                    // stores, so the DataChanged handlers find no difference and do not recreate
                    // the line.
                    GenerateColumnsGrilleDeTaille(_WorkEnv.Grille_Taille);

                    avMagasinEmet.SetNoMagasin(_ManageTransfertLigne.NoMagasinE);
                    avMagasinRec.SetNoMagasin(_ManageTransfertLigne.NoMagasinR);
                }
                else
                {
                    // mettre tous les composants en grisés
                    Griser(true);
                }
            }
            finally
            {
                this.ResumeLayout();
            }

            RefreshDonnees();
        }

		/// <summary>
		/// Mets en place les en-tétes des grilles de tailles et de consos au départ
		/// </summary>
		/// <param name="Grille">Référence de la grille de tailles</param>
		private void GenerateColumnsGrilleDeTaille(GestionBase.ClassWrite.TGrille_Taille Grille)
		{
			// Generation des colonne des tailles
			if (Grille != null && Grille.LibTailles != null)
			{
				// on empêche l'apparition des petits blancs pendant la génération des colonnes
				listeTransferts.BeginUpdate();

				try
				{
					//Ramène les info au départ
					for (int index = 0; index < _ListeTailleQte.Length; index++)
					{
						// Every size column is reset to empty and read-only before the grid's
						// sizes are applied.
						_ListeTailleQte[index].Text = "";
						_ListeTailleQte[index].ColAlign = ContentAlignment.MiddleRight;
						_ListeTailleQte[index].ColonneEdit = false;
					}
					//Rempli les tailles jusqu'à la taille max
					for (int index = 0; index < Grille.LibTailles.Count; index++)
						if (Grille.LibTailles[index].Ordre <= _ListeTailleQte.Length)
						{
							_ListeTailleQte[Grille.LibTailles[index].Ordre - 1].Text = Grille.LibTailles[index].Libelle.ToUpper();
							_ListeTailleQte[Grille.LibTailles[index].Ordre - 1].Tag = Grille.LibTailles[index];
						}
					//Si la taille est égale à vide tu cache la colonnes
					for (int index = 0; index < _ListeTailleQte.Length; index++)
					{
						// Columns left without a label are hidden, so only the grid's sizes
						// appear.
						if (_ListeTailleQte[index].Text == "")
							_ListeTailleQte[index].Cacher();
						else
							_ListeTailleQte[index].Montrer();
					}
				}
				finally // dans tous les cas on permet au control de se mettre à jour 
				{
					listeTransferts.EndUpdate();
				}
			}
		}

		private int GetPositionColonne(InfosArticle article)
		{
			// Count minus the number of size columns gives the first size column (2), plus Ordre -
			// 1. With 12 columns and Ordre 3: 12 - 10 + 3 - 1 = 4.
			return listeTransferts.Columns.Count - _ListeTailleQte.Length + article.Taille.Ordre - 1;
		}

		private int GetPositionColonne(ManageTransfertDetail detailTransfert)
		{
			// Same formula, with Ordre looked up in the grid from the detail's size label number.
			return listeTransferts.Columns.Count - _ListeTailleQte.Length + _WorkEnv.Grille_Taille.LibTailles.RetClassWrite(detailTransfert.NoLibTaille).Ordre - 1;
		}

		#endregion

		#region Affichage du browse

		/// <summary>
		/// Genérer l'affichage de la liste
		/// </summary>
		private void GenererAffichage(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
		{
			// No rows are produced until the control is initialised and has columns.
			if (this == null || listeTransferts == null || listeTransferts.Columns == null || _WorkEnv == null || _ManageTransfertLigne == null || listeTransferts.Columns.Count == 0)
                return;

			try
			{
				//Cree les lignes
				BListViewItem ligneItemMagE = new BListViewItem(listeTransferts.Columns.Count);
				BListViewItem ligneItemMagR = new BListViewItem(listeTransferts.Columns.Count);
				BListViewItem ligneItemTotal = new BListViewItem(listeTransferts.Columns.Count);

				for (int i = 0; i < ligneItemMagE.data.Length; i++)
				{
					// Apparence 2 and 3 style the sender and receiver rows; the total row keeps
					// the default look.
					ligneItemMagE.data[i].Apparence = 2;
					ligneItemMagR.data[i].Apparence = 3;
				}

				// ligne du magasin émetteur
				InfosMagasin magE = _WorkEnv.GetMagasin(avMagasinEmet.Choix);
				ligneItemMagE.data[0].donnee = magE.ToString(Parametre.CurrentUser.Params);
				ligneItemMagE.Tag = magE;//info du magasin dans la ligne (à récupérer en cas de double clic)

				// préparer les colonnes des tailles émetteur
				for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
					ligneItemMagE.data[listeTransferts.Columns.Count - _ListeTailleQte.Length + i].donnee = 0;

				int totalMagE = 0;

				// tous les articles pre-rechargés pour le magasin choisi
				for (int i = 0; i < _ListeTailleQte.Length; i++)
				{
					_ListeTailleQte[i].ColonneEdit = false;
				}

				foreach (InfosArticle artiMagE in _WorkEnv.GetArticlesForMagasin(magE.NoMagasin))
				{
					// déclarer les colonnes éditables
					if (artiMagE.Taille != null)
					{
						int numColonne = GetPositionColonne(artiMagE);

						if (!listeTransferts.Columns[numColonne].IsCacher())
						{
							int qteEnStock = 0;

							// affichage d'origine
							if (_RealQty)
							{
								qteEnStock = artiMagE.QteEnStock;

							}
							else // affichage des quantités modifiables pendant le transfert
							{
								qteEnStock = _ManageTransfertLigne.TransfertParent.GetQteEnStockApresTransfert(artiMagE);
							}

							ligneItemMagE.data[numColonne].donnee = (int)qteEnStock;
							totalMagE += qteEnStock;
							// The article is kept in the cell Tag; ValideChampSaisie reads it back
							// from Items[0] and Items[1].
							ligneItemMagE.data[numColonne].Tag = artiMagE;

							listeTransferts.Columns[numColonne].ColonneEdit = true;
						}
					}
				}


				//Affiche le total de ligne
				ligneItemMagE.data[1].donnee = totalMagE;

				#region Magasin Récepteur

				// ligne du magasin récepteur
				InfosMagasin magR = _WorkEnv.GetMagasin(avMagasinRec.Choix);
				ligneItemMagR.data[0].donnee = magR.ToString(Parametre.CurrentUser.Params);
				ligneItemMagR.Tag = magR;//info du magasin dans la ligne (à récupérer en cas de double clic)

				// préparer les colonnes des tailles récepteur
				for (int i = 0; i < Parametre.CurrentUser.Params.Comportement.NombreMaxTaille; i++)
					ligneItemMagR.data[listeTransferts.Columns.Count - _ListeTailleQte.Length + i].donnee = 0;

				int totalMagR = 0;

				// tous les articles pre-rechargés pour le magasin choisi
				foreach (InfosArticle artiMagR in _WorkEnv.GetArticlesForMagasin(magR.NoMagasin))
				{
					// déclarer les colonnes éditables
					if (artiMagR.Taille != null)
					{
						// Receiver articles fill values only; they do not change which columns are
						// editable.
						int numColonne = GetPositionColonne(artiMagR);

						if (!listeTransferts.Columns[numColonne].IsCacher())
						{
							int qteEnStock = 0;
							if (_RealQty)
							{
								qteEnStock = artiMagR.QteEnStock;
							}
							else
							{
								qteEnStock = _ManageTransfertLigne.TransfertParent.GetQteEnStockApresTransfert(artiMagR);
							}

							ligneItemMagR.data[numColonne].donnee = (int)qteEnStock;
							totalMagR += qteEnStock;
							ligneItemMagR.data[numColonne].Tag = artiMagR;
						}
					}
				}

				//Affiche le total de ligne
				ligneItemMagR.data[1].donnee = totalMagR;

				#endregion

				#region Transfert

				ligneItemTotal.data[0].donnee = LoadPack.Translate("Transférer :");

				// Sum of every detail's quantity, whether or not its column is visible.
				int totalTransfert = 0;

				// ajout des tailles cachées dans la ligne Total
				foreach (ManageTransfertDetail detailTransfert in _ManageTransfertLigne)
				{
					// Cells of sizes with no detail are not set in this row.
					ligneItemTotal.data[GetPositionColonne(detailTransfert)].donnee = detailTransfert.QteATransferer;

					totalTransfert += detailTransfert.QteATransferer;
				}

				//Affiche le total de ligne
				ligneItemTotal.data[1].donnee = totalTransfert;

				#endregion

				// Row order is fixed: 0 sender, 1 receiver, 2 transfer. CanEditLine,
				// ApresConstructionListe and ValideChampSaisie depend on these indices.
				ItemsTrie.Clear();
				ItemsTrie.Add(ligneItemMagE);//Premiere ligne de la liste magE
				ItemsTrie.Add(ligneItemMagR);//Deuxième ligne de la liste magR
				ItemsTrie.Add(ligneItemTotal);//ligne des quantités à transférer
			}
			catch (Exception e)
			{
				// If building fails before Clear, the previous rows are left in place and only a
				// critical log entry is made.
				logger.PolarisLogs.logs.AddCritical(e);
			}
		}
		#endregion

		#region Evenements sur le control de saisie

		private void ResizeBrowseTra()
		{
            // Height fits the header, exactly three rows, 8 pixels and three border gaps. With
            // header 20 and rows 18: 20 + 54 + 8 + 3 × DistanceAvecleBord.
            listeTransferts.Height = listeTransferts.TailleHeader
                                        + listeTransferts.Tailleligne * 3
                                        + 8 + listeTransferts.DistanceAvecleBord * 3;

            if (listeTransferts.IsHScrollVisible())
            {
                // A visible horizontal scrollbar adds its height so the three rows stay fully
                // visible.
                listeTransferts.Height += listeTransferts.HauteurScrollBarH;
            }
        }

        private void listeTransferts_ChangeVisibleHScrollbar(object sender, EventArgs e)
        {
            ResizeBrowseTra();
        }

        private void listeTransferts_ApresRestaureColonnes(object sender, System.EventArgs e)
        {
            ResizeBrowseTra();
        }

		private void listeTransferts_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// Selects the transfer row and opens editing on its first cell after each rebuild.
			listeTransferts.Selected = 2;
            listeTransferts.EditPremiereCase();
        }

		public void AnnuleSaisie()
        {
            listeTransferts.AnnuleSaisie();
        }

        // changement d'un des magasins
        private void avMagasinEmet_DataChanged(object sender, System.EventArgs e)
        {
            // si l'entete n'est pas en cours de modif
            // et si le magasin a changé.
            if (_ManageTransfertLigne != null && avMagasinEmet.Choix != _ManageTransfertLigne.NoMagasinE)
                MagasinsChanged(avMagasinEmet.Choix);
        }

        private void avMagasinRec_DataChanged(object sender, System.EventArgs e)
        {
            // si l'entete n'est pas en cours de modif
            // et si le magasin a changé.
            if (_ManageTransfertLigne != null && avMagasinRec.Choix != _ManageTransfertLigne.NoMagasinR)
                MagasinsChanged(avMagasinRec.Choix);
        }

		/// <summary>
		/// Surveille le changement des magasins, si l'un des magasins ou les 2 ont changé on
		/// annule les modifications en cours et on recrée la ligne de transfert
		/// </summary>
		/// <param name="no_mag"></param>
		private void MagasinsChanged(string no_mag)
        {
            // Both hot spots are closed only when both exist and the stores now differ.
            if (_ErrorRec != null && _ErrorEmet != null && avMagasinRec.Choix != avMagasinEmet.Choix)
            {//celui ci est forcément plus jeune que l'emet
                _ErrorEmet.Close();
                _ErrorRec.Close();
            }

            // rien a faire si le contrôle n'est pas initialisé
            if (!_WorkEnv.IsSanitized)
                return;

            // effectuer le rollback des modifs courante sur la ligne de transfert
            _ManageTransfertLigne.TransfertParent.Rollback();

            // recréer les environnements
            this._ManageTransfertLigne = _ManageTransfertLigne.TransfertParent.CreerNouvelleLigne(_WorkEnv.GetMagasin(avMagasinEmet.Choix), _WorkEnv.GetMagasin(avMagasinRec.Choix), _WorkEnv.CritMod);

            // Force le rafraichissement du mag
            RefreshDonnees();
        }

        public void RefreshDonnees()
        {
            // Rebuilds the rows synchronously, then opens editing on the first cell.
            this.listeTransferts.GeneListeNonThread();
			listeTransferts.EditPremiereCase();
        }

        private void listeTransferts_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            BColumnHeader column = listeTransferts.Columns[e.Colonne];

            // Récupération du controle de saisie
            ControlSaisie ctrlEdit = listeTransferts.ControlSaisies[column.TypeSaisie];
            
            // The typed value is read from the numeric input control and converted to an int.
            int newQte = Convert.ToInt32(listeTransferts.ControlSaisies[1].Donnee);
            // Saisie dans la ligne magE, on récupère les infos articles
            // Saisie dans la ligne magR on est obligé de retrouver l'article associé émetteur et on vérifie s'il n'est pas créé
            InfosArticle artE = (InfosArticle)listeTransferts.Items[0].data[e.Colonne].Tag;
            // The receiver article is resolved from the receiver cell Tag, the sender article and
            // the receiver store held in row 1's Tag.
            InfosArticle artR = _WorkEnv.AssumeExistsArticleR(((InfosArticle)listeTransferts.Items[1].data[e.Colonne].Tag), artE, (InfosMagasin)listeTransferts.Items[1].Tag);
            // For a cell with no article on either side, 0 is accepted silently and any other
            // value is rejected.
            if (artE == null && artR == null)
            {//Si la case ne contient pas d'article
                if (newQte != 0)
                    e.NoError = 150995008; //Mouvement de stock n'acceptant que les quantités positives.
                return;// on sort car il n'y a rien à faire
            }
            //si il y avait un article émetteur on atualise l'item réceptrice avec l'article trouvé
            listeTransferts.Items[1].data[e.Colonne].Tag = artR;

            // Examples: old 3 and new 3 is ignored; old 0 and new -2 is ignored; old 3 and new 0
            // goes on to the update.
            int oldQte = _ManageTransfertLigne.GetQteATransferer(artR.Taille);
            if (oldQte == newQte    //aucune différence
                            ||
                (oldQte == 0 && newQte <= 0))//dans ce cas on a demandé la suppression de quelque chose qui n'existait pas
                return;//ce cas evite la recréation d'article inéxistant
            if (artE == null)//on ne devrait pas arriver dans ce cas mais au cas où...
            {
                e.NoError = 150995008; //Mouvement de stock n'acceptant que les quantités positives.
                return;// on sort car il n'y a rien à faire
            }
            // Returns false when the update is refused (the comment below gives the message); on
            // success, listeners are told and the row 2 total is recomputed.
            if (_ManageTransfertLigne.ModifierQteATransferer(artE, artR, newQte))
            {
                if (TransfertHasBeenModified != null)
                    TransfertHasBeenModified.Invoke(this, System.EventArgs.Empty);

                try
                {
                    // Only the Total cell is recomputed here; the size cell keeps the value typed
                    // in.
                    listeTransferts.Items[2].data[1].donnee = _ManageTransfertLigne.CalculTotalQuantiteEnTransfert();
                }
                catch (Exception ex)
                {
                    logger.PolarisLogs.logs.AddError(ex);
                }
            }
            else
            {
                e.NoError = 150995007; //Impossible de faire ce transfert Stock insuffisant (Magasin émetteur).       
            }	
        }

        private void listeTransferts_CanEditLine(object sender, EventArgsEdit e)
        {
            // On ne peut éditer que la ligne du Transfert (numéro 2)
            if (e.Ligne == 2)
            {
                e.Valide = true;
            }
            else
            {
                e.Valide = false;
            }
        }

		#endregion

		#region Fonctions de fenetre et de contrôle de saisies

		/// <summary>
		/// Vérification des données de saisie
		/// </summary>
		/// <returns></returns>
		public bool CheckData()
		{
            // calcul de la quantité totale à transférer
			int nbPieces = _ManageTransfertLigne.CalculTotalQuantiteEnTransfert();
            // ne pas tester s'il n'y a pas de saisie enregistrée (nouvelle ligne)
            if (nbPieces == 0 && !_ManageTransfertLigne.bIsModification)
                return false;

            // test que les magasins sont différents
            if (avMagasinRec.Choix == avMagasinEmet.Choix)
            {
                _ErrorEmet = new VCtrlHotSpot(this.avMagasinEmet, 150994962 /*Magasin interdit*/);
                _ErrorRec = new VCtrlHotSpot(this.avMagasinRec, 150994962 /*Magasin interdit*/);
                return false;
            }

            string strConfirm;
            // The plural text is used only above one piece, so 0 and 1 use the singular.
            if (nbPieces > 1)
            {
                strConfirm = string.Format(LoadPack.Translate("Transfert de {0} pièces du magasin «{1}» vers le magasin «{2}».\nConfirmez-vous ce transfert ?"),
				    nbPieces.ToString(),
				    _WorkEnv.GetMagasin(avMagasinEmet.Choix).ToString(Parametre.CurrentUser.Params),
				    _WorkEnv.GetMagasin(avMagasinRec.Choix).ToString(Parametre.CurrentUser.Params));
            }
            else
            {
                strConfirm = string.Format(LoadPack.Translate("Transfert de {0} pièce du magasin «{1}» vers le magasin «{2}».\nConfirmez-vous ce transfert ?"),
					nbPieces.ToString(),
					_WorkEnv.GetMagasin(avMagasinEmet.Choix).ToString(Parametre.CurrentUser.Params),
					_WorkEnv.GetMagasin(avMagasinRec.Choix).ToString(Parametre.CurrentUser.Params));
            }

			// Returns true only when the user answers Yes.
			if (MessageBox.Show(this, strConfirm, LoadPack.Translate(LoadPack.Translate("Confirmation")), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				return true;
			}

			return false;
		}

		public void TextModele(string Code_modele, string Niveau1, string Niveau2,
			string Niveau3, string Niveau4)
		{
			// Tab title: the model code in upper case, then the four levels styled and joined by
			// SansChaineVide.
			this.vTabPageTransfert.Text = LoadPack.StringFormat("Transfert : {0} {1}", Code_modele.ToUpper(), FormatString.SansChaineVide(FormatString.Style(Niveau1), FormatString.Style(Niveau2), FormatString.Style(Niveau3), FormatString.Style(Niveau4)));
		}

        //Efface la liste
		public void Clear()
		{
			// Removes only the rows; the columns and the current line stay as they are.
			listeTransferts.Items.Clear();
		}
        #endregion

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Designer setup: the list starts with Magasin (index 0) and Total (index 1); Load appends
		/// the size columns after these, and the edit, resize and store-change events are wired
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			this.vTabControlTransfert = new VegaControl.VTabControl();
			this.vTabPageTransfert = new VegaControl.VTabPage();
			this.listeTransferts = new Listes.ListeAvecBouton();
			this.bColMagasin = new Browse.BrowseColumnHeader();
			this.bColTotal = new Browse.BrowseColumnHeader();
			this.bStyle2 = new Listes.BStyle();
			this.bStyle3 = new Listes.BStyle();
			this.vLabelMagEmet = new VegaControl.VLabel();
			this.avMagasinEmet = new AvTextBox.AvMagasin(AvTextBox.AvMagasin.TypeAvMagasin.Emetteur);
			this.vLabelMagRec = new VegaControl.VLabel();
			this.avMagasinRec = new AvTextBox.AvMagasin(AvTextBox.AvMagasin.TypeAvMagasin.Recepteur);
			this.vTabControlTransfert.SuspendLayout();
			this.vTabPageTransfert.SuspendLayout();
			this.SuspendLayout();
			// 
			// vTabControlTransfert
			// 
			this.vTabControlTransfert.Controls.Add(this.vTabPageTransfert);
			this.vTabControlTransfert.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vTabControlTransfert.Location = new System.Drawing.Point(0, 0);
			this.vTabControlTransfert.Name = "vTabControlTransfert";
			this.vTabControlTransfert.SelectedIndex = 0;
			this.vTabControlTransfert.Size = new System.Drawing.Size(608, 153);
			this.vTabControlTransfert.TabIndex = 1;
			this.vTabControlTransfert.TabStop = false;
			// 
			// vTabPageTransfert
			// 
			this.vTabPageTransfert.Controls.Add(this.listeTransferts);
			this.vTabPageTransfert.Controls.Add(this.vLabelMagEmet);
			this.vTabPageTransfert.Controls.Add(this.avMagasinEmet);
			this.vTabPageTransfert.Controls.Add(this.vLabelMagRec);
			this.vTabPageTransfert.Controls.Add(this.avMagasinRec);
			this.vTabPageTransfert.Location = new System.Drawing.Point(4, 22);
			this.vTabPageTransfert.Name = "vTabPageTransfert";
			this.vTabPageTransfert.Size = new System.Drawing.Size(600, 127);
			this.vTabPageTransfert.TabIndex = 0;
			this.vTabPageTransfert.Text = "Transferts entre magasins";
			// 
			// listeTransferts
			// 
			this.listeTransferts.ActionEnter = false;
			this.listeTransferts.ActiveLecture = false;
			this.listeTransferts.AllowDrop = true;
			this.listeTransferts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listeTransferts.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.listeTransferts.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.listeTransferts.BCreer = null;
			this.listeTransferts.BModifier = null;
			this.listeTransferts.BSelect = null;
			this.listeTransferts.BSupprimer = null;
			this.listeTransferts.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.listeTransferts.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.listeTransferts.ColorGrille = System.Drawing.Color.LightGray;
			this.listeTransferts.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
			this.listeTransferts.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.listeTransferts.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
			this.listeTransferts.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.listeTransferts.Columns.AddRange(new Listes.BColumnHeader[] {
				this.bColMagasin,
				this.bColTotal});
			this.listeTransferts.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.listeTransferts.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.listeTransferts.Location = new System.Drawing.Point(1, 47);
			this.listeTransferts.Name = "listeTransferts";
			this.listeTransferts.SaisieBox = true;
			this.listeTransferts.SelectNiveauTree = 0;
			this.listeTransferts.Size = new System.Drawing.Size(599, 77);
			this.listeTransferts.StyleCase.AddRange(new Listes.BStyle[] {
				this.bStyle2,
				this.bStyle3});
			this.listeTransferts.TabIndex = 4;
			this.listeTransferts.TailleHeader = 20;
			this.listeTransferts.Tailleligne = 18;
			this.listeTransferts.TailleSupHeader = 20;
			this.listeTransferts.Text = "listeTransferts";
			this.listeTransferts.TreeColumn = null;
			this.listeTransferts.TypeFormSaisie = "";
			this.listeTransferts.ApresRestaureColonnes += new System.EventHandler(this.listeTransferts_ApresRestaureColonnes);
			this.listeTransferts.ChangeVisibleHScrollbar += new System.EventHandler(this.listeTransferts_ChangeVisibleHScrollbar);
			this.listeTransferts.CanEditLine += new Listes.BListView.PEdit(this.listeTransferts_CanEditLine);
			this.listeTransferts.ValideChampSaisie += new Listes.BListView.PEdit(this.listeTransferts_ValideChampSaisie);
			this.listeTransferts.ApresConstructionListe += new Listes.EventBrowse(this.listeTransferts_ApresConstructionListe);
			// 
			// bColMagasin
			// 
			this.bColMagasin.AutoTrie = false;
			this.bColMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bColMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColMagasin.IconPackImg = null;
			this.bColMagasin.ListView = this.listeTransferts;
			this.bColMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.Text = "Magasin";
			this.bColMagasin.Width = 75;
			// 
			// bColTotal
			// 
			this.bColTotal.AutoTrie = false;
			this.bColTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTotal.ColForeColor = System.Drawing.Color.Black;
			this.bColTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTotal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTotal.FormatChamp = RepCommon.ColumnCasing.ChiffreAvecSeparateurMilliers;
			this.bColTotal.IconPackImg = null;
			this.bColTotal.ListView = this.listeTransferts;
			this.bColTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTotal.Text = "Total";
			this.bColTotal.Width = 55;
			// 
			// bStyle2
			// 
			this.bStyle2.BackColor = System.Drawing.Color.White;
			this.bStyle2.CadreColor = System.Drawing.Color.Black;
			this.bStyle2.EcritureStyleDefaut = false;
			this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.ForeColor = System.Drawing.Color.LightSeaGreen;
			this.bStyle2.IconPackImg = null;
			this.bStyle2.IconSize = 32;
			this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// bStyle3
			// 
			this.bStyle3.BackColor = System.Drawing.Color.White;
			this.bStyle3.Bordure = System.Windows.Forms.AnchorStyles.Bottom;
			this.bStyle3.CadreColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bStyle3.EcritureStyleDefaut = false;
			this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle3.ForeColor = System.Drawing.Color.Maroon;
			this.bStyle3.IconPackImg = null;
			this.bStyle3.IconSize = 32;
			this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// vLabelMagEmet
			// 
			this.vLabelMagEmet.AutoSize = true;
			this.vLabelMagEmet.BackColor = System.Drawing.Color.Transparent;
			this.vLabelMagEmet.ColorFix = true;
			this.vLabelMagEmet.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMagEmet.Location = new System.Drawing.Point(-3, 0);
			this.vLabelMagEmet.Name = "vLabelMagEmet";
			this.vLabelMagEmet.Size = new System.Drawing.Size(91, 13);
			this.vLabelMagEmet.TabIndex = 0;
			this.vLabelMagEmet.Text = "Magasin ém&etteur";
			// 
			// avMagasinEmet
			// 
			this.avMagasinEmet.BackColor = System.Drawing.SystemColors.Control;
			this.avMagasinEmet.HideCheckBox = true;
			this.avMagasinEmet.Location = new System.Drawing.Point(0, 20);
			this.avMagasinEmet.LongueurIntitule = 0;
			this.avMagasinEmet.MinimumSize = new System.Drawing.Size(178, 0);
			this.avMagasinEmet.Name = "avMagasinEmet";
			this.avMagasinEmet.Size = new System.Drawing.Size(178, 21);
			this.avMagasinEmet.TabIndex = 1;
			this.avMagasinEmet.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Emetteur;
			this.avMagasinEmet.DataChanged += new System.EventHandler(this.avMagasinEmet_DataChanged);
			// 
			// vLabelMagRec
			// 
			this.vLabelMagRec.AutoSize = true;
			this.vLabelMagRec.BackColor = System.Drawing.Color.Transparent;
			this.vLabelMagRec.ColorFix = true;
			this.vLabelMagRec.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelMagRec.Location = new System.Drawing.Point(202, 0);
			this.vLabelMagRec.Name = "vLabelMagRec";
			this.vLabelMagRec.Size = new System.Drawing.Size(95, 13);
			this.vLabelMagRec.TabIndex = 2;
			this.vLabelMagRec.Text = "Magasin &récepteur";
			// 
			// avMagasinRec
			// 
			this.avMagasinRec.BackColor = System.Drawing.SystemColors.Control;
			this.avMagasinRec.HideCheckBox = true;
			this.avMagasinRec.Location = new System.Drawing.Point(205, 20);
			this.avMagasinRec.LongueurIntitule = 0;
			this.avMagasinRec.MinimumSize = new System.Drawing.Size(178, 0);
			this.avMagasinRec.Name = "avMagasinRec";
			this.avMagasinRec.Size = new System.Drawing.Size(179, 21);
			this.avMagasinRec.TabIndex = 3;
			this.avMagasinRec.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Recepteur;
			this.avMagasinRec.DataChanged += new System.EventHandler(this.avMagasinRec_DataChanged);
			// 
			// SaisieLigneTransfert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vTabControlTransfert);
			this.Name = "SaisieLigneTransfert";
			this.Size = new System.Drawing.Size(608, 153);
			this.Load += new System.EventHandler(this.SaisieLigneTransfert_Load);
			this.vTabControlTransfert.ResumeLayout(false);
			this.vTabPageTransfert.ResumeLayout(false);
			this.vTabPageTransfert.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
    }
}
