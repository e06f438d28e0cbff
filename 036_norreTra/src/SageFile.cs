using System;
using System.Data.Common;
using System.Collections.Generic;
using RepGestionSQL;
using RepGestionBase;
using System.Text;
using System.IO;


namespace norreTra
{
    /// <summary>
    /// Classe de base représentant un fichier d'export Sage
    /// </summary>
    public abstract class SageFile
    {
        /// <summary>
        /// Champs de la table
        /// </summary>
        protected Dictionary<int, object> _Fields = new Dictionary<int, object>();

        /// <summary>
        /// Champ de référence
        /// </summary>
        protected int _FieldRef = 0;

        /// <summary>
        /// Enfants de ce fichier
        /// </summary>
        protected List<SageFile> _Childs = new List<SageFile>();

        // Where
        protected string _Where = "";

        // Entête de l'enregistrement
        private string _Header = "";

        // Liste des champs pour la requête brute
        private Dictionary<int, List<int>> _QueryFields = new Dictionary<int, List<int>>();

        /// <summary>
        /// Where de la requête
        /// </summary>
        public string Where
        {
            get
            {
                return _Where;
            }
            set
            {
                _Where = value;
            }
        }
        
        /// <summary>
        /// Déléguée appelée à chaque écriture d'une ligne
        /// </summary>
        /// <param name="FieldIndex">Index du champ</param>
        /// <param name="Values">Valeur du champ</param>
        public delegate void OnWriteEnregArgs(int FieldIndex, List<string> Values);

        // Evénement
        private OnWriteEnregArgs _OnWriteEnreg;
        
        /// <summary>
        /// Evénement appelé à chaque écriture d'une ligne
        /// </summary>
        public event OnWriteEnregArgs OnWriteEnreg
        {
            add
            {
                OnWriteEnregArgs Tmp;

                do
                {
                    Tmp = _OnWriteEnreg;
                }
                while (System.Threading.Interlocked.CompareExchange(ref _OnWriteEnreg, (OnWriteEnregArgs)Delegate.Combine(Tmp, value), Tmp) != Tmp);
            }

            remove
            {
                OnWriteEnregArgs Tmp;

                do
                {
                    Tmp = _OnWriteEnreg;
                }
                while (System.Threading.Interlocked.CompareExchange(ref _OnWriteEnreg, (OnWriteEnregArgs)Delegate.Remove(Tmp, value), Tmp) != Tmp);
            }
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="Header">Header du fichier</param>
        public SageFile(string Header)
        {
            _Header = Header;
        }

        /// <summary>
        /// Récupère les champs pour une requête
        /// </summary>
        /// <param name="Query">Requête à remplir</param>
        /// <param name="StartInd">Indice de départ</param>
        /// <returns>Indice après la requête</returns>
        private int _GetFields(StringBuilder Query, int StartInd = 0)
        {
            // StartInd is the reader column where this file's columns start, so that child columns
            // continue after the parent's.
            int CurInd = StartInd;
            bool FirstField = true;

            foreach (KeyValuePair<int, Object> Elem in _Fields)
            {
                if (Elem.Value != null)
                {
                    // The comma is written before every value, and only on non-null entries; an
                    // empty string still gets its comma but adds no column, which gives ", ," in
                    // the SQL.
                    if (!FirstField) Query.Append(", "); else FirstField = false;

                    string Tmp = Elem.Value as string;
                    SageSqlField CastedField = Elem.Value as SageSqlField;
                    int SubInd = 1;

                    if (Tmp != null && Tmp != "")
                    {
                        Query.Append(Tmp);
                        // Maps the record field number to the reader column that holds its value.
                        _QueryFields.Add(Elem.Key, new List<int>(new int[] { CurInd++ }));
                    }
                    else if (CastedField != null)
                    {
                        foreach (string Field in CastedField.Fields)
                        {
                            Query.Append(Field);
                            if (_QueryFields.ContainsKey(Elem.Key)) _QueryFields[Elem.Key].Add(CurInd++);
                            else _QueryFields.Add(Elem.Key, new List<int>(new int[] { CurInd++ }));
                            SubInd++;
                            Query.Append(", ");
                        }
                        // Removes the trailing ", " left by the loop; an SqlField with no columns
                        // removes two characters of the earlier text instead.
                        Query.Remove(Query.Length - 2, 2);
                    }
                }
            }

            Query.Append(" ");
            // Returns the next free column index, not a count of columns.
            return CurInd;
        }

        /// <summary>
        /// Retourne la requête pour ce fichier
        /// </summary>
        /// <returns></returns>
        private string _GetQuery()
        {
            // Clearing here resets the column map on each build; the children's maps are filled by
            // their own _GetFields call.
            _QueryFields.Clear();
            StringBuilder Query = new StringBuilder("SELECT ");
            int CurInd = _GetFields(Query);

            if (_Childs.Count > 0)
            {
                foreach (SageFile Child in _Childs)
                {
                    Query.Append(", ");
                    Child._QueryFields.Clear();
                    // The column map is built from CurInd, and CurInd is then set to the
                    // returned next free index.
                    CurInd = Child._GetFields(Query, CurInd);
                }
            }

            Query.Append(_GetFrom());
            Query.Append(" ");
            string Where = _GetWhere();
            if (Where != "") Query.Append("WHERE " + Where);
            Query.Append(" ");
            string OrderBy = _GetOrderBy();
            if (OrderBy != "") Query.Append("ORDER BY " + OrderBy);

            return Query.ToString();
        }

        /// <summary>
        /// Retourne la partie FROM de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected abstract string _GetFrom();

        /// <summary>
        /// Retourne la partie ORDER BY de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected abstract string _GetOrderBy();

        /// <summary>
        /// Retourne la partie WHERE de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected virtual string _GetWhere()
        {
            // The base uses the Where value as it is; an empty string means no WHERE clause.
            return _Where;
        }

        /// <summary>
        /// Ecrit l'enregistrement en cours de chargement
        /// </summary>
        /// <param name="Contexte">Contexte pour récupérer les paramètres de configuration</param>
        /// <param name="Sw">Stream Writer</param>
        /// <param name="Reader">Reader SQL</param>
        private void _WriteEnreg(ContexteReplicateur Contexte, StreamWriter Sw, SQLReaderResult Reader)
        {
            // Writes one line per dictionary entry in insertion order, so the order of the Add
            // calls sets the record layout.
            foreach (KeyValuePair<int, Object> Elem in _Fields)
            {
                if (Elem.Value != null)
                {
                    string Tmp = Elem.Value as string;
                    SageSqlField CastedField = Elem.Value as SageSqlField;

                    // Champ direct
                    if (Tmp != null && Tmp != "")
                    {
                        if (_QueryFields.ContainsKey(Elem.Key))
                        {
                            // Valeur
                            string Val = Reader.DataReader.GetString(_QueryFields[Elem.Key][0]);
                            if (Val != null && Val != "")
                            {
                                Sw.WriteLine(Val);
                                // Evénement espace client
                                if (_OnWriteEnreg != null)
                                    _OnWriteEnreg(Elem.Key, new List<string>() { Val });
                            }
                            else Sw.WriteLine("");
                        }
                        else Sw.WriteLine("");
                    }
                    // Champ Sql
                    else if (CastedField != null)
                    {
                        if (_QueryFields.ContainsKey(Elem.Key))
                        {
                            List<string> Values = new List<string>();

                            foreach (int Field in _QueryFields[Elem.Key])
                            {
                                Values.Add(Reader.DataReader.GetString(Field));
                            }

                            // Subclasses may reformat the value or throw; a throw here stops the
                            // rest of the export.
                            CastedField.WriteField(Sw, Values);

                            // Evénement espace client
                            if (_OnWriteEnreg != null)
                                _OnWriteEnreg(Elem.Key, Values);
                        }
                        else Sw.WriteLine("");
                    }
                }
                else Sw.WriteLine("");
            }
        }

        /// <summary>
        /// Charge les données pour ce fichier
        /// </summary>
        /// <param name="Contexte">Contexte</param>
        /// <param name="Sw">Stream Writer</param>
        public void Load(ContexteReplicateur Contexte, StreamWriter Sw)
        {
            // Column indexes are recomputed on every Load, so changes made after construction
            // (designations, Where) are included.
            string Query = _GetQuery();
            SQLDirectReader Reader = new SQLDirectReader(Contexte.Pool, Query);
            Reader.DatasTraitment += (SQLDirectReader Sender, SQLReaderResult SqlDataResult) =>
                {
                    // Reset for each result set; an ID that matches the previous row means the
                    // same invoice.
                    string PreviousID = "";

                    while (SqlDataResult.DataReader.Read())
                    {
                        bool Exists = false;
                        if (_FieldRef > 0)
                        {
                            // Reads the column of record field _FieldRef (the invoice number for
                            // CHEN), so the lines of one invoice share one header.
                            string Ref = SqlDataResult.DataReader.GetString(_QueryFields[_FieldRef][0]);
                            if (Ref == PreviousID) Exists = true;
                            PreviousID = SqlDataResult.DataReader.GetString(_QueryFields[_FieldRef][0]);
                        }

                        if (!Exists)
                        {
                            // Entête du fichier
                            Sw.WriteLine("#" + _Header);
                            // Champs du fichier
                            _WriteEnreg(Contexte, Sw, SqlDataResult);
                        }

                        // Enfants
                        if (_Childs.Count > 0)
                        {
                            // Child records are written for every row, including the repeated rows
                            // of an invoice.
                            foreach (SageFile Child in _Childs)
                            {
                                // Entête du fichier
                                Sw.WriteLine("#" + Child._Header);
                                // Champs du fichier
                                Child._WriteEnreg(Contexte, Sw, SqlDataResult);
                            }
                        }
                    }

                    // Closes the file after the last record, even when there are no rows.
                    Sw.WriteLine("#FIN");
                };

            ((TemplateObjet.ProgressTraitment)Reader).Execute(Contexte.ProgressTraitment);
        }
    }
}
