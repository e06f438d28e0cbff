using System;
using System.Collections;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Membre lu avec son parent mais jamais écrit en cascade.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class NonWritedAttribute : Attribute
    {
    }

    /// <summary>
    /// Membre ni joint ni lu avec son parent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class NonReadedAttribute : Attribute
    {
    }

    /// <summary>
    /// Colonnes d'une requête (nom en minuscules) et leur rang dans la ligne lue.
    /// </summary>
    public class HashTableClone : Hashtable
    {
        public HashTableClone() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public override object Clone()
        {
            HashTableClone h = new HashTableClone();
            foreach (DictionaryEntry e in this)
                h[e.Key] = e.Value;
            return h;
        }

        /// <summary>
        /// Rang de la colonne, -1 si elle n'est pas dans la requête.
        /// </summary>
        public int Rang(string Colonne)
        {
            object o = this[Colonne];
            return o == null ? -1 : (int)o;
        }
    }
}
