using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesignProgress;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;

namespace LectureCodeBarres
{
    /// <summary>
    /// Recherche d'un code saisi ou lu (« que veux-tu ? ») : chaque lecteur de codes des plug-ins
    /// (entrées PluginLectureCode) et ceux que donne l'appelant (ParamsPlug) reçoivent la recherche
    /// en contexte et ajoutent leurs réponses à Informations.
    /// </summary>
    public class QueVeuxTuTA
    {
        /// <summary>Un lecteur de codes donné par l'appelant : le nom de son type et ses réglages.</summary>
        public class ParamPlugRecherche
        {
            public string TypeName = "";
            public object Params = null;
        }

        /// <summary>
        /// Reconnaît une carte pré-payée à son code de reconnaissance (champ RCode des réglages) au
        /// début du code lu ; la carte reconnue est du type No_CP_Param des réglages.
        /// </summary>
        public class PluginCodeCarteInterne : IPluggable
        {
            public event EventHandler EvPlugIn;

            public void RunPlug(PluginEntry Options, object param)
            {
                object[] ctx = (object[])((PluginComportementEnvironment)param).Context;
                QueVeuxTuTA q = (QueVeuxTuTA)ctx[0];
                string RCode = Champ(ctx[1], "RCode");
                if (RCode != "" && q.ChampRecherche.StartsWith(RCode, StringComparison.Ordinal))
                    q.Informations.Add(new RetourCarteInterne { Code = q.ChampRecherche, No_CP_Param = Champ(ctx[1], "No_CP_Param") });
                if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
            }

            private static string Champ(object Params, string Nom)
            {
                System.Reflection.FieldInfo f = Params == null ? null : Params.GetType().GetField(Nom);
                object v = f == null ? null : f.GetValue(Params);
                return v == null ? "" : v.ToString().Trim();
            }
        }

        /// <summary>Préfixe d'une recherche de client, puis Separateur, puis le code.</summary>
        public char Client = 'C';
        public char Separateur = ':';

        public long No_Magasin = 0;
        /// <summary>Unité et taille de la ligne choisie à l'écran, pour les lecteurs qui en ont besoin.</summary>
        public object SystemeMetrique = null;
        public object Taille = null;
        public TAction Action = TAction.RechercheCode;
        /// <summary>Le code cherché (sans préfixe).</summary>
        public string ChampRecherche = "";
        /// <summary>Vrai si la recherche ne porte que sur les clients (préfixe Client).</summary>
        public bool RechercheClient = false;
        public readonly List<ParamPlugRecherche> ParamsPlug = new List<ParamPlugRecherche>();
        public readonly List<RetourRecherche> Informations = new List<RetourRecherche>();
        /// <summary>Le contrôle d'où part la recherche, et la suite que l'appelant a donnée.</summary>
        public Control _Control = null;
        public Traitment.TraitmentCompleteEventHandler TraitmentCompleteEventHandler = null;
        /// <summary>Les droits de l'utilisateur, pour les lecteurs des plug-ins qui en demandent.</summary>
        public IOLicence.Rights Rights = new IOLicence.Rights();

        /// <summary>
        /// Lance la recherche sur un fil de travail ; Fin est appelée sur le fil de la fenêtre du
        /// contrôle, avec cette recherche en ContextReturnData.
        /// </summary>
        public void Rechercher(Control Control, Traitment.TraitmentCompleteEventHandler Fin, string Recherche)
        {
            _Control = Control;
            TraitmentCompleteEventHandler = Fin;
            Informations.Clear();
            string r = (Recherche ?? "").Trim();
            string prefixe = Client.ToString() + Separateur.ToString();
            RechercheClient = r.StartsWith(prefixe, StringComparison.Ordinal);
            ChampRecherche = RechercheClient ? r.Substring(prefixe.Length) : r;

            Traitment t = new Traitment(LoadResources.LoadPack.Translate("Recherche"));
            // Un greffon qui répond « Attendre » appellera Fin lui-même (à la fermeture de sa fenêtre).
            bool attendre = false;
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                foreach (ParamPlugRecherche p in ParamsPlug)
                    if (p.TypeName == typeof(PluginCodeCarteInterne).Name)
                        new PluginCodeCarteInterne().RunPlug(null, new PluginComportementEnvironment(new object[] { this, p.Params }));
                PluginManager manager = PluginManager.DefaultManager;
                if (manager != null)
                    foreach (PluginLectureCode e in manager.GetEntries<PluginLectureCode>(Rights))
                    {
                        PluginComportementEnvironment env = new PluginComportementEnvironment(new object[] { this });
                        // Un lecteur peut ouvrir une fenêtre : il tourne sur le fil de la fenêtre de la recherche.
                        MethodInvoker lire = delegate { ((IPluggable)Activator.CreateInstance(e.CallEntry)).RunPlug(e, env); };
                        Form f = Source.GetForm();
                        if (f != null && f.IsHandleCreated && !f.IsDisposed) f.Invoke(lire);
                        else lire();
                        attendre |= env.NoReturns == "Attendre";
                    }
                if (RechercheClient)
                    Informations.RemoveAll(i => i.TypeInformation != TypeInformation.Client && i.TypeInformation != TypeInformation.IsMembre);
                Source.ContextReturnData = this;
            };
            if (Fin != null)
                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (!attendre || Error != null)
                        Fin(Source, Error, ref ExceptionHandled);
                };
            t.BeginExecute(Control == null ? null : Control.FindForm());
        }
    }
}
