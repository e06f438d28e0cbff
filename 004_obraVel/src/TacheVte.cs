/*
 * Imports pipe-separated sale lines into the database through the replicator, then recomputes the
 * affected days. Run copies matching files from an FTP server or a local folder into a working
 * folder named after the licence, expands any zip files there, and can archive the result. It
 * groups each file's vte lines by Magasin and date, then by ticket, and writes entvte headers,
 * ligvte lines, details and payments. _DicMapp is rebuilt at the start of each run and read while
 * parsing. Text passed to Message and MessageErr is gathered in one buffer and returned through
 * OutArgs.Message.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using GestionBase.ClassWrite;

using ICSharpCode.SharpZipLib.Zip;

using LoadResources;

using NetworkLayer.Utilitaires;

using ralrifen_Referencier.Common;

using norroZo.Utilitaire;

using RepCommon;

using RepGestionBase.Replication;

using RepGestionSQL;
using InstructionWrite = RepGestionBase.Replication.Instructions;

using TemplateObjet;

#endregion

namespace obraVel {
	/// <summary>
	/// Cron task driven by a CronArgsVte configuration held in _Configuration; the whole import
	/// happens in Run.
	/// </summary>
	public class TacheVte : CronTacheWithArgs<CronArgsVte> {
		/// <summary>
		/// Any exception reaching the outer catch sets IsError and appends the exception text, so
		/// later steps such as source deletion and working-folder removal are skipped for that run.
		/// </summary>
		protected override void Run(RepGestionBase.ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs) {
			OutArgs.IsError = false;
			try {
				_DicMapp.Clear();
				foreach (CronArgsPririfen.MapMagasin Mag in _Configuration.MappingMagasin) {
					try {
						// Add throws on a duplicate key and the empty catch swallows it, so the
						// first mapping for a given key is kept.
						_DicMapp.Add(Mag.Mapping.Trim().ToLower(), Mag);
					} catch {
					}
				}

				Dictionary<string, string> DictionnaireFichiers = new Dictionary<string, string>();
				string chemindetravail = Environment.CurrentDirectory + "\\TempImport-" + ctx.Daemon.Licence.Name;
				DirectoryInfo DossierBase = null;

				if (Directory.Exists(chemindetravail)) {
					DossierBase = new DirectoryInfo(chemindetravail);
					DeleteDossier(chemindetravail);
					DossierBase.Create();
				} else {
					DossierBase = Directory.CreateDirectory(chemindetravail);
				}

				// An empty host means URL.Path names a local folder instead of an FTP location.
				if (_Configuration.URL.Host != "") {
					FtpClient ftpclient = new FtpClient(ctx.Daemon.Config.Proxy) {
						URL = _Configuration.URL
					};
					ftpclient.Login(ctx.ProgressTraitment);
					try {
						string[] filelist = ftpclient.GetFileList(ctx.ProgressTraitment);

						foreach (string nomfich in filelist) {
							string fichier = nomfich;
							// A name is fetched only once, and only if _ControleMapp accepts it.
							if (!DictionnaireFichiers.ContainsKey(fichier) && _ControleMapp(fichier)) {
								DictionnaireFichiers.Add(fichier, "");
								ftpclient.Download(ctx.ProgressTraitment, fichier, chemindetravail + "\\" + fichier);
							}
						}
					} finally {
						// Runs even when listing or downloading throws, so the connection is
						// always closed before the exception reaches the outer catch.
						ftpclient.Close();
					}
				} else {
					// This rewrites the configured path in place, turning slashes into backslashes
					// and dropping a trailing one, so the same normalized path is reused at
					// deletion time.
					_Configuration.URL.Path = _Configuration.URL.Path.Replace('/', '\\').TrimEnd('\\');
					DirectoryInfo directory = new DirectoryInfo(_Configuration.URL.Path);

					FileInfo[] fil = directory.GetFiles();

					foreach (FileInfo f in fil) {
						if (!DictionnaireFichiers.ContainsKey(f.Name) && _ControleMapp(f.Name)) {
							DictionnaireFichiers.Add(f.Name, "");
							// Overwrite is on; because the folder was just recreated, a clash can
							// only come from the same name within one run, which the dictionary
							// already prevents.
							f.CopyTo(chemindetravail + "\\" + f.Name, true);
						}
					}
				}

				foreach (string nomfich in DictionnaireFichiers.Keys) {
					string fichier = nomfich;
					// The test looks for .ZIP anywhere in the upper-cased name, not only at its
					// end.
					if (fichier.ToUpper().IndexOf(".ZIP") >= 0) {
						FileInfo ZipFichier = new FileInfo(chemindetravail + "\\" + fichier);
						using (FileStream zipstream = new FileStream(chemindetravail + "\\" + fichier, FileMode.Open)) {
							using (ZipSecurizedArchiveReader extracteur = new ZipSecurizedArchiveReader(zipstream)) {
								extracteur.SansDossier = true;
								extracteur.Password = null;//<--uniquement si recu et envoyé en ZIP
								extracteur.ExpandTo(chemindetravail);
							}
						}
						// The zip is removed after extraction so that only its contents are
						// archived and parsed.
						ZipFichier.Delete();
					}
				}

				List<string> FichiersSource = new List<string>(DictionnaireFichiers.Keys);
				DictionnaireFichiers.Clear();
				// Only top-level files are listed; directories are skipped.
				foreach (FileSystemInfo mafile in DossierBase.GetFileSystemInfos()) {
					if ((mafile.Attributes & FileAttributes.Directory) == FileAttributes.Directory) continue;

					DictionnaireFichiers.Add(mafile.Name, "");
				}

				// The archive receives the working folder's files after extraction, under their
				// own names and without a password.
				if (_Configuration.Archive) {
					string dossierArchive = "";

					if (_Configuration.CheminArchive != "")
						dossierArchive = _Configuration.CheminArchive.Replace('/', Path.DirectorySeparatorChar);
					else
						dossierArchive = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "Archive-" + ctx.Daemon.Licence.Name;

					if (!Directory.Exists(dossierArchive)) {
						DirectoryInfo Archive = Directory.CreateDirectory(dossierArchive);
						Message(LoadPack.StringFormat("Création du dossier {0}", dossierArchive));
					}

					// The sortable s format contains colons, which Windows file names cannot hold,
					// so they become dots.
					string NomArchive = dossierArchive.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + LoadPack.StringFormat("Archive-{0:s}.zip", DateTime.Now).Replace(':', '.');
					Message(LoadPack.StringFormat("Création de l'archive : {0}", NomArchive));
					// OpenOrCreate lets an archive whose name already exists be opened rather than
					// causing a failure.
					using (FileStream zipstream = new FileStream(NomArchive, FileMode.OpenOrCreate)) {
						using (ZipSecurizedArchive outarchive = new ZipSecurizedArchive(zipstream)) {
							outarchive.Password = null;
							foreach (string file in DictionnaireFichiers.Keys) {
								outarchive.AddFile(chemindetravail.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + file.ToLower(), file);
							}
						}
					}
				}

				InfoTable membre = ctx.Pool.BaseSchema.ReturnObject("membre");
				DescriptionChamp desc_membre_nom = membre.Champs.ReturnObject("nom");

				foreach (string nomficchier in DictionnaireFichiers.Keys) {
					// Groups are rebuilt per file, keyed by Magasin and date token, so a file
					// yields at most one EntVente per pair.
					Dictionary<string, EntVente> Vente = new Dictionary<string, EntVente>();

					StreamReader SR = new StreamReader(chemindetravail + "\\" + nomficchier);
					try {
						while (!SR.EndOfStream) {
							string ligne = SR.ReadLine();
							// Token positions: 1 Magasin, 3 line type, 4 ticket, 5 date, 7 code, 8
							// quantity, 9 unit price, 10 discount. A line with fewer than four
							// tokens throws and ends the whole run.
							List<String> Tokens = ralrifen_Referencier.EDI.LecteurFile.AvSplit(ligne, TSeparateur.Pipe);
							string TypeLigne = Tokens[3];
							if (TypeLigne.ToLower() != "vte")
								continue;

							// caisse is always 0 here, so every EntVente holds a single EntCaisse
							// keyed 0.
							int caisse = 0;
							string Magasin = Tokens[1];
							string NoTicket = Tokens[4];
							string DateTicket = Tokens[5];
							string Code = Tokens[7];
							string qte = Tokens[8];
							string pvu = Tokens[9];
							string remise = Tokens[10];

							string keyEntVente = string.Format("{0}-{1}", Magasin, DateTicket);
							if (!Vente.ContainsKey(keyEntVente)) {

								// The store code is trimmed and lowercased like the map keys.
								// Lines whose store is unknown are skipped, and the error is
								// logged once per line, not once per store.
								if (!_DicMapp.ContainsKey(Magasin.Trim().ToLower())) {
									MessageErr(LoadPack.StringFormat("Magasin {0} inconnu", Magasin));
									continue;
								}
								EntVente entvte = new EntVente();

								entvte.No_Magasin = _DicMapp[Magasin.Trim().ToLower()].No_Magasin;
								entvte.Date_Vte = DeFormatDate(DateTicket);

								EntCaisse ecaisse = new EntCaisse();
								ecaisse.Caisse = caisse;
								entvte.DCaisse.Add(caisse, ecaisse);

								Vente.Add(keyEntVente, entvte);
							}
							// Each new ticket bumps MaxDebit and shifts it left 14 bits, leaving
							// the low 14 bits free; the third ticket of a group gets 3 << 14 =
							// 49152.
							if (!Vente[keyEntVente].DCaisse[caisse].ListDebit.ContainsKey(NoTicket)) {
								DebitVente dvte = new DebitVente();
								Vente[keyEntVente].DCaisse[caisse].MaxDebit++;
								dvte.N_Debit = Vente[keyEntVente].DCaisse[caisse].MaxDebit << 14;
								Vente[keyEntVente].DCaisse[caisse].ListDebit.Add(NoTicket, dvte);
							}

							DetailVente detvte = new DetailVente();
							detvte.Ean13 = Code;
							// Quantities are negated and unit prices made positive, so a line with
							// quantity 2 and price 12.50 gives Qte -2 and, with discount .00, PVT
							// -25.
							detvte.Qte = Convert.ToInt32(qte) * -1;
							detvte.PVU = Math.Abs(StringSQL.SQLToDecimal(pvu));
							// Only the literal string .00 skips the subtraction; a discount of
							// 1.00 in the example above would give PVT -26, the same as
							// subtracting zero would.
							if (remise == ".00") {
								detvte.PVT = detvte.PVU * Convert.ToDecimal(detvte.Qte);
							} else {
								detvte.PVT = detvte.PVU * Convert.ToDecimal(detvte.Qte) - StringSQL.SQLToDecimal(remise);
							}
							Vente[keyEntVente].DCaisse[caisse].ListDebit[NoTicket].ListDetail.Add(detvte);
							Vente[keyEntVente].DCaisse[caisse].ListDebit[NoTicket].Total += detvte.PVT;
						}
					} finally {
						// The reader is closed even if a token is missing or a number fails to
						// parse.
						SR.Close();
					}

					foreach (EntVente entvte in Vente.Values) {
						// Tax groups are cached per EntVente because CreateOnGroupe_Taxe is given
						// that group's date and Magasin.
						Dictionary<string, LGroupe_Taxe> DicGrpTaxe = new Dictionary<string, LGroupe_Taxe>();

						foreach (EntCaisse ec in entvte.DCaisse.Values) {
							if (ec.ListDebit.Count > 0) {
								// Code_Magasin is only needed for messages and TLigVte headers, so
								// it is fetched once a caisse has at least one ticket.
								entvte.Code_Magasin = Convert.ToInt32(DonneeMoiLeNoDe(ctx.ProgressTraitment, ctx.SqlConnection, String.Format("SELECT code_magasin " + "FROM magasin " + "WHERE no_magasin = '{0}'", entvte.No_Magasin)));

								SQLDirectReader entvteCmd = new SQLDirectReader(ctx.SqlConnection, String.Format("SELECT no_entvte, cloture " + "FROM entvte " + "WHERE no_magasin = '{0}' " + "AND caisse = '{1}' " + "AND date_vte = '{2}' ", entvte.No_Magasin, ec.Caisse, StringSQL.FormatSQLDate(entvte.Date_Vte)));
								entvteCmd.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
									string vNoEntVte = "";
									// An existing header is reused even when it is marked cloture;
									// that case only adds an error message.
									if (SqlDataResult.DataReader.Read()) {
										vNoEntVte = SqlDataResult.DataReader.GetString(0);
										if (SqlDataResult.DataReader.GetBoolean(1)) {
											MessageErr(LoadPack.StringFormat("Journée de vente du {0:d} du magasin [MAG({1})] de la caisse {2} est clôturée ", entvte.Date_Vte, entvte.Code_Magasin, ec.Caisse));
										}
									}
									// Without a header, one is inserted through the replicator for
									// this Magasin and its internal number is read back from the
									// returned numbers.
									if (vNoEntVte == "") {
										InstructionInsert insertEntvte = new InstructionInsert("entvte", new Field("no_magasin", entvte.No_Magasin), new Field("caisse", ec.Caisse), new Field("date_vte", entvte.Date_Vte), new Field("libelle", LoadPack.Translate("Importation des ventes")));
										NoReturns retourNo = SendToReplicateur(ctx, insertEntvte, entvte.No_Magasin);
										vNoEntVte = retourNo.ReturnNo_Interne("entvte");
									}
									ec.No_EntVte = vNoEntVte;
								};
								entvteCmd.Execute(ctx.ProgressTraitment);

								string no_pays = DonneeMoiLeNoDe(ctx.ProgressTraitment, ctx.SqlConnection, String.Format("SELECT no_pays " + "FROM magasin " + "WHERE no_magasin = '{0}'", entvte.No_Magasin));

								foreach (DebitVente debitsvtes in ec.ListDebit.Values) {
									string no_ligvte = DonneeMoiLeNoDe(ctx.ProgressTraitment, ctx.SqlConnection, String.Format("SELECT no_ligvte " + "FROM ligvte " + "WHERE no_entvte = '{0}' " + "AND n_debit & {2} = '{1}'", ec.No_EntVte, debitsvtes.N_Debit, -16384L));
									if ((no_ligvte != "" && _Configuration.ModifVte) || no_ligvte == "") {

										// Index cursors into the existing line's DetVtes and
										// ModRegs, so incoming details overwrite stored ones in
										// order.
										int IDetDevte = 0;
										int IModReg = 0;

										LGroupe_Taxe gtaxe = null;
										TLigVte ligvte = null;

										if (no_ligvte != "" && _Configuration.ModifVte) {
											SQLDirectReader vteCmd = new SQLDirectReader(ctx.SqlConnection);
											vteCmd.RawTraitement += delegate(SQLDirectReader Reader) {
												ligvte = TLigVte.CreateOnLigVte(no_ligvte, no_pays, new TLigVte.TInfoEntete(entvte.Date_Vte, entvte.No_Magasin, ec.Caisse, entvte.Code_Magasin, NoProfil), new TLigVte.TOptionMaj(false, false, ctx.UserParam.Comportement.RbRemise, ctx.UserParam.Comportement.DateDActivation, ctx.UserParam.Comportement.TailleDecimal), Reader);
											};
											vteCmd.Execute(ctx.ProgressTraitment);
											// Marks the loaded line as a modification so
											// InstructionWrite can treat it as an update of an
											// existing debit.
											ligvte.ModificationDebit = true;
										} else {
											ligvte = new TLigVte(new TLigVte.TInfoEntete(entvte.Date_Vte, entvte.No_Magasin, ec.Caisse, entvte.Code_Magasin, NoProfil), new TLigVte.TOptionMaj(false, false, ctx.UserParam.Comportement.RbRemise, ctx.UserParam.Comportement.DateDActivation, ctx.UserParam.Comportement.TailleDecimal));
										}

										ligvte.No_EntVte = ec.No_EntVte;
										ligvte.N_Debit = (debitsvtes.N_Debit + ctx.Daemon.Environment.NUR).ToString();
										ligvte.No_Vendeur = _Configuration.No_Vendeur;

										foreach (DetailVente detvente in debitsvtes.ListDetail) {
											bool isNew = false;
											if (detvente.Ean13 != "") {
												SQLDirectReader codebarreCmd = new SQLDirectReader(ctx.SqlConnection, String.Format("SELECT co.no_code, m.no_groupe_taxe, c.no_critmod, a.no_article " + "FROM code AS co " + "LEFT JOIN critcode AS cc ON(cc.no_code = co.no_code) " + "LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) " + "LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) " + "LEFT JOIN article AS a ON(a.no_libtaille = cc.no_libtaille AND a.no_critmod = cc.no_critmod AND a.no_magasin = '{3}') " + "WHERE co.code = '{0}' " + "AND (co.type = '{1}' OR co.type = '{2}')", detvente.Ean13.Replace("'", "''"), 1, 0, entvte.No_Magasin));
												codebarreCmd.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
													// A row counts as found only when no_critmod is
													// present; no_groupe_taxe and no_article may still
													// be NULL and keep their defaults.
													if (SqlDataResult.DataReader.Read() && !SqlDataResult.DataReader.IsDBNull(2)) {
														if (!SqlDataResult.DataReader.IsDBNull(1)) {
															detvente.No_Groupe_Taxe = SqlDataResult.DataReader.GetString(1);
														}
														detvente.No_CritMod = SqlDataResult.DataReader.GetString(2);
														if (!SqlDataResult.DataReader.IsDBNull(3)) {
															detvente.No_Article = SqlDataResult.DataReader.GetString(3);
														}
													} else {
														// A code that is not found, or that has no criteria,
														// clears the EAN, and the detail then falls back to
														// the configured sub-family with nil article and
														// criteria.
														detvente.Ean13 = "";
													}
												};
												codebarreCmd.Execute(ctx.ProgressTraitment);

												if (detvente.No_Groupe_Taxe != "") {
													if (DicGrpTaxe.ContainsKey(detvente.No_Groupe_Taxe)) {
														gtaxe = DicGrpTaxe[detvente.No_Groupe_Taxe];
													} else {
														SQLDirectReader groupetaxeCmd = new SQLDirectReader(ctx.SqlConnection);//<--la fonction initialiser fait la requete par defaut
														groupetaxeCmd.RawTraitement += delegate(SQLDirectReader Reader) {
															gtaxe = LGroupe_Taxe.CreateOnGroupe_Taxe(detvente.No_Groupe_Taxe, entvte.Date_Vte, entvte.No_Magasin, Reader);
														};
														groupetaxeCmd.Execute(ctx.ProgressTraitment);

														DicGrpTaxe.Add(detvente.No_Groupe_Taxe, gtaxe);
													}
												}
											}

											TDetVte detDevte = null;
											if ((no_ligvte != "" && _Configuration.ModifVte)) {
												// Once incoming details outnumber the stored ones,
												// new TDetVte objects are created and appended.
												if (IDetDevte >= ligvte.DetVtes.Count) {
													detDevte = new TDetVte();
													isNew = true;
												} else {
													detDevte = ligvte.DetVtes[IDetDevte];
												}
											} else if (no_ligvte == "") {
												detDevte = new TDetVte();
												isNew = true;
											} else {
												continue;
											}

											// An empty EAN, either given empty or cleared by the
											// lookup, books the detail under the configured
											// sub-family, using that sub-family's tax group.
											if (detvente.Ean13 == "") {

												// DonneeMoiLeNoDe returns %nil% for a NULL group and
												// an empty string for no row; either value is also
												// used as a cache key.
												string no_groupe_taxe = DonneeMoiLeNoDe(ctx.ProgressTraitment, ctx.SqlConnection, String.Format("SELECT no_groupe_taxe FROM sous_famille WHERE no_sous_famille = '{0}'", _Configuration.No_Sous_Famille));

												if (DicGrpTaxe.ContainsKey(no_groupe_taxe)) {
													gtaxe = DicGrpTaxe[no_groupe_taxe];
												} else {
													SQLDirectReader groupetaxeCmd = new SQLDirectReader(ctx.SqlConnection);//<--la fonction initialiser fait la requete par defaut
													groupetaxeCmd.RawTraitement += delegate(SQLDirectReader Reader) {
														gtaxe = LGroupe_Taxe.CreateOnGroupe_Taxe(no_groupe_taxe, entvte.Date_Vte, entvte.No_Magasin, Reader);
													};
													groupetaxeCmd.Execute(ctx.ProgressTraitment);

													DicGrpTaxe.Add(no_groupe_taxe, gtaxe);
												}

												detDevte.No_Sous_Famille = _Configuration.No_Sous_Famille;
												detDevte.No_Article = "%nil%";
												detDevte.No_Critmod = "%nil%";
											} else {

												detDevte.Code = detvente.Ean13;
												detDevte.No_Article = detvente.No_Article;
												detDevte.No_Critmod = detvente.No_CritMod;
											}

											detDevte.Quarantaine = TypeQuarantaine.Normal;
											detDevte.Heure = detvente.Heure;
											detDevte.No_Vendeur = _Configuration.No_Vendeur;
											detDevte.PAMP = detvente.Pamp;
											detDevte.PV = detvente.PVU;
											detDevte.QT_Vte = detvente.Qte;
											detDevte.TypeVente = TTypeVente.Normal;
											detDevte.PVT = detvente.PVT;
											detDevte.SetTaxes(gtaxe.Taxes);
											detDevte.Quarantaine = TypeQuarantaine.Normal;

											// With SansModifStock set, details are written with
											// MajSansStock instead of the default update mode.
											if (_Configuration.SansModifStock)
												detDevte.MAJ = OpMaj.MajSansStock;
											if (isNew) {
												ligvte.DetVtes.Add(detDevte);
												// The link is set after the detail is added;
												// existing details keep the link they already have.
												detDevte.No_LigVte = ligvte.No_Interne;
											}
											IDetDevte++;
										}

										TModReg modReg = null;
										if ((no_ligvte != "" && _Configuration.ModifVte)) {
											if (IModReg >= ligvte.ModRegs.Count) {
												modReg = new TModReg();
											} else {
												modReg = ligvte.ModRegs[IModReg];
											}
										} else {
											modReg = new TModReg();
										}

										// Every ticket gets one payment, using the first reglement
										// of type rg that the query returns.
										modReg.No_Reglement = DonneeMoiLeNoDe(ctx.ProgressTraitment, ctx.SqlConnection, String.Format("SELECT no_reglement FROM reglement WHERE type_reg = '{0}'", "rg"));

										SQLDirectReader reglementCmd = new SQLDirectReader(ctx.SqlConnection);
										reglementCmd.RawTraitement += delegate(SQLDirectReader Reader) {
											TReglement mereg = TReglement.CreateOnReglement(modReg.No_Reglement, entvte.Date_Vte, Reader);
											modReg.SetReglement(mereg);
										};
										reglementCmd.Execute(ctx.ProgressTraitment);
										// The payment carries the ticket total; currency value is
										// zero and no deferred date is used.
										modReg.Date_Dif = DateTime.MinValue;
										modReg.Rg = debitsvtes.Total;
										modReg.ValeurDevise = 0;
										modReg.Quarantaine = TypeQuarantaine.Normal;//<--doit toujours être normal

										// Only a new payment is appended; a reused stored one is
										// already in ModRegs.
										if (IModReg >= ligvte.ModRegs.Count) ligvte.ModRegs.Add(modReg);
										modReg.No_LigVte = ligvte.No_Interne;//<--modification depuis la version 4 des instructions (no_lien est devenu no_lig_vte) : anticipation sur la prochaine version des instructions dont no_interne sera regénéré à chaque mise à jour
										IModReg++;

										// Stored details beyond those just written are kept but
										// marked Supprime with zero quantity and total, so a
										// shorter resent ticket cancels its extra lines without
										// stock changes.
										if (IDetDevte < ligvte.DetVtes.Count) {
											for (int i = IDetDevte; i < ligvte.DetVtes.Count; i++) {
												TDetVte detDevte = ligvte.DetVtes[i];
												detDevte.MAJ = OpMaj.MajSansStock;
												detDevte.NoMAJ = false;
												detDevte.Quarantaine = TypeQuarantaine.Supprime;
												detDevte.QT_Vte = 0;
												detDevte.PVT = 0;
											}
										}

										// Likewise, stored payments past the first are marked
										// Supprime and zeroed.
										if (IModReg < ligvte.ModRegs.Count) {
											for (int i = IModReg; i < ligvte.ModRegs.Count; i++) {
												modReg = ligvte.ModRegs[i];
												modReg.Quarantaine = TypeQuarantaine.Supprime;
												modReg.Rg = 0;
												modReg.ValeurDevise = 0;
											}
										}

										InstructionWrite ins = ligvte.InstructionWrite();
										// Nothing is sent when the line produced no instructions.
										if (ins.Count > 0) SendToReplicateur(ctx, ins, entvte.No_Magasin);

										decimal TotalDetVte = 0;
										decimal TotalModReg = 0;
										foreach (TDetVte det in ligvte.DetVtes) {
											TotalDetVte += det.PVT;
										}
										foreach (TModReg mod in ligvte.ModRegs) {
											TotalModReg += mod.Rg;
										}

										// Details and payments should both sum to the ticket
										// total; a mismatch, such as one left by a deleted detail,
										// is only logged and does not stop the run.
										if (TotalModReg != TotalDetVte) {
											MessageErr(LoadPack.StringFormat("Erreur débit {0} à la date du {1:d} du magasin [MAG({2})] de la caisse {3} est déséquilibré ", ProcedureFormatage.PCode(ctx.UserParam, null, ligvte.N_Debit), entvte.Date_Vte, entvte.Code_Magasin, ec.Caisse));
										}
									}

									ctx.ProgressTraitment.Stats.CurrentNbMade++;
								}

								// After all tickets of a caisse, the day is recomputed for that
								// Magasin, date and caisse only.
								ParameCaisse pac = new ParameCaisse();
								pac.DateDeb = entvte.Date_Vte;
								pac.DateFin = entvte.Date_Vte;
								List<string> myList = new List<string>();
								myList.Add(entvte.No_Magasin);
								pac.ListMagasin = myList;
								pac.CaisseDeb = ec.Caisse;
								pac.CaisseFin = ec.Caisse;
								pac.AllCaisse = false;
								pac.OptionAuto = ParameCaisse.TOptionAuto.EMLaPlaceNonExistant;
								pac.No_SousFamille = _Configuration.No_Sous_Famille;
								List<Int32> magasinselectionnee = new List<int>();
								pac.ListMagasinTra = magasinselectionnee;
								pac.Retour = true;
								if (_Configuration.ForceMAJ) {
									pac.OptionAuto = ParameCaisse.TOptionAuto.EMLaPlaceNonExistant;
								} else {
									pac.OptionAuto = ParameCaisse.TOptionAuto.EnLocal;
								}

								norteRo.Metier.Mouvement.MAJJournee met_maj = new norteRo.Metier.Mouvement.MAJJournee(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection, pac);
								met_maj.MettreAJour();
							}
						}
					}
				}

				//nettoyage des imports en fonction de la Configuration dans le FTP ou documment d'origine
				if (_Configuration.Suppression) {
					// Source files are deleted only after every file was processed, because any
					// earlier exception jumps to the catch.
					if (_Configuration.URL.Host != "") {
						FtpClient ftpclient = new FtpClient(ctx.Daemon.Config.Proxy);
						ftpclient.URL = _Configuration.URL;
						ftpclient.Login(ctx.ProgressTraitment);
						try {
							foreach (string nomfich in FichiersSource) {
								string fichier = nomfich;
								ftpclient.DeleteRemoteFile(ctx.ProgressTraitment, fichier);
							}
						} finally {
							ftpclient.Close();
						}
					} else {
						_Configuration.URL.Path = _Configuration.URL.Path.Replace('/', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
						foreach (string nomfich in FichiersSource) {
							string fichier = nomfich;
							// Deletes by the fetched names, so a zip's source is removed, not its
							// extracted entries.
							File.Delete(_Configuration.URL.Path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + fichier);
						}
					}
				}

				// This delete is not recursive, so it needs the working folder to hold files only.
				DeleteDossier(DossierBase);//Suppression du dossier de travail.

				OutArgs.Message = message.ToString();
			} catch (Exception Exc) {
				OutArgs.IsError = true;
				OutArgs.Message = message.ToString() + "\n" + Exc.ToString();
			}
		}

		/// <summary>
		/// Reads the first eight characters as year (4), month (2) and day (2); a shorter string or
		/// non-digits throw.
		/// </summary>
		private DateTime DeFormatDate(String date) {
			return new DateTime(Convert.ToInt32(date.Substring(0, 4)), Convert.ToInt32(date.Substring(4, 2)), Convert.ToInt32(date.Substring(6, 2)));
		}

		/// <summary>
		/// Errors and information share one buffer, which Run returns as the task message.
		/// </summary>
		private void MessageErr(String Donnee) {
			message.AppendLine(Donnee);
		}

		private void Message(String Donnee) {
			message.AppendLine(Donnee);
		}

		//Fonction de suppression d'un dossier et de ses fichiers
		private void DeleteDossier(DirectoryInfo directory) {
			// Files are removed first because DirectoryInfo.Delete without recursion requires an
			// empty directory.
			foreach (FileInfo fil in directory.GetFiles()) {
				fil.Delete();
			}
			directory.Delete();
		}

		/// <summary>
		/// Accepts a name when its first ten characters, lowercased, equal mvtstyleco; because the
		/// test runs inside the mapping loop, an empty MappingMagasin rejects every file.
		/// </summary>
		private bool _ControleMapp(String fichier) {
			bool fichiervalid = false;
			foreach (CronArgsPririfen.MapMagasin Mag in _Configuration.MappingMagasin)
				if (fichier.Substring(0, Math.Min(10, fichier.Length)).ToLower() == "mvtstyleco") {
					fichiervalid = true;
					break;
				}
			return fichiervalid;
		}

		private void DeleteDossier(string chemindetravail) {
			// Recursive delete, used to clear a leftover working folder at the start of a run.
			Directory.Delete(chemindetravail, true);
		}

		/// <summary>
		/// Cuts a value to the field's Taille; with Taille 5, abcdefg becomes abcde, and shorter
		/// values are returned unchanged.
		/// </summary>
		protected string ALaBonneTaille(string Donnne, DescriptionChamp DChamp) {
			return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
		}

		/// <summary>
		/// Returns the first column of the first row: %nil% when it is NULL, an empty string when
		/// there is no row. Callers test for the empty string to detect a missing row.
		/// </summary>
		public string DonneeMoiLeNoDe(ProgressTraitment Source, IDbConnection SqlConnection, string SQL) {
			SQLDirectReader vteCmd = new SQLDirectReader(SqlConnection, SQL);
			string no = "";
			vteCmd.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult) {
				if (SqlDataResult.DataReader.Read()) {
					if (SqlDataResult.DataReader.IsDBNull(0)) no = "%nil%"; else no = SqlDataResult.DataReader.GetString(0);
				} else {
					no = "";
				}
			};
			vteCmd.Execute(Source);
			return no;
		}

		/// <summary>
		/// Wraps a batch of instructions in one Operation scoped to a single Magasin and returns
		/// the numbers it assigns.
		/// </summary>
		private NoReturns SendToReplicateur(RepGestionBase.ContexteReplicateur ctx, Instructions ins, string No_Magasin) {
			Operation ope = new Operation();
			ope.Instructions.Add(ins);
			ope.No_Magasins = new string[] { No_Magasin };
			return ope.TraitementOperation(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection);
		}

		private NoReturns SendToReplicateur(RepGestionBase.ContexteReplicateur ctx, Instruction ins, string No_Magasin) {
			Operation ope = new Operation();
			ope.Instructions.Add(ins);
			ope.No_Magasins = new string[] { No_Magasin };
			return ope.TraitementOperation(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection);
		}

		/// <summary>
		/// Maps a trimmed, lowercased mapping key to its store mapping.
		/// </summary>
		private Dictionary<string, CronArgsPririfen.MapMagasin> _DicMapp = new Dictionary<string, CronArgsPririfen.MapMagasin>();
		private StringBuilder message = new StringBuilder();

		/// <summary>
		/// One Magasin and date from a file; DCaisse holds its caisse groups.
		/// </summary>
		private class EntVente {
			public DateTime Date_Vte = DateTime.MinValue;
			public string No_Magasin = "";
			public int Code_Magasin = 0;
			public string Magasin = "";

			public Dictionary<int, EntCaisse> DCaisse = new Dictionary<int, EntCaisse>();
		}

		/// <summary>
		/// MaxDebit counts the tickets seen so far and seeds their N_Debit; ListDebit is keyed by
		/// the ticket number token.
		/// </summary>
		private class EntCaisse {
			public int Caisse = 0;
			public long MaxDebit = 0;

			public string No_EntVte = "";
			public Dictionary<string, DebitVente> ListDebit = new Dictionary<string, DebitVente>();
		}

		/// <summary>
		/// N_Debit holds the counter shifted left 14 bits, before NUR is added.
		/// </summary>
		private class DebitVente {
			public long N_Debit = 0;

			public List<DetailVente> ListDetail = new List<DetailVente>();
			public decimal Total = 0;
		}

		/// <summary>
		/// The %nil% defaults stand when the barcode lookup finds no article or criteria.
		/// </summary>
		private class DetailVente {
			public String Ean13 = "";
			public decimal Pamp = 0;
			public decimal PVU = 0;
			public decimal PVT = 0;
			public int Qte = 0;
			public DateTime Heure = DateTime.MinValue;

			public string No_Sous_Famille = "";
			public string Sous_Famille = "";
			public string No_CritMod = "%nil%";
			public string No_Article = "%nil%";
			public string No_Groupe_Taxe = "";
		}
	}
}
