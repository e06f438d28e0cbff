/*
 * Manages a slideshow (a "sequencephoto" row) and its ordered list of photo rows in the RepMetier
 * table model, from loading through editing to replication. NewClass builds the tree: the root
 * row, whose construction event adds the "listesequencephoto" collection, each row of which gets a
 * TPhoto child bound to the "photo" table. The editing methods then act on that tree under
 * MutexRead and reset the cached photo count. Load runs a COUNT query first, so each photo read
 * can advance PercentageLoad. Saving renumbers the list, sends list and link instructions to the
 * replicator before commit, and then drops deleted rows from memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace norroZo.Utilitaire
{
    public class MetierSequencePhoto : RepMetier.CMetier
    {
        #region Constantes
        private const string AliasSequencePhoto = "sequencephoto";
        #endregion

        #region Classe imbriqué
        /// <summary>
        /// Read-only view of one list row and its TPhoto child, cast from the "photo" table in the
        /// constructor; values are read live from the tables, not copied.
        /// </summary>
        public class Photo
        {
            #region Variables
            private TPhoto _Photo;
            private RepMetier.TClassTable _ListeSequencePhoto;
            #endregion

            #region Constructeurs
            internal Photo(RepMetier.TClassTable listesequencephoto)
            {
                _ListeSequencePhoto = listesequencephoto;
                _Photo = (TPhoto)listesequencephoto.GetTable("photo");
            }
            #endregion

            #region Propriétés
            public RepGestionBase.Replication.MagicNumber MagicRef
            { get { return _ListeSequencePhoto.MagicNumber; } }
            #endregion

            #region Propriétés
            public string MD5
            { get { return (string)_Photo["md5"]; } }

            public int Size
            { get { return (int)_Photo["size"]; } }

            public string Data
            { get { return (string)_Photo["data"]; } }

            public System.Drawing.Image Image
            { get { return _Photo.Image; } }

            public Int64 No_Photo
            {
                get
                {
                    // A photo that has not been numbered yet reads as 0, not null.
                    if (_Photo["no_photo"] == null) return 0;
                    else return (Int64)_Photo["no_photo"];
                }
            }

            public RepCommon.TypeQuarantaine Quarantaine
            { get { return (RepCommon.TypeQuarantaine)_Photo["quarantaine"]; } }
            #endregion
        }

        /// <summary>
        /// Row definition for the slideshow itself; its construction handler attaches the photo
        /// list collection, forces write mode on "quarantaine" and passes the translated label
        /// "Diaporama" to SetLecture for "nom".
        /// </summary>
        private class Ref_SequencePhoto : RepMetier.TRefTable
        {
            #region Constructeurs
            public Ref_SequencePhoto()
                : base(AliasSequencePhoto)
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new RepMetier.TClassTables(e.Parent, new Ref_ListeSequencePhoto());
                    e.Parent.Comportement.Force(RepCommon.TypeRW.ecriture, "quarantaine");
                    e.Parent.SetLecture("nom", LoadResources.LoadPack.Translate("Diaporama"));
                };
            }
            #endregion
        }

        /// <summary>
        /// Definition of one list entry; every entry built from it gets a TPhoto child, which is
        /// why Photo and the Set/Add methods can cast GetTable("photo") to TPhoto.
        /// </summary>
        private class Ref_ListeSequencePhoto : RepMetier.TRefTable
        {
            #region Constructeurs
            public Ref_ListeSequencePhoto()
                : base("listesequencephoto")
            {
                TypeInsWrite = RepMetier.TypeInsWrite.write;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TPhoto(e.Parent);
                };
            }
            #endregion
        }

        /// <summary>
        /// Photo row that also holds a decoded Image. The Image getter decodes "data" through
        /// ImgFromSQL on first use and keeps the result in _Image; SetImage fills _Image directly,
        /// so a freshly set picture is never decoded again.
        /// </summary>
        private class TPhoto : RepMetier.TClassTable
        {
            #region Variables
            private System.Drawing.Image _Image = null;
            #endregion

            #region Propriétés
            public System.Drawing.Image Image
            {
                get
                {
                    if (_Image == null)
                    {
                        _Image = RepCommon.StringSQL.ImgFromSQL((string)this["data"]);
                    }
                    return _Image;
                }
            }
            #endregion

            #region Constructeurs
            public TPhoto(RepMetier.TClassTable Parent)
                : base(Parent, new Ref_Photo())
            {
                // Each implemented photo raises the read context's event; the EvAvantLoad handler
                // listens to that event to count loaded photos for PercentageLoad.
                EvImplementation += delegate(object sender, RepMetier.ContexteDeLecture.ContexteDeLectureEventArgs e)
                {
                    e.ContexteDeLecture.OnEvContexteDeLecture();
                };
            }
            #endregion

            #region Methodes
            /// <summary>
            /// Resizes to TailleMax, encodes the result to bytes, and stores base64 data, the hex
            /// MD5 of those bytes and the byte count as size. It then clears quarantine so
            /// GetPhotos and CountPhoto include the photo, and marks the row with SetCreation.
            /// </summary>
            public void SetImage(System.Drawing.Image Image, int TailleMax)
            {
                _Image = LoadResources.LoadPack.RetailImg(Image, TailleMax);

                byte[] ImageByte = LoadResources.LoadPack.HiResSaveImg(_Image, null);
                string Md5 = IOLicence.Md5Hash.HexaHash(ImageByte);

                this["data"] = Convert.ToBase64String(ImageByte);
                this["md5"] = Md5;
                this["size"] = ImageByte.Length;
                this["quarantaine"] = (int)RepCommon.TypeQuarantaine.faux;
                SetCreation();
            }
            #endregion
        }
        
        /// <summary>
        /// Photo table opened with TypeInsWrite.read, with only "last_modified" forced to write.
        /// </summary>
        private class Ref_Photo : RepMetier.TRefTable
        {
            #region Constructeurs
            public Ref_Photo()
                : base("photo")
            {
                TypeInsWrite = RepMetier.TypeInsWrite.read;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(RepCommon.TypeRW.ecriture, "last_modified");
                };
            }
            #endregion
        }
        #endregion

        #region Variables
        /// <summary>
        /// Root slideshow row, set only in NewClass; every public method dereferences it, so
        /// NewClass must have run first.
        /// </summary>
        RepMetier.TClassTable _SequencePhoto;
        bool _OnePictureOnly;
        TemplateObjet.ParamsControl.IParamsValues _ParamsValues;

        /// <summary>
        /// 0 means "use the local parameter"; see GetPhotoMaxSize.
        /// </summary>
        int _PhotosSizeMax;

        /// <summary>
        /// Load progress: _CptPhoto photos read so far out of _NbPhoto expected, as a whole
        /// percentage.
        /// </summary>
        int _PercentageLoad;
        int _NbPhoto;
        int _CptPhoto;

        /// <summary>
        /// Set when the saved order may differ from the stored one; it decides whether the list
        /// block is sent at commit.
        /// </summary>
        bool _ModifOrdre;
        /// <summary>
        /// Cached result of CountPhoto; -1 marks it stale, and every change to the list resets it.
        /// </summary>
        int _CacheCountPhoto;

        #region Lien
        /// <summary>
        /// Row of another table that points at this slideshow via no_sequencephoto; while
        /// _NoRefLien is 0 no link update is sent.
        /// </summary>
        private string _TableLien;
        private string _NomRefLien;
        private Int64 _NoRefLien;
        #endregion
        #endregion

        #region Propriétés
        public bool OnePictureOnly
        {
            get { return _OnePictureOnly; }
            set { _OnePictureOnly = value; }
        }

        public int PercentageLoad
        { get { return _PercentageLoad; } }

        public int PhotosSizeMax
        {
            get { return _PhotosSizeMax; }
            set { _PhotosSizeMax = value; }
        }

        #endregion

        #region Constructeurs
        public MetierSequencePhoto(TemplateObjet.ParamsControl.IParamsValues ParamsValues)
            : base()
        {
            _OnePictureOnly = false;
            _ParamsValues = null;
            _PhotosSizeMax = 0;

            _PercentageLoad = 0;
            _NbPhoto = 0;
            _CptPhoto = 0;

            _ModifOrdre = false;
            _CacheCountPhoto = -1;

            #region Lien
            _TableLien = "";
            _NomRefLien = "";
            _NoRefLien = 0;
            #endregion

            // Every block holds one instruction and is sent at realtime priority, unless
            // SetRepPriorities changes the priority.
            TransactionClient = true;
            RepPriorities = RepCommon.Constantes.RepPriorities.realtime;
            TailleBlockInstructions = 1;

            _ParamsValues = ParamsValues;

            EvAvantLoad += delegate(object sender, RepMetier.CMetier.ContexteMetierForLoadEventArgs e)
            {
                _CacheCountPhoto = -1;
                _PercentageLoad = 0;
                // Starting at 1 keeps the percentage division safe when there is no condition or
                // the count fails to read.
                _NbPhoto = 1;
                _CptPhoto = 0;

                string Condition = e.ReturnCondition(AliasSequencePhoto);
                if (Condition != "")
                {
                    // Counts the photos the load will bring. The slideshow condition is reused
                    // against the list table by rewriting its "sequencephoto." prefix to the alias
                    // "l.", e.g. "sequencephoto.no_sequencephoto = 42" becomes "l.no_sequencephoto
                    // = 42".
                    var ReadCount = new RepGestionSQL.SQLDirectReader(e.ContexteMetier.Pool,
                        string.Format("SELECT COUNT(no_photo) FROM listesequencephoto AS l WHERE {0}",
                        Condition.Replace("sequencephoto.", "l.")));
                    ReadCount.DatasTraitment += delegate(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
                    {
                        if (SqlDataResult.DataReader.Read())
                            _NbPhoto = SqlDataResult.DataReader.GetInt32(0);
                    };
                    ReadCount.Execute(e.ContexteMetier.ProgressTraitment);
                }
                // An empty slideshow counts as 1 so the division below never divides by zero.
                if (_NbPhoto == 0) _NbPhoto = 1;

                e.ContexteDeLecture.EvContexteDeLecture += delegate(object sender2, EventArgs e2)
                {
                    _CptPhoto++;
                    // Integer division, e.g. 3 photos read of 8 gives 300 / 8 = 37.
                    _PercentageLoad = (_CptPhoto * 100) / _NbPhoto;
                };
            };

            EvApresLoad += delegate(object sender, RepMetier.CMetier.ContexteMetierForLoadEventArgs e)
            {
                _CacheCountPhoto = -1;
            };

            EvAvantSauvegarde += delegate(object sender, RepMetier.CMetier.ContexteMetierEventArgs e)
            {
                // Renumbers the surviving rows 0, 1, 2, … in collection order, so indexes stay
                // contiguous after deletions or moves. A deleted row, or any changed index, flags
                // the order as modified.
                int Index = 0;
                foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto"))
                {
                    if (!PhotoTable.A_Supprimer)
                    {
                        PhotoTable["index"] = Index++;
                        if (PhotoTable.GetIsModifDonnee("index"))
                            _ModifOrdre = true;
                    }
                    else _ModifOrdre = true;
                }

                // No photo left means the slideshow itself is deleted in the same save.
                if (Index == 0) DeleleSequencePhoto();
            };

            EvApresSauvegardeAvantCommit += delegate(object sender, RepMetier.CMetier.ContexteMetierNoReturnsEventArgs e)
            {
                RepGestionBase.Replication.Instructions Inss = new RepGestionBase.Replication.Instructions();

                List<RepGestionBase.Replication.Fields> ListesequencePhoto = new List<RepGestionBase.Replication.Fields>();
                int Count = 0;
                // Gathers the fields of every surviving row; deleted rows are left out of the
                // block.
                foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto"))
                {
                    if (!PhotoTable.A_Supprimer)
                    {
                        Count++;
                        ListesequencePhoto.Add(PhotoTable.AutoFields(e.ContexteDeSauvegarde, true));
                    }
                }

                if (_ModifOrdre)
                {
                    if (Count != 0)
                    {
                        // Sends the whole list as one block linked to the parent by
                        // "no_sequencephoto"; it is skipped when the order is unchanged or the
                        // list is empty.
                        RepGestionBase.Replication.InstBlockLienMagic InsListesequencephoto =
                            new RepGestionBase.Replication.InstBlockLienMagic("listesequencephoto", ListesequencePhoto.ToArray(), "no_sequencephoto");
                        Inss.Add(InsListesequencephoto);
                    }
                }

                if (_NoRefLien != 0)
                {
                    RepGestionBase.Replication.Instruction InsLien = null;
                    // A deleted slideshow writes "%nil%" into the linked row's no_sequencephoto.
                    if (_SequencePhoto.A_Supprimer)
                        InsLien = new RepGestionBase.Replication.InsUpdateMagic(_TableLien, new RepGestionBase.Replication.Field("no_sequencephoto", "%nil%"), _NoRefLien.ToString());
                    else
                    {
                        RepGestionBase.Replication.Fields peLien = new RepGestionBase.Replication.Fields();
                        // A slideshow that only has a magic field for its number is linked through
                        // that field; one that already has a number is linked by its value, and
                        // one with neither gets "%nil%".
                        RepGestionBase.Replication.MagicField MNoLien = _SequencePhoto.GetMagicField("no_sequencephoto");
                        if(MNoLien != null) peLien.Add(MNoLien);
                        else if (_SequencePhoto["no_sequencephoto"] != null)
                            peLien.Add(new RepGestionBase.Replication.Field("no_sequencephoto", (Int64)_SequencePhoto["no_sequencephoto"]));
                        else
                            peLien.Add(new RepGestionBase.Replication.Field("no_sequencephoto", "%nil%"));
                        InsLien = new RepGestionBase.Replication.InsUpdateMagic(_TableLien, peLien, _NoRefLien.ToString());
                    }
                    Inss.Add(InsLien);
                }
                // The reply from SendToReplicateur is added to e.NoReturns.
                e.NoReturns.Add( e.ContexteMetier.SendToReplicateur(Inss, RepPriorities, JobTypes, null));
            };

            EvApresSauvegarde += delegate(object sender, RepMetier.CMetier.ContexteMetierNoReturnsEventArgs e)
            {
                // Deleted rows are first collected and then removed in one RemoveRange, so the
                // collection is not changed while it is enumerated; this runs only after the save
                // has gone through.
                List<RepMetier.TClassTable> TablesASuppr = new List<RepMetier.TClassTable>();
                RepMetier.TClassTables Ts = _SequencePhoto.GetTables("listesequencephoto");
                foreach (RepMetier.TClassTable PhotoTable in Ts)
                {
                    if (PhotoTable.A_Supprimer)
                    {
                        TablesASuppr.Add(PhotoTable);
                    }
                }
                if (TablesASuppr.Count > 0) Ts.RemoveRange(TablesASuppr);
                _CacheCountPhoto = -1;
            };
        }
        #endregion

        #region Methode General

        protected override RepMetier.TClassTable[] NewClass(RepMetier.TClassTable Parent, RepMetier.CMetier.ContexteCMetier ContexteCMetier)
        {
            // Builds the root slideshow row, whose definition in turn creates the list and photo
            // children.
            _SequencePhoto = new RepMetier.TClassTable(Parent, new Ref_SequencePhoto(), ContexteCMetier);
            _CacheCountPhoto = -1;

            return new RepMetier.TClassTable[] { _SequencePhoto };
        }

        protected override bool ConditionCoupureInstruction(RepGestionBase.Replication.Instructions InsTemp, RepGestionBase.Replication.Instruction InsEnCours)
        {
            // Returns true for any instruction on the "photo" table, whatever InsTemp already
            // holds.
            return InsEnCours.Table == "photo";
        }

        public int GetPhotoMaxSize()
        {
            // A size of 0 falls back to DiaporamaInsertPhotoMaxSize from the local settings; any
            // other value overrides it.
            if (_PhotosSizeMax == 0)
                return _ParamsValues.LocalComportement.DiaporamaInsertPhotoMaxSize;
            else return _PhotosSizeMax;
        }

        public string GetSequencePhotoNom()
        {
            return (string)_SequencePhoto["nom"];
        }

        public Int64 GetSequencePhotoNoSequencePhoto()
        {
            // An unsaved slideshow has no number yet and reads as 0.
            if (_SequencePhoto["no_sequencephoto"] == null) return 0;
            else return (Int64)_SequencePhoto["no_sequencephoto"];
        }

        public List<Photo> GetPhotos()
        {
            List<Photo> Photos = new List<Photo>();
            // Only displayed rows whose photo is not in quarantine are returned. When such a row
            // is marked for deletion, its photo child is deleted instead of being returned, so
            // this getter can change data.
            foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto").A_Afficher)
            {
                RepMetier.TClassTable SqPhotoTable = PhotoTable.GetTable("photo");
                if ((RepCommon.TypeQuarantaine)SqPhotoTable["quarantaine"] == RepCommon.TypeQuarantaine.faux)
                    if (!PhotoTable.A_Supprimer)
                        Photos.Add(new Photo(PhotoTable));
                    else SqPhotoTable.Delete();
            }
            return Photos;
        }

        public Photo GetPhoto(RepGestionBase.Replication.MagicNumber MagicPhoto)
        {
            return new Photo(_SequencePhoto.GetTables("listesequencephoto")[MagicPhoto]);
        }

        /// <summary>
        /// Unlike GetPhotos, rows are not filtered on quarantine or deletion.
        /// </summary>
        public List<string> GetNoPhotos()
        {
            List<string> NoPhotos = new List<string>();
            foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto").A_Afficher)
            {
                var PhotoTableX = PhotoTable;
                // Rows with no no_photo yet, as new rows made by AddPhoto() have, are skipped.
                object NoPhoto = PhotoTableX.GetTable("photo")["no_photo"];
                if (NoPhoto != null) NoPhotos.Add(NoPhoto.ToString());
            }
            return NoPhotos;
        }

        public int CountPhoto()
        {
            // The cached count is recomputed only when stale. A failure while counting leaves it
            // at -1, so the method returns 0 and retries on the next call.
            if (_CacheCountPhoto < 0)
            {
                int Count = 0;
                try
                {
                    foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto").A_Afficher)
                    {
                        if (!PhotoTable.A_Supprimer)
                        {
                            RepMetier.TClassTable SqPhotoTable = PhotoTable.GetTable("photo");
                            // Quarantined photos and rows marked for deletion are not counted, the
                            // same filter GetPhotos uses.
                            if ((RepCommon.TypeQuarantaine)SqPhotoTable["quarantaine"] == RepCommon.TypeQuarantaine.faux)
                                Count++;
                        }
                    }
                    _CacheCountPhoto = Count;
                }
                catch
                {
                    _CacheCountPhoto = -1;
                }
            }
            if (_CacheCountPhoto > 0) return _CacheCountPhoto;
            else return 0;
        }

        /// <summary>
        /// Adds a list row pointing at an existing photo number; the number is set on the list row,
        /// which is the value DeletePhoto(Int64) searches.
        /// </summary>
        public RepGestionBase.Replication.MagicNumber AddPhoto(Int64 No_Photo)
        {
            lock(MutexRead)
            {
                RepMetier.TClassTables Tables = _SequencePhoto.GetTables("listesequencephoto");
                RepMetier.TClassTable PhotoTable = Tables.AddNewClassTable();
                PhotoTable["no_photo"] = No_Photo;
                _CacheCountPhoto = -1;

                return PhotoTable.MagicNumber;
            }
        }

        /// <summary>
        /// Adds an empty list row whose photo has no image yet; SetSequencePhotoPhoto can fill it
        /// later through the returned magic number.
        /// </summary>
        public RepGestionBase.Replication.MagicNumber AddPhoto()
        {
            lock (MutexRead)
            {
                RepMetier.TClassTables Tables = _SequencePhoto.GetTables("listesequencephoto");
                RepMetier.TClassTable PhotoTable = Tables.AddNewClassTable();
                _CacheCountPhoto = -1;

                return PhotoTable.MagicNumber;
            }
        }

        public RepGestionBase.Replication.MagicNumber AddPhoto(string FileName)
        {
            lock(MutexRead)
            {
                // An empty file name adds nothing and returns null.
                if (FileName == "") return null;
                try
                {
                    // The loaded image is disposed when this block ends, after SetImage has stored
                    // the encoded bytes. The nested call takes MutexRead again, which C# lock
                    // allows on the same thread.
                    using (System.Drawing.Image Image = System.Drawing.Image.FromFile(FileName))
                    {
                        return AddPhoto(Image);
                    }
                }
                catch (OutOfMemoryException)
                {
                    // Image.FromFile reports an unreadable or unsupported format as
                    // OutOfMemoryException; that case becomes an "incompatible file" error.
                    throw new logger.UEG_Exception(0x010000A3,
                        new object[] { LoadResources.LoadPack.Translate("Fichier incompatible") });
                }
            }
        }

        public RepGestionBase.Replication.MagicNumber AddPhoto(System.Drawing.Image Photo)
        {
            lock (MutexRead)
            {
                RepMetier.TClassTables Tables = _SequencePhoto.GetTables("listesequencephoto");
                RepMetier.TClassTable PhotoTable = null;
                // In one-picture mode, the loop leaves PhotoTable on the last displayed row, so
                // that row's image is replaced; a new row is added only when none is displayed.
                if (OnePictureOnly)
                {
                    foreach (RepMetier.TClassTable pt in Tables.A_Afficher) PhotoTable = pt;
                }
                if (PhotoTable == null)
                {
                    PhotoTable = Tables.AddNewClassTable();
                }
                TPhoto PhotoTablePhoto = (TPhoto)PhotoTable.GetTable("photo");
                PhotoTablePhoto.SetImage(Photo, GetPhotoMaxSize());
                _CacheCountPhoto = -1;

                return PhotoTable.MagicNumber;
            }
        }

        public void DeletePhoto(Int64 No_Photo)
        {
            lock (MutexRead)
            {
                RepGestionBase.Replication.MagicNumber MagicListPhoto = null;
                // Deletes only the first row carrying that photo number; when none matches,
                // nothing changes.
                foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto"))
                {
                    // Rows without a number are skipped.
                    if (PhotoTable["no_photo"] != null && (long)PhotoTable["no_photo"] == No_Photo)
                    {
                        MagicListPhoto = PhotoTable.MagicNumber;
                        break;
                    }
                }
                if (MagicListPhoto != null)
                {
                    _SequencePhoto.GetTables("listesequencephoto").Delete(MagicListPhoto);
                    _CacheCountPhoto = -1;
                }
            }
        }

        public void DeletePhoto(RepGestionBase.Replication.MagicNumber MagicListPhoto)
        {
            lock (MutexRead)
            {
                _SequencePhoto.GetTables("listesequencephoto").Delete(MagicListPhoto);
                _CacheCountPhoto = -1;
            }
        }

        public void DeleteAllPhoto()
        {
            lock (MutexRead)
            {
                _SequencePhoto.GetTables("listesequencephoto").Delete();
                _CacheCountPhoto = -1;
            }
        }

        public void DeleleSequencePhoto()
        {
            lock (MutexRead)
            {
                _SequencePhoto.Delete();
                _CacheCountPhoto = -1;
            }
        }

        /// <summary>
        /// The name is trimmed and lowercased, e.g. "  Vacances " is stored as "vacances".
        /// </summary>
        public void SetSequencePhotoNom(string Nom)
        {
            _SequencePhoto["nom"] = Nom.Trim().ToLower();
        }

        /// <summary>
        /// Replaces the picture of an existing row, with the same error translation as
        /// AddPhoto(string).
        /// </summary>
        public void SetSequencePhotoPhoto(RepGestionBase.Replication.MagicNumber MagicListPhoto, string FileName)
        {
            try
            {
                using (System.Drawing.Image Photo = System.Drawing.Image.FromFile(FileName))
                {
                    SetSequencePhotoPhoto(MagicListPhoto, Photo);
                }
            }
            catch (OutOfMemoryException)
            {
                throw new logger.UEG_Exception(0x010000A3,
                    new object[] { LoadResources.LoadPack.Translate("Fichier incompatible") });
            }
        }

        /// <summary>
        /// The new picture is resized with GetPhotoMaxSize and replaces the stored data of that
        /// row.
        /// </summary>
        public void SetSequencePhotoPhoto(RepGestionBase.Replication.MagicNumber MagicListPhoto, System.Drawing.Image Photo)
        {
            RepMetier.TClassTable PhotoTable = _SequencePhoto.GetTables("listesequencephoto")[MagicListPhoto];
            TPhoto PhotoTablePhoto = (TPhoto)PhotoTable.GetTable("photo");
            PhotoTablePhoto.SetImage(Photo, GetPhotoMaxSize());
        }

        public void SetSequencePhotoPhotoPosition(RepGestionBase.Replication.MagicNumber MagicListPhoto, int Pos, bool Fixe)
        {
            _SequencePhoto.GetTables("listesequencephoto").SetTablePosition(MagicListPhoto, Pos, Fixe);
        }

        #region Lien
        /// <summary>
        /// Stored until the next save, when the pre-commit handler updates row NoRef of Table.
        /// </summary>
        public void SetLien(string Table, string NomRef, Int64 NoRef)
        {
            _TableLien = Table;
            _NomRefLien = NomRef;
            _NoRefLien = NoRef;
        }

        /// <summary>
        /// Convert.ToInt64 turns a null string into 0, which disables the link update, and throws
        /// on text that is not a number.
        /// </summary>
        public void SetLien(string Table, string NomRef, string NoRef)
        {
            SetLien(Table, NomRef, Convert.ToInt64(NoRef));
        }
        #endregion


        #region Chargement
        #region Statique

        public static MetierSequencePhoto LoadFromSequencePhoto(RepGestionBase.ContexteMetier Contexte, string No_SequencePhoto)
        {
            MetierSequencePhoto MetierSequencePhoto = new MetierSequencePhoto(Contexte.UserParam);
            Int64 NoSequencePhoto;
            // A number that fails to parse leaves 0, so the query looks for no_sequencephoto = 0.
            // The list is read in "index" order, the order EvAvantSauvegarde writes.
            Int64.TryParse(No_SequencePhoto, out NoSequencePhoto);
            MetierSequencePhoto.Load(Contexte, new RepMetier.ChampWhere(AliasSequencePhoto,
                string.Format("sequencephoto.no_sequencephoto = {0}", NoSequencePhoto), "", ""),
                new RepMetier.ChampWhere("listesequencephoto", "", "listesequencephoto.index ASC", ""));
            return MetierSequencePhoto;
        }
        #endregion

        /// <summary>
        /// Same query as LoadFromSequencePhoto, run on this existing instance.
        /// </summary>
        public void Load(RepGestionBase.ContexteMetier Contexte, string No_SequencePhoto)
        {
            Int64 NoSequencePhoto;
            Int64.TryParse(No_SequencePhoto, out NoSequencePhoto);
            base.Load(Contexte, 
                new RepMetier.ChampWhere(AliasSequencePhoto,
                string.Format("sequencephoto.no_sequencephoto = {0}", NoSequencePhoto), "", ""),
                new RepMetier.ChampWhere("listesequencephoto", "", "listesequencephoto.index ASC", ""));
        }
        #endregion

        #region Clone
        /// <summary>
        /// Builds an unsaved copy by re-adding the image of each photo GetPhotos returns, so each
        /// picture is re-encoded and resized with the copy's max size. Only the name is copied; the
        /// link and one-picture mode keep their defaults.
        /// </summary>
        public MetierSequencePhoto Clone()
        {
            MetierSequencePhoto MetierSequencePhotoSave = new MetierSequencePhoto(_ParamsValues);
            foreach (Photo PhotoSave in GetPhotos())
            {
                MetierSequencePhotoSave.AddPhoto(PhotoSave.Image);
            }
            MetierSequencePhotoSave.SetSequencePhotoNom(GetSequencePhotoNom());
            return MetierSequencePhotoSave;
        }

        /// <summary>
        /// Le diaporama et sa liste de photos seront écrits comme de nouvelles lignes (un autre
        /// diaporama), avec l'ordre des photos.
        /// </summary>
        public void CloneNew()
        {
            lock (MutexRead)
            {
                // Every displayed row gets SetCreation. Setting _ModifOrdre makes sure the
                // pre-commit handler sends the list block even if no index changes.
                _SequencePhoto.SetCreation();
                foreach (RepMetier.TClassTable PhotoTable in _SequencePhoto.GetTables("listesequencephoto").A_Afficher)
                    PhotoTable.SetCreation();
                _ModifOrdre = true;
                _CacheCountPhoto = -1;
            }
        }

        #endregion

        #region Vérification
        /// <summary>
        /// No check is made; the list is always empty.
        /// </summary>
        public override List<int> ListCheckData()
        {
            List<int> Errors = new List<int>();
            return Errors;
        }
        #endregion

        #region Réplication
        /// <summary>
        /// Sets the priority the pre-commit handler passes to SendToReplicateur.
        /// </summary>
        public void SetRepPriorities(RepCommon.Constantes.RepPriorities RepPriorities)
        {
            this.RepPriorities = RepPriorities;
            
        }
        #endregion
        #endregion
    }
}
