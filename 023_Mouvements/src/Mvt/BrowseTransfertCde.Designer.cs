#region using

using Listes;
using RepCommon;

using System;
using System.Drawing;

using Browse;
using LoadResources;

#endregion

namespace Mouvements.Mvt
{
    partial class BrowseTransfertCde
    {
        private void InitializeComponent()
        {
            this.bTotal = new Listes.BColumnHeader();
            this.bLibelle = new Listes.BColumnHeader();
            this.bMagasin = new Listes.BColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMagasin,
            this.bLibelle,
            this.bTotal});
            this.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2,
            this.bStyle3});
            this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ColForeColor = System.Drawing.Color.Black;
            this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMagasin.IconPackImg = null;
            this.bMagasin.ListView = this;
            this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMagasin.Text = "Magasins";
            this.bMagasin.Width = 60;
            this.bMagasin.FormatChamp = RepCommon.ColumnCasing.Check;
            this.bMagasin.AutoTrie = false;
            this.bMagasin.VideSiDouble = true;
            this.bTotal.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ColForeColor = System.Drawing.Color.Black;
            this.bTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTotal.IconPackImg = null;
            this.bTotal.ListView = this;
            this.bTotal.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTotal.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTotal.Text = "Total";
            this.bTotal.Width = 60;
            this.bTotal.FormatChamp = RepCommon.ColumnCasing.Check;
            this.bTotal.AutoTrie = false;
            this.bLibelle.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.ColForeColor = System.Drawing.Color.Black;
            this.bLibelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelle.IconPackImg = null;
            this.bLibelle.ListView = this;
            this.bLibelle.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelle.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelle.Width = 120;
            this.bLibelle.AutoTrie = false;
            this.bLibelle.FormatChamp = RepCommon.ColumnCasing.Texte;
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.ColorStyleBackDefaut = false;
            this.bStyle1.ColorStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.ColorStyleBackDefaut = false;
            this.bStyle2.ColorStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.ColorStyleBackDefaut = false;
            this.bStyle3.ColorStyleDefaut = false;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
            this.ColumnMove = false;
            this.HeaderCliquable = false;
            this.HyperSelection = false;
            this.SaisieBox = true;
            this.UneLigneSur_2 = false;

        }

        private BColumnHeader bLibelle;
        private BColumnHeader bTotal;
        private BColumnHeader bMagasin;
        private BStyle bStyle1;
        private BStyle bStyle2;
        private BStyle bStyle3;

        public void AfficheGt(System.Collections.Generic.List<norteRo.Metier.Mouvement.MetierMvt.MvtTaille> Tailles)
        {
            BeginUpdate();
            try
            {
                for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                {
                    string libTaille = Tailles[i].libTaille;

                    _ListeTaille[i].Tag = Tailles[i];
                    _ListeTaille[i].Text = libTaille.ToUpper();

                    if (libTaille == "")
                    {
                        _ListeTaille[i].NonVisible = true;
                        _ListeTaille[i].ColonneEdit = false;
                    }
                    else
                    {
                        if (Tailles[i].ADispo)
                        {
                            if ((int)Tailles[i].Dispo >= -1)
                            {
                                _ListeTaille[i].ImageIndex = (int)Tailles[i].Dispo + 3;
                                _ListeTaille[i].NonVisible = false;
                                _ListeTaille[i].Montrer();
                                _ListeTaille[i].ColonneEdit = true;
                                _ListeTaille[i].InfoToolTip = ListeAvecBouton.ChampsGrille.InfoBulle((int)Tailles[i].DispoVrac
                                                                                                , (int)Tailles[i].DispoPack
                                                                                                , Tailles[i].DateDispoVrac
                                                                                                , Tailles[i].DateDispoPack
                                                                                                , Tailles[i].DateMEP
                                                                                                , Tailles[i].VracTaille);
                            }
                            else
                            {
                                _ListeTaille[i].ImageIndex = -1;
                                _ListeTaille[i].NonVisible = true;
                                _ListeTaille[i].Cacher();
                                _ListeTaille[i].ColonneEdit = true;
                            }
                        }
                        else
                        {
                            _ListeTaille[i].NonVisible = false;
                            _ListeTaille[i].ImageIndex = -1;
                            _ListeTaille[i].Montrer();
                            _ListeTaille[i].InfoToolTip = "";
                            _ListeTaille[i].ColonneEdit = true;
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
