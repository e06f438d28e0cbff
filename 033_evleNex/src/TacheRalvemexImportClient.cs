/*
 * Imports client families and their vouchers from a delimited file into the database as a
 * scheduled task. Run empties a work folder named after the licence. It fills that folder from FTP
 * or a local folder with the files accepted by _ControleMapp, expands archives, then reads every
 * file in the folder line by line. Type 1 lines create or update a family (member, address,
 * country, card codes through CarteModif), while type 2 lines create or update a voucher linked to
 * the member found by card code. Both are queued as write instructions and flushed in batches,
 * with ALaBonneTaille cutting text to column size and _Pays caching country ids across lines and
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepGestionBase;
using GestionBase;
using GestionBase.ClassWrite;
using RepCommon;
using LoadResources;
using RepGestionSQL;
using RepGestionBase.Replication;
using ralrifen_Referencier.EDI;
using ralrifen_Referencier.Common;
using TemplateObjet;
using Clients = torbeZo;



namespace evleNex
{
	/// <summary>
	/// Importer les clients (famille)
	/// </summary>
	public class TacheRalvemexImportClient : CronTacheWithArgs<CronArgsRalvemexImportClient>
	{
        /// <summary>
        /// Prefix that marks a privilege card code: CarteModif left-pads each code with zeros to 13
        /// characters and compares its first three characters with this value. Being public static
        /// and mutable, a change affects every instance.
        /// </summary>
        public static string _CodeDeb = "099";

		/// <summary>
		/// Cache of country ids keyed as "pays-province" in lower case, so the pays table is
		/// queried once per pair found for the life of this task object.
		/// </summary>
		private Dictionary<string, string> _Pays =new Dictionary<string,string>();

		/// <summary>
		/// OutArgs.IsError and OutArgs.Message are the only report back, since every exception is
		/// caught at the end. Processing stops at the first exception, so later lines and files are
		/// not read and instructions still buffered for the current file are not written; batches
		/// already flushed stay in the database.
		/// </summary>
		protected override void Run(ContexteReplicateur ctx, norroZo.Utilitaire.CronTache.CronTacheRunOutArgs OutArgs)
		{		
			// Inits
			OutArgs.IsError = false;

			try
			{
				// Keys are file names and values are unused. It first holds the downloaded or
				// copied names so a name seen twice is fetched once, and is later refilled with
				// every file found in the work folder.
				Dictionary<string, string> DicFile = new Dictionary<string, string>();

				// Each licence gets its own folder under the current directory, and it is wiped at
				// each run so files left by an earlier run are not imported again.
				string Workpath = Environment.CurrentDirectory + "\\TempImport-" + ctx.Daemon.Licence.Name;
				DirectoryInfo dirinfo = null;

				if(System.IO.Directory.Exists(Workpath))
				{
					// Directory.Delete removes the folder itself, so it is created again empty.
					DeleteDossier(Workpath);
					dirinfo = System.IO.Directory.CreateDirectory(Workpath);
				}
                else dirinfo = System.IO.Directory.CreateDirectory(Workpath);


				// Telechargement des fichiers
				if(this._Configuration.URL.Host != "")
				{
					// si l'url est non vide, il s'agit d'un ftp
					FtpClient ftp = new FtpClient(ctx.Daemon.Config.Proxy);
					ftp.URL = this._Configuration.URL;
					// Login sits outside the try block, so a failed login goes to the outer catch
					// without Close; once logged in, Close runs even if listing or a download
					// throws.
					ftp.Login(ctx.ProgressTraitment);

					try
					{
						string[] listfile = ftp.GetFileList(ctx.ProgressTraitment);
						
						foreach(string file in listfile)
						{
							// _ControleMapp keeps only clients.csv in any case, and the dictionary
							// check downloads a name listed more than once only one time.
							if(!DicFile.ContainsKey(file) && this._ControleMapp(file))
							{
								DicFile.Add(file	, "");
								ftp.Download(ctx.ProgressTraitment, file, Workpath + "\\" + file);
							}
						}
					}
					finally
					{
						ftp.Close();
					}
				}
				else
				{
					// copie simple
					this._Configuration.URL.Path = this._Configuration.URL.Path.Replace('/','\\').TrimEnd('\\');
					// URL.Path has just been rewritten on the configuration object itself, forward
					// slashes turned into backslashes and a trailing one dropped, e.g. "D:/in/"
					// becomes "D:\in". Only top-level files are read; subfolders are ignored.
					FileInfo[] fichiers = new DirectoryInfo(this._Configuration.URL.Path).GetFiles();

					foreach(FileInfo fichier in fichiers)
					{
						if(!DicFile.ContainsKey(fichier.Name) && this._ControleMapp(fichier.Name))
						{
							DicFile.Add(fichier.Name	, "");
							// CopyTo is told to overwrite, though the folder was emptied at the
							// start of the run.
							fichier.CopyTo(Workpath + "\\" + fichier.Name, true);
						}
					}
				}
								
				// traitement des fichiers ZIP
				foreach(string file in DicFile.Keys)
				{
					// The test matches ".ZIP" anywhere in the name in any case, e.g. "data.zip" or
					// "a.zip.bak". Each archive is expanded into the work folder and then deleted,
					// so only its contents are read by the loop below.
					if(file.ToUpper().IndexOf(".ZIP") >= 0)
					{
						FileInfo zipfile = new FileInfo(Workpath + "\\" + file);

						using (FileStream filestream = new FileStream(Workpath + "\\" + file, FileMode.Open))
						{
							using (ZipSecurizedArchiveReader reader = new ZipSecurizedArchiveReader(filestream))
							{
								reader.SansDossier = true;
								reader.Password = null;

								reader.ExpandTo(Workpath);
							}
						}
						zipfile.Delete();
					}
				}
				DicFile.Clear();

				// Lecture des dossiers a importer
				FileSystemInfo[] listdossiers = dirinfo.GetFileSystemInfos();

				// The work folder is listed again so extracted files are read too; subfolders are
				// skipped and every plain file, whatever its name, is treated as an import file.
				foreach(FileSystemInfo fileandrepertoire in listdossiers)
				{
					if((fileandrepertoire.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
					{
                    }
                    else DicFile.Add(fileandrepertoire.Name, "");
				}


                // The schema descriptions of the membre and adresses tables supply the column
                // sizes that ALaBonneTaille uses to truncate imported text.
                InfoTable tableMembre = ((TChamps<InfoTable>)ctx.Pool.BaseSchema).ReturnObject("membre");
                InfoTable tableAdresse = ((TChamps<InfoTable>)ctx.Pool.BaseSchema).ReturnObject("adresses");

				// Taille des champs de la base
                DescriptionChamp DId			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("ident");
                DescriptionChamp DNom			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("nom");
                DescriptionChamp DPrenom		= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("prenom");
                DescriptionChamp DMail			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("mail");
                DescriptionChamp DTel1			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("tel1");
                DescriptionChamp DTel2			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("tel2");
                DescriptionChamp DMDP			= ((TChamps<DescriptionChamp>)tableMembre.Champs).ReturnObject("motdepasse");
                DescriptionChamp DAdresse1		= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("adresse1");
                DescriptionChamp DAdresse2		= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("adresse2");
                DescriptionChamp DAdresse3		= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("adresse3");
                DescriptionChamp DCode_postale	= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("code_postal");
                DescriptionChamp DVille			= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("ville");
                DescriptionChamp DTel1Adresse	= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("tel1");
                DescriptionChamp DFax			= ((TChamps<DescriptionChamp>)tableAdresse.Champs).ReturnObject("fax");


				// Holds the type of the previous record line, "1" or "2"; it carries over from one
				// file to the next and lets a type 2 line flush pending client writes first.
				string style = "";

				// lecture de ficheir par fichier par ligne
				foreach(string fichier in DicFile.Keys)
				{

					// Each file gets its own instruction buffer; the reader is closed in finally
					// even when a line throws.
					StreamReader FichierLineBatch = new StreamReader(Workpath + "\\" + fichier);
					try
					{
						Instructions Insts = new Instructions();

						while(!FichierLineBatch.EndOfStream)
						{
                            string line  = FichierLineBatch.ReadLine();
                            // Fields are used by position: a type 1 line needs at least 27 fields
                            // and a type 2 line at least 10, otherwise indexing throws and the
                            // whole import stops in the outer catch. Lines whose first field is
                            // neither "1" nor "2" fall through the switch and are ignored.
                            List<string> liste = LecteurFile.AvSplit(line, TSeparateur.DelimiteurDePoint_VG_AV); ;

							switch(liste[0])
							{
								case "1":
									// entete du fichier style
									style = liste[0];
                                    // model
                                    string sqlModel;
                                    string no_membre = null;
                                    // Looks for an existing member owning any of the
                                    // comma-separated card codes of field 21, with ConditionCode
                                    // adding the clause that limits codes to clients.
                                    sqlModel = String.Format("SELECT distinct m.no_membre FROM membre AS m LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) LEFT JOIN code AS co ON(co.no_code = cc.no_code) WHERE co.code IN({0}) AND ({1})",
                                        StringSQL.GenerationINCote(liste[21].Split(',')), ConditionCode.RetourWhereClient("co"));
                                    SQLDirectReader readerModel =
                                        new SQLDirectReader(ctx.Pool, sqlModel);
                                    readerModel.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                    {
                                        int edition = 0;
                                        // With several matching members, no_membre ends as the
                                        // last row read and the line is still imported against it;
                                        // only the error flag and message are set. With no row,
                                        // no_membre stays null and a new family is created.
                                        while (SqlDataResult.DataReader.Read())
                                        {
                                            Reader.CancelCheck();
                                            no_membre = SqlDataResult.DataReader.GetString(0);
                                            edition++;
                                        }
                                        if (edition > 1)
                                        {
                                            OutArgs.IsError = true;
                                        OutArgs.Message = LoadPack.StringFormat("Plus d'un client sélection avec la liste de code suivant : {0}", liste[21]);
                                        }
                                    };
                                    readerModel.Execute(ctx.ProgressTraitment);
                                    TFamilleClient famille = null;

                                    SQLDirectReader FamilleSelecter = new SQLDirectReader(ctx.Pool);
                                    
                                    // The family is built inside RawTraitement so it can use the
                                    // reader; famille is assigned only once Execute returns, which
                                    // the field copies below rely on.
                                    FamilleSelecter.RawTraitement += delegate(SQLDirectReader Reader)
                                    {
                                        if (no_membre != null)
                                        {
                                            famille = TFamilleClient.CreateFamilleClientToMembre(no_membre, Reader);
                                        }
                                        else famille = TFamilleClient.CreateFamilleClient();
                                    };
                                    FamilleSelecter.Execute(ctx.ProgressTraitment);

                                    // Transfert des données
                                    famille.Membres[0].Ident            = this.ALaBonneTaille(liste[1], DId);
                                    famille.Membres[0].Nom              = this.ALaBonneTaille(liste[2], DNom);
                                    famille.Membres[0].Prenom           = this.ALaBonneTaille(liste[3], DPrenom);
                                    famille.Membres[0].Tel1             = this.ALaBonneTaille(liste[4], DTel1);
                                    famille.Membres[0].Tel2             = this.ALaBonneTaille(liste[5], DTel2);
                                    famille.Membres[0].Sexe             = (Sexe)Convert.ToInt32(liste[6]);
                                    famille.Membres[0].Mail             = this.ALaBonneTaille(liste[25], DMail);
                                    famille.Membres[0].MotDePasse       = this.ALaBonneTaille(liste[26], DMDP);
                                    famille.Membres[0].JJ1              = Convert.ToInt32(liste[8]);
                                    famille.Membres[0].MM1              = Convert.ToInt32(liste[9]);
                                    famille.Membres[0].AA1              = Convert.ToInt32(liste[10]);
                                    famille.Date_Create                 = StringSQL.FromSQLDateTime(liste[11]).Date;
                                    famille.Adresses.Adresse1           = this.ALaBonneTaille(liste[12], DAdresse1);
                                    famille.Adresses.Adresse2           = this.ALaBonneTaille(liste[13], DAdresse2);
                                    famille.Adresses.Adresse3           = this.ALaBonneTaille(liste[14], DAdresse3);
                                    famille.Adresses.Code_Postal        = this.ALaBonneTaille(liste[15], DCode_postale);
                                    famille.Adresses.Ville              = this.ALaBonneTaille(liste[16], DVille);
                                    famille.Adresses.Tel1               = this.ALaBonneTaille(liste[17], DTel1Adresse);
                                    famille.Adresses.Fax                = this.ALaBonneTaille(liste[18], DFax);

                                    // Both parts are lowercased before building the cache key, so
                                    // "France"/"Nord" and "FRANCE"/"nord" share the key
                                    // "france-nord" and a single query.
                                    liste[19]                           = liste[19].ToLower();
									liste[20]                           = liste[20].ToLower();
                                    string cle = String.Format("{0}-{1}", liste[19], liste[20]);

                                    if (!this._Pays.ContainsKey(cle))
                                    {
                                        // Single quotes are doubled so a name containing one stays
                                        // inside the SQL string literal.
                                        SQLDirectReader PaysReader = new SQLDirectReader(ctx.Pool,
                                            string.Format("SELECT no_pays FROM pays WHERE pays = '{0}' AND province = '{1}'", liste[19].Replace("'", "''"), liste[20].Replace("'", "''")));
                                        PaysReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                        {
                                            while (SqlDataResult.DataReader.Read())
                                            {
                                                Reader.CancelCheck();
                                                // Only the first row is cached. If no row matches,
                                                // nothing is added and the address gets no country.
                                                this._Pays.Add(cle, SqlDataResult.DataReader.GetString(0));
                                                break;
                                            }
                                        };
                                        PaysReader.Execute(ctx.ProgressTraitment);
                                    }
                                    // "%nil%" is stored when no country matched; since nothing is
                                    // cached in that case, the same pair is queried again on each
                                    // later line.
                                    famille.Adresses.No_Pays            = this._Pays.ContainsKey(cle) ? this._Pays[cle] : "%nil%";

                                    string[] Codes                      = liste[21].Split(',');
                                    string DateCreation                 = liste[22];
                                    string DateValidation               = liste[23];
                                    string N_Point                      = liste[24];

                                    // An empty No_Interne marks a family not yet in the database;
                                    // only then are the store, mailing type and photo defaults
                                    // set, while an existing family keeps its own. Both branches
                                    // then update the first card of the first member.
                                    if(famille.No_Interne == "")
                                    {
                                        // Sur une carte nouvelle crée par la tâche
                                        famille.No_Magasin                  = _Configuration.No_Magasin;
                                        famille.Membres[0].TypeMailingMembre= TypeMailingMembre.Aucun;
                                        famille.Membres[0].No_SequencePhoto = "%nil%";
                                        this.CarteModif(famille.Membres[0].Cartes[0], Codes, DateCreation, DateValidation ,N_Point);
                                    }
                                    else
                                    {
                                        // Sur la carte existante
                                        this.CarteModif(famille.Membres[0].Cartes[0], Codes, DateCreation, DateValidation ,N_Point);
                                    }


									// sauvegarde si le buffer est grand
                                    Insts.Add(famille.InstructionWrite());
									// Client instructions are flushed once the buffer exceeds 10,
									// so a batch is written at every 11th queued line.
									if(Insts.Count > 10)
									{
										Operation ope = new Operation();
										ope.Instructions.Add(Insts);
										NoReturns Operesults = ope.TraitementOperation(ctx);

										Insts.Clear();
									}
									break;
								case "2":
									// bons

									liste[8] = liste[8].Trim();


									// A type 2 line looks up members in the database, so client
									// instructions still buffered from type 1 lines are written
									// first; otherwise a voucher could not find a client created
									// earlier in the same file.
									if(style == "1")
									{
										if(Insts.Count > 0)
										{
											Operation ope = new Operation();
											ope.Instructions.Add(Insts);
											NoReturns Operesults = ope.TraitementOperation(ctx);

											Insts.Clear();
										}
									}

									style = liste[0];

                                    // Charger les données
                                    string no_bon = null;
                                    // Finds an existing voucher by the trimmed code of field 8; if
                                    // several rows match, the last one read is kept.
                                    string sqlCheckBon = String.Format(
                                        "SELECT b.no_bon FROM bon AS b LEFT JOIN code AS co ON(co.no_code = b.no_code) WHERE co.code = '{0}' AND ({1})", liste[8].Replace("'", "''"), ConditionCode.RetourWhereBon("co"));
                                    SQLDirectReader readerCheckBon = new SQLDirectReader(ctx.Pool, sqlCheckBon);
                                    readerCheckBon.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                    {
                                        while (SqlDataResult.DataReader.Read())
                                        {
                                            Reader.CancelCheck();
                                            no_bon = SqlDataResult.DataReader.GetString(0);
                                        }
                                    };
                                    readerCheckBon.Execute(ctx.ProgressTraitment);

                                    TBon bon = null;
                                    SQLDirectReader BonSelecter = new SQLDirectReader(ctx.Pool);
                                    BonSelecter.RawTraitement += delegate(SQLDirectReader Reader)
                                    {
                                        if (no_bon != null)
                                        {
                                            bon = TBon.CreateOnBon(no_bon, Reader);
                                        }
                                        else
                                        {
                                            // A new voucher starts with "%nil%" links and the
                                            // fixed values below; its Libelle is overwritten from
                                            // field 5 further down.
                                            bon = new TBon();
                                            bon.Libelle = LoadPack.Translate("Carte privilège");
                                            bon.Type_Bon = TType_Bon.Carte;
                                            bon.No_Membre = "%nil%";
                                            bon.No_Monnaies = "16384";
                                            bon.No_Si_EntCdeCli = "%nil%";
                                            bon.No_ModReg = "%nil%";
                                            bon.No_LigVte = "%nil%";
                                            bon.Flag = 0;
                                        }
                                    };
                                    BonSelecter.Execute(ctx.ProgressTraitment);

                                    // Field 9 holds the client's comma-separated card codes. Each
                                    // row read overwrites bon.No_Membre, so with several matches
                                    // the last one wins and an error is flagged; with none, the
                                    // voucher keeps its loaded member or "%nil%".
                                    string sqlModel2 = String.Format("SELECT distinct m.no_membre FROM membre AS m LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) LEFT JOIN code AS co ON(co.no_code = cc.no_code) WHERE co.code IN({0}) AND ({1})",
                                        StringSQL.GenerationINCote(liste[9].Split(',')), ConditionCode.RetourWhereClient("co"));
                                    SQLDirectReader readerModel2 = new SQLDirectReader(ctx.Pool, sqlModel2);
                                    readerModel2.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                    {
                                        int edition = 0;
                                        while (SqlDataResult.DataReader.Read())
                                        {
                                            Reader.CancelCheck();
                                            bon.No_Membre = SqlDataResult.DataReader.GetString(0);
                                            edition++;
                                        }
                                        if (edition > 1)
                                        {
                                            OutArgs.IsError = true;
                                            OutArgs.Message = LoadPack.StringFormat("Plus d'un client sélection avec la liste de code suivant : {0}", liste[9]);
                                        }
                                    };
                                    readerModel2.Execute(ctx.ProgressTraitment);

                                    // Fields 1 to 8 are emission date, return date, amount, return
                                    // count, label, validity date, quarantine and code. An empty
                                    // return or validity date becomes DateTime.MinValue, and the
                                    // amount has its decimal comma turned into a point, e.g.
                                    // "12,50" into "12.50".
                                    bon.Date_Emis       = StringSQL.FromSQLDateTime(liste[1]).Date;
                                    if (liste[2] != "") bon.Date_Retour = StringSQL.FromSQLDateTime(liste[2]).Date;
                                    else bon.Date_Retour = DateTime.MinValue;
                                    bon.Montant         = StringSQL.SQLToDecimal(liste[3].Replace(',', '.'));
                                    // Convert.ToInt32 on a decimal rounds to the nearest integer,
                                    // a half going to the even one.
                                    bon.SetN_Retour(Convert.ToInt32(StringSQL.SQLToDecimal(liste[4])));
                                    bon.Libelle         = liste[5];
                                    if (liste[6] != "") bon.Date_Validite   = StringSQL.FromSQLDateTime(liste[6]).Date;
                                    else bon.Date_Validite   = DateTime.MinValue;
                                    bon.Quarantaine     = (TypeQuarantaine)Convert.ToInt32(liste[7]);
                                    bon.Code.Code       = liste[8];

									Insts.Add(bon.InstructionWrite());
									// Vouchers are flushed once the buffer exceeds 20, that is at
									// every 21st queued instruction.
									if(Insts.Count > 20)
									{
										Operation ope = new Operation();
										ope.Instructions.Add(Insts);
										NoReturns Operesults = ope.TraitementOperation(ctx);

										Insts.Clear();
									}
									break;
							}
						}
						
						// sauvegarde du dernier buffer
						if(Insts.Count > 0)
						{
							// Whatever is left after the last line is written here, so a file with
							// 5 client lines gets a single write of 5 instructions.
							Operation ope = new Operation();
							ope.Instructions.Add(Insts);
							NoReturns Operesults = ope.TraitementOperation(ctx);

							Insts.Clear();
						}
					}
					finally
					{
						FichierLineBatch.Close();
					}
				}
			}
			catch(Exception e)
			{
				// Replaces any earlier "more than one client" message with the full exception
				// text.
				OutArgs.IsError = true;
				OutArgs.Message = e.ToString();
			}
		}

	
		/// <summary>
		/// Merges the imported card codes into a card and sets its type. Existing codes are kept,
		/// codes not yet on the card are added, and an entry with an empty code is removed. The
		/// card becomes privileged when any imported code, left-padded with zeros to 13 characters,
		/// starts with _CodeDeb; only then are the configured type, points and validity date set,
		/// otherwise the default client card type is used.
		/// </summary>
		private void CarteModif(TCarte Carte, string[] Codes, string DateCreation, string DateValidation, string N_Point)
		{
			bool ClientPrivilege = false;

			Dictionary<string, TCodeCarte> CodeDic = new Dictionary<string, TCodeCarte>();

			// Lister les codes de la carte
			foreach(TCodeCarte codecarte in Carte.CodeCartes)
			{
				// Only the first card code per value is indexed, so when the empty code appears
				// twice only one of those entries is removed.
				if(!CodeDic.ContainsKey(codecarte.Code.Code)) CodeDic.Add(codecarte.Code.Code, codecarte);
			}
			if(CodeDic.ContainsKey(""))
			{
                Carte.CodeCartes.Remove(CodeDic[""]);
			}

			// Lister les codes manquants du membre
			List<string> CodeManquantDuMembreLS = new List<string>();
			foreach(string codetmp in Codes)
			{
				string code = codetmp;

				// Example: "991234567890" (12 characters) pads to "0991234567890" and matches
				// "099", while "099123" pads to "0000000099123" and does not. Codes of 13 or more
				// characters are compared on their own first three.
				if(code.PadLeft(13,'0').Substring(0,3) == _CodeDeb)
				{
					ClientPrivilege = true;
				}
				
				if(!CodeDic.ContainsKey(code))	CodeManquantDuMembreLS.Add(code);
			}

			// Ajouter les codes manquant
			foreach(string codetmp in CodeManquantDuMembreLS)
			{
				string code = codetmp;

				TCodeCarte codecarte = new TCodeCarte();
				// Each added link points at the card through its No_Interne.
				codecarte.No_Carte = Carte.No_Interne;
				codecarte.Code.Code = code;

				Carte.CodeCartes.Add(codecarte);
			}

			// Date_Emit keeps the full parsed date and time, unlike the validity date below, which
			// keeps only the date.
			Carte.Date_Emit = StringSQL.FromSQLDateTime(DateCreation);

			// Type de carte par défaut
			if(ClientPrivilege)
			{
				Carte.No_TypeCarte = this._Configuration.No_Type_Carte;
				Carte.N_Point = Convert.ToInt32(StringSQL.SQLToDecimal(N_Point));
				Carte.Date_Validite = StringSQL.FromSQLDateTime(DateValidation).Date;
                // A validity of 1 January 1800 is treated as no date and stored as
                // DateTime.MinValue.
                if (Carte.Date_Validite.CompareTo(new DateTime(1800, 1, 1)) == 0) Carte.Date_Validite = DateTime.MinValue;
            }
			else
			{
				// A non-privileged card keeps its existing points and validity date; only its type
				// is reset.
				Carte.No_TypeCarte = Clients.OptionClient.CarteDefaut;
			}

        }
        
        /// <summary>
        /// Accepts only a file named clients.csv, compared case-insensitively, so a name such as
        /// Clients.CSV also passes.
        /// </summary>
        private bool _ControleMapp(string fichier)
        {
            //Seul les clients sont importés
            bool response = fichier.ToLower() == "clients.csv";
            return response;
        }

		private void DeleteDossier(string chemindetravail)
		{
			// Deletes the folder recursively with all its files and subfolders.
			Directory.Delete(chemindetravail, true);
		}
		
		protected string ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
		{
			// Truncates to the column size from the schema: with Taille 10, "0123456789AB" becomes
			// "0123456789", and shorter text is returned unchanged.
			return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
		}
	}
}
