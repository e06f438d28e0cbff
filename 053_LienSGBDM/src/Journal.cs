using System;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using RepClient;
using TemplateObjet.API;

namespace LienSGBDM
{
    /// <summary>
    /// Fenêtre du journal d'un traitement : ses lignes et le nombre d'avertissements et d'erreurs.
    /// </summary>
    public static class Journal
    {
        /// <summary>
        /// Montre le journal Info au-dessus de Owner (Modal : en attendant sa fermeture ;
        /// SiErreurs : seulement s'il a des avertissements ou des erreurs ; Resume : le bilan en tête).
        /// </summary>
        public static Form ViewJournal(ULogInfo Info, Form Owner, bool Modal, bool SiErreurs, bool Resume)
        {
            if (Info == null) Info = new ULogInfo();
            if (SiErreurs && Info.NbErreurs == 0 && Info.NbWarnings == 0) return null;
            string bilan = LoadPack.StringFormat(LoadPack.Translate("{0} information(s), {1} avertissement(s), {2} erreur(s)"), Info.NbInfos, Info.NbWarnings, Info.NbErreurs);
            return Montre(Resume ? bilan : null, Info.Lignes.ToArray(), Owner, Modal);
        }

        /// <summary>Montre la réponse du réplicateur à un traitement.</summary>
        public static Form ViewJournal(RepMessage Message, Form Owner, bool Modal, bool SiErreurs, bool Resume)
        {
            bool ok = Message == null || Message.AnswerCode == RepAnswerStatus.Succeed;
            if (SiErreurs && ok) return null;
            string ligne = Message == null ? "" : Message.AnswerCode + (string.IsNullOrEmpty(Message.StrErr) ? "" : " " + Message.StrErr);
            return Montre(Resume ? LoadPack.Translate(ok ? "Traitement terminé" : "Traitement en erreur") : null, new[] { ligne }, Owner, Modal);
        }

        private static Form Montre(string Bilan, string[] Lignes, Form Owner, bool Modal)
        {
            Form f = new Form();
            f.Text = LoadPack.Translate("Journal");
            f.Size = new Size(600, 400);
            f.StartPosition = Owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            f.ShowInTaskbar = Owner == null;
            TextBox t = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
            t.Lines = Bilan == null ? Lignes : new[] { Bilan, "" }.Concat(Lignes);
            f.Controls.Add(t);
            if (Bilan != null) f.Tag = Bilan;
            if (Modal) f.ShowDialog(Owner);
            else f.Show(Owner);
            return f;
        }

        private static string[] Concat(this string[] A, string[] B)
        {
            string[] r = new string[A.Length + B.Length];
            A.CopyTo(r, 0);
            B.CopyTo(r, A.Length);
            return r;
        }
    }
}
