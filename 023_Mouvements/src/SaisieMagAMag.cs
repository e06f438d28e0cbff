/*
 * Runs the store-to-store transfer entry form around a shared OverallWorkEnv. Choosing a model
 * first rolls back unsaved edits and cancels any load still running. It then loads the model's
 * work environment and labels in the background, and fills the line entry control only if that
 * load is still the current one. Valider saves through the replicator, commits, reloads the
 * transfer and refreshes whichever list opened the form. Closing rolls back and turns the
 * cancellable-modification mode off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using InfosReaders;
using LienSGBDM;
using LoadResources;
using Mouvements.SaisieLignes.Transferts;
using piu_Transferts;
using RepClient;
using RepGestionBase;
using SelectionUniversel;
using TemplateRecord;
using VegaControl.Templates;
using static Mouvements.EnteteTransfert;

namespace Mouvements
{
    /// <summary>
    /// Saisie d'un transfert de magasin à magasin : on choisit un modèle, puis les deux magasins et
    /// les quantités par taille (SaisieLigneTransfert) ; Valider enregistre la ligne et le transfert
    /// et laisse la fenêtre ouverte pour le modèle suivant. Ce qui n'est pas validé est annulé à la
    /// fermeture.
    /// </summary>
    internal class SaisieMagAMag : BrowseForm
    {
        private OverallWorkEnv _TransfertWork;
        private Browse.Browse _BrowseTraToRefresh;
        private LignesTransfert _WindowLignesTra;
        /// <summary>
        /// Holds the background load still in progress. Completion handlers compare themselves to
        /// it, so an older load, after the user has picked another model, is discarded.
        /// </summary>
        private Traitment _LoadWorkEnv;

        private AvListeRecherCriteres avListeRecherCriteres1;
        private SaisieLigneTransfert saisieLigneTransfert1;
        private VButtonTemplate vButtonValider;
        private VButtonTemplate vButtonFermer;

        /// <summary>
        /// The parameterless constructor leaves _TransfertWork unset; SetBrowseContext or the
        /// two-argument constructor must follow before any handler uses it.
        /// </summary>
        public SaisieMagAMag()
        {
            InitializeComponent();
        }

        public SaisieMagAMag(OverallWorkEnv TransfertWork, Browse.Browse BrowseTraToRefresh) : this()
        {
            _TransfertWork = TransfertWork;
            _BrowseTraToRefresh = BrowseTraToRefresh;
            Bind();
        }

        /// <summary>
        /// Ouverte par la liste des lignes d'un transfert : { OverallWorkEnv, LignesTransfert }.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            // Data must be an object array whose first element is the OverallWorkEnv; anything
            // else throws on the cast.
            object[] values = (object[])Data;
            _TransfertWork = (OverallWorkEnv)values[0];
            // The second element is optional; a missing or wrongly typed one leaves
            // _WindowLignesTra null, and Valider then skips that refresh.
            _WindowLignesTra = values.Length > 1 ? values[1] as LignesTransfert : null;
            Bind();
        }

        private void Bind()
        {
            // This mode is set on every bind and cleared in FormClosed, framing the Rollback and
            // Commit calls made while the form is open.
            _TransfertWork.Transfert.ModificationAvecAnnulation = true;
            if (_TransfertWork.FilterComponent != null)
                avListeRecherCriteres1.SetFilterComponent(_TransfertWork.FilterComponent);
            // An empty Libelle leaves only the translated title; otherwise it is appended after "
            // : ".
            Text = LoadPack.Translate("Transfert de magasin à magasin") + (_TransfertWork.Transfert.Libelle == "" ? "" : " : " + _TransfertWork.Transfert.Libelle);
        }

        private void avListeRecherCriteres1_EvNewSelectModele(object sender, EventArgs e)
        {
            // La saisie non validée du modèle précédent est abandonnée.
            _TransfertWork.Transfert.Rollback();
            // BeginCancel stops the previous load, and nulling the field also makes its completion
            // handler return early.
            if (_LoadWorkEnv != null)
            {
                _LoadWorkEnv.BeginCancel();
                _LoadWorkEnv = null;
            }
            string noCritmod = avListeRecherCriteres1.Choix;
            saisieLigneTransfert1.Clear();
            // An empty choice (no model selected) leaves the entry control cleared and starts no
            // load.
            if (noCritmod == "")
                return;

            // These locals are filled on the background side and read in the completion handler;
            // they stay "" if the query returns no row.
            string code = "", n1 = "", n2 = "", n3 = "", n4 = "";
            WorkEnvironment env = null;
            Traitment t = new Traitment();
            _LoadWorkEnv = t;
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                // The store list is read once and kept on the shared work env for later models.
                if (_TransfertWork.Magasins == null)
                    _TransfertWork.Magasins = InfosMagasin.CreateFromBase(Source, SGBDM.ListeConnexions, null);
                env = WorkEnvironment.CreateForNoCritmod(Source, SGBDM.ListeConnexions, _TransfertWork.Magasins, _TransfertWork.Transfert, noCritmod);
                RepGestionSQL.SQLDirectReader r = new RepGestionSQL.SQLDirectReader(SGBDM.ListeConnexions,
                    "SELECT COALESCE(m.code_modele, ''), COALESCE(n1.libelle, ''), COALESCE(n2.libelle, ''), COALESCE(n3.libelle, ''), COALESCE(n4.libelle, '') FROM critmod AS c"
                    + " LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = c.no_niveau1)"
                    + " LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = c.no_niveau2) LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = c.no_niveau3)"
                    + " LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = c.no_niveau4) WHERE c.no_critmod = " + long.Parse(noCritmod));
                r.DatasTraitment += (Reader, Result) =>
                {
                    if (Result.DataReader.Read())
                    {
                        code = Result.DataReader.GetString(0);
                        n1 = Result.DataReader.GetString(1);
                        n2 = Result.DataReader.GetString(2);
                        n3 = Result.DataReader.GetString(3);
                        n4 = Result.DataReader.GetString(4);
                    }
                };
                r.Execute(Source);
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // Un chargement remplacé par un autre modèle ne s'affiche pas.
                if (Error != null || _LoadWorkEnv != Source)
                    return;
                _LoadWorkEnv = null;
                saisieLigneTransfert1.InitialiseControl(env, null);
                saisieLigneTransfert1.TextModele(code, n1, n2, n3, n4);
            };
            t.BeginExecute(this, new object[0]);
        }

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            saisieLigneTransfert1.AnnuleSaisie();
            // Nothing is saved when no line was entered or CheckData rejects it.
            if (saisieLigneTransfert1.LigneTransfertSaisie == null || !saisieLigneTransfert1.CheckData())
                return;
            Traitment t = new Traitment();
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                RepMessage m = SGBDM.SendToReplicateur(Source, _TransfertWork.Transfert.Enregistrer(Source, SGBDM.ListeConnexions));
                // A reply other than Succeed throws RepException, so Commit and the reload below
                // never run for a failed save.
                if (m.AnswerCode != RepAnswerStatus.Succeed)
                    throw new RepException(m);
                _TransfertWork.Transfert.Commit();
                // The transfer is reloaded by its number after the commit so the work env matches
                // what was stored.
                _TransfertWork.Transfert.ChargerTransfert(Source, SGBDM.ListeConnexions, _TransfertWork.Transfert.NoTransfert);
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // On error the entered line stays on screen, so the user can correct it and
                // validate again.
                if (Error != null)
                    return;
                if (_BrowseTraToRefresh != null)
                    _BrowseTraToRefresh.GeneListe();
                if (_WindowLignesTra != null)
                    _WindowLignesTra.RefreshBrowse();
                // After a save the form stays open: the entry is cleared and focus returns to the
                // model search for the next one.
                saisieLigneTransfert1.Clear();
                avListeRecherCriteres1.Focus();
            };
            t.BeginExecute(this, new object[0]);
        }

        private void SaisieMagAMag_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Whatever was not validated is rolled back whenever the form closes, including
            // through the Fermer button.
            _TransfertWork.Transfert.Rollback();
            _TransfertWork.Transfert.ModificationAvecAnnulation = false;
        }

        /// <summary>
        /// The search list is docked at the top with height 160, and the line entry control is
        /// placed just below it at y 164.
        /// </summary>
        private void InitializeComponent()
        {
            avListeRecherCriteres1 = new AvListeRecherCriteres();
            saisieLigneTransfert1 = new SaisieLigneTransfert();
            vButtonValider = new VButtonTemplate();
            vButtonFermer = new VButtonTemplate();
            SuspendLayout();
            avListeRecherCriteres1.Dock = DockStyle.Top;
            avListeRecherCriteres1.Height = 160;
            avListeRecherCriteres1.EvNewSelectModele += avListeRecherCriteres1_EvNewSelectModele;
            saisieLigneTransfert1.Location = new Point(0, 164);
            saisieLigneTransfert1.Size = new Size(608, 153);
            saisieLigneTransfert1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vButtonValider.Text = LoadPack.Translate("&Valider");
            vButtonValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vButtonValider.Location = new Point(440, 325);
            vButtonValider.Size = new Size(80, 28);
            vButtonValider.Click += vButtonValider_Click;
            vButtonFermer.Text = LoadPack.Translate("&Fermer");
            vButtonFermer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vButtonFermer.Location = new Point(524, 325);
            vButtonFermer.Size = new Size(80, 28);
            vButtonFermer.Click += delegate { Close(); };
            ClientSize = new Size(610, 360);
            Controls.Add(saisieLigneTransfert1);
            Controls.Add(avListeRecherCriteres1);
            Controls.Add(vButtonValider);
            Controls.Add(vButtonFermer);
            Name = "SaisieMagAMag";
            FormClosed += SaisieMagAMag_FormClosed;
            ResumeLayout(false);
        }
    }
}
