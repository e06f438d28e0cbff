/*
 * Keeps an editable list of table records beside a snapshot of the rows as last read, and turns
 * the difference between them into write instructions. Read builds one SELECT from the model
 * element's columns and joins. It fills the list with one clone of the model per distinct key,
 * copies the list into the snapshot, then reads the child lists that rows reported while being
 * built, recursively. InstructionWrite emits deletes for snapshot rows that are no longer listed,
 * followed by each element's own instructions. The generic subclass supplies the model element,
 * created on first use, and typed access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Liste d'enregistrements d'une table. Les lignes lues sont gardées dans _ListeNoInitial : celles qui
    /// ne sont plus dans la liste sont supprimées à l'écriture.
    /// </summary>
    public abstract class TClassWrites : IList, ITClassWrites, ICloneable
    {
        private List<TClassWrite> _Liste = new List<TClassWrite>();
        /// <summary>
        /// Snapshot of the rows from the last read. Lire resets it, and the list-editing methods
        /// never touch it. IsCreateInstruction and InstructionWrite compare against it to find
        /// removed rows.
        /// </summary>
        protected internal List<TClassWrite> _ListeNoInitial = new List<TClassWrite>();
        /// <summary>
        /// Lire reads its SQLConnection without a null check, so a top-level list needs it set
        /// before Read. A child list with none takes the one passed to LireEnfants.
        /// </summary>
        protected internal SQLDirectReader _Traitment = null;
        /// <summary>
        /// Only lists with a parent are read by LireEnfants. The parent's ColonneCle names the
        /// filter column and its No_Interne gives the value.
        /// </summary>
        internal TClassWrite _Parent = null;

        public string Jointure = "LEFT";
        /// <summary>
        /// Alias SQL de la table lue (sinon celui de l'élément modèle).
        /// </summary>
        public string AliasTable = "";
        /// <summary>
        /// Condition SQL ajoutée à la lecture de la liste.
        /// </summary>
        public string Conditions = "";

        public SQLDirectReader Traitment
        {
            get { return _Traitment; }
            set { _Traitment = value; }
        }

        /// <summary>
        /// L'élément modèle : ses alias, jointures et réglages servent à lire chaque ligne.
        /// </summary>
        internal abstract TClassWrite Modele { get; }

        public virtual string GetNameTable()
        {
            return Modele.GetNameTable();
        }

        #region Liste

        public int Count { get { return _Liste.Count; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }

        object IList.this[int index]
        {
            get { return _Liste[index]; }
            set { _Liste[index] = (TClassWrite)value; }
        }

        public TClassWrite this[int index]
        {
            get { return _Liste[index]; }
            set { _Liste[index] = value; }
        }

        /// <summary>
        /// Returns the new index, which is always the last slot. The cast throws
        /// InvalidCastException for a value of another type, whereas Remove, Contains and IndexOf
        /// use 'as' and look such a value up as null.
        /// </summary>
        public int Add(object value)
        {
            _Liste.Add((TClassWrite)value);
            return _Liste.Count - 1;
        }

        public void Insert(int index, object value)
        {
            _Liste.Insert(index, (TClassWrite)value);
        }

        public void Remove(object value)
        {
            _Liste.Remove(value as TClassWrite);
        }

        public void RemoveAt(int index)
        {
            _Liste.RemoveAt(index);
        }

        public virtual void Clear()
        {
            _Liste.Clear();
        }

        public bool Contains(object value)
        {
            return _Liste.Contains(value as TClassWrite);
        }

        public int IndexOf(object value)
        {
            return _Liste.IndexOf(value as TClassWrite);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_Liste).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return _Liste.GetEnumerator();
        }

        public void Sort(IComparer Comparer)
        {
            // Wraps the non-generic comparer so that the Comparison overload of List.Sort can be
            // used.
            _Liste.Sort(delegate (TClassWrite x, TClassWrite y) { return Comparer.Compare(x, y); });
        }

        public void AddClassWrite(TClassWrite ClassWrite)
        {
            _Liste.Add(ClassWrite);
        }

        public void AddClassWrite(TClassWrite ClassWrite, int Index)
        {
            // Any out-of-range index, for example -1 or Count, appends instead of throwing.
            if (Index < 0 || Index >= _Liste.Count)
                _Liste.Add(ClassWrite);
            else
                _Liste.Insert(Index, ClassWrite);
        }

        public void RemoveClassWrite(TClassWrite ClassWrite)
        {
            _Liste.Remove(ClassWrite);
        }

        /// <summary>
        /// L'élément de numéro No_Interne, null s'il n'est pas dans la liste.
        /// </summary>
        public TClassWrite RetClassWrite(string No_Interne)
        {
            // Linear scan comparing strings with ==. When numbers are duplicated, the first match
            // is returned.
            foreach (TClassWrite c in _Liste)
                if (c.No_Interne == No_Interne)
                    return c;
            return null;
        }

        #endregion

        #region Lecture

        /// <summary>
        /// Lit les lignes qui répondent au filtre SQL ; la liste est remplacée.
        /// </summary>
        public void Read(string Filtre)
        {
            // Each top-level read starts a fresh collector for the child lists found while rows
            // are built.
            Lire(Filtre, new List<ITClassWrites>());
        }

        /// <summary>
        /// Condition ajoutée à la lecture des enfants d'un parent (alias de la table lue).
        /// </summary>
        protected internal virtual string FiltreEnfants(string Alias)
        {
            // The base version adds nothing. An override returns a condition that LireEnfants ANDs
            // onto the child filter.
            return "";
        }

        private void Lire(string Filtre, List<ITClassWrites> Enfants)
        {
            // The model gets the connection, and the list's alias if one is set, before Preparer
            // builds the columns and FROM clause from it.
            TClassWrite modele = Modele;
            modele._Traitment = _Traitment;
            if (!string.IsNullOrEmpty(AliasTable))
                modele.AliasTable = AliasTable;
            HashSet<string> alias = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<string> colonnes = new List<string>();
            StringBuilder from = new StringBuilder();
            Noeud noeud = Noeud.Preparer(modele, null, null, colonnes, from, alias, 0);
            // Worked example: Filtre "a=1" with Conditions "b=2" gives "(a=1) AND (b=2)". A model
            // AddOn "c=3" then gives "((a=1) AND (b=2)) AND (c=3)". An empty Filtre takes the
            // added condition alone.
            if (!string.IsNullOrEmpty(Conditions))
                Filtre = string.IsNullOrEmpty(Filtre) ? Conditions : "(" + Filtre + ") AND (" + Conditions + ")";
            if (!string.IsNullOrEmpty(modele.AddOn))
                Filtre = string.IsNullOrEmpty(Filtre) ? modele.AddOn : "(" + Filtre + ") AND (" + modele.AddOn + ")";
            // Ordering by the root key keeps the repeated rows of one record adjacent and gives
            // the list a stable order.
            string sql = "SELECT " + string.Join(", ", colonnes) + " FROM " + from
                + (string.IsNullOrEmpty(Filtre) ? "" : " WHERE " + Filtre)
                + " ORDER BY " + noeud.Alias + "." + modele.ColonneCle();
            // Both lists are emptied before the query runs, so if Execute throws, the list and the
            // snapshot are left empty.
            _Liste.Clear();
            _ListeNoInitial.Clear();
            // A negative rank switches off the duplicate check in the handler.
            int rangCle = noeud.Champs.Rang(modele.ColonneCle());
            SQLDirectReader lecteur = new SQLDirectReader(_Traitment.SQLConnection, sql);
            lecteur.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                // Keys are compared as strings within one result. Rows with a DBNull key are never
                // skipped.
                HashSet<string> lus = new HashSet<string>();
                while (Result.DataReader.Read())
                {
                    // Une table jointe à plusieurs lignes répète la ligne : elle n'est lue qu'une fois.
                    if (rangCle >= 0 && !(Result.DataReader.GetValue(rangCle) is DBNull) && !lus.Add(Convert.ToString(Result.DataReader.GetValue(rangCle))))
                        continue;
                    // Every row starts as a clone of the model, so it keeps the model's settings.
                    // Construction fills it from the reader using the column ranks in Champs and
                    // may add child lists to Enfants.
                    TClassWrite e = (TClassWrite)modele.Clone();
                    e._Traitment = _Traitment;
                    e._Noeud = noeud;
                    e.Construction(Result.DataReader, noeud.Champs, Enfants);
                    _Liste.Add(e);
                }
            };
            lecteur.Execute(_Traitment);
            // The snapshot holds the same objects as the list, so a later removal from _Liste can
            // be found by reference.
            _ListeNoInitial.AddRange(_Liste);
            // Children are read only after all parent rows are built, and they use the same
            // connection.
            LireEnfants(Enfants, _Traitment);
        }

        /// <summary>
        /// Lit les listes enfants notées à la lecture (et les leurs) : lignes dont la colonne clé du
        /// parent vaut son numéro.
        /// </summary>
        internal static void LireEnfants(List<ITClassWrites> Enfants, SQLDirectReader Traitment)
        {
            // Each child list reads through Lire with its own new collector, so grandchildren are
            // read before the loop moves to the next child.
            for (int i = 0; i < Enfants.Count; i++)
            {
                TClassWrites liste = Enfants[i] as TClassWrites;
                if (liste == null || liste._Parent == null)
                    continue;
                if (liste._Traitment == null)
                    liste._Traitment = Traitment;
                TClassWrite modele = liste.Modele;
                if (!string.IsNullOrEmpty(liste.AliasTable))
                    modele.AliasTable = liste.AliasTable;
                string cle = liste._Parent.ColonneCle();
                // A child is skipped when its model type has no column named like the parent's
                // key, since no filter could link the two.
                if (Structure.De(modele.GetType()).Colonne(cle) == null)
                    continue;
                string alias = string.IsNullOrEmpty(modele.AliasTable) ? modele.GetNameTable() : modele.AliasTable.ToLowerInvariant();
                // Quotes in the number are doubled for the SQL literal. Example: key "no_entvte"
                // with number "A'1" gives alias.no_entvte = 'A''1'.
                string filtre = alias + "." + cle + " = '" + liste._Parent.No_Interne.Replace("'", "''") + "'";
                string plus = liste.FiltreEnfants(alias);
                if (!string.IsNullOrEmpty(plus))
                    filtre += " AND (" + plus + ")";
                List<ITClassWrites> suite = new List<ITClassWrites>();
                liste.Lire(filtre, suite);
            }
        }

        #endregion

        #region Ecriture

        /// <summary>
        /// Vrai si une ligne a été retirée, ajoutée ou modifiée.
        /// </summary>
        public virtual bool IsCreateInstruction()
        {
            // Counts as a removal only if a read row is gone by reference and no element carries
            // its number, so a replacement with the same number is not a removal.
            foreach (TClassWrite c in _ListeNoInitial)
                if (!_Liste.Contains(c) && RetClassWrite(c.No_Interne) == null)
                    return true;
            // Also true if an element reports changes, or if it was not read from the database and
            // is not in the snapshot, which means it is new.
            foreach (TClassWrite c in _Liste)
                if (c.IsGetModif() || (!c.ReadOk() && !_ListeNoInitial.Contains(c)))
                    return true;
            return false;
        }

        /// <summary>
        /// Supprime les lignes lues qui ne sont plus dans la liste, puis écrit chaque élément.
        /// </summary>
        public virtual Instructions InstructionWrite()
        {
            Instructions L = new Instructions();
            // Deletes need a read row that is no longer listed by number and whose key column is
            // "no_" plus its table name, for example "no_entvte" for "entvte". The delete targets
            // this list's table name.
            foreach (TClassWrite c in _ListeNoInitial)
            {
                // Les lignes d'une table de liaison (sans numéro propre) sont réécrites par le parent.
                if (c.ReadOk() && RetClassWrite(c.No_Interne) == null && c.ColonneCle() == "no_" + c.GetNameTable())
                    L.Add(new InstructionDelete(GetNameTable(), c.No_Interne));
            }
            // All deletes are added to L before any element's write instructions.
            foreach (TClassWrite c in _Liste)
                L.Add(c.InstructionWrite());
            return L;
        }

        #endregion

        public virtual object Clone()
        {
            // A fresh map keyed by reference identity is handed to Copieur.Copier for this copy.
            return Copieur.Copier(this, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        internal TClassWrites CopieSimple()
        {
            // New list containers are created, but the element objects, _Traitment and _Parent
            // stay shared with the source.
            TClassWrites c = (TClassWrites)MemberwiseClone();
            c._Liste = new List<TClassWrite>(_Liste);
            c._ListeNoInitial = new List<TClassWrite>(_ListeNoInitial);
            return c;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        internal List<TClassWrite> Elements { get { return _Liste; } }
    }

    /// <summary>
    /// Liste typée d'enregistrements.
    /// </summary>
    public class TClassWrites<T> : TClassWrites, IEnumerable<T> where T : TClassWrite
    {
        private T _DonneeDeRef = null;

        /// <summary>
        /// L'élément modèle de la lecture (alias, jointures, références de taxe...).
        /// </summary>
        public T DonneeDeRef
        {
            get
            {
                // Created on first access, with non-public constructors allowed, and then reused.
                // Settings that Lire puts on it, such as the alias and connection, therefore
                // persist.
                if (_DonneeDeRef == null)
                    _DonneeDeRef = (T)Activator.CreateInstance(typeof(T), true);
                return _DonneeDeRef;
            }
        }

        internal override TClassWrite Modele { get { return DonneeDeRef; } }

        public new T this[int index]
        {
            // Throws InvalidCastException if an element of another subtype was added through the
            // non-generic members.
            get { return (T)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Lets callers with a T pick this overload instead of Add(object).
        /// </summary>
        public int Add(T value)
        {
            return base.Add(value);
        }

        public new T RetClassWrite(string No_Interne)
        {
            // A null result from the base method stays null after the cast.
            return (T)base.RetClassWrite(No_Interne);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Walks the live list, so changing the list during enumeration makes List's enumerator
            // throw.
            foreach (TClassWrite c in Elements)
                yield return (T)c;
        }
    }
}
