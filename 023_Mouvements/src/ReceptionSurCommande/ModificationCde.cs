/*
 * Lets a user enter goods received against a supplier order line, in two grids. The upper grid has
 * one quantity row per store and one column per size, topped by a row of ordered quantities and a
 * row of remaining quantities. The lower grid holds prices per store, or per store and size when
 * the model's CritMod Pm flag is set. On load, the form reads the stores and creates the size
 * columns; the avMultiMag1 BrowseGenerated handler then loads the receipt model
 * (_EntCdeMvt.MetierEntrer) and the order model (_MetierEntrerCde), sets up the columns and calls
 * _ConstructionListe. Cell edits write into MetierEntrer.Detail objects through GetReception,
 * which in turn updates the remainders held in _ListReliquat and the prices set by _DefiniePrix
 * and _ConvertPrix. Each SGBDM.Action takes a first callback that gets a ContexteMetier for reads
 * and model changes, and a second callback in which the code assigns shared fields and refreshes
 * the grids.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using System.Windows.Forms;
using System.Drawing;
using Browse;
using Listes;
using VegaControl;
using AvTextBox;
using System.Data;
using SelectionUniversel;
using TemplateRecord;
using Parametre;
using DesignProgress;
using RepGestionBase.Replication;
using System.Text;
using IOLicence;
using LienSGBDM;
using TemplateObjet;
using TemplateObjet.API;
using System.Linq;
using AvForm;
using LanveTo;
using Parametrage.Controls;
using Parametrage;
using TemplateObjet.ParamsControl;
using System.ComponentModel;
using AvForm.VirtualForms;
using norteRo.Metier.Mouvement;
using norteRo.Metier;

namespace Mouvements.ReceptionSurCommande
{
    /// <summary>
    /// Receipt-entry form opened from a browse. Its context arrives through SetBrowseContext, and
    /// it saves through the receipt model when the user presses OK.
    /// </summary>
    internal class ModificationCde : TemplateRecord.BrowseForm
    {
        #region champ
        /// <summary>
        /// Order line number as text. An empty string means no order line was given, and several
        /// parse sites turn it into 0.
        /// </summary>
        private string _No_LigCde = "";
        /// <summary>
        /// Movement line number as text. Empty means a new receipt built from the order line;
        /// otherwise an existing movement line is loaded and edited.
        /// </summary>
        private string _No_LigMvt = "";
        private string _LigMulti = "";
        /// <summary>
        /// Receipt header context. It carries the store mode (AllMagasin), the coefficients and the
        /// MetierEntrer model that every grid reads and writes.
        /// </summary>
        private TEntCdeMvt _EntCdeMvt;
        /// <summary>
        /// Stores loaded by _LectureDeMagasin, keyed by No_Magasin. The field is replaced as a
        /// whole in second callbacks, never changed in place.
        /// </summary>
        private Dictionary<long, DonneeMag> _DicDonneeMags = new Dictionary<long, DonneeMag>();
        /// <summary>
        /// Reference currency values read by _ConvertPrix. They are assigned in the second callback
        /// of avMultiMag1_BrowseGenerated.
        /// </summary>
        private decimal _Parite;
        private string _No_Monnaies;
        private int _Flag;

        /// <summary>
        /// Remainder state per size id, stored as int[2]. Slot [1] is the accumulated total of
        /// order Qt_Rest plus receipt MoveQte. Slot [0] is the current remainder after subtracting
        /// the store quantities, clamped at zero by _SetReliquat.
        /// </summary>
        private Dictionary<long, int[]> _ListReliquat = new Dictionary<long, int[]>();
        /// <summary>
        /// Maps a size id to its quantity column. Only sizes whose OrdreTaille fits within
        /// _ListColTailles get an entry, so only those sizes are shown and edited.
        /// </summary>
        private Dictionary<long, BColumnHeader> _DicColumns = new Dictionary<long, BColumnHeader>();
        /// <summary>
        /// Pool of size columns created once in ModificationCde_Load. The size with OrdreTaille n
        /// is shown in element n-1, and unused columns are hidden.
        /// </summary>
        private List<BColumnHeader> _ListColTailles = new List<BColumnHeader>();
        /// <summary>
        /// Hotspot shown by vOk_Click when no quantity is entered. It is closed before each new
        /// validation and in _Fermeture.
        /// </summary>
        private AvForm.VCtrlHotSpot _ErreurQte;
        /// <summary>
        /// Hotspot shown by vOk_Click when no entered line carries a price. It is closed the same
        /// way as _ErreurQte.
        /// </summary>
        private AvForm.VCtrlHotSpot _ErreurPrix;
        /// <summary>
        /// Quantity editor for the size columns. It is the first control added to
        /// vListeRC.ControlSaisies, so the columns select it with TypeSaisie 1 and the handlers
        /// read it as ControlSaisies[1].
        /// </summary>
        private AvRControlQte _AvRControlQte = new AvRControlQte();
        /// <summary>
        /// Purchase-price editor for vListePrix, chosen by the PCF and PA columns through
        /// TypeSaisie 1. Its conversion also formats those cells in _AfficherPa.
        /// </summary>
        private AvRControlMonetaire _AvRControlMonetairePa = new AvRControlMonetaire();
        /// <summary>
        /// Sale-price editor, chosen by bPv through TypeSaisie 2. Its Taille comes from both
        /// TailleConvert and SystemeMetrique.
        /// </summary>
        private AvRControlMonetaire _AvRControlMonetairePv = new AvRControlMonetaire();
        private VegaControl.VMenuItem vMemeQte;
        private VegaControl.VMenuItem vMemePrix;
        private VegaControl.VMenuItem vSaisieIdentique;
        /// <summary>
        /// When true, vListeRC_SelectEdit pre-fills a new quantity edit with _SauveQue. The value
        /// is toggled from the context menu and kept in the user's saved parameters.
        /// </summary>
        private bool _SaisieIdentique = false;
        /// <summary>
        /// Last quantity validated in vListeRC_ValideEdit, reused when _SaisieIdentique is on.
        /// </summary>
        private int _SauveQue;
        /// <summary>
        /// Order-side model for the same line, loaded in avMultiMag1_BrowseGenerated. It is the
        /// source of ordered quantities, order prices and cancellation flags.
        /// </summary>
        private MetierEntrer _MetierEntrerCde;
        /// <summary>
        /// Supplier affiliation flag read in Load. When set, the purchase columns are hidden, and
        /// in vOk_Click any non-zero quantity counts as priced.
        /// </summary>
        private bool _Affilisation = false;
        /// <summary>
        /// Unit system for all three editors. Setting it also recomputes the sale-price size,
        /// because that size depends on this value and on TailleConvert.
        /// </summary>
        public SystemeMetrique SystemeMetrique
        {
            get { return _AvRControlQte.SystemeMetrique; }
            set
            {
                _AvRControlQte.SystemeMetrique = value;
                _AvRControlMonetairePv.SystemeMetrique = value;
                _AvRControlMonetairePa.SystemeMetrique = value;
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(value, TailleConvert) * TailleConvert;
            }
        }

        /// <summary>
        /// Purchase unit size, applied to the quantity and purchase-price editors only. The
        /// sale-price editor takes its size from TailleConvert instead.
        /// </summary>
        public int Taille
        {
            get { return _AvRControlQte.Taille; }
            set
            {
                _AvRControlQte.Taille = value;
                _AvRControlMonetairePa.Taille = value;
            }
        }

        /// <summary>
        /// Sale unit size, applied to all three editors. Together with SystemeMetrique it also sets
        /// the sale-price editor's size.
        /// </summary>
        public int TailleConvert
        {
            get { return _AvRControlQte.TailleConvert; }
            set
            {
                _AvRControlQte.TailleConvert = value;
                _AvRControlMonetairePv.TailleConvert = value;
                _AvRControlMonetairePa.TailleConvert = value;
                // The sale-price unit size is the base conversion times the selling size, as in
                // the setter for SystemeMetrique.
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(SystemeMetrique, value) * value;
            }
        }

        /// <summary>
        /// Slot count for quantity rows: one per column plus a trailing slot that holds No_Magasin.
        /// With 2 fixed columns and 10 size columns, rows get 13 slots and data[12] holds the
        /// store. Columns are added only in Load, so the value stays stable between building rows
        /// and reading them back.
        /// </summary>
        private int _Taille
        {
            get { return vListeRC.Columns.Count + 1; }
        }

        /// <summary>
        /// Setting the movement line also sets the base class's _No_Interne, which InitGetBack
        /// tests to choose the wording of vCheckReste.
        /// </summary>
        public string No_LigMvt
        {
            get { return _No_LigMvt; }
            set
            {
                _No_LigMvt = value;
                _No_Interne = value;
            }
        }

        public string No_LigCde
        {
            get { return _No_LigCde; }
            set { _No_LigCde = value; }
        }

        public string LigMulti
        {
            get { return _LigMulti; }
            set { _LigMulti = value; }
        }

        /// <summary>
        /// Setting the header configures store selection. AllSelectMagasin enables the store picker
        /// and disables "Tout recevoir"; the other modes lock the picker and allow "Tout recevoir"
        /// only for a new receipt. This reads _No_LigMvt as it stands when the setter runs.
        /// </summary>
        public TEntCdeMvt EntCdeMvt
        {
            get { return _EntCdeMvt; }
            set
            {
                _EntCdeMvt = value;
                if (_EntCdeMvt.AllMagasin == TSaisieRecCde.AllSelectMagasin)
                {
                    avMultiMag1.Enabled = true;
                    vCheckRevoir.Enabled = false;
                }
                else
                {
                    avMultiMag1.Enabled = false;
                    if (_No_LigMvt != "")
                        vCheckRevoir.Enabled = false;
                    else
                        vCheckRevoir.Enabled = true;
                }
                // When the receipt model already has a header number, its stores become the split
                // list and the picker is locked, so that selection cannot change.
                if (_EntCdeMvt.MetierEntrer.GetOneNoEntete().HasValue)
                {
                    List<string> listmag = new List<string>();
                    foreach (var mag in _EntCdeMvt.MetierEntrer.Magasins())
                        listmag.Add(mag.ToString());
                    _EntCdeMvt.ListEclatement = listmag;
                    avMultiMag1.Enabled = false;
                }
            }
        }
        #endregion

        #region construction
        /// <summary>
        /// Builds the form: formatting delegates, entry controls, context-menu items and
        /// rights-based column locks. The actual data is loaded later, by Load and the store
        /// picker's BrowseGenerated event.
        /// </summary>
        public ModificationCde()
        {
            InitializeComponent();

            bMagasin.procStyle = _Transform;
            bMagasin.FormatChamp = ColumnCasing.NomMagasin;

            // The order of these Add calls fixes the TypeSaisie numbers the columns use. In
            // vListePrix they are 1 for purchase, 2 for sale and 3 for the percentage editor used
            // by both coefficient columns.
            vListeRC.ControlSaisies.Add(_AvRControlQte);
            vListePrix.ControlSaisies.Add(_AvRControlMonetairePa);
            AvRControlNumerique _AvRControlPourcentage = new AvRControlNumerique();
            vListePrix.ControlSaisies.Add(_AvRControlMonetairePv);
            // Coefficients are limited to the range 0 to 99999 in the percentage editor.
            _AvRControlPourcentage.AvNumerique.Maximum = 99999;
            _AvRControlPourcentage.AvNumerique.Minimum = 0;
            vListePrix.ControlSaisies.Add(_AvRControlPourcentage);

            AutoFormat.ForceFormat(bMagPrix, FormatHeaderType.ComboMagasin, new string[] { "" });

            AutoFormat.ForceFormat(bPa, FormatHeaderType.Prix, new string[] { "" });
            bPa.procStyle = _AfficherPa;

            AutoFormat.ForceFormat(bPa_HC, FormatHeaderType.Prix, new string[] { "" });
            bPa_HC.procStyle = _AfficherPa;

            AutoFormat.ForceFormat(bPv, FormatHeaderType.ValeurMonetaire, new string[] { "" });
            bPv.procStyle = _AfficherPv;

            bTotal.FormatChamp = ColumnCasing.BaseMetrique;
            bTotal.procStyle = ProcedureFormatage.PSaisieMetrique;

            vMemeQte = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Établir les mêmes quantités pour les autres magasins"));
            vMemeQte.Click += new EventHandler(vMemeQte_Click);

            vSaisieIdentique = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Saisie des quantités identiques"));
            vSaisieIdentique.ActiveChecked = true;
            vSaisieIdentique.Click += new EventHandler(vSaisieIdentique_Click);
            // The quantity grid's popup gets a separator, "same quantities for other stores" and
            // the checkable identical-entry toggle.
            vListeRC.MBrowse.MenuItems.AddRange(new VegaControl.VMenuItem[] { new VegaControl.VMenuItem("-"), vMemeQte, vSaisieIdentique });
            vListeRC.MBrowse.Popup += new EventHandler(MBrowse_Popup);

            vMemePrix = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Établir les mêmes prix pour les autres magasins"));
            vMemePrix.Click += new EventHandler(vMemePrix_Click);

            vListePrix.MBrowse.MenuItems.AddRange(new VegaControl.VMenuItem[] { new VegaControl.VMenuItem("-"), vMemePrix });
            vListePrix.MBrowse.Popup += new EventHandler(MBrowse_Popup);

            // Without the FraisApproche right, the net coefficient and sale price are read-only.
            // Without PrixCatalogueFournisseur, the catalogue price column is read-only.
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { CSTRights.FraisApproche }))
            {
                bCoefNet.ColonneEdit = false;
                bPv.ColonneEdit = false;
            }
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[] { CSTRights.PrixCatalogueFournisseur }))
                bPa_HC.ColonneEdit = false;
        }

        /// <summary>
        /// Price cells hold {amount, symbol} pairs, as built in _ConstructionListe. The amount goes
        /// through the purchase editor's unit conversion before being formatted with the currency
        /// symbol.
        /// </summary>
        private string _AfficherPa(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { _AvRControlMonetairePa.GetConvertion((decimal)Reader[0]), Reader[1] });
        }

        /// <summary>
        /// Same as _AfficherPa, but the amount goes through the sale-price editor's conversion.
        /// </summary>
        private string _AfficherPv(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { _AvRControlMonetairePv.GetConvertion((decimal)Reader[0]), Reader[1] });
        }

        private void vSaisieIdentique_Click(object sender, EventArgs e)
        {
            _SaisieIdentique = !_SaisieIdentique;
        }

        /// <summary>
        /// The copy-to-other-stores items are enabled only when more than one store is loaded; with
        /// one store or none they are disabled. The toggle's check mark follows _SaisieIdentique
        /// each time the menu opens.
        /// </summary>
        private void MBrowse_Popup(object sender, EventArgs e)
        {
            if (_DicDonneeMags.Count > 1)
            {
                vMemeQte.Enabled = true;
                vMemePrix.Enabled = true;
            }
            else
            {
                vMemeQte.Enabled = false;
                vMemePrix.Enabled = false;
            }
            if (_SaisieIdentique)
                vSaisieIdentique.Checked = true;
            else
                vSaisieIdentique.Checked = false;
        }

        /// <summary>
        /// Returns the detail for a size on the store's first receipt line via AddDetail. Callers
        /// call it again for the same store and size to read back values written earlier. It
        /// indexes [0], so the store must already have a receipt line.
        /// </summary>
        private MetierEntrer.Detail GetReception(ContexteMetier ContexteMetier, long no_magasin, long no_libtaille)
        {
            return _EntCdeMvt.MetierEntrer.GetLignes(no_magasin)[0].AddDetail(ContexteMetier, null, no_libtaille);
        }

        /// <summary>
        /// All details of the store's first receipt line, used by _Affecte_Commande to zero
        /// quantities.
        /// </summary>
        private List<MetierEntrer.Detail> GetReceptionDetail(ContexteMetier ContexteMetier, long no_magasin)
        {
            return _EntCdeMvt.MetierEntrer.GetLignes(no_magasin)[0].GetDetails();
        }

        /// <summary>
        /// Order detail for a store and size, or null when the order model has no line for that
        /// store. Every caller checks for null.
        /// </summary>
        private MetierEntrer.Detail GetCommande(ContexteMetier ContexteMetier, long no_magasin, long no_libtaille)
        {
            if (_MetierEntrerCde.GetLignes(no_magasin).Count > 0)
                return _MetierEntrerCde.GetLignes(no_magasin)[0].AddDetail(ContexteMetier, null, no_libtaille);
            return null;
        }

        /// <summary>
        /// Returns an empty list rather than null when the store has no order line, so callers can
        /// iterate without a check.
        /// </summary>
        private List<MetierEntrer.Detail> GetCommandeDetail(ContexteMetier ContexteMetier, long no_magasin)
        {
            if (_MetierEntrerCde.GetLignes(no_magasin).Count > 0)
                return _MetierEntrerCde.GetLignes(no_magasin)[0].GetDetails();
            return new List<MetierEntrer.Detail>();
        }

        /// <summary>
        /// Copies the selected price row's PCF, PA and PV to every loaded store. In Pm mode it
        /// copies only for that row's size; otherwise it copies for every current size. Both grids
        /// are then rebuilt.
        /// </summary>
        private void vMemePrix_Click(object sender, EventArgs e)
        {
            if (vListePrix.SelectValide())
            {
                // Cancels the cell edit in progress before the row's stored values are read.
                vListePrix.AnnuleSaisie();
                Listes.BListViewItem ligprix = vListePrix.Items[vListePrix.Selected];
                // Price row slots follow the vListePrix column order: 2 = PCF, 3 = gross
                // coefficient, 4 = PA, 5 = net coefficient, 6 = PV. Extra slots follow: 7 = store
                // and, in Pm mode only, 8 = size id.
                decimal pcf = Convert.ToDecimal(((object[])ligprix.data[2].Donnees)[0]);
                decimal pa = Convert.ToDecimal(((object[])ligprix.data[4].Donnees)[0]);
                decimal pv = Convert.ToDecimal(((object[])ligprix.data[6].Donnees)[0]);

                SGBDM.Action(FindForm(), (c) =>
                {
                    foreach (DonneeMag dmag in _DicDonneeMags.Values)
                    {
                        if (_EntCdeMvt.MetierEntrer.MetierModele.GetCritMod().Pm)
                        {
                            long no_libtaille = Convert.ToInt64(ligprix.data[8].donnee);
                            var det = GetReception(c, dmag.No_Magasin, no_libtaille);
                            det.PA = pa;
                            det.PV = pv;
                            det.PCF = pcf;
                        }
                        else
                        {
                            foreach (var taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                            {
                                long no_libtaille = taille.No_LibTaille.Value;
                                var det = GetReception(c, dmag.No_Magasin, no_libtaille);
                                det.PA = pa;
                                det.PV = pv;
                                det.PCF = pcf;
                            }
                        }
                    }
                },
                t => {
                    // Rebuilds both grids from the model so the copied prices and coefficients
                    // appear.
                    _ConstructionListe();
                }
               );
            }
        }

        /// <summary>
        /// Copies the selected store row's quantities to all loaded stores. Selected must be above
        /// 1, because rows 0 and 1 are the ordered and remainder rows.
        /// </summary>
        private void vMemeQte_Click(object sender, EventArgs e)
        {
            if (vListeRC.SelectValide() && vListeRC.Selected > 1)
            {
                vListeRC.AnnuleSaisie();
                Listes.BListViewItem lig = vListeRC.Items[vListeRC.Selected];
                List<QteTaille> lqte = new List<QteTaille>();
                // Size columns start at index 2, after bMagasin and bTotal. Only columns with a
                // Tag (the size id) are real sizes; untagged pool columns are skipped.
                for (int i = 2; i < vListeRC.Columns.Count; i++)
                {
                    if (vListeRC.Columns[i].Tag != null)
                    {
                        QteTaille qtetaille = new QteTaille();
                        qtetaille.No_LibTaille = Convert.ToInt64(vListeRC.Columns[i].Tag);
                        // Quantity cells hold the pair from GetQte; element 0 is the raw integer
                        // quantity.
                        qtetaille.Qte = Convert.ToInt32(((object[])lig.data[i].Donnees)[0]);
                        lqte.Add(qtetaille);
                    }
                }
                // Remainders are cleared here and rebuilt by _ConstructionListe in the second
                // callback.
                _ListReliquat.Clear();
                SGBDM.Action(FindForm(), (c) =>
                {
                    foreach (var dmag in _DicDonneeMags.Values)
                    {
                        foreach (var qte in lqte)
                        {
                            long No_LibTaille = qte.No_LibTaille;
                            MetierEntrer.Detail donneeRecCde = _EntCdeMvt.MetierEntrer.GetLignes(dmag.No_Magasin)[0].AddDetail(c, null, No_LibTaille);
                            // Prices are set from the order before the quantity, so a newly
                            // reached detail gets prices as well as the copied quantity.
                            _DefiniePrix(c, donneeRecCde, qte.No_LibTaille, dmag.No_Magasin, _DicDonneeMags);
                            donneeRecCde.Qte = qte.Qte;
                        }
                    }
                },
                t =>
                {
                    _ConstructionListe();
                }
               );
            }
        }

        /// <summary>
        /// Formats store cells. The two label rows hold a single string and are shown as is; store
        /// rows hold five values and go through PMagasin.
        /// </summary>
        private string _Transform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            //magasin
            if (Reader.Length == 1)
                return (string)Reader[0];
            return ProcedureFormatage.PMagasin(UserParams, IDonneeTransform, Reader);
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Data is an object[4]: the header, the movement line, the ligmulti and the order line.
        /// Convert.ToString turns null into "", which the rest of the form treats as "none".
        /// EntCdeMvt is assigned before No_LigMvt, so its setter sees the previous movement line
        /// value.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            object[] d = (object[])Data;
            EntCdeMvt = (TEntCdeMvt)d[0];
            No_LigMvt = Convert.ToString(d[1]);
            LigMulti = Convert.ToString(d[2]);
            No_LigCde = Convert.ToString(d[3]);
        }
        /// <summary>
        /// This form supplies no delete instruction.
        /// </summary>
        protected override Instruction InstructionDelete(string reference, string Quarantaine)
        {
            return null;
        }
        /// <summary>
        /// vCheckReste is the flag that asks the caller to reopen receipt entry. Both GetCanGetBack
        /// and GetIfWantToBeRecalled report it.
        /// </summary>
        public override void SetAgainFlag(bool Value)
        {
            vCheckReste.Checked = Value;
        }

        public override bool GetCanGetBack()
        {
            return vCheckReste.Checked;
        }

        public override bool GetIfWantToBeRecalled()
        {
            return GetCanGetBack();
        }

        /// <summary>
        /// The checkbox is visible only when it is checked. When an internal number is set, its
        /// caption and tooltip switch to "next line" wording.
        /// </summary>
        public override void InitGetBack()
        {
            if (_No_Interne == null || (string)_No_Interne == "")
            {
                if (vCheckReste.Checked)
                    vCheckReste.Visible = true;
                else
                    vCheckReste.Visible = false;
            }
            else
            {
                vCheckReste.Text = LoadResources.LoadPack.Translate("Ligne de réception sur commandes suivante");
                vToolTip.SetToolTip(this.vCheckReste, LoadResources.LoadPack.Translate("Ordonne au programme de revenir sur une page de modification de la ligne sélectionnée suivante après la validation de celle-ci"));
                if (vCheckReste.Checked)
                    vCheckReste.Visible = true;
                else
                    vCheckReste.Visible = false;
            }
        }
        /// <summary>
        /// Builds a quantity cell as {raw quantity, display text}. The text converts the raw value
        /// with the quantity editor's inverse conversion and formats it for the unit system and
        /// purchase size.
        /// </summary>
        public object[] GetQte(int Qte)
        {
            return new object[] { Qte, ConvertionMetrique.AfficheQte(_AvRControlQte.SystemeMetrique, _AvRControlQte.GetConvertionInverce(Qte), _AvRControlQte.Taille) };
        }

        /// <summary>
        /// Rebuilds both grids from the receipt and order models. It clears rows and _ListReliquat,
        /// shows the size column only in Pm mode, builds every row in the first callback, and
        /// attaches the rows and remainder totals in the second.
        /// </summary>
        private void _ConstructionListe()
        {
            vListeRC.Items.Clear();
            vListePrix.Items.Clear();
            _ListReliquat.Clear();
            if (_EntCdeMvt.MetierEntrer.MetierModele.GetCritMod().Pm)
                bTaille.Montrer();
            else
                bTaille.Cacher();

            //gérer la première ligne avec les quantités restantes en commande de chaque taille
            Listes.BListViewItem ligCde = new Listes.BListViewItem(_Taille);
            //gérer la deuxième ligne avec les reliquats en commande de chaque taille
            Listes.BListViewItem ligReliquat = new Listes.BListViewItem(_Taille);
            ligCde.data[0].donnee = new string[] { LoadResources.LoadPack.Translate("Quantités commandées") };
            ligReliquat.data[0].donnee = new string[] { LoadResources.LoadPack.Translate("Reliquats de commandes") };

            // total and diccdetotal add, for each shown size, order Qt_Rest plus receipt MoveQte
            // over non-cancelled lines. Example: Qt_Rest 10 and MoveQte 2 give 12 for that size.
            int total = 0;
            Dictionary<long, int> diccdetotal = new Dictionary<long, int>();
            List<Listes.BListViewItem> addRc = new List<Listes.BListViewItem>();
            List<Listes.BListViewItem> addprix = new List<Listes.BListViewItem>();
            SGBDM.Action(FindForm(), (c) =>
            {
                // Locks _ListReliquat while it is cleared and refilled, the same object the second
                // callback then reads.
                lock (_ListReliquat)
                {
                    List<DonneeMag> listmags = new List<DonneeMag>();
                    listmags.AddRange(_DicDonneeMags.Values);
                    // Store rows appear in OrderMagasin order rather than dictionary order.
                    listmags.Sort((x, y) => { return x.OrderMagasin.CompareTo(y.OrderMagasin); });

                    //afficher les lignes de commande par taille avec reliquat
                    foreach (KeyValuePair<long, BColumnHeader> idColumns in _DicColumns)
                    {
                        // Starts each size cell at 0, so sizes with no order or receipt detail
                        // still show a value.
                        ligCde.data[idColumns.Value.Index].donnee = GetQte(0);
                        ligReliquat.data[idColumns.Value.Index].donnee = GetQte(0);
                        foreach (var cde in _MetierEntrerCde.GetLignes(null, null, null))
                        {
                            if (!cde.EnteteAnnulation)
                            {
                                MetierEntrer.Detail qc = cde.AddDetail(c, null, idColumns.Key);
                                if (!diccdetotal.ContainsKey(qc.No_LibTaille))
                                {
                                    diccdetotal.Add(qc.No_LibTaille, 0);
                                }
                                diccdetotal[qc.No_LibTaille] += qc.Qt_Rest;
                                total += qc.Qt_Rest;
                                // Seeds both remainder slots with the order quantity. Repeated
                                // lines for the same size add up, e.g. 6 then 4 gives [0]=[1]=10.
                                _SetReliquatInit(Convert.ToInt64(idColumns.Key), qc.Qt_Rest, qc.Qt_Rest);
                            }
                        }

                        foreach (MetierEntrer.Ligne lig in _EntCdeMvt.MetierEntrer.GetLignes(null, null, null))
                        {
                            if (!lig.EnteteAnnulation)
                            {
                                MetierEntrer.Detail det = lig.AddDetail(c, null, idColumns.Key);
                                if (!diccdetotal.ContainsKey(det.No_LibTaille))
                                {
                                    diccdetotal.Add(det.No_LibTaille, 0);
                                }
                                diccdetotal[det.No_LibTaille] += det.MoveQte;
                                total += det.MoveQte;
                                // Receipt MoveQte is added to the same slots, so [1] becomes the
                                // full base against which store quantities are measured.
                                _SetReliquatInit(Convert.ToInt64(idColumns.Key), det.MoveQte, det.MoveQte);
                            }
                        }
                    }
                    // Row 0, column 1 holds the grand total across all sizes.
                    ligCde.data[1].donnee = GetQte(total);
                    //afficher les lignes de réception par magasin et par taille 
                    //+ gérer la liste de droite avec les détails prix
                    foreach (DonneeMag dmag in listmags)
                    {
                        // Stores whose order line header is cancelled get neither a quantity row
                        // nor a price row.
                        if (FiltreMagasinAnnuler(dmag.No_Magasin))
                            continue;

                        Listes.BListViewItem lignerc = new Listes.BListViewItem(_Taille);
                        lignerc.data[0].donnee = new object[] { dmag.OrderMagasin, dmag.Code_Magasin.ToString(), dmag.NomMagasin, dmag.Ville, dmag.NomSociete };
                        int totalmag = 0;
                        foreach (BColumnHeader bc in _DicColumns.Values)
                        {
                            if (bc != null)
                            {
                                // Each store's received quantity goes into its cell and the store
                                // total. It is then subtracted from the running remainder.
                                int val = GetReception(c, dmag.No_Magasin, Convert.ToInt64(bc.Tag)).Qte;
                                totalmag += val;
                                lignerc.data[bc.Index].donnee = GetQte(val);
                                // Index 0 subtracts from the current remainder. With a base of 12
                                // and stores receiving 5 and 4, [0] goes 12, then 7, then 3.
                                _SetReliquat(Convert.ToInt64(bc.Tag), val, 0);
                            }
                        }
                        // The store number goes into the trailing slot; vListeRC_ValideEdit reads
                        // it to know which store a row belongs to.
                        lignerc.data[_Taille - 1].donnee = dmag.No_Magasin;
                        lignerc.data[1].donnee = GetQte(totalmag);
                        addRc.Add(lignerc);
                        // In Pm mode each store gets one price row per current size, with two
                        // extra slots holding the store and the size id.
                        if (_EntCdeMvt.MetierEntrer.MetierModele.GetCritMod().Pm)
                        {
                            foreach (MetierModele.Taille taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                            {
                                Listes.BListViewItem ligreceptionprix = new Listes.BListViewItem(vListePrix.Columns.Count + 2);
                                ligreceptionprix.data[0].donnee = new object[] { dmag.OrderMagasin, dmag.Code_Magasin.ToString(), dmag.NomMagasin, dmag.Ville, dmag.NomSociete };
                                ligreceptionprix.data[1].donnee = taille.LibTaille;
                                MetierEntrer.Detail donneerec = GetReception(c, dmag.No_Magasin, (long)taille.No_LibTaille);
                                // Outside AllMagasin, prices come from the ordering store
                                // (No_MagasinCde) for every receiving store. In AllMagasin each
                                // store uses its own order line.
                                MetierEntrer.Detail datacde = GetCommande(c, _EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin ? Convert.ToInt64(_EntCdeMvt.No_MagasinCde) : dmag.No_Magasin, (long)taille.No_LibTaille);
                                // No order detail for this size: the row shows zero prices but
                                // still carries its store and size so edits can be saved.
                                if (datacde == null)
                                {

                                    ligreceptionprix.data[2].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                    ligreceptionprix.data[3].donnee = decimal.Zero;
                                    ligreceptionprix.data[4].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                    ligreceptionprix.data[5].donnee = decimal.Zero;
                                    ligreceptionprix.data[6].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                    ligreceptionprix.data[7].donnee = dmag.No_Magasin;
                                    ligreceptionprix.data[8].donnee = taille.No_LibTaille;
                                    addprix.Add(ligreceptionprix);
                                    continue;
                                }
                                // With ActiveCoefPA, the order detail's PA is rebuilt from PCF
                                // times CoefPa before it is used. For example, PCF 20 and CoefPa
                                // 1.5 give PA 30.
                                if (_EntCdeMvt.ActiveCoefPA)
                                    datacde.PA = datacde.PCF * _EntCdeMvt.CoefPa;
                                // Prices already on the receipt (a primary key, or a non-zero PV
                                // or PA) take priority. Otherwise non-zero order prices are used,
                                // converted to the store's currency; otherwise zeros.
                                if (donneerec.IsPrimaryKey || donneerec.PV != 0 || donneerec.PA != 0)
                                {
                                    ligreceptionprix.data[2].donnee = new object[] { donneerec.PCF, dmag.Symbole };
                                    // Gross coefficient is PV/PCF and net coefficient is PV/PA,
                                    // each 0 when its divisor is zero. PCF 20, PA 30 and PV 75
                                    // give 3.75 and 2.5.
                                    if (donneerec.PCF != 0)
                                        ligreceptionprix.data[3].donnee = donneerec.PV / donneerec.PCF;
                                    else
                                        ligreceptionprix.data[3].donnee = 0;
                                    ligreceptionprix.data[4].donnee = new object[] { donneerec.PA, dmag.Symbole };
                                    if (donneerec.PA != 0)
                                        ligreceptionprix.data[5].donnee = donneerec.PV / donneerec.PA;
                                    else
                                        ligreceptionprix.data[5].donnee = 0;
                                    ligreceptionprix.data[6].donnee = new object[] { donneerec.PV, dmag.Symbole };

                                }
                                else if (datacde.PV != 0 || datacde.PA != 0)
                                {
                                    ligreceptionprix.data[2].donnee = new object[] { _ConvertPrix(datacde.PCF, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                    if (datacde.PCF != 0)
                                        ligreceptionprix.data[3].donnee = datacde.PV / datacde.PCF;
                                    else
                                        ligreceptionprix.data[3].donnee = 0;
                                    ligreceptionprix.data[4].donnee = new object[] { _ConvertPrix(datacde.PA, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                    if (datacde.PA != 0)
                                        ligreceptionprix.data[5].donnee = datacde.PV / datacde.PA;
                                    else
                                        ligreceptionprix.data[5].donnee = 0;
                                    ligreceptionprix.data[6].donnee = new object[] { _ConvertPrix(datacde.PV, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                }
                                else
                                {
                                    ligreceptionprix.data[2].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                    ligreceptionprix.data[3].donnee = decimal.Zero;
                                    ligreceptionprix.data[4].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                    ligreceptionprix.data[5].donnee = decimal.Zero;
                                    ligreceptionprix.data[6].donnee = new object[] { decimal.Zero, dmag.Symbole };
                                }
                                ligreceptionprix.data[7].donnee = dmag.No_Magasin;
                                ligreceptionprix.data[8].donnee = taille.No_LibTaille;
                                addprix.Add(ligreceptionprix);
                            }
                            // Pm mode has built all its price rows for this store, so the
                            // single-row path below is skipped.
                            continue;
                        }

                        // Outside Pm mode one price row per store stands for all sizes. It has one
                        // extra slot holding the store, and no size id.
                        Listes.BListViewItem ligreceptionpv = new Listes.BListViewItem(vListePrix.Columns.Count + 1);
                        ligreceptionpv.data[0].donnee = new object[] { dmag.OrderMagasin, dmag.Code_Magasin.ToString(), dmag.NomMagasin, dmag.Ville, dmag.NomSociete };

                        bool initprix = false;
                        // The first current size whose receipt detail has a primary key supplies
                        // the row's prices, and the search stops there.
                        foreach (MetierModele.Taille taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                        {
                            MetierEntrer.Detail reception = GetReception(c, dmag.No_Magasin, (long)taille.No_LibTaille);
                            if (reception.IsPrimaryKey)
                            {
                                initprix = true;
                                ligreceptionpv.data[2].donnee = new object[] { reception.PCF, dmag.Symbole };
                                if (reception.PCF != 0)
                                    ligreceptionpv.data[3].donnee = reception.PV / reception.PCF;
                                else
                                    ligreceptionpv.data[3].donnee = 0;
                                ligreceptionpv.data[4].donnee = new object[] { reception.PA, dmag.Symbole };
                                if (reception.PA != 0)
                                    ligreceptionpv.data[5].donnee = reception.PV / reception.PA;
                                else
                                    ligreceptionpv.data[5].donnee = 0;
                                ligreceptionpv.data[6].donnee = new object[] { reception.PV, dmag.Symbole };
                                break;
                            }
                        }
                        // Fallback: the first order detail with a primary key and a non-zero PV or
                        // PA, converted to the store's currency.
                        if (!initprix)
                        {
                            foreach (MetierModele.Taille taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                            {
                                MetierEntrer.Detail commande = GetCommande(c, _EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin ? Convert.ToInt64(_EntCdeMvt.No_MagasinCde) : dmag.No_Magasin, (long)taille.No_LibTaille);
                                if (commande != null && commande.IsPrimaryKey)
                                {
                                    // ActiveCoefPA rebuilds both PA and PA2 from the catalogue
                                    // prices on the order detail before they are shown.
                                    if (_EntCdeMvt.ActiveCoefPA)
                                    {
                                        commande.PA = commande.PCF * _EntCdeMvt.CoefPa;
                                        commande.PA2 = commande.PCF2 * _EntCdeMvt.CoefPa;
                                    }
                                    if (commande.PV != 0 || commande.PA != 0)
                                    {
                                        initprix = true;
                                        ligreceptionpv.data[2].donnee = new object[] { _ConvertPrix(commande.PCF, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                        if (commande.PCF != 0)
                                            ligreceptionpv.data[3].donnee = commande.PV / commande.PCF;
                                        else
                                            ligreceptionpv.data[3].donnee = 0;
                                        ligreceptionpv.data[4].donnee = new object[] { _ConvertPrix(commande.PA, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                        if (commande.PA != 0)
                                            ligreceptionpv.data[5].donnee = commande.PV / commande.PA;
                                        else
                                            ligreceptionpv.data[5].donnee = 0;
                                        ligreceptionpv.data[6].donnee = new object[] { _ConvertPrix(commande.PV, dmag.No_Magasin, _DicDonneeMags), dmag.Symbole };
                                        break;
                                    }
                                }
                            }
                        }
                        // Neither receipt nor order gave a price, so the row shows zeros for this
                        // store.
                        if (!initprix)
                        {
                            ligreceptionpv.data[2].donnee = new object[] { decimal.Zero, dmag.Symbole };
                            ligreceptionpv.data[3].donnee = 0;
                            ligreceptionpv.data[4].donnee = new object[] { decimal.Zero, dmag.Symbole };
                            ligreceptionpv.data[5].donnee = 0;
                            ligreceptionpv.data[6].donnee = new object[] { decimal.Zero, dmag.Symbole };
                        }
                        ligreceptionpv.data[7].donnee = dmag.No_Magasin;
                        addprix.Add(ligreceptionpv);
                    }
                }
            },
            t =>
            {
                // Overwrites the ordered row's cells with the per-size totals gathered in the
                // first callback, for sizes that have a column.
                foreach (var objcde in diccdetotal)
                {
                    if (_DicColumns.ContainsKey(objcde.Key))
                    {
                        ligCde.data[_DicColumns[objcde.Key].Index].donnee = GetQte(objcde.Value);
                    }
                }
                vListeRC.Items.Add(ligCde);
                vListeRC.Items.Add(ligReliquat);
                vListeRC.Items.AddRange(addRc);
                vListePrix.Items.AddRange(addprix);
                // total is reused for the remainder row: the sum of each shown size's slot [0],
                // with negatives counted as 0.
                total = 0;
                foreach (KeyValuePair<long, int[]> reliquat in _ListReliquat)
                {
                    if (_DicColumns.ContainsKey(reliquat.Key))
                    {
                        int value = reliquat.Value[0];
                        if (value < 0)
                            value = 0;
                        total += value;
                        ligReliquat.data[_DicColumns[reliquat.Key].Index].donnee = GetQte(value);
                    }
                }
                ligReliquat.data[1].donnee = GetQte(total);
                vListeRC.Invalidate();
                vListePrix.Invalidate();
            }
            );
        }

        /// <summary>
        /// A store counts as cancelled only when its first order line has EnteteAnnulation set. A
        /// store with no order line is not filtered out.
        /// </summary>
        private bool FiltreMagasinAnnuler(long no_magasin)
        {
            var listeLig = _MetierEntrerCde.GetLignes(no_magasin);
            if (listeLig.Count > 0)
            {
                if (listeLig[0].EnteteAnnulation)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds to both remainder slots for a size and returns slot [0]. Only the first call clamps
        /// a negative quantity in [0]; [1] is never clamped. Example: (-2, -2) then (5, 5) gives
        /// [0]=5 and [1]=3.
        /// </summary>
        private int _SetReliquatInit(long No_LibTaille, int Qte, int Max)
        {
            if (_ListReliquat.ContainsKey(No_LibTaille))
            {
                _ListReliquat[No_LibTaille][0] += Qte;
                _ListReliquat[No_LibTaille][1] += Max;
                return _ListReliquat[No_LibTaille][0];
            }
            int[] listInt = new int[2];
            if (Qte < 0)
                Qte = 0;
            listInt[0] = Qte;
            listInt[1] = Max;
            _ListReliquat.Add(No_LibTaille, listInt);
            return Qte;
        }

        /// <summary>
        /// Recomputes slot [0] as base minus Qte, clamped at 0, and returns it. Index 0 uses the
        /// running value (one store subtracted); index 1 uses the total (all stores subtracted at
        /// once). An unknown size returns 0 and stores nothing.
        /// </summary>
        private int _SetReliquat(long No_LibTaille, int Qte, int index)
        {
            if (_ListReliquat.ContainsKey(No_LibTaille))
            {
                int calc = _ListReliquat[No_LibTaille][index] - Qte;
                if (calc < 0)
                    calc = 0;
                _ListReliquat[No_LibTaille][0] = calc;
                return calc;
            }
            return 0;
        }

        /// <summary>
        /// Doubles single quotes for SQL text literals and maps null to "". For example, l'Isle
        /// becomes l''Isle.
        /// </summary>
        private static string _EchappeSQL(string Valeur)
        {
            return Valeur == null ? "" : Valeur.Replace("'", "''");
        }

        /// <summary>
        /// Loads the stores concerned, with currency symbol, parity and flag, into a new dictionary
        /// handed back through the out parameter. Placeholder {1} is the movement date, which
        /// selects the parity whose range has date_debut at or before it and date_fin after it.
        /// </summary>
        private void _LectureDeMagasin(ContexteMetier ContexteMetier, long No_LigCde, out Dictionary<long, DonneeMag> DicDonneeMags)
        {
            Dictionary<long, DonneeMag> dicDonneeMags = new Dictionary<long, DonneeMag>();
            string sql = @"SELECT m.code_magasin, m.nom, m.ville, m.t_nomsociete, m.no_magasin, mo.symbole, p.parite, m.no_monnaies, p.flag, m.no_pays, m.ordermagasin
                            FROM magasin AS m 
                            LEFT JOIN monnaies AS mo ON(m.no_monnaies = mo.no_monnaies) 
                            LEFT JOIN parites AS p ON(mo.no_monnaies = p.no_monnaies AND p.date_debut <= '{1}' AND p.date_fin > '{1}') WHERE {0} ORDER BY m.code_magasin";
            // The WHERE clause depends on the mode. Magasin uses the single receiving store.
            // AllMagasin uses every store whose movement or order lines share the line's ligmulti.
            // AllSelectMagasin uses the stores picked in avMultiMag1.
            switch (_EntCdeMvt.AllMagasin)
            {
                case TSaisieRecCde.Magasin:
                    sql = string.Format(sql, string.Format("m.no_magasin = '{0}'", _EchappeSQL(_EntCdeMvt.No_MagasinRec)), StringSQL.FormatSQLDate(_EntCdeMvt.DateMvt));
                    break;
                case TSaisieRecCde.AllMagasin:
                    // An existing movement line finds its sibling stores through ligmvt; a new
                    // receipt finds them through the order lines in ligcde.
                    if (_No_LigMvt != "")
                        sql = string.Format(sql, string.Format("m.no_magasin IN(SELECT no_magasin FROM entmvt AS e LEFT JOIN ligmvt AS l ON(l.no_entmvt = e.no_entmvt) WHERE ligmulti In(SELECT ligmulti FROM ligmvt AS l WHERE l.no_ligmvt = '{0}'))", _EchappeSQL(_No_LigMvt)), StringSQL.FormatSQLDate(_EntCdeMvt.DateMvt));
                    else
                        sql = string.Format(sql, string.Format("m.no_magasin IN(SELECT no_magasin FROM entcde AS e LEFT JOIN ligcde AS l ON(l.no_entcde = e.no_entcde) WHERE ligmulti In(SELECT ligmulti FROM ligcde AS l WHERE l.no_ligcde = '{0}'))", No_LigCde), StringSQL.FormatSQLDate(_EntCdeMvt.DateMvt));
                    break;
                case TSaisieRecCde.AllSelectMagasin:
                    string mlti = "";
                    // Builds a quoted list with a leading ", ". Stores 5 and 8 give ", '5', '8'",
                    // and Substring(2) trims it to "'5', '8'". With nothing picked, the ordering
                    // store is used alone.
                    foreach (string mag in avMultiMag1.GetListMags())
                    {
                        mlti = mlti + ", '" + _EchappeSQL(mag) + "'";
                    }
                    if (mlti.Length == 0)
                        mlti = "'" + _EchappeSQL(_EntCdeMvt.No_MagasinCde) + "'";
                    else
                        mlti = mlti.Substring(2);
                    sql = string.Format(sql, string.Format("m.no_magasin IN ({0})", mlti), StringSQL.FormatSQLDate(_EntCdeMvt.DateMvt));
                    break;
            }
            List<long> mags = new List<long>();
            // Reader columns follow the SELECT order: 0 code, 1 name, 2 town, 3 company, 4 store
            // id, 5 symbol, 6 parity, 7 currency, 8 flag, 9 country, 10 display order.
            ContexteMetier.SQLReader(sql, data =>
            {
                DonneeMag donneemag = new DonneeMag();
                donneemag.OrderMagasin = data.DataReader.GetInt32(10);
                donneemag.Code_Magasin = data.DataReader.GetInt32(0);
                donneemag.NomMagasin = data.DataReader.GetString(1);
                donneemag.Ville = data.DataReader.GetString(2);
                donneemag.NomSociete = data.DataReader.GetString(3);
                donneemag.No_Magasin = data.DataReader.GetInt64(4);
                donneemag.Symbole = data.DataReader.GetString(5);
                donneemag.Parite = data.DataReader.GetDecimal(6);
                donneemag.No_Monnaies = data.DataReader.GetString(7);
                donneemag.Flag = data.DataReader.GetInt32(8);
                donneemag.No_Pays = data.DataReader.GetString(9);
                // Rows come ordered by code_magasin, so if a store repeats, its first row is kept.
                if (!dicDonneeMags.ContainsKey(donneemag.No_Magasin))
                {
                    dicDonneeMags.Add(donneemag.No_Magasin, donneemag);
                    mags.Add(donneemag.No_Magasin);
                }
            }
           );
            DicDonneeMags = dicDonneeMags;
        }
        #endregion

        #region gestion des évènements
        /// <summary>
        /// Makes BrowseGenerated run its body once. vTabControl1_SelectedIndexChanged clears the
        /// flag in AllSelectMagasin mode to allow a reload.
        /// </summary>
        bool _Unique = false;
        /// <summary>
        /// Main data load. It resets and refills the receipt model, loads the order model and
        /// stores, sets units and size columns, optionally fills quantities from the order, and
        /// then builds the grids and sets _init.
        /// </summary>
        private void avMultiMag1_BrowseGenerated(object sender, EventArgs e)
        {
            if (_Unique) return;
            _Unique = true;
            // Copies the header's rounding into the options tab. It then restores the saved store
            // selection from ListEclatement, or selects every store when none is saved.
            controlArrondi1.Arrondi = _EntCdeMvt.Arrondi;
            //gérer la selection des magasins a affiché
            if (_EntCdeMvt.ListEclatement == null)
                avMultiMag1.SelectTousMagasin();
            else
                avMultiMag1.IncludeListMags(_EntCdeMvt.ListEclatement);
            Dictionary<long, DonneeMag> dicDonneeMags = null;

            // The movement line and checkbox state are copied into locals here, outside the
            // callbacks that use them.
            string no_LigMvt = this._No_LigMvt;
            decimal Parite = decimal.Zero;
            string No_Monnaies = "";
            int Flag = 0;
            _ListReliquat.Clear();
            MetierEntrer metierentrercde = null;

            bool vCheckRevoirChecked = vCheckRevoir.Checked;
            SGBDM.Action(FindForm(), c =>
            {
                // Locks the receipt model, the same object _Affecte_Commande locks, while it is
                // reset and refilled.
                lock (_EntCdeMvt.MetierEntrer)
                {
                    // The model is cleared first, so reloading after a selection change does not
                    // keep earlier headers or lines.
                    _EntCdeMvt.MetierEntrer.RazModele();
                    //lecture des magasins (pour le calcul des prix)
                    _LectureDeMagasin(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde), out dicDonneeMags);
                    //gérer les entetes
                    if (_EntCdeMvt.AllMagasin == TSaisieRecCde.AllMagasin)//mutli entête
                    {
                        // AllMagasin: one receipt header per order sharing entmulti with the
                        // current order, kept only for stores loaded above.
                        c.SQLReader(string.Format("SELECT no_magasin, no_entcde FROM entcde WHERE entmulti IN(SELECT entmulti FROM entcde WHERE no_entcde = {0})", Convert.ToInt64(_EntCdeMvt.No_EntCde)),
                            data =>
                            {
                                if (dicDonneeMags.ContainsKey(data.DataReader.GetInt64(0)))
                                    _EntCdeMvt.MetierEntrer.AddEntete(data.DataReader.GetInt64(0), data.DataReader.GetInt64(1));
                            }
                           );
                    }
                    else
                    {
                        // Other modes tie every loaded store to the same order number.
                        foreach (var mag in dicDonneeMags)
                        {
                            _EntCdeMvt.MetierEntrer.AddEntete(mag.Key, Convert.ToInt64(_EntCdeMvt.No_EntCde));
                        }
                    }
                    //mettre le fournisseur dans les entetes de réceptions
                    _EntCdeMvt.MetierEntrer.SetAllNoFournisseur(Convert.ToInt64(_EntCdeMvt.No_Fournisseur));
                    // An existing movement line is reloaded; otherwise a receipt line is created
                    // from the order line. The order model is then loaded for the same line, using
                    // LoadCommandMultiEnt in AllMagasin mode.
                    switch (_EntCdeMvt.AllMagasin)
                    {
                        case TSaisieRecCde.Magasin:
                            //création d'une seule ligne
                            if (no_LigMvt != "")
                                _EntCdeMvt.MetierEntrer.LoadNoLigne(c, Convert.ToInt64(_No_LigMvt));
                            else
                                _EntCdeMvt.MetierEntrer.AddLigne(c, null, null, Convert.ToInt64(_No_LigCde), true);
                            //récupérer depuis la base les quantités pour chaque detail
                            metierentrercde = MetierEntrer.LoadCommand(c, Convert.ToInt64(_EntCdeMvt.No_EntCde));
                            metierentrercde.LoadNoLigne(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde));
                            break;
                        case TSaisieRecCde.AllMagasin:
                            //création d'une ligne par magasin (on ajoutera les bonnes quantité plus tard)
                            if (no_LigMvt != "")
                                _EntCdeMvt.MetierEntrer.LoadAllNoLigneOnCritmod(c, Convert.ToInt64(_No_LigMvt));
                            else
                                _EntCdeMvt.MetierEntrer.AddLigne(c, null, null, Convert.ToInt64(_No_LigCde), true);
                            //récupérer depuis la base les quantités pour chaque detail
                            metierentrercde = MetierEntrer.LoadCommandMultiEnt(c, Convert.ToInt64(_EntCdeMvt.No_EntCde));
                            metierentrercde.LoadAllNoLigneOnCritmod(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde));
                            break;
                        case TSaisieRecCde.AllSelectMagasin:
                            //création d'une ligne par magasin (on ajoutera les bonnes quantité plus tard)
                            if (no_LigMvt != "")
                                _EntCdeMvt.MetierEntrer.LoadAllNoLigneOnCritmod(c, Convert.ToInt64(_No_LigMvt));
                            else
                                _EntCdeMvt.MetierEntrer.AddLigne(c, null, null, Convert.ToInt64(_No_LigCde), false);
                            //récupérer depuis la base les quantités pour chaque detail
                            metierentrercde = MetierEntrer.LoadCommand(c, Convert.ToInt64(_EntCdeMvt.No_EntCde));
                            metierentrercde.LoadNoLigne(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde));
                            break;
                    }
                }
            },
            t =>
            {
                // For a new receipt with PaCde off, every receipt detail's PA and PA2 are rebuilt
                // from PCF and PCF2 times CoefPa. For example, PCF 12 and CoefPa 2 give PA 24.
                if (!_EntCdeMvt.PaCde && no_LigMvt == "")
                {
                    foreach (var l in _EntCdeMvt.MetierEntrer.GetLignes(null, null, null))
                    {
                        foreach (var det in l.GetDetails())
                        {
                            det.PA = det.PCF * _EntCdeMvt.CoefPa;
                            det.PA2 = det.PCF2 * _EntCdeMvt.CoefPa;
                        }
                    }
                }
                // Shared fields are assigned here, after the first callback has filled the locals.
                _DicColumns.Clear();
                _DicDonneeMags = dicDonneeMags;
                _MetierEntrerCde = metierentrercde;
                _Parite = Parite;
                _No_Monnaies = No_Monnaies;
                _Flag = Flag;

                MetierModele metiermodele = _EntCdeMvt.MetierEntrer.MetierModele;
                MetierModele.CritMod critmod = metiermodele.GetCritMod();
                SqlPhotosCollection.MiniPhoto.MiniPhoto.ChangePhotos(critmod.No_CritMod);
                // Taille, TailleConvert and SystemeMetrique are set in this order. The last two
                // each recompute the sale-price size, so it ends up matching both.
                Taille = metiermodele.GetModeleTailleEnAchat();
                TailleConvert = metiermodele.GetModeleTailleEnVente();
                SystemeMetrique = metiermodele.GetModeleUnite();
                // Outside AllMagasin, the label names the first loaded store as the ordering
                // store; in AllMagasin it names only the model.
                if (_EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin)
                {
                    DonneeMag dmag = null;
                    foreach (var dm in dicDonneeMags.Values)
                    {
                        dmag = dm;
                        break;
                    }
                    vLabel1.Text = LoadResources.LoadPack.StringFormat("Modele : {0} , Commandé dans le magasin {1}", new object[] { FormatString.SansChaineVide(metiermodele.GetModeleCode_Modele().ToUpper()
                                                                                                                                    , FormatString.Style(critmod.Niveau1)
                                                                                                                                    , FormatString.Style(critmod.Niveau2)
                                                                                                                                    , FormatString.Style(critmod.Niveau3)
                                                                                                                                    , FormatString.Style(critmod.Niveau4)
                                                                                                                                    , FormatString.Style(metiermodele.GetModeleLibelle())
                                                                                                                                    , FormatString.Style(critmod.Libelle)), ProcedureFormatage.NomMagasin(Parametre.CurrentUser.Params, null, new string[] { dmag.Code_Magasin.ToString(), dmag.NomMagasin, dmag.Ville, dmag.NomSociete }) });
                }
                else
                {
                    vLabel1.Text = LoadResources.LoadPack.StringFormat("Modele : {0} ", new object[] { FormatString.SansChaineVide(metiermodele.GetModeleCode_Modele().ToUpper()
                                                                                                                                    , FormatString.Style(critmod.Niveau1)
                                                                                                                                    , FormatString.Style(critmod.Niveau2)
                                                                                                                                    , FormatString.Style(critmod.Niveau3)
                                                                                                                                    , FormatString.Style(critmod.Niveau4)
                                                                                                                                    , FormatString.Style(metiermodele.GetModeleLibelle())
                                                                                                                                    , FormatString.Style(critmod.Libelle)) });
                }
                //construction des tailles
                MetierDisponibilite metierdispo = _EntCdeMvt.MetierEntrer.MetierDisponibilite;
                vListeRC.BeginUpdate();
                try
                {
                    // A size is placed in pool column OrdreTaille-1 when that order is between 1
                    // and the pool size. Sizes outside that range get no column and no _DicColumns
                    // entry.
                    foreach (MetierModele.Taille taille in metiermodele.GetTaillesEncours())
                    {
                        if ((taille.OrdreTaille >= 1) && taille.OrdreTaille <= _ListColTailles.Count)
                        {
                            BColumnHeader bc = _ListColTailles[taille.OrdreTaille - 1];
                            bc.Text = taille.LibTaille.ToUpper();
                            bc.Tag = taille.No_LibTaille;
                            bc.ImageIndex = -1;
                            // With stock availability on, the column icon is the maximum
                            // availability type plus 3 (type 1 gives image 4), and -2 leaves no
                            // icon. The tooltip lists bulk and pack availability and dates.
                            if (critmod.Dispo && Parametre.CurrentUser.Params.LocalComportement.ADispo)
                            {
                                if ((int)metierdispo.GetDisponibiliteTypeDispoMax((long)taille.No_LibTaille) != -2)
                                    bc.ImageIndex = (int)metierdispo.GetDisponibiliteTypeDispoMax((long)taille.No_LibTaille) + 3;
                                bc.InfoToolTip = ListeAvecBouton.ChampsGrille.InfoBulle((int)metierdispo.GetDisponibiliteTypeDispoVrac((long)taille.No_LibTaille), (int)metierdispo.GetDisponibiliteTypeDispoPack((long)taille.No_LibTaille), metierdispo.GetDisponibiliteDateDispoVrac((long)taille.No_LibTaille), metierdispo.GetDisponibiliteDateDispoPack((long)taille.No_LibTaille), metierdispo.GetDisponibiliteDateMEP((long)taille.No_LibTaille), metierdispo.GetDisponibiliteVracTaille((long)taille.No_LibTaille));
                            }
                            else
                                bc.InfoToolTip = "";
                            _DicColumns.Add((long)taille.No_LibTaille, bc);
                        }
                    }
                    // Untagged pool columns are hidden. With availability on, tagged columns
                    // without an icon are hidden too.
                    foreach (BColumnHeader bc in _ListColTailles)
                    {
                        if (bc.Tag != null)
                        {
                            if (critmod.Dispo && bc.ImageIndex == -1 && Parametre.CurrentUser.Params.LocalComportement.ADispo)
                                bc.NonVisible = true;
                            else
                                bc.NonVisible = false;
                        }
                        else
                            bc.NonVisible = true;
                    }
                }
                finally
                {
                    vListeRC.EndUpdate();
                }
                // For a new receipt outside AllSelectMagasin with "Tout recevoir" checked,
                // quantities are filled from the order before the first build. _init is set only
                // after that build.
                SGBDM.Action(FindForm(), cc =>
                {
                    if (_EntCdeMvt.AllMagasin != TSaisieRecCde.AllSelectMagasin && no_LigMvt == "" && vCheckRevoirChecked)
                        _Affecte_Commande(cc, dicDonneeMags);

                }, tt =>
                {
                    _ConstructionListe();
                    _init = true;
                });
            }
             );
        }

        /// <summary>
        /// A size id and quantity pair collected by vMemeQte_Click from the selected row.
        /// </summary>
        private class QteTaille
        {
            public int Qte;
            public long No_LibTaille;
        }

        /// <summary>
        /// One store row read by _LectureDeMagasin, with display fields, currency symbol, parity
        /// and flag used by _ConvertPrix.
        /// </summary>
        private class DonneeMag
        {
            public long No_Magasin;
            public int OrderMagasin;
            public int Code_Magasin;
            public string NomMagasin = "";
            public string Ville = "";
            public string NomSociete = "";
            public string Symbole = "";
            public decimal Parite;
            public string No_Monnaies = "";
            public int Flag;
            public string No_Pays = "";
        }

        /// <summary>
        /// False until the first grid build. It blocks the checkbox and store-selection handlers,
        /// and changes which price source _DefiniePrix and _Affecte_Commande use.
        /// </summary>
        bool _init = false;

        private void vListeRC_SelectEdit(object sender, EventArgsEdit e)
        {
            if (_SaisieIdentique)
                (vListeRC.ControlSaisies[1]).Donnee = _SauveQue;
        }

        /// <summary>
        /// Validates a quantity cell edit. It writes the quantity and order-based prices into the
        /// store's detail, sums that size across all loaded stores, and then refreshes the
        /// remainder cell, the remainder total and the row total.
        /// </summary>
        private void vListeRC_ValideEdit(object sender, EventArgsEdit e)
        {
            if (vListeRC.ControlSaisies[1].OnValidating())
            {
                BColumnHeader col = vListeRC.Columns[e.Colonne];
                // Columns without a size Tag (the label and total columns) reject the edit.
                if (col.Tag == null)
                {
                    e.Valide = false;
                    return;
                }
                long No_LibTaille = Convert.ToInt64(col.Tag);
                long no_magasin = Convert.ToInt64(vListeRC.Items[e.Ligne].data[_Taille - 1].donnee);
                int liv = Convert.ToInt32(((object[])vListeRC.ControlSaisies[1].Donnee)[0]);
                _SauveQue = liv;
                List<DonneeMag> listmag = new List<DonneeMag>();
                listmag.AddRange(_DicDonneeMags.Values);
                listmag.Sort((x, y) => { return x.OrderMagasin.CompareTo(y.OrderMagasin); });
                int reliquat = 0;
                SGBDM.Action(FindForm(), c =>
                {
                    MetierEntrer.Detail donneeRecCde = GetReception(c, no_magasin, No_LibTaille);
                    donneeRecCde.Qte = liv;
                    _DefiniePrix(c, donneeRecCde, No_LibTaille, no_magasin, _DicDonneeMags);
                    foreach (var mag in listmag)
                    {
                        MetierEntrer.Detail detmag = GetReception(c, mag.No_Magasin, No_LibTaille);
                        reliquat += detmag.Qte;
                    }
                },
                t =>
                {
                    // Index 1 measures the new sum against the full base. With a base of 12 and
                    // stores at 8 and 4, the remainder cell becomes 0.
                    vListeRC.Items[1].data[col.Index].donnee = GetQte(_SetReliquat((long)col.Tag, reliquat, 1));
                    int totalReliquat = 0;
                    // The remainder total counts only positive remainders.
                    foreach (int[] valeurs in _ListReliquat.Values)
                    {
                        if (valeurs[0] > 0)
                            totalReliquat += valeurs[0];
                    }
                    vListeRC.Items[1].data[1].donnee = GetQte(totalReliquat);
                    // The row total is recomputed from the row's size cells, using element 0 of
                    // each quantity pair.
                    int totalMag = 0;
                    foreach (var bcol in _DicColumns.Values)
                    {
                        if (vListeRC.Items[e.Ligne].data[bcol.Index].donnee != null)
                        {
                            int val = Convert.ToInt32(((object[])vListeRC.Items[e.Ligne].data[bcol.Index].donnee)[0]);
                            totalMag += val;
                        }
                    }
                    vListeRC.Items[e.Ligne].data[1].donnee = GetQte(totalMag);
                    vListeRC.Invalidate();
                }
               );
            }
            else
                e.Valide = false;
        }

        /// <summary>
        /// Sets a receipt detail's prices. In Pm mode they are copied from the order detail of the
        /// same size. Otherwise, once _init is set, they come from a sibling size of the same
        /// store; failing that, from the first priced order size.
        /// </summary>
        private void _DefiniePrix(ContexteMetier ContexteMetier, MetierEntrer.Detail DonneeRecCde, long No_LibTaille, long No_Magasin, Dictionary<long, DonneeMag> DicDonneeMags)
        {
            if (_EntCdeMvt.MetierEntrer.MetierModele.GetCritMod().Pm)
            {
                // Outside AllMagasin, order prices come from the ordering store, as in
                // _ConstructionListe.
                MetierEntrer.Detail DonneeCde = GetCommande(ContexteMetier, _EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin ? Convert.ToInt64(_EntCdeMvt.No_MagasinCde) : No_Magasin, No_LibTaille);
                if (DonneeCde == null)
                {
                    DonneeRecCde.PA = _ConvertPrix(0, No_Magasin, DicDonneeMags);
                    DonneeRecCde.PCF = _ConvertPrix(0, No_Magasin, DicDonneeMags);
                    DonneeRecCde.PV = _ConvertPrix(0, No_Magasin, DicDonneeMags);
                }
                else
                {
                    DonneeRecCde.PA = _ConvertPrix(DonneeCde.PA, No_Magasin, DicDonneeMags);
                    // Secondary prices (PA2, PCF2, PV2) are copied only when currency conversion
                    // left the main amount unchanged; otherwise they are zeroed. A PA of 40 that
                    // stays 40 keeps PA2, while 40 converted to 36 sets PA2 to 0.
                    if (DonneeRecCde.PA == DonneeCde.PA)
                        DonneeRecCde.PA2 = DonneeCde.PA2;
                    else
                        DonneeRecCde.PA2 = decimal.Zero;
                    DonneeRecCde.PCF = _ConvertPrix(DonneeCde.PCF, No_Magasin, DicDonneeMags);
                    if (DonneeRecCde.PCF == DonneeCde.PCF)
                        DonneeRecCde.PCF2 = DonneeCde.PCF2;
                    else
                        DonneeRecCde.PCF2 = decimal.Zero;
                    if (_EntCdeMvt.ActiveCoefPA)
                    {
                        // ActiveCoefPA overrides the copied PA: PCF 20 with CoefPa 1.5 gives PA
                        // 30, and PA2 follows from PCF2 the same way.
                        DonneeRecCde.PA = DonneeRecCde.PCF * _EntCdeMvt.CoefPa;
                        DonneeRecCde.PA2 = DonneeRecCde.PCF2 * _EntCdeMvt.CoefPa;
                    }
                    DonneeRecCde.PV = _ConvertPrix(DonneeCde.PV, No_Magasin, DicDonneeMags);
                    if (DonneeRecCde.PV == DonneeCde.PV)
                        DonneeRecCde.PV2 = DonneeCde.PV2;
                    else
                        DonneeRecCde.PV2 = decimal.Zero;
                }
            }
            else
            {
                bool init = false;
                if (_init)
                {
                    decimal PA, PV, PCF, PA2, PCF2;
                    PA = PV = PCF = PA2 = PCF2 = 0;
                    foreach (var taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                    {
                        // The reference receipt is read from the store being edited.
                        MetierEntrer.Detail donneeRec = GetReception(ContexteMetier, No_Magasin, taille.No_LibTaille.Value);
                        // The first size of this store with a non-zero PV and a No_DetCde value
                        // supplies every price, and the search stops there.
                        if (donneeRec != null && donneeRec.PV != 0)
                        {

                            if (donneeRec.No_DetCde.HasValue)
                            {
                                PA = _ConvertPrix(donneeRec.PA, No_Magasin, DicDonneeMags);
                                if (PA == donneeRec.PA)
                                    PA2 = donneeRec.PA2;
                                else
                                    PA2 = 0;
                                PCF = _ConvertPrix(donneeRec.PCF, No_Magasin, DicDonneeMags);
                                if (PCF == donneeRec.PCF)
                                    PCF2 = donneeRec.PCF2;
                                else
                                    PCF2 = 0;
                                if (_EntCdeMvt.ActiveCoefPA)
                                {
                                    PA = PCF * _EntCdeMvt.CoefPa;
                                    PA2 = PCF2 * _EntCdeMvt.CoefPa;
                                }
                                PV = _ConvertPrix(donneeRec.PV, No_Magasin, DicDonneeMags);
                                if (PV == donneeRec.PV)
                                    DonneeRecCde.PV2 = donneeRec.PV2;
                                else
                                    DonneeRecCde.PV2 = decimal.Zero;
                                DonneeRecCde.PA = PA;
                                DonneeRecCde.PCF = PCF;
                                DonneeRecCde.PV = PV;
                                DonneeRecCde.PA2 = PA2;
                                DonneeRecCde.PCF2 = PCF2;
                                init = true;
                                break;
                            }
                        }
                    }
                }
                // Fallback, also used before _init: the first order size with a non-zero PV and a
                // primary key. Its converted prices are applied together with the secondary
                // prices.
                if (!init)
                {
                    decimal PA, PV, PCF, PA2, PCF2;
                    PA = PV = PCF = PA2 = PCF2 = 0;
                    foreach (var taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                    {
                        MetierEntrer.Detail donneeCde = GetCommande(ContexteMetier, _EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin ? Convert.ToInt64(_EntCdeMvt.No_MagasinCde) : No_Magasin, taille.No_LibTaille.Value);
                        if (donneeCde != null && donneeCde.PV != 0 && donneeCde.IsPrimaryKey)
                        {
                            PA = _ConvertPrix(donneeCde.PA, No_Magasin, DicDonneeMags);
                            PCF = _ConvertPrix(donneeCde.PCF, No_Magasin, DicDonneeMags);
                            if (_EntCdeMvt.ActiveCoefPA)
                                PA = PCF * _EntCdeMvt.CoefPa;
                            PV = _ConvertPrix(donneeCde.PV, No_Magasin, DicDonneeMags);
                            DonneeRecCde.PA = PA;
                            DonneeRecCde.PCF = PCF;
                            DonneeRecCde.PV = PV;

                            PA = _ConvertPrix(donneeCde.PA, No_Magasin, DicDonneeMags);
                            if (PA == donneeCde.PA)
                                PA2 = donneeCde.PA2;
                            else
                                PA2 = 0;
                            PCF = _ConvertPrix(donneeCde.PCF, No_Magasin, DicDonneeMags);
                            if (PCF == donneeCde.PCF)
                                PCF2 = donneeCde.PCF2;
                            else
                                PCF2 = 0;
                            if (_EntCdeMvt.ActiveCoefPA)
                            {
                                PA = PCF * _EntCdeMvt.CoefPa;
                                PA2 = PCF2 * _EntCdeMvt.CoefPa;
                            }
                            PV = _ConvertPrix(donneeCde.PV, No_Magasin, DicDonneeMags);
                            if (PV == donneeCde.PV)
                                DonneeRecCde.PV2 = donneeCde.PV2;
                            else
                                DonneeRecCde.PV2 = decimal.Zero;
                            DonneeRecCde.PA = PA;
                            DonneeRecCde.PCF = PCF;
                            DonneeRecCde.PV = PV;
                            DonneeRecCde.PA2 = PA2;
                            DonneeRecCde.PCF2 = PCF2;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores saved preferences: keep remainders (default on), edit PV (default off) and
        /// identical entry (default off). "Tout recevoir" is restored only for a new receipt and
        /// forced off when a movement line is edited.
        /// </summary>
        private void ModificationCde_ApresLectureXml(object sender, EventArgs e)
        {
            vCheckReliquat.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "ParamReliquat", true);
            vCheckPV.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "ParamPV", false);
            _SaisieIdentique = (bool)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "ParamSaisieIdentique", false);
            if (_No_LigMvt == "")
                vCheckRevoir.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "ParamRecevoir", true);
            else
                vCheckRevoir.Checked = false;
        }

        /// <summary>
        /// Stores the same preferences. "Tout recevoir" is written only for a new receipt, so
        /// editing a movement line leaves the saved value untouched.
        /// </summary>
        private void ModificationCde_AvantSauvegardXml(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "ParamReliquat", vCheckReliquat.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "ParamPV", vCheckPV.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "ParamSaisieIdentique", _SaisieIdentique);
            if (_No_LigMvt == "")
                Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "ParamRecevoir", vCheckRevoir.Checked);
        }

        /// <summary>
        /// Validates a price cell edit. It recomputes the dependent prices and coefficients, writes
        /// any changed values back to the row, and pushes PCF, PA and PV into the receipt details.
        /// </summary>
        private void listePrix_ValideEdit(object sender, EventArgsEdit e)
        {
            BColumnHeader col = vListePrix.Columns[e.Colonne];
            if (vListePrix.ControlSaisies[col.TypeSaisie].OnValidating())
            {
                // The upper-case values are the row as shown, with coefficients rounded to 2
                // decimals. The lower-case copies are the working values that the edit changes.
                decimal PA_HC = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPa_HC.Index].Donnees)[0]);
                decimal PA = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPa.Index].Donnees)[0]);
                decimal CoefNet = Math.Round(Convert.ToDecimal(vListePrix.Items[e.Ligne].data[bCoefNet.Index].Donnee), 2);
                decimal CoefBrut = Math.Round(Convert.ToDecimal(vListePrix.Items[e.Ligne].data[bCoefbrute.Index].Donnee), 2);
                decimal PV = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPv.Index].Donnees)[0]);

                decimal pcf = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPa_HC.Index].Donnees)[0]);
                decimal pa = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPa.Index].Donnees)[0]);
                decimal cx = Convert.ToDecimal(vListePrix.Items[e.Ligne].data[bCoefNet.Index].Donnee);
                decimal cxb = Convert.ToDecimal(vListePrix.Items[e.Ligne].data[bCoefbrute.Index].Donnee);
                decimal pv = Convert.ToDecimal(((object[])vListePrix.Items[e.Ligne].data[bPv.Index].Donnees)[0]);

                // A new catalogue price rebuilds PA from CoefPa when ActiveCoefPA is on. With
                // "Modifier le PV" checked, PV is rederived from the net or gross coefficient,
                // depending on CoefNet.
                if (col == bPa_HC)
                {
                    object[] val = (object[])vListePrix.ControlSaisies[col.TypeSaisie].Donnee;
                    pcf = Convert.ToDecimal(val[0]);
                    if (_EntCdeMvt.ActiveCoefPA)
                        pa = pcf * _EntCdeMvt.CoefPa;
                    // A zero PA is also rebuilt from the catalogue price, even when ActiveCoefPA
                    // is off.
                    if (pa == decimal.Zero)
                        pa = pcf * _EntCdeMvt.CoefPa;
                    if (vCheckPV.Checked)
                    {
                        if (_EntCdeMvt.CoefNet)
                            pv = _EntCdeMvt.Arrondi.Round(pa * cx, _EntCdeMvt.MetierEntrer.GetRound());
                        else
                            pv = _EntCdeMvt.Arrondi.Round(pcf * cxb, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                }
                else if (col == bCoefbrute)
                {
                    // A coefficient edit changes PV only when the coefficient used by the CoefNet
                    // mode differs from its rounded shown value. For example, PA 30 with net
                    // coefficient 2.5 gives PV 75 after rounding.
                    cxb = Convert.ToDecimal(vListePrix.ControlSaisies[col.TypeSaisie].Donnee);
                    if (_EntCdeMvt.CoefNet)
                    {
                        if (cx != CoefNet)
                            pv = _EntCdeMvt.Arrondi.Round(pa * cx, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                    else
                    {
                        if (cxb != CoefBrut)
                            pv = _EntCdeMvt.Arrondi.Round(pcf * cxb, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                }
                else if (col == bPa)
                {
                    object[] val = (object[])vListePrix.ControlSaisies[col.TypeSaisie].Donnee;
                    pa = Convert.ToDecimal(val[0]);
                    if (vCheckPV.Checked)
                    {
                        if (_EntCdeMvt.CoefNet)
                            pv = _EntCdeMvt.Arrondi.Round(pa * cx, _EntCdeMvt.MetierEntrer.GetRound());
                        else
                            pv = _EntCdeMvt.Arrondi.Round(pcf * cxb, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                }
                else if (col == bCoefNet)
                {
                    cx = Convert.ToDecimal(vListePrix.ControlSaisies[col.TypeSaisie].Donnee);
                    if (_EntCdeMvt.CoefNet)
                    {
                        if (cx != CoefNet)
                            pv = _EntCdeMvt.Arrondi.Round(pa * cx, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                    else
                    {
                        if (cxb != CoefBrut)
                            pv = _EntCdeMvt.Arrondi.Round(pcf * cxb, _EntCdeMvt.MetierEntrer.GetRound());
                    }
                }
                else if (col == bPv)
                {
                    // A direct PV edit changes only PV; both coefficients are recomputed from it
                    // below.
                    object[] val = (object[])vListePrix.ControlSaisies[col.TypeSaisie].Donnee;
                    pv = Convert.ToDecimal(val[0]);
                }
                bool changeval = false;
                if (PA_HC != pcf)
                {
                    ((object[])vListePrix.Items[e.Ligne].data[bPa_HC.Index].Donnees)[0] = pcf;
                    changeval = true;
                }
                if (PA != pa)
                {
                    ((object[])vListePrix.Items[e.Ligne].data[bPa.Index].Donnees)[0] = pa;
                    changeval = true;
                }
                // Coefficients always follow the final prices. Net is PV/PA, or 0 when PA is 0;
                // gross is PV/PCF, or keeps its value when PCF is 0. PCF 20, PA 30 and PV 75 give
                // 3.75 and 2.5.
                cx = 0;
                if (pa != 0)
                    cx = pv / pa;
                if (CoefNet != cx)
                {
                    vListePrix.Items[e.Ligne].data[bCoefNet.Index].donnee = cx;
                    changeval = true;
                }
                if (pcf != 0)
                    cxb = pv / pcf;
                if (CoefBrut != cxb)
                {
                    vListePrix.Items[e.Ligne].data[bCoefbrute.Index].donnee = cxb;
                    changeval = true;
                }
                if (PV != pv)
                {
                    ((object[])vListePrix.Items[e.Ligne].data[bPv.Index].Donnees)[0] = pv;
                    changeval = true;
                }
                // The model is touched only when some value changed. Slot 7 gives the store; in Pm
                // mode slot 8 gives the single size, otherwise every current size is updated.
                if (changeval)
                {
                    long no_magasin = Convert.ToInt64(vListePrix.Items[e.Ligne].data[7].donnee);
                    SGBDM.Action(FindForm(), c =>
                    {
                        if (_EntCdeMvt.MetierEntrer.MetierModele.GetCritMod().Pm)
                        {
                            long No_LibTaille = Convert.ToInt64(vListePrix.Items[e.Ligne].data[8].donnee);
                            _AffectPrix(c, pcf, pa, pv, no_magasin, No_LibTaille);
                        }
                        else
                        {
                            foreach (var taille in _EntCdeMvt.MetierEntrer.MetierModele.GetTaillesEncours())
                            {
                                _AffectPrix(c, pcf, pa, pv, no_magasin, taille.No_LibTaille.Value);
                            }

                        }
                    },
                    t =>
                    {
                    }
                   );
                }
            }
            else
                e.Valide = false;
        }

        /// <summary>
        /// Writes the three main prices onto the store's receipt detail for one size, leaving the
        /// secondary prices as they are.
        /// </summary>
        private void _AffectPrix(ContexteMetier ContexteMetier, decimal PCF, decimal Pa, decimal pv, long No_Magasin, long No_LibTaille)
        {
            MetierEntrer.Detail donneeRec = GetReception(ContexteMetier, No_Magasin, No_LibTaille);
            donneeRec.PCF = PCF;
            donneeRec.PA = Pa;
            donneeRec.PV = pv;
        }

        /// <summary>
        /// Converts an order amount into a store's currency. Null gives 0. The amount is returned
        /// unchanged when the store is unknown, when _Parite is 0, when the currencies match, or
        /// when the store's parity is 0.
        /// </summary>
        private decimal _ConvertPrix(decimal? Montant, long No_Magasin, Dictionary<long, DonneeMag> DicDonneeMags)
        {
            if (!Montant.HasValue)
                return 0;
            if (DicDonneeMags.ContainsKey(No_Magasin))
            {
                if (_Parite != 0)
                {
                    DonneeMag dmag = DicDonneeMags[No_Magasin];
                    if (dmag.No_Monnaies != _No_Monnaies)
                    {
                        if (dmag.Parite != 0)
                        {
                            // Two steps, each using _Parite. Bit 0 of _Flag chooses divide or
                            // multiply for the first step; bit 0 of the store's flag chooses the
                            // reverse for the second. With _Parite 2 and both bits set, 100 goes
                            // to 50 and then back to 100.
                            if (((_Flag & 1) != 0))
                                Montant = Montant.GetValueOrDefault() / _Parite;
                            else
                                Montant = Montant.GetValueOrDefault() * _Parite;
                            if (((dmag.Flag & 1) == 0))
                                Montant = Montant.GetValueOrDefault() / _Parite;
                            else
                                Montant = Montant.GetValueOrDefault() * _Parite;
                        }
                    }
                    else
                        return Montant.Value;
                }
            }
            return Montant.Value;
        }
        #endregion

        #region gestion validation/fermeture du formulaire

        /// <summary>
        /// Closes any open error hotspots before closing the form, so none is left shown.
        /// </summary>
        private void _Fermeture()
        {
            if (_ErreurQte != null)
                _ErreurQte.Close();
            _ErreurQte = null;
            if (_ErreurPrix != null)
                _ErreurPrix.Close();
            _ErreurPrix = null;
            this.Close();
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            _Fermeture();
        }

        /// <summary>
        /// Reads the supplier's affiliation and the stores, then adds NombreMaxTaille size columns
        /// before calling avMultiMag1.GeneListe. The pool must exist before
        /// avMultiMag1_BrowseGenerated fills it.
        /// </summary>
        private void ModificationCde_Load(object sender, EventArgs e)
        {
            InitGetBack();
            bool affilisation = false;
            Dictionary<long, DonneeMag> dicDonneeMags = null;
            SGBDM.Action(this.FindForm(), c =>
            {
                c.SQLReader(string.Format("SELECT affiliation FROM fournisseur WHERE no_fournisseur = {0}", Convert.ToInt64(_EntCdeMvt.No_Fournisseur)), data =>
                {
                    affilisation = data.DataReader.GetBoolean(0);
                }
               );
                _LectureDeMagasin(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde), out dicDonneeMags);
            },
            p =>
            {
                _DicDonneeMags = dicDonneeMags;

                List<long> mags = new List<long>();
                foreach (var dmags in _DicDonneeMags)
                {
                    mags.Add(dmags.Value.No_Magasin);
                }
                vListeRC.BeginUpdate();
                try
                {
                    for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                    {
                        BColumnHeader bColTaille = new BColumnHeader();
                        bColTaille.Width = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                        bColTaille.SauvWidth = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                        // TypeSaisie 1 ties each size column to the quantity editor added first in
                        // the constructor.
                        bColTaille.TypeSaisie = 1;
                        bColTaille.ColonneEdit = true;
                        bColTaille.ColAlign = ContentAlignment.MiddleRight;
                        bColTaille.FormatChamp = ColumnCasing.BaseMetrique;
                        bColTaille.procStyle = ProcedureFormatage.PSaisieMetrique;
                        bColTaille.AutoTrie = false;
                        vListeRC.Columns.Add(bColTaille);
                        _ListColTailles.Add(bColTaille);
                    }
                }
                finally
                {
                    vListeRC.EndUpdate();
                }
                avMultiMag1.GeneListe();
                // PCFPA decides whether PA and the gross coefficient can be edited. An affiliated
                // supplier locks and hides all four purchase columns, whatever the rights.
                bPa.ColonneEdit = _EntCdeMvt.PCFPA;
                bCoefbrute.ColonneEdit = _EntCdeMvt.PCFPA;
                if (affilisation)
                {
                    bPa.ColonneEdit = false;
                    bCoefbrute.ColonneEdit = false;
                    bPa_HC.ColonneEdit = false;
                    bCoefNet.ColonneEdit = false;
                    bPa.NonVisible = true;
                    bCoefbrute.NonVisible = true;
                    bPa_HC.NonVisible = true;
                    bCoefNet.NonVisible = true;
                }
                _Affilisation = affilisation;
            }
           );
        }

        /// <summary>
        /// Rows 0 and 1 are the ordered and remainder rows and cannot be edited.
        /// </summary>
        private void vListeRC_CanEditLine(object sender, EventArgsEdit e)
        {
            if (e.Ligne <= 1)
                e.Valide = false;
        }

        /// <summary>
        /// Validates and saves. Quantities of stores not selected in avMultiMag1 are zeroed first.
        /// Saving is refused when no quantity is entered or no entered line has a price. Otherwise
        /// remainders are kept or dropped as the checkbox says, and the model is saved.
        /// </summary>
        private void vOk_Click(object sender, EventArgs e)
        {
            if (_ErreurQte != null)
                _ErreurQte.Close();
            _ErreurQte = null;
            if (_ErreurPrix != null)
                _ErreurPrix.Close();
            _ErreurPrix = null;
            bool valavide = false;
            bool ValtarifAvide = false;
            List<long> noMagains = avMultiMag1.GetNoMagains();
            HashSet<long> hash = new HashSet<long>();
            foreach (long num in noMagains)
            {
                hash.Add(num);
            }
            foreach (MetierEntrer.Ligne lig in _EntCdeMvt.MetierEntrer.GetLignes(null, null, null))
            {
                foreach (MetierEntrer.Detail det in lig.GetDetails())
                {
                    if (!hash.Contains(lig.No_Magasin))
                        det.Qte = 0;
                    if (det.Qte != 0)
                    {
                        valavide = true;
                        // An entered line counts as priced when PA or PV is non-zero, or always
                        // for an affiliated supplier.
                        if (_Affilisation || (det.PA != 0 || det.PV != decimal.Zero))
                            ValtarifAvide = true;
                    }
                }
            }
            // After inversion, each flag is true when the problem exists: no quantity at all, or
            // no priced line.
            valavide = !valavide;
            ValtarifAvide = !ValtarifAvide;
            if (valavide)
                _ErreurQte = new VCtrlHotSpot(this.vListeRC, 150994946);
            if (ValtarifAvide)
                _ErreurPrix = new VCtrlHotSpot(this.vListePrix, 150994946);
            // In AllSelectMagasin the store picker runs its own check against the currency, and a
            // true result stops the save.
            if (_EntCdeMvt.AllMagasin == TSaisieRecCde.AllSelectMagasin)
            {
                if (this.avMultiMag1.ControlSaisie(true, _No_Monnaies))
                    return;
            }
            if (valavide | ValtarifAvide)
                return;
            bool chk = vCheckReliquat.Checked;
            _EntCdeMvt.MetierEntrer.SetAllReliquat(chk);
            SGBDM.Action(this.FindForm(), (c) =>
            {
                _EntCdeMvt.MetierEntrer.Sauvegarde(c, true);
            },
            (t) =>
            {
                // After a successful save, the form marks the save as done and records the receipt
                // header number as its internal number before closing.
                _EngOk = true;
                this._No_Interne = _EntCdeMvt.MetierEntrer.GetOneNoEntete();
                _Fermeture();
            }
            );
        }
        #endregion

        /// <summary>
        /// Checking "Tout recevoir" after the first build refills quantities from the order and
        /// rebuilds the grids. Unchecking leaves the entered quantities as they are.
        /// </summary>
        private void vCheckRevoir_CheckedChanged(object sender, EventArgs e)
        {
            if (!_init)
                return;
            if (vCheckRevoir.Checked)
            {
                vListeRC.AnnuleSaisie();
                SGBDM.Action(this.FindForm(), c =>
                {
                    _Affecte_Commande(c, _DicDonneeMags);
                },
                p =>
                {
                    _ConstructionListe();
                }
               );
            }
        }

        /// <summary>
        /// Fills receipt quantities from the order. AllMagasin covers every given store; other
        /// modes cover only the receiving store. Each store's quantities are zeroed, then each
        /// ordered size gets Qt_Rest plus MoveQte.
        /// </summary>
        private void _Affecte_Commande(ContexteMetier ContexteMetier, Dictionary<long, DonneeMag> dicDonneeMags)
        {
            lock (_EntCdeMvt.MetierEntrer)
            {
                List<DonneeMag> listmags = new List<DonneeMag>();
                if (_EntCdeMvt.AllMagasin == TSaisieRecCde.AllMagasin)
                {
                    listmags.AddRange(dicDonneeMags.Values);
                }
                else
                {
                    foreach (var dm in _DicDonneeMags.Values)
                    {
                        // The receiving store is matched by comparing the store number's text with
                        // No_MagasinRec.
                        if (dm.No_Magasin.ToString() == _EntCdeMvt.No_MagasinRec)
                        {
                            listmags.Add(dm);
                        }
                    }
                }
                foreach (DonneeMag dmag in listmags)
                {
                    _ListReliquat.Clear();
                    foreach (MetierEntrer.Detail donneeRecCde in GetReceptionDetail(ContexteMetier, dmag.No_Magasin))
                    {
                        donneeRecCde.Qte = 0;
                    }
                    long no_mag = dmag.No_Magasin;
                    if (_EntCdeMvt.AllMagasin != TSaisieRecCde.AllMagasin)
                        no_mag = Convert.ToInt64(_EntCdeMvt.No_MagasinCde);
                    foreach (var detaildmag in GetCommandeDetail(ContexteMetier, no_mag))
                    {
                        MetierEntrer.Detail donneeRecCde = GetReception(ContexteMetier, dmag.No_Magasin, detaildmag.No_LibTaille);
                        // Prices are redefined only when the detail has no PV yet, or before
                        // _init. This keeps prices the user has already entered.
                        if (donneeRecCde.PV == 0 || !_init)
                            _DefiniePrix(ContexteMetier, donneeRecCde, detaildmag.No_LibTaille, dmag.No_Magasin, _DicDonneeMags);
                        // For example, Qt_Rest 6 and MoveQte 2 give a received quantity of 8.
                        donneeRecCde.Qte = detaildmag.Qt_Rest + donneeRecCde.MoveQte;
                    }

                }

            }
        }

        /// <summary>
        /// Each grid's construction event rebuilds both grids, since both depend on the same model
        /// and remainders.
        /// </summary>
        private void vListeRC_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            _ConstructionListe();
        }

        private void vListePrix_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            _ConstructionListe();
        }

        /// <summary>
        /// Saves the picker selection into ListEclatement, which BrowseGenerated and the EntCdeMvt
        /// setter read on the next opening.
        /// </summary>
        private void ModificationCde_FormClosing(object sender, FormClosingEventArgs e)
        {
            _EntCdeMvt.ListEclatement = avMultiMag1.GetListMags();
        }

        /// <summary>
        /// Leaving the lines tab cancels any quantity edit in progress.
        /// </summary>
        private void vTabLigne_Leave(object sender, EventArgs e)
        {
            vListeRC.AnnuleSaisie();
        }

        /// <summary>
        /// Returning to the lines tab in AllSelectMagasin reloads the stores from the picker and
        /// rebuilds the grids. Other tab changes push the loaded stores back into the picker. An
        /// existing receipt header locks the picker and its tab.
        /// </summary>
        private void vTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (vTabControl1.SelectedTab == vTabLigne && _EntCdeMvt.AllMagasin == TSaisieRecCde.AllSelectMagasin)
            {
                // Clearing _Unique lets the next BrowseGenerated run its full load again.
                _Unique = false;
                Dictionary<long, DonneeMag> dicDonneeMags = null;
                SGBDM.Action(this.FindForm(), c =>
                {
                    //lecture des magasins (pour le calcul des prix)
                    _LectureDeMagasin(c, Convert.ToInt64(string.IsNullOrEmpty(_No_LigCde) ? "0" : _No_LigCde), out dicDonneeMags);

                },
                p =>
                {
                    _DicDonneeMags = dicDonneeMags;
                    List<long> magsrec = new List<long>();
                    foreach (var dmags in _DicDonneeMags)
                    {
                        magsrec.Add(dmags.Value.No_Magasin);
                    }
                    avMultiMag1.IncludeListMags(magsrec);
                    _ConstructionListe();
                }
               );
            }
            else
            {
                List<long> magsrec = new List<long>();
                foreach (var dmags in _DicDonneeMags)
                {
                    magsrec.Add(dmags.Value.No_Magasin);
                }
                if (!magsrec.Equals(avMultiMag1.GetNoMagains()))
                    avMultiMag1.IncludeListMags(magsrec);

            }
            if (_EntCdeMvt.MetierEntrer.GetOneNoEntete().HasValue)
            {
                avMultiMag1.Enabled = false;
                vTabControl3.Enabled = false;
            }
        }

        /// <summary>
        /// After the first build in AllSelectMagasin, a selection change moves the receipt model to
        /// the picked stores and reloads or recreates the line. The picker is then realigned with
        /// the stores the model ended up with.
        /// </summary>
        private void avMultiMag1_EvChangeSelection(object sender, EventArgs e)
        {
            if (!_init)
                return;
            if (_EntCdeMvt.AllMagasin == TSaisieRecCde.AllSelectMagasin)
            {
                // EvChangeOne blocks a nested call until the second callback clears it.
                if (EvChangeOne)
                    return;
                EvChangeOne = true;
                var listm = avMultiMag1.GetNoMagains();
                SGBDM.Action(FindForm(), c =>
                {
                    //avmulti eclatement changement de sélection
                    _EntCdeMvt.MetierEntrer.SetAllMagasin(c, listm, Convert.ToInt64(_EntCdeMvt.No_EntCde));
                    if (_No_LigMvt != "")
                        _EntCdeMvt.MetierEntrer.LoadAllNoLigneOnCritmod(c, Convert.ToInt64(_No_LigMvt));
                    else
                        _EntCdeMvt.MetierEntrer.AddLigne(c, null, null, Convert.ToInt64(_No_LigCde), true);

                }, t =>
                {
                    EvChangeOne = false;
                    var list = _EntCdeMvt.MetierEntrer.Magasins();
                    if (!listm.Equals(list))
                        avMultiMag1.IncludeListMags(list);
                   
                }
                );
            }
        }

        /// <summary>
        /// Set while a store-selection change is being applied, so avMultiMag1_EvChangeSelection
        /// ignores further calls until then.
        /// </summary>
        bool EvChangeOne = false;

        #region Code généré par le Concepteur Windows Form

        private System.ComponentModel.IContainer components = null;
        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabLigne;
        private Listes.ListeAvecBouton vListeRC;
        private VegaControl.VTabPage vTabOption;
        private LanveTo.AvMultiMag avMultiMag1;
        private Listes.BColumnHeader bMagasin;
        private Listes.BColumnHeader bTotal;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VCheckBox vCheckReliquat;
        private VegaControl.VCheckBox vCheckReste;
        private VegaControl.VSplitContainer vSplitContainer1;
        private Listes.ListeAvecBouton vListePrix;
        private Listes.BColumnHeader bMagPrix;
        private Listes.BColumnHeader bPa_HC;
        private Listes.BColumnHeader bPa;
        private Listes.BColumnHeader bCoefNet;
        private Listes.BColumnHeader bPv;
        private Listes.BColumnHeader bTaille;
        private VegaControl.VSplitContainer vSplitContainer2;
        private VegaControl.VTabControl vTabControl2;
        private VegaControl.VTabPage vTabPage1;
        private VegaControl.VTabControl vTabControl3;
        private VegaControl.VTabPage vTabPage2;
        private Parametrage.Controls.ControlArrondi controlArrondi1;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VCheckBox vCheckRevoir;
        private Listes.BColumnHeader bCoefbrute;
        private VegaControl.VCheckBox vCheckPV;

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls. The vListePrix column order fixes the data slot numbers used
        /// throughout. vListeRC starts with only the store and total columns; the size columns are
        /// appended in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabLigne = new VegaControl.VTabPage();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vListeRC = new Listes.ListeAvecBouton();
            this.bMagasin = new Listes.BColumnHeader();
            this.bTotal = new Listes.BColumnHeader();
            this.vCheckRevoir = new VegaControl.VCheckBox();
            this.vListePrix = new Listes.ListeAvecBouton();
            this.bMagPrix = new Listes.BColumnHeader();
            this.bTaille = new Listes.BColumnHeader();
            this.bPa_HC = new Listes.BColumnHeader();
            this.bCoefbrute = new Listes.BColumnHeader();
            this.bPa = new Listes.BColumnHeader();
            this.bCoefNet = new Listes.BColumnHeader();
            this.bPv = new Listes.BColumnHeader();
            this.vLabel5 = new VegaControl.VLabel();
            this.vCheckReliquat = new VegaControl.VCheckBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.vTabOption = new VegaControl.VTabPage();
            this.vSplitContainer2 = new VegaControl.VSplitContainer();
            this.vTabControl2 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.controlArrondi1 = new Parametrage.Controls.ControlArrondi();
            this.vTabControl3 = new VegaControl.VTabControl();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.avMultiMag1 = new LanveTo.AvMultiMag();
            this.vCheckReste = new VegaControl.VCheckBox();
            this.vCheckPV = new VegaControl.VCheckBox();
            this.vTabControl1.SuspendLayout();
            this.vTabLigne.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).BeginInit();
            this.vSplitContainer2.Panel1.SuspendLayout();
            this.vSplitContainer2.Panel2.SuspendLayout();
            this.vSplitContainer2.SuspendLayout();
            this.vTabControl2.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabControl3.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vOk.Location = new System.Drawing.Point(577, 327);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vAnnuler.Location = new System.Drawing.Point(658, 327);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabLigne);
            this.vTabControl1.Controls.Add(this.vTabOption);
            this.vTabControl1.Location = new System.Drawing.Point(12, 12);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(721, 309);
            this.vTabControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            this.vTabControl1.SelectedIndexChanged += new System.EventHandler(this.vTabControl1_SelectedIndexChanged);
            // 
            // vTabLigne
            // 
            this.vTabLigne.Controls.Add(this.vCheckPV);
            this.vTabLigne.Controls.Add(this.vSplitContainer1);
            this.vTabLigne.Controls.Add(this.vCheckReliquat);
            this.vTabLigne.Controls.Add(this.vLabel1);
            this.vTabLigne.Location = new System.Drawing.Point(4, 22);
            this.vTabLigne.Name = "vTabLigne";
            this.vTabLigne.Size = new System.Drawing.Size(713, 283);
            this.vTabLigne.TabIndex = 0;
            this.vTabLigne.Text = "Lignes de réceptions sur commandes";
            this.vToolTip.SetToolTip(this.vTabLigne, "");
            this.vTabLigne.Leave += new System.EventHandler(this.vTabLigne_Leave);
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Location = new System.Drawing.Point(0, 35);
            this.vSplitContainer1.Name = "vSplitContainer1";
            this.vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.vListeRC);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.vCheckRevoir);
            this.vSplitContainer1.Panel2.Controls.Add(this.vListePrix);
            this.vSplitContainer1.Panel2.Controls.Add(this.vLabel5);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(713, 222);
            this.vSplitContainer1.SplitterDistance = 111;
            this.vSplitContainer1.TabIndex = 1;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // vListeRC
            // 
            this.vListeRC.ActiveLecture = false;
            this.vListeRC.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vListeRC.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vListeRC.BClone = null;
            this.vListeRC.BCreer = null;
            this.vListeRC.BModifier = null;
            this.vListeRC.BSelect = null;
            this.vListeRC.BSupprimer = null;
            this.vListeRC.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.vListeRC.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.vListeRC.ColorGrille = System.Drawing.Color.LightGray;
            this.vListeRC.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.vListeRC.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.vListeRC.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.vListeRC.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.vListeRC.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMagasin,
            this.bTotal});
            this.vListeRC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vListeRC.FenetrePop = false;
            this.vListeRC.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vListeRC.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vListeRC.Location = new System.Drawing.Point(0, 0);
            this.vListeRC.Metro = false;
            this.vListeRC.Name = "vListeRC";
            this.vListeRC.Quarantaine = false;
            this.vListeRC.SaisieBox = true;
            this.vListeRC.SelectNiveauTree = 0;
            this.vListeRC.Size = new System.Drawing.Size(713, 111);
            this.vListeRC.TabIndex = 0;
            this.vListeRC.TailleHeader = 20;
            this.vListeRC.Tailleligne = 18;
            this.vListeRC.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.vListeRC, "");
            this.vListeRC.TreeColumn = null;
            this.vListeRC.TypeFormSaisie = "";
            this.vListeRC.ApresConstructionListe += new Listes.EventBrowse(this.vListeRC_ApresConstructionListe);
            this.vListeRC.SelectEdit += new Listes.BListView.PEdit(this.vListeRC_SelectEdit);
            this.vListeRC.ValideEdit += new Listes.BListView.PEdit(this.vListeRC_ValideEdit);
            this.vListeRC.CanEditLine += new Listes.BListView.PEdit(this.vListeRC_CanEditLine);
            // 
            // bMagasin
            // 
            this.bMagasin.AutoTrie = false;
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this.vListeRC;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.Text = "Commandes/Réceptions";
            this.bMagasin.Width = 90;
            // 
            // bTotal
            // 
            this.bTotal.AutoTrie = false;
            this.bTotal.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ColForeColor = System.Drawing.Color.Black;
            this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTotal.FormatChamp = RepCommon.ColumnCasing.Quantite;
            this.bTotal.IconPackImg = null;
            this.bTotal.ListView = this.vListeRC;
            this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.Text = "Total";
            this.bTotal.Width = 60;
            // 
            // vCheckRevoir
            // 
            this.vCheckRevoir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckRevoir.AutoSize = true;
            this.vCheckRevoir.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckRevoir.Checked = true;
            this.vCheckRevoir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckRevoir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vCheckRevoir.ImageFromIconPack = null;
            this.vCheckRevoir.Location = new System.Drawing.Point(621, 6);
            this.vCheckRevoir.Name = "vCheckRevoir";
            this.vCheckRevoir.Size = new System.Drawing.Size(89, 17);
            this.vCheckRevoir.TabIndex = 2;
            this.vCheckRevoir.Text = "Tout &recevoir";
            this.vToolTip.SetToolTip(this.vCheckRevoir, "");
            this.vCheckRevoir.UseVisualStyleBackColor = true;
            this.vCheckRevoir.CheckedChanged += new System.EventHandler(this.vCheckRevoir_CheckedChanged);
            // 
            // vListePrix
            // 
            this.vListePrix.ActiveLecture = false;
            this.vListePrix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vListePrix.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vListePrix.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vListePrix.BClone = null;
            this.vListePrix.BCreer = null;
            this.vListePrix.BModifier = null;
            this.vListePrix.BSelect = null;
            this.vListePrix.BSupprimer = null;
            this.vListePrix.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.vListePrix.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.vListePrix.ColorGrille = System.Drawing.Color.LightGray;
            this.vListePrix.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.vListePrix.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.vListePrix.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.vListePrix.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.vListePrix.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMagPrix,
            this.bTaille,
            this.bPa_HC,
            this.bCoefbrute,
            this.bPa,
            this.bCoefNet,
            this.bPv});
            this.vListePrix.FenetrePop = false;
            this.vListePrix.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vListePrix.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vListePrix.Location = new System.Drawing.Point(0, 30);
            this.vListePrix.Metro = false;
            this.vListePrix.Name = "vListePrix";
            this.vListePrix.Quarantaine = false;
            this.vListePrix.SaisieBox = true;
            this.vListePrix.SelectNiveauTree = 0;
            this.vListePrix.Size = new System.Drawing.Size(713, 77);
            this.vListePrix.TabIndex = 3;
            this.vListePrix.TailleHeader = 20;
            this.vListePrix.Tailleligne = 18;
            this.vListePrix.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.vListePrix, "");
            this.vListePrix.TreeColumn = null;
            this.vListePrix.TypeFormSaisie = "";
            this.vListePrix.ApresConstructionListe += new Listes.EventBrowse(this.vListePrix_ApresConstructionListe);
            this.vListePrix.ValideEdit += new Listes.BListView.PEdit(this.listePrix_ValideEdit);
            // 
            // bMagPrix
            // 
            this.bMagPrix.AutoTrie = false;
            this.bMagPrix.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagPrix.ColForeColor = System.Drawing.Color.Black;
            this.bMagPrix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagPrix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagPrix.IconPackImg = null;
            this.bMagPrix.ListView = this.vListePrix;
            this.bMagPrix.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagPrix.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagPrix.Text = "Magasins";
            this.bMagPrix.VideSiDouble = true;
            this.bMagPrix.Width = 90;
            // 
            // bTaille
            // 
            this.bTaille.AutoTrie = false;
            this.bTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ColForeColor = System.Drawing.Color.Black;
            this.bTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTaille.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bTaille.IconPackImg = null;
            this.bTaille.ListView = this.vListePrix;
            this.bTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.Text = "Tailles";
            this.bTaille.Width = 60;
            // 
            // bPa_HC
            // 
            this.bPa_HC.AutoTrie = false;
            this.bPa_HC.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa_HC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.ColForeColor = System.Drawing.Color.Black;
            this.bPa_HC.ColonneEdit = true;
            this.bPa_HC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa_HC.IconPackImg = null;
            this.bPa_HC.InfoToolTip = "Prix catalogue fournisseur hors taxe";
            this.bPa_HC.ListView = this.vListePrix;
            this.bPa_HC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa_HC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa_HC.Text = "P.C.F.H.T ";
            this.bPa_HC.TypeSaisie = 1;
            this.bPa_HC.Width = 60;
            // 
            // bCoefbrute
            // 
            this.bCoefbrute.AutoTrie = false;
            this.bCoefbrute.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefbrute.ColForeColor = System.Drawing.Color.Black;
            this.bCoefbrute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefbrute.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCoefbrute.FormatChamp = RepCommon.ColumnCasing.Coefficient;
            this.bCoefbrute.IconPackImg = null;
            this.bCoefbrute.ListView = this.vListePrix;
            this.bCoefbrute.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCoefbrute.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefbrute.Text = "Multiplicateur Brut";
            this.bCoefbrute.TypeSaisie = 3;
            this.bCoefbrute.Width = 60;
            // 
            // bPa
            // 
            this.bPa.AutoTrie = false;
            this.bPa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ColForeColor = System.Drawing.Color.Black;
            this.bPa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa.IconPackImg = null;
            this.bPa.InfoToolTip = "Prix d\'achat hors taxe";
            this.bPa.ListView = this.vListePrix;
            this.bPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.Text = "P.A.H.T";
            this.bPa.TypeSaisie = 1;
            this.bPa.Width = 60;
            // 
            // bCoefNet
            // 
            this.bCoefNet.AutoTrie = false;
            this.bCoefNet.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bCoefNet.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefNet.ColForeColor = System.Drawing.Color.Black;
            this.bCoefNet.ColonneEdit = true;
            this.bCoefNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefNet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCoefNet.FormatChamp = RepCommon.ColumnCasing.Coefficient;
            this.bCoefNet.IconPackImg = null;
            this.bCoefNet.ListView = this.vListePrix;
            this.bCoefNet.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCoefNet.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCoefNet.Text = "Multiplicateur Net";
            this.bCoefNet.TypeSaisie = 3;
            this.bCoefNet.Width = 60;
            // 
            // bPv
            // 
            this.bPv.AutoTrie = false;
            this.bPv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ColForeColor = System.Drawing.Color.Black;
            this.bPv.ColonneEdit = true;
            this.bPv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPv.IconPackImg = null;
            this.bPv.ListView = this.vListePrix;
            this.bPv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPv.Text = "P.V.T.T.C";
            this.bPv.TypeSaisie = 2;
            this.bPv.Width = 60;
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(3, 3);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(82, 21);
            this.vLabel5.TabIndex = 0;
            this.vLabel5.Text = "Tarificati&on";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // vCheckReliquat
            // 
            this.vCheckReliquat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckReliquat.AutoSize = true;
            this.vCheckReliquat.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckReliquat.ImageFromIconPack = null;
            this.vCheckReliquat.Location = new System.Drawing.Point(3, 263);
            this.vCheckReliquat.Name = "vCheckReliquat";
            this.vCheckReliquat.Size = new System.Drawing.Size(132, 17);
            this.vCheckReliquat.TabIndex = 2;
            this.vCheckReliquat.Text = "Co&nserver les reliquats";
            this.vToolTip.SetToolTip(this.vCheckReliquat, "");
            this.vCheckReliquat.UseVisualStyleBackColor = true;
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(205, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Modèle : X, commandé dans le magasin Y";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vTabOption
            // 
            this.vTabOption.Controls.Add(this.vSplitContainer2);
            this.vTabOption.Location = new System.Drawing.Point(4, 22);
            this.vTabOption.Name = "vTabOption";
            this.vTabOption.Size = new System.Drawing.Size(713, 283);
            this.vTabOption.TabIndex = 1;
            this.vTabOption.Text = "Options avancées";
            this.vToolTip.SetToolTip(this.vTabOption, "");
            // 
            // vSplitContainer2
            // 
            this.vSplitContainer2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer2.Name = "vSplitContainer2";
            this.vSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer2.Panel1
            // 
            this.vSplitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel1.Controls.Add(this.vTabControl2);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel1, "");
            // 
            // vSplitContainer2.Panel2
            // 
            this.vSplitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel2.Controls.Add(this.vTabControl3);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel2, "");
            this.vSplitContainer2.Size = new System.Drawing.Size(713, 283);
            this.vSplitContainer2.SplitterDistance = 140;
            this.vSplitContainer2.TabIndex = 1;
            this.vSplitContainer2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer2, "");
            // 
            // vTabControl2
            // 
            this.vTabControl2.Controls.Add(this.vTabPage1);
            this.vTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl2.Location = new System.Drawing.Point(0, 0);
            this.vTabControl2.Name = "vTabControl2";
            this.vTabControl2.SelectedIndex = 0;
            this.vTabControl2.Size = new System.Drawing.Size(713, 140);
            this.vTabControl2.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl2, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.controlArrondi1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(705, 114);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Gestion des arrondis";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // controlArrondi1
            // 
            this.controlArrondi1.BackColor = System.Drawing.SystemColors.Control;
            this.controlArrondi1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlArrondi1.Location = new System.Drawing.Point(0, 0);
            this.controlArrondi1.Name = "controlArrondi1";
            this.controlArrondi1.Size = new System.Drawing.Size(705, 114);
            this.controlArrondi1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.controlArrondi1, "");
            // 
            // vTabControl3
            // 
            this.vTabControl3.Controls.Add(this.vTabPage2);
            this.vTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl3.Location = new System.Drawing.Point(0, 0);
            this.vTabControl3.Name = "vTabControl3";
            this.vTabControl3.SelectedIndex = 0;
            this.vTabControl3.Size = new System.Drawing.Size(713, 139);
            this.vTabControl3.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl3, "");
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.avMultiMag1);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(705, 113);
            this.vTabPage2.TabIndex = 0;
            this.vTabPage2.Text = "Selection des magasins affichés lors de l\'éclatement";
            this.vToolTip.SetToolTip(this.vTabPage2, "");
            // 
            // avMultiMag1
            // 
            this.avMultiMag1.BackColor = System.Drawing.SystemColors.Control;
            this.avMultiMag1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avMultiMag1.LiaisonFiltre = null;
            this.avMultiMag1.Location = new System.Drawing.Point(0, 0);
            this.avMultiMag1.Name = "avMultiMag1";
            this.avMultiMag1.Size = new System.Drawing.Size(705, 113);
            this.avMultiMag1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avMultiMag1, "");
            this.avMultiMag1.BrowseGenerated += new System.EventHandler(this.avMultiMag1_BrowseGenerated);
            this.avMultiMag1.EvChangeSelection += new System.EventHandler(this.avMultiMag1_EvChangeSelection);
            // 
            // vCheckReste
            // 
            this.vCheckReste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckReste.AutoSize = true;
            this.vCheckReste.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckReste.ImageFromIconPack = null;
            this.vCheckReste.Location = new System.Drawing.Point(12, 331);
            this.vCheckReste.Name = "vCheckReste";
            this.vCheckReste.Size = new System.Drawing.Size(196, 17);
            this.vCheckReste.TabIndex = 1;
            this.vCheckReste.Text = "Rester en réception sur com&mandes";
            this.vToolTip.SetToolTip(this.vCheckReste, "");
            this.vCheckReste.UseVisualStyleBackColor = true;
            // 
            // vCheckPV
            // 
            this.vCheckPV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckPV.AutoSize = true;
            this.vCheckPV.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckPV.ImageFromIconPack = null;
            this.vCheckPV.Location = new System.Drawing.Point(168, 263);
            this.vCheckPV.Name = "vCheckPV";
            this.vCheckPV.Size = new System.Drawing.Size(91, 17);
            this.vCheckPV.TabIndex = 3;
            this.vCheckPV.Text = "Modifier le PV";
            this.vToolTip.SetToolTip(this.vCheckPV, "");
            this.vCheckPV.UseVisualStyleBackColor = true;
            // 
            // ModificationCde
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(745, 362);
            this.Controls.Add(this.vCheckReste);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnuler);
            this.MinimumSize = new System.Drawing.Size(420, 375);
            this.Name = "ModificationCde";
            this.Text = "Saisie des réceptions sur commandes";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.ModificationCde_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.ModificationCde_AvantSauvegardXml);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModificationCde_FormClosing);
            this.Load += new System.EventHandler(this.ModificationCde_Load);
            this.vTabControl1.ResumeLayout(false);
            this.vTabLigne.ResumeLayout(false);
            this.vTabLigne.PerformLayout();
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabOption.ResumeLayout(false);
            this.vSplitContainer2.Panel1.ResumeLayout(false);
            this.vSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).EndInit();
            this.vSplitContainer2.ResumeLayout(false);
            this.vTabControl2.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabControl3.ResumeLayout(false);
            this.vTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
