/*
 * Reads every row of the named table whose number column is not null, ordered by label, into a
 * list of number and label pairs. It then shows those labels in a modal list box. The selected
 * position indexes back into that same list, so the list and the list box must keep the same order
 * and the same count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LienSGBDM;
using LoadResources;

namespace LanveTo.GrilleNiveau
{
    /// <summary>
    /// Choix d'une fiche (numéro et libellé) d'une table de référence (niveau1..4, saison),
    /// dans une liste triée par libellé ; rend faux si l'utilisateur renonce.
    /// </summary>
    internal static class ChoixFiche
    {
        public static bool Choisir(IWin32Window Owner, string Table, string Titre, out long? No, out string Libelle)
        {
            // The out values must be set before any return; they stay null and empty whenever the
            // method returns false.
            No = null;
            Libelle = "";
            List<KeyValuePair<long, string>> fiches = new List<KeyValuePair<long, string>>();
            SGBDM.Action(null, c =>
            {
                c.SQLReader("SELECT no_" + Table + ", libelle FROM " + Table + " ORDER BY libelle", r =>
                {
                    // Rows without a number are left out here, so they never reach the list box
                    // and indexes stay aligned with the pairs.
                    if (!r.DataReader.IsDBNull(0))
                        fiches.Add(new KeyValuePair<long, string>(Convert.ToInt64(r.DataReader.GetValue(0)), Convert.ToString(r.DataReader.GetValue(1))));
                });
            }, null, (Action<DesignProgress.Traitment, Exception>)null, true);

            using (Form f = new Form())
            {
                f.Text = Titre;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowInTaskbar = false;
                f.Size = new Size(320, 360);
                ListBox l = new ListBox { Dock = DockStyle.Fill };
                foreach (KeyValuePair<long, string> fiche in fiches)
                    l.Items.Add(fiche.Value);
                Button ok = new Button { Text = LoadPack.Translate("&Choisir"), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // A double-click accepts the current item just like the button, and setting the
                // result closes the modal dialog.
                l.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
                f.Controls.Add(l);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                // Cancelling, closing the window, or accepting with nothing selected all return
                // false.
                if (f.ShowDialog(Owner) != DialogResult.OK || l.SelectedIndex < 0)
                    return false;
                // The list box was filled in the same order as the pairs, so the selected index
                // gives the matching number and label.
                No = fiches[l.SelectedIndex].Key;
                Libelle = fiches[l.SelectedIndex].Value;
                return true;
            }
        }
    }
}
