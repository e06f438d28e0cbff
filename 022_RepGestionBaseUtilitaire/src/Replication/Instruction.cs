using System;
using System.Collections.Generic;
using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Une écriture envoyée au réplicateur. Les instructions imbriquées (Instructions) reçoivent la clé
    /// de celle-ci (colonne no_&lt;table&gt;) ; celles citées dans Liens aussi, où qu'elles soient du lot.
    /// </summary>
    [Serializable]
    public abstract partial class Instruction
    {
        private string _Table;
        private static int _Compteur;
        private readonly uint _IdInsttruction = (uint)System.Threading.Interlocked.Increment(ref _Compteur);
        private readonly Instructions _Instructions = new Instructions();
        private readonly List<uint> _Liens = new List<uint>();

        /// <summary>
        /// Une instruction qui ne touche aucune ligne annule le lot si Erreur est vrai.
        /// </summary>
        public bool Erreur = true;

        public AutoCalCul[] AutoCalCuls = new AutoCalCul[0];

        protected Instruction(string Table)
        {
            this.Table = Table;
        }

        public string Table
        {
            get { return _Table; }
            set { _Table = (value ?? "").ToLowerInvariant(); }
        }

        /// <summary>
        /// Colonne clé de la table (no_&lt;table&gt;).
        /// </summary>
        public string ColonneCle
        {
            get { return "no_" + _Table; }
        }

        public uint IdInsttruction
        {
            get { return _IdInsttruction; }
        }

        public Instructions Instructions
        {
            get { return _Instructions; }
        }

        public List<uint> Liens
        {
            get { return _Liens; }
        }

        /// <summary>
        /// Reçoit la clé d'une autre instruction (instruction mère ou liée) avant d'être appliquée.
        /// </summary>
        internal virtual void RecoitCle(string Colonne, string Valeur)
        {
        }

        /// <summary>
        /// Applique l'instruction ; renvoie le numéro de la ligne écrite (ou null).
        /// </summary>
        internal abstract string Appliquer(ContexteApplication Contexte);

        /// <summary>
        /// Les instructions de ce lot, imbriquées comprises.
        /// </summary>
        internal IEnumerable<Instruction> Toutes()
        {
            yield return this;
            foreach (Instruction i in _Instructions)
                foreach (Instruction j in i.Toutes())
                    yield return j;
        }

        public override string ToString()
        {
            return GetType().Name + " " + _Table;
        }
    }

    /// <summary>
    /// Liste d'instructions envoyées ensemble.
    /// </summary>
    [Serializable]
    public class Instructions : List<Instruction>
    {
        public Instructions()
        {
        }

        public Instructions(IEnumerable<Instruction> Instructions)
        {
            Add(Instructions);
        }

        /// <summary>
        /// Ajoute les instructions d'une liste (rien si elle est nulle).
        /// </summary>
        public void Add(IEnumerable<Instruction> Instructions)
        {
            if (Instructions != null)
                AddRange(Instructions.Where(i => i != null).ToList());
        }

        public new void Add(Instruction Instruction)
        {
            if (Instruction != null)
                base.Add(Instruction);
        }
    }

    /// <summary>
    /// Instruction qui porte des champs (insertion ou mise à jour).
    /// </summary>
    [Serializable]
    public abstract class InstructionIU : Instruction
    {
        private readonly Fields _Fields;

        /// <summary>
        /// Faux quand l'écriture ne doit pas compter comme une mise à jour de la ligne (suivi des modifications).
        /// </summary>
        public bool MAJUpdate = true;

        protected InstructionIU(string Table, IEnumerable<Field> Fields)
            : base(Table)
        {
            _Fields = Fields as Fields ?? new Fields(Fields);
        }

        public Fields Fields
        {
            get { return _Fields; }
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
            Field f = _Fields.ReturnObject(Colonne);
            if (f == null)
                _Fields.Add(new Field(Colonne, Valeur));
            else if (string.IsNullOrEmpty(Field.ValeurSQL(f.Value)) || Convert.ToString(f.Value) == "0")
                f.Value = Valeur;
        }

        /// <summary>
        /// Insère les champs (et les calculs automatiques) ; renvoie le numéro de la ligne.
        /// </summary>
        internal string Inserer(ContexteApplication Contexte)
        {
            Fields champs = new Fields(_Fields);
            foreach (AutoCalCul auto in AutoCalCuls ?? new AutoCalCul[0])
                if (auto != null)
                    champs.SetValue(auto.Colonne, Contexte.CalculAuto(this, auto, champs));
            string no = Contexte.Inserer(Table, champs);
            foreach (MagicField m in _Fields.OfType<MagicField>())
                if (m.Colonne == ColonneCle && string.IsNullOrEmpty(m.ValeurSQL()))
                    m.Value = no;
            return no;
        }
    }

    /// <summary>
    /// Insertion d'une ligne ; la table lui donne son numéro (séquence de no_&lt;table&gt;).
    /// </summary>
    [Serializable]
    public class InstructionInsert : InstructionIU
    {
        public InstructionInsert(string Table, params Field[] Fields)
            : base(Table, Fields)
        {
        }

        public InstructionInsert(string Table, IEnumerable<Field> Fields)
            : base(Table, Fields)
        {
        }

        public InstructionInsert(string Table, IEnumerable<Field> Fields, AutoCalCul[] AutoCalCuls)
            : base(Table, Fields)
        {
            this.AutoCalCuls = AutoCalCuls ?? new AutoCalCul[0];
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            return Inserer(Contexte);
        }
    }

    /// <summary>
    /// Mise à jour de la ligne no_&lt;table&gt; = No_Interne.
    /// </summary>
    [Serializable]
    public class InstructionUpdate : InstructionIU
    {
        public string No_Interne;

        public InstructionUpdate(string Table, Field Field, string No_Interne)
            : this(Table, new Field[] { Field }, No_Interne)
        {
        }

        public InstructionUpdate(string Table, IEnumerable<Field> Fields, string No_Interne)
            : base(Table, Fields)
        {
            this.No_Interne = No_Interne;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            if (Fields.Count > 0)
            {
                int n = Contexte.MettreAJour(Table, Fields, ColonneCle + " = {0}", new object[] { No_Interne });
                if (n == 0 && Erreur)
                    throw new ReplicationException(this, "aucune ligne " + Table + " n° " + No_Interne);
            }
            return No_Interne;
        }
    }

    /// <summary>
    /// Mise à jour des lignes qui remplissent une condition ; les {0}, {1}... de la condition
    /// prennent les valeurs des champs de condition.
    /// </summary>
    [Serializable]
    public class InstructionUpdateWithCondition : InstructionIU
    {
        public string Condition;
        public Fields FieldsCondition;

        public InstructionUpdateWithCondition(string Table, Field[] Fields, string Condition)
            : this(Table, Fields, Condition, new Field[0], true)
        {
        }

        public InstructionUpdateWithCondition(string Table, Field[] Fields, string Condition, bool Erreur)
            : this(Table, Fields, Condition, new Field[0], Erreur)
        {
        }

        public InstructionUpdateWithCondition(string Table, Field[] Fields, string Condition, params Field[] FieldsCondition)
            : this(Table, Fields, Condition, FieldsCondition, true)
        {
        }

        public InstructionUpdateWithCondition(string Table, Field[] Fields, string Condition, Field[] FieldsCondition, bool Erreur)
            : base(Table, Fields)
        {
            this.Condition = Condition;
            this.FieldsCondition = new Fields(FieldsCondition);
            this.Erreur = Erreur;
        }

        /// <summary>
        /// Champs à écrire puis, en dernier, le champ dont l'égalité fait la condition.
        /// </summary>
        public InstructionUpdateWithCondition(string Table, params Field[] FieldsEtCondition)
            : base(Table, FieldsEtCondition.Take(FieldsEtCondition.Length - 1))
        {
            Field cle = FieldsEtCondition[FieldsEtCondition.Length - 1];
            this.Condition = cle.Colonne + " = {0}";
            this.FieldsCondition = new Fields(new Field[] { cle });
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            int n = Contexte.MettreAJour(Table, Fields, Condition, FieldsCondition.Select(f => f.Value).ToArray());
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune ligne " + Table + " ne remplit " + Condition);
            return null;
        }
    }

    /// <summary>
    /// Suppression de la ligne no_&lt;table&gt; = No_Interne.
    /// </summary>
    [Serializable]
    public class InstructionDelete : Instruction
    {
        public string No_Interne;

        public InstructionDelete(string Table, string No_Interne)
            : base(Table)
        {
            this.No_Interne = No_Interne;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            int n = Contexte.Supprimer(Table, ColonneCle + " = {0}", new object[] { No_Interne });
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune ligne " + Table + " n° " + No_Interne);
            return null;
        }
    }

    /// <summary>
    /// Suppression des lignes qui remplissent une condition.
    /// </summary>
    [Serializable]
    public class InstructionDeleteWithCondition : Instruction
    {
        public string Condition;

        public InstructionDeleteWithCondition(string Table, string Condition, bool Erreur)
            : base(Table)
        {
            this.Condition = Condition;
            this.Erreur = Erreur;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            int n = Contexte.Supprimer(Table, Condition, new object[0]);
            if (n == 0 && Erreur)
                throw new ReplicationException(this, "aucune ligne " + Table + " ne remplit " + Condition);
            return null;
        }
    }

    /// <summary>
    /// Place la ligne no_&lt;table&gt; = No_Interne en quarantaine (colonne quarantaine).
    /// </summary>
    [Serializable]
    public class InstructionQuarantaine : InstructionUpdate
    {
        public InstructionQuarantaine(string Table, string No_Interne, object Quarantaine)
            : base(Table, new Field("quarantaine", Quarantaine), No_Interne)
        {
        }
    }

    /// <summary>
    /// Insertion d'une ligne de table de liaison (sans numéro propre).
    /// </summary>
    [Serializable]
    public class InstInsLien : InstructionIU
    {
        public InstInsLien(string Table, params Field[] Fields)
            : base(Table, Fields)
        {
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Contexte.Inserer(Table, Fields);
            return null;
        }
    }

    /// <summary>
    /// Suppression des lignes de liaison dont la colonne Colonne vaut No_Interne.
    /// </summary>
    [Serializable]
    public class InstDeleteLien : Instruction
    {
        public string No_Interne;
        public string Colonne;

        public InstDeleteLien(string Table, string No_Interne, string Colonne)
            : base(Table)
        {
            this.No_Interne = No_Interne;
            this.Colonne = Colonne;
            Erreur = false;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            Contexte.Supprimer(Table, Contexte.Identifiant(Colonne) + " = {0}", new object[] { No_Interne });
            return null;
        }
    }

    /// <summary>
    /// Met à jour la ligne qui existe déjà (mêmes valeurs des colonnes Cles, ou même no_&lt;table&gt;),
    /// sinon l'insère.
    /// </summary>
    [Serializable]
    public class InstInsToUpdate : InstructionIU
    {
        public string[] Cles;

        public InstInsToUpdate(string Table, params Field[] Fields)
            : this(Table, null, Fields)
        {
        }

        public InstInsToUpdate(string Table, Fields Fields)
            : this(Table, null, Fields)
        {
        }

        public InstInsToUpdate(string Table, string[] Cles, IEnumerable<Field> Fields)
            : base(Table, Fields)
        {
            this.Cles = Cles;
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            string[] cles = Cles;
            if (cles == null || cles.Length == 0)
            {
                Field cle = Fields.ReturnObject(ColonneCle);
                if (cle == null || string.IsNullOrEmpty(cle.ValeurSQL()))
                    return Inserer(Contexte);
                cles = new string[] { ColonneCle };
            }
            List<string> conditions = new List<string>();
            List<object> valeurs = new List<object>();
            foreach (string c in cles)
            {
                Field f = Fields.ReturnObject(c);
                conditions.Add(Contexte.Identifiant(c) + (f == null || f.ValeurSQL() == null ? " IS NULL" : " = {" + valeurs.Count + "}"));
                if (f != null && f.ValeurSQL() != null)
                    valeurs.Add(f.Value);
            }
            string condition = string.Join(" AND ", conditions);
            Fields aEcrire = new Fields(Fields.Where(f => !cles.Contains(f.Name, StringComparer.OrdinalIgnoreCase)));
            string no = Contexte.Chercher(Table, condition, valeurs.ToArray());
            if (no == null)
                return Inserer(Contexte);
            if (aEcrire.Count > 0)
                Contexte.MettreAJour(Table, aEcrire, condition, valeurs.ToArray());
            return no;
        }
    }

    /// <summary>
    /// Erreur d'une instruction : le lot entier est annulé.
    /// </summary>
    public class ReplicationException : Exception
    {
        public Instruction Instruction;

        public ReplicationException(Instruction Instruction, string Message)
            : base(Message)
        {
            this.Instruction = Instruction;
        }

        public ReplicationException(Instruction Instruction, Exception Inner)
            : base(Instruction + " : " + Inner.Message, Inner)
        {
            this.Instruction = Instruction;
        }
    }
}
