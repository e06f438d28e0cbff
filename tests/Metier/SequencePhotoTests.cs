/*
 * Tests of MetierSequencePhoto saving a slideshow and its ordered photo list. Image builds a 200 ×
 * 100 bitmap of a single colour, so the resized size and a pixel's colour can be checked after
 * reading back. Each slideshow starts from an empty number, sets PhotosSizeMax to 64 before photos
 * are added, is saved, and is then reloaded by the number that Sauvegarde assigned.
 */
using System;
using System.Drawing;
using System.Linq;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Metier
{
    /// <summary>Photo sequences (norroZo.Utilitaire.MetierSequencePhoto): a slideshow, its photos and their order.</summary>
    public class SequencePhotoTests
    {
        private static Bitmap Image(Color Couleur)
        {
            // The 2:1 ratio means a 64 limit yields 64 × 32 on reading back.
            Bitmap b = new Bitmap(200, 100);
            // The Graphics object is disposed at once, while the bitmap is returned to the caller,
            // which then owns it.
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(Couleur);
            return b;
        }

        /// <summary>
        /// A new slideshow with two photos is saved (name, photos resized and hashed, list in order);
        /// read back, its first photo removed and saved again, the other one is left first.
        /// </summary>
        [Fact]
        public void SlideshowIsSavedInOrderAndAPhotoRemoved()
        {
            string nom = "vitrine " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
            {
                // An empty number gives a new, unsaved slideshow.
                MetierSequencePhoto s = MetierSequencePhoto.LoadFromSequencePhoto(ctx, "");
                // Set before the photos are added; the 64 × 32 size read back shows that this
                // limit was applied.
                s.PhotosSizeMax = 64;
                s.AddPhoto(Image(Color.Red));
                s.AddPhoto(Image(Color.Blue));
                // The name is given padded and in upper case, and the stored nom is its trimmed,
                // lower-case form.
                s.SetSequencePhotoNom("  " + nom.ToUpper() + " ");
                s.Sauvegarde(ctx);
                long no = s.GetSequencePhotoNoSequencePhoto();
                Assert.NotEqual(0L, no);
                Assert.Equal(nom, BaseEssai.Sql("SELECT nom FROM sequencephoto WHERE no_sequencephoto = @p0", no));
                // The join checks that each listed photo has a positive size and a non-empty md5.
                Assert.Equal(2L, BaseEssai.Sql("SELECT count(*) FROM listesequencephoto l JOIN photo p ON p.no_photo = l.no_photo WHERE l.no_sequencephoto = @p0 AND p.size > 0 AND p.md5 <> ''", no));

                MetierSequencePhoto lu = MetierSequencePhoto.LoadFromSequencePhoto(ctx, no.ToString());
                Assert.Equal(2, lu.CountPhoto());
                MetierSequencePhoto.Photo[] photos = lu.GetPhotos().ToArray();
                // Order is kept: the first photo read back is the red one, at its resized size.
                Assert.Equal(new Size(64, 32), photos[0].Image.Size);
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)photos[0].Image).GetPixel(10, 10).ToArgb());
                // The blue photo's number must end up at index 0 once the red one is removed.
                long seconde = photos[1].No_Photo;

                // The photo is removed by its MagicRef, not by its number.
                lu.DeletePhoto(photos[0].MagicRef);
                lu.Sauvegarde(ctx);
                Assert.Equal(seconde, Convert.ToInt64(BaseEssai.Sql("SELECT no_photo FROM listesequencephoto WHERE no_sequencephoto = @p0 AND index = 0", no)));
                Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM listesequencephoto WHERE no_sequencephoto = @p0", no));
                // A fresh load confirms that the list saved in the database holds one photo.
                Assert.Equal(1, MetierSequencePhoto.LoadFromSequencePhoto(ctx, no.ToString()).CountPhoto());
            }
        }

        /// <summary>
        /// A new, unsaved photo beside saved ones: the photo numbers are those of the saved photos,
        /// and a saved photo listed after the new one is removed by its number.
        /// </summary>
        [Fact]
        public void NewUnsavedPhotoLeavesNumbersAndRemovalByNumber()
        {
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
            {
                MetierSequencePhoto s = MetierSequencePhoto.LoadFromSequencePhoto(ctx, "");
                s.PhotosSizeMax = 64;
                s.AddPhoto(Image(Color.Red));
                s.SetSequencePhotoNom("vitrine " + Guid.NewGuid().ToString("N").Substring(0, 8));
                s.Sauvegarde(ctx);
                long no = s.GetSequencePhotoNoSequencePhoto();

                MetierSequencePhoto lu = MetierSequencePhoto.LoadFromSequencePhoto(ctx, no.ToString());
                // Single throws unless the saved slideshow holds exactly one photo.
                long rouge = lu.GetPhotos().Single().No_Photo;
                lu.PhotosSizeMax = 64;
                // The blue photo exists only in memory, so GetNoPhotos lists just the red photo's
                // number.
                lu.AddPhoto(Image(Color.Blue));
                Assert.Equal(new[] { rouge.ToString() }, lu.GetNoPhotos().ToArray());

                // A second new slideshow mixes an unsaved bitmap with the saved red photo added by
                // its number; removing that number leaves one photo.
                MetierSequencePhoto autre = MetierSequencePhoto.LoadFromSequencePhoto(ctx, "");
                autre.PhotosSizeMax = 64;
                autre.AddPhoto(Image(Color.Blue));
                autre.AddPhoto(rouge);
                autre.DeletePhoto(rouge);
                Assert.Equal(1, autre.CountPhoto());
            }
        }
    }
}
