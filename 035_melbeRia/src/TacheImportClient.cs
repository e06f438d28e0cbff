/*
 * Imports client records from tab-separated text files into the membre, adresses, carte and photo
 * tables as a scheduled task. Run first loads the discount card types. It then gathers the input
 * files from an FTP server or a local folder into a per-licence temporary folder, expands any zip
 * archives there and reads every remaining file line by line. Each line is matched to an existing
 * member by card codes or mail, and is skipped when the database copy is at least as new as the
 * line's timestamp. Otherwise it is loaded into a TFamilleClient whose write instructions are run
 * and then stamped with that timestamp. Errors are gathered into OutArgs rather than stopping the
 * task, and the private helpers map codes to card types and cards, filter file names and cut text
 * to column width.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using logger;
using RepGestionSQL;
using RepCommon;
using RepCommon.TInstruction;
using RepGestionBase;
using RepGestionBase.Replication;
using NetworkLayer.Utilitaires;
using GestionBase.ClassWrite;
using torbeZo;
using GestionBase.ClassWrite.StuctureTable;
using LoadResources;
using norroZo.Utilitaire;
using GestionBase;
using ralrifen_Referencier;
using ralrifen_Referencier.EDI;
using ralrifen_Referencier.Common;
using IOLicence;
using norroZo;

namespace melbeRia
{
    /// <summary>
    /// Scheduled task whose Run method holds the whole import; _Configuration.URL chooses where the
    /// input files come from.
    /// </summary>
    public class TacheImportClient : CronTacheWithArgs<CronArgsImportClient>
    {
        /// <summary>
        /// Card types whose ActionCarte is Remise and which are not in quarantine, filled at the
        /// start of Run; RetourTypeCarte and RetourMotDePasse scan it in this order, so the first
        /// matching type wins.
        /// </summary>
        private List<TTypeCarte> _TypeCartes = new List<TTypeCarte>();

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            // Starts as success; any text appended to erreur later turns it to true, with the
            // accumulated text as message.
            OutArgs.IsError = false;
            StringBuilder erreur = new StringBuilder();
            try
            {
                Dictionary<String, String> ListeFic;
                Dictionary<String, TCarte> ListeCarte;
                // Numbers of card types read by the first query and consumed by the second reader.
                List<String> no_cartes = new List<string>();

                // Only types with quarantaine = 0 are considered; the first column is read as a
                // string.
                SQLDirectReader sqlread = new SQLDirectReader(ctx.SqlConnection, "SELECT no_typecarte FROM typecarte WHERE quarantaine = 0");

                sqlread.DatasTraitment +=
                    new SQLDirectReader.DataTraitmentEventHandler(
                        delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();
                                no_cartes.Add(SqlDataResult.DataReader.GetString(0));
                            }
                        });

                sqlread.Execute(ctx.ProgressTraitment);

                // A second reader with no SQL text: its RawTraitement handler receives the reader
                // itself so TTypeCarte.CreateTypeCarte can load each type through it. The first
                // Execute has already filled no_cartes by the time this one runs.
                sqlread = new SQLDirectReader(ctx.SqlConnection);

                sqlread.RawTraitement +=new SQLDirectReader.RawTraitementEventHandler(
                        delegate(SQLDirectReader Reader)
                        {
                            TTypeCarte tcarte;
                            foreach (String id_typecarte in no_cartes)
                            {
                                tcarte = TTypeCarte.CreateTypeCarte(id_typecarte, Reader);
                                if (tcarte.OptionCarte.ActionCarte == TypeCarte.Remise)
                                    _TypeCartes.Add(tcarte);
                            }
                        });

                sqlread.Execute(ctx.ProgressTraitment);

                ListeFic = new Dictionary<String, String>();
                // The working folder sits under the current directory and is named after the
                // licence, e.g. TempImport-X for licence X. An existing one is emptied by
                // DeleteDossier, which keeps the folder itself; otherwise it is created.
                String cheminTemp = Environment.CurrentDirectory + "\\TempImport-" + ctx.RepEnvironment.Daemon.Licence.Name;
                DirectoryInfo Di = null;
                if (Directory.Exists(cheminTemp))
                {
                    Di = new DirectoryInfo(cheminTemp);
                    DeleteDossier(cheminTemp);
                }
                else
                    Di = Directory.CreateDirectory(cheminTemp);

                // A non-empty host means the source is an FTP URL; an empty host means URL.Path
                // names a folder read directly from disk.
                if (_Configuration.URL.Host != "")
                {
                    FtpClient cfile = new FtpClient(ctx.RepEnvironment.Daemon.Config.Proxy);
                    cfile.URL = _Configuration.URL;
                    // Login comes before listing and downloads; Close runs in finally even if a
                    // download throws, and that exception then reaches the outer catch.
                    cfile.Login(ctx.ProgressTraitment);
                    try
                    {
                        String[] listeFichier = cfile.GetFileList(ctx.ProgressTraitment, "*.*");
                        foreach (String file in listeFichier)
                        {
                            // A name is downloaded once, and only if it is not this licence's own
                            // ClientPrivate file, which _ControleMapp rejects. Joining it to the
                            // temporary folder must also stay inside that folder, so a listed name
                            // such as ..\x is ignored. This listing is filtered only by *.*,
                            // unlike the local branch.
                            if (!ListeFic.ContainsKey(file) && _ControleMapp(file, ctx.RepEnvironment.Daemon.Environment.LicenceID) && EstDansDossier(cheminTemp, file))
                            {
                                ListeFic.Add(file, "");
                                cfile.Download(ctx.ProgressTraitment, file, cheminTemp + "\\" + file);
                            }
                        }
                    }
                    finally
                    {
                        cfile.Close();
                    }
                }
                else
                {
                    // Normalises the path, e.g. C:/in/ becomes C:\in, and writes it back into the
                    // configuration. Only files matching ClientPrivate*.* are taken, and copies
                    // overwrite any same-named file.
                    _Configuration.URL.Path = _Configuration.URL.Path.Replace('/', '\\').TrimEnd(new Char[] { '\\' });
                    var listeFichier = new DirectoryInfo(_Configuration.URL.Path).GetFiles("ClientPrivate*.*");
                    foreach (FileInfo file in listeFichier)
                    {
                        if (!ListeFic.ContainsKey(file.Name) && _ControleMapp(file.Name, ctx.RepEnvironment.Daemon.Environment.LicenceID))
                        {
                            ListeFic.Add(file.Name, "");
                            file.CopyTo(cheminTemp + "\\" + file.Name, true);
                        }
                    }
                }
                
                // ListeFic is only read in this loop, so archives can be deleted from disk without
                // changing the collection being enumerated.
                foreach (String fic in ListeFic.Keys)
                {
                    String file = fic;
                    // Case-insensitive test for .ZIP anywhere in the name, so a name like
                    // a.zip.txt also counts.
                    if (file.ToUpper().IndexOf(".ZIP") >= 0)
                    {
                        FileInfo zipSource = new FileInfo(cheminTemp + "\\" + file);
                        // The archive is expanded into the temporary folder with SansDossier set
                        // and no password; Close is in finally so a failed expansion still
                        // releases the reader before the stream is disposed.
                        using (FileStream fs = new FileStream(cheminTemp + "\\" + file, FileMode.Open))
                        {
                            ZipSecurizedArchiveReader zazr = new ZipSecurizedArchiveReader(fs);
                            zazr.SansDossier = true;
                            zazr.Password = null;
                            try
                            {
                                zazr.ExpandTo(cheminTemp);
                            }
                            finally
                            {
                                zazr.Close();
                            }
                        }
                        // Deleted after its stream is closed, so the folder scan below sees only
                        // extracted files and plain downloads.
                        zipSource.Delete();
                    }
                }

                // The list is rebuilt from what is actually on disk, because expansion can add
                // names that never appeared in the source listing.
                ListeFic.Clear();

                foreach (FileSystemInfo fs in Di.GetFileSystemInfos())
                {
                    // Sub-folders are skipped; only files are imported.
                    if ((fs.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        continue;

                    ListeFic.Add(fs.Name, "");
                }

                InfoTable IT;
                InfoTable ITAdresse;
                DescriptionChamp DChampInfoNom;
                DescriptionChamp DChampInfoPrenom;
                DescriptionChamp DChampInfoIdent;
                DescriptionChamp DChamprAdresse1;
                DescriptionChamp DChamprAdresse2;
                DescriptionChamp DChamprCP;
                DescriptionChamp DChamprVille;
                DescriptionChamp DChamprTel;
                DescriptionChamp DChamprMail;
                DescriptionChamp DChampInfoMotDePasse;

                // Column descriptions from the schema give the maximum sizes that ALaBonneTaille
                // enforces. Adresse3 reuses the adresse2 size, and the fax and both phone numbers
                // reuse tel1.
                IT = ctx.RepEnvironment.Daemon.SqlPool.BaseSchema.ReturnObject("membre");
                ITAdresse = ctx.RepEnvironment.Daemon.SqlPool.BaseSchema.ReturnObject("adresses");

                DChampInfoNom = IT.Champs.ReturnObject("nom");
                DChampInfoPrenom = IT.Champs.ReturnObject("prenom");
                DChampInfoIdent = IT.Champs.ReturnObject("ident");
                DChamprAdresse1 = ITAdresse.Champs.ReturnObject("adresse1");
                DChamprAdresse2 = ITAdresse.Champs.ReturnObject("adresse2");
                DChamprCP = ITAdresse.Champs.ReturnObject("code_postal");
                DChamprVille = ITAdresse.Champs.ReturnObject("ville");
                DChamprTel = IT.Champs.ReturnObject("tel1");
                DChamprMail = IT.Champs.ReturnObject("mail");
                DChampInfoMotDePasse = IT.Champs.ReturnObject("motdepasse");

                foreach (String file in ListeFic.Keys)
                {
                    //Fichier source du client temporere
                    using (StreamReader sr = new StreamReader(cheminTemp + "\\" + file, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            //liste des éléments du client a importé
                            String ligneEncours = sr.ReadLine();
                            // Everything for one line sits in this try. A bad line appends its
                            // text and the exception to erreur, and the loop goes on with the next
                            // line.
                            try
                            {
                                //liste des élément d'une ligne
                                List<string> liste = LecteurFile.AvSplit(ligneEncours, TSeparateur.Tab);

                                //Liste des cartes
                                List<string> lcode = new List<string>();

                                // Column 36 holds the card codes separated by commas; each is
                                // trimmed and stripped of leading zeros, so ' 00123' becomes
                                // '123'. The same stripping is applied to the codes stored on
                                // cards below.
                                foreach (String code in liste[36].Split(','))
                                    lcode.Add(code.Trim().TrimStart(new char[] { '0' }));

                                // Card type numbers already used by this line; a second card with
                                // the same type is reported and not loaded.
                                ListeCarte = new Dictionary<String, TCarte>();

                                StringBuilder sb = new StringBuilder();
                                sb.Append("SELECT m.no_membre, ");
                                sb.Append(TacheExportClient.ReadDate());
                                sb.Append("FROM membre AS m ");
                                sb.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                                sb.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                                sb.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                                // Finds members owning any of the codes, with ConditionCode adding
                                // its condition on the code alias co. TacheExportClient.ReadDate
                                // supplies the second select column, which the handler reads as a
                                // DateTime.
                                sb.AppendFormat("WHERE (co.code IN({0}) AND {1})", StringSQL.GenerationINCote(lcode), ConditionCode.RetourWhereClient("co"));
                                
                                // When column 18 contains an @, a second branch also matches by
                                // mail: lowercased, cut to the mail column size and with quotes
                                // doubled. UNION drops identical rows, so one member found both
                                // ways yields a single row.
                                if (liste[18].Trim() != "" && liste[18].Trim().IndexOf("@") >= 0)
                                {
                                    sb.Append(" UNION ");
                                    sb.Append("SELECT m.no_membre, ");
                                    sb.Append(TacheExportClient.ReadDate());
                                    sb.Append("FROM membre AS m ");
                                    sb.Append("LEFT JOIN carte AS c ON(c.no_membre = m.no_membre) ");
                                    sb.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) ");
                                    sb.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                                    sb.AppendFormat("WHERE m.mail = '{0}'", ALaBonneTaille(liste[18], DChamprMail).Trim().ToLower().Replace("'", "''"));
                                }

                                String no_membre = null;
                                DateTime datemaj = DateTime.MinValue;
                               
                                SQLDirectReader sqlMembre = new SQLDirectReader(ctx.SqlConnection, sb.ToString());
                                try
                                {
                                    sqlMembre.DatasTraitment +=
                                        new SQLDirectReader.DataTraitmentEventHandler(
                                            delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                            {
                                                // More than one row means the line matches several
                                                // members: the error is logged and the exception
                                                // aborts the read, and the catch below skips the
                                                // line. With exactly one row, no_membre and datemaj
                                                // identify the member; with none they stay null and
                                                // MinValue, which marks a new client.
                                                int i = 0;
                                                while (SqlDataResult.DataReader.Read())
                                                {
                                                    Reader.CancelCheck();
                                                    no_membre = SqlDataResult.DataReader.GetString(0);
                                                    datemaj = SqlDataResult.DataReader.GetDateTime(1);
                                                    i++;

                                                    if (i > 1)
                                                    {
                                                        erreur.AppendFormat("Erreur selection multiple de client : {0}\n", liste[36]);
                                                        throw new UEG_Exception(16777385, new object[] { liste[36] });
                                                    }
                                                }
                                            });

                                    sqlMembre.Execute(ctx.ProgressTraitment);
                                }
                                catch
                                {
                                    // Any failure of the lookup, including the multiple-match
                                    // case, skips just this line.
                                    continue;
                                }

                                // The stored date is formatted as SQL text and compared as a
                                // string with the line's timestamp in column 38; when the database
                                // is as new or newer, the line is skipped. The ordering only
                                // follows time if both sides share the FormatSQLDateTime layout.
                                if (datemaj != DateTime.MinValue && StringSQL.FormatSQLDateTime(datemaj).CompareTo(liste[38]) >= 0)
                                    continue;

                                TFamilleClient ficClient = null;

                                // Loads the existing family through the reader when a member was
                                // found, otherwise builds a new one; the code below treats an
                                // empty No_Interne as a new family.
                                SQLDirectReader sqlread1 = new SQLDirectReader(ctx.SqlConnection);
                                sqlread1.RawTraitement +=
                                    new SQLDirectReader.RawTraitementEventHandler(
                                    delegate(SQLDirectReader Reader)
                                    {
                                        if (no_membre != null)
                                        {
                                            ficClient = TFamilleClient.CreateFamilleClientToMembre(no_membre, Reader);
                                        }
                                        else
                                            ficClient = TFamilleClient.CreateFamilleClient();
                                    });

                                sqlread1.Execute(ctx.ProgressTraitment);

                                //Chargement du tMembre
                                ficClient.Membres[0].Nom = ALaBonneTaille(liste[1], DChampInfoNom);
                                // Names and identifier are cut to column size; the identifier from
                                // column 0 is lowercased first.
                                ficClient.Membres[0].Prenom = ALaBonneTaille(liste[2], DChampInfoPrenom);
                                ficClient.Membres[0].Ident = ALaBonneTaille(liste[0].ToLower(), DChampInfoIdent);
                                // Sexe falls back to 0 when column 5 is not a number. The numeric
                                // columns after it have no fallback, so a bad value fails the
                                // whole line.
                                Int32 sexe = 0;
                                try
                                {
                                    sexe = Convert.ToInt32(liste[5]);
                                }
                                catch
                                {
                                }
                                ficClient.Membres[0].Sexe = (Sexe)sexe;
                                // The JJ/MM/AA triples are spread over columns 6 to 14: JJ values
                                // come from 6–8, MM from 9–11 and AA from 12–14. So JJ2 pairs with
                                // MM2 from column 10 and AA2 from 13.
                                ficClient.Membres[0].JJ1 = Convert.ToInt32(liste[6]);
                                ficClient.Membres[0].MM1 = Convert.ToInt32(liste[9]);
                                ficClient.Membres[0].AA1 = Convert.ToInt32(liste[12]);
                                ficClient.Membres[0].JJ2 = Convert.ToInt32(liste[7]);
                                ficClient.Membres[0].MM2 = Convert.ToInt32(liste[10]);
                                ficClient.Membres[0].AA2 = Convert.ToInt32(liste[13]);
                                ficClient.Membres[0].JJ3 = Convert.ToInt32(liste[8]);
                                ficClient.Membres[0].MM3 = Convert.ToInt32(liste[11]);
                                ficClient.Membres[0].AA3 = Convert.ToInt32(liste[14]);
                                ficClient.Membres[0].Crit1 = Convert.ToInt32(liste[15]);
                                ficClient.Membres[0].Crit2 = Convert.ToInt32(liste[16]);
                                ficClient.Membres[0].Crit3 = Convert.ToInt32(liste[17]);
                                ficClient.Membres[0].Tel1 = ALaBonneTaille(liste[3], DChamprTel);
                                ficClient.Membres[0].Tel2 = ALaBonneTaille(liste[4], DChamprTel);
                                ficClient.Membres[0].Mail = ALaBonneTaille(liste[18], DChamprMail);

                                // The password is only set for a new family; an existing member
                                // keeps the stored one. A trimmed 13-character value is hashed
                                // with MD5 over its UTF-8 bytes and stored in hex; any other
                                // length is stored as given.
                                if (ficClient.No_Interne == "")
                                {
                                    ficClient.Membres[0].ModifMotDePasse = true;
                                    if (liste[19].Trim().Length == 13)
                                    {
                                        ficClient.Membres[0].MotDePasse = Md5Hash.HexaHash(Encoding.UTF8.GetBytes(liste[19].Trim()));
                                    }
                                    else
                                    {
                                        ficClient.Membres[0].MotDePasse = liste[19].Trim();
                                    }
                                }

                                // Column 20 is converted to int and cast to TypeMailingMembre.
                                ficClient.Membres[0].TypeMailingMembre = (TypeMailingMembre)Convert.ToInt32(liste[20]);
                                // Reset to %nil% here; the photo step below can replace it with a
                                // newly created sequence number.
                                ficClient.Membres[0].No_SequencePhoto = "%nil%";

                                //Chargement des adresses
                                ficClient.Adresses.Adresse1 = ALaBonneTaille(liste[21], DChamprAdresse1);
                                // Address fields come from columns 21 to 27, each cut to size; the
                                // country number from column 28 is stored uncut.
                                ficClient.Adresses.Adresse2 = ALaBonneTaille(liste[22], DChamprAdresse2);
                                ficClient.Adresses.Adresse3 = ALaBonneTaille(liste[23], DChamprAdresse2);
                                ficClient.Adresses.Code_Postal = ALaBonneTaille(liste[24], DChamprCP);
                                ficClient.Adresses.Ville = ALaBonneTaille(liste[25], DChamprVille);
                                ficClient.Adresses.Tel1 = ALaBonneTaille(liste[26], DChamprTel);
                                ficClient.Adresses.Fax = ALaBonneTaille(liste[27], DChamprTel);
                                ficClient.Adresses.No_Pays = liste[28];
                                // Only the date part of column 29 is kept as the family's creation
                                // date.
                                ficClient.Date_Create = StringSQL.FromSQLDateTime(liste[29]).Date;

                                IFormatProvider ifp = new System.Globalization.CultureInfo("en-GB", true);

                                //Scan les membres et leurs cartes
                                String[] noCode = liste[37].Split(',');
                                // Columns 33 to 35 hold one value per card, while 36 and 37 hold
                                // one entry per code. Column 37 gives, for each code of 36, the
                                // key of the card it belongs to, so codes of one card share a key
                                // and must be adjacent.
                                String[] DateValidite = liste[33].Split(',');
                                String[] DateEnvoit = liste[34].Split(',');
                                String[] TPay = liste[35].Split(',');
                                String[] lcodenouveau = liste[36].Split(',');

                                Dictionary<String, Int32> _cptNoCode = new Dictionary<String, Int32>();

                                // Counts codes per card key, e.g. keys A,A,B give A=2 and B=1.
                                foreach (String cptcode in noCode)
                                {
                                    if (!_cptNoCode.ContainsKey(cptcode))
                                        _cptNoCode.Add(cptcode, 1);
                                    else
                                        _cptNoCode[cptcode]++;
                                }

                                // Keys already turned into a card, so each card is built once, at
                                // the first occurrence of its key.
                                Dictionary<String, Int32> _cptNoCodeTraiter = new Dictionary<String, Int32>();

                                //Charge l'ensemble des cartes du client
                                if (ficClient.No_Interne == "")
                                {
                                    // A new family gets No_Magasin 16384, and its member's card
                                    // list is cleared before the line's cards are added.
                                    ficClient.No_Magasin = "16384";

                                    ficClient.Membres[0].Cartes.Clear();

                                    // i indexes the per-card columns 33–35 and pp walks the code
                                    // list in column 36. With keys A,A,B and codes 001,002,3, card
                                    // A takes ['1','2'] with its dates at index 0, and card B
                                    // takes ['3'] at index 1.
                                    Int32 i = 0; ;
                                    Int32 pp = 0; ;
                                    foreach (String cptcode in noCode)
                                    {
                                        if (!_cptNoCodeTraiter.ContainsKey(cptcode))
                                        {
                                            _cptNoCodeTraiter.Add(cptcode, 0);

                                            List<String> lcode2 = new List<string>();

                                            for (int j = 0; j < Convert.ToInt32(_cptNoCode[cptcode]); j++)
                                                lcode2.Add(lcodenouveau[pp++].Trim().TrimStart(new char[] { '0' }));

                                            // The type is the first Remise type whose FormatCode
                                            // prefixes one of the card's codes, otherwise 16384.
                                            String noTypeCarte = RetourTypeCarte(lcode2);

                                            TCarte CCarte = new TCarte();

                                            // A type may be used by only one card per line; a
                                            // repeat is reported with its first code and not
                                            // added.
                                            if (ListeCarte.ContainsKey(noTypeCarte))
                                            {
                                                erreur.AppendLine(LoadPack.StringFormat("Erreur sur le code {0}", lcode2[0].Trim()));
                                                continue;
                                            }

                                            ListeCarte.Add(noTypeCarte, CCarte);
                                            CCarte.Date_Emit = StringSQL.FromSQLDateTime(DateEnvoit[i]).Date;
                                            // %nil% in column 33 means no validity date, stored as
                                            // DateTime.MinValue.
                                            if (DateValidite[i] != "%nil%")
                                                CCarte.Date_Validite = StringSQL.FromSQLDateTime(DateValidite[i]).Date;
                                            else
                                                CCarte.Date_Validite = DateTime.MinValue;
                                            CCarte.P_Rem = StringSQL.SQLToDecimal(TPay[i]);
                                            CCarte.No_TypeCarte = noTypeCarte;

                                            // Each code becomes an electronic code of the new
                                            // card.
                                            CCarte.CodeCartes.Clear();
                                            foreach (String code in lcode2)
                                            {
                                                TCodeCarte CCode = new TCodeCarte();
                                                CCode.Code.Code = code;
                                                CCode.Code.Type = TTypeDeCode.TElectronique;
                                                CCarte.CodeCartes.Add(CCode);
                                            }

                                            ficClient.Membres[0].Cartes.Add(CCarte);

                                            i++;
                                        }
                                    }
                                }
                                else
                                {
                                    Int32 i = 0; ;
                                    Int32 pp = 0; ;
                                    // Same grouping as for a new family, but each card is first
                                    // looked up among the member's existing cards.
                                    foreach (String cptcode in noCode)
                                    {
                                        if (!_cptNoCodeTraiter.ContainsKey(cptcode))
                                        {
                                            _cptNoCodeTraiter.Add(cptcode, 0);

                                            List<String> lcode2 = new List<string>();

                                            for (int j = 0; j < Convert.ToInt32(_cptNoCode[cptcode]); j++)
                                                lcode2.Add(lcodenouveau[pp++].Trim().TrimStart(new char[] { '0' }));

                                            String noTypeCarte = RetourTypeCarte(lcode2);

                                            // Reuses the member's card holding any of these codes,
                                            // or a fresh card when none does.
                                            TCarte CCarte = RechercheCarte(ficClient.Membres[0], lcode2);


                                            if (ListeCarte.ContainsKey(noTypeCarte))
                                            {
                                                erreur.AppendLine(LoadPack.StringFormat("Erreur sur le code {0}", lcode2[0].Trim()));
                                                continue;
                                            }

                                            ListeCarte.Add(noTypeCarte, CCarte);

                                            // Validity and rate are set on reused cards as well as
                                            // new ones.
                                            if (DateValidite[i] != "%nil%")
                                                CCarte.Date_Validite = StringSQL.FromSQLDateTime(DateValidite[i]).Date;
                                            else
                                                CCarte.Date_Validite = DateTime.MinValue;
                                            CCarte.P_Rem = StringSQL.SQLToDecimal(TPay[i]);

                                            // A card without an internal number is new: it gets
                                            // emission date, type, codes and member number, and is
                                            // attached to the member. An existing card only gets
                                            // its type set and the codes it lacks added, linked by
                                            // its number; codes already on it are never removed.
                                            if (CCarte.No_Interne == "")
                                            {
                                                CCarte.Date_Emit = StringSQL.FromSQLDateTime(DateEnvoit[i]).Date;
                                                CCarte.No_TypeCarte = noTypeCarte;
                                                CCarte.CodeCartes.Clear();
                                                foreach (String code in lcode2)
                                                {
                                                    TCodeCarte CCode = new TCodeCarte();
                                                    CCode.Code.Code = code;
                                                    CCode.Code.Type = TTypeDeCode.TElectronique;
                                                    CCarte.CodeCartes.Add(CCode);
                                                }
                                                CCarte.No_Membre = ficClient.Membres[0].No_Membre;
                                                ficClient.Membres[0].Cartes.Add(CCarte);
                                            }
                                            else
                                            {
                                                CCarte.No_TypeCarte = noTypeCarte;

                                                foreach (String code in lcode2)
                                                {
                                                    Boolean trouver = false;
                                                    foreach (TCodeCarte cc in CCarte.CodeCartes)
                                                    {
                                                        if (cc.Code.Code == code)
                                                        {
                                                            trouver = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!trouver)
                                                    {
                                                        TCodeCarte CCode = new TCodeCarte();
                                                        CCode.Code.Code = code;
                                                        CCode.Code.Type = TTypeDeCode.TElectronique;
                                                        CCode.No_Carte = CCarte.No_Interne;
                                                        CCarte.CodeCartes.Add(CCode);
                                                    }
                                                }
                                            }

                                            i++;
                                        }
                                    }
                                }

                                // Photo number found by md5 and size; stays empty when no stored
                                // photo matches.
                                String no_photo = "";
                                // Column 31 is the photo size, with 0 meaning no photo; column 30
                                // is the md5 and 32 the data.
                                if (liste[31] != "0")
                                {
                                    String no_sequencephoto = "";
                                    // Searches photos by md5 and size, joined to their sequence
                                    // lists. Every row overwrites no_photo, and when the family
                                    // was read, the loop stops at the row whose sequence equals
                                    // the member's current one.
                                    SQLDirectReader sqlphoto = new SQLDirectReader(ctx.SqlConnection, String.Format("SELECT l.no_sequencephoto, p.no_photo FROM photo as p LEFT JOIN listesequencephoto AS l USING(no_photo) WHERE p.md5 = '{0}' AND p.size = {1}", liste[30].Replace("'", "''"), Convert.ToInt64(liste[31])));
                                    sqlphoto.DatasTraitment +=
                                        new SQLDirectReader.DataTraitmentEventHandler(
                                        delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                        {
                                            while (SqlDataResult.DataReader.Read())
                                            {
                                                Reader.CancelCheck();
                                                no_photo = SqlDataResult.DataReader.GetString(1);
                                                if (ficClient.ReadOk())
                                                {
                                                    if (ficClient.Membres[0].No_SequencePhoto == SqlDataResult.DataReader.GetString(0))
                                                    {
                                                        no_sequencephoto = SqlDataResult.DataReader.GetString(0);
                                                        break;
                                                    }
                                                }
                                            }
                                        });

                                    sqlphoto.Execute(ctx.ProgressTraitment);

                                    // Without a matching sequence, a new sequencephoto row is
                                    // inserted with a listesequencephoto child at index 0 pointing
                                    // to the photo.
                                    if (no_sequencephoto == "")
                                    {
                                        Instructions Instruc = new Instructions();

                                        Instruction nouveau = new InstructionInsert("sequencephoto", new Field("nom", "")); ;

                                        Instruction Instrucphoto = new InstructionInsert("listesequencephoto", new Field("index", "0"), new Field("no_photo", no_photo)); ;

                                        // If no stored photo matched, it is inserted or updated
                                        // from columns 30 to 32, and the list entry's instruction
                                        // id is added to its Liens so the two are tied together.
                                        if (no_photo == "")
                                        {
                                            Instruction InstrucListing = new InstInsToUpdate("photo", new Field("md5", liste[30]), new Field("size", liste[31]), new Field("data", liste[32]), new Field("quarantaine", 0));
                                            Instruc.Add(InstrucListing);

                                            ((InstInsToUpdate)InstrucListing).Liens.Add(Instrucphoto.IdInsttruction);
                                        }

                                        ((InstructionInsert)nouveau).Instructions.Add(Instrucphoto);

                                        Instruc.Add(nouveau);


                                        if (Instruc.Count > 0)
                                        {
                                            Operation ope = new Operation();
                                            ope.Priority = Constantes.RepPriorities.Local;
                                            ope.Instructions.Add(Instruc);

                                            // Runs at local priority over the task's connection;
                                            // the new sequence number is read back and put on the
                                            // member before the family is written.
                                            NoReturns ret = ope.TraitementOperation(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection);
                                            ficClient.Membres[0].No_SequencePhoto = ret.ReturnNo_Interne("sequencephoto");
                                        }
                                    }
                                }
                                else
                                    ficClient.Membres[0].No_SequencePhoto = "%nil%";

                                // Builds the writes for the whole family; nothing more happens for
                                // this line when there are none.
                                Instructions instructions = ficClient.InstructionWrite();

                                if (instructions.Count > 0)
                                {
                                    Operation ope = new Operation();

                                    ope.Priority = Constantes.RepPriorities.Local;
                                    ope.Instructions.Add(instructions);

                                    // Runs first so that a new member gets a number; it is read
                                    // back from the return when the lookup found none.
                                    NoReturns ret = ope.TraitementOperation(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection);

                                    if (no_membre == null)
                                        no_membre = ret.ReturnNo_Interne("membre");

                                    // Reuses the list for a second operation that sets t_lastmaj
                                    // to column 38 on several rows. These are the member, a photo
                                    // stored by this line, the family's addresses, the member's
                                    // cards and the family itself.
                                    instructions.Clear();
                                    instructions.Add(new InstUpdateNoInterne("membre", new Field[] { new Field("t_lastmaj", liste[38]) }, no_membre));
                                    if (no_photo == "" && liste[31] != "0")
                                        instructions.Add(new InstructionUpdateWithCondition("photo", new Field[] { new Field("t_lastmaj", liste[38]) }, String.Format("md5 = '{0}' AND size = {1}", liste[30].Replace("'", "''"), Convert.ToInt64(liste[31])), true));
                                    instructions.Add(new InstructionUpdateWithCondition("adresses", new Field[] { new Field("t_lastmaj", liste[38]) }, "no_adresses IN(SELECT no_adresses FROM familleclient LEFT JOIN membre USING(no_familleclient) WHERE no_membre = {0})", new Field[] { new Field("nombre", no_membre) }, true));
                                    instructions.Add(new InstructionUpdateWithCondition("carte", new Field[] { new Field("t_lastmaj", liste[38]) }, "no_membre = {0}", new Field[] { new Field("nombre", no_membre) }, true));
                                    instructions.Add(new InstructionUpdateWithCondition("familleclient", new Field[] { new Field("t_lastmaj", liste[38]) }, "no_familleclient IN(SELECT no_familleclient FROM familleclient LEFT JOIN membre USING(no_familleclient) WHERE no_membre = {0})", new Field[] { new Field("nombre", no_membre) }, true));

                                    ope = new Operation();
                                    ope.Priority = Constantes.RepPriorities.Local;
                                    ope.Instructions.Add(instructions);

                                    ret = ope.TraitementOperation(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection);
                                }
                            }
                            catch (Exception ex)
                            {
                                erreur.AppendLine(ligneEncours);
                                erreur.AppendLine(ex.ToString());
                            }
                        }
                    }

                    // Checked after each file, so the message holds every error so far and IsError
                    // stays true once set.
                    if (erreur.Length > 0)
                    {
                        OutArgs.IsError = true;
                        OutArgs.Message = erreur.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-line try, such as a download, schema lookup or archive
                // error, end the task, and the message keeps any line errors gathered before.
                OutArgs.IsError = true;

                erreur.AppendLine(ex.ToString());

                OutArgs.Message = erreur.ToString();
            }
        }

        /// <summary>
        /// Returns the member's first card, in card then code order, that holds any of the given
        /// codes compared as exact strings. When none does it returns a new TCarte, which Run
        /// treats as a card to create when its No_Interne is empty.
        /// </summary>
        private TCarte RechercheCarte(TMembre tMembre, List<string> lcode2)
        {
            foreach (TCarte CCarte in tMembre.Cartes)
            {
                foreach (TCodeCarte CCodeCarte in CCarte.CodeCartes)
                {
                    foreach (String code in lcode2)
                    {
                        if (CCodeCarte.Code.Code == code)
                            return CCarte;
                    }
                }
            }
            return new TCarte();
        }

        /// <summary>
        /// Scans the Remise types in load order, skipping those with EncodageDefaut set, and
        /// returns the number of the first whose trimmed FormatCode is a prefix of some code. For
        /// example, format 29 matches code 29123. With no match, or an empty list, 16384 is
        /// returned.
        /// </summary>
        private string RetourTypeCarte(List<string> lcode)
        {
            foreach (TTypeCarte tcarte in _TypeCartes)
            {
                if (!tcarte.OptionCarte.EncodageDefaut)
                {
                    String format = tcarte.OptionCarte.FormatCode.Trim();
                    foreach (String code in lcode)
                    {
                        if (code.Substring(0, format.Length) == format)
                        {
                            return tcarte.No_Interne;
                        }
                    }
                }
            }
            return "16384";
        }

        /// <summary>
        /// Same scan as RetourTypeCarte, but returns the matching code itself instead of the type
        /// number, or an empty string when nothing matches.
        /// </summary>
        private string RetourMotDePasse(List<string> lcode)
        {
            foreach (TTypeCarte tcarte in _TypeCartes)
            {
                if (!tcarte.OptionCarte.EncodageDefaut)
                {
                    String format = tcarte.OptionCarte.FormatCode.Trim();
                    foreach (String code in lcode)
                    {
                        if (code.Substring(0, format.Length) == format)
                        {
                            return code;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Rejects, case-insensitively, this licence's own ClientPrivate{LicenceID}.Txt and .Zip.
        /// So for licence 7, ClientPrivate7.txt and clientprivate7.ZIP are not imported; every
        /// other name passes.
        /// </summary>
        private bool _ControleMapp(String fichier, String LicenceID)
        {
            if (fichier.ToLower() == String.Format("ClientPrivate{0}.Txt", LicenceID).ToLower())
                return false;
            else if (fichier.ToLower() == String.Format("ClientPrivate{0}.Zip", LicenceID).ToLower())
                return false;
            else
            {
                Boolean ok = true;
                return ok;
            }
        }

        /// <summary>
        /// Resolves both paths to full form and checks, ignoring case, that the joined path starts
        /// with the folder plus one separator. The added separator keeps a sibling such as
        /// TempImport-AB from passing for TempImport-A.
        /// </summary>
        private static bool EstDansDossier(String dossier, String nom)
        {
            String baseComplete = Path.GetFullPath(dossier).TrimEnd(new Char[] { '\\', '/' }) + Path.DirectorySeparatorChar;
            String cible = Path.GetFullPath(Path.Combine(dossier, nom));
            return cible.StartsWith(baseComplete, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Empties a folder without removing it. Each sub-folder is emptied by recursion first,
        /// because deleting a non-empty directory through FileSystemInfo.Delete throws; then each
        /// entry is deleted.
        /// </summary>
        private void DeleteDossier(String chemindetravail)
        {
            DirectoryInfo folder = new DirectoryInfo(chemindetravail);
            FileSystemInfo[] Fis = folder.GetFileSystemInfos();
            foreach (FileSystemInfo fs in Fis)
            {
                if ((fs.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    DeleteDossier(chemindetravail.TrimEnd(new Char[] { '\\', '/' }) + '\\' + fs.Name);
                fs.Delete();
            }
        }

        /// <summary>
        /// Cuts a value to the column's Taille, e.g. a 45-character name with Taille 30 keeps its
        /// first 30 characters; shorter values are returned whole.
        /// </summary>
        protected String ALaBonneTaille(String Donnne, DescriptionChamp DChamp)
        {
            return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
        }
    }
}
