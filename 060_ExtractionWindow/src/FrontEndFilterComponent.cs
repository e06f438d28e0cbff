using System;
using System.Collections.Generic;
using System.ComponentModel;
using Filters;

namespace ExtractionWindow
{
    /// <summary>
    /// Filtre d'un écran du programme, posé dans ses composants ; CurrentSessionFF est le filtre de
    /// la session, que les traitements lancés reçoivent en XML.
    /// </summary>
    public partial class FrontEndFilterComponent : FilterComponent, IComponent
    {
        private static readonly FrontEndFilterComponent _CurrentSessionFF = new FrontEndFilterComponent();

        /// <summary>Filtres (identifiants) que l'écran ne sait pas appliquer.</summary>
        public readonly List<string> ImpossibleExtraction = new List<string>();

        /// <summary>Nom et numéro du filtre enregistré d'où vient ce filtre ("" sans filtre enregistré).</summary>
        public string Name_OwnedFilter { get; set; } = "";
        public string No_OwnedFilter { get; set; } = "";

        public event EventHandler Disposed;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISite Site { get; set; }

        public FrontEndFilterComponent()
        {
        }

        public FrontEndFilterComponent(IContainer Container) : this()
        {
            if (Container != null) Container.Add(this);
        }

        /// <summary>Le filtre de la session, porté sur la requête donnée.</summary>
        public FrontEndFilterComponent(string Query) : this()
        {
            XMLFilter = _CurrentSessionFF.XMLFilter;
            FilterQuery(Query);
        }

        /// <summary>Le filtre de la session.</summary>
        public static FrontEndFilterComponent CurrentSessionFF
        {
            get { return _CurrentSessionFF; }
        }

        /// <summary>Le filtre en XML.</summary>
        public string ToXML()
        {
            return XMLFilter;
        }

        /// <summary>Note des filtres que l'écran ne sait pas appliquer.</summary>
        public void AddImpossibleExtraction(params string[] Ids)
        {
            if (Ids == null) return;
            foreach (string id in Ids)
            {
                if (!ImpossibleExtraction.Contains(id)) ImpossibleExtraction.Add(id);
            }
        }

        public void Dispose()
        {
            if (Site != null && Site.Container != null) Site.Container.Remove(this);
            if (Disposed != null) Disposed(this, EventArgs.Empty);
        }
    }
}
