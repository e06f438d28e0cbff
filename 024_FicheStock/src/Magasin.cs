/*
 * Shows, for a set of models, a per-shop grid with one row per chosen quantity kind (orders,
 * receptions, stock, sales), one column per size and a total column. ContextControlChanged reads
 * the selected models and the tracking mode from the parent TabFicheStock, builds the quantity
 * columns of the query, and asks UpdateData to regenerate the list when the model filter changed.
 * As the browse reads each row, FormatDetail splits the shop's item into category rows. It fills
 * the size cell and the running total, and adds the quantity into per-size accumulators.
 * browse2_EventAvantGesliste clears those accumulators before each generation, and
 * browse2_ApresConstructionListe turns them into "Total magasins" rows at the top. The check boxes
 * choose the categories and the total, store the choice in the user's settings, and regenerate the
 * list once a first list exists.
 */
using Browse;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using AvForm.FormFlottante;
using System;
using VegaControl;
using TemplateObjet;
using Parametre;
using Listes;
using RepCommon;
using LoadResources;
using System.ComponentModel;
using TemplateObjet.ParamsControl;

namespace FicheStock
{
   /// <summary>
   /// Column 0 holds the shop, column 1 the category label and column 2 the total. The browse adds
   /// size columns after these, at index ordre + 2.
   /// </summary>
   class Magasin : TabForm
   {
      /// <summary>
      /// Set once the first list has been built. Until then the check box handlers only save their
      /// state, so restoring the boxes in Reception_Load does not regenerate the list.
      /// </summary>
      bool _Test = false;
      /// <summary>
      /// Model filter the list was last generated with. UpdateData compares against it, and
      /// emptying it forces the next UpdateData to regenerate.
      /// </summary>
      string _cacheRef = "";
      /// <summary>
      /// WHERE fragment limiting articles to the selected models, rebuilt each time the tab becomes
      /// visible. It stays empty until then, so UpdateData does nothing.
      /// </summary>
      string _baseQuery = "";

      /// <summary>
      /// Sums across all shops keyed by column index (ordre + 2): stock, qvt, cde and qlv in that
      /// order of fields. FormatDetail fills them and browse2_ApresConstructionListe reads them to
      /// build the total rows.
      /// </summary>
      Dictionary<long, long> _Stocks = new Dictionary<long, long>();
      Dictionary<long, long> _Ventes = new Dictionary<long, long>();
      Dictionary<long, long> _Commande = new Dictionary<long, long>();
      Dictionary<long, long> _Reception = new Dictionary<long, long>();

      Browse.Browse browse2;
      System.ComponentModel.Container components = null;
      private BrowseColumnHeader bMagasin;
      private BrowseColumnHeader bTag;
      public IModele infoModele1;
      private VPanel vPanel1;
      private VPanel vPanel2;
      private BrowseColumnHeader bTotal;
      private VCheckBox vCheckCde;
      private VCheckBox vCheckVte;
      private VCheckBox vCheckSto;
      private VCheckBox vCheckRec;
      private VCheckBox vCheckTotal;
      /// <summary>
      /// Shop number of the previous reader row. A different value means a new shop whose category
      /// rows must be created. It is reset to empty before each generation.
      /// </summary>
      string _No_Magasin = "";
      /// <summary>
      /// Four row styles keyed 0 Commandes, 1 Réceptions, 2 Ventes, 3 Stocks, the same key that
      /// SetColor receives.
      /// </summary>
      Dictionary<int, InfoStyle> _DicInfoStyle = new Dictionary<int, InfoStyle>();
      /// <summary>
      /// Guards the one-time subscription to the TabFicheStock info event.
      /// </summary>
      bool test = false;

      /// <summary>
      /// Index records the value, from 2 to 5, that SetColor writes into Apparence for keys 0 to 3.
      /// </summary>
      class InfoStyle
      {
         public BStyle Style = new BStyle();
         public int Index = 0;

         public InfoStyle()
         {
            Style.EcritureStyleDefaut = false;
         }
      }

      /// <summary>
      /// Tracking mode of the last visible refresh. A change empties _cacheRef, because the query
      /// columns differ even when the model filter does not.
      /// </summary>
      ModeleSuivi oldModeleSuivi = ModeleSuivi.VieTotal;

      /// <summary>
      /// Unit and sale size of the last reader row. The total rows are formatted with these values.
      /// </summary>
      RepCommon.SystemeMetrique _systememetrique = default(RepCommon.SystemeMetrique);
      int _tailleenvente = 1;



      public Magasin()
      {
         infoModele1 = new IModele();
         //
         // Requis pour la prise en charge du Concepteur Windows Forms
         //
         InitializeComponent();

         Browse.AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, "m");
         // The model info panel shows only while the form floats; see Reception_EventFlottant and
         // Reception_EventEncrage.
         vPanel1.Visible = false;
         vPanel1.Controls.Add(infoModele1);
         vPanel1.Height = infoModele1.Height + 4;
         infoModele1.Dock = DockStyle.Top;

         // FormatDetail runs for each reader row to spread its quantities onto the category rows.
         this.browse2.procGT = new Browse.PTransformeGT(this.FormatDetail);
         // Total rows carry a one-element shop cell, which PTransform shows as is.
         this.bMagasin.procStyle = new ProcedureFormatage.PTransform(PTransform);
         // Column 1 holds an { index, label } pair, and only the label is styled.
         this.bTag.procStyle = new ProcedureFormatage.PTransform(PTransform2);
         this.bTotal.procStyle = new ProcedureFormatage.PTransform(RepCommon.ProcedureFormatage.PSaisieMetrique);
         this.bTotal.FormatChamp = RepCommon.ColumnCasing.CASSQL;

         // l'incrémentation des styles est aussi utilisée pour la liste des couleurs dans le UpdateIU 

         browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();

         List<BStyle> tmpStyle = new List<BStyle>();

         // Count starts at 0, so the indices are 2, 3, 4 and 5, matching SetColor's Index + 2 for
         // keys 0 to 3.
         for (int i = 0; i < 4; i++)
         {
            InfoStyle tmpInfo = new InfoStyle();
            tmpInfo.Index = tmpStyle.Count + 2;
            tmpStyle.Add(tmpInfo.Style);
            _DicInfoStyle.Add(i, tmpInfo);
         }

         // Appended to the browse's style list. UpdateIU gives them their colors.
         this.browse2.StyleCase.AddRange(tmpStyle.ToArray());

      }
      
      /// <summary>
      /// A single value is the " Total magasins" label of a total row. A shop row passes the full
      /// values, which PMagasin formats.
      /// </summary>
      private string PTransform(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
      {
         if (Reader.Length == 1)
            return (string)Reader[0];
         else
            return RepCommon.ProcedureFormatage.PMagasin(UserParams, IDonneeTransform, Reader);
      }

      /// <summary>
      /// Reader[1] is the label half of the { index, label } pair written by FormatDetail and
      /// browse2_ApresConstructionListe.
      /// </summary>
      private string PTransform2(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
      {
         return TemplateObjet.API.FormatString.Style((string)Reader[1]);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Only a TabFicheStock context sets up the query. The quantity columns are rebuilt on every
      /// such call. The list is regenerated only while visible, and only when UpdateData sees a
      /// changed filter.
      /// </summary>
      public override void ContextControlChanged(Control ContextControl, bool IsVisible)
      {
         if (ContextControl is TabFicheStock)
         {
            TabFicheStock tff = ContextControl as TabFicheStock;

            // Subscribes only once. Without the flag, every context change would add another
            // handler.
            if (!test)
            {
               tff.EvEventInfo += (object sender, TabFicheStock.EventInfo e) =>
               {
                  infoModele1.ModifInfo(e.InfoCurrentModele);
                  browse2.Text = infoModele1.NomDuModele();
               };
                  
               
               test = true;
            }
            // Choix du mode de calcul
            //1 = vte total
            //2 = vte bloc collection
            //3 = vte depuis premiere date livraison de la collection

            string strProcVteBase = "a.stock, {1} as qvt, lt.ordre, a.cde, {0} as qlv, mo.unite, mo.tailleenvente, co.date_debut, a.no_critmod, co.no_collection";

            // Each mode supplies two expressions: the first fills qlv (delivered quantity), the
            // second qvt (sold quantity). VieTotal takes the article's own counters.
            switch ((ModeleSuivi)tff.vModeleSuivie.SelectedItem)
            {
               case ModeleSuivi.VieTotal:
                  browse2.SqlAddColSelect = string.Format(strProcVteBase, "a.qlv", "a.qvt");
                  break;
               // Sums deliveries and sales from the collection start date; deliveries also count
               // when their entry belongs to the collection. The inner Format copies each
               // subquery's literal {0} into the text. The outer Format then replaces both with
               // the shop filter, so each sum covers only articles of the row's shop.
               case ModeleSuivi.VieCollection:
                  browse2.SqlAddColSelect = string.Format(
                string.Format(
                    strProcVteBase,
                    "COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) " +
                    "LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} " +
                        "AND dm.flag_type <= 255 AND (em.date_ent >= co.date_debut or em.no_collection = co.no_collection)), 0)",

                    "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) " +
                    " LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} " +
                        "AND ev.date_vte >= co.date_debut), 0)"), " and aa.no_magasin = m.no_magasin");
                  break;
               // Like VieCollection, but the start is the earliest entry date of movements with
               // flag_type up to 63 for that model and size in the collection. That minimum is
               // taken across all shops, since its subquery has no shop filter.
               case ModeleSuivi.VieDateLivraison:
                  browse2.SqlAddColSelect = string.Format(
                string.Format(
                    strProcVteBase,
                    "COALESCE((SELECT SUM(dm.qt_liv) FROM detmvt AS dm LEFT JOIN ligmvt AS lm USING(no_ligmvt) LEFT JOIN entmvt AS em USING(no_entmvt) " +
                        "LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} " +
                        "AND dm.flag_type <= 255 AND em.date_ent >= (SELECT min(ed.date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) " +
                    "LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille AND dd.flag_type <= 63 and ed.no_collection = co.no_collection)), 0)",

                    "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) LEFT JOIN entvte AS ev USING(no_entvte) " +
                    " LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} " +
                        "AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd  LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) " +
                    "LEFT JOIN article AS aa USING(no_article) WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille " +
                        "AND dd.flag_type <= 63 and ed.no_collection = co.no_collection)), 0)"), " and aa.no_magasin = m.no_magasin");
                  break;
            }



            if (IsVisible)
            {
               // A mode change empties the cache, so UpdateData regenerates even when the models
               // are the same.
               if (this.oldModeleSuivi != (ModeleSuivi)tff.vModeleSuivie.SelectedItem)
               {
                  this.oldModeleSuivi = (ModeleSuivi)tff.vModeleSuivie.SelectedItem;
                  _cacheRef = "";

               }

               this.infoModele1.BrowseRef = tff.BrowseCritmod;

               // All selected models filter the rows.
               this._baseQuery = string.Format("a.no_critmod  IN({0})", StringSQL.GenerationIN(tff.GetNoCritmod()));

               // The size grid comes from the first selected model only.
               this.browse2.SqlWhereGT = string.Format("c.no_critmod = {0}", tff.GetNoCritmod()[0]);
               this.UpdateData();
            }
         }

         base.ContextControlChanged(ContextControl, IsVisible);

      }


      /// <summary>
      /// Regenerates only when a filter exists and differs from the last one used. For example,
      /// showing the tab again with the same models and mode finds _cacheRef equal to _baseQuery,
      /// and the current list is kept.
      /// </summary>
      void UpdateData()
      {
         string tmp = this._baseQuery;
         if (this._baseQuery != "" && this._cacheRef != tmp)
         {
            this.browse2.SqlAddWhere = tmp;
            this._cacheRef = tmp;
            this.browse2.GeneListe();
         }
      }


      #region Code généré par le Concepteur Windows Form

      /// <summary>
      /// This column order gives bMagasin index 0, bTag 1 and bTotal 2, which FormatDetail and the
      /// total rows rely on. ContextControlChanged replaces the SqlAddColSelect set here, and the
      /// constructor replaces NomDeSauveGarde. Ordering by shop, then size order, keeps each shop's
      /// rows together for FormatDetail.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Magasin));
         this.browse2 = new Browse.Browse();
         this.bMagasin = new Browse.BrowseColumnHeader();
         this.bTag = new Browse.BrowseColumnHeader();
         this.bTotal = new Browse.BrowseColumnHeader();
         this.vPanel1 = new VegaControl.VPanel();
         this.vPanel2 = new VegaControl.VPanel();
         this.vCheckTotal = new VegaControl.VCheckBox();
         this.vCheckVte = new VegaControl.VCheckBox();
         this.vCheckSto = new VegaControl.VCheckBox();
         this.vCheckRec = new VegaControl.VCheckBox();
         this.vCheckCde = new VegaControl.VCheckBox();
         this.vPanel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // browse2
         // 
         this.browse2.ActiveLecture = false;
         this.browse2.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
         this.browse2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
         this.browse2.BClone = null;
         this.browse2.BCreer = null;
         this.browse2.BLien = null;
         this.browse2.BModifier = null;
         this.browse2.BSelect = null;
         this.browse2.BSupprimer = null;
         this.browse2.ColorDisable = System.Drawing.SystemColors.GrayText;
         this.browse2.ColorFondTotal = System.Drawing.SystemColors.Window;
         this.browse2.ColorGrille = System.Drawing.Color.LightGray;
         this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
         this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
         this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
         this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
         this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMagasin,
            this.bTag,
            this.bTotal});
         this.browse2.CreeGT = true;
         this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
         this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
         this.browse2.FormatChamp = RepCommon.ColumnCasing.Standard;
         this.browse2.GuildBrowse = "{80A42EA0-B8A7-49C7-AA35-17AB0BCCA52C}";
         this.browse2.LinkedTabForms = null;
         this.browse2.Location = new System.Drawing.Point(0, 0);
         this.browse2.Metro = false;
         this.browse2.Name = "browse2";
         this.browse2.NomDeSauveGarde = "Fs Récaption détail";
         this.browse2.SelectNiveauTree = 0;
         this.browse2.Size = new System.Drawing.Size(782, 166);
         this.browse2.SqlAddColSelect = "a.stock, a.qvt, lt.ordre, a.cde, a.qlv, mo.unite, mo.tailleenvente";
         this.browse2.SqlAddOrder = "m.no_magasin, lt.ordre";
         this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
         this.browse2.SqlADispoGT = "c.t_dispo";
         this.browse2.SqlChampDeReference = "m.no_magasin";
         this.browse2.SqlChampGT = "lt.libelle";
         this.browse2.SqlDispoGT = "dp.dispo";
         this.browse2.SQLLien = "";
         this.browse2.SqlNoGT = "lt.no_grille_taille";
         this.browse2.SqlOrderGT = "lt.ordre";
         this.browse2.SqlPosGT = "lt.ordre";
         this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
         this.browse2.SupportLocalization = false;
         this.browse2.TabIndex = 0;
         this.browse2.TailleHeader = 20;
         this.browse2.Tailleligne = 18;
         this.browse2.TailleSupHeader = 20;
         this.vToolTip.SetToolTip(this.browse2, "");
         this.browse2.TreeColumn = null;
         this.browse2.TypeFormSaisie = "";
         this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
         this.browse2.EventAvantGesliste += new System.EventHandler(this.browse2_EventAvantGesliste);
         this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
         // 
         // bMagasin
         // 
         this.bMagasin.AutoGt = true;
         this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bMagasin.ColForeColor = System.Drawing.Color.Black;
         this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
         this.bMagasin.IconPackImg = null;
         this.bMagasin.ImageIndex = 0;
         this.bMagasin.ListView = this.browse2;
         this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bMagasin.Text = "Magasin";
         this.bMagasin.VideSiDouble = true;
         this.bMagasin.Width = 105;
         // 
         // bTag
         // 
         this.bTag.AutoGt = true;
         this.bTag.ChampSQL = "\'\'";
         this.bTag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bTag.ColForeColor = System.Drawing.Color.Black;
         this.bTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bTag.ForeColor = System.Drawing.SystemColors.ControlText;
         this.bTag.FormatChamp = RepCommon.ColumnCasing.CASVIRGULE;
         this.bTag.IconPackImg = null;
         this.bTag.ImageIndex = 0;
         this.bTag.ListView = this.browse2;
         this.bTag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.bTag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         // 
         // bTotal
         // 
         this.bTotal.AutoGt = true;
         this.bTotal.ChampSQL = "0";
         this.bTotal.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bTotal.ColForeColor = System.Drawing.Color.Black;
         this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
         this.bTotal.FormatChamp = RepCommon.ColumnCasing.Standard;
         this.bTotal.IconPackImg = null;
         this.bTotal.ListView = this.browse2;
         this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
         this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.bTotal.Text = "Total";
         this.bTotal.Width = 60;
         // 
         // vPanel1
         // 
         this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
         this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.vPanel1.Location = new System.Drawing.Point(0, 0);
         this.vPanel1.Name = "vPanel1";
         this.vPanel1.Size = new System.Drawing.Size(782, 37);
         this.vPanel1.TabIndex = 3;
         this.vToolTip.SetToolTip(this.vPanel1, "");
         // 
         // vPanel2
         // 
         this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
         this.vPanel2.Controls.Add(this.vCheckTotal);
         this.vPanel2.Controls.Add(this.vCheckVte);
         this.vPanel2.Controls.Add(this.vCheckSto);
         this.vPanel2.Controls.Add(this.vCheckRec);
         this.vPanel2.Controls.Add(this.vCheckCde);
         this.vPanel2.Controls.Add(this.browse2);
         this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.vPanel2.Location = new System.Drawing.Point(0, 37);
         this.vPanel2.Name = "vPanel2";
         this.vPanel2.Size = new System.Drawing.Size(782, 166);
         this.vPanel2.TabIndex = 4;
         this.vToolTip.SetToolTip(this.vPanel2, "");
         // 
         // vCheckTotal
         // 
         this.vCheckTotal.AutoSize = true;
         this.vCheckTotal.BackColor = System.Drawing.SystemColors.Control;
         this.vCheckTotal.ForeColor = System.Drawing.SystemColors.WindowText;
         this.vCheckTotal.ImageFromIconPack = null;
         this.vCheckTotal.Location = new System.Drawing.Point(623, 6);
         this.vCheckTotal.Name = "vCheckTotal";
         this.vCheckTotal.Size = new System.Drawing.Size(80, 17);
         this.vCheckTotal.TabIndex = 8;
         this.vCheckTotal.Text = "Totalisation";
         this.vToolTip.SetToolTip(this.vCheckTotal, "");
         this.vCheckTotal.UseVisualStyleBackColor = false;
         this.vCheckTotal.CheckedChanged += new System.EventHandler(this.vCheckTotal_CheckedChanged);
         // 
         // vCheckVte
         // 
         this.vCheckVte.AutoSize = true;
         this.vCheckVte.BackColor = System.Drawing.SystemColors.Control;
         this.vCheckVte.ForeColor = System.Drawing.SystemColors.WindowText;
         this.vCheckVte.ImageFromIconPack = null;
         this.vCheckVte.Location = new System.Drawing.Point(558, 6);
         this.vCheckVte.Name = "vCheckVte";
         this.vCheckVte.Size = new System.Drawing.Size(59, 17);
         this.vCheckVte.TabIndex = 7;
         this.vCheckVte.Text = "Ventes";
         this.vToolTip.SetToolTip(this.vCheckVte, "");
         this.vCheckVte.UseVisualStyleBackColor = false;
         this.vCheckVte.CheckedChanged += new System.EventHandler(this.vCheckVte_CheckedChanged);
         // 
         // vCheckSto
         // 
         this.vCheckSto.AutoSize = true;
         this.vCheckSto.BackColor = System.Drawing.SystemColors.Control;
         this.vCheckSto.ForeColor = System.Drawing.SystemColors.WindowText;
         this.vCheckSto.ImageFromIconPack = null;
         this.vCheckSto.Location = new System.Drawing.Point(493, 6);
         this.vCheckSto.Name = "vCheckSto";
         this.vCheckSto.Size = new System.Drawing.Size(59, 17);
         this.vCheckSto.TabIndex = 6;
         this.vCheckSto.Text = "Stocks";
         this.vToolTip.SetToolTip(this.vCheckSto, "");
         this.vCheckSto.UseVisualStyleBackColor = false;
         this.vCheckSto.CheckedChanged += new System.EventHandler(this.vCheckSto_CheckedChanged);
         // 
         // vCheckRec
         // 
         this.vCheckRec.AutoSize = true;
         this.vCheckRec.BackColor = System.Drawing.SystemColors.Control;
         this.vCheckRec.ForeColor = System.Drawing.SystemColors.WindowText;
         this.vCheckRec.ImageFromIconPack = null;
         this.vCheckRec.Location = new System.Drawing.Point(407, 6);
         this.vCheckRec.Name = "vCheckRec";
         this.vCheckRec.Size = new System.Drawing.Size(80, 17);
         this.vCheckRec.TabIndex = 5;
         this.vCheckRec.Text = "Réceptions";
         this.vToolTip.SetToolTip(this.vCheckRec, "");
         this.vCheckRec.UseVisualStyleBackColor = false;
         this.vCheckRec.CheckedChanged += new System.EventHandler(this.vCheckRec_CheckedChanged);
         // 
         // vCheckCde
         // 
         this.vCheckCde.AutoSize = true;
         this.vCheckCde.BackColor = System.Drawing.SystemColors.Control;
         this.vCheckCde.ForeColor = System.Drawing.SystemColors.WindowText;
         this.vCheckCde.ImageFromIconPack = null;
         this.vCheckCde.Location = new System.Drawing.Point(317, 6);
         this.vCheckCde.Name = "vCheckCde";
         this.vCheckCde.Size = new System.Drawing.Size(84, 17);
         this.vCheckCde.TabIndex = 4;
         this.vCheckCde.Text = "Commandes";
         this.vToolTip.SetToolTip(this.vCheckCde, "");
         this.vCheckCde.UseVisualStyleBackColor = false;
         this.vCheckCde.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
         // 
         // Magasin
         // 
         this.AutoScroll = true;
         this.Controls.Add(this.vPanel2);
         this.Controls.Add(this.vPanel1);
         this.FormHeight = 404;
         this.FormMinimumSize = new System.Drawing.Size(782, 203);
         this.FormSize = new System.Drawing.Size(782, 203);
         this.FormWidth = 448;
         this.MinimumSize = new System.Drawing.Size(782, 203);
         this.Name = "Magasin";
         this.NomDeSauveGarde = "";
         this.Size = new System.Drawing.Size(782, 203);
         this.Titre = "Magasins";
         this.vToolTip.SetToolTip(this, "");
         this.EvLoadConteneur += new System.EventHandler(this.Reception_Load);
         this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventEncrage);
         this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Reception_EventFlottant);
         this.vPanel2.ResumeLayout(false);
         this.vPanel2.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      /// <summary>
      /// Colors follow the style keys: Commandes takes Colors0, Réceptions Colors2, Ventes Colors3
      /// and Stocks Colors4.
      /// </summary>
      public override void UpdateIU(UserConfort UserConfort)
      {
         if (Params.DesignMode)
            return;
         base.UpdateIU(UserConfort);
         _DicInfoStyle[0].Style.SelectForeColor = Parametre.CurrentUser.Params.Graphs.Colors0;
         _DicInfoStyle[0].Style.ForeColor = Parametre.CurrentUser.Params.Graphs.Colors0;
         _DicInfoStyle[1].Style.SelectForeColor = Parametre.CurrentUser.Params.Graphs.Colors2;
         _DicInfoStyle[1].Style.ForeColor = Parametre.CurrentUser.Params.Graphs.Colors2;
         _DicInfoStyle[2].Style.SelectForeColor = Parametre.CurrentUser.Params.Graphs.Colors3;
         _DicInfoStyle[2].Style.ForeColor = Parametre.CurrentUser.Params.Graphs.Colors3;
         _DicInfoStyle[3].Style.SelectForeColor = Parametre.CurrentUser.Params.Graphs.Colors4;
         _DicInfoStyle[3].Style.ForeColor = Parametre.CurrentUser.Params.Graphs.Colors4;
      }

      /// <summary>
      /// Restores the choices; by default all four categories show and the total does not. Setting
      /// Checked fires the handlers, which save the value back but do not regenerate while _Test is
      /// false.
      /// </summary>
      private void Reception_Load(object sender, EventArgs e)
      {
         vCheckCde.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Commande", true);
         vCheckRec.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Reception", true);
         vCheckSto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Stock", true);
         vCheckVte.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Vente", true);
         vCheckTotal.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Affiche ligne", "Total", false);
      }

      /// <summary>
      /// Docked, the model info panel is hidden; floating, it is shown.
      /// </summary>
      private void Reception_EventEncrage(object sender, EventArgs e)
      {
         vPanel1.Visible = false;
      }

      private void Reception_EventFlottant(object sender, EventArgs e)
      {
         vPanel1.Visible = true;
      }



      /// <summary>
      /// Every size column the browse adds gets the same right alignment and metric formatting as
      /// the total column.
      /// </summary>
      private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
      {
         e.ColonneTaille.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
         e.ColonneTaille.procStyle = ProcedureFormatage.PSaisieMetrique;
         e.ColonneTaille.FormatChamp = RepCommon.ColumnCasing.CASSQL;
      }

      /// <summary>
      /// Called for each reader row, in shop then size order. A shop's first row reuses the
      /// browse's last item for the first checked category. Each further checked category gets a
      /// new item appended, with the shop cell copied. Later rows of the same shop find these rows
      /// at the end of items.
      /// </summary>
      private void FormatDetail(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
      {
         bool newEntreprise = false;
         // Placeholders, replaced below by the rows actually used.
         BListViewItem itemC = new BListViewItem(items[0].data.Length);
         BListViewItem itemA = new BListViewItem(items[0].data.Length);
         BListViewItem itemR = new BListViewItem(items[0].data.Length);
         BListViewItem itemV = new BListViewItem(items[0].data.Length);

         int nbcol = 0;

         if (vCheckCde.Checked)
         {
            nbcol++;
         }

         if (vCheckRec.Checked)
         {
            nbcol++;
         }

         if (vCheckSto.Checked)
         {
            nbcol++;
         }

         if (vCheckVte.Checked)
         {
            nbcol++;
         }



         // With no category checked nothing is written, and browse2_ApresConstructionListe then
         // clears the list.
         if (nbcol == 0)
         {
            return;
         }


         // New shop: the browse's last item holds this shop's cell in data[0].
         if (_No_Magasin != Reader.GetString(Reader.GetOrdinal("no_magasin")))
         {
            object TmpNex = items[items.Count - 1].data[0].donnee;

            // newEntreprise is still false for the first checked category, so that category takes
            // over the existing item. Every later category gets a fresh one.
            if (vCheckCde.Checked)
            {
               if (newEntreprise)
               {
                  itemC = new BListViewItem(items[0].data.Length);
                  // A new item starts with 0 in the slot past the columns, and with a total of 0
                  // that the sums below add to.
                  itemC.data[browse2.Columns.Count + 1].donnee = 0;
                  itemC.data[0].donnee = TmpNex;
                  itemC.data[2].donnee = new object[] { 0, "" };
                  items.Add(itemC);

                  // Colors are applied only when several categories share a shop.
                  if (nbcol > 1)
                     SetColor(itemC, 0);
               }
               else
                  itemC = items[items.Count - 1];


               // The first element of the pair is the category key; the label is translated.
               itemC.data[1].donnee = new object[] { 0, LoadPack.Translate("Commandes") };
               newEntreprise = true;
            }

            if (vCheckRec.Checked)
            {

               if (newEntreprise)
               {
                  itemR = new BListViewItem(items[0].data.Length);
                  itemR.data[browse2.Columns.Count + 1].donnee = 0;
                  itemR.data[0].donnee = TmpNex;
                  itemR.data[2].donnee = new object[] { 0, "" };
                  items.Add(itemR);

                  if (nbcol > 1)
                     SetColor(itemR, 1);
               }
               else
                  itemR = items[items.Count - 1];


               itemR.data[1].donnee = new object[] { 1, LoadPack.Translate("Réceptions") };
               newEntreprise = true;
            }

            if (vCheckSto.Checked)
            {

               if (newEntreprise)
               {
                  itemA = new BListViewItem(items[0].data.Length);
                  itemA.data[browse2.Columns.Count + 1].donnee = 0;
                  itemA.data[0].donnee = TmpNex;
                  itemA.data[2].donnee = new object[] { 0, "" };
                  items.Add(itemA);

                  // Stocks uses style key 3 and Ventes key 2, while their labels carry 2 and 3.
                  if (nbcol > 1)
                     SetColor(itemA, 3);
               }
               else
                  itemA = items[items.Count - 1];


               itemA.data[1].donnee = new object[] { 2, LoadPack.Translate("Stocks") };
               newEntreprise = true;
            }

            if (vCheckVte.Checked)
            {

               if (newEntreprise)
               {
                  itemV = new BListViewItem(items[0].data.Length);
                  itemV.data[browse2.Columns.Count + 1].donnee = 0;
                  itemV.data[0].donnee = TmpNex;
                  itemV.data[2].donnee = new object[] { 0, "" };
                  items.Add(itemV);

                  if (nbcol > 1)
                     SetColor(itemV, 2);
               }
               else
                  itemV = items[items.Count - 1];


               itemV.data[1].donnee = new object[] { 3, LoadPack.Translate("Ventes") };
               newEntreprise = true;
            }
         }
         else
         {
            // Same shop: walks back from the end in reverse append order. With Cde and Vte
            // checked, Ventes is items[Count-1] and Commandes is items[Count-2]. Here every row is
            // recolored, including the reused first one.
            int tmp = 1;

            if (vCheckVte.Checked)
            {
               itemV = items[items.Count - tmp];
               tmp++;
               if (nbcol > 1)
                  SetColor(itemV, 2);
            }

            if (vCheckSto.Checked)
            {
               itemA = items[items.Count - tmp];
               if (nbcol > 1)
                  SetColor(itemA, 3);
               tmp++;

            }

            if (vCheckRec.Checked)
            {
               itemR = items[items.Count - tmp];
               if (nbcol > 1)
                  SetColor(itemR, 1);
               tmp++;
            }

            if (vCheckCde.Checked)
            {
               itemC = items[items.Count - tmp];
               if (nbcol > 1)

                  SetColor(itemC, 0);
               tmp++;
            }
         }

         _No_Magasin = Reader.GetString(Reader.GetOrdinal("no_magasin"));

         // Column index of this size: ordre 1 maps to column 3, the first after the total.
         long pos = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("ordre"))) + 2;
         // A model without a size grid has no size columns (nor a size without ordre): its
         // quantities then go to the total alone. Past the size columns lie the reference and the
         // quarantine, never written here.
         bool enTaille = pos > 2 && pos < browse2.Columns.Count;
         // qlv feeds Réceptions, cde feeds Commandes, qvt feeds Ventes and stock feeds Stocks.
         long l1 = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qlv")));
         long l2 = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("cde")));
         long l3 = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("qvt")));
         long l4 = BListView.ConvertEntier(Reader.GetValue(Reader.GetOrdinal("stock")));

         // Overwritten on every row, so the total rows use the values of the last row read.
         this._systememetrique = (SystemeMetrique)Reader.GetValue(Reader.GetOrdinal("unite"));
         this._tailleenvente = (int)Reader.GetValue(Reader.GetOrdinal("tailleenvente"));


         long Tmp = 0;

         if (vCheckCde.Checked)
         {
            if (enTaille) itemC.data[pos].donnee = new object[] { l2, ConvertionMetrique.AfficheQte(_systememetrique, l2, _tailleenvente) };

            // Running total: sizes with 3 and then 5 ordered give 3, then 8, in column 2 of the
            // Commandes row.
            Tmp = Convert.ToInt64(((object[])itemC.data[2].Donnees)[0]) + l2;
            itemC.data[2].donnee = new object[] { Tmp, ConvertionMetrique.AfficheQte(_systememetrique, Tmp, _tailleenvente) };
         }

         if (vCheckRec.Checked)
         {
            if (enTaille) itemR.data[pos].donnee = new object[] { l1, ConvertionMetrique.AfficheQte(_systememetrique, l1, _tailleenvente) };

            Tmp = Convert.ToInt64(((object[])itemR.data[2].Donnees)[0]) + l1;
            itemR.data[2].donnee = new object[] { Tmp, ConvertionMetrique.AfficheQte(_systememetrique, Tmp, _tailleenvente) };
         }

         if (vCheckSto.Checked)
         {
            if (enTaille) itemA.data[pos].donnee = new object[] { l4, ConvertionMetrique.AfficheQte(_systememetrique, l4, _tailleenvente) };

            Tmp = Convert.ToInt64(((object[])itemA.data[2].Donnees)[0]) + l4;
            itemA.data[2].donnee = new object[] { Tmp, ConvertionMetrique.AfficheQte(_systememetrique, Tmp, _tailleenvente) };
         }

         if (vCheckVte.Checked)
         {
            if (enTaille) itemV.data[pos].donnee = new object[] { l3, ConvertionMetrique.AfficheQte(_systememetrique, l3, _tailleenvente) };
            Tmp = Convert.ToInt64(((object[])itemV.data[2].Donnees)[0]) + l3;
            itemV.data[2].donnee = new object[] { Tmp, ConvertionMetrique.AfficheQte(_systememetrique, Tmp, _tailleenvente) };
         }

         // All four kinds are summed whatever is checked, keyed by pos even when the size has no
         // column. This shares the lock with the reset in browse2_EventAvantGesliste.
         lock (this)
         {
            if (_Stocks.ContainsKey(pos))
               _Stocks[pos] += l4;
            else
               _Stocks.Add(pos, l4);

            if (_Ventes.ContainsKey(pos))
               _Ventes[pos] += l3;
            else
               _Ventes.Add(pos, l3);

            if (_Commande.ContainsKey(pos))
               _Commande[pos] += l2;
            else
               _Commande.Add(pos, l2);

            if (_Reception.ContainsKey(pos))
               _Reception[pos] += l1;
            else
               _Reception.Add(pos, l1);
         }
      }

      /// <summary>
      /// Styles every cell except the shop cell at index 0 with Index + 2, the StyleCase index set
      /// up in the constructor.
      /// </summary>
      private void SetColor(BListViewItem Items, int Index)
      {
         for (int i = 1; i < Items.data.Length; i++)
            Items.data[i].Apparence = Index + 2;

      }

      /// <summary>
      /// Runs before each generation. It empties the accumulators and the shop memory, so the first
      /// row read starts a new shop.
      /// </summary>
      private void browse2_EventAvantGesliste(object sender, EventArgs e)
      {
         lock (this)
         {
            _Stocks.Clear();
            _Ventes.Clear();
            _Commande.Clear();
            _Reception.Clear();
            _No_Magasin = "";
         }
      }

      /// <summary>
      /// Runs once the list is built: clears it when no category is checked, and adds the all-shop
      /// total rows when asked.
      /// </summary>
      private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
      {
         int nbcol = 0;

         if (vCheckCde.Checked)
         {
            nbcol++;
         }

         if (vCheckRec.Checked)
         {
            nbcol++;
         }

         if (vCheckSto.Checked)
         {
            nbcol++;
         }

         if (vCheckVte.Checked)
         {
            nbcol++;
         }


         if (nbcol == 0)
            browse2.Items.Clear();

         // Totals appear only when checked, and only when the list holds more rows than one shop's
         // nbcol category rows.
         if (browse2.Items.Count > nbcol && vCheckTotal.Checked)
         {
            // All four rows are built and colored; only the checked ones are inserted.
            BListViewItem itemV = new BListViewItem(browse2.Items[0].data.Length);
            SetColor(itemV, 2);
            BListViewItem itemA = new BListViewItem(browse2.Items[0].data.Length);
            SetColor(itemA, 3);
            BListViewItem itemC = new BListViewItem(browse2.Items[0].data.Length);
            SetColor(itemC, 0);
            BListViewItem itemR = new BListViewItem(browse2.Items[0].data.Length);
            SetColor(itemR, 1);

            // A size that has no column (a model without size grid) counts in the total alone, as
            // on the shop rows.
            long TmpStock = 0;

            foreach (KeyValuePair<long, long> KV in _Stocks)
            {
               TmpStock += KV.Value;
               // Only keys of real size columns get a cell, but every key counts in the total.
               if (KV.Key > 2 && KV.Key < browse2.Columns.Count) itemA.data[KV.Key].donnee = new object[] { KV.Value, ConvertionMetrique.AfficheQte(_systememetrique, KV.Value, _tailleenvente) };
            }
            itemA.data[2].donnee = new object[] { TmpStock, ConvertionMetrique.AfficheQte(_systememetrique, TmpStock, _tailleenvente) };


            long TmpVente = 0;

            foreach (KeyValuePair<long, long> KV in _Ventes)
            {
               TmpVente += KV.Value;
               if (KV.Key > 2 && KV.Key < browse2.Columns.Count) itemV.data[KV.Key].donnee = new object[] { KV.Value, ConvertionMetrique.AfficheQte(_systememetrique, KV.Value, _tailleenvente) };
            }
            itemV.data[2].donnee = new object[] { TmpVente, ConvertionMetrique.AfficheQte(_systememetrique, TmpVente, _tailleenvente) };


            long TmpCde = 0;

            foreach (KeyValuePair<long, long> KV in _Commande)
            {
               TmpCde += KV.Value;
               if (KV.Key > 2 && KV.Key < browse2.Columns.Count) itemC.data[KV.Key].donnee = new object[] { KV.Value, ConvertionMetrique.AfficheQte(_systememetrique, KV.Value, _tailleenvente) };
            }

            itemC.data[2].donnee = new object[] { TmpCde, ConvertionMetrique.AfficheQte(_systememetrique, TmpCde, _tailleenvente) };


            long TmpReception = 0;

            foreach (KeyValuePair<long, long> KV in _Reception)
            {
               TmpReception += KV.Value;
               if (KV.Key > 2 && KV.Key < browse2.Columns.Count) itemR.data[KV.Key].donnee = new object[] { KV.Value, ConvertionMetrique.AfficheQte(_systememetrique, KV.Value, _tailleenvente) };
            }

            itemR.data[2].donnee = new object[] { TmpReception, ConvertionMetrique.AfficheQte(_systememetrique, TmpReception, _tailleenvente) };

            // Same keys and labels as on the shop rows.
            itemA.data[1].donnee = new object[] { 2, LoadPack.Translate("Stocks") };
            itemV.data[1].donnee = new object[] { 3, LoadPack.Translate("Ventes") };
            itemC.data[1].donnee = new object[] { 0, LoadPack.Translate("Commandes") };
            itemR.data[1].donnee = new object[] { 1, LoadPack.Translate("Réceptions") };

            // A one-element cell, shown as is by PTransform.
            itemA.data[0].donnee = new object[] { LoadPack.Translate(" Total magasins") };
            itemV.data[0].donnee = new object[] { LoadPack.Translate(" Total magasins") };
            itemC.data[0].donnee = new object[] { LoadPack.Translate(" Total magasins") };
            itemR.data[0].donnee = new object[] { LoadPack.Translate(" Total magasins") };

            // Each row is inserted at index 0, Ventes first and Commandes last. This leaves them
            // on top as Commandes, Réceptions, Stocks, Ventes, the order of the shop rows.
            if (vCheckVte.Checked)
            {
               itemV.data[browse2.Columns.Count + 1].donnee = 0;
               browse2.Items.Insert(0, itemV);
            }

            if (vCheckSto.Checked)
            {
               itemA.data[browse2.Columns.Count + 1].donnee = 0;
               browse2.Items.Insert(0, itemA);
            }

            if (vCheckRec.Checked)
            {
               itemR.data[browse2.Columns.Count + 1].donnee = 0;
               browse2.Items.Insert(0, itemR);
            }

            if (vCheckCde.Checked)
            {
               itemC.data[browse2.Columns.Count + 1].donnee = 0;
               browse2.Items.Insert(0, itemC);
            }

         }
         // From now on, the check boxes regenerate the list.
         _Test = true;
      }

      /// <summary>
      /// The shop rows are built during generation, so a change regenerates the list. The choice is
      /// saved under the key that Reception_Load reads.
      /// </summary>
      private void vCheckBox1_CheckedChanged(object sender, EventArgs e)
      {

         if (_Test)
            browse2.GeneListe();
         Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Commande", vCheckCde.Checked);
      }

      private void vCheckRec_CheckedChanged(object sender, EventArgs e)
      {
         if (_Test)
            browse2.GeneListe();
         Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Reception", vCheckRec.Checked);
      }

      private void vCheckSto_CheckedChanged(object sender, EventArgs e)
      {
         if (_Test)
            browse2.GeneListe();
         Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Stock", vCheckSto.Checked);
      }

      private void vCheckVte_CheckedChanged(object sender, EventArgs e)
      {
         if (_Test)
            browse2.GeneListe();
         Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Vente", vCheckVte.Checked);
      }

      /// <summary>
      /// Totals are built only in browse2_ApresConstructionListe, so toggling them needs a full
      /// regeneration.
      /// </summary>
      private void vCheckTotal_CheckedChanged(object sender, EventArgs e)
      {
         if (_Test)
            browse2.GeneListe();
         Parametre.CurrentUser.ConfortParams.SetParam("Affiche ligne", "Total", vCheckTotal.Checked);
      }


   }
}
