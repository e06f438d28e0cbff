/*
 * Checks reception label printing by driving the label screen through reflection and reading the
 * printer output from a temporary file. The test replaces the global ParamIDirect.OptionIDirect
 * with options whose port writes to that file, then opens the screen and sets the slip. It ticks
 * the label box, calls Edit and counts label blocks in the file. The finally block puts the
 * previous options back and deletes the file, so other tests in the UiLists collection find the
 * global state as it was.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ImpressionDirect;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Label printing from the movement screens (Etiquettes/UIEtiquettesMvt*): the labels of the slip
    /// land in the label printer's device file.
    /// </summary>
    [Collection("UiLists")]
    public class EtiquettesMvtTests
    {
        /// <summary>
        /// Reads an instance field by name, walking from the runtime type up through each base
        /// type, because GetField with NonPublic does not return private fields declared on a base
        /// class; throws MissingFieldException if no type in the chain has it.
        /// </summary>
        private static object Champ(object o, string Nom)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(Nom, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(Nom);
        }

        [Fact]
        public void ReceptionLabelsGoToTheLabelPrinter()
        {
            // The random eight-character key makes the model code and the file name unique per
            // run, so rows or files left from other runs cannot match the assertions.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long a = EtiquettesTests.Article("R" + cle, 12.5m);
            long ent = EtiquettesTests.Reception(a, 2);
            string fichier = Path.Combine(Path.GetTempPath(), "etq-" + cle + ".prn");
            // The global options are saved here and restored in finally whether the test passes or
            // fails.
            OptionsIDirect avant = ParamIDirect.OptionIDirect;
            OptionsIDirect o = new OptionsIDirect();
            o.PortEltron.SetFichier(fichier);
            o.EltronBon = true;
            ParamIDirect.OptionIDirect = o;
            try
            {
                // The screen type is loaded by name with throwOnError true, and the true argument
                // below lets Activator call a non-public constructor.
                Type t = Type.GetType("Mouvements.Etiquettes.UIEtiquettesMvtRec, Mouvements", true);
                using (Form f = (Form)Activator.CreateInstance(t, true))
                {
                    // SetBons gets the reception type and a one-element array with the slip
                    // number; the other two arguments are null.
                    t.GetMethod("SetBons").Invoke(f, new object[] { norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.REC_ACHAT, null, new[] { ent.ToString() }, null });
                    object ctrl = Champ(f, "etiquettesEditControl1");
                    ((CheckBox)Champ(ctrl, "Eltron")).Checked = true;
                    ctrl.GetType().GetMethod("Edit").Invoke(ctrl, null);
                }
                string epl = File.ReadAllText(fichier);
                // Splitting on a pattern gives one more piece than there are occurrences, so
                // Length - 1 counts them: two pieces received give two label blocks and two
                // barcode commands carrying the article number.
                Assert.Equal(2, epl.Split(new[] { "\nN\n" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(2, epl.Split(new[] { "B20,70,0,1,2,4,60,B,\"" + a + "\"" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("A20,10,0,3,1,1,N,\"Pull R" + cle + "\"", epl);
                Assert.Contains("A20,160,0,4,1,1,N,\"12.50\"", epl);
            }
            finally
            {
                ParamIDirect.OptionIDirect = avant;
                if (File.Exists(fichier))
                    File.Delete(fichier);
            }
        }
    }
}
