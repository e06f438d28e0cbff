/*
 * Shows a dialog where loyalty-card points are spent, either on discount or gift-voucher amounts
 * or on specific articles, and checks each edit against the points available. The caller sets
 * Carte, Avant, N_Point and No_Magasin before the form loads, because Load reads the card and the
 * working dictionary. Avant clones into _Apres. Both edit handlers change that copy and recompute
 * _PointDepencer. The article list is filled through AppelTraitement, which builds a UNION query
 * that reader_DatasTraitment turns into rows. After Valider, the caller reads Apres and
 * EnChequeCadeaux.
 */
namespace Ventes.GestionVente
{
    using AvForm;
    using AvTextBox;
    using ExtractionWindow;
    using GestionBase.ClassWrite;
    using Listes;
    using LectureCodeBarres;
    using LoadResources;
    using LienSGBDM;
    using LienSGBDM.UIs;
    using RepCommon;
    using RepGestionSQL;
    using DesignProgress;
    using quaveZa;
    using torbeZo;
    using norteRo;
    using QueVeuxTu = norteRo.QueVeuxTu;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TemplateObjet;
    using TemplateObjet.API;
    using VegaControl;
    using VegaControl.Templates;

    public class GestionPoint : VForm
    {
        /// <summary>
        /// Card whose balance, point options and selectors drive the whole dialog. It must be
        /// assigned through Carte before Load runs.
        /// </summary>
        private LCarte _Carte = null;
        /// <summary>
        /// Extra points added to the card balance in every availability check, both in the label
        /// and in the two edit handlers.
        /// </summary>
        private int _N_Point = 0;
        /// <summary>
        /// Store number placed in the article query's WHERE clause, with single quotes doubled.
        /// </summary>
        private string _No_Magasin = "";
        /// <summary>
        /// Dictionary handed in by the caller; it is never edited here.
        /// </summary>
        private Dictionary<string, TLigVte.TInfoCadeaux> _Avant = null;
        /// <summary>
        /// Working copy that the edits change. Article gifts are keyed by article number and amount
        /// entries by Montant.ToString() with an empty No_Article.
        /// </summary>
        private Dictionary<string, TLigVte.TInfoCadeaux> _Apres = null;
        /// <summary>
        /// Sum of Qte * Point over _Apres as last computed, shown in vLabel2.
        /// </summary>
        private int _PointDepencer = 0;
        private DateTime _DateVte = DateTime.MinValue;
        private TLigVte _Debit = null;
        /// <summary>
        /// Sale total; each percentage option is multiplied by it to get an amount row.
        /// </summary>
        private readonly decimal _Total;
        private IContainer components = null;
        private VButtonTemplate vCancel;
        private VButtonTemplate vValiditer;
        private VTabControl vTabControl1;
        private VTabPage vTabPage1;
        private VTabPage vTabPage2;
        private VGroupBox vGroupBox1;
        private VLabel vLabel2;
        private VLabel vLabel1;
        private BListView ListPointMontant;
        private BColumnHeader bPoint;
        private BColumnHeader bMontant;
        private VCheckBox vCheckBox11;
        private BColumnHeader bUnite;
        private ListeAvecBouton TWListePointCadeaux;
        private BColumnHeader bColumnHeader17;
        private BColumnHeader bColumnHeader10;
        private BColumnHeader bColumnHeader2;
        private ControlCode controlCode1;
        private VLabel vLabel3;
        private FileSchema fileCode;

        public GestionPoint(decimal Total, DateTime DateVte, TLigVte Debit)
        {
            this.InitializeComponent();
            // Defaults to Cancel so that closing by any path other than Valider reports Cancel to
            // the caller.
            base.DialogResult = DialogResult.Cancel;
            this.TWListePointCadeaux.AppelTraitement += new PAppelTraitement(this.TWListePointCadeaux_AppelTraitement);
            this.TWListePointCadeaux.ControlSaisies.Add(new AvRControlNumerique());
            this.ListPointMontant.ControlSaisies.Add(new AvRControlNumerique());
            this._Total = Total;
            this._DateVte = DateVte;
            this._Debit = Debit;
        }

        private void _AffichePointDepencer()
        {
            this.vLabel2.Text = LoadPack.StringFormat("Nombre de points dépensés : {0}", new object[] { this._PointDepencer });
        }

        /// <summary>
        /// One pass returns the last entry whose No_Article matches. It also sets TotalPoint to the
        /// points of every entry, including the match, so callers subtract the match's own share.
        /// Example: entries with Qte 2 × Point 10 and Qte 1 × Point 5 give TotalPoint 25.
        /// </summary>
        private TLigVte.TInfoCadeaux _RechercheParArticle(string No_Article, out int TotalPoint)
        {
            TLigVte.TInfoCadeaux cadeaux = null;
            TotalPoint = 0;
            foreach (TLigVte.TInfoCadeaux cadeaux2 in this._Apres.Values)
            {
                if (cadeaux2.No_Article == No_Article)
                {
                    cadeaux = cadeaux2;
                }
                TotalPoint += cadeaux2.Qte * cadeaux2.Point;
            }
            return cadeaux;
        }

        /// <summary>
        /// Same pass as _RechercheParArticle, but only entries with an empty No_Article can match.
        /// An article gift that happens to carry the same Montant is therefore never taken for an
        /// amount entry.
        /// </summary>
        private TLigVte.TInfoCadeaux _RechercheParMontant(decimal montant, out int TotalPoint)
        {
            TLigVte.TInfoCadeaux cadeaux = null;
            TotalPoint = 0;
            foreach (TLigVte.TInfoCadeaux cadeaux2 in this._Apres.Values)
            {
                if ((montant == cadeaux2.Montant) && (cadeaux2.No_Article == ""))
                {
                    cadeaux = cadeaux2;
                }
                TotalPoint += cadeaux2.Qte * cadeaux2.Point;
            }
            return cadeaux;
        }

        /// <summary>
        /// Maps a barcode search result to a gift row through its criterion and size ids. With no
        /// match, the selection is cleared instead of being left on a stale row.
        /// </summary>
        private void controlCode1_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            QueVeuxTu.RetourArticle parametre = (QueVeuxTu.RetourArticle) e.Parametre;
            int defIndex = this.IndexReference(parametre.No_CritMod, parametre.No_LibTaille);
            if (defIndex < 0)
            {
                this.TWListePointCadeaux.Selected = -1;
            }
            else
            {
                this.TWListePointCadeaux.Selected = defIndex;
                this.TWListePointCadeaux.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void GestionPoint_Load(object sender, EventArgs e)
        {
            // Balance is the card's points for the sale date and the lines before this one, plus
            // _N_Point. The edit handlers compare against the same sum.
            this.vLabel1.Text = LoadPack.StringFormat("Nombre de points sur la carte : {0}", new object[] { this._Carte.GetNPoint(this._DateVte, this._Debit.LigVteAvant) + this._N_Point });
            TLigVte.TInfoCadeaux cadeaux;
            int num;
            // Called only for its out value, which initialises the spent-points total from _Apres;
            // the returned entry is ignored.
            this._RechercheParMontant(0M, out this._PointDepencer);
            this._AffichePointDepencer();
            TPoint point = this._Carte.TypeCarte.OptionCarte as TPoint;
            this.ListPointMontant.Items.Clear();
            // Copy of every entry; the ones that still match a configured amount are struck off
            // below, so whatever is left over is unmatched.
            List<TLigVte.TInfoCadeaux> list = new List<TLigVte.TInfoCadeaux>();
            foreach (TLigVte.TInfoCadeaux cadeaux2 in this._Apres.Values)
            {
                cadeaux = cadeaux2;
                list.Add(cadeaux);
            }
            if (point.Montant)
            {
                for (num = 0; num < point.ListMontant.Count; num++)
                {
                    int num2 = 0;
                    // ListMontant rows hold [amount, points]. The key is the amount's string form,
                    // the same form the amount edit handler uses when it adds an entry.
                    if (this._Apres.ContainsKey(point.ListMontant[num][0].ToString()))
                    {
                        num2 = this._Apres[point.ListMontant[num][0].ToString()].Qte;
                        list.Remove(this._Apres[point.ListMontant[num][0].ToString()]);
                    }
                    // Row columns are amount, points per voucher and current quantity, which the
                    // edit handler reads back as data[0], data[1] and data[2].
                    this.ListPointMontant.Items.Add(new BListViewItem(new object[] { point.ListMontant[num][0], point.ListMontant[num][1], num2 }));
                }
            }
            if (point.Pourcentage)
            {
                for (num = 0; num < point.ListPourcentage.Count; num++)
                {
                    // Percentage of the sale total, rounded by the card's rule to the user's
                    // decimal size. Example: 0.05 with a total of 200 gives an amount of 10, which
                    // is then looked up in _Apres by its string form.
                    decimal key = point.Arrondi.Round(point.ListPourcentage[num][0] * this._Total, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                    int num3 = 0;
                    if (this._Apres.ContainsKey(key.ToString()))
                    {
                        num3 = this._Apres[key.ToString()].Qte;
                        list.Remove(this._Apres[key.ToString()]);
                    }
                    this.ListPointMontant.Items.Add(new BListViewItem(new object[] { key, point.ListPourcentage[num][1], num3 }));
                }
            }
            // Amount entries no longer offered by any option are dropped from _Apres. Article
            // gifts (non-empty No_Article) are kept.
            foreach (TLigVte.TInfoCadeaux cadeaux3 in list)
            {
                cadeaux = cadeaux3;
                if ((cadeaux.No_Article == "") && this._Apres.ContainsKey(cadeaux.Montant.ToString()))
                {
                    this._Apres.Remove(cadeaux.Montant.ToString());
                }
            }
            // Regenerates the gift article rows; their quantities are read from _Apres, which is
            // already pruned at this point.
            this.TWListePointCadeaux.GeneListeNonThread();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.vCancel = new VButtonTemplate();
            this.vValiditer = new VButtonTemplate();
            this.vTabControl1 = new VTabControl();
            this.vTabPage1 = new VTabPage();
            this.vCheckBox11 = new VCheckBox();
            this.ListPointMontant = new BListView();
            this.bMontant = new BColumnHeader();
            this.bPoint = new BColumnHeader();
            this.bUnite = new BColumnHeader();
            this.vTabPage2 = new VTabPage();
            this.vLabel3 = new VLabel();
            this.controlCode1 = new ControlCode();
            this.fileCode = new FileSchema(this.components);
            this.TWListePointCadeaux = new ListeAvecBouton();
            this.bColumnHeader17 = new BColumnHeader();
            this.bColumnHeader10 = new BColumnHeader();
            this.bColumnHeader2 = new BColumnHeader();
            this.vGroupBox1 = new VGroupBox();
            this.vLabel2 = new VLabel();
            this.vLabel1 = new VLabel();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            base.SuspendLayout();
            this.vCancel.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right));
            this.vCancel.ButtonTemplate = VButtonTemplateType.Annuler;
            this.vCancel.DialogResult = DialogResult.Cancel;
            this.vCancel.IconSize = 0x20;
            this.vCancel.Image = null;
            this.vCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.vCancel.ImageFromIconPack = "Annuler";
            this.vCancel.Location = new Point(0x171, 0x125);
            this.vCancel.MultiLineLabel = true;
            this.vCancel.Name = "vCancel";
            this.vCancel.Size = new Size(0x4b, 0x17);
            this.vCancel.TabIndex = 3;
            this.vCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vCancel.UseVisualStyleBackColor = true;
            this.vCancel.Click += new EventHandler(this.vCancel_Click);
            this.vValiditer.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right));
            this.vValiditer.ButtonTemplate = VButtonTemplateType.Valider;
            this.vValiditer.DialogResult = DialogResult.OK;
            this.vValiditer.IconSize = 0x20;
            this.vValiditer.Image = null;
            this.vValiditer.ImageAlign = ContentAlignment.MiddleLeft;
            this.vValiditer.ImageFromIconPack = "Ok";
            this.vValiditer.Location = new Point(0x120, 0x125);
            this.vValiditer.MultiLineLabel = true;
            this.vValiditer.Name = "vValiditer";
            this.vValiditer.Size = new Size(0x4b, 0x17);
            this.vValiditer.TabIndex = 2;
            this.vValiditer.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vValiditer, "Valide les modifications et ferme la fenêtre");
            this.vValiditer.UseVisualStyleBackColor = true;
            this.vValiditer.Click += new EventHandler(this.vValiditer_Click);
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Location = new Point(12, 60);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new Size(0x1b0, 0xe3);
            this.vTabControl1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            this.vTabPage1.Controls.Add(this.vCheckBox11);
            this.vTabPage1.Controls.Add(this.ListPointMontant);
            this.vTabPage1.Location = new Point(4, 0x16);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new Size(0x1a8, 0xc9);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Montant de la remise ou du chèque cadeaux";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            this.vCheckBox11.BackColor = SystemColors.Control;
            this.vCheckBox11.ImageFromIconPack = null;
            this.vCheckBox11.Location = new Point(0, 0xb7);
            this.vCheckBox11.Name = "vCheckBox11";
            this.vCheckBox11.Size = new Size(0xc3, 0x12);
            this.vCheckBox11.TabIndex = 1;
            this.vCheckBox11.Text = "Créer et éditer un c&hèque cadeaux";
            this.vToolTip.SetToolTip(this.vCheckBox11, "");
            this.vCheckBox11.UseVisualStyleBackColor = true;
            this.ListPointMontant.AllowDrop = true;
            this.ListPointMontant.BackColor_ligne1 = Color.FromArgb(220, 232, 0xff);
            this.ListPointMontant.BackColor_ligne2 = SystemColors.Window;
            this.ListPointMontant.ColorDisable = SystemColors.GrayText;
            this.ListPointMontant.ColorFondTotal = SystemColors.Window;
            this.ListPointMontant.ColorGrille = Color.LightGray;
            this.ListPointMontant.ColorPreSelectFond = Color.FromArgb(0xe9, 0xf2, 250);
            this.ListPointMontant.ColorSelectContour = SystemColors.Highlight;
            this.ListPointMontant.ColorSelectFond = Color.FromArgb(0xbd, 0xdb, 0xf8);
            this.ListPointMontant.ColorTotal = SystemColors.WindowText;
            this.ListPointMontant.Columns.AddRange(new BColumnHeader[] { this.bMontant, this.bPoint, this.bUnite });
            this.ListPointMontant.ForeColor_ligne1 = SystemColors.WindowText;
            this.ListPointMontant.ForeColor_ligne2 = SystemColors.WindowText;
            this.ListPointMontant.Location = new Point(0, 0);
            this.ListPointMontant.Name = "ListPointMontant";
            this.ListPointMontant.SaisieBox = true;
            this.ListPointMontant.Size = new Size(0x1a8, 0xb3);
            this.ListPointMontant.TabIndex = 0;
            this.ListPointMontant.TailleHeader = 20;
            this.ListPointMontant.Tailleligne = 0x12;
            this.ListPointMontant.TailleSupHeader = 20;
            this.ListPointMontant.Text = "bListView10";
            this.vToolTip.SetToolTip(this.ListPointMontant, "");
            this.ListPointMontant.TreeColumn = null;
            this.ListPointMontant.ValideChampSaisie += new BListView.PEdit(this.ListPointMontant_ValideChampSaisie);
            this.bMontant.AutoTrie = false;
            this.bMontant.ColAlign = ContentAlignment.MiddleRight;
            this.bMontant.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMontant.ColForeColor = Color.Black;
            this.bMontant.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMontant.ForeColor = SystemColors.ControlText;
            this.bMontant.FormatChamp = ColumnCasing.Monetaire;
            this.bMontant.IconPackImg = null;
            this.bMontant.ListView = this.ListPointMontant;
            this.bMontant.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bMontant.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bMontant.Text = "Montant";
            this.bMontant.Width = 0x49;
            this.bPoint.AutoTrie = false;
            this.bPoint.ColAlign = ContentAlignment.MiddleRight;
            this.bPoint.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bPoint.ColForeColor = Color.Black;
            this.bPoint.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bPoint.ForeColor = SystemColors.ControlText;
            this.bPoint.FormatChamp = ColumnCasing.WordNCase;
            this.bPoint.IconPackImg = null;
            this.bPoint.ListView = this.ListPointMontant;
            this.bPoint.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bPoint.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bPoint.Text = "Nombre de points";
            this.bPoint.Width = 100;
            this.bUnite.ColAlign = ContentAlignment.MiddleRight;
            this.bUnite.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bUnite.ColForeColor = Color.Black;
            this.bUnite.ColonneEdit = true;
            this.bUnite.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bUnite.ForeColor = SystemColors.ControlText;
            this.bUnite.FormatChamp = ColumnCasing.Unite;
            this.bUnite.IconPackImg = null;
            this.bUnite.ListView = this.ListPointMontant;
            this.bUnite.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bUnite.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bUnite.Text = "Nombre de chèques cadeaux";
            this.bUnite.TypeSaisie = 1;
            this.bUnite.Width = 180;
            this.vTabPage2.Controls.Add(this.vLabel3);
            this.vTabPage2.Controls.Add(this.controlCode1);
            this.vTabPage2.Controls.Add(this.TWListePointCadeaux);
            this.vTabPage2.Location = new Point(4, 0x16);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new Size(0x1a8, 0xc9);
            this.vTabPage2.TabIndex = 1;
            this.vTabPage2.Text = "Cadeaux";
            this.vToolTip.SetToolTip(this.vTabPage2, "");
            this.vLabel3.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = SystemColors.Control;
            this.vLabel3.ForeColor = SystemColors.WindowText;
            this.vLabel3.Location = new Point(-3, 0xb8);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new Size(0x45, 13);
            this.vLabel3.TabIndex = 1;
            this.vLabel3.Text = "C&odes barres";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            this.controlCode1.Anchor = ((AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
            ((SchemaTextBox) this.controlCode1).Champs = "code";
            ((SchemaTextBox) this.controlCode1).FileSchema = this.fileCode;
            ((VTextBox) this.controlCode1).ForceColor = false;
            this.controlCode1.KeepDisplay = false;
            this.controlCode1.Location = new Point(110, 0xb5);
            this.controlCode1.Name = "controlCode1";
            this.controlCode1.Size = new Size(0x100, 20);
            this.controlCode1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.controlCode1, "");
            this.controlCode1.TypeRecherche = TypeRecherche.Libre;
            this.controlCode1.EvRechercheTerminee += new EventHandler<EventArgsSelect>(this.controlCode1_EvRechercheTerminee);
            this.fileCode.Table = "code";
            this.TWListePointCadeaux.ActiveLecture = false;
            this.TWListePointCadeaux.AllowDrop = true;
            this.TWListePointCadeaux.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TWListePointCadeaux.BackColor_ligne1 = Color.FromArgb(220, 232, 0xff);
            this.TWListePointCadeaux.BackColor_ligne2 = SystemColors.Window;
            this.TWListePointCadeaux.BCreer = null;
            this.TWListePointCadeaux.BModifier = null;
            this.TWListePointCadeaux.BSelect = null;
            this.TWListePointCadeaux.BSupprimer = null;
            this.TWListePointCadeaux.ColorDisable = SystemColors.GrayText;
            this.TWListePointCadeaux.ColorFondTotal = SystemColors.Window;
            this.TWListePointCadeaux.ColorGrille = Color.LightGray;
            this.TWListePointCadeaux.ColorPreSelectFond = Color.FromArgb(0xe9, 0xf2, 250);
            this.TWListePointCadeaux.ColorSelectContour = SystemColors.Highlight;
            this.TWListePointCadeaux.ColorSelectFond = Color.FromArgb(0xbd, 0xdb, 0xf8);
            this.TWListePointCadeaux.ColorTotal = SystemColors.WindowText;
            this.TWListePointCadeaux.Columns.AddRange(new BColumnHeader[] { this.bColumnHeader17, this.bColumnHeader10, this.bColumnHeader2 });
            this.TWListePointCadeaux.ForeColor_ligne1 = SystemColors.WindowText;
            this.TWListePointCadeaux.ForeColor_ligne2 = SystemColors.WindowText;
            this.TWListePointCadeaux.Location = new Point(0, 0);
            this.TWListePointCadeaux.Name = "TWListePointCadeaux";
            this.TWListePointCadeaux.Quarantaine = false;
            this.TWListePointCadeaux.SaisieBox = true;
            this.TWListePointCadeaux.SelectNiveauTree = 0;
            this.TWListePointCadeaux.Size = new Size(0x1a8, 0xaf);
            this.TWListePointCadeaux.TabIndex = 0;
            this.TWListePointCadeaux.TailleHeader = 20;
            this.TWListePointCadeaux.Tailleligne = 0x12;
            this.TWListePointCadeaux.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.TWListePointCadeaux, "");
            this.TWListePointCadeaux.TreeColumn = null;
            this.TWListePointCadeaux.TypeFormSaisie = "";
            this.TWListePointCadeaux.ValideEdit += new BListView.PEdit(this.TWListePointCadeaux_ValideEdit);
            this.bColumnHeader17.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader17.ColForeColor = Color.Black;
            this.bColumnHeader17.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader17.ForeColor = SystemColors.ControlText;
            this.bColumnHeader17.IconPackImg = null;
            this.bColumnHeader17.ListView = this.TWListePointCadeaux;
            this.bColumnHeader17.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader17.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader17.Text = "Libellé";
            this.bColumnHeader17.Width = 0x92;
            this.bColumnHeader10.ColAlign = ContentAlignment.MiddleRight;
            this.bColumnHeader10.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader10.ColForeColor = Color.Black;
            this.bColumnHeader10.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader10.ForeColor = SystemColors.ControlText;
            this.bColumnHeader10.FormatChamp = ColumnCasing.WordNCase;
            this.bColumnHeader10.IconPackImg = null;
            this.bColumnHeader10.ListView = this.TWListePointCadeaux;
            this.bColumnHeader10.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader10.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader10.Text = "Valeur en points";
            this.bColumnHeader10.Width = 100;
            this.bColumnHeader2.ColAlign = ContentAlignment.MiddleRight;
            this.bColumnHeader2.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader2.ColForeColor = Color.Black;
            this.bColumnHeader2.ColonneEdit = true;
            this.bColumnHeader2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader2.ForeColor = SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = ColumnCasing.Unite;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.TWListePointCadeaux;
            this.bColumnHeader2.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.bColumnHeader2.Text = "Nombre d'articles";
            this.bColumnHeader2.TypeSaisie = 1;
            this.bColumnHeader2.Width = 120;
            this.vGroupBox1.BackColor = SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Location = new Point(12, 12);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new Size(0x1ac, 0x2a);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            this.vLabel2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = SystemColors.Control;
            this.vLabel2.ForeColor = SystemColors.WindowText;
            this.vLabel2.Location = new Point(230, 0x10);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new Size(0x8b, 13);
            this.vLabel2.TabIndex = 1;
            this.vLabel2.Text = "Nombre de points dépensés";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = SystemColors.Control;
            this.vLabel1.ForeColor = SystemColors.WindowText;
            this.vLabel1.Location = new Point(6, 0x10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new Size(0x91, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Nombre de points sur la carte";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            base.AcceptButton = this.vValiditer;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.vCancel;
            base.ClientSize = new Size(0x1c8, 0x148);
            base.Controls.Add(this.vGroupBox1);
            base.Controls.Add(this.vTabControl1);
            base.Controls.Add(this.vValiditer);
            base.Controls.Add(this.vCancel);
            base.MinimumSize = new Size(0x1d0, 0x16a);
            base.Name = "GestionPoint";
            this.Text = "Gestion des points";
            this.vToolTip.SetToolTip(this, "");
            base.Load += new EventHandler(this.GestionPoint_Load);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage2.PerformLayout();
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the first gift row whose columns 4 and 5 equal the string forms of both ids, or
        /// -1 if either id is null or no row matches. reader_DatasTraitment fills those columns
        /// with no_critmod and no_libtaille.
        /// </summary>
        public int IndexReference(long? No_Critmod, long? No_LibTaille)
        {
            if (!(No_Critmod.HasValue && No_LibTaille.HasValue))
            {
                return -1;
            }
            for (int i = 0; i < this.TWListePointCadeaux.Items.Count; i++)
            {
                if ((No_Critmod.ToString() == ((string) this.TWListePointCadeaux.Items[i].data[4].donnee)) && (No_LibTaille.ToString() == ((string) this.TWListePointCadeaux.Items[i].data[5].donnee)))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// num is the typed voucher count, num2 the row's points per voucher and num3 its amount.
        /// The existing entry's Point is refreshed from the row, and its old share is taken out of
        /// totalPoint, which leaves the points of all the other entries.
        /// </summary>
        private void ListPointMontant_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            int num = Convert.ToInt32(this.ListPointMontant.ControlSaisies[1].Donnee);
            int num2 = Convert.ToInt32(this.ListPointMontant.Items[e.Ligne].data[1].donnee);
            decimal num3 = Convert.ToDecimal(this.ListPointMontant.Items[e.Ligne].data[0].donnee);
            int totalPoint = 0;
            TLigVte.TInfoCadeaux cadeaux = this._RechercheParMontant(num3, out totalPoint);
            if (cadeaux != null)
            {
                if (cadeaux.Point != num2)
                {
                    cadeaux.Point = num2;
                }
                totalPoint -= cadeaux.Point * cadeaux.Qte;
            }
            // Rejects the edit if the other entries plus num2 × num exceed the balance, and
            // restores the input to the row's current quantity. Example: balance 100, others 40,
            // 25 points each: 3 vouchers gives 115 and is rejected; 2 gives 90 and is accepted.
            if ((totalPoint + (num2 * num)) > (this._Carte.GetNPoint(this._DateVte, this._Debit.LigVteAvant) + this._N_Point))
            {
                this.ListPointMontant.ControlSaisies[1].Donnee = Convert.ToDecimal(this.ListPointMontant.Items[e.Ligne].data[2].donnee);
                e.Valide = false;
            }
            else
            {
                // A non-zero count creates or updates the amount entry, while zero removes it.
                // Either way, _PointDepencer becomes the other entries plus this entry's new
                // share.
                if (num != 0)
                {
                    if (cadeaux == null)
                    {
                        cadeaux = new TLigVte.TInfoCadeaux {
                            Montant = num3,
                            Point = num2,
                            Qte = num
                        };
                        // Keyed by num3.ToString(), so Load and _RechercheParMontant find it again
                        // under the same amount.
                        this._Apres.Add(num3.ToString(), cadeaux);
                    }
                    cadeaux.Qte = num;
                }
                else if (cadeaux != null)
                {
                    this._Apres.Remove(cadeaux.Montant.ToString());
                    cadeaux = null;
                }
                if (cadeaux != null)
                {
                    this._PointDepencer = totalPoint + (cadeaux.Point * cadeaux.Qte);
                }
                else
                {
                    this._PointDepencer = totalPoint;
                }
                this._AffichePointDepencer();
            }
        }

        /// <summary>
        /// Items is the collection passed as ContextDatas at Execute. CancelCheck runs for each row
        /// so that the progress source can stop a long read.
        /// </summary>
        private void reader_DatasTraitment(SQLReader Reader, SQLReaderResult SqlDataResult)
        {
            BListViewItemCollection items = (BListViewItemCollection) ((object[]) Reader.ContextDatas)[0];
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                BListViewItem item = new BListViewItem(6);
                List<string> list = new List<string>();
                // The label is assembled from the parts enabled in the TypeAffichageVte bit flags,
                // always in this order: model code, generic label, hierarchy, model label, then
                // size code in parentheses.
                if (((int)RepCommon.TypeAffichageVte.CodeModele & ParamVente.OptionVente.TypeAffichageVte) != 0)
                {
                    list.Add(SqlDataResult.DataReader.GetString(0).ToUpper());
                }
                if (((int)RepCommon.TypeAffichageVte.LibelleGenerique & ParamVente.OptionVente.TypeAffichageVte) != 0)
                {
                    list.Add(FormatString.Style(SqlDataResult.DataReader.GetString(1)));
                }
                if (((int)RepCommon.TypeAffichageVte.Hierarchie & ParamVente.OptionVente.TypeAffichageVte) != 0)
                {
                    list.Add(FormatString.SansChaineVide(new string[] { FormatString.Style(SqlDataResult.DataReader.GetString(3)), FormatString.Style(SqlDataResult.DataReader.GetString(4)), FormatString.Style(SqlDataResult.DataReader.GetString(5)), FormatString.Style(SqlDataResult.DataReader.GetString(6)) }));
                }
                if (((int)RepCommon.TypeAffichageVte.LibelleModele & ParamVente.OptionVente.TypeAffichageVte) != 0)
                {
                    list.Add(FormatString.Style(SqlDataResult.DataReader.GetString(2)));
                }
                if (((int)RepCommon.TypeAffichageVte.CodeTaille & ParamVente.OptionVente.TypeAffichageVte) != 0)
                {
                    list.Add(string.Format("({0})", SqlDataResult.DataReader.GetString(7).ToUpper()));
                }
                item.data[0].donnee = FormatString.SansChaineVide(list);
                // Column 9 is the selector's points expression; it is read as a string and
                // truncated to a whole number of points.
                item.data[1].donnee = Convert.ToInt32(Math.Truncate(StringSQL.SQLToDecimal(SqlDataResult.DataReader.GetString(9))));
                string cOL = SqlDataResult.DataReader.GetString(8);
                // The article number in column 3 is the key that ValideEdit uses to find and
                // create entries in _Apres.
                item.data[3].donnee = cOL;
                if (this._Apres.ContainsKey(cOL))
                {
                    item.data[2].donnee = this._Apres[cOL].Qte;
                }
                else
                {
                    item.data[2].donnee = 0;
                }
                item.data[4].donnee = SqlDataResult.DataReader.GetString(10);
                item.data[5].donnee = SqlDataResult.DataReader.GetString(11);
                items.Add(item);
            }
        }

        /// <summary>
        /// Locks on the form, as the Carte setter does, so the card cannot be swapped while its
        /// selectors are being enumerated.
        /// </summary>
        private void TWListePointCadeaux_AppelTraitement(Traitment Source, ProgressStats Stats, ref BListViewItem IndexDeSelection, BListViewItemCollection Items)
        {
            lock (this)
            {
                string cOMMAND = "";
                string magasin = (this._No_Magasin ?? "").Replace("'", "''");
                FrontEndFilterComponent component = new FrontEndFilterComponent();
                // Primes the filter component with the base query, with the points column set to
                // 0, before each selector's XML filter is applied.
                component.FilterQuery(string.Format("SELECT m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, a.no_article, {0}, a.no_critmod, a.no_libtaille  FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON (c.no_niveau1 = n1.no_niveau1) LEFT JOIN niveau2 AS n2 ON (c.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON (c.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON (c.no_niveau4 = n4.no_niveau4)", 0));
                foreach (TSelecteur selecteur in this._Carte.TypeCarte.Selecteurs)
                {
                    // Only selectors with Quarantaine 0 and type Travail contribute. Each one adds
                    // a SELECT whose points column is its own Donnee, restricted to this store
                    // and, when present, to its SQL filter.
                    if ((selecteur.Quarantaine == 0) && (selecteur.Type == TypeSelecteur.Travail))
                    {
                        component.XMLFilter = selecteur.ParamSelecteur;
                        string self = component.SQLFilter;
                        string str4 = "";
                        if (self != "")
                        {
                            str4 = string.Format("{0} WHERE {1} AND a.no_magasin = '{2}'", string.Format("SELECT m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, a.no_article, {0}, a.no_critmod, a.no_libtaille  FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON (c.no_niveau1 = n1.no_niveau1) LEFT JOIN niveau2 AS n2 ON (c.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON (c.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON (c.no_niveau4 = n4.no_niveau4)", selecteur.Donnee), self, magasin);
                        }
                        else
                        {
                            str4 = string.Format("{0} WHERE  a.no_magasin = '{1}'", string.Format("SELECT m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, a.no_article, {0}, a.no_critmod, a.no_libtaille  FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON (c.no_niveau1 = n1.no_niveau1) LEFT JOIN niveau2 AS n2 ON (c.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON (c.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON (c.no_niveau4 = n4.no_niveau4)", selecteur.Donnee), magasin);
                        }
                        if (cOMMAND == "")
                        {
                            cOMMAND = str4;
                        }
                        else
                        {
                            // Selectors are combined with UNION, so one article may come back once
                            // per selector whose points value differs.
                            cOMMAND = cOMMAND + " UNION " + str4;
                        }
                    }
                }
                // With no active selector, no query runs and the list stays empty.
                if (cOMMAND != "")
                {
                    SQLReader reader = new SQLReader(cOMMAND);
                    reader.DatasTraitment += new SQLReader.DataTraitmentEventHandler(this.reader_DatasTraitment);
                    reader.Execute(Source, new object[] { Items });
                }
            }
        }

        /// <summary>
        /// Same rules as the amount handler, keyed by article number instead. Nothing happens
        /// unless the input control validates, and in that case e.Valide is left unchanged.
        /// </summary>
        private void TWListePointCadeaux_ValideEdit(object sender, EventArgsEdit e)
        {
            if (this.TWListePointCadeaux.ControlSaisies[1].OnValidating())
            {
                int num = Convert.ToInt32(this.TWListePointCadeaux.ControlSaisies[1].Donnee);
                int num2 = Convert.ToInt32(this.TWListePointCadeaux.Items[e.Ligne].data[1].donnee);
                string str = Convert.ToString(this.TWListePointCadeaux.Items[e.Ligne].data[3].donnee);
                int totalPoint = 0;
                TLigVte.TInfoCadeaux cadeaux = this._RechercheParArticle(str, out totalPoint);
                if (cadeaux != null)
                {
                    if (cadeaux.Point != num2)
                    {
                        cadeaux.Point = num2;
                    }
                    totalPoint -= cadeaux.Point * cadeaux.Qte;
                }
                // Availability check against the same balance as the label. If it fails, the row's
                // current quantity is restored and the edit is refused.
                if ((totalPoint + (num2 * num)) > (this._Carte.GetNPoint(this._DateVte, this._Debit.LigVteAvant) + this._N_Point))
                {
                    this.TWListePointCadeaux.ControlSaisies[1].Donnee = Convert.ToDecimal(this.TWListePointCadeaux.Items[e.Ligne].data[2].donnee);
                    e.Valide = false;
                }
                else
                {
                    if (num != 0)
                    {
                        if (cadeaux == null)
                        {
                            cadeaux = new TLigVte.TInfoCadeaux {
                                No_Article = str,
                                Point = num2,
                                Qte = num
                            };
                            this._Apres.Add(str, cadeaux);
                        }
                        cadeaux.Qte = num;
                    }
                    else if (cadeaux != null)
                    {
                        // A quantity of zero removes the article entry, so Apres holds only
                        // articles actually chosen.
                        this._Apres.Remove(cadeaux.No_Article);
                        cadeaux = null;
                    }
                    if (cadeaux != null)
                    {
                        this._PointDepencer = totalPoint + (cadeaux.Point * cadeaux.Qte);
                    }
                    else
                    {
                        this._PointDepencer = totalPoint;
                    }
                    this._AffichePointDepencer();
                }
            }
        }

        private void vCancel_Click(object sender, EventArgs e)
        {
            // DialogResult is still the Cancel set in the constructor, so the caller keeps Avant
            // and should ignore Apres.
            base.Close();
        }

        private void vValiditer_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        public bool EnChequeCadeaux
        {
            get
            {
                return this.vCheckBox11.Checked;
            }
            set
            {
                this.vCheckBox11.Checked = value;
            }
        }

        /// <summary>
        /// Setting Avant stores the caller's dictionary and deep-clones it into _Apres, so
        /// cancelled edits never touch the caller's entries. It must be set before Load.
        /// </summary>
        public Dictionary<string, TLigVte.TInfoCadeaux> Avant
        {
            get
            {
                return this._Avant;
            }
            set
            {
                this._Avant = value;
                this._Apres = AutoObject.StaticClone(value) as Dictionary<string, TLigVte.TInfoCadeaux>;
            }
        }

        public LCarte Carte
        {
            get
            {
                return this._Carte;
            }
            // Removes the gift tab when no selector is active as Travail or when the card's option
            // has Cadeau off. The loop stops at the first active selector, so num is 0 or 1. The
            // cast requires OptionCarte to be a TPoint.
            set
            {
                lock (this)
                {
                    this._Carte = value;
                    int num = 0;
                    foreach (TSelecteur selecteur in this._Carte.TypeCarte.Selecteurs)
                    {
                        if ((selecteur.Quarantaine == 0) && (selecteur.Type == TypeSelecteur.Travail))
                        {
                            num++;
                            break;
                        }
                    }
                    if ((num == 0) || !((TDeclancheur) ((TPoint) this._Carte.TypeCarte.OptionCarte)).Cadeau)
                    {
                        this.vTabControl1.TabPages.Remove(this.vTabPage2);
                    }
                }
            }
        }

        /// <summary>
        /// Edited entries, meaningful to the caller only after the dialog closes with OK.
        /// </summary>
        public Dictionary<string, TLigVte.TInfoCadeaux> Apres
        {
            get
            {
                return this._Apres;
            }
        }

        public string No_Magasin
        {
            get
            {
                return this._No_Magasin;
            }
            set
            {
                this._No_Magasin = value;
            }
        }

        /// <summary>
        /// Extra points added to the card balance in the label and in every availability check.
        /// </summary>
        public int N_Point
        {
            get
            {
                return this._N_Point;
            }
            set
            {
                this._N_Point = value;
            }
        }
    }
}
