using RepGestionBase;
using System;
using System.Collections.Generic;
using System.Linq;
using logger;
using RepCommon;
using RepGestionBase.Replication;

namespace RepMetier
{
    /// <summary>
    /// Objet métier : un arbre de lignes (TClassTable) bâti par NewClass, lu par Load, vérifié par
    /// ListCheckData / CheckData et écrit par Sauvegarde en instructions envoyées au réplicateur.
    /// </summary>
    public abstract partial class CMetier
    {
        #region Contextes et arguments
        /// <summary>
        /// Contexte de construction des lignes : l'objet métier qui les tient.
        /// </summary>
        public class ContexteCMetier
        {
            public readonly CMetier Metier;

            public ContexteCMetier(CMetier Metier)
            {
                this.Metier = Metier;
            }
        }

        public class ContexteMetierEventArgs : EventArgs
        {
            public readonly ContexteMetier ContexteMetier;
            public readonly ContexteDeSauvegarde ContexteDeSauvegarde;

            public ContexteMetierEventArgs(ContexteMetier ContexteMetier, ContexteDeSauvegarde ContexteDeSauvegarde)
            {
                this.ContexteMetier = ContexteMetier;
                this.ContexteDeSauvegarde = ContexteDeSauvegarde;
            }
        }

        public class ContexteMetierNoReturnsEventArgs : ContexteMetierEventArgs
        {
            /// <summary>
            /// Numéros écrits par la sauvegarde (les envois faits pendant l'événement s'y ajoutent).
            /// </summary>
            public readonly NoReturns NoReturns;

            public ContexteMetierNoReturnsEventArgs(ContexteMetier ContexteMetier, ContexteDeSauvegarde ContexteDeSauvegarde, NoReturns NoReturns)
                : base(ContexteMetier, ContexteDeSauvegarde)
            {
                this.NoReturns = NoReturns;
            }
        }

        public class ContexteMetierForLoadEventArgs : EventArgs
        {
            public readonly ContexteMetier ContexteMetier;
            public readonly ContexteDeLecture ContexteDeLecture;

            public ContexteMetierForLoadEventArgs(ContexteMetier ContexteMetier, ContexteDeLecture ContexteDeLecture)
            {
                this.ContexteMetier = ContexteMetier;
                this.ContexteDeLecture = ContexteDeLecture;
            }

            /// <summary>
            /// Condition de lecture de l'alias, "" s'il n'en a pas.
            /// </summary>
            public string ReturnCondition(string Alias)
            {
                ChampWhere c = ContexteDeLecture.ReturnChampWhere(Alias);
                return c == null ? "" : c.Where;
            }
        }

        /// <summary>
        /// Une erreur de vérification ; ForceValidation la laisse passer.
        /// </summary>
        public class CheckDataEventArgs : EventArgs
        {
            public readonly int Erreur;
            public bool ForceValidation;

            public CheckDataEventArgs(int Erreur)
            {
                this.Erreur = Erreur;
            }
        }
        #endregion

        public event EventHandler<ContexteMetierForLoadEventArgs> EvAvantLoad;
        public event EventHandler<ContexteMetierForLoadEventArgs> EvApresLoad;
        public event EventHandler<ContexteMetierEventArgs> EvAvantSauvegarde;
        public event EventHandler<ContexteMetierNoReturnsEventArgs> EvApresSauvegardeAvantCommit;
        public event EventHandler<ContexteMetierNoReturnsEventArgs> EvApresSauvegarde;

        protected readonly ContexteCMetier _ContexteCMetier;
        private TClassTable[] _Tables;
        private ULog _Logs;

        /// <summary>
        /// Verrou des lectures et des changements de l'objet.
        /// </summary>
        public readonly object MutexRead = new object();

        /// <summary>
        /// Vrai : toute la sauvegarde (et les envois de EvApresSauvegardeAvantCommit) est validée
        /// en une transaction ; faux : chaque envoi est validé seul.
        /// </summary>
        public bool TransactionClient;
        public Constantes.RepPriorities RepPriorities = Constantes.RepPriorities.Medium;
        public Constantes.JobTypes JobTypes = Constantes.JobTypes.Priority;

        /// <summary>
        /// Vrai : les écritures de l'objet vont aux magasins de son segment. La réplication vers les
        /// autres magasins n'est pas reconstruite : l'écriture locale est la même.
        /// </summary>
        public bool SegmentationMagasin = true;

        /// <summary>
        /// Nombre d'instructions au plus par envoi au réplicateur (0 : toutes en un envoi).
        /// </summary>
        public int TailleBlockInstructions;

        protected CMetier()
            : this(true)
        {
        }

        /// <summary>
        /// Init faux : les lignes ne sont bâties qu'au NewMetier que la sous-classe appelle une fois
        /// prête.
        /// </summary>
        protected CMetier(bool Init)
        {
            _ContexteCMetier = new ContexteCMetier(this);
            _Tables = new TClassTable[0];
            if (Init)
                NewMetier();
        }

        /// <summary>
        /// Rebâtit l'objet à neuf (NewClass) : un objet en création, sans valeur lue.
        /// </summary>
        public void NewMetier()
        {
            lock (MutexRead)
                _Tables = NewClass(null, _ContexteCMetier) ?? new TClassTable[0];
        }

        /// <summary>
        /// Vrai si un nouvel envoi doit commencer avant InsEnCours (Bloc : les instructions pas encore
        /// envoyées).
        /// </summary>
        protected virtual bool ConditionCoupureInstruction(Instructions InsTemp, Instruction InsEnCours)
        {
            return false;
        }

        /// <summary>
        /// Bâtit les lignes racines de l'objet (et, par leurs TRefTable, leurs tables liées).
        /// </summary>
        protected abstract TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier);

        /// <summary>
        /// Journal du traitement en cours (celui de l'application hors sauvegarde).
        /// </summary>
        protected ULog Logs
        {
            get { return _Logs ?? ULog.AppLog; }
        }

        #region Vérification
        /// <summary>
        /// Codes des erreurs qui empêchent la sauvegarde (liste vide : l'objet peut être écrit).
        /// </summary>
        public virtual List<int> ListCheckData()
        {
            return new List<int>();
        }

        public virtual List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            return ListCheckData();
        }

        /// <summary>
        /// Passe chaque erreur à Erreur ; vrai si aucune ne reste (ou si toutes sont forcées).
        /// </summary>
        public bool CheckData(ContexteMetier ContexteMetier, EventHandler<CheckDataEventArgs> Erreur)
        {
            bool ok = true;
            foreach (int code in ListCheckData(ContexteMetier))
            {
                CheckDataEventArgs e = new CheckDataEventArgs(code);
                if (Erreur != null)
                    Erreur(this, e);
                if (!e.ForceValidation)
                    ok = false;
            }
            return ok;
        }

        public bool CheckData(ContexteMetier ContexteMetier, ref List<int> Liste)
        {
            Liste = ListCheckData(ContexteMetier);
            return Liste.Count == 0;
        }
        #endregion

        #region Etat
        public bool IsCreation()
        {
            return _Tables.Length == 0 || _Tables[0].IsCreation;
        }

        public bool IsModification()
        {
            return !IsCreation() && _Tables.Any(t => t.EstModifiee());
        }

        /// <summary>
        /// Numéro de la ligne racine, "" tant qu'elle n'est pas écrite.
        /// </summary>
        public string RetourRef()
        {
            return _Tables.Length == 0 ? "" : _Tables[0].No_Interne;
        }
        #endregion

        #region Lecture
        /// <summary>
        /// Rebâtit l'objet (NewClass) et le lit : chaque alias prend sa condition dans Conditions.
        /// </summary>
        public void Load(ContexteMetier ContexteMetier, params ChampWhere[] Conditions)
        {
            lock (MutexRead)
            {
                ContexteDeLecture lecture = new ContexteDeLecture(ContexteMetier, Conditions);
                ContexteMetierForLoadEventArgs e = new ContexteMetierForLoadEventArgs(ContexteMetier, lecture);
                if (EvAvantLoad != null)
                    EvAvantLoad(this, e);
                _Tables = NewClass(null, _ContexteCMetier) ?? new TClassTable[0];
                foreach (TClassTable t in _Tables)
                {
                    List<Dictionary<string, object>> lignes = TClassTable.Lire(lecture, t.RefTable, null, null);
                    if (t is TClassTables)
                        ((TClassTables)t).RemplirLignes(lignes, lecture);
                    else if (lignes.Count > 0)
                        t.Remplir(lignes[0], lecture);
                }
                if (EvApresLoad != null)
                    EvApresLoad(this, e);
            }
        }
        #endregion

        #region Ecriture
        /// <summary>
        /// Une sauvegarde en cours : BeginTransation l'ouvre, BlockSauvegarde écrit l'objet, Commit
        /// la termine (d'autres envois peuvent se faire entre les deux, dans la même transaction).
        /// </summary>
        public class ContextTransaction
        {
            public readonly ContexteMetier ContexteMetier;
            public readonly ContexteDeSauvegarde ContexteDeSauvegarde;
            internal readonly bool Ouverte;
            internal NoReturns NoReturns = new NoReturns();
            internal List<TClassTable> Numerotees = new List<TClassTable>();
            internal ContexteMetierNoReturnsEventArgs Args;

            internal ContextTransaction(ContexteMetier ContexteMetier, bool Ouverte)
            {
                this.ContexteMetier = ContexteMetier;
                this.Ouverte = Ouverte;
                ContexteDeSauvegarde = new ContexteDeSauvegarde(ContexteMetier);
            }
        }

        /// <summary>
        /// Ecrit les changements par le réplicateur (dans une transaction si TransactionClient) ;
        /// Reload relit ensuite l'objet.
        /// </summary>
        public virtual void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            ContextTransaction t = BeginTransation(ContexteMetier, TransactionClient);
            try
            {
                BlockSauvegarde(t);
            }
            catch
            {
                if (t.Ouverte)
                    ContexteMetier.RollBack();
                foreach (TClassTable l in t.Numerotees)
                    if (l.IsCreation)
                        l.RetirerCle();
                throw;
            }
            Commit(t, Reload);
        }

        /// <summary>
        /// Ouvre une sauvegarde ; Transaction vrai : tout ce qui est envoyé jusqu'au Commit l'est en
        /// une transaction (celle du contexte si elle est déjà ouverte).
        /// </summary>
        public ContextTransaction BeginTransation(ContexteMetier ContexteMetier, bool Transaction)
        {
            bool ouverte = Transaction && !ContexteMetier.InTransaction;
            if (ouverte)
                ContexteMetier.Transaction(true);
            return new ContextTransaction(ContexteMetier, ouverte);
        }

        /// <summary>
        /// Ecrit l'objet (EvAvantSauvegarde, instructions par blocs, numéros des lignes insérées,
        /// EvApresSauvegardeAvantCommit).
        /// </summary>
        public void BlockSauvegarde(ContextTransaction Transaction)
        {
            ContexteMetier ctx = Transaction.ContexteMetier;
            _Logs = ctx.ProgressTraitment.Logs;
            try
            {
                if (EvAvantSauvegarde != null)
                    EvAvantSauvegarde(this, new ContexteMetierEventArgs(ctx, Transaction.ContexteDeSauvegarde));

                Instructions instructions = new Instructions();
                Dictionary<Instruction, TClassTable> plan = new Dictionary<Instruction, TClassTable>();
                foreach (TClassTable t in _Tables)
                    t.Ecrire(Transaction.ContexteDeSauvegarde, instructions, plan);

                NoReturns retours = new NoReturns();
                foreach (Instructions bloc in Blocs(instructions))
                    retours.Add(ctx.SendToReplicateur(bloc, RepPriorities, JobTypes));
                Transaction.NoReturns.Add(retours);
                Transaction.Numerotees.AddRange(Numeroter(instructions, plan, retours));
                foreach (TClassTable t in Transaction.Numerotees)
                    ctx.NoteMagic(t.MagicNumber, t.No_Interne);
                // Les lignes de liaison sans numéro sont écrites aussi.
                Transaction.Numerotees.AddRange(plan.Where(kv => kv.Key is InstInsLien).Select(kv => kv.Value));
                foreach (TClassTable t in _Tables)
                    t.Propager(ctx.SqlConnection);
                Transaction.Args = new ContexteMetierNoReturnsEventArgs(ctx, Transaction.ContexteDeSauvegarde, Transaction.NoReturns);
                if (EvApresSauvegardeAvantCommit != null)
                    EvApresSauvegardeAvantCommit(this, Transaction.Args);
            }
            finally
            {
                _Logs = null;
            }
        }

        /// <summary>
        /// Termine la sauvegarde : valide la transaction qu'elle a ouverte, l'objet devient tel
        /// qu'écrit (EvApresSauvegarde) ; Reload le relit.
        /// </summary>
        public void Commit(ContextTransaction Transaction, bool Reload = false)
        {
            ContexteMetier ctx = Transaction.ContexteMetier;
            if (Transaction.Ouverte)
                ctx.Commit();
            HashSet<TClassTable> inseres = new HashSet<TClassTable>(Transaction.Numerotees);
            foreach (TClassTable t in _Tables)
            {
                t.Valider(inseres, ctx.SqlConnection);
                if (t is TClassTables)
                    ((TClassTables)t).RemoveRange(t.Where(l => l.A_Supprimer).ToList());
            }
            if (EvApresSauvegarde != null)
                EvApresSauvegarde(this, Transaction.Args ?? new ContexteMetierNoReturnsEventArgs(ctx, Transaction.ContexteDeSauvegarde, Transaction.NoReturns));

            if (Reload && _Tables.Length > 0 && !(_Tables[0] is TClassTables) && _Tables[0].No_Interne != "")
            {
                TClassTable racine = _Tables[0];
                Load(ctx, new ChampWhere(racine.Alias,
                    racine.Alias + "." + racine.RefTable.ColonneCle + " = " + Convert.ToInt64(racine.No_Interne), "", ""));
            }
        }

        /// <summary>
        /// Les envois : au plus TailleBlockInstructions instructions, coupés aussi là où
        /// ConditionCoupureInstruction le demande, mais jamais entre une instruction et celles qui
        /// attendent sa clé (Liens).
        /// </summary>
        private List<Instructions> Blocs(Instructions Toutes)
        {
            List<Instructions> blocs = new List<Instructions>();
            Instructions bloc = new Instructions();
            HashSet<uint> attendues = new HashSet<uint>();
            foreach (Instruction i in Toutes)
            {
                if (bloc.Count > 0 && attendues.Count == 0
                    && ((TailleBlockInstructions > 0 && bloc.Count >= TailleBlockInstructions) || ConditionCoupureInstruction(bloc, i)))
                {
                    blocs.Add(bloc);
                    bloc = new Instructions();
                }
                bloc.Add(i);
                List<Instruction> arbre = new List<Instruction>();
                Parcourir(new Instructions { i }, arbre);
                foreach (Instruction j in arbre)
                {
                    attendues.Remove(j.IdInsttruction);
                    foreach (uint l in j.Liens)
                        attendues.Add(l);
                }
                attendues.ExceptWith(arbre.Select(j => j.IdInsttruction));
            }
            if (bloc.Count > 0)
                blocs.Add(bloc);
            return blocs;
        }

        /// <summary>
        /// Donne aux lignes insérées les numéros rendus : le réplicateur applique les instructions
        /// dans l'ordre (chacune puis ses imbriquées) et rend un numéro par insertion ou mise à jour.
        /// </summary>
        private static List<TClassTable> Numeroter(Instructions Instructions, Dictionary<Instruction, TClassTable> Plan, NoReturns Retours)
        {
            List<Instruction> ordre = new List<Instruction>();
            Parcourir(Instructions, ordre);
            ordre = ordre.Where(i => Plan.ContainsKey(i) && (i is InstructionUpdate || (i is InstructionInsert))).ToList();
            List<TClassTable> numerotees = new List<TClassTable>();
            int k = 0;
            foreach (NoReturn r in Retours.Retours)
            {
                while (k < ordre.Count && !string.Equals(ordre[k].Table, r.Table, StringComparison.OrdinalIgnoreCase))
                    k++;
                if (k == ordre.Count)
                    break;
                Instruction i = ordre[k++];
                if (i is InstructionInsert)
                {
                    Plan[i].DonnerCle(r.No_Interne);
                    numerotees.Add(Plan[i]);
                }
            }
            return numerotees;
        }

        private static void Parcourir(Instructions Instructions, List<Instruction> Ordre)
        {
            foreach (Instruction i in Instructions)
            {
                Ordre.Add(i);
                Parcourir(i.Instructions, Ordre);
            }
        }

        /// <summary>
        /// Instructions qui retirent l'objet No_Metier : suppression de sa ligne racine, ou mise en
        /// quarantaine.
        /// </summary>
        public virtual Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            Instructions l = new Instructions();
            if (_Tables.Length == 0)
                return l;
            string table = _Tables[0].Table;
            if (Quarantaine == TypeQuarantaine.Aucune)
                l.Add(new RepGestionBase.Replication.InstructionDelete(table, No_Metier));
            else
                l.Add(new InstructionQuarantaine(table, No_Metier, (int)Quarantaine));
            return l;
        }
        #endregion
    }
}
