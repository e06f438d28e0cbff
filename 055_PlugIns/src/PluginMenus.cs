using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace PlugIns
{
    /// <summary>
    /// Construit les menus d'une fenêtre à partir des entrées <see cref="VFormPluginEntry"/> des plug-ins et ouvre
    /// la fenêtre d'une entrée quand son article est choisi.
    /// </summary>
    public static class PluginMenus
    {
        /// <summary>
        /// Ajoute au menu les entrées des plug-ins chargés auxquelles l'utilisateur a droit, dans l'ordre des plug-ins.
        /// </summary>
        public static void Construire(MenuStrip Menu, PluginManager Manager, IOLicence.Rights Rights)
        {
            foreach (VFormPluginEntry e in Manager.GetEntries<VFormPluginEntry>(Rights))
                Ajouter(Menu, e);
        }

        /// <summary>Place une entrée dans le menu selon son chemin et son ancre ; renvoie l'article créé.</summary>
        public static ToolStripItem Ajouter(MenuStrip Menu, VFormPluginEntry Entree)
        {
            string[] chemin = Entree.Segments;
            string ancre = Entree.Ancre;
            bool apres = ancre.StartsWith("+");
            string[] cheminAncre = (ancre.StartsWith("+") || ancre.StartsWith("-")) ? ancre.Substring(1).Split('|') : new string[0];
            ToolStripItemCollection articles = Menu.Items;
            for (int i = 0; i < chemin.Length; i++)
            {
                bool dernier = i == chemin.Length - 1;
                ToolStripMenuItem existant = dernier ? null : _Chercher(articles, chemin[i]);
                if (existant != null)
                {
                    articles = existant.DropDownItems;
                    continue;
                }
                ToolStripItem nouveau;
                if (dernier && chemin[i] == "-")
                    nouveau = new ToolStripSeparator();
                else
                {
                    ToolStripMenuItem m = new ToolStripMenuItem(chemin[i]);
                    if (dernier)
                    {
                        m.Tag = Entree;
                        m.Click += delegate (object sender, EventArgs e) { Ouvrir(Entree, Menu.FindForm()); };
                    }
                    nouveau = m;
                }
                articles.Insert(_Position(articles, chemin, cheminAncre, i, apres), nouveau);
                if (dernier) return nouveau;
                articles = ((ToolStripMenuItem)nouveau).DropDownItems;
            }
            return null;
        }

        /// <summary>
        /// Ouvre la fenêtre d'une entrée : fille de la fenêtre principale quand celle-ci est un conteneur MDI,
        /// sinon possédée par elle. Renvoie la fenêtre ouverte.
        /// </summary>
        public static Form Ouvrir(PluginEntry Entree, Form Parent)
        {
            if (Entree.CallEntry == null) return null;
            Form f = (Form)Activator.CreateInstance(Entree.CallEntry);
            // A window that knows its entry (a PluginEntry property) is given it.
            PropertyInfo p = f.GetType().GetProperty("PluginEntry");
            if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(Entree))
                p.SetValue(f, Entree, null);
            if (Parent != null && Parent.IsMdiContainer)
                f.MdiParent = Parent;
            else if (Parent != null)
                f.Owner = Parent;
            f.Show();
            return f;
        }

        /// <summary>Où insérer la branche nouvelle du niveau Niveau : à côté de celle de l'ancre si elle y est, sinon à la fin.</summary>
        private static int _Position(ToolStripItemCollection Articles, string[] Chemin, string[] CheminAncre, int Niveau, bool Apres)
        {
            if (CheminAncre.Length <= Niveau) return Articles.Count;
            for (int j = 0; j < Niveau; j++)
                if (_Texte(CheminAncre[j]) != _Texte(Chemin[j])) return Articles.Count;
            for (int k = 0; k < Articles.Count; k++)
                if (Articles[k] is ToolStripMenuItem && _Texte(Articles[k].Text) == _Texte(CheminAncre[Niveau]))
                    return Apres ? k + 1 : k;
            return Articles.Count;
        }

        private static ToolStripMenuItem _Chercher(ToolStripItemCollection Articles, string Texte)
        {
            foreach (ToolStripItem a in Articles)
                if (a is ToolStripMenuItem && _Texte(a.Text) == _Texte(Texte)) return (ToolStripMenuItem)a;
            return null;
        }

        /// <summary>Le texte d'un article sans ses marques de raccourci (« &amp;Stock » : « Stock », « &amp;&amp; » : « &amp; »).</summary>
        private static string _Texte(string Texte)
        {
            return Texte.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&").Trim();
        }
    }
}
