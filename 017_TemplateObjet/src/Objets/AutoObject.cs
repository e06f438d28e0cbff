/*
 * Deep copy and deep comparison by reflection. DeepClone and DeepEquals recurse through arrays,
 * enumerables and every instance field of a type and its base types. Each top-level call shares
 * one identity-keyed Hashtable: when cloning it maps each original to its copy, and when comparing
 * it maps each object of the left graph to the object it was paired with. Types treated as
 * immutable are returned as they are, or compared with Equals. An AutoObject clones itself with
 * self=true so the reflection path runs on it, while nested IAutoObject values are handed to their
 * own Clone so overrides take part.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TemplateObjet
{
    /// <summary>
    /// Copie et comparaison profondes. Analyse associe chaque objet déjà vu à sa copie, de sorte
    /// qu'un objet atteint deux fois n'est copié qu'une fois (et que les cycles se terminent).
    /// </summary>
    public interface IAutoObject
    {
        object Clone(Hashtable Analyse);
        int CompareTo(Hashtable Analyse, object obj);
    }

    /// <summary>Objet qui se copie et se compare champ par champ, en profondeur.</summary>
    [Serializable]
    public abstract class AutoObject : IAutoObject, ICloneable, IComparable
    {
        /// <summary>
        /// MemberwiseClone is protected on object, so it is fetched by reflection to shallow-copy
        /// objects of any type.
        /// </summary>
        private static readonly MethodInfo _MemberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Keys the analysis table by reference identity, so two distinct objects whose Equals says
        /// they match (two equal lists, say) never share one entry.
        /// </summary>
        private class ReferenceComparer : IEqualityComparer
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            /// <summary>
            /// RuntimeHelpers.GetHashCode ignores any GetHashCode override, which keeps hashing
            /// consistent with the reference equality above.
            /// </summary>
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        /// <summary>Table d'analyse par identité des objets.</summary>
        public static Hashtable NewAnalyse()
        {
            return new Hashtable(new ReferenceComparer());
        }

        public virtual object Clone(Hashtable Analyse)
        {
            // self=true skips the IAutoObject dispatch in DeepClone, which would otherwise call
            // this method again and never end.
            return DeepClone(this, Analyse, true);
        }

        public object Clone()
        {
            return Clone(NewAnalyse());
        }

        /// <summary>0 si les deux objets ont les mêmes valeurs, champ par champ.</summary>
        public virtual int CompareTo(Hashtable Analyse, object obj)
        {
            // Reports equality only: 0 when equal and 1 otherwise, whichever side is "larger", so
            // the result gives no ordering.
            return DeepEquals(this, obj, Analyse) ? 0 : 1;
        }

        public int CompareTo(object obj)
        {
            return CompareTo(NewAnalyse(), obj);
        }

        /// <summary>Copie profonde de n'importe quel objet (listes, dictionnaires, objets).</summary>
        public static object StaticClone(object o)
        {
            // self=false lets an IAutoObject root use its own Clone override.
            return DeepClone(o, NewAnalyse(), false);
        }

        private static bool IsImmutable(Type t)
        {
            // Values of these types are shared rather than copied. Delegates, reflection metadata,
            // pointers, COM objects and MarshalByRefObject instances are also kept as the same
            // reference.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(TimeSpan) || t == typeof(Guid) || typeof(Delegate).IsAssignableFrom(t)
                || typeof(Type).IsAssignableFrom(t) || typeof(MemberInfo).IsAssignableFrom(t)
                || t.IsPointer || t == typeof(IntPtr) || t.IsCOMObject || typeof(MarshalByRefObject).IsAssignableFrom(t);
        }

        private static object DeepClone(object o, Hashtable Analyse, bool self)
        {
            if (o == null) return null;
            Type t = o.GetType();
            // Immutable values return before the table lookup, so they are never recorded in
            // Analyse.
            if (IsImmutable(t)) return o;
            // An object reached a second time yields its existing copy. This keeps shared
            // references shared and ends cycles.
            if (Analyse.ContainsKey(o)) return Analyse[o];
            if (!self && o is IAutoObject) return ((IAutoObject)o).Clone(Analyse);
            if (t.IsArray)
            {
                Array src = (Array)o;
                // Array.Clone is shallow. Registering dst before recursing lets an element that
                // points back to this array resolve to the copy.
                Array dst = (Array)src.Clone();
                Analyse[o] = dst;
                // Arrays of immutable elements are finished after the shallow copy.
                if (!IsImmutable(t.GetElementType()))
                {
                    // idx follows the row-major order in which foreach enumerates a
                    // multidimensional array: the last dimension is incremented first and carries
                    // over. In a 2x3 array, after [0,2] the last index passes its upper bound of
                    // 2, resets, and the index becomes [1,0].
                    int[] idx = new int[src.Rank];
                    foreach (object item in src)
                    {
                        dst.SetValue(DeepClone(item, Analyse, false), idx);
                        for (int d = src.Rank - 1; d >= 0; d--)
                        {
                            if (++idx[d] <= src.GetUpperBound(d)) break;
                            idx[d] = src.GetLowerBound(d);
                        }
                    }
                }
                return dst;
            }
            // The shallow copy already holds every primitive field. It is registered before fields
            // are walked, so a field leading back to o resolves to the copy.
            object copy = _MemberwiseClone.Invoke(o, null);
            Analyse[o] = copy;
            // Base types are walked one by one because DeclaredOnly returns only the fields
            // declared on each class, which includes that class's private fields.
            for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
            {
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Immutable reference types such as string keep the reference MemberwiseClone
                    // copied. Immutable structs such as decimal fall through to the next test.
                    if (IsImmutable(f.FieldType) && !f.FieldType.IsValueType) continue;
                    // Primitives and enums are already copied. Other struct fields are boxed,
                    // cloned and set back, so references held inside user structs get copied too.
                    if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
                    object v = f.GetValue(o);
                    if (v == null) continue;
                    f.SetValue(copy, DeepClone(v, Analyse, false));
                }
            }
            return copy;
        }

        private static bool DeepEquals(object a, object b, Hashtable Analyse)
        {
            // The same reference, including two nulls, is equal.
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            Type t = a.GetType();
            // Different runtime types are never equal, even when one derives from the other.
            if (t != b.GetType()) return false;
            if (IsImmutable(t)) return a.Equals(b);
            // An object seen again is equal only to the partner it was first paired with. Pairing
            // before descending ends cycles.
            if (Analyse.ContainsKey(a)) return ReferenceEquals(Analyse[a], b);
            Analyse[a] = b;
            // Enumerables are compared item by item in order, and their fields are then skipped.
            // For [1,2] against [1,2,3], the third MoveNext gives false against true, so the
            // result is false.
            if (a is IEnumerable && !(a is string))
            {
                IEnumerator ea = ((IEnumerable)a).GetEnumerator(), eb = ((IEnumerable)b).GetEnumerator();
                while (true)
                {
                    bool na = ea.MoveNext(), nb = eb.MoveNext();
                    if (na != nb) return false;
                    if (!na) return true;
                    if (!DeepEquals(ea.Current, eb.Current, Analyse)) return false;
                }
            }
            // Any other object is equal when every instance field across its base types is deeply
            // equal. The first mismatch stops the walk.
            for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!DeepEquals(f.GetValue(a), f.GetValue(b), Analyse)) return false;
            return true;
        }
    }
}
