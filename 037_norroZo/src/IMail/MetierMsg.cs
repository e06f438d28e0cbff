/*
 * Models one internal message on top of a CMetier record: NewClass creates the single `_Message`
 * table, whose child tables `imessageprofil` (one folder and read-state row per profile) and
 * `piece_jointe_imessage` (attachment links) hold the recipients and files. The body is edited in
 * an in-memory StringBuilder, and `_ComposeMessage` writes it back to the `message` field as
 * `text/plain[base64]` only when a new message is saved. `_Sauvegarde` does the send. It resolves
 * recipient names through ParseListeDiffusion and a profile query, and adds the recipient rows
 * plus an optional SENT copy. It hashes attachments with MD5 so stored content can be reused, then
 * saves inside a transaction and streams new attachment blocks to the replicator. The static
 * helpers count unread messages, and they move or delete folder rows by sending replication
 * instructions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using IOLicence;
using logger;
using LoadResources;
using RepCommon;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire.IMessage;
using RepGestionBase.Utilitaire.IMessage.Compatibilty;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;
using norroZo.IMail;
namespace norroZo.IMail
{
    /// <summary>
    /// Métier de message
    /// </summary>
    public class MetierMsg: CMetier
    {
        /// <summary>
        /// Taille classique d'un bloc de données
        /// </summary>
        public const int BlockSize = 32000;
        #region Données
        /// <summary>
        /// Boîtes au lettre par défaut
        /// </summary>
        public enum DefaultBoxes
        {
            /// <summary>
            /// Boîte de réception
            /// </summary>
            [Category("Boîte de réception")]
            [Description("INBOX")]
            Inbox = 0,
            /// <summary>
            /// Eléments envoyés
            /// </summary>
            [Category("Eléments envoyés")]
            [Description("SENT")]
            Sent = 1,
            /// <summary>
            /// Corbeille
            /// </summary>
            [Category("Corbeille")]
            [Description("TRASH")]
            Trash = 2,
            /// <summary>
            /// Annonces
            /// </summary>
            [Category("Annonces")]
            [Description("ANNOUNCE")]
            Announce = 3,
        }

        /// <summary>
        /// Boîte de réception
        /// </summary>
        public static readonly string DirectoryINBOX = EnumDescription.ReturnDescription(DefaultBoxes.Inbox);
        /// <summary>
        /// Eléments envoyés
        /// </summary>
        public static readonly string DirectorySENT = EnumDescription.ReturnDescription(DefaultBoxes.Sent);
        /// <summary>
        /// Corbeille
        /// </summary>
        public static readonly string DirectoryTRASH = EnumDescription.ReturnDescription(DefaultBoxes.Trash);
        /// <summary>
        /// Annonces
        /// </summary>
        public static readonly string DirectoryANNOUNCE = EnumDescription.ReturnDescription(DefaultBoxes.Announce);
        #endregion

        #region Déterminant

        /// <summary>
        /// The one record this business object manages. Every property reads and writes its fields
        /// by column name. It is replaced each time NewClass runs, so no reference to it should be
        /// kept outside the class.
        /// </summary>
        private TClassTable _Message = null;
        /// <summary>
        /// Attachments keyed by their Name. The Attachments setter and AddAttachment ignore any
        /// later entry with a name already present, so names must be unique within a message.
        /// ReloadAttachments rebuilds this dictionary from the stored link rows after Load and
        /// after every save.
        /// </summary>
        private Dictionary<string, MetierMsgAttachement> _PiecesJointes = new Dictionary<string, MetierMsgAttachement>();
        /// <summary>
        /// Sujet du message
        /// </summary>
        public string Subject
        {
            // Reads the raw stored subject. `_Sauvegarde` treats an empty subject as missing
            // content when there is also no body and no attachment.
            get { return (string)_Message["subject"]; }
            set { _Message["subject"] = value; }
        }
        /// <summary>
        /// Decoded body text. Null means the stored `message` field has not been decoded yet. The
        /// setter and the Append methods write only here; the record field changes only when
        /// `_ComposeMessage` runs during the save of a new message.
        /// </summary>
        StringBuilder _CacheMessageBody = null;

        /// <summary>
        /// Dirty flag for the cached body. `_ComposeMessage` re-encodes the cache into the record
        /// only when it is set, then clears it, so a body that was only read is left exactly as
        /// stored.
        /// </summary>
        bool _CacheMessageBodyHasChanged = false;
        /// <summary>
        /// Message corps du message
        /// </summary>
        public string MessageBody
        {
            // Supports two stored layouts. Text that starts with '<' is XML read by
            // PolarisIMailBody. Anything else is `type[base64]`, for example `text/plain[SGk=]`:
            // the type is `text/plain`, the payload is `SGk=`, and it decodes as UTF-8 to "Hi".
            // Every type other than `text/plain` throws NotImplementedException.
            get
            {
                // Decoding happens only on the first read while the cache is null. Later reads
                // return the cached text, including any edits made through the setter or the
                // Append methods.
                if (_CacheMessageBody == null)
                {
                    _CacheMessageBody = new StringBuilder();
                    string MessageDatas  = (string)_Message["message"];
                    // An empty stored field leaves an empty cache, so the body reads as an empty
                    // string.
                    if (MessageDatas.Length > 0)
                    {
                        if (MessageDatas[0] != '<')
                        {
                            int c = 0;
                            StringBuilder StyleBody = new StringBuilder();
                            int i = 0;
                            // Copies characters up to the first '[' into StyleBody. `c` becomes
                            // the index just after that bracket. In the `text/plain[SGk=]`
                            // example, the '[' is at index 10, so `c` is 11.
                            for (; i <= MessageDatas.Length; i++)
                            {
                                if (MessageDatas[i] == '[')
                                {
                                    c = i + 1;
                                    break;
                                }
                                StyleBody.Append(MessageDatas[i]);
                            }
                            // The first Remove drops the type and the opening bracket, giving
                            // `SGk=]`. The second drops the final character, assumed to be the
                            // closing ']', leaving the bare base64 payload `SGk=`.
                            MessageDatas = MessageDatas.Remove(0, c);
                            MessageDatas = MessageDatas.Remove(MessageDatas.Length - 1, 1);
                            // The type is matched exactly and case-sensitively. This is the only
                            // case `_ComposeMessage` writes, so bodies edited through this class
                            // always round-trip.
                            switch (StyleBody.ToString())
                            {
                                case "text/plain":
                                    _CacheMessageBody.Append(Encoding.UTF8.GetString(Convert.FromBase64String(MessageDatas)));
                                    break;
                                default:
                                    throw new NotImplementedException("Type de message non pris en charge");
                            }
                        }
                        else
                        {
                            // XML bodies carry their text in RawBody; ReloadAttachments reads the
                            // attachments from the same XML.
                            PolarisIMailBody ralrifenMsg = PolarisIMailBody.LoadFromXML(MessageDatas);
                            _CacheMessageBody.Append(ralrifenMsg.RawBody);
                        }
                    }
                }
                return _CacheMessageBody.ToString();
            }
            set
            {
                // Replaces the whole cached body and marks it dirty, which discards anything added
                // earlier with the Append methods.
                _CacheMessageBody = new StringBuilder();
                _CacheMessageBody.Append(value);
                _CacheMessageBodyHasChanged = true;
            }
        }

        /// <summary>
        /// Message format HTML
        /// </summary>
        public string HTMLMessageBody
        {
            // Wraps the body in a standalone XHTML page. The title comes from Subject, and inline
            // CSS defines the classes used by AppendSalutation, AppendSignature and
            // `_FormatSystemMsg`. It then adds hidden header paragraphs and the raw MessageBody.
            // Subject, sender and body are inserted as they are, without any encoding, so HTML
            // tags in the body render.
            get
            {
                StringBuilder _Body = new StringBuilder();
                _Body.AppendLine("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>");
                _Body.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\"");
                _Body.AppendLine("\"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">");
                _Body.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                _Body.Append("<head><title>");
                _Body.Append(this.Subject);
                _Body.AppendLine("</title>");
                _Body.AppendLine("<style type='text/css' media='screen'>");

                // `salutations`, `sign`, `notes` and `header` match the class attributes written
                // elsewhere in this class. `.answer` nested inside `.answer` gets a grey, thinner
                // border, so each level of nested answer blocks is styled apart.
                _Body.AppendLine("body { font: 10pt verdana,arial,helvetica,sans-serif; }");
                _Body.AppendLine(".salutations{ font-weight: bold; color: darkgray; }");
                _Body.AppendLine("code { padding: 1em 1ex; }");
                _Body.AppendLine("a { color: darkorange; text-decoration: none; }");
                _Body.AppendLine("a:hover { color: darkorange; text-decoration: underline; }");
                _Body.AppendLine(".notes{ padding-left: 2em; border-left: 8px solid royalblue; color: royalblue; }");
                _Body.AppendLine(".sign .name{ display: block; font-weight: bold; color: darkgray; }");
                _Body.AppendLine(".sign .title{ display: block; font-style: italic; font-size: 90%; color: darkgray; }");
                _Body.AppendLine(".preanswer { padding: 0; margin: 3ex 0 0 0; color: darkgray;}");
                _Body.AppendLine(".answer { color: darkorange; border-left: 8px solid darkorange; padding: 0.5ex 0 0.5ex 1em; margin: 1ex 0;}");
                // Paragraphs marked `header` (date, sender, recipients) stay in the document but
                // are hidden on screen.
                _Body.AppendLine(".header { display:none; }");
                _Body.AppendLine(".answer .answer { color: darkgray; border-left: 4px solid darkgray; padding: 0.5ex 0 0.5ex 1em; margin: 1ex 0;}");

                _Body.AppendLine("</style>");
                _Body.AppendLine("</head><body>");
                // `dateposted` is stored in UTC by `_Sauvegarde`, so the date header converts it
                // to local time before printing it.
                DateTime _Dt = DateSent;
                // Include some headers too
                _Body.AppendLine("<p class='header'><u>Date d'envoi :</u> " + DateSent.ToLocalTime().ToString() + "</p>");
                // SenderName runs through StylePrenom, so an empty stored sender yields no sender
                // line only when StylePrenom maps an empty string to an empty string.
                if (this.SenderName != "")
                    _Body.AppendLine("<p class='header'><u>Expéditeur :</u> " + this.SenderName + "</p>");

                // Destinataires
                List<string> _Dests = GetDestinataires();
                // GetDestinataires returns one name for each non-SENT row. On a new, unsaved
                // message there are no rows, so the block is skipped. Each name is followed by ";
                // ", including the last one.
                if (_Dests.Count > 0)
                {
                    _Body.Append("<p class='header'><u>Destinataires :</u> ");
                    foreach (string _Dest in _Dests)
                        _Body.Append(FormatString.StylePrenom(_Dest) + "; ");
                    _Body.AppendLine("</p>");
                }

                // Goes through the MessageBody getter, which decodes the stored field on first
                // use.
                _Body.AppendLine(this.MessageBody);
                _Body.AppendLine("</body></html>");
                return _Body.ToString();
            }
        }

        /// <summary>
        /// Date d'envoi du message
        /// </summary>
        public DateTime DateSent
        {
            // Direct cast of `dateposted`, which `_Sauvegarde` sets to
            // `DateTime.Now.ToUniversalTime()` when a new message is sent.
            get { return (DateTime)(_Message["dateposted"]); }
        }
        /// <summary>
        /// Priorité du message
        /// </summary>
        public IMailPriorities Priority
        {
            get {
                // Stored as an int and cast back to the enum. `_DetermineReplicationPriority`
                // rejects any value outside Low, Normal and High.
                return (IMailPriorities)_Message["priority"];
            }
            set
            {
                // The priority can change only while the record is still in creation; the
                // constructor sets Normal. After the message has been saved or loaded, the setter
                // throws, because the priority already decided the replication priority used to
                // send it.
                if (_Message.IsCreation)
                    _Message["priority"] = (int)value;
                else
                    throw new Exception(LoadPack.Translate("La priorité d'un message ne peut être modifié après son envoi !"));
            }
        }
        /// <summary>
        /// Nom de l'expéditeur
        /// </summary>
        public string SenderName
        {
            get
            {
                // Normalised with StylePrenom on both read and write. The two-argument constructor
                // writes `fromname` directly, bypassing this setter.
                return FormatString.StylePrenom((string)_Message["fromname"]);
            }
            set
            {
                _Message["fromname"] = FormatString.StylePrenom(value);
            }
        }
        /// <summary>
        /// Ce message a des pièces jointes actuellement
        /// </summary>
        public bool HavePJ
        {
            get
            {
                // Reflects the stored `havepj` flag, which `_Sauvegarde` sets to 1 or 0 only when
                // a new message is saved. Attachments added before sending do not make this true.
                if ((int)_Message["havepj"] > 0)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Pièces jointes
        /// </summary>
        public List<MetierMsgAttachement> Attachments
        {
            get
            {
                // Returns a new list, so adding to or removing from it does not change the
                // message; use AddAttachment or the setter.
                return new List<MetierMsgAttachement>(_PiecesJointes.Values);
            }
            set
            {
                // Replaces the set completely. When several entries share a Name, only the first
                // is kept.
                this._PiecesJointes.Clear();
                foreach (MetierMsgAttachement _PJ in value)
                {
                    if (!this._PiecesJointes.ContainsKey(_PJ.Name))
                        this._PiecesJointes.Add(_PJ.Name, _PJ);
                }
            }
        }

        /// <summary>
        /// Raw ';'-separated recipient entries: user names, group names or diffusion-list names.
        /// They are resolved by ParseListeDiffusion only when the message is saved.
        /// </summary>
        string _Recipients = "";
        /// <summary>
        /// Profile numbers to send to, kept without duplicates or empty strings by
        /// SetDestinatairesNo and AddDestinataireNos.
        /// </summary>
        List<string> _NosRecipients = new List<string>();
        /// <summary>
        /// When true, `_Sauvegarde` adds the SENT folder row for the sender and asks the profile
        /// query for the sender's own profile number.
        /// </summary>
        bool _SaveToSentDirectory = true;
        /// <summary>
        /// Permet de sauvegarder une copie du messages dans le dossier des messages envoyés
        /// </summary>
        public bool SaveToSentDirectory
        {
            get { return this._SaveToSentDirectory; }
            set { this._SaveToSentDirectory = value; }
        }
        /// <summary>
        /// Folder given to each recipient row. The setter ignores an empty string, so the folder is
        /// never blank.
        /// </summary>
        string _TargetDirectory = MetierMsg.DirectoryINBOX;
        /// <summary>
        /// Le répertoire dans lequel sera placé le message pour les destinataires
        /// </summary>
        public string TargetDirectory
        {
            get { return _TargetDirectory; }
            // Any non-empty name is accepted. `_Sauvegarde` writes it unchanged into each
            // recipient's `imessageprofil` row.
            set { if (value != "") _TargetDirectory = value; }
        }
        #endregion

        #region Création Destruction

        /// <summary>
        /// Crée un nouveau message
        /// </summary>
        public MetierMsg() : base()
        {
            // Writes through `_Message`, which NewClass assigns, so it must already exist when the
            // base constructor returns. Every new message therefore starts at Normal priority.
            this._Message["priority"] = (int)IMailPriorities.Normal;
        }

        /// <summary>
        /// Crée un nouveau message est le sujet renseigné
        /// </summary>
        public MetierMsg(string Subject) : this("", Subject)
        {
        }

        /// <summary>
        /// Crée un nouveau message est le sujet renseigné
        /// </summary>
        public MetierMsg(string SenderName, string Subject)
            : this()
        {
            // Subject and sender are written raw, without the StylePrenom normalisation of the
            // SenderName setter. An empty sender is filled in by `_Sauvegarde` from the user name
            // in the context or from the sender-profile query.
            this._Message["subject"] = Subject;
            this._Message["fromname"] = SenderName;
        }
        #endregion

        /// <summary>
        /// Allocateur de structure de données (1)
        /// </summary>
        /// <param name="Parent">Classe parent si structures imbriquées dans la structure de données</param>
        /// <param name="ContexteCMetier">Contexte initialisation</param>
        /// <returns>tableau de référence de classe surchargeant TClassTable</returns>
        protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
        {
            // Resets the attachment set together with the record, so a freshly built structure
            // never keeps attachments from earlier data. The single-element array tells the base
            // class that `_Message` is the only root table it manages.
            this._PiecesJointes = new Dictionary<string, MetierMsgAttachement>();
            //Création de la classe des profils actif
            this._Message = new TClassTable(Parent, new Ref_IMessage(), ContexteCMetier);

            return new[] { this._Message };
        }

        /// <summary>
        /// Charger le message de métier pour une opération quelconque sur celle-ci
        /// </summary>
        /// <param name="ContexteMetier">Contexte métier initialiser à partir de UAuthentication</param>
        /// <param name="No_IMessage">Le numéro de message</param>
        public void Load(ContexteMetier ContexteMetier, string No_IMessage)
        {
            // Selects the message by `no_imessage` with the value escaped by AddSlash. It then
            // rebuilds the attachment set from the loaded links; the null mapping means each
            // attachment takes its stored `no_piece_jointe`.
            base.Load(ContexteMetier, new ChampWhere("imessage", string.Format("imessage.no_imessage = '{0}'", StringSQL.AddSlash(No_IMessage))));
            ReloadAttachments(null);
        }

        #region Téléchargement/Sauvegarde de pièce jointe

        /// <summary>
        /// Copier la pièce jointe vers un fichier spécifique
        /// </summary>
        /// <param name="context">Le contexte métier</param>
        /// <param name="Attachment">Pièce jointe du message</param>
        /// <param name="DestinationFilename">Nom du fichier destination, null/"" --> On crée juste un fichier temporaire qui suivra MetierMsgAttachment et ressortie par la propriété AttachmentDataTmpFilename</param>
        public static void DownloadAttachment(ContexteMetier context, MetierMsgAttachement Attachment, string DestinationFilename)
        {
            // Looks for a local copy in order: the cached temporary file, then the original source
            // file. The database is read only when neither exists on disk, and the file written
            // then is kept as the attachment's temporary file so later calls reuse it. With a null
            // or empty destination, the call only fills that cache.
            string SourceFileName = Attachment.AttachmentDataTmpFilename;
            if (SourceFileName == "")
                SourceFileName = Attachment.AttachmentDataSourceFilename;

            if ((SourceFileName == "") || !File.Exists(SourceFileName))
            {
                // GetTempFileName creates an empty file immediately. If the download fails, the
                // catch deletes it and rethrows, so no half-written file stays registered on the
                // attachment.
                string TemporaryFilename = Path.GetTempFileName();
                try
                {
                    //La pièce jointe ne se trouve pas en cache sur le disque dur local
                    //On recrée la tampon
                    using (Stream InternalStream = File.Create(TemporaryFilename))
                    {
                        DownloadAttachment(context, Attachment, InternalStream);
                    }
                    //Memo du nom temporaire
                    Attachment.AttachmentDataTmpFilename = TemporaryFilename;
                    //On doit pas supprimer le fichier dans ce cas là!! On le donne via MetierMsgAttachment.AttachmentDataTmpFilename
                    //Pour la destruction le soucis reviendra à MetierMsgAttachment

                    //Comme ça si un téléchargement est effectué après sauvegarde le fichier général n'a pas besoin d'être rechargé
                    //Seulement la partie spécifique
                    SourceFileName = Attachment.AttachmentDataTmpFilename;
                }
                catch
                {
                    File.Delete(TemporaryFilename);
                    throw;
                }
            }
            //On sauvegarde maintenant le fichier récupéré en local vers la destination de l'utilisateur
            if ((null != DestinationFilename) && (DestinationFilename != ""))
            {
                // File.Copy without the overwrite flag throws when the target exists, so an
                // existing destination is deleted first and replaced.
                if (File.Exists(DestinationFilename))
                    File.Delete(DestinationFilename);
                File.Copy(SourceFileName, DestinationFilename);
            }

        }

        /// <summary>
        /// Sauvegarde la pièce jointe pour le stream stream
        /// </summary>
        /// <param name="context"></param>
        /// <param name="Attachment"></param>
        /// <param name="SavingStream"></param>
        public static void DownloadAttachment(ContexteMetier context, MetierMsgAttachement Attachment, Stream SavingStream)
        {
            // Only attachments already stored in the database have a number; a local-only
            // attachment is rejected with ArgumentException.
            if (Attachment.NoAttachment == "")
                throw new ArgumentException("Attachment");
            //Récupération du binaire
            SQLDirectReader reader = new SQLDirectReader(context.Pool,
                string.Format("SELECT data FROM piece_jointe_data WHERE no_piece_jointe = '{0}' ORDER BY ordre",
                StringSQL.AddSlash(Attachment.NoAttachment)));
            // Undoes the upload done in `_Sauvegarde`. Rows come back ordered by `ordre` (0, 1, 2
            // …), each base64 block is decoded and written in that order, so the stream receives
            // the original bytes. The stream is neither rewound nor closed here; the caller owns
            // it.
            reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    byte[] Block = Convert.FromBase64String(SqlDataResult.DataReader.GetString(0));
                    SavingStream.Write(Block, 0, Block.Length);
                }
            };
            // Execute runs the query and calls the handler above with the result reader; it is
            // passed the context's progress object.
            reader.Execute(context.ProgressTraitment);
        }
        #endregion

        #region Methodes metier

        /// <summary>
        /// Ajoute du texte au corps du message
        /// </summary>
        /// <param name="texte"></param>
        public void Append(string texte)
        {
            // When the cache has not been filled yet, a new empty builder is started instead of
            // decoding the stored field. The text is appended raw, with no paragraph markup.
            if (this._CacheMessageBody == null)
                this._CacheMessageBody = new StringBuilder();
            this._CacheMessageBody.Append(texte);
            this._CacheMessageBodyHasChanged = true;
        }
        /// <summary>
        /// Ajoute du texte au corps du message suivi d'un retour à la ligne
        /// </summary>
        /// <param name="texte"></param>
        public void AppendLine(string texte)
        {
            if (this._CacheMessageBody == null)
                this._CacheMessageBody = new StringBuilder();
            // The text is wrapped in a `<p>` element rather than followed by a newline, because
            // the body is shown as HTML by HTMLMessageBody.
            this._CacheMessageBody.Append("<p>" + texte + "</p>");
            this._CacheMessageBodyHasChanged = true;
        }
        /// <summary>
        /// Ajoute une signature au message
        /// </summary>
        /// <param name="texte"></param>
        public void AppendSignature(string texte)
        {
            if (this._CacheMessageBody == null)
                this._CacheMessageBody = new StringBuilder();
            // Uses the `sign` class styled in HTMLMessageBody; `_FormatSystemMsg` also signs
            // system messages through this method.
            this._CacheMessageBody.Append("<p class=\"sign\" >" + texte + "</p>");
            this._CacheMessageBodyHasChanged = true;
        }
        /// <summary>
        /// Ajoute une salutation
        /// </summary>
        /// <param name="texte"></param>
        public void AppendSalutation(string texte)
        {
            if (this._CacheMessageBody == null)
                this._CacheMessageBody = new StringBuilder();
            // Uses the `salutations` class styled in HTMLMessageBody.
            this._CacheMessageBody.Append("<p class=\"salutations\" >" + texte + "</p>");
            this._CacheMessageBodyHasChanged = true;
        }

        /// <summary>
        /// Déplace un message vers un répertoire
        /// </summary>
        /// <param name="Directory">Répertoire cible</param>
        /// <param name="No_Profil">Profil associé</param>
        /// <param name="SourceDirectory"></param>
        public void SetDirectory(string Directory, string SourceDirectory, string No_Profil)
        {
            // Changes only the in-memory rows; MoveTo follows it with Sauvegarde to persist the
            // change. A row moves when its folder equals SourceDirectory and its profile equals
            // No_Profil, or for any profile when No_Profil is empty. For rows (p1,INBOX),
            // (p2,INBOX), (p1,SENT), moving INBOX to TRASH for p1 changes only the first row.
            if (_Message.IsCreation)
                throw new Exception(LoadPack.Translate("Impossible de positionner le répertoire cible d'un message s'il n'a pas été envoyé !"));
            //Mettre à jours la table imessageprofil
            TClassTables _Tables = _Message.GetTables("imessageprofil");

            foreach (TClassTable _Table in _Tables)
            {
                //Modifie la classe correspondant au système de diffusion
                if (((No_Profil == "") || ((_Table["no_profil"]).ToString() == No_Profil)) && ((_Table["directory"]).ToString() == SourceDirectory))
                {
                    _Table["directory"] = Directory;
                    // The modification time is the server's local time, while `dateposted` is
                    // stored in UTC.
                    _Table["date_modified"] = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Met toutes les copies du message dans le directory trash
        /// </summary>
        public void AllCopiesToTrash()
        {
            // Moves every row of the message to TRASH, including the sender's SENT copy and the
            // rows of all other profiles. The change stays in memory until Sauvegarde is called.
            if (_Message.IsCreation)
                throw new Exception(LoadPack.Translate("Impossible de détruire un message s'il n'a pas été envoyé !"));
            //Mettre à jours la table imessageprofil
            TClassTables _Tables = _Message.GetTables("imessageprofil");

            foreach (TClassTable _Table in _Tables)
            {
                //Modifie la classe correspondant au système de diffusion
                _Table["directory"] = MetierMsg.DirectoryTRASH;
                _Table["date_modified"] = DateTime.Now;
            }
        }


        /// <summary>
        /// Déplace un message vers un répertoire
        /// </summary>
        /// <param name="ContexteMetier">Contexte métier</param>
        /// <param name="Directory">Répertoire cible</param>
        /// <param name="SourceDirectory"></param>
        public void SetDirectory(ContexteMetier ContexteMetier, string Directory, string SourceDirectory)
        {
            // Parameter order here is (Directory, SourceDirectory), the reverse of the
            // four-argument MoveTo. Calls without a current profile are rejected instead of
            // falling back to the match-all behaviour of an empty No_Profil.
            if (ContexteMetier.UserParam.No_Profil != "")
                SetDirectory(Directory, SourceDirectory, ContexteMetier.UserParam.No_Profil);
            else
                throw new ArgumentException(LoadPack.Translate("Il n'y a aucun profil courant défini !"));
        }

        /// <summary>
        /// Indique que nom des destinataires
        /// </summary>
        /// <param name="DestinatairesNames"></param>
        public void SetDestinataires(string DestinatairesNames)
        {
            // Replaces every name given earlier, but leaves the profile numbers in
            // `_NosRecipients` untouched.
            _Recipients = DestinatairesNames;
        }

        /// <summary>
        /// Ajout un destinataire par son nom pour l'envoi
        /// </summary>
        /// <param name="NomsDestinataires"></param>
        public void AddDestinataires(string NomsDestinataires)
        {
            // The ';' is added even when the list is empty, so "" followed by
            // AddDestinataires("bob") gives ";bob". ParseProfil skips the empty entry when the
            // names are resolved.
            _Recipients += ";" + NomsDestinataires;
        }

        /// <summary>
        /// Indique que le message est dirigé vers les numéros de profils suivants
        /// </summary>
        /// <param name="nos"></param>
        public void SetDestinatairesNo(params string[] nos)
        {
            // Clears the list, then keeps each non-empty number once in the order given. For
            // example, ("12","","12","7") gives [12, 7].
            _NosRecipients.Clear();
            foreach (string no in nos)
            {
                if ((no != "") && (!_NosRecipients.Contains(no)))
                    _NosRecipients.Add(no);
            }
        }
        /// <summary>
        /// Ajoute une liste de numéros de destinataires
        /// </summary>
        /// <param name="NosDestinataire"></param>
        public void AddDestinataireNos(params string[] NosDestinataire)
        {
            // Same filtering as SetDestinatairesNo, but numbers already in the list are kept.
            foreach (string no in NosDestinataire)
            {
                if ((no != "") && (!_NosRecipients.Contains(no)))
                    _NosRecipients.Add(no);
            }
        }
        /// <summary>
        /// Permet de récupérer directement les noms des destinataires
        /// </summary>
        /// <returns></returns>
        public string GetDestsNames()
        {
            // Returns the unresolved names exactly as given. The resolved form is stored in
            // `toname` by `_Sauvegarde` and read back through GetOriginalToName.
            return _Recipients;
        }

        /// <summary>
        /// Permet de récupérer les destinataires complets du message
        /// </summary>
        /// <returns></returns>
        public List<string> GetDestinataires()
        {
            // Builds one entry per `imessageprofil` row that is not a SENT copy, using the
            // `utilisateur` of the profile linked to that row. A profile with several such rows
            // appears several times, and a message not yet saved or loaded gives an empty list.
            List<string> _Pseudos = new List<string>();
            //Détail des messages
            TClassTables _Tables = _Message.GetTables("imessageprofil");
            foreach (TClassTable _Table in _Tables)
            {
                if ((string)_Table["directory"] != MetierMsg.DirectorySENT)
                    _Pseudos.Add((string)_Table.GetTable("profil")["utilisateur"]);
            }
            return _Pseudos;
        }

        /// <summary>
        /// Le champs toname du message lors de sa récupération depuis le serveur
        /// </summary>
        /// <returns></returns>
        public string GetOriginalToName()
        {
            // `toname` holds the ';'-joined names after group and list expansion, as written by
            // `_Sauvegarde`, not the raw text passed to SetDestinataires. The `as` cast yields
            // null when the field does not hold a string.
            return _Message["toname"] as string;
        }

        /// <summary>
        /// Retrouve dans quel répertoire se trouve un message correspondant à un No_Profil
        /// </summary>
        /// <param name="No_Profil">Profil associé</param>
        /// <returns></returns>
        public string GetCurrentDirectory(string No_Profil)
        {
            // Returns the folder of the first non-SENT row for the profile, or "" when the profile
            // only has the SENT copy or no row. A sender who also received the message therefore
            // gets the folder of the received copy.
            if (_Message.IsCreation)
                throw new Exception(LoadPack.Translate("Impossible de déterminer le répertoire d'un nouveau message !"));
            //Mettre à jours la table imessageprofil
            TClassTables _Tables = _Message.GetTables("imessageprofil");
            foreach (TClassTable _Table in _Tables)
            {
                if ((_Table["no_profil"]).ToString() == No_Profil && (_Table["directory"]).ToString() != MetierMsg.DirectorySENT)
                    return (_Table["directory"]).ToString();
            }
            return "";
        }

        /// <summary>
        /// Ajoute une liste d'attachements
        /// </summary>
        /// <param name="pjs">Pièces jointe</param>
        public void AddAttachment(params MetierMsgAttachement[] pjs)
        {
            // The first attachment with a given Name wins; later ones with the same name are
            // dropped without notice.
            foreach (MetierMsgAttachement _PJ in pjs)
            {
                if (!this._PiecesJointes.ContainsKey(_PJ.Name))
                    this._PiecesJointes.Add(_PJ.Name, _PJ);
            }
        }
        /// <summary>
        /// Ajoute une liste d'attachements
        /// </summary>
        /// <param name="pjs">Pièces jointe</param>
        public void AddAttachment(IEnumerable<MetierMsgAttachement> pjs)
        {
            // Same rule as the params overload, for any enumerable source.
            foreach (MetierMsgAttachement _PJ in pjs)
            {
                if (!this._PiecesJointes.ContainsKey(_PJ.Name))
                    this._PiecesJointes.Add(_PJ.Name, _PJ);
            }
        }

        /// <summary>
        /// Vérifie que le message à été lu par l'utilisateur
        /// </summary>
        /// <param name="no_profil"></param>
        /// <returns></returns>
        public bool ReadedForProfil(string no_profil)
        {
            // Only the first row found for the profile is checked. When a profile has both a
            // received row and a SENT copy (saved as read), the result depends on which row comes
            // first. A profile with no row gives false.
            TClassTables _Tables = _Message.GetTables("imessageprofil");
            foreach (TClassTable _Table in _Tables)
            {
                // Si le message lui est dédié, vérifie s'il l'a déjà lu.
                if ((_Table["no_profil"]).ToString() == no_profil)
                {
                    return (int)_Table["shown"] == (int)IMessageMode.Lu;
                }
            }
            return false;
        }
        /// <summary>
        /// Déplacer un message vers un directory spécifié
        /// </summary>
        /// <param name="Directory">Destination</param>
        /// <param name="ContexteMetier">Contexte métier</param>
        /// <param name="No_Profil">Profil associé</param>
        /// <param name="SourceDirectory"></param>
        public void MoveTo(ContexteMetier ContexteMetier, string SourceDirectory, string Directory, string No_Profil)
        {
            // Applies the move in memory, then saves with Reload true. For a message that is no
            // longer in creation, `_Sauvegarde` skips straight to the transaction, so only the
            // changed rows are written.
            SetDirectory(Directory, SourceDirectory, No_Profil);
            this.Sauvegarde(ContexteMetier, true);
        }

        /// <summary>
        /// Déplacer un message vers un directory spécifié
        /// </summary>
        /// <param name="Directory">Destination</param>
        /// <param name="ContexteMetier">Contexte métier</param>
        /// <param name="SourceDirectory"></param>
        public void MoveTo(ContexteMetier ContexteMetier, string Directory, string SourceDirectory)
        {
            // The three-argument form takes (Directory, SourceDirectory) and passes them on in the
            // reverse order the four-argument form expects. It needs a current profile in the
            // context.
            if (ContexteMetier.UserParam.No_Profil != "")
                MoveTo(ContexteMetier, SourceDirectory, Directory, ContexteMetier.UserParam.No_Profil);
            else
                throw new ArgumentException(LoadPack.Translate("Il n'y a aucun profil courant défini !"));
        }

        /// <summary>
        /// Marque le message comme lu par l'utilisateur courant OU NO_PROFIL
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns>Message lu avant appel ?</returns>
        public bool MarkReaded(ContexteMetier ContexteMetier)
        {
            // Returns true only when the row actually switched from unread to read, that is, when
            // the message was unread before the call; it returns false when it was already read or
            // no row matches.
            return _MarkReaded(ContexteMetier, true);
        }

        /// <summary>
        /// Marque le message comme non lu par l'utilisateur courant
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns>Message lu avant appel ?</returns>
        public bool MarkNonReaded(ContexteMetier ContexteMetier)
        {
            // Returns true only when a read row was switched back to unread.
            return _MarkReaded(ContexteMetier, false);
        }

        /// <summary>
        /// Effectue la sauvegarde du message
        /// </summary>
        /// <param name="ContexteMetier">Contexte métier d'initialisation</param>
        /// <param name="Reload">TRUE permet de recharger les tables associées</param>
        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            // Full save path: checks and sends a new message, or persists row changes of an
            // existing one.
            this._Sauvegarde(ContexteMetier, Reload);
        }

        /// <summary>
        /// Sauver le message uniquement dans la boîte 'envoyé'
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Reload"></param>
        public void StoreSent(ContexteMetier ContexteMetier, bool Reload = false)
        {
            // The `storeSendOnly` mode adds no recipient rows and skips the unknown-recipient
            // checks, keeping only the sender's SENT copy. Recipients must still be set, because
            // the empty-recipient check runs before this flag is looked at.
            this._Sauvegarde(ContexteMetier, Reload, true);
        }

        /// <summary>
        /// Runs in two phases. While the record is in creation, it checks and builds everything in
        /// memory: sender, recipients, rows, attachment links and content hashes. Then, inside one
        /// transaction, it saves the record, uploads new attachment blocks through the replicator,
        /// reloads the attachment set and commits. An existing message goes straight to the second
        /// phase.
        /// </summary>
        private void _Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false, bool storeSendOnly = false)
        {
            // Six progress steps are registered here. The index passed to ChangeToStep further
            // down refers to this order: 0 prepare, 1 recipients, 2 attachment check, 3 message
            // save, 4 attachment upload, 5 send.
            ContexteMetier.ProgressTraitment.Stats.ClearSteps();
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Préparation du message").ToString(),
                LoadPack.Translate("Construction du message"),
                false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Vérification des destinataires").ToString(),
                LoadPack.Translate("Récupération des destinataires du message"),
                false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Vérification des pièces jointes").ToString(),
                LoadPack.Translate("Vérification des pièces jointes"),
                true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Préparation du message").ToString(),
                LoadPack.Translate("La préparation du message est en cours"),
                false));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Envoi des pièces jointes").ToString(),
                LoadPack.Translate("Envoi des pièces jointes en cours"),
                true));
            ContexteMetier.ProgressTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Envoi du message").ToString(),
                LoadPack.Translate("Envoi du message en cours"),
                true));

            ContexteMetier.ProgressTraitment.Stats.ChangeToStep(0, 0);
            // Maps an attachment name to the MagicNumber of the new `piece_jointe` row created for
            // it. Only content not already in the database gets an entry; the upload loop uses it
            // to reference the row before its real number exists, and ReloadAttachments uses it to
            // identify those attachments.
            Dictionary<string, MagicNumber> _NumeroMapping = new Dictionary<string, MagicNumber>();
            // Total number of data blocks to upload, used as the progress count for step 4.
            int _NbDeMessage = 0;
            // All composing, recipient resolution and attachment linking happen only for a new
            // message. Saving an existing one never re-encodes the body or changes recipients.
            if (_Message.IsCreation)
            {
                // Vérification préalable
                if ((null == (string)_Message["fromname"]) || ((string)_Message["fromname"] == ""))
                {
                    // An empty sender is filled from the logged-in user name. With neither a
                    // sender nor a user name, the message cannot be sent.
                    if (ContexteMetier.UserParam.Username == "")
                        throw new ArgumentException(LoadPack.Translate("Impossible d'envoyer le message. Aucun expéditeur n'a été renseigné !"));
                    _Message["fromname"] = ContexteMetier.UserParam.Username;
                }

                // Both the named recipients and the profile numbers are empty. This check runs
                // before the `storeSendOnly` flag is considered, so StoreSent needs recipients
                // too.
                if ((_Recipients == "") && (_NosRecipients.Count == 0))
                    throw new ArgumentException(LoadPack.Translate("Impossible d'envoyer le message. Aucun destinataire n'a été renseigné !"));

                // The replication priority must be set before any block is uploaded, because every
                // upload job copies `base.RepPriorities`. It also rejects an unknown message
                // priority before anything is written.
                base.RepPriorities = this._DetermineReplicationPriority();
                // The body is encoded first so that a body held only in the cache counts for the
                // check below. A message with no attachment, an empty subject and an empty stored
                // body is rejected with a UEG_Exception.
                this._ComposeMessage();

                //Vérification des pièces jointes
                if ((Attachments.Count == 0)
                    && (Subject == "")
                    && ((null == _Message["message"])
                    || (_Message["message"].ToString() == "")))
                    throw new UEG_Exception(150995039);

                // Stored in UTC; DateSent readers convert it to local time.
                _Message["dateposted"] = DateTime.Now.ToUniversalTime();

                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(1, 0);

                // Maps the lowercased, trimmed user name of each accepted recipient to its profile
                // number. If a name appears twice in the results, the first profile is kept.
                Dictionary<string, string> utilisateursOk = new Dictionary<string, string>();
                // Expands group and diffusion-list names into user names. The result is lowercase
                // and ';'-separated, and may contain empty entries.
                string utilisateurs = ParseListeDiffusion(ContexteMetier, _Recipients);

                string senderNo = "";
                //Rechercher les profils
                StringBuilder _SQL = new StringBuilder();
                // Result rows tagged 0 are recipients. Column 3 is true when the recipient is the
                // fixed profile number in the query, or when its shop is the shop of a profile
                // named like the sender, or is the `code_depot` of its own shop row.
                _SQL.Append("SELECT 0, p.no_profil, p.utilisateur, ");
                _SQL.AppendFormat("p.no_profil = '16384' OR p.no_magasin IN (SELECT pp.no_magasin FROM profil AS pp WHERE pp.utilisateur = '{0}' OR pp.no_magasin = m.code_depot) ", 
                    StringSQL.AddSlash((string)_Message["fromname"]));
                // Only profiles not in quarantine are matched, either by user name among the
                // resolved names or by profile number among `_NosRecipients`.
                _SQL.AppendFormat("FROM profil AS p LEFT JOIN magasin AS m ON (m.no_magasin = p.no_magasin) WHERE p.quarantaine = 0 AND (p.utilisateur IN ({0}) OR  p.no_profil IN ({1})) ",
                    StringSQL.GenerationINCote(utilisateurs.Split(';')),
                    StringSQL.GenerationIN(_NosRecipients));
                // The UNION branch, tagged 1, finds the sender's own profile by a case-insensitive
                // ILIKE match on the sender name. It supplies `senderNo` for the SENT copy.
                if (SaveToSentDirectory || (null == (string)_Message["fromname"]) || ((string)_Message["fromname"] == ""))
                {
                    _SQL.Append(" UNION ");
                    _SQL.AppendFormat("SELECT 1, p.no_profil, p.utilisateur, true FROM profil AS p WHERE p.utilisateur ILIKE '{0}' ",
                        StringSQL.AddSlash((string)_Message["fromname"]));
                }
                SQLDirectReader _Reader = new SQLDirectReader(ContexteMetier.Pool, _SQL.ToString());
                // One handler classifies every row; it is fed all rows of the UNION query in a
                // single pass.
                _Reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        int _TypeMsg = SqlDataResult.DataReader.GetInt32(0);
                        string _No_Profil = SqlDataResult.DataReader.GetString(1);
                        string _UserName = SqlDataResult.DataReader.GetString(2).ToLower().Trim();
                        bool _CommunicationRight = true;

                        // Users with the `COMMUN_ALLSHOPS` right may write to anyone. Otherwise
                        // the column-3 flag decides, and one forbidden recipient aborts the whole
                        // send with an error naming that user.
                        if (_TypeMsg == 0)
                        {
                            if (!ContexteMetier.Rights.ContainsAll(CSTRights.COMMUN_ALLSHOPS))
                                _CommunicationRight = SqlDataResult.DataReader.GetBoolean(3);

                            if (!_CommunicationRight)
                                throw new UEG_Exception(33554617, FormatString.StylePrenom(_UserName));

                            if (!utilisateursOk.ContainsKey(_UserName))
                                utilisateursOk.Add(_UserName, _No_Profil);
                        }
                        else
                        {
                            // A sender row fills an empty `fromname` and records the sender's
                            // profile number for the SENT copy.
                            if (((null == (string)_Message["fromname"]) || ((string)_Message["fromname"] == "")))
                                _Message["fromname"] = _UserName;
                            senderNo = _No_Profil;
                        }
                    }
                };
                _Reader.Execute(ContexteMetier.ProgressTraitment);

                // A resolved name with no matching profile raises an error only if it occurs in
                // the raw recipient text. For "bob;team", where team expands to "alice;carol" and
                // carol is not found, carol is dropped silently; a missing "bob" throws. The test
                // is a lowercase substring match on the raw text.
                if ((utilisateurs != "") && (!storeSendOnly))
                {
                    foreach (string id in utilisateurs.Split(';'))
                    {
                        if ((id != string.Empty) && (!utilisateursOk.ContainsKey(id.ToLower().Trim())))
                        {
                            if (_Recipients.ToLower().Contains(id))
                                throw new UEG_Exception(33554618, id);
                        }
                    }
                }
                // Keeps the expanded recipient list on the message; GetOriginalToName returns it.
                _Message["toname"] = utilisateurs;

                if (!storeSendOnly)
                {
                    // At least one recipient must be accepted unless only the SENT copy is being
                    // stored.
                    if ((utilisateursOk.Count == 0) && (_Message.IsCreation))
                        throw new UEG_Exception(33554618, LoadPack.Translate("Destinataire(s) non trouvé(s)"));
                }

                TClassTables _Tables = this._Message.GetTables("imessageprofil");
                if (!storeSendOnly)
                {
                    // Adds one unread row in the target folder for each accepted recipient.
                    // NewIMessageProfil supplies the column values in the order no_profil, shown,
                    // directory.
                    foreach (KeyValuePair<string, string> _Recipient in utilisateursOk)
                        _Tables.AddNewClassTable(NewIMessageProfil(_Recipient.Value, (int)IMessageMode.NonLu, _TargetDirectory));
                }
                // The sender's copy is created already read, in SENT. GetDestinataires and
                // GetCurrentDirectory skip SENT rows.
                if ((_SaveToSentDirectory && (senderNo != "")) || storeSendOnly)
                    _Tables.AddNewClassTable(NewIMessageProfil(senderNo, (int)IMessageMode.Lu, MetierMsg.DirectorySENT));

                TClassTables _Tables_1 = this._Message.GetTables("piece_jointe_imessage");
                // Cancellation is checked between phases, so a cancelled send stops before hashing
                // attachments.
                ContexteMetier.ProgressTraitment.CancelCheck();

                // Step 2 counts attachments, one progress tick each at the end of the loop.
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(2, _PiecesJointes.Count);
                foreach (MetierMsgAttachement _Attachment in _PiecesJointes.Values)
                {
                    ContexteMetier.ProgressTraitment.CancelCheck();
                    //On boucle sur les fichiers à lier avec le message
                    MD5 _CryptoSession = MD5.Create();
                    // Attachments without a stored number are new content: they are read once to
                    // get an MD5 hash, a size and a block count. Those three values decide whether
                    // identical content already exists in the database.
                    if (_Attachment.NoAttachment == "")
                    {
                        int _BlockCount = 0;
                        int _FileTraited = 0;
                        byte[] _Hash = null;
                        // A caller-supplied stream is hashed from its current position, while the
                        // upload seeks it back to 0. It must be seekable and positioned at the
                        // start for the hash and the uploaded data to match.
                        if (_Attachment.AttachmentDataSource != null)
                        {
                            //Chargement
                            byte[] Block = new byte[BlockSize];
                            // `NbCarLu` starts at 1 only to enter the loop, which ends when Read
                            // returns 0. For 70000 bytes the reads return 32000, 32000, 6000 and
                            // 0, so `_BlockCount` is 3 and `_FileTraited` is 70000.
                            int NbCarLu = 1;
                            while (NbCarLu > 0)
                            {
                                NbCarLu = _Attachment.AttachmentDataSource.Read(Block, 0, BlockSize);

                                _CryptoSession.TransformBlock(Block, 0, NbCarLu, null, 0);
                                if (NbCarLu > 0)
                                    _BlockCount++;
                                _FileTraited += NbCarLu;
                            }
                            // The empty final transform completes the MD5 computation; Hash is
                            // only available after it.
                            _CryptoSession.TransformFinalBlock(new byte[0], 0, 0);
                            _Hash = _CryptoSession.Hash;
                        }
                        else
                        {
                            //Chargement / v 1.5.19 pour supporter des fichiers énorme
                            FileStream _FileIn = null;
                            try
                            {
                                // FileMode.Open throws when the source file is missing. The
                                // finally block closes the file on every path.
                                _FileIn = new FileStream(_Attachment.AttachmentDataSourceFilename, FileMode.Open);
                                //Chargement
                                byte[] Block = new byte[BlockSize];
                                int NbCarLu = 1;
                                while (NbCarLu > 0)
                                {
                                    NbCarLu = _FileIn.Read(Block, 0, BlockSize);

                                    _CryptoSession.TransformBlock(Block, 0, NbCarLu, Block, 0);
                                    if (NbCarLu > 0)
                                        _BlockCount++;
                                    _FileTraited += NbCarLu;
                                }
                                _CryptoSession.TransformFinalBlock(new byte[0], 0, 0);
                                _Hash = _CryptoSession.Hash;
                            }
                            finally
                            {
                                if (_FileIn != null)
                                    _FileIn.Close();
                            }
                        }

                        //Génération du checksum
                        string _CheckSum = "";
                        // Formats the 16-byte MD5 as 32 upper-case hexadecimal characters. That is
                        // the form compared with `piece_jointe.md5`.
                        for (int i = 0; i < _Hash.Length; i++)
                            _CheckSum += _Hash[i].ToString("X2");

                        //Création de l'entête dans la table des pièces jointes
                        TClassTable _Table_1 = _Tables_1.AddNewClassTable(_Attachment.Name);

                        //Récupérer la classe de la pièce jointe
                        TClassTable _PieceJointeTable = new TClassTable(new Ref_PieceJointe(TypeRW.Cached), _ContexteCMetier);
                        // Looks for stored content with the same hash and size. If it exists, the
                        // link points to it and no data is uploaded again. Otherwise the new
                        // content row is filled, and its MagicNumber and block count are queued
                        // for the upload phase.
                        _PieceJointeTable.Read(ContexteMetier, 
                            new ChampWhere("piece_jointe", string.Format("piece_jointe.md5 = '{0}' AND piece_jointe.size = '{1}' ", _CheckSum, _FileTraited)));

                        TClassTable _PieceJointeCont = _Table_1.GetTable("piece_jointe");
                        // `IsCreation` still being true after the read means no stored content
                        // matched the hash and size.
                        if (_PieceJointeTable.IsCreation)
                        {
                            _PieceJointeCont["type"] = Path.GetExtension(_Attachment.Name);
                            _PieceJointeCont["md5"] = _CheckSum;
                            _PieceJointeCont["size"] = _FileTraited;
                            _PieceJointeCont["total_block"] = _BlockCount;
                            _NumeroMapping.Add(_Attachment.Name, _PieceJointeCont.MagicNumber);
                            _NbDeMessage += _BlockCount;
                        }
                        else
                            _Table_1.SetTable("piece_jointe", _PieceJointeTable);
                    }
                    else
                    {
                        //Création de l'entête dans la table des pièces jointes
                        TClassTable _Table_1 = _Tables_1.AddNewClassTable(_Attachment.Name);

                        //Récupérer la classe de la pièce jointe
                        TClassTable _PieceJointeTable = new TClassTable(new Ref_PieceJointe(TypeRW.Cached), _ContexteCMetier);
                        // Attachments that already have a number are only linked. long.Parse
                        // requires that number to be numeric.
                        _PieceJointeTable.Read(ContexteMetier, new ChampWhere("piece_jointe", "no_piece_jointe='" + StringSQL.AddSlash(_Attachment.NoAttachment) + "'"));
                        _PieceJointeTable["no_piece_jointe"] = long.Parse(_Attachment.NoAttachment);

                        _Table_1.SetTable("piece_jointe", _PieceJointeTable);
                    }

                    ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                }
            }

            ContexteMetier.ProgressTraitment.CancelCheck();

            // The transaction covers both the record save and the queuing of the attachment
            // blocks. A failure anywhere below rolls back through the context.
            CMetier.ContextTransaction t = base.BeginTransation(ContexteMetier, true);
            try
            {
                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(3, 1);

                // Recorded before BlockSauvegarde so that the upload branch below depends on the
                // state the message had before the save ran.
                bool _NewIMessage = false;
                if (_Message.IsCreation)
                {
                    _NewIMessage = true;

                    // The flag is set from the attachment set at send time; HavePJ reads it back.
                    if (this._PiecesJointes.Count > 0)
                        _Message["havepj"] = 1;
                    else
                        _Message["havepj"] = 0;
                }

                // Saves the record and its child tables, including the recipient rows, links and
                // new content rows, under transaction `t`.
                base.BlockSauvegarde(t);

                //On sauvegarde les pièces jointes
                if (_NewIMessage)
                {
                    // Step 4 counts data blocks; each queued block adds one tick.
                    ContexteMetier.ProgressTraitment.Stats.ChangeToStep(4, _NbDeMessage);
                    foreach (MetierMsgAttachement _Attachment in _PiecesJointes.Values)
                    {
                        ContexteMetier.ProgressTraitment.CancelCheck();
                        // Only attachments without a stored number may need uploading. Those
                        // matched to existing content have no `_NumeroMapping` entry and are
                        // skipped by the guard just below.
                        if (_Attachment.NoAttachment == "")
                        {
                            //Sauvegarde
                            try
                            {
                                //Blindage maximum v 3.4
                                if (!_NumeroMapping.ContainsKey(_Attachment.Name))//On peut pas le cas ça arrive qqfois en rentrant pas dans la boucle de création ci dessus
                                    continue;

                                // `_NoBlock` becomes the `ordre` column, which DownloadAttachment
                                // sorts by to put the file back together.
                                int _NoBlock = 0;
                                Stream _FileIn = null;
                                try
                                {
                                    // A caller-supplied stream is rewound to 0 for the upload,
                                    // while a file is opened again by path.
                                    if (_Attachment.AttachmentDataSource != null)
                                    {
                                        _FileIn = _Attachment.AttachmentDataSource;
                                        _FileIn.Seek(0, SeekOrigin.Begin);
                                    }
                                    else
                                        _FileIn = new FileStream(_Attachment.AttachmentDataSourceFilename, FileMode.Open);
                                    //Chargement
                                    byte[] Block = new byte[BlockSize];
                                    int NbCarLu = 1;
                                    while (NbCarLu > 0)
                                    {
                                        ContexteMetier.ProgressTraitment.CancelCheck();

                                        // The last partial block gets an array of exactly the
                                        // remaining size, because the whole array is
                                        // base64-encoded. For 70000 bytes, the reads at 0 and
                                        // 32000 take 32000 bytes each; at 64000 a 6000-byte array
                                        // is used; at 70000 a zero-length read ends the loop.
                                        if (_FileIn.Position + BlockSize > _FileIn.Length)
                                        {
                                            Block = new byte[_FileIn.Length - _FileIn.Position];
                                            NbCarLu = _FileIn.Read(Block, 0, (int)(_FileIn.Length - _FileIn.Position));
                                        }
                                        else
                                            NbCarLu = _FileIn.Read(Block, 0, BlockSize);

                                        if (NbCarLu > 0)
                                        {
                                            // Each block becomes its own replicated insert. The
                                            // MagicField refers to the new content row by its
                                            // MagicNumber, so the block can be written before that
                                            // row's real number is known.
                                            InsInsertMagic _IMagic = new InsInsertMagic("piece_jointe_data",
                                            new[] { new MagicField("no_piece_jointe", "", _NumeroMapping[_Attachment.Name]),
                                                new Field("data", Convert.ToBase64String(Block)),
                                                new Field("ordre", _NoBlock++)});
                                            RepJob _ReplicationJob = new RepJob(_IMagic);
                                            _ReplicationJob.Priority = base.RepPriorities;
                                            _ReplicationJob.JobType = Constantes.JobTypes.PriorityRit;
                                            // The job carries the message's replication priority
                                            // and type `PriorityRit`. The returned value is not
                                            // used.
                                            NoReturns _NoReturn = ContexteMetier.SendToReplicateur(_ReplicationJob);
                                            ContexteMetier.ProgressTraitment.Stats.CurrentNbMade++;
                                        }
                                    }
                                    // An attachment that produced no block, such as an empty file,
                                    // fails the send with an error naming it.
                                    if (_NoBlock == 0)
                                        throw new UEG_Exception(33554457, _Attachment.Name);
                                }
                                finally
                                {
                                    // Only files opened here are closed; a stream supplied by the
                                    // caller is left open.
                                    if (_Attachment.AttachmentDataSource == null)
                                        if (_FileIn != null)
                                            _FileIn.Close();
                                }
                            }
                            catch (CancelException)
                            {
                                // Cancellation passes through unchanged, while any other failure
                                // is wrapped with the attachment name. Both then reach the
                                // rollback handlers below.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                throw new UEG_Exception(ex, 33554457, _Attachment.Name);
                            }
                        }
                    }
                }

                // Attachments are finished before the set is rebuilt from the saved links. The
                // mapping lets each new attachment take its MagicNumber as its identifier.
                CloseAttachments();
                ReloadAttachments(_NumeroMapping);

                ContexteMetier.ProgressTraitment.Stats.ChangeToStep(5, ContexteMetier.Compteur);
                // Commit happens only after every block has been queued, so a failure in the
                // upload loop leaves nothing committed.
                Commit(t);
            }
            catch (CancelException)
            {
                // A cancellation rolls back and returns normally, so the caller does not get an
                // exception for a cancelled send.
                ContexteMetier.RollBack();
            }
            catch
            {
                // Any other failure rolls back and rethrows the original exception.
                ContexteMetier.RollBack();
                throw;
            }
        }

        /// <summary>
        /// Ferme les pièces jointes du message
        /// </summary>
        public void CloseAttachments()
        {
            // Calls Finished on every attachment. `_Sauvegarde` calls this after a successful
            // upload, before ReloadAttachments replaces the set.
            foreach (MetierMsgAttachement _Attachment in _PiecesJointes.Values)
                _Attachment.Finished();
        }
        #region Formatage message systeme
        /// <summary>
        /// Turns the current body into a system notice. The sender becomes the product name, and no
        /// SENT copy is kept because no such sender profile is expected. A greeting is put in
        /// front, and a notes paragraph naming the notification type plus a signature are added at
        /// the end. Each call adds these pieces again, so it should run once per message.
        /// </summary>
        internal void _FormatSystemMsg(TypeInfoSyst Type)
        {
            // On force la coupure avec les messages précédents de l'utilisateur par défaut.
            this.SenderName = LoadPack.ProductName;
            this.SaveToSentDirectory = false;
            if (_CacheMessageBody == null)
                _CacheMessageBody = new StringBuilder();
            // Ajout de la civilité au début du message
            _CacheMessageBody.Insert(0, "<p class=\"salutations\" >" + LoadPack.Translate("Bonjour, ") + "</p>");
            _CacheMessageBodyHasChanged = true;

            _CacheMessageBody.Append("<p class=\"notes\">");
            _CacheMessageBody.Append(LoadPack.StringFormat("Vous recevez ce message car vous êtes abonné à la liste de diffusion de messages systèmes «{0}».", EnumDescription.ReturnDescription(Type)));
            _CacheMessageBody.Append("<br/>");
            _CacheMessageBody.Append(LoadPack.Translate("Pour ne plus recevoir ce type de message, vous pouvez vous désabonner en cliquant sur le bouton «infos système», présent en haut de votre messagerie."));
            _CacheMessageBody.Append("</p>");
            // Ajout d\'une signature
            this.AppendSignature(LoadPack.StringFormat("Le module de {0}", EnumDescription.ReturnDescription(Type)));
        }

        #endregion

        /// <summary>
        /// Permet d'envoyer un message système bouchonnant le SUJET et le CORPS du message, ce message s'envoie au groupe de notification correspondant au type
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        public void SystemSend(ContexteMetier ContexteMetier, TypeInfoSyst Type)
        {
            // The message is formatted and saved only when the notification group has at least one
            // active member. With no member nothing is sent, and the body stays unformatted.
            string[] _Notif = GetProfilsForSystemAlert(ContexteMetier, Type, "");
            if (_Notif.Length > 0)
            {
                this._FormatSystemMsg(Type);
                AddDestinataireNos(_Notif);
                Sauvegarde(ContexteMetier, true);
            }
        }

        /// <summary>
        /// Version for WebForms
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        public void SystemSendWF(ContexteMetier ContexteMetier, TypeInfoSyst Type)
        {
            // Same recipient rule as SystemSend, but without `_FormatSystemMsg`: the body and
            // sender stay exactly as the caller built them.
            string[] _Notif = GetProfilsForSystemAlert(ContexteMetier, Type, "");
            if (_Notif.Length > 0)
            {
                AddDestinataireNos(_Notif);
                Sauvegarde(ContexteMetier, true);
            }
        }

        /// <summary>
        /// Version For WebForms (pour le Cron d'envoi) 
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        /// <param name="NoProfils"></param>
        public void SystemSendWF(ContexteMetier ContexteMetier, TypeInfoSyst Type, List<string> NoProfils)
        {
            // The list form limits the notification group to the given profile numbers; a null or
            // empty list applies no limit.
            string[] _Notif = GetProfilsForSystemAlert(ContexteMetier, Type, NoProfils);
            if (_Notif.Length > 0)
            {
                AddDestinataireNos(_Notif);
                Sauvegarde(ContexteMetier, true);
            }
        }

        /// <summary>
        /// Version for WebForms
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        /// <param name="NoMag"></param>
        public void SystemSendWF(ContexteMetier ContexteMetier, TypeInfoSyst Type, string NoMag)
        {
            // The string form limits the group to one shop; an empty shop number applies no limit.
            string[] _Notif = GetProfilsForSystemAlert(ContexteMetier, Type, NoMag);
            if (_Notif.Length > 0)
            {
                AddDestinataireNos(_Notif);
                Sauvegarde(ContexteMetier, true);
            }
        }

        /// <summary>
        /// Retourne les numéros de profils attachés à un magasins
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="no_magasin"></param>
        /// <returns></returns>
        public static string[] GetProfilsForMagasin(ContexteMetier ContexteMetier, string no_magasin)
        {
            // Returns the profile numbers of one shop, in database order. An unknown shop gives an
            // empty array.
            List<string> list = new List<string>();
            new SQLDirectReader(ContexteMetier.Pool,
                string.Format("SELECT p.no_profil FROM profil AS p WHERE p.no_magasin = '{0}'",
                StringSQL.AddSlash(no_magasin))).OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                {
                    while (result.DataReader.Read())
                        list.Add(result.DataReader.GetString(0));
                }).Execute(ContexteMetier.ProgressTraitment);

            return list.ToArray();
        }
        /// <summary>
        /// The group is found by the lowercase enum name of Type, and only active memberships
        /// count. Because of the LEFT JOINs, membership rows without a matching profile still
        /// return a row.
        /// </summary>
        public static string[] GetProfilsForSystemAlert(ContexteMetier ContexteMetier, TypeInfoSyst Type, List<string> Profils)
        {
            List<string> list = new List<string>();

            string SQL = "SELECT p.no_profil FROM groupe_profils AS gp LEFT JOIN groupe_profils_composition AS gpc ON (gp.no_groupe_profils = gpc.no_groupe_profils) LEFT JOIN profil AS p ON (gpc.no_profil = p.no_profil) ";
            SQL += string.Format("WHERE gp.groupname = '{0}' AND gpc.actif = true ", Type.ToString().ToLower());
            // With a null or empty list, every active member of the group is returned.
            if (null != Profils && Profils.Count > 0)
                SQL += string.Format("AND p.no_profil IN ({0})", RepCommon.StringSQL.GenerationIN(Profils));

            SQLDirectReader _Reader = new SQLDirectReader(ContexteMetier.Pool, SQL);
            _Reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                    list.Add(SqlDataResult.DataReader.GetString(0));
            };
            _Reader.Execute(ContexteMetier.ProgressTraitment);
            return list.ToArray();
        }
        /// <summary>
        /// Retourne les numéros de profils attachés à un groupe de distribution Type
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        /// <param name="NoMagasin"></param>
        /// <returns></returns>
        public static string[] GetProfilsForSystemAlert(ContexteMetier ContexteMetier, TypeInfoSyst Type, string NoMagasin)
        {
            // Same query as the list overload. The `""` passed by SystemSend and SystemSendWF
            // selects this overload and applies no shop filter.
            List<string> list = new List<string>();
            string SQL = "SELECT p.no_profil FROM groupe_profils AS gp LEFT JOIN groupe_profils_composition AS gpc ON (gp.no_groupe_profils = gpc.no_groupe_profils) LEFT JOIN profil AS p ON (gpc.no_profil = p.no_profil) ";
            SQL += string.Format("WHERE gp.groupname = '{0}' AND gpc.actif = true ", Type.ToString().ToLower());
            if (NoMagasin != "")
                SQL += string.Format("AND p.no_magasin = '{0}'", StringSQL.AddSlash(NoMagasin));

            SQLDirectReader _Reader = new SQLDirectReader(ContexteMetier.Pool, SQL);
            _Reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                    list.Add(SqlDataResult.DataReader.GetString(0));
            };
            _Reader.Execute(ContexteMetier.ProgressTraitment);
            return list.ToArray();
        }
        /// <summary>
        /// Permet d'envoyer un message système à la liste des profils de la liste Profils
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        /// <param name="Profils"></param>
        public void SystemSend(ContexteMetier ContexteMetier, TypeInfoSyst Type, List<string> Profils)
        {
            // Unlike the two-argument form, this does not check the result first. With no
            // subscriber and no other recipient set, `_Sauvegarde` rejects the message for lack of
            // recipients after the body has already been formatted.
            this._FormatSystemMsg(Type);
            AddDestinataireNos(GetProfilsForSystemAlert(ContexteMetier, Type, Profils));
            Sauvegarde(ContexteMetier, true);
        }

        /// <summary>
        /// Permet d'envoyer un message système à par magasin
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Type"></param>
        /// <param name="NoMagasin"></param>
        public void SystemSend(ContexteMetier ContexteMetier, TypeInfoSyst Type, string NoMagasin)
        {
            // Formats before resolving recipients, so the body is changed even if the save then
            // fails for lack of recipients.
            this._FormatSystemMsg(Type);
            AddDestinataireNos(GetProfilsForSystemAlert(ContexteMetier, Type, NoMagasin));
            Sauvegarde(ContexteMetier, true);
        }

        /// <summary>
        /// Envoi le message en connaissant préalablement ses destinataires
        /// </summary>
        /// <param name="ContexteMetier"></param>
        public void Send(ContexteMetier ContexteMetier)
        {
            // Uses only recipients already set through the SetDestinataires or AddDestinataires
            // methods.
            this.Sauvegarde(ContexteMetier, true);
        }

        /// <summary>
        /// Envoi le message à au(x) destinataire(e)s
        /// </summary>
        /// <param name="Destinataires">Les destinataires qui peuvent être par login / prénom / liste de diffussion</param>
        /// <param name="ContexteMetier"></param>
        public void SendTo(ContexteMetier ContexteMetier, string Destinataires)
        {
            // Replaces any earlier names; profile numbers added before are kept and also receive
            // the message.
            this.SetDestinataires(Destinataires);
            this.Sauvegarde(ContexteMetier, true);
        }

        /// <summary>
        /// Envoi le message directement vers un numéro de profil (ou plusieurs noProfil:noProfil2:...)
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="NosProfil">numéro(s) de profils</param>
        public void SendToNoProfil(ContexteMetier ContexteMetier, params string[] NosProfil)
        {
            // Adds the numbers to those already present, skipping empty and repeated ones.
            foreach (string noProfil in NosProfil)
                this.AddDestinataireNos(noProfil);
            this.Sauvegarde(ContexteMetier, true);
        }

        #endregion

        #region Methodes interne

        /// <summary>
        /// Works on the first row of the current profile. If that row is not already in the
        /// requested state, an update of `shown` for this message and profile is sent to the
        /// replicator, outside any transaction, and the in-memory row is changed to match. Returns
        /// true only when such an update was sent.
        /// </summary>
        bool _MarkReaded(ContexteMetier ContexteMetier, bool Readed)
        {
            string No_Profil = ContexteMetier.UserParam.No_Profil;
            if (No_Profil != "")
            {
                // Mettre à jours la table imessageprofil
                TClassTables _Tables = _Message.GetTables("imessageprofil");
                foreach (TClassTable _Table in _Tables)
                {
                    // Si le message lui est dédié, vérifie s'il l'a déjà lu.
                    if ((_Table["no_profil"]).ToString() == No_Profil)
                    {
                        // Only an unread row can become read, and only a read row can become
                        // unread; any other `shown` value is left alone and counts as no change.
                        if ((Readed && (((int)_Table["shown"] == (int)IMessageMode.NonLu))) || (!Readed && ((int)_Table["shown"] == (int)IMessageMode.Lu)))
                        {
                            Instructions _I = new Instructions();
                            int _Readed;
                            if (Readed)
                                _Readed = (int)IMessageMode.Lu;
                            else
                                _Readed = (int)IMessageMode.NonLu;
                            Instruction _Instruction = new InstructionUpdateWithCondition("imessageprofil",
                                new[] { new Field("shown", _Readed) },
                                string.Format("imessageprofil.no_imessage = '{0}' AND imessageprofil.no_profil = '{1}' ",
                                    StringSQL.AddSlash(_Message["no_imessage"].ToString()),
                                    StringSQL.AddSlash(No_Profil)));
                            _Instruction.Erreur = false;
                            _I.Add(_Instruction);
                            // Envoi de la demande au replicateur.
                            ContexteMetier.SendToReplicateur(_I, this._DetermineReplicationPriority(), Constantes.JobTypes.Priority);
                            // Keeping the loaded row in step lets ReadedForProfil and later calls
                            // see the new state without reloading.
                            _Table["shown"] = _Readed;
                            return true;
                        }
                    }
                }
                return false;
            }
            else
                throw new ArgumentException(LoadPack.Translate("Il n'y a aucun profil courant défini !"));
        }

        /// <summary>
        /// Inverse of the MessageBody getter: "Hi" is stored as `text/plain[SGk=]`. The type label
        /// is `text/plain` even when the body holds the HTML paragraphs written by the AppendLine,
        /// AppendSignature and AppendSalutation methods.
        /// </summary>
        void _ComposeMessage()
        {
            if (null != _CacheMessageBody)
            {
                if (this._CacheMessageBodyHasChanged)
                {
                    this._Message["message"] = "text/plain[" +
                        Convert.ToBase64String(Encoding.UTF8.GetBytes(this._CacheMessageBody.ToString())) + "]";
                    this._CacheMessageBodyHasChanged = false;
                }
            }
        }

        /// <summary>
        /// Maps Low, Normal and High to the replicator's Low, Medium and High. Any other stored
        /// value throws NotSupportedException.
        /// </summary>
        Constantes.RepPriorities _DetermineReplicationPriority()
        {
            switch ((IMailPriorities)this._Message["priority"])
            {
                case IMailPriorities.Low:
                    return Constantes.RepPriorities.Low;
                case IMailPriorities.Normal:
                    return Constantes.RepPriorities.Medium;
                case IMailPriorities.High:
                    return Constantes.RepPriorities.High;
                default:
                    throw new NotSupportedException(LoadPack.Translate("Priorité de message inconnue"));
            }
        }

        /// <summary>
        /// Rebuilds the attachment set from the link rows. Attachments created by the current save
        /// take their MagicNumber from the mapping; all others take the stored `no_piece_jointe`.
        /// Dictionary.Add throws on a repeated name, so link names must be unique within a message.
        /// </summary>
        void ReloadAttachments(Dictionary<string, MagicNumber> nosPJ)
        {
            _PiecesJointes.Clear();
            TClassTables _Tables = _Message.GetTables("piece_jointe_imessage");
            foreach (TClassTable _Table in _Tables)
            {
                MetierMsgAttachement _Att;
                if (nosPJ != null && nosPJ.ContainsKey((string)_Table["nom"]))
                {
                    uint magicPJ = nosPJ[(string)_Table["nom"]].Magic;
                    _Att = MetierMsgAttachement.CreateFromDatabase(magicPJ.ToString(),
                        (string)_Table["nom"],
                        (int)_Table.GetTable("piece_jointe")["size"]);
                }
                else
                    _Att = MetierMsgAttachement.CreateFromDatabase((_Table.GetTable("piece_jointe")["no_piece_jointe"]).ToString(),
                        (string)_Table["nom"], 
                        (int)_Table.GetTable("piece_jointe")["size"]);
                _PiecesJointes.Add(_Att.Name, _Att);
            }
            // XML-bodied messages also carry attachments inline as base64. They are added next to
            // the linked ones under the same unique-name rule.
            string MessageDatas = (string)_Message["message"];
            if (MessageDatas.Length > 0)
            {
                if (MessageDatas[0] == '<')
                {
                    PolarisIMailBody ralrifenMsg = PolarisIMailBody.LoadFromXML(MessageDatas);
                    foreach (PolarisMsgAttachment _Att in ralrifenMsg.RawAttachments)
                    {
                        MetierMsgAttachement _MetierAtt = MetierMsgAttachement.CreateFromBytes(Convert.FromBase64String(_Att.B64Encoded), _Att.Name);
                        this._PiecesJointes.Add(_MetierAtt.Name, _MetierAtt);
                    }
                }
            }
        }

        #endregion

        #region Accessor message

        /// <summary>
        /// Récupère les nb de nouveaux messages pour chaque profil de la liste passée en argument - UTILISE : MetierMsg.DirectoryTRASH
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Results">liste des profils réindexées par nb de nouveaux messages</param>
        public static void LookMsgNbByProfils(ContexteMetier ContexteMetier, Dictionary<string, int> Results)
        {
            // An empty dictionary asks for every profile that has unread messages; a non-empty one
            // limits the query to its keys. Unread means `shown` is unread and the folder is not
            // TRASH. Keys with no unread message keep the value they had, so callers should preset
            // them, for example to 0.
            SQLDirectReader reader;
            if (0 == Results.Count)
                reader = new SQLDirectReader(ContexteMetier.Pool,
                   string.Format("SELECT m.no_profil, COUNT(m.no_imessageprofil) AS nbmsg FROM imessageprofil AS m WHERE m.directory <> '{0}' AND m.shown = '{1}' GROUP BY m.no_profil",
                   DirectoryTRASH, (int)IMessageMode.NonLu));
            else
                reader = new SQLDirectReader(ContexteMetier.Pool,
                   string.Format("SELECT m.no_profil, COUNT(m.no_imessageprofil) AS nbmsg FROM imessageprofil AS m WHERE m.directory <> '{0}' AND m.shown = '{1}' AND m.no_profil IN ({2}) GROUP BY m.no_profil",
                   DirectoryTRASH, (int)IMessageMode.NonLu, StringSQL.GenerationIN(Results.Keys)));
            reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ((ProgressTraitment)Sender).CancelCheck();
                    string no_profil = SqlDataResult.DataReader.GetString(0);
                    int nbMsg = Convert.ToInt32(SqlDataResult.DataReader.GetValue(1));
                    if (Results.ContainsKey(no_profil))
                        Results[no_profil] = nbMsg;
                    else
                        Results.Add(no_profil, nbMsg);
                }
            };
            reader.Execute(ContexteMetier.ProgressTraitment);
        }

        /// <summary>
        /// Récupère en Un select les nb de nouveaux messages (si vous en avez besoin sinon utilisez la méthode de Message)pour chaque profil associé à une liste de message où shown = 0 (donc pas lu)
        /// (pour affichage obscur)
        /// Un utilisateur peut être associé à plussieurs messages et peut donc apparaitre plusieurs fois
        /// </summary>
        /// <param name="NoMsg">Les no des messages à vérifier</param>
        /// <param name="Results">La table des résultats</param>
        public static void LookMsgForMsgReceiver(ContexteMetier ContexteMetier, IEnumerable<string> NoMsg, Dictionary<string, int> Results)
        {
            // Results is cleared first. A profile is counted when it has an unread row for one of
            // the given messages, but its count covers all its unread rows outside TRASH. A null
            // list counts every profile, and only counts above 0 are added.
            string _SQLTemplate = "SELECT m.no_profil, COUNT(m.no_imessageprofil) AS nbmsg FROM imessageprofil AS m WHERE m.directory <> '{0}' AND m.shown = '0' {1} GROUP BY m.no_profil";
            string subcondition;
            if (null == NoMsg)
                subcondition = "";
            else
                subcondition = string.Format("AND m.no_profil IN (SELECT no_profil FROM imessageprofil WHERE shown = '0' AND no_imessage IN ({0}))", StringSQL.GenerationIN(NoMsg));
            SQLDirectReader reader = new SQLDirectReader(ContexteMetier.Pool, 
                string.Format(_SQLTemplate, DirectoryTRASH, subcondition));
            Results.Clear();
            reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    ((ProgressTraitment)Sender).CancelCheck();
                    string no_profil = SqlDataResult.DataReader.GetString(0);
                    int nbMsg = Convert.ToInt32(SqlDataResult.DataReader.GetValue(1));
                    if (nbMsg > 0)
                        Results.Add(no_profil, nbMsg);
                }
            };
            reader.Execute(ContexteMetier.ProgressTraitment);
        }

        /// <summary>
        /// Loadicon for un utilisateur
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="Utilisateur">Nom de l'utilisateur</param>
        public static string LoadProfilIcon(ContexteMetier ContexteMetier, string Utilisateur)
        {
            // Returns "-1" when no profile matches. ILIKE makes the match case-insensitive, and
            // `%` or `_` in the name act as wildcards; if several profiles match, the first row
            // read wins.
            string s_img = "-1";
            SQLDirectReader reader = new SQLDirectReader(ContexteMetier.Pool,
            string.Format("SELECT icon FROM profil WHERE utilisateur ILIKE '{0}'", StringSQL.AddSlash(Utilisateur)));
            reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                if (SqlDataResult.DataReader.Read())
                {
                    s_img = SqlDataResult.DataReader.GetString(0);
                }
            };
            reader.Execute(ContexteMetier.ProgressTraitment);
            return s_img;
        }

        /// <summary>
        /// Déplacer un ensemble de message depuis un répertoire vers un autre, un profil spécifique sera précisé via le contexMétier
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="SourceFolder"></param>
        /// <param name="DestFolder"></param>
        /// <param name="NoMessages"></param>
        public static void MultiMove(ContexteMetier ContexteMetier, string SourceFolder, string DestFolder, IEnumerable<string> NoMessages)
        {
            // One conditional update, limited to the current profile and to rows still in the
            // source folder. It goes straight to the replicator, so MetierMsg objects already
            // loaded keep their old folder values.
            Instructions _I = new Instructions();
            Instruction _Instruction = new InstructionUpdateWithCondition("imessageprofil",
                        new[] { new Field("directory", DestFolder) },
                        string.Format("no_imessage IN ({0}) AND no_profil = '{1}' AND directory = '{2}'",
                            StringSQL.GenerationIN(NoMessages),
                            StringSQL.AddSlash(ContexteMetier.UserParam.No_Profil),
                            StringSQL.AddSlash(SourceFolder)), false);
            _Instruction.Erreur = false;
            _I.Add(_Instruction);
            // Envoi de la demande au replicateur.
            ContexteMetier.SendToReplicateur(_I, Constantes.RepPriorities.Medium, Constantes.JobTypes.Priority);
        }

        /// <summary>
        /// Vider la corbeille
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="NoProfil"></param>
        public static void EmptyTrash(ContexteMetier ContexteMetier, string NoProfil)
        {
            // Deletes only this profile's `imessageprofil` rows in TRASH; the message record and
            // the other profiles' rows are not touched.
            Instructions _I = new Instructions();
            Instruction _Instruction = new InstructionDeleteWithCondition("imessageprofil",
                        string.Format("directory = '{0}' AND no_profil = '{1}'",
                        DirectoryTRASH, StringSQL.AddSlash(NoProfil)), false);
            _Instruction.Erreur = false;
            _I.Add(_Instruction);
            // Envoi de la demande au replicateur.
            ContexteMetier.SendToReplicateur(_I, Constantes.RepPriorities.Medium, Constantes.JobTypes.Priority);
        }
        /// <summary>
        /// Vider la corbeille de certains final_created
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="NoProfil"></param>
        public static void DeleteFromTrash(ContexteMetier ContexteMetier, string NoProfil, List<string> NosIMessageProfil)
        {
            // Takes row numbers (`no_imessageprofil`), not message numbers. Rows outside TRASH or
            // owned by another profile are left even if listed.
            Instructions _I = new Instructions();
            Instruction _Instruction = new InstructionDeleteWithCondition("imessageprofil",
                        string.Format("directory = '{0}' AND no_profil = '{1}' AND no_imessageprofil IN ({2})",
                        DirectoryTRASH, StringSQL.AddSlash(NoProfil), StringSQL.GenerationIN(NosIMessageProfil.ToArray())), false);
            _Instruction.Erreur = false;
            _I.Add(_Instruction);
            // Envoi de la demande au replicateur.
            ContexteMetier.SendToReplicateur(_I, Constantes.RepPriorities.Medium, Constantes.JobTypes.Priority);
        }

        /// <summary>
        /// Résoud une liste de diffussion
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DestinataireName"></param>
        /// <returns></returns>
        public static string ParseListeDiffusion(ContexteMetier ContexteMetier, string DestinataireName, string no_profil = null)
        {
            // ressortie lors des résolutions successives
            // key = le nom de la liste de diffusion à trouver
            // value = noms recherchés correspondant dans la bdd
            Dictionary<string, string> dicoResolution = new Dictionary<string, string>();
            SQLDirectReader _Reader;
            string requete;

            //Sélection des groupes de profils dont les droits ne valent pas *
            requete = "SELECT gp.groupname, array_to_string(array_accum(p.utilisateur), ';'::text) FROM profil AS p " +
            " LEFT JOIN groupe_profils_composition AS gpc ON (gpc.no_profil = p.no_profil) " +
            " LEFT JOIN groupe_profils AS gp ON (gp.no_groupe_profils = gpc.no_groupe_profils) " +
            " WHERE p.quarantaine = 0 AND gp.quarantaine = 0 AND gp.rights != '*' " +
            " GROUP BY gp.groupname";

            // Group names map to the ';'-joined user names of their members who are not in
            // quarantine. Groups whose rights are `*` are excluded, so such a group name is
            // treated as a plain user name.
            _Reader = new SQLDirectReader(ContexteMetier.Pool, requete);
            _Reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    string _DicoKey = SqlDataResult.DataReader.GetString(0);
                    // The first entry for a name wins. Groups are loaded before diffusion lists,
                    // so a group name takes precedence over a list with the same label.
                    if (!dicoResolution.ContainsKey(_DicoKey))
                        dicoResolution.Add(_DicoKey, SqlDataResult.DataReader.GetString(1));
                }
            };
            _Reader.Execute(ContexteMetier.ProgressTraitment);

            // A null profile falls back to the current user's profile; an empty one skips
            // diffusion lists entirely.
            if (null == no_profil)
                no_profil = ContexteMetier.UserParam.No_Profil;

            // Lists must be shared or owned by the profile, and a list whose label equals an
            // existing user name is ignored. DISTINCT ON keeps the lowest `no_listediffusion` for
            // each label.
            if (no_profil != "" && null != no_profil)
            {
                //Sélection des listes de diffusion partagées ou du profil
                requete = string.Format("SELECT DISTINCT ON (libelle) libelle, destinataires, no_listediffusion FROM listediffusion WHERE quarantaine = 0 AND (shared=true OR no_profil = '{0}') AND libelle NOT IN (SELECT utilisateur FROM profil WHERE quarantaine = 0) ORDER BY libelle, no_listediffusion", StringSQL.AddSlash(no_profil));
                _Reader = new SQLDirectReader(ContexteMetier.Pool, requete);
                _Reader.DatasTraitment += delegate(SQLDirectReader Sender, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        string _DicoKey = SqlDataResult.DataReader.GetString(0);
                        if (!dicoResolution.ContainsKey(_DicoKey))
                            dicoResolution.Add(_DicoKey, SqlDataResult.DataReader.GetString(1));
                    }
                };
                _Reader.Execute(ContexteMetier.ProgressTraitment);
            }
            // Only the input is lowercased; dictionary keys are compared as stored, so a group or
            // list name matches only when it is stored in lowercase.
            return _ParseListeDiffusion(dicoResolution, new Dictionary<string, bool>(), DestinataireName.ToLower());
        }

        #region Privée

        /// <summary>
        /// Fonction de formattage d'un body d'email
        /// </summary>
        /// <param name="Contain"></param>
        /// <returns></returns>
        public static string PrepareBody(string Contain, string SenderName, params KeyValuePair<string, string>[] ReplaceList)
        {
            // Keeps what lies between `<body>` and `</body>`, also dropping the character just
            // before `</body>`. For `<body>abc\n</body>` the result is "abc". The sender, product
            // and editor placeholders are then replaced, followed by each `{{key}}` from
            // ReplaceList in order.
            string texte = Contain;
            // Remove head and body tags
            int index = texte.IndexOf("<body>");
            if (index >= 0)
                texte = texte.Substring(index + 6);
            index = texte.IndexOf("</body>");
            if (index >= 0)
                texte = texte.Substring(0, index - 1);
            texte = texte.Replace("{{sender_name}}", FormatString.StylePrenom(SenderName));
            texte = texte.Replace("{{product_name}}", LoadPack.ProductName);
            texte = texte.Replace("{{editor_name}}", LoadPack.PublisherName);
            foreach (KeyValuePair<string, string> _KeyValue in ReplaceList)
                texte = texte.Replace("{{" + _KeyValue.Key + "}}", _KeyValue.Value);
            return texte;
        }

        /// <summary>
        /// Splits on ';', trims each entry, drops empty ones and keeps the first occurrence of each
        /// value. For example, " bob; ;alice;bob" gives [bob, alice].
        /// </summary>
        static string[] ParseProfil(string Profils)
        {
            List<string> _Profils = new List<string>();
            string _Profil, _Value;
            foreach(string profil in Profils.Split(';'))
            {
                _Profil = profil;
                _Value = _Profil.Trim();
                if ((_Value != "") && (!_Profils.Contains(_Value)))
                    _Profils.Add(_Value);
            }
            return _Profils.ToArray();
        }

        /// <summary>
        /// The value order must match the columns the `imessageprofil` rows are created with:
        /// profile number, read state, folder.
        /// </summary>
        private static object[] NewIMessageProfil(string no_profil, int shown, string directory)
        {
            return new object[]{no_profil,
				shown,
				directory};
        }

        /// <summary>
        /// Expands names recursively. DicoResolu is shared across the recursion and records every
        /// name already seen, which stops cycles and duplicates. With team = "alice;bob" and all =
        /// "team;carol", the input "all;alice" gives "alice;bob;carol". A separator is added before
        /// an expansion that may come back empty, so the result can contain empty entries;
        /// `_Sauvegarde` skips those.
        /// </summary>
        private static string _ParseListeDiffusion(Dictionary<string, string> DicoResolution, Dictionary<string, bool> DicoResolu, string AResoudre)
        {
            StringBuilder Res = new StringBuilder();
            //Recentrer la résolution dans un tableau pour faciliter accès par la suite
            string _Profil;
            foreach (string profil in ParseProfil(AResoudre))
            {
                _Profil = profil;
                if (!DicoResolu.ContainsKey(_Profil))
                {
                    // The name is marked before it is expanded, so a group that contains itself is
                    // expanded only once.
                    DicoResolu.Add(_Profil, true);
                    if (Res.Length != 0)
                        Res.Append(";");
                    if (DicoResolution.ContainsKey(_Profil))
                    {
                        // correction : on supprimait une case => chaine vide.
                        // le parseListeDiffusion supprime les profils à exclure de ce membre aussi plus de suppression 
                        // a prévoir à ce niveau.
                        Res.Append(_ParseListeDiffusion(DicoResolution, DicoResolu, DicoResolution[_Profil]));
                    }
                    else
                    {
                        Res.Append(_Profil);
                    }
                }
            }
            return Res.ToString();
        }

        #endregion

        #endregion
        #region RepMetier

        /// <summary>
        /// Retoune la liste des classes pour lesquelles un CheckData propre à un CMetier doit être fait après la sauvegarde
        /// </summary>
        /// <returns></returns>
        public override List<int> ListCheckData()
        {
            // The empty list means no class of this business object needs a CheckData pass after
            // saving.
            return new List<int>();
        }
        #endregion
    }
}
