using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;
using RepGestionBase.Replication;

namespace SqlPhotosCollection
{
    /// <summary>Ce que l'utilisateur peut faire d'un diaporama : rien, ou y ajouter des photos.</summary>
    public enum DiaporamaModifiableState
    {
        No = 0,
        YesAll = 1
    }

    /// <summary>Un diaporama vient d'être lié (créé ou complété par l'utilisateur).</summary>
    public delegate void StdDiaporamaEvent(Diaporama Source);
}

namespace SqlPhotosCollection.MiniPhoto
{
    /// <summary>
    /// Diaporama de l'article d'un modèle : montre sa première photo ; des fichiers d'images
    /// déposés dessus y sont ajoutés (le diaporama est créé s'il n'existe pas), puis
    /// DiaporamaBinded est levé. PhotoModele : la photo vaut pour tous les articles du modèle.
    /// </summary>
    public class DiaporamaModele : Diaporama
    {
        private readonly CheckBox _PhotoModele = new CheckBox { Dock = DockStyle.Bottom, Text = LoadPack.Translate("Pour tout le modèle") };
        private long? _NoDiaporama;

        public DiaporamaModele()
        {
            Controls.Add(_PhotoModele);
            AllowDrop = true;
        }

        public DiaporamaModifiableState Modifiable { get; set; } = DiaporamaModifiableState.YesAll;

        /// <summary>Taille maximale (pixels) des photos ajoutées ; 0 : 1024.</summary>
        public int PhotosSizeMax { get; set; }

        /// <summary>Priorité des écritures envoyées au réplicateur.</summary>
        public RepCommon.Constantes.RepPriorities RepPriorities { get; set; } = RepCommon.Constantes.RepPriorities.RepPhotosActuel;

        /// <summary>Durée (ms) d'une photo à l'écran.</summary>
        public int SlideTime { get; set; } = 2000;

        /// <summary>Nom d'un diaporama créé par un dépôt de photos.</summary>
        public string TitleDiaporamaByDefault { get; set; } = "Diaporama";

        /// <summary>La photo ajoutée vaut pour tous les articles du modèle.</summary>
        public bool PhotoModele
        {
            get { return _PhotoModele.Checked; }
            set { _PhotoModele.Checked = value; }
        }

        public event StdDiaporamaEvent DiaporamaBinded;

        /// <summary>Le diaporama montré (null : aucun).</summary>
        public new long? NoDiaporama
        {
            get { return _NoDiaporama; }
        }

        public void SetNoDiaporama(long? No_SequencePhoto)
        {
            _NoDiaporama = No_SequencePhoto;
            base.NoDiaporama = No_SequencePhoto ?? 0;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (Modifiable != DiaporamaModifiableState.No && e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            string[] fichiers = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (Modifiable == DiaporamaModifiableState.No || fichiers == null || fichiers.Length == 0) return;
            List<Image> images = new List<Image>();
            foreach (string f in fichiers)
            {
                try
                {
                    using (Image i = Image.FromFile(f)) images.Add(LoadPack.RetailImg(i, PhotosSizeMax > 0 ? PhotosSizeMax : 1024));
                }
                catch (OutOfMemoryException) { }
                catch (System.IO.IOException) { }
            }
            AjoutePhotos(images);
        }

        /// <summary>
        /// Ajoute les photos à la fin du diaporama (créé s'il manque) par le réplicateur, le montre
        /// et lève DiaporamaBinded.
        /// </summary>
        public void AjoutePhotos(List<Image> Images)
        {
            if (Images == null || Images.Count == 0) return;
            long? actuel = _NoDiaporama;
            long? nouveau = null;
            SGBDM.Action(FindForm() ?? (Control)this, c =>
            {
                Instructions l = new Instructions();
                Field noSequence;
                MagicField creation = null;
                int index = 0;
                if (actuel.HasValue)
                {
                    noSequence = new Field("no_sequencephoto", actuel.Value);
                    index = Convert.ToInt32(c.SQLReader("SELECT COALESCE(MAX(index) + 1, 0) FROM listesequencephoto WHERE no_sequencephoto = " + actuel.Value));
                }
                else
                {
                    creation = new MagicField("no_sequencephoto");
                    l.Add(new InsInsertMagic("sequencephoto", creation, new Field("nom", (TitleDiaporamaByDefault ?? "").Trim().ToLower())));
                    noSequence = creation;
                }
                foreach (Image i in Images)
                {
                    byte[] octets = LoadPack.HiResSaveImg(i, null);
                    MagicField noPhoto = new MagicField("no_photo");
                    l.Add(new InsInsertMagic("photo", noPhoto, new Field("data", Convert.ToBase64String(octets)),
                        new Field("md5", IOLicence.Md5Hash.HexaHash(octets)), new Field("size", octets.Length), new Field("quarantaine", 0)));
                    l.Add(new InsInsertMagic("listesequencephoto", noSequence, noPhoto, new Field("index", index++)));
                }
                c.SendToReplicateur(l, RepPriorities, RepCommon.Constantes.JobTypes.Priority);
                if (creation != null) nouveau = Convert.ToInt64(creation.Value);
            }, t =>
            {
                SetNoDiaporama(nouveau ?? actuel);
                if (DiaporamaBinded != null) DiaporamaBinded(this);
            });
        }
    }
}
