using System;
using System.IO;
using System.Linq;
using System.Reflection;
using RepGestionSQL;
using TemplateObjet;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Tâche exécutée par le réplicateur pour une InstructionTache : elle lit la base (par le Pool du
    /// contexte de l'envoi) et rend les instructions à appliquer dans le même lot.
    /// </summary>
    public interface ITacheServeur
    {
        Instructions Executer(ContexteReplicateur Contexte, object[] Args);
    }

    /// <summary>
    /// Demande au réplicateur d'exécuter une tâche (ITacheServeur nommée par son type, "Espace.Classe,
    /// Assemblage") avec ses arguments ; les instructions qu'elle rend s'appliquent à la suite.
    /// </summary>
    [Serializable]
    public class InstructionTache : Instruction
    {
        public string TypeTache;
        public object[] Args;

        /// <summary>
        /// Tables que la tâche modifie.
        /// </summary>
        public string[] Tables = new string[0];

        public InstructionTache(string TypeTache, object[] Args)
            : base("tache")
        {
            this.TypeTache = TypeTache;
            this.Args = Args ?? new object[0];
        }

        public void InitialisationTable(string[] Tables)
        {
            this.Tables = Tables ?? new string[0];
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Type t = TrouveType(TypeTache);
            if (t == null || !typeof(ITacheServeur).IsAssignableFrom(t))
                throw new ReplicationException(this, "tâche inconnue : " + TypeTache);
            ITacheServeur tache = (ITacheServeur)Activator.CreateInstance(t, true);
            ContexteReplicateur c = ContexteReplicateur.Courant;
            if (c != null)
                Instructions.Add(tache.Executer(c, Args));
            else
                using (ContexteReplicateur local = new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default))
                    Instructions.Add(tache.Executer(local, Args));
            return null;
        }

        /// <summary>
        /// Le type par son nom qualifié ; sinon par son nom complet dans les assemblages chargés, puis
        /// dans l'assemblage que nomme la racine de son espace de noms.
        /// </summary>
        private static Type TrouveType(string Nom)
        {
            Type t = Type.GetType(Nom, false);
            if (t != null)
                return t;
            string complet = Nom.Split(',')[0].Trim();
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(complet, false)).FirstOrDefault(x => x != null);
            if (t != null)
                return t;
            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, complet.Split('.')[0] + ".dll");
            return File.Exists(dll) ? Assembly.LoadFrom(dll).GetType(complet, false) : null;
        }
    }
}
