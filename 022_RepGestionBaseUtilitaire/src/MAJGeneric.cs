using System;
using System.Linq;
using System.Reflection;
using IOLicence;
using RepGestionBase.Replication;
using TemplateObjet.API;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Traitement côté serveur lancé par le paquet "TRAITMENT &lt;Nom&gt; &lt;args&gt;" : il lit ses
    /// paramètres (SetParams), demande des droits (NeedRights) et écrit par le réplicateur (Run).
    /// </summary>
    public abstract class MAJGeneric
    {
        /// <summary>
        /// Contexte du traitement : la base, le journal, les réglages de l'utilisateur.
        /// </summary>
        protected ContexteReplicateur _ContexteReplicateur;

        protected abstract void SetParams(string Args);

        public abstract CSTRights[] NeedRights();

        public abstract string GetTraitmentName();

        protected abstract ULogInfo Run();

        /// <summary>
        /// Lit les paramètres, contrôle les droits de l'utilisateur du contexte puis exécute le traitement.
        /// </summary>
        public ULogInfo Execute(ContexteReplicateur Contexte, string Args)
        {
            _ContexteReplicateur = Contexte;
            CSTRights[] droits = NeedRights() ?? new CSTRights[0];
            if (Contexte.Rights == null || !Contexte.Rights.ContainsAll(droits))
                throw new UnauthorizedAccessException(GetTraitmentName() + " : " + string.Join(", ", droits.Select(d => d.ToString())));
            SetParams(Args ?? "");
            return Run();
        }

        /// <summary>
        /// Le traitement de ce nom (nom de classe dérivée de MAJGeneric, parmi les assemblages chargés
        /// et ceux du dossier du programme), null s'il n'y en a pas.
        /// </summary>
        public static MAJGeneric CreateFromName(string Nom)
        {
            Type t = TypeParNom(Nom, typeof(MAJGeneric));
            return t == null ? null : (MAJGeneric)Activator.CreateInstance(t);
        }

        /// <summary>
        /// Un type concret dérivé de Base dont le nom (court ou complet) est Nom.
        /// </summary>
        public static Type TypeParNom(string Nom, Type Base)
        {
            if (string.IsNullOrEmpty(Nom))
                return null;
            Func<Assembly, Type> cherche = a =>
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                catch { return null; }
                return types.FirstOrDefault(x => !x.IsAbstract && Base.IsAssignableFrom(x) && (x.Name == Nom || x.FullName == Nom));
            };
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = cherche(a);
                if (t != null)
                    return t;
            }
            foreach (string f in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Assembly a;
                try { a = Assembly.LoadFrom(f); }
                catch { continue; }
                Type t = cherche(a);
                if (t != null)
                    return t;
            }
            return null;
        }
    }
}
