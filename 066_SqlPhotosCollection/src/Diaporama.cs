/*
 * Shows the first photo of a photo sequence, zoomed to fit a picture box that fills the control.
 * Setting NoDiaporama runs a query through Charge, which borrows a pooled connection and decodes
 * the stored base64 text into an image. The image it replaces is then disposed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SqlPhotosCollection
{
    /// <summary>
    /// Photo d'un diaporama (sequencephoto) : NoDiaporama affiche la première photo de sa liste
    /// (listesequencephoto par index, photo.data en base64) ; 0 ou une liste vide n'affiche rien.
    /// </summary>
    public partial class Diaporama : UserControl
    {
        private readonly PictureBox _Image = new PictureBox();
        private long _NoDiaporama;

        public Diaporama()
        {
            _Image.Dock = DockStyle.Fill;
            _Image.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(_Image);
        }

        /// <summary>Numéro du diaporama affiché (0 : aucun).</summary>
        public long NoDiaporama
        {
            get { return _NoDiaporama; }
            set
            {
                _NoDiaporama = value;
                // The old image is kept until the new one is in place, so the picture box never
                // holds a disposed image. Setting 0 clears the picture and still disposes the old
                // one.
                Image ancienne = _Image.Image;
                _Image.Image = value == 0 ? null : Charge(value);
                if (ancienne != null) ancienne.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the sequence has no photo, when the data is null or empty, when it is
        /// not valid base64 (FormatException) or when it is not a readable image
        /// (ArgumentException). Other errors, such as database errors, propagate.
        /// </summary>
        private static Image Charge(long NoSequence)
        {
            IDbConnection c = LienSGBDM.SGBDM.ListeConnexions.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT p.data FROM listesequencephoto l JOIN photo p ON p.no_photo = l.no_photo "
                        + "WHERE l.no_sequencephoto = @n ORDER BY l.index LIMIT 1";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "@n";
                    p.Value = NoSequence;
                    cmd.Parameters.Add(p);
                    string data = cmd.ExecuteScalar() as string;
                    if (string.IsNullOrEmpty(data)) return null;
                    try
                    {
                        return Image.FromStream(new MemoryStream(Convert.FromBase64String(data)));
                    }
                    catch (FormatException) { return null; }
                    catch (ArgumentException) { return null; }
                }
            }
            finally
            {
                // The connection goes back to the pool even when the query or the decoding throws.
                LienSGBDM.SGBDM.ListeConnexions.ReleaseConnection(c);
            }
        }
    }
}
