/*
 * Models a photo sequence that owns an ordered list of link entries, each pointing to one photo
 * record. TSequencePhoto.InstructionWrite builds the whole batch. It may first delete the
 * sequence's existing ListeSequencePhoto links, then adds its own base write, renumbers the
 * entries from 0 and appends each entry's instructions, recording every link id on its own
 * instruction. Each entry emits its photo's instructions before its link insert and registers the
 * link id on the photo's instruction. A final conditional update can quarantine the sequence named
 * by No_SequencePhotoQuarantaine.
 */
using System;


using RepCommon.TInstruction;
using RepGestionBase.Replication;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Définie la liste des photos pour appliqué une ou plusieurs opérations photo
    /// </summary>
    public class TListeSequencePhotos : TClassWrites<TListeSequencePhoto>
    {
    }

    /// <summary>
    /// Représente la photo à appliquer
    /// </summary>
    public class TListeSequencePhoto : TClassWrite
    {
        /// <summary>
        /// Liaison à la photo
        /// </summary>
        public TPhoto Photo { get { return _Photo; } }

        internal string _I_No_Photo = "";

        /// <summary>
        /// Identification de la séquence photo
        /// </summary>
        public string No_SequencePhoto
        {
            get { return _C_No_SequencePhoto; }
            set
            {
                if (_C_No_SequencePhoto != value)
                {
                    _C_No_SequencePhoto = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_No_SequencePhoto;

        /// <summary>
        /// Indique la position de la séquence photo dans la liste globale des séquences photos
        /// </summary>
        public int Index { get { return _C_Index; } }
        /// <summary>
        /// Read-only from outside; TSequencePhoto.InstructionWrite rewrites it from the entry's
        /// position each time the sequence is written.
        /// </summary>
        internal int _C_Index = 0;

        /// <summary>
        /// Created eagerly and never reassigned, so Photo is not null and InstructionWrite can call
        /// into it without a check.
        /// </summary>
        private TPhoto _Photo = new TPhoto();

        public override Instructions InstructionWrite()
        {
            base.AutoClean();
            Instructions L = new Instructions();

            // The photo's instructions go first, so its Instruction exists before the link is
            // built and its id attached below.
            L.Add(Photo.InstructionWrite());
            _Instruction = new InstInsLien("ListeSequencePhoto", new Field("no_photo", _I_No_Photo), new Field("No_SequencePhoto", _C_No_SequencePhoto), new Field("index", _C_Index));
            
            // Photo.Instruction can be null, for example when TPhoto.InstructionWrite took its
            // non-create branch, which does not assign it; the link id is then not recorded on the
            // photo.
            if (Photo.Instruction != null)
                Photo.Instruction.Liens.Add(Instruction.IdInsttruction);

            L.Add(Instruction);

            return L;
        }
    }

    /// <summary>
    /// Représente une photo
    /// </summary>
    public class TPhoto : TClassWrite
    {
        public string MD5
        {
            get { return _C_MD5; }
            set
            {
                if (_C_MD5 != value)
                {
                    _C_MD5 = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_MD5;

        public int Size
        {
            get { return _C_Size; }
            set
            {
                if (_C_Size != value)
                {
                    _C_Size = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_Size;

        public string Data
        {
            get { return _C_Data; }
            set
            {
                if (_C_Data != value)
                {
                    _C_Data = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_Data;

        internal string _I_No_Photo = "";
        internal int _C_Quarantaine = 0;

        public override Instructions InstructionWrite()
        {
            base.AutoClean();

            Instructions instruction = new Instructions();

            // On the create path the fields gathered by AutoFields feed one InstInsToUpdate. It is
            // stored in _Instruction so link entries can attach ids to it, and the rendered and
            // list instructions are nested inside it rather than returned at top level.
            if (IsCreateInstruction())
            {
                Fields Fields = new Fields();
                AutoFields(Fields);

                Instruction I;
                instruction.Add(I = new InstInsToUpdate(base.GetNameTable(), Fields));
                _Instruction = I;

                base.OnInstructionsRenderer(I.Instructions);

                InsertList(I.Instructions);
            }
            else
            {
                // Without a main instruction, the rendered and list instructions go straight into
                // the returned list, and this method leaves _Instruction as it was.
                OnInstructionsRenderer(instruction);
                InsertList(instruction);
            }

            return instruction;
        }
    }

    /// <summary>
    /// Représente un séquence de photo
    /// </summary>
    public class TSequencePhoto : TClassWrite
    {
        /// <summary>
        /// The setter does not touch _Modifier; the value only drives the conditional quarantine
        /// update at the end of InstructionWrite.
        /// </summary>
        public string No_SequencePhotoQuarantaine
        {
            get { return _No_SequencePhotoQuarantaine; }
            set
            {
                _No_SequencePhotoQuarantaine = value;
            }
        }
        private string _No_SequencePhotoQuarantaine = "";

        internal string _I_No_SequencePhoto = "";

        /// <summary>
        /// liaison avec la liste des photos pour appliqué une ou plusieurs opérations photo
        /// </summary>
        public TListeSequencePhotos ListeSequencePhotos { get { return _ListeSequencePhotos; } }

        /// <summary>
        /// Description de la séquence photo
        /// </summary>
        public string Nom
        {
            get { return _C_Nom; }
            set
            {
                if (_C_Nom != value)
                {
                    _C_Nom = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_Nom = "";

        private TListeSequencePhotos _ListeSequencePhotos = new TListeSequencePhotos();

        public override Instructions InstructionWrite()
        {
            base.AutoClean();

            Instructions instructions = new Instructions();
            // Existing links are deleted only when the sequence already has an internal number and
            // its list reports that it must be written, so the loop below rewrites the full set
            // rather than adding to stale rows.
            if (_I_No_SequencePhoto.Length > 0 && _ListeSequencePhotos.IsCreateInstruction())
                instructions.Add(new InstDeleteLien("ListeSequencePhoto", _I_No_SequencePhoto, "No_SequencePhoto"));

            // The base write comes before the loop so that this.Instruction exists when entry ids
            // are added to its Liens.
            instructions.Add(base.InstructionWrite());

            int i = 0;
            foreach (TListeSequencePhoto Sequence in _ListeSequencePhotos)
            {
                // Indexes follow enumeration order, so three entries get 0, 1 and 2 whatever
                // values they held before.
                Sequence._C_Index = i++;
                instructions.Add(Sequence.InstructionWrite());

                if (Sequence.Instruction != null && this.Instruction != null)
                    this.Instruction.Liens.Add(Sequence.Instruction.IdInsttruction);
            }

            // Both the empty string and %nil% count as no sequence to quarantine.
            if (this._No_SequencePhotoQuarantaine != "" && this._No_SequencePhotoQuarantaine != "%nil%")
            {
                // The update sets quarantaine to 1 on the named sequence only while at most one
                // critmod row refers to it; both {0} placeholders take the same No_SequencePhoto
                // field.
                InstructionUpdateWithCondition i_ins = new InstructionUpdateWithCondition("SequencePhoto", new Field[] { new Field("quarantaine", 1) },
                    "no_sequencephoto = '{0}' AND (SELECT count(*) FROM critmod WHERE no_sequencephoto = '{0}') <= 1", new Field[] { new Field("No_SequencePhoto", _No_SequencePhotoQuarantaine) }, false);
                i_ins.Erreur = false;

                instructions.Add(i_ins);
            }

            return instructions;
        }
    }
}
