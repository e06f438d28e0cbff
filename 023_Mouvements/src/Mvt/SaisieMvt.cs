/*
 * Builds a FormBlock stock movement form. It fills a BlockParametre with a type choice, receipt on
 * order, options, advanced options and a line entry block that has its own function keys, then
 * passes it to SetBlockParametre. Event handlers create the MetierMvt from the ParamSaisieMvt
 * found in Data, or load an existing one by reference. A FicheStock tab is created by reflection
 * in the info panel and shares the line list's browse. Small helpers save user preferences through
 * UserConfort.
 */
using System;
using System.Windows.Forms;


using LoadResources;

using TemplateRecord;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;

using logger;
using utilitaires;

using Parametre;


namespace Mouvements.Mvt
{
	/// <summary>
	/// Formulaire de gestion des mouvements de stock
	/// </summary>
	public partial class SaisieMvt : FormBlock<norteRo.Metier.Mouvement.MetierMvt>
    {
        /// <summary>
        /// Type records which constructor built the instance: 0 for the real type only, 1 for the
        /// real type plus No_Collection, 3 for the universal type plus collection and voucher
        /// numbers. No constructor sets 2.
        /// </summary>
        public class ParamSaisieMvt
        {
            public readonly int Type;
            public readonly ListeMouvements.ParamListeMouvements ParamListeMouvements;
            public readonly norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt TypeRealMvt;
            public readonly norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt TypeUniversalMvt;
            public readonly string[] NoBons;

            public ParamSaisieMvt(norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt TypeRealMvt, ListeMouvements.ParamListeMouvements ParamListeMouvements)
            {
                Type = 0;
                this.TypeRealMvt = TypeRealMvt;
                this.ParamListeMouvements = ParamListeMouvements;
            }

            /// <summary>
            /// The initializer runs for every constructor, so the two-argument form keeps "" here.
            /// The creation handler reads "" as collection 0.
            /// </summary>
            public readonly string No_Collection = "";

            public ParamSaisieMvt(string No_Collection, norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt TypeRealMvt, ListeMouvements.ParamListeMouvements ParamListeMouvements)
            {
                Type = 1;
                this.No_Collection = No_Collection;
                this.TypeRealMvt = TypeRealMvt;
                this.ParamListeMouvements = ParamListeMouvements;
            }

            /// <summary>
            /// TypeRealMvt keeps its default value here; the creation handler reads only
            /// TypeUniversalMvt for Type 3.
            /// </summary>
            public ParamSaisieMvt(string No_Collection, norteRo.Metier.Mouvement.MetierMvt.TypeUniversalMvt TypeUniversalMvt, ListeMouvements.ParamListeMouvements ParamListeMouvements, string[] NoBons)
            {
                Type = 3;
                this.No_Collection = No_Collection;
                this.TypeUniversalMvt = TypeUniversalMvt;
                this.ParamListeMouvements = ParamListeMouvements;
                this.NoBons = NoBons;
            }
        }


		/// <summary>
		/// Créer le formulaire de gestion des mouvements de stock
		/// </summary>
		public SaisieMvt()
		{
            BlockParametre param = new BlockParametre();
            param.TitreEnCreation = LoadPack.Translate("Gestion des mouvements");
            param.TytreEnModification = LoadPack.Translate("Gestion des mouvements");
            param.TitreAction = LoadPack.Translate("Saisie des mouvements de stock");

            // This same block instance is also given to NextMVTTra further down.
            ParametreIBlock Type = new ParametreIBlock(new MvtChoix(), LoadPack.Translate("&Type de mouvements"), LoadPack.Translate("Définissez le type de mouvement à effectuer"), "", 0, true, true, false, true);
            param.ListBlock.Add(Type);

            // Stored in an internal field, unlike the other blocks, so it can be reached after the
            // constructor.
            _ReceptionsurCommandeParTra = new ParametreIBlock(new EntReceptionCde(), LoadPack.Translate("&Commande à réceptionner"), LoadPack.Translate("Définissez les paramètres de réceptions sur commandes"), "", 0, true, false, false, true);
            param.ListBlock.Add(_ReceptionsurCommandeParTra);


            ParametreIBlock Options = new ParametreIBlock(new BEnteteMVT(), LoadPack.Translate("&Options"), LoadPack.Translate("Définissez les paramètres des mouvements"), "", 0, true, true, false, true);
            // pbOArrondi is added to Options here and to the line block's function keys below, so
            // one instance has two parents.
            ParametreIBlock pbOArrondi = new ParametreIBlock(new Parametrage.OArrondi(), LoadPack.Translate("&Arrondi par défaut"), LoadPack.Translate("Saisissez les arrondis utilisés par le programme pour le calcul des prix de ventes")
                                                            , "MetroArrondis", 32, true, true, false, true);
            Options.OptionBlock.Add(pbOArrondi);
            param.ListBlock.Add(Options);

            // The user setting decides the placement. When true, advanced options become a
            // top-level block. Otherwise they become a function key under Options, with an icon.
            if (Parametre.CurrentUser.Params.LocalComportement.ParametreTraAvancee)
            {
                ParametreIBlock Options_avancee = new ParametreIBlock(new BEnteteAvancerMVT(), LoadPack.Translate("&Option avancée"), LoadPack.Translate("Options avancées déterminant la méthodologie de travail"), "", 0, true, true, false, true);
                param.ListBlock.Add(Options_avancee);
            }
            else
            {
                ParametreIBlock Options_avancee = new ParametreIBlock(new BEnteteAvancerMVT(), LoadPack.Translate("&Option avancée"), LoadPack.Translate("Options avancées déterminant la méthodologie de travail")
                                                                     , "MetroParametre", 32, true, true, false, true);
                Options.OptionBlock.Add(Options_avancee);
            }

            // The line entry block gets its own list holding _Blocklistelignemvt (built with
            // false). The form-level list uses _Blocklistelignemvt2 (built with true).
            ParametreIBlock ligne = new ParametreIBlock(new BSaisieQteMVTTra(), LoadPack.Translate("&Saisie par modèle"), LoadPack.Translate("Saisie des mouvements de stock")
                                                      , "MetroSaisieManuel", 32, false, true, true, true);

            ligne.BlockListe = new ParametreIBlock();
            _Blocklistelignemvt = new BlockListeLigneMVT(false);
            ligne.BlockListe.Block = _Blocklistelignemvt;

            ParametreIBlock pbClotureMVT = new ParametreIBlock(new ClotureMVTTra(), LoadPack.Translate("&Clôture"), LoadPack.Translate("Sauvegarde les lignes de saisies en cours, clôture le mouvement et ferme la fenêtre")
                                                              , "MetroFermer32", 32, false, true, false, false);

            ParametreIBlock NextMVT = new ParametreIBlock(new NextMVTTra(Type), LoadPack.Translate("&Nouveau mouvement"), LoadPack.Translate("Sauvegarde les lignes de saisies en cours et créer un nouveau transfert")
                                                         , "MetroOperationSuivante32", 32, false, true, false, true);

			// Ajout des blocs de la fenêtre
            param.ListBlock.Add(ligne);

            // Ajout des touches de fonction
            ligne.OptionBlock.Add(NextMVT);
            ligne.OptionBlock.Add(pbClotureMVT);
            ligne.OptionBlock.Add(pbOArrondi);

            // Zones de la liste
            param.BlockListe.TitreBouton = "";
            param.DocumentDAide = "Mouvements.Mvt.AideMvt.htm, Mouvements";

            _Blocklistelignemvt2 = new BlockListeLigneMVT(true);
			param.BlockListe.Block = _Blocklistelignemvt2;

			// Every block is configured by this point; the handlers below only add events.
			SetBlockParametre(param);

            // If Data is not a ParamSaisieMvt, Cr stays false and a movement of type 0 is created.
            // Case 2 is handled like 0. For Type 1 or 3, No_Collection "" becomes 0 and "42"
            // becomes 42L, while a non-numeric string makes Convert.ToInt64 throw.
            EvCreationMetierTraitement += (object sender, EventArtMetierTraitement e) =>
            {
                bool Cr = false;
                ParamSaisieMvt pllm = Data as ParamSaisieMvt;
                if (pllm != null)
                {
                    switch (pllm.Type)
                    {
                        case 0:
                        case 2:
                            e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt(e.ContexteMetier, pllm.TypeRealMvt);
                            Cr = true;
                            break;
                        case 1:
                            e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt(e.ContexteMetier, pllm.TypeRealMvt);
                            e.Metier.SetMvtEntNoCollection(Convert.ToInt64(pllm.No_Collection == "" ? "0" : pllm.No_Collection));
                            Cr = true;
                            break;
                        case 3:
                            e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt(e.ContexteMetier, pllm.TypeUniversalMvt, pllm.NoBons);
                            e.Metier.SetMvtEntNoCollection(Convert.ToInt64(pllm.No_Collection == "" ? "0" : pllm.No_Collection));
                            Cr = true;
                            break;
                        default:
                            e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt(e.ContexteMetier, pllm.TypeRealMvt);
                            e.Metier.SetMvtEntNoCollection(Convert.ToInt64(pllm.No_Collection == "" ? "0" : pllm.No_Collection));
                            Cr = true;
                            break;
                    }
                    // When the list parameter's Type is 1, the line entry block opens first.
                    if (pllm.ParamListeMouvements != null)
                    {
                        switch (pllm.ParamListeMouvements.Type)
                        {
                            case 1:
                                SetDefaultBlock(ligne);
                                break;
                        }
                    }
                }
                if (!Cr)
                {
                    e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt(e.ContexteMetier, 0);
                }

                // Set on every movement this handler creates, whichever branch made it.
                e.Metier.ControlMagasin = true;
            };

			// Direct creation uses the parameterless factory and does not set ControlMagasin.
			EvCreationMetierDirect += (object sender, EventArgMetier e) =>
			{
				e.Metier = norteRo.Metier.Mouvement.MetierMvt.CreateMvt();
			};

			EvLoadMetier += (object sender, EventArtMetierLoad e) =>
			{
                // When IsMaj is true, the UEG_Exception stops the load before the default block
                // and ControlMagasin are set.
                e.Metier = norteRo.Metier.Mouvement.MetierMvt.LoadFromMetierMvtMagasin(e.ContexteMetier, e.No_Reference);
                if (e.Metier.IsMaj())
                    throw new UEG_Exception(150995047, LoadPack.Translate("Le transfert ne peut être modifié"));
                SetDefaultBlock(ligne);

                e.Metier.ControlMagasin = true;
			}; // Fonction de chargement d'un métier

            // Type.GetType returns null if the assembly or type cannot be found, and
            // CreateInstance then throws. The later cast requires the type to implement
            // ITabFicheStock. After the cast, its BrowseCritmod shares the line entry block's list
            // browse.
            System.Windows.Forms.Control ctlfs = (System.Windows.Forms.Control)Activator.CreateInstance(System.Type.GetType("FicheStock.TabFicheStock, FicheStock"));
            ctlfs.Dock = System.Windows.Forms.DockStyle.Fill;
            vSplitContainerInfo.Panel2.Controls.Add(ctlfs);
            // Expands the panel so the stock tab is shown.
            vSplitContainerInfo.Panel2Collapsed = false;
            ((ITabFicheStock)ctlfs).BrowseCritmod = _Blocklistelignemvt.browseListe;
        }

        /// <summary>
        /// True when either of the two line lists is visible.
        /// </summary>
        internal bool PanneauVisible
        {
            get
            {
                return _Blocklistelignemvt.Visible || _Blocklistelignemvt2.Visible;
            }
        }

        internal ParametreIBlock _ReceptionsurCommandeParTra;

        private BlockListeLigneMVT _Blocklistelignemvt;
        private BlockListeLigneMVT _Blocklistelignemvt2;

        /// <summary>
        /// Returns the negation of the stored flag. With nothing saved, the default false gives
        /// true. After SauvTypeListe(true), it returns false.
        /// </summary>
        internal bool LoadTypeListe()
        {
            return !(bool)UserConfort.LoadParam("Liste sur critmod tra", false);
        }
        internal void SauvTypeListe(bool p)
        {
            UserConfort.SauvParam("Liste sur critmod tra", p);
        }

        /// <summary>
        /// Stored and read back unchanged, unlike the list type flag. It defaults to false when
        /// nothing has been saved.
        /// </summary>
        internal void SauvPostFS(bool p)
        {
            UserConfort.SauvParam("Fichestock SaisieMvt", p);
        }
        internal bool LoadPostFS()
        {
            return (bool)UserConfort.LoadParam("Fichestock SaisieMvt", false);
        }
    }
}
