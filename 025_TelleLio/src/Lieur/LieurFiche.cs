using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using Listes;
using LoadResources;
using PlugIns;

namespace TelleLio.Lieur
{
    /// <summary>
    /// Lieur de fiche : ajoute au menu contextuel d'une liste les écrans de sélection de modèles
    /// (entrées PluginSelectModele) ; le choix ouvre l'écran et lui passe le modèle (no_critmod) de
    /// la ligne sélectionnée (IFormLier.SelectModele).
    /// </summary>
    public abstract class LieurFiche
    {
        protected readonly ListeAvecBouton _Liste;
        private readonly MenuItem _Menu;

        /// <summary>Transfert en cours de saisie dans la fenêtre liée.</summary>
        public object TransfertEnCours;

        /// <summary>Fenêtre des lignes du transfert liée à ce lieur.</summary>
        public VForm WindowLinesTra;

        protected LieurFiche(ListeAvecBouton Liste)
        {
            _Liste = Liste;
            _Menu = new MenuItem(LoadPack.Translate("Ouvrir le modèle dans"));
            if (_Liste.ContextMenu == null) _Liste.ContextMenu = new ContextMenu();
            _Liste.ContextMenu.MenuItems.Add(_Menu);
            _Liste.ContextMenu.Popup += delegate { ReInitTransfertMenu(); };
        }

        /// <summary>Le modèle (no_critmod) de la ligne sélectionnée, null sans sélection.</summary>
        public abstract string NoCritMod();

        /// <summary>Écrans de sélection de modèles offerts par les modules chargés.</summary>
        protected virtual List<PluginSelectModele> Entrees()
        {
            PluginManager m = PluginManager.DefaultManager;
            if (m == null) return new List<PluginSelectModele>();
            List<PluginSelectModele> r = m.GetEntries<PluginSelectModele>(LienSGBDM.SGBDM.Replicateur.CurrentRights);
            return r;
        }

        /// <summary>Reconstruit le sous-menu des écrans d'après la ligne sélectionnée.</summary>
        public void ReInitTransfertMenu()
        {
            _Menu.MenuItems.Clear();
            string crit = NoCritMod();
            _Menu.Enabled = crit != null;
            if (crit == null) return;
            foreach (PluginSelectModele e in Entrees())
            {
                PluginSelectModele entree = e;
                _Menu.MenuItems.Add(new MenuItem(entree.Name, delegate { Ouvrir(entree.CallEntry, crit); }));
            }
        }

        /// <summary>Ouvre l'écran Type et lui passe le modèle ; rend la fenêtre ouverte.</summary>
        public Form Ouvrir(Type Type, string No_CritMod)
        {
            Form f = (Form)Activator.CreateInstance(Type);
            f.Show();
            IFormLier lier = f as IFormLier;
            if (lier != null && !lier.IsDisposed) lier.SelectModele(No_CritMod);
            return f;
        }

        /// <summary>Le transfert en cours peut désormais être clôturé depuis la fenêtre liée.</summary>
        public void AllowCloturerTransfert()
        {
            ReInitTransfertMenu();
        }
    }

    /// <summary>
    /// Lieur de fiche d'une liste SQL dont une colonne ajoutée (SqlAddColSelect) porte le no_critmod.
    /// </summary>
    public class GenericLieurFiche : LieurFiche
    {
        private readonly int _Colonne;

        protected GenericLieurFiche(Browse.Browse Liste, int Colonne) : base(Liste)
        {
            _Colonne = Colonne;
        }

        /// <summary>Lieur sur la colonne ajoutée n° Colonne de la liste.</summary>
        public static GenericLieurFiche CreateForAddCol(Browse.Browse Liste, int Colonne)
        {
            return new GenericLieurFiche(Liste, Colonne);
        }

        public override string NoCritMod()
        {
            object v = ((Browse.Browse)_Liste).GetCustomData(_Colonne);
            return v == null ? null : Convert.ToString(v);
        }
    }

    /// <summary>
    /// Écran des lignes d'un mouvement, ouvert depuis un lien sur une de ses lignes.
    /// </summary>
    public interface ILigneMouvement
    {
        void LoadMvt(string NoLig, string NoMag, VForm Parent);
    }
}
