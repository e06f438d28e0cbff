/*
 * Order-validation entry form built on FormBlock<MajCde>. The constructor sets up one
 * movement-type parameter block and a list block, and registers a loader that creates a fresh
 * MajCde from the store ids or reuses a saved business object. SetBrowseContext supplies those ids
 * and the saved object, so it must run before loading. A stock-sheet control, loaded by type name,
 * fills the second panel and is linked to the list's browse.
 */
using System;
using System.Collections.Generic;

using DesignProgress;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;
using LoadResources;

using LienSGBDM;
using static norteRo.Metier.Mouvement.MetierMvt;
using RepMetier;

namespace Mouvements.Mvt
{
    public class SaisieMvtCde : FormBlock<MajCde>
    {
        internal BlockParametre.ParametreIBlock _Mass;
        internal BlockParametre.ParametreIBlock _Prix;
        /// <summary>
        /// Store ids passed to a new MajCde when no saved business object exists.
        /// </summary>
        private List<long> _MvtMagasins;
        /// <summary>
        /// When this is not null, loading reuses it instead of building a new MajCde.
        /// </summary>
        CMetier _MetierSav;

        public SaisieMvtCde()
        {
            BlockParametre lBlockParametre = new BlockParametre();
            lBlockParametre.TitreEnCreation = LoadResources.LoadPack.Translate("Validation de commandes");
            lBlockParametre.TytreEnModification = LoadResources.LoadPack.Translate("Validation de commandes");
            lBlockParametre.TitreAction = LoadResources.LoadPack.Translate("Validation de commandes");

            BlockParametre.ParametreIBlock Mass = new BlockParametre.ParametreIBlock(new UpdateLigne(), LoadResources.LoadPack.Translate("&Type de mouvements"),
                LoadResources.LoadPack.Translate("Définissez le type de mouvement à effectuer"), "", 0, true, true, true, true);
            lBlockParametre.ListBlock.Add(Mass);

            lBlockParametre.BlockListe.TitreBouton = LoadPack.Translate("&Liste des prix de ventes soldés");
            lBlockParametre.DocumentDAide = "Mouvements.Mvt.AideMvtCde.htm, Mouvements";
            BlockListeLigneMVTCDE lBlockListeLigneMVT = new BlockListeLigneMVTCDE();
            lBlockParametre.BlockListe.Block = lBlockListeLigneMVT;

            SetBlockParametre(lBlockParametre);

            EvCreationMetierTraitement += (object sender, EventArtMetierTraitement e) =>
            {
            };
            EvCreationMetierDirect += (object sender, EventArgMetier e) =>
            {
            };

            EvLoadMetier += (object sender, EventArtMetierLoad e) =>
            {
                // Without a prior SetBrowseContext, both fields are null and the new MajCde
                // receives a null store list.
                if (_MetierSav == null)
                    e.Metier = new MajCde(e.ContexteMetier, _MvtMagasins);
                else
                    e.Metier = (MajCde)_MetierSav;
            };

            // Type.GetType resolves the assembly-qualified name at run time. If the type is not
            // found it returns null, and CreateInstance then throws.
            System.Windows.Forms.Control lControlFicheStockSaisieMvtCase
                = (System.Windows.Forms.Control)System.Activator.CreateInstance(System.Type.GetType("FicheStock.TabFicheStock, FicheStock"));
            lControlFicheStockSaisieMvtCase.Dock = System.Windows.Forms.DockStyle.Fill;
            vSplitContainerInfo.Panel2.Controls.Add(lControlFicheStockSaisieMvtCase);
            // Shows the second panel, which is where the stock-sheet control was placed.
            vSplitContainerInfo.Panel2Collapsed = false;
            ((TemplateRecord.Block.ITabFicheStock)lControlFicheStockSaisieMvtCase).BrowseCritmod = lBlockListeLigneMVT.browseListe;
            ((TemplateRecord.Block.ITabFicheStock)lControlFicheStockSaisieMvtCase).PosCustomNoCritmods = 1;
        }

        /// <summary>
        /// Data must be an object[] holding the store id list at index 0 and a CMetier, or null, at
        /// index 1. Any other shape fails the casts.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            object[] lData = (object[])Data;
            _MvtMagasins = (List<long>)lData[0];
            _MetierSav = (CMetier)lData[1];
        }

        internal void SauvPostFS(bool p)
        {
            UserConfort.SauvParam("Fichestock SaisieMvtCde", p);
        }

        internal bool LoadPostFS()
        {
            // Returns false when the user has never saved this setting. It reads the same key that
            // SauvPostFS writes.
            return (bool)UserConfort.LoadParam("Fichestock SaisieMvtCde", false);
        }
    }
}
