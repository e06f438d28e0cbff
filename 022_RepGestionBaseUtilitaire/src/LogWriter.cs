/*
 * Collects the lines of one application log entry, tracks the highest level among them, and turns
 * the entry into SQL instructions or CSV rows. An entry with no stored number is written as a new
 * logapplicatif insert with its detlog inserts nested inside it. Once a number is set, only the
 * flag is updated, and only if it changed; the lines held are then appended as detlog inserts for
 * that number. Read and ReadComplete each run two queries: the first builds the object, and the
 * second fills the shop, sale date and till used by the CSV header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LoadResources;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Obsolete]
    public partial class LogWriter
    {
        #region Variables Public
        public string Titre;
        public TypeLogApplicatif TypeLogApplicatif;
        #endregion

        #region Variables
        /// <summary>
        /// Packed value. The low six bits hold the level (see NiveauErreur), and the higher bits
        /// pass through the setter unchanged and are written as-is to the flag column.
        /// </summary>
        private int _Flag;
        /// <summary>
        /// Both descriptions are set only by the constructors taking InfoTables. InstructionsWrite
        /// needs the title description to size the title.
        /// </summary>
        private InfoTable _LogApplicatif;
        private DescriptionChamp _DescriptionTitre;
        #endregion

        #region Variables interne
        /// <summary>
        /// Set from the second query of Read and ReadComplete. _Code_magasin and _Caisse feed the
        /// CSV header.
        /// </summary>
        public long _No_MagasinSite;
        public int _Caisse;
        public int _Code_magasin;
        #endregion

        #region Propriètés
        /// <summary>
        /// Example: with _Flag 0x45, the level is 0x45 &amp; 0x3f = 5, and the higher bits never
        /// affect it.
        /// </summary>
        public Typeligne NiveauErreur { get { return (Typeligne)(_Flag & 0x3f); } }
        /// <summary>
        /// Replaces the low six bits and keeps the rest, e.g. 0x45 set to 7 gives 0x40 + 7 = 0x47.
        /// The entry is marked modified only when the value actually changes and a stored number
        /// exists, which is what makes InstructionsWrite emit an update.
        /// </summary>
        Typeligne _NiveauErreur { set { if (_Flag != (_Flag & ~0x3f) + (int)value) { _Flag = (_Flag & ~0x3f) + (int)value; if (_No_LogApplicatif != "") { _Modificationflag = true; } } } }
        public int Flag { get { return _Flag; } }
        public LigneWriters LigneWriters { get { return _LigneWriters; } }
        /// <summary>
        /// Taken at creation. For a new entry, it is written to both the DateTime and the date
        /// columns.
        /// </summary>
        public DateTime DateTime = DateTime.UtcNow;
        private LigneWriters _LigneWriters = new LigneWriters();
        #endregion

        #region Variables
        private String _No_LogApplicatif = "";
        private bool _Modificationflag;
        /// <summary>
        /// Sale date of the stored entry. MinValue means none, and GenerationCSV then leaves the
        /// date and till columns empty.
        /// </summary>
        public DateTime _datevte = DateTime.MinValue;
        #endregion


        #region Construteurs

        public LogWriter()
        {
        }

        /// <summary>
        /// Looks up the logapplicatif table and its titre column by name; both are needed later to
        /// truncate the title when writing.
        /// </summary>
        public LogWriter(string Titre, TypeLogApplicatif TypeLogApplicatif, InfoTables InfoTables)
            : this()
        {
            this.Titre = Titre;
            this.TypeLogApplicatif = TypeLogApplicatif;
            _LogApplicatif = InfoTables.ReturnObject("logapplicatif");
            _DescriptionTitre = _LogApplicatif.Champs.ReturnObject("titre");
        }

        /// <summary>
        /// The given list object becomes the entry's lines, so lines added to it later are visible
        /// through LigneWriters. The flag is kept as passed, not recomputed from the lines.
        /// </summary>
        public LogWriter(string Titre, TypeLogApplicatif TypeLogApplicatif, InfoTables InfoTables, int Flag, LigneWriters LigneWriters)
            : this(Titre, TypeLogApplicatif, InfoTables)
        {
            _LigneWriters = LigneWriters;
            _Flag = Flag;
        }

        #endregion

        #region Fonctions

        public void Add(string Donnees)
        {
            // The line takes the default level and does not change NiveauErreur.
            _LigneWriters.Add(new LigneWriter(Donnees));
        }

        public void Add(string Donnees, Typeligne Typeligne)
        {
            _LigneWriters.Add(new LigneWriter(Donnees, Typeligne));
            // The level only ever rises, compared by the enum's numeric values. For example,
            // adding levels 2 then 1 leaves 2.
            if (NiveauErreur < Typeligne)
                _NiveauErreur = Typeligne;
        }
        /// <summary>
        /// Without a stored number, this returns one logapplicatif insert whose own Instructions
        /// hold one detlog insert per line. With a number, it returns an optional flag update
        /// followed by one detlog insert per line tied to that number.
        /// </summary>
        public Instructions InstructionsWrite()
        {
            var Liste = new Instructions();
            if (_No_LogApplicatif == "")
            {
                var insert = new InstructionInsert("logapplicatif",
                    new[]
                    {
                        new Field("DateTime", StringSQL.FormatSQLDateTime(DateTime)),
                        new Field("date",StringSQL.FormatSQLDate(DateTime)),
                        new Field("titre", ALaBonneTaille(Titre, _DescriptionTitre)),
                        new Field("type",((int)TypeLogApplicatif).ToString()),
                        new Field("flag",_Flag.ToString()),
                    });
                Liste.Add(insert);
                insertLigne(insert.Instructions);
            }
            else
            {
                // If the level did not change, the flag column is left alone and only detail rows
                // are appended.
                if (_Modificationflag)
                {
                    var Update = new InstructionUpdate("logapplicatif",
                        new[] { new Field("flag", _Flag.ToString()) },
                        this._No_LogApplicatif);
                    Liste.Add(Update);
                }
                // Detail inserts go after the update in the same list, so the update is issued
                // first.
                InsertLigne(Liste, _No_LogApplicatif);
            }
            return Liste;
        }

        /// <summary>
        /// Tronque à la bonne taille le champ donné en se référant à sa DescriptionChamp.
        /// </summary>
        protected internal string ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
        {
            // Keeps at most Taille characters. With Taille 50, an 80-character title becomes its
            // first 50, and a 20-character title is returned whole.
            return Donnne.Substring(0, System.Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
        }

        /// <summary>
        /// Same as the parameterless overload, except that a new entry also gets the no_magasin
        /// column. The update path ignores No_Magasin.
        /// </summary>
        public Instructions InstructionsWrite(string No_Magasin)
        {
            var Liste = new Instructions();
            if (_No_LogApplicatif == "")
            {
                var insert = new InstructionInsert("logapplicatif",
                    new[]
                    {
                        new Field("DateTime", StringSQL.FormatSQLDateTime(DateTime)),
                        new Field("date",StringSQL.FormatSQLDate(DateTime)),
                        new Field("no_magasin",No_Magasin),
                        new Field("titre", ALaBonneTaille(Titre, _DescriptionTitre)),
                        new Field("type",((int)TypeLogApplicatif).ToString()),
                        new Field("flag",_Flag.ToString()),
                    });
                Liste.Add(insert);
                insertLigne(insert.Instructions);
            }
            else
            {
                if (_Modificationflag)
                {
                    var Update = new InstructionUpdate("logapplicatif",
                        new[] { new Field("flag", _Flag.ToString()) },
                        this._No_LogApplicatif);
                    Liste.Add(Update);
                }
                InsertLigne(Liste, _No_LogApplicatif);
            }
            return Liste;
        }

        /// <summary>
        /// Fills the header insert's nested instructions. These detlog rows carry no log number
        /// field, the message is inserted as raw text, and the numbers are turned into strings
        /// here.
        /// </summary>
        private void insertLigne(Instructions liste)
        {
            foreach (LigneWriter Ligne in this.LigneWriters)
            {
                liste.Add(new InstructionInsert("detlog",
                                                new Field("DateTime", StringSQL.FormatSQLDateTime(Ligne.DateTime)),
                                                new Field("message", Ligne.Donnees),
                                                new Field("type", ((int)Ligne.Typeligne).ToString()),
                                                new Field("RefSolution", Ligne.RefSolution.ToString()),
                                                new Field("typemessage", ((int)Ligne.TypeMessage).ToString())));

            }
        }

        /// <summary>
        /// Appends detail rows for an existing entry number to the given list. The message goes
        /// through SerializableXml.StringXML, and the numbers are passed as values rather than
        /// strings.
        /// </summary>
        public void InsertLigne(Instructions liste, string No_LogApplicatif)
        {
            foreach (LigneWriter Ligne in this.LigneWriters)
            {
                liste.Add(new InstructionInsert("detlog",
                                                new Field("No_LogApplicatif", No_LogApplicatif),
                                                new Field("DateTime", StringSQL.FormatSQLDateTime(Ligne.DateTime)),
                                                new Field("message", SerializableXml.StringXML(Ligne.Donnees)),
                                                new Field("type", (int)Ligne.Typeligne),
                                                new Field("RefSolution", Ligne.RefSolution),
                                                new Field("typemessage", (int)Ligne.TypeMessage)));

            }
        }

        private static string ProtegeSQL(string Valeur)
        {
            // Null becomes an empty string and each single quote is doubled, so the value can sit
            // inside the quoted literals of the queries below.
            return (Valeur ?? "").Replace("'", "''");
        }

        public static LogWriter Read(ProgressTraitment ReadPrincipal, IDbConnection SQLConnection, InfoTables InfoTables, string No_Log)
		{
			LogWriter Logger = null;

            // The left join repeats the header columns on every row. An entry with no lines gives
            // one row whose detail columns are null. Rows come in time order, with ties ordered by
            // detail number.
            var SQLReader = new SQLDirectReader(SQLConnection, String.Format(@"SELECT d.message, d.datetime, d.type, d.refsolution, l.titre, l.type, l.flag, d.typemessage, d.no_detlog FROM logapplicatif AS l LEFT JOIN detlog AS d ON(l.no_logapplicatif = d.no_logapplicatif) WHERE l.no_logapplicatif = '{0}' ORDER BY d.datetime, d.no_detlog", ProtegeSQL(No_Log)));
            SQLReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				// The list is created before any header row is seen and handed to the constructor,
				// so lines added later in the loop end up in the returned object.
				var Ligneserreur = new LigneWriters();
				while (SqlDataResult.DataReader.Read())
				{
					// Lets the running progress traitment stop the loop between rows.
					Reader.CancelCheck();

					// Title, type and flag are read from the first row only.
					if (Logger == null)
					{
                        Logger = new LogWriter(SqlDataResult.DataReader.GetString(4), (TypeLogApplicatif)SqlDataResult.DataReader.GetInt32(5), InfoTables, SqlDataResult.DataReader.GetInt32(6), Ligneserreur);
					}
					string message = SqlDataResult.DataReader.IsDBNull(0) ? null : SqlDataResult.DataReader.GetString(0);
					// Skips the null message of an entry with no lines, as well as empty messages.
					if (message != null && message != "")
                        Ligneserreur.Add(new LigneWriter(message, (Typeligne)SqlDataResult.DataReader.GetInt32(2), SqlDataResult.DataReader.GetDateTime(1), SqlDataResult.DataReader.GetInt64(3), (TypeMessage)SqlDataResult.DataReader.GetInt32(7)));
				}
                // No row at all yields a placeholder instead of null: the translated "Inconnue"
                // title, type Inconnue, flag 0 and no lines.
                if (Logger == null)
                    Logger = new LogWriter(LoadResources.LoadPack.Translate("Inconnue"), TypeLogApplicatif.Inconnue, InfoTables, 0, Ligneserreur);
			};
            SQLReader.Execute(ReadPrincipal);

            // Runs after the first query and writes into the Logger object that the first query
            // created.
            var SQLReaderLogApplicatif = new SQLDirectReader(SQLConnection, String.Format(@"SELECT l.no_magasin, l.date, COALESCE(l.caisse, 0), COALESCE(m.code_magasin, 0) FROM logapplicatif AS l LEFT JOIN magasin AS m USING(no_magasin) WHERE l.no_logapplicatif = '{0}' ", ProtegeSQL(No_Log)));
            SQLReaderLogApplicatif.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                if (SqlDataResult.DataReader.Read())
                {
                    Logger._No_MagasinSite = SqlDataResult.DataReader.GetInt64(0);
                    Logger._Code_magasin = SqlDataResult.DataReader.GetInt32(3);
                    // Sale date and till are read together, and only when the date is present;
                    // otherwise _datevte stays MinValue and _Caisse stays 0.
                    if (!SqlDataResult.DataReader.IsDBNull(1))
                    {
                        Logger._datevte = SqlDataResult.DataReader.GetDateTime(1);
                        Logger._Caisse = SqlDataResult.DataReader.GetInt32(2);
                    }
                }
            };
            SQLReaderLogApplicatif.Execute(ReadPrincipal);

			// No_LogApplicatif is left empty here, so passing this object to InstructionsWrite
			// would take the insert path.
			return Logger;
		}
        public static LogWriter Read(SQLDirectReader Reader, InfoTables InfoTables, string No_Log)
        {
            // The reader is passed as the progress traitment, and its connection is reused.
            return Read(Reader, Reader.SQLConnection, InfoTables, No_Log);
        }

        public string No_LogApplicatif
        {
            get { return _No_LogApplicatif; }
            set { _No_LogApplicatif = value; }
        }

        public static LogWriter ReadComplete(ProgressTraitment ReadPrincipal, IDbConnection SQLConnection, InfoTables InfoTables, string No_Log)
        {
            LogWriter Logger = null;
            // Only header columns are read, so the returned entry has no lines.
            var SQLReader = new SQLDirectReader(SQLConnection, String.Format(@"SELECT l.titre, l.type, l.flag FROM logapplicatif AS l WHERE l.no_logapplicatif = '{0}'", ProtegeSQL(No_Log)));
            SQLReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                var Ligneserreur = new LigneWriters();
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();

                    if (Logger == null)
                    {
                        Logger = new LogWriter(SqlDataResult.DataReader.GetString(0), (TypeLogApplicatif)SqlDataResult.DataReader.GetInt32(1), InfoTables, SqlDataResult.DataReader.GetInt32(2), Ligneserreur);
                        // With the number set, a later InstructionsWrite updates the flag and
                        // appends lines instead of inserting a new entry.
                        Logger._No_LogApplicatif = No_Log;
                    }
                }
                if (Logger == null)
                    Logger = new LogWriter(LoadResources.LoadPack.Translate("Inconnue"), TypeLogApplicatif.Inconnue, InfoTables, 0, Ligneserreur);
            };
            SQLReader.Execute(ReadPrincipal);

            // COALESCE keeps the till and shop code at 0 when absent, so the GetInt32 calls do not throw.
            var SQLReaderLogApplicatif = new SQLDirectReader(SQLConnection, String.Format(@"SELECT l.no_magasin, l.date, COALESCE(l.caisse, 0), COALESCE(m.code_magasin, 0) FROM logapplicatif AS l LEFT JOIN magasin AS m USING(no_magasin) WHERE l.no_logapplicatif = '{0}' ", ProtegeSQL(No_Log)));
            SQLReaderLogApplicatif.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                if (SqlDataResult.DataReader.Read())
                {
                    Logger._No_MagasinSite = SqlDataResult.DataReader.GetInt64(0);
                    Logger._Code_magasin = SqlDataResult.DataReader.GetInt32(3);
                    if (!SqlDataResult.DataReader.IsDBNull(1))
                    {
                        Logger._datevte = SqlDataResult.DataReader.GetDateTime(1);
                        Logger._Caisse = SqlDataResult.DataReader.GetInt32(2);
                    }
                }
            };
            SQLReaderLogApplicatif.Execute(ReadPrincipal);

            return Logger;
        }

        public static LogWriter ReadComplete(SQLDirectReader Reader, InfoTables InfoTables, string No_Log)
        {
            // The reader doubles as progress traitment and connection source, as in Read.
            return ReadComplete(Reader, Reader.SQLConnection, InfoTables, No_Log);
        }

        public System.Collections.Generic.List<string> GenerationCSV(IParamsValues UserParams)
        {
            var liste = new System.Collections.Generic.List<string>();
            StringBuilder Entete = new StringBuilder();
            // The prefix is the type description, the shop code, then the sale date as yyyyMMdd
            // and the till, or two empty columns. For example, shop 12 with no sale date gives the
            // description followed by ";12;;;".
            Entete.Append(TemplateObjet.EnumDescription.ReturnDescription(TypeLogApplicatif));
            Entete.Append(";");
            Entete.Append(_Code_magasin.ToString());
            Entete.Append(";");
            if (_datevte != DateTime.MinValue)
            {
                Entete.AppendFormat("{0:yyyyMMdd};{1};", _datevte, _Caisse);
            }
            else
                Entete.Append(";;");
            string EnteteString = Entete.ToString();
            foreach (var LigneWriter in _LigneWriters)
            {
                // Each line adds one or more rows, and each row embeds this prefix in its own
                // layout.
                liste.AddRange(LigneWriter.ToStringForCSV(UserParams, EnteteString));
            }
            return liste;
        }
        #endregion
    }
}
