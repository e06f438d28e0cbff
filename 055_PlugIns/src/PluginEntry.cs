using System;
using IOLicence;

namespace PlugIns
{
    /// <summary>Une entrée d'un plug-in : un nom, le type qu'elle appelle et les droits qu'elle demande.</summary>
    public abstract class PluginEntry
    {
        /// <summary>Nom (libellé) de l'entrée.</summary>
        public string Name;
        /// <summary>Le type que l'entrée appelle (fenêtre, tâche, lecteur ...) ; null pour un séparateur.</summary>
        public Type CallEntry;
        /// <summary>Les droits que l'utilisateur doit tous avoir.</summary>
        public CSTRights[] Rights;

        protected PluginEntry(string Name, Type CallEntry, CSTRights[] Rights)
        {
            this.Name = Name;
            this.CallEntry = CallEntry;
            this.Rights = Rights ?? new CSTRights[0];
        }

        /// <summary>Le plug-in qui porte l'entrée.</summary>
        public Plugin ParentPlugin { get; internal set; }

        /// <summary>Nom de l'entrée pour la retrouver : « assemblage|type complet » du type appelé.</summary>
        public string EntryName
        {
            get { return CallEntry == null ? Name : CallEntry.Assembly.GetName().Name + "|" + CallEntry.FullName; }
        }

        /// <summary>Vrai si la licence tient ce que demande le plug-in et si l'utilisateur a les droits de l'entrée.</summary>
        public virtual bool Control(IOLicence.IOLicence Licence, Rights Rights)
        {
            if (ParentPlugin != null && !ParentPlugin.Control(Licence)) return false;
            return Rights != null && Rights.ContainsAll(this.Rights);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Une fenêtre du menu principal. Chemin : « Menu|Sous-menu|Article » (un dernier segment « - » est un
    /// séparateur). Ancre : « +chemin » ou « -chemin » place la branche nouvelle après ou avant celle du chemin
    /// ancre, au premier niveau où les deux chemins diffèrent ; vide, elle va à la fin.
    /// </summary>
    public class VFormPluginEntry : PluginEntry
    {
        public readonly string Ancre;
        public readonly string MenuPath;
        public readonly string Icone;

        public VFormPluginEntry(string Ancre, string MenuPath, string Icone, Type Form, params CSTRights[] Rights)
            : base(Dernier(MenuPath), Form, Rights)
        {
            this.Ancre = Ancre ?? "";
            this.MenuPath = MenuPath ?? "";
            this.Icone = Icone ?? "";
        }

        private static string Dernier(string Chemin)
        {
            string[] s = (Chemin ?? "").Split('|');
            return s[s.Length - 1];
        }

        /// <summary>Les segments du chemin du menu.</summary>
        public string[] Segments
        {
            get { return MenuPath.Split('|'); }
        }
    }

    /// <summary>Une entrée qui ouvre une liste avec des paramètres (ParamPlug : { TypeParam, filtre }).</summary>
    public class PluginSelectList : PluginEntry
    {
        /// <summary>Ce que portent les paramètres passés à la liste.</summary>
        public enum TypeParam
        {
            Tout,
            Filter
        }

        public PluginSelectList(string Name, Type Form, params CSTRights[] Rights)
            : base(Name, Form, Rights)
        {
        }
    }

    /// <summary>Une liste que l'on peut choisir comme modèle de sélection.</summary>
    public class PluginSelectModele : PluginSelectList
    {
        public PluginSelectModele(string Name, Type Form, params CSTRights[] Rights)
            : base(Name, Form, Rights)
        {
        }
    }

    /// <summary>La saisie directe des transferts.</summary>
    public class TransfertDirect : PluginEntry
    {
        public TransfertDirect(string Name, Type Form, params CSTRights[] Rights)
            : base(Name, Form, Rights)
        {
        }
    }

    /// <summary>La saisie directe des commandes internes.</summary>
    public class TransfertCdeInterne : PluginEntry
    {
        public TransfertCdeInterne(string Name, Type Form, params CSTRights[] Rights)
            : base(Name, Form, Rights)
        {
        }
    }

    /// <summary>
    /// Une tâche planifiée (CronTache) : son type, le type de son contrôle de réglages (par nom), son groupe.
    /// </summary>
    public class PluginCronTache : PluginEntry
    {
        /// <summary>Nom du type du contrôle de réglages de la tâche (« Espace.Type, Assemblage »).</summary>
        public readonly string ConfControlTypeName;
        /// <summary>Groupe de la tâche (« Import - Export/Private »).</summary>
        public readonly string Groupe;
        /// <summary>Où chercher l'assemblage du contrôle de réglages ("" : à côté du programme).</summary>
        public readonly string AssemblyKey = "";
        /// <summary>Le type d'affectation simulé de la tâche ("" : aucun).</summary>
        public readonly string FakeType = "";

        public PluginCronTache(string Name, Type Tache, string ConfControlTypeName, string Groupe, params CSTRights[] Rights)
            : base(Name, Tache, Rights)
        {
            this.ConfControlTypeName = ConfControlTypeName;
            this.Groupe = Groupe;
        }

        public PluginCronTache(string Name, Type Tache, string ConfControlTypeName, string Groupe, string AssemblyKey, string FakeType)
            : base(Name, Tache, new CSTRights[0])
        {
            this.ConfControlTypeName = ConfControlTypeName;
            this.Groupe = Groupe;
            this.AssemblyKey = AssemblyKey;
            this.FakeType = FakeType;
        }
    }

    /// <summary>Les clés des dossiers où chercher les assemblages des tâches.</summary>
    public static class TachesManager
    {
        /// <summary>Le dossier des assemblages de l'utilisateur.</summary>
        public const string CSTAssemblyKeyUserAssemblyFolder = "UserAssemblyFolder";
    }

    /// <summary>Un greffon qu'une entrée lance (lecteur de codes ...).</summary>
    public interface IPluggable
    {
        event EventHandler EvPlugIn;
        void RunPlug(PluginEntry Options, object param);
    }
}

namespace PlugIns.Addons.PluginComportement
{
    /// <summary>Ce que reçoit un greffon de comportement : le contexte de l'appelant.</summary>
    public class PluginComportementEnvironment
    {
        public object Context;
        /// <summary>Ce que le greffon rend : « Attendre » quand la suite viendra de lui.</summary>
        public string NoReturns = "";

        public PluginComportementEnvironment(object Context)
        {
            this.Context = Context;
        }
    }
}

namespace LectureCodeBarres
{
    /// <summary>Un greffon (<see cref="PlugIns.IPluggable"/>) appelé à la lecture d'un code.</summary>
    public class PluginLectureCode : PlugIns.PluginEntry
    {
        public PluginLectureCode(Type Pluggable, params IOLicence.CSTRights[] Rights)
            : base(Pluggable.Name, Pluggable, Rights)
        {
        }
    }
}
