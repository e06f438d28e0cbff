/*
 * Shows a grid of models with their purchase price, coefficient and sale price, drawn from the
 * detail rows of a chosen set of headers. The parameterless constructor builds the controls and
 * applies the model column formats. The second constructor then fills in the grid's query: the
 * filter, an extra selected column and the join chain. The table and column names in that query
 * are built from the Type suffix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RepCommon;
using VegaControl;
using AvForm;
using Browse;

namespace Mouvements
{
    public class SaisiePrix : VForm
    {
        IContainer components;
        Browse.Browse browse1;
        VButton vButtonFermer;
        VButton vButtonCloturer;
        BrowseColumnHeader bCodeModele;
        BrowseColumnHeader bMarque;
        BrowseColumnHeader bRfs;
        BrowseColumnHeader bTaille;
        BrowseColumnHeader bPa;
        BrowseColumnHeader bCoef;
        BrowseColumnHeader bPv;

        public SaisiePrix()
        {
            InitializeComponent();

            // On applique les styles de browse Modele
            AutoFormat.ForceFormat(bCodeModele, FormatHeaderType.CodeModele, new string[] { "m", "c", "n1", "n2", "n3", "n4" });
            AutoFormat.ForceFormat(bMarque, FormatHeaderType.Marque, new string[] { "ma" });
            // The column is formatted before it is hidden, so it keeps its setup if it is shown
            // again.
            bMarque.Cacher();
            AutoFormat.ForceFormat(bRfs, FormatHeaderType.RayonFamilleSousFamille, new string[] { "rf" });
            bRfs.Cacher();
        }

        /// <summary>
        /// Affiche la liste sous forme de requête
        /// </summary>
        /// <param name="noEnts">Liste des no des entêtes pour lesquels afficher le détail</param>
        public SaisiePrix(string Type, List<long> noEnts) : this()
        {
            // The column name is built from Type; for example, a Type of "x" filters on l.no_entx.
            browse1.SqlAddWhere = $"l.no_ent{Type} IN({StringSQL.GenerationIN(noEnts)})";
            // Adds, for each grid row, an array of the detail numbers behind it.
            browse1.SqlAddColSelect = $"ARRAY_ACCUM(no_det{Type})";
            // Column SQL set in InitializeComponent reads the aliases d and mg, so those joins
            // must stay. The Replace calls make every line ending CRLF, whatever the source file
            // uses.
            browse1.SqlAddTable = $@"modele as m
LEFT JOIN critmod AS c USING(no_modele) 
LEFT JOIN niveau1 as n1 USING(no_niveau1)
LEFT JOIN niveau2 as n2 USING(no_niveau2)
LEFT JOIN niveau3 as n3 USING(no_niveau3)
LEFT JOIN niveau4 as n4 USING(no_niveau4)
LEFT JOIN marque as ma USING(no_marque)
LEFT JOIN classification as rf USING(no_classification)
LEFT JOIN lig{Type} as l USING(no_critmod)
LEFT JOIN ent{Type} as e USING(no_ent{Type})
LEFT JOIN magasin as mg USING(no_magasin)
LEFT JOIN det{Type} as d USING(no_lig{Type})".Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        private void vButtonFermer_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Code généré par le concepteur Windows Form
        /// <summary>
        /// Nettoyage des ressources utilisées.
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
        /// Coefficient is sale price over purchase price, with the store's enpvht choosing pvht or
        /// pv; for example, 30 over 12 gives 2.5.
        /// </summary>
        private void InitializeComponent()
        {
            this.vButtonFermer = new VegaControl.VButton();
            this.vButtonCloturer = new VegaControl.VButton();
            this.browse1 = new Browse.Browse();
            this.bCodeModele = new Browse.BrowseColumnHeader();
            this.bMarque = new Browse.BrowseColumnHeader();
            this.bRfs = new Browse.BrowseColumnHeader();
            this.bTaille = new Browse.BrowseColumnHeader();
            this.bPa = new Browse.BrowseColumnHeader();
            this.bCoef = new Browse.BrowseColumnHeader();
            this.bPv = new Browse.BrowseColumnHeader();
            this.SuspendLayout();
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonFermer.IconSize = 32;
            this.vButtonFermer.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonFermer.ImageFromIconPack = "Fermer";
            this.vButtonFermer.Location = new System.Drawing.Point(652, 422);
            this.vButtonFermer.MultiLineLabel = true;
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.Size = new System.Drawing.Size(143, 23);
            this.vButtonFermer.TabIndex = 5;
            this.vButtonFermer.Text = "&Fermer sans clôturer";
            this.vToolTip.SetToolTip(this.vButtonFermer, "");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vButtonCloturer
            // 
            this.vButtonCloturer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vButtonCloturer.IconSize = 32;
            this.vButtonCloturer.ImageAlign = ContentAlignment.MiddleLeft;
            this.vButtonCloturer.ImageFromIconPack = "Appliquer";
            this.vButtonCloturer.Location = new System.Drawing.Point(571, 422);
            this.vButtonCloturer.MultiLineLabel = true;
            this.vButtonCloturer.Name = "vButtonCloturer";
            this.vButtonCloturer.Size = new System.Drawing.Size(75, 23);
            this.vButtonCloturer.TabIndex = 4;
            this.vButtonCloturer.Text = "Clô&turer";
            this.vToolTip.SetToolTip(this.vButtonCloturer, "Valide les réceptions, il ne sera plus possible de les modifier.");
            this.vButtonCloturer.UseVisualStyleBackColor = true;
            // 
            // browse1
            // 
            this.browse1.ActiveGroupeBy = true;
            this.browse1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.browse1.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            this.browse1.BackColor_ligne2 = SystemColors.Window;
            this.browse1.BClone = null;
            this.browse1.BCreer = null;
            this.browse1.BLien = null;
            this.browse1.BModifier = null;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = null;
            this.browse1.ColorDisable = SystemColors.GrayText;
            this.browse1.ColorFondTotal = SystemColors.Window;
            this.browse1.ColorGrille = Color.LightGray;
            this.browse1.ColorPreSelectFond = Color.FromArgb(233,242,250);
            this.browse1.ColorSelectContour = SystemColors.Highlight;
            this.browse1.ColorSelectFond = Color.FromArgb(189,219,248);
            this.browse1.ColorTotal = SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bCodeModele,
            this.bMarque,
            this.bRfs,
            this.bTaille,
            this.bPa,
            this.bCoef,
            this.bPv});
            this.browse1.ForeColor_ligne1 = SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = SystemColors.WindowText;
            this.browse1.GuidBrowse = "{F8CF028C-5257-4714-9273-2272141E2EA7}";
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(5, 5);
            this.browse1.Metro = false;
            this.browse1.Name = "browse1";
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(790, 411);
            this.browse1.SQLLien = "";
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse1, "");
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            // 
            // bCodeModele
            // 
            this.bCodeModele.AutoGt = true;
            this.bCodeModele.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCodeModele.ColForeColor = Color.Black;
            this.bCodeModele.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCodeModele.ForeColor = SystemColors.ControlText;
            this.bCodeModele.IconPackImg = null;
            this.bCodeModele.ListView = this.browse1;
            this.bCodeModele.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bCodeModele.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCodeModele.Width = 180;
            // 
            // bMarque
            //
            this.bMarque.AutoGt = true;
            this.bMarque.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ColForeColor = Color.Black;
            this.bMarque.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ForeColor = SystemColors.ControlText;
            this.bMarque.IconPackImg = null;
            this.bMarque.ListView = this.browse1;
            this.bMarque.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bMarque.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.Width = 90;
            // 
            // bRfs
            //
            this.bRfs.AutoGt = true;
            this.bRfs.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.ColForeColor = Color.Black;
            this.bRfs.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.ForeColor = SystemColors.ControlText;
            this.bRfs.IconPackImg = null;
            this.bRfs.ListView = this.browse1;
            this.bRfs.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bRfs.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bRfs.Width = 120;
            // 
            // bTaille
            // 
            this.bTaille.AutoGt = true;
            this.bTaille.ChampSQL = "''";
            this.bTaille.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ColForeColor = Color.Black;
            this.bTaille.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.ForeColor = SystemColors.ControlText;
            this.bTaille.FormatChamp = ColumnCasing.Text;
            this.bTaille.IconPackImg = null;
            this.bTaille.ListView = this.browse1;
            this.bTaille.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bTaille.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bTaille.Text = "Information";
            this.bTaille.Width = 60;
            // 
            // bPa
            // 
            this.bPa.AutoGt = true;
            this.bPa.ChampSQL = "d.pa";
            this.bPa.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ColForeColor = Color.Black;
            this.bPa.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ForeColor = SystemColors.ControlText;
            this.bPa.FormatChamp = ColumnCasing.Prix;
            this.bPa.IconPackImg = null;
            this.bPa.ListView = this.browse1;
            this.bPa.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bPa.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPa.Text = "Prix d'achat";
            this.bPa.Width = 60;
            // 
            // bCoef
            // 
            this.bCoef.AutoGt = true;
            this.bCoef.ChampSQL = "SDIV(CASE WHEN mg.enpvht THEN d.pvht ELSE d.pv END, d.pa)";
            this.bCoef.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCoef.ColForeColor = Color.Black;
            this.bCoef.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCoef.ForeColor = SystemColors.ControlText;
            this.bCoef.FormatChamp = ColumnCasing.Prix;
            this.bCoef.IconPackImg = null;
            this.bCoef.ListView = this.browse1;
            this.bCoef.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bCoef.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bCoef.Text = "Coefficient";
            this.bCoef.Width = 60;
            // 
            // bPv
            // 
            this.bPv.AutoGt = true;
            this.bPv.ChampSQL = "CASE WHEN mg.enpvht THEN d.pvht ELSE d.pv END";
            this.bPv.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ColForeColor = Color.Black;
            this.bPv.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPv.ForeColor = SystemColors.ControlText;
            this.bPv.FormatChamp = ColumnCasing.Prix;
            this.bPv.IconPackImg = null;
            this.bPv.ListView = this.browse1;
            this.bPv.MargeColumn = new Rectangle(0, 0, 0, 0);
            this.bPv.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bPv.Text = "Prix de vente boutique";
            this.bPv.Width = 60;
            // 
            // SaisiePrix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vButtonCloturer);
            this.Controls.Add(this.browse1);
            this.Name = "SaisiePrix";
            this.Text = "Saisie des prix";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
