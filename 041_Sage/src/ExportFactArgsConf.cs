/*
 * Edits the arguments of the scheduled invoice export task inside a Windows Forms control.
 * LoadFromString parses the task's XML into _Args, or starts from default arguments when the XML
 * is empty or null. It then pushes the invoice filter, the message settings and the article
 * designation choices into the child controls. SaveToString reads those controls back into the
 * same _Args object and serializes it. SaveToString therefore needs a prior LoadFromString call,
 * because only that call sets _Args.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LanveTo;
using CronDesigner.LocalControls;
using Filters;
using Filters.Extractor.Filters;
using ExtractionWindow;
using LoadResources;
using norreTra;
using TemplateObjet;
using VegaControl;

#endregion

namespace Sage
{
    /// <summary>
    /// Configuration control for the invoice export task.
    /// </summary>
    public class ExportFactArgsConf : VUserControl,
                                      RepGestionBase.Utilitaire.TacheCron.ICronConfControl
    {
        /// <summary>
        /// Nom du type de ce contrôle, que l'entrée de la tâche (PluginSage) donne au concepteur des tâches.
        /// </summary>
        public const string XCLIENTARG_ARGTYPENAME2 = "Sage.ExportFactArgsConf, Sage";

        #region Constructeurs

        public ExportFactArgsConf()
        {
            InitializeComponent();

            controlListDesignArt.Title = "Désignation des articles".Translate();
            // The list offers every value of the SageArtDesign enum as a selectable designation
            // format.
            controlListDesignArt.SetDatas(Enum.GetValues(typeof(SageArtDesign)));
            controlListDesignArt.ActiveSorting();

            frontEndFilterComponent1.FilterQuery(SageCHEN.FilterQuery);
            frontEndFilterComponent1.AddImpossibleExtraction(new[] { "Magasin", "Societe" });
        }

        #endregion

        #region Implémentation ICronConfControl

        public void LoadFromString(string XML)
        {
            _Args = null;
            if (XML != "" && XML != null)
                _Args = SerializableXml<TacheExportFactArgs>.LoadFromXMLWithError(XML);
            else
                _Args = new TacheExportFactArgs();
            // A null filter is turned into an empty string before it reaches the filter component.
            if (_Args.FilterFact == null)
                _Args.FilterFact = "";
            frontEndFilterComponent1.XMLFilter = _Args.FilterFact;
            workResultMessageEdit1.SetValue(_Args);
            controlListDesignArt.RawValue = _Args.DesignArt;
        }

        /// <summary>
        /// Intentionally empty: all settings are written back through SaveToString.
        /// </summary>
        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            _Args.FilterFact = frontEndFilterComponent1.XMLFilter;
            workResultMessageEdit1.GetValue(_Args);
            // RawValue holds plain objects, so each selected item is cast back to SageArtDesign;
            // the array keeps the list's order.
            var designs = new List<SageArtDesign>();
            foreach (SageArtDesign v in controlListDesignArt.RawValue)
                designs.Add(v);
            _Args.DesignArt = designs.ToArray();
            return _Args.ToXml();
        }

        #endregion

        #region Objets privés

        /// <summary>
        /// Holds the state shared between LoadFromString and SaveToString; it stays null until
        /// LoadFromString runs.
        /// </summary>
        private TacheExportFactArgs _Args;

        #endregion

        #region Désigner généré

        /// <summary> 
        /// Required  for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportFactArgsConf));
            vButtonFiltre = new FiltreBouton();
            frontEndFilterComponent1 = new FrontEndFilterComponent(components);
            vLabel1 = new VLabel();
            vLabel2 = new VLabel();
            controlListDesignArt = new ControlList();
            workResultMessageEdit1 = new UMessageModeleConf();
            SuspendLayout();
            // 
            // vButtonFiltre
            // 
            vButtonFiltre.BackColor = System.Drawing.SystemColors.Control;
            vButtonFiltre.ButtonType = FiltreBouton.FilterButtonType.Condition;
            vButtonFiltre.FilterComponent = frontEndFilterComponent1;
            vButtonFiltre.Location = new System.Drawing.Point(122, 6);
            vButtonFiltre.Name = "vButtonFiltre";
            vButtonFiltre.Size = new System.Drawing.Size(107, 31);
            vButtonFiltre.TabIndex = 2;
            // 
            // frontEndFilterComponent1
            // 
            frontEndFilterComponent1.IncludeQuarantineDatas = QuarantineState.Exclusive;
            frontEndFilterComponent1.Name_OwnedFilter = "";
            frontEndFilterComponent1.No_OwnedFilter = "";
            frontEndFilterComponent1.XMLFilter = "";
            // 
            // vLabel1
            // 
            vLabel1.AutoSize = true;
            vLabel1.Location = new System.Drawing.Point(3, 15);
            vLabel1.Name = "vLabel1";
            vLabel1.Size = new System.Drawing.Size(98, 13);
            vLabel1.TabIndex = 5;
            vLabel1.Text = "Factures à exporter";
            // 
            // vLabel2
            // 
            vLabel2.AutoSize = true;
            vLabel2.Location = new System.Drawing.Point(3, 40);
            vLabel2.Name = "vLabel2";
            vLabel2.Size = new System.Drawing.Size(178, 13);
            vLabel2.TabIndex = 6;
            vLabel2.Text = "Format de la désignation des articles";
            // 
            // controlListDesignArt
            // 
            controlListDesignArt.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            controlListDesignArt.BackColor = System.Drawing.SystemColors.Control;
            controlListDesignArt.Location = new System.Drawing.Point(6, 56);
            controlListDesignArt.MinimumSize = new System.Drawing.Size(0, 104);
            controlListDesignArt.Name = "controlListDesignArt";
            controlListDesignArt.Order = ((IEnumerable<KeyValuePair<object, bool>>)(resources.GetObject("controlListDesignArt.Order")));
            controlListDesignArt.RawValue = new object[0];
            controlListDesignArt.Size = new System.Drawing.Size(424, 123);
            controlListDesignArt.TabIndex = 7;
            controlListDesignArt.Title = "Désignation";
            controlListDesignArt.Value = "";
            // 
            // workResultMessageEdit1
            // 
            workResultMessageEdit1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            workResultMessageEdit1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            workResultMessageEdit1.Location = new System.Drawing.Point(6, 185);
            workResultMessageEdit1.Name = "workResultMessageEdit1";
            workResultMessageEdit1.Size = new System.Drawing.Size(424, 267);
            workResultMessageEdit1.TabIndex = 3;
            // 
            // ExportFactArgsConf
            // 
            Controls.Add(vButtonFiltre);
            Controls.Add(vLabel1);
            Controls.Add(workResultMessageEdit1);
            Controls.Add(vLabel2);
            Controls.Add(controlListDesignArt);
            Name = "ExportFactArgsConf";
            Size = new System.Drawing.Size(433, 455);
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components;
        private FiltreBouton vButtonFiltre;
        private FrontEndFilterComponent frontEndFilterComponent1;
        private UMessageModeleConf workResultMessageEdit1;
        private VLabel vLabel1;
        private VLabel vLabel2;
        private ControlList controlListDesignArt;

        #endregion
    }
}
