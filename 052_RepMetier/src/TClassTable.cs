using RepGestionBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace RepMetier
{
    /// <summary>
    /// Comportement des colonnes d'une ligne : lue, écrite, ni l'une ni l'autre (TypeRW par colonne,
    /// sinon celui de ForceAll, sinon celui de la table).
    /// </summary>
    public class TComportement
    {
        private readonly Dictionary<string, TypeRW> _Colonnes = new Dictionary<string, TypeRW>(StringComparer.OrdinalIgnoreCase);
        private TypeRW? _Tout;

        public void Force(TypeRW TypeRW, params string[] Colonnes)
        {
            foreach (string c in Colonnes)
                _Colonnes[c] = TypeRW;
        }

        public void ForceAll(TypeRW TypeRW)
        {
            _Tout = TypeRW;
            _Colonnes.Clear();
        }

        internal TypeRW Mode(string Colonne, TypeRW Table)
        {
            TypeRW t;
            if (_Colonnes.TryGetValue(Colonne, out t))
                return t;
            return _Tout ?? Table;
        }

        internal bool EstForcee(string Colonne)
        {
            return _Colonnes.ContainsKey(Colonne);
        }
    }

    /// <summary>
    /// Une ligne d'une table d'objet métier, ses valeurs par nom de colonne et ses tables liées
    /// (ligne jointe par sa clé, ou liste des lignes filles : TClassTables), bâties par
    /// l'EvConstruction de sa TRefTable. Lue par Read / CMetier.Load, écrite par CMetier.Sauvegarde.
    /// </summary>
    public partial class TClassTable : IEnumerable<TClassTable>
    {
        private static readonly Regex _Nom = new Regex("^[a-z_][a-z0-9_]*$");

        private readonly TRefTable _Ref;
        private readonly TClassTable _Parent;
        private readonly MagicNumber _Magic = MagicNumber.CreateMagic();
        private readonly TComportement _Comportement = new TComportement();
        private Dictionary<string, object> _Valeurs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, object> _Originales = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> _Lecture = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, TClassTable> _Tables = new Dictionary<string, TClassTable>();
        private readonly List<string> _Ordre = new List<string>();
        private bool _Creation = true;
        private bool _Supprimer;
        internal CMetier.ContexteCMetier _Contexte;

        /// <summary>
        /// Levé après la lecture de la ligne dans la base.
        /// </summary>
        public event EventHandler<ContexteDeLecture.ContexteDeLectureEventArgs> EvImplementation;

        public TClassTable(TClassTable Parent, TRefTable Ref, CMetier.ContexteCMetier ContexteCMetier)
            : this(Parent, Ref, ContexteCMetier, true)
        {
        }

        public TClassTable(TClassTable Parent, TRefTable Ref)
            : this(Parent, Ref, Parent == null ? null : Parent._Contexte, true)
        {
        }

        public TClassTable(TRefTable Ref, CMetier.ContexteCMetier ContexteCMetier)
            : this(null, Ref, ContexteCMetier, true)
        {
        }

        internal TClassTable(TClassTable Parent, TRefTable Ref, CMetier.ContexteCMetier ContexteCMetier, bool Ligne)
        {
            if (!_Nom.IsMatch(Ref.Table) || !_Nom.IsMatch(Ref.Alias))
                throw new ArgumentException("Nom de table invalide : " + Ref.Table + " " + Ref.Alias);
            _Ref = Ref;
            _Parent = Parent;
            _Contexte = ContexteCMetier;
            TClassTables liste = Parent as TClassTables;
            if (liste != null && Ligne)
                liste.AjouterLigne(this);
            else if (Parent != null)
                Parent.SetTable(Ref.Alias, this);
            if (Ligne)
                Ref.OnConstruction(this);
        }

        #region Accès
        public TRefTable RefTable
        {
            get { return _Ref; }
        }

        public string Table
        {
            get { return _Ref.Table; }
        }

        public string Alias
        {
            get { return _Ref.Alias; }
        }

        public TComportement Comportement
        {
            get { return _Comportement; }
        }

        public MagicNumber MagicNumber
        {
            get { return _Magic; }
        }

        public bool IsCreation
        {
            get { return _Creation; }
        }

        public bool A_Supprimer
        {
            get { return _Supprimer; }
        }

        /// <summary>
        /// Numéro de la ligne (colonne no_&lt;table&gt;), "" tant qu'elle n'est pas écrite.
        /// </summary>
        public string No_Interne
        {
            get
            {
                object o;
                return _Valeurs.TryGetValue(_Ref.ColonneCle, out o) && o != null ? Convert.ToString(o) : "";
            }
        }

        /// <summary>
        /// Valeur de la colonne ; une valeur absente ou nulle se lit comme la valeur de SetLecture.
        /// Dynamique : elle se convertit au type attendu (texte, nombre, date) comme la base l'a rendue.
        /// </summary>
        public dynamic this[string Colonne]
        {
            get
            {
                object o;
                if (_Valeurs.TryGetValue(Colonne, out o) && o != null)
                    return o;
                return _Lecture.TryGetValue(Colonne, out o) ? o : null;
            }
            set { _Valeurs[Colonne] = value is DBNull ? null : value; }
        }

        /// <summary>
        /// Valeur lue pour la colonne quand elle est absente ou nulle.
        /// </summary>
        public void SetLecture(string Colonne, object Defaut)
        {
            _Lecture[Colonne] = Defaut;
        }

        /// <summary>
        /// Valeur de la colonne à la dernière lecture ou écriture.
        /// </summary>
        public object GetOldValue(string Colonne)
        {
            object o;
            if (_Originales.TryGetValue(Colonne, out o) && o != null)
                return o;
            return _Lecture.TryGetValue(Colonne, out o) ? o : null;
        }

        public bool GetIsModifDonnee(string Colonne)
        {
            object o;
            _Valeurs.TryGetValue(Colonne, out o);
            object a;
            _Originales.TryGetValue(Colonne, out a);
            return !Egal(o, a);
        }

        public TClassTable GetTable(string Alias)
        {
            TClassTable t;
            if (!_Tables.TryGetValue(Alias.ToLowerInvariant(), out t))
                throw new KeyNotFoundException("Table " + Alias + " absente de " + _Ref.Alias);
            return t;
        }

        public TClassTables GetTables(string Alias)
        {
            return (TClassTables)GetTable(Alias);
        }

        /// <summary>
        /// Remplace la table liée de cet alias (la clé de la ligne est reportée à la sauvegarde).
        /// </summary>
        public void SetTable(string Alias, TClassTable Table)
        {
            Alias = Alias.ToLowerInvariant();
            if (!_Tables.ContainsKey(Alias))
                _Ordre.Add(Alias);
            _Tables[Alias] = Table;
        }

        internal IEnumerable<TClassTable> Liees
        {
            get { return _Ordre.Select(a => _Tables[a]); }
        }

        internal TClassTable Parent
        {
            get { return _Parent; }
        }

        /// <summary>
        /// Marque la ligne à supprimer à la prochaine sauvegarde.
        /// </summary>
        public virtual void Delete()
        {
            _Supprimer = true;
        }

        /// <summary>
        /// Annule Delete : la ligne est de nouveau écrite à la prochaine sauvegarde.
        /// </summary>
        public void Restore()
        {
            _Supprimer = false;
        }

        /// <summary>
        /// Champ de la clé d'une ligne en création (écrite par la sauvegarde en cours : son numéro est
        /// alors connu), null pour une ligne déjà en base ou une autre colonne.
        /// </summary>
        public MagicField GetMagicField(string Colonne)
        {
            if (!_Creation || _Supprimer || !string.Equals(Colonne, _Ref.ColonneCle, StringComparison.OrdinalIgnoreCase))
                return null;
            object no;
            _Valeurs.TryGetValue(_Ref.ColonneCle, out no);
            return new MagicField(_Ref.ColonneCle, no);
        }

        /// <summary>
        /// La ligne sera insérée comme une nouvelle ligne à la prochaine sauvegarde.
        /// </summary>
        public void SetCreation()
        {
            _Creation = true;
            _Valeurs.Remove(_Ref.ColonneCle);
            _Originales.Clear();
        }

        /// <summary>
        /// Les lignes à afficher (non supprimées).
        /// </summary>
        public virtual IEnumerable<TClassTable> A_Afficher
        {
            get { return _Supprimer ? new TClassTable[0] : new TClassTable[] { this }; }
        }

        public virtual TClassTable this[MagicNumber MagicNumber]
        {
            get { return MagicNumber != null && MagicNumber.Magic == _Magic.Magic ? this : null; }
        }

        public virtual IEnumerator<TClassTable> GetEnumerator()
        {
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Lecture
        /// <summary>
        /// Lit la ligne (et ses tables liées) par les conditions données.
        /// </summary>
        public void Read(ContexteMetier ContexteMetier, params ChampWhere[] Conditions)
        {
            ContexteDeLecture lecture = new ContexteDeLecture(ContexteMetier, Conditions);
            List<Dictionary<string, object>> lignes = Lire(lecture, _Ref, null, null);
            if (lignes.Count > 0)
                Remplir(lignes[0], lecture);
        }

        /// <summary>
        /// Lignes de la table (alias.colonne = valeur, et la condition de l'alias s'il y en a une).
        /// </summary>
        internal static List<Dictionary<string, object>> Lire(ContexteDeLecture Lecture, TRefTable Ref, string Colonne, object Valeur)
        {
            List<string> conditions = new List<string>();
            if (Colonne != null)
                conditions.Add(Ref.Alias + "." + Colonne + " = @v");
            ChampWhere cw = Lecture.ReturnChampWhere(Ref.Alias);
            if (cw != null && cw.Where.Trim() != "")
                conditions.Add("(" + cw.Where + ")");
            StringBuilder sql = new StringBuilder("SELECT " + Ref.Alias + ".* FROM " + Ref.Table + " AS " + Ref.Alias);
            if (conditions.Count > 0)
                sql.Append(" WHERE " + string.Join(" AND ", conditions));
            if (cw != null && cw.OrderBy.Trim() != "")
                sql.Append(" ORDER BY " + cw.OrderBy);
            else if (Colonne != null)
                sql.Append(" ORDER BY 1");
            if (cw != null && cw.Complement.Trim() != "")
                sql.Append(" " + cw.Complement);

            List<Dictionary<string, object>> lignes = new List<Dictionary<string, object>>();
            Lecture.ContexteMetier.SQLDirectReader(delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = sql.ToString();
                    if (Colonne != null)
                    {
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = "v";
                        p.Value = Valeur;
                        cmd.Parameters.Add(p);
                    }
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            Dictionary<string, object> ligne = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                            for (int i = 0; i < r.FieldCount; i++)
                                ligne[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                            lignes.Add(ligne);
                        }
                }
            });
            return lignes;
        }

        /// <summary>
        /// Prend les valeurs lues puis lit les tables liées.
        /// </summary>
        internal void Remplir(Dictionary<string, object> Valeurs, ContexteDeLecture Lecture)
        {
            _Valeurs = new Dictionary<string, object>(Valeurs, StringComparer.OrdinalIgnoreCase);
            _Originales = new Dictionary<string, object>(Valeurs, StringComparer.OrdinalIgnoreCase);
            _Creation = false;
            _Supprimer = false;
            if (EvImplementation != null)
                EvImplementation(this, new ContexteDeLecture.ContexteDeLectureEventArgs(Lecture));
            foreach (TClassTable t in Liees.ToList())
            {
                if (t._Ref.TypeRW == TypeRW.None)
                    continue;
                TClassTables liste = t as TClassTables;
                string fk = ColonneVers(Lecture.ContexteMetier.SqlConnection, t);
                if (liste != null || fk == null)
                {
                    // Lignes filles : elles portent la clé de cette ligne.
                    if (No_Interne == "" || !Schema.Colonnes(Lecture.ContexteMetier.SqlConnection, t.Table).Contains(_Ref.ColonneCle))
                        continue;
                    List<Dictionary<string, object>> lignes = Lire(Lecture, t._Ref, _Ref.ColonneCle, _Valeurs[_Ref.ColonneCle]);
                    if (liste != null)
                    {
                        liste.Vider();
                        foreach (Dictionary<string, object> l in lignes)
                            new TClassTable(liste, liste._Ref).Remplir(l, Lecture);
                    }
                    else if (lignes.Count > 0)
                        t.Remplir(lignes[0], Lecture);
                }
                else if (this[fk] != null)
                {
                    // Ligne jointe par la clé que porte cette ligne.
                    List<Dictionary<string, object>> lignes = Lire(Lecture, t._Ref, t._Ref.ColonneCle, this[fk]);
                    if (lignes.Count > 0)
                        t.Remplir(lignes[0], Lecture);
                }
            }
        }

        /// <summary>
        /// Colonne de cette ligne qui porte la clé de la ligne jointe T (no_&lt;alias&gt; ou
        /// no_&lt;table&gt;), null si T est une ligne fille.
        /// </summary>
        internal string ColonneVers(IDbConnection Connexion, TClassTable T)
        {
            if (T is TClassTables)
                return null;
            HashSet<string> cols = Schema.Colonnes(Connexion, _Ref.Table);
            if (cols.Contains("no_" + T.Alias) && T.Alias != _Ref.Table)
                return "no_" + T.Alias;
            if (cols.Contains(T._Ref.ColonneCle) && T.Table != _Ref.Table)
                return T._Ref.ColonneCle;
            return null;
        }
        #endregion

        #region Ecriture
        /// <summary>
        /// Vrai si la colonne est écrite par la sauvegarde.
        /// </summary>
        internal bool Ecrite(string Colonne, bool MiseAJour)
        {
            if (string.Equals(Colonne, _Ref.ColonneCle, StringComparison.OrdinalIgnoreCase))
                return false;
            if (MiseAJour && _Ref.TypeInsWrite == TypeInsWrite.read && !_Comportement.EstForcee(Colonne))
                return false;
            TypeRW t = _Comportement.Mode(Colonne, _Ref.TypeRW == TypeRW.ReadWrite ? TypeRW.Write : _Ref.TypeRW);
            return t == TypeRW.Write || t == TypeRW.ReadWrite;
        }

        /// <summary>
        /// Champs écrits de la ligne : tous ceux qui ont une valeur (Tout), sinon les modifiés.
        /// </summary>
        public Fields AutoFields(ContexteDeSauvegarde ContexteDeSauvegarde, bool Tout)
        {
            HashSet<string> cols = Schema.Colonnes(ContexteDeSauvegarde.ContexteMetier.SqlConnection, _Ref.Table);
            Fields f = new Fields();
            IEnumerable<string> noms = _Valeurs.Keys.Concat(Tout ? _Lecture.Keys : new string[0]).Distinct(StringComparer.OrdinalIgnoreCase);
            foreach (string c in noms)
            {
                if (!cols.Contains(c) || !Ecrite(c, !Tout))
                    continue;
                object v = this[c];
                if (Tout ? v != null : GetIsModifDonnee(c))
                    f.Add(new Field(c.ToLowerInvariant(), v ?? Field.Nil));
            }
            if (Tout && No_Interne != "")
                f.Add(new Field(_Ref.ColonneCle, No_Interne));
            return f;
        }

        /// <summary>
        /// Ajoute à Liste les instructions qui écrivent la ligne et ses tables liées ; Plan garde
        /// la ligne de chaque instruction.
        /// </summary>
        internal virtual void Ecrire(ContexteDeSauvegarde Sauvegarde, Instructions Liste, Dictionary<Instruction, TClassTable> Plan)
        {
            if (_Ref.TypeRW == TypeRW.None)
                return;
            IDbConnection cnx = Sauvegarde.ContexteMetier.SqlConnection;
            HashSet<string> cols = Schema.Colonnes(cnx, _Ref.Table);
            bool cle = cols.Contains(_Ref.ColonneCle);

            // Lignes jointes par une clé de cette ligne : écrites avant elle.
            List<Instruction> nouvelles = new List<Instruction>();
            List<string> clesAttendues = new List<string>();
            if (!_Supprimer)
                foreach (TClassTable t in Liees.ToList())
                {
                    string fk = ColonneVers(cnx, t);
                    if (fk == null)
                        continue;
                    int n = Liste.Count;
                    t.Ecrire(Sauvegarde, Liste, Plan);
                    Instruction ins = Liste.Skip(n).FirstOrDefault(i => Plan.ContainsKey(i) && Plan[i] == t);
                    if (t._Creation && ins is InstructionInsert)
                    {
                        nouvelles.Add(ins);
                        clesAttendues.Add(fk);
                    }
                    else if (!t._Creation && t.No_Interne != "" && Convert.ToString(this[fk]) != t.No_Interne && cols.Contains(fk))
                        this[fk] = t[t._Ref.ColonneCle];
                }

            Instruction mienne = null;
            if (_Supprimer)
            {
                if (!_Creation && cle && Ecrivable(cols))
                    mienne = new RepGestionBase.Replication.InstructionDelete(_Ref.Table, No_Interne);
            }
            else if (_Creation)
            {
                Fields f = AutoFields(Sauvegarde, true);
                f.RemoveAll(c => clesAttendues.Contains(c.Name, StringComparer.OrdinalIgnoreCase));
                if (f.Count > 0 || nouvelles.Count > 0)
                    mienne = cle ? (Instruction)new InstructionInsert(_Ref.Table, f, _Ref.AutoCalCuls) : new InstInsLien(_Ref.Table, f.ToArray());
            }
            else if (cle)
            {
                Fields f = AutoFields(Sauvegarde, false);
                f.RemoveAll(c => clesAttendues.Contains(c.Name, StringComparer.OrdinalIgnoreCase));
                if ((f.Count > 0 || nouvelles.Count > 0) && _Ref.TypeInsWrite == TypeInsWrite.Delete_Insert)
                {
                    // Réécrite : supprimée puis insérée avec toutes ses valeurs et le même numéro.
                    Liste.Add(new RepGestionBase.Replication.InstructionDelete(_Ref.Table, No_Interne));
                    f = AutoFields(Sauvegarde, true);
                    f.RemoveAll(c => clesAttendues.Contains(c.Name, StringComparer.OrdinalIgnoreCase));
                    mienne = new InstructionInsert(_Ref.Table, f);
                }
                else if (f.Count > 0 || nouvelles.Count > 0)
                    mienne = new InstructionUpdate(_Ref.Table, f, No_Interne);
            }
            if (mienne != null)
            {
                Liste.Add(mienne);
                Plan[mienne] = this;
                foreach (Instruction i in nouvelles)
                    i.Liens.Add(mienne.IdInsttruction);
            }

            // Lignes filles : elles reçoivent la clé de cette ligne.
            foreach (TClassTable t in Liees.ToList())
            {
                if (ColonneVers(cnx, t) != null)
                    continue;
                TClassTables liste = t as TClassTables;
                IEnumerable<TClassTable> filles = liste != null ? liste.Lignes : new TClassTable[] { t };
                bool porteCle = Schema.Colonnes(cnx, t.Table).Contains(_Ref.ColonneCle);
                // Lignes de liaison sans numéro d'une ligne supprimée : retirées par la clé de la ligne.
                if (_Supprimer && !_Creation && porteCle && No_Interne != "" && !Schema.Colonnes(cnx, t.Table).Contains(t._Ref.ColonneCle)
                    && t._Ref.TypeRW != TypeRW.None && t._Ref.TypeInsWrite != TypeInsWrite.read)
                    Liste.Add(new InstDeleteLien(t.Table, No_Interne, _Ref.ColonneCle));
                foreach (TClassTable fille in filles)
                {
                    if (_Supprimer && porteCle)
                        fille._Supprimer = true;
                    if (!_Creation && fille._Creation && porteCle && No_Interne != "")
                        fille[_Ref.ColonneCle] = _Valeurs[_Ref.ColonneCle];
                    fille.Ecrire(Sauvegarde, _Creation && mienne != null ? mienne.Instructions : Liste, Plan);
                }
            }
        }

        private bool Ecrivable(HashSet<string> Colonnes)
        {
            return _Ref.TypeInsWrite != TypeInsWrite.read && Colonnes.Any(c => Ecrite(c, false));
        }

        /// <summary>
        /// Après une sauvegarde : la ligne devient telle qu'écrite, les lignes supprimées quittent
        /// leurs listes.
        /// </summary>
        /// <summary>
        /// Reporte les clés écrites par le réplicateur : celle de la ligne jointe dans cette ligne,
        /// celle de cette ligne dans ses lignes filles nouvelles.
        /// </summary>
        internal virtual void Propager(IDbConnection Connexion)
        {
            foreach (TClassTable t in Liees.ToList())
            {
                string fk = ColonneVers(Connexion, t);
                if (fk != null && !_Supprimer && t.No_Interne != "" && Convert.ToString(this[fk]) != t.No_Interne)
                    _Valeurs[fk] = t[t._Ref.ColonneCle];
                TClassTables liste = t as TClassTables;
                if (fk == null && No_Interne != "" && Schema.Colonnes(Connexion, t.Table).Contains(_Ref.ColonneCle))
                    foreach (TClassTable fille in liste != null ? liste.Lignes : new List<TClassTable> { t })
                        if (fille._Creation && fille[_Ref.ColonneCle] == null)
                            fille._Valeurs[_Ref.ColonneCle] = _Valeurs[_Ref.ColonneCle];
                t.Propager(Connexion);
            }
        }

        internal virtual void Valider(HashSet<TClassTable> Inseres, IDbConnection Connexion)
        {
            if (Inseres.Contains(this))
                _Creation = false;
            foreach (TClassTable t in Liees.ToList())
            {
                TClassTables liste = t as TClassTables;
                if (liste != null)
                    liste.RemoveRange(liste.Lignes.Where(l => l._Supprimer).ToList());
            }
            if (!_Creation)
                _Originales = new Dictionary<string, object>(_Valeurs, StringComparer.OrdinalIgnoreCase);
            foreach (TClassTable t in Liees.ToList())
                t.Valider(Inseres, Connexion);
        }

        internal void DonnerCle(string No)
        {
            long n;
            _Valeurs[_Ref.ColonneCle] = long.TryParse(No, out n) ? (object)n : No;
        }

        internal void RetirerCle()
        {
            _Valeurs.Remove(_Ref.ColonneCle);
        }

        /// <summary>
        /// Vrai si la ligne ou une table liée a quelque chose à écrire.
        /// </summary>
        internal virtual bool EstModifiee()
        {
            if (_Supprimer)
                return !_Creation;
            if (_Creation && _Valeurs.Count > 0)
                return true;
            if (_Valeurs.Keys.Any(c => Ecrite(c, true) && GetIsModifDonnee(c)))
                return true;
            return Liees.Any(t => t.EstModifiee());
        }

        internal static bool Egal(object A, object B)
        {
            if (A is DBNull) A = null;
            if (B is DBNull) B = null;
            if (A == null || B == null)
                return A == null && B == null;
            if (A is Enum) A = Convert.ToInt64(A);
            if (B is Enum) B = Convert.ToInt64(B);
            if (A.GetType() != B.GetType() && A is IConvertible && B is IConvertible && !(A is string) && !(B is string))
            {
                try
                {
                    return Convert.ToDecimal(A) == Convert.ToDecimal(B);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return A.Equals(B);
        }
        #endregion
    }
}
