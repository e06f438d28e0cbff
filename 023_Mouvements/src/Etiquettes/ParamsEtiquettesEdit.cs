/*
 * XML-serializable label print settings, plus a label edition form specialized for movements. The
 * sort order is kept as a '*'-separated string of enum integers: GetTri parses it and SetTri
 * writes it back. The form subclass sets the line type, slip type, title and SQL FROM clause used
 * by its base.
 */
using AvForm;
using EditionsSpec;
using EditionsSpec.Etiquettes;
using LienSGBDM;
using RepCommon;
using RepGestionBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TemplateObjet;
using logger;
using VegaControl;
using VReport;

namespace Mouvements.Etiquettes
{
    public class ParamsEtiquettesEdit : SerializableXml<ParamsEtiquettesEdit>
    {
        public PlancheEtiquettesOptions PlancheOptions = (PlancheEtiquettesOptions)8;
        public string NoEtiquette = "";
        public string NoEtiquette2 = "";
        public string StringTri = "0*4*1";
        public bool AllTypes = true;
        public int DecalageColonne = 0;
        public int DecalageLigne = 0;

        /// <summary>
        /// Parses StringTri into sort keys; "0*4*1" yields three values cast from 0, 4 and 1. Empty
        /// pieces are dropped, so "" gives an empty array. A non-numeric piece or a null string
        /// falls back to the three default keys and stores them through SetTri.
        /// </summary>
        public SortEtiquettesStock[] GetTri()
        {
            try
            {
                string[] s = StringTri.Split(new char[] {'*'}, StringSplitOptions.RemoveEmptyEntries);
                List<SortEtiquettesStock> l = new List<SortEtiquettesStock>();

                foreach (string s1 in s)
                {
                    l.Add((SortEtiquettesStock)int.Parse(s1));
                }

                return l.ToArray();
            }
            catch
            {
                SortEtiquettesStock[] sorts = new SortEtiquettesStock[] { SortEtiquettesStock.NoContener, SortEtiquettesStock.MaxLastDate, SortEtiquettesStock.NoArticle };
                SetTri(sorts);
                return sorts;
            }
        }

        /// <summary>
        /// Joins the integer values with '*'; no arguments gives "".
        /// </summary>
        public void SetTri(params SortEtiquettesStock[] Args)
        {
            StringBuilder sb = new StringBuilder();

            foreach (SortEtiquettesStock s1 in Args)
            {
                if (sb.Length > 0)
                    sb.Append("*");
                sb.Append(((int)s1).ToString());
            }

            StringTri = sb.ToString();
        }
    }

    class UIEtiquettesLivEdit : UIEtiquettesEdit
    {
        private System.ComponentModel.IContainer components;

        #region Constructeur

        public UIEtiquettesLivEdit()
        {
            InitTypeBon();
        }
        #endregion


        /// <summary>
        /// Line type handed to the base form's line selection.
        /// </summary>
        protected override int GetTypeSelectLigne()
        {
            return (int)DocumentListeLigneType.MouvementS;
        }

        /// <summary>
        /// Sets movement type, title and a FROM clause over article, critmod, modele and entmvt
        /// before the base setup runs.
        /// </summary>
        protected override void InitTypeBon()
        {
            this.uiBonSelecteur1.TypeBon = TypeBon.Mouvement;
            this.Text = LoadResources.LoadPack.Translate("Edition des étiquettes de mouvements");
            extractComponent1.FilterQuery("FROM article, critmod, modele, entmvt");
            base.InitTypeBon();
        }





        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Text = "UIEtiquettesCdeEdit";
        }
    }

    
}
