using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using RepGestionBase.Utilitaire.MessageLog;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Page HTML d'un journal, pour l'écran, l'impression, le fichier ou le courrier.
    /// </summary>
    public partial class LogWriter
    {
        private const string _CssNormal =
            "body{font-family:sans-serif;font-size:9pt;color:#000;background:#fff}" +
            "h1{font-size:12pt;margin:4px 0}table{border-collapse:collapse;width:100%}" +
            "td,th{border:1px solid #ccc;padding:2px 4px;vertical-align:top;text-align:left}" +
            "th{background:#dce8ff}.entete td{border:none}" +
            "tr.Avertissement td{color:#b06000}tr.Erreur td{color:#c00000;font-weight:bold}" +
            "div.log{page-break-after:always}div.dernier{page-break-after:auto}";

        private const string _CssNoir =
            "body{font-family:sans-serif;font-size:10pt;color:#000;background:#fff}" +
            "h1{font-size:12pt;margin:4px 0}table{border-collapse:collapse;width:100%}" +
            "td,th{border:1px solid #000;padding:2px 4px;vertical-align:top;text-align:left;color:#000}" +
            "th{background:#fff;font-weight:bold}.entete td{border:none}" +
            "tr.Erreur td{font-weight:bold}" +
            "div.log{page-break-after:always}div.dernier{page-break-after:auto}";

        private string _Css = _CssNormal;

        /// <summary>
        /// Style noir sur blanc (impression pour fax) des pages générées ensuite.
        /// </summary>
        public void BlackCSS(IParamsValues UserParams)
        {
            _Css = _CssNoir;
        }

        /// <summary>
        /// Style normal (couleurs par gravité) des pages générées ensuite.
        /// </summary>
        public void NormalCSS(IParamsValues UserParams)
        {
            _Css = _CssNormal;
        }

        /// <summary>
        /// Page complète du journal, pour l'écran.
        /// </summary>
        public string GenerationHtml(IParamsValues UserParams)
        {
            return GenerationHtml(UserParams, true, true, true);
        }

        /// <summary>
        /// Page complète du journal ; hors écran (Ecran faux), chaque ligne porte sa date complète.
        /// </summary>
        public string GenerationHtml(IParamsValues UserParams, bool Ecran)
        {
            return GenerationHtml(UserParams, Ecran, true, true);
        }

        /// <summary>
        /// Le journal dans une page qui en rassemble plusieurs : Premier ouvre la page (avec son style),
        /// Dernier la ferme.
        /// </summary>
        public string GenerationHtml(IParamsValues UserParams, bool Ecran, bool Premier, bool Dernier)
        {
            StringBuilder sb = new StringBuilder();
            if (Premier)
            {
                sb.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/><style type=\"text/css\">");
                sb.Append(_Css);
                sb.Append("</style></head><body>\n");
            }
            sb.Append(Dernier ? "<div class=\"log dernier\">" : "<div class=\"log\">");
            sb.AppendFormat("<h1>{0}</h1>\n", _Html(Titre));
            sb.Append("<table class=\"entete\">");
            sb.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", _Html(LoadResources.LoadPack.Translate("Type")), _Html(EnumDescription.ReturnDescription(TypeLogApplicatif)));
            sb.AppendFormat("<tr><td>{0}</td><td>{1:d} {1:T}</td></tr>", _Html(LoadResources.LoadPack.Translate("Date")), DateTime.ToLocalTime());
            if (_Code_magasin != 0)
                sb.AppendFormat("<tr><td>{0}</td><td>[(MAG {1})]</td></tr>", _Html(LoadResources.LoadPack.Translate("Magasin")), _Code_magasin);
            if (_datevte != DateTime.MinValue)
                sb.AppendFormat("<tr><td>{0}</td><td>{1:d} ({2} {3})</td></tr>", _Html(LoadResources.LoadPack.Translate("Journée")), _datevte, _Html(LoadResources.LoadPack.Translate("caisse")), _Caisse);
            sb.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", _Html(LoadResources.LoadPack.Translate("Gravité")), _Html(NiveauErreur.ToString()));
            sb.Append("</table>\n<table class=\"lignes\">");
            sb.AppendFormat("<tr><th>{0}</th><th>{1}</th><th>{2}</th></tr>\n", _Html(LoadResources.LoadPack.Translate("Heure")), _Html(LoadResources.LoadPack.Translate("Gravité")), _Html(LoadResources.LoadPack.Translate("Message")));
            foreach (LigneWriter Ligne in _LigneWriters)
            {
                DateTime dt = Ligne.DateTime.ToLocalTime();
                sb.AppendFormat("<tr class=\"{0}\"><td>{1}</td><td>{0}</td><td>{2}</td></tr>\n",
                    Ligne.Typeligne, Ecran ? dt.ToString("T") : dt.ToString("d") + " " + dt.ToString("T"), _Message(UserParams, Ligne));
            }
            sb.Append("</table></div>\n");
            if (Dernier)
                sb.Append("</body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// Le message d'une ligne : son texte (qui peut porter des balises HTML), ou, pour un message
        /// typé, ses lignes CSV (champs séparés) ; un message XML illisible est montré comme texte.
        /// </summary>
        private static string _Message(IParamsValues UserParams, LigneWriter Ligne)
        {
            if (Ligne.TypeMessage != default(TypeMessage))
            {
                try
                {
                    List<string> lignes = SerializableXml<MsgSerialliseur>.LoadFromXML(Ligne.Donnees).ToStringForCSV(UserParams, Ligne.DateTime, Ligne.Typeligne, "");
                    StringBuilder sb = new StringBuilder();
                    foreach (string l in lignes)
                    {
                        // The first three fields (kind, date, severity) are already in the row.
                        string[] champs = l.Split(';');
                        List<string> vus = new List<string>();
                        for (int i = champs.Length > 3 ? 3 : 0; i < champs.Length; i++)
                            if (champs[i] != "")
                                vus.Add(_Html(champs[i]));
                        if (sb.Length > 0) sb.Append("<br/>");
                        sb.Append(string.Join(" ; ", vus.ToArray()));
                    }
                    return sb.ToString();
                }
                catch
                {
                    return _Html(Ligne.Donnees);
                }
            }
            return (Ligne.Donnees ?? "").Replace("\r\n", "<br/>").Replace("\n", "<br/>");
        }

        private static string _Html(string Texte)
        {
            return WebUtility.HtmlEncode(Texte ?? "");
        }
    }
}
