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
        /// Retire les lignes de la liste (sans rien écrire).
        /// </summary>
        public void RemoveRange(IEnumerable<TClassTable> Lignes)
        {
            foreach (TClassTable l in Lignes.ToList())
                _Lignes.Remove(l);
        }

        internal override bool EstModifiee()
        {
            return _Lignes.Any(l => l.EstModifiee());
        }

        internal override void Valider(HashSet<TClassTable> Inseres, System.Data.IDbConnection Connexion)
        {
            foreach (TClassTable l in _Lignes)
                l.Valider(Inseres, Connexion);
        }
    }
}
