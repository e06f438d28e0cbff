/*
 * The stock module's transfer menu entries are registered here. GetEntries builds menu paths by
 * joining separately translated segments with "|". Each entry ties a path, or a caption, to a form
 * type and a licence right. The ListeMouvements subclasses below differ only in the movement type
 * they set in CurrentShow, so one list form serves transfers, transfer receptions, internal
 * orders, orders, receptions and wholesale sales.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using PlugIns;
using RepCommon;
using VegaControl;
using Mouvements.Editions;
using TemplateObjet.ParamsControl;
using IOLicence;
using Mouvements.Etiquettes;

namespace Mouvements
{
    public class PlugInfos3 : Plugin
    {
        protected override string GetName()
        {
            return "Mouvements de stock de transfert";
        }

        /// <summary>
        /// Adds no parameters of its own and only delegates to the base plugin.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }

        protected override bool PluginMonoBoutique()
        {
            return false;
        }

        protected override PluginEntry[] GetEntries()
        {

            // Each segment is translated before concatenation, so a path such as
            // "&Stock|&Transferts|" holds one translated label per menu level. "&" marks the
            // access key and "&&" shows a literal ampersand in WinForms menu text.
            string prefixeGestion = LoadPack.Translate("&Stock") + "|";
            string prefixeCdes = prefixeGestion + LoadPack.Translate("&Commandes") + "|";
            string prefixeRecep = prefixeGestion + LoadPack.Translate("&Livraisons && corrections de stock") + "|";
            string prefixeTransf = prefixeGestion + LoadPack.Translate("&Transferts") + "|";
            string prefixeNego = prefixeGestion + LoadPack.Translate("&Négoce") + "|";
            string prefixeAlerte = prefixeGestion + LoadPack.Translate("Stock d'&alerte") + "|";

            // Entries are added in the order they are meant to appear, then returned as an array.
            List<PluginEntry> plugInEntries = new List<PluginEntry>();

            //***********************************
            //COMMANDES TRANSFERTS
            //***********************************

            plugInEntries.Add(new VFormPluginEntry("+" + prefixeRecep + LoadPack.Translate("&Saisie des réceptions"), prefixeTransf + LoadPack.Translate("Préparations de tra&nsferts ou commandes internes"), "demandeTransfert_", typeof(ListeTransfertCommande), CSTRights.accesGetstockTransfert));

            // TRANSFERTS
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + LoadPack.Translate("Transferts de marchand&ises"), "emissionTransfert_", typeof(ListeTransfert), CSTRights.accesGetstockTransfertSgbdm));
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + LoadPack.Translate("Récep&tions ou contrôles de transferts"), "receptionTransfert_", typeof(ListeTransfertReception), CSTRights.accesGetstockTransfertSgbdm));
            // The "-" item has no form type and no id. It sits between the transfer list forms and
            // the printing entries of the Transferts menu.
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + "-", "", null, CSTRights.accesGable));
            // The slip printing entries here and at the cumulative invoice share the right
            // accesGetstockEditBonMvt, while label printing is checked against
            // accesGetstockEtiquetteMvt.
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + LoadPack.Translate("Edition des &bons"), "", typeof(UIBonsTraEdit), CSTRights.accesGetstockEditBonMvt));
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + LoadPack.Translate("Edition des &étiquettes"), "", typeof(UIEtiquettesMvtTra), CSTRights.accesGetstockEtiquetteMvt));
            plugInEntries.Add(new VFormPluginEntry("", prefixeTransf + LoadPack.Translate("&Facture de transferts cumulés"), "", typeof(FactureTraCumulee), CSTRights.accesGetstockEditBonMvt));
            // This entry goes under Stock d'alerte rather than Transferts, but it is gated by the
            // same transfer right as internal orders.
            plugInEntries.Add(new VFormPluginEntry("", prefixeAlerte + LoadPack.Translate("&Priorités de réapprovisionnement"), "", typeof(TransfertsAuto.SaisiePrioReapro), CSTRights.accesGetstockTransfert));
            // DIRECT
            plugInEntries.Add(new TransfertDirect(LoadPack.Translate("Saisie des transferts"), typeof(ListeTransfert), CSTRights.accesGetstockTransfertSgbdm));
            // The TransfertDirect and TransfertCdeInterne entries take only a caption, a form type
            // and a right. They reuse the transfer and internal-order list forms and their rights
            // from the menu entries above.
            plugInEntries.Add(new TransfertCdeInterne(LoadPack.Translate("Saisie des commandes internes"), typeof(ListeTransfertCommande), CSTRights.accesGetstockTransfert));

            return plugInEntries.ToArray();
        }

        /// <summary>
        /// Priority 202 for this plugin, against 201 for the valuation plugin in PlugInfos4.
        /// </summary>
        protected override int GetPriority()
        {
            return 202;
        }
    }

    /// <summary>
    /// Shows the movement list filtered to TRANSFERT movements. The type is fixed in the
    /// constructor after the base constructor has run.
    /// </summary>
    public class ListeTransfert : ListeMouvements
    {
        public ListeTransfert()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.TRANSFERT;
        }
    }

    /// <summary>
    /// Same list form, set to RTR_TRANSF so it shows transfer receptions or checks.
    /// </summary>
    public class ListeTransfertReception : ListeMouvements
    {
        public ListeTransfertReception()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.RTR_TRANSF;
        }
    }

    /// <summary>
    /// Same list form, set to C_TRANSF for transfer preparations and internal orders.
    /// </summary>
    public class ListeTransfertCommande : ListeMouvements
    {
        public ListeTransfertCommande()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.C_TRANSF;
        }
    }

    /// <summary>
    /// Internal list of COMMANDE movements, with the same pattern as the public transfer lists.
    /// </summary>
    class ListeCommandes : ListeMouvements
    {
        public ListeCommandes()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.COMMANDE;
        }
    }

    /// <summary>
    /// Internal list of RECEPTION movements.
    /// </summary>
    class ListeReceptions : ListeMouvements
    {
        public ListeReceptions()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.RECEPTION;
        }
    }

    /// <summary>
    /// Public list of V_GROS movements.
    /// </summary>
    public class ListeVenteGros : ListeMouvements
    {
        public ListeVenteGros()
            : base()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.V_GROS;
        }
    }

}
