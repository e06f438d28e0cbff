using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TemplateObjet.ParamsControl;

namespace PlugIns
{
    /// <summary>
    /// Trouve les plug-ins (sous-classes de <see cref="Plugin"/>) dans des assemblages, les range par priorité
    /// et dit lesquels la licence laisse charger.
    /// </summary>
    public class PluginManager
    {
        private static PluginManager _DefaultManager = null;
        private static readonly object _Verrou = new object();

        /// <summary>La licence qui décide des plug-ins chargés.</summary>
        public readonly IOLicence.IOLicence Licence;
        /// <summary>Tous les plug-ins trouvés, par priorité.</summary>
        public readonly List<Plugin> Plugins = new List<Plugin>();
        /// <summary>Les erreurs rencontrées en cherchant les plug-ins (assemblage ou plug-in illisible).</summary>
        public readonly List<string> Erreurs = new List<string>();

        public PluginManager(IOLicence.IOLicence Licence, IEnumerable<Assembly> Assemblages)
        {
            this.Licence = Licence;
            foreach (Assembly a in Assemblages)
                foreach (Type t in _Types(a))
                {
                    try
                    {
                        if (t == null || t.IsAbstract || !t.IsSubclassOf(typeof(Plugin)) || t.GetConstructor(Type.EmptyTypes) == null) continue;
                        Plugin p = (Plugin)Activator.CreateInstance(t);
                        p.Manager = this;
                        // Builds the entries now: a plug-in whose entries fail (a type it names can't load) is left out.
                        PluginEntry[] entrees = p.Entries;
                        Plugins.Add(p);
                    }
                    catch (Exception ex)
                    {
                        Erreurs.Add(t.FullName + " : " + (ex.InnerException ?? ex).Message);
                    }
                }
            // Stable sort on priority: equal priorities keep the order in which they were found.
            List<Plugin> tri = new List<Plugin>(Plugins);
            Plugins.Sort((x, y) => x.Priority != y.Priority ? x.Priority.CompareTo(y.Priority) : tri.IndexOf(x).CompareTo(tri.IndexOf(y)));
        }

        /// <summary>Les plug-ins des assemblages (.dll, .exe) du dossier.</summary>
        public PluginManager(IOLicence.IOLicence Licence, string Dossier)
            : this(Licence, _Assemblages(Dossier))
        {
        }

        /// <summary>Le gestionnaire des plug-ins trouvés à côté du programme, avec la licence du programme.</summary>
        public static PluginManager DefaultManager
        {
            get
            {
                lock (_Verrou)
                {
                    if (_DefaultManager == null)
                        _DefaultManager = new PluginManager(new IOLicence.IOLicence(), AppDomain.CurrentDomain.BaseDirectory);
                    return _DefaultManager;
                }
            }
            set
            {
                lock (_Verrou) _DefaultManager = value;
            }
        }

        /// <summary>Les plug-ins que la licence laisse charger, par priorité.</summary>
        public List<Plugin> Loaded
        {
            get { return Plugins.FindAll(p => p.Control(Licence)); }
        }

        /// <summary>Les entrées des plug-ins chargés auxquelles l'utilisateur a droit, dans l'ordre des plug-ins.</summary>
        public List<T> GetEntries<T>(IOLicence.Rights Rights) where T : PluginEntry
        {
            List<T> res = new List<T>();
            foreach (Plugin p in Loaded)
                foreach (PluginEntry e in p.Entries)
                    if (e is T && e.Control(Licence, Rights)) res.Add((T)e);
            return res;
        }

        /// <summary>La tâche planifiée de ce nom (« assemblage|type complet »), parmi tous les plug-ins trouvés ; null sinon.</summary>
        public PluginCronTache SearchCronTaskByEntryName(string EntryName)
        {
            foreach (Plugin p in Plugins)
                foreach (PluginEntry e in p.Entries)
                    if (e is PluginCronTache && string.Equals(e.EntryName, EntryName, StringComparison.Ordinal))
                        return (PluginCronTache)e;
            return null;
        }

        /// <summary>Passe les réglages de l'utilisateur aux plug-ins chargés.</summary>
        public void ApplyOptions(IParamsValues Options)
        {
            foreach (Plugin p in Loaded)
                p.ApplyParams(Options);
        }

        private static IEnumerable<Assembly> _Assemblages(string Dossier)
        {
            List<Assembly> res = new List<Assembly>();
            if (!Directory.Exists(Dossier)) return res;
            List<string> fichiers = new List<string>(Directory.GetFiles(Dossier, "*.dll"));
            fichiers.AddRange(Directory.GetFiles(Dossier, "*.exe"));
            fichiers.Sort(StringComparer.Ordinal);
            foreach (string f in fichiers)
            {
                try
                {
                    AssemblyName nom = AssemblyName.GetAssemblyName(f);
                    res.Add(Assembly.Load(nom));
                }
                catch (Exception)
                {
                    // Not a .NET assembly, or one that can't load here: it holds no plug-in.
                }
            }
            return res;
        }

        private static Type[] _Types(Assembly a)
        {
            // Only an assembly that references this one can hold plug-ins.
            string nom = typeof(Plugin).Assembly.GetName().Name;
            if (a != typeof(Plugin).Assembly && !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == nom))
                return new Type[0];
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types;
            }
            catch (Exception)
            {
                return new Type[0];
            }
        }
    }
}
