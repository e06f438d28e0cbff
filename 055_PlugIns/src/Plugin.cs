using System;
using IOLicence;
using TemplateObjet.ParamsControl;

namespace PlugIns
{
    /// <summary>
    /// Un plug-in : un assemblage qui apporte des entrées (fenêtres du menu, tâches planifiées, lecteurs de codes ...).
    /// Le gestionnaire de plug-ins le trouve dans les assemblages à côté du programme et ne le charge que si la
    /// licence tient ce qu'il demande (options, spécifique, plusieurs magasins).
    /// </summary>
    public abstract partial class Plugin
    {
        private PluginEntry[] _Entries = null;

        /// <summary>Le gestionnaire qui a chargé le plug-in.</summary>
        public PluginManager Manager { get; internal set; }

        /// <summary>Les réglages que le gestionnaire a passés au plug-in (<see cref="ApplyParams"/>).</summary>
        public IParamsValues Options { get; private set; }

        /// <summary>Nom du plug-in (par défaut le nom de sa classe).</summary>
        protected virtual string GetName()
        {
            return GetType().Name;
        }

        /// <summary>Le spécifique que la licence doit tenir pour ce plug-in ("" : aucun).</summary>
        protected virtual string GetSpecificsNeed()
        {
            return "";
        }

        /// <summary>Les options que la licence doit tenir pour ce plug-in.</summary>
        protected virtual IOLicenceOptions[] GetLicenceNeed()
        {
            return new IOLicenceOptions[0];
        }

        /// <summary>Ordre de chargement : les plus petites priorités d'abord.</summary>
        protected virtual int GetPriority()
        {
            return 0;
        }

        /// <summary>Faux si le plug-in demande une licence de plusieurs magasins.</summary>
        protected virtual bool PluginMonoBoutique()
        {
            return true;
        }

        /// <summary>Les entrées du plug-in.</summary>
        protected abstract PluginEntry[] GetEntries();

        /// <summary>Déclare les paramètres du plug-in dans le jeu de paramètres.</summary>
        public virtual void SetParamsList(ParamsSet Params)
        {
        }

        /// <summary>Applique les réglages de l'utilisateur au plug-in.</summary>
        public virtual void ApplyParams(IParamsValues Options)
        {
            this.Options = Options;
        }

        public string Name
        {
            get { return GetName(); }
        }

        public int Priority
        {
            get { return GetPriority(); }
        }

        /// <summary>Les entrées du plug-in, chacune reliée à lui.</summary>
        public PluginEntry[] Entries
        {
            get
            {
                if (_Entries == null)
                {
                    PluginEntry[] e = GetEntries() ?? new PluginEntry[0];
                    foreach (PluginEntry pe in e)
                        if (pe != null) pe.ParentPlugin = this;
                    _Entries = e;
                }
                return _Entries;
            }
        }

        /// <summary>Vrai si la licence tient les options, le spécifique et le nombre de magasins que le plug-in demande.</summary>
        public bool Control(IOLicence.IOLicence Licence)
        {
            if (Licence == null) return false;
            foreach (IOLicenceOptions o in GetLicenceNeed() ?? new IOLicenceOptions[0])
                if (!Licence.HaveOption(o)) return false;
            string specifique = GetSpecificsNeed();
            if (!string.IsNullOrEmpty(specifique) && !Licence.HaveSpecific(specifique)) return false;
            if (!PluginMonoBoutique() && Licence.Magasins <= 1) return false;
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
