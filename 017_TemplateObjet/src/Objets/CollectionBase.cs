/*
 * Typed wrapper over System.Collections.CollectionBase. Every change goes through the inner List,
 * so the base class's On* hooks and their Complete events run for each item, and items are cast
 * back to T on the way out.
 */
using System.Collections.Generic;

namespace TemplateObjet
{
    /// <summary>CollectionBase typée : les événements On*Complete de CollectionBase restent disponibles.</summary>
    public class CollectionBase<T> : System.Collections.CollectionBase, IEnumerable<T>
    {
        public T this[int index]
        {
            // The cast throws if a value of another type was put in through the untyped IList
            // interface.
            get { return (T)List[index]; }
            set { List[index] = value; }
        }

        public int Add(T item)
        {
            return List.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            // Items are added one at a time, so the hooks fire per item. If one item fails, those
            // added before it stay.
            foreach (T item in items) List.Add(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void Remove(T item)
        {
            List.Remove(item);
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        public T[] ToArray()
        {
            T[] a = new T[Count];
            // Copies in list order into a new array sized from Count.
            List.CopyTo(a, 0);
            return a;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (T item in List) yield return item;
        }
    }
}
