/*
 * Declares a one-method contract taking an owner Form, a MetierVente, a ListeAvecBouton and a
 * No_LigVte string.
 */
using System.Windows.Forms;
using Listes;
using evroBex;

namespace TelleLio.Lieur
{
    public interface IOVentes
    {
        void PluginRun(Form Owner, MetierVente MetierVente, ListeAvecBouton Liste, string No_LigVte);

    }
}
