using System;
using System.Collections;
using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// Une ligne de liste : les cases des colonnes, puis la référence de la ligne (et la marque de quarantaine).
    /// </summary>
    public class BListViewItem
    {
        /// <summary>Apparence des lignes d'information et de total : les styles 2 et 3 (StyleCase[0] et [1]) de la liste.</summary>
        public static class DataApparenceLigne
        {
            public const int Info = 2;
            public const int Total = 3;
        }

        public BListViewModule[] data;
        public object Tag = null;
        public int Height = 0;
        /// <summary>Niveau de la ligne dans l'arbre (0 = racine).</summary>
        public int NiveauAbs = 0;
        /// <summary>Lignes filles quand la liste est en arbre.</summary>
        public BListViewItemCollection ListTree = null;
        /// <summary>Colonnes ajoutées à la requête (SqlAddColSelect) pour la ligne, non affichées.</summary>
        public object[] CustomData = null;

        public BListViewItem(int NbColonnes)
        {
            data = new BListViewModule[Math.Max(NbColonnes, 0)];
            for (int i = 0; i < data.Length; i++) data[i] = new BListViewModule();
        }

        public BListViewItem(params BListViewModule[] Cases)
        {
            data = Cases ?? new BListViewModule[0];
        }

        /// <summary>Une case par valeur, dans l'ordre (la dernière peut être la référence de la ligne).</summary>
        public BListViewItem(object[] Valeurs)
        {
            data = new BListViewModule[Valeurs == null ? 0 : Valeurs.Length];
            for (int i = 0; i < data.Length; i++) data[i] = new BListViewModule(Valeurs[i]);
        }

        /// <summary>Ligne mère dans l'arbre (null pour une racine).</summary>
        public BListViewItem Node = null;

        /// <summary>Ajoute une ligne fille (mode arbre).</summary>
        public BListViewItem AddTree(BListViewItem Item)
        {
            if (ListTree == null) ListTree = new BListViewItemCollection();
            Item.NiveauAbs = NiveauAbs + 1;
            Item.Node = this;
            ListTree.Add(Item);
            return Item;
        }

        /// <summary>Case à l'index donné, la ligne étant agrandie au besoin.</summary>
        internal BListViewModule Case(int Index)
        {
            if (Index >= data.Length)
            {
                int old = data.Length;
                Array.Resize(ref data, Index + 1);
                for (int i = old; i < data.Length; i++) data[i] = new BListViewModule();
            }
            if (data[Index] == null) data[Index] = new BListViewModule();
            return data[Index];
        }
    }

    /// <summary>
    /// Collection ordonnée des lignes d'une liste.
    /// </summary>
    public class BListViewItemCollection : IEnumerable<BListViewItem>, IEnumerable
    {
        private readonly List<BListViewItem> _List = new List<BListViewItem>();
        internal BListView _Owner = null;

        public BListViewItemCollection()
        {
        }

        internal BListViewItemCollection(BListView Owner)
        {
            _Owner = Owner;
        }

        public int Count { get { return _List.Count; } }

        public BListViewItem this[int Index]
        {
            get { return _List[Index]; }
            set { _List[Index] = value; Changed(); }
        }

        public int Add(BListViewItem Item)
        {
            _List.Add(Item);
            Changed();
            return _List.Count - 1;
        }

        public void AddRange(IEnumerable<BListViewItem> Items)
        {
            _List.AddRange(Items);
            Changed();
        }

        public void Insert(int Index, BListViewItem Item)
        {
            _List.Insert(Index, Item);
            Changed();
        }

        public void Remove(BListViewItem Item)
        {
            _List.Remove(Item);
            Changed();
        }

        public void RemoveAt(int Index)
        {
            _List.RemoveAt(Index);
            Changed();
        }

        public void Clear()
        {
            _List.Clear();
            Changed();
        }

        public int IndexOf(BListViewItem Item) { return _List.IndexOf(Item); }

        public bool Contains(BListViewItem Item) { return _List.Contains(Item); }

        public void Reverse(int Index, int Count)
        {
            _List.Reverse(Index, Count);
            Changed();
        }

        public void Sort(Comparison<BListViewItem> Comparison)
        {
            // Tri stable : l'ordre de départ départage les égalités.
            Dictionary<BListViewItem, int> rang = new Dictionary<BListViewItem, int>();
            for (int i = 0; i < _List.Count; i++) rang[_List[i]] = i;
            _List.Sort(delegate(BListViewItem a, BListViewItem b)
            {
                int r = Comparison(a, b);
                return (r != 0) ? r : rang[a].CompareTo(rang[b]);
            });
            Changed();
        }

        public BListViewItem[] ToArray() { return _List.ToArray(); }

        /// <summary>
        /// Les lignes de l'arbre, mères avant filles (chaque racine puis ses branches) ;
        /// null quand aucune ligne n'a de fille.
        /// </summary>
        public BListViewItemCollection ListTree
        {
            get
            {
                bool arbre = false;
                foreach (BListViewItem i in _List) if (i.ListTree != null && i.ListTree.Count > 0) { arbre = true; break; }
                if (!arbre) return null;
                BListViewItemCollection r = new BListViewItemCollection();
                foreach (BListViewItem i in _List) if (i.Node == null) AjouteBranche(r._List, i);
                return r;
            }
        }

        private static void AjouteBranche(List<BListViewItem> Liste, BListViewItem Item)
        {
            Liste.Add(Item);
            if (Item.ListTree != null) foreach (BListViewItem f in Item.ListTree._List) AjouteBranche(Liste, f);
        }

        /// <summary>Le bout de la branche de Item : sa première fille, puis la première fille de celle-ci, jusqu'à une feuille.</summary>
        public BListViewItem ReturnBoutBranche(BListViewItem Item)
        {
            while (Item != null && Item.ListTree != null && Item.ListTree.Count > 0) Item = Item.ListTree[0];
            return Item;
        }

        public IEnumerator<BListViewItem> GetEnumerator() { return _List.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _List.GetEnumerator(); }

        private void Changed()
        {
            if (_Owner != null) _Owner.OnItemsChanged();
        }
    }
}
