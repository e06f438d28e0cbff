/*
 * Assembles a small self-contained HTML page from blocks. Each HTMLBloc subclass turns its data
 * into HTML lines through Bloc, which encodes every title, label and value. A block can also
 * register its style in the writer's CSS map through AddCSS. GenerationHtml writes the head, then
 * the fixed styles, then the registered rules, then the lines placed in Body, in that order.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using GestionBase.ClassWrite;

namespace Ventes.HtmlFormat
{
    /// <summary>
    /// Une petite page HTML : un titre, des styles (sélecteur -> règles) et les lignes du corps que
    /// les blocs HTML* y ajoutent.
    /// </summary>
    public class MiniHtmlWriter
    {
        public string Titre = "";
        public readonly List<string> Body = new List<string>();
        /// <summary>
        /// Maps a selector to its rule body; keying by selector means a block's rule is stored
        /// once, however often AddCSS runs.
        /// </summary>
        public readonly Dictionary<string, string> CSS = new Dictionary<string, string>();

        public string GenerationHtml()
        {
            StringBuilder Html = new StringBuilder();
            Html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");
            // Only the title is encoded here; Body lines are appended raw because Bloc has already
            // encoded their text.
            Html.AppendFormat("<title>{0}</title><style type=\"text/css\">", HTMLBloc.Encode(Titre));
            Html.Append("body{font-family:Tahoma,Arial,sans-serif;font-size:8pt;margin:2px;}");
            Html.Append("div.bloc{border:1px solid #a0a0a0;margin:2px 0;padding:2px;}");
            Html.Append("div.titre{font-weight:bold;background-color:#e0e0e0;}");
            // These rules come after the fixed ones, and among CSS rules of equal specificity the
            // later one wins, so the alert's border-color overrides the grey border of div.bloc.
            // The format doubles the braces: "div.carte" with its rule becomes
            // div.carte{background-color:#f8fff4;}.
            foreach (KeyValuePair<string, string> Regle in CSS) Html.AppendFormat("{0}{{{1}}}", Regle.Key, Regle.Value);
            Html.Append("</style></head><body>");
            foreach (string Ligne in Body) Html.Append(Ligne);
            Html.Append("</body></html>");
            return Html.ToString();
        }
    }

    /// <summary>
    /// Base des blocs : un cadre titré et ses lignes "libellé : valeur".
    /// </summary>
    public abstract class HTMLBloc
    {
        /// <summary>
        /// La classe CSS du bloc (div.{Classe}) et ses règles.
        /// </summary>
        protected abstract string Classe { get; }
        /// <summary>
        /// Empty by default, meaning the block adds no rule of its own.
        /// </summary>
        protected virtual string RegleCSS
        {
            get { return ""; }
        }

        public void AddCSS(Dictionary<string, string> CSS)
        {
            // Registers the rule under the div.{Classe} selector only when the block defines one.
            if (RegleCSS != "") CSS["div." + Classe] = RegleCSS;
        }

        internal static string Encode(string Texte)
        {
            // Null is turned into empty text before encoding.
            return WebUtility.HtmlEncode(Texte ?? "");
        }

        protected static string Montant(decimal Valeur, string Symbole)
        {
            // Formats with two decimals in the pack's culture, then Trim drops the trailing space
            // left when the symbol is null or empty.
            return string.Format(LoadResources.LoadPack.CurrentCulture, "{0:n2} {1}", Valeur, Symbole ?? "").Trim();
        }

        protected List<string> Bloc(string Titre, IEnumerable<KeyValuePair<string, string>> Lignes)
        {
            List<string> Html = new List<string>();
            // The outer div carries both "bloc" and the block's class, so the shared frame style
            // and the block's own rule both apply; Classe is written unencoded.
            Html.Add(string.Format("<div class=\"bloc {0}\"><div class=\"titre\">{1}</div>", Classe, Encode(Titre)));
            foreach (KeyValuePair<string, string> Ligne in Lignes)
            {
                // A pair with an empty label is rendered as the value alone, as for a memo or a
                // standalone notice.
                if (Ligne.Key == "") Html.Add(string.Format("<div>{0}</div>", Encode(Ligne.Value)));
                else Html.Add(string.Format("<div>{0} : <b>{1}</b></div>", Encode(Ligne.Key), Encode(Ligne.Value)));
            }
            // Closes the outer div opened above, so each block is a balanced run of lines.
            Html.Add("</div>");
            return Html;
        }

        protected static KeyValuePair<string, string> L(string Libelle, string Valeur)
        {
            // Only the label is translated; the value is used as given.
            return new KeyValuePair<string, string>(LoadResources.LoadPack.Translate(Libelle), Valeur);
        }
    }

    /// <summary>
    /// Le numéro du débit en cours (et s'il est en attente).
    /// </summary>
    public class HTMLCodeDebit : HTMLBloc
    {
        protected override string Classe
        {
            get { return "debit"; }
        }

        public List<string> Generation(long N_Debit, bool DebitEnAttente)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            Lignes.Add(L("Débit", N_Debit.ToString()));
            if (DebitEnAttente) Lignes.Add(L("", LoadResources.LoadPack.Translate("Débit en attente")));
            return Bloc(LoadResources.LoadPack.Translate("Débit"), Lignes);
        }
    }

    /// <summary>
    /// Le vendeur de la vente.
    /// </summary>
    public class HTMLVendeur : HTMLBloc
    {
        protected override string Classe
        {
            get { return "vendeur"; }
        }

        public List<string> Generation(LVendeur Vendeur)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            Lignes.Add(L("Code", Vendeur.Code_Vendeur.ToString()));
            // Joins the last and first names, and Trim removes the extra space when either one is
            // empty.
            Lignes.Add(L("Nom", string.Format("{0} {1}", Vendeur.Nom, Vendeur.Prenom).Trim()));
            return Bloc(LoadResources.LoadPack.Translate("Vendeur"), Lignes);
        }
    }

    /// <summary>
    /// Le client : nom, téléphones, courriel et mémo.
    /// </summary>
    public class HTMLClient : HTMLBloc
    {
        protected override string Classe
        {
            get { return "client"; }
        }
        protected override string RegleCSS
        {
            get { return "background-color:#f4f8ff;"; }
        }

        public List<string> Generation(LMembre Membre)
        {
            List<KeyValuePair<string, string>> Lignes = new List<KeyValuePair<string, string>>();
            Lignes.Add(L("Nom", string.Format("{0} {1}", Membre.Nom, Membre.Prenom).Trim()));
            // Each contact line is added only when filled in; the memo goes in without a label.
            if (!string.IsNullOrEmpty(Membre.Tel1)) Lignes.Add(L("Tél.", Membre.Tel1));
            if (!string.IsNullOrEmpty(Membre.Tel2)) Lignes.Add(L("Tél.", Membre.Tel2));
            if (!string.IsNullOrEmpty(Membre.Mail)) Lignes.Add(L("Mail", Membre.Mail));
            if (!string.IsNullOrEmpty(Membre.Memo)) Lignes.Add(L("", Membre.Memo));
            return Bloc(LoadResources.LoadPack.Translate("Client"), Lignes);
        }
    }
}
