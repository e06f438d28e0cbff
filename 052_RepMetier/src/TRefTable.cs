using System;
using RepCommon;

namespace RepMetier
{
    /// <summary>
    /// Façon d'écrire les lignes d'une table de référence.
    /// </summary>
    public enum TypeInsWrite
    {
        /// <summary>Les lignes sont écrites (insertion, mise à jour, suppression).</summary>
        write = 0,
        /// <summary>Les lignes ne sont que lues ; seules les colonnes forcées en écriture sont écrites.</summary>
        read = 1,
        /// <summary>Lignes de liaison, écrites sans préférence.</summary>
        INDIF_MULTI = 2,
        /// <summary>Une ligne modifiée est réécrite : supprimée puis insérée de nouveau (même numéro).</summary>
        Delete_Insert = 3
    }

    /// <summary>
    /// Description d'une table lue et écrite par un objet métier : son nom, son alias dans les
    /// requêtes, son comportement. EvConstruction bâtit les tables liées de chaque ligne.
    /// </summary>
    public partial class TRefTable
    {
        /// <summary>
        /// Arguments de la construction d'une ligne : Parent est la ligne construite.
        /// </summary>
        public class EventArgsConstruction : EventArgs
        {
            public readonly TClassTable Parent;

            public EventArgsConstruction(TClassTable Parent)
            {
                this.Parent = Parent;
            }
        }

        /// <summary>
        /// Arguments de l'ajout d'une ligne par AddNewClassTable : la ligne et les valeurs données.
        /// </summary>
        public class EventArgsAddNewClassTable : EventArgs
        {
            public readonly TClassTable ClassTable;
            public readonly object[] Champs;

            public EventArgsAddNewClassTable(TClassTable ClassTable, object[] Champs)
            {
                this.ClassTable = ClassTable;
                this.Champs = Champs ?? new object[0];
            }
        }

        public event EventHandler<EventArgsConstruction> EvConstruction;
        public event EventHandler<EventArgsAddNewClassTable> EvAddNewClassTable;

        private readonly string _Table;
        private readonly string _Alias;

        public TypeRW TypeRW = TypeRW.Write;
        public TypeInsWrite TypeInsWrite = TypeInsWrite.write;
        /// <summary>Calculs faits à l'insertion d'une nouvelle ligne (numéro du bon, de la ligne ...).</summary>
        public RepGestionBase.Replication.AutoCalCul[] AutoCalCuls;

        public TRefTable(string Table)
            : this(Table, Table)
        {
        }

        public TRefTable(string Table, string Alias)
        {
            _Table = Table.ToLowerInvariant();
            _Alias = string.IsNullOrEmpty(Alias) ? _Table : Alias.ToLowerInvariant();
        }

        /// <summary>
        /// Table au comportement donné ; Cached (lue une fois, gardée) est une lecture seule.
        /// </summary>
        public TRefTable(string Table, TypeRW TypeRW)
            : this(Table, Table)
        {
            this.TypeRW = TypeRW == TypeRW.Cached ? TypeRW.Read : TypeRW;
        }

        public string Table
        {
            get { return _Table; }
        }

        public string Alias
        {
            get { return _Alias; }
        }

        /// <summary>
        /// Colonne clé de la table (no_&lt;table&gt;).
        /// </summary>
        public string ColonneCle
        {
            get { return "no_" + _Table; }
        }

        internal void OnConstruction(TClassTable Ligne)
        {
            if (EvConstruction != null)
                EvConstruction(this, new EventArgsConstruction(Ligne));
        }

        internal void OnAddNewClassTable(TClassTable Ligne, object[] Champs)
        {
            if (EvAddNewClassTable != null)
                EvAddNewClassTable(this, new EventArgsAddNewClassTable(Ligne, Champs));
        }
    }
}
