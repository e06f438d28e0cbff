/*
 * Exports each non-session table of the connected database into numbered UTF-8 SQL script files in
 * the current directory, using PostgreSQL statements that empty the table and re-insert its rows
 * while triggers are disabled. Run walks the sorted schema list, reads each table through a data
 * reader and turns every row into one INSERT. All output goes through AddLigne, which tracks the
 * size written and starts a new file past about 100 MB. The writer and counters are shared fields,
 * so AddLigne only works while Run has a file open.
 */
using System;
using System.Text;
using TemplateObjet;
using System.Data;
using System.Globalization;
using RepCommon;

namespace TechUtils.Utilitaires
{
	public class SauvegardeBase : IUtilitaires
	{
		public override string ToString()
		{
			return "Sauvegarde de la base en SQL";
		}

		public override void Run(ProgressTraitment Traitment)
		{
			try
			{
	      AssureRepIsNotOnline(Traitment);
        SqlConnexion(true);
				InfoTables InfoTab;
				int I, t;
				InfoTab = InfoTables.GetShema(SqlConnection);
				InfoTab.Sort();
				// Earlier Base*.sql files are deleted so parts left from a larger previous export
				// are not mixed with this one.
				System.IO.FileInfo[] F = new System.IO.DirectoryInfo(System.Environment.CurrentDirectory).GetFiles("Base*.sql");
				foreach (System.IO.FileInfo F1 in F) F1.Delete();
				I = 0;
				_Cpt = 0;
				_CptFile = 0;
				_File = new System.IO.StreamWriter(string.Format("Base{0:0000}UTF8.sql", _CptFile), false, Encoding.UTF8);
				try
				{
					AddLigne("SET client_encoding = 'UTF8';");
					AddLigne("SET standard_conforming_strings = off;");
					AddLigne("SET check_function_bodies = false;");
					AddLigne("SET client_min_messages = warning;");
					AddLigne("SET escape_string_warning = off;");
          AddLigne("SET search_path = public, pg_catalog;");
					foreach (InfoTable Fichier in InfoTab)
					{
						// Progress is updated before session tables are skipped, so they still
						// count: table 5 of 20 reports 25.
						ParentForm.DoProgress(I * 100 / InfoTab.Count); I++;
						if (Fichier.TypeTable == TypeTable.Session) continue;
            Log(string.Format("Fichier en cours : {0}", Fichier.Table), LogType.Infos);
						AddLigne(string.Format("ALTER TABLE {0} DISABLE TRIGGER ALL;", Fichier.Table));
						AddLigne(string.Format("DELETE FROM {0};", Fichier.Table));
						IDbCommand Cmd = CreateQuery(string.Format("SELECT * FROM {0}", Fichier.Table));
						IDataReader Rd = Cmd.ExecuteReader();
						try
						{
							while (Rd.Read())
							{
								string Fields = "", Values = "";
								for (t = 0; t < Rd.FieldCount; t++)
								{
									string FieldName = Rd.GetName(t);
									Fields += string.Format(", {0}", FieldName);
									// Each value is written as a SQL literal chosen by its runtime
									// type. Strings are escaped with AddSlash, newlines become \n
									// and carriage returns are dropped. Bytes {0x0A, 0xFF} become
									// decode('0AFF', 'hex').
									if (Rd.IsDBNull(t)) Values += ", null";
									else if (Rd.GetValue(t) is DateTime) Values += string.Format(", '{0}'", StringSQL.FormatSQLDateTime((DateTime)Rd.GetValue(t)));
									else if (Rd.GetValue(t) is decimal) Values += string.Format(", '{0}'", StringSQL.FormatSQLDecimal((decimal)Rd.GetValue(t)));
									else if (Rd.GetValue(t) is double) Values += string.Format(", '{0}'", StringSQL.FormatSQLDouble((double)Rd.GetValue(t)));
									else if (Rd.GetValue(t) is TimeSpan) Values += string.Format(", '{0}'", StringSQL.FormatSQLTime((TimeSpan)Rd.GetValue(t)));
									else if (Rd.GetValue(t) is string) Values += string.Format(", '{0}'", StringSQL.AddSlash((string)Rd.GetValue(t)).Replace("\n", "\\n").Replace("\r", ""));
									else if (Rd.GetValue(t) is float) Values += string.Format(CultureInfo.InvariantCulture, ", '{0:R}'", (float)Rd.GetValue(t));
									else if (Rd.GetValue(t) is byte[]) Values += string.Format(", decode('{0}', 'hex')", BitConverter.ToString((byte[])Rd.GetValue(t)).Replace("-", ""));
									else Values += string.Format(", '{0}'", Rd.GetValue(t));
								}
								// Substring(2) removes the leading ", " that the loop puts before
								// the first column.
								Fields = Fields.Substring(2);
								Values = Values.Substring(2);
								AddLigne(string.Format("INSERT INTO {0} ({1}) VALUES({2});", Fichier.Table, Fields, Values));
							}
						}
						finally
						{
							Rd.Close();
						}
						AddLigne(string.Format("ALTER TABLE {0} ENABLE TRIGGER ALL;", Fichier.Table));
					}
				}
				finally
				{
					_File.Close();
				}
			}
			catch (Exception E)
			{
				throw E;
			}
			finally
			{
				SqlDeconnexion();
			}
		}

		private void AddLigne(string Ligne)
		{
			// Length + 2 counts the line plus CRLF in characters, not UTF-8 bytes. The check runs
			// after writing, so a file can exceed 104857600 by one line.
			_Cpt += Ligne.Length + 2;
			_File.WriteLine(Ligne);
			if (_Cpt > 1024 * 1024 * 100)
			{
				_Cpt = 0;
				_File.Close();
				_CptFile++;
				// The counter formats as four digits, so the second file is Base0001UTF8.sql.
				_File = new System.IO.StreamWriter(string.Format("Base{0:0000}UTF8.sql", _CptFile), false, Encoding.UTF8);
			}
		}
		private int _Cpt = 0;
		private int _CptFile = 0;
		private System.IO.StreamWriter _File = null;
	}

}
