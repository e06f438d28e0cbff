using System;
using System.Collections.Generic;
using System.Linq;
using RepGestionBase.Replication;

namespace RepMetier
{
    /// <summary>
    /// Les lignes filles d'une ligne (elles portent sa clé no_&lt;table&gt;), lues et écrites avec
    /// elle. Chaque ligne est bâtie par l'EvConstruction de la TRefTable.
    /// </summary>
    public partial class TClassTables : TClassTable
    {
        private readonly List<TClassTable> _Lignes = new List<TClassTable>();

        public TClassTables(TClassTable Parent, TRefTable Ref)
            : base(Parent, Ref, Parent == null ? null : Parent._Contexte, false)
        {
        }

        /// <summary>
        /// Liste liée à Parent, ou liste racine d'un objet métier (Parent null).
        /// </summary>
        public TClassTables(TClassTable Parent, TRefTable Ref, CMetier.ContexteCMetier ContexteCMetier)
            : base(Parent, Ref, ContexteCMetier ?? (Parent == null ? null : Parent._Contexte), false)
        {
        }

        internal void AjouterLigne(TClassTable Ligne)
        {
            _Lignes.Add(Ligne);
        }

        internal void Vider()
        {
            _Lignes.Clear();
        }

        internal List<TClassTable> Lignes
        {
            get { return _Lignes; }
        }

        public int Count
        {
            get { return _Lignes.Count; }
        }

        /// <summary>
        /// Ajoute une nouvelle ligne ; EvAddNewClassTable de la TRefTable la remplit des valeurs données.
        /// </summary>
        public TClassTable AddNewClassTable(params object[] Champs)
        {
            TClassTable ligne = new TClassTable(this, RefTable);
            RefTable.OnAddNewClassTable(ligne, Champs);
            return ligne;
        }

        public override IEnumerable<TClassTable> A_Afficher
        {
            get { return _Lignes.Where(l => !l.A_Supprimer).ToList(); }
        }

        public override TClassTable this[MagicNumber MagicNumber]
        {
            get { return _Lignes.FirstOrDefault(l => l[MagicNumber] != null); }
        }

        public override IEnumerator<TClassTable> GetEnumerator()
        {
            return _Lignes.ToList().GetEnumerator();
        }

        /// <summary>
        /// Marque toutes les lignes à supprimer.
        /// </summary>
        public override void Delete()
        {
            foreach (TClassTable l in _Lignes)
                l.Delete();
        }

        public void Delete(MagicNumber MagicNumber)
        {
            TClassTable l = this[MagicNumber];
            if (l != null)
                l.Delete();
        }

        /// <summary>
        /// Déplace la ligne : à la place Position (Fixe), ou de Position places (sinon).
        /// </summary>
        public void SetTablePosition(MagicNumber MagicNumber, int Position, bool Fixe)
        {
            TClassTable l = this[MagicNumber];
            if (l == null)
                return;
            int i = _Lignes.IndexOf(l);
            int j = Math.Max(0, Math.Min(_Lignes.Count - 1, Fixe ? Position : i + Position));
            _Lignes.RemoveAt(i);
            _Lignes.Insert(j, l);
        }

        /// <summary>
        /// Retire les lignes de la liste (sans rien écrire).
        /// </summary>
        public void RemoveRange(IEnumerable<TClassTable> Lignes)
        {
            foreach (TClassTable l in Lignes.ToList())
                _Lignes.Remove(l);
        }

        /// <summary>
        /// Lignes lues par Lecture (liste racine d'un objet métier).
        /// </summary>
        internal void RemplirLignes(List<Dictionary<string, object>> Lignes, ContexteDeLecture Lecture)
        {
            Vider();
            foreach (Dictionary<string, object> l in Lignes)
                new TClassTable(this, RefTable).Remplir(l, Lecture);
        }

        internal override void Ecrire(ContexteDeSauvegarde Sauvegarde, Instructions Liste, Dictionary<Instruction, TClassTable> Plan)
        {
            foreach (TClassTable l in _Lignes.ToList())
                l.Ecrire(Sauvegarde, Liste, Plan);
        }

        internal override bool EstModifiee()
        {
            return _Lignes.Any(l => l.EstModifiee());
        }

        internal override void Propager(System.Data.IDbConnection Connexion)
        {
            foreach (TClassTable l in _Lignes)
                l.Propager(Connexion);
        }

        internal override void Valider(HashSet<TClassTable> Inseres, System.Data.IDbConnection Connexion)
        {
            foreach (TClassTable l in _Lignes)
                l.Valider(Inseres, Connexion);
        }
    }
}
