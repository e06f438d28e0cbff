/*
 * Imports sales files into the database. Files whose names start with "ventes" are collected from
 * an FTP URL or from a local or network folder into a work folder named after the licence, and any
 * archive among them is expanded there. Each file is then read line by line as semicolon-separated
 * records: type 1 opens a sale (finding or creating the header, resolving or creating the customer
 * card, then loading or building the sale line), type 2 fills detail lines and their taxes, and
 * type 3 fills payment lines. A sale is written through WriteLigVte when the next header arrives
 * or when the file ends. The counters cptdet and cptreg track positions, so details and payments
 * already stored are reused in order.
 */
namespace evleNex 
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	
	using System.IO;
	using System.IO.Compression;
	using System.Text;
	using ICSharpCode.SharpZipLib.Zip;
	
	using compression = ICSharpCode.SharpZipLib.Zip.Compression;
	
	using norroZo.Utilitaire;
	using NetworkLayer.Utilitaires;

	using TemplateObjet;
	using RepCommon;
	using LoadResources;
	using GestionBase;
	using GestionBase.ClassWrite;
	
	using RepGestionBase;
	using RepGestionBase.Replication;
	
	using RepGestionSQL;
	
	using ralrifen_Referencier.EDI;
	using ralrifen_Referencier.Common;
	
	public class TacheRalvemexImportVente : CronTacheWithArgs<CronArgsRalvemexImportVente>
	{	
		/// <summary>
		/// Prefix compared with the first three characters of a code padded on the left with zeros
		/// to 13 characters. It picks the customer's card and decides whether a new customer is
		/// created. For example, "99123" pads to "0000000099123", whose prefix "000" does not
		/// match.
		/// </summary>
		public static string _CodeDeb = "099";
		/// <summary>
		/// Same padded-prefix test, applied to the voucher code of a payment record (column 7).
		/// Only a match loads a TBon for the payment.
		/// </summary>
		public static string _CodeDebBons = "098";
				
		/// <summary>
		/// IsError is reset on entry, and any exception below is caught at the end and reported.
		/// Some errors only set OutArgs and move on to the next file or record, while others return
		/// and stop the whole run, so later files are not read.
		/// </summary>
		protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
		{
			OutArgs.IsError = false;
			try
			{
				// Used as a set of file names, so the values are always empty. It first holds the
				// downloaded or copied names, and after expansion it is rebuilt from the work
				// folder's contents.
				Dictionary<string, string> NomTable = new Dictionary<string, string>();
				
				// Création du chemin de travail pour l'import
				string Chemindetravail = Environment.CurrentDirectory + @"\TempImport-" + ctx.Daemon.Licence.Name;
				DirectoryInfo DirTemp = null;
				// An existing work folder is deleted with all its content and then recreated, so
				// files left by a previous run are not imported again.
				if (Directory.Exists(Chemindetravail))
				{	DeleteDossier(Chemindetravail);
					DirTemp = Directory.CreateDirectory(Chemindetravail);
				}
				else
				{	DirTemp = Directory.CreateDirectory(Chemindetravail);
				}
				// An empty host means the configured URL is a file path, so the local or network
				// branch below is taken.
				if (_Configuration.URL.Host != "")	// D'abord vérification si le path est une URL
				{
					FtpClient Client = new FtpClient(ctx.Daemon.Config.Proxy);
					Client.URL = _Configuration.URL;
					
					// Login comes before the listing. The finally block closes the client even
					// when a download throws.
					Client.Login(ctx.ProgressTraitment);
					try
					{	string[] ListeFichierFTP = Client.GetFileList(ctx.ProgressTraitment);
						foreach (string NomFichier in ListeFichierFTP)
						{	string NomDansLaBase = NomFichier;
							// ContainsKey guards against a name listed twice, which would make Add
							// throw. _ControleMapp keeps only names starting with "ventes".
							if (!NomTable.ContainsKey(NomDansLaBase) && _ControleMapp(NomDansLaBase))
							{
								NomTable.Add(NomDansLaBase, "");
								// Chargement du fichier recherché
								Client.Download(ctx.ProgressTraitment, NomDansLaBase, Chemindetravail + @"\" + NomDansLaBase);
							}
						}
					}
					finally
					{	Client.Close();
					}
				}
				else
				{	// Peut etre que le path vient d'un réseau local
					// This rewrites the configured path in place, turning forward slashes into
					// backslashes and dropping any trailing backslash, so the file names appended
					// later get exactly one separator.
					_Configuration.URL.Path = _Configuration.URL.Path.Replace('/', '\\').TrimEnd('\\');
					// GetFiles is not recursive, so only files directly inside the folder are
					// considered.
					FileInfo[] ListeFichier = new DirectoryInfo(_Configuration.URL.Path).GetFiles();
					foreach (FileInfo fileinfo in ListeFichier)
					{
						if (!NomTable.ContainsKey(fileinfo.Name) && _ControleMapp(fileinfo.Name))
						{	// Chargement du fichier recherché
							NomTable.Add(fileinfo.Name, "");
							// Overwrite is allowed, although the work folder was just emptied.
							fileinfo.CopyTo(Chemindetravail + @"\" + fileinfo.Name, true);
						}
					}
				}
				// Dézippage de tous les fichiers zippés
				foreach (string nomzip in NomTable.Keys)
				{	string NomDansLaBase = nomzip;
					// The ".ZIP" test looks anywhere in the upper-cased name, not only at the
					// extension, so "ventes.zip.old" is also opened as an archive.
					if (NomDansLaBase.ToUpper().IndexOf(".ZIP") >= 0)
					{
						// The FileInfo is kept so the archive can be deleted after both using
						// blocks have released its stream.
						FileInfo _Info = new FileInfo(Chemindetravail + "\\" + NomDansLaBase);
						using (FileStream _StreamZip = new FileStream(Chemindetravail + "\\" + NomDansLaBase, FileMode.Open))
						{
							using (ZipSecurizedArchiveReader _reader = new ZipSecurizedArchiveReader(_StreamZip))
							{
								_reader.SansDossier = true;
								_reader.Password = null;
								// Décompression
								try
								{
									// The archive content is expanded into the work folder itself,
									// next to the other files.
									_reader.ExpandTo(Chemindetravail);
								}
								finally
								{	_reader.Close();
								}
							}
						}
						// The archive is removed so the folder scan below does not read it as a
						// sales file.
						_Info.Delete();	//Suppression du fichier zippé
					}
				}
				//Création des noms de fichiers après la décompression
				NomTable.Clear();
				// The list is rebuilt from what is actually in the folder. Files extracted from
				// archives are included even when their names do not start with "ventes", because
				// _ControleMapp is not applied again.
				FileSystemInfo[] _TabFiles = DirTemp.GetFileSystemInfos();
				foreach (FileSystemInfo info in _TabFiles)
				{
					//On ne veut pas les répertoires, que des fichiers
					if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
						continue;
					else NomTable.Add(info.Name, "");
				}
				//Description de table et des champs pour le remplissage avec la récupération des enregistrements
				InfoTable Table = ctx.Pool.BaseSchema.ReturnObject("membre");
				//Information de la table adresse
				InfoTable _sadresse = ctx.Pool.BaseSchema.ReturnObject("adresses");
				DescriptionChamp ident = Table.Champs.ReturnObject("ident");
				// The nom and prenom descriptions supply the maximum sizes that ALaBonneTaille
				// uses when a new member is created from a card code.
				DescriptionChamp nom = Table.Champs.ReturnObject("nom");
				DescriptionChamp prenom = Table.Champs.ReturnObject("prenom");
				DescriptionChamp email = Table.Champs.ReturnObject("mail");
				DescriptionChamp tel1 = Table.Champs.ReturnObject("tel1");
				DescriptionChamp tel2 = Table.Champs.ReturnObject("tel2");
				DescriptionChamp adresse1 = _sadresse.Champs.ReturnObject("adresse1");
				DescriptionChamp adresse2 = _sadresse.Champs.ReturnObject("adresse2");
				DescriptionChamp adresse3 = _sadresse.Champs.ReturnObject("adresse3");
				DescriptionChamp code_postal = _sadresse.Champs.ReturnObject("code_postal");
				DescriptionChamp ville = _sadresse.Champs.ReturnObject("ville");
				DescriptionChamp tel1_a = _sadresse.Champs.ReturnObject("tel1");
				DescriptionChamp fax = _sadresse.Champs.ReturnObject("fax");
				DescriptionChamp motdepasse = _sadresse.Champs.ReturnObject("motdepasse ");
				
				// Each file is handled independently, with its own store, tax-group cache and sale
				// state.
				foreach (string nomfichier in NomTable.Keys)
				{
					using (StreamReader streaminfo = new StreamReader(Chemindetravail + "\\" + nomfichier))
					{
						// Cache of tax groups keyed by group number, so each group is read from
						// the database once per file. A group is loaded with the sale date and
						// store in effect the first time it is met.
						Dictionary<string, GestionBase.ClassWrite.LGroupe_Taxe> liste_Groupe = new Dictionary<string, GestionBase.ClassWrite.LGroupe_Taxe>();
						// Récupération du numéro de magasin
						int code_magasin = 0;
						string no_magasin = "";
						string no_pays = "";
						try
						{
							// The store code is read from characters 6 to 9 of the file name,
							// right after the six-letter prefix. For example, "ventes0012_a.txt"
							// gives 12. A name that is too short or not numeric there makes the
							// file be skipped silently.
							code_magasin = Convert.ToInt32(nomfichier.Substring(6, 4));
						}
						catch {	continue; }
						// If several store rows match, the values from the last row read are kept.
						SQLDirectReader readerMagasin = new SQLDirectReader(ctx.Pool, string.Format("SELECT no_magasin, no_pays FROM magasin WHERE code_magasin = {0}", code_magasin));
						readerMagasin.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{	while (SqlDataResult.DataReader.Read())
							{	Reader.CancelCheck();
								no_magasin = SqlDataResult.DataReader.GetString(0);
								no_pays = SqlDataResult.DataReader.GetString(1);
							}
						};
						readerMagasin.Execute(ctx.ProgressTraitment);
						// An unknown store flags an error but only skips this file.
						if (no_magasin == "")
						{
							OutArgs.IsError = true;
							OutArgs.Message = LoadPack.StringFormat("Le magasin {0} n'existe pas", code_magasin);
							continue;
						}
						Instructions instructions = new Instructions();
						// These variables carry the current sale from one record to the next:
						// ligvte and its till and date from the last header, plus the number of
						// details and payments seen since that header.
						TLigVte ligvte = null;	//Ligne de vente en traitement
						int caisse = 0;			//Caisse de l'entête en traitement
						DateTime datevte = DateTime.MinValue;	//Date de l'entête en traitement
						int cptdet = 0;			//Compteur de ligvte.DetVte
						int cptreg = 0;			//Compteur de ligvte.ModReg
						bool AjoutObjet = false;
						string ligne;
						// Column 0 holds the record type. Lines whose type is not 1, 2 or 3 are
						// ignored, since the switch has no default.
						while (!streaminfo.EndOfStream)
						{
							ligne = streaminfo.ReadLine();
							List<string> LigneInfo = LecteurFile.AvSplit(ligne, TSeparateur.POINT_VIRGULE);
							switch (LigneInfo[0])
							{
								case "1":	//Entête de caisse en vente
								{
									// The previous sale is written before a new one starts. For
									// the first header ligvte is null, so WriteLigVte does nothing
									// and returns false. A true result (payments not balancing)
									// ends the whole run.
									if (WriteLigVte(ctx, ligvte, cptdet, cptreg, datevte, code_magasin, no_magasin, caisse, OutArgs))
										return;
									cptdet = 0;
									cptreg = 0;
									ligvte = null;
									// Header columns: 2 is the till, 3 the sale date, 4 the debit
									// number, 5 and 6 the customer's name and first name
									// (lower-cased), 7 the comma-separated codes and 14 the card
									// validity date.
									caisse = Convert.ToInt32(LigneInfo[2]);				//Récupération du numéro de caisse
									datevte = StringSQL.FromSQLDateTime(LigneInfo[3]);	//Récupération de la date de l'entête
									long n_debit = Convert.ToInt64(LigneInfo[4]);		//Récupération du numéro de débit
									string nom02 = LigneInfo[5].ToLower();				//Récupération du nom du client
									string prenom02 = LigneInfo[6].ToLower();			//Récupération du prenom du client
									string codes = LigneInfo[7];						//Récupération des codes du client
									DateTime date_validite = StringSQL.FromSQLDateTime(LigneInfo[14]);		//Récupération de la date de validité
									
									//Récupération de l'entête de vente existante
									string no_entvte = "";
									// Headers are shared per store, till and sale date. When
									// several rows match, the last one read wins.
									SQLDirectReader readerEntVte = new SQLDirectReader(ctx.Pool, string.Format("SELECT no_entvte, cloture FROM entvte WHERE no_magasin = '{0}' AND caisse = '{1}' AND date_vte = '{2}' ", no_magasin, caisse, StringSQL.FormatSQLDate(datevte)));
									readerEntVte.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
									{	while (SqlDataResult.DataReader.Read())
										{	Reader.CancelCheck();
											no_entvte = SqlDataResult.DataReader.GetString(0);
										}
									};
									readerEntVte.Execute(ctx.ProgressTraitment);
									if (no_entvte == "")
									{	// Creation de l'entête de vente si pas trouvé
										InstructionInsert insert = new InstructionInsert("entvte",
											new Field("no_magasin", no_magasin),
											new Field("caisse", caisse),
											new Field("date_vte", datevte),
											new Field("libelle", LoadResources.LoadPack.Translate("Importation des ventes")));
										Operation operation = new Operation();
										operation.Instructions.Add(insert);
										operation.No_Magasins = new string[] { no_magasin };
										// The number of the newly inserted header is taken from
										// the operation's result under the "entvte" key.
										NoReturns _Return = operation.TraitementOperation(ctx, null, RepJob.OperationWay.CritereWay);
										no_entvte = _Return.ReturnNo_Interne("entvte");
									}
									LCartes _cartes = null;
									LCarte _carte = null;
									string no_membre = "";
									// With no codes the card stays null, and SetCarte below
									// receives null.
									if (codes != "")
									{
										//Récupération du code carte
										SQLDirectReader readerMembre = new SQLDirectReader(ctx.Pool, string.Format(@"SELECT distinct no_membre FROM carte AS c LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) LEFT JOIN code AS co ON(co.no_code = cc.no_code) WHERE code IN({0}) AND ({1})", StringSQL.GenerationINCote(codes.Split(',')), ConditionCode.RetourWhereClient("co")));
										// Rows are counted so an ambiguous code list can be
										// reported. The return only leaves this delegate, so
										// processing continues with the last no_membre read.
										readerMembre.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
										{
											int Cpt = 0;
											while (SqlDataResult.DataReader.Read())
											{	Reader.CancelCheck();
												no_membre = SqlDataResult.DataReader.GetString(0);
												Cpt++;
											}
											if (Cpt > 1)
											{	OutArgs.IsError = true;
												OutArgs.Message = LoadPack.StringFormat("Plus d'un client sélection avec la liste de code suivant : {0}", codes);
												return;
											}
										};
										readerMembre.Execute(ctx.ProgressTraitment);
										if (no_membre != "")
										{	//En lecture
											SQLDirectReader readerCartes = new SQLDirectReader(ctx.Pool);
											readerCartes.RawTraitement += delegate(SQLDirectReader Reader)
											{	_cartes = LCartes.CreateOnMembre(no_membre, Reader);
											};
											readerCartes.Execute(ctx.ProgressTraitment);
											// The first card carrying a code with the _CodeDeb
											// prefix is chosen. The inner break and the check
											// after it leave both loops at once.
											foreach(LCarte c in _cartes)
											{	foreach(TCodeCarte codecarte in c.CodeCartes)
												{	if (codecarte.Code.Code.PadLeft(13, '0').Substring(0, 3) == _CodeDeb)
													{	_carte = c;
														break;
													}
												}
												if (_carte != null)
													break;
											}
											// If no code has that prefix, the member's first card
											// is used. A member with no cards keeps a null card.
											if (_carte == null && _cartes.Count > 0)
											{	//Pas de code trouvé en débit, on prend la première carte du client
												_carte = _cartes[0];
											}
											//Mise à jour des dates de validité des cartes
											if (_carte != null && _carte.Date_Validite < date_validite)
											{	SQLDirectReader readerCarte = new SQLDirectReader(ctx.Pool);
												// The validity date is only ever extended: the card
												// is rewritten only when the file's date is later
												// than the stored one.
												readerCarte.RawTraitement += delegate(SQLDirectReader Reader)
												{	TCarte _sCarte = TCarte.CreateCarte(_carte.No_Interne, Reader);
													_sCarte.Date_Validite = date_validite;
													NoReturns _Return = new Operation
													{	Instructions = { _sCarte.InstructionWrite() },
														No_Magasins = new string[] { no_magasin }
													}.TraitementOperation(ctx, null, RepJob.OperationWay.CritereWay);
												};
												readerCarte.Execute(ctx.ProgressTraitment);
											}
										}
										else
										{	//Si le no_membre est indéterminé cela indique par convention que l'id pour la création de la carte est le premier code trouvé
											// Only the first code with the _CodeDeb prefix creates
											// a customer. If none has it, no card is created and
											// the sale carries no card.
											foreach (string code in codes.Split(','))
											{	if (code.PadLeft(13, '0').Substring(0, 3) == _CodeDeb)
												{	//Création de la famille client avec la carte
													// The new family is used through Membres[0],
													// Cartes[0] and CodeCartes[0], so it must come with
													// at least one member, card and card code.
													TFamilleClient client = TFamilleClient.CreateFamilleClient();
													TMembre mem = client.Membres[0];
													TAdresses adr = client.Adresses;
													TCarte _sCarte = mem.Cartes[0];
													// Names are cut to the column size. For example,
													// with a size of 30, a 40-character name keeps its
													// first 30 characters.
													mem.Nom = ALaBonneTaille(nom02, nom);
													mem.Prenom = ALaBonneTaille(prenom02, prenom);
													// The member's mail is built from the card code, so
													// each generated member gets a distinct address, and a
													// random password of its own.
													mem.Mail = string.Format("{0}@clients.example", code);
													// The 8 random bytes become 16 upper-case
													// hexadecimal characters once BitConverter's hyphens
													// are removed.
													byte[] alea = new byte[8];
													using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
														rng.GetBytes(alea);
													mem.MotDePasse = BitConverter.ToString(alea).Replace("-", "");
													mem.TypeMailingMembre = TypeMailingMembre.AUCUN;
													mem.No_SequencePhoto = "%nil%";
													client.No_Magasin = no_magasin;
													client.Date_Create = datevte;
													adr.No_Pays = no_pays;
													
													// Card type and seller come from the task
													// configuration, not from the file.
													_sCarte.No_TypeCarte = _Configuration.No_Type_Carte;
													_sCarte.Date_Emit = datevte;
													_sCarte.Date_Validite = date_validite;
													_sCarte.CodeCartes[0].Code.Code = code;
													Operation operation = new Operation();
													operation.Instructions.Add(client.InstructionWrite());
													operation.No_Magasins = new string[] { no_magasin };
													NoReturns _Return = operation.TraitementOperation(ctx, null, RepJob.OperationWay.CritereWay);
													// The new card is read back as an LCarte so that
													// both the found and the created paths give SetCarte
													// the same type.
													string no_carte = _Return.ReturnNo_Interne("carte");
													//Lecture de la carte pour savoir si elle ce trouve dans le debit
													SQLDirectReader readerNouvelleCarte = new SQLDirectReader(ctx.Pool);
													readerNouvelleCarte.RawTraitement += delegate(SQLDirectReader Reader)
													{	_carte = LCartes.CreateOnCarte(no_carte, Reader)[0];
													};
													readerNouvelleCarte.Execute(ctx.ProgressTraitment);
													// The break makes sure a single card is created even
													// when several codes have the prefix.
													break;
												}
											}
										}
									}
									string no_ligvte = "";
									// The sale line is looked up by header and debit number, so
									// importing the same file again updates the line instead of
									// adding a second one.
									SQLDirectReader readerLigVte = new SQLDirectReader(ctx.Pool, string.Format("SELECT no_ligvte FROM ligvte WHERE no_entvte = '{0}' AND n_debit = '{1}'", no_entvte, n_debit));
									readerLigVte.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
									{	while (SqlDataResult.DataReader.Read())
										{
											Reader.CancelCheck();
											no_ligvte = SqlDataResult.DataReader.GetString(0);
										}
									};
									readerLigVte.Execute(ctx.ProgressTraitment);
									//Charge la ligne de vente en courante
									if (no_ligvte != "")
									{	//Si ligne de vente existe
										SQLDirectReader readerChargeLigVte = new SQLDirectReader(ctx.Pool);
										// The stored line is loaded with its existing details and
										// payments, which the detail and payment records then
										// reuse by position.
										readerChargeLigVte.RawTraitement += delegate(SQLDirectReader Reader)
										{	ligvte = TLigVte.CreateOnLigVte(no_ligvte, no_pays,
												new TLigVte.TInfoEntete(datevte, no_magasin, caisse, code_magasin, NoProfil),
												new TLigVte.TOptionMaj(true, false,
													ctx.UserParam.Comportement.RbRemise,
													ctx.UserParam.Comportement.DateDActivation,
													ctx.UserParam.Comportement.TailleDecimal
												)
											, Reader);
											ligvte.ModificationDebit = true;
										};
										readerChargeLigVte.Execute(ctx.ProgressTraitment);
									}
									else
									{	//Sinon on créé la ligne de vente, sans la créer dans la base (concerne la partie criteriopérateur)
										// A new line exists only in memory with no internal
										// number. It reaches the database only through
										// WriteLigVte.
										ligvte = new TLigVte(
											new TLigVte.TInfoEntete(datevte, no_magasin, caisse, code_magasin, NoProfil),
											new TLigVte.TOptionMaj(true, false,
												ctx.UserParam.Comportement.RbRemise,
												ctx.UserParam.Comportement.DateDActivation,
												ctx.UserParam.Comportement.TailleDecimal
											)
										);
									}
									//Mise à jour des informations d'entête
									ligvte.No_EntVte = no_entvte;
									ligvte.N_Debit = n_debit.ToString();
									ligvte.No_Vendeur = _Configuration.No_Vendeur;
									// The card may be null here, when the header had no codes or
									// no card could be found or created.
									ligvte.SetCarte(_carte);
									break;
								}
								case "2":	//Détail de l'entête en cours
								{
									AjoutObjet = false;
									
									// Detail columns: 6 is the sub-family code, 7 the article
									// code, 8 the quantity, 9 the taxed total, 10 the price, 11
									// the weighted average cost, 12 the status and 13 the
									// defective flag. Decimal commas are turned into dots before
									// parsing, so "12,50" becomes "12.50". Convert.ToBoolean
									// accepts only the text "True" or "False", in any case.
									string codeean_13 = LigneInfo[7];		//Récupération du code de l'article
									string no_groupe_taxe = "";
									string no_critmod = "";
									string no_article = "";
									string no_sous_famille = "";
									string codersf = LigneInfo[6];					//Récupération du code rfs de la sous-famille
									DateTime Heure = DateTime.MinValue;				//Récupération de l'heure de la ligne de vente
									decimal PAMP = StringSQL.SQLToDecimal(LigneInfo[11].Replace(',', '.'));						//Récupération du prix d'achat moyen pondéré
									decimal PV = StringSQL.SQLToDecimal(LigneInfo[10].Replace(',', '.'));							//Récupération du prix de vente
									decimal PVT = StringSQL.SQLToDecimal(LigneInfo[9].Replace(',', '.'));							//Récupération de la valeur cumulé des taxes
									int QT = Convert.ToInt32(LigneInfo[8]);						//Récupération de la quantité de ligne de vente
									StatutVte statut = (StatutVte)Convert.ToInt32(LigneInfo[12]);	//Récupération du statut de vente
									bool defectueux = Convert.ToBoolean(LigneInfo[13]);		//Récupération de l'état défectueux de la ligne de vente
									if (codeean_13 != "")
									{
										// The code is searched among EAN13 and PERSO codes, and
										// the article is restricted to the current store. Only the
										// first row is read.
										SQLDirectReader readerCode = new SQLDirectReader(ctx.Pool, string.Format(@"SELECT co.no_code, m.no_groupe_taxe, c.no_critmod, a.no_article, m.no_sous_famille FROM code AS co LEFT JOIN critcode AS cc ON(cc.no_code = co.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN article AS a ON(a.no_libtaille = cc.no_libtaille AND a.no_critmod = cc.no_critmod AND a.no_magasin = '{3}') WHERE co.code = '{0}' AND (co.type = '{1}' OR co.type = '{2}')", codeean_13.Replace("'", "''"), (int)RepCommon.TypeCode.EAN13, (int)RepCommon.TypeCode.PERSO, no_magasin));
										readerCode.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
										{	if (!SqlDataResult.DataReader.Read())
											{
												Reader.CancelCheck();
												// When the code is unknown, it is cleared so the
												// sub-family lookup below takes over.
												codeean_13 = "";
											}
											else 
											{	no_groupe_taxe = SqlDataResult.DataReader.GetString(1);
												no_critmod = SqlDataResult.DataReader.GetString(2);
												no_sous_famille = SqlDataResult.DataReader.GetString(4);
												// The article join is outer, so a model with no
												// article in this store leaves no_article empty.
												if (!SqlDataResult.DataReader.IsDBNull(3))
												{	no_article = SqlDataResult.DataReader.GetString(3);
												}
											}
										};
										readerCode.Execute(ctx.ProgressTraitment);
									}
									//Récupération de la ligne de vente dans les données créées si elle existe
									TDetVte detvte = null;
									// Details are reused by position. For example, if a stored
									// line has 3 details and the file gives 4, the first 3 are
									// updated and a 4th is added. If the file gives 2, the third
									// is neutralised later by WriteLigVte.
									if (ligvte.No_Interne != "")
									{
										if (cptdet < ligvte.DetVtes.Count)
										{	detvte = ligvte.DetVtes[cptdet];
										}
										else
										{
											detvte = new TDetVte();
											AjoutObjet = true;
										}
									}
									else if (ligvte.No_Interne == "")
									{
										detvte = new TDetVte();
										AjoutObjet = true;
									}
									//Récupération du code de la sous famille
									if (codeean_13 == "")
									{
										// Without a usable article code, the line is booked on the
										// sub-family found by its code. An unknown sub-family
										// returns and stops the whole run, not just this file.
										SQLDirectReader readerSousFamille = new SQLDirectReader(ctx.Pool, string.Format(@"SELECT no_groupe_taxe, no_sous_famille FROM sous_famille WHERE code_rfs = '{0}'", codersf.Replace("'", "''")));
										readerSousFamille.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
										{	if (SqlDataResult.DataReader.Read())
											{
												Reader.CancelCheck();
												no_groupe_taxe = SqlDataResult.DataReader.GetString(0);
												no_sous_famille = SqlDataResult.DataReader.GetString(1);
											}
										};
										readerSousFamille.Execute(ctx.ProgressTraitment);
										if (no_sous_famille == "")
										{
											OutArgs.IsError = true;
											OutArgs.Message = LoadPack.StringFormat("Le code sous-famille ({0}) n'est pas défini", codersf.ToUpper());
											return;
										}
										// Sub-family-only lines carry the "%nil%" value for
										// article and criterion instead of real references.
										detvte.No_Sous_Famille = no_sous_famille;
										detvte.No_Article = "%nil%";
										detvte.No_Critmod = "%nil%";
									}
									else
									{
										detvte.Code = codeean_13;
										detvte.No_Article = no_article;
										detvte.No_Critmod = no_critmod;
										detvte.No_Sous_Famille = no_sous_famille;
									}
									detvte.Quarantaine = TypeQuarantaine.NonDefinie;
									detvte.Heure = Heure;
									detvte.No_Vendeur = _Configuration.No_Vendeur;
									detvte.PAMP = PAMP;
									detvte.PV = PV;
									detvte.QT_Vte = QT;
									detvte.TypeVente = TTypeVente.NS;
									detvte.PVT = PVT;
									detvte.Defectueux = defectueux;
									detvte.Statut = statut;
									//Création des taxes
									LGroupe_Taxe gtaxe = null;
									// An empty group number skips both the cache and the database.
									if (no_groupe_taxe != "")
									{
										if (liste_Groupe.ContainsKey(no_groupe_taxe))
										{
											gtaxe = liste_Groupe[no_groupe_taxe];
										}
										else
										{
											SQLDirectReader readerGroupeTaxe = new SQLDirectReader(ctx.Pool);
											readerGroupeTaxe.RawTraitement += delegate(SQLDirectReader Reader)
											{
												gtaxe = LGroupe_Taxe.CreateOnGroupe_Taxe(no_groupe_taxe, datevte, no_magasin, Reader);
												liste_Groupe.Add(no_groupe_taxe, gtaxe);
											};
											readerGroupeTaxe.Execute(ctx.ProgressTraitment);	// Lecture dans la base
										}
									}
									detvte.SetTaxes(gtaxe.Taxes);
									detvte.Quarantaine = TypeQuarantaine.NonDefinie;
									// Only newly built details are attached. Their No_LigVte is
									// copied from the line, and it is still empty when the line
									// has not been saved yet.
									if (AjoutObjet)
									{
										ligvte.DetVtes.Add(detvte);
										detvte.No_LigVte = ligvte.No_Interne;
									}
									// The counter also advances for reused details, and
									// WriteLigVte uses it to find the details that did not appear
									// in the file.
									cptdet++;
									break;
								}
								case "3":	//Règlements
								{
									AjoutObjet = false;
									// Payment columns: 5 is an optional deferred date, 6 the
									// payment type, 7 the voucher code, 9 the amount and 10 an
									// optional foreign-currency amount. An empty column 5 or 10
									// leaves MinValue or zero.
									string typereg = LigneInfo[6].ToLower();			//Récupération du type de règlement
									string codebon = LigneInfo[7];						//Récupération du debit du bon de retour ou de l'avoir
									decimal rg = StringSQL.SQLToDecimal(LigneInfo[9].Replace(',', '.'));							//Récupération de la valeur du règlement
									DateTime date_dif = DateTime.MinValue;				//Récupération de la date de différéré
									if (LigneInfo[5] != "")
										date_dif = StringSQL.FromSQLDateTime(LigneInfo[5]);		//Récupération de la date de différé
									decimal valdevise = 0;								//Récupération de la valeur du règlement en devise
									if (LigneInfo[10] != "")
										valdevise = StringSQL.SQLToDecimal(LigneInfo[10].Replace(',', '.'));						//Récupération de la valeur du règlement
									
									TModReg modreg = null;
									// Payments are reused by position, the same way as details.
									if (ligvte.No_Interne != "")
									{
										if (cptreg < ligvte.ModRegs.Count)
										{
											modreg = ligvte.ModRegs[cptreg];
										}
										else
										{
											modreg = new TModReg();
											AjoutObjet = true;
										}
									}
									else if (ligvte.No_Interne == "")
									{
										modreg = new TModReg();
										AjoutObjet = true;
									}
									
									// The payment type is matched case-insensitively, since both
									// sides are lower-cased. An unknown type sets an error, but
									// the run goes on and the loading below uses whatever
									// No_Reglement the payment already holds.
									SQLDirectReader readerReglement = new SQLDirectReader(ctx.Pool, string.Format(@"SELECT no_reglement FROM reglement WHERE lower(type_reg) = '{0}'", typereg.Replace("'", "''")));
									readerReglement.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
									{	//Recherche du no_reglement
										if (SqlDataResult.DataReader.Read())
											modreg.No_Reglement = SqlDataResult.DataReader.GetString(0);
										else
										{
											OutArgs.IsError = true;
											OutArgs.Message = LoadPack.StringFormat("Mode de règlement {0} inconnue", typereg);
										}
									};
									readerReglement.Execute(ctx.ProgressTraitment);
									
									// The payment settings are loaded for the sale date, after the
									// number has been resolved above.
									SQLDirectReader readerChargeReglement = new SQLDirectReader(ctx.Pool);
									readerChargeReglement.RawTraitement += delegate(SQLDirectReader Reader)
									{	TReglement reg = TReglement.CreateOnReglement(modreg.No_Reglement, datevte, Reader);
										modreg.SetReglement(reg);
									};
									readerChargeReglement.Execute(ctx.ProgressTraitment);
									
									modreg.Date_Dif = date_dif;
									modreg.Rg = rg;
									modreg.ValeurDevise = valdevise;
									modreg.Quarantaine = TypeQuarantaine.NonDefinie;

									//Lecture du bon, s'il existe
									if (codebon.PadLeft(13, '0').Substring(0, 3) == _CodeDebBons)
									{
										SQLDirectReader readerBon = new SQLDirectReader(ctx.Pool);
										readerBon.RawTraitement += delegate(SQLDirectReader Reader)
										{	TBon _Bon = TBon.CreateOnCode(codebon, Reader);
											// A voucher that cannot be read is cleared instead of
											// being attached.
											if (_Bon.ReadOk())
												modreg.SetBonRetour(_Bon);
											else
												modreg.SetBonRetour(null);
										};
										readerBon.Execute(ctx.ProgressTraitment);
									}
									else
										modreg.SetBonRetour(null);
									if (AjoutObjet)
									{
										ligvte.ModRegs.Add(modreg);
										modreg.No_LigVte = ligvte.No_Interne;
									}
									cptreg++;
									break;
								}
							}
						}
						// The last sale of the file has no following header, so it is written
						// here. A true result ends the run.
						if (WriteLigVte(ctx, ligvte, cptdet, cptreg, datevte, code_magasin, no_magasin, caisse, OutArgs))
							return;

					}
				}
			}
			catch (Exception exc)
			{
				// The full exception text, stack trace included, becomes the task message.
				OutArgs.IsError = true;
				OutArgs.Message = exc.ToString();
			}
		}
		
		Dictionary<string, string> _Pays = new Dictionary<string, string>();		//Numéro de pays, clé le code Iso
		
		/// <summary>
		/// Returns true only when the sale does not balance, and Run then stops. A null sale, or a
		/// successful write, returns false.
		/// </summary>
		private bool WriteLigVte(ContexteReplicateur ctx, TLigVte ligvte, int cptDet, int cptReg, DateTime datevte, int code_magasin, string no_magasin, int caisse, CronTacheRunOutArgs OutArgs)
		{	if (ligvte != null)
			{	//Suppression des lignes vte qui n'existent pas
				// Stored details beyond the count seen in the file are no longer in the sale. They
				// are marked for deletion, quarantined and their amounts zeroed, so they drop out
				// of the balance below. For example, with 5 stored details and 3 in the file,
				// indices 3 and 4 are affected.
				if (cptDet < ligvte.DetVtes.Count)
				{	for (int i = cptDet; i < ligvte.DetVtes.Count; i++)
					{	TDetVte deltete = ligvte.DetVtes[i];
						deltete.MAJ = OpMaj.delete; deltete.NoMAJ = false;	//NoMAJ à false tout temps sinon erreur inter
						deltete.Quarantaine = TypeQuarantaine.ObjetProcram;
						deltete.QT_Vte = 0;
						deltete.PVT = 0;
					}
				}
				//Suppression des lignes règlement qui n'existent plus
				if (cptReg < ligvte.ModRegs.Count)
				{	for (int i = cptReg; i < ligvte.ModRegs.Count; i++)
					{	TModReg delmod = ligvte.ModRegs[i];
						// Extra payments are not marked for deletion. They are only quarantined
						// and zeroed, so they add nothing to the balance.
						delmod.Quarantaine = TypeQuarantaine.ObjetProcram;
						delmod.Rg = 0;
						delmod.ValeurDevise = 0;
					}
				}
				
				//Création du calcul des débits/crédits
				decimal cumtaxe = 0;
				// The balance compares the sum of the taxed totals with the sum of the payments
				// exactly. For example, details of 10.00 and 5.50 against a payment of 15.00 give
				// 15.50 against 15.00, so an error is raised and nothing is written.
				decimal cumreg = 0;
				foreach (TDetVte cvr in ligvte.DetVtes)
					cumtaxe += cvr.PVT;
				foreach (TModReg cmr in ligvte.ModRegs)
					cumreg += cmr.Rg;
				
				if (cumreg != cumtaxe)
				{
					OutArgs.IsError = true;
					OutArgs.Message = LoadPack.StringFormat("Erreur débit {0} à la date du {1:d} du magasin [MAG({2})] de la caisse {3} est déséquilibré ",
						ProcedureFormatage.PCode(ctx.UserParam, null, ligvte.N_Debit),
						datevte, code_magasin, caisse);
					return true;
				}
				
				//Contrôle de la validitée des dates de validitées des cartes en fonction de la date de la vente et de la date de validitée à importée
				ligvte.ListeControleCarte(ctx.ProgressTraitment, ctx.Pool, ctx.UserParam, ligvte.Carte, no_magasin, datevte);
				ligvte.CalCulCarte(ligvte.Carte, no_magasin, datevte);
				Instructions instruction = ligvte.InstructionWrite();
				// An empty instruction list sends no operation.
				if (instruction.Count > 0)
				{	Operation operation = new Operation()
					{
						Instructions = { instruction },
						No_Magasins = new string[] { no_magasin }
					};
					NoReturns _Return = operation.TraitementOperation(ctx, null, RepJob.OperationWay.CritereWay);
				}
			}
			return false;
		}
		
		/// <summary>
		/// The first six characters, lower-cased, must equal "ventes". Shorter names are compared
		/// whole and fail. For example, "VENTES0012.zip" passes and "vente" fails.
		/// </summary>
		private bool _ControleMapp(string fichier)
		{	return (fichier.Substring(0, Math.Min(6, fichier.Length)).ToLower() == "ventes");
		}
		
		//Suppression du dossier de travail et de son contenu
		private void DeleteDossier(string chemindetravail)
		{
			// The recursive flag removes the folder together with everything in it.
			Directory.Delete(chemindetravail, true);
		}
		
		protected string ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
		{
			// Keeps at most Taille characters. A value already shorter is returned unchanged.
			return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
		}
	}
}
