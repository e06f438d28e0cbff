using System;
using System.Collections.Generic;
using System.Data;

namespace RepCommon
{
    /// <summary>
    /// Nature d'une table du schéma. Les tables de session (données de connexion du moment)
    /// ne sont pas sauvegardées.
    /// </summary>
    public enum TypeTable
    {
        Donnees = 0,
        Session = 1
    }

    /// <summary>
    /// Liste nommée (nom insensible à la casse) d'éléments du schéma.
    /// </summary>
    public class TChamps<T> : List<T> where T : class
    {
        private readonly Func<T, string> _Nom;

        public TChamps(Func<T, string> Nom)
        {
            _Nom = Nom;
        }

        /// <summary>
        /// Élément de ce nom, ou null.
        /// </summary>
        public T ReturnObject(string Nom)
        {
            foreach (T item in this)
                if (string.Equals(_Nom(item), Nom, StringComparison.OrdinalIgnoreCase)) return item;
            return null;
        }

        /// <summary>
        /// Trie par nom.
        /// </summary>
        public new void Sort()
        {
            base.Sort((a, b) => string.Compare(_Nom(a), _Nom(b), StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Description d'une colonne: nom, type SQL et taille maximale du texte.
    /// </summary>
    public class DescriptionChamp
    {
        public string Nom;
        public string TypeSQL;
        /// <summary>
        /// Taille maximale (int.MaxValue quand la colonne n'a pas de limite).
        /// </summary>
        public int Taille;
    }

    /// <summary>
    /// Description d'une table et de ses colonnes.
    /// </summary>
    public class InfoTable
    {
        public string Table;
        public TypeTable TypeTable = TypeTable.Donnees;
        public TChamps<DescriptionChamp> Champs = new TChamps<DescriptionChamp>(c => c.Nom);
    }

    /// <summary>
    /// Schéma de la base: ses tables (schéma public).
    /// </summary>
    public class InfoTables : TChamps<InfoTable>
    {
        public InfoTables() : base(t => t.Table) { }

        /// <summary>
        /// Lit le schéma de la base de la connexion (ouverte) donnée.
        /// </summary>
        public static InfoTables GetShema(IDbConnection Connexion)
        {
            InfoTables Tables = new InfoTables();
            Dictionary<string, InfoTable> Index = new Dictionary<string, InfoTable>();
            using (IDbCommand Cmd = Connexion.CreateCommand())
            {
                Cmd.CommandText = "SELECT t.table_name, c.column_name, c.data_type, c.character_maximum_length "
                    + "FROM information_schema.tables AS t JOIN information_schema.columns AS c "
                    + "ON (c.table_schema = t.table_schema AND c.table_name = t.table_name) "
                    + "WHERE t.table_schema = 'public' AND t.table_type = 'BASE TABLE' "
                    + "ORDER BY t.table_name, c.ordinal_position";
                using (IDataReader Rd = Cmd.ExecuteReader())
                {
                    while (Rd.Read())
                    {
                        string Nom = Rd.GetString(0);
                        InfoTable Table;
                        if (!Index.TryGetValue(Nom, out Table))
                        {
                            Table = new InfoTable();
                            Table.Table = Nom;
                            Table.TypeTable = Nom.StartsWith("session") ? TypeTable.Session : TypeTable.Donnees;
                            Index.Add(Nom, Table);
                            Tables.Add(Table);
                        }
                        DescriptionChamp Champ = new DescriptionChamp();
                        Champ.Nom = Rd.GetString(1);
                        Champ.TypeSQL = Rd.GetString(2);
                        Champ.Taille = Rd.IsDBNull(3) ? int.MaxValue : Convert.ToInt32(Rd.GetValue(3));
                        Table.Champs.Add(Champ);
                    }
                }
            }
            return Tables;
        }
    }
}
