/*
 * Declares what a sales window exposes to the code that drives it: its controls, list views,
 * column headers, touch panels, split containers, display values, messages, showing, phase changes
 * and a key-command event, so that code holding an IVentes can work without the concrete form
 * type.
 */
using System;
using System.Windows.Forms;

using AvForm;
using LanveTo;

using VegaControl;
using Browse;
using Listes;

using AvTextBox;

namespace Ventes
{
    public interface IVentes
    {
        int Ticket { get; set; }
        bool CanFacture { get; set; }
        VCheckBox ActivationCarte { get; }
        bool Photo { get; set; }
        /// <summary>
        /// Titre, InfoHtml and TotalDebit have setters only, so callers can push text but never
        /// read it back.
        /// </summary>
        string Titre { set; }
        string InfoHtml { set; }
        string TotalDebit { set; }
        /// <summary>
        /// Callers can check this before touching the controls exposed below.
        /// </summary>
        bool IsDisposed { get; }
        Control RechercheParListeDebit { get; }
        VTextBox ControlRecherche { get; }
        AvAbstractRecherche ControlCaissier { get; }
        ControlCode ControlNDebit { get; }

        BrowseClassWrites ListDetvte { get; }
        BrowseClassWrites ListReglement { get; }

        BColumnHeader Montant { get; }
        BColumnHeader DonneeReg { get; }
        BColumnHeader Vendeur { get; }
        BColumnHeader PVT { get; }
        BColumnHeader Qte { get; }
        BColumnHeader PVTHS { get; }
        BColumnHeader RemSolde { get; }
        BColumnHeader PVU { get; }
        BColumnHeader Statut { get; }
        BColumnHeader Defectueux { get; }

        GestionVte.Tactile.ControleTactile TactileBas { get; }
        GestionVte.Tactile.ControleTactile TactileDroite { get; }

        SplitContainer SplitContainerDroite { get; }
        SplitContainer SplitContainerBas { get; }
        SqlPhotosCollection.Diaporama Diaporama { get; }
        VTextBox ControlNote { get; }


        /// <summary>
        /// Note and the three Valeur properties carry plain values, while ControlNote,
        /// ControlRecherche, ControlCaissier and ControlNDebit expose the controls themselves.
        /// </summary>
        string Note
        {
            get;
            set;
        }

        string ValeurRecherche
        {
            get;
            set;
        }

        string ValeurCaissier
        {
            get;
            set;
        }

        long ValeurNDebit
        {
            get;
            set;
        }

        /// <summary>
        /// Shows an information message to the cashier (for example: no sale under this number).
        /// </summary>
        void MessageInformation(string Message);
        /// <summary>
        /// Shows a message next to the scanner input (for example: a new sale could not start).
        /// </summary>
        void MessageScanner(string Message);

        void SelectAllRecherche();
        void ShowOwned();
        /// <summary>
        /// Overload with an explicit owner form; the parameterless ShowOwned passes none.
        /// </summary>
        void ShowOwned(Form Owner);
        void InitNewDebit(long MaxNDebit);
        void SetOVentes(OVentes OVentes);
        /// <summary>
        /// Returns the underlying VForm for callers that need the form itself rather than this
        /// interface.
        /// </summary>
        AvForm.VForm GetForm();

        event EventHandler<EventArgProcessCmdKey> EventProcessCmdKey;

        /// <summary>
        /// Takes a value of the PhaseDeVente type nested in OVentes.
        /// </summary>
        void ChangementDePhase(OVentes.PhaseDeVente PhaseDeVente);
    }
}
